/*
 * German descriptions for an object whose font depends on a font class. A font and a font class
 * name each come with an event raised when that value changes. InternalFont has an empty text.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class FontClassDependentObject_MemberDescriptions
	{
		public const string Font = "Legt die aktuell zu verwendende Schriftart fest";
		public const string FontChanged = "Wird ausgelöst, wenn sich die Schriftart ändert";
		/// <summary>
		/// FontClass names a font class definition.
		/// </summary>
		public const string FontClass = "Legt den Namen der Fontklassendefinition fest";
		public const string FontClassChanged = "Wird ausgelöst, wenn sich der Wert der 'FontClass'-Eigenschaft ändert";
		public const string InternalFont = "";
	}
	#pragma warning restore 1591
}
