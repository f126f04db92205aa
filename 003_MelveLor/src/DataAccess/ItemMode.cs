namespace MelveLor.DataAccess
{

	/// <summary>
	/// 
	/// </summary>
	public enum ItemMode
	{
		/// <summary>
		/// 
		/// </summary>
		Bits			= 0,
		/// <summary>
		/// 
		/// </summary>
		Value			= 1,
		/// <summary>
		/// 
		/// </summary>
		Masked			= 2,
	}
}
