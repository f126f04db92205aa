/*
 * Holds German description texts for the members of a combo box control that is tied to a process
 * value, with one public string constant per member and ClassDescription for the control as a
 * whole. The class has no methods or state. Each constant is a compile-time value, so code that
 * references it has the literal built in and must be rebuilt to pick up an edited text. The
 * exclude tag marks the class for omission from generated API documentation.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ComboBox_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das ein Kombinationsfeld mit Prozessanbindung darstellt";
        public const string BackColor = "Legt die Hintergrundfarbe des Steuerelementes fest";
        public const string BackColorButton = "Legt die Hintergrundfarbe der Schaltfläche zum Öffnen der Auswahlliste fest";
        public const string BackColorSelected = "Legt die Hintergrundfarbe des markierten Listenelementes fest";
        /// <summary>
        /// The event text depends on the bit selected through WatchedBitNo, so the two descriptions
        /// must stay consistent if either member is renamed.
        /// </summary>
        public const string BitChange = "Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert";
        /// <summary>
        /// Describes changes made through the control's own functions, as distinct from Change,
        /// which covers any change of the bound value.
        /// </summary>
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        /// <summary>
        /// Refers to SelectedIndex taking the value -1, meaning no list entry is selected; only
        /// then is the text box reset.
        /// </summary>
        public const string ClearText = "Legt fest, ob der  im Textfeld dargestellte Text zurückgesetzt wird, wenn die 'SelectedIndex'-Eigenschaft den Wert -1 einnimmt";
        public const string Editable = "Legt fest, ob das Textfeld des Steuerelementes editierbar ist";
        public const string FocusRect = "Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
        public const string FontClass = "Bezug auf eine Fontklassendefinition aus der Projektdatenbank";
        public const string ForeColor = "Legt die Schriftfarbe im Steuerelement fest";
        public const string ForeColorButton = "Legt die Farbe des Pfeils auf der Schaltfläche zum Öffnen der Auswahlliste fest";
        public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
        public const string HorizontalScrollBar = "Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll";
        public const string ItemHeight = "Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück";
        public const string Items = "Auflistung der Listenelemente";
        public const string MaxDropDownItems = "Anzahl der maximal sichtbaren Listenelemente nach dem Öffnen der Auswahlliste";
        /// <summary>
        /// Contrasts automatic filling from the language-switching texts with manual filling
        /// through the Add method of Items. The TextGroup, TextPrefix and TextType texts below
        /// describe where automatic mode looks.
        /// </summary>
        public const string Mode = "Gibt an, ob die Liste automatisch (aus den Texten der Sprachumschaltung) oder manuell (über die 'Add'-Methode der Items-Auflistung) mit Elementen gefüllt wird";
        public const string Multiline = "Legt fest, ob ein Zeilenumbruch in den Listenelementen zulässig ist";
        public const string ScrollAlwaysVisible = "Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n";
        public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
        public const string ScrollBarStyle = "Bestimmt das Aussehen der Bildlaufleisten";
        public const string SelectedIndex = "Legt den Index des selektierten Listenelementes fest oder gibt ihn zurück";
        public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich die Auswahl im Steuerelement ändert";
        public const string SelectedItem = "Gibt das selektierte Listenelement zurück";
        public const string ShowListModal = "Legt fest, ob die Auswahlliste im Steuerelement modal sein soll";
        public const string Sorted = "Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen";
        public const string Text = "Legt den aktuell im Textfeld angezeigten Text fest";
        public const string TextAlign = "Legt die Textausrichtung der Listenelemente fest";
        public const string TextGroup = "Angabe der Textgruppe zum Lesen von Texten aus der Sprachumschaltung";
        /// <summary>
        /// The prefix narrows the entries read from the group named by TextGroup to a range within
        /// that group.
        /// </summary>
        public const string TextPrefix = "Filter für einen Textbereich innerhalb einer Gruppe";
        public const string TextType = "Legt fest, wo die angegebenen Texte gesucht werden";
        public const string ThumbActive = "Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind";
        public const string UseTouchKeyboard = "Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll";
        /// <summary>
        /// Links the selected entry, not the displayed text, to a process value.
        /// </summary>
        public const string VWItem = "Verbindung der Selektion im Steuerelement mit einem Prozesswert";
    }
}
