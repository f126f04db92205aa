namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Message security mode of an OPC UA endpoint, as found by the discovery of the native client.
	/// </summary>
	internal enum OpcUa_MessageSecurityMode
	{
		/// <summary>No usable endpoint was found.</summary>
		Invalid			= 0,
		/// <summary>Messages are neither signed nor encrypted.</summary>
		None			= 1,
	}
}
