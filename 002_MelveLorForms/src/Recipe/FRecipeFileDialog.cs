/*
 * A modal dialog that lets the user choose a recipe file name and description from a list and then
 * load, save or delete that file through a RecipeClassHandler. The constructors record the
 * handler's current file name and description, bind the file list to the handler and fill it. The
 * static Show helpers then set the mode, the delete button's visibility and the sort order before
 * showing the dialog. Input edits and list selections are written straight into the handler's
 * RecipeFile, and the OK button's enabled state follows whether that file name is empty. Closing
 * with any result other than OK writes the recorded name and description back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MelveLor.Internals.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Recipe
{
	/// <summary>
	/// Implementiert den Dialog zum Laden und Speichern von Rezepten
	/// </summary>
	internal class FRecipeFileDialog : System.Windows.Forms.Form
	{
        #region Designer
        private GroupBox groupBox1;
        private VarIn vinFileName;
        private VarIn vinFileDescription;
        private Label lbExistingFiles;
        private RecipeList lvFiles;
        private CommandButton cmdDelete;
        private CommandButton cmdOK;
        private CommandButton cmdCancel;
        #endregion

        /// <summary>
        /// Shared state: every input and button handler writes into this handler's RecipeFile, and
        /// each handler returns early while it is null.
        /// </summary>
        private RecipeClassHandler recipeClassHandler;
        /// <summary>
        /// Holds the enum's default value until DialogMode is set, and SetupDialog branches on it.
        /// </summary>
        private RecipeFileDialogModes _mode;

        /// <summary>
        /// Captured in the constructor before any edit and written back by UndoChanges when the
        /// dialog is not confirmed.
        /// </summary>
        private string _fileNameBackup = "";

        private string _fileDescriptionBackup = "";

        /// <summary>
        /// InitializeComponent reads this for control resizing and padding, so the one-argument
        /// constructor lays out with this default instance.
        /// </summary>
        private ConfigDialogs config = new ConfigDialogs();

        /// <summary>
        /// Initialisiert eine neue Instanz von FRecipeFileDialog mit einem RecipeClassHandler als Parameter 
        /// </summary>
        /// <param name="recipeClassHandler"></param>
        public FRecipeFileDialog(RecipeClassHandler recipeClassHandler, ConfigDialogs cfg)
		{
            // Assigned before InitializeComponent because the layout code there reads
            // config.m_iPadding and passes config to DialogsHelper.ResizeControl.
            config = cfg;

			InitializeComponent();

            // The check runs after the controls exist but before RecipeFile is read, so a null
            // handler throws ArgumentNullException instead of a null reference error.
            if ( null == recipeClassHandler )
                throw new ArgumentNullException( "recipeClassHandler" );

            _fileNameBackup = recipeClassHandler.RecipeFile.FileName;
            _fileDescriptionBackup = recipeClassHandler.RecipeFile.FileDescription;

            this.recipeClassHandler = recipeClassHandler;

            // The list needs the handler before UpdateFileView can fill it with the handler's
            // files.
            lvFiles.RecipeClassHandler = recipeClassHandler;

            lvFiles.UpdateFileView( );

            // Attached here rather than in InitializeComponent, so the name is copied into
            // RecipeFile on every key release as the user types.
            vinFileName.KeyUp += new KeyEventHandler(vinFileName_KeyUp);

            //Dialogtexte setzen
            SetupDialog();
		}

        /// <summary>
        /// Works the same way as the two-argument constructor but keeps the default ConfigDialogs
        /// created in the field initializer.
        /// </summary>
        public FRecipeFileDialog(RecipeClassHandler recipeClassHandler)
        {
            InitializeComponent();

            if (null == recipeClassHandler)
                throw new ArgumentNullException("recipeClassHandler");

            _fileNameBackup = recipeClassHandler.RecipeFile.FileName;
            _fileDescriptionBackup = recipeClassHandler.RecipeFile.FileDescription;

            this.recipeClassHandler = recipeClassHandler;

            lvFiles.RecipeClassHandler = recipeClassHandler;

            lvFiles.UpdateFileView();

            vinFileName.KeyUp += new KeyEventHandler(vinFileName_KeyUp);

            //Dialogtexte setzen
            SetupDialog();
        }

        /// <summary>
        /// Copies the input's current value into RecipeFile.FileName and enables OK only when the
        /// result is non-empty.
        /// </summary>
        private void vinFileName_KeyUp(object sender, KeyEventArgs e)
        {
            if (recipeClassHandler == null)
                return;

            recipeClassHandler.RecipeFile.FileName = vinFileName.VWItem.EditableValue.ToString();

            if (!string.IsNullOrEmpty(recipeClassHandler.RecipeFile.FileName))
                cmdOK.Enabled = true;
            else
                cmdOK.Enabled = false;
        }

		/// <summary>
		/// Räumt alle verwendeten Ressourcen auf.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new GroupBox();
            this.cmdDelete = new CommandButton();
            this.lvFiles = new RecipeList();
            this.lbExistingFiles = new Label();
            this.vinFileDescription = new VarIn();
            this.vinFileName = new VarIn();
            this.cmdOK = new CommandButton();
            this.cmdCancel = new CommandButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbExistingFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Border.Style = BorderStyle.GroupBox;
            this.groupBox1.Controls.Add(this.cmdDelete);
            this.groupBox1.Controls.Add(this.lvFiles);
            this.groupBox1.Controls.Add(this.lbExistingFiles);
            this.groupBox1.Controls.Add(this.vinFileDescription);
            this.groupBox1.Controls.Add(this.vinFileName);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 320);
            this.groupBox1.TabIndex = 0;
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDelete.LocalizedText.Text = "Delete";
            this.cmdDelete.Location = new System.Drawing.Point(8, 280);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(88, 28);
            this.cmdDelete.TabIndex = 4;
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            DialogsHelper.ResizeControl(this.cmdDelete, config);
            // 
            // lvFiles
            // 
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.Columns.AddRange(new ListViewBaseColumn[] {
                        new RecipeListColumn(RecipeListProperties.FileName, "FileName", "Components.RecipeList.FileName", 110, System.Windows.Forms.HorizontalAlignment.Center, true, true),
                        new RecipeListColumn(RecipeListProperties.FileDescription, "FileDescription", "Components.RecipeList.FileDescription", 169, System.Windows.Forms.HorizontalAlignment.Center, true, true),
                        new RecipeListColumn(RecipeListProperties.FileChangedAt, "FileChangedAt", "Components.RecipeList.FileChangedAt", 100, System.Windows.Forms.HorizontalAlignment.Center, true, true),
                        new RecipeListColumn(RecipeListProperties.FileChangedBy, "FileChangedBy", "Components.RecipeList.FileChangedBy", 100, System.Windows.Forms.HorizontalAlignment.Center, true, true)});
            this.lvFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvFiles.Location = new System.Drawing.Point(8, 128);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.RecipeClassHandler = null;
            this.lvFiles.ScrollBarProperties.BackColorButton = System.Drawing.SystemColors.Control;
            this.lvFiles.ScrollBarProperties.BackColorThumb = System.Drawing.SystemColors.Control;
            this.lvFiles.ScrollBarProperties.ForeColorButton = System.Drawing.SystemColors.ControlText;
            this.lvFiles.ScrollBarProperties.ForeColorButtonDisabled = System.Drawing.SystemColors.GrayText;
            this.lvFiles.ScrollBarProperties.Visibility = MelveLor.Forms.ScrollBarVisibility.Both;
            this.lvFiles.ScrollBarProperties.Width = 24;
            this.lvFiles.Size = new System.Drawing.Size(520, 144);
            this.lvFiles.SuspendResize = false;
            this.lvFiles.TabIndex = 3;
            this.lvFiles.SelectedIndexChanged += new MelveLor.Forms.Internals.SelectedIndexChangedEventHandler(this.lvFiles_SelectedIndexChanged);
            DialogsHelper.ResizeControl(this.lvFiles, config);
            this.lvFiles.Size = new System.Drawing.Size(520, lvFiles.Height);
            // 
            // lbExistingFiles
            // 
            this.lbExistingFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbExistingFiles.Border.Style = BorderStyle.None;
            this.lbExistingFiles.LocalizedText.Text = "Existing Files:";
            this.lbExistingFiles.Location = new System.Drawing.Point(8, 102);
            this.lbExistingFiles.Name = "lbExistingFiles";
            this.lbExistingFiles.Size = new System.Drawing.Size(510, 23);
            this.lbExistingFiles.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            DialogsHelper.ResizeControl(this.lbExistingFiles, config);
            this.lbExistingFiles.Size = new System.Drawing.Size(510, lbExistingFiles.Height);
            // 
            // vinFileDescription
            // 
            this.vinFileDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vinFileDescription.Border.Style = BorderStyle.None;
            this.vinFileDescription.Enabled = false;
            this.vinFileDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vinFileDescription.Label.Border.Style = BorderStyle.None;
            this.vinFileDescription.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vinFileDescription.Label.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vinFileDescription.Label.Text.Text = "Description";
            this.vinFileDescription.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileDescription.Location = new System.Drawing.Point(8, 56);
            this.vinFileDescription.Name = "vinFileDescription";
            this.vinFileDescription.RestoreOnLostFocus = false;
            this.vinFileDescription.Size = new System.Drawing.Size(520, 40);
            this.vinFileDescription.TabIndex = 1;
            this.vinFileDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileDescription.Unit.Border.Style = BorderStyle.None;
            this.vinFileDescription.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vinFileDescription.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vinFileDescription.Unit.SizeRatio = 0.25;
            this.vinFileDescription.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileDescription.VWItem.Name = "__UNLINKED_BSTR";
            this.vinFileDescription.WriteOnReturn = false;
            this.vinFileDescription.Change += new MelveLor.DataAccess.ChangeHandler(this.vinFileDescription_Change);
            this.vinFileDescription.TextChanged += new System.EventHandler(this.vinFileDescription_TextChanged);
            DialogsHelper.ResizeControl(this.vinFileDescription, config);
            this.vinFileDescription.Size = new System.Drawing.Size(520, vinFileDescription.Height);
            // 
            // vinFileName
            // 
            this.vinFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vinFileName.Border.Style = BorderStyle.None;
            this.vinFileName.Enabled = false;
            this.vinFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vinFileName.Label.Border.Style = BorderStyle.None;
            this.vinFileName.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vinFileName.Label.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vinFileName.Label.Text.Text = "Filename";
            this.vinFileName.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileName.Location = new System.Drawing.Point(8, 8);
            this.vinFileName.Name = "vinFileName";
            this.vinFileName.RestoreOnLostFocus = false;
            this.vinFileName.Size = new System.Drawing.Size(520, 40);
            this.vinFileName.TabIndex = 0;
            this.vinFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileName.Unit.Border.Style = BorderStyle.None;
            this.vinFileName.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vinFileName.Unit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vinFileName.Unit.SizeRatio = 0.25;
            this.vinFileName.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vinFileName.VWItem.Name = "__UNLINKED_BSTR";
            this.vinFileName.WriteOnReturn = false;
            this.vinFileName.Change += new MelveLor.DataAccess.ChangeHandler(this.vinFileName_Change);
            this.vinFileName.TextChanged += new System.EventHandler(this.vinFileName_TextChanged);
            DialogsHelper.ResizeControl(this.vinFileName, config);
            this.vinFileName.Size = new System.Drawing.Size(520, vinFileName.Height);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.LocalizedText.Text = "OK";
            this.cmdOK.Location = new System.Drawing.Point(360, 336);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(88, 28);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            DialogsHelper.ResizeControl(this.cmdOK, config);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.LocalizedText.Text = "Cancel";
            this.cmdCancel.Location = new System.Drawing.Point(456, 336);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(88, 28);
            this.cmdCancel.TabIndex = 2;
            DialogsHelper.ResizeControl(this.cmdCancel, config);
            int width = DialogsHelper.Maximum(new int[] {cmdOK.Width, cmdCancel.Width, cmdDelete.Width});
            this.cmdOK.Width = width;
            this.cmdCancel.Width = width;
            this.cmdDelete.Width = width;
            // 
            // FRecipeFileDialog
            // 
            int mScreenHeight = Screen.PrimaryScreen.WorkingArea.Height;
            int mLvHeight = mScreenHeight -
                2 * groupBox1.Border.CalculatedWidth -
                lbExistingFiles.Height -
                cmdDelete.Height - 4 -
                cmdOK.Height - 4 * config.m_iPadding -
                lvFiles.ScrollBarWidth - lvFiles.Header.Height -
                2 * lvFiles.Border.CalculatedWidth;
            int mMaxLvItems = mLvHeight / lvFiles.ItemHeight;
            if (mMaxLvItems > 8)
                mMaxLvItems = 8;
            this.lvFiles.Height = lvFiles.ScrollBarWidth +
                lvFiles.Header.Height +
                mMaxLvItems * lvFiles.ItemHeight +
                2 * lvFiles.Border.CalculatedWidth;

            vinFileDescription.Top = vinFileName.Top + vinFileName.Height + config.m_iPadding;
            lbExistingFiles.Top = vinFileDescription.Top + vinFileDescription.Height + config.m_iPadding;
            lvFiles.Top = lbExistingFiles.Top + lbExistingFiles.Height + 1;
            DialogsHelper.RecipeListMaximizeRightMostColumn(lvFiles);

            cmdDelete.Top = lvFiles.Top + lvFiles.Height + config.m_iPadding;
            groupBox1.Height = cmdDelete.Top + cmdDelete.Height + config.m_iPadding;

            cmdCancel.Top = groupBox1.Top + groupBox1.Height + config.m_iPadding;
            cmdCancel.Left = groupBox1.Left + groupBox1.Width - cmdCancel.Width;

            cmdOK.Top = groupBox1.Top + groupBox1.Height + config.m_iPadding;
            cmdOK.Left = cmdCancel.Left - cmdOK.Width - config.m_iPadding;

            int max = cmdOK.Top + cmdOK.Height + config.m_iPadding;
            if (max < 373)
                max = 373;
            this.ClientSize = new System.Drawing.Size(552, max);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRecipeFileDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FSelectRecipeFile";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FRecipeFileDialog_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbExistingFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinFileDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vinFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdCancel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Öffnet einen Dialog zum Laden eines Rezepts.
        /// </summary>
        /// <param name="recipeClassHandler"></param>
        public static DialogResult ShowLoadRecipeDialog(ConfigDialogs config, RecipeClassHandler recipeClassHandler)
        {
            // The constructor already ran SetupDialog once in the default mode. Setting DialogMode
            // below runs it again for Load.
            FRecipeFileDialog dlg = new FRecipeFileDialog(recipeClassHandler, config);

            dlg.DialogMode = RecipeFileDialogModes.Load;
            dlg.ShowDeleteButton = config.m_ConfigRecipeLoad.ShowDeleteButton;
            dlg.SortMode = config.m_ConfigRecipeSave.DefaultSortMode;

            DialogResult result = dlg.ShowDialog();

            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here after the result has been read.
            dlg.Dispose();

            return result;
        }

        /// <summary>
        /// Öffnet einen Dialog zum Speichern eines Rezepts.
        /// </summary>
        /// <param name="recipeClassHandler"></param>
        public static DialogResult ShowSaveRecipeDialog(ConfigDialogs config, RecipeClassHandler recipeClassHandler)
        {
            // Same sequence as the load helper, but in Save mode and with the delete button's
            // visibility taken from the save configuration.
            FRecipeFileDialog dlg = new FRecipeFileDialog(recipeClassHandler, config);

            dlg.DialogMode = RecipeFileDialogModes.Save;
            dlg.ShowDeleteButton = config.m_ConfigRecipeSave.ShowDeleteButton;
            dlg.SortMode = config.m_ConfigRecipeSave.DefaultSortMode;

            DialogResult result = dlg.ShowDialog();

            dlg.Dispose();

            return result;
        }

        /// <summary>
        /// Legt fest, ob der Delete-Button zum Löschen von Rezept-Dateien angezeigt wird
        /// </summary>
        public bool ShowDeleteButton
        {
            set
            {
                // Write-only: it just shows or hides the delete button.
                cmdDelete.Visible = value;
            }
        }

        public SortModes SortMode
        {
            set
            {
                // Passed through to the list, which uses it as its default sort order.
                lvFiles.DefaultSortMode = value;
            }
        }

        /// <summary>
        /// Gibt an oder legt fest, ob der Dialog zum Speichern oder Laden eines Rezepts verwendet wird.
        /// </summary>
        public RecipeFileDialogModes DialogMode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                // Rerunning SetupDialog keeps the caption, OK text and enabled inputs in step with
                // the new mode.
                SetupDialog();
            }
        }
        
        /// <summary>
        /// Setzt die Texte und den Zustand der Steuerelemente abhängig vom Dialogmodus
        /// </summary>
        private void SetupDialog()
        {

            // The button and caption texts are resolved now. The input labels get a text type,
            // group and key, which the label resolves itself.
            cmdCancel.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Common.cmdCancel" );
            cmdDelete.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Common.cmdDelete" );
            vinFileName.Label.Text.TextType = TextTypes.Constant;
            vinFileName.Label.Text.TextGroup = "Dialogs.Recipe";
            vinFileName.Label.Text.Text = "lblFileName";

            vinFileDescription.Label.Text.TextType = TextTypes.Constant;
            vinFileDescription.Label.Text.TextGroup = "Dialogs.Recipe";
            vinFileDescription.Label.Text.Text = "lblFileDescription";

            lbExistingFiles.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Recipe.lblExistingFiles" );
            
            // Only Load is tested, so any mode other than Load is set up as Save. In Load mode the
            // description input is disabled.
            if ( RecipeFileDialogModes.Load == DialogMode )
            {
                this.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Recipe.capLoadRecipe" );
                cmdOK.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Common.cmdLoad" );
                cmdOK.Enabled = false;
                vinFileName.Enabled = true;
                vinFileDescription.Enabled = false;

            }
            else
            {
                this.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Recipe.capSaveRecipe" );
                cmdOK.Text = Localization.GetText( TextTypes.Constant, "Dialogs.Common.cmdSave" );
                cmdOK.Enabled = false;
                vinFileName.Enabled = true;
                vinFileDescription.Enabled = true;
            }

            //Apply selected list item
            if (lvFiles.SelectedIndex > -1)
            {
                // Replays the current selection so the inputs show the selected file, then enables
                // OK even if that selection produced an empty name.
                lvFiles_SelectedIndexChanged(this, new SelectedIndexChangedEventArgs(lvFiles.SelectedIndex));
                cmdOK.Enabled = true;
            }
        }

        /// <summary>
        /// Prüft, welche Operation durchzuführen ist, und führt diese aus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            if (recipeClassHandler == null)
                return;

            // A mode other than Load or Save performs nothing, yet DialogResult is still set to
            // OK.
            switch ( DialogMode )
            {
                case RecipeFileDialogModes.Load:
                    recipeClassHandler.Load( );
                    break;
                case RecipeFileDialogModes.Save:
                    recipeClassHandler.Save( );
                    break;
            }

            // Setting DialogResult closes the modal dialog. The Closing handler then sees OK and
            // keeps the edits.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A selected file fills both inputs and enables Delete. No selection clears both inputs
        /// and disables Delete.
        /// </summary>
        private void lvFiles_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            if (lvFiles.SelectedRecipeFile != null)
            {
                cmdDelete.Enabled = true;
                vinFileName.VWItem.EditableValue = lvFiles.SelectedRecipeFile.FileName;
                vinFileDescription.VWItem.EditableValue = lvFiles.SelectedRecipeFile.Description;
            }
            else
            {
                cmdDelete.Enabled = false;
                vinFileName.VWItem.EditableValue = "";
                vinFileDescription.VWItem.EditableValue = "";
            }
        }

        private void vinFileName_Change( object sender, MelveLor.DataAccess.ChangeEventArgs e )
        {
            if (recipeClassHandler == null)
                return;

            // Null or empty values are ignored, so the stored name is kept. For example, with "A"
            // stored, an empty change leaves "A" and OK stays enabled.
            if (e.Value != null && !string.IsNullOrEmpty(e.Value.ToString()))
                recipeClassHandler.RecipeFile.FileName = e.Value.ToString();

            if (!string.IsNullOrEmpty(recipeClassHandler.RecipeFile.FileName))
                cmdOK.Enabled = true;
            else
                cmdOK.Enabled = false;
        }

        private void vinFileName_TextChanged(object sender, System.EventArgs e)
        {
            if (recipeClassHandler == null)
                return;

            // Unlike the Change handler, this one copies any differing value, including an empty
            // one, which then disables OK below.
            if (!recipeClassHandler.RecipeFile.FileName.Equals(vinFileName.VWItem.EditableValue))
                recipeClassHandler.RecipeFile.FileName = vinFileName.VWItem.EditableValue.ToString();

            if (!string.IsNullOrEmpty(recipeClassHandler.RecipeFile.FileName))
                cmdOK.Enabled = true;
            else
                cmdOK.Enabled = false;
        }

        private void vinFileDescription_Change( object sender, MelveLor.DataAccess.ChangeEventArgs e )
        {
            if (recipeClassHandler == null)
                return;

            // Like the name's Change handler, null or empty descriptions are ignored so the stored
            // description is kept.
            if (e.Value != null && !string.IsNullOrEmpty(e.Value.ToString()))
                recipeClassHandler.RecipeFile.FileDescription = e.Value.ToString();
        }

        private void vinFileDescription_TextChanged(object sender, System.EventArgs e)
        {
            if (recipeClassHandler == null)
                return;

            // Copies on every text change, including an empty description.
            recipeClassHandler.RecipeFile.FileDescription = vinFileDescription.VWItem.EditableValue.ToString();
        }

        private void cmdDelete_Click(object sender, System.EventArgs e)
        {
            if (recipeClassHandler == null)
                return;

            // Delete takes no arguments, so it acts on the handler's own state, which the inputs
            // keep in step. The list is refreshed afterwards to drop the removed entry.
            recipeClassHandler.Delete( );

            lvFiles.UpdateFileView( );
        }
        
        /// <summary>
        /// Zurücksetzen der Rezeptdatei
        /// </summary>
        private void UndoChanges()
        {
            if (recipeClassHandler == null)
                return;

            // Restores the name and description recorded at construction, undoing whatever the
            // inputs and list selection wrote.
            recipeClassHandler.RecipeFile.FileName = _fileNameBackup;

            recipeClassHandler.RecipeFile.FileDescription = _fileDescriptionBackup;
        }

        private void FRecipeFileDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing fires for Cancel, Escape (through CancelButton) and the window's close box,
            // and each of these leaves DialogResult other than OK, so the edits are undone.
            if (DialogResult != DialogResult.OK)
                UndoChanges();
        }
    }
}
