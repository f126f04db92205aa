namespace MelveLor.DataAccess
{

	/// <summary>
	/// Handles the verify-Event of a state IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.StateEdit"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.VerifyStateEditValueEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void VerifyStateEditValueHandler( 
		object sender, VerifyStateEditValueEventArgs e);
}
