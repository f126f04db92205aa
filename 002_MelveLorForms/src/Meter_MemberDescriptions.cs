/*
 * Holds the German Property Browser texts for the pointer instrument control as const strings
 * named after its members. The scale texts (ruler and value colours, min and max, both grid steps,
 * ruler type and value step) match those in Scale_MemberDescriptions word for word. They are
 * separate copies and must be kept in step by hand.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Meter class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Meter_MemberDescriptions
    {
        /* Used by Meter class. */
        public const string ClassDescription = "Steuerelement, das ein Zeigerinstrument darstellt";
        public const string BackColorMeter = "Legt die Hintergrundfarbe des Zeigerinstrumentes fest";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert";
        public const string ForeColorRuler = "Legt die Farbe des Lineals und der Skalenstriche fest";
        public const string ForeColorScale = "Legt die Farbe der Skalenwerte fest";
        public const string MaxValue = "Legt den maximalen Skalenwert fest";
        public const string MinValue = "Legt den minimalen Skalenwert fest";
        /// <summary>
        /// Major grid step. RulerMinorAlign gives the finer step of a second layer of lines, and
        /// ScaleAlign gives a separate step for the printed values.
        /// </summary>
        public const string RulerMajorAlign = "Gibt die Schrittweite der Skalenlinien des Hauptrasters an";
        public const string RulerMinorAlign = "Gibt die Schrittweite der Skalenlinien des Unterrasters an";
        public const string RulerType = "Legt fest, welche Bestandteile der Skala gezeichnet werden";
        public const string ScaleAlign = "Gibt die Schrittweite der Skalenwerte an";
        public const string ScaleDisplay = "Legt fest, welche Bestandteile der Skala im Steuerelement dargestellt werden";
        public const string ShowMeterBorder = "Legt fest, ob um das Zeigerinstrument zusätzlich ein Rahmen gezeichnet werden soll";
        /// <summary>
        /// Names the process variable whose value sets the pointer deflection. The Change event
        /// text refers to this bound value.
        /// </summary>
        public const string VWItem = "Legt die Prozessvariable fest, deren Wert den Zeigerausschlag bestimmt";
    }
}
