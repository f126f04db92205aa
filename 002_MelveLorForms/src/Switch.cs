/*
 * Implements a push-button style switch bound to a digital process variable held by the base
 * class, with an optional second monitor variable that reports the actual state. Painting picks
 * colors, images and text from the pressed state and from the monitor variable when it is
 * attached, otherwise from the main variable. A state LED in the corner follows the monitor and
 * blinks while the main and monitor states disagree. Clicks go through HandleBit, which starts an
 * edit when EditControl is set and lets the option group veto the set. The monitor variable is
 * attached at EndInit or through AttachItems, detached through DetachItems, and detached and
 * disposed on Dispose.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using System.Diagnostics;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
    [Designer("MelveLor.Forms.Design.SwitchDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [Description("Steuerelement, das einen Schalter darstellt")]
 	public class Switch : MelveLor.Forms.Internals.ButtonBase, IOptionGroupMember 
	{
		#region Data
		/// <summary>
		/// Colors for the on state and the pressed state; the initial values match the DefaultValue
		/// attributes on the properties, so unchanged colors are not written by the designer.
		/// </summary>
		Color m_BackColorOn = SystemColors.ControlLight;
		Color m_ForeColorOn = SystemColors.ControlText;
		Color m_BackColorDown = SystemColors.Control;
		Color m_ForeColorDown = SystemColors.ControlText;
		Image m_ImageOn;
		Image m_ImageDown;

		/// <summary>
		/// When attached, this variable rather than the main one decides the on colors, the on
		/// image and InternalState.
		/// </summary>
		DigitalItem m_ItemMonitor = new DigitalItem();
		StateLED m_MonitorLED = new StateLED();
		ButtonBorder m_Border = new ButtonBorder();
		/// <summary>
		/// Shared by EditControl and Editable; only the EditControl setter also passes the value to
		/// the option group.
		/// </summary>
		bool m_bEditControl;
		/// <summary>
		/// Pending flags set by HandlePendingState: on means main on and monitor off, off means
		/// main off and monitor on.
		/// </summary>
		bool m_bPendingOn;
		bool m_bPendingOff;
        /// <summary>
        /// Starts true so OnChange copies the state to the LED before HandlePendingState has first
        /// recomputed it from the LED blink cycle.
        /// </summary>
        bool m_bBlinkActive = true;
		OptionGroup m_OptionGroup;
        bool _useItemText = false; 
		#endregion

		#region Ereignisse
		#region ChangeMonitor
		[Category("MelveLor"), Description("Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet")]
		public event DigitalChangeHandler ChangeMonitor;
		#endregion

		#region EditStatusChange
		[Category("Behavior"), Description("Wird ausgelöst, wenn das Objekt den Editierstatus ändert")]
		public event EditStateChangeHandler EditStateChange;
		#endregion

		#region VerifyEditValue
		[Category("Behavior"), Description("Ereignis zur Überprüfung des Eingabewertes")]
		public event VerifyDigitalEditValueHandler VerifyEditValue;
		#endregion
		#endregion

		#region Public Properties
		/// <summary>
		/// The option group is created with this control as its member, and LED and border changes
		/// repaint the control through OnViewChanged.
		/// </summary>
		public Switch()
		{
			m_OptionGroup = new OptionGroup(this);
			m_MonitorLED.ViewChanged += new EventHandler(OnViewChanged);
			m_Border.ViewChanged += new EventHandler(OnViewChanged);
		}

		/// <summary>
		/// Runs in this order: dispose the LED, detach and dispose the monitor variable, set the
		/// option group number to -1, then dispose the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			m_MonitorLED.Dispose();
			m_MonitorLED.ViewChanged -= new EventHandler(OnViewChanged);
			DisposeItemMonitor();
			m_OptionGroup.Number = -1;
			base.Dispose(disposing);
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
			// Guards against a second EndInit; the base OnEndInit is called only inside this
			// branch.
			if (!m_bInitialized)
			{
				AttachItemLogic();
				base.OnEndInit();
			}
		}

		/// <summary>
		/// Attaches the monitor at once unless the form is an IVariableActivator that is neither
		/// visible nor set to ActivateOnLoad; a form that does not implement the interface always
		/// gets the monitor attached.
		/// </summary>
		private void AttachItemLogic()
		{
			Form form = FindForm();

			if (form != null && form is IVariableActivator)
			{
				if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad ||
					form.Visible)
				{
					AttachItemMonitor();
				}
			}
			else
			{
				AttachItemMonitor();
			}
		}
        [Category("Behavior"), DefaultValue(false),Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
        public bool UseItemText
        {
            get
            {
                return _useItemText;
            }
            set
            {
                _useItemText = value;
                this.Invalidate();
            }
        }
        protected override string CurrentText
        {
            get
            {
                // With UseItemText set, the text defined on the main variable replaces the
                // control's own text, but only while a main variable object exists.
                if(_useItemText && m_Item != null)
                {
                    return m_Item.Text;
                }
                return base.CurrentText;
                
            }
        }

		/// <summary>
		/// The border or face is drawn first, then the content rectangle is shrunk, then image,
		/// LED, text and focus rectangle are drawn inside it. The down look uses the main
		/// variable's EditableState or the pressed flag, not the monitor.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			bool bOn = m_Item.EditableState;
			Color foreColor = CurrentForeColor;
			Color backColor = CurrentBackColor;
			string text = CurrentText;
			Image image = CurrentImage;

			switch (this.ButtonStyle)
			{
				case ButtonStyle.Standard:
					m_Border.DrawBorder(g, ref rect, bOn || m_bDown, m_bFocus);
					Brush brush = new SolidBrush(backColor);
					g.FillRectangle(brush, rect);
					brush.Dispose();
					break;
				case ButtonStyle.Flat:
					// Flat shrinks by 1 here and by 2 below; a 100x30 control ends with a content
					// rectangle of (3,3,94,24).
					CtrlPaint.DrawFlatButton(g, rect, backColor, foreColor, bOn || m_bDown, m_bFocus);
					rect.Inflate(-1, -1);
					break;
				// With an image, the image is the whole face and the rectangle shrinks only by the
				// common 2 pixels; without one, a drawn button shrinks it by 4 in total.
				case ButtonStyle.Graphical:
					if (image == null)
					{
						CtrlPaint.DrawButton(g, rect, backColor, bOn || m_bDown, m_bFocus);
						rect.Inflate(-2, -2);
					}
					else
					{
						CtrlPaint.DrawImage(g, image, rect);
					}
					break;
			}

			rect.Inflate(-2, -2);
			if (bOn || m_bDown)
			{
				// Shifts the content one pixel down and right in Standard style, so text and image
				// look pressed in.
				if (this.ButtonStyle == ButtonStyle.Standard)
				{
					rect.Offset(1, 1);
				}
			}

			// Graphical style has already drawn the image as the face, so it is not drawn a second
			// time.
			if (image != null && this.ButtonStyle != ButtonStyle.Graphical)
			{
				CtrlPaint.DrawImage(g, image, rect, ImageAlign, !Enabled && ImageDisabled == null, m_TransparentColor);
			}

			// The LED rectangle is one pixel up and left of the content rectangle.
			m_MonitorLED.OnDraw(g, new Rectangle(rect.Left - 1, rect.Top - 1, rect.Width, rect.Height));
			CtrlPaint.DrawText(g, text, Font, foreColor, backColor, rect, TextAlign, !Enabled, UseMnemonic);

			if (m_bFocus && FocusRect)
			{
				Rectangle focusRect = new Rectangle(0, 0, Width, Height);
				// Standard style measures the inset from the border width plus one; the other
				// styles use a fixed 3 pixels.
				int inset = this.ButtonStyle == ButtonStyle.Standard ? m_Border.CalculatedWidth + 1 : 3;
				focusRect.Inflate(-inset, -inset);
				CtrlPaint.DrawFocusRectangle(g, focusRect);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance"), Description("Umrandung des Steuerelementes")]
		public ButtonBorder Border
		{
			get { return m_Border; }
		}

		/// <summary>
		/// Designer serialization hook: the border is written only if one of its colors, its style
		/// or its width differs from a new ButtonBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
            ButtonBorder orig = new ButtonBorder();
		
			if (m_Border.Color1 == orig.Color1 &&
				  m_Border.Color2 == orig.Color2 &&
				  m_Border.Color3 == orig.Color3 &&
				  m_Border.Style == orig.Style &&
				  m_Border.Width == orig.Width)
			{
				return false;
			}
			
			return true;
		}

		[Category("Behavior"), Description("Legt die Zugehörigkeit zu einem Feld von Steuerelementen fest"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OptionGroup OptionGroup
		{
			get { return m_OptionGroup; }
		}

		/// <summary>
		/// Only Number and SetMode are compared with a new OptionGroup; no other group setting
		/// affects serialization.
		/// </summary>
		private bool ShouldSerializeOptionGroup()
		{
            OptionGroup orig = new OptionGroup();

			if (orig.Number == m_OptionGroup.Number &&
				  orig.SetMode == m_OptionGroup.SetMode)
			{
				return false;
			}

			return true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance"), Description("Zugriff auf ein Objekt, das als Kontroll-LED in der oberen linken Ecke des Steuerelementes dargestellt wird")]
		public StateLED MonitorLED
		{
			get { return m_MonitorLED; }
		}

        [DefaultValue(false), Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird"), Category("Behavior")]
        public bool EditControl
        {
            get
            {
                return m_bEditControl;
            }
            set
            {
                m_bEditControl = value;
                // While loading, the value is stored but not passed to the option group.
                if (!m_bLoading)
                {
                    m_OptionGroup.Editable = value;
                }
            }
        }

        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), Description("Hintergrundfarbe für den Zustand 'Ein'"), Category("Appearance"), DefaultValue(typeof(Color), "ControlLight")]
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
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), DefaultValue(typeof(Color), "Control"), Category("Appearance")]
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
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), Description("Textfarbe für den Zustand 'Ein'"), Category("Appearance"), DefaultValue(typeof(Color), "ControlText")]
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
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), DefaultValue(typeof(Color), "ControlText"), Category("Appearance")]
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
        [DefaultValue((string)null), Category("Appearance"), Description("Grafik für den Zustand 'Ein'")]
		public Image ImageOn
		{
			get { return m_ImageOn; }
			set 
			{ 
				m_ImageOn = value;
				// With AutoSize, the control is resized to the new image, except while loading.
				if (AutoSize && !m_bLoading)
				{
					FitToImageSize(m_ImageOn);
				}
				Invalidate();
			}
		}

        [DefaultValue((string)null), Category("Appearance"), Description("Legt die Grafik fest, die angezeigt wird, wenn der Schalter eingeschaltet ist")]
		public Image ImageDown
		{
			get { return m_ImageDown; }
			set 
			{ 
				m_ImageDown = value;
				if (AutoSize && !m_bLoading)
				{
					FitToImageSize(m_ImageDown);
				}
				Invalidate();
			}
		}

		[Category("MelveLor"), Description("Prozessvariable für die Monitorfunktion"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DigitalItem VWItemMonitor
		{
			get { return m_ItemMonitor; }
		}

		#region Methoden
		/// <summary>
		/// Starts the edit on the main variable and on the whole option group, but only with
		/// EditControl set and no edit already running.
		/// </summary>
		public void StartEdit()
		{
			if (m_bEditControl && m_Item.EditState != EditStates.Editing)
			{
				m_Item.StartEdit();
				m_OptionGroup.StartEdit();
			}
		}

		/// <summary>
		/// Has no EditControl check; any running edit is ended, the result is transmitted or
		/// discarded on the main variable and the group, and the control repaints.
		/// </summary>
		public void StopEdit(bool transmitEditResult)
		{
			if (m_Item.EditState == EditStates.Editing)
			{
				m_Item.StopEdit(transmitEditResult);
				m_OptionGroup.StopEdit(transmitEditResult);
				Invalidate();
			}
		}

		/// <summary>
		/// Same as StartEdit but leaves the option group untouched.
		/// </summary>
		public void StartOptionGroupEdit()
		{
			if (m_bEditControl && m_Item.EditState != EditStates.Editing)
			{
				m_Item.StartEdit();
			}
		}

		public void StopOptionGroupEdit(bool transmitEditResult)
		{
			if (m_Item.EditState == EditStates.Editing)
			{
				m_Item.StopEdit(transmitEditResult);
				Invalidate();
			}	
		}

		public virtual void ResetState()
		{
			// Clears the editable state of the main variable and repaints.
			m_Item.EditableState = false;
			Invalidate();
		}

		[Description("Intern verwendete Eigenschaft"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Editable
		{
			// Writing here sets the edit flag without informing the option group, unlike
			// EditControl.
			get { return m_bEditControl; }
			set { m_bEditControl = value; }
		}

		[Description("Gibt den aktuellen Zustand des Steuerelementes zurück"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CurrentState
		{
			// Always reads the main variable, even when a monitor variable is attached.
			get { return VWItem.EditableState; }
		}

		[Description("Gibt den Container des Steuerelementes zurück"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ParentForm
		{
			get { return ParentOwner; }
		}
		#endregion
		#endregion

		#region Non-Public Properties
		#region Methoden
		/// <summary>
		/// The edit is started before the option group is asked, so a set goes to the edit state.
		/// When HandleSet returns false, neither the base handling nor the pending update runs.
		/// </summary>
		protected override void HandleBit()
		{
			if (m_bEditControl && m_Item.EditState != EditStates.Editing)
			{
				StartEdit();
			}

			if (!m_OptionGroup.HandleSet())
			{
				return;
			}
			base.HandleBit();
			HandlePendingState();
		}

		/// <summary>
		/// Does nothing without an attached monitor, so the pending flags keep their last values.
		/// With LED BlinkCycle 0, the LED blinks with the monitor state. Otherwise it blinks only
		/// while pending: for example, main on and monitor off sets pending on and DoBlink true.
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

			bool bMain = m_Item.State;
			bool bMonitor = m_ItemMonitor.State;
			if (bMain && !bMonitor)
			{
				m_bPendingOn = true;
			}
			else
			{
				m_bPendingOn = false;
			}
			if (!bMain && bMonitor)
			{
				m_bPendingOff = true;
			}
			else
			{
				m_bPendingOff = false;
			}

            if (!m_bBlinkActive)
            {
                m_MonitorLED.DoBlink = (bool)bMonitor;
            }
            else
            {
                m_MonitorLED.DoBlink = (m_bPendingOff || m_bPendingOn);
            }
		}
		#endregion

		#region Properties
		/// <summary>
		/// Priority: disabled image when disabled, then pressed image, then on image when the
		/// monitor or main variable is editably on, then the normal image.
		/// </summary>
		protected override Image CurrentImage
		{
			get 
			{
				if (!Enabled && ImageDisabled != null)
				{
					return ImageDisabled;
				}
				else if (m_bDown && ImageDown != null)
				{
					return ImageDown;
				}
				DigitalItem item = (VWItemMonitor.IsAttached ? VWItemMonitor : VWItem);
				if (item.EditableState && ImageOn != null)
				{
					return ImageOn;
				}
				return Image;
			}
		}

		protected virtual Color CurrentBackColor
		{
			get 
			{
                // The blink color overrides every other background, including the pressed color.
                if (m_bUseBlinkColor)
                {
                    return this.m_Blink.BlinkColor;
                }
                else if (m_bDown)
				{
					return BackColorDown;
				}

				// Uses State here, whereas the fore color, the image and InternalState use
				// EditableState.
				DigitalItem item = (VWItemMonitor.IsAttached ? VWItemMonitor : VWItem);
				if (item.State)
				{
					return BackColorOn;
				}
				return BackColor;
			}
		}

		protected virtual Color CurrentForeColor
		{
			get
			{
				if (m_bDown)
				{
					return ForeColorDown;
				}
				DigitalItem item = (VWItemMonitor.IsAttached ? VWItemMonitor : VWItem);
				if (item.EditableState)
				{
					return ForeColorOn;
				}
				return ForeColor;
			}
		}

		protected override bool InternalState
		{
			get
			{
				// With a monitor attached, the drawn state follows the monitor variable instead of
				// the main one.
				DigitalItem item = (VWItemMonitor.IsAttached ? VWItemMonitor : VWItem);
				return item.EditableState;
			}
		}

		#endregion

		#region ItemMonitor
		private bool AttachItemMonitor()
		{
			if (m_ItemMonitor == null)
			{
				return false;
			}
			// Removing the handler before adding it keeps repeated calls from subscribing it
			// twice.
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

			// The handler is removed before detaching, so the detach cannot call OnChangeMonitor.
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
		#endregion
		#endregion

		#region Event Handlers
		protected override void OnVerifyEditValue(object sender, VerifyDigitalEditValueEventArgs e)
		{
			// Raised with this control as sender instead of the original sender.
			if (VerifyEditValue != null)
			{
				VerifyEditValue(this, e);
			}
		}

			#region EditStatusChange
		protected override void OnEditStateChange(object sender, EditStateChangeEventArgs e)
		{
			// Repaints before passing the change on, so the edit state is drawn at once.
			Invalidate();
			if (EditStateChange != null)
			{
				EditStateChange(this, e);
			}
		}
		#endregion

		#region Change
        protected override void OnChange(object sender, DigitalChangeEventArgs e)
		{
			// The LED mirrors the main variable only while blinking is active; otherwise
			// OnChangeMonitor sets it. The flag tested is the one from the previous
			// HandlePendingState.
			base.OnChange (sender, e);
            if (m_bBlinkActive)
			{
				m_MonitorLED.On = e.State;
			}
			HandlePendingState();

			// Only changes from the Value property or from ending an edit raise ChangedByEditing.
			if (e.Source == ChangeSources.ValueProperty ||
				e.Source == ChangeSources.StopEdit)
			{
				OnChangedByEditing(this, e);
			}
		}
		#endregion

		#region Change Monitor
        protected virtual void OnChangeMonitor(object sender, DigitalChangeEventArgs e)
		{
			// Loads the state text with index 1 or 0 from InternalState, which reads the monitor
			// variable when it is attached.
			m_Text.LoadStateText(InternalState ? (long)1 : (long)0);
			m_MonitorLED.On = e.State;
			HandlePendingState();
			Invalidate();
            if (ChangeMonitor != null)
			{
				ChangeMonitor(this, e);
			}
        }

		protected virtual void OnViewChanged(object sender, EventArgs e)
		{
			// Repaints from LED and border changes are suppressed while loading.
			if (!m_bLoading)
			{
				Invalidate();
			}
		}
		#endregion
		#endregion

		#region Public CustomSerialization
		/// <summary>
		/// The base is attached first; the main variable and the monitor are attached only if they
		/// are not attached yet, so a repeated call does nothing.
		/// </summary>
		public override void AttachItems()
		{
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

		public override void DetachItems()
		{
			// Mirror of AttachItems: each variable is detached only if it is attached.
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

		#region Remote Component Management
		public override Type[] GetSupportedEventAgents()
		{
			// Lists both event agent types, one for the input control and one for the digital
			// variable.
			Type[] eventProxyTypes = new Type[2];

			eventProxyTypes[0] = typeof(InputControlEventAgent);
			eventProxyTypes[1] = typeof(DigitalItemEventAgent);

			return eventProxyTypes;
		}

		public override string GetDefaultEvent()
		{
			return "Change";
		}
		#endregion

		#region  Public Events
        [Category("MelveLor"), Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
        public event DigitalChangeHandler ChangedByEditing;
        #endregion

        #region Non-Public Methods
	
		/// <summary>
		/// Raises the <see cref="ChangedByEditing"/> event. 
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">A <see cref="MelveLor.DataAccess.DigitalChangeEventArgs"/> that contains the event data.</param>
		protected virtual void OnChangedByEditing( object sender, DigitalChangeEventArgs e )
		{
			if (ChangedByEditing != null)
				ChangedByEditing( this, e );
		}
		#endregion
	}
}
