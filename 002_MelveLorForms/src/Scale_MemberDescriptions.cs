/*
 * Holds the German Property Browser texts for the scale control as const strings named after its
 * members. They cover the value range and its change events, two grid layers with their own steps
 * and line widths, number format and decimal places, an optional end arrow, a logarithmic or
 * linear split and a unit text area. Eight of the texts match Meter_MemberDescriptions word for
 * word and must be kept in step by hand.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Scale class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Scale_MemberDescriptions
    {
        /* Used by Scale class. */
        public const string ClassDescription = "Steuerelement, das eine Skala darstellt";
        public const string AutoAlignment = "Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt";
        /// <summary>
        /// Says whether the range of printed values grows by itself so that every number stays
        /// visible.
        /// </summary>
        public const string AutoLayout = "Legt fest, ob der Bereich der Skalenwerte automatisch vergrößert wird, damit alle Zahlen sichtbar sind";
        /// <summary>
        /// Has two meanings that depend on the value type: decimal places for non-integer values,
        /// or a shift by that many decimal places for integers. ListViewVWItemColumn's DecPoint
        /// text carries the same two meanings.
        /// </summary>
        public const string DecPoint = "Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen";
        public const string Direction = "Legt die Ausrichtung des Steuerelementes fest";
        public const string Display = "Legt fest, welche Bestandteile im Steuerelement dargestellt werden";
        public const string EndArrow = "Legt fest, ob ein Pfeil am Ende des Lineals angezeigt wird";
        /// <summary>
        /// Size of the arrow switched on through EndArrow.
        /// </summary>
        public const string EndArrowSize = "Legt die Größe des Pfeils am Ende des Lineals fest";
        public const string ForeColorRuler = "Legt die Farbe des Lineals und der Skalenstriche fest";
        public const string ForeColorScale = "Legt die Farbe der Skalenwerte fest";
        public const string Format = "Legt das Zahlenformat der Skalenwerte fest";
        public const string Label = "Ermöglicht die Darstellung eines Textes im Steuerelement";
        /// <summary>
        /// Describes how the ends of the value range are shown on the scale.
        /// </summary>
        public const string LimitsVisibility = "Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden";
        public const string LineWidthMajor = "Legt die Breite der Skalenlinien des Hauptrasters fest";
        public const string LineWidthMinor = "Legt die Breite der Skalenlinien des Unterrasters fest";
        /// <summary>
        /// Chooses between a logarithmic and a linear division of the scale.
        /// </summary>
        public const string Logarithm = "Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll";
        public const string MaxValue = "Legt den maximalen Skalenwert fest";
        /// <summary>
        /// Fires when 'MaxValue' changes. MinValueChange is the matching event for 'MinValue'.
        /// </summary>
        public const string MaxValueChange = "Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert";
        public const string MinValue = "Legt den minimalen Skalenwert fest";
        public const string MinValueChange = "Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert";
        public const string RulerMajorAlign = "Gibt die Schrittweite der Skalenlinien des Hauptrasters an";
        public const string RulerMinorAlign = "Gibt die Schrittweite der Skalenlinien des Unterrasters an";
        public const string RulerType = "Legt fest, welche Bestandteile der Skala gezeichnet werden";
        public const string ScaleAlign = "Gibt die Schrittweite der Skalenwerte an";
        public const string ScalePosition = "Legt die Anordnung von Skala und Skalenwerten fest";
        /// <summary>
        /// Size ratio between the grid lines and the printed values that share the control.
        /// </summary>
        public const string ScaleSizeRatio = "Legt das Größenverhältnis zwischen Rasterlinien und Skalenwerten fest";
        public const string TextAlign = "Legt die Ausrichtung der Skalenwerte im Steuerelement fest";
        public const string Unit = "Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt";
        /// <summary>
        /// Names the unit class definition that defines unit switching. UseUnitText decides whether
        /// that class's active conversion text is shown, and UnitLayout and Unit place and style
        /// it.
        /// </summary>
        public const string UnitClass = "Legt den Namen der Einheitenklassendefinition fest, die eine Einheitenumschaltung definiert";
        public const string UnitLayout = "Legt fest, wo der Einheitentext in der Skala angezeigt wird";
        public const string UseUnitText = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";
    }
}
