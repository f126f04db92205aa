/*
 * Holds German description texts for an extended slider control: a slider with a background image,
 * a scale and a label, bound to a process variable. There is one string constant per member plus
 * ClassDescription, and no methods or state. Keyboard and mouse each have their own step width,
 * and the mouse also has its own write timing.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ExtendedSlider_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, dass einen Schieberegler mit Hintergrund darstellt";
        /// <summary>
        /// Keyboard operation is governed by this flag; KeyChange sets the step per key press.
        /// </summary>
        public const string AcceptControlKeys = "Legt fest, ob der Schieberegler über die Navigationstasten zu bedienen ist";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        public const string Direction = "Legt die Bewegungsrichtung des Schiebereglers fest";
        /// <summary>
        /// Chooses between writing straight to the process variable and working on an edit copy.
        /// Related behaviour is described under EditStateChange, VerifyEditValue and
        /// RestoreOnLostFocus.
        /// </summary>
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        public const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert.\n";
        public const string FocusRect = "Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
        public const string Image = "Legt die Grafik auf dem Steuerelement fest";
        public const string ImageDisabled = "Legt die Grafik für den Status \"deaktiviert\" fest";
        /// <summary>
        /// Describes how control size and image size adapt to each other when a new image is
        /// loaded.
        /// </summary>
        public const string ImageSizeMode = "Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen";
        /// <summary>
        /// Margin between the scale ends and the edges of the control. Padding separates the slider
        /// from the scale.
        /// </summary>
        public const string InnerMargin = "Legt einen Abstand zwischen Skalenenden und Steuerelementeabmessungen fest";
        public const string KeyChange = "Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Tastatur bedient wird";
        public const string Label = "Ermöglicht die Darstellung eines Textes im Steuerelement";
        public const string LabelPosition = "Legt fest, wo der beschreibende Text eingeblendet wird";
        /// <summary>
        /// MaxValue maps to full deflection and MinValue to the starting position. Each has its own
        /// change event.
        /// </summary>
        public const string MaxValue = "Legt den Wert fest, bei dem der Schieberegler den maximalen Ausschlag zeigt";
        public const string MaxValueChange = "Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert";
        public const string MinValue = "Legt den Wert fest, bei dem der Schieberegler an der ursprünglichen Position angezeigt wird";
        public const string MinValueChange = "Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert";
        public const string MouseChange = "Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Maus bedient wird";
        /// <summary>
        /// Describes when a value set with the mouse is written to the process variable.
        /// MouseChange sets the step size.
        /// </summary>
        public const string MouseWrite = "Legt fest, wann der Wert in die angebundene Prozessvariable geschrieben wird, wenn das Steuerelement über die Maus bedient wird";
        public const string Padding = "Legt den Abstand zwischen Schieberegler und Skala fest";
        /// <summary>
        /// Applies only when focus is lost before input has been completed; the slider position is
        /// then put back.
        /// </summary>
        public const string RestoreOnLostFocus = "Legt fest, ob die Schiebereglerposition zurückgestellt werden soll, wenn das Steuerelement die Eingabemarke verliert, ohne dass die Eingabe beendet wurde";
        public const string Scale = "Legt die Darstellung der Skala im Steuerelement fest";
        public const string ScalePosition = "Legt die Position der Skala im Steuerelement fest";
        /// <summary>
        /// Raised while the user moves the slider, as distinct from Change, which follows the
        /// process variable.
        /// </summary>
        public const string Scroll = "Wird ausgelöst, wenn der Schieberegler durch Benutzereingaben bewegt wird";
        public const string SliderSize = "Legt die Größe des Schiebereglerknopfes fest";
        public const string SliderStyle = "Legt die grafische Oberfläche des Schiebereglerknopfes fest";
        /// <summary>
        /// When set, the text from the process variable definition replaces the text set in the
        /// control. UseItemUnit does the same for the unit text of the active unit conversion.
        /// </summary>
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        public const string UseItemUnit = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";
        /// <summary>
        /// Direction of the value display, separate from Direction, which sets the movement
        /// direction of the slider.
        /// </summary>
        public const string ValueDirection = "Legt die Richtung der Anzeige fest";
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes.\n";
        /// <summary>
        /// The variable works both ways: its value moves the slider, and moving the slider changes
        /// its value.
        /// </summary>
        public const string VWItem = "Prozessvariable, die die Verschiebung des Schiebereglers bewirkt oder deren Wert durch die Bewegung des Schiebereglers manipuliert wird";
    }
}
