using System;
namespace MelveLor.DataAccess
{
    /// <summary>
    /// 
    /// </summary>
    [Flags]
	public enum ItemDataTypeFilter
	{
        /// <summary>
        /// 
        /// </summary>
		VT_Bool			= 1,
        /// <summary>
        /// 
        /// </summary>
		VT_I1			= 2,
        /// <summary>
        /// 
        /// </summary>
		VT_I2			= 4,
        /// <summary>
        /// 
        /// </summary>
		VT_I4			= 8,
        /// <summary>
        /// 
        /// </summary>
		VT_UI1			= 0x10,
        /// <summary>
        /// 
        /// </summary>
		VT_UI2			= 0x20,
        /// <summary>
        /// 
        /// </summary>
		VT_UI4			= 0x40,
        /// <summary>
        /// 
        /// </summary>
		VT_R4			= 0x080,
        /// <summary>
        /// 
        /// </summary>
		VT_R8			= 0x100,
        /// <summary>
        /// 
        /// </summary>
		VT_Date			= 0x200,
        /// <summary>
        /// 
        /// </summary>
		VT_Bstr			= 0x400,
        /// <summary>
        /// 
        /// </summary>
		VT_Bit			= 0x0800,
        /// <summary>
        /// 
        /// </summary>
		VT_None			= 0x1000,
        /// <summary>
        /// 
        /// </summary>
		VT_Struct		= 0x2000,
		/// <summary>
		/// Just whole numbers
		/// </summary>
		Integer			= VT_Bool	| VT_I1	| VT_I2	| VT_I4	| 
						  VT_UI1	| VT_UI2 | VT_UI4	| VT_Bit,
		/// <summary>
		/// All Types which can be described as a number
		/// </summary>
		Numeric			= Integer | VT_R4 | VT_R8,
		/// <summary>
		/// Select Any Type
		/// </summary>
		All				= Numeric | VT_Date | VT_Bstr | VT_Struct,
	}
}
