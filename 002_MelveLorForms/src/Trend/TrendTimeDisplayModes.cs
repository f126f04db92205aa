namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Anzeigeart für steuernde Elemente des Steuerelementes 'TrendTimeAxis'</para>
    /// <para>Viewtype for controlling elements of the Control 'TrendTimeAxis'</para>
    /// </summary>
    public enum TrendTimeDisplayModes
    {
        /// <summary>
        /// <para>Anzeige des 'OnlineButtons'</para>
        /// <para>Display of the 'OnlineButtons'</para>
        /// </summary>
        OnlineButton,

        /// <summary>
        /// <para>Anzeige der 'ScrollButtons'</para>
        /// <para>Display of the 'ScrollButtons'</para>
        /// </summary>
        ScrollButtons,

        /// <summary>
        /// <para>Anzeige der 'ScrollBar'</para>
        /// <para>Display of the 'ScrollBar'</para>
        /// </summary>
        ScrollBar,

        /// <summary>
        /// <para>Anzeige des 'DateTimeInput'</para>
        /// <para>Display of the 'DateTimeInput'</para>
        /// </summary>
        DateTimeIn
    }
}
