/*
 * Holds German texts for an on-screen keyboard component. They cover when it appears, which forms
 * serve as keyboards for strings and numbers, per-pad settings and sizes, and modal display.
 * Placement is covered too: Location takes effect with the 'Manual' positioning mode.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TouchKeyboard_MemberDescriptions
    {
        public const string ActivationMode = "Legt fest, auf welche Aktion in einem Steuerelement die Bildschirmtastatur aufgerufen wird";
        public const string AlphaNumericalPad = "Legt Eigenschaften für die alfanumerische Tastatur fest";
        /// <summary>
        /// AlphaPad and NumPad hold form names rather than settings; the pad-settings texts such as
        /// AlphaNumericalPad are separate.
        /// </summary>
        public const string AlphaPad = "Legt den Namen des Formulars fest, das als Bildschirmtastatur für Zeichenketten verwendet werden soll";
        public const string BinaryPad = "Legt Eigenschaften für die Binärtastatur fest";
        public const string ClassDescription = "Komponente zum Aufruf der Bildschirmtastatur";
        public const string Enabled = "Legt fest, ob die Bildschirmtastatur angezeigt werden soll";
        public const string HexadecimalPad = "Legt Eigenschaften für die Hexadezimaltastatur fest";
        /// <summary>
        /// Described as a static property telling whether the application has a 'TouchKeyboard'
        /// component at all.
        /// </summary>
        public const string IsAvailable = "Statische Eigenschaft, die zurückgibt, ob in der Applikation eine 'TouchKeyboard'-Komponente vorhanden ist";
        public const string KeySize = "Legt die Größe der Bildschirmtastatur fest";
        public const string KeySizeAlphaPad = "Legt die Größe der Bildschirmtastatur für die Zeichenketteneingabe fest";
        public const string KeySizeNumPad = "Legt die Größe der Bildschirmtastatur für die numerische Eingabe fest";
        /// <summary>
        /// Per this text, Location applies only when Position is set to 'Manual'.
        /// </summary>
        public const string Location = "Legt die Position der Bildschirmtastatur fest, wenn der Positionierungsmodus auf 'Manual' eingestellt ist";
        public const string Modal = "Legt fest, ob die Bildschirmtastatur modal aufgerufen werden soll";
        /// <summary>
        /// The trailing line break is part of the value; no other constant in this class has one.
        /// </summary>
        public const string NumericalPad = "Legt Eigenschaften für die numerische Tastatur fest\n";
        public const string NumPad = "Legt den Namen des Formulars fest, das als Bildschirmtastatur für numerische Werte verwendet werden soll";
        /// <summary>
        /// Reports whether the keyboard is visible at this moment.
        /// </summary>
        public const string PadVisible = "Gibt zurück, ob die Bildschirmtastatur gerade sichtbar ist";
        public const string Position = "Legt den Positionierungsmodus der Bildschirmtastatur fest";
    }
}
