namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the BitChange-Event of an Bit-IODevice.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.IOChannel"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.BitChangeEventArgs"/> containing data related to this event.
    /// </param>
	public delegate void BitChangeHandler(object sender, BitChangeEventArgs e);
}
