using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableAlarms
	/// </summary>
	internal	interface		IEnumerableAlarms
	{
		/// <summary>
		/// 
		/// </summary>
		int			Count
		{
			// Indexed access only; there is no enumeration.
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmItem	this[int index]
		{
			get;
		}
	}
}
