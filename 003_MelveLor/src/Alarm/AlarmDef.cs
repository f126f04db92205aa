/*
 * Holds German description texts for the public members of the alarm types. There is one internal
 * class per type, named after it with _MemberDescriptions appended, and one string constant per
 * member, named after that member. The classes have no fields, methods or instances; they only
 * group the constants by type, so a text is reached as, for example,
 * AlarmDef_MemberDescriptions.Priority. Because the members are const, the compiler copies each
 * string into every place that uses it, which also lets them serve as attribute arguments.
 */
namespace MelveLor.Alarm
{
    /// <summary>
    /// Texts for an alarm class: the internal id of its language-switchable text, its name, and the
    /// runtime-name parameter taken from the project database.
    /// </summary>
    internal class AlarmClass_MemberDescriptions
    {
        internal const string LocalizableText = "Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück";

        internal const string Name = "Name der Meldeklasse";

        internal const string Text = "Wert des Parameters \"Laufzeitname\" aus der Projektdatenbank";
    }

    /// <summary>
    /// Texts for an alarm definition: acknowledge mode, class, group, numeric id, the alphanumeric
    /// Parameter1 and the numeric Parameter2, text, whether the alarm is active on 0, name and
    /// priority. The German wording separates values that are set ('Legt ... fest') from values
    /// that are only returned ('Gibt ... zurück').
    /// </summary>
    internal class AlarmDef_MemberDescriptions
    {
        internal const string AcknowledgeMode = "Gibt zurück, welche Quittierungsart für die Meldung gewählt wurde";

        internal const string Class = "Legt die Meldeklasse fest, die für das Verhalten der Meldung benutzt werden soll";

        internal const string Group = "Legt die Meldegruppe fest, in der die Meldung eingefügt wird";

        internal const string ID = "Legt eine eindeutige numerische Kennung für die Meldung fest";

        internal const string LocalizableParam1 = "Legt den projektierten Wert des alphanumerischen Parameters \"Parameter1\" fest";

        internal const string LocalizableText = "Legt den Text zur Meldung fest fest";

        internal const string LowActive = "Gibt zurück, ob die Meldung 0-aktiv ist";

        internal const string Name = "Gibt den Namen der Meldung zurück";

        internal const string Param2 = "Legt den Wert des numerischen Parameters \"Parameter2\" fest";

        /// <summary>
        /// Priority is the only text in this class that names both setting and returning the value.
        /// </summary>
        internal const string Priority = "Legt die Priorität der Meldung fest oder gibt sie zurück";
    }

    /// <summary>
    /// The one text for the argument object of alarm events, which is the alarm that raised the
    /// event.
    /// </summary>
    internal class AlarmEventArgs_MemberDescriptions
    {
        internal const string Alarm = "Objekt, das die ereignisauslösende Meldung beschreibt";
    }

    internal class AlarmFilter_MemberDescriptions
    {
        internal const string DesiredClasses = "Filter für Meldeklassen";

        internal const string DesiredGroups = "Filter für Meldegruppen";

        internal const string DesiredStates = "Filter für Meldezustände";

        internal const string MaxPriority = "Filter für obere Prioritätsgrenze";

        internal const string MinPriority = "Filter für untere Prioritätsgrenze\n";
    }

    /// <summary>
    /// Texts for an alarm group: its full hierarchical identifier (GroupTree), symbol, text id,
    /// name, the collection of its subgroups and its language-switchable display name.
    /// </summary>
    internal class AlarmGroup_MemberDescriptions
    {
        internal const string GroupTree = "Gibt den vollständigen Bezeichner der Meldegruppe zurück";

        internal const string Image = "Rückgabe des Gruppensymbols";

        internal const string LocalizableText = "Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück";

        internal const string Name = "Name der zurückgegebenen Meldegruppe";

        internal const string SubGroups = "Gibt eine Auflistung von untergeordneten Meldegruppen zurück";

        internal const string Text = "Sprachumschaltbarer Name zur Meldegruppe";
    }

    /// <summary>
    /// Texts for the alarm manager: the collections of all alarm definitions, of the alarm classes
    /// and of the top level of the group hierarchy, plus the name and directory of the current
    /// recording file.
    /// </summary>
    internal class AlarmManager_MemberDescriptions
    {
        internal const string AlarmDefs = "Enthält als Auflistung alle Alarmdefinitionen des Projektes";

