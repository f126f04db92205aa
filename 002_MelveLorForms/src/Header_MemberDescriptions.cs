/*
 * Holds German description texts for the header of a table, covering alignment, colours, font,
 * position, size and visibility.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class Header_MemberDescriptions
    {
        /// <summary>
        /// Applies one alignment to all columns together. Whether it has any effect is governed by
        /// UseHeaderAlignment.
        /// </summary>
        public const string Alignment = "Legt die Ausrichtung der Inhalte für alle Spalten im Steuerelement gemeinsam fest";
        public const string BackColor = "Legt die Hintergrundfarbe des Tabellenkopfes fest";
        public const string DragMode = "";
        public const string Font = "Legt die Schriftart im Tabellenkopf fest";
        public const string FontClass = "Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest";
        public const string ForeColor = "Legt die Schriftfarbe des Tabellenkopfes fest";
        public const string Height = "Legt die Höhe des Tabellenkopfes fest";
        public const string InternalFont = "";
        public const string Left = "Legt die horizontale Position des Tabellenkopfes fest";
        /// <summary>
        /// Describes whether column widths can be changed with the mouse at run time.
        /// </summary>
        public const string Resizable = "Legt fest, ob die Spaltenbreiten zur Laufzeit über Mausbedienung verändert werden können";
        public const string Top = "Legt die vertikale Position des Tabellenkopfes fest";
        public const string UseHeaderAlignment = "Legt fest, ob die in 'Alignment' vorgenommene Eigenschaft eine Funktion hat";
        public const string ViewChanged = "";
        public const string Visible = "Legt fest, ob der Tabellenkopf sichtbar sein soll";
    }
}
