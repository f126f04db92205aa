namespace MelveLor
{
	/// <summary>
	/// Access direction of an item.
	/// </summary>
	public enum ItemDir
	{
		/// <summary>
		/// Read, write, or the third access mode C.
		/// </summary>
		R	= 0,
		W	= 1,
		C	= 2,
	}
}
