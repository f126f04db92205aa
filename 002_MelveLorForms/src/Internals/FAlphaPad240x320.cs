/*
 * Shows a borderless, topmost 240x320 touch keypad that edits the text of another control through
 * an embedded NumEdit. Show or ShowDialog records the target control, and InitializeInputBehavior
 * copies the target's item name, limits, password character and caption into numEdit before
 * CalcLocation places the form. Letter buttons work like phone keys: a press sends the first
 * character of the button's Tag, and while the button is held the timer swaps in the next
 * character on each tick. The shift button cycles three layouts, and SetButtons loads their labels
 * and tags from localized resources. Return and Escape arriving at numEdit write back or cancel
 * and then close the pad, and deactivation hides a non-modal pad and resets it through
 * ClearSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelveLor.LanguageSwitching;
using MelveLor.Internals.DataAccess;
using MelveLor;
using MelveLor.Internals;


namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Summary description for FAlphaPad.
	/// </summary>
	public class FAlphaPad240x320 : System.Windows.Forms.Form, IInputPad
	{
		/// <summary>
		/// True only while the pad runs through ShowDialog; it decides whether Return and Escape
		/// set DialogResult or call Hide, and whether deactivation hides the form.
		/// </summary>
		private bool m_bModal;
		/// <summary>
		/// The control being edited; ClearSettings sets it to null, after which Return writes
		/// nothing back.
		/// </summary>
		private System.Windows.Forms.Control m_Control;

		/// <summary>
		/// Characters of the pressed button's Tag; m_nCharIndex is the next one to send and wraps
		/// back to 0.
		/// </summary>
		private char[] m_chars;
		private int m_nCharIndex;
		/// <summary>
		/// Layout index 0 to 2, cycled by cmdShift; it also picks the password character in
		/// SetButton and the row marked with "&gt;" on cmdShift.
		/// </summary>
		private int m_nShiftState;
		private string m_strCaption = "";
		private MelveLor.LanguageSwitching.Localization m_Localization = new MelveLor.LanguageSwitching.Localization();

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
		private System.Windows.Forms.Timer tmrMouseDown;
		/// <summary>
		/// Mouse position inside lblCaption at the moment of the press, used as the drag anchor.
		/// </summary>
		private int mX;
		private int mY;

		public FAlphaPad240x320()
		{
			InitializeComponent();

			// InitializeComponent must run first because SetButtons reads numEdit.PasswordChar and
			// writes the button texts.
			m_Localization.LanguageChange += new MelveLor.LanguageSwitching.LanguageChangeHandler(this.m_Localization_LanguageChange);

			SetButtons();
			InitializeInputBehavior();
		}

		/// <summary>
		/// ClearSettings runs whether or not the pad is hidden, so a modal pad that loses
		/// activation also forgets its target control.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if ((m_bModal == false) && (this.Visible == true))
				this.Hide();
			ClearSettings();
		}

		// <summary>
		// Releases the form.
		// </summary>
		public new void Dispose()
		{
			base.Dispose();
		}

		// <summary>
		// Gets/Sets the location of the form.
		// </summary>
		public new System.Drawing.Point Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		// <summary>
		// Scales the form by a specified ratio.
		// </summary>
		public new void Scale(float ratio)
		{
			base.Scale(ratio);
		}

		// <summary>
		// Show form 
		// </summary>
		public void Show(Control editControl, TouchKeyboardPosition position)
		{
			m_bModal = false;
			m_Control = editControl;
			InitializeInputBehavior();
			
			// StartPosition is Manual, so the location set before Show is where the form appears.
			Location = CalcLocation(position, editControl);
			Show();
		}

        // <summary>
        // Show form modal
        // </summary>
        public void ShowDialog(Control editControl, TouchKeyboardPosition position)
        {
            m_bModal = true;
            m_Control = editControl;
            InitializeInputBehavior();
            Location = CalcLocation(position, editControl);
            // This call blocks until numEdit_KeyDown sets DialogResult on Return or Escape.
            ShowDialog();
        }


        #region "EventHandler"

        /// <summary>
        /// Return copies numEdit's value as a string into the target; a VarIn also ends its edit
        /// with StopEdit(true), but only when WriteOnReturn is set.
        /// </summary>
        private void numEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Return-Key pressed
				if (m_Control != null)
				{
					if (m_Control is VarIn)
					{
						VarIn vi = (VarIn)m_Control;
						vi.Text = numEdit.VWItem.Value.ToString();
						if (vi.WriteOnReturn == true)
							vi.StopEdit(true);
					}
					else
					{
						m_Control.Text = numEdit.VWItem.Value.ToString();
					}
				}
				// Setting DialogResult ends ShowDialog; Return and Escape both use Cancel here.
				if (m_bModal)
					this.DialogResult = DialogResult.Cancel;
				else
					Hide();
			}

			else if (e.KeyData == Keys.Escape)
			{
				// Escape-Key pressed
				if (m_Control is VarIn)
				{
					((VarIn)m_Control).StopEdit(false);
				}
				if (m_bModal)
					this.DialogResult = DialogResult.Cancel;
				else
					Hide();
			}
		}

		/// <summary>
		/// When numEdit starts editing, the linked VarIn's item is put into edit state too unless
		/// it is already editing; targets that are not VarIn are ignored.
		/// </summary>
		private void numEdit_EditStateChange(object sender, MelveLor.DataAccess.EditStateChangeEventArgs e)
		{
			if (m_Control == null)
				return;
			if (m_Control is VarIn)
			{
				VarIn vi = (VarIn)m_Control;
				if (numEdit.IsEditing() == true)
				{
					if (vi.VWItem.EditState != MelveLor.DataAccess.EditStates.Editing)
						vi.VWItem.StartEdit();
				}
			}
		}

        private void m_Localization_LanguageChange(object sender, MelveLor.LanguageSwitching.LanguageChangeEventArgs e)
        {
            SetButtons();
        }

        private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mX = e.X;
            mY = e.Y;
        }

        /// <summary>
        /// The form moves by the pointer's offset from the anchor; a press at (10,5) followed by a
        /// move to (30,12) shifts the form by (20,7).
        /// </summary>
        private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                Location = new Point(Location.X - mX + e.X, Location.Y - mY + e.Y);
        }
        #endregion

        private void InitializeInputBehavior()
		{
			m_strCaption = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.AlphaPad.Captions.Caption");
			if (m_Control != null)
			{
				numEdit.Multiline = false;
				if (m_Control is VarIn)
				{
					// Data will be displayed	
					VarIn vi = (VarIn)m_Control;
					numEdit.VWItem.Name = vi.VWItem.Name;
					numEdit.VWItem.RecipeMember = vi.VWItem.RecipeMember;

					// The value is copied from EditableValue only for item names containing
					// "__UNLINKED".
					if (numEdit.VWItem.Name.IndexOf("__UNLINKED") > -1)
						numEdit.VWItem.Value = vi.VWItem.EditableValue;

					// Limits are copied and checked on input only when the VarIn uses limit
					// checking at all.
					if (vi.LimitCheck != LimitCheckMode.None)
					{
						numEdit.UseItemLimits = vi.UseItemLimits;
						numEdit.LimitCheck = LimitCheckMode.OnInput;
						numEdit.LimitMax.Value = vi.LimitMax.Value;
						numEdit.LimitMin.Value = vi.LimitMin.Value;
					}
					else
						numEdit.LimitCheck = LimitCheckMode.None;

					// The caption comes from the VarIn label text, then from the item text, and
					// falls back to the localized default.
					string s = "";
					if (vi.Label.Text.DisplayText != "")
						s = vi.Label.Text.DisplayText;
					else
						s = numEdit.VWItem.Text;

					if (string.IsNullOrEmpty(s))
						lblCaption.Text = m_strCaption;
					else
						lblCaption.Text = s;

					numEdit.PasswordChar = vi.PasswordChar;
				}
				else
				{
					// Data will not be displayed
					numEdit.VWItem.Name = "__UNLINKED_BSTR";
					numEdit.VWItem.Value = m_Control.Text;
					if (m_Control is System.Windows.Forms.TextBox)
					{
						System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)m_Control;
						numEdit.PasswordChar = tb.PasswordChar;
						numEdit.Multiline = tb.Multiline;
					}
					numEdit.VWItem.RecipeMember = false;
					lblCaption.Text = m_strCaption;
				}

				// A multiline edit covers the lbInputBack area, which is then hidden; a
				// single-line edit sits inside it with a 2-pixel margin and is centred vertically,
				// for example top 48 + (24 - 19) / 2 = 50.
				if (numEdit.Multiline == true)
				{
					numEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
					lbInputBack.Visible = false;
					numEdit.Size = lbInputBack.Size;
					numEdit.Location = lbInputBack.Location;
				}
				else
				{
					numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
					lbInputBack.Visible = true;
					numEdit.Width = lbInputBack.Width - 4;
					numEdit.Left = lbInputBack.Left + 2;
					numEdit.Top = lbInputBack.Top + (lbInputBack.Height - numEdit.Height) / 2;
				}
			}
			// SetButtons runs again because the password character may have changed, which
			// switches the button layout.
			SetButtons();
			numEdit.Focus();
		}

		private System.Drawing.Font ScaleFont(Font font, float ratio)
		{
			// Only the size changes; for example 8.25 at ratio 1.5 becomes 12.375 with the same
			// family, style and unit.
			float newSize = font.Size * ratio;
			Font newFont = new Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			
			return (newFont == null) ? font : newFont;
		}

		/// <summary>
		/// Cancels any edit in progress and resets numEdit to no name, no limit checking, range 0
		/// to 100 and no password character; m_nShiftState is kept, so the layout persists into the
		/// next session.
		/// </summary>
		private void ClearSettings()
		{
			if (numEdit.IsEditing() == true)
				numEdit.StopEdit(false);

			numEdit.VWItem.Name = "";
			numEdit.VWItem.RecipeMember = false;
			numEdit.LimitCheck = LimitCheckMode.None;
			numEdit.UseItemLimits = false;
			numEdit.LimitMax.Value = 100;
			numEdit.LimitMin.Value = 0;
			numEdit.PasswordChar = '\0';

			m_Control = null;
			m_bModal = false;
		}

		private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
		{
			// Bounds are taken from the screen showing the edit control, so placement follows that
			// monitor.
			Screen scr = Screen.FromControl(editControl);  // --> Multi-Screen ( Multi-Monitor)

			switch (position)
			{
				case TouchKeyboardPosition.AtControl:
					{
						Point tmpPoint = new Point(0, 0);
						// The edit control must have a parent to convert its location to screen
						// coordinates.
						Point ctrlPoint = editControl.Parent.PointToScreen(editControl.Location);

						// Keep the keyboard inside the visible area horizontally
						if (ctrlPoint.X + this.Width < scr.Bounds.Right)
							tmpPoint.X = ctrlPoint.X;
						else
							tmpPoint.X = scr.Bounds.Right - this.Width;

						// Below the control if there is room, otherwise above it
						if (ctrlPoint.Y + editControl.Height + this.Height < scr.Bounds.Bottom)
							tmpPoint.Y = ctrlPoint.Y + editControl.Height;
						else
							tmpPoint.Y = ctrlPoint.Y - this.Height;

						// Example: control at (100,250) with height 20 on a 1024x768 screen;
						// 100+240 < 1024 gives X 100, and 250+20+320 = 590 < 768 gives Y 270.
						return tmpPoint;
					}
				case TouchKeyboardPosition.CenterParent:
					{
						// The edit control must belong to a form for this case.
						Form frm = editControl.FindForm();
						// The centred point is then clamped so that the pad stays within the
						// screen bounds on every side.
						Point tmpPoint = new Point(frm.Left + (frm.Width - this.Width) / 2, frm.Top + (frm.Height - this.Height) / 2);

						if (tmpPoint.X < 0)
							tmpPoint.X = 0;
						if (tmpPoint.X + this.Width > scr.Bounds.Right)
							tmpPoint.X = scr.Bounds.Right - this.Width;

						if (tmpPoint.Y < 0)
							tmpPoint.Y = 0;
						if (tmpPoint.Y + this.Height > scr.Bounds.Bottom)
							tmpPoint.Y = scr.Bounds.Bottom - this.Height;


						return tmpPoint;
					}
				case TouchKeyboardPosition.CenterScreen:
					{
						// Only the screen's size is used here, so a 1024x768 screen gives
						// (392,224).
						return new Point((scr.Bounds.Width - this.Width) / 2, (scr.Bounds.Height - this.Height) / 2);
					}
				// Manual and any unknown value keep the current Location.
				case TouchKeyboardPosition.Manual:
					{
						return Location;
					}
				default:
				{
						return Location;
				}
			}
		}

		/// <summary>
		/// Without a password character, states 0 and 1 load the plain or "Shift" resources for
		/// every key, and state 2 hard-codes digits, '-', 'E' and the culture's decimal separator
		/// while blanking cmd14 and cmd15; with a password character every key goes through
		/// SetButton whatever the state.
		/// </summary>
		private void SetButtons()
		{
			string s;
			if (numEdit.PasswordChar == 0)
			{
				s = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.TinyAlphaPad.cmdShift");
				switch (m_nShiftState)
				{
					case 0: // No shift
						SetButton(cmd01, false);
						SetButton(cmd02, false);
						SetButton(cmd03, false);
						SetButton(cmd14, false);
						SetButton(cmd15, false);
						SetButton(cmd04, false);
						SetButton(cmd05, false);
						SetButton(cmd06, false);
						SetButton(cmd12, false);
						SetButton(cmd13, false);
						SetButton(cmd07, false);
						SetButton(cmd08, false);
						SetButton(cmd09, false);
						SetButton(cmd10, false);
						SetButton(cmd11, false);
						break;
					case 1: // Upper case
						SetButton(cmd01, true);
						SetButton(cmd02, true);
						SetButton(cmd03, true);
						SetButton(cmd14, true);
						SetButton(cmd15, true);
						SetButton(cmd04, true);
						SetButton(cmd05, true);
						SetButton(cmd06, true);
						SetButton(cmd12, true);
						SetButton(cmd13, true);
						SetButton(cmd07, true);
						SetButton(cmd08, true);
						SetButton(cmd09, true);
						SetButton(cmd10, true);
						SetButton(cmd11, true);
						break;
					case 2: // Numbers
						cmd01.Text = "1";
						cmd01.Tag = "1";
						cmd02.Text = "2";
						cmd02.Tag = "2";
						cmd03.Text = "3";
						cmd03.Tag = "3";
						cmd14.Text = "";
						cmd14.Tag = "";
						cmd15.Text = "";
						cmd15.Tag = "";
						cmd04.Text = "4";
						cmd04.Tag = "4";
						cmd05.Text = "5";
						cmd05.Tag = "5";
						cmd06.Text = "6";
						cmd06.Tag = "6";
						cmd12.Text = "-";
						cmd12.Tag = "-";
						cmd13.Text = "E";
						cmd13.Tag = "E";
						cmd07.Text = "7";
						cmd07.Tag = "7";
						cmd08.Text = "8";
						cmd08.Tag = "8";
						cmd09.Text = "9";
						cmd09.Tag = "9";
						cmd10.Text = "0";
						cmd10.Tag = "0";
						cmd11.Text = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
						// The tag matches the label, so a press inserts the current culture's
						// separator.
						cmd11.Tag = cmd11.Text;
						break;
				}
			}
			else
			{
				s = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.TinyAlphaPad.cmdShiftPassword");
				SetButton(cmd01, false);
				SetButton(cmd02, false);
				SetButton(cmd03, false);
				SetButton(cmd14, false);
				SetButton(cmd15, false);
				SetButton(cmd04, false);
				SetButton(cmd05, false);
				SetButton(cmd06, false);
				SetButton(cmd12, false);
				SetButton(cmd13, false);
				SetButton(cmd07, false);
				SetButton(cmd08, false);
				SetButton(cmd09, false);
				SetButton(cmd10, false);
				SetButton(cmd11, false);
			}
			// The shift resource must hold at least three newline-separated rows; the current
			// state's row gets ">" and the others get three spaces.
			string[] lines1 = s.Split('\n');

			for (int i = 0; i < 3; i++)
				lines1[i] = ((i == m_nShiftState) ? ">" : "   ") + lines1[i];
			cmdShift.Text = string.Join("\n", lines1);
		}

		/// <summary>
		/// Resource keys are built from the button name; cmd02 with shift reads
		/// "...TinyAlphaPad.cmd02CaptionShift" for its label and "...cmd02CharsShift" for its
		/// characters.
		/// </summary>
		private void SetButton(CommandButton cmd, Boolean shift)
		{
			if (numEdit.PasswordChar == 0)
			{
				cmd.Text = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + "Caption" + (shift ? "Shift" : ""));
				cmd.Tag = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + "Chars" + (shift ? "Shift" : ""));
			}
			else
			{
				string sPassword = MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Resource, "Dialogs.TouchKeyboards.TinyAlphaPad." + cmd.Name + "Password");
				// In password mode each key offers one character, the one at index m_nShiftState
				// of its "Password" string, or nothing if that string is shorter.
				cmd.Text = (m_nShiftState < sPassword.Length) ? sPassword.Substring(m_nShiftState, 1) : "";
				cmd.Tag = cmd.Text;
			}
		}

		/// <summary>
		/// With Tag "abc", the press sends 'a'; each 500 ms tick while the button is held sends a
		/// backspace and then 'b', then 'c', then 'a' again.
		/// </summary>
		private void cmd_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_chars = Convert.ToString(((CommandButton)sender).Tag).ToCharArray();
			if (m_chars != null)
			{
				if (m_chars.Length > m_nCharIndex)
				{
					numEdit.SendKey(m_chars[m_nCharIndex]);
					m_nCharIndex++;
					if (m_chars.Length == m_nCharIndex)
						m_nCharIndex = 0;
				}
				// The timer starts even for an empty Tag; in that case the ticks send nothing.
				tmrMouseDown.Enabled = true;
			}
		}

		/// <summary>
		/// Releasing the button keeps the last character sent and resets the index, so the next
		/// press starts again at the first character.
		/// </summary>
		private void cmd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_nCharIndex = 0;
			tmrMouseDown.Enabled = false;
		}

		private void tmrMouseDown_Tick(object sender, System.EventArgs e)
		{
			if (m_chars != null)
			{
				if (m_chars.Length > m_nCharIndex)
				{
					// Character code 8 is backspace; it removes the character sent before so the
					// new one takes its place.
					numEdit.SendKey(Convert.ToChar(8));
					numEdit.SendKey(m_chars[m_nCharIndex]);
					m_nCharIndex++;
					if (m_chars.Length == m_nCharIndex)
						m_nCharIndex = 0;
				}
			}
			else
			{
				m_nCharIndex = 0;
				tmrMouseDown.Enabled = false;
			}
		}

		/// <summary>
		/// Enter, Escape and Clear go through numEdit as keys, so numEdit_KeyDown handles Return
		/// and Escape for both the buttons and the keyboard.
		/// </summary>
		private void cmdEnter_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Return);
		}

		private void cmdEsc_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Escape);
		}

		private void cmdClear_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Back);
		}

		private void cmdShift_Click(object sender, System.EventArgs e)
		{
			// Cycles 0, 1, 2 and back to 0.
			m_nShiftState = (m_nShiftState + 1) % 3;
			SetButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if(this.m_Localization != null)
				{
					// Disposing m_Localization also releases the object that raises LanguageChange
					// into this form.
					this.m_Localization.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Private function responsible for initialization of the instance.
		/// </summary>

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FAlphaPad240x320));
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
			this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.numEdit.FocusNext = false;
			this.numEdit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numEdit.Format = MelveLor.Forms.Format.Number;
			this.numEdit.LimitCheck = MelveLor.Forms.LimitCheckMode.None;
			this.numEdit.Location = new System.Drawing.Point(5, 51);
			this.numEdit.Name = "numEdit";
			this.numEdit.RestoreOnLostFocus = false;
			this.numEdit.Size = new System.Drawing.Size(230, 19);
			this.numEdit.TabIndex = 0;
			this.numEdit.Text = "ABCDEF";
			this.numEdit.UseItemLimits = false;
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
			this.cmd11.Location = new System.Drawing.Point(66, 222);
			this.cmd11.Name = "cmd11";
			this.cmd11.Size = new System.Drawing.Size(52, 44);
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
			this.cmd12.Location = new System.Drawing.Point(10, 270);
			this.cmd12.Name = "cmd12";
			this.cmd12.Size = new System.Drawing.Size(52, 44);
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
			this.cmd14.Location = new System.Drawing.Point(122, 222);
			this.cmd14.Name = "cmd14";
			this.cmd14.Size = new System.Drawing.Size(52, 44);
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
			this.cmd15.Location = new System.Drawing.Point(122, 270);
			this.cmd15.Name = "cmd15";
			this.cmd15.Size = new System.Drawing.Size(52, 44);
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
			this.cmd06.Location = new System.Drawing.Point(122, 126);
			this.cmd06.Name = "cmd06";
			this.cmd06.Size = new System.Drawing.Size(52, 44);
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
			this.cmd01.Location = new System.Drawing.Point(10, 78);
			this.cmd01.Name = "cmd01";
			this.cmd01.Size = new System.Drawing.Size(52, 44);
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
			this.cmd07.Location = new System.Drawing.Point(10, 174);
			this.cmd07.Name = "cmd07";
			this.cmd07.Size = new System.Drawing.Size(52, 44);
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
			this.cmd02.Location = new System.Drawing.Point(66, 78);
			this.cmd02.Name = "cmd02";
			this.cmd02.Size = new System.Drawing.Size(52, 44);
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
			this.cmd03.Location = new System.Drawing.Point(122, 78);
			this.cmd03.Name = "cmd03";
			this.cmd03.Size = new System.Drawing.Size(52, 44);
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
			this.cmd08.Location = new System.Drawing.Point(66, 174);
			this.cmd08.Name = "cmd08";
			this.cmd08.Size = new System.Drawing.Size(52, 44);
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
			this.cmd13.Location = new System.Drawing.Point(66, 270);
			this.cmd13.Name = "cmd13";
			this.cmd13.Size = new System.Drawing.Size(52, 44);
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
			this.cmd10.Location = new System.Drawing.Point(10, 222);
			this.cmd10.Name = "cmd10";
			this.cmd10.Size = new System.Drawing.Size(52, 44);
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
			this.cmdEsc.Location = new System.Drawing.Point(198, 2);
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
			this.cmdEnter.Location = new System.Drawing.Point(178, 222);
			this.cmdEnter.Name = "cmdEnter";
			this.cmdEnter.Size = new System.Drawing.Size(52, 92);
			this.cmdEnter.TabIndex = 1;
			this.cmdEnter.TabStop = false;
			this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
			// 
			// cmd09
			// 
			this.cmd09.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.cmd09.FocusOnClick = false;
			this.cmd09.LocalizedText.Text = "9\\nWXYZ";
			this.cmd09.Location = new System.Drawing.Point(122, 174);
			this.cmd09.Name = "cmd09";
			this.cmd09.Size = new System.Drawing.Size(52, 44);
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
			this.lblCaption.Size = new System.Drawing.Size(240, 44);
			this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
			this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
			// 
			// lbInputBack
			// 
			this.lbInputBack.BackColor = System.Drawing.SystemColors.Window;
			this.lbInputBack.Location = new System.Drawing.Point(2, 48);
			this.lbInputBack.Name = "lbInputBack";
			this.lbInputBack.Size = new System.Drawing.Size(236, 24);
			// 
			// cmdShift
			// 
			this.cmdShift.FocusOnClick = false;
			this.cmdShift.LocalizedText.Text = "   abc\\n> ABC\\n   123";
			this.cmdShift.Location = new System.Drawing.Point(178, 174);
			this.cmdShift.Name = "cmdShift";
			this.cmdShift.Size = new System.Drawing.Size(52, 44);
			this.cmdShift.TabIndex = 1;
			this.cmdShift.TabStop = false;
			this.cmdShift.Click += new System.EventHandler(this.cmdShift_Click);
			// 
			// cmd04
			// 
			this.cmd04.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.cmd04.FocusOnClick = false;
			this.cmd04.LocalizedText.Text = "4\\nGHI";
			this.cmd04.Location = new System.Drawing.Point(10, 126);
			this.cmd04.Name = "cmd04";
			this.cmd04.Size = new System.Drawing.Size(52, 44);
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
			this.cmd05.Location = new System.Drawing.Point(66, 126);
			this.cmd05.Name = "cmd05";
			this.cmd05.Size = new System.Drawing.Size(52, 44);
			this.cmd05.TabIndex = 1;
			this.cmd05.TabStop = false;
			this.cmd05.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseDown);
			this.cmd05.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmd_MouseUp);
			// 
			// cmdClear
			// 
			this.cmdClear.FocusOnClick = false;
			this.cmdClear.Image = ((System.Drawing.Image)(resources.GetObject("cmdClear.Image")));
			this.cmdClear.Location = new System.Drawing.Point(178, 78);
			this.cmdClear.Name = "cmdClear";
			this.cmdClear.Size = new System.Drawing.Size(52, 44);
			this.cmdClear.TabIndex = 1;
			this.cmdClear.TabStop = false;
			this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
			// 
			// tmrMouseDown
			// 
			this.tmrMouseDown.Interval = 500;
			this.tmrMouseDown.Tick += new System.EventHandler(this.tmrMouseDown_Tick);
			// 
			// FAlphaPad240x320
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(240, 320);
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
			this.Name = "FAlphaPad240x320";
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




		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			// Only direct children get new fonts, each scaled by the horizontal factor dx alone.
			foreach (Control currentControl in this.Controls)
			{
				currentControl.Font = ScaleFont(currentControl.Font, dx);
			}
		}
	}
}
