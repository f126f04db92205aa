/*
 * A borderless modal dialog takes a user name and password and, depending on the mode
 * ShowLogOnDialog sets, either logs the user on or only verifies them through UserManager. The
 * static Show methods create the form, set the mode, caption and log-off button, run ShowDialog,
 * then dispose the form and pass on its result. cmdOK_Click keeps the dialog open on every outcome
 * except success and reports it with a localized message. Dragging the caption label moves the
 * form, and subclasses can supply another size through the protected constructor and override
 * ChangePassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Touch log-on dialog with a fixed 320x240 layout, the counterpart of FLogOn: it logs a user
	/// on or verifies one. FLogOnTouch240x320 is the same dialog laid out for 240x320.
	/// </summary>
	public class FLogOnTouch320x240 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by ShowLogOnDialog before the dialog is shown; cmdOK_Click reads it to choose
		/// between LogOn and VerifyUser.
		/// </summary>
		private DialogType mDialogType;
		/// <summary>
		/// Pointer offset inside the caption from the last press; -1 while no drag is under way,
		/// which lblCaption_MouseMove checks.
		/// </summary>
		private int mX = -1;
		private int mY = -1;

		private CommandButton cmdOK;
		private CommandButton cmdClose;
		private CommandButton cmdLogOff;
		private GroupBox grp;
		private VarIn vinUserName;
		private VarIn vinPassword;
		private Label lblCaption;

		private enum DialogType
		{
			LogOn,
			Verify
		}

		/// <summary>
		/// Fixes the client size to 320x240, from which InitializeComponent derives every position.
		/// </summary>
		public FLogOnTouch320x240() : this(new Size(320, 240))
		{
		}

		protected FLogOnTouch320x240(Size size)
		{
			this.InitializeComponent(size);
		}

		public static DialogResult ShowLogOn(bool showLogOff)
		{
			return ShowLogOnDialog(new FLogOnTouch320x240(), true, showLogOff);
		}

		public static DialogResult ShowVerify()
		{
			return ShowLogOnDialog(new FLogOnTouch320x240(), false, false);
		}

		/// <summary>
		/// Log-off is offered only when asked for, and never when verifying.
		/// </summary>
		protected static DialogResult ShowLogOnDialog(FLogOnTouch320x240 dialog, bool logOn, bool showLogOff)
		{
			dialog.mDialogType = logOn ? DialogType.LogOn : DialogType.Verify;
			dialog.cmdLogOff.Visible = showLogOff;
			// The caption key is set first and the form title is then read back from the label, so
			// the title is the localized caption.
			dialog.lblCaption.LocalizedText.Text = logOn ? "capLogOn" : "capVerify";
			dialog.Text = dialog.lblCaption.Text;
			DialogResult result = ((System.Windows.Forms.Form)dialog).ShowDialog();
			// Disposed here once ShowDialog has returned; the result was captured before.
			dialog.Dispose();
			return result;
		}

		/// <summary>
		/// Same results as FLogOn: only Success closes the dialog; each failure shows its message
		/// and moves the focus to the field to correct.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			LogOnSuccess success;
			if (this.mDialogType == DialogType.LogOn)
			{
				success = UserManager.LogOn((string)vinUserName.VWItem.EditableValue, (string)vinPassword.VWItem.EditableValue);
			}
			else
			{
				success = UserManager.VerifyUser((string)vinUserName.VWItem.EditableValue, (string)vinPassword.VWItem.EditableValue);
			}
			// The key is built from the enum name, e.g. InvalidPassword gives
			// "Dialogs.UserManagement.LogOnSuccess.InvalidPassword".
			string message = Localization.GetText(TextTypes.Label, "Dialogs.UserManagement.LogOnSuccess." + success.ToString());

			switch (success)
			{
				case LogOnSuccess.Succeeded:
				// SucceededChangePasswordSoon closes the dialog just like Succeeded, with no
				// message.
				case LogOnSuccess.SucceededChangePasswordSoon:
					this.DialogResult = DialogResult.OK;
					this.Close();
					break;

				case LogOnSuccess.InvalidPassword:
					FMessageBox.Show(new ConfigDialogs(), message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.vinPassword.Focus();
					break;

				case LogOnSuccess.UnknownUser:
					FMessageBox.Show(new ConfigDialogs(), message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.vinUserName.Focus();
					break;

				case LogOnSuccess.UserDeactivated:
				case LogOnSuccess.TooManyFailedLogOns:
				case LogOnSuccess.TooLongSinceLastLogon:
				case LogOnSuccess.NoCorrespondingLocalUserClass:
				case LogOnSuccess.CantAccessDomainInfo:
				case LogOnSuccess.MethodCallFailed:
					FMessageBox.Show(new ConfigDialogs(), message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.cmdClose.Focus();
					break;

				case LogOnSuccess.PasswordExpired:
				case LogOnSuccess.RenewPassword:
					FMessageBox.Show(new ConfigDialogs(), message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// ChangePassword is virtual, so a layout subclass opens its own password
					// dialog; after a successful change the focus returns to the password field
					// for the new password.
					if (ChangePassword((string)vinUserName.VWItem.EditableValue) == DialogResult.OK)
					{
						this.vinPassword.Focus();
					}
					else
					{
						this.cmdClose.Focus();
					}
					break;

				// Any other value leaves the dialog open with no message.
				default:
					break;
			}
		}

		/// <summary>
		/// Opens the touch password dialog of the same layout.
		/// </summary>
		protected virtual DialogResult ChangePassword(string userName)
		{
			return FChangePasswordTouch320x240.ShowDialog(userName);
		}

		private void cmdLogOff_Click(object sender, System.EventArgs e)
		{
			UserManager.LogOff();
		}

		private void lblCaption_MouseDown(object sender, MouseEventArgs e)
		{
			this.mX = e.X;
			this.mY = e.Y;
		}

		private void lblCaption_MouseMove(object sender, MouseEventArgs e)
		{
			// E.g. a press at x = 10 in the caption followed by a move to x = 15 shifts the form 5
			// pixels right, which puts the caption back under the pointer at 10.
			if (e.Button == MouseButtons.Left && this.mX != -1)
			{
				this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
			}
		}

		private void lblCaption_MouseUp(object sender, MouseEventArgs e)
		{
			this.mX = -1;
			this.mY = -1;
		}

		/// <summary>
		/// All positions follow from the screen size: caption and buttons on top, the group with
		/// the inputs and the log-off button below.
		/// </summary>
		private void InitializeComponent(Size size)
		{
			this.cmdOK = new CommandButton();
			this.cmdClose = new CommandButton();
			this.cmdLogOff = new CommandButton();
			this.grp = new GroupBox();
			this.vinUserName = new VarIn();
			this.vinPassword = new VarIn();
			this.lblCaption = new Label();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdLogOff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.FontClass = "Buttons";
			this.cmdOK.LocalizedText.Text = "cmdOK";
			this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmdOK.LocalizedText.TextType = TextTypes.Label;
			this.cmdOK.Location = new System.Drawing.Point(size.Width - 78, 2);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(36, 36);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.LocalizedText.Text = "X";
			this.cmdClose.LocalizedText.TextType = TextTypes.Non;
			this.cmdClose.Location = new System.Drawing.Point(size.Width - 38, 2);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(36, 36);
			this.cmdClose.TabIndex = 4;
			this.cmdClose.TabStop = false;
			// 
			// lblCaption
			// 
			this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblCaption.Border.Style = BorderStyle.None;
			this.lblCaption.FontClass = "Captions";
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblCaption.LocalizedText.Text = "capLogOn";
			this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblCaption.LocalizedText.TextType = TextTypes.Label;
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(size.Width, 40);
			this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
			this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
			this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
			this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);
			// 
			// grp
			// 
			this.grp.Border.Style = BorderStyle.GroupBox;
			this.grp.Controls.Add(this.vinUserName);
			this.grp.Controls.Add(this.vinPassword);
			this.grp.Controls.Add(this.cmdLogOff);
			this.grp.Location = new System.Drawing.Point(4, 44);
			this.grp.Name = "grp";
			this.grp.Size = new System.Drawing.Size(size.Width - 8, size.Height - 48);
			this.grp.TabIndex = 0;
			// 
			// vinUserName
			// 
			InitializeInput(this.vinUserName, "lblUserName", size, 8);
			this.vinUserName.Name = "vinUserName";
			this.vinUserName.TabIndex = 1;
			// 
			// vinPassword
			// 
			InitializeInput(this.vinPassword, "lblPassword", size, 52);
			this.vinPassword.Name = "vinPassword";
			this.vinPassword.PasswordChar = '•';
			this.vinPassword.TabIndex = 2;
			// 
			// cmdLogOff
			// 
			// The dialog closes with Abort, so callers can tell a log-off from OK or Cancel.
			this.cmdLogOff.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.cmdLogOff.FontClass = "Buttons";
			this.cmdLogOff.LocalizedText.Text = "cmdLogOff";
			this.cmdLogOff.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.cmdLogOff.LocalizedText.TextType = TextTypes.Label;
			this.cmdLogOff.Location = new System.Drawing.Point(8, 100);
			this.cmdLogOff.Name = "cmdLogOff";
			this.cmdLogOff.Size = new System.Drawing.Size(size.Width - 24, 40);
			this.cmdLogOff.TabIndex = 5;
			this.cmdLogOff.Click += new System.EventHandler(this.cmdLogOff_Click);
			// 
			// Form
			// 
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdClose;
			this.ClientSize = size;
			this.ControlBox = false;
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.grp);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = new System.Drawing.Point(0, 0);
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdLogOff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both inputs differ only in label key and top: the user name at 8 and the password at 52,
		/// each 40 high, leaving the log-off button at 100. The width size.Width - 24 (296 for 320)
		/// keeps an 8 pixel margin inside the group, which is itself inset by 4 on each side.
		/// </summary>
		private static void InitializeInput(VarIn input, string labelText, Size size, int top)
		{
			input.Border.Style = BorderStyle.None;
			input.FocusNext = true;
			input.FontClass = "Inputs";
			input.Label.Border.Style = BorderStyle.None;
			input.Label.FontClass = "Labels";
			input.Label.SizeRatio = 0.3;
			input.Label.Text.Text = labelText;
			input.Label.Text.TextGroup = "Dialogs.UserManagement";
			input.Label.Text.TextType = TextTypes.Label;
			input.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			input.Location = new System.Drawing.Point(8, top);
			input.RegionLayout = VarInRegionLayouts.LabelLeft;
			input.RestoreOnLostFocus = false;
			input.Size = new System.Drawing.Size(size.Width - 24, 40);
			input.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			input.VWItem.Name = "__UNLINKED_BSTR";
		}
	}
}
