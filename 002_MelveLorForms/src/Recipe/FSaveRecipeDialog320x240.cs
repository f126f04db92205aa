/*
 * A modal dialog lets the user edit a recipe file's name and description and then save them
 * through a RecipeClassHandler. The constructor first stores the current name and description as
 * backups. Edits in the two input fields are written straight into the handler's RecipeFile as
 * they happen. Save persists the file and closes with OK. Any other close makes the Closing
 * handler restore the backups. ShowSaveRecipeDialog wraps creating, showing and disposing the
 * dialog.
 */
using System;
using MelveLor.DataAccess;
using System.Windows.Forms;

namespace MelveLor.Forms.Recipe
{
	internal class FSaveRecipeDialog320x240 : System.Windows.Forms.Form
	{
		private VarIn vinFileName;
		private VarIn vinFileDescription;

		private string _fileNameBackup = "";
		private string _fileDescriptionBackup = "";

		private CommandButton cmdOK;
		private RecipeClassHandler recipeClassHandler;
		private MelveLor.Forms.Label label1;
		private CommandButton cmdCancel;

		public FSaveRecipeDialog320x240(RecipeClassHandler recipeClassHandler)
		{
			InitializeComponent();
			InitializeMelveLorComponents();

			if (recipeClassHandler == null)
				throw new ArgumentNullException("recipeClassHandler");

			// The backups are taken before SetupDialog enables the fields, so they hold the values
			// from before any edit in this dialog.
			this._fileNameBackup = recipeClassHandler.RecipeFile.FileName;
			this._fileDescriptionBackup = recipeClassHandler.RecipeFile.FileDescription;

			this.recipeClassHandler = recipeClassHandler;
			this.SetupDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private CommandButton cmdClose;

		#region Designer Code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSaveRecipeDialog320x240));
			this.vinFileDescription = new MelveLor.Forms.VarIn();
			this.vinFileName = new MelveLor.Forms.VarIn();
			this.cmdOK = new MelveLor.Forms.CommandButton();
			this.label1 = new MelveLor.Forms.Label();
			this.cmdCancel = new MelveLor.Forms.CommandButton();
			this.cmdClose = new MelveLor.Forms.CommandButton();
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
			this.vinFileDescription.Size = new System.Drawing.Size(315, 40);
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
			this.vinFileName.Size = new System.Drawing.Size(315, 40);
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
			this.cmdOK.Location = new System.Drawing.Point(102, 188);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(100, 40);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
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
			this.cmdCancel.Location = new System.Drawing.Point(208, 188);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 40);
			this.cmdCancel.TabIndex = 0;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
			this.cmdClose.Location = new System.Drawing.Point(282, 2);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(36, 36);
			this.cmdClose.TabIndex = 6;
			// 
			// FSaveRecipeDialog320x240
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(320, 240);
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
			this.Name = "FSaveRecipeDialog320x240";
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

		#endregion

		#region Dialog-Functions

		/// <summary>
		/// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
		/// after the result is read.
		/// </summary>
		public static DialogResult ShowSaveRecipeDialog(RecipeClassHandler recipeClassHandler)
		{
			FSaveRecipeDialog320x240 frfd = new FSaveRecipeDialog320x240(recipeClassHandler);
			DialogResult dr = frfd.ShowDialog();
			frfd.Dispose();
			return dr;
		}

		#endregion

		#region Dialog-Setup Functions

		/// <summary>
		/// This replaces the designer texts with localized ones and enables both input fields,
		/// which the designer leaves disabled. The window is then centred on the primary screen;
		/// for example, a screen 1024 wide and a form 320 wide give x = 352.
		/// </summary>
		private void SetupDialog()
		{
			this.cmdCancel.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Static, "Dialogs.Common.cmdCancel");

			this.vinFileName.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Static;
			this.vinFileName.Label.Text.TextGroup = "Dialogs.Recipe";
			this.vinFileName.Label.Text.Text = "lblFileName";
			this.vinFileDescription.Label.Text.TextType = MelveLor.LanguageSwitching.TextTypes.Static;
			this.vinFileDescription.Label.Text.TextGroup = "Dialogs.Recipe";
			this.vinFileDescription.Label.Text.Text = "lblFileDescription";

			this.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Static, "Dialogs.Recipe.capSaveRecipe");

			this.cmdOK.Text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Static, "Dialogs.Common.cmdSave");

			this.vinFileName.Enabled = true;
			this.vinFileDescription.Enabled = true;

			this.Location = new System.Drawing.Point(
				(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2,
				(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Save runs before DialogResult is set. Setting DialogResult to OK closes the modal form,
		/// and Closing then sees OK and skips the undo. If Save throws, the dialog stays open.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			this.recipeClassHandler.Save();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// The null check covers events raised before the constructor stores the handler, because
		/// the handlers are wired in InitializeComponent, which runs first.
		/// </summary>
		private void vinFileName_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
		{
			if (this.recipeClassHandler != null)
				this.recipeClassHandler.RecipeFile.FileName = e.Value.ToString();
		}

		/// <summary>
		/// This reads the field's editable value instead of the event argument, so typed text
		/// reaches RecipeFile too.
		/// </summary>
		private void vinFileName_TextChanged(object sender, System.EventArgs e)
		{
			if (this.recipeClassHandler != null)
				this.recipeClassHandler.RecipeFile.FileName = this.vinFileName.VWItem.EditableValue.ToString();
		}

		private void vinFileDescription_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
		{
			if (this.recipeClassHandler != null)
				this.recipeClassHandler.RecipeFile.FileDescription = e.Value.ToString();
		}

		private void vinFileDescription_TextChanged(object sender, System.EventArgs e)
		{
			if (this.recipeClassHandler != null)
				this.recipeClassHandler.RecipeFile.FileDescription = this.vinFileDescription.VWItem.EditableValue.ToString();
		}


		private void UndoChanges()
		{
			this.recipeClassHandler.RecipeFile.FileName = this._fileNameBackup;
			this.recipeClassHandler.RecipeFile.FileDescription = this._fileDescriptionBackup;
		}

		/// <summary>
		/// Cancel, the close button and any other close path all leave DialogResult other than OK,
		/// so the in-memory name and description are put back.
		/// </summary>
		private void FRecipeFileDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
			{
				this.UndoChanges();
			}
		}

		#endregion

		#region MelveLor

		private void InitializeMelveLorComponents()
		{
			((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vinFileName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
		}

		#endregion

		/// <summary>
		/// No code is needed here, because the button's DialogResult of Cancel already closes the
		/// form and Closing reverts the edits.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
		}
	}
}
