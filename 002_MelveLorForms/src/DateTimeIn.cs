/*
 * Provides a Windows Forms input control that shows a date/time value as a row of small labels,
 * one for each field of a localized format pattern, with separator labels between them and
 * optional arrow and confirm buttons. A paint flagged for recalculation fills the label texts from
 * m_DateTime, places the buttons, and then lays out and aligns the labels; later paints only
 * refresh the texts. Keys, buttons and clicks select a field and change m_DateTime through
 * ProcessKey or DirectNumberInput. With EditControl false, each step writes the bound process item
 * at once and raises Change; with it true, up/down steps stay in m_DateTime until Enter or
 * StopEdit, which raise VerifyEditValue first. Item changes flow back through VWItem_Change unless
 * _userInput marks an edit in progress.
 */
namespace MelveLor.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Reflection;
    using System.Xml.XPath;

    using MelveLor.DataAccess;
    using MelveLor.LanguageSwitching;
    using VWForms = MelveLor.Forms.Internals;

    /// <summary>   
    /// Steuerelement, dass die Eingabe von (sprachabhängig) formatierten Eingaben von Datums-/Zeitwerten ermöglicht
    /// </summary>    
    [Designer("MelveLor.Forms.Design.DateTimeInDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [DefaultEvent("Change")]
    [Description("Steuerelement, dass die Eingabe von (sprachabhängig) formatierten Eingaben von Datums-/Zeitwerten ermöglicht")]
    public class DateTimeIn : VWForms.ControlBase
    {

        #region designer entities

        /// <summary>
        /// Designer component container, created in InitializeComponent and disposed in Dispose
        /// only when disposing is true.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region private entities    

        /// <summary>
        /// Set by FillLabels when FormatTime contains "Name" after its first character.
        /// </summary>
        private bool m_bNamed;

        /// <summary>
        /// Button visibility flags read by SetButtonPositions on each layout pass; their property
        /// setters also flag a recalculation.
        /// </summary>
        private bool m_bShowEnter = false;
        private bool m_bShowLeftRight = false;
        /// <summary>
        /// Set by IsInputKey for digit and separator keys just before OnKeyDown handles the same
        /// key; OnKeyDown uses it to choose between number entry and navigation.
        /// </summary>
        private bool m_bKeyDateInput = false;
        /// <summary>
        /// While true, OnChangedByEditing forwards item changes even though _userInput is set;
        /// ProcessKey sets it around item writes.
        /// </summary>
        private bool _onEnter = false;
        /// <summary>
        /// True while the user is typing or stepping a value; VWItem_Change then ignores incoming
        /// item values, so they do not overwrite the half-edited display. It is cleared after item
        /// writes, for key code 27 in IsInputKey, after the Enter button and on focus loss.
        /// </summary>
        private bool _userInput = false;
        /// <summary>
        /// True when the localized pattern has an 's' after its first character; decides whether
        /// the minute label is followed by the minute/second separator.
        /// </summary>
        private bool m_bSecoundsVisible = false;

        /// <summary>
        /// Arrangement of the left/right pair; Vertical stacks both in one half-height column when
        /// buttons are on the right.
        /// </summary>
        private DateTimeInButtonStyle m_enumLeftRightStyle = DateTimeInButtonStyle.Horizontal;

        /// <summary>
        /// Largest 1-based Index given to a visible field label in the last layout; SelectBack and
        /// SelectNext wrap around it. HideAllLabels resets it to 0.
        /// </summary>
        private int m_iHighestIndex = 0;

        /// <summary>
        /// Alignment of the label row; SetInputRectangle uses its top/middle/bottom part for Y, and
        /// ReplaceLabels uses its left/center/right part for the horizontal shift.
        /// </summary>
        private ContentAlignment m_TextAlign = ContentAlignment.MiddleCenter;

        /// <summary>
        /// The border is drawn first in OnPaint and shrinks the paint rectangle by its width.
        /// </summary>
        private ControlBorder m_Border = new ControlBorder();

        /// <summary>
        /// Right puts the buttons in a strip at the right edge; Bottom puts them in the lower half
        /// and leaves the upper half to the labels.
        /// </summary>
        private DateTimeInButtonPositions m_ButtonPosition = DateTimeInButtonPositions.Right;

        #endregion

        #region ControlPannel Label Items

        /// <summary>
        /// Field labels, one per kind of pattern token. Each type is fixed at construction and lets
        /// selection and key handling tell the fields apart; only labels whose token occurs in the
        /// pattern become visible.
        /// </summary>
        private DateTimeLabel lblDay = new DateTimeLabel(LabelTypes.Day);
        private DateTimeLabel lblMonth = new DateTimeLabel(LabelTypes.Month);
        private DateTimeLabel lblYear = new DateTimeLabel(LabelTypes.Year);
        private DateTimeLabel lblHour = new DateTimeLabel(LabelTypes.Hour);
        private DateTimeLabel lblMinute = new DateTimeLabel(LabelTypes.Minute);
        private DateTimeLabel lblSecond = new DateTimeLabel(LabelTypes.Second);
        private DateTimeLabel lblMilli = new DateTimeLabel(LabelTypes.Milli);
        private DateTimeLabel lblDayName = new DateTimeLabel(LabelTypes.DayName);
        private DateTimeLabel lblMonthName = new DateTimeLabel(LabelTypes.MonthName);
        private DateTimeLabel lblAMPM = new DateTimeLabel(LabelTypes.AMPM);
        /// <summary>
        /// Separator labels that SetLabelPositions places after a field. They never get an Index,
        /// so field navigation skips them, and they get no click handler.
        /// </summary>
        private DateTimeLabel lblSpaceDayName = new DateTimeLabel(LabelTypes.NameSep);
        private DateTimeLabel lblSpaceMonthName = new DateTimeLabel(LabelTypes.Space);
        private DateTimeLabel lblSpaceDate = new DateTimeLabel(LabelTypes.Space);
        private DateTimeLabel lblSpaceTime = new DateTimeLabel(LabelTypes.Space);
        private DateTimeLabel lblSpaceAMPM = new DateTimeLabel(LabelTypes.Space);
        private DateTimeLabel lbldotDayMonth = new DateTimeLabel(LabelTypes.DateSep);
        private DateTimeLabel lbldotMonthYear = new DateTimeLabel(LabelTypes.DateSep);
        private DateTimeLabel lbldotYear = new DateTimeLabel(LabelTypes.DateSep);
        private DateTimeLabel lbldotHourMinute = new DateTimeLabel(LabelTypes.TimeSep);
        private DateTimeLabel lbldotMinuteSecond = new DateTimeLabel(LabelTypes.TimeSep);
        private DateTimeLabel lbldotSecondMilli = new DateTimeLabel(LabelTypes.MilliSep);

        #endregion

        #region ControlPannel Button Items

        /// <summary>
        /// The number passed to each button selects the glyph its OnPaint draws: 1 up, 2 down, 3
        /// left, 4 right, 5 enter.
        /// </summary>
        private DateTimeInCommandButton m_btUp = new DateTimeInCommandButton(1);
        private DateTimeInCommandButton m_btDown = new DateTimeInCommandButton(2);
        private DateTimeInCommandButton m_btLeft = new DateTimeInCommandButton(3);
        private DateTimeInCommandButton m_btRight = new DateTimeInCommandButton(4);
        private DateTimeInCommandButton m_btEnter = new DateTimeInCommandButton(5);

        #endregion

        /// <summary>
        /// Value currently shown and edited; every step and digit entry changes this first.
        /// </summary>
        private DateTime m_DateTime = DateTime.Now;

        /// <summary>
        /// Last confirmed value, returned by Value and restored on cancel; it is set to m_DateTime
        /// whenever Change is raised.
        /// </summary>
        private DateTime m_editableDateTime = DateTime.Now;

        /// <summary>
        /// Format object owned by the control: its PropertyChanged triggers a relayout, and it is
        /// disposed in Dispose and when the DateTimeFormat property replaces it.
        /// </summary>
        private DateTimeFormat m_DateTimeFormat = new DateTimeFormat();        

        /// <summary>
        /// Its Tick handler only repaints the control.
        /// </summary>
        private Timer m_Timer = new Timer();

        /// <summary>
        /// Set whenever size, font, format, buttons, alignment, enabled state or language change;
        /// the next paint redoes the layout and clears it.
        /// </summary>
        private bool m_bRecalculate = true;
        /// <summary>
        /// Refreshed by FillLabels on every enabled paint from FormatDate and FormatTime;
        /// m_bLongTime decides between "AM"/"PM" and "A"/"P".
        /// </summary>
        private bool m_bLongDate = true;
        private bool m_bLongTime = true;
        /// <summary>
        /// True keeps up/down steps local until confirmation; false reports every step at once.
        /// </summary>
        private bool m_bEditControl = true;
        /// <summary>
        /// Up/down buttons are shown by default, left/right and Enter are not.
        /// </summary>
        private bool m_bShowUpDown = true;

        private DateTimeInButtonStyle m_enumUpDownStyle = DateTimeInButtonStyle.Vertical;

        /// <summary>
        /// Colors applied to every command button by SetButtonForeColor and SetButtonBackColor.
        /// </summary>
        private Color m_ForeColorButton = SystemColors.ControlText;
        private Color m_BackColorButton = SystemColors.Control;

        /// <summary>
        /// Fraction of the control height used as button width when buttons are on the right; the
        /// setter accepts only values above 0 and up to 1.
        /// </summary>
        private double m_dblButtonWidth = 1;

        /// <summary>
        /// Replaced with the new LCID on each language change.
        /// </summary>
        private int m_iLCID = 1031;
        /// <summary>
        /// Right end X of the label row from the last SetLabelPositions call; ReplaceLabels
        /// compares it with the input width.
        /// </summary>
        private int m_iLabelWidth = 50;

        /// <summary>
        /// LocalizedFont
        /// </summary>
        protected LocalizedFont m_LocalizedFont = new LocalizedFont();

        /// <summary>
        /// Source of LanguageChange events; unhooked and disposed in Dispose.
        /// </summary>
        Localization m_Localization = new Localization();

        /// <summary>
        /// Process-data item bound to the control; attached in OnEndInit or AttachItems and
        /// disposed with the control.
        /// </summary>
        Item m_VWItem = new Item();

        /// <summary>
        /// m_rcInput is the row the labels sit in, and m_rcButtonRegion the area the buttons take;
        /// SetButton widens the latter with each placed button.
        /// </summary>
        Rectangle m_rcInput = new Rectangle(0, 0, 0, 0);
        Rectangle m_rcButtonRegion = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Defaults until SetLabelPositions reads the character after the day/month and hour/minute
        /// tokens; FillLabels(true) copies them into the separator labels.
        /// </summary>
        private char dateSeperator = '.';
        private char timeSeperator = ':';

        public DateTimeIn()
        {
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer paints everything in OnPaint
            // through an off-screen buffer; ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.UserPaint,true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);			
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
            
            m_bRecalculate = true;
            
            // Labels are added before buttons; every later foreach over Controls meets the labels
            // in the order AddLabelControls added them.
            AddLabelControls();
            AddButtonControls();

            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            
            // Any change in the format object flags a relayout and repaints.
            m_DateTimeFormat.PropertyChanged += new EventHandler(DateTimeFormat_PropertyChanged);

            m_Localization.LanguageChange +=new LanguageChangeHandler(m_Localization_LanguageChange);
                        
            m_enumUpDownStyle = DateTimeInButtonStyle.Vertical;
            m_enumLeftRightStyle = DateTimeInButtonStyle.Horizontal;

            // Both values start at the same instant, so Value and EditableValue agree until the
            // first edit.
            m_DateTime = DateTime.Now;
            m_editableDateTime = m_DateTime;

            m_Timer.Tick += new EventHandler(Timer_Tick);
         
            // Only field labels get the click handler; separator labels stay disabled.
            AttachLabelEvents();
            // No label has the type None, so this clears every selection and applies the normal
            // colors.
            selectLabel(LabelTypes.None);

            m_DateTimeMin = DateTime.MinValue;
            m_DateTimeMax = DateTime.MaxValue;
            m_TextAlign = ContentAlignment.MiddleCenter;
        }

        #region Private Functions

        private void DetachLabelEvents()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            lblDayName.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblMonthName.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblDay.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblMonth.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblYear.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblHour.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblMinute.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblSecond.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblAMPM.MouseDown -= new MouseEventHandler(Label_MouseDown);
            lblMilli.MouseDown -= new MouseEventHandler(Label_MouseDown);
        }

        private void AttachLabelEvents()
        {
            lblDayName.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblMonthName.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblDay.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblMonth.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblYear.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblHour.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblMinute.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblSecond.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblAMPM.MouseDown += new MouseEventHandler(Label_MouseDown);
            lblMilli.MouseDown += new MouseEventHandler(Label_MouseDown);
        }

        private void AddButtonControls()
        {
            m_btUp.BackColor = BackColorButton;
            m_btDown.BackColor = BackColorButton;
            m_btLeft.BackColor = BackColorButton;
            m_btRight.BackColor = BackColorButton;
            m_btEnter.BackColor = BackColorButton;

            // Zero size and hidden until SetButtonPositions sizes and shows the enabled ones.
            m_btUp.Size = new Size(0, 0);
            m_btDown.Size = new Size(0, 0);
            m_btLeft.Size = new Size(0, 0);
            m_btRight.Size = new Size(0, 0);
            m_btEnter.Size = new Size(0, 0);

            Controls.Add(m_btUp);
            Controls.Add(m_btDown);
            Controls.Add(m_btLeft);
            Controls.Add(m_btRight);
            Controls.Add(m_btEnter);

            // Up and down steps come from the MouseDown handlers hooked in AttachTimer; their
            // Click handlers have empty bodies.
            m_btUp.Click += new EventHandler(btUp_Click);
            m_btDown.Click += new EventHandler(btDown_Click);
            m_btLeft.Click += new EventHandler(btLeft_Click);
            m_btRight.Click += new EventHandler(btRight_Click);
            m_btEnter.Click += new EventHandler(btEnter_Click);

            m_btUp.Visible = false;
            m_btDown.Visible = false;
            m_btLeft.Visible = false;
            m_btRight.Visible = false;
            m_btEnter.Visible = false;
        }

        private void AddLabelControls()
        {
            // This order is the order in which every loop over Controls meets the labels, so it
            // decides which label SelectFirstVisibleLabel and the type searches find first.
            SmallLabelAdd(lblDayName);
            SmallLabelAdd(lblMonthName);
            SmallLabelAdd(lblDay);
            SmallLabelAdd(lblMonth);
            SmallLabelAdd(lblYear);
            SmallLabelAdd(lblHour);
            SmallLabelAdd(lblMinute);
            SmallLabelAdd(lblSecond);
            SmallLabelAdd(lblMilli);
            SmallLabelAdd(lblAMPM);
            SmallLabelAdd(lblSpaceDayName);
            SmallLabelAdd(lblSpaceMonthName);
            SmallLabelAdd(lblSpaceDate);
            SmallLabelAdd(lblSpaceTime);
            SmallLabelAdd(lblSpaceAMPM);
            SmallLabelAdd(lbldotDayMonth);
            SmallLabelAdd(lbldotMonthYear);
            SmallLabelAdd(lbldotHourMinute);
            SmallLabelAdd(lbldotMinuteSecond);
            SmallLabelAdd(lbldotSecondMilli);
            SmallLabelAdd(lbldotYear);
        }

        private void RemoveDateTimeLabels()
        {
            // Handlers are detached before removal; after the Dispose calls the label fields still
            // refer to the disposed controls.
            DetachLabelEvents();

            Controls.Remove(lblDayName);
            Controls.Remove(lblMonthName);
            Controls.Remove(lblDay);
            Controls.Remove(lblMonth);
            Controls.Remove(lblYear);
            Controls.Remove(lblHour);
            Controls.Remove(lblMinute);
            Controls.Remove(lblSecond);
            Controls.Remove(lblMilli);
            Controls.Remove(lblAMPM);
            Controls.Remove(lblSpaceDayName);
            Controls.Remove(lblSpaceMonthName);
            Controls.Remove(lblSpaceDate);
            Controls.Remove(lblSpaceTime);
            Controls.Remove(lblSpaceAMPM);
            Controls.Remove(lbldotDayMonth);
            Controls.Remove(lbldotMonthYear);
            Controls.Remove(lbldotHourMinute);
            Controls.Remove(lbldotMinuteSecond);
            Controls.Remove(lbldotSecondMilli);
            Controls.Remove(lbldotYear);

            lblDayName.Dispose();
            lblMonthName.Dispose();
            lblDay.Dispose();
            lblMonth.Dispose();
            lblYear.Dispose();
            lblHour.Dispose();
            lblMinute.Dispose();
            lblSecond.Dispose();
            lblMilli.Dispose();
            lblAMPM.Dispose();
            lblSpaceDayName.Dispose();
            lblSpaceMonthName.Dispose();
            lblSpaceDate.Dispose();
            lblSpaceTime.Dispose();
            lblSpaceAMPM.Dispose();
            lbldotDayMonth.Dispose();
            lbldotMonthYear.Dispose();
            lbldotHourMinute.Dispose();
            lbldotMinuteSecond.Dispose();
            lbldotSecondMilli.Dispose();
            lbldotYear.Dispose();
        }

        private void RemoveCommandButtons()
        {
            // Unhooks, removes and disposes the five buttons; the fields keep referring to the
            // disposed buttons.
            m_btUp.Click -= new EventHandler(btUp_Click);
            m_btDown.Click -= new EventHandler(btDown_Click);
            m_btLeft.Click -= new EventHandler(btLeft_Click);
            m_btRight.Click -= new EventHandler(btRight_Click);
            m_btEnter.Click -= new EventHandler(btEnter_Click);

            Controls.Remove(m_btUp);
            Controls.Remove(m_btDown);
            Controls.Remove(m_btLeft);
            Controls.Remove(m_btRight);
            Controls.Remove(m_btEnter);

            m_btUp.Dispose();
            m_btDown.Dispose();
            m_btLeft.Dispose();
            m_btRight.Dispose();
            m_btEnter.Dispose();
        }

        private void SmallLabelAdd(Control lbl)
        {
            // Labels start disabled and gray; LabelEnable on each enabled paint sets Enabled and
            // the colors from the control's own state.
            Controls.Add(lbl);
            lbl.Enabled = false;
            lbl.ForeColor = SystemColors.GrayText;
            lbl.BackColor = SystemColors.Control;
        }

        #endregion

        #region Overrrides

        /// <summary>
        /// Clean up any used resources.
        /// </summary>
        /// <param name="disposing">
        /// true, if it is disposing managed entities too.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // DetachTimer unhooks the button and repeat-timer handlers and disposes both repeat
            // timers before the rest is torn down.
            DetachTimer();
            
            m_Localization.LanguageChange -= new LanguageChangeHandler(m_Localization_LanguageChange);
            m_Localization.Dispose();

            // Detaches the item's Change handler, detaches the item and disposes it.
            DisposeItem();   
    
            m_Timer.Tick -= new EventHandler(Timer_Tick);

            // The DateTimeFormat setter accepts null, so the field may be empty here.
            if (m_DateTimeFormat != null)
            {
                m_DateTimeFormat.PropertyChanged -= new EventHandler(DateTimeFormat_PropertyChanged);
                m_DateTimeFormat.Dispose();                
            }
            
            m_Timer.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Reflects the OnBeginInit event
        /// </summary>
        protected override void OnBeginInit()
        {
            base.OnBeginInit();
        }

        /// <summary>
        /// Reflects the OnEndInit event
        /// </summary>
        protected override void OnEndInit()
        {
            // The base runs first; the item is attached only afterwards, once all initialization
            // properties are assigned.
            base.OnEndInit();

            // Attaches now or leaves it to a later AttachItems call, depending on the hosting
            // form.
            AttachItemLogic();   

            AttachTimer();

            // FontClass assignments skip UpdateFont while m_bLoading is set, so the font class is
            // applied here at the end of initialization.
            selectLabel(LabelTypes.None);
            UpdateFont();
        }

        private void AttachItemLogic()
        {
            Form form = this.FindForm();

            // Forms implementing IVariableActivator decide the timing: the item attaches here only
            // for activation on load or an already visible form, otherwise AttachItems attaches it
            // later. Without that interface, or with no form yet, the item attaches at once.
            if (form != null && form is IVariableActivator)
            {
                if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad ||
                    form.Visible == true)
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
        /// Implements the painting functionality.
        /// </summary>
        /// <param name="pe">
        /// Supplies the painting event arguments.
        /// </param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics pG = pe.Graphics;
            Rectangle rcInMain = new Rectangle(0, 0, Width, Height);

            //Choose and draw border, change rectangle according to border type
            m_Border.DrawBorder(pG, ref rcInMain);

            //Fill background rectangle
            SolidBrush hBrush = new SolidBrush(this.BackColor);
            // m_bUseBlinkColor and m_Blink are inherited; while the blink flag is set and the
            // control is enabled, the background uses the blink color.
            if (m_bUseBlinkColor == true && Enabled)
                hBrush.Color = m_Blink.BlinkColor;

            pG.FillRectangle(hBrush, rcInMain);
            hBrush.Dispose();

            // Disabled: labels stay hidden and DrawAsString draws the whole value as one gray
            // string; the layout is still computed so m_rcInput is ready for it.
            if (!Enabled)
            {
                //Fill background rectangle
                Color ColorBackGnd = this.BackColor;
                // A disabled control with the default window background is painted in the system
                // control color instead.
                if (!this.Enabled && this.BackColor == System.Drawing.SystemColors.Window)
                    ColorBackGnd = System.Drawing.SystemColors.Control;
                SolidBrush hBrush2 = new SolidBrush(ColorBackGnd);
                pG.FillRectangle(hBrush2, rcInMain);
                hBrush2.Dispose();

                if (m_bRecalculate == true)
                {
                    m_rcInput = rcInMain;
                    SetButtonPositions(pG, ref rcInMain);
                    
                    // With buttons on the right, the input row is what remains after
                    // SetButtonPositions shrank rcInMain; with buttons at the bottom it is the top
                    // half of the unshrunk rectangle.
                    if (m_ButtonPosition == DateTimeInButtonPositions.Right)
                        m_rcInput = rcInMain;
                    else
                        m_rcInput.Height /= 2;

                    m_iHighestIndex = 0;
                    SetInputRectangle(pG, rcInMain);                   
                    m_bRecalculate = false;
                }
                DrawAsString(pG, m_rcInput);                
                return;
            }
            // Field texts are refreshed from m_DateTime on every enabled paint; separators keep
            // their text because reInit is false.
            FillLabels(false);
            if (m_bRecalculate == true)
            {
                // Order matters: texts first, then the buttons cut their space, then the row's Y,
                // then each label is sized to its text, placed left to right, and finally the row
                // is shifted for alignment, which needs the total width.
                FillLabels(true);
                m_rcInput = rcInMain;
                SetButtonPositions(pG, ref rcInMain);
                if(m_ButtonPosition == DateTimeInButtonPositions.Right)              
                    m_rcInput = rcInMain;                
                else                
                    m_rcInput.Height /= 2;
                
                m_iHighestIndex = 0;
                SetInputRectangle(pG, rcInMain);
                SetForEachLabel(pG);                
                m_iLabelWidth = SetLabelPositions(pG);
                ReplaceLabels(pG, m_iLabelWidth);
                // After a relayout no field is selected; a click, focus or arrow key selects one
                // again.
                selectLabel(LabelTypes.None);
                m_bRecalculate = false;
            }

            // Reapplies enabled state and selection colors to every label on each enabled paint.
            LabelEnable();

            base.OnPaint(pe);
        }

        private void DrawAsString(Graphics g, Rectangle rcBounds)
        {
            // HideAllLabels also zeroes every Index, so field navigation has nothing to select
            // until a later enabled paint lays out again.
            HideAllLabels();
            string text;
            text = m_DateTimeFormat.FormatDateTime(m_DateTime);
            ContentAlign ctAlign = ContentAlign.MiddleCenter;

            // Only the three middle alignments map; any other TextAlign draws centered.
            switch (TextAlign)
            {
                case ContentAlignment.MiddleCenter :                    
                    ctAlign = ContentAlign.MiddleCenter;
                break;

                case ContentAlignment.MiddleLeft :
                    ctAlign = ContentAlign.MiddleLeft;
                break;

                case ContentAlignment.MiddleRight :
                    ctAlign = ContentAlign.MiddleRight;
                break;
            }

            Font ft = this.Font;
            // The string is always drawn in gray, whatever ForeColor is.
            Color cr = SystemColors.GrayText;
            MelveLor.Forms.Internals.CtrlPaint.DrawText(g, text, ft, cr, rcBounds, ctAlign);            
        }

        /// <summary>
        /// Places one button inside rcBounds and shrinks rcBounds by the space it took, so
        /// successive calls fill from the right edge leftwards (Right) or from the left edge
        /// rightwards (Bottom).
        /// </summary>
        private void SetButton(CommandButton btn, ref Rectangle rcBounds, int iButtonSize)
        {
            if (m_ButtonPosition == DateTimeInButtonPositions.Right)
            {
                // With vertical styles the second button of a pair is placed together with the
                // first, so a direct call for it returns without change.
                if (m_enumUpDownStyle == DateTimeInButtonStyle.Vertical && btn == m_btDown)
                    return;
                
                if (m_enumLeftRightStyle == DateTimeInButtonStyle.Vertical && btn == m_btRight)
                    return;
                

                // Vertical up/down: both buttons share one column half the height wide; a height
                // of 24 gives two 12 by 12 buttons stacked, and the input loses 12 pixels.
                if (m_enumUpDownStyle == DateTimeInButtonStyle.Vertical && btn == m_btUp)
                {
                    m_btUp.Height = rcBounds.Height / 2;
                    m_btUp.Top = rcBounds.Top;
                    m_btUp.Left = rcBounds.Right - rcBounds.Height / 2;
                    m_btUp.Width = rcBounds.Height / 2;
                    m_btUp.Visible = true;
                    m_btUp.BringToFront();
                    m_btUp.FocusOnClick = false;

                    m_btDown.Height = m_btUp.Height;
                    m_btDown.Top = m_btUp.Bottom;
                    m_btDown.Left = m_btUp.Left;
                    m_btDown.Width = rcBounds.Height / 2;
                    m_btDown.Visible = true;
                    m_btDown.BringToFront();
                    m_btDown.FocusOnClick = false;

                    rcBounds.Width -= rcBounds.Height / 2;
                    m_rcButtonRegion.X = m_btUp.Left;
                    m_rcButtonRegion.Width += rcBounds.Height / 2;
                    return;
                }

                // Vertical left/right follows the same scheme: left on top, right below, in one
                // column half the height wide.
                if (m_enumLeftRightStyle == DateTimeInButtonStyle.Vertical && btn == m_btLeft)
                {
                    m_btLeft.Height = rcBounds.Height / 2;
                    m_btLeft.Top = rcBounds.Top;
                    m_btLeft.Left = rcBounds.Right - rcBounds.Height / 2;
                    m_btLeft.Width = rcBounds.Height / 2;
                    m_btLeft.Visible = true;
                    m_btLeft.BringToFront();
                    m_btLeft.FocusOnClick = false;

                    m_btRight.Height = m_btLeft.Height;
                    m_btRight.Top = m_btLeft.Bottom;
                    m_btRight.Left = m_btLeft.Left;
                    m_btRight.Width = rcBounds.Height / 2;
                    m_btRight.Visible = true;
                    m_btRight.BringToFront();
                    m_btRight.FocusOnClick = false;
                    
                    rcBounds.Width -= rcBounds.Height / 2;
                    m_rcButtonRegion.X = m_btLeft.Left;
                    m_rcButtonRegion.Width += rcBounds.Height / 2;
                    return;
                }

                // Horizontal or Enter: full height and iButtonSize wide at the current right edge;
                // a height of 24 with ButtonWidth 0.5 gives a 12-pixel button.
                btn.Height = rcBounds.Height;
                btn.Top = rcBounds.Top;
                btn.Left = rcBounds.Right - iButtonSize;                
                btn.Width = iButtonSize;
                btn.Visible = true;
                btn.BringToFront();
                btn.FocusOnClick = false;
                    
                rcBounds.Width -= iButtonSize;
                m_rcButtonRegion.X = btn.Left;
                m_rcButtonRegion.Width += iButtonSize;
                return;
            }

            // Bottom: each button takes the lower half of the area, clipped in width when less
            // space remains than iButtonSize.
            btn.Height = rcBounds.Height / 2;
            btn.Top = rcBounds.Top + rcBounds.Height / 2;
            btn.Left = rcBounds.Left;
            
            if (rcBounds.Width < iButtonSize)
                btn.Width = rcBounds.Width;
            else
                btn.Width = iButtonSize;
            btn.Visible = true;
            btn.BringToFront();
            btn.FocusOnClick = false;
            
            // The next bottom button starts iButtonSize further right.
            rcBounds.X += iButtonSize;
            rcBounds.Width -= iButtonSize;
            m_rcButtonRegion.Width += btn.Size.Width;
        }

        private void SetButtonPositions(Graphics g, ref Rectangle rcBounds)
        {
            // The button region starts as the whole area; SetButton moves its X and adds each
            // placed width.
            m_rcButtonRegion = rcBounds;
            // Right: buttons are ButtonWidth times the height wide, so a 24-pixel high control at
            // 1.0 gets 24-pixel buttons.
            int size = (int)(m_rcButtonRegion.Height * m_dblButtonWidth);
            // Bottom: the width is split evenly among the shown buttons plus one pixel. For width
            // 200: both pairs and Enter give 200/5+1 = 41, both pairs alone 51, one pair with
            // Enter 67, one pair alone 101, Enter alone the full 200.
            if (m_ButtonPosition == DateTimeInButtonPositions.Bottom)
            {
                size = m_rcButtonRegion.Width;
                if (m_bShowLeftRight == true || m_bShowUpDown == true)
                    if (m_bShowEnter == false)
                        size = (m_rcButtonRegion.Width / 2) + 1;
                if (m_bShowLeftRight == true || m_bShowUpDown == true)
                    if (m_bShowEnter == true)
                        size = (m_rcButtonRegion.Width / 3) + 1;
                if (m_bShowLeftRight == true && m_bShowUpDown == true && m_bShowEnter == false)
                    size = (m_rcButtonRegion.Width / 4) + 1;
                if (m_bShowLeftRight == true && m_bShowUpDown == true && m_bShowEnter == true)
                    size = (m_rcButtonRegion.Width / 5) + 1;
            }

            // All buttons are hidden first; only those SetButton places become visible again.
            m_btRight.Visible = false;
            m_btLeft.Visible = false;
            m_btDown.Visible = false;
            m_btUp.Visible = false;
            m_btEnter.Visible = false;

            if (m_ButtonPosition == DateTimeInButtonPositions.Right)
            {
                // Reading from the right edge the result is Enter, then Up and Down, then Right
                // and Left.
                if (m_bShowEnter == true)
                {
                    SetButton(m_btEnter, ref rcBounds, size);
                }

                if (m_bShowUpDown == true)
                {
                    // With the vertical style only m_btUp is passed; SetButton places m_btDown
                    // beneath it.
                    if (m_enumUpDownStyle == DateTimeInButtonStyle.Vertical && m_ButtonPosition == DateTimeInButtonPositions.Right)
                    {
                        SetButton(m_btUp, ref rcBounds, size);
                    }
                    else
                    {
                        SetButton(m_btUp, ref rcBounds, size);
                        SetButton(m_btDown, ref rcBounds, size);
                    }
                }                

                if (m_bShowLeftRight == true)
                {
                    SetButton(m_btRight, ref rcBounds, size);
                    SetButton(m_btLeft, ref rcBounds, size);
                }
            }
            else
            {
                // Reading from the left edge the result is Left, Right, Down, Up, Enter.
                if (m_bShowLeftRight == true)
                {
                    SetButton(m_btLeft, ref rcBounds, size);
                    SetButton(m_btRight, ref rcBounds, size);
                }
                if (m_bShowUpDown == true)
                {
                    if (m_enumUpDownStyle == DateTimeInButtonStyle.Vertical && m_ButtonPosition == DateTimeInButtonPositions.Right)
                    {
                        SetButton(m_btUp, ref rcBounds, size);
                    }
                    else
                    {
                        SetButton(m_btDown, ref rcBounds, size);
                        SetButton(m_btUp, ref rcBounds, size);
                    }
                }                 
                if (m_bShowEnter == true)
                {
                    SetButton(m_btEnter, ref rcBounds, size);
                }
            }
        }

        /// <summary>
        /// Shifts every visible label by the free space between the input row and the laid-out
        /// width. Example: row 120 wide, labels 100, so diff is 20; centered alignments shift by
        /// 10, right ones by 20, left ones stay. When the labels are wider than the row, every
        /// alignment shifts left by half the overflow and right by the border width.
        /// </summary>
        private void ReplaceLabels(Graphics g, int labelSize)
        {
            int diff = m_rcInput.Width - labelSize; ;

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    if (diff < 0 && lbl.Visible)
                        lbl.Location = new Point(lbl.Location.X + diff / 2 + m_Border.CalculatedWidth, lbl.Location.Y);
                    else if (lbl.Visible)
                        if (m_TextAlign == ContentAlignment.TopCenter ||
                            m_TextAlign == ContentAlignment.MiddleCenter ||
                            m_TextAlign == ContentAlignment.BottomCenter)
                            lbl.Location = new Point(lbl.Location.X + diff / 2, lbl.Location.Y);
                        else if (m_TextAlign == ContentAlignment.TopRight ||
                            m_TextAlign == ContentAlignment.MiddleRight ||
                            m_TextAlign == ContentAlignment.BottomRight)
                            lbl.Location = new Point(lbl.Location.X + diff, lbl.Location.Y);
                }
            }
        }

        private void SetInputRectangle(Graphics g, Rectangle rcBounds)
        {
            // At the bottom, positions relate to the top half already stored in m_rcInput.
            if (m_ButtonPosition == DateTimeInButtonPositions.Bottom)
                rcBounds = m_rcInput;
            
            // Only Y and Height are set here; the height is that of the sample text "00" in the
            // current font, and X and Width stay as OnPaint set them.
            m_rcInput.Height = (int)g.MeasureString("00", this.Font).Height;

            if (m_TextAlign == ContentAlignment.BottomLeft ||
                m_TextAlign == ContentAlignment.BottomCenter ||
                m_TextAlign == ContentAlignment.BottomRight)
            {
                // Bottom alignment: one pixel above the lower edge.
                m_rcInput.Y = rcBounds.Bottom - m_rcInput.Height - 1;
            }
            else if (m_TextAlign == ContentAlignment.MiddleLeft ||
                m_TextAlign == ContentAlignment.MiddleCenter ||
                m_TextAlign == ContentAlignment.MiddleRight)
            {
                // Middle alignment: rcBounds height 30 and text height 14 give Y = 15 - 7 + 2 =
                // 10.
                m_rcInput.Y = rcBounds.Height / 2 - m_rcInput.Height / 2 + 2;
            }
            else if (m_TextAlign == ContentAlignment.TopLeft ||
                m_TextAlign == ContentAlignment.TopCenter ||
                m_TextAlign == ContentAlignment.TopRight ||
                m_TextAlign == ContentAlignment.TopRight)
            {
                // Top alignment: one pixel under the upper edge.
                m_rcInput.Y = rcBounds.Top + 1;
            }
        }

        /// <summary>
        /// Lays out the label row from the localized pattern and returns its right end X, which
        /// OnPaint passes to ReplaceLabels as the row width. Each recognized token places its field
        /// label, numbers it with the next Index, and then places the separator label that follows
        /// it.
        /// </summary>
        private int SetLabelPositions(Graphics g)
        {
            
            int top = 0;
            int labelSize = 0;
            int ctrlPosX = 0;

            int tmp = 0;
            int pos = 0;


            HideAllLabels();
            // IndexOf > 0 means an 's' at the very first position does not count.
            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("s") > 0)
                m_bSecoundsVisible = true;
            else
                m_bSecoundsVisible = false;
            // Two pixels of padding before the first label.
            ctrlPosX = m_rcInput.X + 2;
            top = m_rcInput.Y;

            // Separator characters, including apostrophe and newline; adjacent separators yield
            // empty tokens, which fall into default and are skipped.
            string ct = " ,.;:/-_'\n'";
            string[] DateTimeSplits = m_DateTimeFormat.LocalizedDateTimeFormat.Split(ct.ToCharArray());

            int index = 1;

            DateTimeLabel lbl = null;
            bool labelIsSelected = false;
            // FormatTxt is the unread rest of the pattern; it is trimmed after each token, so
            // IndexOf finds the current token and the next character is its separator.
            string FormatTxt = m_DateTimeFormat.LocalizedDateTimeFormat;
            foreach (string strActLblTip in DateTimeSplits)
            {
                string lblChange = "";
                // Recognized: H/h hours, m minutes, s seconds, one to seven f for fractions,
                // ddd/dddd day name, d/dd day, M/MM month, MMM/MMMM month name, y/yy/yyyy year,
                // t/tt AM/PM; any other token is skipped.
                switch (strActLblTip)
                {
                    case "hh":
                    case "h":
                    case "HH":
                    case "H":
                        lblChange = strActLblTip;
                        lbl = lblHour;
                        break;

                    case "mm":
                    case "m":
                        lblChange = strActLblTip;
                        lbl = lblMinute;
                        break;

                    case "ss":
                    case "s":
                        lblChange = strActLblTip;
                        lbl = lblSecond;
                        break;

                    case "f":
                    case "ff":
                    case "fff":
                    case "ffff":
                    case "fffff":
                    case "ffffff":
                    case "fffffff":
                        lblChange = strActLblTip;
                        lbl = lblMilli;
                        break;

                    case "ddd":
                    case "dddd":
                        lblChange = strActLblTip;
                        lbl = lblDayName;
                        // dddd forces the long date sample width below.
                        if (strActLblTip.Equals("dddd"))
                            m_bLongDate = true;
                        break;

                    case "dd":
                    case "d":
                        lblChange = strActLblTip;
                        lbl = lblDay;
                        break;

                    case "MM":
                    case "M":
                        lblChange = strActLblTip;
                        lbl = lblMonth;
                        break;

                    case "MMM":
                    case "MMMM":
                        lblChange = strActLblTip;
                        lbl = lblMonthName;
                        if (strActLblTip.Equals("MMMM"))
                            m_bLongDate = true;
                        break;

                    case "yyyy":
                    case "yy":
                    case "y":
                        lblChange = strActLblTip;
                        lbl = lblYear;
                        break;

                    case "tt":
                    case "t":
                        lblChange = strActLblTip;
                        lbl = lblAMPM;
                        break;
                    case "zzz":
                    case "zz":
                    case "z":
                        break;

                    default:
                        continue;
                }
                if (lbl != null)
                {
                    lbl.Left = ctrlPosX;
                    lbl.Top = top;
                    // Name labels get a fixed width from a sample word minus 4 pixels, independent
                    // of the current name.
                    if (lbl == lblDayName)
                    {
                        if (m_bLongDate == true)
                            lbl.Width = (int)g.MeasureString("Wednesday", this.Font).Width - 4;
                        else
                            lbl.Width = (int)g.MeasureString("THU", this.Font).Width - 4;
                        lbl.TextAlign = ContentAlignment.MiddleCenter;
                    }
                    if (lbl == lblMonthName)
                    {
                        if (m_bLongDate == true)
                            lbl.Width = (int)g.MeasureString("September", this.Font).Width - 4;
                        else
                            lbl.Width = (int)g.MeasureString("DEZ", this.Font).Width - 4;
                        lbl.TextAlign = ContentAlignment.MiddleCenter;
                    }

                    // The next label starts where this one ends.
                    ctrlPosX += lbl.Width;

                    lbl.Visible = true;
                    lbl.BackColor = this.BackColor;
                    lbl.ForeColor = this.ForeColor;

                    // Remembers whether any placed field was already selected before this layout.
                    if (lbl.Selected == true)
                    {
                        labelIsSelected = true;
                    }

                    // Index counts fields in screen order from 1: "dd.MM.yyyy HH:mm" numbers day
                    // 1, month 2, year 3, hour 4, minute 5, leaving m_iHighestIndex at 5.
                    lbl.Index = index;
                    m_iHighestIndex = index;
                    index++;

                    tmp = 0;
                    pos = 0;

                    DateTimeLabel spaceLbl = null;
                    char cntr = ' ';

                    // Example "dd.MM.yyyy HH:mm": "dd" is at 0, the separator is '.', and the rest
                    // becomes "MM.yyyy HH:mm"; after "yyyy" the separator is a space and the rest
                    // is "HH:mm"; for the last token "mm" nothing follows, so cntr stays a space.
                    pos = FormatTxt.IndexOf(lblChange);
                    tmp = pos + lblChange.Length;
                    if (FormatTxt.Length > tmp)
                    {
                        cntr = FormatTxt[tmp];
                    }
                    if (tmp + lblChange.Length < FormatTxt.Length)
                    {
                        FormatTxt = FormatTxt.Remove(0, pos + lblChange.Length);
                    }
                    if (FormatTxt.Length > 0)
                    {
                        FormatTxt = FormatTxt.Remove(0, 1);
                    }

                    // Chooses the separator label by field type and records the date or time
                    // separator for FillLabels(true).
                    switch (lbl.Type)
                    {
                        case LabelTypes.Hour  :                            
                            spaceLbl = lbldotHourMinute;
                            if (cntr != ' ')
                            {
                                timeSeperator = cntr;
                            }
                        break;

                        case LabelTypes.Minute :
                            if (cntr != ' ')
                            {
                                timeSeperator = cntr;
                            }
                            // After the minute the minute/second separator is used when long time
                            // or seconds apply, otherwise a plain space.
                            if (m_bLongTime == true || m_bSecoundsVisible == true)
                                spaceLbl = lbldotMinuteSecond;
                            else
                                spaceLbl = lblSpaceTime;
                        break;

                        case LabelTypes.Second :
                            // A fraction field in the pattern puts the seconds/fraction separator
                            // after the second.
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("f", 0, m_DateTimeFormat.LocalizedDateTimeFormat.Length) > -1)
                                spaceLbl = lbldotSecondMilli;
                            else
                               spaceLbl = lblSpaceTime;
                        break;

                        case LabelTypes.Milli :
                            spaceLbl = lblSpaceTime;
                        break;

                        case LabelTypes.Day :
                            if (cntr != ' ')
                            {
                                dateSeperator = cntr;
                            }
                            // A space, a newline or a character outside the split set gives a
                            // plain space label; otherwise the day/month separator shows the
                            // actual character, such as '/' in "MM/dd/yyyy".
                            if (cntr == ' ' || cntr == '\n' || ct.IndexOf(cntr) == -1)
                                spaceLbl = lblSpaceDate;
                            else
                            {
                                lbldotDayMonth.newValue = cntr.ToString();
                                spaceLbl = lbldotDayMonth;
                            }
                        break;

                        case LabelTypes.Month :
                            if (cntr != ' ')
                            {
                                dateSeperator = cntr;
                            }
                            if (cntr == ' ' || cntr == '\n' || ct.IndexOf(cntr) == -1)
                                spaceLbl = lblSpaceDate;
                            else
                            {
                                lbldotMonthYear.newValue = cntr.ToString();
                                spaceLbl = lbldotMonthYear;
                            }
                        break;

                        case LabelTypes.Year :
                            if (cntr == ' ' || cntr == '\n' || ct.IndexOf(cntr) == -1)
                                spaceLbl = lblSpaceDate;
                            else
                               spaceLbl = lbldotYear;
                        break;

                        case LabelTypes.DayName :
                            lblSpaceDayName.Text = cntr.ToString();
                            spaceLbl = lblSpaceDayName;
                        break;

                        case LabelTypes.MonthName :
                            spaceLbl = lblSpaceMonthName;
                            spaceLbl.Width = 0;
                        break;

                        case LabelTypes.AMPM :
                            spaceLbl = lblSpaceAMPM;
                        break;
                    }
                    if (spaceLbl != null)
                    {
                        // Every separator label shows the detected character; OwnAutoSize then
                        // sizes it, always to 2 pixels for the Space type.
                        spaceLbl.Text = cntr.ToString();

                        spaceLbl.OwnAutoSize(g, this.Font, 0);
                        spaceLbl.Left = ctrlPosX;
                        spaceLbl.Top = top;
                        ctrlPosX += spaceLbl.Width;
                        spaceLbl.Visible = true;
                        // Plain space labels get 3 extra pixels after them.
                        if (spaceLbl == lblSpaceDate || spaceLbl == lblSpaceTime || spaceLbl == lblSpaceDate)
                        {
                            ctrlPosX += 3;
                        }
                    }
                }
            }
            // If no placed field was already selected, the last placed field gets the selection
            // colors.
            if (!labelIsSelected && lbl != null)
            {                
                lbl.Selected = true;
                lbl.BackColor = System.Drawing.SystemColors.Highlight;
                lbl.ForeColor = System.Drawing.SystemColors.HighlightText;
            }

            labelSize = ctrlPosX;
            return labelSize;
        }

        /// <summary>
        /// Hides every label and resets all indices to 0, so only labels placed by the next
        /// SetLabelPositions take part in navigation.
        /// </summary>
        private void HideAllLabels()
        {            
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.Visible = false;
                    lbl.Index = 0;
                }
            }
            m_iHighestIndex = 0;
        }

        /// <summary>
        /// Gives every label the control's font and a width measured from its current text, so
        /// labels with empty text become 0 wide; AutoSize is turned off so these widths hold.
        /// </summary>
        private void SetForEachLabel(Graphics g)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.Font = this.Font;
                    lbl.Width = lbl.OwnAutoSize(g, this.Font, 0);
                    lbl.AutoSize = false;
                    lbl.TextAlign = ContentAlignment.MiddleLeft;
                    lbl.FlatStyle = FlatStyle.System;
                }
            }
        }

        /// <summary>
        /// Copies the parts of m_DateTime into the label texts; each field picks the first form
        /// found in the localized pattern, longest first.
        /// </summary>
        private void FillLabels(bool reInit)
        {            
            // IndexOf > 0 requires "Long" after the first character of the FormatDate or
            // FormatTime string; at position 0 it counts as absent.
            if (m_DateTimeFormat.FormatDate.IndexOf("Long") > 0)
                m_bLongDate = true;
            else
                m_bLongDate = false;

            if (m_DateTimeFormat.FormatTime.IndexOf("Long") > 0)
                m_bLongTime = true;
            else
                m_bLongTime = false;

            if (m_DateTimeFormat.FormatTime.IndexOf("Name") > 0)
                m_bNamed = true;
            else
                m_bNamed = false;

            // For a user-defined time the seconds flag comes from the localized pattern itself.
            if (m_DateTimeFormat.FormatTime == "@UserDefinedTime")
            {
                if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("s") > 0)
                    m_bSecoundsVisible = true;
                else
                    m_bSecoundsVisible = false;
            }

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    switch (lbl.Type)
                    {

                        case LabelTypes.Day :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("dd") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("dd");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("d") >= 0)                            
                            lbl.newValue = m_DateTime.ToString("%d");                            
                            break;

                        case LabelTypes.Month :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("MM") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("MM");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("M") >= 0)
                                lbl.newValue = m_DateTime.ToString("%M");
                            break;

                        case LabelTypes.Year :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("yyyy") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("yyyy");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("yy") >= 0)
                                lbl.newValue = m_DateTime.ToString("yy");
                            break;

                        case LabelTypes.Hour :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("HH") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("HH");
                                break;
                            }
                            // Every hour form prints two digits: "H" as "HH" and "h" as "hh".
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("H") >= 0)
                                lbl.newValue = m_DateTime.ToString("HH");
                            else
                                if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("hh") >= 0)
                                    lbl.newValue = m_DateTime.ToString("hh");
                                else if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("h") >= 0)
                                    lbl.newValue = m_DateTime.ToString("hh");
                        break;
                        
                        case LabelTypes.Minute :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("mm") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("mm");
                                break;
                            }
                            // A single "m" also prints two digits.
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("m") >= 0)
                            lbl.newValue = m_DateTime.ToString("mm");
                        break;
                        
                        case LabelTypes.Second :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("ss") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("ss");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("s") >= 0)
                                lbl.newValue = m_DateTime.ToString("%s");
                        break;
                        
                        case LabelTypes.Milli :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("ffff") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("ffff");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("fff") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("fff");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("ff") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("ff");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("f") >= 0)
                                lbl.newValue = m_DateTime.ToString("%f");
                        break;
                        
                        case LabelTypes.DayName :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("dddd") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("dddd");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("ddd") >= 0)
                            lbl.newValue = m_DateTime.ToString("ddd");
                        break;
                        
                        case LabelTypes.MonthName :
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("MMMM") >= 0)
                            {
                                lbl.newValue = m_DateTime.ToString("MMMM");
                                break;
                            }
                            if (m_DateTimeFormat.LocalizedDateTimeFormat.IndexOf("MMM") >= 0)
                            lbl.newValue = m_DateTime.ToString("MMM");
                        break;
                        
                        case LabelTypes.AMPM :
                            // AM/PM text comes from the hour, not the culture: "AM"/"PM" with long
                            // time, otherwise "A"/"P"; 14:05 gives "PM" or "P".
                            switch( m_bLongTime )
                            {
                                case false :
                                    if (m_DateTime.Hour >= 12)
                                        lbl.newValue = "P";
                                    else
                                        lbl.newValue = "A";
                                break;

                                case true :
                                    if (m_DateTime.Hour >= 12)
                                        lbl.newValue = "PM";
                                    else
                                        lbl.newValue = "AM";
                                break;
                            }
                        break;
                        
                        case LabelTypes.DateSep :
                            // Separator characters are written only on a relayout, after
                            // SetLabelPositions detected them.
                            if (reInit)
                            lbl.newValue = dateSeperator.ToString();
                        break;
                        
                        case LabelTypes.TimeSep :
                            if (reInit)
                                lbl.newValue = timeSeperator.ToString();
                        break;
                        
                        // Fraction, name and space separators get fixed texts on every call.
                        case LabelTypes.MilliSep :
                            lbl.newValue = ".";
                        break;
                        
                        case LabelTypes.NameSep :
                            lbl.newValue = ",";
                        break;
                        
                        case LabelTypes.Space :
                            lbl.newValue = " ";
                        break;                        
                    }
                }
            }            
        }
       
        /// <summary>
        /// Resets all labels to the normal colors (the blink color while it is active) and
        /// unselected, then highlights every label of the given type; None highlights none.
        /// Invalidate repaints the row.
        /// </summary>
        private void selectLabel(LabelTypes lblType)
        {            
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.BackColor = m_bUseBlinkColor ? m_Blink.BlinkColor : BackColor;
                    lbl.ForeColor = ForeColor;
                    lbl.Selected = false;
                    if (lbl.Type == lblType)
                    {
                        lbl.Selected = true;
                        lbl.BackColor = System.Drawing.SystemColors.Highlight;
                        lbl.ForeColor = System.Drawing.SystemColors.HighlightText;
                    }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Returns the type of the first selected label in Controls order, or None, and reapplies
        /// the highlight colors to that label.
        /// </summary>
        private LabelTypes getSelected()
        {
            LabelTypes ret = LabelTypes.None;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    if (lbl.Selected)
                    {
                        lbl.BackColor = System.Drawing.SystemColors.Highlight;
                        lbl.ForeColor = System.Drawing.SystemColors.HighlightText;
                        ret = lbl.Type;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks if the pressed key should be handled
        /// </summary>
        /// <param name="keyData">The pressed key</param>
        /// <returns>True, if the key is one of the supported keys.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // IsInputKey runs before OnKeyDown for the same key; the flag set here tells OnKeyDown
            // whether the key is number or separator input, and arrow keys clear it.
            m_bKeyDateInput = false;

            switch (keyData)
            {
                // Returning true keeps arrow keys for this control instead of letting the form
                // move focus.
                case Keys.Left :
                case Keys.Up :
                case Keys.Right :
                case Keys.Down :
                    return true;
                default :
                    int keyValue = (int)keyData;
                    // These codes count as separator input; in OnKeyDown code 8 selects the
                    // previous field, code 9 moves focus to the next control, and the rest select
                    // the next field.
                    switch (keyValue)
                    {
                        case 8 :
                        case 9 :
                        case 32 :
                        // prevent error on some keyboards
                        case 108 :// Komma
                        case 109 :
                        case 110 :
                        case 111 :
                        case 186 :
                        case 187 :
                        case 188 :                        
                        case 189 :
                        case 190 :
                        case 226 :
                           m_bKeyDateInput = true;
                           return true;
                    }
                    // The two ranges contain the top-row and keypad digit keys that OnKeyDown
                    // maps; they also set _userInput, so item updates stop refreshing the display
                    // during typing.
                    if ((keyValue > 46 && keyValue < 58) || (keyValue > 95 && keyValue < 106))
                    {
                        m_bKeyDateInput = true;
                        _userInput = true;
                        return true;
                    }                    
                    else if (keyValue == 27)
                    {
                        // Code 27 ends user input, so the next item change refreshes the display
                        // again.
                        _userInput = false;
                    }

                    return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Implements the OnKey Functionality
        /// </summary>
        /// <param name="e">Contains the event arguments.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With no field selected, keys only reach the base class.
            LabelTypes lblType = getSelected();
            if (lblType == LabelTypes.None)
            {
                base.OnKeyDown(e);
                return;
            }

            // Action code for ProcessKey: 1 up, -1 down, 2 left, 3 right, 4 enter; the default 10
            // matches none, so ProcessKey only repaints.
            int whatsGoingOn = 10;

            switch (e.KeyData)
            {
                case Keys.Up :
                    _userInput = true; 
                    whatsGoingOn = 1;
                    break;
                case Keys.Down :
                    _userInput = true; 
                    whatsGoingOn = -1;
                    break;
                case Keys.Left :
                    whatsGoingOn = 2;
                    break;
                case Keys.Right :
                    whatsGoingOn = 3;
                    break;
                case Keys.Enter :
                    whatsGoingOn = 4;
                    break;
            }

            // Navigation keys end here without calling base.OnKeyDown.
            if (!m_bKeyDateInput)
            {
                ProcessKey(lblType, whatsGoingOn);
                Invalidate(); 
                return;
            }

            int keyValue = (int)e.KeyData;
            if ((keyValue > 46 && keyValue < 58) || (keyValue > 95 && keyValue < 106))
            {
                String actKey = "";
                switch (e.KeyData)
                {
                    case Keys.D0 :
                    case Keys.NumPad0 :
                        actKey = "0";
                    break;
                    case Keys.D1 :
                    case Keys.NumPad1 :
                        actKey = "1";
                    break;
                    case Keys.D2 :
                    case Keys.NumPad2 :
                        actKey = "2";
                    break;
                    case Keys.D3 :
                    case Keys.NumPad3 :
                        actKey = "3";
                    break;
                    case Keys.D4 :
                    case Keys.NumPad4 :
                        actKey = "4";
                    break;
                    case Keys.D5 :
                    case Keys.NumPad5 :
                        actKey = "5";
                    break;
                    case Keys.D6 :
                    case Keys.NumPad6 :
                        actKey = "6";
                    break;
                    case Keys.D7 :
                    case Keys.NumPad7 :
                        actKey = "7";
                    break;
                    case Keys.D8 :
                    case Keys.NumPad8 :
                        actKey = "8";
                    break;
                    case Keys.D9 :
                    case Keys.NumPad9 :
                        actKey = "9";
                    break;
                }
                
                // The digit goes into the selected field; base.OnKeyDown is not called for digits.
                DirectNumberInput(lblType, actKey);
                Invalidate();
                return;
            }

            switch (keyValue)
            {
                case 8 :
                    SelectBack(lblType);
                break;
                case 9 :
                    if (Parent != null)
                    {
                        // Arguments are forward, tab stops only, nested and wrap.
                        Parent.SelectNextControl(this, true,true,true,true); 
                    }
                break;
                case 32 :
                // prevent error on some keyboards
                case 108 :// Komma
                case 109 :
                case 110 :
                case 111 :
                case 186 :
                case 187 :
                case 188 :                
                case 189 :
                case 190 :
                case 226 :
                    SelectNext(lblType);
                    break;
            }

            Invalidate();
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Selects the field with the next lower Index; from Index 1, or when the current type is
        /// not found, it wraps to m_iHighestIndex. With five fields Index 1 goes to 5 and Index 3
        /// to 2.
        /// </summary>
        private void SelectBack(LabelTypes lblType)
        {
            DateTimeLabel lastLbl = null;
            int makeChange = 0;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    lastLbl = (DateTimeLabel)ctrl;

                    if (lastLbl.Type == lblType)
                    {
                        makeChange = lastLbl.Index - 1;
                        break;
                    }
                }
            }

            if (makeChange == 0)
            {
                makeChange = m_iHighestIndex;
            }

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    lastLbl = (DateTimeLabel)ctrl;
                    if (lastLbl.Index == makeChange)
                    {
                        selectLabel(lastLbl.Type);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the field with the next higher Index, wrapping past m_iHighestIndex to 1; with
        /// five fields Index 5 goes to 1.
        /// </summary>
        private void SelectNext(LabelTypes lblType)
        {
            DateTimeLabel lastLbl = null;
            int makeChange = 0;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    lastLbl = (DateTimeLabel)ctrl;
                    if (lastLbl.Type == lblType)
                    {
                        makeChange = lastLbl.Index + 1;
                        break;
                    }
                }
            }
            if (makeChange > m_iHighestIndex)
                makeChange = 1;

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    lastLbl = (DateTimeLabel)ctrl;
                    if (lastLbl.Index == makeChange)
                    {
                        selectLabel(lastLbl.Type);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Types one digit into a field by dropping the first character of its text and appending
        /// the digit. Examples: day "15" plus 2 gives "52", which is over 31, so the day becomes 2;
        /// then "02" plus 5 gives 25. Year "2024" plus 5 gives 245.
        /// </summary>
        private void DirectNumberInput(LabelTypes lblType, string actKey)
        {
            DateTimeLabel reqLbl = null;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    reqLbl = (DateTimeLabel)ctrl;
                    if (reqLbl.Type == lblType)
                    {
                        break;
                    }
                }
            }

            if (reqLbl == null)
                return;

            string preVal = reqLbl.Text.Remove(0, 1);
            preVal += actKey;
            int val = 0;
            try
            {
                // Text that is not a number makes Convert throw, and the keystroke is ignored.
                val = System.Convert.ToInt16(preVal);
            }
            catch
            {
                return;
            }

            DateTime dt = m_DateTime;
            // An impossible date, such as day 31 in a 30-day month, makes the constructor throw
            // ArgumentOutOfRangeException, caught as its base ArgumentException; the keystroke is
            // then dropped.
            try
            {
                switch (reqLbl.Type)
                {
                    case LabelTypes.Year:
                        dt = new DateTime(val, m_DateTime.Month, m_DateTime.Day,
                            m_DateTime.Hour, m_DateTime.Minute, m_DateTime.Second, m_DateTime.Millisecond);
                        break;
                    case LabelTypes.Month:
                        // An out-of-range month restarts with only the typed digit, and 0 becomes
                        // 1; the day below works the same way.
                        if (val > 12)
                            val = System.Convert.ToInt16(actKey);
                        if (val == 0)
                            val = 1;
                        dt = new DateTime(m_DateTime.Year, val, m_DateTime.Day,
                            m_DateTime.Hour, m_DateTime.Minute, m_DateTime.Second, m_DateTime.Millisecond);


                        break;
                    case LabelTypes.Day:
                        if (val > 31)
                            val = System.Convert.ToInt16(actKey);
                        if (val == 0)
                            val = 1;
                        dt = new DateTime(m_DateTime.Year, m_DateTime.Month, val,
                            m_DateTime.Hour, m_DateTime.Minute, m_DateTime.Second, m_DateTime.Millisecond);
                        break;
                    case LabelTypes.Hour:
                        // Hour, minute, second and fraction also restart with only the typed digit
                        // when the two-digit value is out of range.
                        if (val > 23)
                            val = System.Convert.ToInt16(actKey);
                        if (val < 0)
                            val = 0;
                        dt = new DateTime(m_DateTime.Year, m_DateTime.Month, m_DateTime.Day,
                            val, m_DateTime.Minute, m_DateTime.Second, m_DateTime.Millisecond);
                        break;
                    case LabelTypes.Minute:
                        if (val > 59)
                            val = System.Convert.ToInt16(actKey);
                        if (val < 0)
                            val = 0;
                        dt = new DateTime(m_DateTime.Year, m_DateTime.Month, m_DateTime.Day,
                            m_DateTime.Hour, val, m_DateTime.Second, m_DateTime.Millisecond);
                        break;
                    case LabelTypes.Second:
                        if (val > 59)
                            val = System.Convert.ToInt16(actKey);
                        if (val < 0)
                            val = 0;
                        dt = new DateTime(m_DateTime.Year, m_DateTime.Month, m_DateTime.Day,
                            m_DateTime.Hour, m_DateTime.Minute, val, m_DateTime.Millisecond);
                        break;

                    case LabelTypes.Milli:
                        if (val > 999)
                            val = System.Convert.ToInt16(actKey);
                        if (val < 0)
                            val = 0;
                        dt = new DateTime(m_DateTime.Year, m_DateTime.Month, m_DateTime.Day,
                            m_DateTime.Hour, m_DateTime.Minute, m_DateTime.Second, val);
                        break;
                }
            }
            catch (ArgumentException)
            {
                return;
            }
            // Only an actual change reaches the item; the item is written whatever EditControl
            // says, while Change is raised only when EditControl is false.
            if (dt.CompareTo(m_DateTime) != 0)
            {
                try
                {                    
                    // The item receives dt, the value after this keystroke. Clearing
                    // _userInput afterwards lets later item changes refresh the display again.
                    m_VWItem.Value = dt;
                    _userInput = false;
                }
                catch
                {
                }
                // m_DateTime takes the new value even when the item write threw, so the display
                // can then differ from the item.
                m_DateTime = dt;
                if (!m_bEditControl)
                {
                    FireChangeEvent(m_DateTime, m_editableDateTime);
                    m_editableDateTime = m_DateTime;
                }
            }
        }

        /// <summary>
        /// Applies one action code to the selected field: 1 and -1 step it, 2 and 3 move the
        /// selection, 4 confirms. Steps change m_DateTime and, with EditControl false, go to the
        /// item and raise Change at once; with EditControl true they wait for the confirm branch.
        /// </summary>
        private void ProcessKey(LabelTypes lbType, int whatsGoingOn)
        {
            // The tick guards make a step past DateTime.MinValue or MaxValue return early instead
            // of letting the Add call throw; a year step reserves 365 days and a month step 31.
            if (whatsGoingOn < 2)
            {
                long changeSpan = 0;
                switch (lbType)
                {
                    case LabelTypes.Year:
                        changeSpan = TimeSpan.FromDays(365).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddYears(whatsGoingOn);
                        break;
                    case LabelTypes.Month:
                    case LabelTypes.MonthName:
                        changeSpan = TimeSpan.FromDays(31).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        // AddMonths clamps the day to the month's length: 31 January plus one
                        // month gives 28 or 29 February.
                        m_DateTime = m_DateTime.AddMonths(whatsGoingOn);

                        break;
                    case LabelTypes.Day:
                    case LabelTypes.DayName:
                        changeSpan = TimeSpan.FromDays(1).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddDays(whatsGoingOn);
                        break;
                    case LabelTypes.Hour:
                        changeSpan = TimeSpan.FromHours(1).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddHours(whatsGoingOn);
                        break;
                    case LabelTypes.Minute:
                        changeSpan = TimeSpan.FromMinutes(1).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddMinutes(whatsGoingOn);
                        break;
                    case LabelTypes.Second:
                        changeSpan = TimeSpan.FromSeconds(1).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddSeconds(whatsGoingOn);
                        break;
                    case LabelTypes.Milli:
                        changeSpan = TimeSpan.FromMilliseconds(1).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        m_DateTime = m_DateTime.AddMilliseconds(whatsGoingOn);
                        break;
                    // The AM/PM field toggles within the same day through SwitchAMPM; the guard
                    // reserves 12 hours.
                    case LabelTypes.AMPM:
                        changeSpan = TimeSpan.FromHours(12).Ticks;
                        if (whatsGoingOn < 0 && m_DateTime.Ticks - changeSpan < 0)
                            return;
                        if (whatsGoingOn > 0 && m_DateTime.Ticks > DateTime.MaxValue.Ticks - changeSpan)
                            return;
                        SwitchAMPM(whatsGoingOn);
                        break;
                }

                // Decoupled editing off: the item is written only when it differs, then Change
                // reports the new value and the previously confirmed one.
                if (!m_bEditControl)
                {
                    try
                    {
                        _onEnter = true;
                        if (!m_VWItem.Value.Equals(m_DateTime))
                            m_VWItem.Value = m_DateTime;                                            
                        _userInput = false;
                    }
                    catch
                    {
                    }
                    FireChangeEvent(m_DateTime, m_editableDateTime);
                    m_editableDateTime = m_DateTime;
                }
            }
            // Left and right only move the selection and report nothing.
            if (whatsGoingOn == 2 || whatsGoingOn == 3)
            {
                ChangeSelection(whatsGoingOn);
            }
            else if (whatsGoingOn == 4)
            {
                // Confirm with EditControl false: write if different, clear both flags, raise
                // Change.
                if (!m_bEditControl)
                {
                    try
                    {
                        if (!m_VWItem.Value.Equals(m_DateTime))
                        {                            
                            _onEnter = true;
                            m_VWItem.Value = m_DateTime;
                        }

                        _onEnter = false;
                        _userInput = false;                                       
                    }
                    catch
                    {
                    }
                    FireChangeEvent(m_DateTime, m_editableDateTime);
                    m_editableDateTime = m_DateTime;
                }
                else
                {
                    // Confirm with EditControl true: VerifyEditValue handlers may cancel, which
                    // restores the last confirmed value without touching the item or raising
                    // Change, or may change editedValue before it is stored.
                    DateTime editedValue = m_DateTime;
                    bool cancel = false;

                    FireVerifyEditValueEvent(ref cancel, ref editedValue);
                    if (cancel)
                    {
                        m_DateTime = m_editableDateTime;
                        _userInput = false;
                    }
                    else
                    {
                        try
                        {
                            _onEnter = true;
                            // The item is written with the value as the handler left it, which
                            // becomes m_DateTime after this.
                            if (!m_VWItem.Value.Equals(editedValue))
                                m_VWItem.Value = editedValue;                            
                            _userInput = false;
                        }
                        catch
                        {
                        }
                        m_DateTime = editedValue;
                        FireChangeEvent(m_DateTime, m_editableDateTime);
                        m_editableDateTime = m_DateTime;
                    }
                }
            }
            // Repaints for every action code, including the unknown code 10.
            Invalidate();
        }

        /// <summary>
        /// Moves the selection to the neighbouring field in pattern order rather than by Index.
        /// "dd.MM.yyyy HH:mm" splits into dd, MM, yyyy, HH, mm; moving right from mm wraps to dd.
        /// </summary>
        private void ChangeSelection(int whatsGoingOn)
        {
            // Focus comes before getSelected: if it raises OnGotFocus, the first visible label is
            // selected and the move starts from there.
            Focus();
            LabelTypes labelType = getSelected();
            string ct = " ,.;:/-_";
            string[] DateTimeSplits = m_DateTimeFormat.LocalizedDateTimeFormat.Split(ct.ToCharArray());

            int neededIndex = -1;
            DateTimeLabel newSelectedLbl = null;
            foreach (string strActLblTip in DateTimeSplits)
            {
                neededIndex++;
                switch (strActLblTip)
                {
                    case "hh":
                    case "h":
                    case "HH":
                    case "H":
                        newSelectedLbl = lblHour;
                        break;

                    case "mm":
                    case "m":
                        newSelectedLbl = lblMinute;
                        break;

                    case "ss":
                    case "s":
                        newSelectedLbl = lblSecond;
                        break;

                    case "f":
                    case "ff":
                    case "fff":
                    case "ffff":
                        newSelectedLbl = lblMilli;
                        break;

                    case "ddd":
                    case "dddd":
                        newSelectedLbl = lblDayName;
                        break;

                    case "dd":
                    case "d":
                        newSelectedLbl = lblDay;
                        break;

                    case "MM":
                    case "M":
                        newSelectedLbl = lblMonth;
                        break;

                    case "MMM":
                    case "MMMM":
                        newSelectedLbl = lblMonthName;
                        break;

                    case "yyyy":
                    case "yy":
                    case "y":
                        newSelectedLbl = lblYear;
                        break;

                    case "tt":
                    case "t":
                        newSelectedLbl = lblAMPM;
                        break;

                    case "z":
                        case "zz":
                        case "zzz":
                        break;
                }

                // Stops at the token of the selected field; without a match, neededIndex ends at
                // the last token.
                if (newSelectedLbl != null)
                {
                    if (newSelectedLbl.Type == labelType)
                    {
                        break;
                    }
                }
            }

            // Steps left for code 2 and right for code 3, wrapping at both ends and skipping empty
            // tokens left by adjacent separators.
            do 
            {
            
                if (whatsGoingOn == 3)
                    neededIndex++;
                else
                    neededIndex--;

                if (neededIndex < 0)
                    neededIndex = DateTimeSplits.Length - 1;
                if (neededIndex >= DateTimeSplits.Length)
                    neededIndex = 0;
            }
                while (DateTimeSplits[neededIndex] == "");
            // A token with no case here, such as a z offset, leaves the current selection as it
            // is.
            switch (DateTimeSplits[neededIndex])
            {
                case "hh":
                case "h":
                case "HH":
                case "H":
                    selectLabel(LabelTypes.Hour);
                    break;

                case "mm":
                case "m":
                    selectLabel(LabelTypes.Minute);
                    break;

                case "ss":
                case "s":
                    selectLabel(LabelTypes.Second);
                    break;

                case "f":
                case "ff":
                case "fff":
                case "ffff":
                    selectLabel(LabelTypes.Milli);
                    break;

                case "ddd":
                case "dddd":
                    selectLabel(LabelTypes.DayName);
                    break;

                case "dd":
                case "d":
                    selectLabel(LabelTypes.Day);
                    break;

                case "MM":
                case "M":
                    selectLabel(LabelTypes.Month);
                    break;

                case "MMM":
                case "MMMM":
                    selectLabel(LabelTypes.MonthName);
                    break;

                case "yyyy":
                case "yy":
                case "y":
                    selectLabel(LabelTypes.Year);
                    break;

                case "tt":
                case "t":
                    selectLabel(LabelTypes.AMPM);
                    break;
                    case "z":
                    case "zz":
                    case "zzz":
                    break;
            }

            Invalidate();
        }

        /// <summary>
        /// Flips between AM and PM within the same date in either direction. Up: 15:00 plus 12
        /// hours is 03:00 the next day, minus one day gives 03:00 the same day, and 09:00 becomes
        /// 21:00. Down: 09:00 minus 12 hours is 21:00 the previous day, plus one day gives 21:00.
        /// </summary>
        private void SwitchAMPM(int whatsGoingOn)
        {
            if (whatsGoingOn == 1)
            {
                if (m_DateTime.Hour >= 12)
                {
                    m_DateTime = m_DateTime.AddHours(12);
                    m_DateTime = m_DateTime.AddDays(-1);
                }
                else
                    m_DateTime = m_DateTime.AddHours(12);
            }
            else
            {
                if (m_DateTime.Hour < 12)
                {
                    m_DateTime = m_DateTime.AddHours(-12);
                    m_DateTime = m_DateTime.AddDays(1);
                }
                else
                    m_DateTime = m_DateTime.AddHours(-12);
            }

            // The label text toggles at once; FillLabels rewrites it from the hour on the next
            // enabled paint.
            if (lblAMPM.newValue == "AM")
                lblAMPM.newValue = "PM";
            else
                lblAMPM.newValue = "AM";
        }

        private void DateTimeIn_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
            // A right click only focuses and changes no selection.
            if (e.Button == MouseButtons.Right )
            {
                return;
            }
            DateTimeLabel newSelected = null;

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    if (lbl.Selected)
                    {
                        lbl.Selected = false;
                        lbl.BackColor = this.BackColor;
                        lbl.ForeColor = this.ForeColor;
                    }
                    // Picks the label whose bounds contain the click; with overlapping bounds the
                    // last one in Controls wins.
                    if (lbl.Bounds.Contains(e.X, e.Y))
                    {
                        newSelected = lbl;
                    }
                }

            }
            if (newSelected != null)
            {
                newSelected.Selected = true;
                newSelected.BackColor = System.Drawing.SystemColors.Highlight;
                newSelected.ForeColor = System.Drawing.SystemColors.HighlightText;

            }
        }

        private void Label_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus comes first: if it raises OnGotFocus, that selects the first visible label,
            // and the clicked label then replaces the selection.
            Focus();
            if (sender is DateTimeLabel)
            {
                DateTimeLabel newSelected = (DateTimeLabel)sender;
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is DateTimeLabel)
                    {
                        DateTimeLabel lbl = (DateTimeLabel)ctrl;
                        if (lbl.Selected)
                        {
                            lbl.Selected = false;
                            lbl.BackColor = this.BackColor;
                            lbl.ForeColor = this.ForeColor;
                        }
                    }
                }
                newSelected.Selected = true;
                newSelected.BackColor = System.Drawing.SystemColors.Highlight;
                newSelected.ForeColor = System.Drawing.SystemColors.HighlightText;
            }
        }

        private void btUp_Click(object sender, EventArgs e)
        {
        }

        private void btDown_Click(object sender, EventArgs e)
        {            
        }

        private void btLeft_Click(object sender, EventArgs e)
        {
            // The left, right and enter buttons send the same codes as the keys (2, 3 and 4) for
            // the selected field.
            ProcessKey(getSelected(), 2);
        }

        private void btRight_Click(object sender, EventArgs e)
        {
            ProcessKey(getSelected(), 3);
        }

        private void btEnter_Click(object sender, EventArgs e)
        {
            ProcessKey(getSelected(), 4);
            // Cleared after the confirm in either EditControl mode, so item changes refresh the
            // display again.
            _userInput = false;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Repaints only; the layout is redone only if m_bRecalculate is set.
            Invalidate();            
        }
  
        private void DateTimeFormat_PropertyChanged(object sender, EventArgs e)
        {
            // Any format property change forces a full relayout on the next paint.
            m_bRecalculate = true;
            Invalidate();
        }

        /// <summary>
        /// Raises the Resize-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            // Label sizes and positions depend on the control size, so the next paint lays out
            // again.
            m_bRecalculate = true;

            base.OnResize(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the FontChanged-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnFontChanged(EventArgs e)
        {
            // Labels get the new font now; their widths follow on the next paint, which
            // m_bRecalculate triggers.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.Font = this.Font;
                }
            }
            m_bRecalculate = true;
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Raises the BackColorChanged-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // Buttons are set to the system control color here; BackColorButton has to be assigned
            // again to reapply a custom button color.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeInCommandButton)
                {
                    DateTimeInCommandButton btn = (DateTimeInCommandButton)ctrl;
                    btn.BackColor = SystemColors.Control;                  
                }

                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.BackColor = BackColor;
                }
            }
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Raises the ForeColorChanged-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    // Every label, field or separator, gets the new text color.
                    lbl.ForeColor = ForeColor;
                }
            }
            base.OnForeColorChanged(e);
        }

        /// <summary>
        /// Enabled labels get the highlight colors when selected and the normal or blink colors
        /// otherwise; disabled labels get gray text on the disabled background.
        /// </summary>
        private void LabelEnable()
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    DateTimeLabel lbl = (DateTimeLabel)ctrl;
                    lbl.Enabled = Enabled;
                    if(!Enabled)
                    {
                        lbl.BackColor = this.BackColor;
                        lbl.ForeColor = SystemColors.GrayText;
                        if (BackColor == SystemColors.Window) lbl.BackColor = SystemColors.Control;
                    }
                    else
                    { 
                        if (lbl.Selected)
                        {
                            lbl.BackColor = SystemColors.Highlight;
                            lbl.ForeColor = SystemColors.HighlightText;
                        }
                        else
                        {                                  
                            lbl.BackColor = m_bUseBlinkColor ? m_Blink.BlinkColor : this.BackColor;
                            lbl.ForeColor = ForeColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the EnabledChanged-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!Enabled)
            {
                // A disabled control draws its value as one string, so the labels are hidden and
                // lose their indices.
                HideAllLabels();
            }
            m_bRecalculate = true;
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Raises the OnGotFocus-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Gaining focus selects a field at once, so keys act on it immediately.
            SelectFirstVisibleLabel();
        }

        /// <summary>
        /// Walks Controls in the order AddLabelControls added the labels, so it picks by type order
        /// (day name, month name, day, month, year, hour and so on) rather than by screen position.
        /// </summary>
        private void SelectFirstVisibleLabel()
        {
            DateTimeLabel lbl;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeLabel)
                {
                    if (ctrl.Visible)
                    {
                        lbl = ctrl as DateTimeLabel;
                        if (lbl != null) 
                        {
                            selectLabel(lbl.Type);
                            break;
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Raises the OnLostFocus-Event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Leaving the control ends user input and clears the selection, so item updates
            // refresh the display again.
            _userInput = false;
            selectLabel(LabelTypes.None);
            Invalidate();

            base.OnLostFocus(e);
        }

        #endregion

        #region public entities

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        [DefaultValue(typeof(Color), "WindowText")]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                // Passes straight through to the base property; the DefaultValue attribute makes
                // the designer treat WindowText as the default.
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color for the control.
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override System.Drawing.Color BackColor
        {
            get
            {
                // Passes straight through; the attribute marks Window as the designer default.
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets where the buttons are placed in the control.
        /// </summary>
        [DefaultValue(DateTimeInButtonPositions.Right)]
        [Description("Legt fest, wo die Schltflächen im Steuerelement dargestellt werden")]
        [Category("Appearance")]
        public DateTimeInButtonPositions ButtonPosition
        {
            get
            {
                return m_ButtonPosition;
            }
            set
            {
                // Buttons and input row are recalculated on the next paint.
                m_ButtonPosition = value;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the MelveLor process data access item object.
        /// </summary>        
        [Category("MelveLor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Anbindung an die Prozessdatenbank\n")]        
        public MelveLor.DataAccess.Item VWItem
        {
            // Read-only; the designer serializes the item's content rather than replacing the
            // object.
            get
            {
                return m_VWItem;
            }
        }

        /// <summary>
        /// Gets or sets the formatting object.
        /// </summary>        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt das Format der Datums-/Zeitwerte im Steuerelement fest")]    
        [Category("Appearance")]
        public MelveLor.LanguageSwitching.DateTimeFormat DateTimeFormat
        {
            get
            {
                return m_DateTimeFormat;
            }
            set
            {
                // Assigning the same object does nothing. The previous format is unhooked and
                // disposed, so a replaced instance must not be used again; a new non-null one is
                // hooked. Only the recalculation flag is set, so the change shows on the next
                // paint.
                if (m_DateTimeFormat == value) return;
                if (m_DateTimeFormat != null)
                {
                    m_DateTimeFormat.PropertyChanged -= new EventHandler(DateTimeFormat_PropertyChanged);
                    m_DateTimeFormat.Dispose();
                }

                m_DateTimeFormat = value;
                
                if (m_DateTimeFormat != null)
                {
                    m_DateTimeFormat.PropertyChanged += new EventHandler(DateTimeFormat_PropertyChanged);                    
                }                
                m_bRecalculate = true;
            }
        }

        private bool ShouldSerializeDateTimeFormat()
        {
            // Compares FormatDate, FormatTime and Mode with a freshly constructed default; the
            // temporary object is disposed by the using block.
            using (MelveLor.LanguageSwitching.DateTimeFormat dtf = new MelveLor.LanguageSwitching.DateTimeFormat())
            {
                if (m_DateTimeFormat.FormatDate == dtf.FormatDate &&
                    m_DateTimeFormat.FormatTime == dtf.FormatTime &&
                    m_DateTimeFormat.Mode == dtf.Mode)
                {
                    // do not serialize DateTimeFormat object if is default value
                    return false;
                }
            }
            return true;
        }

        private string getFormatedTime()
        {
            // Formats the current system time with the control's format.
            string time = m_DateTimeFormat.FormatDateTime(System.DateTime.Now);
            return time;
        }

        /// <summary>
        /// Gets or sets if we should show Left/Right Buttons
        /// </summary>        
        [Description("Legt fest, ob die Schaltflächen zum Verschieben der Eingabemarke im Steuerelement angezeigt werden sollen")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowLeftRight
        {
            get
            {
                return m_bShowLeftRight;
            }
            set
            {
                // Visibility changes at once; SetButtonPositions decides again on the next paint.
                m_bShowLeftRight = value;
                m_btLeft.Visible = m_bShowLeftRight;
                m_btRight.Visible = m_bShowLeftRight;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets if we should show Up/Down Buttons
        /// </summary>        
        [DefaultValue(true)]
        [Description("Legt fest, ob die Schaltflächen zum inkrementieren/dekrementieren der einzelnen Datums-/Zeitangaben angezeigt werden sollen")]
        [Category("Appearance")]
        public bool ShowUpDown
        {
            get
            {
                return m_bShowUpDown;
            }
            set
            {
                m_bShowUpDown = value;
                m_btUp.Visible = m_bShowUpDown;
                m_btDown.Visible = m_bShowUpDown;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets if we should show the Enter Button
        /// </summary>        
        [Description("Legt fest, ob die Schaltfläche zum Bestätigen der Eingaben im Steuerelement angezeigt werden soll")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowEnter
        {
            get
            {
                return m_bShowEnter;
            }
            set
            {
                m_bShowEnter = value;
                m_btEnter.Visible = m_bShowEnter;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the width of the Up/Down and Left/Right Buttons-Width
        /// </summary>        
        [Description("Legt die Breite der Schaltflächen im Steuerelement fest")]
        [Category("Appearance")]
        [DefaultValue(1)]        
        public double ButtonWidth
        {
            get
            {
                return m_dblButtonWidth;
            }
            set
            {
                // Values outside (0, 1] are ignored and keep the old width, so 1.5 or 0 change
                // nothing.
                if (value > 1 || value <= 0)
                    return;
               
                m_dblButtonWidth = value;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the buttons.
        /// </summary>        
        [DefaultValue(typeof(Color), "ControlText")]
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Legt die Textfarbe der Schaltflächen im Steuerelement fest")]
        public Color ForeColorButton
        {
            get
            {
                return m_ForeColorButton;
            }
            set
            {
                // Each button gets both CurrentForeColor, used for its glyph, and ForeColor.
                m_ForeColorButton = value;
                SetButtonForeColor();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the background color of the buttons.
        /// </summary>        
        [Description("Legt die Hintergrundfarbe der Schaltflächen im Steuerelement fest")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]    
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Control")]
        public Color BackColorButton
        {
            get
            {
                return m_BackColorButton;
            }
            set
            {
                // Each button gets the color and repaints.
                m_BackColorButton = value;
                SetButtonBackColor();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets if we should edit the process variable value or we should work decoupled        
        /// </summary>        
        [Category("Behavior")]
        [Description("Legt fest, wann die Eingaben im Steuerelement als geändert gemeldet werden")]        
        [DefaultValue(true)]
        public bool EditControl
        {
            get
            {
                return m_bEditControl;
            }
            set
            {
                // Read at each step and confirm, so a switch affects only later actions.
                m_bEditControl = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum of edited datetime object.
        /// </summary>        
        [Category("Behavior")]
        [DefaultValue("")]
        internal DateTime DateTimeMin
        {
            get
            {
                return m_DateTimeMin;
            }
            set
            {
                // Stored only; ProcessKey and DirectNumberInput do not consult the minimum or
                // maximum.
                m_DateTimeMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum of edited datetime object.
        /// </summary>        
        [Category("Behavior")]
        internal DateTime DateTimeMax
        {
            get
            {
                return m_DateTimeMax;
            }
            set
            {
                m_DateTimeMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the date/time value shown for editing.
        /// </summary>        
        [Description("Legt den Wert der Datums-/Zeitangabe fest, der im Steuerelement zum Bearbeiten angezeigt wird")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Data")]
        public DateTime Value
        {
            get
            {
                return m_editableDateTime;
            }
            set
            {
                // Sets both the confirmed and the shown value, discarding an edit in progress;
                // neither the item nor Change is touched. Reading returns the last confirmed
                // value, which differs from EditableValue while an edit with EditControl true is
                // open.
                m_editableDateTime = value;
                m_DateTime = m_editableDateTime;
                Invalidate();
            }
        }


        /// <summary>
        /// Gets the current value while editing, if the edited value is specified using EditControl-Property.
        /// </summary>        
        [Browsable(false)]
        [Category("Data")]
        [Description("Gibt den Wert während des Editierens zurück, wenn eine entkoppelte Eingabe über 'editControl' eingestellt ist")]
        public DateTime EditableValue
        {
            get
            {
                // The shown value, including unconfirmed steps.
                return m_DateTime;
            }
        }

        /// <summary>
        /// Gets or sets the layout of Up/Down Buttons
        /// </summary>        
        [Description("Legt die Anordnung der Schaltflächen fest, die zum inkrementieren/dekrementieren der Datums-/Zeitangaben im Steuerelement dienen")]
        [DefaultValue(DateTimeInButtonStyle.Vertical)]
        [Category("Appearance")]
        public DateTimeInButtonStyle UpDownStyle
        {
            get
            {
                return m_enumUpDownStyle;
            }
            set
            {
                // The button layout is redone on the next paint.
                m_enumUpDownStyle = value;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the layout of Left/Right Buttons
        /// </summary>        
        [DefaultValue(DateTimeInButtonStyle.Horizontal)]
        [Category("Appearance")]
        [Description("Legt die Anordnung der Schaltflächen fest, die zum Verschieben der Eingabemarke im Steuerelement dienen")]
        public DateTimeInButtonStyle LeftRightStyle
        {
            get
            {
                return m_enumLeftRightStyle;
            }
            set
            {
                m_enumLeftRightStyle = value;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the text alignment of the control.
        /// </summary>
        [Description("Legt die Textausrichtung im Steuerelement fest")]
        [Category("Appearance")]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign
        {
            get
            {
                return m_TextAlign;
            }
            set
            {
                // Changes both vertical and horizontal placement of the label row, so the layout
                // is redone.
                m_TextAlign = value;
                m_bRecalculate = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the border.
        /// </summary>        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Umrandung des Steuerelementes")]
        [Category("Appearance")]
        public ControlBorder Border
        {
            get
            {
                // Read-only; the designer serializes the border's content.
                return m_Border;
            }
        }

        private bool ShouldSerializeBorder()
        {
            // The border is serialized only when one of the five compared settings differs from a
            // new ControlBorder.
            ControlBorder controlBorder = new ControlBorder();
            if (m_Border.Color1 == controlBorder.Color1 &&
                m_Border.Color2 == controlBorder.Color2 &&
                m_Border.Color3 == controlBorder.Color3 &&
                m_Border.Style == controlBorder.Style &&
                m_Border.Width == controlBorder.Width)
            {
                // do not serialize border object if is default value
                return false;
            }
            return true;            
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Setting the font raises OnFontChanged, which starts a relayout.
                base.Font = value;
            }
        }

        private bool ShouldSerializeFont()
        {
            Control me = this;
            // Invokes Control's non-public ShouldSerializeFont by reflection; the font is
            // serialized only when that says so and no FontClass is set, since a font class
            // supplies the font at run time.
            bool shouldSerialize = (bool)typeof(Control).InvokeMember("ShouldSerializeFont",
                BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, me, null);
            return shouldSerialize && String.IsNullOrEmpty(m_LocalizedFont.FontClass);
        }

        /// <summary>
        /// Gets or sets the font class.
        /// </summary>
        [Category("Appearance")]
        [Description("Bezug auf eine Fontklassendefinition aus der Projektdatenbank")]        
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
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
                // During loading UpdateFont is skipped; OnEndInit applies it.
                if (!m_bLoading) 
                {
                    UpdateFont();
                }
                Invalidate();
            }
        }

        private void UpdateFont()
        {
            // An empty FontClass or a null font from GetFont keeps the current font; otherwise
            // assigning Font starts a relayout through OnFontChanged.
            if (!String.IsNullOrEmpty(m_LocalizedFont.FontClass))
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
            // Language changes can change the localized pattern, so the layout is redone, the
            // selection cleared and the font class applied again.
            m_iLCID = e.NewLCID;
            m_bRecalculate = true;
            selectLabel(LabelTypes.None);
            UpdateFont();
            Invalidate();
        }

        #endregion
        
        #region Change-Event

        /// <remarks>The event raised to users.</remarks>
        /// <summary>
        /// Occurs after the value has changed
        /// </summary>
        public event DateTimeInChangeEventHandler Change;

        /// <summary>
        /// Raises the Change event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected virtual void OnChange(DateTimeInChangeEventArgs e)
        {
            // Raised only when a handler is attached.
            if (Change != null)
            {
                Change(this, e);
            }
        }

        /// <summary>
        /// Fires the Change event.
        /// </summary>
        private void FireChangeEvent(DateTime val, DateTime previousValue)
        {
            // The confirmed value takes m_DateTime before the event, so handlers reading Value
            // already see the new value.
            m_editableDateTime = m_DateTime;
            OnChange(new DateTimeInChangeEventArgs(val, previousValue));
        }

        #endregion        

        #region VerifyEdit-Event

        /// <remarks>The event raised to users.</remarks>
        /// <summary>
        /// Occurs after the user executed a change made while editing the control
        /// </summary>
        public event DateTimeInVerifyEditValueEventHandler VerifyEditValue;

        /// <summary>
        /// Raises the VerifyEditValue event.
        /// </summary>
        /// <param name="e">
        /// Provides event information.
        /// </param>
        protected virtual void OnVerifyEditValue(DateTimeInVerifyEditValueEventArgs e)
        {
            if (VerifyEditValue != null)
            {
                VerifyEditValue(this, e);
            }
        }

        /// <summary>
        /// Fires the VerifyEditValue event and takes over the results.
        /// </summary>
        private void FireVerifyEditValueEvent(ref Boolean cancel, ref DateTime editedValue)
        {
            // Handlers work on one args object; its Cancel and EditedValue are copied back to the
            // caller.
            DateTimeInVerifyEditValueEventArgs e = new DateTimeInVerifyEditValueEventArgs(cancel, editedValue);
            OnVerifyEditValue(e);
            editedValue = e.EditedValue;
            cancel = e.Cancel;            
        }

        /// <summary>
        /// Ends an edit that is decoupled by "EditControl".
        /// </summary>
        /// <param name="transmitEditResult">If True, the edit is confirmed as with the Enter key
        /// and the VerifyEditValue event occurs; otherwise the last confirmed value is restored.</param> 
        public void StopEdit(bool transmitEditResult)
        {
            // ProcessKey with None and 4 runs the confirm branch regardless of the selected field:
            // with EditControl false it writes and raises Change, with true it raises
            // VerifyEditValue.
            if (transmitEditResult)
            {              
                ProcessKey(LabelTypes.None,4);                
            }
            else
            {
                // Cancel: the shown value returns to the last confirmed one, and an attached item
                // is written back to it; write errors are ignored and Change is not raised.
                m_DateTime = m_editableDateTime;
                if (m_VWItem.IsAttached)
                {
                    try
                    { 
                        m_VWItem.Value = m_editableDateTime;
                    }
                    catch
                    { }
                }
            }
        }


        #endregion

        #region VWItem-Methods

      
        private void VWItem_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)            
        {
            // Changes caused by the Value property or StopEdit are forwarded as ChangedByEditing,
            // subject to the filter in OnChangedByEditing.
            if (e.Source == MelveLor.DataAccess.ChangeSources.ValueProperty  || e.Source == MelveLor.DataAccess.ChangeSources.StopEdit)
                OnChangedByEditing(this, e);
            // While the user edits, incoming values are ignored, so the display keeps the edit.
            if (_userInput)
                return;                        

            try
            {
                // Only a named, attached item overrides the shown values; conversion errors keep
                // the current ones.
                if (m_VWItem.Name != "" && m_VWItem.IsAttached)
                {
                    m_editableDateTime = System.Convert.ToDateTime(m_VWItem.Value);
                    m_DateTime = m_editableDateTime;
                }
            }
            catch
            { }
            // Refreshes field texts without touching separators, then repaints.
            FillLabels(false);
            Invalidate();
        }
        #region Event ChangedByEdit

        /// <remarks>The event raised to users.</remarks>
        /// <summary>
        /// Occurs when the linked process variable value is changed through the control
        /// </summary>
        [Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]        
        [Category("MelveLor")]
        public event MelveLor.DataAccess.ChangeHandler ChangedByEditing;


        protected virtual void OnChangedByEditing(object sender, MelveLor.DataAccess.ChangeEventArgs e)
        {
            // While input runs without a confirm in progress, the event is held back.
            if (_userInput && !_onEnter)
                return;
            if (ChangedByEditing != null)
            {
                ChangedByEditing(this, e);
            }
        }
        #endregion


        private void AttachItem()
        {
            if (m_VWItem == null)
                return;
            // Removing before adding keeps a single subscription when OnEndInit and AttachItems
            // both attach.
            m_VWItem.Change -= new ChangeHandler(VWItem_Change);
            m_VWItem.Change += new ChangeHandler(VWItem_Change);
            if (!m_VWItem.IsAttached)
            {
                m_VWItem.Attach();
            }
            try
            {
                // Takes the item's current value as both shown and confirmed value; a failed
                // conversion keeps the current value.
                if (m_VWItem.IsAttached && m_VWItem.Name != "")
                {
                    m_editableDateTime = System.Convert.ToDateTime(m_VWItem.Value);
                    m_DateTime = m_editableDateTime;
                }
            }
            catch
            { }
        }
        
        private void DetachItem()
        {
            if (m_VWItem == null)
                return;
            // Unhooks the Change handler before detaching, so a detached item no longer updates
            // the display.
            m_VWItem.Change -= new ChangeHandler(VWItem_Change);
            m_VWItem.Detach();
        }

        private void DisposeItem()
        {
            if (m_VWItem == null)
                return;
            DetachItem();
            m_VWItem.Dispose();
        }

        private void SetButtonBackColor()
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeInCommandButton)
                {
                    DateTimeInCommandButton btn = (DateTimeInCommandButton)ctrl;
                    // Applies the stored button background to every command button and repaints
                    // it.
                    btn.BackColor = m_BackColorButton;
                    btn.Invalidate();
                }
            }
        }
        private void SetButtonForeColor()
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DateTimeInCommandButton)
                {
                    DateTimeInCommandButton btn = (DateTimeInCommandButton)ctrl;
                    btn.CurrentForeColor = m_ForeColorButton;
                    btn.ForeColor = m_ForeColorButton;
                    btn.Invalidate();
                }
            }
        }

        #endregion VWItem-Methods
        #region Timer

        /// <summary>
        /// Delay and interval values for the auto-repeat of the up/down buttons.
        /// </summary>
        [Category("Settings")]        
        [Description("Legt fest, wie der Wert bei gedrückter Up-/Down-Schaltfläche geändert wird")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TimeSettings TimeSettings
        {
            get { return m_IncrementTimeSettings; }
            set { m_IncrementTimeSettings = value;}
        }

        /// <summary>
        /// Direction of the auto-repeat: true steps up, false steps down.
        /// </summary>
        bool m_bIncrement = true;

      
        /// <summary>
        /// IncrementDelay measures the time to the next speed stage; IncrementInterval repeats the
        /// step.
        /// </summary>
        private System.Windows.Forms.Timer IncrementDelay = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer IncrementInterval = new System.Windows.Forms.Timer();

        TimeSettings m_IncrementTimeSettings = new TimeSettings();

        private void AttachTimer()
        {
                        
            // Remove-then-add keeps a single subscription if OnEndInit runs more than once.
            IncrementDelay.Tick -= new System.EventHandler(this.IncrementDelay_Tick);
            IncrementInterval.Tick -= new System.EventHandler(this.IncrementInterval_Tick);
            IncrementDelay.Tick += new System.EventHandler(this.IncrementDelay_Tick);
            IncrementInterval.Tick += new System.EventHandler(this.IncrementInterval_Tick);
            m_btDown.MouseDown -= new MouseEventHandler(Decrement_MouseDown);
            m_btDown.MouseUp -= new MouseEventHandler(Decrement_MouseUp);
            m_btDown.MouseDown += new MouseEventHandler(Decrement_MouseDown);
            m_btDown.MouseUp += new MouseEventHandler(Decrement_MouseUp);

            m_btUp.MouseDown -= new MouseEventHandler(Increment_MouseDown);
            m_btUp.MouseUp -= new MouseEventHandler(Increment_MouseUp);
            m_btUp.MouseDown += new MouseEventHandler(Increment_MouseDown);
            m_btUp.MouseUp += new MouseEventHandler(Increment_MouseUp);
            
        }

        private void DetachTimer()
        {
            
            m_btDown.MouseDown -= new MouseEventHandler(Decrement_MouseDown);
            m_btDown.MouseUp -= new MouseEventHandler(Decrement_MouseUp);

            m_btUp.MouseDown -= new MouseEventHandler(Increment_MouseDown);
            m_btUp.MouseUp -= new MouseEventHandler(Increment_MouseUp); 
          
            IncrementDelay.Tick -= new System.EventHandler(this.IncrementDelay_Tick);
            IncrementInterval.Tick -= new System.EventHandler(this.IncrementInterval_Tick);



            // Both repeat timers are disposed here and not restarted afterwards.
            IncrementDelay.Dispose();
            IncrementInterval.Dispose();
        }

        /// <summary>
        /// Auto-repeat speed stage from 0 to 3; MouseDown and MouseUp reset it to 0.
        /// </summary>
        int m_iSpeedStatus = 0;

        private void IncrementInterval_Tick(object sender, System.EventArgs e)
        {
            // Each repeat tick steps the selected field once in the current direction.
            if (m_bIncrement == true)
                ProcessKey(getSelected(), 1);
            else
                ProcessKey(getSelected(), -1);
        }

        private void IncrementDelay_Tick(object sender, System.EventArgs e)
        {
            // Advances the speed stage and restarts both timers: stage 0 switches to Delay2 and
            // Interval1, stage 1 to Delay3 and Interval2, stage 2 to Interval3 with the delay
            // kept, and stage 3 changes nothing.
            IncrementInterval.Enabled = false;
            IncrementDelay.Enabled = false;

            if (m_iSpeedStatus == 0)
            {
                IncrementDelay.Interval = m_IncrementTimeSettings.Delay2;
                IncrementInterval.Interval = m_IncrementTimeSettings.Interval1;
                m_iSpeedStatus = m_iSpeedStatus + 1;
            }
            else if (m_iSpeedStatus == 1)
            {
                IncrementDelay.Interval = m_IncrementTimeSettings.Delay3;
                IncrementInterval.Interval = m_IncrementTimeSettings.Interval2;
                m_iSpeedStatus = m_iSpeedStatus + 1;
            }
            else if (m_iSpeedStatus == 2)
            {
                IncrementInterval.Interval = m_IncrementTimeSettings.Interval3;
                m_iSpeedStatus = m_iSpeedStatus + 1;
            }            

            IncrementInterval.Enabled = true;
            IncrementDelay.Enabled = true;
        }

        private void Decrement_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // One step happens at once on press; repeating starts only after the first delay tick
            // enables the interval timer.
            _userInput = true;
            m_bIncrement = false;
            m_iSpeedStatus = 0;
            ProcessKey(getSelected(), -1);
            m_bIncrement = false;
            IncrementDelay.Enabled = true;
        }

        private void Increment_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _userInput = true;
            m_bIncrement = true;
            m_iSpeedStatus = 0;
            ProcessKey(getSelected(), 1);
            m_bIncrement = true;
            IncrementDelay.Enabled = true;
        }

        private void Decrement_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Releasing stops both timers and resets the delay to Delay1 for the next press.
            IncrementInterval.Enabled = false;
            IncrementDelay.Enabled = false;
            m_iSpeedStatus = 0;
            IncrementDelay.Interval = m_IncrementTimeSettings.Delay1;
        }

        private void Increment_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Same reset as for the down button.
            IncrementDelay.Enabled = false;
            IncrementInterval.Enabled = false;
            m_iSpeedStatus = 0;
            IncrementDelay.Interval = m_IncrementTimeSettings.Delay1;
        }

        #endregion

              
       
        public override System.Type[] GetSupportedEventAgents()
        {
            // Declares the two event agent types this control supports.
            System.Type[] returnValue = new System.Type[2];
            returnValue[0] = typeof(InputControlEventAgent);
            returnValue[1] = typeof(ItemEventAgent);
            return returnValue;
        }

        public override string GetDefaultEvent()
        {
            // Matches the DefaultEvent attribute on the class.
            return "Change";
        }

        public override void AttachItems()
        {
            base.AttachItems();
            
            // Attaches the item only when it is not attached already, such as after
            // AttachItemLogic deferred it.
            if (!m_VWItem.IsAttached)
            {
                AttachItem();
            }
        }

        public override void DetachItems()
        {
            base.DetachItems();
            // Detaches the item and its Change handler only when attached.
            if (m_VWItem.IsAttached)
            {
                DetachItem();
            }
        }

        #region LabelTypes Enumeration

        /// <summary>
        /// Field and separator kinds; None marks no selection, and no label is created with it.
        /// Several separator labels share Space.
        /// </summary>
        internal enum LabelTypes
        {
            DayName,
            MonthName,
            Day,
            Month,
            Year,
            Hour,
            Minute,
            Second,
            Milli,
            AMPM,
            Space,
            TimeSep,
            MilliSep,
            DateSep,
            NameSep,
            None
        }

        #endregion

        #region Label Control

        /// <summary>
        /// Label for one field or separator that carries its type, a selection flag and a
        /// navigation Index (0 means not placed).
        /// </summary>
        internal class DateTimeLabel : System.Windows.Forms.Label
        {
            private LabelTypes m_Type;
            private bool m_bSelected;
            private int m_iIndex = 0;

            /// <summary>
            /// lastValue only stores this; the texts shown come from m_strNewValue and Text.
            /// </summary>
            private string m_strLastValue = "";
            private string m_strNewValue = "";

            public DateTimeLabel(LabelTypes labelType)
            {
                m_Type = labelType;
            }

            public int OwnAutoSize(Graphics g, Font font, int iBorder)
            {
                // Empty text gives width 0, which removes a field from the row's width.
                if (m_strNewValue == "")
                {
                    this.Width = 0;
                    return Width;
                }

                // Text is measured without the padding that GDI+ adds at each end (Mono adds none),
                // so adjacent labels sit tight. For example, a width of 16.3 becomes Ceiling 17.
                Width = (int)(Math.Ceiling(g.MeasureString(m_strNewValue, font, PointF.Empty, StringFormat.GenericTypographic).Width));
                Height = (int)(Math.Ceiling(g.MeasureString(m_strNewValue, font).Height));
                // A slash gets 2 extra pixels.
                if (m_strNewValue == "/")
                {
                    Width += 2;
                }
                // Space labels are always 2 pixels wide, whatever their text.
                if (m_Type == LabelTypes.Space)
                {
                    Width = 2;
                }
                return Width;
            }

            public LabelTypes Type
            {
                get
                {
                    return m_Type;
                }
                set
                {
                    m_Type = value;
                }
            }

            public string lastValue
            {
                get
                {
                    return m_strLastValue;
                }
                set
                {
                    if (value != null)
                        m_strLastValue = value;
                }
            }

            public string newValue
            {
                get
                {
                    return Text;
                }
                // Null is ignored. OwnAutoSize measures the value stored here, not Text, so a
                // direct Text assignment, as in SetLabelPositions, does not change the measured
                // width.
                set
                {
                    if (value != null)
                    {
                        m_strNewValue = value;

                        Text = m_strNewValue;
                    }
                }
            }

            public bool Selected
            {
                get
                {
                    return m_bSelected;
                }
                set
                {
                    m_bSelected = value;
                }
            }

            /// <summary>
            /// Position in the field row, assigned by SetLabelPositions and reset to 0 by
            /// HideAllLabels.
            /// </summary>
            public int Index
            {
                get
                {
                    return m_iIndex;
                }
                set
                {
                    m_iIndex = value;
                }
            }
        }
        #endregion

        #region CommandButton Control

        internal class DateTimeInCommandButton : CommandButton
        {
            /// <summary>
            /// Glyph code from the constructor; state is true while the mouse is pressed and shifts
            /// the glyph by one pixel.
            /// </summary>
            int iButtonType;
            bool state = false;
            private Color m_ForeColor = SystemColors.ControlText;
            public Color CurrentForeColor
            {
                get
                {
                    // A disabled button draws its glyph in gray whatever color was set.
                    if (Enabled == false)
                        return SystemColors.GrayText;
                    return m_ForeColor;
                }
                set
                {
                    m_ForeColor = value;
                }
            }


            public DateTimeInCommandButton(int iType)
                : base()
            {
                iButtonType = iType;
            }
      

            protected override void OnPaint(PaintEventArgs e)
            {
                // The base paints the button first; the glyph is drawn over it.
                base.OnPaint(e);
                Rectangle pRect = new Rectangle(0, 0, Width, Height);
                switch (iButtonType)
                {

                    case 1:
                        DrawUpArrow(e.Graphics, pRect);
                        break;
                    case 2:
                        DrawDownArrow(e.Graphics, pRect);
                        break;
                    case 3:
                        DrawLeftArrow(e.Graphics, pRect);
                        break;
                    case 4:
                        DrawRightArrow(e.Graphics, pRect);
                        break;
                    case 5:
                        DrawEnterButton(e.Graphics, pRect);
                        break;

                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                state = true;
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                state = false;
                base.OnMouseUp(e);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                // Losing focus drops the pressed look even without a mouse-up.
                state = false;
                base.OnLostFocus(e);
            }

            private void DrawEnterButton(Graphics g, Rectangle rectButton)
            {
                // Shrinks the area by 2 pixels, centers a square in it, and offsets it by one
                // pixel when pressed.
                rectButton.Inflate(-2, -2);
                int iDown = state ? 1 : 0;

                Rectangle drawArea = rectButton;
                if (rectButton.Width > rectButton.Height)
                {
                    drawArea.X = drawArea.X + (rectButton.Width - rectButton.Height) / 2;
                    drawArea.Width = drawArea.Height;
                }
                else
                    if (rectButton.Height > rectButton.Width)
                    {
                        drawArea.Y = drawArea.Y + (rectButton.Height - rectButton.Width) / 2;
                        drawArea.Height = drawArea.Width;
                    }

                drawArea.Offset(iDown, iDown);
                // Points lie on an 8-unit grid of the square's side: side 16 gives unit 2, so the
                // first point is (2, 12) from the square's corner.
                int iWidth = drawArea.Height / 8;

                Point[] ptLines = new Point[9];
                ptLines[0].Y = iWidth * 6;
                ptLines[0].X = iWidth;

                ptLines[1].Y = iWidth * 8;
                ptLines[1].X = iWidth * 3;

                ptLines[2].Y = iWidth * 7;
                ptLines[2].X = iWidth * 3;

                ptLines[3].Y = iWidth * 7;
                ptLines[3].X = iWidth * 7;

                ptLines[4].Y = iWidth;
                ptLines[4].X = iWidth * 7;

                ptLines[5].Y = iWidth;
                ptLines[5].X = iWidth * 5;

                ptLines[6].Y = iWidth * 5;
                ptLines[6].X = iWidth * 5;

                ptLines[7].Y = iWidth * 5;
                ptLines[7].X = iWidth * 3;

                ptLines[8].Y = iWidth * 4;
                ptLines[8].X = iWidth * 3;

                for (int i = 0; i < 9; i++)
                {
                    ptLines[i].X += drawArea.X;
                    ptLines[i].Y += drawArea.Y;
                }

                Brush myBrush = new SolidBrush(CurrentForeColor);
                g.FillPolygon(myBrush, ptLines);
                myBrush.Dispose();
            }

            private void DrawUpArrow(Graphics g, Rectangle rectButton)
            {
                // A tall button draws into a centered square.
                if (rectButton.Height > rectButton.Width)
                {
                    rectButton.Y = (rectButton.Height - rectButton.Width) / 2;
                    rectButton.Height = rectButton.Width;
                }

                Point[] ptLines = new Point[3];
                int iPadding = 4;
                int iDown = state ? 1 : 0;

                int iWidth = rectButton.Right - rectButton.Left - iPadding;
                int iHeight = rectButton.Bottom - rectButton.Top - iPadding;
                // Example 20 by 20: iWidth and iHeight are 16, iSide is 5, and iMaxLine 9 stays
                // within 13; the apex is at (10, 6) and the base at y 12 from x 5 to 15.
                int iSide = iHeight / 3;
                int iMaxLine = iSide * 2 - 1;

                // On narrow buttons the triangle shrinks so its base fits the width.
                if (iMaxLine > iWidth - 3)
                {
                    iMaxLine = iWidth - 3;
                    iSide = iMaxLine / 2;
                }


                ptLines[0].Y = rectButton.Top + 1 + iDown + (iHeight - iSide) / 2;
                ptLines[0].X = rectButton.Left + 2 + iDown + iWidth / 2;

                ptLines[1].X = ptLines[0].X + iSide;
                ptLines[1].Y = ptLines[0].Y + (iSide + 1);

                ptLines[2].X = ptLines[0].X - iSide;
                ptLines[2].Y = ptLines[1].Y;

                Brush myBrush = new SolidBrush(CurrentForeColor);
                g.FillPolygon(myBrush, ptLines);
                myBrush.Dispose();
            }

            private void DrawDownArrow(Graphics g, Rectangle rectButton)
            {
                if (rectButton.Height > rectButton.Width)
                {
                    rectButton.Y = (rectButton.Height - rectButton.Width) / 2;
                    rectButton.Height = rectButton.Width;
                }

                Point[] ptLines = new Point[3];
                int iPadding = 4;
                int iDown = state ? 1 : 0;

                int iWidth = rectButton.Right - rectButton.Left - iPadding;
                int iHeight = rectButton.Bottom - rectButton.Top - iPadding;
                // Example 20 by 20: iSide is 5; the apex points down at (10, 13) and the base runs
                // at y 8 from x 6 to 15.
                int iSide = iHeight / 3;
                int iMaxLine = iSide * 2 - 1;

                if (iMaxLine > iWidth - 3)
                {
                    iMaxLine = iWidth - 3;
                    iSide = iMaxLine / 2;
                }


                ptLines[0].Y = rectButton.Top + 3 + iDown + (iHeight - iSide) / 2 + iSide;
                ptLines[0].X = rectButton.Left + 2 + iDown + iWidth / 2;

                ptLines[1].X = ptLines[0].X + iSide;
                ptLines[1].Y = ptLines[0].Y - iSide;

                ptLines[2].X = ptLines[0].X - (iSide - 1);
                ptLines[2].Y = ptLines[1].Y;

                Brush myBrush = new SolidBrush(CurrentForeColor);
                g.FillPolygon(myBrush, ptLines);
                myBrush.Dispose();
            }

            private void DrawLeftArrow(Graphics g, Rectangle rectButton)
            {
                // A wide button draws into a centered square.
                if (rectButton.Width > rectButton.Height)
                {
                    rectButton.X = (rectButton.Width - rectButton.Height) / 2;
                    rectButton.Width = rectButton.Height;
                }

                Point[] ptLines = new Point[3];
                int iPadding = 4;
                int iDown = state ? 1 : 0;

                int iWidth = rectButton.Right - rectButton.Left - iPadding;
                int iHeight = rectButton.Bottom - rectButton.Top - iPadding;
                // Example 20 by 20: iSide is 5; the apex points left at (6, 10) and the base runs
                // at x 11 from y 5 to 15.
                int iSide = iWidth / 3;
                int iMaxLine = iSide * 2 - 1;

                if (iMaxLine > iHeight - 3)
                {
                    iMaxLine = iHeight - 3;
                    iSide = iMaxLine / 2;
                }

                ptLines[0].X = rectButton.Left + 1 + iDown + (iWidth - iSide) / 2;
                ptLines[0].Y = rectButton.Top + 2 + iDown + iHeight / 2;

                ptLines[1].X = ptLines[0].X + iSide;
                ptLines[1].Y = ptLines[0].Y + iSide;

                ptLines[2].X = ptLines[1].X;
                ptLines[2].Y = ptLines[0].Y - iSide;

                Brush myBrush = new SolidBrush(CurrentForeColor);
                g.FillPolygon(myBrush, ptLines);
                myBrush.Dispose();
            }

            private void DrawRightArrow(Graphics g, Rectangle rectButton)
            {
                if (rectButton.Width > rectButton.Height)
                {
                    rectButton.X = (rectButton.Width - rectButton.Height) / 2;
                    rectButton.Width = rectButton.Height;
                }
                Point[] ptLines = new Point[3];
                int iPadding = 4;
                int iDown = state ? 1 : 0;

                int iWidth = rectButton.Right - rectButton.Left - iPadding;
                int iHeight = rectButton.Bottom - rectButton.Top - iPadding;
                // Example 20 by 20: iSide is 5; the apex points right at (13, 10) and the base
                // runs at x 8 from y 5 to 15.
                int iSide = iWidth / 3;
                int iMaxLine = iSide * 2 - 1;

                if (iMaxLine > iHeight - 3)
                {
                    iMaxLine = iHeight - 3;
                    iSide = iMaxLine / 2;
                }

                ptLines[0].X = rectButton.Left + 3 + iDown + (iWidth - iSide) / 2 + iSide;
                ptLines[0].Y = rectButton.Top + 2 + iDown + iHeight / 2;

                ptLines[1].X = ptLines[0].X - iSide;
                ptLines[1].Y = ptLines[0].Y + iSide;

                ptLines[2].Y = ptLines[0].Y - iSide;
                ptLines[2].X = ptLines[1].X;

                Brush myBrush = new SolidBrush(CurrentForeColor);
                g.FillPolygon(myBrush, ptLines);
                myBrush.Dispose();
            }
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Limits stored by DateTimeMin and DateTimeMax, initialized to the full DateTime range.
        /// </summary>
        DateTime m_DateTimeMin = DateTime.MinValue;
        DateTime m_DateTimeMax = DateTime.MaxValue;

        #endregion
    }
}
