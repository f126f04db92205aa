/*
 * German description texts for a component that controls recipes in the application. They cover
 * the recipe definition it drives, recipe file settings, load and save dialog settings, and font
 * classes and minimum heights for dialog elements. The Get, Load, Save and Set operations each
 * have a Succeeded and a Failed text. Within each kind, the texts differ only in the quoted
 * operation name.
 */
namespace MelveLor.Forms.Recipe
{
    class RecipeClassHandler_MemberDescriptions
    {
        public const string ClassDescription = "Komponente, die die Steuerung von Rezepten in der Applikation erlaubt";

        public const string Events = "Verknüpft Steuerelementeereignisse mit Funktionen";

        /// <summary>
        /// The FileDeleted text: raised after a recipe file was deleted.
        /// </summary>
        public const string FileDeleted = "Wird ausgelöst, nachdem eine Rezeptdatei gelöscht wurde";

        /// <summary>
        /// Four font class texts follow, for dialog buttons, captions, inputs and labels.
        /// </summary>
        public const string FontClassButtons = "Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest";

        public const string FontClassCaptions = "Legt die Fontklassendefinition für die Titelzeile der Dialoge fest";

        public const string FontClassInputs = "Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest";

        public const string FontClassLabels = "Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest";

        public const string GetDoneFailed = "Signalisiert einen Fehler in der 'Get'-Operation";

        public const string GetDoneSucceeded = "Signalisiert den erfolgreichen Abschluss der 'Get'-Operation";

        public const string LoadDoneFailed = "Signalisiert einen Fehler in der 'Load'-Operation";

        public const string LoadDoneSucceeded = "Signalisiert den erfolgreichen Abschluss der 'Load'-Operation";

        /// <summary>
        /// Minimum height texts exist only for buttons and input elements.
        /// </summary>
        public const string MinHeightButtons = "Legt die minimale Höhe der Schaltflächen auf den Dialogen fest";

        public const string MinHeightInputs = "Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest";

        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";

        public const string RecipeClass = "Legt den Namen der Rezeptdefinition fest, das durch die Komponente angesteuert werden soll";

        /// <summary>
        /// RecipeFile's text: properties for recipe files read or written through the component.
        /// </summary>
        public const string RecipeFile = "Legt Eigenschaften für die Rezeptdateien fest, die über die Komponente gelesen oder geschrieben werden sollen";

        /// <summary>
        /// Escaped quotes put the dialog titles 'Rezept laden' (load recipe) and 'Rezept speichern'
        /// (save recipe) in quotation marks.
        /// </summary>
        public const string RecipeLoadDialog = "Legt Einstellungen für den Dialog \"Rezept laden\" fest";

        public const string RecipeSaveDialog = "Legt Einstellungen für den Dialog \"Rezept speichern\" fest";

        public const string SaveDoneFailed = "Signalisiert einen Fehler in der 'Save'-Operation";

        public const string SaveDoneSucceeded = "Signalisiert den erfolgreichen Abschluss der 'Save'-Operation";

        public const string SetDoneFailed = "Signalisiert einen Fehler in der 'Set'-Operation";

        public const string SetDoneSucceeded = "Signalisiert den erfolgreichen Abschluss der 'Set'-Operation";

        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
    }
}
