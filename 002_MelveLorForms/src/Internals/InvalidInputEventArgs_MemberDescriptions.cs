/*
 * German descriptions for invalid-input event data: the applied character filter and the character
 * that filter rejected.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class InvalidInputEventArgs_MemberDescriptions
	{
		public const string CharacterFilter = "Gibt den angewendeten Zeichenkettenfilter zurück";
		/// <summary>
		/// InvalidCharacter is the single entered character the filter rejected.
		/// </summary>
		public const string InvalidCharacter = "Gibt das eingegebene und vom Filter als unzulässig erkannte Zeichen zurück";
	}
	#pragma warning restore 1591
}
