/*
 * Shows a borderless 320x240 dialog that lists every user from UserManager.Users, one list item
 * per user keyed by the user name, and lets the operator add, change, remove, activate or
 * deactivate the selected user. The static ShowDialog is the entry point: it builds the form, runs
 * it modally and disposes it afterwards. Each action goes either through UserManager directly or
 * through the FUserTouch320x240 dialog, and after a success UserToItem rewrites the affected item
 * so the row matches the user object. Selection changes switch the selection-dependent buttons on
 * and off. Because there is no window frame, the caption label serves as a drag handle, using the
 * grab offset held in mX and mY.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

using Label = MelveLor.Forms.Label;
using ListView = MelveLor.Forms.ListView;
using ListViewItem = MelveLor.Forms.ListViewItem;
using BorderStyle = MelveLor.Forms.BorderStyle;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// The layout is fixed at a 320x240 client size with no border or control box, so the caption
    /// label and the close button stand in for the window frame.
    /// </summary>
    public class FUsersTouch320x240 : Form
    {
        #region "Member variables"
        //==========================

        // Drag'n'Drop
        private int mX;
        /// <summary>
        /// Together with mX, this is the pointer position inside the caption label at mouse-down,
        /// in label coordinates. lblCaption_MouseMove uses it to keep that grab point under the
        /// pointer while the form moves.
        /// </summary>
        private int mY;

        // Designer
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each item's Key is the user name, and the handlers cast it back to string to find the
        /// user in UserManager.Users or to open the change dialog.
        /// </summary>
        private ListView lvwUsers;
        /// <summary>
        /// cmdChange and cmdRemove start enabled, unlike cmdActivate and cmdDeactivate, so their
        /// handlers check for a selected item themselves.
        /// </summary>
        private CommandButton cmdChange;
        private CommandButton cmdAdd;
        private CommandButton cmdRemove;
        private Label lblCaption;
        /// <summary>
        /// This button is the form's CancelButton and carries DialogResult.Cancel, so clicking it
        /// or pressing Escape ends the modal dialog.
        /// </summary>
        private CommandButton cmdClose2;
        private CommandButton cmdDeactivate;
        private CommandButton cmdActivate;

        //==========================
        #endregion

        #region "Methods"
        //==========================

        //---------------------------------------------------------------------------'
        // Constructor                                                               '
        //---------------------------------------------------------------------------'
        public FUsersTouch320x240()
        {
            // The EndInit calls run after InitializeComponent has set all control properties, and
            // InitDialog runs only after them, so items are added to a list view that has finished
            // initialising.
            InitializeComponent();

            // Initialisierung abschließen
            ((System.ComponentModel.ISupportInitialize)(this.cmdDeactivate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdActivate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvwUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
        
            // Dialog machen
            InitDialog();
        }

        //---------------------------------------------------------------------------'
        // Dialog anzeigen                                                           '
        //---------------------------------------------------------------------------'
        public static void ShowDialog()
        {
            // The wait cursor stays on while the constructor fills the list and is reset in
            // FUsersTouch_Shown once the form appears.
            Cursor.Current = Cursors.WaitCursor;

            FUsersTouch320x240 dlgThis = new FUsersTouch320x240();
            ((Form)dlgThis).ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the modal loop returns.
            dlgThis.Dispose();
        }

        //---------------------------------------------------------------------------'
        // Dialog vorbereiten                                                        '
        //---------------------------------------------------------------------------'
        private void InitDialog()
        {
            ListViewItem lviwUser;

            // User
            foreach (User user in UserManager.Users)
            {
                // Item hinzufügen
                lviwUser = new ListViewItem();
                // The user name goes in as the item key, and every later lookup depends on it. The
                // sub-items are filled only after the item is in the list.
                this.lvwUsers.Items.Add(user.Name, lviwUser);

                // Daten schreiben
                UserToItem(user, lviwUser);
            }
        }

        //---------------------------------------------------------------------------'
        // Usernamen in Item-Liste übertragen                                        '
        //---------------------------------------------------------------------------'
        private void UserToItem(User user, ListViewItem item)
        {
            // Name
            try
            {
                // Each field is written in its own try block, so an exception from one field, for
                // example user.Group being null, skips only that field and the rest of the row is
                // still filled.
                item.SubItems["Name"] = user.Name;
            }
            catch
            {
                // Nix tun
            }

            // Vollständiger Name
            try
            {
                item.SubItems["FullName"] = user.FullName;
            }
            catch
            {
                // Nix tun
            }

            // Code
            try
            {
                item.SubItems["Code"] = user.Code;
            }
            catch
            {
                // Nix tun
            }

            // Benutzergruppe
            try
            {
                item.SubItems["UserGroup"] = user.Group.Text;
            }
            catch
            {
                // Nix tun
            }

            // Kommentar
            try
            {
                item.SubItems["Comment"] = user.Comment;
            }
            catch
            {
                // Nix tun
            }

            // Status
            try
            {
                // The display text comes from a key built with the enum name, e.g.
                // UserStates.Active gives "Dialogs.UserManagement.UserStates.Active".
                item.SubItems["State"] = Localization.GetText(TextTypes.Language, "Dialogs.UserManagement.UserStates." + user.State.ToString());
            }
            catch
            {
                // Nix tun
            }

            // Anmeldeversuche
            try
            {
                // The remaining log-on count is written only when the user's group limits failed
                // log-ons, that is when MaxFailedLogOns is above 0; otherwise the sub-item is not
                // touched.
                if (user.Group.MaxFailedLogOns > 0)
                {
                    item.SubItems["RemainingLogOns"] = user.RemainingLogOns;
                }
            }
            catch
            {
                // Nix tun
            }

            // Passwort-Verfallszeit
            try
            {
                // Password expiry is shown only when the group has a renewal interval above 0.
                if (user.Group.RenewPasswordInterval > 0)
                {
                    // A value of 0 or below shows the localized "Expired" text, and a positive
                    // value is shown as the number itself, e.g. 5 shows 5 and 0 shows Expired.
                    if (user.RenewPassword <= 0)
                    {
                        item.SubItems["RenewPassword"] = Localization.GetText(TextTypes.Language, "Dialogs.UserManagement.Expired");
                    }
                    else
                    {
                        // Zahl
                        item.SubItems["RenewPassword"] = user.RenewPassword;
                    }
                }
            }
            catch
            {
                // Nix tun
            }

            // Deaktivierungszeit
            using (DateTimeFormat dtfFormat = new DateTimeFormat())
            {
                // Format
                dtfFormat.FormatDate = "@LongDate";
                dtfFormat.FormatTime = "@LongTime";
                // The date and time are combined into one string, using the long date and long
                // time formats.
                dtfFormat.Mode = DateTimeMode.Date | DateTimeMode.Time;

                // ToOADate returns 0 both for DateTime.MinValue and for the OLE Automation base
                // date, so either one counts as no deactivation time and leaves the sub-item
                // empty.
                if (user.DeactivationTime.ToOADate() != 0)
                {
                    try
                    {
                        item.SubItems["DeactivationTime"] = dtfFormat.FormatDateTime(user.DeactivationTime);
                    }
                    catch
                    {
                        // Nix tun
                    }
                }
            }
        }

        //---------------------------------------------------------------------------'
        // Benutzer hinzufügen                                                       '
        //---------------------------------------------------------------------------'
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            User user;
            ListViewItem item;

            // A null result leaves the list unchanged. Otherwise the new user gets a new item,
            // keyed by name like the ones from InitDialog.
            user = FUserTouch320x240.ShowAddDialog();
            if (user != null)
            {
                item = new ListViewItem();
                this.lvwUsers.Items.Add(user.Name, item);

                // Daten schreiben
                UserToItem(user, item);
            }
        }

        //---------------------------------------------------------------------------'
        // Benutzer ändern                                                           '
        //---------------------------------------------------------------------------'
        private void cmdChange_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.lvwUsers.SelectedItem;

            if (item != null)
            {
                // The selected item's key picks the user for the change dialog. A returned user is
                // written into the same item, so the row keeps its place in the list.
                User user = FUserTouch320x240.ShowChangeDialog((string)item.Key);

                if (user != null)
                {
                    // Daten schreiben
                    UserToItem(user, item);
                }
            }
        }

        //---------------------------------------------------------------------------'
        // Benutzer entfernen                                                        '
        //---------------------------------------------------------------------------'
        private void cmdRemove_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.lvwUsers.SelectedItem;

            if (item != null)
            {
                 // The user is fetched before Remove is called, so UserToItem below can still
                 // rewrite the row from this object.
                 User user = UserManager.Users[(string)item.Key];

                // When the group does not allow removal, the prompt asks to deactivate the user
                // instead. Users.Remove is still the call made, but the item stays in the list and
                // is refreshed rather than deleted.
                if (user.Group.UsersRemovable == false)
                {
                    // User darf nicht gelöscht werden --> Deaktivieren?
                    if (FMessageBox.Show(new ConfigDialogs(), TextTypes.Language, "@Dialogs.UserManagement.msgDeactivateUser", this.lblCaption.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (UserManager.Users.Remove((string)item.Key))
                        {
                            UserToItem(user, item);
                        }
                    }
                }
                else
                {
                     // Löschen?
                    if (FMessageBox.Show(new ConfigDialogs(), TextTypes.Language, "@Dialogs.UserManagement.msgRemoveUser", this.lblCaption.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The row is taken out of the list only when Users.Remove reports success,
                        // so a refused removal leaves the list as it was.
                        if (UserManager.Users.Remove((string)item.Key))
                        {
                            this.lvwUsers.Items.Remove(item);
                        }
                    }
                }          
            }
        }

        //---------------------------------------------------------------------------'
        // Index der Liste hat sich geändert                                         '
        //---------------------------------------------------------------------------'
        private void lvwUsers_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // An Index of -1 means nothing is selected. All four selection-dependent buttons
            // follow this one test.
            this.cmdRemove.Enabled = (e.Index != -1);
            this.cmdChange.Enabled = (e.Index != -1);
            this.cmdActivate.Enabled = (e.Index != -1);
            this.cmdDeactivate.Enabled = (e.Index != -1);
        }

        //---------------------------------------------------------------------------'
        // Benutzer aktivieren                                                       '
        //---------------------------------------------------------------------------'
        private void cmdActivate_Click(object sender, EventArgs e)
        {
            this.ChangeUserState(UserStates.Active);
        }

        //---------------------------------------------------------------------------'
        // Benutzer deaktivieren                                                     '
        //---------------------------------------------------------------------------'
        private void cmdDeactivate_Click(object sender, EventArgs e)
        {
            this.ChangeUserState(UserStates.Deactivated);
        }

        //---------------------------------------------------------------------------'
        // Status des ausgewählten Benutzers ändern                                  '
        //---------------------------------------------------------------------------'
        private void ChangeUserState(UserStates userState)
        {
            // Activate and Deactivate share this path and differ only in the target state.
            ListViewItem item;

            item = this.lvwUsers.SelectedItem;
            if (item != null)
            {
                User user = UserManager.Users[(string)item.Key];

                // The key may no longer match a stored user, in which case nothing happens.
                if (user != null)
                {
                    user.State = userState;
                    // The state is set and InitialPassword cleared on the user object, and only
                    // then is the object committed through Users.Change.
                    user.InitialPassword = null;

                    ChangeUserSuccess addUserSuccess = UserManager.Users.Change(user);
                    if (addUserSuccess == ChangeUserSuccess.Succeeded)
                    {
                        UserToItem(user, item);
                    }
                    else
                    {
                        // On failure the message key is built from the result name, e.g.
                        // "Dialogs.UserManagement.ChangeUserSuccess." followed by the enum value's
                        // name, and the row keeps its old text.
                        FMessageBox.Show(new ConfigDialogs(), Localization.GetText(TextTypes.Language, "Dialogs.UserManagement.ChangeUserSuccess." + addUserSuccess.ToString()), this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------'
        // Dialog geöffnet                                                           '
        //---------------------------------------------------------------------------'
        private void FUsersTouch_Shown(object sender, EventArgs e)
        {
            // This ends the wait cursor that ShowDialog set before building the form.
            Cursor.Current = Cursors.Default;
        }

        //---------------------------------------------------------------------------'
        // Verschieben beginnen                                                      '
        //---------------------------------------------------------------------------'
        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Position notieren
            mX = e.X;
            // Only the offset inside the label is stored; the form's own location is read again on
            // every move.
            mY = e.Y;
        }

        //---------------------------------------------------------------------------'
        // Fenster verschieben                                                       '
        //---------------------------------------------------------------------------'
        private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // e.X is relative to the label, which moves with the form, so each move shifts the
                // form by the pointer's distance from the grab point. Example: form at (100,50),
                // grab at (10,5), pointer now at (30,8) gives a new location of (120,53).
                this.Location = new Point(this.Location.X -this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }

        //---------------------------------------------------------------------------'
        // Close                                                                     '
        //---------------------------------------------------------------------------'
        private void cmdClose2_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        //---------------------------------------------------------------------------'
        // Ressourcen freigeben                                                      '
        //---------------------------------------------------------------------------'
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and only if the designer created
            // it; the base Form then releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //==========================
        #endregion

        #region "Windows Form Designer generated code"
        //==========================

        private void InitializeComponent()
        {
            this.cmdDeactivate = new CommandButton();
            this.cmdActivate = new CommandButton();
            this.lvwUsers = new ListView();
            this.cmdAdd = new CommandButton();
            this.cmdChange = new CommandButton();
            this.cmdRemove = new CommandButton();
            this.cmdClose2 = new CommandButton();
            this.lblCaption = new Label();
            this.SuspendLayout();
            // 
            // cmdDeactivate
            // 
            this.cmdDeactivate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdDeactivate.Blink.FinalBlinkState = false;
            this.cmdDeactivate.Enabled = false;
            this.cmdDeactivate.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdDeactivate.FontClass = "Buttons";
            this.cmdDeactivate.LocalizedText.Text = "cmdDeactivate";
            this.cmdDeactivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdDeactivate.LocalizedText.TextType = TextTypes.Language;
            this.cmdDeactivate.Location = new Point(192, 200);
            this.cmdDeactivate.Name = "cmdDeactivate";
            this.cmdDeactivate.Size = new Size(64, 40);
            this.cmdDeactivate.TabIndex = 5;
            this.cmdDeactivate.Click += new EventHandler(this.cmdDeactivate_Click);
            // 
            // cmdActivate
            // 
            this.cmdActivate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdActivate.Blink.FinalBlinkState = false;
            this.cmdActivate.Enabled = false;
            this.cmdActivate.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdActivate.FontClass = "Buttons";
            this.cmdActivate.LocalizedText.Text = "cmdActivate";
            this.cmdActivate.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdActivate.LocalizedText.TextType = TextTypes.Language;
            this.cmdActivate.Location = new Point(128, 200);
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new Size(64, 40);
            this.cmdActivate.TabIndex = 4;
            this.cmdActivate.Click += new EventHandler(this.cmdActivate_Click);
            // 
            // lvwUsers
            // 
            this.lvwUsers.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lvwUsers.Columns.AddRange(new ListViewBaseColumn[] {
                new ListViewTextColumn("hdrName", "Dialogs.UserManagement", TextTypes.Language, "Name", 93, HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrUserGroup", "Dialogs.UserManagement", TextTypes.Language, "UserGroup", 93, HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                new ListViewTextColumn("hdrUserState", "Dialogs.UserManagement", TextTypes.Language, "State", 94, HorizontalAlignment.Left, ColumnTypes.Text, true, true)});
            this.lvwUsers.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lvwUsers.FontClass = "Inputs";
            this.lvwUsers.Header.Alignment = HorizontalAlignment.Center;
            this.lvwUsers.Header.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lvwUsers.Header.FontClass = "Labels";
            this.lvwUsers.Header.Height = 36;
            this.lvwUsers.ItemHeight = 36;
            this.lvwUsers.Location = new Point(0, 42);
            this.lvwUsers.Name = "lvwUsers";
            this.lvwUsers.ScrollBarProperties.BackColorButton = SystemColors.Control;
            this.lvwUsers.ScrollBarProperties.BackColorThumb = SystemColors.Control;
            this.lvwUsers.ScrollBarProperties.ForeColorButton = SystemColors.ControlText;
            this.lvwUsers.ScrollBarProperties.ForeColorButtonDisabled = SystemColors.GrayText;
            this.lvwUsers.ScrollBarProperties.Visibility = ScrollBarVisibility.Both;
            this.lvwUsers.ScrollBarProperties.Width = 36;
            this.lvwUsers.ScrollBarWidth = 36;
            this.lvwUsers.Size = new Size(320, 154);
            this.lvwUsers.SuspendResize = false;
            this.lvwUsers.TabIndex = 1;
            this.lvwUsers.SelectedIndexChanged += new SelectedIndexChangedEventHandler(this.lvwUsers_SelectedIndexChanged);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdAdd.Blink.FinalBlinkState = false;
            this.cmdAdd.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdAdd.FontClass = "Buttons";
            this.cmdAdd.LocalizedText.Text = "cmdAdd";
            this.cmdAdd.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdAdd.LocalizedText.TextType = TextTypes.Language;
            this.cmdAdd.Location = new Point(0, 200);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new Size(64, 40);
            this.cmdAdd.TabIndex = 2;
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            // 
            // cmdChange
            // 
            this.cmdChange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdChange.Blink.FinalBlinkState = false;
            this.cmdChange.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdChange.FontClass = "Buttons";
            this.cmdChange.LocalizedText.Text = "cmdChange";
            this.cmdChange.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdChange.LocalizedText.TextType = TextTypes.Language;
            this.cmdChange.Location = new Point(64, 200);
            this.cmdChange.Name = "cmdChange";
            this.cmdChange.Size = new Size(64, 40);
            this.cmdChange.TabIndex = 3;
            this.cmdChange.Click += new EventHandler(this.cmdChange_Click);
            // 
            // cmdRemove
            // 
            this.cmdRemove.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdRemove.Blink.FinalBlinkState = false;
            this.cmdRemove.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdRemove.FontClass = "Buttons";
            this.cmdRemove.LocalizedText.Text = "cmdRemove";
            this.cmdRemove.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmdRemove.LocalizedText.TextType = TextTypes.Language;
            this.cmdRemove.Location = new Point(256, 200);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new Size(64, 40);
            this.cmdRemove.TabIndex = 6;
            this.cmdRemove.Click += new EventHandler(this.cmdRemove_Click);
            // 
            // cmdClose2
            // 
            this.cmdClose2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cmdClose2.DialogResult = DialogResult.Cancel;
            this.cmdClose2.Font = new Font("Marlett", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.cmdClose2.LocalizedText.Text = "r";
            this.cmdClose2.Location = new Point(282, 2);
            this.cmdClose2.Name = "cmdClose2";
            this.cmdClose2.Size = new Size(36, 36);
            this.cmdClose2.TabIndex = 6;
            this.cmdClose2.TabStop = false;
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblCaption.BackColor = SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "capUsersOverview";
            this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
            this.lblCaption.LocalizedText.TextType = TextTypes.Language;
            this.lblCaption.Location = new Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(320, 40);
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new MouseEventHandler(this.lblCaption_MouseMove);
            // 
            // FUsersTouch320x240
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.cmdClose2;
            this.ClientSize = new Size(320, 240);
            this.ControlBox = false;
            this.Controls.Add(this.cmdDeactivate);
            this.Controls.Add(this.cmdClose2);
            this.Controls.Add(this.cmdActivate);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.lvwUsers);
            this.Controls.Add(this.cmdChange);
            this.Controls.Add(this.cmdRemove);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FUsersTouch320x240";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.FUsersTouch_Shown);
            this.ResumeLayout(false);
        }

        //==========================
        #endregion

    }
}
