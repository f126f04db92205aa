/*
 * Shows a borderless modal dialog that creates a new Right or edits an existing one, including
 * which user groups it belongs to. ShowAddDialog and ShowChangeDialog construct the form, set its
 * mode and configuration, call Initialize to build and lay out the controls, then show it modally.
 * Initialize fits the group list to the primary screen. When the full layout would be taller than
 * the screen, it splits the inputs across two tab pages instead of one group box. The OK handler
 * validates the name, copies the inputs into mRight and submits it to UserManager.Rights, and the
 * static callers return mRight, or null when the dialog did not end with OK. Dragging the caption
 * label moves the form, since it has no system title bar.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
	internal class FRight : Form
	{
		/// <summary>
		/// Selects which branch cmdOK_Click takes: Add builds a new Right from the name input,
		/// while Change updates the mRight loaded by ShowChangeDialog.
		/// </summary>
		private enum DialogType{ Add, Change }

		/// <summary>
		/// Right being created or edited; it is also the value the static Show methods return, and
		/// they set it to null when the dialog does not end with OK.
		/// </summary>
		private Right		mRight;
		private DialogType	mDialogType;

		/// <summary>
		/// Kept so the warning boxes raised from cmdOK_Click and CheckInput can use the same dialog
		/// configuration that Initialize received.
		/// </summary>
		private ConfigDialogs				mDialogConfig;
		private MelveLor.Forms.GroupBox	grpBorder;
		private MelveLor.Forms.CommandButton cmdOK;
		private MelveLor.Forms.CommandButton cmdCancel;
		private MelveLor.Forms.ListView	lvwGroups;
		private MelveLor.Forms.VarIn		vinName;
		private MelveLor.Forms.CheckBox	chkActive;
		private MelveLor.Forms.VarIn		vinComment;
		private MelveLor.Forms.Label lblCaption;
		private MelveLor.Forms.TabControl tabControl1;
		private MelveLor.Forms.TabPage tabPage1;
		private MelveLor.Forms.TabPage tabPage2;
		private MelveLor.Forms.CommandButton cmdClose2;
		private MelveLor.Forms.GroupBox grp;

		/// <summary>
		/// Pointer position inside the caption label at mouse-down; -1 marks that no drag is in
		/// progress, so MouseMove ignores movement that did not start with a press on the label.
		/// </summary>
		private int mX=-1;
		private int mY=-1;

		/// <summary>
		/// Construct only through ShowAddDialog or ShowChangeDialog: no controls exist until
		/// Initialize runs, and Initialize needs the dialog configuration.
		/// </summary>
		internal FRight()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// Creates and configures every control, computes a layout that fits the primary screen and
		/// fills the group list; it must run once before ShowDialog because the controls are only
		/// created here.
		/// </summary>
		private void Initialize(ConfigDialogs config)
		{
			this.grpBorder = new MelveLor.Forms.GroupBox();
			this.grp = new MelveLor.Forms.GroupBox();
			this.cmdOK = new MelveLor.Forms.CommandButton();
			this.cmdCancel = new MelveLor.Forms.CommandButton();
			this.cmdClose2 = new MelveLor.Forms.CommandButton();
			this.lblCaption = new MelveLor.Forms.Label();
			this.tabControl1 = new MelveLor.Forms.TabControl();
			this.tabPage1 = new MelveLor.Forms.TabPage();
			this.vinName = new MelveLor.Forms.VarIn();
			this.lvwGroups = new MelveLor.Forms.ListView();
			this.tabPage2 = new MelveLor.Forms.TabPage();
			this.chkActive = new MelveLor.Forms.CheckBox();
			this.vinComment = new MelveLor.Forms.VarIn();
			((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lvwGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkActive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vinComment)).BeginInit();
			this.grpBorder.Border.Style = MelveLor.Forms.BorderStyle.ButtonUp;
			// grpBorder is the outer frame holding everything else; the form later takes exactly
			// its size, so its border stands in for the missing window frame.
			this.grpBorder.Controls.Add(this.grp);
			this.grpBorder.Controls.Add(this.tabControl1);
			this.grpBorder.Controls.Add(this.cmdOK);
			this.grpBorder.Controls.Add(this.cmdCancel);
			this.grpBorder.Controls.Add(this.cmdClose2);
			this.grpBorder.Controls.Add(this.lblCaption);
			this.grpBorder.Location = new System.Drawing.Point(0, 0);
			this.grpBorder.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			this.grp.Border.Style = MelveLor.Forms.BorderStyle.GroupBox;
			this.grp.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			this.cmdOK.LocalizedText.Text = "cmdOK";
			this.cmdOK.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmdOK.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// The layout arithmetic further down reads each control's Width and Height after these
			// ResizeControl calls, so they must stay ahead of it.
			DialogsHelper.ResizeControl(this.cmdOK, config);
			// Cancel and the caption close button end the modal loop through their DialogResult
			// alone; only OK has a Click handler.
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.LocalizedText.Text = "cmdCancel";
			this.cmdCancel.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmdCancel.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			DialogsHelper.ResizeControl(this.cmdCancel, config);
			this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose2.LocalizedText.Text = "x";
			DialogsHelper.ResizeControl(this.cmdClose2, config);
			this.lblCaption.BackColor = SystemColors.ActiveCaption;
			this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblCaption.ForeColor = SystemColors.ActiveCaptionText;
			this.lblCaption.LocalizedText.Text = "capAddRight";
			this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			// These three handlers let the user drag the form by its caption, replacing the title
			// bar removed by FormBorderStyle.None.
			this.lblCaption.MouseDown	+= new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
			this.lblCaption.MouseMove	+= new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
			this.lblCaption.MouseUp		+= new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);
			DialogsHelper.ResizeControl(this.lblCaption, config);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.FocusRect = true;
			this.tabControl1.SelectedIndex = 1;
			this.tabControl1.TabPadding = 0;
			this.tabControl1.TabPages.AddRange(new MelveLor.Forms.TabPage[] {
																											  this.tabPage1,
																											  this.tabPage2});
			this.tabControl1.TabPosition = MelveLor.Forms.TabPositions.Top;
			this.tabControl1.TabReactivationMode = MelveLor.Forms.TabReactivationModes.NoSelection;
			DialogsHelper.ResizeControl(this.tabControl1, config);
			this.tabPage1.Tab.LocalizedText.Text = "tpgStandard";
			this.tabPage1.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.tabPage1.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.tabPage1.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tabPage1.Tab.UseMnemonic = false;
			this.tabPage2.Tab.LocalizedText.Text = "tpgExtended";
			this.tabPage2.Tab.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.tabPage2.Tab.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.tabPage2.Tab.TextAlign = MelveLor.Forms.ContentAlign.MiddleCenter;
			this.tabPage2.Tab.UseMnemonic = false;
			this.vinName.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinName.FocusNext = true;
			this.vinName.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinName.Label.ForeColor = SystemColors.WindowText;
			this.vinName.Label.Text.Text = "lblName";
			this.vinName.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.vinName.Label.TextAlign = HorizontalAlignment.Right;
			this.vinName.Padding = 0;
			this.vinName.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinName.RestoreOnLostFocus = false;
			this.vinName.TextAlign = HorizontalAlignment.Left;
			this.vinName.VWItem.Name = "__UNLINKED_BSTR";
			DialogsHelper.ResizeControl(this.vinName, config);
			// The Selected column holds each row's check state and is read by key in
			// SelectedGroups and set by key in ShowChangeDialog; the UserGroup column shows the
			// group text.
			this.lvwGroups.Columns.AddRange(new MelveLor.Forms.Internals.ListViewBaseColumn[] {
																													  new MelveLor.Forms.ListViewCheckBoxColumn("", "", MelveLor.LanguageSwitching.TextTypes.Any, "Selected", 40, HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.CheckBox, true, true, ((short)(36)), true),
																													  new MelveLor.Forms.ListViewTextColumn("hdrUserGroups", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.Standard, "UserGroup", 352, HorizontalAlignment.Left, MelveLor.Forms.ColumnTypes.Text, true, true)});
			this.lvwGroups.ItemAutoHeight = true;
			this.lvwGroups.ScrollBarProperties.ShowEndButtons = true;
			this.lvwGroups.ScrollBarProperties.ShowPageButtons = true;
			this.lvwGroups.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
			this.lvwGroups.SuspendResize = false;
			DialogsHelper.ResizeControl(this.lvwGroups, config);
			this.chkActive.CheckAlign = MelveLor.Forms.CheckAlignment.Right;
			this.chkActive.LocalizedText.Text = "chkRightActive";
			this.chkActive.LocalizedText.TextGroup = "Dialogs.UserManagement";
			this.chkActive.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.chkActive.TextAlign = MelveLor.Forms.ContentAlign.MiddleRight;
			this.chkActive.VWItem.Name = "__UNLINKED_BOOL";
			// Hidden inputs are still read by cmdOK_Click; the height sum and the placement below
			// skip their rows when these configuration flags are false.
			this.chkActive.Visible = config.m_ConfigRightDialog.InputActive;
			DialogsHelper.ResizeControl(this.chkActive, config);
			this.vinComment.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinComment.FocusNext = true;
			this.vinComment.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.vinComment.Label.ForeColor = SystemColors.WindowText;
			this.vinComment.Label.Text.Text = "lblComment";
			this.vinComment.Label.Text.TextGroup = "Dialogs.UserManagement";
			this.vinComment.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Standard;
			this.vinComment.Label.TextAlign = HorizontalAlignment.Right;
			this.vinComment.Padding = 0;
			this.vinComment.RegionLayout = MelveLor.Forms.VarInRegionLayouts.LabelLeft;
			this.vinComment.RestoreOnLostFocus = false;
			this.vinComment.TextAlign = HorizontalAlignment.Left;
			this.vinComment.VWItem.Name = "__UNLINKED_BSTR";
			this.vinComment.Visible = config.m_ConfigRightDialog.InputComment;
			DialogsHelper.ResizeControl(this.vinComment, config);
			// The working area leaves out space such as the taskbar; the list height is derived
			// from it so the single-page layout has room to fit.
			Rectangle workingarea = Screen.PrimaryScreen.WorkingArea;

			// Calculate the remaining height
			int remainingheight = workingarea.Height - (2 * this.grpBorder.Border.CalculatedWidth) -
				this.lblCaption.Height - this.cmdOK.Height;

			// Calculate the height available for the list view items
			Size tabminsize = this.tabControl1.TabMinSize;
			// Besides the tab strip and the name input, this subtracts six paddings, the
			// horizontal scroll bar (measured by ScrollBarWidth), the column header and both list
			// borders, leaving the space for rows.
			int heighthtlistview = remainingheight - tabminsize.Height - this.vinName.Height -
				(6 * config.m_iPadding) - this.lvwGroups.ScrollBarWidth - this.lvwGroups.Header.Height -
				(2 * this.lvwGroups.Border.CalculatedWidth);

			// Calculate how many items will fit in to the list
			int nrofitems = heighthtlistview / this.lvwGroups.ItemHeight;
			// Integer division drops a partial row; for example 400 pixels with ItemHeight 20
			// gives 20 rows, which this cap cuts to 16, so the list gets 320 pixels of rows.
			if (nrofitems > 16)
			{
				nrofitems = 16;
			}
			// The list height is rebuilt from the row count, so the row area is an exact multiple
			// of ItemHeight plus the scroll bar, header and borders.
			this.lvwGroups.Height = this.lvwGroups.ScrollBarWidth + this.lvwGroups.Header.Height +
				(nrofitems * this.lvwGroups.ItemHeight) + (2 * this.lvwGroups.Border.CalculatedWidth);

			// Calculate the maximum widths
			double[] maxwidth = new double[3];
			// maxwidth holds the text width each of the three inputs needs on its left: each
			// label's share of its control width, and the check box width minus its box.
			maxwidth[0] = this.vinName.Width * this.vinName.Label.SizeRatio;
			maxwidth[1] = this.chkActive.Width - this.chkActive.CheckSize;
			maxwidth[2] = this.vinComment.Width * this.vinComment.Label.SizeRatio;
			int newlabelwidth = Convert.ToInt32(DialogsHelper.Maximum(maxwidth));
			int diffwidth = Convert.ToInt32(this.vinName.Width * (1.0 - this.vinName.Label.SizeRatio));
			// Example: a 200-wide name input with ratio 0.4 has an 80 label and a 120 input part;
			// if the check box text needs 130, the width becomes max(250, list height), so a
			// 300-high list gives 300.
			this.vinName.Width = System.Math.Max(newlabelwidth + diffwidth, this.lvwGroups.Height); // Listview is also square for optimal space usage

			// Resize the controls
			this.vinName.Label.SizeRatio = (double)newlabelwidth / (double)this.vinName.Width;
			this.chkActive.Width = newlabelwidth + this.chkActive.CheckSize;
			this.vinComment.Width = this.vinName.Width;
			this.vinComment.Label.SizeRatio = this.vinName.Label.SizeRatio;
			this.lvwGroups.Width = this.vinName.Width;
			// The check column is made as wide as a row is high, and the text column gets what
			// remains inside both borders and beside the vertical scroll bar.
			this.lvwGroups.Columns["Selected"].Width = this.lvwGroups.ItemHeight;
			this.lvwGroups.Columns["UserGroup"].Width =
				this.lvwGroups.Width - (2 * this.lvwGroups.Border.CalculatedWidth) - this.lvwGroups.ItemHeight - this.lvwGroups.ScrollBarWidth;

			// Both buttons take the wider of the two widths so they match.
			int newbuttonwidth = System.Math.Max(this.cmdOK.Width, this.cmdCancel.Width);
			this.cmdOK.Width = newbuttonwidth;
			this.cmdCancel.Width = newbuttonwidth;

			// The tab control and the group box share one width, so either layout yields the same
			// dialog width.
			this.tabControl1.Width = (2 * config.m_iPadding) + this.vinName.Width + 4;
			this.grp.Width = this.tabControl1.Width;

			// Calculate complete size
			int dialogsize = this.grpBorder.Border.CalculatedWidth +
				this.lblCaption.Height +
				(config.m_iPadding) +
				this.grp.Border.CalculatedWidth +
				(config.m_iPadding) +
				this.vinName.Height +
				(config.m_iPadding) +
				(config.m_ConfigRightDialog.InputActive ? this.chkActive.Height + config.m_iPadding : 0) +
				(config.m_ConfigRightDialog.InputComment ? this.vinComment.Height + config.m_iPadding : 0) +
				this.lvwGroups.Height +
				(config.m_iPadding) +
				this.grp.Border.CalculatedWidth +
				(config.m_iPadding) +
				this.cmdOK.Height +
				(config.m_iPadding) +
				this.grpBorder.Border.CalculatedWidth;

			// Place controls
			this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
			this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;
			// The tab control and the group box share the same origin; only one of them stays
			// visible, and the other is hidden at the end of its branch.
			this.tabControl1.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
			this.tabControl1.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
			this.grp.Left = this.tabControl1.Left;
			this.grp.Top = this.tabControl1.Top;
			// dialogsize sums the height of the single group box layout, counting optional rows
			// only when enabled; if it exceeds the full screen height, name and groups go on the
			// first tab page and the active flag and comment on the second.
			if (dialogsize > Screen.PrimaryScreen.Bounds.Height)
			{
				this.vinName.Left = config.m_iPadding;
				this.vinName.Top = config.m_iPadding;
				this.lvwGroups.Left = this.vinName.Left;
				this.lvwGroups.Top = this.vinName.Top + this.vinName.Height + config.m_iPadding;
				this.chkActive.Left = this.vinName.Left;
				// On the second page the check box starts at the top, and the comment takes its
				// place when the active flag is not shown.
				this.chkActive.Top = config.m_iPadding;
				this.vinComment.Left = this.vinName.Left;
				this.vinComment.Top = (config.m_ConfigRightDialog.InputActive ? this.chkActive.Top + this.chkActive.Height + config.m_iPadding : this.chkActive.Top);
				this.tabPage1.Controls.Add(this.vinName);
				this.tabPage1.Controls.Add(this.lvwGroups);
				this.tabPage2.Controls.Add(this.chkActive);
				this.tabPage2.Controls.Add(this.vinComment);
				// The tab control must be tall enough for the taller of its two pages plus its tab
				// strip.
				this.tabControl1.Height = System.Math.Max(this.lvwGroups.Top + this.lvwGroups.Height, this.vinComment.Top + this.vinComment.Height) + config.m_iPadding + this.tabControl1.TabMinSize.Height;
				this.cmdOK.Top = this.tabControl1.Top + this.tabControl1.Height + config.m_iPadding;
				this.cmdCancel.Top = this.cmdOK.Top;
				// Cancel sits flush with the content's right edge and OK one padding to its left;
				// the outer frame then wraps the content with one padding and its border on the
				// right and bottom.
				this.cmdCancel.Left = this.tabControl1.Left + this.tabControl1.Width - this.cmdCancel.Width;
				this.cmdOK.Left = this.cmdCancel.Left - config.m_iPadding - this.cmdOK.Width;
				this.grpBorder.Size = new Size(this.tabControl1.Left + this.tabControl1.Width + config.m_iPadding + this.grpBorder.Border.CalculatedWidth, this.cmdOK.Top + this.cmdOK.Height + config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
				this.grp.Visible = false;
			}
			else
			{
				this.vinName.Left = config.m_iPadding + this.grp.Border.CalculatedWidth;
				this.vinName.Top = config.m_iPadding + this.grp.Border.CalculatedWidth;
				this.chkActive.Left = this.vinName.Left;
				// Each optional row pushes the next one down by a height and a padding when shown;
				// when hidden, the next control takes the same top.
				this.chkActive.Top = this.vinName.Top + (config.m_ConfigRightDialog.InputActive ? this.chkActive.Height + config.m_iPadding : 0);
				this.vinComment.Left = this.vinName.Left;
				this.vinComment.Top = this.chkActive.Top + (config.m_ConfigRightDialog.InputComment ? this.vinComment.Height + config.m_iPadding : 0);
				this.lvwGroups.Left = this.vinName.Left;
				this.lvwGroups.Top = this.vinComment.Top + this.vinComment.Height + config.m_iPadding;
				this.grp.Controls.Add(this.vinName);
				this.grp.Controls.Add(this.lvwGroups);
				this.grp.Controls.Add(this.chkActive);
				this.grp.Controls.Add(this.vinComment);
				// The group box ends one padding and one border below the list, and the buttons go
				// one padding below it.
				this.grp.Height = this.lvwGroups.Top + this.lvwGroups.Height + config.m_iPadding +
					this.grp.Border.CalculatedWidth;
				this.cmdOK.Top = this.grp.Top + this.grp.Height + config.m_iPadding;
				this.cmdCancel.Top = this.cmdOK.Top;
				this.cmdCancel.Left = this.grp.Left + this.grp.Width - this.cmdCancel.Width;
				this.cmdOK.Left = this.cmdCancel.Left - config.m_iPadding - this.cmdOK.Width;
				this.grpBorder.Size = new Size(this.grp.Left + this.grp.Width + config.m_iPadding +
					this.grpBorder.Border.CalculatedWidth, this.cmdOK.Top + this.cmdOK.Height +
					config.m_iPadding + this.grpBorder.Border.CalculatedWidth);
				this.tabControl1.Visible = false;
			}
			// The caption spans the frame's inner width, between its left and right borders.
			this.lblCaption.Width = this.grpBorder.Width - (2 * this.grpBorder.Border.CalculatedWidth);
			// The close button is a square 4 pixels smaller than the caption height, placed 4
			// pixels in from the frame's top right so it sits on the caption.
			this.cmdClose2.Size = new System.Drawing.Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
			this.cmdClose2.Location = new System.Drawing.Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);

			this.BackColor = SystemColors.Control;
			this.ControlBox = false;
			this.Controls.Add(this.grpBorder);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			// As CancelButton, cmdClose2 is pressed by Escape, which closes the dialog with
			// DialogResult.Cancel.
			this.CancelButton = this.cmdClose2;
			// Manual start position lets the next lines center the form on the primary screen's
			// full bounds.
			this.StartPosition = FormStartPosition.Manual;
			this.Size = new System.Drawing.Size(this.grpBorder.Width, this.grpBorder.Height);
			this.Location = new System.Drawing.Point((Screen.PrimaryScreen.Bounds.Width - this.Width)/2, (Screen.PrimaryScreen.Bounds.Height - this.Height)/2);

			// Each row is keyed by the group's Name, which SelectedGroups returns and
			// ShowChangeDialog uses to check the right's current groups; every row starts
			// unchecked.
			foreach (UserGroup i in UserManager.Groups)
			{
				this.lvwGroups.Items.Add(i.Name, new MelveLor.Forms.ListViewItem(new object[] {
																						false,
																						i.Text}));
			}
			((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lvwGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkActive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinComment)).EndInit();
		}

		/// <summary>
		/// Returns the newly added Right, or null if the dialog closed in any way other than a
		/// successful OK; the active check box starts checked for new rights.
		/// </summary>
		internal static Right ShowAddDialog (ConfigDialogs config)
		{
			FRight			dlg = new FRight();

			dlg.mDialogType 	= DialogType.Add;
			dlg.mDialogConfig	= config;

			dlg.Initialize(config);

			// Overwrites the caption and copies it to the form Text, which the warning boxes use
			// as their title.
			dlg.lblCaption.LocalizedText.Text	= "capAddRight";
			dlg.Text							= dlg.lblCaption.Text;

			dlg.chkActive.VWItem.State			= true;

			// Any result other than OK discards mRight, including a Right built by an OK click
			// whose Add was refused before the user cancelled.
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				dlg.mRight = null;
			}

			// mRight is a plain field of the form, so it can still be read after Dispose.
			dlg.Dispose();
			return dlg.mRight;
		}

		/// <summary>
		/// Looks the Right up by key; if the lookup yields null, the dialog is never built or shown
		/// and null is returned.
		/// </summary>
		internal static Right ShowChangeDialog (ConfigDialogs config, string Right)
		{
			FRight			dlg = new FRight();

			dlg.mDialogType		= DialogType.Change;
			dlg.mDialogConfig	= config;

			dlg.mRight = UserManager.Rights[Right];
			if (dlg.mRight != null)
			{
				dlg.Initialize(config);
				
				dlg.lblCaption.LocalizedText.Text	= "capChangeRight";
				dlg.Text							= dlg.lblCaption.Text;

				// The name input shows the right's Text and is disabled, so the right's key cannot
				// be edited; the key itself is kept in Tag.
				dlg.vinName.VWItem.EditableValue	= dlg.mRight.Text;
				dlg.vinName.Tag						= dlg.mRight.Name;
				dlg.vinName.Enabled					= false;
				dlg.vinComment.VWItem.EditableValue	= dlg.mRight.Comment;
				dlg.chkActive.VWItem.State			= dlg.mRight.Active;

				// Checks the row of each group the right already belongs to, using the group Name
				// as the row key.
				foreach (UserGroup i in dlg.mRight.Groups)
				{
					dlg.lvwGroups.Items[i.Name].SubItems["Selected"] = true;
				}
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					dlg.mRight = null;
					dlg.Dispose();
				}
			}
			
			return dlg.mRight;
		}

		/// <summary>
		/// With valid input, Add creates a fresh Right named from the name input, while Change
		/// reuses mRight; both then copy the active flag, comment and checked groups and submit
		/// them. Only a Succeeded result sets OK and closes; otherwise a localized warning keyed by
		/// the result name is shown and the dialog stays open for another try.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (this.CheckInput())
			{
				if (this.mDialogType == DialogType.Add)
				{
					mRight			= new Right();
					mRight.Name		= vinName.VWItem.EditableValue as string;
				}

				mRight.Active	= chkActive.VWItem.State;
				mRight.Comment	= vinComment.VWItem.EditableValue as string;
				mRight.Groups.Set(SelectedGroups());

				if (this.mDialogType == DialogType.Add)
				{
					AddRightSuccess	success = UserManager.Rights.Add(mRight);
					if (success == AddRightSuccess.Succeeded)
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					else
					{
						FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Standard, "Dialogs.UserManagement.AddRightSuccess."+success.ToString()), this.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				if (this.mDialogType == DialogType.Change)
				{
					ChangeRightSuccess	success = UserManager.Rights.Change(mRight);

					if (success == ChangeRightSuccess.Succeeded)
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					else
					{
						FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Standard, "Dialogs.UserManagement.AddRightSuccess."+success.ToString()), this.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Collects the keys of all rows whose Selected value is true, in list order; when no row
		/// is checked it returns an empty array.
		/// </summary>
		private string[] SelectedGroups ()
		{
			ArrayList	list = new ArrayList();

			foreach(MelveLor.Forms.ListViewItem lvwitem in lvwGroups.Items)
			{
				if ((bool) lvwitem.Values["Selected"])
				{
					list.Add(lvwitem.Key);
				}
			}
			{
				string[]	ret = new string[list.Count];
			
				list.CopyTo(ret);
				return ret;
			}
		}

		/// <summary>
		/// An empty name is refused: a warning is shown and focus returns to the name input so the
		/// user can correct it.
		/// </summary>
		private bool CheckInput()
		{
			if ((string) vinName.VWItem.EditableValue == "")
			{
				FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.TextTypes.Standard, "@Dialogs.UserManagement.AddRightSuccess.NoName", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				vinName.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Records where the pointer went down inside the caption; this point is the anchor for the
		/// drag.
		/// </summary>
		private void lblCaption_MouseDown(object sender, MouseEventArgs e)
		{
			this.mX=e.X;
			this.mY=e.Y;
		}

		private void lblCaption_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button==MouseButtons.Left)
			{
				if (this.mX!=-1)
				{
					// The label moves with the form, so the pointer's offset from the anchor is
					// how far to move: pressing at (10,5) and moving to (15,8) shifts the form by
					// (5,3).
					Location=new Point(Location.X-this.mX+e.X, Location.Y-this.mY+e.Y);
				}
			}
		}

		private void lblCaption_MouseUp(object sender, MouseEventArgs e)
		{
			// Resets the sentinel so later moves without a fresh mouse-down do nothing.
			this.mX=-1;
			this.mY=-1;
		}
	}
}
