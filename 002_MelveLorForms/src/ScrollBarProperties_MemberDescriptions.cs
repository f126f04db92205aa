/*
 * Holds the German Property Browser texts for the grouped scroll bar settings of a host control.
 * Seven of the texts, covering the colours and the end and page buttons, match
 * ScrollBar_MemberDescriptions word for word. Visibility and Width are specific to the group and
 * apply to all scroll bars of the control. The texts are const strings and must be kept in step
 * with those copies by hand.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ScrollBarProperties class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ScrollBarProperties_MemberDescriptions
    {
        /* Used by ScrollBarProperties class. */
        public const string BackColor = "Legt die Hintergrundfarbe der Positionierungsleiste fest";
        /// <summary>
        /// Colour of the arrow buttons, distinct from BackColor, which colours the track.
        /// </summary>
        public const string BackColorButton = "Legt die Hintergrundfarbe der Pfeiltasten an den Enden der Bildlaufleiste fest";
        public const string BackColorThumb = "Legt die Hintergrundfarbe des Positionierungszeiger (Thumb) an den Enden der Bildlaufleiste fest\n";
        public const string ForeColorButton = "Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest";
        public const string ForeColorButtonDisabled = "Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest, wenn die Bildlaufleiste nicht aktiv ist";
        public const string ShowEndButtons = "Legt fest, ob die Pfeiltasten sichtbar sein sollen, die zum Anfang, bzw. zum Ende des Bildlaufbereiches steuern";
        /// <summary>
        /// Page buttons move the range by the scroll bar's 'LargeChange', while the end buttons in
        /// ShowEndButtons jump to the start or the end.
        /// </summary>
        public const string ShowPageButtons = "Legt fest, ob die Pfeiltasten sichtbar sein sollen, die über 'LargeChange' gesteuert den Bildlaufbereiches nach oben oder unten steuern\n";
        /// <summary>
        /// Sets which scroll bars the control shows.
        /// </summary>
        public const string Visibility = "Legt fest, welche Bildlaufleisten im Steuerelement angezeigt werden sollen";
        public const string Width = "Legt die Breite der Bildlaufleisten fest";
    }
}
