namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the verify-Event of an IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.EditField"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.VerifyEditValueEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void VerifyEditValueHandler(object sender, VerifyEditValueEventArgs e);
}
