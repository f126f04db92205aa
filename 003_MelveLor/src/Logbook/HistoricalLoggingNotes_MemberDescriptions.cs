namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLoggingNotes_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Anzahl der Elemente in der Auflistung
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }



}
