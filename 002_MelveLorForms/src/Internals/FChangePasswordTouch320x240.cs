/*
 * A borderless 320x240 dialog that changes a user's password. The static ShowDialog puts the user
 * name into a disabled field, runs the form modally and then disposes it. OK first checks that
 * both new-password entries match. It then looks the user up in UserManager.Users, calls
 * ChangePassword with the new and old password, and turns the returned ChangePasswordSuccess into
 * a localized message that moves focus to the field to correct. With no title bar, the caption
 * label serves as the drag handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
	public class FChangePasswordTouch320x240 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private CommandButton cmdOK;
		private GroupBox grp;
		private VarIn vinRepeatNewPassword;
		private VarIn vinNewPassword;
		private VarIn vinPassword;
		private VarIn vinUserName;
		private Label lblCaption;
		private CommandButton cmdClose;

		public FChangePasswordTouch320x240()
		{
			this.InitializeComponent();
			((System.ComponentModel.ISupportInitialize)this.cmdOK).EndInit();
			((System.ComponentModel.ISupportInitialize)this.grp).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vinUserName).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vinRepeatNewPassword).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vinNewPassword).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vinPassword).EndInit();
			((System.ComponentModel.ISupportInitialize)this.lblCaption).EndInit();
			((System.ComponentModel.ISupportInitialize)this.cmdClose).EndInit();
		}

		/// <summary>
		/// When nobody is logged in, the form is never built: a message is shown and Cancel is
		/// returned.
		/// </summary>
		public static DialogResult ShowDialog()
		{
			if (MelveLor.UserManagement.UserManager.CurrentUser == null)
			{
				FMessageBox.Show(new ConfigDialogs(), TextTypes.Designtime, "@Dialogs.UserManagement.ChangePasswordSuccess.NoCurrentUser", Localization.GetText(TextTypes.Designtime, "Dialogs.UserManagement.capChangePassword"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return DialogResult.Cancel;
			}
			return ShowDialog(MelveLor.UserManagement.UserManager.CurrentUser.Name);
		}

		/// <summary>
		/// The result is captured before Dispose, since a form shown modally stays undisposed after
		/// it closes.
		/// </summary>
		public static DialogResult ShowDialog(string userName)
		{
			FChangePasswordTouch320x240 dialog = new FChangePasswordTouch320x240();
			dialog.vinUserName.VWItem.EditableValue = userName;
			DialogResult result = ((System.Windows.Forms.Form)dialog).ShowDialog();
			dialog.Dispose();
			return result;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (this.CheckInput())
			{
				ChangePasswordSuccess success;
				User user = UserManager.Users[(string)this.vinUserName.VWItem.EditableValue];
				// A name missing from UserManager.Users yields null, which is reported as
				// UnknownUser without calling ChangePassword.
				if (user != null)
				{
					success = user.ChangePassword((string)this.vinNewPassword.VWItem.EditableValue, (string)this.vinPassword.VWItem.EditableValue);
				}
				else
				{
					success = ChangePasswordSuccess.UnknownUser;
				}

				// The text key is built from the enum name, so OldPasswordInvalid reads
				// "Dialogs.UserManagement.ChangePasswordSuccess.OldPasswordInvalid"; every outcome
				// needs a matching text entry.
				string message = Localization.GetText(TextTypes.Designtime, "Dialogs.UserManagement.ChangePasswordSuccess." + success.ToString());
				switch (success)
				{
					case ChangePasswordSuccess.Succeeded:
						// Setting DialogResult closes the modal form; every other outcome keeps it
						// open so the user can retry.
						this.DialogResult = DialogResult.OK;
						break;
					case ChangePasswordSuccess.UnknownUser:
					case ChangePasswordSuccess.UnableToSavePassword:
					case ChangePasswordSuccess.MethodCallFailed:
					case ChangePasswordSuccess.CantAccessDomainInfo:
					case ChangePasswordSuccess.LockedPassword:
						FMessageBox.Show(new ConfigDialogs(), message, lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;

					case ChangePasswordSuccess.NewPasswordInvalidLength:
					case ChangePasswordSuccess.NewPasswordInvalid:
					case ChangePasswordSuccess.NoCharactersInPassword:
					case ChangePasswordSuccess.NoNumbersInPassword:
					case ChangePasswordSuccess.PasswordMustContainSpecialCharacters:
					case ChangePasswordSuccess.ForbiddenPassword:
						FMessageBox.Show(new ConfigDialogs(), message, lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.vinNewPassword.Focus();
						break;
					case ChangePasswordSuccess.OldPasswordInvalid:
						FMessageBox.Show(new ConfigDialogs(), message, lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.vinPassword.Focus();
						break;
				}
			}
		}

		private bool CheckInput()
		{
			// The comparison is exact and case-sensitive, so "Abc1" against "abc1" fails and
			// ChangePassword is never reached.
			if (!this.vinNewPassword.VWItem.EditableValue.ToString().Equals(this.vinRepeatNewPassword.VWItem.EditableValue.ToString()))
			{
				FMessageBox.Show(new ConfigDialogs(), TextTypes.Designtime, "@Dialogs.UserManagement.ChangePasswordSuccess.NewPasswordsNotEqual", this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}
		#region Region DragDrop
		/// <summary>
		/// The press position inside the caption label, kept so the form can follow the pointer by
		/// that same offset.
		/// </summary>
		private int mX = 0;
		private int mY = 0;
		private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mX = e.X;
			this.mY = e.Y;
		}

		private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The label sits at the form's origin, so e.X is relative to it: pressed at (10,5) and
			// moved to (30,5), the form shifts 20 pixels right.
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
				this.Location = new System.Drawing.Point(this.Location.X - mX + e.X, this.Location.Y - mY + e.Y);
		}
		#endregion

		private void cmdClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// OK and close sit in the caption bar's right corner, and Enter triggers OK through
		/// AcceptButton.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FChangePasswordTouch320x240));
			this.cmdOK = new CommandButton();
			this.grp = new GroupBox();
			this.vinUserName = new VarIn();
			this.vinRepeatNewPassword = new VarIn();
			this.vinNewPassword = new VarIn();
			this.vinPassword = new VarIn();
			this.lblCaption = new Label();
			this.cmdClose = new CommandButton();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
			this.grp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatNewPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinNewPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOK.FontClass = "Buttons";
			this.cmdOK.LocalizedText.Text = "cmdOK";
			this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmdOK.LocalizedText.TextType = TextTypes.Designtime;
			this.cmdOK.Location = new System.Drawing.Point(242, 2);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(36, 36);
			this.cmdOK.TabIndex = 5;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// grp
			// 
			this.grp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grp.Border.Style = BorderStyle.GroupBox;
			this.grp.Controls.Add(this.vinUserName);
			this.grp.Controls.Add(this.vinRepeatNewPassword);
			this.grp.Controls.Add(this.vinNewPassword);
			this.grp.Controls.Add(this.vinPassword);
			this.grp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grp.Location = new System.Drawing.Point(4, 44);
			this.grp.Name = "grp";
			this.grp.Size = new System.Drawing.Size(314, 192);
			this.grp.TabIndex = 0;
			this.grp.TextAlign = ContentAlign.TopLeft;
			// 
			// vinUserName
			// 
			this.vinUserName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vinUserName.Border.Style = BorderStyle.None;
			this.vinUserName.Enabled = false;
			this.vinUserName.FocusNext = true;
			this.vinUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinUserName.FontClass = "Inputs";
			this.vinUserName.Label.Border.Style = BorderStyle.None;
			this.vinUserName.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinUserName.Label.FontClass = "Labels";
			this.vinUserName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinUserName.Label.SizeRatio = 0.3;
			this.vinUserName.Label.Text.Text = "lblUserName";
			this.vinUserName.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinUserName.Label.Text.TextType = TextTypes.Designtime;
			this.vinUserName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinUserName.Location = new System.Drawing.Point(8, 8);
			this.vinUserName.Name = "vinUserName";
			this.vinUserName.RegionLayout = VarInRegionLayouts.LabelLeft;
			this.vinUserName.RestoreOnLostFocus = false;
			this.vinUserName.Size = new System.Drawing.Size(298, 40);
			this.vinUserName.TabIndex = 1;
			this.vinUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinUserName.Unit.Border.Style = BorderStyle.None;
			this.vinUserName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinUserName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinUserName.Unit.SizeRatio = 0.25;
			this.vinUserName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinUserName.VWItem.Name = "__UNLINKED_BSTR";
			// 
			// vinRepeatNewPassword
			// 
			this.vinRepeatNewPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vinRepeatNewPassword.Border.Style = BorderStyle.None;
			this.vinRepeatNewPassword.FocusNext = true;
			this.vinRepeatNewPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinRepeatNewPassword.FontClass = "Inputs";
			this.vinRepeatNewPassword.Label.Border.Style = BorderStyle.None;
			this.vinRepeatNewPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinRepeatNewPassword.Label.FontClass = "Labels";
			this.vinRepeatNewPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinRepeatNewPassword.Label.SizeRatio = 0.3;
			this.vinRepeatNewPassword.Label.Text.Text = "lblRepeatNewPassword";
			this.vinRepeatNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinRepeatNewPassword.Label.Text.TextType = TextTypes.Designtime;
			this.vinRepeatNewPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinRepeatNewPassword.Location = new System.Drawing.Point(8, 140);
			this.vinRepeatNewPassword.Name = "vinRepeatNewPassword";
			this.vinRepeatNewPassword.PasswordChar = '•';
			this.vinRepeatNewPassword.RegionLayout = VarInRegionLayouts.LabelLeft;
			this.vinRepeatNewPassword.RestoreOnLostFocus = false;
			this.vinRepeatNewPassword.Size = new System.Drawing.Size(298, 40);
			this.vinRepeatNewPassword.TabIndex = 4;
			this.vinRepeatNewPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinRepeatNewPassword.Unit.Border.Style = BorderStyle.None;
			this.vinRepeatNewPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinRepeatNewPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinRepeatNewPassword.Unit.SizeRatio = 0.25;
			this.vinRepeatNewPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinRepeatNewPassword.VWItem.Name = "__UNLINKED_BSTR";
			// 
			// vinNewPassword
			// 
			this.vinNewPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vinNewPassword.Border.Style = BorderStyle.None;
			this.vinNewPassword.FocusNext = true;
			this.vinNewPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinNewPassword.FontClass = "Inputs";
			this.vinNewPassword.Label.Border.Style = BorderStyle.None;
			this.vinNewPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinNewPassword.Label.FontClass = "Labels";
			this.vinNewPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinNewPassword.Label.SizeRatio = 0.3;
			this.vinNewPassword.Label.Text.Text = "lblNewPassword";
			this.vinNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinNewPassword.Label.Text.TextType = TextTypes.Designtime;
			this.vinNewPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinNewPassword.Location = new System.Drawing.Point(8, 96);
			this.vinNewPassword.Name = "vinNewPassword";
			this.vinNewPassword.PasswordChar = '•';
			this.vinNewPassword.RegionLayout = VarInRegionLayouts.LabelLeft;
			this.vinNewPassword.RestoreOnLostFocus = false;
			this.vinNewPassword.Size = new System.Drawing.Size(298, 40);
			this.vinNewPassword.TabIndex = 3;
			this.vinNewPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinNewPassword.Unit.Border.Style = BorderStyle.None;
			this.vinNewPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinNewPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinNewPassword.Unit.SizeRatio = 0.25;
			this.vinNewPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinNewPassword.VWItem.Name = "__UNLINKED_BSTR";
			// 
			// vinPassword
			// 
			this.vinPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.vinPassword.Border.Style = BorderStyle.None;
			this.vinPassword.FocusNext = true;
			this.vinPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinPassword.FontClass = "Inputs";
			this.vinPassword.Label.Border.Style = BorderStyle.None;
			this.vinPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinPassword.Label.FontClass = "Labels";
			this.vinPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinPassword.Label.SizeRatio = 0.3;
			this.vinPassword.Label.Text.Text = "lblPassword";
			this.vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinPassword.Label.Text.TextType = TextTypes.Designtime;
			this.vinPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinPassword.Location = new System.Drawing.Point(8, 52);
			this.vinPassword.Name = "vinPassword";
			this.vinPassword.PasswordChar = '•';
			this.vinPassword.RegionLayout = VarInRegionLayouts.LabelLeft;
			this.vinPassword.RestoreOnLostFocus = false;
			this.vinPassword.Size = new System.Drawing.Size(298, 40);
			this.vinPassword.TabIndex = 2;
			this.vinPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinPassword.Unit.Border.Style = BorderStyle.None;
			this.vinPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinPassword.Unit.SizeRatio = 0.25;
			this.vinPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinPassword.VWItem.Name = "__UNLINKED_BSTR";
			// 
			// lblCaption
			// 
			this.lblCaption.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblCaption.Border.Style = BorderStyle.None;
			this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCaption.FontClass = "Captions";
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblCaption.LocalizedText.Text = "capChangePassword";
			this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblCaption.LocalizedText.TextType = TextTypes.Designtime;
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(320, 40);
			this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
			this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
			this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Font = new System.Drawing.Font("Marlett", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
			this.cmdClose.Location = new System.Drawing.Point(282, 2);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(36, 36);
			this.cmdClose.TabIndex = 7;
			this.cmdClose.TabStop = false;
			// 
			// FChangePasswordTouch320x240
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.grp);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FChangePasswordTouch320x240";
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
			this.grp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vinUserName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatNewPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinNewPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
