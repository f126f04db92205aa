namespace MelveLor.Logbook
{
    /// <exclude/>
    class LoggingCategories_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Anzahl der Elemente in der Auflistung
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }



}
