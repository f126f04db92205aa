/*
 * Holds German description texts for a group box control, one string constant per member plus
 * ClassDescription.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class GroupBox_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das einen Gruppenfeld darstellt";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest";
        /// <summary>
        /// LocalizedText is language-controlled, while Text holds a fixed string. TextAlign places
        /// the text from Text.
        /// </summary>
        public const string LocalizedText = "Legt den auf dem Steuerelement angezeigten sprachgesteuerten Text fest oder gibt ihn zurück";
        public const string Text = "Legt den im Steuerelement anzuzeigenden festen Text fest";
        public const string TextAlign = "Legt fest, wo der in der 'Text'-Eigenschaft angegebene Text im Steuerelement platziert wird";
    }
}
