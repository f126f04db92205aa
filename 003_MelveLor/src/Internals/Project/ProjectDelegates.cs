namespace MelveLor.Internals.Project
{
	/// <summary>
	/// Handler of the SystemsContainer's OneSecondTick event
	/// </summary>
	internal delegate void OneSecondTickHandler();

	/// <summary>
	/// What the runtime does after the systems have saved on a power failure
	/// </summary>
	internal enum PowerFailureRuntimeBehavior
	{
		/// <summary>No more file access, the application keeps running</summary>
		Stop = 1,
		/// <summary>The project is shut down</summary>
		Shutdown = 2
	}

	/// <summary>
	/// How the power failure message reaches the runtime
	/// </summary>
	internal enum PowerFailureMessageType
	{
		WindowMessage = 1
	}
}
