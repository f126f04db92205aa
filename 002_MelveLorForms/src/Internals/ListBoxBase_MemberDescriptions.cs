namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ListBoxBase_MemberDescriptions
	{
		public const string BackColor = "Legt die Hintergrundfarbe des Steuerelementes fest";
		public const string BackColorSelected = "Legt die Hintergrundfarbe des markierten Listenelementes fest";
		/// <summary>
		/// As in the combo box texts, BitChange covers only the bit chosen by WatchedBitNo, while
		/// Change covers the whole bound value.
		/// </summary>
		public const string BitChange = "Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert";
		public const string Border = "Umrandung des Steuerelementes";
		public const string Change = "Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert";
		public const string Font = "Legt die Schriftart im Steuerelement fest";
		public const string FontClass = "Bezug auf eine Fontklassendefinition aus der Projektdatenbank";
		public const string ForeColor = "Legt die Schriftfarbe im Steuerelement fest";
		public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
		public const string HorizontalScrollBar = "Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll";
		/// <summary>
		/// IntegralHeight resizes the control so that no entry is cut off.
		/// </summary>
		public const string IntegralHeight = "Ruft einen Wert ab, der angibt, ob die Größe des Steuerelements automatisch so angepasst wird, dass keine Elemente abgeschnitten werden, oder legt diesen fest.\n";
		public const string ItemHeight = "Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück";
		public const string ScrollAlwaysVisible = "Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n";
		/// <summary>
		/// ScrollBarIsVisible and ScrollBarSize are described as read-only queries, while
		/// ScrollBarProperties and ScrollBarStyle configure the bar.
		/// </summary>
		public const string ScrollBarIsVisible = "Gibt zurück, ob die Bildlaufleiste zur Zeit sichtbar ist";
		public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
		public const string ScrollBarSize = "Gibt die Breite der Bildlaufleiste an";
		public const string ScrollBarStyle = "Bestimmt das Aussehen der Bildlaufleisten";
		/// <summary>
		/// SelectedIndex is described here only as giving the index, while the combo box text also
		/// lets it be set.
		/// </summary>
		public const string SelectedIndex = "Gibt den Index des selektierten Listenelementes an";
		public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich der Selektionszustand im Steuerelement ändert";
		public const string SelectionMode = "Gibt an, wie Listenelemente vom Bediener selektiert werden können";
		public const string Sorted = "Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen";
		/// <summary>
		/// Text returns the selected entry's text. The combo box text instead sets the text-field
		/// content.
		/// </summary>
		public const string Text = "Gibt den Text des selektierten Elementes wieder";
		public const string TextAlign = "Legt die Textausrichtung der Listenelemente fest";
		public const string TextType = "Legt fest, wo die angegebenen Texte gesucht werden";
		public const string ThumbActive = "Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind";
	}
	#pragma warning restore 1591
}
