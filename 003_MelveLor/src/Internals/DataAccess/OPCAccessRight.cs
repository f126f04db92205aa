using System;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Access rights of an item, as given by the "Acc" attribute of the project and as returned by
	/// the OPC server when the item is added (readable = 1, writeable = 2).
	/// </summary>
	[Flags]
	internal enum OPCAccessRight
	{
		/// <summary>No access.</summary>
		None		= 0,
		/// <summary>The item may be read.</summary>
		Read		= 1,
		/// <summary>The item may be written.</summary>
		Write		= 2,
		/// <summary>The item may be read and written.</summary>
		Both		= Read | Write,
		/// <summary>The item is read once only ("1xR") and is not kept up to date.</summary>
		ReadOnce	= 4,
	}
}
