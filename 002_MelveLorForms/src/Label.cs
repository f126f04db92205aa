/*
 * Displays text chosen by the state of a bound StateItem through a LocalizedStateText, with
 * optional on-colors for a nonzero state and an optional language-switching font class. A state
 * change from the item loads the matching state text, repaints and is forwarded as Change.
 * Text-object changes repaint and, when caused by a state change, reapply the font class. The item
 * is attached at end of init or deferred to AttachItems, depending on the form's variable
 * activation mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Resources;
using System.Security;

using MelveLor;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms {
	/// <summary>
	/// Steuerelement, das einen Text (fest, variablenwertbezogen und/oder sprachumgeschaltet) darstellt
	/// </summary>
	[DefaultEvent("Change")]
	[Description("Steuerelement, das einen Text (fest, variablenwertbezogen und/oder sprachumgeschaltet) darstellt")]
	[Designer("MelveLor.Forms.Design.LabelDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class Label : TextOutBase
	{
		/// <summary>
		/// Wird ausgel?st, wenn sich der Wert der angebundenen Prozessvariable ?ndert
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert")]
		public event StateChangeHandler Change;

		#region private members


		/// <summary>
		/// Bound variable; its State is compared against 0 for on-colors and passed to
		/// LoadStateText.
		/// </summary>
		private StateItem m_Item = new StateItem();
		/// <summary>
		/// Source of the displayed text; its StateTextChange event is handled by OnTextChange.
		/// </summary>
		private LocalizedStateText m_Text = new LocalizedStateText();
        /// <summary>
        /// Holds the font class name read by UpdateFont and ShouldSerializeFont.
        /// </summary>
        private LocalizedFont m_LocalizedFont = new LocalizedFont();
		private bool m_bUseItemText;

		private Color m_BackColorOff = SystemColors.Control;
		private Color m_BackColorOn = SystemColors.Control;
		private Color m_ForeColorOff = SystemColors.ControlText;
		private Color m_ForeColorOn = SystemColors.ControlText;

		#endregion


		#region constructor/destructor
		/// <summary>
		/// Enables transparent BackColor and subscribes to text changes, which Dispose
		/// unsubscribes.
		/// </summary>
		public Label()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            m_Border._parent = ControlBorder.RaldeRenControlType.Label;

			// Event-Handler setzen
			m_Text.StateTextChange += new StateTextChangeHandler(OnTextChange);

		}

		/// <summary>
		/// Disposes the item, detaching it first, before disposing the text object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Event-Handler freigeben
			m_Text.StateTextChange -= new StateTextChangeHandler(OnTextChange);
			DisposeItem();
			m_Text.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion


		#region public members


		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Only while not yet initialized: attaches the item and applies the font class, whose
		/// application the FontClass setter skips during loading, before base.OnEndInit.
		/// </summary>
		protected override void OnEndInit()
		{
			if (!m_bInitialized)
			{
                AttachItemLogic();
				UpdateFont();
				base.OnEndInit();
			}
		}

        /// <summary>
        /// Same activation rule as the button: attach now unless the form is an IVariableActivator
        /// that neither activates on load nor is visible yet.
        /// </summary>
        private void AttachItemLogic()
        {
            // Variablen-Aktivierung setzen, wenn der Parent den Mode unterst?tzt
            Form parent = FindForm();
            if (parent != null && parent is IVariableActivator)
            {
                if (((IVariableActivator)parent).VariableActivationMode == VariableActivationMode.ActivateOnLoad ||
                    parent.Visible)
                {
                    AttachItem();
                }
            }
            else
            {
                AttachItem();
            }
        }

		/// <summary>
		/// Legt fest, dass das Steuerelement nur den zur angebundenen Prozessvariablen festgelegten sprachumschaltbaren Text anzeigen soll
		/// </summary>
		[Category("Behavior")]
		[Description("Legt fest, dass das Steuerelement nur den zur angebundenen Prozessvariablen festgelegten sprachumschaltbaren Text anzeigen soll")]
		[DefaultValue(false)]
		public bool UseItemText
		{
			get { return m_bUseItemText; }
			set
			{
				m_bUseItemText = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Hintergrundfarbe f?r den Zustand "<>0"
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die Hintergrundfarbe für den Zustand \"<>0\" fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "Control")]
		public Color BackColorOn
		{
			get { return m_BackColorOn; }
			set
			{
				m_BackColorOn = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Schriftfarbe f?r den Zustand "<>0"
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die Schriftfarbe für den Zustand \"<>0\" fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColorOn
		{
			get { return m_ForeColorOn; }
			set
			{
				m_ForeColorOn = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Legt den im Steuerelement anzuzeigenden festen Text fest
		/// </summary>
		[Description("Legt den im Steuerelement anzuzeigenden festen Text fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public new string Text
		{
			get
			{
				return m_Text.DisplayText;
			}
			set
			{
				m_Text.Text = value;
				Invalidate();
				base.Text = m_Text.Text;
			}
		}

		/// <summary>
		/// Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zur?ck
		/// </summary>
		[Description("Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zurück")]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LocalizedStateText LocalizedText
		{
			get {
				return m_Text;
			}
			set {
				m_Text = value;
				Invalidate();
			}
		}

        /// <summary>
        /// Only forwards to base.Font; ShouldSerializeFont below decides whether it is serialized.
        /// </summary>
        public new Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }
        /// <summary>
        /// Calls Control's non-public ShouldSerializeFont through reflection. The font is written
        /// only when Control would write it and no font class is set, because a font class supplies
        /// the font at runtime.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            // Read private Control.ShouldSerializeFont() using reflection
            Control _this = this;
            bool normalFont = (bool)typeof(Control).InvokeMember("ShouldSerializeFont", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, _this, null);

            return normalFont && String.IsNullOrEmpty(this.m_LocalizedFont.FontClass);
        }

        /// <summary>
        /// Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest
        /// </summary>
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string FontClass
        {
            get
            {
                return m_LocalizedFont.FontClass;
            }
            set
            {
                m_LocalizedFont.FontClass = value;
                // During loading the font is applied later by OnEndInit.
                if (!m_bLoading)
                {
                    UpdateFont();
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Empty font class, or a class for which Localization returns no font, leaves the current
        /// font unchanged.
        /// </summary>
        private void UpdateFont()
        {
            if (!String.IsNullOrEmpty(m_LocalizedFont.FontClass))
            {
                Font newFont = Localization.GetFont(m_LocalizedFont.FontClass);
                if (newFont != null)
                {
                    Font = newFont;
                }
            }
        }

		/// <summary>
		/// Legt die Prozessvariable fest, deren Wert?nderung die Auswahl des anzuzeigenden Textes ?ndert oder deren sprachumschaltbarer Text im Steuerelement dargestellt werden soll
		/// </summary>
		[Category("MelveLor")]
		[Description("Legt die Prozessvariable fest, deren Wertänderung die Auswahl des anzuzeigenden Textes ändert oder deren sprachumschaltbarer Text im Steuerelement dargestellt werden soll")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StateItem VWItem
		{
			get { return m_Item; }
		}


		/// <summary>
		/// With UseItemText, a null item text gives an empty string rather than null.
		/// </summary>
		protected override string CurrentText
		{
			get
			{
				string strCurrentText = "";
				if (m_bUseItemText)
				{
					if (VWItem.Text != null)
					{
						strCurrentText = VWItem.Text;
					}
				}
				else
				{
					strCurrentText = LocalizedText.DisplayText;
				}
				return strCurrentText;
			}
		}

		/// <summary>
		/// Example: with UseTextOn and state 3, ForeColorOn is used; with state 0, ForeColor is
		/// used.
		/// </summary>
		protected override Color CurrentForeColor
		{
			get
			{
                if (LocalizedText.UseTextOn && VWItem.State != 0)
					return ForeColorOn;

                return ForeColor;
			}
		}

		/// <summary>
		/// Blink color takes priority over both state colors.
		/// </summary>
		protected override Color CurrentBackColor
		{
			get
			{
				if (m_bUseBlinkColor)
				{
					return m_Blink.BlinkColor;
				}

                if (LocalizedText.UseTextOn && VWItem.State != 0)
					return BackColorOn;

                return BackColor;
			}
		}

		#endregion

		#region internal methods
		/// <summary>
		/// Removes the handler before adding it so repeated calls subscribe once; attaches only if
		/// not attached.
		/// </summary>
		private void AttachItem()
		{
			if (m_Item == null)
			{
				return;
			}
			m_Item.Change -= new StateChangeHandler(OnChange);
			m_Item.Change += new StateChangeHandler(OnChange);

			if (!m_Item.IsAttached)
			{
				m_Item.Attach();
			}
		}
		private void DetachItem()
		{
			if (m_Item == null)
			{
				return;
			}

			m_Item.Change -= new StateChangeHandler(OnChange);
			m_Item.Detach();
		}

		private void DisposeItem()
		{
			if (m_Item == null)
			{
				return;
			}

			DetachItem();
			m_Item.Dispose();
		}
		#endregion

		#region event handler

		/// <summary>
		/// The state text is loaded before Invalidate so the repaint already shows the text for the
		/// new state.
		/// </summary>
		protected virtual void OnChange(object sender, MelveLor.DataAccess.StateChangeEventArgs e)
		{
			// auf jeden Fall auch m_Text.StateText zuweisen
			m_Text.LoadStateText(e.State);

			// Nun das Steuerelement neu zeichnen
			Invalidate();

			// Das Ereignis weiterleiten
			if (Change != null)
			{
				Change(this, e);
			}
		}
		/// <summary>
		/// Ignored while loading; a cause of StateChanged also reapplies the font class before
		/// repainting.
		/// </summary>
		protected virtual void OnTextChange(object sender, StateTextChangeEventArgs e)
		{

			// Erstmal bei jeder Kleinigkeit alles neu zeichnen !
			if (!m_bLoading)
			{
                if (e.Cause == StateTextChangedBy.StateChanged)
                {
                    UpdateFont();                    
                }
                Invalidate();
			}
		}
		#endregion


		#region Datenaustausch

		/// <summary>
		/// Bindet die angeschlossenen Prozessvariablen ein. Nutzen Sie diese Methode bei verz?gerter Item-Anbindung um diese einzubinden.
		/// </summary>
		public override void AttachItems()
		{
			// Base first, then the item only if not yet attached; this is the deferred path for
			// AttachItemLogic.
			base.AttachItems();
			if (!m_Item.IsAttached)
			{
				AttachItem();
			}
		}

		/// <summary>
		/// L?st die an das Steuerelement angeschlossenen Prozessvariablen. Die Variablenkommunikation ist danach inaktiv.
		/// </summary>
		public override void DetachItems()
		{
			// The item is detached only if it is attached, so a second call does nothing.
			base.DetachItems();

			if (m_Item.IsAttached)
			{
				DetachItem();
			}
		}
		#endregion
	}
}
