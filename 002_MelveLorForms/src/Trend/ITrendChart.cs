using System;

namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Schnittstelle für Steuerelement 'TrendChart'</para>
    /// <para>Declaration of control 'TrendChart' </para>
    /// </summary>
    public interface ITrendChart
    {
        /// <summary>
        /// <para>Auflistung aller sich auf der TrendChart befindlichen Kurven</para>
        /// <para>Listings of all curves on the TrendChart </para>
        /// </summary>
        TrendCurveCollection Curves
        {
            // Only getters, so the curve collection and time scale belong to the chart and are
            // edited in place.
            get;
        }

        /// <summary>
        /// <para>Zeitachseninformationen</para>
        /// <para>Timescale information</para>
        /// </summary>
        TrendTimeScale TimeScale
        {
            // Changes to members of this object raise TrendTimeScalePropertyChanged, not
            // TimeChanged.
            get;
        }
        
        #region EventHandler

        /// <summary>
        /// <para>Wird ausgelöst, wenn die Markierungslinie bewegt wird oder die Kurven sich unter der Markierungslinie verschieben</para>
        /// <para>Activates the event when the marker is moved or the outlines are moved under the marker</para>
        /// </summary>
        [System.ComponentModel.Description("Wird ausgelöst, wenn die Markierungslinie bewegt wird oder die Kurven sich unter der Markierungslinie verschieben")]
        event TrendMarkerPointsChangedHandler MarkerPointsChanged;

        /// <summary>
        /// <para>Wird ausgelöst, wenn der Schieberegler für die Markierungslinie bewegt wird</para>
        /// <para>Activates the event when the slider for the marker is moved</para>
        /// </summary>
        [System.ComponentModel.Description("Wird ausgelöst, wenn der Schieberegler für die Markierungslinie bewegt wird")]
        event SliderScrollEventHandler SliderScroll;

        /// <summary>
        /// <para>Tritt auf, wenn sich die Einstellungen der Zeitachse in der rückblickenden Ansicht geändert haben</para>
        /// <para>Occurs when the settings to the timescale were changed in the retrospective view</para>
        /// </summary>
        [System.ComponentModel.Description("Tritt auf, wenn sich die Einstellungen der Zeitachse in der rückblickenden Ansicht geändert haben")]
        event EventHandler TimeChanged;

        /// <summary>
        /// <para>Wird ausgelöst, wenn zwischen der aktuellen und der aufgezeichneten Ansicht umgeschaltet wird</para>
        /// <para>Activates the event when it switched between the current and the saved view</para>
        /// </summary>
        [System.ComponentModel.Description("Wird ausgelöst, wenn zwischen der aktuellen und der aufgezeichneten Ansicht umgeschaltet wird")]
        event EventHandler OnlineChanged;

        /// <summary>
        /// <para>Tritt auf, wenn sich die Eigenschaft "FileName" eines "TrendCurve"-Objektes ändert, das im "TrendChart"-Objekt verwendet wird</para>
        /// <para>Occurs when the property "FileName" of a "TrendCurve" change, that is used in "TrendChart"</para>
        /// </summary>
        [System.ComponentModel.Description("Tritt auf, wenn sich die Eigenschaft 'FileName' eines 'TrendCurve'-Objektes ändert, das im 'TrendChart'-Objekt verwendet wird")]
        event EventHandler FileChanged;

        /// <summary>
        /// <para>Wird ausgelöst, wenn sich die Eigenschaft eines "TrendCurve"-Objektes aus der "Curves"-Auflistung ändert</para>
        /// <para>Activates the event when the Property of an "TrendCurve"-object from the "Curves"-list has changed</para>
        /// </summary>
        [System.ComponentModel.Description("Wird ausgelöst, wenn sich die Eigenschaft eines 'TrendCurve'-Objektes aus der 'Curves'-Auflistung ändert")]
        event EventHandler TrendCurvePropertyChanged;

        /// <summary>
        /// <para>Wird ausgelöst, wenn sich eine Eigenschaft im "TrendTimescale"-Objekt (Eigenschaft "TimeScale") ändert</para>
        /// <para>Activates the event when a property in "TrendTimescale"-object (Property "Timescale") has changed</para>
        /// </summary>
        [System.ComponentModel.Description("Wird ausgelöst, wenn sich eine Eigenschaft im 'TrendTimeScale'-Objekt (Eigenschaft 'TimeScale') ändert")]
        event EventHandler TrendTimeScalePropertyChanged;

        #endregion EventHandler 

    }
}
