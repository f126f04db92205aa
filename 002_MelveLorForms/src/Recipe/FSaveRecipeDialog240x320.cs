/*
 * Shows a modal 240x320 dialog for editing a recipe file's name and description and saving it
 * through a RecipeClassHandler. Edits in either field are written into the handler's RecipeFile as
 * they happen. The constructor keeps the original values, and Closing restores them unless
 * DialogResult is OK, which only cmdOK_Click sets after Save. ShowSaveRecipeDialog creates the
 * dialog, shows it, disposes it and returns its result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelveLor.Forms.Recipe
{
  /// <summary>
  /// Summary description for FSaveRecipeDialog240x320.
  /// </summary>
  internal class FSaveRecipeDialog240x320 : System.Windows.Forms.Form
  {
    private VarIn vinFileName;
    private VarIn vinFileDescription;
    private CommandButton cmdOK;
    private RecipeClassHandler recipeClassHandler;
    private Label label1;
    private CommandButton cmdCancel;
    private CommandButton cmdClose;
    
    /// <summary>
    /// The name and description held before editing, captured in the constructor and written back
    /// by UndoChanges.
    /// </summary>
    string _fileNameBackup = "";
    string _fileDescriptionBackup = "";


    public FSaveRecipeDialog240x320(RecipeClassHandler recipeClassHandler)
    {
      InitializeComponent();  
      InitializeMelveLorComponents();

      // This check runs only after both initialize calls.
      if(recipeClassHandler == null)
      {
        throw new System.ArgumentNullException("recipeClassHandler");
      }

      _fileNameBackup = recipeClassHandler.RecipeFile.FileName;
      _fileDescriptionBackup = recipeClassHandler.RecipeFile.FileDescription;

      this.recipeClassHandler = recipeClassHandler;

      this.SetupDialog();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSaveRecipeDialog240x320));
      this.vinFileDescription = new VarIn();
      this.vinFileName = new VarIn();
      this.cmdOK = new CommandButton();
      this.label1 = new Label();
      this.cmdCancel = new CommandButton();
      this.cmdClose = new CommandButton();
      ((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinFileName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).BeginInit();
      this.SuspendLayout();
      // 
      // vinFileDescription
      // 
      this.vinFileDescription.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileDescription.DataBackColor = System.Drawing.Color.Empty;
      this.vinFileDescription.Enabled = false;
      this.vinFileDescription.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileDescription.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.vinFileDescription.Label.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vinFileDescription.Label.Text.Text = "Description";
      this.vinFileDescription.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileDescription.Location = new System.Drawing.Point(3, 92);
      this.vinFileDescription.Name = "vinFileDescription";
      this.vinFileDescription.RestoreOnLostFocus = false;
      this.vinFileDescription.Size = new System.Drawing.Size(235, 40);
      this.vinFileDescription.TabIndex = 3;
      this.vinFileDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileDescription.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileDescription.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.vinFileDescription.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vinFileDescription.Unit.SizeRatio = 0.25;
      this.vinFileDescription.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileDescription.VWItem.Name = "__UNLINKED_BSTR";
      this.vinFileDescription.Change += new MelveLor.DataAccess.ChangeHandler(this.vinFileDescription_Change);
      this.vinFileDescription.TextChanged += new System.EventHandler(this.vinFileDescription_TextChanged);
      // 
      // vinFileName
      // 
      this.vinFileName.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileName.DataBackColor = System.Drawing.Color.Empty;
      this.vinFileName.Enabled = false;
      this.vinFileName.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileName.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.vinFileName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vinFileName.Label.Text.Text = "Filename";
      this.vinFileName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileName.Location = new System.Drawing.Point(3, 46);
      this.vinFileName.Name = "vinFileName";
      this.vinFileName.RestoreOnLostFocus = false;
      this.vinFileName.Size = new System.Drawing.Size(235, 40);
      this.vinFileName.TabIndex = 4;
      this.vinFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileName.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.vinFileName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.vinFileName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vinFileName.Unit.SizeRatio = 0.25;
      this.vinFileName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.vinFileName.VWItem.Name = "__UNLINKED_BSTR";
      this.vinFileName.Change += new MelveLor.DataAccess.ChangeHandler(this.vinFileName_Change);
      this.vinFileName.TextChanged += new System.EventHandler(this.vinFileName_TextChanged);
      // 
      // cmdOK
      // 
      this.cmdOK.LocalizedText.Text = "Save";
      this.cmdOK.Location = new System.Drawing.Point(22, 268);
      this.cmdOK.Name = "cmdOK";
      this.cmdOK.Size = new System.Drawing.Size(100, 40);
      this.cmdOK.TabIndex = 1;
      this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.label1.Border.Style = MelveLor.Forms.BorderStyle.None;
      this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Bold);
      this.label1.FontClass = "Captions";
      this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.label1.LocalizedText.Text = "RecipeDialog";
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(320, 40);
      this.label1.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
      // 
      // cmdCancel
      // 
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdCancel.LocalizedText.Text = "Cancel";
      this.cmdCancel.Location = new System.Drawing.Point(128, 268);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new System.Drawing.Size(100, 40);
      this.cmdCancel.TabIndex = 0;
      this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
      // 
      // cmdClose
      // 
      this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
      this.cmdClose.Location = new System.Drawing.Point(202, 2);
      this.cmdClose.Name = "cmdClose";
      this.cmdClose.Size = new System.Drawing.Size(36, 36);
      this.cmdClose.TabIndex = 6;
      // 
      // FSaveRecipeDialog240x320
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.ClientSize = new System.Drawing.Size(240, 320);
      this.ControlBox = false;
      this.Controls.Add(this.cmdClose);
      this.Controls.Add(this.vinFileName);
      this.Controls.Add(this.vinFileDescription);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOK);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FSaveRecipeDialog240x320";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FRecipeFileDialog_Closing);
      ((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinFileName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdClose)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Returns OK only after the Save button has run Save; closing any other way gives Cancel and
    /// reverts the edits.
    /// </summary>
    public static DialogResult ShowSaveRecipeDialog(RecipeClassHandler recipeClassHandler)
    {
      FSaveRecipeDialog240x320 frm = new FSaveRecipeDialog240x320(recipeClassHandler);
      DialogResult result = frm.ShowDialog();
      frm.Dispose();
      return result;
    }

    /// <summary>
    /// Applies localized texts, enables the two fields that InitializeComponent left disabled, and
    /// centers the form on the primary screen.
    /// </summary>
    private void SetupDialog()
    {

      this.cmdCancel.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.TON, "Dialogs.Common.cmdCancel");
      this.vinFileName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.vinFileName.Label.Text.TextGroup = "Dialogs.Recipe";
      this.vinFileName.Label.Text.Text = "lblFileName";
      this.vinFileDescription.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.TON;
      this.vinFileDescription.Label.Text.TextGroup = "Dialogs.Recipe";
      this.vinFileDescription.Label.Text.Text = "lblFileDescription";
      this.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.TON, "Dialogs.Recipe.capSaveRecipe");
      this.cmdOK.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.TON, "Dialogs.Common.cmdSave");

      this.vinFileName.Enabled = true;
      this.vinFileDescription.Enabled = true;

      this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width)/2, (Screen.PrimaryScreen.Bounds.Height - this.Height)/2);
    }

    /// <summary>
    /// Setting OK closes the modal form and tells the Closing handler to keep the edits; if Save
    /// throws, DialogResult is not set.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
      recipeClassHandler.Save();
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Both this Change handler and the TextChanged handler below write the same property, this one
    /// from the event value and the other from EditableValue.
    /// </summary>
    private void vinFileName_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
    {
      if(recipeClassHandler != null)
      {
        recipeClassHandler.RecipeFile.FileName = e.Value.ToString();
      }
    }

    private void vinFileName_TextChanged(object sender, System.EventArgs e)
    {
      if(recipeClassHandler != null)
      {
        recipeClassHandler.RecipeFile.FileName = vinFileName.VWItem.EditableValue.ToString();
      }
    }

    private void vinFileDescription_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
    {
      if(recipeClassHandler != null)
      {
        recipeClassHandler.RecipeFile.FileDescription = e.Value.ToString();
      }
    }

    private void vinFileDescription_TextChanged(object sender, System.EventArgs e)
    {
      if(recipeClassHandler != null)
      {
        recipeClassHandler.RecipeFile.FileDescription = vinFileDescription.VWItem.EditableValue.ToString();
      }
    }

    private void UndoChanges()
    {
      // Reset recipe name and description
      recipeClassHandler.RecipeFile.FileName = _fileNameBackup;
      recipeClassHandler.RecipeFile.FileDescription = _fileDescriptionBackup;
    }


    /// <summary>
    /// Any close other than OK, including cmdCancel and cmdClose, reverts the name and description.
    /// </summary>
    private void FRecipeFileDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if(DialogResult != DialogResult.OK)
      {
        UndoChanges();
      }
    }


    private void InitializeMelveLorComponents()
    {
      ((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vinFileName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
    }

    /// <summary>
    /// This handler is empty; the button closes the form through its Cancel DialogResult.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
    
    }
  }

}
