namespace MelveLor.Trend
{
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Archive_MemberDescriptions
    {
        /// <summary>
        /// Gibt den Namen der aktuellen Datei zurück (Archive => CurrentFile)
        /// </summary>
        internal const string CurrentFile = "Gibt den Namen der aktuellen Datei zurück";
        /// <summary>
        /// Gibt den Dateipfad der Archivdateien zurück (Archive => FilePath)
        /// </summary>
        internal const string FilePath = "Gibt den Dateipfad der Archivdateien zurück";
        /// <summary>
        /// Gibt eine Auflistung zurück, die die Informationen der von dem Archiv erzeugten Dateien kapselt (Archive => Files)
        /// </summary>
        internal const string Files = "Gibt eine Auflistung zurück, die die Informationen der von dem Archiv erzeugten Dateien kapselt";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind (Archive => IsDisposed)
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Gibt die interne Kennung des Indextextes zurück, der den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache bildet (Archive => LocalizableText)
        /// </summary>
        internal const string LocalizableText = "Gibt die interne Kennung des Indextextes zurück, der den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache bildet";
        /// <summary>
        /// Gibt den Wert des Parameters 'Archivgröße' (für Folgearchive) bzw. 'Ringpuffergröße' (für Ringpuffer) zurück (Archive => MaxSamples)
        /// </summary>
        internal const string MaxSamples = "Gibt den Wert des Parameters 'Archivgröße' (für Folgearchive) bzw. 'Ringpuffergröße' (für Ringpuffer) zurück";
        /// <summary>
        /// Name der Archivdefinition (Archive => Name)
        /// </summary>
        internal const string Name = "Name der Archivdefinition";
        /// <summary>
        /// Wird ausgelöst, wenn zur Überwachung angemeldete neue Trenddaten im Archiv aufgezeichnet werden (Archive => NewTrendData)
        /// </summary>
        internal const string NewTrendData = "Wird ausgelöst, wenn zur Überwachung angemeldete neue Trenddaten im Archiv aufgezeichnet werden";
        /// <summary>
        /// Gibt eine Auflistung von Notizen zurück, die zu den Archivdateien geschrieben wurden (Archive => Notes)
        /// </summary>
        internal const string Notes = "Gibt eine Auflistung von Notizen zurück, die zu den Archivdateien geschrieben wurden";
        /// <summary>
        /// Ermöglicht den Zugriff auf die zusätzlichen Informationen, die zur aktuellen Archivdatei gespeichert werden können (Archive => Parameters)
        /// </summary>
        internal const string Parameters = "Ermöglicht den Zugriff auf die zusätzlichen Informationen, die zur aktuellen Archivdatei gespeichert werden können";
        /// <summary>
        /// Wird ausgelöst, wenn eine über 'AsyncGetTrendData' gestartete Abfrage abgeschlossen wurde (Archive => RequestedTrendData)
        /// </summary>
        internal const string RequestedTrendData = "Wird ausgelöst, wenn eine über 'AsyncGetTrendData' gestartete Abfrage abgeschlossen wurde";
        /// <summary>
        /// Gibt die Aufzeichnungsart der Archivdefinition zurück (Archive => SampleMode)
        /// </summary>
        internal const string SampleMode = "Gibt die Aufzeichnungsart der Archivdefinition zurück";
        /// <summary>
        /// Gibt den Abtastzyklus an (Archive => ScanTime)
        /// </summary>
        internal const string ScanTime = "Gibt den Abtastzyklus an";
        /// <summary>
        /// Gibt den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache zurück (Archive => Text)
        /// </summary>
        internal const string Text = "Gibt den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache zurück";
        /// <summary>
        /// Auflistung der Trendobjekte (Archive => Trends)
        /// </summary>
        internal const string Trends = "Auflistung der Trendobjekte";
        /// <summary>
        /// Wird ausgelöst, wenn eine Archivdatei manipuliert wird (Archive => TrendTicker)
        /// </summary>
        internal const string TrendTicker = "Wird ausgelöst, wenn eine Archivdatei manipuliert wird";
        /// <summary>
        /// Gibt den Namen der als 'X-Variable' gewählten Variablen (Archive => XVariable)
        /// </summary>
        internal const string XVariable = "Gibt den Namen der als 'X-Variable' gewählten Variablen";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class ArchiveNote_MemberDescriptions
    {
        /// <summary>
        /// Text der Notiz (ArchiveNote => NoteText)
        /// </summary>
        internal const string NoteText = "Text der Notiz";
        /// <summary>
        /// Zur Notiz angegebener Zeitstempel (ArchiveNote => TimeStamp)
        /// </summary>
        internal const string TimeStamp = "Zur Notiz angegebener Zeitstempel";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class ArchiveNotes_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (ArchiveNotes => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (ArchiveNotes => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
        /// <summary>
        /// Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann (ArchiveNotes => MaxTime)
        /// </summary>
        internal const string MaxTime = "Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
        /// <summary>
        /// Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann (ArchiveNotes => MinTime)
        /// </summary>
        internal const string MinTime = "Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Archives_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (Archives => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (Archives => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class DataFile_MemberDescriptions
    {
        /// <summary>
        /// Gibt den Namen der Datei an (DataFile => FileName)
        /// </summary>
        internal const string FileName = "Gibt den Namen der Datei an";
        /// <summary>
        /// Gibt den Zeitstempel des letzten in der Datei aufgezeichneten Wertes zurück (DataFile => MaxTime)
        /// </summary>
        internal const string MaxTime = "Gibt den Zeitstempel des letzten in der Datei aufgezeichneten Wertes zurück";
        /// <summary>
        /// Gibt den Zeitstempel des ersten in der Datei aufgezeichneten Wertes zurück (DataFile => MinTime)
        /// </summary>
        internal const string MinTime = "Gibt den Zeitstempel des ersten in der Datei aufgezeichneten Wertes zurück";
        /// <summary>
        /// Gibt eine Auflistung der in der Datei gespeicherten Notizen zurück (DataFile => Notes)
        /// </summary>
        internal const string Notes = "Gibt eine Auflistung der in der Datei gespeicherten Notizen zurück";
        /// <summary>
        /// Ermöglicht den Zugriff auf die zusätzlichen Informationen, die zur Archivdatei gespeichert werden können (DataFile => Parameters)
        /// </summary>
        internal const string Parameters = "Ermöglicht den Zugriff auf die zusätzlichen Informationen, die zur Archivdatei gespeichert werden können";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class DataFiles_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (DataFiles => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (DataFiles => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class DisplayParameters_MemberDescriptions
    {
        /// <summary>
        /// Bestimmt, wie die Linie zwischen Punkten interpoliert wird (DisplayParameters => CurveMode)
        /// </summary>
        internal const string CurveMode = "Bestimmt, wie die Linie zwischen Punkten interpoliert wird";
        /// <summary>
        /// y-Position des oberen Toleranzbandes.
        /// (DisplayParameters => LimitMax)
        /// </summary>
        internal const string LimitMax = "y-Position des oberen Toleranzbandes.\n";
        /// <summary>
        /// Farbe des oberen Toleranzbandes (DisplayParameters => LimitMaxColor)
        /// </summary>
        internal const string LimitMaxColor = "Farbe des oberen Toleranzbandes";
        /// <summary>
        /// y-Position des unteren Toleranzbandes (DisplayParameters => LimitMin)
        /// </summary>
        internal const string LimitMin = "y-Position des unteren Toleranzbandes";
        /// <summary>
        /// Farbe des unteren Toleranzbandes (DisplayParameters => LimitMinColor)
        /// </summary>
        internal const string LimitMinColor = "Farbe des unteren Toleranzbandes";
        /// <summary>
        /// Maximal anzeigbarer Aufzeichnungswert.
        /// (DisplayParameters => MaxValue)
        /// </summary>
        internal const string MaxValue = "Maximal anzeigbarer Aufzeichnungswert.";
        /// <summary>
        /// Minimal anzeigbarer Aufzeichnungswert.
        /// (DisplayParameters => MinValue)
        /// </summary>
        internal const string MinValue = "Minimal anzeigbarer Aufzeichnungswert.";
        /// <summary>
        /// Farbe der Kurve (DisplayParameters => PenColor)
        /// </summary>
        internal const string PenColor = "Farbe der Kurve";
        /// <summary>
        /// Strichstärke der Kurve (DisplayParameters => PenWidth)
        /// </summary>
        internal const string PenWidth = "Strichstärke der Kurve";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class NewTrendDataEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt die Anzahl der Datensätze an (NewTrendDataEventArgs => Count)
        /// </summary>
        internal const string Count = "Gibt die Anzahl der Datensätze an";
        /// <summary>
        /// Feld von neu aufgezeichneten Datensätzen (NewTrendDataEventArgs => Data)
        /// </summary>
        internal const string Data = "Feld von neu aufgezeichneten Datensätzen";
        /// <summary>
        /// Name der Trenddefinition, deren Werte neu aufgezeichnet wurden (NewTrendDataEventArgs => Trend)
        /// </summary>
        internal const string Trend = "Name der Trenddefinition, deren Werte neu aufgezeichnet wurden";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class ParameterConfig_MemberDescriptions
    {
        /// <summary>
        /// Wert der eingestellten Hysterese (ParameterConfig => Hysteresis)
        /// </summary>
        internal const string Hysteresis = "Wert der eingestellten Hysterese";
        /// <summary>
        /// Wert des Definitionsparameters "Maximum" (ParameterConfig => Maximum)
        /// </summary>
        internal const string Maximum = "Wert des Definitionsparameters \"Maximum\"";
        /// <summary>
        /// Wert des Definitionsparameters "Minimum" (ParameterConfig => Minimum)
        /// </summary>
        internal const string Minimum = "Wert des Definitionsparameters \"Minimum\"";
        /// <summary>
        /// Name der aufgezeichneten Prozessvariablen (ParameterConfig => VWItem)
        /// </summary>
        internal const string VWItem = "Name der aufgezeichneten Prozessvariablen";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class RequestedTrendDataEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt den Dateinamen zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde (RequestedTrendDataEventArgs => FileName)
        /// </summary>
        internal const string FileName = "Gibt den Dateinamen zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde";
        /// <summary>
        /// Gibt den Parameterwert 'maxTime' zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde (RequestedTrendDataEventArgs => MaxTime)
        /// </summary>
        internal const string MaxTime = "Gibt den Parameterwert 'maxTime' zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde";
        /// <summary>
        /// Gibt den Parameterwert 'minTime' zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde (RequestedTrendDataEventArgs => MinTime)
        /// </summary>
        internal const string MinTime = "Gibt den Parameterwert 'minTime' zurück, der bei der 'AsyncGetTrendData'-Abfrage übergeben wurde";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Trend_MemberDescriptions
    {
        /// <summary>
        /// Name der Archivdefinition, der der Trend zugeordnet ist (Trend => Archive)
        /// </summary>
        internal const string Archive = "Name der Archivdefinition, der der Trend zugeordnet ist";
        /// <summary>
        /// Objekt, das die Ansichtenparameter der Trenddefinition enthält (Trend => DisplayParameters)
        /// </summary>
        internal const string DisplayParameters = "Objekt, das die Ansichtenparameter der Trenddefinition enthält";
        /// <summary>
        /// Name der Trenddefinition (Trend => Name)
        /// </summary>
        internal const string Name = "Name der Trenddefinition";
        /// <summary>
        /// Objekt, das die Aufzeichnungsparameter der Trenddefinition enthält (Trend => Parameters)
        /// </summary>
        internal const string Parameters = "Objekt, das die Aufzeichnungsparameter der Trenddefinition enthält";
        /// <summary>
        /// Gibt den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache zurück (Trend => Text)
        /// </summary>
        internal const string Text = "Gibt den sprachumschaltbaren Definitionsnamen in der aktuell  im Projekt gewählten Sprache zurück";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class TrendManager_MemberDescriptions
    {
        /// <summary>
        /// Statische Eigenschaft, die als Auflistung den Zugriff auf die Archivdefinitionen des Projektes erlaubt (TrendManager => Archives)
        /// </summary>
        internal const string Archives = "Statische Eigenschaft, die als Auflistung den Zugriff auf die Archivdefinitionen des Projektes erlaubt";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Trends_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (Trends => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (Trends => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class TrendSample_MemberDescriptions
    {
        /// <summary>
        /// Zusätzliche Informationen zum Aufzeichnungswert (TrendSample => State)
        /// </summary>
        internal const string State = "Zusätzliche Informationen zum Aufzeichnungswert";
        /// <summary>
        /// Zeitstempel der Aufzeichnung (TrendSample => Time)
        /// </summary>
        internal const string Time = "Zeitstempel der Aufzeichnung";
        /// <summary>
        /// Aufgezeichneter Wert (TrendSample => Value)
        /// </summary>
        internal const string Value = "Aufgezeichneter Wert";
        /// <summary>
        /// Gibt den aufgezeichneten X-Variablenwert bei einer X/Y-Aufzeichnung an (TrendSample => XValue)
        /// </summary>
        internal const string XValue = "Gibt den aufgezeichneten X-Variablenwert bei einer X/Y-Aufzeichnung an";
        /// <summary>
        /// Gibt den aufgezeichneten Trendwert bei einer X/Y-Aufzeichnung zurück (TrendSample => YValue)
        /// </summary>
        internal const string YValue = "Gibt den aufgezeichneten Trendwert bei einer X/Y-Aufzeichnung zurück";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class TrendTickerEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Angabe der Ursache des 'TrendTicker'-Ereignisses (TrendTickerEventArgs => TickerCode)
        /// </summary>
        internal const string TickerCode = "Angabe der Ursache des 'TrendTicker'-Ereignisses";
        /// <summary>
        /// Zur Zeit nicht verwendet (TrendTickerEventArgs => Trend)
        /// </summary>
        internal const string Trend = "Zur Zeit nicht verwendet";
    }
}
