namespace MelveLor.Services {
	/// <summary>
	/// Handler for the UPS event
	/// </summary>
	public delegate void UPSEventHandler(object sender, UPSEventArgs e);
}
