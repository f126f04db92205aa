/*
 * German description texts for border settings. Each of the four edges has one style text and one
 * visibility text. There is also a default style text for all four edges and a property-changed
 * event text.
 */
namespace MelveLor.Forms.Printing
{
    class BorderStyle_MemberDescriptions
    {
        public const string Bottom = "Legt den Stil der unteren Rahmenlinie fest";

        public const string BottomVisible = "Gibt zurück, ob die untere Rahmenlinie sichtbar ist";

        /// <summary>
        /// Default's text gives one border style as the preset for all four edges of the control.
        /// </summary>
        public const string Default = "Legt einen Rahmenstil als Vorgabe für die vier Kanten des Steuerelementes fest";

        public const string Left = "Legt den Stil der linken Rahmenlinie fest";

        public const string LeftVisible = "Gibt zurück, ob die linke Rahmenlinie sichtbar ist";

        public const string PropertyChanged = "Tritt auf, wenn sich ein Eigenschaftenwert ändert";

        public const string Right = "Legt den Stil der rechten Rahmenlinie fest";

        public const string RightVisible = "Gibt zurck, ob die rechte Rahmenlinie sichtbar ist\n";

        public const string Top = "Legt den Stil der oberen Rahmenlinie fest\n";

        public const string TopVisible = "Gibt zurck, ob die obere Rahmenlinie sichtbar ist\n";
    }
}
