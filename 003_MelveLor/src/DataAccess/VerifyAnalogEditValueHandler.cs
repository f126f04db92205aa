namespace MelveLor.DataAccess
{
	/// <summary>
	/// Handles the verify-Event of an analog edit-IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.AnalogEdit"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.VerifyAnalogEditValueEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void VerifyAnalogEditValueHandler( object sender,
		VerifyAnalogEditValueEventArgs e);
}
