/*
 * Shows a borderless modal dialog that lists the user groups held by UserManager and lets the
 * operator add, change or remove groups. ShowDialog stores the config, then Initialize builds and
 * lays out every control, fills the list and runs the modal loop. The click handlers call
 * FUserGroup or UserManager and then update only the affected list item, using the group Name as
 * the item key. The three caption mouse handlers share mX and mY to drag the form, since it has no
 * system title bar.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using MelveLor.UserManagement;
using MelveLor.LanguageSwitching;
#endregion // Using directives
namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Implementation of internal form FUserGroups.
    /// </summary>
    internal class FUserGroups : System.Windows.Forms.Form
    {
        #region Private members
		/// <summary>
		/// Reference to config dialogs object.
		/// </summary>
        private ConfigDialogs mDialogConfig;
		/// <summary>
		/// Border group box.
		/// </summary>
		private GroupBox grpBorder;
		/// <summary>
		/// List view showing the user groups.
		/// </summary>
		private ListView lvwGroups;
		/// <summary>
		/// Change button.
		/// </summary>
		private CommandButton cmdChange;
		/// <summary>
		/// Add button.
		/// </summary>
		private CommandButton cmdAdd;
		/// <summary>
		/// Remove button.
		/// </summary>
		private CommandButton cmdRemove;
		/// <summary>
		/// Close button.
		/// </summary>
		private CommandButton cmdClose;
		/// <summary>
		/// Close button in the caption.
		/// </summary>
		private CommandButton cmdClose2;
		/// <summary>
		/// Caption label.
		/// </summary>
		private Label lblCaption;
		/// <summary>
		/// Mouse X position.
		/// </summary>
		private int mX = -1;
		/// <summary>
		/// Mouse Y position.
		/// </summary>
		private int mY = -1;
		#endregion // Private members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		internal FUserGroups()
        {
        }
        #endregion // Constructor

        #region Inherited functions

        /// <summary>
        /// Only forwards to the base implementation; ShowDialog disposes the form right after the
        /// modal loop returns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion // Inherited functions

        #region Private functions

		/// <summary>
		/// Initialize the internal form.
		/// </summary>
		/// <param name="config">Reference to config dialogs object.</param>
        private void Initialize(ConfigDialogs config)
        {
            // Every control is created before BeginInit is called on them, so all property changes
            // below are applied between BeginInit and the EndInit calls at the end of this method.
            this.grpBorder = new GroupBox();
            this.cmdClose = new CommandButton();
            this.cmdClose2 = new CommandButton();
            this.lblCaption = new Label();
            this.cmdRemove = new CommandButton();
            this.cmdChange = new CommandButton();
            this.cmdAdd = new CommandButton();
            this.lvwGroups = new ListView();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvwGroups)).BeginInit();
            //
            // grpBorder
            //
            this.grpBorder.Border.Style = BorderStyle.ButtonUp;
            // The group box holds all controls, and its Border.CalculatedWidth is used as the
            // inner margin throughout the layout below.
            this.grpBorder.Controls.Add(this.lvwGroups);
            this.grpBorder.Controls.Add(this.cmdAdd);
            this.grpBorder.Controls.Add(this.cmdChange);
            this.grpBorder.Controls.Add(this.cmdRemove);
            this.grpBorder.Controls.Add(this.cmdClose);
            this.grpBorder.Controls.Add(this.cmdClose2);
            this.grpBorder.Controls.Add(this.lblCaption);
            this.grpBorder.Location = new System.Drawing.Point(0, 0);
            //
            // cmdClose
            //
            this.cmdClose.DialogResult = DialogResult.OK;
            // The text is a lookup key in the "Dialogs.Common" group, not the shown text.
            this.cmdClose.LocalizedText.Text = "cmdClose";
            this.cmdClose.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdClose.LocalizedText.TextType = TextTypes.Text;
            // Each control is sized by ResizeControl before the layout code reads its Width or
            // Height, so this call must stay ahead of the positioning block.
            DialogsHelper.ResizeControl(this.cmdClose, config);
            //
            // cmdClose2
            //
            this.cmdClose2.DialogResult = DialogResult.Cancel;
            // This caption button gets a literal "x" with no text group; it becomes the form's
            // CancelButton further down.
            this.cmdClose2.LocalizedText.Text = "x";
            DialogsHelper.ResizeControl(this.cmdClose2, config);
            //
            // lblCaption
            //
            this.lblCaption.BackColor = SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.ForeColor = SystemColors.ActiveCaptionText;
            // The caption is draggable: its three mouse events below move the whole form.
            this.lblCaption.LocalizedText.Text = "capUserGroupsOverview";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = TextTypes.Text;
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            // MouseDown must record the anchor before MouseMove can move anything, because
            // MouseMove ignores moves while mX is -1.
            this.lblCaption.MouseDown += new MouseEventHandler(lblCaption_MouseDown);
            this.lblCaption.MouseMove += new MouseEventHandler(lblCaption_MouseMove);
            this.lblCaption.MouseUp += new MouseEventHandler(lblCaption_MouseUp);
            DialogsHelper.ResizeControl(this.lblCaption, config);
            //
            // cmdRemove
            //
            this.cmdRemove.Authorization.Enabled = false;
            // Remove and Change start disabled and are only enabled by
            // lvwGroups_SelectedIndexChanged once a row is selected.
            this.cmdRemove.LocalizedText.Text = "cmdRemove";
            this.cmdRemove.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdRemove.LocalizedText.TextType = TextTypes.Text;
            this.cmdRemove.Click += new EventHandler(cmdRemove_Click);
            DialogsHelper.ResizeControl(this.cmdRemove, config);
            // The configured authorization for the button is applied after the text and size are
            // set.
            DialogsHelper.SetAuthorization(this.cmdRemove.Authorization, config.m_ConfigUserGroupsDialog.AuthorizationRemoveButton);
            //
            // cmdChange
            //
            this.cmdChange.Authorization.Enabled = false;
            this.cmdChange.LocalizedText.Text = "cmdChange";
            this.cmdChange.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdChange.LocalizedText.TextType = TextTypes.Text;
            this.cmdChange.Click += new EventHandler(cmdChange_Click);
            DialogsHelper.ResizeControl(this.cmdChange, config);
            // Same authorization pattern as the remove button, using the change-button setting.
            DialogsHelper.SetAuthorization(this.cmdChange.Authorization, config.m_ConfigUserGroupsDialog.AuthorizationChangeButton);
            //
            // cmdAdd
            //
            this.cmdAdd.LocalizedText.Text = "cmdAdd";
            this.cmdAdd.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdAdd.LocalizedText.TextType = TextTypes.Text;
            this.cmdAdd.Click += new EventHandler(cmdAdd_Click);
            DialogsHelper.ResizeControl(this.cmdAdd, config);
            // Add has no selection dependency, so unlike Remove and Change it is not disabled here
            // first.
            DialogsHelper.SetAuthorization(this.cmdAdd.Authorization, config.m_ConfigUserGroupsDialog.AuthorizationAddButton);
            //
            // lvwGroups
            //
            this.lvwGroups.Columns.AddRange(new ListViewBaseColumn[] {
                new ListViewTextColumn(		"hdrName",						"Dialogs.UserManagement", TextTypes.Text, "Name",							20, HorizontalAlignment.Left,	ColumnTypes.Text,		true, true),
                new ListViewNumericalColumn("hdrAuthorizationLevel",		"Dialogs.UserManagement", TextTypes.Text, "AuthorizationLevel",				12, HorizontalAlignment.Right,	ColumnTypes.Numerical,	true, true),
                new ListViewNumericalColumn("hdrAutoLogOffTime",			"Dialogs.UserManagement", TextTypes.Text, "AutoLogOffTime",					12, HorizontalAlignment.Right,	ColumnTypes.Numerical,	true, true),
                new ListViewCheckBoxColumn( "hdrUsersRemovable",			"Dialogs.UserManagement", TextTypes.Text, "UsersRemovable",					12, HorizontalAlignment.Center,	ColumnTypes.CheckBox,	true, false, 36, true),
                new ListViewNumericalColumn("hdrRenewPasswordInterval",		"Dialogs.UserManagement", TextTypes.Text, "RenewPasswordInterval",			12, HorizontalAlignment.Right,	ColumnTypes.Numerical,	true, true),
                new ListViewNumericalColumn("hdrMaxFailedLogOns",			"Dialogs.UserManagement", TextTypes.Text, "MaxFailedLogOns",				12, HorizontalAlignment.Right,	ColumnTypes.Numerical,	true, true),
                new ListViewNumericalColumn("hdrUsersCount",				"Dialogs.UserManagement", TextTypes.Text, "UsersCount",						12, HorizontalAlignment.Right,	ColumnTypes.Numerical,	true, true),
                new ListViewTextColumn(		"hdrComment",					"Dialogs.UserManagement", TextTypes.Text, "Comment",						30, HorizontalAlignment.Left,	ColumnTypes.Text,		true, true)});

            // Each column's fourth string (for example "AuthorizationLevel") is the key used both
            // for Columns[...] below and for SubItems[...] in UserGroupToItem, so these keys must
            // stay in step.
            this.lvwGroups.ItemAutoHeight = true;
            this.lvwGroups.ScrollBarProperties.ShowEndButtons = true;
            this.lvwGroups.ScrollBarProperties.ShowPageButtons = true;
            this.lvwGroups.ScrollBarProperties.Visibility = ScrollBarVisibility.Both;
            this.lvwGroups.SuspendResize = false;
            // This handler drives the enabled state of the Remove and Change buttons.
            this.lvwGroups.SelectedIndexChanged += new SelectedIndexChangedEventHandler(lvwGroups_SelectedIndexChanged);

            // The authorization level column is only meaningful with level-based
            // authorization. Otherwise it stays hidden, whatever the configuration says.
            if (MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Level)
            {
                // Under level-based authorization the configuration decides; the else branch
                // forces the column off.
                this.lvwGroups.Columns["AuthorizationLevel"].Visible = config.m_ConfigUserGroupsDialog.ColumnAuthorizationLevel;
            }
            else
            {
                this.lvwGroups.Columns["AuthorizationLevel"].Visible = false;
            }
            // The remaining optional columns simply follow their configuration flags; Name has no
            // flag and stays visible.
            this.lvwGroups.Columns["AutoLogOffTime"].Visible = config.m_ConfigUserGroupsDialog.ColumnAutoLogOffTime;
            this.lvwGroups.Columns["Comment"].Visible = config.m_ConfigUserGroupsDialog.ColumnComment;
            this.lvwGroups.Columns["MaxFailedLogOns"].Visible = config.m_ConfigUserGroupsDialog.ColumnMaxFailedLogOns;
            this.lvwGroups.Columns["RenewPasswordInterval"].Visible = config.m_ConfigUserGroupsDialog.ColumnRenewPasswordInterval;
            this.lvwGroups.Columns["UsersCount"].Visible = config.m_ConfigUserGroupsDialog.ColumnUsersCount;
            this.lvwGroups.Columns["UsersRemovable"].Visible = config.m_ConfigUserGroupsDialog.ColumnUsersRemovable;
            // Runs after column visibility is set; the resulting list view width is read again
            // when the width is clamped further down.
            DialogsHelper.ResizeControl( this.lvwGroups, config);
            //
            // grpBorder
            //
            int nMaxButtonWidth;
            // All four bottom buttons are later set to this common width so they line up evenly.
            nMaxButtonWidth = DialogsHelper.Maximum(new int[] { this.cmdAdd.Width, this.cmdChange.Width, this.cmdRemove.Width, this.cmdClose.Width });
            Rectangle rc = Screen.PrimaryScreen.WorkingArea; // screen dimensions minus space reserved for the taskbar
            // Subtracts from the working-area height everything that is not list rows: group box
            // borders top and bottom, caption, button row, three paddings, horizontal scroll bar,
            // header and list borders.
            int nHeightAvailable = rc.Height - (2 * grpBorder.Border.CalculatedWidth) - this.lblCaption.Height - this.cmdClose.Height - 3 * config.m_iPadding - this.lvwGroups.ScrollBarWidth - this.lvwGroups.Header.Height - (2 * this.lvwGroups.Border.CalculatedWidth);
            // Integer division drops partial rows. For example, 410 px available with 20 px items
            // gives 20 rows.
            int nRowsMax = nHeightAvailable / this.lvwGroups.ItemHeight;
            // More than 16 rows is capped, so the 20 rows from the example become 16.
            if (nRowsMax > 16)
            {
                nRowsMax = 16;
            }
            // Rebuilds the list height from the row count plus the same chrome subtracted above,
            // so the rows fit exactly without a partial row.
            this.lvwGroups.Height = this.lvwGroups.ScrollBarWidth + this.lvwGroups.Header.Height + nRowsMax * this.lvwGroups.ItemHeight + 2 * this.lvwGroups.Border.CalculatedWidth;

            // Gives every button the widest measured width, found before any of them were changed.
            this.cmdAdd.Width = nMaxButtonWidth;
            this.cmdChange.Width = nMaxButtonWidth;
            this.cmdRemove.Width = nMaxButtonWidth;
            this.cmdClose.Width = nMaxButtonWidth;

            // The caption sits flush inside the group box border, with no padding.
            this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
            this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;
            // The list is indented by one padding inside the border and placed one padding below
            // the caption.
            this.lvwGroups.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
            this.lvwGroups.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
            // Add, Change, Remove and Close share one row, one padding below the list.
            this.cmdAdd.Top = this.lvwGroups.Top + this.lvwGroups.Height + config.m_iPadding;
            this.cmdChange.Top = this.cmdAdd.Top;
            this.cmdRemove.Top = this.cmdAdd.Top;
            this.cmdClose.Top = this.cmdAdd.Top;
            this.cmdAdd.Left = this.lvwGroups.Left;
            // Change and Remove follow Add left to right, each one padding apart; Close is
            // right-aligned later, once the list width is known.
            this.cmdChange.Left = this.cmdAdd.Left + this.cmdAdd.Width + config.m_iPadding;
            this.cmdRemove.Left = this.cmdChange.Left + this.cmdChange.Width + config.m_iPadding;
            // The width is clamped between room for four buttons with padding and the screen width
            // minus four paddings. For example, with 80 px buttons and 8 px padding the list is at
            // least 352 px wide.
            this.lvwGroups.Width = Math.Max(4 * (nMaxButtonWidth + config.m_iPadding), Math.Min(Screen.PrimaryScreen.Bounds.Width - 4 * config.m_iPadding, this.lvwGroups.Width));
            // Called after the width is final so the last column can take up the leftover space.
            DialogsHelper.MaximizeRightMostColumn(this.lvwGroups);
            // Close is right-aligned with the list's right edge, so it depends on the width set
            // above.
            this.cmdClose.Left = this.lvwGroups.Left + this.lvwGroups.Width - this.cmdClose.Width;
            // The box width is the list width plus a padding and a border on each side; the height
            // ends one padding and one border below the button row.
            this.grpBorder.Size = new Size(2 * config.m_iPadding + this.lvwGroups.Width + 2 * this.grpBorder.Border.CalculatedWidth, this.cmdClose.Top + this.cmdClose.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
            // The caption spans the box's inner width.
            this.lblCaption.Width = this.grpBorder.Width - 2 * this.grpBorder.Border.Width;
            // The caption close button is a square 4 px smaller than the caption height. For a 24
            // px caption it is 20×20, placed 4 px from the top and right of the box.
            this.cmdClose2.Size = new System.Drawing.Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
            this.cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);
            this.BackColor = SystemColors.Control;
            // With no border or control box, the caption drag and cmdClose2 are the only built-in
            // ways to move and close the form.
            this.ControlBox = false;
            this.Controls.Add(this.grpBorder);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Copies the caption text so the form's Text matches the label.
            this.Text = lblCaption.Text;
            // Assigning cmdClose2 here routes the Escape key to it.
            this.CancelButton = cmdClose2;
            // Manual start position is needed, otherwise the location computed below would be
            // overridden.
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(grpBorder.Width, grpBorder.Height);
            // Centres on the primary screen's full bounds, for example (1920 − 600) / 2 = 660 for
            // a 600 px wide form.
            this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);

            // -1 stays in place when there is no current user or the system is not
            // level-based.
            int nCurrentUserAuthorizationLevel;
            // This level is compared against each group's Level in the filter loop below.
            nCurrentUserAuthorizationLevel = -1;
            if (MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Level)
            {
                if (MelveLor.UserManagement.UserManager.CurrentUser != null)
                {
                    // Reads the group level of the current user, which becomes the upper bound for
                    // the groups shown.
                    nCurrentUserAuthorizationLevel = MelveLor.UserManagement.UserManager.CurrentUser.Group.Level;
                }
                else
                {
                    nCurrentUserAuthorizationLevel = -1;
                }
            }
            else
            {
                // This runs only when the authorization system is not level-based. The column
                // is removed, not just hidden, so the Level writes in UserGroupToItem are expected
                // to fail and are swallowed there.
                this.lvwGroups.Columns.Remove(this.lvwGroups.Columns["AuthorizationLevel"]);
            }
            // Groups are read from UserManager.Groups in its own order; only groups that pass the
            // filter below get a list item.
            foreach (MelveLor.UserManagement.UserGroup userGroup in MelveLor.UserManagement.UserManager.Groups)
            {
                // With rights-based authorization every group is listed. With level-based
                // authorization only groups whose level is strictly below the current user's level
                // are shown. Without a logged-on user the level is -1, so in that case no group
                // passes.
                if (((MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights)) ||
                    ((MelveLor.UserManagement.UserManager.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Level) && (userGroup.Level < nCurrentUserAuthorizationLevel)))
                {
                    ListViewItem item = new ListViewItem();
                    // The item is keyed by group Name, the key that cmdChange_Click and
                    // cmdRemove_Click later pass back to FUserGroup and UserManager.
                    this.lvwGroups.Items.Add(userGroup.Name, item);
                    // The item is filled after it is added to the list, the same order used in
                    // cmdAdd_Click.
                    this.UserGroupToItem(userGroup, item);
                }
            }
            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvwGroups)).EndInit();
        }
        #endregion // Private functions

        #region Internal functions

		/// <summary>
		/// Show the user groups dialog modally.
		/// </summary>
		/// <param name="config">Reference to config dialogs object.</param>
        internal static void ShowDialog(ConfigDialogs config)
        {
            // The form is created, given its config and initialized before it is shown; the
            // handlers read mDialogConfig, so it must be set first.
            FUserGroups form = new FUserGroups();
            form.mDialogConfig = config;
            form.Initialize(config);
            // Blocks until the dialog closes; the list changes are already applied through
            // UserManager by then, so the DialogResult is not inspected.
            form.ShowDialog();
            // Disposed right away because a form shown with ShowDialog is not disposed when it
            // closes.
            form.Dispose();
        }
        #endregion // Internal functions

        #region Private functions

		/// <summary>
		/// Deploy a user group object to a given list view item.
		/// </summary>
		/// <param name="userGroup">Reference to user group object.</param>
		/// <param name="item">Reference to list view item.</param>
		private void UserGroupToItem(MelveLor.UserManagement.UserGroup userGroup, ListViewItem item)
        {
            // Each field is written in its own try block, so a failing column, such as a removed
            // or missing one, skips only that field and the others are still filled. The Name
            // column shows userGroup.Text, while the item key is userGroup.Name.
            try { item.SubItems["Name"] = userGroup.Text; } catch { }
            try { item.SubItems["AuthorizationLevel"] = userGroup.Level; } catch { }
            try { item.SubItems["AutoLogOffTime"] = userGroup.AutoLogOffTime; } catch { }
            try { item.SubItems["Comment"] = userGroup.Comment; } catch { }
            try { item.SubItems["MaxFailedLogOns"] = userGroup.MaxFailedLogOns; } catch { }
            try { item.SubItems["RenewPasswordInterval"] = userGroup.RenewPasswordInterval; } catch { }
            try { item.SubItems["UsersRemovable"] = userGroup.UsersRemovable; } catch { }
            // The column shows the number of users in the group at the time the item is filled; it
            // is refreshed only when this method runs again for the item.
            try { item.SubItems["UsersCount"] = userGroup.Users.Count; } catch { }
        }
        #endregion // Private functions
        #region Events handler

		/// <summary>
		/// Event handler for Click event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // A null result leaves the list unchanged.
            MelveLor.UserManagement.UserGroup userGroup = FUserGroup.ShowAddDialog(this.mDialogConfig);
            if (userGroup != null)
            {
                ListViewItem item = new ListViewItem();
                // The new group is appended without the level filter that Initialize applies, and
                // keyed by Name like the initial items.
                this.lvwGroups.Items.Add(userGroup.Name, item);
                this.UserGroupToItem(userGroup, item);
            }
        }
		/// <summary>
		/// Event handler for Click event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
		private void cmdChange_Click(object sender, EventArgs e)
        {
            MelveLor.UserManagement.UserGroup userGroup;
            // SelectedItem supplies both the key for the change dialog and the item refreshed
            // afterwards; the button is only enabled while a row is selected.
            ListViewItem item = this.lvwGroups.SelectedItem;
            // The item key was set from the group Name, so it is cast back to string for lookup.
            userGroup = FUserGroup.ShowChangeDialog(this.mDialogConfig, (string)item.Key);
            if (userGroup != null)
            {
                // Only the existing item's cells are rewritten; its key and position stay the
                // same.
                this.UserGroupToItem(userGroup, item);
            }
        }
		/// <summary>
		/// Event handler for Click event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
		private void cmdRemove_Click(object sender, EventArgs e)
        {
            // A null selection does nothing.
            ListViewItem item = this.lvwGroups.SelectedItem;
            if (item != null)
            {
                // The message text is given as a "@"-prefixed key; the dialog title reuses the
                // form's Text.
                if (FMessageBox.Show(this.mDialogConfig, TextTypes.Text, "@Dialogs.UserManagement.msgRemoveUserGroup", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The list item is removed only if UserManager reports Succeeded, so a refused
                    // removal leaves the list unchanged.
                    if (MelveLor.UserManagement.UserManager.Groups.Remove((string)item.Key) == MelveLor.UserManagement.ChangeGroupSuccess.Succeeded)
                    {
                        this.lvwGroups.Items.Remove(item);
                    }
                }
            }
        }
		/// <summary>
		/// Event handler for SelectedIndexChanged event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
		private void lvwGroups_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // An index of -1 means no selection, which disables both Remove and Change; any valid
            // index enables both.
            this.cmdRemove.Authorization.Enabled = (e.Index != -1);
            this.cmdChange.Authorization.Enabled = (e.Index != -1);
        }
		/// <summary>
		/// Event handler for MouseDown event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the press point in caption coordinates as the drag anchor; mX becomes
            // non-negative here.
            this.mX = e.X;
            this.mY = e.Y;
        }
		/// <summary>
		/// Event handler for MouseMove event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
		private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves only while the left button is held and an anchor exists; mX is -1 before the
            // first press and after each release.
            if ((e.Button == MouseButtons.Left) && (this.mX != (-1)))
            {
                // Shifts the form by the offset between the current point and the anchor. Pressing
                // at (10,5) and moving to (15,7) moves the form by (+5,+2); since the label moves
                // with the form, the pointer returns to (10,5) relative to the label, so the
                // anchor stays valid.
                this.Location = new Point( this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }
		/// <summary>
		/// Event handler for MouseUp event.
		/// </summary>
		/// <param name="sender">Reference to sender object.</param>
		/// <param name="e">Event arguments.</param>
		private void lblCaption_MouseUp(object sender, MouseEventArgs e)
        {
            // Resetting both values to -1 ends the drag, so a later move without a new press is
            // ignored.
            this.mX = -1;
            this.mY = -1;
        }
        #endregion
    }
}
