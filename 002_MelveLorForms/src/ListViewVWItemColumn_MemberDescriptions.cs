namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewVWItemColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewVWItemColumn_MemberDescriptions
    {
        /* Used by ListViewVWItemColumn class. */
        public const string DecPoint = "Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen";
        /// <summary>
        /// DecPoint covers two cases: for whole-number values it shifts the decimal point, and for
        /// floating-point values it sets the digits after the point.
        /// </summary>
        public const string Mode = "Legt fest, ob Prozessvariablenwerte oder Prozessvariablentexte angegeben werden";
        /// <summary>
        /// RecipeMember picks the source of the value, either the variable core or the recipe
        /// buffer.
        /// </summary>
        public const string RecipeMember = "Legt fest, ob die Variablenwerte aus dem Variablenkern oder dem Rezeptpuffer angezeigt werden sollen";
        public const string UnitConversion = "Legt fest, ob für den Variablenwert eine Einheitenumrechnung durchgeführt werden soll";
    }
}
