/*
 * Shows a borderless modal dialog that lists every right in UserManager.Rights and lets the user
 * add, change, activate, deactivate or remove the selected one. The static ShowDialog creates the
 * form, stores the config, calls Initialize to build, localize, size and fill the controls, then
 * shows the form modally. Each list row is keyed by the right's Name, and the handlers use that
 * key to look the right up again, so UserManager and the row stay in step. The form has no system
 * border, so dragging the caption label moves the window using the mX/mY press offsets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MelveLor.UserManagement;
using MelveLor.Forms;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Summary description for FRights.
  /// </summary>
  internal class FRights : System.Windows.Forms.Form
  {
    /// <summary>
    /// Cursor position inside the caption label at the last mouse press; -1 means no drag is in
    /// progress, which lblCaption_MouseMove checks.
    /// </summary>
    private int mX = -1;
    private int mY = -1;
    /// <summary>
    /// Set by ShowDialog before Initialize runs, because the click handlers pass it to the
    /// sub-dialogs and message boxes.
    /// </summary>
    private ConfigDialogs mDialogConfig;
    private GroupBox grpBorder;
    private CommandButton cmdClose2;
    private Label lblCaption;
    private CommandButton cmdDeactivate;
    private CommandButton cmdActivate;
    private ListView lvwRights;
    private CommandButton cmdChange;
    private CommandButton cmdAdd;
    private CommandButton cmdRemove;
    private CommandButton cmdClose;

    /// <summary>
    /// The constructor builds nothing; controls exist only after Initialize, so the form is meant
    /// to be created through ShowDialog.
    /// </summary>
    internal FRights()
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    /// <summary>
    /// Builds every control in code, applies localization keys, config-driven sizes and
    /// authorization, and computes the layout from the measured sizes before loading the rights; it
    /// must run before the form is shown.
    /// </summary>
    private void Initialize(ConfigDialogs config)
    {
      this.grpBorder = new GroupBox();
      this.cmdClose2 = new CommandButton();
      this.lblCaption = new Label();
      this.cmdClose = new CommandButton();
      this.cmdRemove = new CommandButton();
      this.cmdDeactivate = new CommandButton();
      this.cmdActivate = new CommandButton();
      this.cmdChange = new CommandButton();
      this.cmdAdd = new CommandButton();
      this.lvwRights = new ListView();
      ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdRemove)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdDeactivate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdActivate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdChange)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdAdd)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lvwRights)).BeginInit();
      // 
      // grpBorder
      // 
      this.grpBorder.Border.Style = MelveLor.Forms.BorderStyle.ButtonUp;
      // All controls, including the caption and the small close button, sit inside grpBorder,
      // whose size later becomes the form size.
      this.grpBorder.Controls.Add(this.lvwRights);
      this.grpBorder.Controls.Add(this.cmdAdd);
      this.grpBorder.Controls.Add(this.cmdChange);
      this.grpBorder.Controls.Add(this.cmdActivate);
      this.grpBorder.Controls.Add(this.cmdDeactivate);
      this.grpBorder.Controls.Add(this.cmdRemove);
      this.grpBorder.Controls.Add(this.cmdClose);
      this.grpBorder.Controls.Add(this.cmdClose2);
      this.grpBorder.Controls.Add(this.lblCaption);
      this.grpBorder.Location = new System.Drawing.Point(0, 0);
      this.grpBorder.TextAlign = ContentAlign.TopLeft;
      // 
      // cmdClose2
      // 
      this.cmdClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      // The small "x" button stands in for a title-bar close; its Cancel result closes the modal
      // form.
      this.cmdClose2.LocalizedText.Text = "x";
      DialogsHelper.ResizeControl(this.cmdClose2, config);
      // 
      // lblCaption
      // 
      this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.lblCaption.LocalizedText.Text = "capRightsOverview";
      this.lblCaption.LocalizedText.TextGroup = "Dialogs.UserManagement";
      this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
      // These three handlers let the caption label drag the borderless window.
      this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
      this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
      this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseUp);
      DialogsHelper.ResizeControl(this.lblCaption, config);
      // 
      // cmdClose
      // 
      this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cmdClose.LocalizedText.Text = "cmdClose";
      this.cmdClose.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdClose.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      DialogsHelper.ResizeControl(this.cmdClose, config);
      // 
      // cmdRemove
      // 
      this.cmdRemove.Authorization.Enabled = false;
      this.cmdRemove.LocalizedText.Text = "cmdRemove";
      this.cmdRemove.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdRemove.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
      DialogsHelper.ResizeControl(this.cmdRemove, config);
      // Applies the remove-button authorization setting from the users dialog config; the other
      // buttons get theirs the same way.
      DialogsHelper.SetAuthorization(this.cmdRemove.Authorization, config.m_ConfigUsersDialog.AuthorizationRemoveButton);
      // 
      // cmdDeactivate
      // 
      this.cmdDeactivate.Authorization.Enabled = false;
      this.cmdDeactivate.LocalizedText.Text = "cmdDeactivate";
      this.cmdDeactivate.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdDeactivate.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.cmdDeactivate.Click += new System.EventHandler(this.cmdDeactivate_Click);
      DialogsHelper.ResizeControl(this.cmdDeactivate, config);
      DialogsHelper.SetAuthorization(this.cmdDeactivate.Authorization, config.m_ConfigUsersDialog.AuthorizationDeactivateButton);
      // 
      // cmdActivate
      // 
      this.cmdActivate.Authorization.Enabled = false;
      this.cmdActivate.LocalizedText.Text = "cmdActivate";
      this.cmdActivate.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdActivate.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.cmdActivate.Click += new System.EventHandler(this.cmdActivate_Click);
      DialogsHelper.ResizeControl(this.cmdActivate, config);
      DialogsHelper.SetAuthorization(this.cmdActivate.Authorization, config.m_ConfigUsersDialog.AuthorizationActivateButton);
      // 
      // cmdChange
      // 
      this.cmdChange.Authorization.Enabled = false;
      this.cmdChange.LocalizedText.Text = "cmdChange";
      this.cmdChange.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdChange.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.cmdChange.Click += new System.EventHandler(this.cmdChange_Click);
      DialogsHelper.ResizeControl(this.cmdChange, config);
      DialogsHelper.SetAuthorization(this.cmdChange.Authorization, config.m_ConfigUsersDialog.AuthorizationChangeButton);
      // 
      // cmdAdd
      // 
      this.cmdAdd.LocalizedText.Text = "cmdAdd";
      this.cmdAdd.LocalizedText.TextGroup = "Dialogs.Common";
      this.cmdAdd.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      DialogsHelper.ResizeControl(this.cmdAdd, config);
      DialogsHelper.SetAuthorization(this.cmdAdd.Authorization, config.m_ConfigUsersDialog.AuthorizationAddButton);
      // 
      // lvwRights
      // 
      this.lvwRights.Columns.AddRange(new ListViewBaseColumn[3] {
                                                                  new ListViewCheckBoxColumn("hdrActive", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.TON, "Active", 10, System.Windows.Forms.HorizontalAlignment.Center, ColumnTypes.CheckBox, true, false, (short)36, true),
                                                                  new ListViewTextColumn( "hdrName", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.TON, "Name", 20, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true),
                                                                  new ListViewTextColumn( "hdrComment", "Dialogs.UserManagement", MelveLor.LanguageSwitching.TextTypes.TON, "Comment", 30, System.Windows.Forms.HorizontalAlignment.Left, ColumnTypes.Text, true, true)});
      // The keys "Active", "Name" and "Comment" in the column definitions are the same keys used
      // by Columns[...] below and by SubItems[...] in RightToItem, so renaming one means renaming
      // all of them.
      this.lvwRights.ItemAutoHeight = true;
      this.lvwRights.ScrollBarProperties.ShowEndButtons = true;
      this.lvwRights.ScrollBarProperties.ShowPageButtons = true;
      this.lvwRights.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
      this.lvwRights.SuspendResize = false;
      this.lvwRights.SelectedIndexChanged += new SelectedIndexChangedEventHandler(this.lvwRights_SelectedIndexChanged);
      // Only the Active and Comment columns can be hidden by config; Name stays visible.
      this.lvwRights.Columns["Active"].Visible = config.m_ConfigRightsDialog.ColumnActive;
      this.lvwRights.Columns["Comment"].Visible = config.m_ConfigRightsDialog.ColumnComment;
      DialogsHelper.ResizeControl(this.lvwRights, config);
      // w is the widest of the six buttons, and every button is later set to this width so the row
      // looks even.
      int w = DialogsHelper.Maximum(new int[] {this.cmdAdd.Width, this.cmdChange.Width, this.cmdActivate.Width, this.cmdDeactivate.Width, this.cmdRemove.Width, this.cmdClose.Width});
      // Height left for data rows on the working area after subtracting two group borders,
      // caption, button row, three paddings, scrollbar, header and two list borders. For example,
      // 1000 - 4 - 24 - 30 - 15 - 16 - 20 - 2 = 889.
      int h = Screen.PrimaryScreen.WorkingArea.Height - 2 * this.grpBorder.Border.CalculatedWidth - this.lblCaption.Height - this.cmdClose.Height - 3 * config.m_iPadding - this.lvwRights.ScrollBarWidth - this.lvwRights.Header.Height - 2 * this.lvwRights.Border.CalculatedWidth;
      // Integer division drops a partial row; with ItemHeight 20, 889 gives 44 rows, which the cap
      // below cuts to 16.
      int ccdataRows = h / this.lvwRights.ItemHeight;
      if (ccdataRows > 16)
      {
        ccdataRows = 16;
      }
                  
      // The list height is rebuilt from the row count so no row is cut off; for example 16 + 20 +
      // 16 * 20 + 2 = 358.
      this.lvwRights.Height = this.lvwRights.ScrollBarWidth + this.lvwRights.Header.Height + ccdataRows * this.lvwRights.ItemHeight + 2*this.lvwRights.Border.CalculatedWidth;
      this.cmdAdd.Width = w;
      this.cmdChange.Width = w;
      this.cmdActivate.Width = w;
      this.cmdDeactivate.Width = w;
      this.cmdRemove.Width = w;
      this.cmdClose.Width = w;

      // The caption starts at the inner edge of the group border.
      this.lblCaption.Left = this.grpBorder.Border.CalculatedWidth;
      this.lblCaption.Top = this.grpBorder.Border.CalculatedWidth;
                  
      this.lvwRights.Left = config.m_iPadding + this.grpBorder.Border.CalculatedWidth;
      this.lvwRights.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;
      // All buttons share one row, one padding below the list.
      this.cmdAdd.Top = this.lvwRights.Top + this.lvwRights.Height + config.m_iPadding;
      this.cmdChange.Top = this.cmdAdd.Top;
      this.cmdActivate.Top = this.cmdAdd.Top;
      this.cmdDeactivate.Top = this.cmdAdd.Top;
      this.cmdRemove.Top = this.cmdAdd.Top;
      this.cmdClose.Top = this.cmdAdd.Top;

      // The five action buttons run left to right with one padding between them; cmdClose is
      // placed after the list width is final.
      this.cmdAdd.Left = this.lvwRights.Left;
      this.cmdChange.Left = this.cmdAdd.Left + this.cmdAdd.Width + config.m_iPadding;
      this.cmdActivate.Left = this.cmdChange.Left + this.cmdChange.Width + config.m_iPadding;
      this.cmdDeactivate.Left = this.cmdActivate.Left + this.cmdActivate.Width + config.m_iPadding;
      this.cmdRemove.Left = this.cmdDeactivate.Left + this.cmdDeactivate.Width + config.m_iPadding;
      
      // The width must hold at least six buttons plus paddings, and otherwise the current width is
      // capped to the screen width minus four paddings. For example, with w=80, padding 5, screen
      // 1024 and a current width of 400, the result is Max(510, Min(1004, 400)) = 510.
      this.lvwRights.Width = Math.Max(6 * (w + config.m_iPadding), Math.Min(Screen.PrimaryScreen.Bounds.Width - 4 * config.m_iPadding, this.lvwRights.Width));
      // Called only after the list width is final, so the rightmost column is fitted to that
      // width.
      DialogsHelper.MaximizeRightMostColumn(this.lvwRights);

      // Right-aligns cmdClose with the right edge of the list.
      this.cmdClose.Left = this.lvwRights.Left + this.lvwRights.Width - this.cmdClose.Width;

      // Width is the list plus one padding and one border on each side; height ends one padding
      // and one border below the button row.
      this.grpBorder.Size = new Size(2 * config.m_iPadding + this.lvwRights.Width  + 2*this.grpBorder.Border.CalculatedWidth, this.cmdClose.Top + this.cmdClose.Height + config.m_iPadding + grpBorder.Border.CalculatedWidth);
      this.lblCaption.Width = this.grpBorder.Width - 2 * this.grpBorder.Border.Width;

      // The close button is a square 4 px smaller than the caption height, set 4 px in from the
      // top and right of the box over the caption.
      this.cmdClose2.Size = new Size(this.lblCaption.Height - 4, this.lblCaption.Height - 4);
      this.cmdClose2.Location = new Point(this.grpBorder.Width - this.cmdClose2.Width - 4, 4);

      this.BackColor = System.Drawing.SystemColors.Control;
      // With no system title bar, the caption label and cmdClose2 replace it; CancelButton also
      // lets Escape close through cmdClose2.
      this.ControlBox = false;
      this.Controls.Add(this.grpBorder);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      // The form text copies the localized caption and is later used as the title of the message
      // boxes.
      this.Text = this.lblCaption.Text;
      this.CancelButton = this.cmdClose2;
      // Manual start position is needed so the Location below is honored; it centers the form on
      // the primary screen bounds.
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Size = new Size(this.grpBorder.Width, this.grpBorder.Height);
      this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width)/2, (Screen.PrimaryScreen.Bounds.Height - this.Height)/2);
      
      ListViewItem lvitem;
      // Each right becomes a row keyed by right.Name, and later handlers cast that key back to a
      // string.
      foreach (Right right in UserManager.Rights)
      {
        lvitem = new ListViewItem();
        this.lvwRights.Items.Add(right.Name, lvitem);
        RightToItem(right, lvitem);
      }

      ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdRemove)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdDeactivate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdActivate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdChange)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdAdd)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lvwRights)).EndInit();
    }
    
    /// <summary>
    /// Blocks until the dialog closes, then disposes it; mDialogConfig is set before Initialize
    /// because the handlers read it.
    /// </summary>
    internal static void ShowDialog(ConfigDialogs config)
    {
      FRights frm = new FRights();
      frm.mDialogConfig = config;
      frm.Initialize(config);
      frm.ShowDialog();
      frm.Dispose();
    }

    /// <summary>
    /// Fills the row cells from the right, showing Text in the Name column while the row key is
    /// Name. Each cell is set in its own try with an empty catch, so an exception on one cell is
    /// ignored and the other cells are still set.
    /// </summary>
    private void RightToItem(Right right, ListViewItem item)
    {
      try{item.SubItems["Active"] = right.Active;}catch{}
      try{item.SubItems["Name"] = right.Text;}catch{}
      try{item.SubItems["Comment"] = right.Comment;}catch{}
    }

    /// <summary>
    /// ShowAddDialog returns null when nothing was added; otherwise a new row is appended for the
    /// returned right.
    /// </summary>
    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
      Right right = FRight.ShowAddDialog(this.mDialogConfig);
      if (right != null)
      {
        ListViewItem lvitem = new ListViewItem();
        this.lvwRights.Items.Add(right.Name, lvitem);
        RightToItem(right, lvitem);
      }
    }

    /// <summary>
    /// Does nothing without a selection; a null result from the change dialog leaves the row as it
    /// was.
    /// </summary>
    private void cmdChange_Click(object sender, System.EventArgs e)
    {
      Right right;
      ListViewItem lvitem = this.lvwRights.SelectedItem;
      if (lvitem == null) return;
      right = FRight.ShowChangeDialog(this.mDialogConfig, (string)lvitem.Key); 
      if (right != null)
      {
        RightToItem(right, lvitem);
      }
    }

    /// <summary>
    /// After a Yes answer, the row is removed only if Rights.Remove reports success, so the list
    /// keeps matching UserManager.
    /// </summary>
    private void cmdRemove_Click(object sender, System.EventArgs e)
    {
      ListViewItem lvitem = this.lvwRights.SelectedItem;
      if (lvitem != null)
      {
        if (FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.TextTypes.TON, "@Dialogs.UserManagement.msgRemoveRight", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          if (MelveLor.UserManagement.UserManager.Rights.Remove((string)lvitem.Key))
          {
            this.lvwRights.Items.Remove(lvitem);
          }
        }
      }
    }

    /// <summary>
    /// Index -1 means no row is selected, which disables the four selection-dependent buttons;
    /// cmdAdd is left alone.
    /// </summary>
    private void lvwRights_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
    {
      this.cmdRemove.Authorization.Enabled = (e.Index != -1);
      this.cmdChange.Authorization.Enabled = (e.Index != -1);
      this.cmdActivate.Authorization.Enabled = (e.Index != -1);
      this.cmdDeactivate.Authorization.Enabled = (e.Index != -1);
    }

    private void cmdActivate_Click(object sender, System.EventArgs e)
    {
      this.ChangeRightState(true);
    }

    private void cmdDeactivate_Click(object sender, System.EventArgs e)
    {
      this.ChangeRightState(false);
    }

    /// <summary>
    /// Shared by Activate and Deactivate. It looks up the selected right by its key, sets Active
    /// and submits it through Rights.Change. The row is refreshed only when the result is
    /// Succeeded; otherwise a warning is shown.
    /// </summary>
    private void ChangeRightState(bool active)
    {
      Right right;
      ListViewItem lvitem = this.lvwRights.SelectedItem;
      ChangeRightSuccess result;
      if (lvitem != null)
      {
        right = UserManager.Rights[(string)lvitem.Key];
        if (right != null)
        {
          right.Active = active;
          result = UserManager.Rights.Change(right);
          if (result == ChangeRightSuccess.Succeeded)
          {
            RightToItem(right, lvitem);
          }
          else
          {
            // The message text key ends with the enum name of the failed result, so each
            // ChangeRightSuccess value needs a matching text entry.
            FMessageBox.Show(this.mDialogConfig, MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.TON, "Dialogs.UserManagement.ChangeRightSuccess." + result.ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
      }
    }

    /// <summary>
    /// Records the press point relative to the label; this starts the drag.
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
        // Shifts the form by the cursor's offset from the press point, so the grabbed point stays
        // under the cursor; for example, a press at (10,5) and a move to (15,8) move the form by
        // (5,3).
        this.Location = new Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y); 
      }
    }

    private void lblCaption_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Resetting to -1 ends the drag, so later moves without a new press are ignored.
      this.mX = -1;
      this.mY = -1;
    }
  }
}
