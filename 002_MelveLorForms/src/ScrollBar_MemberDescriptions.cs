/*
 * Holds the German Property Browser texts for the scroll bar control as const strings named after
 * its members. They describe the value range (Minimum, Maximum, Value), two step sizes, the events
 * around a move and the look of the track, thumb and arrow buttons. Seven of the texts match
 * ScrollBarProperties_MemberDescriptions word for word and must be kept in step by hand.
 */
using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ScrollBar class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ScrollBar_MemberDescriptions
    {
        /* Used by ScrollBar class. */
        public const string ArrowButtonSize = "Legt die Abmessungen der Pfeiltasten fest";
        /// <summary>
        /// Delay that applies while a mouse button is held down on the control.
        /// </summary>
        public const string AutoScrollRate = "Legt die Verzögerung bei der Bedienung durch eine gehaltene Maustaste fest";
        public const string BackColor = "Legt die Hintergrundfarbe der Positionierungsleiste fest";
        public const string BackColorButton = "Legt die Hintergrundfarbe der Pfeiltasten an den Enden der Bildlaufleiste fest";
        public const string BackColorThumb = "Legt die Hintergrundfarbe des Positionierungszeiger (Thumb) an den Enden der Bildlaufleiste fest\n";
        /// <summary>
        /// Raised before the display is reduced by 'SmallChange'. BeforeSmallIncrement is the
        /// matching event before an increase.
        /// </summary>
        public const string BeforeSmallDecrement = "Wird ausgelöst, bevor die Anzeige der Laufleiste um den in der Eigenschaft 'SmallChange' angegebenen Wert verringert wird";
        public const string BeforeSmallIncrement = "Wird ausgelöst, bevor die Anzeige der Laufleiste um den in der Eigenschaft 'SmallChange' angegebenen Wert vergrößert wird";
        public const string ForeColorButton = "Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest";
        public const string ForeColorButtonDisabled = "Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest, wenn die Bildlaufleiste nicht aktiv ist";
        /// <summary>
        /// Step for fast movement. SmallChange is the normal step, and the page buttons in
        /// ShowPageButtons use this larger one.
        /// </summary>
        public const string LargeChange = "Legt das Raster für die beschleunigte Bewegung fest";
        public const string Maximum = "Legt den Wert der Maximalposition fest";
        /// <summary>
        /// Value of the Value property at which the thumb is at its minimum position. Maximum gives
        /// the value at the other end.
        /// </summary>
        public const string Minimum = "Legt den Wert der Value-Eigenschaft fest, bei dem der Positionierungszeiger auf der Minimalposition steht";
        /// <summary>
        /// Raised when the thumb has moved. ValueChanged, in contrast, reports any change of Value.
        /// </summary>
        public const string Scroll = "Wird ausgelöst, wenn der Positionierungszeiger bewegt wurde";
        public const string ShowEndButtons = "Legt fest, ob die Pfeiltasten sichtbar sein sollen, die zum Anfang, bzw. zum Ende des Bildlaufbereiches steuern";
        public const string ShowPageButtons = "Legt fest, ob die Pfeiltasten sichtbar sein sollen, die über 'LargeChange' gesteuert den Bildlaufbereiches nach oben oder unten steuern\n";
        public const string SmallChange = "Legt das Raster für die normale Bewegung fest";
        public const string Style = "Bestimmt das Aussehen der Bildlaufleiste";
        public const string ThumbActive = "Legt fest, ob die Bedienung über Positionsleiste oder Positionierungszeiger erlaubt sind";
        /// <summary>
        /// Sets the orientation of the scroll bar.
        /// </summary>
        public const string Type = "Legt die Ausrichtung des Steuerelementes fest";
        public const string Value = "Gibt den aktuellen Positionswert zurück oder legt ihn fest";
        public const string ValueChanged = "Wird ausgelöst, wenn sich der Wert der Value-Eigenschaft geändert hat";
    }
}
