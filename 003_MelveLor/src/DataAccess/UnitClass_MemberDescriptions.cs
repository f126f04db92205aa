namespace MelveLor.DataAccess
{
    /// <exclude/>
    class UnitClass_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen
        /// </summary>
        internal const string DecPoint = "Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen";
        /// <summary>
        /// Name der Einheitenklasse
        /// </summary>
        internal const string Name = "Name der Einheitenklasse";
        /// <summary>
        /// Wertesummand/ -versatz
        /// </summary>
        internal const string Offset = "Wertesummand/ -versatz";
        /// <summary>
        /// Wertefaktor
        /// </summary>
        internal const string Slope = "Wertefaktor";
        /// <summary>
        /// Wert des Definitionsparameters "Einheitentext"
        /// </summary>
        internal const string UnitName = "Wert des Definitionsparameters \"Einheitentext\"";
        /// <summary>
        /// X-Koordinate des ersten Geradenpunktes
        /// </summary>
        internal const string X1 = "X-Koordinate des ersten Geradenpunktes";
        /// <summary>
        /// X-Koordinate des zweiten Geradenpunktes
        /// </summary>
        internal const string X2 = "X-Koordinate des zweiten Geradenpunktes";
        /// <summary>
        /// Y-Koordinate des ersten Geradenpunktes
        /// </summary>
        internal const string Y1 = "Y-Koordinate des ersten Geradenpunktes";
        /// <summary>
        /// Y-Koordinate des ersten Geradenpunktes
        /// </summary>
        internal const string Y2 = "Y-Koordinate des ersten Geradenpunktes";
    }
}
