/*
 * Shows the same load/delete recipe dialog laid out for a 320x240 screen, with Load, Delete and
 * the cancel image button along the top header row. The constructor snapshots the handler's file
 * name and description, binds and fills the RecipeList, then sets localized texts, the Delete
 * button's enabled state and the centered position. Load calls the handler's Load and closes with
 * OK, and Delete calls its Delete and refreshes the list. Closing with any other result restores
 * the snapshot.
 */
namespace MelveLor.Forms.Recipe
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using MelveLor;
	using MelveLor.LanguageSwitching;
	using MelveLor.Internals;

	internal class FLoadRecipeDialog320x240 : System.Windows.Forms.Form
	{
		private MelveLor.Forms.Recipe.RecipeList lvFiles;
		private MelveLor.Forms.CommandButton cmdDelete;
		private MelveLor.Forms.CommandButton cmdOK;
		private MelveLor.Forms.Recipe.RecipeClassHandler recipeClassHandler;
		private MelveLor.Forms.Label lbHeader;
		private MelveLor.Forms.CommandButton cmdCancel;

		private string _fileNameBackup = "";
		private string _fileDescriptionBackup = "";

		public FLoadRecipeDialog320x240(MelveLor.Forms.Recipe.RecipeClassHandler recipeClassHandler)
		{
			InitializeComponent();

			InitializeMelveLorComponents();

			if (recipeClassHandler == null)
				throw(new ArgumentNullException("recipeClassHandler"));

			_fileNameBackup = recipeClassHandler.RecipeFile.FileName;
			_fileDescriptionBackup = recipeClassHandler.RecipeFile.FileDescription;

			this.recipeClassHandler = recipeClassHandler;

			lvFiles.RecipeClassHandler = recipeClassHandler;
			lvFiles.UpdateFileView();

			SetupDialog();
		}

		/// <summary>
		///    Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLoadRecipeDialog320x240));
			this.cmdDelete = new MelveLor.Forms.CommandButton();
			this.lvFiles = new MelveLor.Forms.Recipe.RecipeList();
			this.cmdOK = new MelveLor.Forms.CommandButton();
			this.lbHeader = new MelveLor.Forms.Label();
			this.cmdCancel = new MelveLor.Forms.CommandButton();
			((System.ComponentModel.ISupportInitialize)(this.cmdDelete)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lvFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdDelete
			// 
			this.cmdDelete.LocalizedText.Text = "Delete";
			this.cmdDelete.Location = new System.Drawing.Point(196, 2);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Size = new System.Drawing.Size(80, 36);
			this.cmdDelete.TabIndex = 0;
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// lvFiles
			// 
			this.lvFiles.Columns.AddRange(new MelveLor.Forms.Internals.ListViewBaseColumn[] {
																								  new MelveLor.Forms.Recipe.RecipeListColumn(MelveLor.Forms.Recipe.RecipeListProperties.FileName, "FileName", "Dateiname", 271, System.Windows.Forms.HorizontalAlignment.Center, true, true),
																								  new MelveLor.Forms.Recipe.RecipeListColumn(MelveLor.Forms.Recipe.RecipeListProperties.FileDescription, "FileDescription", "Beschreibung", 169, System.Windows.Forms.HorizontalAlignment.Center, true, true)});
			this.lvFiles.Header.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.lvFiles.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lvFiles.Header.Height = 40;
			this.lvFiles.ItemAutoHeight = false;
			this.lvFiles.ItemHeight = 40;
			this.lvFiles.Location = new System.Drawing.Point(2, 44);
			this.lvFiles.Name = "lvFiles";
			this.lvFiles.RecipeClassHandler = null;
			this.lvFiles.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
			this.lvFiles.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
			this.lvFiles.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
			this.lvFiles.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
			this.lvFiles.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
			this.lvFiles.ScrollBarProperties.Width = 40;
			this.lvFiles.ScrollBarWidth = 40;
			this.lvFiles.Size = new System.Drawing.Size(315, 193);
			this.lvFiles.SuspendResize = false;
			this.lvFiles.TabIndex = 1;
			this.lvFiles.SelectedIndexChanged += new MelveLor.Forms.Internals.SelectedIndexChangedEventHandler(this.lvFiles_SelectedIndexChanged);
			// 
			// cmdOK
			// 
			this.cmdOK.LocalizedText.Text = "Load";
			this.cmdOK.Location = new System.Drawing.Point(113, 2);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(77, 36);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lbHeader
			// 
			this.lbHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lbHeader.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lbHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lbHeader.FontClass = "Captions";
			this.lbHeader.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lbHeader.LocalizedText.Text = "Load Recipe";
			this.lbHeader.Location = new System.Drawing.Point(0, 0);
			this.lbHeader.Name = "lbHeader";
			this.lbHeader.Size = new System.Drawing.Size(320, 40);
			this.lbHeader.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Image = ((System.Drawing.Image)(resources.GetObject("cmdCancel.Image")));
			this.cmdCancel.Location = new System.Drawing.Point(282, 2);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(36, 36);
			this.cmdCancel.TabIndex = 0;
			// 
			// FLoadRecipeDialog320x240
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.Controls.Add(this.lvFiles);
			this.Controls.Add(this.cmdDelete);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.lbHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FLoadRecipeDialog320x240";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FRecipeFileDialog_Closing);
			((System.ComponentModel.ISupportInitialize)(this.cmdDelete)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lvFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public static DialogResult ShowLoadRecipeDialog(MelveLor.Forms.Recipe.RecipeClassHandler recipeClassHandler)
		{
			FLoadRecipeDialog320x240 dlg = new FLoadRecipeDialog320x240(recipeClassHandler);
			DialogResult result = dlg.ShowDialog();
			dlg.Dispose();
			return result;

		}

		private void SetupDialog()
		{

			
			this.cmdDelete.Text = Localization.GetText(TextTypes.StaticText, "Dialogs.Common.cmdDelete");
			this.lbHeader.Text = Localization.GetText(TextTypes.StaticText, "Dialogs.Recipe.capLoadRecipe");
			this.cmdOK.Text = Localization.GetText(TextTypes.StaticText, "Dialogs.Common.cmdLoad");
			// Delete starts disabled when nothing is selected after UpdateFileView, and
			// lvFiles_SelectedIndexChanged keeps it in step afterward. cmdDelete_Click relies on
			// this, since it does not check the selection itself.
			this.cmdDelete.Enabled = (lvFiles.SelectedRecipeFile != null);

			// Integer-division centering on the primary screen; a 640x480 screen gives
			// ((640-320)/2, (480-240)/2) = (160, 120).
			this.Location = new Point((Screen.PrimaryScreen.Bounds.Width-this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height-this.Height) / 2);
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			this.recipeClassHandler.Load();
			this.DialogResult = DialogResult.OK;
		}

		private void lvFiles_SelectedIndexChanged(object sender, MelveLor.Forms.Internals.SelectedIndexChangedEventArgs e)
		{
			if (lvFiles.SelectedRecipeFile != null)
			{
				cmdDelete.Enabled = true;
			}
			else
			{
				cmdDelete.Enabled = false;
			}
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			recipeClassHandler.Delete();
			lvFiles.UpdateFileView();
		}

		private void UndoChanges()
		{
			recipeClassHandler.RecipeFile.FileName = _fileNameBackup;
			recipeClassHandler.RecipeFile.FileDescription = _fileDescriptionBackup;
		}

		private void FRecipeFileDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The cancel button carries DialogResult.Cancel, so closing through it reaches this
			// branch and restores the snapshot; only cmdOK_Click sets OK.
			if (this.DialogResult != DialogResult.OK)
			{
				UndoChanges();
			}
		}

		/// <summary>
		/// Calls EndInit again on every control after InitializeComponent has already paired
		/// BeginInit and EndInit on each of them.
		/// </summary>
		private void InitializeMelveLorComponents()
		{

			((System.ComponentModel.ISupportInitialize)(this.cmdDelete)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lvFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();

		}

	}
}
