namespace MelveLor.DataAccess
{
	/// <summary>
	/// 
	/// </summary>
	public enum ChangedBy
	{
		/// <summary>
		/// 
		/// </summary>
		Config,
		/// <summary>
		/// 
		/// </summary>
		Process,
		/// <summary>
		/// 
		/// </summary>
		ValueProperty,
		/// <summary>
		/// 
		/// </summary>
		Recipe,
		/// <summary>
		/// 
		/// </summary>
		StopEdit,
		/// <summary>
		/// 
		/// </summary>
		UnitConversion,
	}
}
