namespace MelveLor.DataAccess
{
    /// <exclude/>
    class ItemInfo_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Datentyp nach der Einheitenumrechnung
        /// </summary>
        internal const string CalculatedDataType = "Datentyp nach der Einheitenumrechnung";
        /// <summary>
        /// Angabe des Datentyps
        /// </summary>
        internal const string DataType = "Angabe des Datentyps";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Wert des Parameters "ItemText" aus der Projektdatenbank
        /// </summary>
        internal const string LocalizedName = "Wert des Parameters \"ItemText\" aus der Projektdatenbank";
        /// <summary>
        /// Wert des Parameters "Maximum" aus der Projektdatenbank
        /// </summary>
        internal const string MaxValue = "Wert des Parameters \"Maximum\" aus der Projektdatenbank";
        /// <summary>
        /// Wert des Parameters "Minimum" aus der Projektdatenbank
        /// </summary>
        internal const string MinValue = "Wert des Parameters \"Minimum\" aus der Projektdatenbank";
        /// <summary>
        /// Name des Items aus der Projektdatenbank
        /// </summary>
        internal const string Name = "Name des Items aus der Projektdatenbank";
        /// <summary>
        /// Gibt die Adresse (bei RaldeRen Treibern) bzw. die ItemID (bei OPC-Servern) zurück
        /// </summary>
        internal const string PLCAddress = "Gibt die Adresse (bei RaldeRen Treibern) bzw. die ItemID (bei OPC-Servern) zurück";
    }
}
