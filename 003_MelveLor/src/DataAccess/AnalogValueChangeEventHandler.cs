namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the ValueChange-Event of an AnalogEdit IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.AnalogEdit"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.AnalogValueChangeEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void AnalogValueChangeEventHandler( object sender,
		AnalogValueChangeEventArgs e);
}
