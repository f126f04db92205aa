/*
 * Holds German texts for an LED's colours, blinking and visibility, and for its view-change event.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class StateLED_MemberDescriptions
    {
        public const string BlinkCycle = "Angabe des Blinkzyklus";
        public const string ColorOff = "Farbe der LED bei zurückgesetztem Prozessvariablenwert und Monitorbit";
        public const string ColorOn = "Farbe der LED bei gesetztem Prozessvariablenwert und Monitorbit";
        public const string DoBlink = "Legt fest, ob die LED blinken soll";
        /// <summary>
        /// Refers to ColorOn by its quoted name. When on, the LED shows ColorOn; otherwise it shows
        /// ColorOff.
        /// </summary>
        public const string On = "Legt fest, ob die LED die in der Eigenschaft 'ColorOn' angegebene Farbe anzeigen soll";
        public const string ViewChanged = "Ereignis, das einen Anzeigewechsel meldet";
        public const string Visible = "Legt fest, ob die LED sichtbar sein soll";
    }
}
