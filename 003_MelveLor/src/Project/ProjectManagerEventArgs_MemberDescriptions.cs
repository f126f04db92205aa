namespace MelveLor.Project
{
    /// <exclude/>
    class ProjectManagerEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt an, ob die Initialisierungsphase der Serverkomponenten erfolgreich durchlaufen wurde.
        /// </summary>
        internal const string Success = "Gibt an, ob die Initialisierungsphase der Serverkomponenten erfolgreich durchlaufen wurde.\n";
    }
}
