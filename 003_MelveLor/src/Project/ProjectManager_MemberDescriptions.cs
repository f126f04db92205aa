namespace MelveLor.Project
{
    /// <exclude/>
    class ProjectManager_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Legt fest, ob die vom Betriebssystem festgelegten Tastenkombinationen bedient werden können
        /// </summary>
        internal const string DisableWindowsKeys = "Legt fest, ob die vom Betriebssystem festgelegten Tastenkombinationen bedient werden können";
        /// <summary>
        /// Meldet das Ende der Initialisierungsphase der Serverkomponenten
        /// </summary>
        internal const string InitReady = "Meldet das Ende der Initialisierungsphase der Serverkomponenten";
        /// <summary>
        /// Meldet das Ende der Terminierungsphase der Serverkomponenten
        /// </summary>
        internal const string ProjectShutdownFinished = "Meldet das Ende der Terminierungsphase der Serverkomponenten";
        /// <summary>
        /// Ermöglicht eine Verzögerung im Startverhalten
        /// </summary>
        internal const string StartDelay = "Ermöglicht eine Verzögerung im Startverhalten";
    }



}