        internal const string Classes = "Enthält aus Auflistung den Zugriff auf die Parameter der Meldeklassen des Projektes";

        internal const string CurrentFile = "Legt den Namen der aktuellen Aufzeichnungsdatei fest";

        internal const string FilePath = "Legt den Dateipfad für die Aufzeichnungsdateien fest";

        internal const string Groups = "Enthält als Auflistung den Zugriff auf die Parameter der obersten Hierarchie von Meldegruppen des Projektes";
    }

    /// <summary>
    /// Texts for how an alarm state is shown and handled: background and text colour, symbol,
    /// whether the state is recorded, whether it is printed on alarm line print, its text id and
    /// its status text.
    /// </summary>
    internal class AlarmStateInfo_MemberDescriptions
    {
        internal const string BackColor = "Hintergrundfarbe für den Meldezustand";

        internal const string ForeColor = "Textfarbe für den Meldezustand";

        internal const string Image = "Symbol für den Meldezustand";

        internal const string IsLogging = "Gibt zurück, ob der Meldezustand aufgezeichnet wird";

        internal const string IsPrinting = "Gibt zurück, ob der Meldezustand beim Meldezeilendruck ausgedruckt wird";

        internal const string LocalizableText = "Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zum Meldezustand zurück";

        internal const string Text = "Statustext des Meldezustands";
    }

    /// <summary>
    /// Texts for ticker events: a cause code plus one textual and one numeric detail.
    /// </summary>
    internal class AlarmTickerEventArgs_MemberDescriptions
    {
        internal const string EventCode = "Ursache des Ereignisses";

        internal const string Param1 = "Zusätzliche textuelle Information zur Ereignisursache";

        internal const string Param2 = "Zusätzliche numerische Information zur Ereignisursache";
    }

    internal class AsyncRequestSuccessArgs_MemberDescriptions
    {
        internal const string Success = "Gibt an, ob der Aufruf der asynchronen Abfrage erfolgreich verlaufen ist";
    }

    /// <summary>
    /// Texts for the list of pending alarms: the collection itself; the New, Change and Clear
    /// events raised as entries are added, change state or are removed; an Init event after
    /// connecting to the alarm server; a filter; and the sort mode that decides where new alarms
    /// are placed.
    /// </summary>
    internal class CurrentAlarms_MemberDescriptions
    {
        internal const string Alarms = "Liste der anstehenden Meldungen";

        internal const string ChangeAlarm = "Wird ausgelöst, wenn eine Meldung aus der Auflistung der Eigenschaft 'Alarms' den Zustand ändert";

        internal const string ClearAlarm = "Wird ausgelöst, wenn eine Meldung aus der Auflistung der Eigenschaft 'Alarms' gelöscht wird";

        internal const string Filter = "Filtert die Meldeinformationen nach Meldeklasse/-gruppe/-status und Priorität";

        internal const string InitAlarm = "Wird ausgelöst, nachdem das Objekt sich mit dem Meldeserver verbunden hat";

        internal const string NewAlarm = "Wird ausgelöst, wenn eine neue Meldung in die Auflistung der Eigenschaft 'Alarms' eingefügt wird";

        internal const string SortMode = "Legt fest, wo neu auftretende Meldungen in der Auflistung einsortiert werden.\n";
    }

    /// <summary>
    /// The six Enumerable... classes from here on carry the same two texts, for the element count
    /// and the indexed element access of their collection.
    /// </summary>
    internal class EnumerableAlarmClasses_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    internal class EnumerableAlarmDefs_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    internal class EnumerableAlarmFiles_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    internal class EnumerableAlarmGroups_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    internal class EnumerableAlarms_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    internal class EnumerableHistoricalAlarms_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    /// <summary>
    /// Texts for one recorded alarm file: its alarms, the event that ends an asynchronous query,
    /// the file name, the query filter, whether its unmanaged resources are released, and the time
    /// stamps of its first and last recorded alarm.
    /// </summary>
    internal class HistoricalAlarmFile_MemberDescriptions
    {
        internal const string Alarms = "Gibt eine Auflistung von Meldeinformationen aus der Datei zurück";

        internal const string AsyncAlarmRequestFinished = "Wird ausgelöst, wenn eine asynchrone Abfrage von Meldeinformationen beendet wurde";

        internal const string FileName = "Gibt den Namen der Datei zurück";

