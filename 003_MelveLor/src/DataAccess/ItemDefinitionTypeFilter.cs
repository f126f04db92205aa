using System;

namespace MelveLor.DataAccess
{
    /// <summary>
    /// 
    /// </summary>
    [Flags]
	public enum ItemDefinitionTypeFilter
	{
		// "bit-coded", is a mask
		/// <summary>
		/// 
		/// </summary>
		Internal		= 0x01,
		/// <summary>
		/// 
		/// </summary>
		ClientInternal	= 0x02,
		/// <summary>
		/// 
		/// </summary>
		Channel			= 0x04,
		/// <summary>
		/// 
		/// </summary>
		Adapter			= 0x08,
		/// <summary>
		/// 
		/// </summary>
		Multiplexer		= 0x10,
		/// <summary>
		/// 
		/// </summary>
		Pseudo			= 0x20,
		/// <summary>
		/// 
		/// </summary>
		Server			= Internal | Channel | Adapter,
		/// <summary>
		/// 
		/// </summary>
		Client			= ClientInternal | Multiplexer,
		/// <summary>
		/// 
		/// </summary>
		Existing		= Internal | ClientInternal | Channel | Adapter | Multiplexer,
		/// <summary>
		/// 
		/// </summary>
		All				= Existing | Pseudo
	}
}
