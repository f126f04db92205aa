/*
 * Shows a touch keypad that edits the text or value of another control. Show or ShowDialog stores
 * the target control and calls InitializeInputBehavior, which copies the target's value, limits,
 * password character and caption into the inner numEdit. CalcLocation then positions the pad and
 * the form is shown. Character buttons cycle through the characters in their Tag while held: the
 * first press types one, and timer ticks replace it with the next. Return or Escape reaching
 * numEdit writes the value back or discards it, then closes the pad. Every deactivation runs
 * ClearSettings, and the shift button cycles three states that relabel the buttons.
 */
namespace MelveLor.Forms.Internals
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Label = MelveLor.Forms.Label;
    using MelveLor;
    using MelveLor.DataAccess;
    using MelveLor.LanguageSwitching;

    public class FAlphaPad320x240 : Form, IInputPad
    {
        /// <summary>
        /// True only between ShowDialog and the next ClearSettings; it decides whether closing sets
        /// DialogResult or calls Hide.
        /// </summary>
        private bool m_bModal;
        /// <summary>
        /// Control receiving the edited value; set by Show/ShowDialog and reset to null by
        /// ClearSettings on every deactivation.
        /// </summary>
        private System.Windows.Forms.Control m_Control;
        private string m_strCaption = "";
        /// <summary>
        /// Created with the form and disposed in Dispose(bool).
        /// </summary>
        private MelveLor.LanguageSwitching.Localization m_Localization = new MelveLor.LanguageSwitching.Localization();
        /// <summary>
        /// Characters from the Tag of the button last pressed; cmd_MouseDown and the timer tick
        /// walk through them.
        /// </summary>
        private char[] m_chars;
        /// <summary>
        /// Next position in m_chars to type; wraps to 0 after the last character and is reset to 0
        /// on mouse up.
        /// </summary>
        private int m_nCharIndex;
        /// <summary>
        /// Keyboard mode 0, 1 or 2, cycled by cmdShift; SetButtons and SetButton read it to pick
        /// captions and characters.
        /// </summary>
        private int m_nShiftState;
        /// <summary>
        /// mX and mY hold the pointer position inside lblCaption at mouse down, used as the drag
        /// offset.
        /// </summary>
        private int mX;
        private int mY;
        private System.ComponentModel.IContainer components;
        private NumEdit numEdit;
        private CommandButton cmd11;
        private CommandButton cmd14;
        private CommandButton cmd15;
        private CommandButton cmd13;
        private CommandButton cmd06;
        private CommandButton cmd07;
        private CommandButton cmd08;
        private CommandButton cmd01;
        private CommandButton cmd02;
        private CommandButton cmd03;
        private CommandButton cmd12;
        private CommandButton cmd10;
        private CommandButton cmdEsc;
        private CommandButton cmdEnter;
        private CommandButton cmd09;
        private Label lblCaption;
        private Label lbInputBack;
        private CommandButton cmdShift;
        private CommandButton cmd04;
        private CommandButton cmd05;
        private CommandButton cmdClear;
        /// <summary>
        /// Fires every 500 ms while a character button is held to step to that button's next
        /// character.
        /// </summary>
        private System.Windows.Forms.Timer tmrMouseDown;

        /// <summary>
        /// SetButtons runs before any target is known; InitializeInputBehavior then only loads the
        /// default caption, relabels the buttons and focuses numEdit.
        /// </summary>
        public FAlphaPad320x240()
        {
            InitializeComponent();

            this.SetButtons();
            this.InitializeInputBehavior();
        }
        /// <summary>
        /// A non-modal pad hides itself once another window takes focus; settings are cleared on
        /// every deactivation, so the next Show must rebuild them from its control.
        /// </summary>
        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);

            if (!this.m_bModal && this.Visible)
                this.Hide();

            this.ClearSettings();
        }
        /// <summary>
        /// Scales every direct child's font by the horizontal factor, e.g. dx 1.5 turns numEdit's
        /// 11.25 pt into 16.875 pt.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);

            // Alle Schriftgrößen skalieren:
            foreach (System.Windows.Forms.Control ctl in this.Controls)
                ctl.Font = this.ScaleFont(ctl.Font, dx);
        }
        /// <summary>
        /// Hides the inherited Dispose and forwards to it, which leads to Dispose(bool) below.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// Pass-through to the form's own Location; CalcLocation and the caption drag both set it.
        /// </summary>
        public new System.Drawing.Point Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }
        public new void Scale(float ratio)
        {
            base.Scale(ratio);
        }
        /// <summary>
        /// m_Control must be set before InitializeInputBehavior reads it, and the location is
        /// computed afterwards because CalcLocation uses this pad's size.
        /// </summary>
        public void Show(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
        {
            this.m_bModal = false;
            this.m_Control = editControl;
            this.InitializeInputBehavior();

            this.Location = this.CalcLocation(position, editControl);
            base.Show();
        }
        /// <summary>
        /// Same setup as Show, but blocks until a handler sets DialogResult.
        /// </summary>
        public void ShowDialog(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
        {
            this.m_bModal = true;
            this.m_Control = editControl;
            this.InitializeInputBehavior();

            this.Location = this.CalcLocation(position, editControl);
            base.ShowDialog();
        }

        #region EventHandler

        /// <summary>
        /// Return copies numEdit's value as a string into the target; a VarIn target also commits
        /// its edit when WriteOnReturn is set. With no target the pad still closes.
        /// </summary>
        private void numEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Return)
            {
                if (this.m_Control != null)
                {
                    if (this.m_Control is VarIn)
                    {
                        VarIn vi = (VarIn)this.m_Control;
                        vi.Text = this.numEdit.VWItem.Value.ToString();
                        if (vi.WriteOnReturn)
                            vi.StopEdit(true);
                    }
                    else
                        this.m_Control.Text = this.numEdit.VWItem.Value.ToString();
                }
                // A modal pad closes by setting DialogResult, with Cancel used here and for Escape
                // alike.
                if (this.m_bModal)
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                else
                    this.Hide();
            }

            // Escape cancels a VarIn target's edit without writing; other targets are left
            // unchanged.
            if (e.KeyData == System.Windows.Forms.Keys.Escape)
            {
                if (this.m_Control is VarIn)
                    ((VarIn)this.m_Control).StopEdit(false);
                if (this.m_bModal)
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                else
                    this.Hide();
            }
        }
        /// <summary>
        /// When numEdit starts editing, the VarIn's item is put into edit mode too, but only from
        /// Unchanged, so an edit already in progress is not restarted.
        /// </summary>
        private void numEdit_EditStateChange(object sender, MelveLor.DataAccess.EditStateChangeEventArgs e)
        {
            if (this.m_Control != null && this.m_Control is VarIn)
            {
                VarIn viControl = (VarIn)this.m_Control;
                if (this.numEdit.IsEditing())
                {
                    if (viControl.VWItem.EditState == MelveLor.DataAccess.EditStates.Unchanged)
                        viControl.VWItem.StartEdit();
                }
            }
        }
   
        #endregion

        #region Hilfsroutinen

        /// <summary>
        /// Pulls all per-target settings into numEdit; it must run after m_Control is set and
        /// before CalcLocation, because the multiline choice changes the input area.
        /// </summary>
        private void InitializeInputBehavior()
        {
            // Caption:
            this.m_strCaption = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.AlphaPad.Captions.Caption");

            if (this.m_Control != null)
            {
                // MultiLine:
                this.numEdit.Multiline = false;

                if (this.m_Control is VarIn)
                {
                    // Besonderheiten eines RaldeRen-Controls:
                    VarIn vi = (VarIn)this.m_Control;
                    // Copying the item name and recipe flag makes numEdit address the same data
                    // item as the VarIn.
                    this.numEdit.VWItem.Name = vi.VWItem.Name;
                    this.numEdit.VWItem.RecipeMember = vi.VWItem.RecipeMember;

                    // Names containing "__UNLINKED" carry no data link, so the value is copied
                    // explicitly from the target's editable value.
                    if (this.numEdit.VWItem.Name.IndexOf("__UNLINKED") > -1)
                        this.numEdit.VWItem.Value = vi.VWItem.EditableValue;

                    // Eingabelimits:
                    if (vi.LimitCheck != LimitCheckMode.None)
                    {
                        // A target with any limit mode makes the pad check on every input against
                        // the target's min and max; otherwise numEdit checks nothing.
                        this.numEdit.UseItemLimits = vi.UseItemLimits;
                        this.numEdit.LimitCheck = LimitCheckMode.OnInput;
                        this.numEdit.LimitMax.Value = vi.LimitMax.Value;
                        this.numEdit.LimitMin.Value = vi.LimitMin.Value;
                    }
                    else
                        this.numEdit.LimitCheck = LimitCheckMode.None;

                    // Caption:
                    string strTmpCaption = "";
                    // Caption precedence is the VarIn label's display text, then the item text,
                    // then the localized default.
                    if (vi.Label.Text.DisplayText != "")
                        strTmpCaption = vi.Label.Text.DisplayText;
                    else
                        strTmpCaption = this.numEdit.VWItem.Text;

                    if (string.IsNullOrEmpty(strTmpCaption))
                        this.lblCaption.Text = this.m_strCaption;
                    else
                        this.lblCaption.Text = strTmpCaption;

                    // PasswordChar:
                    this.numEdit.PasswordChar = vi.PasswordChar;
                }
                else
                {
                    // Normale Controls:
                    this.numEdit.VWItem.Name = "__UNLINKED_BSTR";
                    // Plain controls get a string item named "__UNLINKED_BSTR" holding the
                    // control's Text, so the pad edits free text.
                    this.numEdit.VWItem.Value = this.m_Control.Text;

                    // PasswordChar:
                    if (this.m_Control is System.Windows.Forms.TextBox)
                    {
                        // Only a TextBox passes its password character and multiline flag; any
                        // other plain control keeps the single-line setting made above.
                        TextBox tb = (TextBox)this.m_Control;
                        this.numEdit.PasswordChar = tb.PasswordChar;
                        this.numEdit.Multiline = tb.Multiline;
                    }
                    this.numEdit.VWItem.RecipeMember = false;

                    // Caption:
                    this.lblCaption.Text = this.m_strCaption;
                }

                // Design an MultiLine anpassen:
                if (this.numEdit.Multiline)
                {
                    // Multiline input takes over the whole background label's area and draws its
                    // own 3D border.
                    this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                    this.lbInputBack.Visible = false;
                    this.numEdit.Size = this.lbInputBack.Size;
                    this.numEdit.Location = this.lbInputBack.Location;
                }
                else
                {
                    // Single-line input sits inside the background label, inset 2 px on each side
                    // and centred vertically; with the designer sizes 24 and 19 the top is 50 +
                    // (24 - 19) / 2 = 52.
                    this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    this.lbInputBack.Visible = true;
                    this.numEdit.Width = this.lbInputBack.Width - 4;
                    this.numEdit.Left = this.lbInputBack.Left + 2;
                    this.numEdit.Top = this.lbInputBack.Top + (this.lbInputBack.Height - this.numEdit.Height) / 2;
                }
            }

            // Relabels buttons afterwards because the password character just chosen switches
            // SetButtons to password characters.
            this.SetButtons();
            this.numEdit.Focus();
        }
        /// <summary>
        /// Builds a font with the same family, style, unit and charset whose size is multiplied by
        /// ratio.
        /// </summary>
        private System.Drawing.Font ScaleFont(System.Drawing.Font font, float ratio)
        {
            float emSize = font.Size * ratio;
            System.Drawing.Font newFont = new System.Drawing.Font(font.FontFamily, emSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            return newFont == null ? font : newFont;
        }
        /// <summary>
        /// Discards any pending numEdit edit without writing it, restores default limits 0 to 100,
        /// clears the password character and forgets the target and modal flag.
        /// </summary>
        private void ClearSettings()
        {
            if (this.numEdit.IsEditing())
                this.numEdit.StopEdit(false);

            this.numEdit.VWItem.Name = "";
            this.numEdit.VWItem.RecipeMember = false;
            this.numEdit.LimitCheck = LimitCheckMode.None;
            this.numEdit.UseItemLimits = false;
            this.numEdit.LimitMax.Value = 100.0;
            this.numEdit.LimitMin.Value = 0.0;
            this.numEdit.PasswordChar = '\0';
            this.m_Control = null;
            this.m_bModal = false;
        }
        /// <summary>
        /// Computes the pad's top-left screen point for the requested mode, using the screen that
        /// holds the edit control.
        /// </summary>
        private System.Drawing.Point CalcLocation(TouchKeyboardPosition position, System.Windows.Forms.Control editControl)
        {
            System.Windows.Forms.Screen scrCurrentScreen = System.Windows.Forms.Screen.FromControl(editControl);

            switch (position)
            {
                // Aligns with the control's left edge unless the pad would overrun the screen's
                // right edge, then sits flush right: screen right 800, control X 600, width 320
                // gives 920, so X becomes 480. The control must have a parent for PointToScreen.
                case TouchKeyboardPosition.AtControl:
                    {
                        System.Drawing.Point ptLocation = new System.Drawing.Point(0, 0);
                        System.Windows.Forms.Control parentControl = editControl.Parent;
                        System.Drawing.Point editLocation = parentControl.PointToScreen(editControl.Location);

                        if (editLocation.X + this.Width < scrCurrentScreen.Bounds.Right)
                            ptLocation.X = editLocation.X;
                        else
                            ptLocation.X = scrCurrentScreen.Bounds.Right - this.Width;

                        // Placed below the control when it fits above the screen bottom, otherwise
                        // directly above the control.
                        if (editLocation.Y + editControl.Height + this.Height < scrCurrentScreen.Bounds.Bottom)
                            ptLocation.Y = editLocation.Y + editControl.Height;
                        else
                            ptLocation.Y = editLocation.Y - this.Height;

                        return ptLocation;
                    }
                // Centres on the owning form, then clamps left and top to 0 and right and bottom
                // to the current screen's bounds.
                case TouchKeyboardPosition.CenterParent:
                    {
                        System.Windows.Forms.Form parentForm = editControl.FindForm();
                        System.Drawing.Point ptLocation = new System.Drawing.Point(parentForm.Left + (parentForm.Width - this.Width) / 2, parentForm.Top + (parentForm.Height - this.Height) / 2);

                        if (ptLocation.X < 0)
                            ptLocation.X = 0;
                        if (ptLocation.X + this.Width > scrCurrentScreen.Bounds.Right)
                            ptLocation.X = scrCurrentScreen.Bounds.Right - this.Width;
                        if (ptLocation.Y < 0)
                            ptLocation.Y = 0;
                        if (ptLocation.Y + this.Height > scrCurrentScreen.Bounds.Bottom)
                            ptLocation.Y = scrCurrentScreen.Bounds.Bottom - this.Height;

                        return ptLocation;

                    }
                // The position comes from the screen's width and height alone.
                case TouchKeyboardPosition.CenterScreen:
                    {
                        // Auf der Hauptebene des aktuellen Bildschirms zentrieren:
                        return new System.Drawing.Point((scrCurrentScreen.Bounds.Width - this.Width) / 2, (scrCurrentScreen.Bounds.Height - this.Height) / 2);
                    }
                // Manual and any unknown mode keep the current location.
                case TouchKeyboardPosition.Manual:
                    return this.Location;

                default:
                    return this.Location;
            }
        }
        /// <summary>
        /// Sets every character button's caption and Tag for the current shift state and password
        /// mode, then rewrites the shift button's label.
        /// </summary>
        private void SetButtons()
        {
            string[] btnCaptions;

            // Without a password character, state 0 uses the plain localized texts, state 1 the
            // Shift variants, and state 2 fixed digits and number symbols.
            if (this.numEdit.PasswordChar == '\0')
            {
                btnCaptions = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.TinyAlphaPad.cmdShift").Split('\n');
                switch (this.m_nShiftState)
                {
                    case 0:     // Kleinbuchstaben
                        SetButton(this.cmd01, false);
                        SetButton(this.cmd02, false);
                        SetButton(this.cmd03, false);
                        SetButton(this.cmd14, false);
                        SetButton(this.cmd15, false);
                        SetButton(this.cmd04, false);
                        SetButton(this.cmd05, false);
                        SetButton(this.cmd06, false);
                        SetButton(this.cmd12, false);
                        SetButton(this.cmd13, false);
                        SetButton(this.cmd07, false);
                        SetButton(this.cmd08, false);
                        SetButton(this.cmd09, false);
                        SetButton(this.cmd10, false);
                        SetButton(this.cmd11, false);
                        break;

                    case 1:     // Großbuchstaben
                        SetButton(this.cmd01, true);
                        SetButton(this.cmd02, true);
                        SetButton(this.cmd03, true);
                        SetButton(this.cmd14, true);
                        SetButton(this.cmd15, true);
                        SetButton(this.cmd04, true);
                        SetButton(this.cmd05, true);
                        SetButton(this.cmd06, true);
                        SetButton(this.cmd12, true);
                        SetButton(this.cmd13, true);
                        SetButton(this.cmd07, true);
                        SetButton(this.cmd08, true);
                        SetButton(this.cmd09, true);
                        SetButton(this.cmd10, true);
                        SetButton(this.cmd11, true);
                        break;

                    case 2:     // Ziffern
                        this.cmd01.Text = "1";
                        this.cmd01.Tag = "1";
                        this.cmd02.Text = "2";
                        this.cmd02.Tag = "2";
                        this.cmd03.Text = "3";
                        this.cmd03.Tag = "3";
                        // In digit mode cmd14 and cmd15 get an empty Tag, so pressing them types
                        // nothing.
                        this.cmd14.Text = "";
                        this.cmd14.Tag = "";
                        this.cmd15.Text = "";
                        this.cmd15.Tag = "";

                        this.cmd04.Text = "4";
                        this.cmd04.Tag = "4";
                        this.cmd05.Text = "5";
                        this.cmd05.Tag = "5";
                        this.cmd06.Text = "6";
                        this.cmd06.Tag = "6";
                        this.cmd12.Text = "-";
                        this.cmd12.Tag = "-";
                        this.cmd13.Text = "E";
                        this.cmd13.Tag = "E";

                        this.cmd07.Text = "7";
                        this.cmd07.Tag = "7";
                        this.cmd08.Text = "8";
                        this.cmd08.Tag = "8";
                        this.cmd09.Text = "9";
                        this.cmd09.Tag = "9";
                        this.cmd10.Text = "0";
                        this.cmd10.Tag = "0";
                        // The decimal key follows the current culture, e.g. "," under German
                        // settings.
                        this.cmd11.Text = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        this.cmd11.Tag = this.cmd11.Text;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Password mode ignores the shift layouts; each button shows one character picked
                // by the shift state.
                btnCaptions = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.TinyAlphaPad.cmdShiftPassword").Split('\n');
                SetButton(this.cmd01, false);
                SetButton(this.cmd02, false);
                SetButton(this.cmd03, false);
                SetButton(this.cmd14, false);
                SetButton(this.cmd15, false);
                SetButton(this.cmd04, false);
                SetButton(this.cmd05, false);
                SetButton(this.cmd06, false);
                SetButton(this.cmd12, false);
                SetButton(this.cmd13, false);
                SetButton(this.cmd07, false);
                SetButton(this.cmd08, false);
                SetButton(this.cmd09, false);
                SetButton(this.cmd10, false);
                SetButton(this.cmd11, false);
            }

            // Shift-Button:
            for (int i = 0; i < 3; i++)
                btnCaptions[i] = (i == this.m_nShiftState ? ">" : "   ") + btnCaptions[i];

            this.cmdShift.Text = string.Join("\n", btnCaptions);
        }
        /// <summary>
        /// Builds localization keys from the button's name, e.g. cmd02 with shift reads
        /// "...TinyAlphaPad.cmd02CaptionShift" for the caption and "...cmd02CharsShift" for the
        /// characters stored in Tag.
        /// </summary>
        private void SetButton(CommandButton cmd, bool shift)
        {
            if (this.numEdit.PasswordChar == '\0')
            {
                cmd.Text = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + @"Caption" + (shift ? "Shift" : ""));
                cmd.Tag = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + @"Chars" + (shift ? "Shift" : ""));
            }
            else
            {
                // One character per button in password mode: the character at the shift-state
                // index, or empty if the text is shorter; state 2 of "abc" gives "c".
                string chars = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Hardcoded, @"Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + @"Password");
                cmd.Text = this.m_nShiftState < chars.Length ? chars.Substring(this.m_nShiftState, 1) : "";
                cmd.Tag = cmd.Text;
            }
        }
        #endregion

        #region Ereignisse in der Form

        /// <summary>
        /// Types the character at m_nCharIndex and advances, wrapping to 0; because mouse up resets
        /// the index, each fresh press starts at the first character. With Tag "ABC", a press types
        /// A and each tick replaces it with B, C, A.
        /// </summary>
        private void cmd_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.m_chars = System.Convert.ToString(((CommandButton)sender).Tag).ToCharArray();
            if (this.m_chars != null)
            {
                if (this.m_chars.Length > this.m_nCharIndex)
                {
                    this.numEdit.SendKey(this.m_chars[this.m_nCharIndex]);
                    this.m_nCharIndex++;
                    if (this.m_chars.Length == this.m_nCharIndex)
                        this.m_nCharIndex = 0;
                }
                // The timer starts even for an empty Tag; it then only ticks without typing.
                this.tmrMouseDown.Enabled = true;
            }
        }
        /// <summary>
        /// Releasing ends the cycle, so the character shown last stays in the text.
        /// </summary>
        private void cmd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.m_nCharIndex = 0;
            this.tmrMouseDown.Enabled = false;
        }
        /// <summary>
        /// Character 8 (backspace) removes the previously typed character before the next one is
        /// typed, so a held key replaces one character in place.
        /// </summary>
        private void tmrMouseDown_Tick(object sender, System.EventArgs e)
        {
            if (this.m_chars != null)
            {
                if (this.m_chars.Length > this.m_nCharIndex)
                {
                    this.numEdit.SendKey(System.Convert.ToChar(8));
                    this.numEdit.SendKey(this.m_chars[this.m_nCharIndex]);
                    this.m_nCharIndex++;
                    if (this.m_chars.Length == this.m_nCharIndex)
                        this.m_nCharIndex = 0;
                }
            }
            else
            {
                this.m_nCharIndex = 0;
                this.tmrMouseDown.Enabled = false;
            }
        }
        /// <summary>
        /// Enter, Esc and Clear send keys into numEdit, so the numEdit_KeyDown handler above does
        /// the write-back and closing.
        /// </summary>
        private void cmdEnter_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(System.Windows.Forms.Keys.Return);
        }
        private void cmdEsc_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(System.Windows.Forms.Keys.Escape);
        }
        /// <summary>
        /// Sends Back, deleting one character rather than the whole text.
        /// </summary>
        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(System.Windows.Forms.Keys.Back);
        }
        /// <summary>
        /// Cycles 0, 1, 2 and back to 0, then relabels all buttons.
        /// </summary>
        private void cmdShift_Click(object sender, System.EventArgs e)
        {
            this.m_nShiftState = (this.m_nShiftState + 1) % 3;
            this.SetButtons();
        }
        /// <summary>
        /// Relabels the buttons with texts for the new language.
        /// </summary>
        private void m_Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
        {
            this.SetButtons();
        }
        /// <summary>
        /// Stores the press point inside the caption as the drag anchor.
        /// </summary>
        private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mX = e.X;
            this.mY = e.Y;
        }
        /// <summary>
        /// Moves the form by the pointer's offset from the anchor: pressed at (10, 5) and now at
        /// (25, 5), the form moves 15 px right.
        /// </summary>
        private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Form bewegen:
            if (e.Button == MouseButtons.Left)
                this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
        }

        #endregion

        #region Vom Designer generierter Code

        /// <summary>
        /// Disposes the component container, which owns the timer, and the localization object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }

                if ((this.m_Localization != null))
                {
                    this.m_Localization.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the borderless, top-most 320 x 240 layout; all character buttons share the
        /// MouseDown and MouseUp handlers, Enter, Esc, Clear and Shift use Click, and the timer
        /// interval sets the character-cycle speed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FAlphaPad320x240));
            this.numEdit = new MelveLor.Forms.Internals.NumEdit();
            this.cmd11 = new MelveLor.Forms.CommandButton();
            this.cmd12 = new MelveLor.Forms.CommandButton();
            this.cmd14 = new MelveLor.Forms.CommandButton();
            this.cmd15 = new MelveLor.Forms.CommandButton();
            this.cmd06 = new MelveLor.Forms.CommandButton();
            this.cmd01 = new MelveLor.Forms.CommandButton();
            this.cmd07 = new MelveLor.Forms.CommandButton();
            this.cmd02 = new MelveLor.Forms.CommandButton();
            this.cmd03 = new MelveLor.Forms.CommandButton();
            this.cmd08 = new MelveLor.Forms.CommandButton();
            this.cmd13 = new MelveLor.Forms.CommandButton();
            this.cmd10 = new MelveLor.Forms.CommandButton();
            this.cmdEsc = new MelveLor.Forms.CommandButton();
            this.cmdEnter = new MelveLor.Forms.CommandButton();
            this.cmd09 = new MelveLor.Forms.CommandButton();
            this.lblCaption = new MelveLor.Forms.Label();
            this.lbInputBack = new MelveLor.Forms.Label();
            this.cmdShift = new MelveLor.Forms.CommandButton();
            this.cmd04 = new MelveLor.Forms.CommandButton();
            this.cmd05 = new MelveLor.Forms.CommandButton();
            this.cmdClear = new MelveLor.Forms.CommandButton();
            this.tmrMouseDown = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cmd11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdShift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).BeginInit();
            this.SuspendLayout();
            // 
            // numEdit
            // 
            this.numEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numEdit.FocusNext = false;
            this.numEdit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numEdit.Format = MelveLor.Forms.Format.Number;
            this.numEdit.LimitCheck = MelveLor.Forms.LimitCheckMode.None;
            this.numEdit.Location = new System.Drawing.Point(7, 53);
            this.numEdit.Name = "numEdit";
            this.numEdit.RestoreOnLostFocus = false;
            this.numEdit.Size = new System.Drawing.Size(306, 19);
            this.numEdit.TabIndex = 0;
            this.numEdit.Text = "ABCDEF";
            this.numEdit.UseItemLimits = false;
            // 
            // numEdit.VWItem
            // 
            this.numEdit.VWItem.Name = "__UNLINKED_BSTR";
            this.numEdit.WriteOnReturn = true;
            this.numEdit.EditStateChange += new MelveLor.DataAccess.EditStateChangeHandler(this.numEdit_EditStateChange);
            this.numEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numEdit_KeyDown);
            // 
            // cmd11
            // 
            this.cmd11.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd11.FocusOnClick = false;
            this.cmd11.LocalizedText.Text = ",\\n, . ; :";
            this.cmd11.Location = new System.Drawing.Point(214, 186);
            this.cmd11.Name = "cmd11";
            this.cmd11.Size = new System.Drawing.Size(48, 48);
            this.cmd11.TabIndex = 1;
            this.cmd11.TabStop = false;
            this.cmd11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd11.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd12
            // 
            this.cmd12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd12.FocusOnClick = false;
            this.cmd12.LocalizedText.Text = "-\\n+ - */";
            this.cmd12.Location = new System.Drawing.Point(162, 134);
            this.cmd12.Name = "cmd12";
            this.cmd12.Size = new System.Drawing.Size(48, 48);
            this.cmd12.TabIndex = 1;
            this.cmd12.TabStop = false;
            this.cmd12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd12.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd14
            // 
            this.cmd14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd14.FocusOnClick = false;
            this.cmd14.LocalizedText.Text = "\\n! ? \" \'";
            this.cmd14.Location = new System.Drawing.Point(162, 82);
            this.cmd14.Name = "cmd14";
            this.cmd14.Size = new System.Drawing.Size(48, 48);
            this.cmd14.TabIndex = 1;
            this.cmd14.TabStop = false;
            this.cmd14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd14.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd15
            // 
            this.cmd15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd15.FocusOnClick = false;
            this.cmd15.LocalizedText.Text = "\\n( )<>";
            this.cmd15.Location = new System.Drawing.Point(214, 82);
            this.cmd15.Name = "cmd15";
            this.cmd15.Size = new System.Drawing.Size(48, 48);
            this.cmd15.TabIndex = 1;
            this.cmd15.TabStop = false;
            this.cmd15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd15.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd06
            // 
            this.cmd06.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd06.FocusOnClick = false;
            this.cmd06.LocalizedText.Text = "6\\nMNO";
            this.cmd06.Location = new System.Drawing.Point(110, 134);
            this.cmd06.Name = "cmd06";
            this.cmd06.Size = new System.Drawing.Size(48, 48);
            this.cmd06.TabIndex = 1;
            this.cmd06.TabStop = false;
            this.cmd06.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd06.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd01
            // 
            this.cmd01.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd01.FocusOnClick = false;
            this.cmd01.LocalizedText.Text = "1\\nÄÖÜß";
            this.cmd01.Location = new System.Drawing.Point(6, 82);
            this.cmd01.Name = "cmd01";
            this.cmd01.Size = new System.Drawing.Size(48, 48);
            this.cmd01.TabIndex = 1;
            this.cmd01.TabStop = false;
            this.cmd01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd01.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd07
            // 
            this.cmd07.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd07.FocusOnClick = false;
            this.cmd07.LocalizedText.Text = "7\\nPQRS";
            this.cmd07.Location = new System.Drawing.Point(6, 186);
            this.cmd07.Name = "cmd07";
            this.cmd07.Size = new System.Drawing.Size(48, 48);
            this.cmd07.TabIndex = 1;
            this.cmd07.TabStop = false;
            this.cmd07.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd07.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd02
            // 
            this.cmd02.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd02.FocusOnClick = false;
            this.cmd02.LocalizedText.Text = "2\\nABC";
            this.cmd02.Location = new System.Drawing.Point(58, 82);
            this.cmd02.Name = "cmd02";
            this.cmd02.Size = new System.Drawing.Size(48, 48);
            this.cmd02.TabIndex = 1;
            this.cmd02.TabStop = false;
            this.cmd02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd02.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd03
            // 
            this.cmd03.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd03.FocusOnClick = false;
            this.cmd03.LocalizedText.Text = "3\\nDEF";
            this.cmd03.Location = new System.Drawing.Point(110, 82);
            this.cmd03.Name = "cmd03";
            this.cmd03.Size = new System.Drawing.Size(48, 48);
            this.cmd03.TabIndex = 1;
            this.cmd03.TabStop = false;
            this.cmd03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd03.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd08
            // 
            this.cmd08.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd08.FocusOnClick = false;
            this.cmd08.LocalizedText.Text = "8\\nTUV";
            this.cmd08.Location = new System.Drawing.Point(58, 186);
            this.cmd08.Name = "cmd08";
            this.cmd08.Size = new System.Drawing.Size(48, 48);
            this.cmd08.TabIndex = 1;
            this.cmd08.TabStop = false;
            this.cmd08.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd08.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd13
            // 
            this.cmd13.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd13.FocusOnClick = false;
            this.cmd13.LocalizedText.Text = "E\\n#~@€";
            this.cmd13.Location = new System.Drawing.Point(214, 134);
            this.cmd13.Name = "cmd13";
            this.cmd13.Size = new System.Drawing.Size(48, 48);
            this.cmd13.TabIndex = 1;
            this.cmd13.TabStop = false;
            this.cmd13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd13.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd10
            // 
            this.cmd10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd10.FocusOnClick = false;
            this.cmd10.LocalizedText.Text = "0\\n___";
            this.cmd10.Location = new System.Drawing.Point(162, 186);
            this.cmd10.Name = "cmd10";
            this.cmd10.Size = new System.Drawing.Size(48, 48);
            this.cmd10.TabIndex = 1;
            this.cmd10.TabStop = false;
            this.cmd10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmdEsc
            // 
            this.cmdEsc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEsc.FocusOnClick = false;
            this.cmdEsc.Image = ((System.Drawing.Image)(resources.GetObject("cmdEsc.Image")));
            this.cmdEsc.Location = new System.Drawing.Point(278, 2);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(40, 40);
            this.cmdEsc.TabIndex = 1;
            this.cmdEsc.TabStop = false;
            this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
            // 
            // cmdEnter
            // 
            this.cmdEnter.FocusOnClick = false;
            this.cmdEnter.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnter.Image")));
            this.cmdEnter.Location = new System.Drawing.Point(266, 186);
            this.cmdEnter.Name = "cmdEnter";
            this.cmdEnter.Size = new System.Drawing.Size(48, 48);
            this.cmdEnter.TabIndex = 1;
            this.cmdEnter.TabStop = false;
            this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
            // 
            // cmd09
            // 
            this.cmd09.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd09.FocusOnClick = false;
            this.cmd09.LocalizedText.Text = "9\\nWXYZ";
            this.cmd09.Location = new System.Drawing.Point(110, 186);
            this.cmd09.Name = "cmd09";
            this.cmd09.Size = new System.Drawing.Size(48, 48);
            this.cmd09.TabIndex = 1;
            this.cmd09.TabStop = false;
            this.cmd09.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd09.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "Eingabe";
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(320, 44);
            this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
            // 
            // lbInputBack
            // 
            this.lbInputBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInputBack.BackColor = System.Drawing.SystemColors.Window;
            this.lbInputBack.Location = new System.Drawing.Point(4, 50);
            this.lbInputBack.Name = "lbInputBack";
            this.lbInputBack.Size = new System.Drawing.Size(312, 24);
            // 
            // cmdShift
            // 
            this.cmdShift.FocusOnClick = false;
            this.cmdShift.LocalizedText.Text = "   abc\\n> ABC\\n   123";
            this.cmdShift.Location = new System.Drawing.Point(266, 134);
            this.cmdShift.Name = "cmdShift";
            this.cmdShift.Size = new System.Drawing.Size(48, 48);
            this.cmdShift.TabIndex = 1;
            this.cmdShift.TabStop = false;
            this.cmdShift.Click += new System.EventHandler(this.cmdShift_Click);
            // 
            // cmd04
            // 
            this.cmd04.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd04.FocusOnClick = false;
            this.cmd04.LocalizedText.Text = "4\\nGHI";
            this.cmd04.Location = new System.Drawing.Point(6, 134);
            this.cmd04.Name = "cmd04";
            this.cmd04.Size = new System.Drawing.Size(48, 48);
            this.cmd04.TabIndex = 1;
            this.cmd04.TabStop = false;
            this.cmd04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd04.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmd05
            // 
            this.cmd05.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd05.FocusOnClick = false;
            this.cmd05.LocalizedText.Text = "5\\nJKL";
            this.cmd05.Location = new System.Drawing.Point(58, 134);
            this.cmd05.Name = "cmd05";
            this.cmd05.Size = new System.Drawing.Size(48, 48);
            this.cmd05.TabIndex = 1;
            this.cmd05.TabStop = false;
            this.cmd05.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
            this.cmd05.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
            // 
            // cmdClear
            // 
            this.cmdClear.FocusOnClick = false;
            this.cmdClear.Image = ((System.Drawing.Image)(resources.GetObject("cmdClear.Image")));
            this.cmdClear.Location = new System.Drawing.Point(266, 82);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(48, 48);
            this.cmdClear.TabIndex = 1;
            this.cmdClear.TabStop = false;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // tmrMouseDown
            // 
            this.tmrMouseDown.Interval = 500;
            this.tmrMouseDown.Tick += new System.EventHandler(this.tmrMouseDown_Tick);
            // 
            // FAlphaPad320x240
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.ControlBox = false;
            this.Controls.Add(this.cmdEsc);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.cmdShift);
            this.Controls.Add(this.numEdit);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.cmdEnter);
            this.Controls.Add(this.cmd11);
            this.Controls.Add(this.cmd12);
            this.Controls.Add(this.cmd14);
            this.Controls.Add(this.cmd15);
            this.Controls.Add(this.cmd06);
            this.Controls.Add(this.cmd01);
            this.Controls.Add(this.cmd07);
            this.Controls.Add(this.cmd02);
            this.Controls.Add(this.cmd05);
            this.Controls.Add(this.cmd04);
            this.Controls.Add(this.cmd03);
            this.Controls.Add(this.cmd08);
            this.Controls.Add(this.cmd13);
            this.Controls.Add(this.cmd10);
            this.Controls.Add(this.cmd09);
            this.Controls.Add(this.lbInputBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAlphaPad320x240";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.cmd11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdShift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
