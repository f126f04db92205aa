namespace MelveLor.Forms.Trend
{
    /// <exclude/>
    public delegate void TrendMarkerPointsChangedHandler(object sender, TrendMarkerPointsChangedEventArgs e);
}
