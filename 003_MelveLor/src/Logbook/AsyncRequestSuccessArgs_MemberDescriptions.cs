namespace MelveLor.Logbook
{
    /// <exclude/>
    class AsyncRequestSuccessArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt an, ob die Abfrage gespeicherter Protokollereignisdaten erfolgreich war
        /// </summary>
        internal const string Success = "Gibt an, ob die Abfrage gespeicherter Protokollereignisdaten erfolgreich war";
    }
}
