/*
 * Shows a borderless modal dialog that takes a user name and password and either logs the user on
 * or only verifies them. The static entry points create the form, set its mode and config, and
 * call Initialize. Initialize builds the controls and lays them out, and the form is then shown
 * modally and disposed. The OK handler calls UserManager in the mode's way, looks up a localized
 * message named after the result, and closes the form only on success. The caption label's mouse
 * handlers share mX and mY to drag the form, since it has no title bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
    internal class FLogOn : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by ShowLogOn or ShowVerify before the form is shown; cmdOK_Click reads it to choose
        /// between UserManager.LogOn and UserManager.VerifyUser.
        /// </summary>
        private DialogType mDialogType;
        /// <summary>
        /// Mouse position inside the caption when the left button went down; -1 in mX means no drag
        /// is in progress. Set in lblCaption_MouseDown, cleared in lblCaption_MouseUp.
        /// </summary>
        private int mX = -1;
        private int mY = -1;
        
        /// <summary>
        /// Kept so the message boxes and the change-password dialog opened from cmdOK_Click use the
        /// same dialog settings as this form.
        /// </summary>
        private ConfigDialogs mDialogConfig;

        private GroupBox grpBorder;
        private CommandButton cmdLogOff;
        private GroupBox grp;
        private VarIn vinPassword;
        private VarIn vinUserName;
        private CommandButton cmdCancel;
        private CommandButton cmdOK;
        private Label lblCaption;
        private CommandButton cmdClose2;
        
        private enum DialogType
        {
            LogOn,
            Verify
        }
        
        /// <summary>
        /// Creates no controls; every control field stays null until Initialize runs, so callers
        /// must go through ShowLogOn or ShowVerify.
        /// </summary>
        internal FLogOn()
        {
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the control tree, sizes each control from config, then places everything: the two
        /// inputs stacked in grp on the left, a button column on the right, and the caption across
        /// the top, all inside grpBorder. When showLogOff is false, the log off button is hidden
        /// and its slot takes no height.
        /// </summary>
        private void Initialize(ConfigDialogs config, bool showLogOff)
        {
            grpBorder = new GroupBox();
            cmdLogOff = new CommandButton();
            grp = new GroupBox();
            vinPassword = new VarIn();
            vinUserName = new VarIn();
            cmdCancel = new CommandButton();
            cmdOK = new CommandButton();
            cmdClose2 = new CommandButton();
            lblCaption = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdLogOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();

            //
            // grpBorder
            //
            this.grpBorder.Border.Style = BorderStyle.ButtonUp;
            // Every visible control sits inside grpBorder, and the form itself holds only
            // grpBorder, so the form's size comes from grpBorder's size.
            this.grpBorder.Controls.Add(grp);
            this.grpBorder.Controls.Add(cmdOK);
            this.grpBorder.Controls.Add(cmdCancel);
            this.grpBorder.Controls.Add(cmdLogOff);
            this.grpBorder.Controls.Add(cmdClose2);
            this.grpBorder.Controls.Add(lblCaption);
            this.grpBorder.Location = new System.Drawing.Point(0, 0);

            //
            // cmdLogOff
            //
            this.cmdLogOff.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cmdLogOff.LocalizedText.Text = "cmdLogOff";
            this.cmdLogOff.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.cmdLogOff.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            this.cmdLogOff.Click += new System.EventHandler(cmdLogOff_Click);
            // A hidden log off button is still sized and placed; the layout below stacks it onto
            // cmdCancel so it adds no height.
            this.cmdLogOff.Visible = showLogOff;
            DialogsHelper.ResizeControl(this.cmdLogOff, config);

            // 
            // grp
            // 
            this.grp.Border.Style = BorderStyle.GroupBox;
            this.grp.Controls.Add(this.vinUserName);
            this.grp.Controls.Add(this.vinPassword);

            // 
            // vinPassword
            // 
            this.vinPassword.Border.Style = BorderStyle.None;
            this.vinPassword.FocusNext = true;
            this.vinPassword.Label.Border.Style = BorderStyle.None;
            this.vinPassword.Label.Text.Text = "lblPassword";
            this.vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinPassword.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            this.vinPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinPassword.PasswordChar = '•';
            this.vinPassword.RestoreOnLostFocus = false;
            this.vinPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinPassword.VWItem.Name = "__UNLINKED_BSTR";
            DialogsHelper.ResizeControl(this.vinPassword, config);

            // 
            // vinUserName
            // 
            this.vinUserName.Border.Style = BorderStyle.None;
            this.vinUserName.FocusNext = true;
            this.vinUserName.Label.Border.Style = BorderStyle.None;
            this.vinUserName.Label.Text.Text = "lblUserName";
            this.vinUserName.Label.Text.TextGroup = "Dialogs.UserManagement";
            this.vinUserName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            this.vinUserName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinUserName.RestoreOnLostFocus = false;
            this.vinUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinUserName.VWItem.Name = "__UNLINKED_BSTR";
            DialogsHelper.ResizeControl(this.vinUserName, config);

            //
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.LocalizedText.Text = "cmdCancel";
            this.cmdCancel.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdCancel.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            DialogsHelper.ResizeControl(this.cmdCancel, config);

            // 
            // cmdOK
            // 
            this.cmdOK.LocalizedText.Text = "cmdOK";
            this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdOK.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            // Unlike Cancel and Close, OK has no DialogResult, so a click never closes the form by
            // itself; cmdOK_Click sets the result only on success.
            this.cmdOK.Click += new System.EventHandler(cmdOK_Click);
            DialogsHelper.ResizeControl(this.cmdOK, config);

            // 
            // cmdClose2
            // 
            this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose2.LocalizedText.Text = "x";
            // Provisional; the final size and location are set near the end of Initialize, once
            // the caption height and the border width are known.
            this.cmdClose2.Location = new System.Drawing.Point(312, 4);
            DialogsHelper.ResizeControl(this.cmdClose2, config);

            //
            // lblCaption
            //
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "capLogOn";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Label;
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseMove);
            this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseUp);
            DialogsHelper.ResizeControl(this.lblCaption, config);

            //
            // Make widths of various controls be the same
            //
            int temp = System.Math.Max(this.vinUserName.Width, this.vinPassword.Width);
            this.vinUserName.Width = temp;
            this.vinPassword.Width = temp;
            // All three buttons take the widest width, so the column looks even whether or not log
            // off is visible.
            temp = DialogsHelper.Maximum(new int[]{this.cmdOK.Width, this.cmdCancel.Width, this.cmdLogOff.Width});
            this.cmdOK.Width = temp;
            this.cmdCancel.Width = temp;
            this.cmdLogOff.Width = temp;

            //
            // Place everything
            //
            this.grp.Width = 2 * config.m_iPadding + this.vinUserName.Width + 2 * this.grp.Border.CalculatedWidth;
            
            this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
            this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;
            
            this.grp.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
            // grp starts one padding below the bottom of the caption, and the OK button takes the
            // same Top.
            this.grp.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
                
            this.vinUserName.Left = this.grp.Border.CalculatedWidth + config.m_iPadding;
            this.vinUserName.Top = this.grp.Border.CalculatedWidth + config.m_iPadding;
            
            this.vinPassword.Left = this.vinUserName.Left;
            this.vinPassword.Top = this.vinUserName.Top + this.vinUserName.Height + config.m_iPadding;
            
            // Closes grp one padding and one border below the password input, mirroring the top
            // inset of the user name input.
            this.grp.Height = this.vinPassword.Top + this.vinPassword.Height + config.m_iPadding + this.grp.Border.CalculatedWidth;
                
            this.cmdOK.Top = this.grp.Top;
            this.cmdCancel.Top = this.cmdOK.Top + this.cmdOK.Height + config.m_iPadding;
            // When log off is shown it sits one button height plus padding below Cancel; otherwise
            // it takes Cancel's Top, so the Max in the height calculation ignores it.
            this.cmdLogOff.Top = this.cmdCancel.Top + (showLogOff ? (this.cmdCancel.Height + config.m_iPadding) : 0);

            // The button column starts one padding to the right of grp's right edge.
            this.cmdOK.Left = this.grp.Left + config.m_iPadding + this.grp.Width;
            this.cmdCancel.Left = this.cmdOK.Left;
            this.cmdLogOff.Left = this.cmdOK.Left;
                
            // Width runs to the right edge of the button column plus padding and border. Height is
            // the lower of grp's bottom and the last button's bottom, plus padding and border.
            // With grp ending at 120 and log off at 130, the height is 130 + padding + border.
            this.grpBorder.Size = new System.Drawing.Size(this.cmdOK.Left + this.cmdOK.Width + config.m_iPadding + this.grpBorder.Border.CalculatedWidth,
                System.Math.Max(this.grp.Top + this.grp.Height, this.cmdLogOff.Top + this.cmdLogOff.Height) + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
            this.lblCaption.Width = this.grpBorder.Width - (2 * this.grpBorder.Border.Width);
            // The close button is a square 4 pixels smaller than the caption height. Its size must
            // be set before its location, because the location uses its width to sit 4 pixels in
            // from the right edge.
            this.cmdClose2.Size = new System.Drawing.Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
            this.cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);

            //
            // Form
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(396, 236);
            this.ControlBox = false;
            this.Controls.Add(this.grpBorder);
            // Without a window frame there is no title bar to drag, which is why the caption label
            // carries the drag handlers.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Pressing Esc triggers cmdClose2, whose DialogResult is Cancel, so it closes the
            // dialog the same way as cmdCancel.
            this.CancelButton = this.cmdClose2;
            // Manual start position lets the Location below take effect. It centers the form on
            // the primary screen: a 1920-wide screen and a 400-wide form give X = 760.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Size = new System.Drawing.Size(grpBorder.Width, grpBorder.Height);
            this.Location = new System.Drawing.Point(
                (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2,
                (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);

            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdLogOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
        }
        
        /// <summary>
        /// Shows the log on dialog with the log off button visible.
        /// </summary>
        internal static DialogResult ShowLogOn(ConfigDialogs config)
        {
            return FLogOn.ShowLogOn(config, true);
        }

        internal static DialogResult ShowLogOn(ConfigDialogs config, bool showLogOff)
        {
            FLogOn dlg = new FLogOn();
            dlg.mDialogType = DialogType.LogOn;
            dlg.mDialogConfig = config;
            // Initialize must come before the caption is touched, because lblCaption only exists
            // after it runs.
            dlg.Initialize(config, showLogOff);
            
            dlg.lblCaption.LocalizedText.Text = "capLogOn";
            // Copies the caption's text into the form's Text, which cmdOK_Click uses as the title
            // of its message boxes.
            dlg.Text = dlg.lblCaption.Text;
            
            // ShowDialog blocks until the form closes. The result comes from the clicked button's
            // DialogResult or from cmdOK_Click. A modal form is not disposed on close, so it is
            // disposed here.
            DialogResult result = dlg.ShowDialog();
            dlg.Dispose();
            return result;
        }

        internal static DialogResult ShowVerify(ConfigDialogs config)
        {
            FLogOn dlg = new FLogOn();
            dlg.mDialogType = DialogType.Verify;
            dlg.mDialogConfig = config;
            // Verify mode never offers the log off button.
            dlg.Initialize(config, false);
            
            dlg.lblCaption.LocalizedText.Text = "capVerify";
            dlg.Text = dlg.lblCaption.Text;
            
            DialogResult result = dlg.ShowDialog();
            dlg.Dispose();
            return result;
        }
        
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            MelveLor.UserManagement.LogOnSuccess success;
            string message;
            
            switch (this.mDialogType)
            {
                case DialogType.LogOn:
                    // Both inputs are read through VWItem.EditableValue and cast to string before
                    // being passed on.
                    success = MelveLor.UserManagement.UserManager.LogOn((string)vinUserName.VWItem.EditableValue, (string)vinPassword.VWItem.EditableValue);
                    break;

                default: // DialogType.Verify
                    success = MelveLor.UserManagement.UserManager.VerifyUser((string)vinUserName.VWItem.EditableValue, (string)vinPassword.VWItem.EditableValue);
                    break;
            }
            
            // The text key is built from the enum name. InvalidPassword, for example, reads
            // "Dialogs.UserManagement.LogOnSuccess.InvalidPassword".
            message = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Label, "Dialogs.UserManagement.LogOnSuccess." + success.ToString());
            
            // Only a success closes the dialog. Each listed failure shows the message and moves
            // focus to the field the user should correct. Unlisted results leave the dialog open
            // without a message.
            switch (success)
            {
                case MelveLor.UserManagement.LogOnSuccess.Succeeded:
                case MelveLor.UserManagement.LogOnSuccess.SucceededChangePasswordSoon:
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
                    
                case MelveLor.UserManagement.LogOnSuccess.InvalidPassword:
                    FMessageBox.Show(this.mDialogConfig, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.vinPassword.Focus();
                    break;
                
                case MelveLor.UserManagement.LogOnSuccess.UnknownUser:
                    FMessageBox.Show(this.mDialogConfig, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.vinUserName.Focus();
                    break;

                case MelveLor.UserManagement.LogOnSuccess.UserDeactivated:
                case MelveLor.UserManagement.LogOnSuccess.TooManyFailedLogOns:
                case MelveLor.UserManagement.LogOnSuccess.TooLongSinceLastLogon:
                case MelveLor.UserManagement.LogOnSuccess.NoCorrespondingLocalUserClass:
                case MelveLor.UserManagement.LogOnSuccess.CantAccessDomainInfo:
                case MelveLor.UserManagement.LogOnSuccess.MethodCallFailed:
                    FMessageBox.Show(this.mDialogConfig, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.cmdCancel.Focus();
                    break;
                
                case MelveLor.UserManagement.LogOnSuccess.PasswordExpired:
                case MelveLor.UserManagement.LogOnSuccess.RenewPassword:
                    FMessageBox.Show(this.mDialogConfig, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // After the message, opens the change-password dialog for the entered user
                    // name. Either way this form stays open: on OK, focus returns to the password
                    // field for the new password; otherwise it goes to Cancel.
                    if (FChangePassword.ShowDialog(this.mDialogConfig, (string)vinUserName.VWItem.EditableValue)== System.Windows.Forms.DialogResult.OK)
                    {
                        this.vinPassword.Focus();
                    }
                    else
                    {
                        this.cmdCancel.Focus();
                    }
                    break;
                    
                default:
                    break;
            }
        }

        private void cmdLogOff_Click(object sender, System.EventArgs e)
        {
            // Only logs off; the button's DialogResult of Abort then closes the dialog and becomes
            // ShowLogOn's result.
            MelveLor.UserManagement.UserManager.LogOff();
        }

        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Coordinates are relative to the caption label, recorded as the grab point for the
            // drag.
            this.mX = e.X;
            this.mY = e.Y;
        }
        
        private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves only while the left button is held and a press was recorded, so hovering or
            // dragging in from outside does nothing.
            if (e.Button == MouseButtons.Left && this.mX != -1)
            {
                // Shifts the form by how far the cursor has moved from the grab point. A grab at
                // (50, 10) and a move to (60, 12) move the form by (10, 2), which brings the grab
                // point back under the cursor for the next event.
                this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }
        
        private void lblCaption_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag, so later moves without a new press are ignored.
            this.mX = -1;
            this.mY = -1;
        }        
    }
}
