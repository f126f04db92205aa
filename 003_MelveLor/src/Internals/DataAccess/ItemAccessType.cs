using System;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Which part of a data item an item assignment refers to.
	/// </summary>
	[Flags]
	internal enum ItemAccessType
	{
		/// <summary>The whole value of the item.</summary>
		Default				= 0,
		/// <summary>One bit of the value.</summary>
		SingleBit			= 1,
		/// <summary>A range of bits of the value.</summary>
		BitSection			= 2,
		/// <summary>One element of an array item.</summary>
		ArrayElement		= 4,
		/// <summary>One member of a structure item.</summary>
		StructureElement	= 8,
	}
}
