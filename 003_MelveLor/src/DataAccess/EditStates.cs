namespace MelveLor.DataAccess
{

	/// <summary>
	/// 
	/// </summary>
	public enum EditStates
	{
		/// <summary>
		/// 
		/// </summary>
		Unchanged,
		/// <summary>
		/// 
		/// </summary>
		Editing,
		/// <summary>
		/// 
		/// </summary>
		Changed,
	}
}
