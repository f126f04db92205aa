/*
 * Shows a borderless modal dialog for creating a user group or editing an existing one, and hands
 * the result back to the caller. ShowAddDialog or ShowChangeDialog builds an instance, records the
 * mode, the dialog configuration and the group in fields, then calls Initialize. Initialize
 * creates every control, sizes it against the primary screen and picks either a two-page tabbed
 * layout or a single group box. When OK is clicked, cmdOK_Click runs CheckInput, writes the inputs
 * into mUserGroup and submits it through UserManager.Groups.Add or Change, closing the form only
 * on success. The static method returns mUserGroup when the dialog ended with OK and null
 * otherwise, and the caption label's mouse handlers let the user drag the frameless window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelveLor.UserManagement;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Instances are only usable after Initialize has run, which the static Show methods do; until
  /// then every control field is null.
  /// </summary>
  internal class FUserGroup : Form
  {
    /// <summary>
    /// Pointer offset inside the caption label at the start of a drag; -1 in mX means no drag is
    /// active, which lblCaption_MouseMove checks before moving the form.
    /// </summary>
    private int mX = -1;
    private int mY = -1;
    /// <summary>
    /// Group being added or edited, and also the dialog's result: null in add mode until
    /// cmdOK_Click creates it, the looked-up group in change mode, and reset to null by the Show
    /// methods when the dialog does not end with OK.
    /// </summary>
    private UserGroup mUserGroup;
    /// <summary>
    /// Decides in cmdOK_Click whether a new group is created and passed to Add, or the existing one
    /// is updated and passed to Change.
    /// </summary>
    private DialogType mDialogType;
    /// <summary>
    /// Kept for the message boxes shown when input is rejected or saving fails.
    /// </summary>
    private ConfigDialogs mDialogConfig;

      #region Controls
    
    private MelveLor.Forms.GroupBox grpBorder;
		private MelveLor.Forms.ListView lvwRights;
		private MelveLor.Forms.VarIn vinComment;
		private MelveLor.Forms.VarIn vinName;
		private MelveLor.Forms.CheckBox chkUsersRemovable;
		private MelveLor.Forms.VarIn vinMaxFailedLogOns;
		private MelveLor.Forms.VarIn vinRenewPasswordInterval;
		private MelveLor.Forms.VarIn vinAutoLogOffTime;
		private MelveLor.Forms.CommandButton cmdOK;
		private MelveLor.Forms.CommandButton cmdCancel;
		private MelveLor.Forms.Label lblCaption;
    private MelveLor.Forms.TabControl tabControl1;
    private MelveLor.Forms.TabPage tabPage1;
    private MelveLor.Forms.TabPage tabPage2;
    private VarIn vinAuthorizationLevel;
    private CommandButton cmdClose2;
    private GroupBox grp;

		#endregion
    
    /// <summary>
    /// Creates no controls; Initialize must follow before the form is shown or any control field is
    /// touched.
    /// </summary>
    internal FUserGroup()
		{}

    protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
    }
    #region Designer

    /// <summary>
    /// Builds the whole form for one configuration: creates the controls, applies fixed properties,
    /// measures them, positions them in one of two layouts depending on whether a single column
    /// fits the primary screen height, and finally fills the rights list. Each control's properties
    /// must be set and the control passed to DialogsHelper.ResizeControl before the measuring code
    /// reads Width and Height, so the order of the sections matters.
    /// </summary>
    private void Initialize(ConfigDialogs config)
		{
      this.grpBorder = new MelveLor.Forms.GroupBox();
      this.cmdOK = new MelveLor.Forms.CommandButton();
      this.cmdCancel = new MelveLor.Forms.CommandButton();
      this.cmdClose2 = new MelveLor.Forms.CommandButton();
      this.lblCaption = new MelveLor.Forms.Label();
      this.tabControl1 = new MelveLor.Forms.TabControl();
      this.tabPage1 = new MelveLor.Forms.TabPage();
      this.vinAuthorizationLevel = new MelveLor.Forms.VarIn();
      this.vinName = new MelveLor.Forms.VarIn();
      this.lvwRights = new MelveLor.Forms.ListView();
      this.tabPage2 = new MelveLor.Forms.TabPage();
      this.vinMaxFailedLogOns = new MelveLor.Forms.VarIn();
      this.chkUsersRemovable = new MelveLor.Forms.CheckBox();
      this.vinAutoLogOffTime = new MelveLor.Forms.VarIn();
      this.vinComment = new MelveLor.Forms.VarIn();
      this.vinRenewPasswordInterval = new MelveLor.Forms.VarIn();
      this.grp = new MelveLor.Forms.GroupBox();
      ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinAuthorizationLevel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lvwRights)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinMaxFailedLogOns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUsersRemovable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinAutoLogOffTime)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinComment)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinRenewPasswordInterval)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
      // All controls were put into BeginInit above and get EndInit only at the very end, after
      // layout and the rights rows are in place. grpBorder holds every visible control and becomes
      // the only direct child of the form.
      this.grpBorder.Border.Style = MelveLor.Forms.BorderStyle.ButtonUp;
      this.grpBorder.Controls.Add(this.tabControl1);
      this.grpBorder.Controls.Add(this.grp);
      this.grpBorder.Controls.Add(this.cmdOK);
      this.grpBorder.Controls.Add(this.cmdCancel);
      this.grpBorder.Controls.Add(this.cmdClose2);
      this.grpBorder.Controls.Add(this.lblCaption);
      this.grpBorder.ForeColor = System.Drawing.SystemColors.ControlText;
      this.grpBorder.Location = new System.Drawing.Point(0, 0);
      // 
      // cmdOK
      // 
      this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.None;
      // cmdOK keeps DialogResult None, so clicking it doesn't close the form by itself;
      // cmdOK_Click sets DialogResult.OK and closes only after a successful save.
      this.cmdOK.LocalizedText.Text = "cmdOK";
      this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdOK.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
      // Each control goes through DialogsHelper.ResizeControl with the same config right after its
      // own properties, before the layout code further down reads its size.
      DialogsHelper.ResizeControl(this.cmdOK, config);
      // 
      // cmdCancel
      // 
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      // cmdCancel and cmdClose2 carry DialogResult.Cancel, so either ends ShowDialog with Cancel
      // and the Show methods then return null.
      this.cmdCancel.LocalizedText.Text = "cmdCancel";
      this.cmdCancel.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdCancel.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      DialogsHelper.ResizeControl(this.cmdCancel, config);
      // 
      // cmdClose2
      // 
      this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      // Text-only close button; its size and place are set after layout, from the caption height
      // and the final outer width.
      this.cmdClose2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.cmdClose2.LocalizedText.Text = "x";
      DialogsHelper.ResizeControl(this.cmdClose2, config);
      // 
      // lblCaption
      // 
      this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.lblCaption.LocalizedText.Text = "capAddUserGroup";
      this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
      // These handlers on the caption take over the title bar's dragging, since
      // FormBorderStyle.None removes the system frame.
      this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
      this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
      this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);
      DialogsHelper.ResizeControl(this.lblCaption, config);
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.FocusRect = true;
      this.tabControl1.SelectedIndex = 1;
      // The 42-pixel tab height is subtracted when budgeting the rights list height and added back
      // when sizing the tabbed layout.
      this.tabControl1.TabMinSize = new System.Drawing.Size(100, 42);
      this.tabControl1.TabPadding = 0;
      this.tabControl1.TabPages.AddRange(new MelveLor.Forms.TabPage[] {
            this.tabPage1,
            this.tabPage2});
      this.tabControl1.TabPosition = MelveLor.Forms.TabPositions.Top;
      this.tabControl1.TabReactivationMode = MelveLor.Forms.TabReactivationModes.NoSelection;
      DialogsHelper.ResizeControl(this.tabControl1, config);
      // 
      // tabPage1
      // 
      // 
      // tabPage1.Tab
      // 
      this.tabPage1.Tab.LocalizedText.Text = "tpgStandard";
      this.tabPage1.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.tabPage1.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.tabPage1.Tab.Size = new System.Drawing.Size(100, 80);
      this.tabPage1.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
      this.tabPage1.Tab.UseMnemonic = false;
      // 
      // tabPage2
      // 
      // 
      // tabPage2.Tab
      // 
      this.tabPage2.Tab.LocalizedText.Text = "tpgExtended";
      this.tabPage2.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.tabPage2.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.tabPage2.Tab.Size = new System.Drawing.Size(100, 80);
      this.tabPage2.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
      this.tabPage2.Tab.UseMnemonic = false;
      // 
      // vinAuthorizationLevel
      // 
      this.vinAuthorizationLevel.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinAuthorizationLevel.FocusNext = true;
      this.vinAuthorizationLevel.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinAuthorizationLevel.Label.Text.Text = "vinAuthorizationLevel";
      this.vinAuthorizationLevel.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinAuthorizationLevel.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinAuthorizationLevel.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinAuthorizationLevel.Padding = 0;
      this.vinAuthorizationLevel.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinAuthorizationLevel.RestoreOnLostFocus = false;
      this.vinAuthorizationLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      // Only shown in the level-based authorization system; the rights list takes its place
      // otherwise, and the same test picks the branches in layout, loading and saving.
      this.vinAuthorizationLevel.Visible = UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level;
      this.vinAuthorizationLevel.VWItem.Name = "__UNLINKED_UI4";
      DialogsHelper.ResizeControl(this.vinAuthorizationLevel, config);
      // 
      // vinName
      // 
      this.vinName.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinName.FocusNext = true;
      this.vinName.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinName.Label.Text.Text = "lblName";
      this.vinName.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinName.Padding = 0;
      this.vinName.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinName.RestoreOnLostFocus = false;
      this.vinName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinName.VWItem.Name = "__UNLINKED_BSTR";
      DialogsHelper.ResizeControl(this.vinName, config);
      // 
      // lvwRights
      // 
      this.lvwRights.BackColorItemEven = System.Drawing.SystemColors.Info;
      this.lvwRights.BackColorItemOdd = System.Drawing.SystemColors.Window;
      this.lvwRights.BackColorSelected = System.Drawing.SystemColors.Highlight;
      // The checkbox column is keyed "Selected" and the text column "Name"; these keys are used
      // for the column widths below, for ticking a group's rights in ShowChangeDialog and for
      // reading them back in SelectedRigts.
      this.lvwRights.Columns.AddRange(new MelveLor.Forms.Internals.ListViewBaseColumn[] {
            new MelveLor.Forms.ListViewCheckBoxColumn("", "", MelveLor.LanguageSwitching.TextTypes.Specific, "Selected", 40, System.Windows.Forms.HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.CheckBox, true, true, ((short)(36)), true),
            new MelveLor.Forms.ListViewTextColumn("hdrRights", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Resource, "Name", 352, System.Windows.Forms.HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.Text, true, true)});
      this.lvwRights.ForeColorItemEven = System.Drawing.SystemColors.InfoText;
      this.lvwRights.ForeColorItemOdd = System.Drawing.SystemColors.WindowText;
      this.lvwRights.ForeColorSelected = System.Drawing.SystemColors.HighlightText;
      this.lvwRights.ItemAutoHeight = true;
      this.lvwRights.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
      this.lvwRights.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
      this.lvwRights.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
      this.lvwRights.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
      this.lvwRights.ScrollBarProperties.ShowEndButtons = true;
      this.lvwRights.ScrollBarProperties.ShowPageButtons = true;
      this.lvwRights.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
      this.lvwRights.SuspendResize = false;
      DialogsHelper.ResizeControl(this.lvwRights, config);
      // 
      // vinMaxFailedLogOns
      // 
      this.vinMaxFailedLogOns.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinMaxFailedLogOns.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinMaxFailedLogOns.Label.Text.Text = "lblMaxFailedLogOns";
      this.vinMaxFailedLogOns.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinMaxFailedLogOns.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinMaxFailedLogOns.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinMaxFailedLogOns.LimitCheck = MelveLor.Forms.LimitCheckMode.OnInput;
      // The upper limit equals Int32.MaxValue, the largest value the cast to int in cmdOK_Click
      // can hold.
      this.vinMaxFailedLogOns.LimitMax.Value = 2147483647D;
      this.vinMaxFailedLogOns.Padding = 0;
      this.vinMaxFailedLogOns.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinMaxFailedLogOns.RestoreOnLostFocus = false;
      this.vinMaxFailedLogOns.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
      // The unit text is a single non-breaking space, so nothing visible follows the number.
      this.vinMaxFailedLogOns.Unit.Text.Text = "\x00a0";
      this.vinMaxFailedLogOns.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinMaxFailedLogOns.VWItem.Name = "__UNLINKED_I4";
      // Visibility follows the per-dialog configuration flag; the same flag decides whether this
      // input adds height in iFormRequiredHeight and in the stacking of the tabbed layout.
      this.vinMaxFailedLogOns.Visible = config.m_ConfigUserGroupDialog.InputMaxFailedLogOns;
      DialogsHelper.ResizeControl(this.vinMaxFailedLogOns, config);
      // 
      // chkUsersRemovable
      // 
      this.chkUsersRemovable.CheckAlign = MelveLor.Forms.CheckAlignment.Right;
      this.chkUsersRemovable.LocalizedText.Text = "chkUsersRemovable";
      this.chkUsersRemovable.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.chkUsersRemovable.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.chkUsersRemovable.TextAlign = MelveLor.Forms.ContentAlign.MiddleRight;
      this.chkUsersRemovable.VWItem.Name = "__UNLINKED_BOOL";
      this.chkUsersRemovable.Visible = config.m_ConfigUserGroupDialog.InputUsersRemovable;
      DialogsHelper.ResizeControl(this.chkUsersRemovable, config);
      // 
      // vinAutoLogOffTime
      // 
      this.vinAutoLogOffTime.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinAutoLogOffTime.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinAutoLogOffTime.Label.Text.Text = "lblAutoLogOffTime";
      this.vinAutoLogOffTime.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinAutoLogOffTime.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinAutoLogOffTime.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinAutoLogOffTime.LimitCheck = MelveLor.Forms.LimitCheckMode.OnInput;
      this.vinAutoLogOffTime.LimitMax.Value = 2147483647D;
      this.vinAutoLogOffTime.Padding = 0;
      this.vinAutoLogOffTime.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinAutoLogOffTime.RestoreOnLostFocus = false;
      this.vinAutoLogOffTime.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
      // The unit caption is a fixed string, not set through TextGroup and TextType like the
      // labels.
      this.vinAutoLogOffTime.Unit.Text.Text = "Minuten";
      this.vinAutoLogOffTime.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinAutoLogOffTime.VWItem.Name = "__UNLINKED_I4";
      this.vinAutoLogOffTime.Visible = config.m_ConfigUserGroupDialog.InputAutoLogOffTime;
      DialogsHelper.ResizeControl(this.vinAutoLogOffTime, config);
      // 
      // vinComment
      // 
      this.vinComment.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinComment.FocusNext = true;
      this.vinComment.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinComment.Label.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vinComment.Label.Text.Text = "lblComment";
      this.vinComment.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinComment.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinComment.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinComment.Padding = 0;
      this.vinComment.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinComment.RestoreOnLostFocus = false;
      this.vinComment.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinComment.VWItem.Name = "__UNLINKED_BSTR";
      this.vinComment.Visible = config.m_ConfigUserGroupDialog.InputComment;
      DialogsHelper.ResizeControl(this.vinComment, config);
      // 
      // vinRenewPasswordInterval
      // 
      this.vinRenewPasswordInterval.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinRenewPasswordInterval.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinRenewPasswordInterval.Label.Text.Text = "lblRenewPasswordInterval";
      this.vinRenewPasswordInterval.Label.Text.TextGroup = "Dialogs.UserManagement";
      this.vinRenewPasswordInterval.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Resource;
      this.vinRenewPasswordInterval.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.vinRenewPasswordInterval.LimitCheck = MelveLor.Forms.LimitCheckMode.OnInput;
      this.vinRenewPasswordInterval.LimitMax.Value = 2147483647D;
      this.vinRenewPasswordInterval.Padding = 0;
      this.vinRenewPasswordInterval.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
      this.vinRenewPasswordInterval.RestoreOnLostFocus = false;
      this.vinRenewPasswordInterval.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinRenewPasswordInterval.Unit.Text.Text = "Tage";
      this.vinRenewPasswordInterval.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinRenewPasswordInterval.VWItem.Name = "__UNLINKED_I4";
      this.vinRenewPasswordInterval.Visible = config.m_ConfigUserGroupDialog.InputRenewPasswordInterval;
      DialogsHelper.ResizeControl(this.vinRenewPasswordInterval, config);
      // 
      // grp
      // 
      this.grp.Border.Style = MelveLor.Forms.BorderStyle.GroupBox;

      // Rights list height budget: start from the primary screen's working area, take off the
      // caption, buttons, outer borders, tab header, name row, six paddings and the list's own
      // scrollbar, header and borders, then turn the rest into whole rows.
      System.Drawing.Rectangle rScreenWorkingArea = Screen.PrimaryScreen.WorkingArea;
      int iHeightLvwRights = rScreenWorkingArea.Height - (2 * grpBorder.Border.CalculatedWidth + this.lblCaption.Height + this.cmdOK.Height);      //cmdOK, lblCaption
      iHeightLvwRights = iHeightLvwRights - this.tabControl1.TabMinSize.Height - this.vinName.Height - 6 * config.m_iPadding - this.lvwRights.ScrollBarWidth - this.lvwRights.Header.Height - 2 * this.lvwRights.Border.CalculatedWidth;
      // Integer division drops a partial row. Example: working area 1040, outer border 2, caption
      // 30 and cmdOK 40 leave 966; minus tab 42, name 30, padding 6×8, scrollbar 16, header 24 and
      // list borders 4 leave 802; 802 / 24 gives 33 rows.
      iHeightLvwRights = iHeightLvwRights / this.lvwRights.ItemHeight;
      // At most 16 rows are kept, so the example's 33 becomes 16; only this upper limit is applied
      // here.
      if (iHeightLvwRights > 16)
      {
        iHeightLvwRights = 16;
      }
      // The height is rebuilt from the row count so it holds whole rows exactly: 16 + 24 + 16×24 +
      // 4 = 428 with the example's values.
      this.lvwRights.Height = this.lvwRights.ScrollBarWidth + this.lvwRights.Header.Height + iHeightLvwRights * this.lvwRights.ItemHeight + 2 * this.lvwRights.Border.CalculatedWidth;

      // The left-hand label width is the wider of the name and comment labels (control width times
      // label SizeRatio), and the value width is taken from vinName's non-label part.
      int iMaxTitle = Convert.ToInt32(DialogsHelper.Maximum(this.vinName.Width * this.vinName.Label.SizeRatio, this.vinComment.Width * this.vinComment.Label.SizeRatio));
      int iMaxValue = Convert.ToInt32(this.vinName.Width * (1.0 - this.vinName.Label.SizeRatio));
      // Right-hand measurements cover the numeric inputs, the level input and the checkbox text
      // (its width minus the check box): widest label, widest unit, and the value part left over
      // in vinAutoLogOffTime.
      int iMaxTitleRight = Convert.ToInt32(DialogsHelper.Maximum(this.vinAutoLogOffTime.Width * this.vinAutoLogOffTime.Label.SizeRatio, this.vinAuthorizationLevel.Width * this.vinAuthorizationLevel.Label.SizeRatio, this.chkUsersRemovable.Width - this.chkUsersRemovable.CheckSize, this.vinRenewPasswordInterval.Width * this.vinRenewPasswordInterval.Label.SizeRatio, this.vinMaxFailedLogOns.Width * this.vinMaxFailedLogOns.Label.SizeRatio));
      int iMaxUnit = Convert.ToInt32(DialogsHelper.Maximum(this.vinAutoLogOffTime.Width * this.vinAutoLogOffTime.Unit.SizeRatio, this.vinRenewPasswordInterval.Width * this.vinRenewPasswordInterval.Unit.SizeRatio, this.vinMaxFailedLogOns.Width * this.vinMaxFailedLogOns.Unit.SizeRatio));
      int iMaxValueRight = Convert.ToInt32(this.vinAutoLogOffTime.Width * (1.0 - this.vinAutoLogOffTime.Label.SizeRatio - this.vinAutoLogOffTime.Unit.SizeRatio));

      // All inputs share one width, the largest of the left total, the right total and the rights
      // list height. Example: iMaxTitle 140 and iMaxValue 180 give 320; with a right total of 350
      // and a list height of 428 the width becomes 428.
      this.vinName.Width = (int)DialogsHelper.Maximum(iMaxTitle + iMaxValue, iMaxTitleRight + iMaxValueRight + iMaxUnit, this.lvwRights.Height);
      // The ratio is recomputed against the new width so the label keeps its measured pixel width:
      // 140 / 428 is about 0.33.
      this.vinName.Label.SizeRatio = (double)iMaxTitle / (double)this.vinName.Width;

      this.vinComment.Width = this.vinName.Width;
      this.vinComment.Label.SizeRatio = this.vinName.Label.SizeRatio;

      this.vinAutoLogOffTime.Width = this.vinName.Width;
      // The right-hand inputs share label and unit ratios taken from iMaxTitleRight and iMaxUnit,
      // so their labels and units line up across rows.
      this.vinAutoLogOffTime.Label.SizeRatio = (double)iMaxTitleRight / (double)this.vinName.Width;
      this.vinAutoLogOffTime.Unit.SizeRatio = (double)iMaxUnit / (double)this.vinName.Width;

      this.vinAuthorizationLevel.Width = this.vinName.Width;
      this.vinAuthorizationLevel.Label.SizeRatio = this.vinAutoLogOffTime.Label.SizeRatio;
      this.vinAuthorizationLevel.Unit.SizeRatio = this.vinAutoLogOffTime.Unit.SizeRatio;

      // The checkbox is sized so its text ends where the right-hand labels end, with the check box
      // after it.
      this.chkUsersRemovable.Width = iMaxTitleRight + this.chkUsersRemovable.CheckSize;

      this.vinRenewPasswordInterval.Width = this.vinName.Width;
      this.vinRenewPasswordInterval.Label.SizeRatio = this.vinAutoLogOffTime.Label.SizeRatio;
      this.vinRenewPasswordInterval.Unit.SizeRatio = this.vinAutoLogOffTime.Unit.SizeRatio;

      this.vinMaxFailedLogOns.Width = this.vinName.Width;
      this.vinMaxFailedLogOns.Label.SizeRatio = this.vinAutoLogOffTime.Label.SizeRatio;
      this.vinMaxFailedLogOns.Unit.SizeRatio = this.vinAutoLogOffTime.Unit.SizeRatio;

      this.lvwRights.Width = this.vinName.Width;
      // The check column is as wide as a row is high; the name column takes the rest of the inner
      // width after both borders, the check column and the vertical scrollbar.
      this.lvwRights.Columns["Selected"].Width = this.lvwRights.ItemHeight;
      this.lvwRights.Columns["Name"].Width = this.lvwRights.Width - 2 * this.lvwRights.Border.CalculatedWidth - this.lvwRights.ItemHeight - this.lvwRights.ScrollBarWidth;

      // OK and Cancel both get the width of the wider of the two.
      int iWidthCmdButton = DialogsHelper.Maximum(this.cmdOK.Width, this.cmdCancel.Width);
      this.cmdOK.Width = iWidthCmdButton;
      this.cmdCancel.Width = iWidthCmdButton;

      // Tab control and group box are as wide as the inputs plus padding on both sides and 4 more
      // pixels; both start at the same place and only one of them stays visible.
      this.tabControl1.Width = 2 * config.m_iPadding + vinName.Width + 4;
      this.grp.Width = this.tabControl1.Width;

      // Height the single-group layout would need: caption, the name row, either the level input
      // or the rights list, each optional input whose config flag is set, the group borders and
      // paddings, the button row and the outer borders.
      int iFormRequiredHeight = this.grpBorder.Border.CalculatedWidth + this.lblCaption.Height + config.m_iPadding + this.grp.Border.CalculatedWidth + config.m_iPadding +
                                this.vinName.Height + config.m_iPadding + 
                                (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level ? this.vinAuthorizationLevel.Height : this.lvwRights.Height) + config.m_iPadding + 
                                (config.m_ConfigUserGroupDialog.InputAutoLogOffTime ? this.vinAutoLogOffTime.Height + config.m_iPadding : 0) + 
                                (config.m_ConfigUserGroupDialog.InputUsersRemovable ? this.chkUsersRemovable.Height + config.m_iPadding : 0) + 
                                (config.m_ConfigUserGroupDialog.InputRenewPasswordInterval ? this.vinRenewPasswordInterval.Height + config.m_iPadding : 0) + 
                                (config.m_ConfigUserGroupDialog.InputMaxFailedLogOns ? this.vinMaxFailedLogOns.Height + config.m_iPadding : 0) + 
                                (config.m_ConfigUserGroupDialog.InputComment ? this.vinComment.Height + config.m_iPadding : 0) + 
                                this.grp.Border.CalculatedWidth + config.m_iPadding + this.cmdOK.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth;

      this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
      this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;

      this.tabControl1.Left = this.grpBorder.Border.CalculatedWidth + config.m_iPadding;
      this.tabControl1.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
      this.grp.Left = this.tabControl1.Left;
      this.grp.Top = this.tabControl1.Top;

      // Compared with the full screen height, not the working area. When it doesn't fit, the
      // inputs are split over two tab pages: name and level input or rights list on the first, the
      // optional inputs on the second, and grp is hidden.
      if (iFormRequiredHeight > Screen.PrimaryScreen.Bounds.Height)
      {
        // Positions here are relative to the tab page, so only padding is added, not a group
        // border.
        this.vinName.Left = config.m_iPadding;
        this.vinName.Top = config.m_iPadding;

        this.vinAuthorizationLevel.Left = this.vinName.Left;
        this.lvwRights.Left = this.vinName.Left;
        if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
        {
          // The hidden list takes the level input's height, so sums further down that use
          // lvwRights.Height follow the level input instead.
          this.lvwRights.Visible = false;
          this.lvwRights.Height = this.vinAuthorizationLevel.Height;
          this.vinAuthorizationLevel.Top = this.vinName.Top + this.vinName.Height + config.m_iPadding;
        }
        else
        {
          this.vinAuthorizationLevel.Visible = false;
          this.lvwRights.Top = this.vinName.Top + this.vinName.Height + config.m_iPadding;
        }

        this.vinAutoLogOffTime.Left = this.vinName.Left;
        // The second page starts again at the top; each following input moves down only when the
        // one above it is switched on in config, so hidden inputs leave no gap.
        this.vinAutoLogOffTime.Top = config.m_iPadding;

        this.chkUsersRemovable.Left = this.vinName.Left;
        this.chkUsersRemovable.Top = this.vinAutoLogOffTime.Top + (config.m_ConfigUserGroupDialog.InputAutoLogOffTime ? this.vinAutoLogOffTime.Height + config.m_iPadding : 0);
        this.vinRenewPasswordInterval.Left = this.vinName.Left;
        this.vinRenewPasswordInterval.Top = this.chkUsersRemovable.Top + (config.m_ConfigUserGroupDialog.InputUsersRemovable ? this.chkUsersRemovable.Height + config.m_iPadding : 0);
        this.vinMaxFailedLogOns.Left = this.vinName.Left;
        this.vinMaxFailedLogOns.Top = this.vinRenewPasswordInterval.Top + (config.m_ConfigUserGroupDialog.InputRenewPasswordInterval ? this.vinRenewPasswordInterval.Height + config.m_iPadding : 0);

        this.vinComment.Left = this.vinName.Left;
        this.vinComment.Top = this.vinMaxFailedLogOns.Top + (config.m_ConfigUserGroupDialog.InputMaxFailedLogOns ? this.vinMaxFailedLogOns.Height + config.m_iPadding : 0);

        this.tabPage1.Controls.Add(this.vinName);
        this.tabPage1.Controls.Add(this.vinAuthorizationLevel);
        this.tabPage1.Controls.Add(this.lvwRights);
        this.tabPage2.Controls.Add(this.vinAutoLogOffTime);
        this.tabPage2.Controls.Add(this.chkUsersRemovable);
        this.tabPage2.Controls.Add(this.vinRenewPasswordInterval);
        this.tabPage2.Controls.Add(this.vinMaxFailedLogOns);
        this.tabPage2.Controls.Add(this.vinComment);

        // The tab control must hold the taller of the two pages, plus padding and the tab header.
        this.tabControl1.Height = Math.Max(this.lvwRights.Top + this.lvwRights.Height, this.vinComment.Top + this.vinComment.Height) + config.m_iPadding + this.tabControl1.TabMinSize.Height;
        this.cmdOK.Top = this.tabControl1.Top + this.tabControl1.Height + config.m_iPadding;
        this.cmdCancel.Top = this.cmdOK.Top;
        this.cmdCancel.Left = this.tabControl1.Width - this.cmdCancel.Width;
        // OK sits one padding to the left of Cancel on the same row under the tab control.
        this.cmdOK.Left = this.cmdCancel.Left - config.m_iPadding - this.cmdOK.Width;

        // The outer box encloses the content plus padding and the outer border on the right and
        // bottom; the form size and the caption width are derived from it later.
        this.grpBorder.Size = new System.Drawing.Size(this.tabControl1.Left + this.tabControl1.Width + config.m_iPadding + this.grpBorder.Border.CalculatedWidth, this.cmdOK.Top + this.cmdOK.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);

        this.grp.Visible = false;
      }
      else
      {
        // Single-group layout: positions are relative to grp, so its border width is added to the
        // padding.
        this.vinName.Left = config.m_iPadding + this.grp.Border.CalculatedWidth;
        this.vinName.Top = config.m_iPadding + this.grp.Border.CalculatedWidth;

        this.vinAuthorizationLevel.Left = this.vinName.Left;
        this.lvwRights.Left = this.vinName.Left;
        if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
        {
          this.lvwRights.Visible = false;
          this.lvwRights.Height = this.vinAuthorizationLevel.Height;
          this.vinAuthorizationLevel.Top = this.vinName.Top + this.vinName.Height + config.m_iPadding;
          this.vinAutoLogOffTime.Top = this.vinAuthorizationLevel.Top + (config.m_ConfigUserGroupDialog.InputAutoLogOffTime ? this.vinAuthorizationLevel.Height + config.m_iPadding : 0);
        }
        else
        {
          this.vinAuthorizationLevel.Visible = false;
          this.vinAutoLogOffTime.Top = this.vinName.Left + (config.m_ConfigUserGroupDialog.InputAutoLogOffTime ? this.vinName.Height + config.m_iPadding : 0);
        }
  
        this.vinAutoLogOffTime.Left = this.vinName.Left;

        this.chkUsersRemovable.Left = this.vinName.Left;
        this.chkUsersRemovable.Top = this.vinAutoLogOffTime.Top + (config.m_ConfigUserGroupDialog.InputUsersRemovable ? this.vinAutoLogOffTime.Height + config.m_iPadding : 0);
        this.vinRenewPasswordInterval.Left = this.vinName.Left;
        this.vinRenewPasswordInterval.Top = this.chkUsersRemovable.Top + (config.m_ConfigUserGroupDialog.InputRenewPasswordInterval ? this.chkUsersRemovable.Height + config.m_iPadding : 0);
        this.vinMaxFailedLogOns.Left = this.vinName.Left;
        this.vinMaxFailedLogOns.Top = this.vinRenewPasswordInterval.Top + (config.m_ConfigUserGroupDialog.InputMaxFailedLogOns ? this.vinRenewPasswordInterval.Height + config.m_iPadding : 0);

        this.vinComment.Left = this.vinName.Left;
        this.vinComment.Top = this.vinMaxFailedLogOns.Top + (config.m_ConfigUserGroupDialog.InputComment ? this.vinMaxFailedLogOns.Height + config.m_iPadding : 0);

        // All inputs and the list share grp here; the tab pages stay empty and tabControl1 is
        // hidden.
        this.grp.Controls.Add(this.vinName);
        this.grp.Controls.Add(this.vinAuthorizationLevel);
        this.grp.Controls.Add(this.vinAutoLogOffTime);
        this.grp.Controls.Add(this.chkUsersRemovable);
        this.grp.Controls.Add(this.vinRenewPasswordInterval);
        this.grp.Controls.Add(this.vinMaxFailedLogOns);
        this.grp.Controls.Add(this.vinComment);
        this.grp.Controls.Add(this.lvwRights);
        // In the level system the group ends under the comment input; otherwise the rights list is
        // placed last, under the comment input, and the group ends under the list.
        if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
          this.grp.Height = this.vinComment.Top + this.vinComment.Height + config.m_iPadding + this.grp.Border.CalculatedWidth;
        else
        {
          this.lvwRights.Top = this.vinComment.Top + this.vinComment.Height + config.m_iPadding;
          this.grp.Height = this.lvwRights.Top + this.lvwRights.Height + config.m_iPadding + this.grp.Border.CalculatedWidth;
        }
        // Buttons go one padding under the group, Cancel flush with grp's right edge and OK one
        // padding to its left.
        this.cmdOK.Top = this.grp.Top + this.grp.Height + config.m_iPadding;
        this.cmdCancel.Top = this.cmdOK.Top;
        this.cmdCancel.Left = this.grp.Left + this.grp.Width - this.cmdCancel.Width;
        this.cmdOK.Left = this.cmdCancel.Left - config.m_iPadding - this.cmdOK.Width;

        this.grpBorder.Size = new System.Drawing.Size(this.grp.Left + this.grp.Width + config.m_iPadding + this.grpBorder.Border.CalculatedWidth, this.cmdOK.Top + this.cmdOK.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
        this.tabControl1.Visible = false;
      }

      // The caption spans the inner width of the outer box; the close button is a square 4 pixels
      // smaller than the caption height, inset 4 pixels from the top and right edges.
      this.lblCaption.Width = this.grpBorder.Width - 2 * this.grpBorder.Border.CalculatedWidth;
      this.cmdClose2.Size = new System.Drawing.Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
      this.cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);

      this.BackColor = System.Drawing.SystemColors.Control;
      // No system frame or control box, so the caption label and cmdClose2 take their roles;
      // making cmdClose2 the CancelButton lets Esc end the dialog with Cancel.
      this.ControlBox = false;
      this.Controls.Add(this.grpBorder);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
      this.CancelButton = this.cmdClose2;
      // Manual start position lets the next lines center the form on the primary screen bounds.
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Size = new System.Drawing.Size(this.grpBorder.Width, this.grpBorder.Height);
			this.Location = new System.Drawing.Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
      // In the level system the upper limit is one below the current user's group level: a user
      // whose group has level 5 can enter at most 4. Without a current user the limit is -1.
      if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
      {
        if (UserManager.CurrentUser != null)
        {
          this.vinAuthorizationLevel.LimitMax.Value = UserManager.CurrentUser.Group.Level - 1;
        }
        else
        {
          this.vinAuthorizationLevel.LimitMax.Value = -1;
        }
      }
      // One unchecked row per right, keyed by the right's Name and showing its Text;
      // ShowChangeDialog looks rows up by these keys after Initialize returns.
      foreach (Right right in UserManager.Rights)
      {
        this.lvwRights.Items.Add(right.Name, new ListViewItem(new object[] { false, right.Text }));
      }
      ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinAuthorizationLevel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lvwRights)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinMaxFailedLogOns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkUsersRemovable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinAutoLogOffTime)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinComment)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinRenewPasswordInterval)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
    }
    #endregion

    #region AddDialog

    /// <summary>
    /// Returns the new group when it was saved and the dialog closed with OK, null otherwise;
    /// mUserGroup starts as null, so cmdOK_Click creates the object.
    /// </summary>
    internal static UserGroup ShowAddDialog(ConfigDialogs config)
		{
      FUserGroup dialog = new FUserGroup();

      dialog.mDialogType = DialogType.Add;
      dialog.mDialogConfig = config;
      dialog.mUserGroup = null;

      dialog.Initialize(config);

      // The caption key is set after Initialize; the form's Text copies the caption and becomes
      // the title of every message box the dialog shows.
      dialog.lblCaption.LocalizedText.Text = "capAddUserGroup";
      dialog.Text = dialog.lblCaption.Text;

      if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
      {
        dialog.mUserGroup = null;
      }

      // Dispose releases the controls; mUserGroup is a plain field and is still read afterwards.
      dialog.Dispose();
			return dialog.mUserGroup;
		}
    
    #endregion

    #region ChangeDialog

    /// <summary>
    /// Edits the group found under userGroup in UserManager.Groups. When the lookup gives null,
    /// Initialize is skipped, no dialog appears and null is returned; otherwise the returned group
    /// is the looked-up object itself, after Change succeeded.
    /// </summary>
    internal static UserGroup ShowChangeDialog(ConfigDialogs config, string userGroup)
    {
      FUserGroup dialog = new FUserGroup();

      dialog.mDialogType = DialogType.Change;
      dialog.mDialogConfig = config;
      dialog.mUserGroup = UserManager.Groups[userGroup];
      if (dialog.mUserGroup != null)
      {
        dialog.Initialize(config);

        dialog.lblCaption.LocalizedText.Text = "capChangeUserGroup";
        dialog.Text = dialog.lblCaption.Text;
        dialog.cmdOK.Enabled = true;

        // Shows the group's Text, or its Name when Text is empty, and keeps the Name in Tag. The
        // name input is disabled because change mode never writes Name back in cmdOK_Click.
        dialog.vinName.VWItem.EditableValue = dialog.mUserGroup.Text.Length > 0 ? dialog.mUserGroup.Text : dialog.mUserGroup.Name;
        dialog.vinName.Tag = dialog.mUserGroup.Name;
        dialog.vinName.Enabled = false;
        dialog.vinAutoLogOffTime.VWItem.EditableValue = dialog.mUserGroup.AutoLogOffTime;

        dialog.chkUsersRemovable.VWItem.State = dialog.mUserGroup.UsersRemovable;
        dialog.vinRenewPasswordInterval.VWItem.State = dialog.mUserGroup.RenewPasswordInterval;
        dialog.vinMaxFailedLogOns.VWItem.State = dialog.mUserGroup.MaxFailedLogOns;
        dialog.vinComment.VWItem.EditableValue = dialog.mUserGroup.Comment;

        // Loads either the level or the ticked rights, matching the branch in cmdOK_Click that
        // writes them back.
        if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
        {
          dialog.vinAuthorizationLevel.VWItem.State = dialog.mUserGroup.Level;
        }
        else
        {
          foreach (Right right in dialog.mUserGroup.Rights)
          {
            // Rows were added in Initialize keyed by right name, so each right the group holds
            // ticks its row's Selected cell.
            dialog.lvwRights.Items[right.Name].SubItems["Selected"] = true;
          }
        }

        if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
          dialog.mUserGroup = null;
        }
      }
      dialog.Dispose();
      return dialog.mUserGroup;
    }

    #endregion

    #region Add/Change

    /// <summary>
    /// Collects the keys of all rows whose Selected cell is true, in list order, and gives an empty
    /// array when nothing is ticked; the keys are right names, as added in Initialize.
    /// </summary>
    private string[] SelectedRigts()
    {
      System.Collections.ArrayList lSelectedRights = new System.Collections.ArrayList();
      foreach (ListViewItem item in this.lvwRights.Items)
      {
        if ((bool)item.Values["Selected"])
        {
          lSelectedRights.Add(item.Key);
        }
      }
      string[] rights = new string[lSelectedRights.Count];
      lSelectedRights.CopyTo(rights);
      return rights;
    }
    /// <summary>
    /// Validate, fill mUserGroup, submit. On any failure the form stays open with a message, so the
    /// user can correct the input and try again.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
      if (this.CheckInput())
      {

        if (this.mDialogType == DialogType.Add)
        {
          // Only a new group gets its Name from the input; in change mode Name is left as it was.
          this.mUserGroup = new UserGroup();
          this.mUserGroup.Name = (string)this.vinName.VWItem.EditableValue;
        }
        // In change mode these assignments go straight into the object taken from
        // UserManager.Groups, before Change is called.
        this.mUserGroup.AutoLogOffTime = (int)this.vinAutoLogOffTime.VWItem.EditableValue;
        this.mUserGroup.Comment = (string)this.vinComment.VWItem.EditableValue;
        this.mUserGroup.UsersRemovable = (bool)this.chkUsersRemovable.VWItem.State;
        this.mUserGroup.MaxFailedLogOns = (int)this.vinMaxFailedLogOns.VWItem.EditableValue;
        this.mUserGroup.RenewPasswordInterval = (int)this.vinRenewPasswordInterval.VWItem.EditableValue;
        // Exactly one of level or rights is written, chosen by the same authorization-system test
        // used for layout.
        if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
        {
          this.mUserGroup.Level = (int)this.vinAuthorizationLevel.VWItem.EditableValue;
        }
        else
        {
          this.mUserGroup.Rights.Set(this.SelectedRigts());
        }

        if (this.mDialogType == DialogType.Add)
        {
          // Success closes with OK, which ShowAddDialog turns into its return value.
          AddGroupSuccess success = UserManager.Groups.Add(this.mUserGroup);
          if (success == AddGroupSuccess.Succeeded)
          {
            this.DialogResult = DialogResult.OK;
            this.Close();
          }
          else
          {
            // The message key ends with the enum member's name, so each failure value needs a
            // matching text resource under AddGroupSuccess.
            FMessageBox.Show(mDialogConfig, Localization.GetText(TextTypes.Resource, "Dialogs.Usermanagement.AddGroupSuccess." + success.ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
        else if (this.mDialogType == DialogType.Change)
        {
          ChangeGroupSuccess success = UserManager.Groups.Change(this.mUserGroup);
          if (success == ChangeGroupSuccess.Succeeded)
          {
            this.DialogResult = DialogResult.OK;
            this.Close();
          }
          else
          {
            // Same pattern for change failures, with keys under ChangeGroupSuccess.
            FMessageBox.Show(mDialogConfig, Localization.GetText(TextTypes.Resource, "Dialogs.Usermanagement.ChangeGroupSuccess." + success.ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }      
        }
      }
    }

    //  Checks if enterd values of dialog match default requirements
    private bool CheckInput()
    {
      //  Group name given?
      if ((string)this.vinName.VWItem.EditableValue == "")
      {
        FMessageBox.Show(mDialogConfig, TextTypes.Resource, "@Dialogs.UserManagement.AddGroupSuccess.NoName", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        // Focus goes back to the rejected input so the user can correct it; returning false stops
        // cmdOK_Click before anything is written.
        this.vinName.Focus();
        return false;
      }

      //  Authorization level given?
      if (UserManager.AuthorizationSystem == AuthorizationSystemTypes.Level)
      {
        // A level of 0 counts as no level given; other values are not range-checked here.
        if ((int)this.vinAuthorizationLevel.VWItem.EditableValue == 0)
        {
          FMessageBox.Show(mDialogConfig, TextTypes.Resource, "@Dialogs.UserManagement.AddGroupSuccess.NoLevel", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          this.vinAuthorizationLevel.Focus();
          return false;
        }
      }
      return true;
    }
    #endregion

    #region MouseEvents

    /// <summary>
    /// Stores where the pointer went down inside the caption label.
    /// </summary>
    private void lblCaption_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.mX = e.X;
      this.mY = e.Y;
    }
    private void lblCaption_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Left && this.mX != -1)
      {
				// e.X and e.Y are relative to the label, which moves with the form, so the form
				// shifts by the pointer's movement and the grabbed point stays under the cursor.
				// Example: pressed at (50, 10), moved to (60, 12): the form moves by (10, 2).
				this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
      }
    }
    private void lblCaption_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Back to -1 so pointer moves without a press on the caption don't drag the form.
      this.mX = -1;
      this.mY = -1;
    } 
    #endregion

    /// <summary>
    /// Add and Change modes, set by ShowAddDialog and ShowChangeDialog and read in cmdOK_Click.
    /// </summary>
    private enum DialogType
    {
      Add = 0,
      Change = 1,
    }
  }
}