        internal const string Filter = "Legt ein Filterobjekt für die Abfrage von Meldeinformationen fest";

        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";

        internal const string MaxFileTime = "Gibt den Zeitstempel der letzten in der Datei aufgezeichneten Meldung zurück";

        internal const string MinFileTime = "Gibt den Zeitstempel der ersten in der Datei aufgezeichneten Meldung zurück";
    }

    /// <summary>
    /// Start and end time of the time filter for historical alarms.
    /// </summary>
    internal class HistoricalAlarmFilter_MemberDescriptions
    {
        internal const string MaxTime = "Legt den Endzeitpunkt des zeitlichen Filters fest";

        internal const string MinTime = "Legt den Startzeitpunkt des zeitlichen Filters fest";
    }

    /// <summary>
    /// Texts for one historical alarm: the file it was recorded in, its unique id within that file,
    /// and its notes.
    /// </summary>
    internal class HistoricalAlarmItem_MemberDescriptions
    {
        internal const string FileName = "Name der Datei, in der die historische Meldung aufgezeichnet wurde";

        internal const string HistoricalID = "Gibt die eindeutige Kennung der Meldung aus der Datei wieder";

        internal const string Notes = "Gibt die zu einer aufgezeichneten Meldung hinzugefügten Notizen als Auflistung zurück";
    }

    /// <summary>
    /// Texts for a note attached to a recorded alarm: its file, the id of the alarm it belongs to,
    /// its own id once added, its text, time stamp and author.
    /// </summary>
    internal class HistoricalAlarmNote_MemberDescriptions
    {
        internal const string FileName = "Gibt den Namen der Datei zurück, in der die Notiz gespeichert wurde";

        internal const string HistoricalAlarmID = "Kennung der Meldung, zu der die Notiz verfasst werden soll";

        internal const string ID = "Kennung der Notiz nach dem Hinzufügen";

        internal const string Text = "Text der Notiz";

        internal const string TimeStamp = "Angabe eines Datums/ einer Zeit";

        internal const string User = "Angabe eines Verfassers";
    }

    /// <summary>
    /// The notes collection adds a released-resources flag to the usual count and item texts.
    /// </summary>
    internal class HistoricalAlarmNotes_MemberDescriptions
    {
        internal const string Count = "Anzahl der Elemente in der Auflistung";

        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";

        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }

    /// <summary>
    /// Texts for querying historical alarms: the fetched alarms, a ticker event carrying alarm
    /// server information, the end of an asynchronous query, the list of all files the alarm server
    /// created, the query filter and the released-resources flag.
    /// </summary>
    internal class HistoricalAlarms_MemberDescriptions
    {
        internal const string Alarms = "Auflistung der abgerufenen Meldungen";

        internal const string AlarmTicker = "Informationsereignis über Funktionen des Meldeservers";

        internal const string AsyncAlarmRequestFinished = "Wird ausgelöst, wenn eine asynchrone Abfrage von Meldeinformationen beendet wurde";

        internal const string Files = "Gibt als Auflistung Informationen aller vom Meldeserver erzeugten Dateien zurück";

        internal const string Filter = "Legt den Filter zum Abrufen von historischen Meldeinformationen fest";

        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
    }

    /// <summary>
    /// Texts for a status bar alarm display: the current highest-priority alarm; the Change, Clear
    /// and Toggle events; the filter; the design/run mode flag; which of several equally
    /// prioritised alarms is shown; and whether pending alarms are cycled.
    /// </summary>
    internal class StatusBarAlarm_MemberDescriptions
    {
        internal const string ChangeAlarm = "Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Meldungsinformation sich geändert hat";

        internal const string ClearAlarm = "Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Meldungsinformation gelöscht wird";

        internal const string CurrentAlarm = "Gibt die Meldung mit der aktuell höchsten Priorität zurück.";

        internal const string Filter = "Filtert die Meldeinformationen nach Meldeklasse/-gruppe/-status und Priorität";

        internal const string Online = "Rückgabe Design-/RunMode";

        internal const string SortMode = "Legt bei gleichpriorisierten Meldungen fest, welche Meldung zurückgegeben wird";

        internal const string ToggleAlarm = "Wird ausgelöst, wenn im Togglemodus zwischen den Meldungen gewechselt wird";

        internal const string ToggleAlarms = "Legt fest, ob zwischen mehreren anstehenden Meldungen zyklisch umgeschaltet werden soll";
    }


}
