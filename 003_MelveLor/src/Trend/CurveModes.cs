namespace MelveLor.Trend {
	/// <summary>
	/// flags to specify how trend curves should be drawn
	/// </summary>
	public enum CurveModes {
		/// <summary>
		/// Interpolated is 0 by position, so a default CurveModes value draws interpolated.
		/// </summary>
		Interpolated,
		StepCurve
	}
}
