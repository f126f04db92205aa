namespace MelveLor.DataAccess
{
	/// <summary>
	/// Interface of UnitClass, a switchable unit.
	/// </summary>
	public interface IUnitClass
	{
	}
}
