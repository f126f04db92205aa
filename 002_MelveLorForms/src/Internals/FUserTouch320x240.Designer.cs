namespace MelveLor.Forms.Internals
{
	public class FUserTouch320x240 : System.Windows.Forms.Form
	{
		private MelveLor.UserManagement.User mUser;

		private FUserTouch320x240.DialogType mDialogType;

		private System.ComponentModel.IContainer components;
		private MelveLor.Forms.CommandButton cmdOK;
		private MelveLor.Forms.VarIn vinFullName;
		private MelveLor.Forms.ComboBox cboUserGroups;
		private MelveLor.Forms.Label lblUserGroup;
		private MelveLor.Forms.Label lblState;
		private MelveLor.Forms.VarIn vinName;
		private MelveLor.Forms.ComboBox cboState;
		private MelveLor.Forms.CommandButton cmdClose;
		private MelveLor.Forms.Label lblCaption;
		private MelveLor.Forms.TabControl tab;
		private MelveLor.Forms.TabPage tpgStandard;
		private MelveLor.Forms.TabPage tpgExtended;
		private MelveLor.Forms.VarIn vinRepeatPassword;
		private MelveLor.Forms.VarIn vinPassword;

		private enum DialogType
		{
			Add,
			Change
		}

		public FUserTouch320x240()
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
			InitDialog();
		}

		public static MelveLor.UserManagement.User ShowAddDialog()
		{
			FUserTouch320x240 uc = new FUserTouch320x240();
			uc.lblCaption.LocalizedText.Text = "capAddUser";
			uc.mDialogType = FUserTouch320x240.DialogType.Add;
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.Deactivated"), MelveLor.UserManagement.UserStates.Deactivated);
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.Active"), MelveLor.UserManagement.UserStates.Active);
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.PasswordExpired"), MelveLor.UserManagement.UserStates.PasswordExpired);
			uc.cboState.SelectedIndex = 2;
			if (uc.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				uc.mUser = null;

			uc.Dispose();

			return uc.mUser;
		}

		public static MelveLor.UserManagement.User ShowChangeDialog(string userName)
		{
			FUserTouch320x240 uc = new FUserTouch320x240();

			uc.lblCaption.LocalizedText.Text = "capChangeUser";
			uc.mDialogType = FUserTouch320x240.DialogType.Change;
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.Deactivated"), MelveLor.UserManagement.UserStates.Deactivated);
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.Active"), MelveLor.UserManagement.UserStates.Active);
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.Invalidated"), MelveLor.UserManagement.UserStates.Invalidated);
			uc.cboState.Items.Add(MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.UserStates.PasswordExpired"), MelveLor.UserManagement.UserStates.PasswordExpired);

			uc.vinPassword.Label.Text.TextGroup = "";
			uc.vinPassword.Label.Text.Text = " ";

			uc.mUser = MelveLor.UserManagement.UserManager.Users[userName];
			if (uc.mUser != null)
			{
				uc.vinName.VWItem.EditableValue = uc.mUser.Name;
				uc.vinName.Enabled = false;
				uc.vinFullName.VWItem.EditableValue = uc.mUser.FullName;
				uc.vinFullName.Enabled = false;
				foreach (MelveLor.Forms.ListItem li in uc.cboUserGroups.Items)
				{
					if ((string)li.Tag == uc.mUser.GroupName)
					{
						li.Selected = true;
						break;
					}
				}

				uc.cboUserGroups.Text = uc.mUser.Group.Text;

				uc.cboState.SelectedIndex = (int)uc.mUser.State;
				
				if (uc.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					uc.mUser = null;
			}

			uc.Dispose();

			return uc.mUser;
		}

		private void InitDialog()
		{
			foreach (MelveLor.UserManagement.UserGroup grp in MelveLor.UserManagement.UserManager.Groups)
			{
				this.cboUserGroups.Items.Add(grp.Text, grp.Name);
			}
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (this.CheckInput())
			{

				if (mDialogType == DialogType.Add)
				{
					this.mUser = new MelveLor.UserManagement.User();
				}

				this.mUser.Name = (string)this.vinName.VWItem.EditableValue;
				this.mUser.FullName = (string)this.vinFullName.VWItem.EditableValue;
				this.mUser.GroupName = (string)this.cboUserGroups.Items[this.cboUserGroups.SelectedIndex].Tag;
				this.mUser.InitialPassword = (string)this.vinPassword.VWItem.EditableValue ?? "";
				this.mUser.State = (MelveLor.UserManagement.UserStates)this.cboState.Items[this.cboState.SelectedIndex].Tag;
				this.mUser.DeactivationTime = System.DateTime.FromOADate(0);

				switch (mDialogType)
				{
					case DialogType.Add:
						MelveLor.UserManagement.AddUserSuccess addSuccess;
						addSuccess = MelveLor.UserManagement.UserManager.Users.Add(mUser);
						if (addSuccess == MelveLor.UserManagement.AddUserSuccess.Succeeded)
						{
							this.DialogResult = System.Windows.Forms.DialogResult.OK;
						}
						else
						{
							FMessageBox.Show(new ConfigDialogs(),
												MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.AddUserSuccess."),
												this.lblCaption.Text,
												System.Windows.Forms.MessageBoxButtons.OK,
												System.Windows.Forms.MessageBoxIcon.Warning);
						}

						break;

					case DialogType.Change:
						MelveLor.UserManagement.ChangeUserSuccess changeSucess;
						changeSucess = MelveLor.UserManagement.UserManager.Users.Change(mUser);
						if (changeSucess == MelveLor.UserManagement.ChangeUserSuccess.Succeeded)
						{
							this.DialogResult = System.Windows.Forms.DialogResult.OK;
						}
						else
						{
							FMessageBox.Show(new ConfigDialogs(),
												MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Constant, "Dialogs.UserManagement.ChangeUserSuccess."),
												this.lblCaption.Text,
												System.Windows.Forms.MessageBoxButtons.OK,
												System.Windows.Forms.MessageBoxIcon.Warning);
						}

						break;
				}
			}
		}

		private bool CheckInput()
		{
			if ((string)this.vinName.VWItem.EditableValue == "")
			{
				FMessageBox.Show(new ConfigDialogs(),
									MelveLor.LanguageSwitching.TextTypes.Constant,
									"@Dialogs.UserManagement.AddUserSuccess.NoName",
									this.lblCaption.Text,
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Warning);
				this.vinName.Focus();
				return false;
			}

			if (this.cboUserGroups.SelectedIndex < 0)
			{
				FMessageBox.Show(new ConfigDialogs(),
									MelveLor.LanguageSwitching.TextTypes.Constant,
									"@Dialogs.UserManagement.AddUserSuccess.NoUserGroup",
									this.lblCaption.Text,
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Warning);
				this.cboUserGroups.Focus();
				return false;
			}

			if (!object.Equals((object)this.vinPassword.VWItem.EditableValue, (object)this.vinRepeatPassword.VWItem.EditableValue))
			{
				FMessageBox.Show(new ConfigDialogs(),
									MelveLor.LanguageSwitching.TextTypes.Constant,
									"@Dialogs.UserManagement.AddUserSuccess.PasswordsNotEqual",
									this.lblCaption.Text,
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Warning);
				this.vinRepeatPassword.Focus();
				return false;
			}
			return true;
		}

		private void cmdOK_Click_1(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelveLor.Forms.Internals.FUserTouch320x240));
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
			this.tpgStandard = new MelveLor.Forms.TabPage();
			this.tpgExtended = new MelveLor.Forms.TabPage();
			this.vinRepeatPassword = new MelveLor.Forms.VarIn();
			this.vinPassword = new MelveLor.Forms.VarIn();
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
			this.tpgStandard.SuspendLayout();
			this.tpgExtended.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOK.FontClass = "Buttons";
			this.cmdOK.LocalizedText.Text = "cmdOK";
			this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmdOK.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.cmdOK.Location = new System.Drawing.Point(242, 2);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(36, 36);
			this.cmdOK.TabIndex = 17;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblState
			// 
			this.lblState.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblState.FontClass = "Labels";
			this.lblState.LocalizedText.Text = "lblState";
			this.lblState.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblState.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.lblState.Location = new System.Drawing.Point(2, 104);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(90, 40);
			this.lblState.TextAlign = MelveLor.Forms.ContentAlign.MiddleRight;
			// 
			// cboState
			// 
			this.cboState.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.cboState.Editable = false;
			this.cboState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboState.FontClass = "Inputs";
			this.cboState.Location = new System.Drawing.Point(95, 103);
			this.cboState.Name = "cboState";
			this.cboState.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
			this.cboState.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
			this.cboState.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
			this.cboState.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
			this.cboState.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
			this.cboState.ScrollBarProperties.Width = 20;
			this.cboState.Size = new System.Drawing.Size(214, 40);
			this.cboState.TabIndex = 8;
			// 
			// vinFullName
			// 
			this.vinFullName.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.vinFullName.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinFullName.FocusNext = true;
			this.vinFullName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinFullName.FontClass = "Inputs";
			this.vinFullName.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinFullName.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinFullName.Label.FontClass = "Labels";
			this.vinFullName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinFullName.Label.SizeRatio = 0.295;
			this.vinFullName.Label.Text.Text = "lblFullName";
			this.vinFullName.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinFullName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.vinFullName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinFullName.Location = new System.Drawing.Point(4, 56);
			this.vinFullName.Name = "vinFullName";
			this.vinFullName.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinFullName.RestoreOnLostFocus = false;
			this.vinFullName.Size = new System.Drawing.Size(302, 40);
			this.vinFullName.TabIndex = 2;
			this.vinFullName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinFullName.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinFullName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinFullName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinFullName.Unit.SizeRatio = 0.25;
			this.vinFullName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((MelveLor.Internals.DataAccess.ItemBase)this.vinFullName.VWItem).Name = "__UNLINKED_BSTR";
			// 
			// cboUserGroups
			// 
			this.cboUserGroups.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.cboUserGroups.Editable = false;
			this.cboUserGroups.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboUserGroups.FontClass = "Inputs";
			this.cboUserGroups.Location = new System.Drawing.Point(95, 103);
			this.cboUserGroups.Name = "cboUserGroups";
			this.cboUserGroups.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
			this.cboUserGroups.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
			this.cboUserGroups.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
			this.cboUserGroups.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
			this.cboUserGroups.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
			this.cboUserGroups.ScrollBarProperties.Width = 20;
			this.cboUserGroups.Size = new System.Drawing.Size(214, 40);
			this.cboUserGroups.TabIndex = 4;
			// 
			// lblUserGroup
			// 
			this.lblUserGroup.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblUserGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUserGroup.FontClass = "Labels";
			this.lblUserGroup.LocalizedText.Text = "lblUserGroup";
			this.lblUserGroup.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblUserGroup.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.lblUserGroup.Location = new System.Drawing.Point(4, 104);
			this.lblUserGroup.Name = "lblUserGroup";
			this.lblUserGroup.Size = new System.Drawing.Size(88, 40);
			this.lblUserGroup.TextAlign = MelveLor.Forms.ContentAlign.MiddleRight;
			// 
			// vinName
			// 
			this.vinName.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.vinName.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinName.FocusNext = true;
			this.vinName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinName.FontClass = "Inputs";
			this.vinName.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinName.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinName.Label.FontClass = "Labels";
			this.vinName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinName.Label.SizeRatio = 0.295;
			this.vinName.Label.Text.Text = "lblName";
			this.vinName.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.vinName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinName.Location = new System.Drawing.Point(4, 8);
			this.vinName.Name = "vinName";
			this.vinName.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinName.RestoreOnLostFocus = false;
			this.vinName.Size = new System.Drawing.Size(302, 40);
			this.vinName.TabIndex = 1;
			this.vinName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinName.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinName.Unit.SizeRatio = 0.25;
			this.vinName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((MelveLor.Internals.DataAccess.ItemBase)this.vinName.VWItem).Name = "__UNLINKED_BSTR";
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
			this.cmdClose.TabIndex = 13;
			this.cmdClose.TabStop = false;
			// 
			// lblCaption
			// 
			this.lblCaption.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCaption.FontClass = "Captions";
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblCaption.LocalizedText.Text = "capAddUser";
			this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(321, 40);
			this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			// 
			// tab
			// 
			this.tab.AllowDrop = true;
			this.tab.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.tab.Controls.Add(this.tpgExtended);
			this.tab.Controls.Add(this.tpgStandard);
			this.tab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tab.Location = new System.Drawing.Point(4, 44);
			this.tab.Name = "tab";
			this.tab.ScrollButtonSize = 25;
			this.tab.Size = new System.Drawing.Size(314, 188);
			this.tab.TabControlStyle = MelveLor.Forms.TabControlStyle.Normal;
			this.tab.TabIndex = 19;
			this.tab.TabMinSize = new System.Drawing.Size(40, 40);
			this.tab.TabPages.AddRange(
				new MelveLor.Forms.TabPage[]
				{this.tpgStandard,
				this.tpgExtended
				});
			// 
			// tpgStandard
			// 
			this.tpgStandard.Controls.Add(this.vinName);
			this.tpgStandard.Controls.Add(this.vinFullName);
			this.tpgStandard.Controls.Add(this.lblUserGroup);
			this.tpgStandard.Controls.Add(this.cboUserGroups);
			this.tpgStandard.Location = new System.Drawing.Point(2, 37);
			this.tpgStandard.Name = "tpgStandard";
			this.tpgStandard.Size = new System.Drawing.Size(310, 149);
			this.tpgStandard.Tab.BackColor = System.Drawing.SystemColors.Control;
			this.tpgStandard.Tab.BackColorSelected = System.Drawing.SystemColors.Control;
			this.tpgStandard.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tpgStandard.Tab.FontClass = "";
			this.tpgStandard.Tab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpgStandard.Tab.ForeColorSelected = System.Drawing.SystemColors.ControlText;
			this.tpgStandard.Tab.Image = null;
			this.tpgStandard.Tab.ImageAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tpgStandard.Tab.ImageSelected = null;
			this.tpgStandard.Tab.LocalizedText.Text = "tpgStandard";
			this.tpgStandard.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.tpgStandard.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.tpgStandard.Tab.Size = new System.Drawing.Size(80, 40);
			this.tpgStandard.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tpgStandard.Tab.TransparentColor = System.Drawing.Color.Black;
			this.tpgStandard.Tab.UseMnemonic = false;
			this.tpgStandard.TabIndex = 2;
			// 
			// tpgExtended
			// 
			this.tpgExtended.Controls.Add(this.vinRepeatPassword);
			this.tpgExtended.Controls.Add(this.vinPassword);
			this.tpgExtended.Controls.Add(this.cboState);
			this.tpgExtended.Controls.Add(this.lblState);
			this.tpgExtended.Location = new System.Drawing.Point(2, 37);
			this.tpgExtended.Name = "tpgExtended";
			this.tpgExtended.Size = new System.Drawing.Size(310, 149);
			this.tpgExtended.Tab.BackColor = System.Drawing.SystemColors.Control;
			this.tpgExtended.Tab.BackColorSelected = System.Drawing.SystemColors.Control;
			this.tpgExtended.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.tpgExtended.Tab.FontClass = "";
			this.tpgExtended.Tab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpgExtended.Tab.ForeColorSelected = System.Drawing.SystemColors.ControlText;
			this.tpgExtended.Tab.Image = null;
			this.tpgExtended.Tab.ImageAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tpgExtended.Tab.ImageSelected = null;
			this.tpgExtended.Tab.LocalizedText.Text = "tpgExtended";
			this.tpgExtended.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.tpgExtended.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.tpgExtended.Tab.Size = new System.Drawing.Size(80, 80);
			this.tpgExtended.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tpgExtended.Tab.TransparentColor = System.Drawing.Color.Black;
			this.tpgExtended.Tab.UseMnemonic = false;
			this.tpgExtended.TabIndex = 3;
			// 
			// vinRepeatPassword
			// 
			this.vinRepeatPassword.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.vinRepeatPassword.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinRepeatPassword.FocusNext = true;
			this.vinRepeatPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinRepeatPassword.FontClass = "Inputs";
			this.vinRepeatPassword.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinRepeatPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinRepeatPassword.Label.FontClass = "Labels";
			this.vinRepeatPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinRepeatPassword.Label.SizeRatio = 0.295;
			this.vinRepeatPassword.Label.Text.Text = "lblRepeatPassword";
			this.vinRepeatPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinRepeatPassword.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.vinRepeatPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinRepeatPassword.Location = new System.Drawing.Point(4, 56);
			this.vinRepeatPassword.Name = "vinRepeatPassword";
			this.vinRepeatPassword.PasswordChar = '•';
			this.vinRepeatPassword.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinRepeatPassword.RestoreOnLostFocus = false;
			this.vinRepeatPassword.Size = new System.Drawing.Size(302, 40);
			this.vinRepeatPassword.TabIndex = 19;
			this.vinRepeatPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinRepeatPassword.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinRepeatPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinRepeatPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinRepeatPassword.Unit.SizeRatio = 0.25;
			this.vinRepeatPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((MelveLor.Internals.DataAccess.ItemBase)this.vinRepeatPassword.VWItem).Name = "__UNLINKED_BSTR";
			// 
			// vinPassword
			// 
			this.vinPassword.Anchor =
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
				 | System.Windows.Forms.AnchorStyles.Right;
			this.vinPassword.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinPassword.FocusNext = true;
			this.vinPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinPassword.FontClass = "Inputs";
			this.vinPassword.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinPassword.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vinPassword.Label.FontClass = "Labels";
			this.vinPassword.Label.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinPassword.Label.SizeRatio = 0.295;
			this.vinPassword.Label.Text.Text = "lblPassword";
			this.vinPassword.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinPassword.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Constant;
			this.vinPassword.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.vinPassword.Location = new System.Drawing.Point(4, 8);
			this.vinPassword.Name = "vinPassword";
			this.vinPassword.PasswordChar = '•';
			this.vinPassword.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinPassword.RestoreOnLostFocus = false;
			this.vinPassword.Size = new System.Drawing.Size(302, 40);
			this.vinPassword.TabIndex = 18;
			this.vinPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.vinPassword.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinPassword.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.vinPassword.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vinPassword.Unit.SizeRatio = 0.25;
			this.vinPassword.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((MelveLor.Internals.DataAccess.ItemBase)this.vinPassword.VWItem).Name = "__UNLINKED_BSTR";
			// 
			// FUserTouch320x240
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.Controls.Add(this.tab);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FUserTouch320x240";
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
			this.tpgStandard.ResumeLayout(false);
			this.tpgExtended.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vinRepeatPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinPassword)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
