/*
 * Draws a push button tied to a digital process variable and to an optional second "monitor"
 * variable. While the monitor variable is attached, its state replaces the button's own variable
 * in choosing the on-colors, the on-image and the state text. A state LED is drawn in the content
 * area and blinks while the commanded state and the monitor state differ. OnEndInit attaches the
 * monitor right away or defers it to AttachItems, depending on the form's variable activation
 * mode. Dispose detaches and disposes the monitor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Resources;

using MelveLor;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms {
	/// <summary>Steuerelement, das eine Schaltfl?che darstellt</summary>
	[Designer("MelveLor.Forms.Design.KeyDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[Description("Steuerelement, das eine Schaltfläche darstellt")]
	public class Key : MelveLor.Forms.Internals.ButtonBase
	{
		#region Das CLB-Schl?sselwort :-)
		/// <summary>
		/// Image shown while the displayed variable state is set and the button is not pressed or
		/// disabled.
		/// </summary>
		private Image m_ImageOn;
		private Image m_ImageDown;
		/// <summary>
		/// Set by HandlePendingState when the button's variable is true but the monitor still
		/// reports false.
		/// </summary>
		private bool m_bPendingOn = false;
		/// <summary>
		/// Set by HandlePendingState when the button's variable is false but the monitor still
		/// reports true.
		/// </summary>
		private bool m_bPendingOff = false;
		/// <summary>
		/// When true, HandleBit opens an edit copy on m_Item before the base class applies a press,
		/// and StartEdit has an effect.
		/// </summary>
		private bool m_bEditControl = false;

		[Category("MelveLor")]
		[Description("Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet")]
		public event DigitalChangeHandler ChangeMonitor;

		[Category("Behavior")]
		[Description("Ereignis zur Überprüfung des Eingabewertes")]
		public event VerifyDigitalEditValueHandler VerifyEditValue;

		private Color m_BackColorOn = SystemColors.Control;
		private Color m_ForeColorOn = SystemColors.ControlText;
		private Color m_BackColorDown = SystemColors.Control;
		private Color m_ForeColorDown = SystemColors.ControlText;
		/// <summary>
		/// Monitor variable; while attached it replaces VWItem as the state source for
		/// CurrentImage, CurrentBackColor, CurrentForeColor and InternalState.
		/// </summary>
		private DigitalItem m_ItemMonitor = new DigitalItem();
		/// <summary>
		/// Drawn by OnPaint inside the content rectangle, after the image and before the text.
		/// </summary>
		private StateLED m_MonitorLED = new StateLED();
		private bool _useItemText;

		private ButtonBorder m_Border = new ButtonBorder();
		/// <summary>
		/// Recomputed in HandlePendingState from the LED's BlinkCycle; in OnChange the LED follows
		/// the button's variable only while this is true.
		/// </summary>
		private bool m_bBlinkActive = true;

		/// <summary>
		/// Changes to the LED or the border reach OnViewChanged, which repaints unless the control
		/// is loading.
		/// </summary>
		public Key()
		{
			// Ereignispropagierung
			m_MonitorLED.ViewChanged += new EventHandler(OnViewChanged);
			m_Border.ViewChanged += new EventHandler(OnViewChanged);
		}

		/// <summary>
		/// The monitor is detached before it is disposed, so its Change handler no longer points at
		/// this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Ereignispropagierung
			m_MonitorLED.Dispose();
			m_MonitorLED.ViewChanged -= new EventHandler(OnViewChanged);
			DisposeItemMonitor();

			base.Dispose(disposing);
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Works only while m_bInitialized is false. The monitor is attached before base.OnEndInit,
		/// and the LED then takes the monitor's current state, so it is correct before the first
		/// Change arrives.
		/// </summary>
		protected override void OnEndInit()
		{
			if (!m_bInitialized)
			{
				AttachItemLogic();

				base.OnEndInit();

				m_MonitorLED.On = m_ItemMonitor.State;
			}
		}
		/// <summary>
		/// Attaches the monitor now unless the form implements IVariableActivator, is not
		/// ActivateOnLoad and is not yet visible; in that case attachment waits for AttachItems.
		/// With no form, or a form without the interface, it attaches at once.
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
					AttachItemMonitor();
				}
			}
			else
			{
				AttachItemMonitor();
			}
		}

		/// <summary>
		/// Uses the variable's own text when UseItemText is set and m_Item exists; otherwise it
		/// uses the base text.
		/// </summary>
		protected override string CurrentText
		{
			get
			{
				if (_useItemText && m_Item != null)
				{
					return m_Item.Text;
				}

				return base.CurrentText;
			}
		}

		/// <summary>
		/// Paint order is background/border by style, then inner shrink, pressed offset, image,
		/// LED, text and focus rectangle. Each step narrows or moves rect. Example for a Flat
		/// 100x30 button: Inflate(-1,-1) gives (1,1,98,28), and the internal offset gives
		/// (3,3,94,24).
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			Color foreColor = CurrentForeColor;
			Color backColor = CurrentBackColor;
			string strCaption = CurrentText;
			Image image = CurrentImage;

			switch (ButtonStyle)
			{
				case ButtonStyle.Standard:
					// DrawBorder takes rect by ref, so the fill below covers only the area inside
					// the border.
					m_Border.DrawBorder(g, ref rect, m_bDown, m_bFocus);
					Brush drawBrush = new SolidBrush(backColor);
					g.FillRectangle(drawBrush, rect);
					drawBrush.Dispose();
					break;

				case ButtonStyle.Flat:
					CtrlPaint.DrawFlatButton(g, rect, backColor, foreColor, m_bDown, m_bFocus);
					rect.Inflate(-1, -1);
					break;

				case ButtonStyle.Graphical:
					// Without an image, Graphical falls back to a drawn button and shrinks 2 px
					// more. With an image, the image fills the whole client rectangle.
					if (image == null)
					{
						CtrlPaint.DrawButton(g, rect, backColor, m_bDown, m_bFocus);
						rect.Inflate(-2, -2);
					}
					else
					{
						CtrlPaint.DrawImage(g, image, rect);
					}
					break;
			}

			// internal offset
			rect.Inflate(-2, -2);

			// collapse "button"
			if (m_bDown && ButtonStyle == ButtonStyle.Standard)
			{
				// Shifts content 1 px right and down so a pressed Standard button looks sunken.
				rect.Offset(1, 1);
			}

			// draw image if not in style graphical - we have already used Button.Image
			if (image != null && ButtonStyle != ButtonStyle.Graphical)
			{
				// In Graphical style the image already filled the button above. The grayed flag is
				// used only when disabled and no ImageDisabled is set, because CurrentImage
				// returns ImageDisabled itself when one exists.
				CtrlPaint.DrawImage(g, image, rect, ImageAlign, !Enabled && ImageDisabled == null, m_TransparentColor);
			}

			// The LED rectangle is the content rectangle moved 1 px up and left.
			m_MonitorLED.OnDraw(g, new Rectangle(rect.Left - 1, rect.Top - 1, rect.Width, rect.Height));

			// draw text
			CtrlPaint.DrawText(g, strCaption, Font, foreColor, backColor,
					rect, TextAlign, !Enabled, UseMnemonic);

			if (m_bFocus && FocusRect)
			{
				Rectangle rect2 = new Rectangle(0, 0, Width, Height);
				// Standard insets the focus frame by the border width plus one; other styles use
				// 3. Example: a border width of 2 on a 100x30 button gives (3,3,94,24).
				int w = (ButtonStyle == ButtonStyle.Standard ? m_Border.CalculatedWidth + 1 : 3);
				rect2.Inflate(-w, -w);

				CtrlPaint.DrawFocusRectangle(g, rect2);
			}
		}

		/// <summary>
		/// Disabling a pressed button releases it; in KeyMode the variable is also cleared so the
		/// key does not stay set.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			if (m_bDown && !Enabled)
			{
				m_bDown = false;

				if (SetMode == SetMode.KeyMode)
				{
					VWItem.State = false;
				}
			}

			base.OnEnabledChanged(e);
		}

		[Category("Behavior")]
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValue(false)]
		public bool UseItemText
		{
			get
			{
				return _useItemText;
			}
			set
			{
				_useItemText = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird")]
		public bool EditControl
		{
			get { return m_bEditControl; }
			set {
					m_bEditControl = value;
			}
		}

        [Category("Appearance")]
        [Description("Umrandung des Steuerelementes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonBorder Border
		{
			get
			{
				return m_Border;
			}
		}
		/// <summary>
		/// The designer serializes Border only if any of the five compared properties differs from
		/// a new ButtonBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ButtonBorder def = new ButtonBorder();

			if (m_Border.Color1 == def.Color1 &&
				m_Border.Color2 == def.Color2 &&
				m_Border.Color3 == def.Color3 &&
				m_Border.Style == def.Style &&
				m_Border.Width == def.Width)
			{
				return false;
			}

			return true;
		}


		[Category("Appearance")]
		[Description("Zugriff auf ein Objekt, das als Kontroll-LED in der oberen linken Ecke des Steuerelementes dargestellt wird")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StateLED MonitorLED
		{
			get
			{
				return m_MonitorLED;
			}
		}

        [Category("MelveLor")]
        [Description("Prozessvariable für die Monitorfunktion")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DigitalItem VWItemMonitor
		{
			get
			{
				return m_ItemMonitor;
			}
		}

        [Category("MelveLor")]
        [Description("Legt fest, wie die angebundene Prozessvariable bei Bedienung beeinflusst wird")]
        [DefaultValue(typeof(MelveLor.Forms.SetMode), "ToggleBit")]
		public SetMode SetMode
		{
			// Backed by m_eSetMode in the base class, which decides how a press changes the
			// variable.
			get { return m_eSetMode; }
			set { m_eSetMode = value; }
		}

		[Category("Appearance")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Hintergrundfarbe für den Zustand '1' der Monitorvariable")]
		[DefaultValue(typeof(Color), "Control")]
		public Color BackColorOn
		{
			get
			{
				return m_BackColorOn;
			}
			set
			{
				m_BackColorOn = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "Control")]
		public Color BackColorDown
		{
			get
			{
				return m_BackColorDown;
			}
			set
			{
				m_BackColorDown = value;
				Invalidate();
			}
		}
		[Category("Appearance")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Vordergrundfarbe für den Zustand '1' der Monitorvariable")]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColorOn
		{
			get
			{
				return m_ForeColorOn;
			}
			set
			{
				m_ForeColorOn = value;
		        Invalidate();
			}
		}

		[Category("Appearance")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColorDown
		{
			get
			{
				return m_ForeColorDown;
			}
			set
			{
				m_ForeColorDown = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Grafik für den Zustand '1' der Monitorvariable")]
		[DefaultValue(null)]
		public Image ImageOn
		{
			get { return m_ImageOn; }
			set {
				m_ImageOn = value;

				// While loading no resize happens, so a designer-set size is not overwritten
				// during init.
				if (AutoSize && !m_bLoading)
				{
					FitToImageSize(m_ImageOn);
				}
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Legt die Grafik fest, die angezeigt wird, wenn die Schaltfläche gedrückt wird")]
		[DefaultValue(null)]
		public Image ImageDown
		{
			get { return m_ImageDown; }
			set {
				m_ImageDown = value;

				if (AutoSize && !m_bLoading)
				{
					FitToImageSize(m_ImageDown);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// With EditControl, the item is put into Editing before base.HandleBit changes it, so the
		/// press works on the edit copy until StopEdit.
		/// </summary>
		protected override void HandleBit()
		{
			if (m_bEditControl && m_Item.EditState != EditStates.Editing)
            {
                m_Item.StartEdit();
			}

			base.HandleBit();
		}

		/// <summary>
		/// Does nothing until the monitor is attached. A BlinkCycle of 0 disables blinking: DoBlink
		/// then simply mirrors the monitor state. Otherwise the LED blinks while either pending
		/// flag is set, that is while the two states differ. Example: a press sets the variable
		/// true while the monitor is still false, so m_bPendingOn is set and the LED blinks until
		/// the monitor reports true.
		/// </summary>
		protected virtual void HandlePendingState()
		{
			if (!m_ItemMonitor.IsAttached)
			{
				return;
			}

			if (m_MonitorLED.BlinkCycle == 0)
			{
				m_bBlinkActive = false;
			}
			else
			{
				m_bBlinkActive = true;
			}

			bool compare_state = m_Item.State;
			bool state = m_ItemMonitor.State;

			if (compare_state && !state)
			{
				m_bPendingOn = true;
			}
			else
			{
				m_bPendingOn = false;
			}

			if (!compare_state && (state != false))
			{
				m_bPendingOff = true;
			}
			else
			{
				m_bPendingOff = false;
			}

			if (!m_bBlinkActive)
			{
				m_MonitorLED.DoBlink = state;
				return;
			}

			m_MonitorLED.DoBlink = ((m_bPendingOff || m_bPendingOn) ? true : false);
		}


		/// <summary>
		/// Priority is disabled image, then pressed image, then on-image when the displayed state
		/// is set, then Image. Each step applies only if its image is non-null.
		/// </summary>
		protected override Image CurrentImage
		{
			get
			{
				if (!Enabled && ImageDisabled != null)
				{
					return ImageDisabled;
				}

				if (m_bDown && ImageDown != null)
				{
					return ImageDown;
				}

				DigitalItem itm = VWItemMonitor.IsAttached ? VWItemMonitor : VWItem;
				if (itm.EditableState && ImageOn != null)
				{
					return ImageOn;
				}

				return Image;
			}
		}

		/// <summary>
		/// Blink color wins over every state, then pressed, then on, then BackColor.
		/// </summary>
		protected virtual Color CurrentBackColor
		{
			get
			{
				if (m_bUseBlinkColor)
				{
					return m_Blink.BlinkColor;
				}

				if (m_bDown)
				{
					return BackColorDown;
				}

				DigitalItem itm = VWItemMonitor.IsAttached ? VWItemMonitor : VWItem;
				if (itm.EditableState)
				{
					return BackColorOn;
				}

				return BackColor;
			}
		}

		/// <summary>
		/// Same order as CurrentBackColor, but with no blink color.
		/// </summary>
		protected virtual Color CurrentForeColor
		{
			get
			{
				if (m_bDown)
				{
					return ForeColorDown;
				}

				DigitalItem itm = VWItemMonitor.IsAttached ? VWItemMonitor : VWItem;
				if (itm.EditableState)
				{
					return ForeColorOn;
				}

				return ForeColor;
			}
		}

		/// <summary>
		/// Reads EditableState, so an edit copy being changed shows up before it is committed.
		/// </summary>
		protected override bool InternalState
		{
			get
			{
				DigitalItem itm = VWItemMonitor.IsAttached ? VWItemMonitor : VWItem;
				return itm.EditableState;
			}
		}

		#region Monitor-Item
		/// <summary>
		/// The handler is removed before it is added, so repeated calls from OnEndInit and
		/// AttachItems subscribe only once. Returns false only for a null monitor.
		/// </summary>
		private bool AttachItemMonitor()
		{

			if (m_ItemMonitor == null)
			{
				return false;
			}
			m_ItemMonitor.Change -= new DigitalChangeHandler(OnChangeMonitor);
			m_ItemMonitor.Change += new DigitalChangeHandler(OnChangeMonitor);

			if (!m_ItemMonitor.IsAttached)
			{
				m_ItemMonitor.Attach();
			}

			return true;
		}
		private void DetachItemMonitor()
		{
			if (m_ItemMonitor == null)
			{
				return;
			}

			m_ItemMonitor.Change -= new DigitalChangeHandler(OnChangeMonitor);
			m_ItemMonitor.Detach();
		}
		private void DisposeItemMonitor()
		{
			if (m_ItemMonitor == null)
			{
				return;
			}

			DetachItemMonitor();
			m_ItemMonitor.Dispose();
		}

		#region Events

		/// <summary>
		/// Forwards with this control as sender instead of the item.
		/// </summary>
		protected override void OnVerifyEditValue(object sender, VerifyDigitalEditValueEventArgs e)
		{
			if (VerifyEditValue != null)
			{
				VerifyEditValue(this, e);
			}
		}

		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
		public event DigitalChangeHandler ChangedByEditing;

		/// <summary>
		/// m_bBlinkActive still holds its value from the previous HandlePendingState call, because
		/// it is refreshed only afterwards. ChangedByEditing is raised only for changes caused by
		/// the Value property or StopEdit.
		/// </summary>
		protected override void OnChange(object sender, DigitalChangeEventArgs e)
		{
			base.OnChange(sender, e);

			if (m_bBlinkActive)
			{
				m_MonitorLED.On = e.State;
			}
			HandlePendingState();

			if (e.Source == ChangeSources.ValueProperty ||
				e.Source == ChangeSources.StopEdit)
			{
				OnChangedByEditing(this, e);
			}
		}
		protected virtual void OnChangedByEditing(object sender, DigitalChangeEventArgs e)
		{
			if (ChangedByEditing != null)
			{
				ChangedByEditing(this, e);
			}
		}
		protected virtual void OnChangeMonitor(object sender, DigitalChangeEventArgs e)
		{
			// State text index 1 or 0 follows InternalState, which uses the monitor once it is
			// attached.
			m_Text.LoadStateText(InternalState ? 1 : 0);
			m_MonitorLED.On = e.State;
			HandlePendingState();
			Invalidate();
			if (ChangeMonitor != null)
			{
				ChangeMonitor(this, e);
			}
		}


		#endregion
		#endregion

		/// <summary>
		/// Skipped while loading, so sub-object changes during init do not repaint.
		/// </summary>
		protected virtual void OnViewChanged(object sender, EventArgs e)
		{
			// Erstmal bei jeder Kleinigkeit alles neu zeichnen !
			if (!m_bLoading)
			{
				Invalidate();
			}
		}
		/// <summary>
		/// Does nothing unless EditControl is set; StopEdit, by contrast, always reaches m_Item.
		/// </summary>
		public void StartEdit()
		{
			if (m_bEditControl)
			{
				m_Item.StartEdit();
			}

		}
        public void StopEdit(bool transmitEditResult)
        {
            m_Item.StopEdit(transmitEditResult);
            Invalidate();
        }
		#region Agenten

		/// <summary>
		/// The event agent types this control supports: input-control events and digital-item
		/// events.
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			Type[] agents = new Type[2];

			agents[0] = typeof(InputControlEventAgent);
			agents[1] = typeof(DigitalItemEventAgent);

			return agents;
		}

		public override string GetDefaultEvent()
		{
			return "Change";
		}
		#endregion
		#region Datenaustausch

		/// <summary>
		/// Bindet die angeschlossenen Prozessvariablen ein. Nutzen Sie diese Methode bei verz?gerter Item-Anbindung um diese einzubinden.
		/// </summary>
		public override void AttachItems()
		{
            // Base first, then the button's variable and the monitor, each only if not attached
            // yet. This is the deferred path for AttachItemLogic.
            base.AttachItems();
            if (!m_Item.IsAttached)
            {
                AttachItem();
            }

            if (!m_ItemMonitor.IsAttached)
            {
                AttachItemMonitor();
            }
		}

		/// <summary>
		/// L?st die an das Steuerelement angeschlossenen Prozessvariablen. Die Variablenkommunikation ist danach inaktiv.
		/// </summary>
		public override void DetachItems()
		{
			// Mirrors AttachItems; each variable is detached only if currently attached.
			base.DetachItems();

            if (m_Item.IsAttached)
            {
                DetachItem();
            }

            if (m_ItemMonitor.IsAttached)
            {
                DetachItemMonitor();
            }
		}
		#endregion
		#endregion
	}
}
