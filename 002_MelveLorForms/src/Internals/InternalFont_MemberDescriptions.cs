/*
 * Five string constants for font members, each set to an empty string.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class InternalFont_MemberDescriptions
	{
		public const string FontChanged = "";
		public const string IsEmpty = "";
		public const string Name = "";
		public const string Size = "";
		public const string Style = "";
	}
	#pragma warning restore 1591
}
