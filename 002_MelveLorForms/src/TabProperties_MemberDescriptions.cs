/*
 * Holds German texts for a tab's look. The colours and images come in pairs, one for an unselected
 * page and one for a selected page: BackColor and BackColorSelected, ForeColor and
 * ForeColorSelected, Image and ImageSelected. Further texts cover font, alignment, transparency,
 * mnemonic and the property-change event.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TabProperties_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe des Karteireiters fest, wenn die Karteikarte nicht selektiert ist";
        /// <summary>
        /// Among these constants, only BackColorSelected ends with a line break, and the break
        /// belongs to the value.
        /// </summary>
        public const string BackColorSelected = "Legt die Hintergrundfarbe des Karteireiters fest, wenn die Karteikarte selektiert ist\n";
        public const string Font = "Legt die Schriftart fest, die für die Beschriftung des Karteireiters verwendet wird";
        public const string FontClass = "Legt den Bezug zu einer Fontklasse fest";
        public const string ForeColor = "Legt die Textfarbe im Karteireiter fest, wenn die Karteikarte nicht selektiert ist";
        public const string ForeColorSelected = "Legt die Textfarbe im Karteireiter fest, wenn die Karteikarte selektiert ist";
        public const string Image = "Legt eine Grafik fest, die auf dem Karteireiter dargestellt werden soll";
        /// <summary>
        /// Quotes 'Image' by name; ImageSelected has no alignment text of its own.
        /// </summary>
        public const string ImageAlign = "Legt fest, wo die über 'Image' festgelegte Grafik auf dem Karteireiter dargestellt werden soll";
        public const string ImageSelected = "Legt die Grafik auf dem Karteireiter fest, wenn die Karteikarte selektiert ist";
        public const string LocalizedText = "Legt den auf dem Karteireiter angezeigten sprachgesteuerten Text fest oder gibt ihn zurück";
        public const string PropertyChanged = "Tritt auf, wenn sich ein Eigenschaftenwert ändert";
        public const string Size = "Gibt die Größe des Karteireiters an";
        public const string TextAlign = "Legt fest, wo der Text auf dem Karteireiter dargestellt wird";
        /// <summary>
        /// Describes the colour treated as transparent in the tab images.
        /// </summary>
        public const string TransparentColor = "Legt die Farbe fest, die als transparente Farbe in den Grafiken verwendet wird";
        public const string UseMnemonic = "Legt fest, ob die im Text enthaltene Zugriffstaste verwendet werden soll";
    }
}
