/*
 * Holds German description texts for the form commands that close, hide and step through the form
 * history, one internal class per command.
 */
namespace MelveLor.Forms.Commands {
    internal class CloseForm_MemberDescriptions {
        /// <summary>
        /// CloseForm is described as hiding or unloading, whereas HideForm below only hides.
        /// </summary>
        public const string ClassDescription = "Versteckt oder entlädt das angegebene Formular";

        public const string FormName = "Name des Formulars, das zu schließen ist\n";
    }

    internal class FormHistoryBack_MemberDescriptions {
        public const string ClassDescription = "Zeigt das letzte in der Formularhistorie vermerkte Formular an";

        /// <summary>
        /// Each mode in this text is a line separated by \n, so the three modes display on separate
        /// lines. The Forward text matches it except for one trailing line break.
        /// </summary>
        public const string FormChangeMode = "ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird";
    }

    internal class FormHistoryForward_MemberDescriptions {
        public const string ClassDescription = "Zeigt das nächste in der Formularhistorie vermerkte Formular an";

        public const string FormChangeMode = "ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird\n";
    }

    internal class HideForm_MemberDescriptions {
        public const string ClassDescription = "Versteckt das angegebene Formular";

        public const string FormName = "Name des Formulars";
    }
}
