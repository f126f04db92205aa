namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ButtonBase_MemberDescriptions
	{
		public const string AutoSize = "Legt fest, ob beim Laden einer Grafik das Steuerelement entsprechend verkleinert/vergrößert wird";
		public const string ButtonStyle = "Legt die Darstellungsart der Schaltfläche fest";
		/// <summary>
		/// Change is tied to the process variable chosen by VWItem, so it depends on that binding
		/// being set.
		/// </summary>
		public const string Change = "Wird ausgelöst, wenn sich der Wert der über 'VWItem' festgelegten Prozessvariable ändert";
        /// <summary>
        /// Down marks the press and Up marks the release, so Up is described as following Down.
        /// </summary>
        public const string Down = "Wird ausgelöst, wenn die Schaltfläche betätigt, wurde. \n";
        /// <summary>
        /// Repetition applies to the Click event while the triggering key stays held.
        /// </summary>
        public const string EventOnKeyRepeat = "Legt fest, ob das 'Click'-Ereignis bei gehaltener Bedientaste wiederholt ausgelöst werden soll.\n";
        public const string FocusOnClick = "Legt fest, ob das Steuerelement die Eingabemarke (Fokus) erhalten soll, wenn es per Tastatur oder Maus betätigt wird.\n";
		public const string FocusRect = "Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
		public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
		public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
		/// <summary>
		/// GlobalHotKey only decides when the key set by Key fires, so both texts must stay
		/// consistent.
		/// </summary>
		public const string GlobalHotKey = "Legt fest, wann die durch die 'Key'-Eigenschaft definierte Taste eine Funktion auslöst";
		public const string Image = "Legt die anzuzeigende Grafik im Steuerelement fest";
		public const string ImageAlign = "Legt die Position der Grafik innerhalb des Steuerelementes fest";
		public const string ImageDisabled = "Legt die Grafik fest, die im deaktivierten Zustand angezeigt werden soll";
		/// <summary>
		/// Key is described as an encoded value of the key combination that can raise Click.
		/// </summary>
		public const string Key = "Kodierter Wert der Tastenkombination, die das 'Click'-Ereignis auslösen kann";
		/// <summary>
		/// LocalizedText and Text carry identical wording.
		/// </summary>
		public const string LocalizedText = "Legt den auf dem Steuerelement angezeigten Text fest oder gibt ihn zurück";
		public const string Text = "Legt den auf dem Steuerelement angezeigten Text fest oder gibt ihn zurück";
		public const string TextAlign = "Legt die Position des Textes innerhalb des Steuerelementes fest";
		/// <summary>
		/// The chosen color is drawn as transparent within the displayed image.
		/// </summary>
		public const string TransparentColor = "Legt die Farbe fest, die in der angezeigten Grafik als Transparent dargestellt wird";
		public const string Up = "Wird ausgelöst, wenn die Schaltfläche nach der Betätigung wieder losgelassen wird.";
		public const string UseMnemonic = "Legt fest, ob die im Steuerelementetext enthaltene Zugriffstaste verwendet werden soll";
		public const string VWItem = "Anbindung an die Prozessdatenbank";
	}
	#pragma warning restore 1591
}
