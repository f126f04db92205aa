/*
 * Implements a drop-down combo box that paints its own border, arrow button and text, hosts a
 * borderless TextBox for editing, and shows its items in a separate ComboListForm. That form's
 * ListBox holds the items, the selection index and the VWItem process-variable binding. Most
 * properties forward to that ListBox, while the control copies the selected item's text into its
 * own Text and the TextBox. Mouse, keyboard and focus handlers open the list through
 * ControlComboListForm and close it through myLostFocus, and they coordinate through shared flags
 * such as m_IndexChanged, m_bMouseDown and m_bInternalFocus. ListBox events are hooked in
 * OnEndInit and passed on as Change, BitChange, ChangedByEditing and SelectedIndexChanged, and
 * most of them are held back while m_bLoading is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


using MelveLor.Project;
using MelveLor.LanguageSwitching;
using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary> 
    /// Steuerelement, was ein Kombinationsfeld mit Prozessanbindung darstellt.
    /// Ist ein Kombinationsfeld fest mit dem Inhalt einer Prozessvariable verknüpft und zeigt je nach Inhalt der Prozessvariable den Text des entsprechend zugeordneten Listenelementes an.
    /// </summary> 
    /// <remarks>
    ///     <para>
    ///         Jedes Steuerelement der Window-Forms-Bibliothek basiert auf die Basisklasse 'Control' (System.Windows.Forms.Control). Weitere Informationen üer def Eigenschaften, Methoden und Ereignisse von 'Contol' finden Sie in der Dokumentation zu Microsoft .NET Framework SDK.
    ///     </para>
    ///     <para>
    ///         Jedes Steuerelement der Windows-Forms-Bibliothek wird durch eine window message queue repräsentiert. 'MelveLor.Forms'  erweitert die Window-Forms-Bibliothek und kann somit auf der Window-Message-Queue mit Prozessvariablen des |VWUNameVWE| verknüpft werden. Die Attribute 'Src' und 'Dest' legen diese Verknüpfung fest. Über die Propertie 'Src' wird die Anzeige des Steuerelementes mit einer Prozessvariable verknüpft, die Propertie 'Dest' verknüpft die Aktion des Steuerelement-Fensters (meistens in der Form der Tastatur- und Mausaktion auf diesem) mit einer Prozessvariable. 
    ///     </para>
    /// </remarks>
    [DefaultEvent("SelectedIndexChanged"), Designer("MelveLor.Forms.Design.ComboBoxDesigner, MelveLor.Embedded.Design"),
    Description("Steuerelement, das ein Kombinationsfeld mit Prozessanbindung darstellt")]
    public class ComboBox : MelveLor.Forms.Internals.ControlBase
	{
        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose only when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Border drawn by DrawSpecialisedBorder. Its Style decides whether the border wraps the
        /// whole control or only the text area, and its CalculatedWidth feeds the sizing of the
        /// button, the text box and the drop-down list.
        /// </summary>
        private ControlBorder							m_Border = new ControlBorder();
        private Boolean								m_bShowListModal;
        /// <summary>
        /// Popup form whose ListBox holds the items, the selection, the text settings and the
        /// process binding. It is a separate top-level form and is not in Controls, so it is shown,
        /// positioned, closed and disposed here by hand.
        /// </summary>
        private MelveLor.Forms.Internals.ComboListForm		m_ListForm = new MelveLor.Forms.Internals.ComboListForm();
        /// <summary>
        /// Working rectangle rebuilt at the start of each OnPaint. DrawSpecialisedBorder replaces
        /// it with the area inside the border, and the button and text drawing that follow both
        /// measure from it.
        /// </summary>
        private System.Drawing.Rectangle				rcBounds;
        /// <summary>
        /// Child edit box. When it is visible it covers the text area and OnPaint skips drawing the
        /// text itself. Its Text is kept equal to the control's Text in both directions, through
        /// the Text setter and TextBox_TextChanged.
        /// </summary>
        private System.Windows.Forms.TextBox		m_TextBox = new System.Windows.Forms.TextBox();
        /// <summary>
        /// Button rectangle from the last paint. ControlComboListForm hands it to the list form as
        /// ButtonRect.
        /// </summary>
        private System.Drawing.Rectangle				rcButtonRect;
        /// <summary>
        /// Edge length in pixels of the square arrow button: the inner bounds height, plus twice
        /// the border width when the border is drawn inside. It also narrows the text box, sets the
        /// list scrollbar size and narrows the list when no vertical scrollbar shows.
        /// </summary>
        private int									m_iClickButtenSize;
        /// <summary>
        /// Set by a press on the button area, or anywhere on a non-editable control, and cleared on
        /// mouse up or close. It selects the pressed button look and the upward arrow, and it
        /// decides whether OnMouseDown toggles the list.
        /// </summary>
        private Boolean								m_bMouseDown;
        /// <summary>
        /// Set by DrawSpecialisedBorder for the Single, ButtonUp, ButtonDown and Raised styles. For
        /// these the border surrounds only the text area, and the button is enlarged and shifted to
        /// sit outside it.
        /// </summary>
        private Boolean								m_bInnerBorder;
        /// <summary>
        /// Cleared when the list opens. It is set once a selection has been made or the popup has
        /// lost focus. While it is set, the next mouse press or release on the control closes the
        /// list instead of reopening it.
        /// </summary>
        private Boolean								m_IndexChanged;
        /// <summary>
        /// When true and the control or the list form has focus, OnPaint fills the painted text
        /// area with the highlight colors.
        /// </summary>
        private Boolean								m_bFocusRect;
        /// <summary>
        /// Set at the start of every mouse press and cleared in OnLostFocus. This lets one focus
        /// loss caused by the press itself pass without closing the list.
        /// </summary>
        private Boolean								m_bInternalFocus;
        /// <summary>
        /// Read by OnMouseDown and OnMouseUp, where a true value makes the press or release close
        /// the list. It is reset by myLostFocus.
        /// </summary>
        private Boolean								m_bWillaZuMachen;
        /// <summary>
        /// When true while the list is hidden, a button press closes instead of opening. It is
        /// cleared by myLostFocus, and by OnGotFocus while the list is hidden.
        /// </summary>
        private Boolean								m_bDeactivateWithbotton;
        /// <summary>
        /// Latest Change arguments received from the ListBox while loading, replayed once as a
        /// Change event at the end of OnEndInit.
        /// </summary>
        private StateChangeEventArgs					initEvent;
        /// <summary>
        /// Holds the FontClass name. UpdateFont asks it for the resolved font.
        /// </summary>
        protected LocalizedFont						m_LocalizedFont = new LocalizedFont();
        // Data 
        private Localization							m_Localization = new Localization();
        /// <summary>
        /// Selection index to compare against, used to decide whether SelectedIndexChanged must be
        /// raised and restored to the list when Escape is pressed in it. A value of -1 means no
        /// selection.
        /// </summary>
        private int									m_ilastSelectedIndex = -1;
        /// <summary>
        /// When true, clicks on the edit box are forwarded to TouchKeyboard. Turning it on through
        /// UseTouchKeyboard also forces Editable.
        /// </summary>
        private Boolean								m_bUseTouchKeyboard = true;
        private System.Drawing.Point					pMouseDown = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Used as the list form height in OnEndInit. MaxDropDownItems sets it to the item count
        /// times ItemHeight, or to 100 when the count is zero or negative.
        /// </summary>
        private int									m_iDropDownWidth = 100;
        /// <summary>
        /// Most rows the list shows when it opens. For example, 20 items with a limit of 8 and an
        /// ItemHeight of 25 give a 200-pixel list before the scrollbar and border additions.
        /// </summary>
        private int									m_iMaxDropDownItems = 8;
        /// <summary>
        /// Dirty flag for the edit box layout. CalcTextBoxPosition only works while it is set and
        /// clears it afterwards. Resize, font changes, border changes and SetTextBox set it again.
        /// </summary>
        private Boolean								m_bTextBoxCalc = true;
        /// <summary>
        /// True until the list is opened for the first time. The first open then shows and hides
        /// the form once before sizing it. ListBox_SelectedIndexChanged marks m_IndexChanged only
        /// after that first open.
        /// </summary>
        private Boolean								m_bFirstTime = true;
        /// <summary>
        /// Lets OnMouseDown clear m_IndexChanged after the very first press only.
        /// </summary>
        private Boolean								m_bFirstMouseDown = true;
        /// <summary>
        /// Multiline setting. It is handed to the ListBox when the list opens, and its inverse is
        /// passed to CtrlPaint.DrawText when the text is painted.
        /// </summary>
        private Boolean								_multiLine = true;

        /// <summary>
        /// The ListBox value events (VWItem.Change, BitChange, SelectedIndexChanged,
        /// ChangedByEditing) are not hooked here. OnEndInit hooks them once designer-set properties
        /// have been applied.
        /// </summary>
        public ComboBox()
		{
            InitializeComponent();
            
            // The control draws its border, button and text itself, so it uses user painting with
            // double buffering. ResizeRedraw repaints the whole control on every size change,
            // which keeps the button square matched to the height.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            // Init Combo-List-Form
            this.m_ListForm.Hide();

            // Any border change only marks the text box layout as dirty and repaints. The actual
            // layout happens during the next paint.
            this.m_Border.ViewChanged += new EventHandler(OnViewChangedBorder);

            // The edit box is a real child control so it can take focus and input. The rest of the
            // surface is painted in OnPaint.
            this.Controls.Add(this.m_TextBox);

            this.BackColor = System.Drawing.SystemColors.Window;
            this.ForeColor = System.Drawing.SystemColors.WindowText;

            // Without its own border the edit box blends into the area framed by the painted
            // border.
            this.m_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Handles Alt+Down, Alt+Up, Up, Down and Enter while the edit box has focus. OnKeyDown
            // handles the same keys only for non-editable combos.
            this.m_TextBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            // Copies typed text into the control's own Text so that Text always shows what the
            // edit box shows.
            this.m_TextBox.TextChanged +=new EventHandler(TextBox_TextChanged);
            this.m_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_TextBox.Click += new EventHandler(TextBox_Click);
            this.m_TextBox.DoubleClick += new EventHandler(TextBox_DoubleClick);
            
            // IntegralHeight makes the list show only whole rows.
            this.m_ListForm.ListBox.IntegralHeight = true;
            // Releasing the mouse inside the list closes the popup, so a click picks an item and
            // closes in one step.
            this.m_ListForm.ListBox.MouseUp += ListBox_MouseUp;
            // Deactivation of the popup either closes it or only marks m_IndexChanged, depending
            // on where focus went; see ListForm_Deactivate.
            this.m_ListForm.Deactivate +=new EventHandler(ListForm_Deactivate);
            this.m_ListForm.ListBox.ComboboUsage = true;

            // Language switching can change the font that the font class resolves to, so the font
            // is refreshed on every language change.
            this.m_Localization.LanguageChange +=new LanguageChangeHandler(m_Localization_LanguageChange);

            // Keyboard events from the popup: a close request and Enter both close the list, and
            // Escape first restores the previous selection.
            this.m_ListForm.CloseComboListForm += new MelveLor.Forms.Internals.ComboListForm.AltUpEventHandler(ListForm_CloseComboListForm);
            this.m_ListForm.EscapeOnComboListForm += new Internals.ComboListForm.EscapeEventHandler(ListForm_EscapeOnComboListForm);
            this.m_ListForm.EnterOnComboListForm += new MelveLor.Forms.Internals.ComboListForm.EnterEventHandler(ListForm_EnterOnComboListForm);
            // Goes through the SelectedIndex setter, which does nothing while loading or when the
            // ListBox already reports -1.
            this.SelectedIndex = -1;
            // When the text group changes, the item texts change, so the selected item's text is
            // copied again.
            this.m_ListForm.TextGroupChanged += new EventHandler(ListForm_TextGroupChanged);
            this.m_ListForm.CloseComboListForm2 += new EventHandler(ListForm_CloseComboListForm2);

            this.m_Border._parent = ControlBorder.RaldeRenControlType.ComboBox;
        }

        /// <summary>
        /// Detaches the handlers from the edit box, the ListBox, its VWItem and the localization
        /// object, then closes and disposes the popup form. The form is not in Controls, so
        /// base.Dispose would not dispose it. These steps run whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_Border.ViewChanged -= new EventHandler(OnViewChangedBorder);

            if(m_TextBox != null)
            {
                this.m_TextBox.KeyUp -= new KeyEventHandler(TextBox_KeyDown);
                this.m_TextBox.Click -= new EventHandler(TextBox_Click);
                this.m_TextBox.DoubleClick -= new EventHandler(TextBox_DoubleClick);
            }

            if (m_ListForm != null)
            {
                // Unhooks the same ListBox handlers that OnEndInit attached, so the list box no
                // longer calls into a disposed combo.
                this.m_ListForm.ListBox.ChangedByEditing -= new StateChangeHandler(this.ListBox_ChangedByEditing);
                this.m_ListForm.ListBox.SelectedIndexChanged -= new EventHandler(ListBox_SelectedIndexChanged);
                this.m_ListForm.ListBox.VWItem.Change -= new StateChangeHandler(this.ListBox_Change);
                this.m_ListForm.ListBox.VWItem.BitChange -= new BitChangeHandler(this.ListBox_BitChange);
                this.m_ListForm.ListBox.LostFocus -= new EventHandler(this.ListBox_LostFocus);
                this.m_ListForm.ListBox.InternalLostFocus -= new ListBox.InternalLostFocusEventHandler(ListBox_InternalLostFocus);
            }

            if (m_Localization != null)
                this.m_Localization.LanguageChange -= new LanguageChangeHandler(m_Localization_LanguageChange);

            this.m_Localization.Dispose();

            if (m_ListForm != null)
            {

                // The popup is closed before it is disposed so a visible list window is taken down
                // first.
                m_ListForm.Close();
                m_ListForm.Dispose();
            }

            // Only the designer container depends on disposing. Everything above is released in
            // both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
		#endregion

        private void SetTextBox()
        {
            // Sizes everything from the control's width. The list form and ListBox take the full
            // width, and the edit box gets the width minus the height, leaving a square for the
            // button. For example, a 150x25 control gets a 125-pixel edit box. The flag set next
            // lets the following paint position it exactly.
            m_ListForm.Width = this.Width;
            m_ListForm.ListBox.Width = this.Width;
            m_TextBox.Width = this.Width - this.Height;
            m_bTextBoxCalc = true;
            m_TextBox.TextAlign = this.TextAlign;
        }


        protected override void OnBeginInit()
        {
            // Forwards the begin-init call to the ListBox so its own initialization is deferred in
            // step with the combo's, until OnEndInit calls ListBox.EndInit.
            m_ListForm.ListBox.BeginInit();
            base.OnBeginInit();
        }


        protected override void OnEndInit()
        {
            // Guarded by m_bInitialized so the setup runs only once. It sizes the list, hooks the
            // ListBox events, finishes the list box's init and then publishes the initial state:
            // the selected item's text, a SelectedIndexChanged event and the Change event captured
            // while loading.
            if (m_bInitialized == false)
            {
                // The text is cleared so that after init it reflects only the selected item, which
                // is copied further down.
                this.Text = "";

                m_ListForm.Width = this.Width;
                m_ListForm.ListBox.Width = this.Width;
                // Removing before adding keeps a single CollectionCleared subscription even if
                // this code runs more than once.
                m_ListForm.ListBox.Items.CollectionCleared -= new EventHandler(Items_CollectionCleared);
                m_ListForm.ListBox.Items.CollectionCleared +=new EventHandler(Items_CollectionCleared);
                m_TextBox.Width = this.Width - this.Height;

                // Until MaxDropDownItems is set this height is the default of 100 pixels.
                // ControlComboListForm later recomputes the height from the item count.
                m_ListForm.Height = m_iDropDownWidth;
                m_ListForm.Hide();
                // A combo box selects exactly one item, whatever the ListBox was configured with.
                m_ListForm.ListBox.SelectionMode = SelectionModes.One;
                m_ListForm.ListBox.Border.Style = BorderStyle.Single;
                m_bTextBoxCalc = true;
                m_ListForm.ListBox.FontClass = m_LocalizedFont.FontClass;

                // Resolves the font class into the control's Font, if a class is set and it
                // resolves to a font.
                UpdateFont();  

                // Each handler is removed before it is added, so every ListBox event reaches this
                // control exactly once.
                m_ListForm.ListBox.VWItem.Change -= new StateChangeHandler(this.ListBox_Change);
                m_ListForm.ListBox.ChangedByEditing -= new StateChangeHandler(this.ListBox_ChangedByEditing);
                m_ListForm.ListBox.SelectedIndexChanged -= new EventHandler(ListBox_SelectedIndexChanged);
                m_ListForm.ListBox.VWItem.BitChange -= new BitChangeHandler(this.ListBox_BitChange);
                m_ListForm.ListBox.VWItem.Change += new StateChangeHandler(this.ListBox_Change);
                m_ListForm.ListBox.ChangedByEditing += new StateChangeHandler(this.ListBox_ChangedByEditing);
                m_ListForm.ListBox.SelectedIndexChanged += new EventHandler(ListBox_SelectedIndexChanged);
                m_ListForm.ListBox.VWItem.BitChange += new BitChangeHandler(this.ListBox_BitChange);
                // The handlers are attached before ListBox.EndInit, so a Change raised while the
                // list box finishes reaches ListBox_Change. That handler only stores it in
                // initEvent while m_bLoading is set.
                m_ListForm.ListBox.EndInit();

                this.SelectedIndex = m_ListForm.ListBox.SelectedIndex;


                base.OnEndInit();


                // The bounds are checked first, and any exception from reading the item is
                // swallowed so initialization still completes.
                try
                {
                    if (m_ListForm.ListBox.SelectedIndex > -1 && m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count)
                    {
                        this.Text = m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex].Text;
                    }
                }
                catch { }

                // Raises the initial SelectedIndexChanged unless still loading. Change is replayed
                // only if ListBox_Change captured arguments during loading.
                OnSelectedIndexChanged();
                if (Change != null && this.initEvent != null)
                    Change(this, this.initEvent);
            }
        }

        /// <summary>
        /// Paints in a fixed order: border (which narrows rcBounds), button, a disabled background
        /// fill, the button again, and then, when the edit box is hidden, the text area. The edit
        /// box is hidden when Editable is false or the control is disabled, and in that case this
        /// method draws the text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics grfx = null;    
    
            
            grfx = pe.Graphics;

            this.rcBounds = new Rectangle(0, 0, this.Width, this.Height);

            DrawSpecialisedBorder(grfx);

            // Every list row is made as tall as the closed combo's inner area, so the ItemHeight
            // property is overwritten on each paint.
            m_ListForm.ListBox.ItemHeight = this.rcBounds.Height;
            
            DrawClickButton(grfx);

            if (this.Enabled == false)
            {
                Color clrBackColor = this.BackColor;

                // A disabled control that still uses the default Window background is filled with
                // the Control color instead. Any other custom BackColor stays as it is.
                if (this.Enabled == false && this.BackColor == System.Drawing.SystemColors.Window)
                    clrBackColor = System.Drawing.SystemColors.Control;

                SolidBrush br = new SolidBrush(clrBackColor);
                grfx.FillRectangle(br, rcBounds);
            }

            // The button is drawn again because the disabled fill above covers the whole bounds,
            // including the button painted first.
            DrawClickButton(grfx);

            if (m_TextBox.Visible == false)
            {
                // Draw TextBox 
                Rectangle rc = this.rcBounds;
                // The fill rectangle is one pixel inside the bounds and stops one pixel before the
                // button.
                rc.Inflate(-1, -1);
                rc.Width -= (m_iClickButtenSize + 1);

                Color clrBackColor = this.BackColor;
                // Disabled text is always GrayText. Otherwise it uses the edit box's ForeColor,
                // which follows the control's ForeColor.
                Color clrTextColor = this.Enabled ? this.m_TextBox.ForeColor : System.Drawing.SystemColors.GrayText;
                
                
                    // The highlight is used only when FocusRect is on and either the control or
                    // the popup form has focus.
                    if (this.m_bFocusRect == true)
                    {
                        if (base.Focused == true || m_ListForm.Focused == true)
                        {
                            clrBackColor = System.Drawing.SystemColors.Highlight;
                            clrTextColor = this.Enabled ? SystemColors.HighlightText : System.Drawing.SystemColors.GrayText;
                        }
                    }


                if (Enabled == false && this.BackColor == System.Drawing.SystemColors.Window)
                    clrBackColor = System.Drawing.SystemColors.Control;

                SolidBrush br = new SolidBrush(clrBackColor);
                grfx.FillRectangle(br, rc);

                br.Dispose();


                // The text itself uses the full bounds height without the one-pixel inset, again
                // excluding the button and one pixel.
                rc = this.rcBounds;
                rc.Width -= (m_iClickButtenSize + 1);

                string sText = this.Text;
                // In Manual mode, a text starting with '@' is treated as a key for the language
                // switching and replaced by Localization.GetText. Other texts, and all texts in
                // other modes, are drawn unchanged.
                if (!String.IsNullOrEmpty(this.Text) && this.Mode == ListBoxModes.Manual)
                {
                    if (this.Text[0].Equals('@'))
                        sText = Localization.GetText(this.Text);
                }


                Internals.CtrlPaint.DrawText(grfx, sText,
                    m_TextBox.Font, clrTextColor, rc, m_TextBox.TextAlign, !this._multiLine);
              
            }

            base.OnPaint(pe);
        }

        /// <summary>
        /// Border styles None, Lowered, UserDef, UserDefSingle and Frame wrap the whole control,
        /// button included. For Single, ButtonUp, ButtonDown and Raised the width first loses the
        /// button size, so the border wraps only the text area. DrawBorder receives the rectangle
        /// by ref and leaves the interior in it. The edit box is laid out from that interior, the
        /// button width is added back for inner styles, and the result becomes rcBounds. For
        /// example, a 150x25 control with Single style draws its border on a 125-wide rectangle.
        /// </summary>
        private void DrawSpecialisedBorder(Graphics g)
        {
            Rectangle BorderRect = this.rcBounds;

            switch (m_Border.Style)
            {
                // Kein Rand zeichnen
                case BorderStyle.None:
                case BorderStyle.Lowered:
                case BorderStyle.UserDef:
                case BorderStyle.UserDefSingle:
                case BorderStyle.Frame:

                    this.m_bInnerBorder = false;
                    m_iClickButtenSize = this.Height;

                    break;

                // Diese Border soll im Comboboxstyle innerhalb des Steuerelementes gezeichnet werden 
                case BorderStyle.Single:
                case BorderStyle.ButtonUp:
                case BorderStyle.ButtonDown:
                case BorderStyle.Raised:

                    this.m_bInnerBorder = true;
                    
                    m_iClickButtenSize = this.Height;

                    BorderRect.Width -= m_iClickButtenSize;

                    break;
            }
            // BorderRect is passed by ref, so after this call it holds whatever interior
            // DrawBorder computed.
            m_Border.DrawBorder(g, ref BorderRect, true);

            // The edit box is positioned before the width is widened again, so it fits inside the
            // border and left of the button.
            this.CalcTextBoxPosition(BorderRect);


            // Calculate back to own size for listbox and clickbutton
            
            // Calcualtion old area rectangle
            if (m_bInnerBorder)
                BorderRect.Width += m_iClickButtenSize;

            this.rcBounds = BorderRect;
        }

        private void DrawClickButton(Graphics g)
        {
            // clickbutton nimmt ganze fläche ein
            m_iClickButtenSize = this.rcBounds.Height;

            // Wenn eine Border im Comboboxstyle innerhlab des Steuerelmentes angezeigt werden soll, 
            // muss der Rand berechnet werden.
            if(this.m_bInnerBorder)
                m_iClickButtenSize += 2 * m_Border.CalculatedWidth;

            // The button is right-aligned against rcBounds, whose width includes the button again
            // after DrawSpecialisedBorder.
            Rectangle rectButtonClick = new Rectangle(
                                                rcBounds.X + rcBounds.Width - m_iClickButtenSize,
                                                rcBounds.Y,
                                                m_iClickButtenSize,
                                                m_iClickButtenSize);

            // Wenn eine Border im Comboboxstyle innerhalb des Steuerelmentes angezeigt werden soll, 
            // wird die Click-Button-Fläche entsprechend der Border des Steuerelementes versetzt.
            if (this.m_bInnerBorder)
            {
                // Shifts the button by the border width, right and up, so it lines up with the
                // control's outer edge. With the 2-pixel example, inner bounds of (2,2,146,21)
                // give a button of (123,2,25,25), which moves to (125,0,25,25).
                int iXLocation = rectButtonClick.Left + m_Border.CalculatedWidth;
                int iYLocation = rectButtonClick.Top - m_Border.CalculatedWidth;
                Point ptLocationShift = new Point(iXLocation, iYLocation);
                rectButtonClick.Location = ptLocationShift;
            }
                              
            // The fourth argument draws the button pressed while the mouse is held down on it.
            Internals.CtrlPaint.DrawButton(g, rectButtonClick, this.m_clrBackColorButton, m_bMouseDown, false);

            // The arrow points up while the button is pressed or the list is open, and down
            // otherwise.
            if (m_bMouseDown || m_ListForm.Visible)
            {
                this.DrawDecArrow(g, rectButtonClick);
            }
            else
            {
                this.DrawIncArrow(g, rectButtonClick);
            }

            // Remembered so the popup form can be told where the button is when it opens.
            rcButtonRect = rectButtonClick;
        }



        // Decrease Button 
        private void DrawDecArrow(Graphics grf, Rectangle rectButtonDec)
        {
            // Fills an upward triangle centered in the button. Its half-width is a third of the
            // inner height, and it is capped for narrow buttons. For a 25x25 button: inner size
            // 21, iDiff = 7, iMax = 13 (within 18). The apex lands at (Left+12, Top+8) and the
            // base runs from Left+5 to Left+19 at Top+16.
            Point [] aPoints = new Point[3];
            int iDistance = 4;
            int iWidth = rectButtonDec.Right - rectButtonDec.Left - iDistance;
            int iHeight = rectButtonDec.Bottom - rectButtonDec.Top - iDistance;

            // Different sizes 
            int iDiff = iHeight / 3;
            int iMax = 2 * iDiff - 1;

            // Caps the arrow for buttons narrower than tall. If 2*iDiff-1 exceeds the inner width
            // minus 3, iDiff becomes half of that width, so the triangle stays inside the button.
            if (iMax > iWidth - 3)
            {
                iMax = iWidth - 3;
                iDiff = iMax / 2;
            }

            // Calc single points
            aPoints[0].Y = rectButtonDec.Top + 1 + (iHeight - iDiff) / 2;
            aPoints[0].X = rectButtonDec.Left + 2 + (iWidth) / 2;

            aPoints[1].X = aPoints[0].X + iDiff;
            aPoints[1].Y = aPoints[0].Y + (iDiff + 1);

            aPoints[2].X = aPoints[0].X - iDiff;
            aPoints[2].Y = aPoints[1].Y;


            Brush br;

            // Disabled controls draw the arrow in GrayText. Otherwise ForeColorButton is used.
            Color clrPaint = this.Enabled?m_clrForeColorButton : System.Drawing.SystemColors.GrayText;
            br = new SolidBrush(clrPaint);
            
            grf.FillPolygon(br, aPoints);

            br.Dispose();

        }


        //  Increase Button 
        /// <summary>
        /// Draws the increase Button
        /// </summary>
        private void DrawIncArrow(Graphics grf, Rectangle rectButtonInc)
        {
            // Fills a downward triangle with the same sizing rules as DrawDecArrow. For a 25x25
            // button: iDiff = 7, the tip at (Left+12, Top+17), and the top edge at Top+10 running
            // from Left+6 to Left+19.
            Point[] aPoints = new Point[3];
            
            int iDistance = 4;
            
            int iWidth = rectButtonInc.Right - rectButtonInc.Left - iDistance;
            int iHeight = rectButtonInc.Bottom - rectButtonInc.Top - iDistance;

            //  Different sizes 
            int iDiff = iHeight / 3;
            int iMax = 2 * iDiff - 1;

            // Same narrow-button cap as in DrawDecArrow, keeping the triangle inside the button
            // width.
            if (iMax > iWidth - 3)
            {
                iMax = iWidth - 3;
                iDiff = iMax / 2;
            }

            // calc single points 
            aPoints[0].Y = rectButtonInc.Top + 3 + (iHeight - iDiff) / 2 + iDiff;
            aPoints[0].X = rectButtonInc.Left + 2 + (iWidth) / 2;

            aPoints[1].X = aPoints[0].X + iDiff;
            aPoints[1].Y = aPoints[0].Y - iDiff;

            aPoints[2].X = aPoints[0].X - (iDiff - 1);
            aPoints[2].Y = aPoints[1].Y;


            Brush br;

            Color clrPaint = this.Enabled ? m_clrForeColorButton : System.Drawing.SystemColors.GrayText;

            br = new SolidBrush(clrPaint);

            grf.FillPolygon(br, aPoints);

            br.Dispose();
        }

        /// <summary>
        /// calc the directions of the combolist
        /// </summary>
        private void CalculateFormPaintDirection()
        {
            // get screen height
            Screen s = Screen.PrimaryScreen;
            // Runs after the list has been placed below the combo. It returns at once when the
            // list's bottom stays within the primary screen's height. Otherwise it first tries to
            // open the list upward above the combo. If that is not possible, it cuts the height
            // down to whole rows that fit below, capped at MaxDropDownItems.
            int iScreenHeight = s.Bounds.Height;

            if (m_ListForm.Top + m_ListForm.Height <= iScreenHeight)
                return;


            // Location is in the parent's client coordinates, so the parent converts it to screen
            // coordinates. This needs a parent to be set.
            Point pComboPointInScreen = this.Parent.PointToScreen(this.Location);
            

            // Aufspringen 
            if((pComboPointInScreen.Y - m_ListForm.Height) > 0)
            {
                Point p = new Point(m_ListForm.Left,  pComboPointInScreen.Y - m_ListForm.Height - 2 + (this.m_Border.CalculatedWidth * 2));

                
                m_ListForm.Location = p;
                return;
            }
            else if((pComboPointInScreen.Y - m_ListForm.Height) > m_ListForm.Top + m_ListForm.Height)
            {
                Point p = new Point(m_ListForm.Left,  1);
                m_ListForm.Location = p;
                m_ListForm.Height = pComboPointInScreen.Y - 1;  
                return;
            }
            

           
            // Calculate new height
            int iDiffHeigh = (iScreenHeight - m_ListForm.Top);
            // Whole rows that fit between the list's top and the screen bottom, with 5 pixels
            // spare. For example, a screen height of 768, a list top of 700 and an ItemHeight of
            // 25 give (68 - 5) / 25 = 2 rows, i.e. 50 pixels plus the scrollbar and border extras
            // below.
            int iNeuEntries = (iDiffHeigh - 5) /  m_ListForm.ListBox.ItemHeight;
            if (iNeuEntries > this.m_iMaxDropDownItems)
                iNeuEntries = m_iMaxDropDownItems;

            m_ListForm.Height = iNeuEntries * m_ListForm.ListBox.ItemHeight;

            // if horizontal scrollbar visible - extend the form yet 
            if (m_ListForm.ListBox.HorizontalScrollBar == true)
                m_ListForm.Height += m_ListForm.ListBox.ScrollBarSize;

            m_ListForm.Height += 2 * this.Border.CalculatedWidth;

        }

        /// <summary>
        /// positioning the combo list form
        /// </summary>
        private void ControlComboListForm()
        {
            // Calc right point of listbox form
            Point pcomboPointInScreen = this.Parent.PointToScreen(this.Location);

            // Opens the drop-down list. It places the form directly below the combo in screen
            // coordinates at the combo's width, and sizes it from the item count. It then applies
            // the scrollbar and border extras, does a one-time show and hide on the first open,
            // narrows the form when no vertical scrollbar shows, and fits it to the screen before
            // showing it topmost.
            m_ListForm.ComboBox = this;
            m_ListForm.ButtonRect = this.rcButtonRect;
            m_ListForm.Location = new Point(pcomboPointInScreen.X, pcomboPointInScreen.Y + this.Height);
            m_ListForm.Width = this.Width;

            // An empty list still opens one row high. Up to MaxDropDownItems items show all rows
            // plus one pixel. More items are cut to MaxDropDownItems rows and scroll. For example,
            // 5 items of height 25 give 126 pixels.
            if (m_ListForm.ListBox.Items.Count == 0)
            {
                m_ListForm.Height = m_ListForm.ListBox.ItemHeight;
            }
            else if (m_ListForm.ListBox.Items.Count <= this.m_iMaxDropDownItems)
            {
                m_ListForm.Height = (m_ListForm.ListBox.Items.Count * m_ListForm.ListBox.ItemHeight) + 1;
            }
            else if (m_ListForm.ListBox.Items.Count > this.m_iMaxDropDownItems)
            {
                m_ListForm.Height = this.m_iMaxDropDownItems * m_ListForm.ListBox.ItemHeight;
            }

            // The list scrollbar is made as wide as the combo's arrow button.
            m_ListForm.ListBox.ScrollBarSize = this.m_iClickButtenSize;
            m_ListForm.ListBox.TextAlign = this.TextAlign;
            m_ListForm.ListBox.Multiline = _multiLine;

            // A horizontal scrollbar adds its own size plus the border width to the form height.
            // Without one, a single pixel is added.
            if (m_ListForm.ListBox.HorizontalScrollBar == true)
                m_ListForm.Height += m_ListForm.ListBox.ScrollBarSize;

            if (m_ListForm.ListBox.HorizontalScrollBar == true)
                m_ListForm.Height += this.Border.CalculatedWidth;
            else
                m_ListForm.Height += 1;

            // The ListBox fills the form, except for the strip the horizontal scrollbar takes at
            // the bottom.
            if (m_ListForm.ListBox.HorizontalScrollBar == true)
                m_ListForm.ListBox.Height = m_ListForm.Height - m_ListForm.ListBox.ScrollBarSize;
            else
                m_ListForm.ListBox.Height = m_ListForm.Height;

            


            // Mainly on WCE emulator the sizes are badly - first time 
            // call - set the sizes again to right size 

            if (this.m_bFirstTime == true)
            {
                // On the first open only, the form is shown and immediately hidden so it exists on
                // screen once. Then its location and width are set again.
                this.m_bFirstTime = false;

                m_ListForm.ShowInTaskbar = false;
                m_ListForm.Show();
                m_ListForm.Hide();

                // Reposition List-Frorm
                pcomboPointInScreen = this.Parent.PointToScreen(this.Location);
                m_ListForm.Location = new Point(pcomboPointInScreen.X, pcomboPointInScreen.Y + this.Height);
         
                this.m_ListForm.Width = this.Width;
            }

            // When no vertical scrollbar is needed, the form becomes narrower by the button width
            // and one pixel taller. Continuing the 5-item example, it ends at 127 pixels high and
            // at Width minus the button size wide.
            if (!m_ListForm.ListBox.ScrollAlwaysVisible && !m_ListForm.ListBox.ScrollBarIsVisible)
            {
                m_ListForm.Width -= this.m_iClickButtenSize;
                m_ListForm.Height += 1;
            }

            // The screen-fit check runs after all size adjustments, so it works with the final
            // height.
            this.CalculateFormPaintDirection();


            
            m_ListForm.ShowInTaskbar = false;

            m_ListForm.BringToFront();
            m_ListForm.Refresh();
            // Mindestgroesse ist schon gewaehlt 
            if (m_ListForm.Width < this.Width - (2 * m_Border.CalculatedWidth))
            {
                if (m_ListForm.ListBox.ScrollBarIsVisible == true)
                    m_ListForm.Width = this.Width - (2 * this.m_Border.CalculatedWidth);
            }

            m_ListForm.Show();
            // TopMost keeps the popup above other windows while it is open. It is hidden, not
            // closed, by myLostFocus.
            m_ListForm.TopMost = true;

        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Set before Focus() so that a focus loss caused by this very press does not run the
            // close path in OnLostFocus.
            this.m_bInternalFocus = true;

            base.Focus();

            // A press counts as a button press when it lands right of the edit box, which is the
            // button area, or anywhere when the combo is not editable.
            if (e.X > m_TextBox.Width || !Editable)
            {
                this.m_bMouseDown = true;
            }

            if (this.m_bMouseDown == true)
            {
                // Works as a toggle. The list is closed if it is open and a selection was made, if
                // m_bWillaZuMachen is set, or if it is hidden and m_bDeactivateWithbotton is set.
                // Otherwise m_IndexChanged is cleared and the list opens.
                if ((m_ListForm.Visible && m_IndexChanged) ||
                    (this.m_bWillaZuMachen || (!this.m_ListForm.Visible && m_bDeactivateWithbotton)))
                {
                    this.myLostFocus();
                }
                else
                {
                    m_IndexChanged = false;
                    this.ControlComboListForm();
                }
            }

            // After the very first press, m_IndexChanged is cleared whatever the branch above did.
            // A flag left over from selection changes made before the user ever clicked therefore
            // cannot make the next press close the list.
            if (this.m_bFirstMouseDown == true)
            {
                this.m_bFirstMouseDown = false;
                m_IndexChanged = false;
            }


            base.OnMouseDown(e);
        }



        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clearing the pressed state restores the downward arrow and the raised button on the
            // repaint below.
            this.m_bMouseDown = false;

            // A release after a selection closes the list, so clicking an item and releasing
            // closes it in one step.
            if (m_IndexChanged || this.m_bWillaZuMachen)
            {
                this.myLostFocus();
            }


            string sText = this.Text;


            this.Invalidate();
            base.OnMouseUp(e);
        }

        
        protected override void OnLostFocus(EventArgs e)
        {
            // A focus loss not caused by the control's own mouse press marks a selection as done
            // and closes the list.
            if (!m_bInternalFocus)
            {
                m_IndexChanged = true;
                this.myLostFocus();
            }

            // Always reset, so only one focus loss after a press is ignored.
            m_bInternalFocus = false;

            base.OnLostFocus(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Leaving the control for another control always closes the list.
            this.myLostFocus();
            base.OnLeave(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Only while the list is hidden is the flag cleared, so that the next button press
            // opens the list instead of closing it.
            if (m_ListForm.Visible == false)
                this.m_bDeactivateWithbotton = false;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // In editable mode, focus moves on to the inner edit box so typing goes there at once.
            if (this.Editable == true)
                this.m_TextBox.Focus();

            this.Invalidate();
        }



        // Things to do if focus lost
        private void myLostFocus()
        {
            // Common close path for mouse, focus, keyboard and popup events. It hides the popup
            // and resets every toggle flag so the next button press starts from a clean state,
            // then repaints so the arrow points down again.
            this.m_ListForm.Hide();
            this.m_bWillaZuMachen = false;
            this.m_bDeactivateWithbotton = false;
            this.m_bMouseDown = false;
            m_IndexChanged = false;
            this.Invalidate();
        }

        /// <summary>
        /// Calc the position of the textbox in the combo-control
        /// </summary>
        private void CalcTextBoxPosition(Rectangle rcBounds)
        {
            // Lays out the edit box inside the given interior rectangle, and only when the dirty
            // flag is set. Its final width is the rectangle width minus one minus the button size.
            // The border width is added before positioning and taken away afterwards. For example,
            // a width of 121, a button of 25 and a border of 2 give 99 while positioning and 95 in
            // the end.
            if (!m_bTextBoxCalc)
                return;


            m_TextBox.Width = rcBounds.Width - 1 - m_iClickButtenSize + (m_Border.CalculatedWidth * 2);

            // Left-aligned text gets a 2-pixel margin from the border by shifting the layout
            // rectangle before positioning.
            if(m_ListForm.ListBox.TextAlign == HorizontalAlignment.Left)
            {
                rcBounds.X += 2;
                rcBounds.Width -= 2;
            }

            // The font is assigned before positioning because it decides the edit box's height,
            // which the middle-left alignment uses to center it vertically.
            m_TextBox.Font = this.Font;
            m_TextBox.Location = Internals.CtrlPaint.TranslateContentAlignment(ContentAlign.MiddleLeft,
                m_TextBox.Size, rcBounds);

            if (m_ListForm.ListBox.TextAlign == HorizontalAlignment.Left)
            {
                rcBounds.X -= 2;
                rcBounds.Width += 2;
            }
        
            m_TextBox.Width -= (m_Border.CalculatedWidth * 2);


            m_bTextBoxCalc = false;
        }

        protected override void OnResize(EventArgs e)
        {

            // Any size change re-runs the edit box layout on the next paint and resizes the list
            // to the new width.
            m_bTextBoxCalc = true;
            this.SetTextBox();
            this.Invalidate();
          
            base.OnResize(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            m_bTextBoxCalc = true;
            // The list always takes the new font. The edit box takes it only when not loading, and
            // then the layout is redone.
            this.m_ListForm.ListBox.Font = this.Font;

            if(!this.m_bLoading)
                this.m_TextBox.Font = this.Font;

            this.SetTextBox();

            base.OnFontChanged(e);
        }


        protected override void OnBackColorChanged(EventArgs e)
        {
            // Keeps the edit box and the list in the control's background color, so the closed and
            // open views match.
            m_TextBox.BackColor = this.BackColor;
            this.m_ListForm.ListBox.BackColor = this.BackColor;

            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            // Keeps the edit box and the list in the control's text color.
            this.m_TextBox.ForeColor = this.ForeColor;
            this.m_ListForm.ListBox.ForeColor = this.ForeColor;

            base.OnForeColorChanged(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // An editable edit box is visible only while the control is enabled. A read-only one
            // stays hidden, and in both hidden cases OnPaint draws the text in GrayText or normal
            // color.
            if (this.m_TextBox.ReadOnly == false)
                this.m_TextBox.Visible = this.Enabled ? true : false;
            else
                this.m_TextBox.Visible = false;
            
            
            base.OnEnabledChanged(e);
        }


        #region Properties & Events

        /// <summary>
        /// Gets or sets the background color for the control.
        /// </summary>
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(System.Drawing.Color), "Window")]
        public new System.Drawing.Color BackColor
        {
            // Hides the base property to give the designer a Window default. Setting it also
            // copies the color to the edit box and the list box.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                if (m_TextBox != null)
                    m_TextBox.BackColor = base.BackColor;

                if (m_ListForm != null)
                    this.m_ListForm.ListBox.BackColor = base.BackColor;
            }
        }

        /// <summary>
        /// Gets or sets the foreground color to use for the TextBox control.
        /// </summary>
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(System.Drawing.Color), "WindowText")]
        public new System.Drawing.Color ForeColor
        {
            // Hides the base property to give the designer a WindowText default. Setting it also
            // copies the color to the edit box and the list box.
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;

                if (m_TextBox != null)
                    m_TextBox.ForeColor = base.ForeColor;

                if (m_ListForm != null)
                    this.m_ListForm.ListBox.ForeColor = base.ForeColor;
            }
        }

        /// <summary>
        /// Raised when the bound process value changes, passed on from the list box's VWItem with
        /// this combo as sender.
        /// </summary>
        [Description("Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert")]
        [Category("MelveLor")]
        public event MelveLor.DataAccess.StateChangeHandler Change;

        /// <summary>
        /// While loading, the arguments are only stored in initEvent, and OnEndInit replays the
        /// last one. Afterwards each change is passed on at once and the control repaints.
        /// </summary>
        private void ListBox_Change(object sender, StateChangeEventArgs e)
        {
            if (this.m_bLoading)
            {
                this.initEvent = e;
                return;
            }

            if (Change != null)
                Change(this, e);

            this.Invalidate();
        }


        /// <summary>
        /// Passed on from VWItem.BitChange by ListBox_BitChange.
        /// </summary>
        [Description("Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert")]
        [Category("MelveLor")]
        public event BitChangeHandler BitChange;

       

        /// <summary>
        /// Passed on from the list box's ChangedByEditing through the overridable
        /// OnChangedByEditing.
        /// </summary>
        [Category("MelveLor"), Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
        public event StateChangeHandler ChangedByEditing;

        
        private void ListBox_ChangedByEditing(object sender, StateChangeEventArgs e)
        {
            // Goes through the virtual method so derived controls can intercept edits before
            // subscribers see them.
            this.OnChangedByEditing(this, e);
        }

        protected virtual void OnChangedByEditing(object sender, StateChangeEventArgs e)
        {
            // The combo, not the inner list box, is passed as sender.
            if (this.ChangedByEditing != null)
                this.ChangedByEditing(this, e);
        }


        private void ListBox_BitChange(object sender, BitChangeEventArgs e)
        {
            // Unlike Change, bit changes that arrive while loading are dropped and not replayed.
            if (this.m_bLoading == true)
                return;

            if (this.BitChange != null)
                this.BitChange(this, e);

            this.Invalidate();
        }


        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while loading. Otherwise the previous m_iActSelect becomes the last index
            // and the list box's index becomes current. SelectedIndexChanged is raised only when
            // they differ, and a valid index copies its item text into Text. For example, moving
            // from item 1 to item 3 raises the event and shows item 3's text.
            if (m_bLoading == true)
                return;

            // Index ändern
            
            this.m_ilastSelectedIndex = m_iActSelect;
            this.m_iActSelect = m_ListForm.ListBox.SelectedIndex;

            if (m_ilastSelectedIndex != m_iActSelect)
                OnSelectedIndexChanged();

            if(m_iActSelect > -1)
                Text = m_ListForm.ListBox.Items[m_iActSelect].Text;



            
            // Before the first open, selections made in code do not mark m_IndexChanged, so they
            // cannot make a later mouse release close the list.
            if(!m_bFirstTime)
                m_IndexChanged = true;

            // Losing the selection always marks m_IndexChanged. The text is cleared when the combo
            // is not editable, or when it is editable and ClearText is on.
            if (m_iActSelect == -1)
            {
                m_IndexChanged = true;
                if (!Editable)
                    Text = "";
                else if (m_bClearText)
                    Text = "";
            }

 

            this.Invalidate();
        }

        private void ListBox_LostFocus(object sender, EventArgs e)
        {
            // Focus leaving the list box closes the popup.
            this.myLostFocus();
        }

        private void ListForm_CloseComboListForm(object sender)
        {
            this.myLostFocus();
        }

        private void ListBox_InternalLostFocus(object sender)
        {
            // m_IndexChanged is set after myLostFocus because that method clears it.
            this.myLostFocus();
            this.m_IndexChanged = true;
        }

        private void ListForm_Deactivate(object sender, EventArgs e)
        {
            #region Neu

            // If the popup is deactivated while open without a selection, and neither the combo
            // nor its edit box has focus, it is closed outright.
            if (m_IndexChanged == false && m_ListForm.Visible == true &&
                this.Focused == false && this.m_TextBox.Focused == false)
            {
                myLostFocus();
                return;
            }

            // If it is open with a selection already made and focus went elsewhere, it is only
            // marked, so the next mouse event on the combo closes it.
            if (m_ListForm.Visible == true &&
                this.Focused == false && this.m_TextBox.Focused == false)
            {
                m_IndexChanged = true;
                return;
            }

            // In all other cases, the flag is set when the deactivation did not come from the
            // combo's own press, or when the popup is already hidden.
            if (this.m_bInternalFocus == false || this.m_ListForm.Visible == false)
                m_IndexChanged = true;
                     
            #endregion
        }

        #region Keys handling
        protected override bool IsInputKey(Keys keyData)
        {
            // Return, Alt and the four arrow keys are delivered to OnKeyDown instead of being used
            // for dialog navigation. Escape is claimed only while the list is open, so otherwise
            // it keeps its normal form handling.
            switch (keyData)
            {
                case Keys.Return:
                    return true;
                case Keys.Alt:
                    return true;
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
                case Keys.Escape:
                    if (m_ListForm.Visible)
                        return true;
                    else
                        return base.IsInputKey(keyData);
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Editable combos are handled by TextBox_KeyDown, since the edit box has the focus.
            // This method serves non-editable ones only.
            if (this.Editable == true)
                return;


            Boolean bChangeIndex = false;
            int iAct = m_ListForm.ListBox.SelectedIndex;

            // Alt+Down opens the list and Alt+Up closes it. Any other Alt combination does nothing
            // and skips the repaint.
            if (e.Alt)
            {
                if (e.KeyCode == Keys.Down)
                {
                    this.m_IndexChanged = false;
                    this.ControlComboListForm();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    this.myLostFocus();
                }
                return;
            }

            switch (e.KeyData)
            {
                case Keys.Up: 
                    // Up and Down move by one item without wrapping. At index 0 Up does nothing,
                    // and on the last item Down does nothing.
                    if (iAct > 0)
                    {
                        bChangeIndex = true;
                        iAct--;
                        m_ListForm.ListBox.SelectedIndex = iAct;
                                              
                    }
                    break;
                case Keys.Down:
                    if (iAct < m_ListForm.ListBox.Items.Count - 1)
                    {
                        bChangeIndex = true;
                        iAct++;
                        m_ListForm.ListBox.SelectedIndex = iAct;
                    }
                    break;
                case Keys.Enter:
                    // Enter looks up the item matching the current Text and selects it. The
                    // lookup's result becomes the new index, and it is assigned only when it
                    // differs from the current one.
                    iAct = m_ListForm.ListBox.FindAndSelectValue(this.Text, true);
                    if (m_ListForm.ListBox.SelectedIndex != iAct)
                        m_ListForm.ListBox.SelectedIndex = iAct;
                    break;
                case Keys.Escape:
                    break;
                case Keys.Right:
                    break;
            }

            if (bChangeIndex)
            {
                // Change the text
                if (iAct < 0 || iAct > m_ListForm.ListBox.Items.Count - 1)
                    return;

                // The item is selected again and the index read back from the list box before the
                // text is copied, so the text follows whatever index the list box actually holds.
                m_ListForm.ListBox.SetSelected(iAct, true);
                iAct = m_ListForm.ListBox.SelectedIndex;

                if (iAct > -1 && iAct < m_ListForm.ListBox.Items.Count)
                    this.Text = m_ListForm.ListBox.Items[iAct].Text;
                
                
                
                bChangeIndex = false;
            }


            this.Invalidate();

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Mouse clicked
        /// </summary>
        private void TextBox_Click(object sender, EventArgs e)
        {   
            // Clicks on the edit box open or serve the touch keyboard when enabled, and are then
            // raised as the combo's own click.
            if (this.m_bUseTouchKeyboard)
                TouchKeyboard.ControlClicked(this);

            this.FireClick();
        }

        private void TextBox_DoubleClick(object sender, EventArgs e)
        {
            // A double click is only forwarded to the touch keyboard, and only when it is enabled.
            if (this.m_bUseTouchKeyboard)
                TouchKeyboard.ControlDoubleClicked(this);
        }

        /// <summary>
        /// Current index as last recorded by ListBox_SelectedIndexChanged. It is reset to -1 by
        /// Clear and when the item collection is cleared.
        /// </summary>
        private int m_iActSelect = -1;

        /// <summary>
        /// Keyboard handling for the edit box, mirroring OnKeyDown. Alt+Down and Alt+Up open and
        /// close the list, Enter selects the item matching the typed text, and Up and Down step one
        /// item without wrapping. This path also raises SelectedIndexChanged itself after copying
        /// the new item's text.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            Boolean bChangeIndex = false;
            int iAct = m_ListForm.ListBox.SelectedIndex;

            if (e.Alt)
            {
                if (e.KeyCode == Keys.Down)
                {
                    this.m_IndexChanged = false;
                    this.ControlComboListForm();
                }
                else if (e.KeyCode == Keys.Up)
                    this.myLostFocus();
                return;
            }

            switch (e.KeyData)
            {
                case Keys.Enter:
                    iAct = m_ListForm.ListBox.FindAndSelectValue(this.Text, true);
                    if (m_ListForm.ListBox.SelectedIndex != iAct)
                        m_ListForm.ListBox.SelectedIndex = iAct;
                    break;
                case Keys.Up:
                    if (iAct > 0)
                    {
                        bChangeIndex = true;
                        iAct--;
                        m_ListForm.ListBox.SelectedIndex = iAct;
                    }
                    break;
                case Keys.Down:
                    if (iAct < m_ListForm.ListBox.Items.Count - 1)
                    {
                        bChangeIndex = true;
                        iAct++;
                        m_ListForm.ListBox.SelectedIndex = iAct;
                    }
                    break;
                case Keys.Right:
                    break;
            }

            if (bChangeIndex)
            {
                // For a non-editable combo, the list box index has already moved but the text copy
                // and explicit event below are skipped.
                if (this.Editable == false)
                    return;

                if (iAct < 0 || iAct > m_ListForm.ListBox.Items.Count - 1)
                    return;

                m_ListForm.ListBox.SetSelected(iAct, true);
                iAct = m_ListForm.ListBox.SelectedIndex;

                if (iAct > -1 && iAct < m_ListForm.ListBox.Items.Count)
                {
                    this.Text = m_ListForm.ListBox.Items[iAct].Text;
                    OnSelectedIndexChanged();
                }
                
                bChangeIndex = false;
            }
        }

        #endregion
        /// <summary>
        /// Content serialization makes the designer write the border's own sub-properties instead
        /// of replacing the object.
        /// </summary>
        [Category("Appearance")]
        [Description("Umrandung des Steuerelementes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBorder Border { get { return m_Border; } }

        private bool ShouldSerializeBorder()
        {
            // Compares five border settings with a freshly constructed ControlBorder. The border
            // is written only if at least one of them differs from those defaults.
            ControlBorder b = new ControlBorder();

            if ((m_Border.Color1 == b.Color1) &&
                (m_Border.Color2 == b.Color2) &&
                (m_Border.Color3 == b.Color3) &&
                (m_Border.Style == b.Style) &&
                (m_Border.Width == b.Width))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Calculate new Border after changes 
        /// </summary>
        protected virtual void OnViewChangedBorder(object sender, EventArgs e)
        {
            // Border changes mark the edit box layout dirty. The repaint waits until loading is
            // over.
            m_bTextBoxCalc = true;

            if (m_bLoading == false)
                Invalidate();
        }



        [Category("Appearance"), DefaultValue(true)]
        public Boolean Multiline
        {
            // The value is always stored and repaints the text. It is pushed to the list box only
            // in run mode, and ControlComboListForm applies it again whenever the list opens.
            get
            {
                return this._multiLine;
            }
            set
            {
                this._multiLine = value;
                if (ProjectInfo.IsInRunMode && m_ListForm != null && m_ListForm.ListBox != null)
                {
                    this.m_ListForm.ListBox.Multiline = this._multiLine;
                }

                this.Invalidate();
            }
        }

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "Control")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Legt die Hintergrundfarbe der Schaltfläche zum Öffnen der Auswahlliste fest")]
        public System.Drawing.Color BackColorButton
        {
            // Fill color of the arrow button, used by DrawClickButton through
            // CtrlPaint.DrawButton.
            get { return m_clrBackColorButton; }
            set
            {
                m_clrBackColorButton = value;
                this.Invalidate();
            }
        }
        private System.Drawing.Color m_clrBackColorButton = System.Drawing.SystemColors.Control;

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "ControlText"), 
        Description("Legt die Farbe des Pfeils auf der Schaltfläche zum Öffnen der Auswahlliste fest"), 
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color ForeColorButton
        {
            // Arrow color, used by both arrow-drawing methods while the control is enabled.
            get { return m_clrForeColorButton; }
            set
            {
                m_clrForeColorButton = value;
                this.Invalidate();
            }
        }
        private System.Drawing.Color m_clrForeColorButton = System.Drawing.SystemColors.ControlText;

        /// <summary>
        /// Gets or sets the background color of the currently selected item.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "Highlight"), Description("Legt die Hintergrundfarbe des markierten Listenelementes fest"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color BackColorSelected
        {
            // Passes through to the list box. No repaint is needed because the color shows only
            // inside the open list.
            get
            {
                return this.m_ListForm.ListBox.BackColorSelected;
            }
            set
            {
                m_ListForm.ListBox.BackColorSelected = value;
            }
        }

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "HighlightText"),
        Description("Legt die Schriftfarbe des markierten Listenelementes fest"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public System.Drawing.Color ForeColorSelected
        {
            get
            {
                // Passes through to the list box's selected-item text color.
                return this.m_ListForm.ListBox.ForeColorSelected;
            }
            set
            {
                m_ListForm.ListBox.ForeColorSelected = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance"), Description("Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden")]
        public ScrollBarProperties ScrollBarProperties
        {
            // The scrollbar settings live on the list box, and content serialization writes their
            // sub-properties.
            get
            {
                return m_ListForm.ListBox.ScrollBarProperties;
            }
            set
            {
                m_ListForm.ListBox.ScrollBarProperties = value;
            }
        }
        private Boolean ShouldSerializeScrollBarProperties()
        {
            return !this.m_ListForm.ListBox.Equals(new ScrollBarProperties());
        }

        [Description("Legt fest, ob der  im Textfeld dargestellte Text "
                   + "zurückgesetzt wird, wenn die 'SelectedIndex'-Eigenschaft den Wert -1 einnimmt")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public Boolean ClearText
        {
            get
            {
                // Applies when the selection becomes -1 in an editable combo: in the SelectedIndex
                // setter, in ListBox_SelectedIndexChanged and on Escape. Non-editable combos clear
                // their text regardless.
                return this.m_bClearText;
            }
            set
            {
                this.m_bClearText = value;
            }
        }
        private bool m_bClearText = true;

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // The value is copied to the edit box, whose TextChanged handler writes the same
            // string back into base.Text. The control then repaints for the hidden-edit-box case.
            set
            {
                base.Text = value;
                m_TextBox.Text = base.Text;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        [Category("Behavior"), Description("Legt fest, ob die Auswahlliste im Steuerelement modal sein soll")]
        public Boolean ShowListModal
        {
            get
            {
                return this.m_bShowListModal;
            }
            set
            {
                m_bShowListModal = value;
            }
        }


     

        
        /// <summary>
        /// Gets or sets a value indicating whether a focus rectangle is shown when it gets the focus.
        /// </summary>
        [Category("Appearance"), DefaultValue(false)]
        [Description("Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll")]
        public Boolean FocusRect
        {
            get
            {
                return this.m_bFocusRect;
            }
            // No repaint is triggered, so a change shows on the next paint.
            set
            {
                this.m_bFocusRect = value;
            }
        }

        /// <summary>
        /// Get the Scrollbar Properties
        /// </summary>
        [Browsable(false)]
        [Category("Appearance"), Description("Bestimmt das Aussehen der Bildlaufleisten")]
        public ScrollBarStyles ScrollBarStyle
        {
            // Read-only view of the list box's scrollbar style. It is serialized only when it
            // differs from Touch.
            get
            {
                return this.m_ListForm.ListBox.ScrollBarStyle;
            }
        }
        private Boolean ShouldSerializeScrollBarStyle()
        {
            return (! (this.m_ListForm.ListBox.ScrollBarStyle == ScrollBarStyles.Touch));
        }
       
       

        /// <summary>
        /// Gets or sets a value indicating whether the horizontal scrollbar is visible or not.
        /// </summary>
        [Description("Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public Boolean HorizontalScrollBar
        {
            get
            {
                return m_ListForm.ListBox.HorizontalScrollBar;
            }
            // Changes the drop-down height calculation in ControlComboListForm, which adds the
            // scrollbar size and the border width.
            set
            {
                m_ListForm.ListBox.HorizontalScrollBar = value;
                Invalidate();
            }
        }

  

        /// <summary>
        /// Derived from the edit box's ReadOnly flag. Setting it also shows or hides the edit box,
        /// so a non-editable combo has its text painted by OnPaint and answers to keys through
        /// OnKeyDown.
        /// </summary>
        [Description("Legt fest, ob das Textfeld "
                 + "des Steuerelementes editierbar ist")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public Boolean Editable
        {
            get
            {
                if (m_TextBox.ReadOnly == false)
                    return true;
                else
                    return false;
            }
            set
            {
                m_TextBox.Visible = value;

                if (value == true)
                    m_TextBox.ReadOnly = false;
                else
                    m_TextBox.ReadOnly = true;
            }
        }

        [DefaultValue(8)]
        [Category("Behavior")]
        [Description("Anzahl der maximal sichtbaren Listenelemente nach dem Öffnen der Auswahlliste")]
        public int MaxDropDownItems
        {
            get
            {
                return this.m_iMaxDropDownItems;
            }
            // Also sets the initial list height. For example, 8 items with an ItemHeight of 25
            // give 200. Values of zero or below give 100. OnPaint later resets ItemHeight to the
            // inner height, so this uses the height current at the time it is set.
            set
            {
                this.m_iMaxDropDownItems = value;

                if (m_iMaxDropDownItems > 0)
                    this.m_iDropDownWidth = value * m_ListForm.ListBox.ItemHeight;
                else
                    this.m_iDropDownWidth = 100;
                
                Invalidate();
            }
        }

        #region Item behavior

        /// <summary>
        /// The list box's item collection, serialized as content only when it holds at least one
        /// item.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        [Description("Auflistung der Listenelemente")]
        [DefaultValue(null)]
        public ListItemCollection Items
        {
            get
            {
                return this.m_ListForm.ListBox.Items;
            }
           
        }

        private Boolean ShouldSerializeItems()
        {
            if (m_ListForm.ListBox.Items.Count == 0)
                return false;
            else
                return true;
        }

        

        /// <summary>
        /// Hidden from the designer because OnPaint overwrites it with the combo's inner height on
        /// each paint.
        /// </summary>
        [DefaultValue(20)]
        [Category("Behavior")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück")]
        public int ItemHeight
        {
            get
            {
                return m_ListForm.ListBox.ItemHeight;
            }
            set
            {
                this.m_ListForm.ListBox.ItemHeight = value;
            }
        }

        /// <summary>
        /// Passes through to the list box's scrollbar thumb handling.
        /// </summary>
        [Description("Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder "
                 + "Positionierungszeiger erlaubt sind")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public Boolean ThumbActive
        {
            get
            {
                return this.m_ListForm.ListBox.ThumbActive;
            }
            set
            {
                this.m_ListForm.ListBox.ThumbActive = value;
            }
        }

        /// <summary>
        /// When set, opening the list keeps the full width instead of narrowing it by the button
        /// width.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n")]
        public Boolean ScrollAlwaysVisible
        {
            get
            {
                return this.m_ListForm.ListBox.ScrollAlwaysVisible;
            }
            set
            {
                this.m_ListForm.ListBox.ScrollAlwaysVisible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the alignment on both the list and the edit box. CalcTextBoxPosition reads the
        /// list's value to add the left margin.
        /// </summary>
        [Description("Legt die Textausrichtung der Listenelemente fest")]
        [DefaultValue(HorizontalAlignment.Left)]
        [Category("Appearance")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.m_ListForm.ListBox.TextAlign;
            }
            set
            {
                this.m_ListForm.ListBox.TextAlign = value;
                this.m_TextBox.TextAlign = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the way to select the items
        /// </summary>
        [DefaultValue(SelectionModes.One)]
        [Category("Behavior")]
        internal SelectionModes SelectionMode
        {
            // Internal because a combo must stay in single selection. OnEndInit forces
            // SelectionModes.One.
            get
            {
                return m_ListForm.ListBox.SelectionMode;
            }
            set
            {
                m_ListForm.ListBox.SelectionMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// In Manual mode, OnPaint also resolves texts starting with '@' through the language
        /// switching.
        /// </summary>
        [DefaultValue(ListBoxModes.Manual)]
        [Category("Behavior")]
        [Description("Gibt an, ob die Liste automatisch (aus den Texten der Sprachumschaltung) oder manuell (über die 'Add'-Methode der Items-Auflistung) mit Elementen gefüllt wird")]
        public ListBoxModes Mode
        {
            get
            {
                return m_ListForm.ListBox.Mode;
            }
            set
            {
                m_ListForm.ListBox.Mode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The process binding belongs to the list box. AttachItems and DetachItems act on it.
        /// </summary>
        [Category("MelveLor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Verbindung der Selektion im Steuerelement mit einem Prozesswert")]
        public MelveLor.DataAccess.StateItem VWItem
        {
            get
            {
                return this.m_ListForm.ListBox.VWItem;
            }
        }

        
        #endregion

        #region MelveLor properties

        /// <summary>
        /// Passes through to the list box, which uses it with TextGroup and TextPrefix to read item
        /// texts.
        /// </summary>
        [Category("Behavior")]
        [Description("Legt fest, wo die angegebenen Texte gesucht werden")]
        public TextTypes TextType
        {
            get
            {
                return this.m_ListForm.ListBox.TextType;
            }
            set
            {
                this.m_ListForm.ListBox.TextType = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Changing the group makes the list form raise TextGroupChanged, whose handler copies the
        /// selected text again.
        /// </summary>
        [Editor("MelveLor.LanguageSwitching.Design.TextGroupEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Behavior")]
        [Description("Angabe der Textgruppe zum Lesen von Texten aus der Sprachumschaltung")]
        [DefaultValue("")]
        public string TextGroup
        {
            get
            {
                return this.m_ListForm.ListBox.TextGroup;
            }
            set
            {
                this.m_ListForm.ListBox.TextGroup = value;
                this.Invalidate();
            }
        }
        
        /// <summary>
        /// Passes through to the list box as a filter inside the text group.
        /// </summary>
        [Editor("MelveLor.LanguageSwitching.Design.TextPrefixEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Behavior")]
        [Description("Filter für einen Textbereich innerhalb einer Gruppe")]
        [DefaultValue("")]
        public string TextPrefix
        {
            get
            {
                return this.m_ListForm.ListBox.TextPrefix;
            }
            set
            {
                this.m_ListForm.ListBox.TextPrefix = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Passes the sort mode through to the list box.
        /// </summary>
        [DefaultValue(SortModes.None)]
        [Category("Behavior")]
        [Description("Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen")]
        public SortModes Sorted
        {
            get
            {
                return this.m_ListForm.ListBox.Sorted;
            }
            set
            {
                this.m_ListForm.ListBox.Sorted = value;
            }
        }

        #endregion


        #region TouchKeyboard

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll")]
        public bool UseTouchKeyboard
        {
            // Turning it on forces Editable, which shows the edit box. Turning it off leaves
            // Editable as it was.
            get { return m_bUseTouchKeyboard; }
            set 
            {
                m_bUseTouchKeyboard = value;
                if (m_bUseTouchKeyboard)
                    Editable = true;
            }
        }

        #endregion //TouchKeyboard


        #region SelectedIndexChanged
        /// <summary>
        /// The selected index changed 
        /// </summary>
        [Category("Behavior")]
        [Description("Wird ausgelöst, wenn sich die Auswahl im Steuerelement ändert")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Suppressed while loading. Otherwise the current index is stored as the last index before
        /// subscribers are called, so later comparisons start from the index they saw.
        /// </summary>
        protected virtual void OnSelectedIndexChanged()
        {
            if (m_bLoading == true)
                return;

            this.m_ilastSelectedIndex = SelectedIndex;

            if (this.SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Some RaldeRen Extensions

        /// <summary>
        /// Stored both for the combo and for the list box, so both resolve the same font class, and
        /// the combo's font is updated at once.
        /// </summary>
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [Description("Bezug auf eine Fontklassendefinition aus der Projektdatenbank")]
        [DefaultValue("")]
        public string FontClass
        {
            get
            {
                return this.m_LocalizedFont.FontClass;
            }
            set
            {
                m_LocalizedFont.FontClass = value;
                this.m_ListForm.ListBox.FontClass = value;
                UpdateFont();
                this.Invalidate();
            }
        }

        private Boolean ShouldSerializeFont()
        {
            // The Font property is not serialized while a font class is set, because the font then
            // comes from the class.
            if (!string.IsNullOrEmpty(this.FontClass))
                return false;
            else
                return true;
        }

        private void UpdateFont()
        {
            // Only a non-empty class that resolves to a font replaces Font. Assigning Font runs
            // OnFontChanged, which passes it to the list and redoes the layout.
            if (m_LocalizedFont.FontClass != null && m_LocalizedFont.FontClass.Length != 0)
            {
                Font font = m_LocalizedFont.GetFont();

                if (font != null)
                {
                    this.Font = font;
                }
            }
        }

        private void m_Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
        {
            // Font classes can resolve differently per language, so a language switch updates the
            // font and repaints.
            UpdateFont();
            Invalidate();
        }

        #endregion

        private void ListBox_MouseUp(object sender, MouseEventArgs e)
        {
            // A mouse release in the list closes the popup. The selection itself has already
            // arrived through SelectedIndexChanged.
            this.myLostFocus();
            Invalidate();
        }

        /// <summary>
        /// Returns null when the list box index is -1 or beyond the items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Legt den Index des selektierten Listenelementes fest oder gibt ihn zurück")]
        [Browsable(false)]
        public ListItem SelectedItem
        {
            get
            {
                if (m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count && m_ListForm.ListBox.SelectedIndex > -1)
                    return m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex];
                else
                return null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Legt den Index des selektierten Listenelementes fest oder gibt ihn zurück")]
        [Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                return m_ListForm.ListBox.SelectedIndex;
            }
            set
            {
                // Ignored while loading, and when the value equals the list box's current index.
                // Otherwise the index is set and the text follows it: -1 clears the text of a
                // non-editable combo always, and of an editable one when ClearText is on. Any
                // other valid index copies its item's text. SelectedIndexChanged is raised when
                // the index actually moved, for example from 2 to -1.
                if (m_bLoading == true)
                    return;

                m_ilastSelectedIndex = m_ListForm.ListBox.SelectedIndex;

                if (m_ListForm.ListBox.SelectedIndex == value)
                    return;

                m_ListForm.ListBox.SelectedIndex = value;

                if (value == -1)
                {
                    if (Editable == true)
                    {
                        if (m_ilastSelectedIndex != -1 || m_ListForm.ListBox.SelectedIndex == -1)
                        {
                            if(m_bClearText)
                                Text = "";
                        }
                    }

                    if (this.Editable == false)
                        Text = "";
                }
                else
                {
                    // An index the list box did not accept, or one beyond the items, leaves the
                    // text unchanged.
                    if (m_ListForm.ListBox.SelectedIndex > -1 && m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count)
                        Text = m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex].Text;
                }

                if (m_ilastSelectedIndex != m_ListForm.ListBox.SelectedIndex)
                    OnSelectedIndexChanged();
            }
        }

        #endregion
                
        #region ComboBox Methoden
        /// <summary>
        /// Removes whole content
        /// </summary>
        public void RemoveSelected()
        {
            // Removes the selected items through the list box's DeleteSelection.
            this.m_ListForm.ListBox.DeleteSelection();
        }

        /// <summary>
        /// Clears selection
        /// </summary>
        public void ClearSelection()
        {
            // Clears only the list box's selection. The items stay.
            this.m_ListForm.ListBox.ClearSelected();
        }

        /// <summary>
        /// Clears whole content
        /// </summary>
        public void Clear()
        {
            // Empties the list box and resets the text and both tracked indexes to -1, so the next
            // selection is compared against no selection.
            this.m_ListForm.ListBox.RemoveAll();
            this.m_ListForm.ListBox.Clear();
            this.Text = "";
            this.m_iActSelect = -1;
            this.m_ilastSelectedIndex = -1;
            this.Invalidate();
        }

        private void Items_CollectionCleared(object sender, EventArgs e)
        {
            // Same reset as Clear, for when the item collection is emptied directly instead of
            // through Clear.
            this.Text = "";
            this.m_iActSelect = -1;
            this.m_ilastSelectedIndex = -1;
            this.Invalidate();
        }

        private void ListForm_EscapeOnComboListForm(object sender)
        {
            // Escape in the open list puts back the index stored in m_ilastSelectedIndex. If that
            // is -1, the text is cleared by the same rule as elsewhere, and then the list closes.
            m_ListForm.ListBox.SelectedIndex = m_ilastSelectedIndex;
            if (m_ilastSelectedIndex == -1)
            {
                if (!Editable)
                    Text = "";
                else if (m_bClearText)
                    Text = "";
            }

            this.myLostFocus();
            this.m_TextBox.Invalidate();
        }

        private void ListForm_EnterOnComboListForm(object sender)
        {
            // Enter in the list keeps the current selection and closes.
            this.myLostFocus();
            this.Invalidate();
        }
                
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Writes base.Text directly, so the Text override, which writes into the edit box, is
            // not entered again from the edit box's own change.
            base.Text = this.m_TextBox.Text;
        }

        private void ListForm_TextGroupChanged(object sender, EventArgs e)
        {
            // After the item texts are reloaded, the selected item's new text is shown, or the
            // text is cleared when nothing valid is selected. SelectedIndexChanged is raised only
            // when the index differs from the last one seen.
            int iAct = this.m_ListForm.ListBox.SelectedIndex;

            if (iAct > -1 && iAct < m_ListForm.ListBox.Items.Count)
            {
                this.Text = m_ListForm.ListBox.Items[iAct].Text;
                
            }
            else 
                this.Text = "";

            if (m_ilastSelectedIndex != m_ListForm.ListBox.SelectedIndex)
            {
                m_ilastSelectedIndex = m_ListForm.ListBox.SelectedIndex;
                this.OnSelectedIndexChanged();
            }
        }
        
        private void ListForm_CloseComboListForm2(object sender, EventArgs e)
        {
            // A second close request from the popup, handled like the others.
            myLostFocus();
            Invalidate();
        }


        /// <summary>
        /// Beginnt die Aktualisierung und  hindert das System im EndUpdate-Eintrag, in der Liste zu zeichnen
        /// </summary>
        /// <remarks>
        /// <para>
        /// Verhindert funktionsbedingtes Flackern beim Einfügen von vielen Einträgen mit der 'Add'-Methode der Auflistung. 
        /// EndUpdate anspringen, um das Zeichnen wieder zu aktivieren.
        /// </para>
        /// </remarks> 
        public void BeginUpdate()
        {
            // Suspends drawing of the list while many items are added. Each call should be
            // followed by EndUpdate.
            this.m_ListForm.ListBox.BeginUpdate();
        }
        /// <summary>
        /// Beendet die Aktualierung der Liste/ aktiviert das Zeichnen der Liste 
        /// </summary>
        public void EndUpdate()
        {
            // Resumes list drawing and also repaints the combo, since its text may depend on the
            // new items.
            this.m_ListForm.ListBox.EndUpdate();
            this.Invalidate();
        }
 
        #endregion


        #region Implemented MelveLorEvents
        public override Type[] GetSupportedEventAgents()
        {
            // Two event agent types are offered: input-control events and process-value events.
            Type[] types = new Type[] {
                typeof(InputControlEventAgent),
                typeof(StateItemEventAgent)};


            return types;

        }

        public override string GetDefaultEvent()
        {
            // The process-value Change event is reported as the default, although the designer
            // attribute on the class names SelectedIndexChanged.
            return "Change";
        }

        public override void AttachItems()
        {
            // The base items are attached first. The list box's binding is attached only if it is
            // not attached yet, so it is never attached twice.
            base.AttachItems();

            if (!this.m_ListForm.ListBox.VWItem.IsAttached)
            {
                m_ListForm.ListBox.AttachItems();
            }
        }

        /// <summary>
        /// Detach Prozessvariablen von den Items 
        /// </summary>
        public override void DetachItems()
        {
            // The mirror image of AttachItems: base first, then the list box's binding only while
            // it is attached.
            base.DetachItems();

            if (this.m_ListForm.ListBox.VWItem.IsAttached)
            {
                m_ListForm.ListBox.DetachItems();
            }
        }
        #endregion

    
    }

}
