namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the Change-Event of an IOChannel.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.IOChannel"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.ChangeEventArgs"/> containing data related to this event.
    /// </param>
	/// <example>The following event handling routine is part of the generated you need not write that!</example>
	/// <example>
	/// <code lang="CS">
    	/// private void OnChangeTIME(object sender, MelveLor.DataAccess.ChangeEventArgs e)
        /// {
        /// // Project: InstrID
        /// // Title:   Digital Clock
        /// 
        ///     DataAccess.StringIOChannel      us_TIME;
        ///     DataAccess.TimeSpanIOChannel    ts_TIME;
        ///     DataAccess.StringIOChannel      ss_TIME;
        ///     DataAccess.DateIOChannel        d_DATE;
        ///     DataAccess.StringIOChannel      s_DATE;
        ///
        ///     us_TIME = (DataAccess.StringIOChannel)           m_ioStringIOChannelus_TIME;
        ///     ts_TIME = (DataAccess.TimeSpanIOChannel)         m_ioTimeSpanIOChannelts_TIME;
        ///     ss_TIME = (DataAccess.StringIOChannel)           m_ioStringIOChannelss_TIME;
        ///     d_DATE  = (DataAccess.DateIOChannel)             m_ioDateIOChanneld_DATE;
        ///     s_DATE  = (DataAccess.StringIOChannel)           m_ioStringIOChannels_DATE;
        ///
        ///     /* -- BEGIN CODE -- */
        ///     
        ///	    System.DateTime DT = System.DateTime.Now; 
        ///     us_TIME.Value = string.Format("{0:00}:{1:00}:{2:00}",DT.Hour, DT.Minute, DT.Second);   
        ///     s_DATE.Value = string.Format("{0:00}/{1:00}/{2:00}",DT.Day, DT.Month,(DT.Year % 100));
        ///     d_DATE.Value = DT;
        ///
        ///     ss_TIME .Value = string.Format("{0:00}/{1:00}/{2:00} {0:00}:{1:00}:{2:00}",DT.Day, DT.Month,(DT.Year % 100),
        ///                                                                                DT.Hour, DT.Minute, DT.Second);
        ///
        ///    /* -- END CODE -- */    
        ///
        /// }
        /// </code>
		/// </example>
	public delegate void ChangeHandler(object sender, ChangeEventArgs e);
}
