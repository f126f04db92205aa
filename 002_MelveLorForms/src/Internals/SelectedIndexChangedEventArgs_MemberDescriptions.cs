/*
 * A German description for event data carrying the selected list entry's index.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class SelectedIndexChangedEventArgs_MemberDescriptions
	{
		public const string Index = "Gibt den Index des selektierten Listenelementes zurück";
	}
	#pragma warning restore 1591
}
