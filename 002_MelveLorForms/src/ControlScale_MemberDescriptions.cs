/*
 * Holds German description texts for the members of a control scale: ruler, tick lines, scale
 * values and unit text. There is one string constant per member and no methods or state.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ControlScale_MemberDescriptions
    {
        public const string AutoAlignment = "Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt";
        /// <summary>
        /// The text gives DecPoint two effects: it sets the number of decimal places, and it shifts
        /// integer values by that many places. Read literally, a setting of 2 would show 1234 as
        /// 12.34.
        /// </summary>
        public const string DecPoint = "Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen";
        public const string Display = "Legt fest, welche Bestandteile im Steuerelement dargestellt werden";
        public const string EndArrow = "Legt fest, ob ein Pfeil am Ende des Lineals angezeigt wird";
        public const string EndArrowSize = "Legt die Größe des Pfeils am Ende des Lineals fest";
        public const string Font = "Legt die Schriftart für die Skalenwerte fest";
        public const string ForeColorRuler = "Legt die Farbe des Lineals und der Skalenstriche fest";
        public const string ForeColorScale = "Legt die Farbe der Skalenwerte fest";
        public const string Format = "Legt das Zahlenformat der Skalenwerte fest";
        /// <summary>
        /// The infrastructure wording marks this member as internal support rather than a setting
        /// for users.
        /// </summary>
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        /// <summary>
        /// Legt fest, wie mit der Anzeige von Grenzwerten umgegangen wird
        /// </summary>
        public const string LimitsVisibility = "Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden";
        /// <summary>
        /// The major grid and minor grid each have their own line width, here and on the next line,
        /// and their own step width in RulerMajorAlign and RulerMinorAlign.
        /// </summary>
        public const string LineWidthMajor = "Legt die Breite der Skalenlinien des Hauptrasters fest";
        public const string LineWidthMinor = "Legt die Breite der Skalenlinien des Unterrasters fest";
        public const string Logarithm = "Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll";
        public const string Position = "Legt die Anordnung von Skala und Skalenwerten fest";
        public const string RulerMajorAlign = "Gibt die Schrittweite der Skalenlinien des Hauptrasters an";
        public const string RulerMinorAlign = "Gibt die Schrittweite der Skalenlinien des Unterrasters an";
        public const string RulerType = "Legt fest, welche Bestandteile der Skala gezeichnet werden";
        /// <summary>
        /// Step width for the printed scale values, set apart from the step widths of both grids.
        /// </summary>
        public const string ScaleAlign = "Gibt die Schrittweite der Skalenwerte an";
        /// <summary>
        /// Describes the size ratio between grid lines and scale values. SizeRatio on the next line
        /// instead sets the size of the whole scale within the control.
        /// </summary>
        public const string ScaleSizeRatio = "Legt das Größenverhältnis zwischen Rasterlinien und Skalenwerten fest";
        public const string SizeRatio = "Legt die Größe der Skala im Steuerelement fest";
        public const string TextAlign = "Legt die Ausrichtung der Skalenwerte in der Skala fest";
        /// <summary>
        /// Unit describes how the unit text area looks, while UnitLayout describes where that area
        /// is placed.
        /// </summary>
        public const string Unit = "Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt";
        public const string UnitLayout = "Legt fest, wo der Einheitentext in der Skala angezeigt wird";
        /// <summary>
        /// Describes an event raised when any property of the class changes.
        /// </summary>
        public const string ViewChanged = "Wird ausgelöst, wenn sich eine Eigenschaft der Klasse geändert hat";
        public const string Visible = "Legt fest, ob die Skala im Steuerelement sichtbar sein soll";
    }
}
