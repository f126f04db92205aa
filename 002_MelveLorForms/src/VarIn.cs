using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.Project;
using MelveLor.Services;

using NumEditHelper = MelveLor.Forms.Internals.NumToStringConverter;

namespace MelveLor.Forms
{
    /// <summary>
    /// Provides a RaldeRen VarIn control
    /// </summary>
    public partial class VarIn : Internals.ControlBase
    {
        #region Members

        int m_nMargin;
        Rectangle m_rcData;     //!< Display rectangle of the numeric edit control
        TextRegion m_LabelRegion;   //!< Label region
        TextRegion m_UnitRegion;    //!< Unit region
        ControlBorder m_Border = new ControlBorder();   //!< Surrounding border
        ControlBorder m_DataBorder = new ControlBorder();  //!< Surrounding border of data
        VarInRegionLayouts m_eLayout;   //!< Region Layout

        /// <summary>
        /// Inner edit box that does the typing, limit checking and writing back. Most behaviour
        /// properties below only pass through to it, and its events are re-raised by this control.
        /// </summary>
        Internals.NumEdit m_NumEdit = new Internals.NumEdit();  //!< Windows edit control
        string m_strFontClass = "";                                 //!< Font class
        Localization m_Localization = new Localization();           //!< Localization component
        /// <summary>
        /// Total gap between the label, data and unit areas; ConfigureLayout splits it in half, so
        /// a value of 3 gives 1 on each inner side plus 1 extra on the outer side.
        /// </summary>
        int m_nPadding = 2;  //!< free client area

        bool m_bUseItemUnit;    //!< use unit text from item
        bool m_bUseItemText;    //!< use description from item

        Color m_DataBackColor = SystemColors.Window;    //!< Data Back color
        Internals.CharacterFilterModes _characterFilter = Internals.CharacterFilterModes.None;  //!< Character filter flags

        bool m_bUseTouchKeyboard = true; //!< use TouchKeyboard

        private Color _dataBackColorDisabled = SystemColors.Control;
        private Color _foreColorDisabled = Color.Black;

        IPopupInfo _PopupInfo;  //!< Popup info component
        #endregion // members

        /// <summary>
        /// Creates a new VarIn control
        /// </summary>
        public VarIn()
            : base()
        {
            // register styles
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Both borders are tagged with the owning control type before anything is drawn, so
            // they can be drawn in the style for this control.
            m_Border._parent = ControlBorder.RaldeRenControlType.VarIn;
            m_DataBorder._parent = ControlBorder.RaldeRenControlType.VarIn;
            // register event handlers
            m_Border.ViewChanged += OnViewChanged;
            ForeColor = SystemColors.WindowText;
            m_DataBorder.ViewChanged += OnDataBorderViewChanged;

            // create regions
            m_LabelRegion = new TextRegion();
            m_LabelRegion.ViewChanged += OnViewChanged;
            m_LabelRegion.PropertyChanged += OnLabelRegionPropertyChanged; 

            m_UnitRegion = new TextRegion();
            m_UnitRegion.ViewChanged += OnViewChanged;
            m_UnitRegion.PropertyChanged += OnUnitRegionPropertyChanged;

            // The edit box draws no border of its own, since OnPaint draws the data border around
            // it.
            m_NumEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_NumEdit.TextAlign = HorizontalAlignment.Right;
            // Mouse, key and click events of the edit box are forwarded so that handlers attached
            // to the VarIn also see input made inside the text field.
            m_NumEdit.MouseDown += new MouseEventHandler(OnNumEdit_MouseDown);
            m_NumEdit.MouseMove += new MouseEventHandler(OnNumEdit_MouseMove);
            m_NumEdit.MouseUp += new MouseEventHandler(OnNumEdit_MouseUp);
            m_NumEdit.Click += new EventHandler(OnNumEdit_Click);
            m_NumEdit.KeyDown += new KeyEventHandler(OnNumEdit_KeyDown);
            m_NumEdit.KeyPress += new KeyPressEventHandler(OnNumEdit_KeyPress);
            m_NumEdit.KeyUp += new KeyEventHandler(OnNumEdit_KeyUp);
            m_NumEdit.DoubleClick += new EventHandler(OnNumEdit_DoubleClick);
            m_NumEdit.TextChanged += new EventHandler(OnNumEdit_TextChanged);

            // adjust control size
            ConfigureLayout();

            m_Localization.LanguageChange += OnLanguageChange;
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks the edit box events first, so that no Change or Limit event can reach a
            // control being torn down.
            DetachItem();

            m_Border.ViewChanged -= OnViewChanged;

            m_Localization.LanguageChange -= OnLanguageChange;
            // The localization component is unhooked before it is disposed, so that a late
            // language change cannot call into this control.
            m_Localization.Dispose();

            m_LabelRegion.Dispose();
            m_UnitRegion.Dispose();

            base.Dispose(disposing);
        }

        protected override void OnBeginInit()
        {
            m_UnitRegion.OnBeginInit();

            base.OnBeginInit();
        }

        protected override void OnEndInit()
        {
            // Guards against a second EndInit, which would add the edit box and attach item
            // handlers again.
            if (!m_bInitialized)
            {
                base.OnEndInit();

                // Item texts are handed to the regions before their EndInit, so the regions finish
                // initializing with the texts they will show.
                if (m_bUseItemText)
                    m_LabelRegion.ExternalText = VWItem.Text;
                m_LabelRegion.OnEndInit();
                if (m_bUseItemUnit)
                    m_UnitRegion.ExternalText = VWItem.UnitText;
                m_UnitRegion.OnEndInit();

                // Design mode is passed on before AttachItem and before the edit box joins the
                // Controls collection.
                m_NumEdit.SetDesignMode(ProjectDesignMode);
                AttachItem();

                UpdateFont();

                // The edit box becomes a child only now, after initialization, so that nothing is
                // laid out or drawn against half-set properties.
                Controls.Add(m_NumEdit);

                // adjust control size
                ConfigureLayout();


                // Removing the handlers before adding them keeps exactly one subscription each,
                // even if this block runs again.
                m_NumEdit.GotFocus -= m_NumEdit_GotFocus;
                m_NumEdit.LostFocus -= m_NumEdit_LostFocus;
                m_NumEdit.GotFocus += m_NumEdit_GotFocus;
                m_NumEdit.LostFocus += m_NumEdit_LostFocus;
            }
        }

        void m_NumEdit_LostFocus(object sender, EventArgs e)
        {
            SelectedVarIn = null;
        }

