/*
 * Holds German description texts for the members of a command button control, one string constant
 * per member plus ClassDescription. The class has no methods or state; the constants are fixed at
 * compile time.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class CommandButton_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das eine Funktionsschaltfläche darstellt";
        public const string BackColorDown = "Legt die Hintergrundfarbe des Steuerelementes im gedrückten Zustand fest";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Command = "Legt die Funktion fest, die durch einen Klick auf die Schaltfläche ausgeführt werden soll";
        /// <summary>
        /// Describes the value handed back to the parent form when the button is clicked.
        /// </summary>
        public const string DialogResult = "Ruft einen Wert ab, der beim Klicken auf die Schaltfläche an das übergeordnete Formular zurückgegeben wird, oder legt diesen fest.\n";
        public const string ForeColorDown = "Legt die Schriftfarbe des Steuerelementes im gedrückten Zustand fest";
        public const string ImageDown = "Legt die Grafik fest, die angezeigt wird, wenn die Schaltfläche gedrückt wird";
        /// <summary>
        /// The text fixes the shift at one pixel down and one pixel right while the button is
        /// pressed.
        /// </summary>
        public const string OffsetText = "Legt fest, ob bei gedrückter Taste der Text um jeweils ein Pixel nach unten und rechts gerückt werden soll";
        public const string PasswordInput = "Legt fest, ob die grafische Oberfläche sich beim Bedienen ändern soll";
    }
}
