/*
 * German description texts for a control that plots trend values over time as a chart. They cover
 * appearance (border, grid colors, padding, plot area), curves, the vertical marker line and
 * archive notes. They also cover scale layout and dragging, the time axis, zoom, and how trend
 * data is read. There are events for file, marker, online/recorded view, slider, time and property
 * changes, plus clicks on notes.
 */
namespace MelveLor.Forms.Trend
{
    class TrendChart_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, dass den zeitlichen Verlauf von Trendwerten als Diagramm darstellt\n";

        public const string Border = "Umrandung des Steuerelementes";

        public const string Curves = "Legt die anzuzeigenden Trendkurven fest";

        /// <summary>
        /// The FileChanged text ties the event to the 'FileName' property of a 'TrendCurve' used in
        /// the chart.
        /// </summary>
        public const string FileChanged = "Tritt auf, wenn sich die Eigenschaft 'FileName' eines 'TrendCurve'-Objektes ändert, das im 'TrendChart'-Objekt verwendet wird";

        public const string Grid = "Legt die Farben für die Bereichslinien im Diagramm fest";

        public const string Marker = "Legt die Einstellungen für die vertikale Markierungslinie fest";

        /// <summary>
        /// MarkerPointsChanged fires both when the marker line moves and when curves shift under
        /// it.
        /// </summary>
        public const string MarkerPointsChanged = "Wird ausgelöst, wenn die Markierungslinie bewegt wird oder die Kurven sich unter der Markierungslinie verschieben";

        public const string Notes = "Legt fest, wie Archivnotizen im Steuerelement wiedergegeben werden";

        /// <summary>
        /// OnlineChanged's text: switching between the current and the recorded view.
        /// </summary>
        public const string OnlineChanged = "Wird ausgelöst, wenn zwischen der aktuellen und der aufgezeichneten Ansicht umgeschaltet wird";

        public const string Padding = "Gibt den inneren Abstand zwischen Inhalt und Rändern des Steuerelementes an";

        public const string PlotArea = "Legt das Aussehen der Diagrammfläche fest";

        /// <summary>
        /// ScaleDragAndDropEnabled's text: whether curve scales can be moved with the mouse at
        /// runtime.
        /// </summary>
        public const string ScaleDragAndDropEnabled = "Legt fest, ob die Kurvenskalen zur Laufzeit über Mausbedienung bewegt werden können";

        public const string ScaleLayout = "Legt das Verhalten der Kurvenskalen fest";

        public const string SliderScroll = "Wird ausgelöst, wenn der Schieberegler für die Markierungslinie bewegt wird";

        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";

        /// <summary>
        /// The SuspendUpdate text: whether trend values are re-read after a property value changes.
        /// </summary>
        public const string SuspendUpdate = "Legt fest, ob nach dem Ändern eines Eigenschaftenwertes Trendwerte neu gelesen werden";

        /// <summary>
        /// TimeChanged applies to time axis settings in the retrospective view.
        /// </summary>
        public const string TimeChanged = "Tritt auf, wenn sich die Einstellungen der Zeitachse in der rückblickenden Ansicht geändert haben";

        public const string TimeScale = "Legt die Parameter für die Zeitachse fest";

        /// <summary>
        /// TransferMode's text: how trend data is read at initialization or for a look back.
        /// </summary>
        public const string TransferMode = "Legt fest, wie Trenddaten bei der Initialisierung oder bei einer Rückansicht gelesen werden";

        public const string TrendCurvePropertyChanged = "Wird ausgelöst, wenn sich die Eigenschaft eines 'TrendCurve'-Objektes aus der 'Curves'-Auflistung ändert";

        /// <summary>
        /// TrendNoteMouseDown's text: a mouse click on a note shown in the chart.
        /// </summary>
        public const string TrendNoteMouseDown = "Wird ausgelöst, wenn mit der Maus auf eine im 'trendChart' dargestellte Notiz geklickt wird";

        /// <summary>
        /// TrendTimeScalePropertyChanged refers to the 'TrendTimeScale' object held in the
        /// 'TimeScale' property.
        /// </summary>
        public const string TrendTimeScalePropertyChanged = "Wird ausgelöst, wenn sich eine Eigenschaft im 'TrendTimeScale'-Objekt (Eigenschaft 'TimeScale') ändert";

        /// <summary>
        /// The ZoomMode text: how the user can enlarge an area in the control.
        /// </summary>
        public const string ZoomMode = "Legt fest, wie der Benutzer im Steuerelement einen Bereich vergrößern kann";
    }
}
