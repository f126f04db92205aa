/*
 * A button control that paints itself in one of three styles and, when clicked or triggered by
 * key, either sets its form's DialogResult or runs the ApplicationCommand it owns. It listens to
 * that command's pre and post events so that it stays subscribed to ProjectForms.FormChanged only
 * while the command is ShowForm or ChangeForm with a "#HistoryBack" or "#HistoryForward"
 * parameter. While subscribed, OnProjectFormChanged keeps Enabled in step with the form history's
 * CanBack or CanForward. The pressed state, the blink flag, PasswordInput and Enabled decide which
 * colors and image the painting uses. Border changes trigger a repaint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MelveLor.Forms.Internals;


namespace MelveLor.Forms
{
    [Description("Steuerelement, das eine Funktionsschaltfläche darstellt")]
    [Designer("MelveLor.Forms.Design.CommandButtonDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public class CommandButton : MelveLor.Forms.Internals.ButtonBase, IButtonControl
    {
        private System.ComponentModel.Container components = null;

        private ApplicationCommand m_Command = new ApplicationCommand();
        private ButtonBorder m_Border = new ButtonBorder();
        private Color m_BackColorDown = SystemColors.Control;
        private Color m_ForeColorDown = SystemColors.ControlText;
        private bool m_bOffsetText = true;

        private DialogResult m_DialogResult = DialogResult.None;
        private bool m_bIsDefaultButton = false;

        private bool m_bPasswordInput = false;
        private bool m_bAttachedToFormChangedEvent =false;
        private Image m_ImageDown = null;

        public CommandButton()
        {
            InitializeComponent();
            // Hooking these here means every later change to Command or Param passes through the
            // subscription check. The initial None command with an empty parameter needs no
            // FormChanged subscription.
            m_Command.PreSetCommand += new Forms.ApplicationCommand.SetCommandHandler(OnPreSetCommand);
            m_Command.PostSetCommand += new Forms.ApplicationCommand.SetCommandHandler(OnPostSetCommand);

            m_Border.ViewChanged += new EventHandler(BorderViewChanged);
        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The FormChanged subscription is removed here whenever it was made. Otherwise the
            // event source would keep calling OnProjectFormChanged on a disposed control.
            if(m_bAttachedToFormChangedEvent)
                ProjectForms.FormChanged -= new ProjectFormChangedEventHandler(OnProjectFormChanged);

            m_Command.PreSetCommand -= new Forms.ApplicationCommand.SetCommandHandler(OnPreSetCommand);
            m_Command.PostSetCommand -= new Forms.ApplicationCommand.SetCommandHandler(OnPostSetCommand);

            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This is true only for ShowForm or ChangeForm paired with exactly "#HistoryBack" or
        /// "#HistoryForward". The comparison is case-sensitive, so "#historyback" gives false.
        /// </summary>
        private bool FormChangedEventNeeded(ApplicationCommands command, string commandParam)
        {
            if(command == ApplicationCommands.ShowForm || command == ApplicationCommands.ChangeForm)
            {
                if(commandParam == "#HistoryBack" || commandParam == "#HistoryForward")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This detaches before a change whose result won't need the history event. Example: Param
        /// going from "#HistoryBack" to "Main" detaches here. Nothing is attached or detached in
        /// design mode.
        /// </summary>
        private void OnPreSetCommand(object sender, ApplicationCommands command, string commandParam)
        {
            if(this.DesignMode)
                return;

            if(m_bAttachedToFormChangedEvent)
            {
                if(!FormChangedEventNeeded(command, commandParam))
                {
                    ProjectForms.FormChanged -= new ProjectFormChangedEventHandler(OnProjectFormChanged);
                    m_bAttachedToFormChangedEvent = false;
                }
            }
        }
        
        /// <summary>
        /// This attaches after a change that now needs the history event. The flag keeps a second
        /// subscription from being added, which would run the handler twice per change. Together
        /// with OnPreSetCommand it keeps the flag true exactly while subscribed.
        /// </summary>
        private void OnPostSetCommand(object sender, ApplicationCommands command, string commandParam)
        {
            if(this.DesignMode)
                return;

            if(!m_bAttachedToFormChangedEvent)
            {
                if(FormChangedEventNeeded(command, commandParam))
                {
                    ProjectForms.FormChanged += new ProjectFormChangedEventHandler(OnProjectFormChanged);
                    m_bAttachedToFormChangedEvent = true;
                }
            }
        }

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Painting works in layers on one shrinking rectangle. First the style-specific frame and
		/// background are drawn, then a common 2-pixel inset and a possible pressed offset are
		/// applied, then the image, the text and finally the focus rectangle.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			Rectangle rc = new Rectangle(0, 0, this.Width, this.Height);
			Color foreColor = this.CurrentForeColor;
			Color backColor = this.CurrentBackColor;
			String text = this.CurrentText;
			Image image = this.CurrentImage;
			// PasswordInput suppresses the pressed and focus visuals here, but the pressed colors
			// from CurrentForeColor and CurrentBackColor still follow m_bDown.
			bool bDown = m_bDown && !m_bPasswordInput;
			bool bFocus = m_bFocus && !m_bPasswordInput;

			switch (this.ButtonStyle)
			{
				case MelveLor.Forms.ButtonStyle.Standard:
					// rc is passed by reference, so the fill below covers whatever rectangle
					// DrawBorder leaves.
					m_Border.DrawBorder(g, ref rc, bDown, bFocus);
					Brush backBrush = new SolidBrush(backColor);
					g.FillRectangle(backBrush, rc);
					backBrush.Dispose();
					break;
				case MelveLor.Forms.ButtonStyle.Flat:
                    MelveLor.Forms.Internals.CtrlPaint.DrawFlatButton(g, rc, backColor, foreColor, bDown, bFocus);
					// The flat frame takes 1 pixel. Example for an 80x30 button: (0,0,80,30)
					// becomes (1,1,78,28) here, then (3,3,74,24) after the common inset.
					rc.Inflate(-1, -1);
					break;
				case MelveLor.Forms.ButtonStyle.Graphical:
					// Without an image, the graphical style falls back to a plain button face
					// inset by 2. With an image, the image is drawn over the whole control as the
					// face and rc is left unchanged.
					if (image == null)
					{
                        MelveLor.Forms.Internals.CtrlPaint.DrawButton(g, rc, backColor, bDown, bFocus);
						rc.Inflate(-2, -2);
					}
					else
					{
                        MelveLor.Forms.Internals.CtrlPaint.DrawImage(g, image, rc);
					}
					break;
			}

			rc.Inflate(-2, -2);
			// In Standard style a pressed button always shifts its content by one pixel, whatever
			// OffsetText is set to.
			if (bDown && this.ButtonStyle == MelveLor.Forms.ButtonStyle.Standard)
				rc.Offset(1, 1);

			// Graphical style has already drawn the image as the face, so only the other styles
			// place it inside the content area. The image is greyed only when disabled without an
			// ImageDisabled, because CurrentImage already returns ImageDisabled when one is set.
			if (image != null && this.ButtonStyle != MelveLor.Forms.ButtonStyle.Graphical)
                MelveLor.Forms.Internals.CtrlPaint.DrawImage(g, image, rc, this.ImageAlign, !this.Enabled && (this.ImageDisabled == null), m_TransparentColor);

			if (this.ButtonStyle == MelveLor.Forms.ButtonStyle.Graphical)
			{
				// Graphical style insets the text further by the border's Width. Only this style
				// honours OffsetText.
				rc.Inflate(-m_Border.Width, -m_Border.Width);
				if (bDown && m_bOffsetText)
					rc.Offset(1, 1);
			}

            MelveLor.Forms.Internals.CtrlPaint.DrawText(g, text, this.Font, foreColor, backColor, rc, this.TextAlign, !this.Enabled, this.UseMnemonic);

			if (m_bFocus && this.FocusRect && !m_bPasswordInput)
			{
				Rectangle rcFocus = new Rectangle(0, 0, this.Width, this.Height);
				// In Standard style the focus rectangle sits one pixel inside the calculated
				// border width; other styles use a fixed 3. Example: a Flat 80x30 button gets
				// (3,3,74,24).
				int iFocusBorderWidth = (this.ButtonStyle == MelveLor.Forms.ButtonStyle.Standard) ? (m_Border.CalculatedWidth + 1) : 3;
				rcFocus.Inflate(-iFocusBorderWidth, -iFocusBorderWidth);
                MelveLor.Forms.Internals.CtrlPaint.DrawFocusRectangle(g, rcFocus);
			}
		}
		
		[Description("Legt fest, ob die grafische Oberfläche sich beim Bedienen ändern soll")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool PasswordInput
		{
			get
			{
				return m_bPasswordInput;
			}

			set
			{
				m_bPasswordInput = value;
			}
		}

        [DefaultValue(true)]
        [Description("Legt fest, ob bei gedrückter Taste der Text um jeweils ein Pixel nach unten und rechts gerückt werden soll")]
        [Category("Appearance")]
        public bool OffsetText
	    {
		    get
		    {
			    return m_bOffsetText;
		    }

		    set
		    {
			    m_bOffsetText = value;
		    }
	    }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Umrandung des Steuerelementes")]
        [Category("Appearance")]
        public ButtonBorder Border
		{
			get
			{
				return m_Border;
			}
		}

		/// <summary>
		/// The border is written to designer code only if one of these five properties differs from
		/// a freshly constructed ButtonBorder. Other ButtonBorder properties play no part in this
		/// decision.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ButtonBorder buttonBorderDefault = new ButtonBorder();
			if (this.m_Border.Color1.Equals(buttonBorderDefault.Color1) &&
				this.m_Border.Color2.Equals(buttonBorderDefault.Color2) &&
				this.m_Border.Color3.Equals(buttonBorderDefault.Color3) &&
				this.m_Border.Style.Equals(buttonBorderDefault.Style) &&
				this.m_Border.Width.Equals(buttonBorderDefault.Width))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt die Funktion fest, die durch einen Klick auf die Schaltfläche ausgeführt werden soll")]
        [Category("MelveLor")]
	    public ApplicationCommand Command
	    {
		    get
		    {
			    return m_Command;
		    }
	    }

        /// <summary>
        /// The command is serialized unless it is None with a null or empty parameter.
        /// </summary>
        private bool ShouldSerializeCommand()
        {
            return (m_Command.Command == ApplicationCommands.None && String.IsNullOrEmpty(m_Command.Param)) ? false : true;
        }

        private void BorderViewChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        [Description("Legt die Grafik fest, die angezeigt wird, wenn die Schaltfläche gedrückt wird")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image ImageDown
        {
            get
            {
                return m_ImageDown;
            }

            set
            {
                m_ImageDown = value;

                if (this.AutoSize && !m_bLoading)
                    FitToImageSize(m_ImageDown);
                this.Invalidate();
            }
        }
        
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Legt die Schriftfarbe des Steuerelementes im gedrückten Zustand fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color ForeColorDown
        {
            get
            {
                return m_ForeColorDown;
            }

            set
            {
                m_ForeColorDown = value;
                this.Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Control")]
        [Description("Legt die Hintergrundfarbe des Steuerelementes im gedrückten Zustand fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color BackColorDown
        {
            get
            {
                return m_BackColorDown;
            }

            set
            {
                m_BackColorDown = value;
                this.Invalidate();
            }
        }

	    /// <summary>
	    /// Priority: the blink color wins over the pressed color, which wins over BackColor.
	    /// </summary>
	    protected virtual Color CurrentBackColor
	    {
		    get
		    {
			    if (m_bUseBlinkColor)
                    return m_Blink.BlinkColor;
                else if (m_bDown)
				    return this.BackColorDown;
			    else
				    return this.BackColor;
		    }
	    }

	    protected virtual Color CurrentForeColor
	    {
		    get
		    {
			    if (m_bDown)
				    return this.ForeColorDown;
			    else
				    return this.ForeColor;
		    }
	    }

	    /// <summary>
	    /// Order matters here. A disabled button with ImageDisabled shows that image even when
	    /// pressed. ImageDown is used only when pressed outside password mode and set; otherwise
	    /// Image is returned.
	    /// </summary>
	    protected override Image CurrentImage
	    {
		    get
		    {
			    if (!this.Enabled && this.ImageDisabled != null)
				    return this.ImageDisabled;
			    else if (m_bDown && !m_bPasswordInput && this.ImageDown != null)
				    return this.ImageDown;
			    else
				    return this.Image;
		    }
	    }

        /// <summary>
        /// Enabled is written only when it differs, so a repeated history state causes no redundant
        /// change.
        /// </summary>
        private void OnProjectFormChanged(ProjectFormChangedEventArgs e)
        {
            if(m_Command.Command == ApplicationCommands.ShowForm || m_Command.Command == ApplicationCommands.ChangeForm)
            {
                if(m_Command.Param == "#HistoryBack" && this.Enabled != e.CanBack)
                    this.Enabled = e.CanBack;
                if(m_Command.Param == "#HistoryForward" && this.Enabled != e.CanForward)
                    this.Enabled = e.CanForward;
            }
        }

        /// <summary>
        /// Dispatches on the stored command. Values not listed, such as None, do nothing.
        /// </summary>
        private void ExecuteCommand()
        {
            switch (m_Command.Command)
            {
                case ApplicationCommands.ShowForm:
                    if (m_Command.Param == "#HistoryBack")
                        ProjectForms.Back();
                    else if (m_Command.Param == "#HistoryForward")
                        ProjectForms.Forward();
                    else
                        ProjectForms.Show(m_Command.Param);
                    break;
                case ApplicationCommands.ShowChildForm:
                    // The parameter is split on comma or semicolon and needs at least two parts.
                    // Example: "Main;Detail" calls ShowChildForm("Main", "Detail"). Extra parts
                    // are ignored, and fewer than two do nothing.
                    string[] p = m_Command.Param.Split(",;".ToCharArray());
                    if (p.Length >= 2)
                        ProjectForms.ShowChildForm(p[0], p[1]);
                    break;
                case ApplicationCommands.ChangeForm:
                    if (m_Command.Param == "#HistoryBack")
                        ProjectForms.Back(true);
                    else if (m_Command.Param == "#HistoryForward")
                        ProjectForms.Forward(true);
                    else
                        ProjectForms.Show(m_Command.Param, true);
                    break;
                case ApplicationCommands.ExitApplication:
                    ProjectForms.StartForm.ShutdownProject();
                    break;
                case ApplicationCommands.ChangeLanguage:
                    // Convert.ToInt32 parses the parameter text, so an empty or non-numeric Param
                    // throws a FormatException.
                    MelveLor.LanguageSwitching.LanguageManager.CurrentLCID = Convert.ToInt32(m_Command.Param);
                    break;
            }
        }

        [DefaultValue(DialogResult.None)]
        [Category("Behavior")]
        [Description("Ruft einen Wert ab, der beim Klicken auf die Schaltfläche an das übergeordnete Formular zurückgegeben wird, oder legt diesen fest.\n")]
        public DialogResult DialogResult
        {
            get
            {
                return m_DialogResult;
            }
            set
            {
                // Values that aren't defined members of DialogResult are silently ignored, and the
                // old value stays.
                if (Enum.IsDefined(typeof(DialogResult), value))
                    m_DialogResult = value;
            }
        }

        public void NotifyDefault(bool value)
        {
            if (this.IsDefault != value)
                this.IsDefault = value;
        }

        /// <summary>
        /// Does nothing when the control can't be selected. The m_bLButtonDown flag is set only for
        /// the duration of the OnClick call.
        /// </summary>
        public void PerformClick()
        {
            if (!this.CanSelect)
                return;

            m_bLButtonDown = true;  
            this.OnClick(EventArgs.Empty);
            m_bLButtonDown = false;    
        }

        /// <summary>
        /// A DialogResult other than None takes precedence: the form's result is set before the
        /// Click handlers run, and the command is not executed. Otherwise the Click handlers run
        /// first and the command runs after them.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (m_DialogResult != DialogResult.None)
            {
                Form form = this.FindForm();
                if (form != null)
                    form.DialogResult = m_DialogResult;
                base.OnClick(e);
            }
            else
            {
                base.OnClick(e);
                ExecuteCommand();   
            }
        }

        /// <summary>
        /// This makes the same choice as OnClick, but only after the base key handling.
        /// ChangeDown(false) follows only a ShowForm command, not ChangeForm or the others.
        /// </summary>
        protected override void InternalOnKeyDown()
        {
            base.InternalOnKeyDown();

            if (m_DialogResult != DialogResult.None)
            {
                Form form = this.FindForm();
                if (form != null)
                    form.DialogResult = m_DialogResult;
            }
            else
            {
                ExecuteCommand();
                if (m_Command.Command == ApplicationCommands.ShowForm)
                    ChangeDown(false);
            }
        }

        /// <summary>
        /// This only stores the flag given through NotifyDefault; it is not consulted by painting
        /// or click handling here.
        /// </summary>
        protected bool IsDefault
        {
            get
            {
                return m_bIsDefaultButton;
            }

            set
            {
                m_bIsDefaultButton = value;
            }
    	}
    }
}
