/*
 * Holds German description texts for a shape control's members as string constants, one per member
 * name. Because each is a const, its value is compiled into every place that reads it.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class Shape_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe des Steuerelementes fest";
        /// <summary>
        /// The BitChange text names 'VWItem' in quotes, so renaming that member leaves this text
        /// out of step.
        /// </summary>
        public const string BitChange = "Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert";
        public const string BorderColor = "Farbe der Umrandung";
        public const string BorderWidth = "Breite der Umrandung";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der angebundenen Variablen ändert";
        public const string ClassDescription = "Steuerelement, das eine geometrische Form mit Farbumschlag darstellt";
        public const string FillColors = "Auflistung von Farben, die bei Änderung des Prozesswertes angezeigt werden sollen";
        public const string Outline = "Auswahl der geometrischen Form";
        public const string VWItem = "Anbindung an eine Prozessvariable";
    }
}
