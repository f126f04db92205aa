namespace MelveLor.Services {
	/// <summary>
	/// Handler for the <see cref="BlinkEventArgs"/> event
	/// </summary>
	public delegate void BlinkHandler(object sender, BlinkEventArgs e);
}
