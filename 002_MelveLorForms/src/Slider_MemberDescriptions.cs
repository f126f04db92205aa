/*
 * Holds German description texts for a slider control's properties and events as compile-time
 * string constants, each named after the member it describes. The texts cover binding to a process
 * variable, the value range and travel, mouse and keyboard step sizes, focus handling and editing.
 * Some texts refer to other members by quoted name, so those names must stay in step with the
 * members.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class Slider_MemberDescriptions
    {
        public const string AcceptControlKeys = "Legt fest, ob der Schieberegler über die Navigationstasten zu bedienen ist";
        /// <summary>
        /// The trailing line break is part of the value. Change, EditStateChange, FocusOnClick and
        /// VerifyEditValue end with one; the other constants in this class do not, so trimming or
        /// adding breaks changes the shown text.
        /// </summary>
        public const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        public const string ClassDescription = "Steuerelement, das einen Schieberegler ohne Hintergrund darstellt";
        public const string ControlLocation = "Gibt den Ausgangspunkt der Schiebereglerbewegung zurück";
        public const string Direction = "Legt die Bewegungsrichtung des Schiebereglers fest";
        public const string Distance = "Legt den maximalen Ausschlag der Schiebereglerbewegung fest";
        /// <summary>
        /// Describes a choice between writing straight to the bound process variable and working on
        /// an edit copy. Switch_MemberDescriptions carries the same wording for its EditControl.
        /// </summary>
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        public const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert.\n";
        public const string FocusOnClick = "Legt fest, ob das Steuerelement die Eingabemarke (Fokus) erhalten soll, wenn es per Tastatur oder Maus betätigt wird.\n";
        public const string FocusRect = "Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
        public const string Image = "Legt die Grafik auf dem Steuerelement fest";
        /// <summary>
        /// The escaped quotes put the word deaktiviert in quotation marks in the shown text.
        /// </summary>
        public const string ImageDisabled = "Legt die Grafik für den Status \"deaktiviert\" fest";
        public const string ImageSizeMode = "Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen";
        public const string KeyChange = "Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Tastatur bedient wird";
        /// <summary>
        /// By these texts, MinValue maps to the slider's starting position and MaxValue to its full
        /// deflection, whose length the Distance text describes.
        /// </summary>
        public const string MaxValue = "Legt den Wert fest, bei dem der Schieberegler den maximalen Ausschlag zeigt";
        /// <summary>
        /// The quoted 'MaxValue' inside the text must match the property name; the same holds for
        /// 'MinValue' in MinValueChange.
        /// </summary>
        public const string MaxValueChange = "Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert";
        public const string MinValue = "Legt den Wert fest, bei dem der Schieberegler an der ursprünglichen Position angezeigt wird";
        public const string MinValueChange = "Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert";
        public const string MouseChange = "Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Maus bedient wird";
        /// <summary>
        /// MouseWrite describes when a mouse-driven value is written to the bound variable.
        /// MouseChange describes the step size for the mouse, and KeyChange the step size for the
        /// keyboard.
        /// </summary>
        public const string MouseWrite = "Legt fest, wann der Wert in die angebundene Prozessvariable geschrieben wird, wenn das Steuerelement über die Maus bedient wird";
        /// <summary>
        /// Covers the case where focus is lost before input ends: the text describes whether the
        /// slider position is reset.
        /// </summary>
        public const string RestoreOnLostFocus = "Legt fest, ob die Schiebereglerposition zurückgestellt werden soll, wenn das Steuerelement die Eingabemarke verliert, ohne dass die Eingabe beendet wurde";
        public const string Scroll = "Wird ausgelöst, wenn der Schieberegler durch Benutzereingaben bewegt wird";
        public const string SetEndPosition = "Hilfseigenschaft zum Setzen der Bewegungsendpunkte";
        public const string SliderStyle = "Legt die grafische Oberfläche des Steuerelementes fest";
        public const string StyleDirection = "Legt fest, in welche Richtung der Schiebereglerknopf zeigt, wenn er als Pfeil dargestellt wird";
        public const string Value = "Legt den Wert der angebundenen Prozessvariable fest oder gibt ihn zurück";
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes.\n";
        public const string VWItem = "Prozessvariable, die die Verschiebung des Schiebereglers bewirkt oder deren Wert durch die Bewegung des Schiebereglers manipuliert wird";
    }
}
