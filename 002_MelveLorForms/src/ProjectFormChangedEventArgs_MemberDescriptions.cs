namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ProjectFormChangedEventArgs class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ProjectFormChangedEventArgs_MemberDescriptions
    {
        /* Used by ProjectFormChangedEventArgs class. */
        public const string CanBack = "Gibt zurück, ob über die 'Back'-Methode zu einem anderen Formular zurückgeblättert werden kann";
        /// <summary>
        /// These texts match the CanBack and CanForward texts in ProjectForms; change both classes
        /// together.
        /// </summary>
        public const string CanForward = "Gibt zurück, ob über die 'Forward'-Methode zu einem anderen Formular vorgeblättert werden kann";
        public const string NewForm = "Gibt den Namen des neu angezeigten Formulars zurück";
        public const string PreviousForm = "Gibt den Namen des vor dem Wechsel angezeigten Formulars zurück";
    }
}
