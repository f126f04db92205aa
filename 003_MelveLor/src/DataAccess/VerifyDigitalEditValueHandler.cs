namespace MelveLor.DataAccess
{

	/// <summary>
	/// Handles the verify-Event of an digital edit-IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.DigitalEdit"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.VerifyDigitalEditValueEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void VerifyDigitalEditValueHandler( object sender,
		VerifyDigitalEditValueEventArgs e);
}
