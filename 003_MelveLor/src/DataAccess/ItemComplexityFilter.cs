using System;
namespace MelveLor.DataAccess
{
    /// <summary>
    /// 
    /// </summary>
    [Flags]
	public enum ItemComplexityFilter
	{
        /// <summary>
        /// 
        /// </summary>
		Simple			= 1,
        /// <summary>
        /// 
        /// </summary>
		Array			= 2,
        /// <summary>
        /// 
        /// </summary>
		Structure		= 4,
		/// <summary>
		/// 
		/// </summary>
		All				= 7,
	}
}
