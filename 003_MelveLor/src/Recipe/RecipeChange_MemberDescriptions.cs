namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeChange_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Neuer gespeicherter Wert der über VWItem festgelegten Variablen
        /// </summary>
        internal const string NewValue = "Neuer gespeicherter Wert der über VWItem festgelegten Variablen";
        /// <summary>
        /// Vorhergehender gespeicherter Wert der über VWItem festgelegten Variablen
        /// </summary>
        internal const string OldValue = "Vorhergehender gespeicherter Wert der über VWItem festgelegten Variablen";
        /// <summary>
        /// Zeitpunkt der Änderung
        /// </summary>
        internal const string TimeStamp = "Zeitpunkt der Änderung";
        /// <summary>
        /// Name des Benutzers, der die Änderung vorgenommen hat
        /// </summary>
        internal const string UserName = "Name des Benutzers, der die Änderung vorgenommen hat";
        /// <summary>
        /// Name der Variablen
        /// </summary>
        internal const string VWItem = "Name der Variablen";
    }
}
