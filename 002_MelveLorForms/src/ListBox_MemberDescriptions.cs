/*
 * Holds the German Property Browser texts for the list box control as public const strings, one
 * per documented member, with the member name as the constant name. Because they are const, each
 * value is copied into every place that reads it at compile time, so an edited text takes effect
 * only after a rebuild. Several texts repeat wording from the list item and item collection
 * description classes word for word. Each copy stands alone and must be edited separately.
 */
using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListBox class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListBox_MemberDescriptions
    {
        /* Used by ListBox class. */
        public const string ClassDescription = "Steuerelement, das ein Listenfeld darstellt";
        public const string BackColor = "Legt die Hintergrundfarbe des Steuerelementes fest";
        public const string BackColorSelected = "Legt die Hintergrundfarbe des markierten Listenelementes fest";
        /// <summary>
        /// Describes an event tied to one bit of the bound process variable. The bit is the one
        /// chosen through 'WatchedBitNo', so this text and that member belong together.
        /// </summary>
        public const string BitChange = "Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert";
        /// <summary>
        /// Narrower than Change: this event text covers only value changes made through the
        /// control's own editing functions, not every change of the bound variable.
        /// </summary>
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        public const string Font = "Legt die Schriftart im Steuerelement fest";
        /// <summary>
        /// Points to a font class definition in the project database, whereas Font describes a font
        /// set directly on the control.
        /// </summary>
        public const string FontClass = "Bezug auf eine Fontklassendefinition aus der Projektdatenbank";
        public const string ForeColor = "Legt die Schriftfarbe im Steuerelement fest";
        public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
        public const string HorizontalScrollBar = "Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll";
        public const string IntegralHeight = "Ruft einen Wert ab, der angibt, ob die Größe des Steuerelements automatisch so angepasst wird, dass keine Elemente abgeschnitten werden, oder legt diesen fest.\n";
        public const string ItemHeight = "Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück";
        public const string Items = "Auflistung der Listenelemente";
        /// <summary>
        /// Describes the choice between two ways of filling the list. The items come either from
        /// the language switching texts, located through TextGroup, TextPrefix and TextType, or by
        /// hand through the 'Add' method of Items.
        /// </summary>
        public const string Mode = "Gibt an, ob die Listenelemente automatisch (aus den Texten der Sprachumschaltung) oder manuell (über die 'Add'-Methode der Items-Auflistung) gefüllt werden";
        public const string Multiline = "Legt fest, ob ein Zeilenumbruch in den Listenelementen zulässig ist";
        public const string ScrollAlwaysVisible = "Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n";
        /// <summary>
        /// Read-only wording. It reports whether the scroll bar is visible right now, while
        /// ScrollAlwaysVisible sets whether the vertical bar always stays shown.
        /// </summary>
        public const string ScrollBarIsVisible = "Gibt zurück, ob die Bildlaufleiste zur Zeit sichtbar ist";
        public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
        public const string ScrollBarSize = "Gibt die Breite der Bildlaufleiste an";
        public const string ScrollBarStyle = "Bestimmt das Aussehen der Bildlaufleisten";
        public const string SelectedIndex = "Gibt den Index des selektierten Listenelementes an";
        public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich der Selektionszustand im Steuerelement ändert";
        /// <summary>
        /// The multi-selection counterpart of SelectedIndex. Which of the two applies depends on
        /// how SelectionMode lets the operator select.
        /// </summary>
        public const string SelectedIndices = "Gibt die Indizes der selektierten Listenelemente bei Mehrfachselektion an";
        public const string SelectionMode = "Gibt an, wie Listenelemente vom Bediener selektiert werden können";
        public const string Sorted = "Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen";
        public const string Text = "Gibt den Text des selektierten Elementes wieder";
        public const string TextAlign = "Legt die Textausrichtung der Listenelemente fest";
        public const string TextGroup = "Angabe der Textgruppe zum Lesen von Texten aus der Sprachumschaltung";
        public const string TextGroupChanged = "Wird ausgelöst, nachdem sich der Wert der Eigenschaft 'TextGroup' geändert hat";
        /// <summary>
        /// Narrows the texts read from the group named in TextGroup down to a range within that
        /// group.
        /// </summary>
        public const string TextPrefix = "Filter für einen Textbereich innerhalb einer Gruppe";
        public const string TextType = "Legt fest, wo die angegebenen Texte gesucht werden";
        /// <summary>
        /// Says whether operating the scroll bars through the track or the thumb is allowed. The
        /// scroll bar description class has the same sentence for a single scroll bar.
        /// </summary>
        public const string ThumbActive = "Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind";
        /// <summary>
        /// Links the selection in the control with a process value.
        /// </summary>
        public const string VWItem = "Verbindung der Selektion im Steuerelement mit einem Prozesswert";
    }
}
