namespace MelveLor.DataAccess
{
	/// <summary>
	/// The VARTYPE values that one can use with
	/// <see cref="MelveLor.DataAccess.DataTypes"/>
	/// </summary>
    /// <see cref="MelveLor.DataAccess.DataTypes" />
	public enum DataTypes
	{
		//
		// Value types
		//
		/// <summary>
		/// Empty data
		/// </summary>
		VT_EMPTY		=	0,

		/// <summary>
		/// Null data
		/// </summary>
		VT_NULL			=	1,

		/// <summary>
		/// A 16-bit signed integer
		/// </summary>
		VT_I2			=	2,

		/// <summary>
		/// A 32-bit signed integer
		/// </summary>
		VT_I4			=	3,

		/// <summary>
		/// A 32-bit floating point real number
		/// </summary>
		VT_R4			=	4,

		/// <summary>
		/// A 64-bit floating point real number
		/// </summary>
		VT_R8			=	5,

		/// <summary>
		/// A date and time value
		/// </summary>
		VT_DATE			=	7,

		/// <summary>
		/// A string
		/// </summary>
		VT_BSTR			=	8,

		/// <summary>
		/// A boolean value
		/// </summary>
		VT_BOOL			=	11,

		/// <summary>
		/// A 8-bit signed integer
		/// </summary>
		VT_I1			=	16,

		/// <summary>
		/// A 8-bit unsigned integer
		/// </summary>
		VT_UI1			=	17,

		/// <summary>
		/// A 16-bit unsigned integer
		/// </summary>
		VT_UI2			=	18,

		/// <summary>
		/// A 32-bit unsigned integer
		/// </summary>
		VT_UI4			=	19,

		/// <summary>
		/// A 32-bit integer
		/// </summary>
		VT_INT			=	22,

        /// <summary>
        /// 
        /// </summary>
		VT_UINT			=	23,	// A unsigned 32 bit integer

        /// <summary>
        /// Array flag, combined with the element type
        /// </summary>
		VT_ARRAY		=	0x2000
	}
}
