using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the SelectedIndexChangingEventArgs class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class SelectedIndexChangingEventArgs_MemberDescriptions
    {
        /* Used by SelectedIndexChangingEventArgs class. */
        public const string Cancel = "Legt fest. ob der Wechsel zur neuen TabPage ausgeführt werden soll";
        /// <summary>
        /// Although this class is named for a selected index, its texts speak of TabPages: Cancel
        /// stops the change to the new page, and the two indices name the current page and the
        /// target page.
        /// </summary>
        public const string CurrentIndex = "Gibt den Index der aktuellen TabPage zurück";
        public const string NewIndex = "Gibt den Index der TabPage zurück, zu der gewchselt werden soll";
    }
}
