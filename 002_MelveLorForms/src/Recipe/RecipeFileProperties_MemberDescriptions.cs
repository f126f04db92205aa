/*
 * German texts for recipe file settings: delete and overwrite confirmation, file description, file
 * name and the Normalized flag. Each property is paired with a Changed event text that names it in
 * single quotes.
 */
namespace MelveLor.Forms.Recipe
{
    class RecipeFileProperties_MemberDescriptions
    {
        /// <summary>
        /// ConfirmDelete and ConfirmOverwrite texts: whether the user confirms before a recipe file
        /// is deleted or overwritten.
        /// </summary>
        public const string ConfirmDelete = "Legt fest, ob vor dem Löschen einer Rezeptdatei eine Benutzerbestätigung erfolgen soll";

        public const string ConfirmDeleteChanged = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'ConfirmDelete' ändert";

        public const string ConfirmOverwrite = "Legt fest, ob vor dem Überschreiben einer Rezeptdatei eine Benutzerbestätigung erfolgen soll\n";

        public const string ConfirmOverwriteChanged = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'ConfirmOverwrite' ändert";

        public const string FileDescription = "Legt einen beschreibenden Text für die Rezeptdatei fest";

        public const string FileDescriptionChanged = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'FileDescription' ändert";

        public const string FileName = "Legt den Rezeptdateinamen fest";

        public const string FileNameChanged = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'FileName' ändert";

        /// <summary>
        /// The Normalized text: whether values are interpreted as absolute or relative.
        /// </summary>
        public const string Normalized = "Legt fest, ob die Werte absolut oder relativ interpretiert werden";

        public const string NormalizedChanged = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Normalized' ändert";
    }
}
