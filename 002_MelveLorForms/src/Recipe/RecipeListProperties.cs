namespace MelveLor.Forms.Recipe
{
    /// <summary>
    /// <para>Aufzählungstyp für die Auswahl einer Eigenschaft für die Zeilendarstellung der Auflistung von Rezeptdateien und Rezeptvariablen</para>
    /// <para>Enumeration type for selecting a property for the line presentation of the list of Receipefiles and Recipevariables</para>
    /// </summary>
    public enum RecipeListProperties
    {
        /// <summary>
        /// <para>Leere Zeile</para>
        /// <para>Empty line</para>
        /// </summary>
        None,

        /// <summary>
        /// <para>Dateiname</para>
        /// <para>Filename</para>
        /// </summary>
        FileName,

        /// <summary>
        /// <para>Dateibeschreibung</para>
        /// <para>Filedescription</para>
        /// </summary>
        FileDescription,

        /// <summary>
        /// <para>Benutzer, der die Datei zuletzt gespeichert hat</para>
        /// <para>Username who saved the file lastly</para>
        /// </summary>
        FileChangedBy,

        /// <summary>
        /// <para>Speicherzeitpunkt</para>
        /// <para>Save time</para>
        /// </summary>
        FileChangedAt,

        /// <summary>
        /// <para>Anzahl der Änderungen</para>
        /// <para>Count of changes</para>
        /// </summary>
        FileChangesCount,

        /// <summary>
        /// <para>Anzahl der Hinweise</para>
        /// <para>Count of notes</para>
        /// </summary>
        FileNotesCount,

        /// <summary>
        /// <para>Die im Projektdesigner angezeigte Variablenkurzbezeichnung</para>
        /// <para>Variable name displayed in Project designer</para>
        /// </summary>
        ItemAlias,

        /// <summary>
        /// <para>Die im Projektdesigner angezeigte Variablenbeschreibung</para>
        /// <para>Variable description displayed in Project designer</para>
        /// </summary>
        ItemText,

        /// <summary>
        /// <para>Variablenwert in der Datei</para>
        /// <para>Variable value in File</para>
        /// </summary>
        ItemValue,

        /// <summary>
        /// <para>Variablenunit in der Datei</para>
        /// <para>Variable Unit in file</para>
        /// </summary>
        ItemUnit,

        /// <summary>
        /// <para>Variablenminimalwert in der Datei</para>
        /// <para>Variable minimum value in file</para>
        /// </summary>
        ItemMinValue,

        /// <summary>
        /// <para>Variablenmaximalwert in der Datei</para>
        /// <para>Variable maximum value in file</para>
        /// </summary>
        ItemMaxValue,

        /// <summary>
        /// <para>Im Projektdesigner gespeicherter Variablendefaultwert</para>
        /// <para>Variable default value stored in Project designer</para>
        /// </summary>
        ItemDefaultValue
    }
}
