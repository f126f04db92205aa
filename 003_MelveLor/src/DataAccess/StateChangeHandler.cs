namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the StateChange-Event of an IODevice.
	/// </summary>
	/// <param name="sender">The object that raised the event, usually a
	///              <see cref="MelveLor.DataAccess.IOChannel"/>.</param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.StateChangeEventArgs"/> containing data related to this event.
    ///</param>
	public delegate void StateChangeHandler(object sender, StateChangeEventArgs e);
}
