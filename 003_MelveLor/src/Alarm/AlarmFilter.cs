/*
 * Declares an internal handler type that receives a pre- or post-change mode.
 */
namespace MelveLor.Alarm
{
	using MelveLor.Internals.Alarm;

	internal	delegate	void	InternalAlarmFilterChangeEventHandler( object sender, FilterChangeMode e);
	internal	enum		FilterChangeMode
	{
		PreChange,
		PostChange,
	}
}
