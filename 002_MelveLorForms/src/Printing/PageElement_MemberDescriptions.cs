/*
 * German description texts for background color, border, visibility and property bindings.
 */
namespace MelveLor.Forms.Printing
{
    class PageElement_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe im Steuerelement fest";

        public const string BorderStyle = "Legt den Rahmen des Steuerelementes fest";

        public const string PageBounds = "";

        public const string ProjectDesignMode = "";

        /// <summary>
        /// The PropertyBindings text: binds property values to runtime data.
        /// </summary>
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";

        public const string ScaleX = "";

        public const string ScaleY = "";

        public const string Visible = "Legt fest, ob das Objekt sichtbar sein soll";
    }
}
