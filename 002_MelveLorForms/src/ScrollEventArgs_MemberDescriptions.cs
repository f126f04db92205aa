using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ScrollEventArgs class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ScrollEventArgs_MemberDescriptions
    {
        /* Used by ScrollEventArgs class. */
        public const string NewValue = "Legt den neuen Wert der Bildlaufleiste fest";
        /// <summary>
        /// Type gives the cause of the scroll change, and NewValue gives the new position.
        /// </summary>
        public const string Type = "Legt die Ursache für die Änderung fest";
    }
}
