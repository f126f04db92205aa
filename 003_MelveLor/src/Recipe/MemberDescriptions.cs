namespace MelveLor.Recipe
{
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class RecipeNote_MemberDescriptions
    {
        /// <summary>
        /// Gibt die eindeutige Kennung der Notiz innerhalb der Rezeptdatei zurück (RecipeNote => ID)
        /// </summary>
        internal const string ID = "Gibt die eindeutige Kennung der Notiz innerhalb der Rezeptdatei zurück";
        /// <summary>
        /// Gibt den Text der Notiz zurück (RecipeNote => Note)
        /// </summary>
        internal const string Note = "Gibt den Text der Notiz zurück";
        /// <summary>
        /// Gibt den beim Hinzufügen der Notiz übergebenen Zeitstempel zurück (RecipeNote => TimeStamp)
        /// </summary>
        internal const string TimeStamp = "Gibt den beim Hinzufügen der Notiz übergebenen Zeitstempel zurück";
        /// <summary>
        /// Gibt den Namen des Benutzers an, der beim Zeitpunkt des Hinzufügens der Notiz in der Applikation angemeldet war (RecipeNote => UserName)
        /// </summary>
        internal const string UserName = "Gibt den Namen des Benutzers an, der beim Zeitpunkt des Hinzufügens der Notiz in der Applikation angemeldet war";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class RecipeNotes_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (RecipeNotes => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (RecipeNotes => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
        /// <summary>
        /// Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann (RecipeNotes => MaxTime)
        /// </summary>
        internal const string MaxTime = "Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
        /// <summary>
        /// Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann (RecipeNotes => MinTime)
        /// </summary>
        internal const string MinTime = "Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
        /// <summary>
        /// Legt eine Benutzernamen fest, der zur Filterung der Daten genutzt wird (RecipeNotes => User)
        /// </summary>
        internal const string User = "Legt eine Benutzernamen fest, der zur Filterung der Daten genutzt wird";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class SaveRecipeEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt den Namen der Rezeptdatei zurück, in die die Werte aus dem Rezeptpuffer gespeichert werden sollten (SaveRecipeEventArgs => FileName)
        /// </summary>
        internal const string FileName = "Gibt den Namen der Rezeptdatei zurück, in die die Werte aus dem Rezeptpuffer gespeichert werden sollten";
        /// <summary>
        /// Gibt den von der Rezeptdefinition zur Zeit verwendeten Pfad für die Rezeptdateien zurück (SaveRecipeEventArgs => FilePath)
        /// </summary>
        internal const string FilePath = "Gibt den von der Rezeptdefinition zur Zeit verwendeten Pfad für die Rezeptdateien zurück";
        /// <summary>
        /// Gibt zurück, ob der Methodenaufruf 'Save' erfolgreich war (SaveRecipeEventArgs => Result)
        /// </summary>
        internal const string Result = "Gibt zurück, ob der Methodenaufruf 'Save' erfolgreich war";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class SetRecipeEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt zurück, ob der Methodenaufruf 'Set' erfolgreich war (SetRecipeEventArgs => Result)
        /// </summary>
        internal const string Result = "Gibt zurück, ob der Methodenaufruf 'Set' erfolgreich war";
    }
}
