/*
 * Holds German texts for a symbol control that recolours an image from two bound variables, VWItem
 * and VWItemFault. Either fixed on/off colours or a list of multi-state colours is used, depending
 * on Mode.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class Symbol_MemberDescriptions
    {
        public const string BitChange = "Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert";
        /// <summary>
        /// Describes switching blinking on or off while in the fault state.
        /// </summary>
        public const string BlinkOnFault = "Schaltet das Blinken im Fehlerzustand ein oder aus";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der über 'VWItem' angebundenen Variablen ändert";
        public const string ChangeFault = "Wird ausgelöst, wenn sich der Wert der über 'VWItemFault' angebundenen Variablen ändert";
        public const string ClassDescription = "Steuerelement, das eine Grafik mit einem Farbumschlag darstellt";
        /// <summary>
        /// The four colour texts cover each 0/1 pairing of VWItem and VWItemFault: 0/0 gives
        /// ColorOff, 0/1 ColorOffFault, 1/0 ColorOn and 1/1 ColorOnFault. For example, VWItem at 1
        /// with VWItemFault at 0 selects ColorOn.
        /// </summary>
        public const string ColorOff = "Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' und 'VWItemFault' festgelegten Variablen den Zustand '0' einnehmen";
        public const string ColorOffFault = "Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '0' und die in 'VWItemFault' festgelegte Variablen den Zustand '1' einnimmt";
        public const string ColorOn = "Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '1' und die in 'VWItemFault' festgelegte Variablen den Zustand '0' einnimmt";
        public const string ColorOnFault = "Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '1' und die in 'VWItemFault' festgelegte Variablen den Zustand '1' einnimmt";
        /// <summary>
        /// Names the colour in the source image that gets replaced. The replacements are the four
        /// state colours and MultiStateColors, each quoted by name, so those names must match the
        /// constants.
        /// </summary>
        public const string ColorReplace = "Legt die Farbe fest, die in der Originalgrafik durch die in 'ColorOn', 'ColorOnFault', 'ColorOff', 'ColorOffFault' und 'MultiStateColors' festgelegten Farbwerte ersetzt werden";
        public const string Image = "Legt die Grafik fest, die auf dem Steuerelement angezeigt werden soll";
        public const string ImageSizeMode = "Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen";
        public const string Mode = "Legt fest, welche Füllfarben in der Anzeige verwendet werden sollen";
        /// <summary>
        /// Per this text, these colours apply when Mode is set to 'MultiState'.
        /// </summary>
        public const string MultiStateColors = "Legt die Farben fest, die als Füllfarben verwendet werden, wenn die 'Mode'-Eigenschaft auf 'MultiState' eingestellt ist";
        public const string VWItem = "Legt die Anbindung an eine Prozessvariable fest, deren Wert im Steuerelement als Farbumschlag dargestellt wird";
        public const string VWItemFault = "Legt die Anbindung an eine zweite Prozessvariable fest, deren Wert im Steuerelement als Farbumschlag dargestellt wird";
    }
}
