namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// How an item group is activated ("ActivationMode" attribute of the group).
	/// </summary>
	internal enum GroupActivationMode
	{
		/// <summary>The group is active while any of its items is active.</summary>
		Automatic	= 0,
		/// <summary>The group is always active.</summary>
		Always		= 1,
	}
}
