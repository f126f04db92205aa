/*
 * Shows a borderless 240x320 modal dialog that lists the users from UserManager and lets the
 * operator add, change, remove, activate or deactivate them. Each list row is keyed by the user's
 * name, and the button handlers use that key to look the user up again. UserToItem fills a row
 * from a User and is reused after every successful edit, so rows are refreshed in place. The
 * static ShowDialog sets a wait cursor that the Shown handler resets. Dragging the caption label
 * moves the form.
 */
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
    public class FUsersTouch240x320 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pointer position inside the caption label at mouse-down, used as the drag offset by
        /// lblCaption_MouseMove.
        /// </summary>
        private int mX;
        private int mY;

        public FUsersTouch240x320()
        {
            this.InitializeComponent();
            ((System.ComponentModel.ISupportInitialize)this.cmdDeactivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdActivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lvwUsers).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdAdd).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdChange).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdRemove).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdClose2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblCaption).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.scrollBar1).EndInit();
            this.InitDialog();
        }

        #region Methods
        /// <summary>
        /// Sets the wait cursor before the form and its user list are built; FUsersTouch_Shown
        /// restores it once the dialog appears.
        /// </summary>
        public static void ShowDialog()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var dialog = new FUsersTouch240x320();
            ((System.Windows.Forms.Form)dialog).ShowDialog();
            // The dialog is disposed here after the modal call returns, so the caller never
            // handles the instance.
            dialog.Dispose();
        }

        private void InitDialog()
        {
            // The row key is user.Name, and cmdChange, cmdRemove and ChangeUserState depend on it
            // to find the user again.
            foreach (User user in UserManager.Users)
            {
                var item = new ListViewItem();
                this.lvwUsers.Items.Add(user.Name, item);
                this.UserToItem(user, item);
            }
        }

        /// <summary>
        /// Each cell is written in its own try block, so a failure on one field, for example a
        /// missing Group, does not stop the remaining cells from being filled.
        /// </summary>
        private void UserToItem(User user, ListViewItem item)
        {
            try
            {
                item.SubItems["Name"] = user.Name;
            }
            catch
            {
            }
            try
            {
                item.SubItems["FullName"] = user.FullName;
            }
            catch
            {
            }
            try
            {
                item.SubItems["Code"] = user.Code;
            }
            catch
            {
            }
            try
            {
                item.SubItems["UserGroup"] = user.Group.Text;
            }
            catch
            {
            }
            try
            {
                item.SubItems["Comment"] = user.Comment;
            }
            catch
            {
            }
            try
            {
                // The enum value is appended to the text key, so the state Active looks up
                // "Dialogs.UserManagement.UserStates.Active".
                item.SubItems["State"] = Localization.GetText(TextTypes.Dialog, "Dialogs.UserManagement.UserStates." + user.State);
            }
            catch
            {
            }
            try
            {
                // Remaining log-ons are shown only when the group limits failed log-ons; with a
                // limit of 0 the cell is left as it was.
                if (user.Group.MaxFailedLogOns > 0)
                {
                    item.SubItems["RemainingLogOns"] = user.RemainingLogOns;
                }
            }
            catch
            {
            }
            try
            {
                if (user.Group.RenewPasswordInterval > 0)
                {
                    // A value of 0 or less shows the localized "Expired" text, while 5 shows 5.
                    if (user.RenewPassword <= 0)
                    {
                        item.SubItems["RenewPassword"] = Localization.GetText(TextTypes.Dialog, "Dialogs.UserManagement.Expired");
                    }
                    else
                    {
                        item.SubItems["RenewPassword"] = user.RenewPassword;
                    }
                }
            }
            catch
            {
            }
            using (var formatter = new DateTimeFormat())
            {
                formatter.FormatDate = "@LongDate";
                formatter.FormatTime = "@LongTime";
                formatter.Mode = DateTimeMode.OADate;
                // An OLE date of 0 is treated as having no deactivation time, and the cell is not
                // written.
                if (user.DeactivationTime.ToOADate() != 0)
                {
                    try
                    {
                        item.SubItems["DeactivationTime"] = formatter.FormatDateTime(user.DeactivationTime);
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion
        #region Events

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            var user = FUserTouch240x320.ShowAddDialog();
            // A null result from the add dialog leaves the list unchanged.
            if (user is object)
            {
                var item = new ListViewItem();
                this.lvwUsers.Items.Add(user.Name, item);
                this.UserToItem(user, item);
            }
        }

        private void cmdChange_Click(object sender, System.EventArgs e)
        {
            var item = this.lvwUsers.SelectedItem;
            if (item is object)
            {
                // The row key is passed so the change dialog edits the stored user, and only a
                // non-null result refreshes this row.
                var user = FUserTouch240x320.ShowChangeDialog((string)item.Key);
                if (user is object)
                {
                    this.UserToItem(user, item);
                }
            }
        }

        private void cmdRemove_Click(object sender, System.EventArgs e)
        {
            var item = this.lvwUsers.SelectedItem;
            if (item is object)
            {
                var user = UserManager.Users[(string)item.Key];
                // Users whose group allows removal lose their row after confirmation. Otherwise a
                // deactivate prompt is shown, and on success the row stays and is refreshed.
                if (user.Group.UsersRemovable)
                {
                    if (FMessageBox.Show(new ConfigDialogs(), TextTypes.Dialog, "@Dialogs.UserManagement.msgRemoveUser", this.lblCaption.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes && UserManager.Users.Remove((string)item.Key))
                    {
                        this.lvwUsers.Items.Remove(item);
                    }
                }
                else if (FMessageBox.Show(new ConfigDialogs(), TextTypes.Dialog, "@Dialogs.UserManagement.msgDeactivateUser", this.lblCaption.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes && UserManager.Users.Remove((string)item.Key))
                {
                    this.UserToItem(user, item);
                }
            }
        }

        private void lvwUsers_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // An index of -1 means nothing is selected, and then all four selection-dependent
            // buttons are disabled.
            this.cmdRemove.Enabled = e.Index != -1;
            this.cmdChange.Enabled = e.Index != -1;
            this.cmdActivate.Enabled = e.Index != -1;
            this.cmdDeactivate.Enabled = e.Index != -1;
        }

        private void cmdActivate_Click(object sender, System.EventArgs e)
        {
            this.ChangeUserState(UserStates.Active);
        }

        private void cmdDeactivate_Click(object sender, System.EventArgs e)
        {
            this.ChangeUserState(UserStates.Deactivated);
        }

        /// <summary>
        /// Activate and deactivate both come through here: the new state is set and InitialPassword
        /// cleared on the stored user, then UserManager commits the change.
        /// </summary>
        private void ChangeUserState(UserStates userState)
        {
            var item = this.lvwUsers.SelectedItem;
            if (item is object)
            {
                var user = UserManager.Users[(string)item.Key];
                if (user is object)
                {
                    user.State = userState;
                    user.InitialPassword = null;
                    // The result decides between refreshing the row and showing a message whose
                    // text key ends with the result's enum name.
                    var e = UserManager.Users.Change(user);
                    if (e == ChangeUserSuccess.Succeeded)
                    {
                        this.UserToItem(user, item);
                    }
                    else
                    {
                        FMessageBox.Show(new ConfigDialogs(), Localization.GetText(TextTypes.Dialog, "Dialogs.UserManagement.ChangeUserSuccess." + e), this.lblCaption.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        private void FUsersTouch_Shown(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mX = e.X;
            this.mY = e.Y;
        }

        private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The form moves by the distance the pointer travelled since mouse-down. For
                // example, pressing at (10,5) and moving to (30,5) shifts the form 20 pixels
                // right.
                this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }
        private void cmdClose2_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
        #region Generated

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Components in the container are released only on explicit disposal, not during
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private ListView lvwUsers;
        private CommandButton cmdChange;
        private CommandButton cmdAdd;
        private CommandButton cmdRemove;
        private Label lblCaption;
        private CommandButton cmdClose2;
        private CommandButton cmdDeactivate;
        private CommandButton cmdActivate;
        private ScrollBar scrollBar1;
        /// <summary>
        /// The list fills the area between the 40-pixel caption and the two 40-pixel button rows at
        /// y=240 and y=280. Activate and deactivate start disabled until a row is selected.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FUsersTouch240x320));
            this.cmdDeactivate = new CommandButton();
            this.cmdActivate = new CommandButton();
            this.lvwUsers = new ListView();
            this.cmdAdd = new CommandButton();
            this.cmdChange = new CommandButton();
            this.cmdRemove = new CommandButton();
            this.cmdClose2 = new CommandButton();
            this.lblCaption = new Label();
            this.scrollBar1 = new ScrollBar();
            ((System.ComponentModel.ISupportInitialize)cmdDeactivate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmdActivate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lvwUsers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmdAdd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmdChange).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmdRemove).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmdClose2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lblCaption).BeginInit();
            ((System.ComponentModel.ISupportInitialize)scrollBar1).BeginInit();
            this.SuspendLayout();
            // cmdDeactivate
            // 
            this.cmdDeactivate.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdDeactivate.Enabled = false;
            this.cmdDeactivate.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDeactivate.FontClass = "Buttons";
            this.cmdDeactivate.LocalizedText.Text = "cmdDeactivate";
            this.cmdDeactivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdDeactivate.LocalizedText.TextType = TextTypes.Dialog;
            this.cmdDeactivate.Location = new System.Drawing.Point(64, 280);
            this.cmdDeactivate.Name = "cmdDeactivate";
            this.cmdDeactivate.Size = new System.Drawing.Size(64, 40);
            this.cmdDeactivate.TabIndex = 5;
            this.cmdDeactivate.Click += new System.EventHandler(this.cmdDeactivate_Click);
            // 
            // cmdActivate
            // 
            this.cmdActivate.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdActivate.Enabled = false;
            this.cmdActivate.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdActivate.FontClass = "Buttons";
            this.cmdActivate.LocalizedText.Text = "cmdActivate";
            this.cmdActivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdActivate.LocalizedText.TextType = TextTypes.Dialog;
            this.cmdActivate.Location = new System.Drawing.Point(0, 280);
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new System.Drawing.Size(64, 40);
            this.cmdActivate.TabIndex = 4;
            this.cmdActivate.Click += new System.EventHandler(this.cmdActivate_Click);
            // 
            // lvwUsers
            // 
            this.lvwUsers.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.lvwUsers.Columns.AddRange(new MelveLor.Forms.Internals.ListViewBaseColumn[] {
            new MelveLor.Forms.ListViewTextColumn("hdrName", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Dialog, "Name", 78, System.Windows.Forms.HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.Text, true, true),
            new MelveLor.Forms.ListViewTextColumn("hdrUserGroup", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Dialog, "UserGroup", 79, System.Windows.Forms.HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.Text, true, true),
            new MelveLor.Forms.ListViewTextColumn("hdrUserState", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Dialog, "State", 79, System.Windows.Forms.HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.Text, true, true)});
            this.lvwUsers.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwUsers.FontClass = "Inputs";
            this.lvwUsers.Header.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.lvwUsers.Header.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwUsers.Header.FontClass = "Labels";
            this.lvwUsers.Header.Height = 36;
            this.lvwUsers.ItemHeight = 36;
            this.lvwUsers.Location = new System.Drawing.Point(0, 42);
            this.lvwUsers.Name = "lvwUsers";
            this.lvwUsers.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
            this.lvwUsers.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
            this.lvwUsers.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
            this.lvwUsers.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
            this.lvwUsers.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Horizontal;
            this.lvwUsers.ScrollBarProperties.Width = 36;
            this.lvwUsers.ScrollBarWidth = 36;
            this.lvwUsers.Size = new System.Drawing.Size(240, 194);
            this.lvwUsers.SuspendResize = false;
            this.lvwUsers.TabIndex = 1;
            this.lvwUsers.SelectedIndexChanged += new MelveLor.Forms.Internals.SelectedIndexChangedEventHandler(this.lvwUsers_SelectedIndexChanged);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdAdd.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdAdd.FontClass = "Buttons";
            this.cmdAdd.LocalizedText.Text = "cmdAdd";
            this.cmdAdd.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdAdd.LocalizedText.TextType = TextTypes.Dialog;
            this.cmdAdd.Location = new System.Drawing.Point(0, 240);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(64, 40);
            this.cmdAdd.TabIndex = 2;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdChange
            // 
            this.cmdChange.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdChange.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdChange.FontClass = "Buttons";
            this.cmdChange.LocalizedText.Text = "cmdChange";
            this.cmdChange.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdChange.LocalizedText.TextType = TextTypes.Dialog;
            this.cmdChange.Location = new System.Drawing.Point(64, 240);
            this.cmdChange.Name = "cmdChange";
            this.cmdChange.Size = new System.Drawing.Size(64, 40);
            this.cmdChange.TabIndex = 3;
            this.cmdChange.Click += new System.EventHandler(this.cmdChange_Click);
            // 
            // cmdRemove
            // 
            this.cmdRemove.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cmdRemove.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdRemove.FontClass = "Buttons";
            this.cmdRemove.LocalizedText.Text = "cmdRemove";
            this.cmdRemove.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdRemove.LocalizedText.TextType = TextTypes.Dialog;
            this.cmdRemove.Location = new System.Drawing.Point(128, 280);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(64, 40);
            this.cmdRemove.TabIndex = 6;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // cmdClose2
            // 
            this.cmdClose2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose2.Font = new System.Drawing.Font("Marlett", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cmdClose2.Image = (System.Drawing.Image)resources.GetObject("cmdClose2.Image");
            this.cmdClose2.Location = new System.Drawing.Point(202, 2);
            this.cmdClose2.Name = "cmdClose2";
            this.cmdClose2.Size = new System.Drawing.Size(36, 36);
            this.cmdClose2.TabIndex = 6;
            this.cmdClose2.TabStop = false;
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "capUsersOverview";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = TextTypes.Dialog;
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(240, 40);
            this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
            // 
            // scrollBar1
            // 
            this.scrollBar1.BackColorButton = System.Drawing.SystemColors.Control;
            this.scrollBar1.BackColorThumb = System.Drawing.SystemColors.Control;
            this.scrollBar1.ForeColorButton = System.Drawing.SystemColors.ControlText;
            this.scrollBar1.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
            this.scrollBar1.Location = new System.Drawing.Point(200, 240);
            this.scrollBar1.Name = "scrollBar1";
            this.scrollBar1.Size = new System.Drawing.Size(40, 80);
            this.scrollBar1.TabIndex = 8;
            // 
            // FUsersTouch240x320
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.scrollBar1);
            this.Controls.Add(this.cmdDeactivate);
            this.Controls.Add(this.cmdClose2);
            this.Controls.Add(this.cmdActivate);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.lvwUsers);
            this.Controls.Add(this.cmdChange);
            this.Controls.Add(this.cmdRemove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FUsersTouch240x320";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.FUsersTouch_Shown);
            ((System.ComponentModel.ISupportInitialize)cmdDeactivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmdActivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)lvwUsers).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmdAdd).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmdChange).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmdRemove).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmdClose2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lblCaption).EndInit();
            ((System.ComponentModel.ISupportInitialize)scrollBar1).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
