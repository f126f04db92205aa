using System;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// When the default value of an item is used ("DefMode" attribute of the item).
	/// </summary>
	[Flags]
	internal enum DefaultMode
	{
		/// <summary>The default value is not used.</summary>
		None			= 0,
		/// <summary>The default value is used at start.</summary>
		OnStart			= 1,
		/// <summary>The default value is used on a communication failure.</summary>
		OnCommFailure	= 2,
		/// <summary>The default value is shown on the HMI.</summary>
		ToHMI			= 4,
	}
}
