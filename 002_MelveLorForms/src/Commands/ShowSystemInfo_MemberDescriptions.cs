/*
 * A single class description string constant, with CS1591 suppressed.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowSystemInfo_MemberDescriptions
	{
		public const string ClassDescription = "";
	}
	#pragma warning restore 1591
}
