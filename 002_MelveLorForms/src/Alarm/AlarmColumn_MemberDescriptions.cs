/*
 * Holds German description texts for alarm column members and for their collection as compile-time
 * string constants, one internal class per described type. Each constant carries the name of the
 * member it describes, so that name is the only link between a text and its member, and renaming
 * one side alone breaks the pairing. Because the values are const, every place that reads them
 * gets the text inlined at compile time.
 */
namespace MelveLor.Forms.Alarm {
    /// <summary>
    /// Most texts here describe static properties that each create one kind of alarm information,
    /// such as the time, the class or the priority. AlarmProperty, Alignment, FreeParam,
    /// HeaderText, Left and Width describe per-column settings instead.
    /// </summary>
    internal class AlarmColumn_MemberDescriptions {
        public const string AcknowledgeTime = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Quittierungszeit\"";
        public const string ActivationCounter = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Reaktiviert\"";
        public const string ActivationTime = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Zeit\"";
        public const string AlarmProperty = "Gibt den Typ der Alarminformation zurück";
        public const string Alignment = "Legt die Ausrichtung des Textes im Feld fest";
        public const string Class = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Alarmklasse\"";
        public const string DeactivationTime = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Deaktivierungszeit\"";
        public const string FreeParam = "Legt den Namen des freien Parameters fest";
        public const string Group = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Alarmgruppe\"";
        public const string HeaderText = "Gibt den Text des Spaltenkopfes zurück";
        public const string Left = "Legt die Position des linken Spaltenrandes fest";
        public const string Param1 = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Parameter1\"";
        public const string Param2 = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Parameter2\"";
        public const string Priority = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Priorität\"";
        public const string State = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Status\"";
        public const string Text = "Statische Eigenschaft zum Erzeugen der Alarminformation \"Text\"";
        public const string Width = "Legt die Breite der Spalte fest";
    }

    internal class AlarmColumnCollection_MemberDescriptions {
        public const string CollectionChanged = "Wird ausgelöst, wenn ein Element hinzugefügt, gelöscht oder geändert werden";
        public const string Item = "Zugriff auf ein Element der Auflistung";
        public const string LanguageChange = "Wird ausgelöst, wenn sich die Sprache im Projekt ändert";
        /// <summary>
        /// Per this text, the collection width is the sum of all column widths, so columns of 80,
        /// 120 and 200 would give 400.
        /// </summary>
        public const string Width = "Gibt die Summe der 'Width'-Eigenschaften aller 'AlarmColumn'-Objekte zurück";
    }
}
