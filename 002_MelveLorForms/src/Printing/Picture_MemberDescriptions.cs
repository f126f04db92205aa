/*
 * German texts for a control that prints an image on a page.
 */
namespace MelveLor.Forms.Printing
{
    class Picture_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das ein Bild auf einer Druckseite ausgibt";

        public const string Image = "Legt die Grafik fest, die im Steuerelement angezeigt werden soll";

        /// <summary>
        /// ImageSizeMode's text: how control size and image size adapt to each other when a new
        /// image is loaded.
        /// </summary>
        public const string ImageSizeMode = "Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen";
    }
}
