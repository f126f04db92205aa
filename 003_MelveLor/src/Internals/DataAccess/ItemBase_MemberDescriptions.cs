namespace MelveLor.Internals.DataAccess
{
    /// <exclude/>
    class ItemBase_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den Editierzustand des Objektes an
        /// </summary>
        internal const string EditState = "Gibt den Editierzustand des Objektes an";
        /// <summary>
        /// Ermittelt, ob das Objekt momentan eine gültige Itemanmeldung verwaltet
        /// </summary>
        internal const string IsAttached = "Ermittelt, ob das Objekt momentan eine gültige Itemanmeldung verwaltet";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Wert des Parameters "Maximum" aus der Projektdatenbank
        /// </summary>
        internal const string ItemMaxValue = "Wert des Parameters \"Maximum\" aus der Projektdatenbank";
        /// <summary>
        /// Wert des Parameters "Minimum" aus der Projektdatenbank
        /// </summary>
        internal const string ItemMinValue = "Wert des Parameters \"Minimum\" aus der Projektdatenbank";
        /// <summary>
        /// Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück
        /// </summary>
        internal const string LocalizableName = "Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück";
        /// <summary>
        /// Wert des Parameters "ItemText" aus der Projektdatenbank
        /// </summary>
        internal const string LocalizedName = "Wert des Parameters \"ItemText\" aus der Projektdatenbank";
        /// <summary>
        /// Name des Items aus der Projektdatenbank
        /// </summary>
        internal const string Name = "Name des Items aus der Projektdatenbank";
        /// <summary>
        /// Angabe, ob sich die Applikation im Run- oder im DesignMode befindet
        /// </summary>
        internal const string Online = "Angabe, ob sich die Applikation im Run- oder im DesignMode befindet";
        /// <summary>
        /// Gibt zurück, ob Daten mit dem Variablenkern oder dem Rezeptserver ausgetauscht werden
        /// </summary>
        internal const string RecipeEdit = "Gibt zurück, ob Daten mit dem Variablenkern oder dem Rezeptserver ausgetauscht werden";
        /// <summary>
        /// Bestimmt, ob das Objekt an der Rezeptverwaltung teilnimmt
        /// </summary>
        internal const string RecipeMember = "Bestimmt, ob das Objekt an der Rezeptverwaltung teilnimmt";
        /// <summary>
        /// Wert des Parameters "ItemText" aus der Projektdatenbank
        /// </summary>
        internal const string Text = "Wert des Parameters \"ItemText\" aus der Projektdatenbank";
    }
}