        void m_NumEdit_GotFocus(object sender, EventArgs e)
        {
            SelectedVarIn = this;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            Rectangle rc = new Rectangle(0, 0, Width, Height);
            // DrawBorder shrinks rc by the border width, so the background fill below stays inside
            // the border.
            m_Border.DrawBorder(g, ref rc, true);

            // draw background
            SolidBrush brush = new SolidBrush(BackColor);
            g.FillRectangle(brush, rc);
            // draw background image
            if (BackgroundImage != null)
                Internals.CtrlPaint.DrawImage(g, BackgroundImage, rc, ImageSizeModes.StretchImage);

            // draw label region, if visible
            if (m_LabelRegion.IsVisible)
                m_LabelRegion.Draw(g);

            // draw unit region, if visible
            if (m_UnitRegion.IsVisible)
            {
                // Only the region frame is drawn here, with empty text; the unit text is drawn
                // below with its own vertical correction.
                m_UnitRegion.DrawRegion(g, "", false);

                Rectangle rcUnit = m_UnitRegion.ClientRect;
                int nBorderWidth = m_UnitRegion.Border.CalculatedWidth;
                rcUnit.Inflate(-nBorderWidth, -nBorderWidth);
                
                // adjust text position
                if (m_NumEdit.Visible)
                {
                    // When the edit box is shown and the inner unit height is even, the text moves
                    // down 1 pixel to line up with the edit box text; a height of 20 gives 10.0
                    // and shifts, a height of 21 gives 10.5 and does not.
                    double outerHeight = (double)(rcUnit.Height) / 2.0;
                    if (Math.Ceiling(outerHeight) == outerHeight)
                        rcUnit.Offset(0, 1);
                }

                // draw text
                Internals.CtrlPaint.DrawText(g, m_UnitRegion.DisplayText, m_UnitRegion.Font,
                    m_UnitRegion.ForeColor, rcUnit, m_UnitRegion.TextAlign);
            }

            // The data area is painted with the blink colour while blinking, otherwise with the
            // edit box colour; a disabled control always uses DataBackColorDisabled, which
            // overrides both.
            brush.Color = (m_bUseBlinkColor && Enabled) ? m_Blink.BlinkColor : m_NumEdit.BackColor;
            if(!Enabled)
                brush.Color = _dataBackColorDisabled;
            g.FillRectangle(brush, m_rcData);

            // m_rcData is passed by reference, but with bInflate false the data border leaves the
            // stored data rectangle as ConfigureLayout set it.
            m_DataBorder.DrawBorder(g, ref m_rcData, false);

            //if control is not visible (e.g. disabled or DrawItem style), draw control manually
            if (!m_NumEdit.Visible || !Enabled)
            {
                Color dispColor = (Enabled ? m_NumEdit.ForeColor : _foreColorDisabled);
                StringBuilder strVal = new StringBuilder(NumEditHelper.FormatValueString(VWItem, this.Format, ProjectDesignMode));

                string strVal1 = strVal.ToString();
                Rectangle rcValue = m_rcData;
                if (m_DataBorder.CalculatedWidth > 0)
                    rcValue.Inflate(-m_DataBorder.CalculatedWidth, -m_DataBorder.CalculatedWidth);

                // With a password character set, the value is drawn as one mask character for each
                // character of the formatted value, so a disabled field never shows the plain
                // value.
                if (m_NumEdit.PasswordChar != '\0')
                {
                    StringBuilder sbMask = new StringBuilder();
                    for (int i = 0; i < strVal.Length; i++)
                        sbMask.Append(m_NumEdit.PasswordChar);
                    strVal1 = sbMask.ToString();
                }
                
                Internals.CtrlPaint.DrawText(g, strVal1, Font, dispColor, rcValue, TextAlign);
            }

            brush.Dispose();

            // The edit box is repainted on every paint of the control, so it stays on top of the
            // data background that was just filled.
            m_NumEdit.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // A disabled control hides the edit box, so input is blocked and OnPaint draws the
            // value itself.
            if (Enabled)
                m_NumEdit.Visible = true;
            else
                m_NumEdit.Visible = false;

            base.OnEnabledChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (m_bUseTouchKeyboard)
                TouchKeyboard.ControlClicked(this);

            // show popup info control
            if (_PopupInfo != null)
            {
                object oDefaultValue = null;
                string itemID = "";
                // Item details are looked up only for a bound item; for an unbound one the default
                // value stays null and the item ID stays empty.
                if (!string.IsNullOrEmpty(VWItem.Name))
                {
                    var info = new ItemInfo(VWItem.Name);
                    itemID = info.ItemID;
                    oDefaultValue = info.GetProperty("DefaultValue");
                }
                _PopupInfo.Click(this, new PopupInfoEventArgs(FormatValueString(LimitMax.Value),
                    FormatValueString(LimitMin.Value), FormatValueString(oDefaultValue), 
                    VWItem.Name, itemID));
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (m_bUseTouchKeyboard)
                TouchKeyboard.ControlDoubleClicked(this);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left click takes focus, and only when the control does not hold it already,
            // so clicking inside the edit box does not refocus it.
            if (e.Button == MouseButtons.Left && !ContainsFocus)
                Focus();
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is rebuilt before the base resize so that Resize handlers see the new child
            // positions.
            ConfigureLayout();
            base.OnResize(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            SelectedVarIn = this;
            // The outer control should not keep the focus. Shift+Tab is sent to move it on, and
            // OnEnter has already passed focus to the edit box.
            SendKeys.Send("+{TAB}");
        }

        protected override void OnLostFocus(EventArgs e)
        {
            SelectedVarIn = null;
        }

        /// <summary>
        /// Set while focus is inside the control. It lets Enter and Leave run only once each, even
        /// though focus moves between the outer control and the edit box.
        /// </summary>
        bool m_bControlEntered = false;
        protected override void OnEnter(EventArgs e)
        {
            if (!m_bControlEntered)
            {
                m_bControlEntered = true;
                base.OnEnter(e);
                // The base GotFocus is raised here and not in OnGotFocus, so subscribers see one
                // GotFocus per entry into the control.
                base.OnGotFocus(e);
                // focus internal text box control
                m_NumEdit.Focus();

                // show popup info control
                if (_PopupInfo != null)
                {
                    object oDefaultValue = null;
                    string itemID= "";
                    if (!string.IsNullOrEmpty(VWItem.Name))
                    {
                        var info = new ItemInfo(VWItem.Name);
                        itemID = info.ItemID;
                        oDefaultValue = info.GetProperty("DefaultValue");
                    }
                    _PopupInfo.Enter(this, new PopupInfoEventArgs(FormatValueString(LimitMax.Value),
                        FormatValueString(LimitMin.Value), FormatValueString(oDefaultValue),
                        VWItem.Name, itemID));
                }
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            if (m_bControlEntered)
            {
                base.OnLeave(e);
                base.OnLostFocus(e);

                if (_PopupInfo != null)
                {
                    _PopupInfo.Leave(this, e);
                }

                // Cleared last, so the next OnEnter runs its full setup again.
                m_bControlEntered = false;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // No minimum height is applied while loading, because the edit box and borders are not
            // final yet.
            if (!m_bLoading)
            {
                // estimate minimum height of VarIn control
                int nLabelHeight = 0;
                if (m_LabelRegion.IsVisible && RegionLayout == VarInRegionLayouts.LabelTop)
                    nLabelHeight = m_LabelRegion.Height;
                // The smallest height that still shows the whole edit box. With an edit box of 20,
                // borders of 1 and 1, margin 0 and no top label: 20 + 2 + 2 + 0 + 0 + 1 = 25.
                int nVarInHeightMin = m_NumEdit.Height + 2 * m_Border.CalculatedWidth + 2 * m_DataBorder.CalculatedWidth + InnerMargin + nLabelHeight + 1;
                if (height < nVarInHeightMin)
                    height = nVarInHeightMin;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnDoBlink(object sender, Services.BlinkEventArgs e)
        {
            base.OnDoBlink(sender, e);

            // A disabled control keeps its edit box colour, because OnPaint draws the disabled
            // colour itself.
            if (Enabled)
                m_NumEdit.BackColor = m_bUseBlinkColor ? m_Blink.BlinkColor : DataBackColor;
        }
        #region Properties

        /// <summary>
        /// Value Display Back color, when control is disabled
        /// </summary>
        [Description("Legt die Hintergrundfarbe im Bereich der Werteanzeige fest, wenn das Steuerelement deaktiviert ist")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Control")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
        typeof(UITypeEditor))]
        public Color DataBackColorDisabled 
        {
            get { return _dataBackColorDisabled; }
            set
            {
                _dataBackColorDisabled = value;
            }
        }

        /// <summary>
        /// Foreground or Font Color, when control is disabled
        /// </summary>
        [Description("Legt die Schriftfarbe für den deaktivierte Zustand fest")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColorDisabled
        {
            get { return _foreColorDisabled; }
            set
            {
                _foreColorDisabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the text selection mode indicating if text should be selected as soon
        /// as the control gets the input focus.
        /// </summary>
        [Description("Legt fest, ob der Wert im Steuerelement beim Erhalt des Fokus selektiert werden soll")]
        [Category("Behavior")]
        [DefaultValue(TextSelectionModes.Always)]
        public TextSelectionModes SelectTextOnGotFocus
        {
            get { return m_NumEdit.SelectTextOnGotFocus; }
            set { m_NumEdit.SelectTextOnGotFocus = value; }
        }

        /// <summary>
        /// Gets or sets the character filter.
        /// </summary>
        [Description("Legt eine Eingabefilter für Zeichenketten fest")]
        [Category("Behavior")]
        [DefaultValue(Internals.CharacterFilterModes.None)]
        public Internals.CharacterFilterModes CharacterFilter
        {
            get { return m_NumEdit.CharacterFilter; }
            set { m_NumEdit.CharacterFilter = value; }
        }

        /// <summary>
        /// Write profile on return key pressed
        /// </summary>
        [Description("Legt fest, ob ein neu eingegebener Wert bei Drücken der RETURN/ENTER-Taste " +
        "in die angebundene Prozessvariable geschrieben werden soll")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool WriteOnReturn
        {
            get { return m_NumEdit.WriteOnReturn; }
            set { m_NumEdit.WriteOnReturn = value; }
        }

        /// <summary>
        /// Gets or sets the current text in the numeric edit control.
        /// </summary>
        public override string Text
        {
            get { return m_NumEdit.Text; }
            set
            {
                char wrongChar = '_';
                // Text that fails the character filter is rejected, InvalidInput is raised with
                // the first bad character, and the current text is kept.
                if (!m_NumEdit.CorrectText(value, out wrongChar))
                {
                    if (InvalidInput != null)
                        InvalidInput(this, new Internals.InvalidInputEventArgs(_characterFilter, wrongChar));
                    return;
                }

                base.Text = value;

                // don't let the non-numeric values pass
                if (VWItem.DataType != DataTypes.VT_DATE && VWItem.DataType != DataTypes.VT_BOOL)
                {
                    try
                    {
                        Type type = VWItem.Value.GetType();
                        if ((VWItem.CalculatedDecPoint > 0) || VWItem.UnitConversion)
                            type = typeof(double);
                        // A fresh NumberFormatInfo gives invariant number rules, so "1.5" parses
                        // the same whatever the UI culture is.
                        System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
                       
                        Convert.ChangeType(value, type, provider);
                    }
                    catch
                    {
                        return;
                    }
                }

                // For Bool items, any text other than "true", ignoring case, becomes "0".
                if (VWItem.DataType == DataTypes.VT_BOOL)
                {
                    if (value.ToLower().Equals("true"))
                        value = "1";
                    else
                        value = "0";
                }

                // start editing...
                m_NumEdit.StartEdit();
                // ...and do change
                m_NumEdit.VWItem.EditableState = value;
                m_NumEdit.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to use touch keyboards
        /// </summary>
        [Description("Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool UseTouchKeyboard
        {
            get { return m_bUseTouchKeyboard; }
            set { m_bUseTouchKeyboard = value; }
        }

        /// <summary>
        /// Gets or sets character used to mask characters of a password in a single/multi-line edit control. 
        /// </summary>
        [Description("Legt das Zeichen fest, das bei einer maskierten Eingabe verwendet werden soll")]
        [Category("Behavior")]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            get { return m_NumEdit.PasswordChar; }
            set { m_NumEdit.PasswordChar = value; }
        }

        /// <summary>
        /// Value Display Back color
        /// </summary>
        [Description("Gibt die Hintergrundfarbe der Variablenwertanzeige an")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Window")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
        typeof(UITypeEditor))]
        public Color DataBackColor
        {
            get { return m_DataBackColor; }
            set
            {
                // Transparent is refused because the edit box background cannot be transparent.
                if (value == Color.Transparent)
                    throw new Exception("Property DataBackColor does not support transparent color");
                m_DataBackColor = value;
                m_NumEdit.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Space between the different parts of the varingraphical object
        /// </summary>
        [Description("Legt einen Abstand zwischen den einzelnen Ein-/Ausgabebereichen des Steuerelementes fest")]
        [Category("Appearance")]
        [DefaultValue((int)2)]
        public int Padding
        {
            get { return m_nPadding; }
            set
            {
                m_nPadding = value;
                if (!m_bLoading)
                {
                    // adjust control size
                    ConfigureLayout();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Determines if the text of the actual unit conversion should be used as unit text
        /// </summary>
        [Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool UseItemUnit
        {
            get { return m_bUseItemUnit; }
            set
            {
                m_bUseItemUnit = value;
                if (!m_bLoading)
                {
                    // When the item unit is switched off, setting ExternalText to null sends the
                    // region back to its own text.
                    if (m_bUseItemUnit)
                        m_UnitRegion.ExternalText = VWItem.UnitText;
                    else
                        m_UnitRegion.ExternalText = null;
                    ConfigureLayout();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Determines if the description of the item should be used as label text
        /// </summary>
        [Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im " +
        "Steuerelement festgelegten Textes verwendet werden soll")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool UseItemText
        {
            get { return m_bUseItemText; }
            set
            {
                m_bUseItemText = value;
                if (!m_bLoading)
                {
                    if (m_bUseItemText)
                        m_LabelRegion.ExternalText = VWItem.Text;
                    else
                        m_LabelRegion.ExternalText = null;
                    ConfigureLayout();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the control
        /// </summary>
        [DefaultValue(typeof(Color), "WindowText")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
        typeof(UITypeEditor))]
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                m_NumEdit.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the font
        /// </summary>
        /// <see cref="System.Windows.Forms.Control.Font"/>
        public new Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                m_NumEdit.Font = value;
                if (!m_bLoading)
                {
                    // adjust control size
                    ConfigureLayout();
                }
            }
        }

        /// <summary>
        /// Checks if Font property should be serialized
        /// </summary>
        /// <returns>True if the Font property should be serialized</returns>
        /// <see cref="System.Windows.Forms.Control.Font"/>
        private bool ShouldSerializeFont()
        {
            Control myControl = this;
            // Calls the base Font serialization check through reflection because it is not public.
            // The font is saved only when it differs from the default and no font class supplies
            // it.
            bool bSerializeFont = (bool)typeof(Control).InvokeMember("ShouldSerializeFont",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.InvokeMethod, null, myControl, null);
            return (bSerializeFont && String.IsNullOrEmpty(m_strFontClass));
        }

        /// <summary>
        /// Gets or sets the font class that allows a control to display text in several languages.
        /// </summary>
        [DefaultValue("")]
        [Description("Legt einen Satz von unterschiedlichen Schriftarten fest")]
        [Category("Appearance")]
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
        typeof(UITypeEditor))]
        public string FontClass
        {
            get { return m_strFontClass; }
            set
            {
                m_strFontClass = value;
                if (!m_bLoading)
                {
                    UpdateFont();
                }
                // The control redraws even while loading, but the font class is applied only
                // outside loading; EndInit applies it through UpdateFont.
                Invalidate();
            }
        }

        /// <summary>
        /// Update the font to use the font class
        /// </summary>
        private void UpdateFont()
        {
            // try to get font of font class
            if (!String.IsNullOrEmpty(m_strFontClass))
            {
                Font font = Localization.GetFont(m_strFontClass);
                if (font != null)
                    Font = font;
            }
        }

        /// <summary>
        /// Horizontal Text Alignment
        /// </summary>
        [DefaultValue(HorizontalAlignment.Right)]
        [Description("Gibt die horizontale Ausrichtung der Variablenwertanzeige an")]
        [Category("Appearance")]
        public HorizontalAlignment TextAlign
        {
            get { return m_NumEdit.TextAlign; }
            set
            {
                m_NumEdit.TextAlign = value;
                if (!m_bLoading)
                {
                    // adjust control size
                    ConfigureLayout();
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets whether this object should automatically go to the next control
        /// </summary>
        [DefaultValue(false)]
        [Description("Legt fest, ob der Focus nach Schreiben des Wertes zum nächsten Steuerelement in der TAB-Reihenfolge springen soll\n")]
        [Category("Focus")]
        public bool FocusNext
        {
            get { return m_NumEdit.FocusNext; }
            set { m_NumEdit.FocusNext = value; }
        }

        /// <summary>
        /// Reset value on lost focus control flag
        /// </summary>
        [DefaultValue(true)]
        [Description("Legt fest, ob nicht bestätigte Eingaben zurückgesetzt werden, wenn " +
        "das Steuerelement die Eingabemarke verliert")]
        [Category("Focus")]
        public bool RestoreOnLostFocus
        {
            get { return m_NumEdit.RestoreOnLostFocus; }
            set { m_NumEdit.RestoreOnLostFocus = value; }
        }

        /// <summary>
        /// Determines if the item limits should be used as limits
        /// </summary>
        [DefaultValue(false)]
        [Description("Legt fest, ob die in der Prozessvariablendefinition festgelegten " +
        "Grenzwerte anstelle der im Steuerelement festgelegten Grenzwerte verwendet werden sollen")]
        [Category("Behavior")]
        public bool UseItemLimits
        {
            get { return m_NumEdit.UseItemLimits; }
            set { m_NumEdit.UseItemLimits = value; }
        }

        /// <summary>
        /// Gets the lower limit of the numeric edit control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt die untere Eingabegrenze für das Steuerelement fest")]
        [Category("Behavior")]
        public AnalogValue LimitMin
        {
            get { return m_NumEdit.LimitMin; }
        }

        /// <summary>
        /// Gets the upper limit of the numeric edit control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt die obere Eingabegrenze für das Steuerelement fest")]
        [Category("Behavior")]
        public AnalogValue LimitMax
        {
            get { return m_NumEdit.LimitMax; }
        }

        /// <summary>
        /// Gets or sets value whether profile limits as well as the user defined limits
        /// should be checked
        /// </summary>
        [DefaultValue(LimitCheckMode.None)]
        [Description("Legt fest, ob und wie eine Eingabebereichsbegrenzung durchgeführt werden soll")]
        [Category("Behavior")]
        public LimitCheckMode LimitCheck
        {
            get { return m_NumEdit.LimitCheck; }
            set { m_NumEdit.LimitCheck = value; }
        }

        /// <summary>
        /// Defines input  and output format for numerical variables
        /// </summary>
        [DefaultValue(Format.Number)]
        [Description("Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest")]
        [Category("Appearance")]
        public virtual Format Format
        {
            get { return m_NumEdit.Format; }
            set
            {
                m_NumEdit.Format = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Gets attached variable
        /// </summary>
        [Description("Anbindung an eine Prozessvariable")]
        [Category("MelveLor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Item VWItem
        {
            get { return m_NumEdit.VWItem; }
        }

        /// <summary>
        /// Gets unit layout
        /// </summary>
        [Description("Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextRegion Unit
        {
            get { return m_UnitRegion; }
        }

        /// <summary>
        /// Gets title layout
        /// </summary>
        [Description("Legt das Aussehen des Bereiches fest, der die Prozessvariablenbeschreibung darstellt")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextRegion Label
        {
            get { return m_LabelRegion; }
        }

        /// <summary>
        /// Space between control bar and items
        /// </summary>
        [Description("Legt den Abstand zwischen den Ein-/Ausgabebereichen und den äußeren Abmessungen des Steuerelementes fest")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int InnerMargin
        {
            get { return m_nMargin; }
            set
            {
                m_nMargin = value;
                // A negative margin is treated as 0.
                if (m_nMargin < 0) m_nMargin = 0;
                ConfigureLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets surrounding border
        /// </summary>
        [Description("Umrandung des Steuerelementes")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBorder Border
        {
            get { return m_Border; }
        }

        /// <summary>
        /// Checks if Border property should be serialized
        /// </summary>
        /// <returns>True if the Border property should be serialized</returns>
        private bool ShouldSerializeBorder()
        {
            ControlBorder defaultBorder = new ControlBorder();
            // The border is left out of serialization when it matches a new default border in all
            // five settings.
            if ((m_Border.Color1 == defaultBorder.Color1) && (m_Border.Color2 == defaultBorder.Color2) &&
                (m_Border.Color3 == defaultBorder.Color3) && (m_Border.Style == defaultBorder.Style) && (m_Border.Width == defaultBorder.Width))
                return false;
            return true;
        }

        /// <summary>
        /// Gets data border
        /// </summary>
        [Description("Legt die Umrandung der Variablenwertanzeige fest")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBorder DataBorder
        {
            get { return m_DataBorder; }
        }

        /// <summary>
        /// Gets or sets region layout
        /// </summary>
        [DefaultValue(VarInRegionLayouts.LabelTop)]
        [Description("Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält")]
        [Category("Appearance")]
        public VarInRegionLayouts RegionLayout
        {
            get { return m_eLayout; }
            set { m_eLayout = value; ConfigureLayout(); Invalidate(); }
        }

        /// <summary>
        /// Informationsfenster für dieses Steuerelement
        /// </summary>
        [DefaultValue((string)null)]
        [Description("Legt die Komponente fest, die ein Informationsfenster zu diesem Steuerelement anzeigen kann")]
        [Category("MelveLor")]
        public IPopupInfo PopupInfo
        {
            get { return _PopupInfo; }
            set
            {
                if (_PopupInfo != value)
                {
                    _PopupInfo = value;
                }
            }
        }
        #endregion // Properties

        #region eventhandler

        void OnNumEdit_TextChanged(object sender, System.EventArgs e)
        {
            OnTextChanged(e);
        }


        #endregion // eventhandler

        #region Internals
        private bool ShowUnit
        {
            // The unit is counted as shown when it is visible, or when it is set Visible and takes
            // its text from the item.
            get { return m_UnitRegion.IsVisible || (m_UnitRegion.Visibility == Visibilities.Automatic && m_bUseItemUnit); }
        }
        private bool ShowLabel
        {
            get { return m_LabelRegion.IsVisible || (m_LabelRegion.Visibility == Visibilities.Automatic && m_bUseItemText); }
        }

        void AttachItem()
        {
            // Each handler is removed before it is added, so calling AttachItem more than once
            // never leaves a handler subscribed twice.
            if (m_NumEdit == null) return;

            m_NumEdit.Change -= new ChangeHandler(OnChange);
            m_NumEdit.EditStateChange -= new EditStateChangeHandler(OnEditStateChange);
            m_NumEdit.VerifyEditValue -= new VerifyEditValueHandler(OnVerifyEditValue);
            m_NumEdit.Limit -= new Internals.NumEditLimitEventHandler(InternalOnLimit);
            m_NumEdit.ValidInput -= new EventHandler(OnValidInput);
            m_NumEdit.InvalidInput -= new Internals.InvalidInputEventHandler(OnInvalidInput);

            m_NumEdit.Change += new ChangeHandler(OnChange);
            m_NumEdit.EditStateChange += new EditStateChangeHandler(OnEditStateChange);
            m_NumEdit.VerifyEditValue += new VerifyEditValueHandler(OnVerifyEditValue);
            m_NumEdit.Limit += new Internals.NumEditLimitEventHandler(InternalOnLimit);
            m_NumEdit.ValidInput += new EventHandler(OnValidInput);
            m_NumEdit.InvalidInput += new Internals.InvalidInputEventHandler(OnInvalidInput);
        }

        void DetachItem()
        {
            if (m_NumEdit == null) return;

            m_NumEdit.Change -= new ChangeHandler(OnChange);
            m_NumEdit.EditStateChange -= new EditStateChangeHandler(OnEditStateChange);
            m_NumEdit.VerifyEditValue -= new VerifyEditValueHandler(OnVerifyEditValue);
            m_NumEdit.Limit -= new Internals.NumEditLimitEventHandler(InternalOnLimit);
            m_NumEdit.ValidInput -= new EventHandler(OnValidInput);
            m_NumEdit.InvalidInput -= new Internals.InvalidInputEventHandler(OnInvalidInput);
        }

        /// <summary>
        /// Called, when a region changed
        /// </summary>
        /// <param name="sender">Sender of the event. For links may be <see cref="Unit"/> or <see cref="Label"/>, for control border may be <see cref="Border"/> or <see cref="DataBorder"/></param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnViewChanged(object sender, EventArgs e)
        {
            if (!m_bLoading)
            {
                ConfigureLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Adjust controls to configuration
        /// </summary>
        void ConfigureLayout()
        {
            // Skipped while loading, because sizes and regions are not final; EndInit runs it once
            // at the end.
            if (m_bLoading) return;    // protect

            Rectangle rc = new Rectangle(0, 0, Width, Height);
            // Working area is the client area minus the outer border and InnerMargin on each side;
            // for a 100x40 control with border 1 and margin 2 this is 94x34 at (3,3).
            rc.Inflate(-(m_Border.CalculatedWidth + m_nMargin), -(m_Border.CalculatedWidth + m_nMargin));
            Rectangle rcData = rc;
            int nHeight;
            int nWidth;

            // set region size
            if (ShowLabel)
            {
                m_LabelRegion.ClientRect = rc;
                switch (RegionLayout)
                {
                    case VarInRegionLayouts.LabelTop:
                        // The label takes SizeRatio of the height, rounded up; with height 34 and
                        // ratio 0.4 this is ceil(13.6) = 14, which leaves 20 for the data row.
                        nHeight = (int)Math.Ceiling((int)rc.Height * m_LabelRegion.SizeRatio);
                        m_LabelRegion.Height = nHeight;
                        rcData.Height -= m_LabelRegion.Height;
                        rcData.Location = new Point(rc.Left, m_LabelRegion.ClientRect.Bottom);
                        break;

                    case VarInRegionLayouts.LabelLeft:
                        nWidth = (int)Math.Ceiling((int)rc.Width * m_LabelRegion.SizeRatio);
                        m_LabelRegion.Width = nWidth;
                        m_LabelRegion.Width = nWidth;
                        rcData.Location = new Point(m_LabelRegion.ClientRect.Right, rc.Top);
                        rcData.Width -= nWidth;
                        break;
                }
            }
            m_rcData = rcData;
            // The unit width is worked out from the full working width, not from what is left
            // after the label, and it is taken from the right end of the data row.
            if (m_UnitRegion.IsVisible)
            {
                nWidth = (int)Math.Ceiling((int)rc.Width * m_UnitRegion.SizeRatio);
                m_rcData.Width = rcData.Width - nWidth;
                m_UnitRegion.Location = new Point(m_rcData.Right, m_rcData.Top);
                m_UnitRegion.Width = nWidth;
                m_UnitRegion.Height = rcData.Height;
            }

            // Padding 5 gives an offset of 2 on the data side and a remainder of 1 given to the
            // neighbouring region; padding 4 gives 2 and 0.
            int nOffset = (int)Math.Floor((double)m_nPadding / 2);
            int nOuterPadding = m_nPadding % 2 > 0 ? 1 : 0;    // add unsplittable remainder to outer padding
            if ((nOffset > 0) || (nOuterPadding > 0))   // padding?
            {
                // label
                if (ShowLabel)
                {
                    switch (m_eLayout)
                    {
                        case VarInRegionLayouts.LabelTop:
                            m_LabelRegion.Height -= (nOffset + nOuterPadding);
                            m_rcData.Y += nOffset;
                            m_rcData.Height -= nOffset;
                            if (m_UnitRegion.IsVisible)
                            {
                                m_UnitRegion.Y += nOffset;
                                m_UnitRegion.Height -= (nOffset);
                            }
                            break;

                        case VarInRegionLayouts.LabelLeft:
                            m_LabelRegion.Width -= (nOffset + nOuterPadding);
                            m_rcData.X += nOffset;
                            m_rcData.Width -= nOffset;
                            break;
                    }
                }

                // unit
                if (m_UnitRegion.IsVisible)
                {
                    // The unit region is moved right and made narrower by the offset plus the
                    // remainder, and the data area loses only the offset, so the whole padding
                    // falls between the two.
                    m_UnitRegion.X += (nOffset + nOuterPadding);
                    m_UnitRegion.Width -= (nOffset + nOuterPadding);
                    m_rcData.Width -= nOffset;
                }
            }

            // set NumEdit size to be within data rectangle
            Rectangle rcNumEdit = m_rcData;
            // The edit box sits 1 pixel plus the data border width inside the data area. Only its
            // width is set, since its height comes from the font, and it is centred vertically.
            rcNumEdit.Inflate(-(1 + m_DataBorder.CalculatedWidth), -(1 + m_DataBorder.CalculatedWidth));
            m_NumEdit.Width = rcNumEdit.Width;
            m_NumEdit.Location = Internals.CtrlPaint.TranslateContentAlignment(ContentAlign.MiddleCenter,
                m_NumEdit.Size, rcNumEdit);
        }

        /// <summary>
        /// Formats the specified value according to the unit, data format, additional decimal point and output format
        /// </summary>
        /// <param name="val">Value to format</param>
        /// <returns>Formatted value</returns>
        public string FormatValueString(object val)
        {
            Item item = VWItem;
            // Unit conversion is applied first, so limits and default values are shown in the same
            // units as the live value.
            if (item.UnitConversion)
            {
                object newVal;
                item.CalculateValue(val, out newVal);
                val = newVal;
            }
            return NumEditHelper.FormatValueString(val, item.DataType, item.CalculatedDecPoint, Format);
        }

        /// <summary>
        /// Stops the current edit process.
        /// </summary>
        /// <param name="transmitEditResult">
        /// If true, the profile variable will be set to the new value; if false the change will be discarded.
        /// </param>
        public void StopEdit(bool transmitEditResult)
        {
            m_NumEdit.StopEdit(transmitEditResult);
        }

        /// <summary>
        /// Increments the actual value of the item by <paramref name="value"/>
        /// </summary>
        /// <param name="value">Increment value in logical units.</param>
        public void Increment(double value)
        {
            m_NumEdit.Increment(value);
            Invalidate();
        }

        /// <summary>
        /// Decrements the actual value of the item by <paramref name="value"/>
        /// </summary>
        /// <param name="value">Decrement value in logical units.</param>
        public void Decrement(double value)
        {
            m_NumEdit.Decrement(value);
            Invalidate();
        }

        #endregion // Internals

        #region Events



        #region Change
        /// <summary>
        /// Occurs when the process value is changed.
        /// </summary>
        [Description("Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n")]
        [Category("MelveLor")]
        public event ChangeHandler Change;

        /// <summary>
        /// Called when an item changed to update beacon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnChange(object sender, ChangeEventArgs e)
        {
            // A language or unit change refreshes the item texts and the layout before Change is
            // raised, so handlers see the updated display.
            if ((e.Source == ChangeSources.Configuration) ||     // when the item configuration has been changed,
                (e.Source == ChangeSources.UnitConversion))        // or unit conversion has been changed
            {
                if (m_bUseItemText)
                    m_LabelRegion.ExternalText = VWItem.Text;
                if (m_bUseItemUnit)
                    m_UnitRegion.ExternalText = VWItem.UnitText;
                ConfigureLayout();
                Invalidate();
            }

            // If the NumEdit Control is hidden (as a result of disabling the VarIn Control) and not redrawn,
            // only the last OnPaint (textbox is still in editmode) will be visible.
            // The control would not handle changes of the item in type of calling directly attached VBA function!
            // For that reasons the NumEdit Control will be invaliadated. [23.02.2014]
            if (!m_NumEdit.Visible)
                Invalidate();

            if (Change != null) Change(this, e);

            // Only changes that come from the text field or from a value edit also raise
            // ChangedByEditing, and always after Change.
            if (e.Source == ChangeSources.ValueProperty ||            // when edit field has been changed
                e.Source == ChangeSources.StopEdit)              // or variable has been changed by VBA
                OnChangedByEditing(this, e);
        }
        #endregion // Change

        #region ChangedByEditing
        /// <summary>
        /// Occurs when a process value has been changed by usage of the control (via TAB control, Up/Down keys or edit field).
        /// </summary>
        [Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des " +
        " Steuerelementes verändert wird")]
        [Category("MelveLor")]
        public event ChangeHandler ChangedByEditing;

        /// <summary>
        /// Called when an item changed by edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnChangedByEditing(object sender, ChangeEventArgs e)
        {
            if (ChangedByEditing != null) ChangedByEditing(this, e);
        }

        /// <summary>
        /// Called, when the value of the item is changed and the new value should be displayed on touch keyboard before OK.
        /// </summary>
        /// <param name="sender">Sender of the event, should be this control</param>
        /// <param name="e">Event arguments thrown by the attached profile item</param>
        internal void OnChangedByEditingFromTouchkeyboard(object sender, ChangeEventArgs e)
        {
            OnChangedByEditing(this, e);
        }
        #endregion // ChangedByEditing

        #region EdtitStateChanged
        /// <summary>
        /// Occurs when the edit state of the control changes.
        /// </summary>
        [Description("Wird ausgelöst, wenn das Steuerelement den Editierstatus ändert\n")]
        [Category("Behavior")]
        public event EditStateChangeHandler EditStateChange;

        /// <summary>
        /// called when edit state changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnEditStateChange(object sender, EditStateChangeEventArgs e)
        {
            Invalidate();
            if (EditStateChange != null) EditStateChange(this, e);
            if (_PopupInfo != null)
                _PopupInfo.EditStateChanged(this, e);
        }
        #endregion // EditStateChanged

        #region VerifyEditValue
        /// <summary>
        /// Occurs after the ENTER key of the keyboard or the OK button of a TouchKeyboard has been pressed in a VarIn control
        /// </summary>
        [Description("Ereignis zur Überprüfung des Eingabewertes")]
        [Category("Behavior")]
        public event VerifyEditValueHandler VerifyEditValue;

        /// <summary>
        /// called when edit value should be verified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnVerifyEditValue(object sender, VerifyEditValueEventArgs e)
        {
            if (VerifyEditValue != null) VerifyEditValue(this, e);
        }
        #endregion // VerifyEditValue

        #region ValidInput

        /// <summary>
        /// Occurs when there is valid input in a VarIn control.
        /// </summary>
        public event EventHandler ValidInput;

        void OnValidInput(object sender, EventArgs e)
        {
            if (_PopupInfo != null)
                _PopupInfo.ValidInput(this, e);
            if (ValidInput != null)
                ValidInput(this, e);
        }
        #endregion // ValidInput

        #region InvalidInput

        /// <summary>
        /// Occurs when there is invalid input in a VarIn control.
        /// </summary>
        public event Internals.InvalidInputEventHandler InvalidInput;

        void OnInvalidInput(object sender, Internals.InvalidInputEventArgs e)
        {
            if (_PopupInfo != null)
                _PopupInfo.ValidInput(this, e);
            if (InvalidInput != null)
                InvalidInput(this, e);
        }
        #endregion // InvalidInput

        #region Limit
        /// <summary>
        /// Occurs when an input limit is exceeded / undershot.
        /// </summary>
        [Description("Wird ausgelöst, wenn eine Eingabegrenze über-/unterschritten wurde")]
        [Category("Behavior")]
        public event VarInLimitEventHandler Limit;

        /// <summary>
        /// Occurs when a limit is violated;
        /// forwards execution to LimitMinViolation or LimitMaxViolation event,
        /// depending on <paramref name="e"/>.Direction.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Narg object containing the old, current, and limit values.</param>
        void InternalOnLimit(object sender, Internals.NumEditLimitEventArgs e)
        {
            Item val = VWItem; // get event-related target parameter

            // call forwarding methods (which are also useable as event handlers)
            OnLimit(this, new VarInLimitEventArgs(e.InputValue, e.LimitMin, e.LimitMax, e.Direction,
                FormatValueString(e.InputValue), FormatValueString(e.LimitMin), FormatValueString(e.LimitMax)));
            // Direction gives the side that was violated: a positive value raises
            // LimitMaxViolation, a negative one raises LimitMinViolation, and zero raises only
            // Limit. Limit is always raised first.
            if (e.Direction > 0) // counted up?
                OnLimitMaxViolation(this, new VarInLimitEventArgs(e.InputValue, e.LimitMin, e.LimitMax, e.Direction,
                    FormatValueString(e.InputValue), FormatValueString(e.LimitMin), FormatValueString(e.LimitMax)));
            if (e.Direction < 0) // counted down?
                OnLimitMinViolation(this, new VarInLimitEventArgs(e.InputValue, e.LimitMin, e.LimitMax, e.Direction,
                    FormatValueString(e.InputValue), FormatValueString(e.LimitMin), FormatValueString(e.LimitMax)));
        }

        /// <summary>
        /// Called when limit has been violated
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnLimit(object sender, VarInLimitEventArgs e)
        {
            if (Limit != null) Limit(sender, e);

            if (_PopupInfo != null)
                _PopupInfo.Limit(sender, e);
        }
        #endregion // Limit

        #region LimitMinViolation
        /// <summary>
        /// Occurs when the input value is lower than the value of the attribute "LimitMin"
        /// </summary>
        [Description("Wird ausgelöst, wenn der in 'LimitMin' angegebene Grenzwert unterschritten wird")]
        [Category("Behavior")]
        public event VarInLimitEventHandler LimitMinViolation;

        /// <summary>
        /// Called when lower limit has been violated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnLimitMinViolation(object sender, VarInLimitEventArgs e)
        {
            if (LimitMinViolation != null) LimitMinViolation(sender, e);
        }
        #endregion // LimitMinViolation

        #region OnLimitMaxViolation
        /// <summary>
        /// Occurs when the input value is higher than the value of the attribute "LimitMax"
        /// </summary>
        [Description("Wird ausgelöst, wenn der in LimitMax angegebene Grenzwert überschritten wird")]
        [Category("Behavior")]
        public event VarInLimitEventHandler LimitMaxViolation;

        /// <summary>
        /// Called when upper limit has been violated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnLimitMaxViolation(object sender, VarInLimitEventArgs e)
        {
            if (LimitMaxViolation != null) LimitMaxViolation(sender, e);
        }
        #endregion // OnLimitMaxViolation
        #endregion // Events

        #region Events of multi text support

        #region OnLabelRegionPropertyChanged
        void OnLabelRegionPropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            if (e.Property == TextRegionProperties.Text // text property changed
                && m_bUseItemText
                && Label.Text.Text != VWItem.Text
                && !ProjectInfo.IsInDesignMode)   // not during design mode
            {
                m_LabelRegion.PropertyChanged -= OnLabelRegionPropertyChanged;
                m_LabelRegion.PropertyChanged += OnLabelRegionPropertyChanged;
            }
        }
        #endregion // OnLabelRegionPropertyChanged

        #region OnUnitRegionPropertyChanged
        void OnUnitRegionPropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            if (e.Property == TextRegionProperties.Text // text property changed
                && m_bUseItemUnit
                && m_UnitRegion.Text.Text != VWItem.UnitText
                && !ProjectInfo.IsInDesignMode)   // not during design mode
            {
                // The handler is removed while the text is written back, so the write does not
                // start this handler again; clearing TextGroup keeps the item unit text from being
                // replaced by a translation.
                m_UnitRegion.PropertyChanged -= OnUnitRegionPropertyChanged;
                m_UnitRegion.Text.Text = VWItem.UnitText;
                m_UnitRegion.Text.TextGroup = "";
                m_UnitRegion.PropertyChanged += OnUnitRegionPropertyChanged;
            }
        }
        #endregion // OnUnitRegionPropertyChanged

        #region OnDataBorderViewChanged
        void OnDataBorderViewChanged(object sender, EventArgs e)
        {
            // The data border always triggers a redraw, even while loading, but the layout is
            // rebuilt only outside loading.
            if (!m_bLoading)
                ConfigureLayout();
            Invalidate();
        }
        #endregion // OnDataBorderViewChanged

        #region OnLanguageChange
        void OnLanguageChange(object sender, LanguageChangeEventArgs e)
        {
            UpdateFont();
            if (m_bUseItemText)
                m_LabelRegion.ExternalText = VWItem.Text;
            if (m_bUseItemUnit)
                m_UnitRegion.ExternalText = VWItem.UnitText;
        }
        #endregion // OnLanguageChange

        #region OnNumEdit_Click
        void OnNumEdit_Click(object sender, EventArgs e)
        {
            // The flag marks the click as a left-button press while base click handling runs, and
            // it is reset right after.
            m_bLButtonDown = true;
            OnClick(e);
            m_bLButtonDown = false;
        }
        #endregion // OnNumEdit_Click

        #region OnNumEdit_DoubleClick
        void OnNumEdit_DoubleClick(object sender, EventArgs e)
        {
            m_bLButtonDown = true;
            OnDoubleClick(e);
            m_bLButtonDown = false;
        }
        #endregion // OnNumEdit_DoubleClick

        #region OnNumEdit_MouseDown
        void OnNumEdit_MouseDown(object sender, MouseEventArgs e)
        {
            // The pointer is turned into coordinates of this control, so forwarded mouse events
            // use the VarIn's frame and not the edit box's.
            Point ptHit = PointToClient(Control.MousePosition);
            MouseEventArgs mea = new MouseEventArgs(e.Button, e.Clicks, ptHit.X, ptHit.Y, e.Delta);
            OnMouseDown(mea);
        }
        #endregion // OnNumEdit_MouseDown

        #region OnNumEdit_MouseMove
        void OnNumEdit_MouseMove(object sender, MouseEventArgs e)
        {
            Point ptHit = PointToClient(Control.MousePosition);
            MouseEventArgs mea = new MouseEventArgs(e.Button, e.Clicks, ptHit.X, ptHit.Y, e.Delta);
            OnMouseMove(mea);
        }
        #endregion // OnNumEdit_MouseMove

        #region OnNumEdit_MouseUp
        void OnNumEdit_MouseUp(object sender, MouseEventArgs e)
        {
            Point ptHit = PointToClient(Control.MousePosition);
            MouseEventArgs mea = new MouseEventArgs(e.Button, e.Clicks, ptHit.X, ptHit.Y, e.Delta);
            OnMouseUp(mea);
        }
        #endregion // OnNumEdit_MouseUp

        #region OnNumEdit_KeyDown
        void OnNumEdit_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }
        #endregion // OnNumEdit_KeyDown

        #region OnNumEdit_KeyPress
        void OnNumEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }
        #endregion // OnNumEdit_KeyPress

        #region OnNumEdit_KeyUp
        void OnNumEdit_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }
        #endregion // OnNumEdit_KeyUp

        #endregion // Events of multi text support

        #region IEventAgentSupport implementation

        /// <summary>
        /// A VarIn attaches a visible item (has an adress) and an invisible item (has no adress).
        /// </summary>
        public override void AttachItems()
        {
            base.AttachItems();
            // The edit box binds its own items as well, so the outer control and the edit box stay
            // bound together.
            m_NumEdit.AttachItems();
        }

        /// <summary>
        /// A VarIn detaches a visible item (has an adress) and an invisible item (has no adress).
        /// </summary>
        public override void DetachItems()
        {
            base.DetachItems();
            m_NumEdit.DetachItems();
        }

        /// <summary>
        /// Returns a list of all event agents supported by this control
        /// </summary>
        /// <returns>List of event agents supported by this control</returns>
        public override Type[] GetSupportedEventAgents()
        {
            return new Type[] { typeof(VarInEventAgent), typeof(ItemEventAgent) };
        }

        /// <summary>
        /// Returns the default event of this control
        /// </summary>
        /// <returns>Name of the default event of this control</returns>
        public override string GetDefaultEvent()
        {
            return "Change";
        }
        #endregion // IEventAgentSupport implementation
    }
}
