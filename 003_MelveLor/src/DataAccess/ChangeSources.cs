namespace MelveLor.DataAccess
{
	/// <summary>
	/// 
	/// </summary>
	public enum ChangeSources
	{
		/// <summary>
		/// 
		/// </summary>
		Process,
		/// <summary>
		/// 
		/// </summary>
		ExternalOPCClient,
		/// <summary>
		/// 
		/// </summary>
		System,
		/// <summary>
		/// 
		/// </summary>
		Application,
		/// <summary>
		/// 
		/// </summary>
		ValueProperty,
		/// <summary>
		/// 
		/// </summary>
		StopEdit,
		/// <summary>
		/// 
		/// </summary>
		Recipe,
		/// <summary>
		/// 
		/// </summary>
		View,
		/// <summary>
		/// 
		/// </summary>
		UnitConversion,
		/// <summary>
		/// 
		/// </summary>
		Quality,
		/// <summary>
		/// 
		/// </summary>
		Configuration,
		/// <summary>
		/// Alarm System
		/// </summary>
		Alarm,
		/// <summary>
		/// No source given
		/// </summary>
		None,
	}
}
