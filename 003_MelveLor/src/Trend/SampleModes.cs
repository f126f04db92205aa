namespace MelveLor.Trend {
	/// <summary>
	/// flags indicating how trending is controlled
	/// </summary>
	public enum SampleModes {
		/// <summary>
		/// trends are sampled synchronously to the RT Kernel
		/// </summary>
		SyncToKernel,
		/// <summary>
		/// trends are sampled at specified time intervals (not until v3)
		/// </summary>
		TimeBase,
		/// <summary>
		/// x values are given by specified variable (not until v3)
		/// </summary>
		XVariable
	}
}
