namespace MelveLor.Internals
{
	/// <summary>
	/// Raised by a multiplex group when its switch variable selects another item.
	/// </summary>
	internal delegate void PDBMuxItemChangedHandler();
}
