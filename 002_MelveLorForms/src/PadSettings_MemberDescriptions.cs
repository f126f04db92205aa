namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PadSettings class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PadSettings_MemberDescriptions
    {
        /* Used by PadSettings class. */
        public const string ClassName = "Legt eine alternative Tastatur fest";
        public const string KeySize = "Legt die Größe der Bildschirmtastatur fest";
        /// <summary>
        /// Location is only used when Position is set to 'Manual'; the quoted mode name must match
        /// the enum value.
        /// </summary>
        public const string Location = "Legt die Position der Bildschirmtastatur fest, wenn der Positionierungsmodus auf 'Manual' eingestellt ist";
        public const string Modal = "Legt fest, ob die Bildschirmtastatur modal aufgerufen werden soll";
        public const string Position = "Legt den Positionierungsmodus der Bildschirmtastatur fest";
    }
}
