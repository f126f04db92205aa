namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the OptionGroup class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class OptionGroup_MemberDescriptions
    {
        /* Used by OptionGroup class. */
        public const string Editable = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        /// <summary>
        /// The quoted interface name must match the real interface if that interface is ever
        /// renamed.
        /// </summary>
        public const string Member = "Gibt das Objekt zurück, das die 'IOptionGroupMember'-Schnittstelle implementiert";
        public const string Number = "Legt die Gruppennummer fest";
        /// <summary>
        /// SetMode decides whether the active control can be reset.
        /// </summary>
        public const string SetMode = "Legt fest, ob das aktive Steuerelement zurückgesetzt werden kann";
    }
}
