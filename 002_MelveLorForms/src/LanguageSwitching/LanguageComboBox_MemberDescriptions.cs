/*
 * German descriptions for a combo box that switches the language. Five inherited members are
 * overridden and described as having no function. LanguageMode sets which text appears in the
 * selection list.
 */
namespace MelveLor.Forms.LanguageSwitching
{
	#pragma warning disable 1591
	internal class LanguageComboBox_MemberDescriptions
	{
		public const string ClassDescription = "Steuerelement das die Umschaltung der Sprache über ein Kombinationsfeld erlaubt";
		/// <summary>
		/// Text, UseTouchKeyboard and Editable also appear in the ComboBoxBase texts, but here they
		/// are marked as overridden without function.
		/// </summary>
		public const string Text = "Überschrieben, keine Funktion";
		public const string UseTouchKeyboard = "Überschrieben, keine Funktion";
		public const string Editable = "Überschrieben, keine Funktion";
		public const string TextPrefix = "Überschrieben, keine Funktion";
		public const string TextGroup = "Überschrieben, keine Funktion";
        public const string LanguageMode = "Legt fest, welche Textausgabe in der Auswahlliste erfolgt";
    }
	#pragma warning restore 1591
}
