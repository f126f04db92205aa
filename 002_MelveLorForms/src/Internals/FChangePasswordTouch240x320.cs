/*
 * A borderless 240x320 touch dialog in which a user changes a password. The static ShowDialog
 * overloads build the form, put the user name into a disabled field, show the form modally and
 * dispose of it afterwards. On OK, CheckInput first compares the new password with its repeat. The
 * user is then looked up by name and its ChangePassword is called, and the returned
 * ChangePasswordSuccess value picks a localized message and decides whether the dialog closes or
 * which field gets focus. Dragging the caption label moves the form, using the press offset stored
 * in mX and mY.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MelveLor;
using MelveLor.UserManagement;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
    public class FChangePasswordTouch240x320 : System.Windows.Forms.Form
    {
        private IContainer components;
        private CommandButton cmdOK;
        private GroupBox grp;
        private VarIn vinRepeatNewPassword;
        private VarIn vinNewPassword;
        private VarIn vinPassword;
        private VarIn vinUserName;
        private Label lblCaption;
        private CommandButton cmdClose;

        /// <summary>
        /// EndInit is called on each control only after InitializeComponent has set all of its
        /// properties.
        /// </summary>
        public FChangePasswordTouch240x320()
        {
            InitializeComponent();

            ((ISupportInitialize)this.cmdOK).EndInit();
            ((ISupportInitialize)this.grp).EndInit();
            ((ISupportInitialize)this.vinUserName).EndInit();
            ((ISupportInitialize)this.vinRepeatNewPassword).EndInit();
            ((ISupportInitialize)this.vinNewPassword).EndInit();
            ((ISupportInitialize)this.vinPassword).EndInit();
        
            ((ISupportInitialize)this.lblCaption).EndInit();
            ((ISupportInitialize)this.cmdClose).EndInit();
        }

        /// <summary>
        /// With no logged-in user, a warning is shown and Cancel is returned without creating the
        /// form.
        /// </summary>
        public static DialogResult ShowDialog() { 
            if(UserManager.CurrentUser == null) {
                FMessageBox.Show(
                    new ConfigDialogs(),
                    TextTypes.Tooltips,
                    "@Dialogs.UserManagement.ChangePasswordSuccess.NoCurrentUser",
                    Localization.GetText(TextTypes.Tooltips, "Dialogs.UserManagement.capChangePassword"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning
                );
                return DialogResult.Cancel;
            }

            return ShowDialog(UserManager.CurrentUser.Name);
        } 
        
        /// <summary>
        /// The name goes into the disabled vinUserName field, so the user can't pick a different
        /// account. The form is disposed once the modal loop returns, so callers get only the
        /// result.
        /// </summary>
        public static DialogResult ShowDialog(string userName) {
            FChangePasswordTouch240x320 dialog = new FChangePasswordTouch240x320();
            dialog.vinUserName.VWItem.EditableValue = userName;

            DialogResult result = ((System.Windows.Forms.Form)dialog).ShowDialog();

            dialog.Dispose();

            return result;
        }

        /// <summary>
        /// Nothing happens unless the two new passwords match. ChangePassword takes the new
        /// password first and the old one second. The message key is built from the enum name, e.g.
        /// Succeeded gives "Dialogs.UserManagement.ChangePasswordSuccess.Succeeded". Only Succeeded
        /// sets DialogResult to OK, which ends the modal loop. A success value the switch doesn't
        /// list shows nothing and leaves the dialog open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e) {
            if(CheckInput()) {              
                ChangePasswordSuccess success;
                User user = UserManager.Users[(string)vinUserName.VWItem.EditableValue];

                if(user != null) {
                    success = user.ChangePassword((string)vinNewPassword.VWItem.EditableValue, (string)vinPassword.VWItem.EditableValue);
                } else {
                    // An unknown name takes the same warning path as a failed save.
                    success = ChangePasswordSuccess.UnknownUser;
                }

                string message = Localization.GetText(
                    TextTypes.Tooltips, 
                    "Dialogs.UserManagement.ChangePasswordSuccess." + success.ToString()
                );

                switch(success) { 
                    case ChangePasswordSuccess.Succeeded:
                        base.DialogResult = DialogResult.OK;
                        break;
                    
                    case ChangePasswordSuccess.UnknownUser:
                    case ChangePasswordSuccess.UnableToSavePassword:
                    case ChangePasswordSuccess.MethodCallFailed:
                    case ChangePasswordSuccess.CantAccessDomainInfo:
                    case ChangePasswordSuccess.LockedPassword:
                        FMessageBox.Show(
                            new ConfigDialogs(),
                            message,
                            this.lblCaption.Text, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning
                        );
                        break;
                    
                    // These outcomes are about the new password's content, so focus returns to
                    // that field for retyping.
                    case ChangePasswordSuccess.NewPasswordInvalidLength:
                    case ChangePasswordSuccess.NewPasswordInvalid:
                    case ChangePasswordSuccess.NoCharactersInPassword:
                    case ChangePasswordSuccess.NoNumbersInPassword:
                    case ChangePasswordSuccess.PasswordMustContainSpecialCharacters:
                    case ChangePasswordSuccess.ForbiddenPassword:
                        FMessageBox.Show(
                            new ConfigDialogs(),
                            message,
                            this.lblCaption.Text, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning
                        );

                        this.vinNewPassword.Focus();
                        break;

                    // A wrong old password sends focus back to the old-password field.
                    case ChangePasswordSuccess.OldPasswordInvalid:
                        FMessageBox.Show(
                            new ConfigDialogs(),
                            message,
                            this.lblCaption.Text, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning
                        );

                        this.vinPassword.Focus();
                        break;
                }  
            }
        }

        /// <summary>
        /// Values are compared as strings. A mismatch shows a warning and returns false, so
        /// cmdOK_Click stops before any user lookup.
        /// </summary>
        private bool CheckInput() {
            if(vinNewPassword.VWItem.EditableValue.ToString() != vinRepeatNewPassword.VWItem.EditableValue.ToString()) {
                FMessageBox.Show(
                    new ConfigDialogs(),
                    TextTypes.Tooltips,
                    "@Dialogs.UserManagement.ChangePasswordSuccess.NewPasswordsNotEqual",
                    this.lblCaption.Text, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning
                );
                
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Cursor position inside lblCaption at the moment of the press.
        /// </summary>
        private int mX;
        private int mY;

        private void lblCaption_MouseDown(object sender, MouseEventArgs e) {
            mX = e.X;
            mY = e.Y;
        }

        private void lblCaption_MouseMove(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Left) {
                // The label moves with the form, so e.X stays relative to the shifted label.
                // Example: press at (10,5), then move to (14,8), and the form shifts by (4,3).
                this.Location = new Point(Location.X - mX + e.X, Location.Y - mY + e.Y);
            }
        }

        private void cmdClose_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caption fills the top 40 pixels, with the 36x36 OK and close buttons over its right
        /// end. The four 56-pixel inputs are stacked at y 8, 72, 136 and 200 inside the group box,
        /// in tab order. Because AcceptButton is cmdOK, pressing Enter runs the same OK handler.
        /// </summary>
        private void InitializeComponent() {
            this.cmdOK = new CommandButton();
            this.grp = new GroupBox();
            this.vinUserName = new VarIn();
            this.vinRepeatNewPassword = new VarIn();
            this.vinNewPassword = new VarIn();
            this.vinPassword = new VarIn();
            this.lblCaption = new Label();
            this.cmdClose = new CommandButton();
            this.grp.SuspendLayout();
            this.SuspendLayout();
            //
            // cmdOK
            //
            this.cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdOK.Blink.FinalBlinkState = false;
            this.cmdOK.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdOK.FontClass = "Buttons";
            this.cmdOK.LocalizedText.Text = "cmdOK";
            this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdOK.LocalizedText.TextType = TextTypes.Tooltips;
            this.cmdOK.Location = new Point(162, 2);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(36, 36);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            //
            // grp
            //
            this.grp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grp.Border.Style = BorderStyle.GroupBox;
            this.grp.Controls.Add(this.vinUserName);
            this.grp.Controls.Add(this.vinRepeatNewPassword);
            this.grp.Controls.Add(this.vinNewPassword);
            this.grp.Controls.Add(this.vinPassword);
            this.grp.ForeColor = SystemColors.ControlText;
            this.grp.Location = new Point(4, 44);
            this.grp.Name = "grp";
            this.grp.Size = new Size(234, 272);
            this.grp.TabIndex = 0;
            this.grp.TextAlign = ContentAlign.TopLeft;
            //
            // vinUserName
            //
            this.vinUserName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vinUserName.Border.Style = BorderStyle.None;
            this.vinUserName.Enabled = false;
            this.vinUserName.FocusNext = true;
            this.vinUserName.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinUserName.FontClass = "Inputs";
            this.vinUserName.Label.Border.Style = BorderStyle.None;
            this.vinUserName.Label.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinUserName.Label.FontClass = "Labels";
            this.vinUserName.Label.ForeColor = SystemColors.WindowText;
            this.vinUserName.Label.SizeRatio = 0.28;
            this.vinUserName.Label.Text.Text = "lblUserName";
            this.vinUserName.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinUserName.Label.Text.TextType = TextTypes.Tooltips;
            this.vinUserName.Label.TextAlign = HorizontalAlignment.Left;
            this.vinUserName.Location = new Point(8, 8);
            this.vinUserName.Name = "vinUserName";
            this.vinUserName.RestoreOnLostFocus = false;
            this.vinUserName.Size = new Size(218, 56);
            this.vinUserName.TabIndex = 1;
            this.vinUserName.TextAlign = HorizontalAlignment.Left;
            this.vinUserName.Unit.Border.Style = BorderStyle.None;
            this.vinUserName.Unit.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.vinUserName.Unit.ForeColor = SystemColors.WindowText;
            this.vinUserName.Unit.SizeRatio = 0.25;
            this.vinUserName.Unit.TextAlign = HorizontalAlignment.Left;
            this.vinUserName.VWItem.Name = "__UNLINKED_BSTR";
            //
            // vinRepeatNewPassword
            //
            this.vinRepeatNewPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vinRepeatNewPassword.Border.Style = BorderStyle.None;
            this.vinRepeatNewPassword.FocusNext = true;
            this.vinRepeatNewPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinRepeatNewPassword.FontClass = "Inputs";
            this.vinRepeatNewPassword.Label.Border.Style = BorderStyle.None;
            this.vinRepeatNewPassword.Label.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinRepeatNewPassword.Label.FontClass = "Labels";
            this.vinRepeatNewPassword.Label.ForeColor = SystemColors.WindowText;
            this.vinRepeatNewPassword.Label.SizeRatio = 0.28;
            this.vinRepeatNewPassword.Label.Text.Text = "lblRepeatNewPassword";
            this.vinRepeatNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinRepeatNewPassword.Label.Text.TextType = TextTypes.Tooltips;
            this.vinRepeatNewPassword.Label.TextAlign = HorizontalAlignment.Left;
            this.vinRepeatNewPassword.Location = new Point(8, 200);
            this.vinRepeatNewPassword.Name = "vinRepeatNewPassword";
            this.vinRepeatNewPassword.PasswordChar = '•';
            this.vinRepeatNewPassword.RestoreOnLostFocus = false;
            this.vinRepeatNewPassword.Size = new Size(218, 56);
            this.vinRepeatNewPassword.TabIndex = 4;
            this.vinRepeatNewPassword.TextAlign = HorizontalAlignment.Left;
            this.vinRepeatNewPassword.Unit.Border.Style = BorderStyle.None;
            this.vinRepeatNewPassword.Unit.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.vinRepeatNewPassword.Unit.ForeColor = SystemColors.WindowText;
            this.vinRepeatNewPassword.Unit.SizeRatio = 0.25;
            this.vinRepeatNewPassword.Unit.TextAlign = HorizontalAlignment.Left;
            this.vinRepeatNewPassword.VWItem.Name = "__UNLINKED_BSTR";
            //
            // vinNewPassword
            //
            this.vinNewPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vinNewPassword.Border.Style = BorderStyle.None;
            this.vinNewPassword.FocusNext = true;
            this.vinNewPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinNewPassword.FontClass = "Inputs";
            this.vinNewPassword.Label.Border.Style = BorderStyle.None;
            this.vinNewPassword.Label.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinNewPassword.Label.FontClass = "Labels";
            this.vinNewPassword.Label.ForeColor = SystemColors.WindowText;
            this.vinNewPassword.Label.SizeRatio = 0.28;
            this.vinNewPassword.Label.Text.Text = "lblNewPassword";
            this.vinNewPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinNewPassword.Label.Text.TextType = TextTypes.Tooltips;
            this.vinNewPassword.Label.TextAlign = HorizontalAlignment.Left;
            this.vinNewPassword.Location = new Point(8, 136);
            this.vinNewPassword.Name = "vinNewPassword";
            this.vinNewPassword.PasswordChar = '•';
            this.vinNewPassword.RestoreOnLostFocus = false;
            this.vinNewPassword.Size = new Size(218, 56);
            this.vinNewPassword.TabIndex = 3;
            this.vinNewPassword.TextAlign = HorizontalAlignment.Left;
            this.vinNewPassword.Unit.Border.Style = BorderStyle.None;
            this.vinNewPassword.Unit.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.vinNewPassword.Unit.ForeColor = SystemColors.WindowText;
            this.vinNewPassword.Unit.SizeRatio = 0.25;
            this.vinNewPassword.Unit.TextAlign = HorizontalAlignment.Left;
            this.vinNewPassword.VWItem.Name = "__UNLINKED_BSTR";
            //
            // vinPassword
            //
            this.vinPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.vinPassword.Border.Style = BorderStyle.None;
            this.vinPassword.FocusNext = true;
            this.vinPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinPassword.FontClass = "Inputs";
            this.vinPassword.Label.Border.Style = BorderStyle.None;
            this.vinPassword.Label.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vinPassword.Label.FontClass = "Labels";
            this.vinPassword.Label.ForeColor = SystemColors.WindowText;
            this.vinPassword.Label.SizeRatio = 0.28;
            this.vinPassword.Label.Text.Text = "lblPassword";
            this.vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinPassword.Label.Text.TextType = TextTypes.Tooltips;
            this.vinPassword.Label.TextAlign = HorizontalAlignment.Left;
            this.vinPassword.Location = new Point(8, 72);
            this.vinPassword.Name = "vinPassword";
            this.vinPassword.PasswordChar = '•';
            this.vinPassword.RestoreOnLostFocus = false;
            this.vinPassword.Size = new Size(218, 56);
            this.vinPassword.TabIndex = 2;
            this.vinPassword.TextAlign = HorizontalAlignment.Left;
            this.vinPassword.Unit.Border.Style = BorderStyle.None;
            this.vinPassword.Unit.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.vinPassword.Unit.ForeColor = SystemColors.WindowText;
            this.vinPassword.Unit.SizeRatio = 0.25;
            this.vinPassword.Unit.TextAlign = HorizontalAlignment.Left;
            this.vinPassword.VWItem.Name = "__UNLINKED_BSTR";
            //
            // lblCaption
            //
            this.lblCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCaption.BackColor = SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "capChangePassword";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = TextTypes.Tooltips;
            this.lblCaption.Location = new Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(240, 40);
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new MouseEventHandler(this.lblCaption_MouseMove);
            //
            // cmdClose
            //
            this.cmdClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdClose.DialogResult = DialogResult.Cancel;
            this.cmdClose.Font = new Font("Marlett", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.cmdClose.LocalizedText.Text = "r";
            this.cmdClose.Location = new Point(202, 2);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(36, 36);
            this.cmdClose.TabIndex = 7;
            this.cmdClose.TabStop = false;
            //
            // FChangePasswordTouch240x320
            //
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.grp);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChangePasswordTouch240x320";
            this.grp.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
