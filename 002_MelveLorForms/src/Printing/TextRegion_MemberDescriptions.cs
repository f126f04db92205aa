/*
 * German description texts for a text output area inside another control. They cover its colors,
 * border, font and font class, text, alignment and visibility. There are also read-only-worded
 * size and position values and a view-changed event.
 */
namespace MelveLor.Forms.Printing
{
    class TextRegion_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe des Ausgabebereiches fest";

        public const string Border = "Umrandung des Steuerelementes";

        /// <summary>
        /// ClientRect's text: a 'Rectangle' holding the size and position of the available output
        /// area.
        /// </summary>
        public const string ClientRect = "Gibt ein 'Rectangle'-Objekt zurück, dass Abmessungen und Position des zur Verfügung stehenden Ausgabebereiches enthält";

        public const string Font = "Legt die Schriftart fest oder gibt sie zurück";

        public const string FontClass = "Legt einen Satz von Schriftarten fest";

        public const string ForeColor = "Legt die Textfarbe im Ausgabebereich fest";

        public const string Height = "Gibt die Höhe des 'TextRegion'-Objektes zurück";

        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";

        public const string IsVisible = "Gibt zurück, ob das Textfeld sichtbar ist";

        /// <summary>
        /// Location's text: the top-left corner, relative to the control using the region.
        /// </summary>
        public const string Location = "Gibt die Koordinaten der linken oberen Ecke des 'TextRegion'-Objektes bezogen auf das verwendende Steuerelement zurück";

        /// <summary>
        /// The SizeRatio text: ratio of output area size to control size.
        /// </summary>
        public const string SizeRatio = "Gibt das Größenverhältnis von Ausgabebereich und Steuerelement an";

        /// <summary>
        /// In this verbatim string the doubled quotes produce quote marks around the group name
        /// 'Benutzertexte' (user texts).
        /// </summary>
        public const string Text = @"Ermöglicht die Einblendung eines festen Textes oder eines sprachumschaltbaren Textes aus der Gruppe ""Benutzertexte""";

        public const string TextAlign = "Legt die horizontale Ausrichtung des Textes im Ausgabebereich fest";

        public const string ViewChanged = "Wird ausgelöst, wenn sich die Anzeige ändert";

        /// <summary>
        /// Visibility sets how visibility is controlled, while IsVisible is worded as returning
        /// whether the text field is visible.
        /// </summary>
        public const string Visibility = "Legt fest, wie die Sichtbarkeit des Textfeldes im Steuerelement gesteuert werden soll";

        public const string Width = "Gibt die Breite des 'TextRegion'-Objektes zurück";
    }
}
