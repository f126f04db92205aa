namespace MelveLor.DataAccess
{

	/// <summary>
	/// This Delegate handles Events of an Analog-IODevice
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.IOChannel"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.AnalogChangeEventArgs"/> containing data related to this event.
    /// </param>
    public delegate void AnalogChangeHandler(object sender, AnalogChangeEventArgs e);
}
