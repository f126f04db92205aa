/*
 * German texts for a form that lays out a printout graphically, and for its size, orientation and
 * margin settings.
 */
namespace MelveLor.Forms.Printing
{
    class PrinterForm_MemberDescriptions
    {
        public const string ClassDescription = "Formular zur grafischen Gestaltung eines Ausdruckes";

        public const string PageSettings = "Legt die Größe, Ausrichtung und Rändereinstellungen für das Druckerformular fest";
    }
}
