using System;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Which accesses of an item are tracked ("R", "W" and "C" of the TrackType attribute).
	/// </summary>
	[Flags]
	internal enum TrackType
	{
		/// <summary>Nothing is tracked.</summary>
		None	= 0,
		/// <summary>Reads are tracked.</summary>
		Read	= 1,
		/// <summary>Writes are tracked.</summary>
		Write	= 2,
		/// <summary>Value changes are tracked.</summary>
		Change	= 4,
	}
}
