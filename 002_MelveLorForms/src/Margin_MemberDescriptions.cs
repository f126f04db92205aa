namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Margin class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Margin_MemberDescriptions
    {
        /* Used by Margin class. */
        public const string Bottom = "Gibt die Breite für den unteren Rand an";
        /// <summary>
        /// All four margin texts name the width of one edge, so keep them worded alike.
        /// </summary>
        public const string Left = "Gibt die Breite für den linken Rand an";
        public const string Right = "Gibt die Breite für den rechten Rand an";
        public const string Top = "Gibt die Breite für den oberen Rand an";
    }
}
