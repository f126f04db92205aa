/*
 * Shows a borderless modal dialog for changing a user's password. The static ShowDialog overloads
 * build the form, put the user name into a read-only field, run the form modally, dispose it and
 * return its DialogResult. Initialize creates each control, sizes it through DialogsHelper with
 * the shared ConfigDialogs, and then lays everything out by hand from padding and border widths.
 * On OK, CheckInput first checks that the two new-password entries match, then the user is looked
 * up by the shown name and asked to change the password, and the ChangePasswordSuccess result
 * picks a localized message and a field to focus. The caption label acts as a title bar, and its
 * mouse handlers share mX/mY to drag the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.LanguageSwitching;
using MelveLor.Internals.DataAccess;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
	internal class FChangePassword : Form
	{
		/// <summary>
		/// Kept so that message boxes raised later from event handlers use the same dialog settings
		/// that Initialize used.
		/// </summary>
		private ConfigDialogs mDialogConfig;

		private GroupBox grpBorder;
		private GroupBox grp;
		private VarIn vinUserName;
		private VarIn vinRepeatNewPassword;
		private VarIn vinNewPassword;
		private VarIn vinPassword;
		private Label lblCaption;
		private CommandButton cmdCancel;
		private CommandButton cmdOK;
		private CommandButton cmdClose2;

		/// <summary>
		/// Mouse position inside the caption at the moment of the press; -1 means no drag is in
		/// progress, and MouseMove checks this before moving the form.
		/// </summary>
		private int mX = -1;
		private int mY = -1;

		#region Constructor

		/// <summary>
		/// Creates no controls; they exist only after Initialize, which the static ShowDialog calls
		/// before touching any field.
		/// </summary>
		internal FChangePassword()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and positions every control; ShowDialog calls it once, after setting
		/// mDialogConfig and before writing the user name.
		/// </summary>
		private void Initialize(ConfigDialogs config)
		{
			#region Create Controls

			grpBorder = new GroupBox();
			cmdClose2 = new CommandButton();
			grp = new GroupBox();
			vinUserName = new VarIn();
			vinRepeatNewPassword = new VarIn();
			vinNewPassword = new VarIn();
			vinPassword = new VarIn();
			lblCaption = new Label();
			cmdCancel = new CommandButton();
			cmdOK = new CommandButton();

			((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatNewPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinNewPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();

			// Outermost frame holding the caption, the input group and all buttons; its final size
			// becomes the form size.
			grpBorder.Border.Style = BorderStyle.ButtonUp;
			grpBorder.Controls.Add(this.grp);
			grpBorder.Controls.Add(this.cmdOK);
			grpBorder.Controls.Add(this.cmdCancel);
			grpBorder.Controls.Add(this.cmdClose2);
			grpBorder.Controls.Add(lblCaption);
			grpBorder.Location = new Point(0, 0);

			// Closes the form with Cancel through its DialogResult alone, with no handler; as the
			// form's CancelButton, Escape does the same.
			cmdClose2.DialogResult = DialogResult.Cancel;
			cmdClose2.LocalizedText.Text = "x";
			DialogsHelper.ResizeControl(cmdClose2, config);

			grp.Border.Style = BorderStyle.GroupBox;
			grp.Controls.Add(vinUserName);
			grp.Controls.Add(vinPassword);
			grp.Controls.Add(vinNewPassword);
			grp.Controls.Add(vinRepeatNewPassword);

			vinUserName.Border.Style = BorderStyle.None;
			// Disabled because the name is supplied by ShowDialog and only displayed; cmdOK_Click
			// reads it back to find the user.
			vinUserName.Enabled = false;
			vinUserName.FocusNext = true;
			vinUserName.Label.Border.Style = BorderStyle.None;
			vinUserName.Label.ForeColor = SystemColors.WindowText;
			// Label texts are keys in the Dialogs.UserManagement text group, resolved through the
			// localization settings below rather than shown as written.
			vinUserName.Label.Text.Text = "lblUserName";
			vinUserName.Label.Text.TextGroup = "Dialogs.UserManagement";
			vinUserName.Label.Text.TextType = TextTypes.Base;
			vinUserName.Label.TextAlign = HorizontalAlignment.Left;
			vinUserName.RestoreOnLostFocus = false;
			vinUserName.TextAlign = HorizontalAlignment.Left;
			vinUserName.VWItem.Name = "__UNLINKED_BSTR";
            DialogsHelper.ResizeControl(vinUserName, config);

			vinRepeatNewPassword.Border.Style = BorderStyle.None;
			vinRepeatNewPassword.FocusNext = true;
			vinRepeatNewPassword.Label.Border.Style = BorderStyle.None;
			vinRepeatNewPassword.Label.ForeColor = SystemColors.WindowText;
			vinRepeatNewPassword.Label.Text.Text = "lblRepeatNewPassword";
			vinRepeatNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			vinRepeatNewPassword.Label.Text.TextType = TextTypes.Base;
			vinRepeatNewPassword.Label.TextAlign = HorizontalAlignment.Left;
			vinRepeatNewPassword.PasswordChar = '•';
			vinRepeatNewPassword.RestoreOnLostFocus = false;
			vinRepeatNewPassword.TextAlign = HorizontalAlignment.Left;
			vinRepeatNewPassword.VWItem.Name = "__UNLINKED_BSTR";
			DialogsHelper.ResizeControl(vinRepeatNewPassword, config);

			vinNewPassword.Border.Style = BorderStyle.None;
			vinNewPassword.FocusNext = true;
			vinNewPassword.Label.Border.Style = BorderStyle.None;
			vinNewPassword.Label.ForeColor = SystemColors.WindowText;
			vinNewPassword.Label.Text.Text = "lblNewPassword";
			vinNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			vinNewPassword.Label.Text.TextType = TextTypes.Base;
			vinNewPassword.Label.TextAlign = HorizontalAlignment.Left;
			vinNewPassword.PasswordChar = '•';
			vinNewPassword.RestoreOnLostFocus = false;
			vinNewPassword.TextAlign = HorizontalAlignment.Left;
			vinNewPassword.VWItem.Name = "__UNLINKED_BSTR";
			DialogsHelper.ResizeControl(vinNewPassword, config);

			vinPassword.Border.Style = BorderStyle.None;
			vinPassword.FocusNext = true;
			vinPassword.Label.Border.Style = BorderStyle.None;
			vinPassword.Label.ForeColor = SystemColors.WindowText;
			vinPassword.Label.Text.Text = "lblPassword";
			vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			vinPassword.Label.Text.TextType = TextTypes.Base;
			vinPassword.Label.TextAlign = HorizontalAlignment.Left;
			vinPassword.PasswordChar = '•';
			vinPassword.RestoreOnLostFocus = false;
			vinPassword.TextAlign = HorizontalAlignment.Left;
			vinPassword.VWItem.Name = "__UNLINKED_BSTR";
			DialogsHelper.ResizeControl(vinPassword, config);

			lblCaption.BackColor = SystemColors.ActiveCaption;
			lblCaption.Border.Style = BorderStyle.None;
			lblCaption.ForeColor = SystemColors.ActiveCaptionText;
			lblCaption.LocalizedText.Text = "capChangePassword";
			lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
			lblCaption.LocalizedText.TextType = TextTypes.Base;
			lblCaption.TextAlign = ContentAlign.MiddleLeft;
			lblCaption.MouseDown += new MouseEventHandler(lblCaption_MouseDown);
			lblCaption.MouseMove += new MouseEventHandler(lblCaption_MouseMove);
			lblCaption.MouseUp += new MouseEventHandler(lblCaption_MouseUp);
			DialogsHelper.ResizeControl(lblCaption, config);

			// Closes the dialog with Cancel without any handler.
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.LocalizedText.Text = "cmdCancel";
			cmdCancel.LocalizedText.TextGroup = "Dialogs.Common";
			cmdCancel.LocalizedText.TextType = TextTypes.Base;
			DialogsHelper.ResizeControl(cmdCancel, config);

			cmdOK.LocalizedText.Text = "cmdOK";
			cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
			cmdOK.LocalizedText.TextType = TextTypes.Base;
			// The click is handled only by cmdOK_Click, which itself decides whether the form
			// closes.
			cmdOK.Click += new EventHandler(cmdOK_Click);
			DialogsHelper.ResizeControl(cmdOK, config);

			#endregion

			#region Layout Controls

			// gleiche Breite für alle VarIn sowie auch für cmdOK und cmdCancel
			int maximalWidth = DialogsHelper.Maximum(vinUserName.Width, vinPassword.Width, vinNewPassword.Width, vinRepeatNewPassword.Width);
			// All four fields take the widest one's width so the column lines up; e.g. widths 180,
			// 200, 190 and 210 all become 210.
			vinUserName.Width = maximalWidth;
			vinPassword.Width = maximalWidth;
			vinNewPassword.Width = maximalWidth;
			vinRepeatNewPassword.Width = maximalWidth;

			maximalWidth = Math.Max(cmdOK.Width, cmdCancel.Width);
			cmdOK.Width = maximalWidth;
			cmdCancel.Width = maximalWidth;

			// Padding and border on both sides of the field column; e.g. padding 8, field 210,
			// border 2 gives 16 + 210 + 4 = 230.
			grp.Width = 2 * config.m_iPadding		// interner Platz
							 + vinUserName.Width
							 + 2 * grp.Border.CalculatedWidth;	// Border-Breite

			lblCaption.Left = grpBorder.Border.CalculatedWidth;
			lblCaption.Top = grpBorder.Border.CalculatedWidth;

			grp.Left = config.m_iPadding + grpBorder.Border.CalculatedWidth;
			// The group starts one padding below the caption band.
			grp.Top = lblCaption.Top + lblCaption.Height + config.m_iPadding;

			vinUserName.Left = grp.Border.CalculatedWidth + config.m_iPadding;
			vinUserName.Top = grp.Border.CalculatedWidth + config.m_iPadding;

			vinPassword.Left = vinUserName.Left;
			// Fields are stacked top to bottom, each one padding below the previous one, all
			// sharing the first field's left edge.
			vinPassword.Top = vinUserName.Top + vinUserName.Height + config.m_iPadding;

			vinNewPassword.Left = vinUserName.Left;
			vinNewPassword.Top = vinPassword.Top + vinPassword.Height + config.m_iPadding;

			vinRepeatNewPassword.Left = vinUserName.Left;
			vinRepeatNewPassword.Top = vinNewPassword.Top + vinNewPassword.Height + config.m_iPadding;

			// The last field's Top already includes the top border and padding, so adding its
			// height, one padding and one border closes the group evenly.
			grp.Height = vinRepeatNewPassword.Top
								 + vinRepeatNewPassword.Height
								 + config.m_iPadding
								 + grp.Border.CalculatedWidth;

			// The buttons form a column right of the group, top-aligned with it, with OK above
			// Cancel and one padding between.
			cmdOK.Top = grp.Top;
			cmdCancel.Top = cmdOK.Top + cmdOK.Height + config.m_iPadding;
			cmdOK.Left = grp.Left + config.m_iPadding + grp.Width;
			cmdCancel.Left = cmdOK.Left;

		  // The width reaches past the button column by padding plus border, and the height uses
		  // whichever column ends lower, group or Cancel button, so neither is cut off.
		  grpBorder.Size = new Size(
								 cmdOK.Left + cmdOK.Width + config.m_iPadding + grpBorder.Border.CalculatedWidth,
								 Math.Max(
										 grp.Top + grp.Height,
										 cmdCancel.Top + cmdCancel.Height)
								 + config.m_iPadding + grpBorder.Border.CalculatedWidth);
		  
			//interner Platz
			lblCaption.Width = grpBorder.Width - 2 * grpBorder.Border.CalculatedWidth;

			// A square 4 pixels smaller than the caption height, placed 4 pixels in from the right
			// and top edges; e.g. caption height 24 gives a 20×20 button at x = width − 24, y = 4.
			cmdClose2.Size = new Size(lblCaption.Height - 4, lblCaption.Height - 4);
			cmdClose2.Location = new Point(grpBorder.Width - cmdClose2.Width - 4, 4);

			#endregion

			this.BackColor = SystemColors.Control;
			// With no system frame or control box, the caption label and cmdClose2 replace the
			// title bar and close box.
			this.ControlBox = false;
			this.Controls.Add(grpBorder);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			// Message boxes in cmdOK_Click and CheckInput use this.Text as their title.
			this.Text = lblCaption.Text;
			this.CancelButton = this.cmdClose2;
			// Manual start position makes the computed Location take effect: centered on the
			// primary screen, e.g. a screen 1920 wide and a form 400 wide give X = 760.
			this.StartPosition = FormStartPosition.Manual;

			this.Size = new Size(grpBorder.Width, grpBorder.Height);
			this.Location = new Point(
				(Screen.PrimaryScreen.Bounds.Width - this.Width) / 2,
				(Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);

			((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatNewPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinNewPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
		}
		#endregion

		/// <summary>
		/// With no current user, only a message is shown and Cancel is returned; no dialog is
		/// created.
		/// </summary>
		internal static DialogResult ShowDialog(ConfigDialogs config)
		{
			User user = UserManager.CurrentUser;
			if (user == null)
			{
				FMessageBox.Show(
					config,
					TextTypes.Base,
					"@Dialogs.UserManagement.ChangePasswordSuccess.NoCurrentUser",
					Localization.GetText(TextTypes.Base, "Dialogs.UserManagement.capChangePassword"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return DialogResult.Cancel;
			}
			return ShowDialog(config, user.Name);
		}

		/// <summary>
		/// The result is OK only when cmdOK_Click saw Succeeded; closing through Cancel, the x
		/// button or Escape gives Cancel.
		/// </summary>
		internal static DialogResult ShowDialog(ConfigDialogs config, string userName)
		{
			FChangePassword dlg = new FChangePassword();
			dlg.mDialogConfig = config;
			dlg.Initialize(config);

			// Has to follow Initialize, because the field is created there.
			dlg.vinUserName.VWItem.EditableValue = userName;

			DialogResult mResult = dlg.ShowDialog();
			// The result is read before disposing, so the form can be released at once.
			dlg.Dispose();
			return mResult;
		}

		/// <summary>
		/// cmdOK has no DialogResult, so the form stays open on every refusal and closes only when
		/// the change reports Succeeded.
		/// </summary>
		private void cmdOK_Click(Object sender, EventArgs e)
		{
			// A mismatch stops before any lookup or change attempt, and the form stays open.
			if(CheckInput() == false)
			{
				return;
			}

			ChangePasswordSuccess success;
			// The user is looked up again by the displayed name; a missing entry becomes
			// UnknownUser so it goes through the same message path.
			User user = UserManager.Users[(string)vinUserName.VWItem.EditableValue];
			if(user != null)
				success = user.ChangePassword(
					(string)vinNewPassword.VWItem.EditableValue,
					(string)vinPassword.VWItem.EditableValue);
			else
				success = ChangePasswordSuccess.UnknownUser;

			// The key is built from the enum member name; e.g. OldPasswordInvalid gives
			// "Dialogs.UserManagement.ChangePasswordSuccess.OldPasswordInvalid".
			String errorText = Localization.GetText(TextTypes.Base, "Dialogs.UserManagement.ChangePasswordSuccess." + success.ToString());
			switch (success)
			{
				case ChangePasswordSuccess.Succeeded:
					// Setting DialogResult and closing ends the modal loop in ShowDialog, which
					// then returns OK.
					this.DialogResult = DialogResult.OK;
					this.Close();
					break;
				// These failures cannot be fixed by editing the fields, so focus goes to Cancel.
				case ChangePasswordSuccess.UnknownUser:
				case ChangePasswordSuccess.UnableToSavePassword:
				case ChangePasswordSuccess.MethodCallFailed:
				case ChangePasswordSuccess.CantAccessDomainInfo:
				case ChangePasswordSuccess.LockedPassword:
					FMessageBox.Show(
						mDialogConfig,
						errorText,
						this.Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					cmdCancel.Focus();
					break;
				// Password-policy refusals send focus back to the new password field.
				case ChangePasswordSuccess.NewPasswordInvalidLength:
				case ChangePasswordSuccess.NewPasswordInvalid:
				case ChangePasswordSuccess.NoCharactersInPassword:
				case ChangePasswordSuccess.NoNumbersInPassword:
				case ChangePasswordSuccess.PasswordMustContainSpecialCharacters:
				case ChangePasswordSuccess.ForbiddenPassword:
					FMessageBox.Show(
						mDialogConfig,
						errorText,
						this.Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					vinNewPassword.Focus();
					break;
				// A wrong current password sends focus to that field; result values not listed in
				// this switch show nothing and leave the dialog open.
				case ChangePasswordSuccess.OldPasswordInvalid:
					FMessageBox.Show(
						mDialogConfig,
						errorText,
						this.Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					vinPassword.Focus();
					break;
			}
		}

		/// <summary>
		/// Compares the new and repeated entries as text; on a mismatch it shows a localized
		/// message under the dialog title and returns false.
		/// </summary>
		private Boolean CheckInput()
		{
			if (vinNewPassword.VWItem.EditableValue.ToString() != vinRepeatNewPassword.VWItem.EditableValue.ToString())
			{
				FMessageBox.Show(
						mDialogConfig,
						TextTypes.Base,
						"@Dialogs.UserManagement.ChangePasswordSuccess.NewPasswordsNotEqual",
						this.Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Records the press point in caption coordinates, which starts a drag.
		/// </summary>
		private void lblCaption_MouseDown(object sender, MouseEventArgs e)
		{
			mX = e.X;
			mY = e.Y;
		}

		/// <summary>
		/// Moves the form by the pointer's offset from the press point; e.g. pressed at (50,10) and
		/// now at (60,12) moves it by (+10,+2). The label moves with the form, so the next event is
		/// measured afresh from the same press point.
		/// </summary>
		private void lblCaption_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && mX != -1)
			{
				this.Location = new Point(
					this.Location.X - mX + e.X,
					this.Location.Y - mY + e.Y);
			}
		}

		/// <summary>
		/// Resets to -1 so further mouse movement no longer moves the form.
		/// </summary>
		private void lblCaption_MouseUp(object sender, MouseEventArgs e)
		{
			mX = -1;
			mY = -1;
		}


	}
}
