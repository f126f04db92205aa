/*
 * A modal form collects a user's name, full name, password, group, state, code, deactivation time
 * and comment, and adds a new user or changes an existing one through UserManager. ShowAddDialog
 * and ShowChangeDialog set the mode and the dialog settings, call Initialize to build and lay out
 * the controls, then fill the state list and the inputs before ShowDialog. cmdOK_Click checks the
 * input, writes it into mUser and closes the form only when UserManager accepts the user;
 * otherwise it shows the failure and the dialog stays open. The Show methods return mUser after
 * disposing the form.
 */
using System;
using System.Windows.Forms;
using MelveLor.UserManagement;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Modal, borderless dialog for adding or changing a user, laid out from the dialog settings like
  /// FUserGroup. The inputs for full name, code, state, deactivation time and comment are shown as
  /// ConfigUserDialog selects. Both Show methods return the saved user, or null on cancel.
  /// </summary>
  internal class FUser : Form
  {
    /// <summary>
    /// Offset of the press inside the caption; -1 while no drag is active, which
    /// lblCaption_MouseMove checks.
    /// </summary>
    private int mX = -1;
    private int mY = -1;
    /// <summary>
    /// On add it is created by cmdOK_Click; on change it is the user found by name and edited in
    /// place. It is reset to null when the dialog ends without OK.
    /// </summary>
    private User mUser;
    private DialogType mDialogType;
    /// <summary>
    /// Kept for the message boxes that cmdOK_Click and CheckInput show.
    /// </summary>
    private ConfigDialogs mDialogConfig;

    #region Controls

    private GroupBox grpBorder;
    private GroupBox grp;
    private Label lblCaption;
    private CommandButton cmdClose2;
    private CommandButton cmdOK;
    private CommandButton cmdCancel;
    private VarIn vinName;
    private VarIn vinFullName;
    private VarIn vinPassword;
    private VarIn vinRepeatPassword;
    private Label lblUserGroup;
    private ComboBox cboUserGroups;
    private Label lblState;
    private ComboBox cboState;
    private VarIn vinCode;
    private DateTimeIn dtiDeactivationTime;
    private VarIn vinComment;

    #endregion

    internal FUser()
    {}

    #region Designer

    /// <summary>
    /// Sizes each control from config, then stacks the inputs in one column inside grp, with OK and
    /// Cancel right-aligned below it and a close button in the caption. Only the group list is
    /// filled here; the Show methods fill the state list.
    /// </summary>
    private void Initialize(ConfigDialogs config)
    {
      ConfigUserDialog options = config.m_ConfigUserDialog;

      this.grpBorder = new GroupBox();
      this.grp = new GroupBox();
      this.lblCaption = new Label();
      this.cmdClose2 = new CommandButton();
      this.cmdOK = new CommandButton();
      this.cmdCancel = new CommandButton();
      this.vinName = new VarIn();
      this.vinFullName = new VarIn();
      this.vinPassword = new VarIn();
      this.vinRepeatPassword = new VarIn();
      this.lblUserGroup = new Label();
      this.cboUserGroups = new ComboBox();
      this.lblState = new Label();
      this.cboState = new ComboBox();
      this.vinCode = new VarIn();
      this.dtiDeactivationTime = new DateTimeIn();
      this.vinComment = new VarIn();
      // inputs is the column order from top to bottom; each label gets its own row just above its
      // combo box.
      Control[] inputs = new Control[] { this.vinName, this.vinFullName, this.vinPassword, this.vinRepeatPassword, this.lblUserGroup, this.cboUserGroups,
        this.lblState, this.cboState, this.vinCode, this.dtiDeactivationTime, this.vinComment };
      Control[] all = new Control[] { this.grpBorder, this.grp, this.lblCaption, this.cmdClose2, this.cmdOK, this.cmdCancel };
      foreach (Control ctr in all)
      {
        ((System.ComponentModel.ISupportInitialize)ctr).BeginInit();
      }
      foreach (Control ctr in inputs)
      {
        ((System.ComponentModel.ISupportInitialize)ctr).BeginInit();
      }

      this.grpBorder.Border.Style = BorderStyle.ButtonUp;
      this.grpBorder.Controls.Add(this.grp);
      this.grpBorder.Controls.Add(this.cmdOK);
      this.grpBorder.Controls.Add(this.cmdCancel);
      this.grpBorder.Controls.Add(this.cmdClose2);
      this.grpBorder.Controls.Add(this.lblCaption);
      this.grpBorder.Location = new System.Drawing.Point(0, 0);
      this.grp.Border.Style = BorderStyle.GroupBox;
      // 
      // cmdOK, cmdCancel, cmdClose2
      // 
      this.cmdOK.LocalizedText.Text = "cmdOK";
      this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdOK.LocalizedText.TextType = TextTypes.Label;
      this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
      DialogsHelper.ResizeControl(this.cmdOK, config);
      // Cancel and the caption's close button end the dialog without OK, so the Show methods
      // return null.
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdCancel.LocalizedText.Text = "cmdCancel";
      this.cmdCancel.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdCancel.LocalizedText.TextType = TextTypes.Label;
      DialogsHelper.ResizeControl(this.cmdCancel, config);
      this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdClose2.LocalizedText.Text = "x";
      DialogsHelper.ResizeControl(this.cmdClose2, config);
      // 
      // lblCaption
      // 
      this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.lblCaption.Border.Style = BorderStyle.None;
      this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.lblCaption.LocalizedText.Text = "capAddUser";
      this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.lblCaption.LocalizedText.TextType = TextTypes.Label;
      this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
      this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
      this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
      this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);
      DialogsHelper.ResizeControl(this.lblCaption, config);
      // 
      // inputs
      // 
      InitializeInput(this.vinName, "lblName", true, config);
      // Full name, state, code and comment are visible only as the ConfigUserDialog options say;
      // name, password, repeat and group are always shown here.
      InitializeInput(this.vinFullName, "lblFullName", options.InputFullName, config);
      InitializeInput(this.vinPassword, "lblPassword", true, config);
      this.vinPassword.PasswordChar = '•';
      InitializeInput(this.vinRepeatPassword, "lblRepeatPassword", true, config);
      this.vinRepeatPassword.PasswordChar = '•';
      InitializeLabel(this.lblUserGroup, "lblUserGroup", true, config);
      this.cboUserGroups.Visible = true;
      DialogsHelper.ResizeControl(this.cboUserGroups, config);
      InitializeLabel(this.lblState, "lblState", options.InputState, config);
      this.cboState.Visible = options.InputState;
      DialogsHelper.ResizeControl(this.cboState, config);
      InitializeInput(this.vinCode, "lblCode", options.InputCode, config);
      // The code is masked like the passwords.
      this.vinCode.PasswordChar = '•';
      // Whether this input is visible also decides in cmdOK_Click whether its value is stored.
      this.dtiDeactivationTime.Visible = options.InputDeactivation();
      DialogsHelper.ResizeControl(this.dtiDeactivationTime, config);
      InitializeInput(this.vinComment, "lblComment", options.InputComment, config);

      // 
      // Place everything: one column of inputs, hidden ones take no room
      // 
      int width = 0;
      // The widest input sets the column width; in the loop below Labels keep their own width and
      // every other control is stretched to it.
      foreach (Control ctr in inputs)
      {
        width = Math.Max(width, ctr.Width);
      }
      this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
      this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;
      this.grp.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
      this.grp.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
      int top = this.grp.Border.CalculatedWidth + config.m_iPadding;
      // Hidden controls are still added and placed at the current top, but they don't move it
      // down, so they take no row.
      foreach (Control ctr in inputs)
      {
        this.grp.Controls.Add(ctr);
        ctr.Left = this.grp.Border.CalculatedWidth + config.m_iPadding;
        ctr.Top = top;
        if (!(ctr is Label))
        {
          ctr.Width = width;
        }
        if (ctr.Visible)
        {
          // E.g. with padding 4 and two visible inputs 24 high, they sit at b + 4 and b + 32 (b
          // the border width), and top ends at b + 60.
          top += ctr.Height + config.m_iPadding;
        }
      }
      this.grp.Width = 2 * config.m_iPadding + width + 2 * this.grp.Border.CalculatedWidth;
      // top already includes the padding after the last visible row, so only the bottom border is
      // added.
      this.grp.Height = top + this.grp.Border.CalculatedWidth;

      // OK and Cancel share the wider of the two widths; Cancel is flush with grp's right edge and
      // OK sits one padding to its left.
      this.cmdOK.Width = this.cmdCancel.Width = Math.Max(this.cmdOK.Width, this.cmdCancel.Width);
      this.cmdOK.Top = this.grp.Top + this.grp.Height + config.m_iPadding;
      this.cmdCancel.Top = this.cmdOK.Top;
      this.cmdCancel.Left = this.grp.Left + this.grp.Width - this.cmdCancel.Width;
      this.cmdOK.Left = this.cmdCancel.Left - config.m_iPadding - this.cmdOK.Width;

      // The frame wraps grp with padding and border on the right, and the button row with padding
      // and border at the bottom.
      this.grpBorder.Size = new System.Drawing.Size(this.grp.Left + this.grp.Width + config.m_iPadding + this.grpBorder.Border.CalculatedWidth,
        this.cmdOK.Top + this.cmdOK.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
      this.lblCaption.Width = this.grpBorder.Width - 2 * this.grpBorder.Border.CalculatedWidth;
      // The close button is a square 4 pixels smaller than the caption height, inset 4 from the
      // top right; a caption 24 high gives 20x20.
      this.cmdClose2.Size = new System.Drawing.Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
      this.cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);

      this.BackColor = System.Drawing.SystemColors.Control;
      this.ControlBox = false;
      this.Controls.Add(this.grpBorder);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      // Escape goes to the caption's close button, whose DialogResult is Cancel.
      this.CancelButton = this.cmdClose2;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Size = new System.Drawing.Size(this.grpBorder.Width, this.grpBorder.Height);
      this.Location = new System.Drawing.Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);

      // The group list keeps the group name in each item's tag, the state list the state.
      foreach (UserGroup group in UserManager.Groups)
      {
        this.cboUserGroups.Items.Add(group.Text, group.Name);
      }

      foreach (Control ctr in all)
      {
        ((System.ComponentModel.ISupportInitialize)ctr).EndInit();
      }
      foreach (Control ctr in inputs)
      {
        ((System.ComponentModel.ISupportInitialize)ctr).EndInit();
      }
    }

    private static void InitializeInput(VarIn input, string labelText, bool visible, ConfigDialogs config)
    {
      input.Border.Style = BorderStyle.None;
      input.FocusNext = true;
      input.Label.Border.Style = BorderStyle.None;
      input.Label.Text.Text = labelText;
      input.Label.Text.TextGroup = "Dialogs.UserManagement";
      input.Label.Text.TextType = TextTypes.Label;
      input.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      input.RegionLayout = VarInRegionLayouts.LabelLeft;
      input.RestoreOnLostFocus = false;
      input.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      input.Visible = visible;
      input.VWItem.Name = "__UNLINKED_BSTR";
      DialogsHelper.ResizeControl(input, config);
    }

    private static void InitializeLabel(Label label, string text, bool visible, ConfigDialogs config)
    {
      label.Border.Style = BorderStyle.None;
      label.LocalizedText.Text = text;
      label.LocalizedText.TextGroup = "Dialogs.UserManagement";
      label.LocalizedText.TextType = TextTypes.Label;
      label.TextAlign = ContentAlign.MiddleLeft;
      label.Visible = visible;
      DialogsHelper.ResizeControl(label, config);
    }

    /// <summary>
    /// The entry text is the localized state name and its tag the state itself, which cmdOK_Click
    /// reads back; e.g. Active looks up "Dialogs.UserManagement.UserStates.Active".
    /// </summary>
    private void AddState(UserStates state)
    {
      this.cboState.Items.Add(Localization.GetText(TextTypes.Label, "Dialogs.UserManagement.UserStates." + state.ToString()), state);
    }

    #endregion

    #region Show

    /// <summary>
    /// A new user starts in the state PasswordExpired unless the operator picks another one.
    /// </summary>
    internal static User ShowAddDialog(ConfigDialogs config)
    {
      FUser dialog = new FUser();
      dialog.mDialogType = DialogType.Add;
      dialog.mDialogConfig = config;
      dialog.Initialize(config);
      dialog.lblCaption.LocalizedText.Text = "capAddUser";
      dialog.Text = dialog.lblCaption.Text;
      dialog.AddState(UserStates.Deactivated);
      dialog.AddState(UserStates.Active);
      dialog.AddState(UserStates.PasswordExpired);
      // Index 2 is the third state added above.
      dialog.cboState.SelectedIndex = 2;
      // The deactivation time starts at the current time.
      dialog.dtiDeactivationTime.Value = DateTime.Now;

      if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
      {
        dialog.mUser = null;
      }
      dialog.Dispose();
      // mUser is a plain field, so it can still be read after Dispose: the user built by
      // cmdOK_Click, or null from above.
      return dialog.mUser;
    }

    /// <summary>
    /// An unknown name gives null without showing the dialog. The state list holds the states in
    /// enum order, so the state selects its entry by index.
    /// </summary>
    internal static User ShowChangeDialog(ConfigDialogs config, string userName)
    {
      FUser dialog = new FUser();
      dialog.mDialogType = DialogType.Change;
      dialog.mDialogConfig = config;
      // If the lookup yields null, the dialog is never built or shown and null is returned.
      dialog.mUser = UserManager.Users[userName];
      if (dialog.mUser != null)
      {
        dialog.Initialize(config);
        dialog.lblCaption.LocalizedText.Text = "capChangeUser";
        dialog.Text = dialog.lblCaption.Text;
        dialog.AddState(UserStates.Deactivated);
        dialog.AddState(UserStates.Active);
        dialog.AddState(UserStates.Invalidated);
        dialog.AddState(UserStates.PasswordExpired);

        dialog.vinName.VWItem.EditableValue = dialog.mUser.Name;
        // The name input is disabled, and cmdOK_Click never writes Name when changing a user.
        dialog.vinName.Enabled = false;
        dialog.vinFullName.VWItem.EditableValue = dialog.mUser.FullName;
        dialog.vinCode.VWItem.EditableValue = dialog.mUser.Code;
        dialog.vinComment.VWItem.EditableValue = dialog.mUser.Comment;
        dialog.dtiDeactivationTime.Value = dialog.mUser.DeactivationTime;
        // The password is changed with the password dialog, not here.
        dialog.vinPassword.Visible = false;
        dialog.vinRepeatPassword.Visible = false;
        // Selects the group whose tag equals the user's group name. With no match nothing is
        // selected here, and CheckInput rejects OK while the selection is below 0.
        for (int i = 0; i < dialog.cboUserGroups.Items.Count; i++)
        {
          if ((string)dialog.cboUserGroups.Items[i].Tag == dialog.mUser.GroupName)
          {
            dialog.cboUserGroups.SelectedIndex = i;
            break;
          }
        }
        // The guard keeps a state value of 4 or more from selecting past the four entries; then
        // nothing is selected here, and cmdOK_Click only writes State when an entry is selected.
        if ((int)dialog.mUser.State < dialog.cboState.Items.Count)
        {
          dialog.cboState.SelectedIndex = (int)dialog.mUser.State;
        }

        if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
          dialog.mUser = null;
        }
      }
      dialog.Dispose();
      return dialog.mUser;
    }

    #endregion

    #region Add/Change

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
      if (!this.CheckInput())
      {
        return;
      }
      // Only a new user gets name and initial password; on change these inputs are disabled or
      // hidden, and the user keeps both.
      if (this.mDialogType == DialogType.Add)
      {
        this.mUser = new User();
        this.mUser.Name = (string)this.vinName.VWItem.EditableValue;
        this.mUser.InitialPassword = (string)this.vinPassword.VWItem.EditableValue;
      }
      this.mUser.FullName = (string)this.vinFullName.VWItem.EditableValue;
      // CheckInput has ensured that a group is selected, so the index is valid.
      this.mUser.GroupName = (string)this.cboUserGroups.Items[this.cboUserGroups.SelectedIndex].Tag;
      // Without a selected state, the user keeps the state it had, which on add is whatever a new
      // User starts with.
      if (this.cboState.SelectedIndex >= 0)
      {
        this.mUser.State = (UserStates)this.cboState.Items[this.cboState.SelectedIndex].Tag;
      }
      this.mUser.Code = (string)this.vinCode.VWItem.EditableValue;
      this.mUser.Comment = (string)this.vinComment.VWItem.EditableValue;
      // Without the deactivation input the user never expires.
      this.mUser.DeactivationTime = this.dtiDeactivationTime.Visible ? this.dtiDeactivationTime.Value : DateTime.FromOADate(0);

      if (this.mDialogType == DialogType.Add)
      {
        // A failed add shows a message keyed by the AddUserSuccess name and keeps the dialog open;
        // the next OK builds a new User from the inputs.
        AddUserSuccess success = UserManager.Users.Add(this.mUser);
        if (success == AddUserSuccess.Succeeded)
        {
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
        else
        {
          FMessageBox.Show(mDialogConfig, Localization.GetText(TextTypes.Label, "Dialogs.UserManagement.AddUserSuccess." + success.ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
      else
      {
        // On change the edits are already in mUser; if Change fails the message is keyed by the
        // ChangeUserSuccess name and the dialog stays open.
        ChangeUserSuccess success = UserManager.Users.Change(this.mUser);
        if (success == ChangeUserSuccess.Succeeded)
        {
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
        else
        {
          FMessageBox.Show(mDialogConfig, Localization.GetText(TextTypes.Label, "Dialogs.UserManagement.ChangeUserSuccess." + success.ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
    }

    /// <summary>
    /// Checks the name, the group and the password match in that order. It stops at the first
    /// failure with a message and puts the focus on that field.
    /// </summary>
    private bool CheckInput()
    {
      if ((string)this.vinName.VWItem.EditableValue == "")
      {
        FMessageBox.Show(mDialogConfig, TextTypes.Label, "@Dialogs.UserManagement.AddUserSuccess.NoName", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.vinName.Focus();
        return false;
      }
      if (this.cboUserGroups.SelectedIndex < 0)
      {
        FMessageBox.Show(mDialogConfig, TextTypes.Label, "@Dialogs.UserManagement.AddUserSuccess.NoUserGroup", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.cboUserGroups.Focus();
        return false;
      }
      // object.Equals treats two nulls as equal and compares strings by value.
      if (!object.Equals(this.vinPassword.VWItem.EditableValue, this.vinRepeatPassword.VWItem.EditableValue))
      {
        FMessageBox.Show(mDialogConfig, TextTypes.Label, "@Dialogs.UserManagement.AddUserSuccess.PasswordsNotEqual", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.vinRepeatPassword.Focus();
        return false;
      }
      return true;
    }

    #endregion

    #region MouseEvents

    private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.mX = e.X;
      this.mY = e.Y;
    }

    private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Left && this.mX != -1)
      {
        // E.g. a press at y = 6 followed by a move to y = 10 lowers the form by 4 pixels, so the
        // caption stays under the pointer.
        this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
      }
    }

    private void lblCaption_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.mX = -1;
      this.mY = -1;
    }

    #endregion

    private enum DialogType
    {
      Add = 0,
      Change = 1,
    }
  }
}
