namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ComboBoxBase_MemberDescriptions
	{
		public const string BackColor = "Legt die Hintergrundfarbe des Steuerelementes fest";
		public const string BackColorButton = "Legt die Hintergrundfarbe der Schaltfläche zum Öffnen der Auswahlliste fest";
		public const string BackColorSelected = "Legt die Hintergrundfarbe des markierten Listenelementes fest";
		/// <summary>
		/// BitChange watches only the single bit chosen by WatchedBitNo, not the whole variable,
		/// unlike Change.
		/// </summary>
		public const string BitChange = "Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert";
		public const string Border = "Umrandung des Steuerelementes";
		public const string Change = "Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert";
		/// <summary>
		/// The reset is tied to SelectedIndex taking the value -1, the state with no selected
		/// entry.
		/// </summary>
		public const string ClearText = "Legt fest, ob der  im Textfeld dargestellte Text zurückgesetzt wird, wenn die 'SelectedIndex'-Eigenschaft den Wert -1 einnimmt";
		public const string Editable = "Legt fest, ob das Textfeld des Steuerelementes editierbar ist";
        public const string FocusRect = "Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
		public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
		/// <summary>
		/// FontClass refers to a font class definition held in the project database, while Font
		/// names a font directly.
		/// </summary>
		public const string FontClass = "Bezug auf eine Fontklassendefinition aus der Projektdatenbank";
		public const string ForeColor = "Legt die Schriftfarbe im Steuerelement fest";
		public const string ForeColorButton = "Legt die Farbe des Pfeils auf der Schaltfläche zum Öffnen der Auswahlliste fest";
		public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
		public const string HorizontalScrollBar = "Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll";
		/// <summary>
		/// ItemHeight is a minimum entry height, not a fixed one.
		/// </summary>
		public const string ItemHeight = "Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück";
		public const string MaxDropDownItems = "Anzahl der maximal sichtbaren Listenelemente nach dem Öffnen der Auswahlliste";
		public const string ScrollAlwaysVisible = "Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n";
		public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
		public const string ScrollBarStyle = "Bestimmt das Aussehen der Bildlaufleisten";
		public const string SelectedIndex = "Legt den Index des selektierten Listenelementes fest oder gibt ihn zurück";
		public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich die Auswahl im Steuerelement ändert";
		/// <summary>
		/// SelectedIndices applies only to multiple selection, where SelectedIndex alone cannot
		/// express the state.
		/// </summary>
		public const string SelectedIndices = "Legt bei einer Mehrfachselektion die Indizes der selektierten Listenelemente fest oder gibt sie zurück";
		public const string SelectedItem = "Gibt das selektierte Listenelement zurück";
		public const string ShowListModal = "Legt fest, ob die Auswahlliste im Steuerelement modal sein soll";
		public const string Sorted = "Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen";
		public const string Text = "Legt den aktuell im Textfeld angezeigten Text fest";
		public const string TextAlign = "Legt die Textausrichtung der Listenelemente fest";
		/// <summary>
		/// TextType decides where the given texts are looked up, not how they are displayed.
		/// </summary>
		public const string TextType = "Legt fest, wo die angegebenen Texte gesucht werden";
		/// <summary>
		/// ThumbActive controls whether the scroll bars can be operated through the thumb or the
		/// position pointer.
		/// </summary>
		public const string ThumbActive = "Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind";
        public const string UseTouchKeyboard = "Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll";
    }
	#pragma warning restore 1591
}
