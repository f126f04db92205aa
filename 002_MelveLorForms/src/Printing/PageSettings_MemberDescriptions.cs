/*
 * German texts for paper format, margins and orientation. There are read-only-worded texts for the
 * chosen paper kind and size, and a property-changed event.
 */
namespace MelveLor.Forms.Printing
{
    class PageSettings_MemberDescriptions
    {
        public const string Format = "Legt das Papierformat fest";

        public const string Margins = "Legt die Seitenränder fest";

        public const string Orientation = "Legt die Ausrichtung des Papiers fest";

        public const string PaperKind = "Gibt die gewählte Papiergröße zurück";

        public const string PropertyChanged = "Tritt auf, wenn sich ein Eigenschaftenwert ändert";

        public const string Size = "Gibt die Größe des Papiers zurück";
    }
}
