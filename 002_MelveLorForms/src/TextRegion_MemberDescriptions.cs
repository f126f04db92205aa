/*
 * Holds German texts for a text region drawn inside a control. They cover its colours, font,
 * alignment and visibility, plus read-only geometry: location relative to the control, width,
 * height and the output rectangle.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TextRegion_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe des Ausgabebereiches fest";
        public const string Border = "Umrandung des Steuerelementes";
        /// <summary>
        /// Describes a 'Rectangle' holding the size and position of the usable output area.
        /// </summary>
        public const string ClientRect = "Gibt ein 'Rectangle'-Objekt zurück, dass Abmessungen und Position des zur Verfügung stehenden Ausgabebereiches enthält";
        public const string DisplayText = "Gibt den aktuell im Textfeld angezeigten Text zurück";
        /// <summary>
        /// Per the text, ExternalText replaces what 'Text' would show, so DisplayText reports the
        /// text actually shown.
        /// </summary>
        public const string ExternalText = "Gibt einen Text an, der die in 'Text' angegebene Anzeige ersetzt";
        public const string Font = "Legt die Schriftart fest oder gibt sie zurück";
        public const string FontClass = "Legt einen Satz von Schriftarten fest";
        public const string ForeColor = "Legt die Textfarbe im Ausgabebereich fest";
        public const string Height = "Gibt die Höhe des 'TextRegion'-Objektes zurück";
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        public const string IsVisible = "Gibt zurück, ob das Textfeld sichtbar ist";
        public const string Location = "Gibt die Koordinaten der linken oberen Ecke des 'TextRegion'-Objektes bezogen auf das verwendende Steuerelement zurück";
        /// <summary>
        /// Describes the ratio between the output area and the control.
        /// </summary>
        public const string SizeRatio = "Gibt das Größenverhältnis von Ausgabebereich und Steuerelement an";
        /// <summary>
        /// The escaped quotes put the group name Benutzertexte in quotation marks.
        /// </summary>
        public const string Text = "Ermöglicht die Einblendung eines festen Textes oder eines sprachumschaltbaren Textes aus der Gruppe \"Benutzertexte\"";
        public const string TextAlign = "Legt die horizontale Ausrichtung des Textes im Ausgabebereich fest";
        public const string ViewChanged = "Wird ausgelöst, wenn sich die Anzeige ändert";
        public const string Visibility = "Legt fest, wie die Sichtbarkeit des Textfeldes im Steuerelement gesteuert werden soll";
        public const string Width = "Gibt die Breite des 'TextRegion'-Objektes zurück";
    }
}
