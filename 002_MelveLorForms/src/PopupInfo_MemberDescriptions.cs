/*
 * Holds the German Property Browser texts for a component that shows extra information about input
 * controls in a pop-up window. The texts fall into three groups: window appearance (colours,
 * fonts, position), the choice of fields shown (default value, alias, item ID, limits) and how
 * those fields are labelled. An alternative form from the application can replace the built-in
 * window. Each text is a const string named after its member.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PopupInfo class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PopupInfo_MemberDescriptions
    {
        /* Used by PopupInfo class. */
        public const string ClassDescription = "Komponente, die in einem Pop-Fenster zusätzliche Informationen zu VarIn-Steuerelementen anzeigt";
        public const string ActivationMode = "Legt fest, wann das Info-Fenster angezeigt werden soll";
        public const string BackColor = "Legt die Hintergrundfarbe im Infofenster fest";
        public const string Font = "Legt die Schriftart im Infofenster fest";
        /// <summary>
        /// Refers to a font class from the language switching, whereas Font describes a font set
        /// directly.
        /// </summary>
        public const string FontClass = "Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest";
        public const string ForeColor = "Legt die Texfarbe im Steuerelement fest";
        /// <summary>
        /// Icons as field captions. LabelsVisible describes the alternative of captions taken from
        /// switchable language texts.
        /// </summary>
        public const string ImagesVisible = "Legt fest, ob die Symbole als Beschreibung für die Felder im Infofenster angezeigt werden sollen";
        public const string LabelsVisible = "Legt fest, ob sprachumschaltbare Texte als Beschreibung für die Felder im Infofenster angezeigt werden sollen\n";
        /// <summary>
        /// Colour used when a limit is exceeded. It is tied to the minimum and maximum limits that
        /// ShowLimits puts into the window.
        /// </summary>
        public const string LimitColor = "Legt fest, in welcher Farbe die Überschreitung eines Grenzwertes dargestellt wird";
        /// <summary>
        /// Names an alternative information form from the application itself, to be used instead of
        /// the standard window.
        /// </summary>
        public const string PopupInfoForm = "Gibt den Namen eines alternativen Informationsformular aus der eigenen Anwendung an";
        public const string PopupPosition = "Legt die Position des Infofensters fest";
        public const string ShowDefaultValue = "Legt fest, ob der Ersatzwert der angebundenen Variable im Infofenster angezeigt wird";
        public const string ShowItemAlias = "Legt fest, ob der Alias der angebundenen Variable im Infofenster angezeigt wird";
        /// <summary>
        /// The text equates the ItemID with the address of the bound variable.
        /// </summary>
        public const string ShowItemID = "Legt fest, ob die ItemID (Adresse) der angebundenen Variable im Infofenster angezeigt wird";
        public const string ShowLimits = "Legt fest, ob die über Minimum/Maximum angegebenen Grenzen der angebundenen Variable im Infofenster angezeigt werden";
        public const string Visible = "Legt fest, ob das Infofenster angezeigt wird";
    }
}
