namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLoggingFilter_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Legt den Endzeitpunkt des zeitlichen Filters fest
        /// </summary>
        internal const string MaxTime = "Legt den Endzeitpunkt des zeitlichen Filters fest";
        /// <summary>
        /// Legt den Startzeitpunkt des zeitlichen Filters fest
        /// </summary>
        internal const string MinTime = "Legt den Startzeitpunkt des zeitlichen Filters fest";
        /// <summary>
        /// Legt den Namen eines Benutzers fest, nach dem gefiltert werden soll
        /// </summary>
        internal const string User = "Legt den Namen eines Benutzers fest, nach dem gefiltert werden soll";
    }
}
