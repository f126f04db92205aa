namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Marks the item classes that are built on ItemBase.
	/// </summary>
	public interface IItemBase
	{
	}
}
