/*
 * German descriptions for a list view base control. They cover alternating colors for even and odd
 * rows, selected-row colors, borders, grid lines, header look, date/time formatting, row height
 * rules, scroll bars, column definitions and selection. Even and odd rows each get their own
 * background and text color, and the selected row overrides both.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ListViewBase_MemberDescriptions
	{
		public const string BackColorItemEven = "Legt die Hintergrundfarbe für die geraden Listenelemente fest";
		public const string BackColorItemOdd = "Legt die Hintergrundfarbe für die ungeraden Listenelemente fest";
		public const string BackColorSelected = "Legt die Hintergrundfarbe für die im Steuerelement selektierte Zeile fest";
		public const string Border = "Umrandung des Steuerelementes";
		public const string Columns = "Definiert die anzuzeigenden Spalten";
		/// <summary>
		/// CurrentCursor sets the mouse pointer shown over the control.
		/// </summary>
		public const string CurrentCursor = "Legt den aktuellen Mauszeiger im Steuerelement fest";
		public const string DateTimeFormat = "Legt das Format der Datums-/Zeitwerte im Steuerelement fest";
		public const string FocusRect = "Legt fest, ob das selektierte Listenelement durch einen gestrichelten Rahmen gekennzeichnet werden soll";
		public const string Font = "Legt die Schriftart fest, mit der die Daten im Steuerelement angezeigt werden";
		/// <summary>
		/// FontClass links to a font class from the language switching.
		/// </summary>
		public const string FontClass = "Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest";
		public const string ForeColorItemEven = "Legt die Textfarbe für die geraden Listenelemente fest";
		public const string ForeColorItemOdd = "Legt die Textfarbe für die ungeraden Listenelemente fest";
		public const string ForeColorSelected = "Legt die Textfarbe für die im Steuerelement selektierte Zeile fest";
		public const string Grid = "Legt fest, ob zwischen den einzelnen Datenfeldern Datenblattlinien angezeigt werden sollen";
		public const string Header = "Legt das Aussehen des Listenkopfes fest";
		/// <summary>
		/// With ItemAutoHeight, text data wraps and the row height grows to fit. ItemHeight below
		/// then sets only the minimum.
		/// </summary>
		public const string ItemAutoHeight = "Legt fest, ob textuelle Daten automatisch umgebrochen werden und eine Anpassung der Höhe einer Zeile vorgenommen wird";
		public const string ItemHeight = "Legt die minimale Höhe einer Zeile fest";
		public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
		public const string ScrollBarWidth = "Legt die Breite der vertikalen Bildlaufleiste fest";
		public const string SelectedIndex = "Gibt den Index der im Steuerelement selektierten Zeile zurück";
		public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert";
		/// <summary>
		/// Despite the name SuspendResize, the text says it decides whether column widths can be
		/// adjusted at run time.
		/// </summary>
		public const string SuspendResize = "Legt fest, ob die Breite der Spalten zur Laufzeit einstellbar sein soll";
	}
	#pragma warning restore 1591
}
