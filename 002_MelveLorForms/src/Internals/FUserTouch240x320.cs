/*
 * Shows a modal 240x320 form to add a new user or edit an existing one, and returns the resulting
 * User, or null when the dialog is cancelled. ShowAddDialog and ShowChangeDialog build the form,
 * fill the state list with localized entries tagged with UserStates values, set mDialogType, and
 * show it. OK runs CheckInput, copies the inputs into mUser and passes it to UserManager.Users.Add
 * or Change. Only a Succeeded result sets DialogResult to OK and closes the form; any other result
 * shows a warning and leaves the form open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using MelveLor.Internals.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
  public class FUserTouch240x320 : System.Windows.Forms.Form
  {
		/// <summary>
		/// The user being edited. ShowChangeDialog loads it from UserManager, and cmdOK_Click
		/// creates it in Add mode. It is reset to null when the dialog is not confirmed, and the
		/// static methods return it.
		/// </summary>
		User mUser;
		private DialogType mDialogType;

    private System.ComponentModel.IContainer components;

    private CommandButton cmdOK;
    private VarIn vinFullName;
    private ComboBox cboUserGroups;
    private Label lblUserGroup;
	  private Label lblState;
	  private VarIn vinName;
	  private ComboBox cboState;
	  private CommandButton cmdClose;
	  private Label lblCaption;
	private TabControl tab;
	private TabPage tpgStandard;
	private TabPage tpgExtended;
	private VarIn vinRepeatPassword;
	private VarIn vinPassword;
		private enum DialogType { Add, Change }

		public FUserTouch240x320()
		{
			InitializeComponent();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinFullName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboUserGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblUserGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
			// Fills cboUserGroups before the static methods run, because ShowChangeDialog searches
			// those items for the user's group.
			this.InitDialog();
		}
		
		public static User ShowAddDialog()
		{
			FUserTouch240x320 dlg = new FUserTouch240x320();
			dlg.lblCaption.LocalizedText.Text = "capAddUser";
			dlg.mDialogType = DialogType.Add;
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.Deactivated"), Convert.ToInt32(UserStates.Deactivated));
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.Active"), Convert.ToInt32(UserStates.Active));
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.PasswordExpired"), Convert.ToInt32(UserStates.PasswordExpired));
      // This index is a list position, not an enum value: index 2 is the third entry added above,
      // PasswordExpired.
      dlg.cboState.SelectedIndex = 2;
			if(dlg.ShowDialog() != DialogResult.OK) 
			{
				dlg.mUser = null;
			}
			dlg.Dispose();
			// mUser is a plain field, so it can still be read after Dispose.
			return dlg.mUser;
		}
		
		public static User ShowChangeDialog(string userName)
		{
			FUserTouch240x320 dlg = new FUserTouch240x320();
			dlg.lblCaption.LocalizedText.Text = "capChangeUser";
			dlg.mDialogType = DialogType.Change;
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.Deactivated"), Convert.ToInt32(UserStates.Deactivated));
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.Active"), Convert.ToInt32(UserStates.Active));
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.Invalidated"), Convert.ToInt32(UserStates.Invalidated));
			dlg.cboState.Items.Add(Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.UserStates.PasswordExpired"), Convert.ToInt32(UserStates.PasswordExpired));

			// Replaces the password field's localized label with a single space and no text group.
			dlg.vinPassword.Label.Text.TextGroup = "";
			dlg.vinPassword.Label.Text.Text = " ";
			dlg.mUser = UserManager.Users[userName];

			// For an unknown name, the dialog is never shown and null is returned.
			if(dlg.mUser != null)
			{
				dlg.vinName.VWItem.EditableValue = dlg.mUser.Name;
				dlg.vinName.Enabled = false;
				dlg.vinFullName.VWItem.EditableValue = dlg.mUser.FullName;
				dlg.vinFullName.Enabled = false;

				// Item tags hold group Names (see InitDialog), so the item is matched on
				// GroupName, and the displayed text is then set from the group's Text.
				foreach(ListItem itm in dlg.cboUserGroups.Items)
				{
					if((string)itm.Tag == dlg.mUser.GroupName)
					{
						itm.Selected = true;
						break;
					}
				}
				dlg.cboUserGroups.Text = dlg.mUser.Group.Text;
			
				// Uses the state's numeric value directly as the list position, so the order of
				// the four Items.Add calls above must match those values.
				dlg.cboState.SelectedIndex = (int) dlg.mUser.State;
			
				if(dlg.ShowDialog() != DialogResult.OK) 
				{
					dlg.mUser = null;
				}
			}
			dlg.Dispose();
			return dlg.mUser;
		}

		void InitDialog()
		{
			foreach(UserGroup grp in UserManager.Groups)
			{
				cboUserGroups.Items.Add(grp.Text, grp.Name);
			}
		}
		
		/// <summary>
		/// Wired to cmdOK.Click in InitializeComponent. In Change mode the properties are written
		/// onto the User object obtained from UserManager.Users before Change is called.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if(this.CheckInput())
			{
				if(this.mDialogType == DialogType.Add)
					mUser = new User();

				mUser.Name = (string) vinName.VWItem.EditableValue;
				mUser.FullName = (string) vinFullName.VWItem.EditableValue;
				// CheckInput has already ensured that SelectedIndex is at least 0.
				mUser.GroupName = (string) cboUserGroups.Items[cboUserGroups.SelectedIndex].Tag;
				// An empty password input becomes "" rather than null.
				mUser.InitialPassword = (string) vinPassword.VWItem.EditableValue ?? "";
				// The tag is a boxed int from Convert.ToInt32; unboxing it to UserStates works
				// because that enum is backed by int.
				mUser.State = (UserStates) cboState.Items[cboState.SelectedIndex].Tag;
				// Resets the deactivation time to the OLE Automation zero value.
				mUser.DeactivationTime = System.DateTime.FromOADate(0);
				
				AddUserSuccess success; 
				switch(this.mDialogType)
				{
					case DialogType.Add:
						success = UserManager.Users.Add (mUser);
						if(success == AddUserSuccess.Succeeded)
						{
							// Setting DialogResult on a modal form closes it and ends ShowDialog
							// with OK.
							this.DialogResult = DialogResult.OK;
						}
						else
						{
								FMessageBox.Show(new ConfigDialogs(), Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.AddUserSuccess."),
                this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						break;
					case DialogType.Change:
						ChangeUserSuccess changesuccess; 

						changesuccess = UserManager.Users.Change(mUser);

						if(changesuccess == ChangeUserSuccess.Succeeded)
						{
							this.DialogResult = DialogResult.OK;
						}
						else
						{
						  FMessageBox.Show(new ConfigDialogs(), Localization.GetText(TextTypes.SystemText, "Dialogs.UserManagement.ChangeUserSuccess."), 
                this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						break;
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// The checks run in order: name, group, password match. The first one that fails shows a
		/// localized warning, moves focus to that input and returns false, so the user is never
		/// written.
		/// </summary>
		private bool CheckInput()
		{
			if(( (string) this.vinName.VWItem.EditableValue ) == "")
			{
				FMessageBox.Show(new ConfigDialogs(), TextTypes.SystemText, "@Dialogs.UserManagement.AddUserSuccess.NoName", 
          this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.vinName.Focus();
				return false;
			}
			if(this.cboUserGroups.SelectedIndex < 0)
			{
				FMessageBox.Show(new ConfigDialogs(), TextTypes.SystemText, "@Dialogs.UserManagement.AddUserSuccess.NoUserGroup", 
          this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.cboUserGroups.Focus();
				return false;
			}
			// object.Equals treats two null values as equal, so leaving both password fields empty
			// passes this check.
			if(!object.Equals(this.vinPassword.VWItem.EditableValue, this.vinRepeatPassword.VWItem.EditableValue))
			{
				FMessageBox.Show(new ConfigDialogs(), TextTypes.SystemText, "@Dialogs.UserManagement.AddUserSuccess.PasswordsNotEqual", 
          this.lblCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.vinRepeatPassword.Focus();
				return false;
			}
			return true;
		}
			
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void cmdOK_Click_1(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}


    /// <summary>
    /// Disposes the designer's component container before the base form releases its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        { 
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
	  	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FUserTouch240x320));
		this.cmdOK = new MelveLor.Forms.CommandButton();
		this.lblState = new MelveLor.Forms.Label();
		this.cboState = new MelveLor.Forms.ComboBox();
		this.vinFullName = new MelveLor.Forms.VarIn();
		this.cboUserGroups = new MelveLor.Forms.ComboBox();
		this.lblUserGroup = new MelveLor.Forms.Label();
		this.vinName = new MelveLor.Forms.VarIn();
		this.cmdClose = new MelveLor.Forms.CommandButton();
		this.lblCaption = new MelveLor.Forms.Label();
		this.tab = new MelveLor.Forms.TabControl();
		this.tpgExtended = new MelveLor.Forms.TabPage();
		this.vinRepeatPassword = new MelveLor.Forms.VarIn();
		this.vinPassword = new MelveLor.Forms.VarIn();
		this.tpgStandard = new MelveLor.Forms.TabPage();
		((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.lblState)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.cboState)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.vinFullName)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.cboUserGroups)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.lblUserGroup)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.vinName)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
		this.tab.SuspendLayout();
		this.tpgExtended.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.vinRepeatPassword)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
		this.tpgStandard.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdOK
		// 
		this.cmdOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.cmdOK.FontClass = "Buttons";
		this.cmdOK.LocalizedText.Text = "cmdOK";
		this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
		this.cmdOK.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.cmdOK.Location = new System.Drawing.Point(162, 2);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(36, 36);
		this.cmdOK.TabIndex = 17;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// lblState
		// 
		this.lblState.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.lblState.Border.Style = BorderStyle.None;
		this.lblState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblState.FontClass = "Labels";
		this.lblState.LocalizedText.Text = "lblState";
		this.lblState.LocalizedText.TextGroup = "Dialogs.UserManagement";
		this.lblState.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.lblState.Location = new System.Drawing.Point(4, 152);
		this.lblState.Name = "lblState";
		this.lblState.Size = new System.Drawing.Size(222, 20);
		this.lblState.TextAlign = ContentAlign.MiddleLeft;
		// 
		// cboState
		// 
		this.cboState.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.cboState.Editable = false;
		this.cboState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.cboState.FontClass = "Inputs";
		this.cboState.Location = new System.Drawing.Point(4, 172);
		this.cboState.Name = "cboState";
		this.cboState.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
		this.cboState.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
		this.cboState.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
		this.cboState.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
		this.cboState.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
		this.cboState.ScrollBarProperties.Width = 20;
		this.cboState.Size = new System.Drawing.Size(222, 40);
		this.cboState.TabIndex = 8;
		// 
		// vinFullName
		// 
		this.vinFullName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.vinFullName.Border.Style = BorderStyle.None;
		this.vinFullName.FocusNext = true;
		this.vinFullName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinFullName.FontClass = "Inputs";
		this.vinFullName.Label.Border.Style = BorderStyle.None;
		this.vinFullName.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinFullName.Label.FontClass = "Labels";
		this.vinFullName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinFullName.Label.SizeRatio = 0.333D;
		this.vinFullName.Label.Text.Text = "lblFullName";
		this.vinFullName.Label.Text.TextGroup = "Dialogs.UserManagement";
		this.vinFullName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.vinFullName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinFullName.Location = new System.Drawing.Point(4, 80);
		this.vinFullName.Name = "vinFullName";
		this.vinFullName.RestoreOnLostFocus = false;
		this.vinFullName.Size = new System.Drawing.Size(222, 60);
		this.vinFullName.TabIndex = 2;
		this.vinFullName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinFullName.Unit.Border.Style = BorderStyle.None;
		this.vinFullName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.vinFullName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinFullName.Unit.SizeRatio = 0.25D;
		this.vinFullName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		((ItemBase)this.vinFullName.VWItem).Name = "__UNLINKED_BSTR";
		// 
		// cboUserGroups
		// 
		this.cboUserGroups.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.cboUserGroups.Editable = false;
		this.cboUserGroups.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.cboUserGroups.FontClass = "Inputs";
		this.cboUserGroups.Location = new System.Drawing.Point(4, 172);
		this.cboUserGroups.Name = "cboUserGroups";
		this.cboUserGroups.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
		this.cboUserGroups.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
		this.cboUserGroups.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
		this.cboUserGroups.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
		this.cboUserGroups.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
		this.cboUserGroups.ScrollBarProperties.Width = 20;
		this.cboUserGroups.Size = new System.Drawing.Size(222, 40);
		this.cboUserGroups.TabIndex = 4;
		// 
		// lblUserGroup
		// 
		this.lblUserGroup.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.lblUserGroup.Border.Style = BorderStyle.None;
		this.lblUserGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblUserGroup.FontClass = "Labels";
		this.lblUserGroup.LocalizedText.Text = "lblUserGroup";
		this.lblUserGroup.LocalizedText.TextGroup = "Dialogs.UserManagement";
		this.lblUserGroup.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.lblUserGroup.Location = new System.Drawing.Point(4, 152);
		this.lblUserGroup.Name = "lblUserGroup";
		this.lblUserGroup.Size = new System.Drawing.Size(222, 20);
		this.lblUserGroup.TextAlign = ContentAlign.MiddleLeft;
		// 
		// vinName
		// 
		this.vinName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.vinName.Border.Style = BorderStyle.None;
		this.vinName.FocusNext = true;
		this.vinName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinName.FontClass = "Inputs";
		this.vinName.Label.Border.Style = BorderStyle.None;
		this.vinName.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinName.Label.FontClass = "Labels";
		this.vinName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinName.Label.SizeRatio = 0.333D;
		this.vinName.Label.Text.Text = "lblName";
		this.vinName.Label.Text.TextGroup = "Dialogs.UserManagement";
		this.vinName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.vinName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinName.Location = new System.Drawing.Point(4, 8);
		this.vinName.Name = "vinName";
		this.vinName.RestoreOnLostFocus = false;
		this.vinName.Size = new System.Drawing.Size(222, 60);
		this.vinName.TabIndex = 1;
		this.vinName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinName.Unit.Border.Style = BorderStyle.None;
		this.vinName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.vinName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinName.Unit.SizeRatio = 0.25D;
		this.vinName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		((ItemBase)this.vinName.VWItem).Name = "__UNLINKED_BSTR";
		// 
		// cmdClose
		// 
		this.cmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Font = new System.Drawing.Font("Marlett", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
		this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
		this.cmdClose.Location = new System.Drawing.Point(202, 2);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(36, 36);
		this.cmdClose.TabIndex = 13;
		this.cmdClose.TabStop = false;
		// 
		// lblCaption
		// 
		this.lblCaption.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
		this.lblCaption.Border.Style = BorderStyle.None;
		this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblCaption.FontClass = "Captions";
		this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.lblCaption.LocalizedText.Text = "capAddUser";
		this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
		this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.lblCaption.Location = new System.Drawing.Point(0, 0);
		this.lblCaption.Name = "lblCaption";
		this.lblCaption.Size = new System.Drawing.Size(241, 40);
		this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
		// 
		// tab
		// 
		this.tab.AllowDrop = true;
		this.tab.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.tab.Controls.Add(this.tpgStandard);
		this.tab.Controls.Add(this.tpgExtended);
		this.tab.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tab.Location = new System.Drawing.Point(4, 48);
		this.tab.Name = "tab";
		this.tab.ScrollButtonSize = 25;
		this.tab.Size = new System.Drawing.Size(234, 260);
		this.tab.TabControlStyle = MelveLor.Forms.TabControlStyle.Normal;
		this.tab.TabIndex = 19;
		this.tab.TabMinSize = new System.Drawing.Size(40, 40);
		this.tab.TabPages.AddRange(new MelveLor.Forms.TabPage[] {
																				 this.tpgStandard,
																				 this.tpgExtended});
		// 
		// tpgExtended
		// 
		this.tpgExtended.Controls.Add(this.vinRepeatPassword);
		this.tpgExtended.Controls.Add(this.vinPassword);
		this.tpgExtended.Controls.Add(this.cboState);
		this.tpgExtended.Controls.Add(this.lblState);
		this.tpgExtended.Location = new System.Drawing.Point(2, 37);
		this.tpgExtended.Name = "tpgExtended";
		this.tpgExtended.Size = new System.Drawing.Size(230, 221);
		this.tpgExtended.Tab.BackColor = System.Drawing.SystemColors.Control;
		this.tpgExtended.Tab.BackColorSelected = System.Drawing.SystemColors.Control;
		this.tpgExtended.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.tpgExtended.Tab.FontClass = "";
		this.tpgExtended.Tab.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tpgExtended.Tab.ForeColorSelected = System.Drawing.SystemColors.ControlText;
		this.tpgExtended.Tab.Image = null;
		this.tpgExtended.Tab.ImageAlign = ContentAlign.MiddleCenter;
		this.tpgExtended.Tab.ImageSelected = null;
		this.tpgExtended.Tab.LocalizedText.Text = "tpgExtended";
		this.tpgExtended.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
		this.tpgExtended.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.tpgExtended.Tab.Size = new System.Drawing.Size(80, 80);
		this.tpgExtended.Tab.TextAlign = ContentAlign.MiddleCenter;
		this.tpgExtended.Tab.TransparentColor = System.Drawing.Color.Black;
		this.tpgExtended.Tab.UseMnemonic = false;
		this.tpgExtended.TabIndex = 3;
		// 
		// vinRepeatPassword
		// 
		this.vinRepeatPassword.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.vinRepeatPassword.Border.Style = BorderStyle.None;
		this.vinRepeatPassword.FocusNext = true;
		this.vinRepeatPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinRepeatPassword.FontClass = "Inputs";
		this.vinRepeatPassword.Label.Border.Style = BorderStyle.None;
		this.vinRepeatPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinRepeatPassword.Label.FontClass = "Labels";
		this.vinRepeatPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinRepeatPassword.Label.SizeRatio = 0.333D;
		this.vinRepeatPassword.Label.Text.Text = "lblRepeatPassword";
		this.vinRepeatPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
		this.vinRepeatPassword.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.vinRepeatPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinRepeatPassword.Location = new System.Drawing.Point(4, 80);
		this.vinRepeatPassword.Name = "vinRepeatPassword";
		this.vinRepeatPassword.PasswordChar = '•';
		this.vinRepeatPassword.RestoreOnLostFocus = false;
		this.vinRepeatPassword.Size = new System.Drawing.Size(222, 60);
		this.vinRepeatPassword.TabIndex = 19;
		this.vinRepeatPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinRepeatPassword.Unit.Border.Style = BorderStyle.None;
		this.vinRepeatPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.vinRepeatPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinRepeatPassword.Unit.SizeRatio = 0.25D;
		this.vinRepeatPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		((ItemBase)this.vinRepeatPassword.VWItem).Name = "__UNLINKED_BSTR";
		// 
		// vinPassword
		// 
		this.vinPassword.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		this.vinPassword.Border.Style = BorderStyle.None;
		this.vinPassword.FocusNext = true;
		this.vinPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinPassword.FontClass = "Inputs";
		this.vinPassword.Label.Border.Style = BorderStyle.None;
		this.vinPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.vinPassword.Label.FontClass = "Labels";
		this.vinPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinPassword.Label.SizeRatio = 0.333D;
		this.vinPassword.Label.Text.Text = "lblPassword";
		this.vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
		this.vinPassword.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.vinPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinPassword.Location = new System.Drawing.Point(4, 8);
		this.vinPassword.Name = "vinPassword";
		this.vinPassword.PasswordChar = '•';
		this.vinPassword.RestoreOnLostFocus = false;
		this.vinPassword.Size = new System.Drawing.Size(222, 60);
		this.vinPassword.TabIndex = 18;
		this.vinPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.vinPassword.Unit.Border.Style = BorderStyle.None;
		this.vinPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.vinPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vinPassword.Unit.SizeRatio = 0.25D;
		this.vinPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		((ItemBase)this.vinPassword.VWItem).Name = "__UNLINKED_BSTR";
		// 
		// tpgStandard
		// 
		this.tpgStandard.Controls.Add(this.vinName);
		this.tpgStandard.Controls.Add(this.vinFullName);
		this.tpgStandard.Controls.Add(this.lblUserGroup);
		this.tpgStandard.Controls.Add(this.cboUserGroups);
		this.tpgStandard.Location = new System.Drawing.Point(2, 37);
		this.tpgStandard.Name = "tpgStandard";
		this.tpgStandard.Size = new System.Drawing.Size(230, 221);
		this.tpgStandard.Tab.BackColor = System.Drawing.SystemColors.Control;
		this.tpgStandard.Tab.BackColorSelected = System.Drawing.SystemColors.Control;
		this.tpgStandard.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		this.tpgStandard.Tab.FontClass = "";
		this.tpgStandard.Tab.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tpgStandard.Tab.ForeColorSelected = System.Drawing.SystemColors.ControlText;
		this.tpgStandard.Tab.Image = null;
		this.tpgStandard.Tab.ImageAlign = ContentAlign.MiddleCenter;
		this.tpgStandard.Tab.ImageSelected = null;
		this.tpgStandard.Tab.LocalizedText.Text = "tpgStandard";
		this.tpgStandard.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
		this.tpgStandard.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.SystemText;
		this.tpgStandard.Tab.Size = new System.Drawing.Size(80, 40);
		this.tpgStandard.Tab.TextAlign = ContentAlign.MiddleCenter;
		this.tpgStandard.Tab.TransparentColor = System.Drawing.Color.Black;
		this.tpgStandard.Tab.UseMnemonic = false;
		this.tpgStandard.TabIndex = 2;
		// 
		// FUserTouch240x320
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(240, 320);
		this.ControlBox = false;
		this.Controls.Add(this.tab);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.lblCaption);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FUserTouch240x320";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.lblState)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.cboState)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.vinFullName)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.cboUserGroups)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.lblUserGroup)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.vinName)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
		this.tab.ResumeLayout(false);
		this.tpgExtended.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.vinRepeatPassword)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
		this.tpgStandard.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
  }
}
