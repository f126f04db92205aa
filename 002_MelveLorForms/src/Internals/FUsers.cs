/*
 * Shows a modal, borderless window that lists the program's users and lets the operator add,
 * change, activate, deactivate or remove them. The static ShowDialog entry point builds the form,
 * stores the dialog configuration, lays out every control in Initialize, and fills the list from
 * UserManager.Users before the window appears. Each list row is keyed by the user's name, and
 * every button handler uses that key to find the user again in UserManager.Users before it writes
 * the changes back there. The caption label stands in for a title bar, so dragging it moves the
 * window.
 */
namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Built and shown only through ShowDialog; the constructor leaves all controls null, so
    /// Initialize must run before the form is displayed.
    /// </summary>
    internal class FUsers : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by ShowDialog before Initialize; the click handlers pass it on to the child dialogs
        /// and message boxes so they use the same configuration.
        /// </summary>
        private ConfigDialogs mDialogConfig;
        private GroupBox grpBorder;
        private CommandButton cmdClose2;
        private Label lblCaption;
        private CommandButton cmdDeactivate;
        private CommandButton cmdActivate;
        private ListView lvwUsers;
        private CommandButton cmdAdd;
        private CommandButton cmdChange;
        private CommandButton cmdRemove;
        private CommandButton cmdClose;

        /// <summary>
        /// Mouse position inside the caption label when the drag started; -1 means no drag is in
        /// progress, and MouseMove ignores movement until MouseDown sets it.
        /// </summary>
        private int mX = -1;
        private int mY = -1;

        internal FUsers()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies texts, column visibility and authorizations from config,
        /// computes all sizes and positions by hand, then loads the user rows. The steps must keep
        /// this order because later sizes read widths and heights fixed earlier, for example the
        /// list height depends on the caption and button heights.
        /// </summary>
        private void Initialize(ConfigDialogs config)
        {
            this.grpBorder = new GroupBox();
            this.cmdClose2 = new CommandButton();
            this.lblCaption = new Label();
            this.cmdClose = new CommandButton();
            this.lvwUsers = new ListView();
            this.cmdAdd = new CommandButton();
            this.cmdChange = new CommandButton();
            this.cmdActivate = new CommandButton();
            this.cmdDeactivate = new CommandButton();
            this.cmdRemove = new CommandButton();
            ((System.ComponentModel.ISupportInitialize)this.grpBorder).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdClose2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lblCaption).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdClose).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lvwUsers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdAdd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdChange).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdActivate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdDeactivate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdRemove).BeginInit();

            // grpBorder
            this.grpBorder.Border.Style = BorderStyle.ButtonUp;
            // Every control sits inside the group box, which draws the raised frame; the form
            // itself only holds the group box.
            this.grpBorder.Controls.Add(this.lvwUsers);
            this.grpBorder.Controls.Add(this.cmdAdd);
            this.grpBorder.Controls.Add(this.cmdChange);
            this.grpBorder.Controls.Add(this.cmdActivate);
            this.grpBorder.Controls.Add(this.cmdDeactivate);
            this.grpBorder.Controls.Add(this.cmdRemove);
            this.grpBorder.Controls.Add(this.cmdClose);
            this.grpBorder.Controls.Add(this.cmdClose2);
            this.grpBorder.Controls.Add(this.lblCaption);

            // cmdClose2
            this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // The small "x" button returns Cancel, and the form later registers it as
            // CancelButton, so Escape closes the dialog too.
            this.cmdClose2.LocalizedText.Text = "x";
            DialogsHelper.ResizeControl(this.cmdClose2, config);


            // lblCaption
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            // The label is painted in the system caption colours, so it looks like a title bar on
            // this borderless form.
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "capUsersOverview";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;

            // These three handlers implement dragging the window by its caption; see mX and mY.
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
            this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);

            DialogsHelper.ResizeControl(this.lblCaption, config);

            // cmdClose
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Close returns OK; the list changes take effect in UserManager as each action runs,
            // so either result only closes the window.
            this.cmdClose.LocalizedText.Text = "cmdClose";

            this.cmdClose.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdClose.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            DialogsHelper.ResizeControl(this.cmdClose, config);

            // lvwUsers
            // Columns
            this.lvwUsers.Columns.AddRange(new ListViewBaseColumn[] {
                new ListViewTextColumn("hdrName", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "Name", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrFullName", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "FullName", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrCode", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "Code", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrUserGroup", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "UserGroup", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrUserState", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "State", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewNumericalColumn("hdrRemainingLogOns", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "RemainingLogOns", 10, System.Windows.Forms.HorizontalAlignment.Right, ColumnTypes.Numerical, true, true),
                new ListViewNumericalColumn("hdrRenewPassword", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "RenewPassword", 10, System.Windows.Forms.HorizontalAlignment.Right, ColumnTypes.Numerical, true, true),
                new ListViewTextColumn("hdrDeactivationTime", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "DeactivationTime", 24, System.Windows.Forms.HorizontalAlignment.Right, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrComment", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Business, "Comment", 30, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true)});
            // The keys in the fourth column argument ("Name", "FullName" and so on) are the same
            // keys UserToItem uses for sub-items and the ones used below to toggle visibility.
            this.lvwUsers.ItemAutoHeight = true;
            this.lvwUsers.ScrollBarProperties.ShowEndButtons = true;
            this.lvwUsers.ScrollBarProperties.ShowPageButtons = true;
            this.lvwUsers.ScrollBarProperties.Visibility = ScrollBarVisibility.Both;
            this.lvwUsers.SuspendResize = false;
            this.lvwUsers.SelectedIndexChanged += new SelectedIndexChangedEventHandler(this.lvwUsers_SelectedIndexChanged);
            // Only seven columns are switched by configuration; "Name" and "UserGroup" have no
            // switch and always keep their default visibility.
            this.lvwUsers.Columns["Code"].Visible = config.m_ConfigUsersDialog.ColumnCode;
            this.lvwUsers.Columns["Comment"].Visible = config.m_ConfigUsersDialog.ColumnComment;
            this.lvwUsers.Columns["DeactivationTime"].Visible = config.m_ConfigUsersDialog.ColumnDeactivationTime;
            this.lvwUsers.Columns["FullName"].Visible = config.m_ConfigUsersDialog.ColumnFullName;
            this.lvwUsers.Columns["RemainingLogOns"].Visible = config.m_ConfigUsersDialog.ColumnRemainingLogOns;
            this.lvwUsers.Columns["RenewPassword"].Visible = config.m_ConfigUsersDialog.ColumnRenewPassword;
            this.lvwUsers.Columns["State"].Visible = config.m_ConfigUsersDialog.ColumnState;

            DialogsHelper.ResizeControl(this.lvwUsers, config);

            // cmdAdd
            this.cmdAdd.LocalizedText.Text = "cmdAdd";
            this.cmdAdd.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdAdd.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            DialogsHelper.ResizeControl(this.cmdAdd, config);


            // cmdChange
            this.cmdChange.Authorization.Enabled = false;
            this.cmdChange.LocalizedText.Text = "cmdChange";
            this.cmdChange.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdChange.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.cmdChange.Click += new System.EventHandler(this.cmdChange_Click);
            DialogsHelper.ResizeControl(this.cmdChange, config);


            // cmdActivate
            this.cmdActivate.Authorization.Enabled = false;
            this.cmdActivate.LocalizedText.Text = "cmdActivate";
            this.cmdActivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdActivate.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.cmdActivate.Click += new System.EventHandler(this.cmdActivate_Click);
            DialogsHelper.ResizeControl(this.cmdActivate, config);


            // cmdDeactivate
            this.cmdDeactivate.Authorization.Enabled = false;
            this.cmdDeactivate.LocalizedText.Text = "cmdDeactivate";
            this.cmdDeactivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdDeactivate.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.cmdDeactivate.Click += new System.EventHandler(this.cmdDeactivate_Click);
            DialogsHelper.ResizeControl(this.cmdDeactivate, config);


            // cmdRemove
            this.cmdRemove.Authorization.Enabled = false;
            this.cmdRemove.LocalizedText.Text = "cmdRemove";
            this.cmdRemove.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdRemove.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Business;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            DialogsHelper.ResizeControl(this.cmdRemove, config);


            // Authorization settings from the configuration are applied to each action button
            // after the defaults above are set.
            DialogsHelper.SetAuthorization(this.cmdAdd.Authorization, config.m_ConfigUsersDialog.AuthorizationAddButton);
            DialogsHelper.SetAuthorization(this.cmdChange.Authorization, config.m_ConfigUsersDialog.AuthorizationChangeButton);
            DialogsHelper.SetAuthorization(this.cmdActivate.Authorization, config.m_ConfigUsersDialog.AuthorizationActivateButton);
            DialogsHelper.SetAuthorization(this.cmdDeactivate.Authorization, config.m_ConfigUsersDialog.AuthorizationDeactivateButton);
            DialogsHelper.SetAuthorization(this.cmdRemove.Authorization, config.m_ConfigUsersDialog.AuthorizationRemoveButton);

            #region Position and Size

            int Width;
            int AvailableHeight;
            int NumberOfVisibleItems;

            Width = DialogsHelper.Maximum(new int[] { cmdAdd.Width, cmdChange.Width, cmdActivate.Width, cmdDeactivate.Width, cmdRemove.Width, cmdClose.Width });
            // Screen height left for list rows once everything else in the column is subtracted:
            // the group frame top and bottom, the caption, the button row, three paddings (under
            // the caption, under the list, under the buttons), the horizontal scroll bar, the
            // header and the list frame. Example: working area 1000, frame 2, caption 20, button
            // 24, padding 5, scroll bar 16, header 20, list frame 1 gives 1000-4-20-24-15-16-20-2
            // = 899.
            AvailableHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 2 * this.grpBorder.Border.CalculatedWidth - lblCaption.Height - cmdClose.Height - 3 * config.m_iPadding - lvwUsers.ScrollBarWidth - lvwUsers.Header.Height - 2 * lvwUsers.Border.CalculatedWidth;
            // Integer division drops any partial row; with 899 and an item height of 20 this gives
            // 44 rows.
            NumberOfVisibleItems = AvailableHeight / lvwUsers.ItemHeight;
            // The list never shows more than 16 rows, so the 44 above becomes 16; on a short
            // screen the smaller computed count is kept.
            if (NumberOfVisibleItems > 16)
            {
                NumberOfVisibleItems = 16;
            }
            // Rebuilds the list height from the row count plus the same fixed parts; with the
            // example numbers 16 + 20 + 16*20 + 2 = 358.
            lvwUsers.Height = lvwUsers.ScrollBarWidth + lvwUsers.Header.Height + NumberOfVisibleItems * lvwUsers.ItemHeight + 2 * lvwUsers.Border.CalculatedWidth;

            // Every button gets the width of the widest one, so the row lines up regardless of how
            // long each localized text is.
            cmdAdd.Width = Width;
            cmdChange.Width = Width;
            cmdActivate.Width = Width;
            cmdDeactivate.Width = Width;
            cmdRemove.Width = Width;
            cmdClose.Width = Width;

            // The caption fills the inner top edge of the frame with no padding, like a real title
            // bar.
            lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
            lblCaption.Top = this.grpBorder.Border.CalculatedWidth;

            lvwUsers.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
            lvwUsers.Top = lblCaption.Top + lblCaption.Height + config.m_iPadding;

            cmdAdd.Top = lvwUsers.Top + lvwUsers.Height + config.m_iPadding;
            cmdChange.Top = cmdAdd.Top;
            cmdActivate.Top = cmdAdd.Top;
            cmdDeactivate.Top = cmdAdd.Top;
            cmdRemove.Top = cmdAdd.Top;
            cmdClose.Top = cmdAdd.Top;

            // Add, Change, Activate, Deactivate and Remove run left to right from the list's left
            // edge, one padding apart.
            cmdAdd.Left = lvwUsers.Left;
            cmdChange.Left = cmdAdd.Left + cmdAdd.Width + config.m_iPadding;
            cmdActivate.Left = cmdChange.Left + cmdChange.Width + config.m_iPadding;
            cmdDeactivate.Left = cmdActivate.Left + cmdActivate.Width + config.m_iPadding;
            cmdRemove.Left = cmdDeactivate.Left + cmdDeactivate.Width + config.m_iPadding;

            // The list is at least wide enough for six buttons and their gaps, and otherwise keeps
            // its width as sized so far, capped at the screen width less four paddings. Example:
            // button width 80, padding 5 and a screen 1920 wide give max(510, min(1900, w)), so a
            // 400-pixel list grows to 510 and a 1200-pixel list stays 1200.
            lvwUsers.Width = System.Math.Max(6 * (Width + config.m_iPadding), System.Math.Min(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 4 * config.m_iPadding, lvwUsers.Width));
            // Runs after the final list width is known, so the last column can take up the
            // remaining space.
            DialogsHelper.MaximizeRightMostColumn(lvwUsers);

            // Close is set apart from the other buttons with its right edge flush with the list's
            // right edge.
            cmdClose.Left = lvwUsers.Left + lvwUsers.Width - cmdClose.Width;

            // The frame is the list width plus padding and frame on both sides, and reaches one
            // padding and one frame width below the button row.
            this.grpBorder.Size = new System.Drawing.Size(2 * config.m_iPadding + lvwUsers.Width + 2 * this.grpBorder.Border.CalculatedWidth, cmdClose.Top + cmdClose.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
            lblCaption.Width = this.grpBorder.Width - 2 * this.grpBorder.Border.Width;

            #endregion

            // The "x" button is a square 4 pixels smaller than the caption height, placed 4 pixels
            // in from the top right corner of the frame.
            cmdClose2.Size = new System.Drawing.Size(lblCaption.Height - 4, lblCaption.Height - 4);
            cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - cmdClose2.Width - 4, 4);

            // Form
            this.BackColor = System.Drawing.SystemColors.Control;
            // With no system border or control box, the caption label and the "x" button do the
            // title bar's work.
            this.ControlBox = false;
            this.Controls.Add(this.grpBorder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // The localized caption becomes the window text, which the message boxes below also
            // use as their title.
            this.Text = lblCaption.Text;
            this.CancelButton = cmdClose2;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Size = new System.Drawing.Size(this.grpBorder.Width, this.grpBorder.Height);
            // Centres the window on the full bounds of the primary screen, not on its working
            // area.
            this.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);

            int myGroupLevel;
            string myName;
            // The defaults -1 and empty only matter in the Level system; the filter below ignores
            // both values in any other system.
            myGroupLevel = -1;
            myName = "";
            if (MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Level)
            {
                if (MelveLor.UserManagement.UserManager.CurrentUser != null)
                {
                    myGroupLevel = MelveLor.UserManagement.UserManager.CurrentUser.Group.Level;
                    myName = MelveLor.UserManagement.UserManager.CurrentUser.Name;
                }
                else
                {
                    myGroupLevel = -1;
                }
            }
            ListViewItem li;
            foreach (MelveLor.UserManagement.User user in MelveLor.UserManagement.UserManager.Users)
            {
                // In the RaldeRen authorization system only users of a lower group level than the
                // current user, plus the current user itself, are listed. With no one logged on
                // the level stays -1 and the name stays empty, so no user whose group level is 0
                // or above is shown. Other authorization systems list every user.
                if (MelveLor.UserManagement.UserManager.AuthorizationSystem != MelveLor.UserManagement.AuthorizationSystemTypes.Level || MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Level && (user.Group.Level < myGroupLevel || user.Name == myName))
                {
                    // The user's name is the row key; the button handlers read it back through
                    // li.Key to look the user up in UserManager.Users.
                    li = new ListViewItem();
                    this.lvwUsers.Items.Add(user.Name, li);
                    this.UserToItem(user, li);
                }
            }

            ((System.ComponentModel.ISupportInitialize)this.grpBorder).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdClose2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblCaption).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdClose).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lvwUsers).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdAdd).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdChange).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdActivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdDeactivate).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdRemove).EndInit();
        }

        internal static void ShowDialog(ConfigDialogs config)
        {
            // Initialize must come after mDialogConfig is set, because the handlers it wires read
            // that field once the dialog is open.
            var frm = new FUsers();
            frm.mDialogConfig = config;
            frm.Initialize(config);
            // Blocks until the dialog is closed; the form is disposed right after, so it cannot be
            // shown again.
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Copies one user's fields into the cells of a row, by the same keys the columns use. It
        /// fills both new rows and existing rows after a change, so it only overwrites cells and
        /// leaves any cell it does not reach as it was.
        /// </summary>
        private void UserToItem(MelveLor.UserManagement.User user, ListViewItem item)
        {
            // Each cell has its own try block, so an exception in one field is swallowed and the
            // remaining cells are still filled.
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
                item.SubItems["UserGroup"] = user.GroupName;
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
                // The state text is looked up under a key built from the enum name, for example
                // "Dialogs.UserManagement.UserStates.Active".
                item.SubItems["State"] = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Business, $"Dialogs.UserManagement.UserStates.{user.State}");
            }
            catch
            {
            }
            try
            {
                // The two numeric columns receive the values directly, not as text.
                item.SubItems["RemainingLogOns"] = user.RemainingLogOns;
            }
            catch
            {
            }
            try
            {
                item.SubItems["RenewPassword"] = user.RenewPassword;
            }
            catch
            {
            }

            // The date format names refer to the localization library's long date and long time
            // formats.
            MelveLor.LanguageSwitching.DateTimeFormat dtFormat = new MelveLor.LanguageSwitching.DateTimeFormat();
            dtFormat.FormatDate = "@LongDate";
            dtFormat.FormatTime = "@LongTime";
            dtFormat.Mode = MelveLor.LanguageSwitching.DateTimeMode.DateTime;
            // A default (zero-tick) DateTime converts to 0 OLE date, so users with no deactivation
            // time keep that cell empty.
            if (user.DeactivationTime.ToOADate() != 0d)
            {
                try
                {
                    item.SubItems["DeactivationTime"] = dtFormat.FormatDateTime(user.DeactivationTime);
                }
                catch
                {
                }
            }
            // The format object is disposed after every path, since the call that can throw sits
            // in its own try block.
            dtFormat.Dispose();
        }

        /// <summary>
        /// ShowAddDialog returns null when no user was created; otherwise the new user gets a row
        /// keyed by its name.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            var user = FUser.ShowAddDialog(this.mDialogConfig);
            if (user != null)
            {
                ListViewItem li = new ListViewItem();
                this.lvwUsers.Items.Add(user.Name, li);
                this.UserToItem(user, li);
            }
        }

        private void cmdChange_Click(object sender, System.EventArgs e)
        {
            MelveLor.UserManagement.User user;
            ListViewItem li = this.lvwUsers.SelectedItem;
            if (li != null)
            {
                // The dialog receives the row key and returns the changed user, or null, in which
                // case the row is left as it was.
                user = FUser.ShowChangeDialog(this.mDialogConfig, (string)li.Key);
                if (user != null)
                {
                    this.UserToItem(user, li);
                }
            }
        }

        /// <summary>
        /// Removes the selected user after a confirmation, but only when the user's group allows
        /// removal; otherwise the click does nothing.
        /// </summary>
        private void cmdRemove_Click(object sender, System.EventArgs e)
        {
            ListViewItem li = this.lvwUsers.SelectedItem;
            if (li != null)
            {
                var user = MelveLor.UserManagement.UserManager.Users[(string)li.Key];
                if (user.Group.UsersRemovable)
                {
                    if (FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.TextTypes.Business, "@Dialogs.UserManagement.msgRemoveUser", this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Remove reports success as a bool; only then does the row disappear from
                        // the list.
                        if (MelveLor.UserManagement.UserManager.Users.Remove((string)li.Key))
                        {
                            this.lvwUsers.Items.Remove(li);
                        }
                        else if (FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.TextTypes.Business, "@Dialogs.UserManagement.msgDeactivateUser", this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            user.State = MelveLor.UserManagement.UserStates.Deactivated;
                            // The row is refreshed only if Change succeeds; a failure here shows
                            // no message, unlike ChangeUserState.
                            if (MelveLor.UserManagement.UserManager.Users.Change(user) == MelveLor.UserManagement.ChangeUserSuccess.Succeeded)
                            {
                                this.UserToItem(user, li);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An index of -1 means nothing is selected, so all four row actions are disabled at once;
        /// any selected row enables them.
        /// </summary>
        private void lvwUsers_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            this.cmdRemove.Authorization.Enabled = (e.Index != -1);
            this.cmdChange.Authorization.Enabled = (e.Index != -1);
            this.cmdActivate.Authorization.Enabled = (e.Index != -1);
            this.cmdDeactivate.Authorization.Enabled = (e.Index != -1);
        }

        /// <summary>
        /// Activate and Deactivate share ChangeUserState and differ only in the state they pass.
        /// </summary>
        private void cmdActivate_Click(object sender, System.EventArgs e)
        {
            this.ChangeUserState(MelveLor.UserManagement.UserStates.Active);
        }

        private void cmdDeactivate_Click(object sender, System.EventArgs e)
        {
            this.ChangeUserState(MelveLor.UserManagement.UserStates.Deactivated);
        }

        /// <summary>
        /// Looks up the selected row's user by key, sets the requested state, writes it through
        /// UserManager and then either refreshes the row or shows the localized failure text.
        /// </summary>
        private void ChangeUserState(MelveLor.UserManagement.UserStates userState)
        {
            MelveLor.UserManagement.User user;
            ListViewItem li = this.lvwUsers.SelectedItem;
            string key;

            if (li != null)
            {
                key = (string)li.Key;
                user = MelveLor.UserManagement.UserManager.Users[key];
                // A key with no matching user leaves everything unchanged and shows no message.
                if (user != null)
                {
                    user.State = userState;
                    // The initial password is cleared together with every state change made here.
                    user.InitialPassword = null;
                    // The row is refreshed only when the change passes. Otherwise the result name
                    // picks the message key, for example
                    // "Dialogs.UserManagement.ChangeUserSuccess.Succeeded".
                    MelveLor.UserManagement.ChangeUserSuccess result = MelveLor.UserManagement.UserManager.Users.Change(user);
                    if (result == MelveLor.UserManagement.ChangeUserSuccess.Succeeded)
                    {
                        this.UserToItem(user, li);
                    }
                    else
                    {
                        FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Business, $"Dialogs.UserManagement.ChangeUserSuccess.{result}"), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Records where in the label the button went down, relative to the label's own corner.
        /// </summary>
        private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mX = e.X;
            this.mY = e.Y;
        }

        private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moves only while the left button is held and a drag started on this label.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && this.mX != -1)
            {
                // Because the label moves with the form, e.X minus mX is the pointer's travel
                // since the last move. Example: pressed at X=50, then a move reports X=60, so the
                // form shifts 10 pixels right and the pointer is back at 50 within the label.
                this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }

        /// <summary>
        /// Resetting to -1 ends the drag, so later moves with the button held do not move the
        /// window.
        /// </summary>
        private void lblCaption_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mX = -1;
            this.mY = -1;
        }
    }
}
