/*
 * German descriptions for a text output base: border and text position within the control.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class TextOutBase_MemberDescriptions
	{
		public const string Border = "Umrandung des Steuerelementes";
		public const string TextAlign = "Legt die Position des Textes innerhalb des Steuerelementes fest";
	}
	#pragma warning restore 1591
}
