/*
 * Holds German description texts for a label control whose text can be fixed, based on a variable
 * value, or switched by language. There is one string constant per member plus ClassDescription.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class Label_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das einen Text (fest, variablenwertbezogen und/oder sprachumgeschaltet) darstellt";
        /// <summary>
        /// The 'On' colours apply while the bound value is non-zero, given as "&lt;&gt;0" in the
        /// text.
        /// </summary>
        public const string BackColorOn = "Legt die Hintergrundfarbe für den Zustand \"<>0\" fest";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest";
        public const string ForeColorOn = "Legt die Schriftfarbe für den Zustand \"<>0\" fest";
        /// <summary>
        /// LocalizedText depends on the language or a variable, while Text holds fixed text.
        /// </summary>
        public const string LocalizedText = "Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zurück";
        public const string Text = "Legt den im Steuerelement anzuzeigenden festen Text fest";
        /// <summary>
        /// When set, only the language-switchable text of the bound process variable is shown.
        /// </summary>
        public const string UseItemText = "Legt fest, dass das Steuerelement nur den zur angebundenen Prozessvariablen festgelegten sprachumschaltbaren Text anzeigen soll";
        /// <summary>
        /// The variable plays two roles: its value chooses which text appears, or its own
        /// language-switchable text is displayed.
        /// </summary>
        public const string VWItem = "Legt die Prozessvariable fest, deren Wertänderung die Auswahl des anzuzeigenden Textes ändert oder deren sprachumschaltbarer Text im Steuerelement dargestellt werden soll";
    }
}
