/*
 * A table control that shows either the stored files of one recipe definition or the item values
 * of its buffer, and lets the user edit a value in place. The definition is found by name through
 * RecipeManager.Classes in SetupRecipeClass. The name comes from an attached IRecipeClassHandler
 * when one is set, otherwise from ClassName. SetupRecipeClass also subscribes to the definition's
 * Load, Get, Save and Set completion events, which refill the matching view when AutoUpdate is on
 * and are then forwarded to the control's own events. Clicking a value cell places a hidden VarIn
 * or DateTimeIn editor over it, and a committed edit is written back to the buffer with SetValue.
 * All setup is deferred while designing or loading and runs from OnEndInit.
 */
namespace MelveLor.Forms.Recipe
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Resources;
	using System.Windows.Forms;
	using System.Drawing.Design;

	using MelveLor.Forms.Internals;

	using MelveLor.Recipe;
    using MelveLor.Internals;
    using MelveLor.Internals.DataAccess;
	
	[Description("Steuerelement, das Datei- oder Werteinformationen zu einer Rezeptdefinition in Form einer Tabelle darstellt"), Designer("MelveLor.Forms.Recipe.Design.RecipeListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class RecipeList : ListViewBase
    {
		#region Attributes

        /// <summary>
        /// Name used to look up the recipe definition when no handler is attached; the ClassName
        /// getter prefers the handler's name whenever one is set.
        /// </summary>
        private string m_strClassName = "";
        /// <summary>
        /// Name of the file whose values the Items view shows; LoadDone sets it, and
        /// SelectedRecipeFile uses it to look the file up in the definition.
        /// </summary>
        private string m_strFileName = "";
        /// <summary>
        /// Definition resolved by SetupRecipeClass; null when no name is set or the lookup finds
        /// nothing, and the public transfer methods then do nothing.
        /// </summary>
        private RecipeClass m_RecipeClass;

        private DateTime m_DateFrom;
        private DateTime m_DateTo;

        /// <summary>
        /// Chooses which refresh method fills the list and how SelectedRecipeFile reads the
        /// selected row.
        /// </summary>
        private RecipeListViews m_RecipeListView;

        /// <summary>
        /// In-place editor for non-date values, hidden until a value cell is clicked.
        /// </summary>
        private VarIn varIn;
        /// <summary>
        /// In-place editor for date values, shown instead of varIn when the item's data type is
        /// VT_DATE.
        /// </summary>
        private DateTimeIn dateTimeIn;

        /// <summary>
        /// True only while the four completion handlers are registered on m_RecipeClass, so Dispose
        /// unsubscribes only in that state.
        /// </summary>
        private bool m_bEventsAttached = false;
        /// <summary>
        /// When false, completion events are still forwarded to subscribers, but no view is
        /// rebuilt.
        /// </summary>
        private bool m_bAutoUpdate = true;

        /// <summary>
        /// Zero-based column index used for the automatic sort after each refill.
        /// </summary>
        private int m_iDefaultSortColumn = 0;
        /// <summary>
        /// None disables the automatic sort; Down sorts descending and any other value ascending.
        /// </summary>
        private SortModes m_enumDefaultSortMode = SortModes.None;

        /// <summary>
        /// The four delegates hold subscribers of the public events through the custom add and
        /// remove accessors and are invoked from the RecipeClass_* handlers with this control as
        /// sender.
        /// </summary>
        private GetRecipeEventHandler m_GetDoneHandler;
        private LoadRecipeEventHandler m_LoadDoneHandler;
        private SaveRecipeEventHandler m_SaveDoneHandler;
        private SetRecipeEventHandler m_SetDoneHandler;

		#endregion

		#region Methods

        /// <summary>
        /// Both scroll bars hide the value editor, because it is placed in client coordinates and
        /// would otherwise stay over a row that has scrolled away.
        /// </summary>
        public RecipeList()
            : base()
        {
            // vertikal
            this.m_VScrollBar.Scroll += new MelveLor.Forms.ScrollEventHandler(this.OnScroll);
            // horizontal
            this.m_HScrollBar.Scroll += new MelveLor.Forms.ScrollEventHandler(this.OnScroll) ;

            this.m_DateTo = DateTime.Now;
            this.m_DateFrom = new DateTime(1999, 1, 1);

            // varIn
            this.varIn = new VarIn();
            // Borders, margin and padding are removed so the editor fits inside a single cell.
            this.varIn.DataBorder.Style = MelveLor.Forms.BorderStyle.None;
            this.varIn.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.varIn.Font = this.Font;
            this.varIn.InnerMargin = 0;
            this.varIn.Padding = 0;

            // dateTimeIn
            this.dateTimeIn = new DateTimeIn();
            // The date editor gets Enter, left/right and up/down buttons placed below the text
            // field; OnClick sizes it to two rows high.
            this.dateTimeIn.ShowEnter = true;
            this.dateTimeIn.ShowLeftRight = true;
            this.dateTimeIn.ShowUpDown = true;
            this.dateTimeIn.ButtonPosition = DateTimeInButtonPositions.Bottom;

            // Both editors are child controls of the list and stay hidden until OnEndInit and
            // OnClick take over.
            this.Controls.Add(this.varIn);
            this.Controls.Add(this.dateTimeIn);
        }
        
        protected override void OnBeginInit()
        {
            // The child editors enter initialization before the list itself, so settings made
            // during form setup are held until OnEndInit.
            this.varIn.BeginInit();
            this.dateTimeIn.BeginInit();

            base.OnBeginInit();
        }

		protected override void OnEndInit()
		{
			// The body runs only while m_bInitialized is false.
			if(!this.m_bInitialized)
			{
				base.OnEndInit();

                // Fonts are copied again here because Font can be set during initialization, after
                // the constructor copied it. Both editors finish initialization hidden.
                this.varIn.Font = this.Font;
                this.varIn.EndInit();
                this.varIn.Visible = false;
                this.dateTimeIn.Font = this.Font;
                this.dateTimeIn.EndInit();
                this.dateTimeIn.Visible = false;

                // Outside the designer, resolves the definition (the property setters skip this
                // while loading) and attaches both editors' data items so they can read and write
                // values.
                if (!this.DesignMode)
                {
                    this.SetupRecipeClass();

                    if (!((ItemBase)this.varIn.VWItem).IsAttached)
                    {
                        ((ItemBase)this.varIn.VWItem).Attach();
                    }

                    // Removing before adding keeps varIn_Change registered exactly once, even if
                    // this code runs again.
                    this.varIn.Change -= new MelveLor.DataAccess.ChangeHandler(varIn_Change);
                    this.varIn.Change += new MelveLor.DataAccess.ChangeHandler(varIn_Change);

                    if (!((ItemBase)this.dateTimeIn.VWItem).IsAttached)
                    {
                        ((ItemBase)this.dateTimeIn.VWItem).Attach();
                    }

                    this.dateTimeIn.Change -= new DateTimeInChangeEventHandler(dateTimeIn_Change);
                    this.dateTimeIn.Change += new DateTimeInChangeEventHandler(dateTimeIn_Change);
                }

                // Fills the list once for the initial view; with AutoUpdate off it stays empty
                // until an update method is called.
                if (this.m_bAutoUpdate)
                {
                    switch (this.View)
                    {
                        case RecipeListViews.Files:
                            this.UpdateFileView();

                            break;
                        case RecipeListViews.Items:
                            this.UpdateItemsView();

                            break;
                    }
                }
            }
		}

        protected override void Dispose(bool disposing)
        {
            // Value rows release their data item blocks first, then the event links are removed.
            foreach (object o in this.m_ListViewItemCollection)
            {
                if (o is RecipeListItemItem)
                {
                    ((RecipeListItemItem)o).DisposeItems();
                }
            }

            // Handler events are removed only together with the definition events, inside this
            // check.
            if (this.m_bEventsAttached == true)
            {
                if (this.RecipeClassHandler != null)
                {
                    this.RecipeClassHandler.FileDeleted -= new EventHandler(this.RecipeClassHandler_FileDeleted);
                    this.RecipeClassHandler.SaveDoneSucceeded -= new EventHandler(this.RecipeClassHandler_SaveDoneSucceeded);
                    this.RecipeClassHandler.RecipeFile.FileNameChanged -= new EventHandler(this.RecipeFile_FileNameChanged);
                }

                this.m_RecipeClass.LoadDone -= new LoadRecipeEventHandler(this.RecipeClass_LoadDone);
                this.m_RecipeClass.GetDone -= new GetRecipeEventHandler(this.RecipeClass_GetDone);
                this.m_RecipeClass.SaveDone -= new SaveRecipeEventHandler(this.RecipeClass_SaveDone);
                this.m_RecipeClass.SetDone -= new SetRecipeEventHandler(this.RecipeClass_SetDone);

                this.m_bEventsAttached = false;
            }

            // Editor change handlers are removed whether or not the definition events were
            // attached.
            this.dateTimeIn.Change -= new DateTimeInChangeEventHandler(dateTimeIn_Change);
            this.varIn.Change -= new MelveLor.DataAccess.ChangeHandler(varIn_Change);

            base.Dispose(disposing);
        }

		#endregion

		#region Properties

        /// <summary>
        /// When true, OnClick opens no editor; the rows are still refreshed.
        /// </summary>
        [Category("Behavior"), DefaultValue(false), Description("Legt fest, ob im Steuerelement Rezeptwerte bearbeitet werden können")]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }

        /// <summary>
        /// Setting the column re-sorts the current rows at once, unless designing, loading, the
        /// list is empty or the mode is None.
        /// </summary>
        [DefaultValue(0), Category("Behavior"), Description("Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird")]
        public int DefaultSortColumn
        {
            get
            {
                return this.m_iDefaultSortColumn;
            }
            set
            {
                this.m_iDefaultSortColumn = value;

                this.DefaultSortByPropertySetting();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Takes effect immediately on existing rows and again after every UpdateFileView and
        /// UpdateItemsView.
        /// </summary>
        [Category("Behavior"), DefaultValue(SortModes.None), Description("Legt fest, wie Daten im Steuerelement sortiert werden")]
        public SortModes DefaultSortMode
        {
            get
            {
                return this.m_enumDefaultSortMode;
            }
            set
            {
                this.m_enumDefaultSortMode = value;

                this.DefaultSortByPropertySetting();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter resolves and subscribes the handler's definition immediately, except in the
        /// designer or while loading, where OnEndInit does it.
        /// </summary>
        [Category("MelveLor"), Description("Stellt den Bezug zu einer 'RecipeClassHandler'-Komponente her, die den Inhalt des der Liste steuert")]
        public IRecipeClassHandler RecipeClassHandler
        {
            get
            {
                return _recipeClassHandler;
            }
            set
            {
                this._recipeClassHandler = value;

                if (this.DesignMode == true || this.m_bLoading == true)
                {
                    return;
                }

                this.SetupRecipeClass();
            }
        }

        /// <summary>
        /// Read by OnEndInit and by the LoadDone, GetDone and SaveDone handlers.
        /// </summary>
        [DefaultValue(true), Category("Behavior"), Description("Legt fest, ob Änderungen am Rezeptpuffer durch Transferfunktionen (Load/Get) anderer Objekte der Inhalt des Steuerelementes automatisch aktualisiert werden soll")]
        public bool AutoUpdate
        {
            get
            {
                return this.m_bAutoUpdate;
            }
            set
            {
                this.m_bAutoUpdate = value;
            }
        }

        /// <summary>
        /// Returns the base column collection; the column named ItemValue is the one OnClick makes
        /// editable.
        /// </summary>
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("MelveLor.Forms.Recipe.Design.RecipeListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)), Description("Legt fest, welche Spalten im Steuerelement sichtbar sein sollen")]
        public override ListViewColumnCollection Columns
        {
            get
            {
                return this.m_ColumnsCollection;
            }
        }

        /// <summary>
        /// Setting the same view does nothing. Switching outside loading empties both rows and
        /// columns but does not refill them; call UpdateFileView or UpdateItemsView afterwards.
        /// </summary>
        [Category("Appearance"), DefaultValue(RecipeListViews.Files), Description("Legt fest, welche Ansicht im Steuerelement angezeigt werden soll")]
        public RecipeListViews View
        {
            get
            {
                return this.m_RecipeListView;
            }
            set
            {
                if (this.m_RecipeListView != value)
                {
                    this.m_RecipeListView = value;

                    if (!this.m_bLoading)
                    {
                        this.ClearList();
                        this.Columns.Clear();
                    }

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The getter returns the handler's definition name whenever a handler is attached, so the
        /// stored name is used only without one. The setter re-resolves only when the name actually
        /// changes.
        /// </summary>
        [DefaultValue(""), Category("MelveLor"), Editor("MelveLor.Forms.Recipe.Design.RecipeClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)), Description("Legt den Namen der Rezeptdefinition fest, deren Informationen (Dateien/Werte) im Steuerelement angezeigt werden sollen")]
        public string ClassName
        {
            get
            {
                if (this.RecipeClassHandler != null)
                {
                    return this.RecipeClassHandler.RecipeClass;
                }

                return this.m_strClassName;
            }
            set
            {
                if (this.m_strClassName != value)
                {
                    this.m_strClassName = value;

                    if (this.DesignMode == true || this.m_bLoading == true)
                    {
                        return;
                    }

                    this.SetupRecipeClass();
                }
            }
        }

        /// <summary>
        /// Null until SetupRecipeClass finds the named definition.
        /// </summary>
        [Browsable(false), Description("Gibt das Objekt zurück, das die Eigenschaften der in 'ClassName' angegebenen Rezeptdefinition kapselt")]
        public RecipeClass RecipeClass
        {
            get
            {
                return this.m_RecipeClass;
            }
        }

        /// <summary>
        /// Setting it only changes which file SelectedRecipeFile looks up in the Items view; no
        /// values are reloaded.
        /// </summary>
        [DefaultValue(""), Browsable(false), Description("Gibt in der Werteansicht den Namen der geladenen Rezeptdatei zurück")]
        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                this.m_strFileName = value;
            }
        }

        /// <summary>
        /// In Files view this is the file of the row at SelectedIndex. In Items view it is the
        /// entry named by FileName in the definition's file collection, or null when that name is
        /// empty. Any other view yields null.
        /// </summary>
        [Browsable(false), Description("Gibt ein Objekt zurück, das den Zugriff auf die im Steuerelement selektierte Rezeptdatei ermöglicht")]
        public RecipeFile SelectedRecipeFile
        {
            get
            {
                RecipeFile myRecipeFile = null;

                switch (this.m_RecipeListView)
                {
                    case RecipeListViews.Files:

                        if (this.SelectedIndex >= 0)
                        {
                            // The cast relies on the Files view holding RecipeListFileItem rows,
                            // which UpdateFileView adds.
                            RecipeListFileItem myRecipeListFileItem = (RecipeListFileItem)this.m_ListViewItemCollection[this.SelectedIndex];
                            if (myRecipeListFileItem != null)
                            {
                                myRecipeFile = myRecipeListFileItem.RecipeFile;
                            }
                        }

                        break;
                    case RecipeListViews.Items:

                        if (this.m_strFileName != null && this.m_strFileName.Length > 0)
                        {
                            myRecipeFile = this.m_RecipeClass.Files[this.m_strFileName];
                        }

                        break;
                    default:
                        break;
                }

                return myRecipeFile;
            }
        }

		#endregion

		#region Public Methods

        /// <summary>
        /// Aktualisiert den Inhalt des Steuerelements 
        /// </summary>
        public void UpdateFileView()
        {
            // Outside Files view, or without a definition, the list is only cleared. Otherwise
            // each file of the definition gets one row. The rows are sorted before the last-used
            // file is marked, so the stored index is the row's sorted position.
            this.ClearList();

            // die Dateiliste füllen, nur wenn View == Files ist
            if (this.View == RecipeListViews.Files && this.m_RecipeClass != null)
            {
                // die Dateiliste füllen
                foreach (RecipeFile RecipeFile in this.m_RecipeClass.Files)
                {
                    RecipeListFileItem RecipeListFileItem = new RecipeListFileItem(this, RecipeFile);

                    // A Graphics is created and disposed for each row so its height can be
                    // measured with the current font, ItemHeight and ItemAutoHeight.
                    Graphics graphics = CreateGraphics();
                    RecipeListFileItem.CalcHeight(graphics, this.Font, this.ItemHeight, this.ItemAutoHeight);
                    graphics.Dispose();
                    
                    this.m_ListViewItemCollection.Add(RecipeListFileItem);
                }
            }

			this.DefaultSortByPropertySetting();

            // Filter die zuletzt benutze Datei
            if (this._recipeClassHandler != null && !string.IsNullOrEmpty(this._recipeClassHandler.RecipeFile.FileName))
            {
                // Counts rows to find the first row whose file name equals the handler's current
                // file. That row is marked and becomes m_nSelectedIndex. With no match, the
                // previous index stays.
                int iSelected = -1;

                foreach (RecipeListFileItem myRecipeListFileItem in m_ListViewItemCollection)
                {
                    ++iSelected; // Index

                    // Filter die zuletzt benutze Datei
                    if (myRecipeListFileItem.RecipeFile.FileName.Equals(this._recipeClassHandler.RecipeFile.FileName))
                    {
                        myRecipeListFileItem.setSelected(true);
                        this.m_nSelectedIndex = iSelected;
                        break;
                    }
                }
            }
        }
        /// <summary>Setzt das aktuelle Rezept</summary>
        /// <remarks>Transferiert die Inhalte der Rezeptpuffer in die verbundenen Variablen</remarks>
        public void SetRecipe()
        {
            // Does nothing without a resolved definition; the definition's SetDone is forwarded to
            // this control's SetDone.
            if (this.m_RecipeClass != null)
            {
                this.m_RecipeClass.Set();
            }
        }

        /// <summary>Liest das aktuelle Rezept</summary>
        /// <remarks>Transferiert die Inhalte der verbundenen Variablen in die Rezeptpuffer</remarks>
        public void GetRecipe()
        {
            // Does nothing without a definition; the definition's GetDone rebuilds the Items view
            // when AutoUpdate is on.
            if (this.m_RecipeClass != null)
            {
                this.m_RecipeClass.Get();
            }
        }

        /// <summary>Speichert das aktuelle Rezept</summary>
        /// <param name="fileName" type="string">
        ///    <para>Der Name der Rezeptdatei, die gespeichert werden soll</para>
        /// </param>
        /// <param name="description" type="string">
        ///    <para>Die Beschreibung des Rezeptes, die in der Datei vermerkt werden soll</para>
        /// </param>
        /// <param name="forceOverwrite" type="bool">
        ///    <para>Überschreibe die Datei, ohne zu Fragen</para>
        /// </param>
        public void SaveRecipe(string fileName, string description, bool forceOverwrite, bool normalized)
        {
            // Does nothing without a definition; the definition's SaveDone rebuilds the Files view
            // when AutoUpdate is on.
            if (this.m_RecipeClass != null)
            {
                this.m_RecipeClass.Save(fileName, description, forceOverwrite, normalized);
            }
        }

        /// <summary>Lädt ein Rezept</summary>
        /// <param name="fileName" type="string">
        ///    <para>Der Name der Rezeptdatei, die geladen werden soll</para>
        /// </param>
        /// <remarks>Zum Transfer eines Rezeptes in die verknüpften Variablen muss zusätzlich die "Set"-Methode aufgerufen werden</remarks>
        public void LoadRecipe(string fileName, bool normalized)
        {
            // Does nothing without a definition; on LoadDone in the Items view with AutoUpdate on,
            // the loaded file name is recorded and the values are reloaded.
            if (this.m_RecipeClass != null)
            {
                this.m_RecipeClass.Load(fileName, normalized);
            }
        }

		#endregion

		#region Privat Methods

        /// <summary>
        /// Implementierung der Default-Sortierung
        /// </summary>
        private void DefaultSortByPropertySetting()
        {
            // Returns early in the designer, while loading, with no rows, or with mode None.
            // Example: mode Down and column 2 call Sort(2, true).
            if (this.DesignMode == true || this.m_bLoading == true)
            {
                return;
            }

            if (this.m_ListViewItemCollection.Count == 0)
            {
                return;
            }

            if(this.m_enumDefaultSortMode == SortModes.None)
            {
                return;
            }

            if (this.m_enumDefaultSortMode == SortModes.Down)
            {
                this.Sort(this.m_iDefaultSortColumn, true);
            }
            else
            {
                this.Sort(this.m_iDefaultSortColumn, false);
            }
        }

        #endregion

		#region Public Methods
        
        /// <summary>Sortiert den Inhalt der Tabelle</summary>
        /// <param name="columnNumber" type="int">
        ///    <para>Die erste Spalte beginnt mit Null</para>
        /// </param>
        ///  <param name="sortDown" type="bool">
        ///    <para>TRUE, wenn die Spaltendaten rückwärts sortiert werden sollen</para>
        /// </param>
        public bool Sort(int columnNumber, bool sortDown)
        {
            // An index at or beyond the column count returns false and leaves the order unchanged.
            if (columnNumber < this.m_ColumnsCollection.Count)
            {
                // Sortierrichtung
                //m_bSortDown =  Sort down : false / Sort up : true
                if (sortDown == true)
                {
                    this.m_bSortDown = false;
                }
                else
                {
                    this.m_bSortDown = true;
                }

                this.SortList(columnNumber);
                this.Invalidate();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>Sortiert den Inhalt der Tabelle</summary>
        /// <param name="columnName" type="string">
        ///    <para>Der Name der Spalte, nach der sortiert werden soll</para>
        /// </param>
        /// <param name="sortDown" type="bool">
        ///    <para>TRUE, wenn die Spaltendaten rückwärts sortiert werden sollen</para>
        /// </param>
        public bool Sort(string columnName, bool sortDown)
        {
            // Spaltenindex ermitteln
            int columnNumber = -1;

            // Looks for the first column whose Name equals columnName. If none matches,
            // columnNumber stays -1 and the method returns false.
            if (columnName != "")
            {
                int i = -1;
                foreach (RecipeListColumn RecipeListColumn in this.m_ColumnsCollection)
                {
                    ++i;
                    if (RecipeListColumn.Name == columnName)
                    {
                        columnNumber = i;
                        break;
                    }
                }
            }

            if(columnNumber > -1 && columnNumber < this.m_ColumnsCollection.Count)
            {
                // Uses the same inversion as the index overload: !sortDown is flipped back by
                // SortList.
                this.m_bSortDown = !sortDown;
                this.SortList(columnNumber);
                this.Invalidate();
            }
            else
                return false;

            return true;
        }

        #endregion

		#region Sort Methods

        /// <summary>
        /// Flips m_bSortDown and stores the column in m_iSelectedColum before the item collection's
        /// SortableList is sorted, then hands over to the base. Always returns true.
        /// </summary>
        protected override bool SortList(int iSelectedColumn)
        {
            // Sortierrichtung
            //m_bSortDown =  Sort down : false / Sort up : true
            if (this.m_bSortDown == true)
            {
                this.m_bSortDown = false;
            }
            else
            {
                this.m_bSortDown = true;
            }

            this.m_iSelectedColum = iSelectedColumn;
            this.m_ListViewItemCollection.SortableList.Sort();

            base.SortList(0);

            return true;
        }

		#endregion

		#region RecipeClass - Event Handler

		/// <summary>
		/// In the Items view with AutoUpdate on, records which file was loaded, so
		/// SelectedRecipeFile can find it, and rebuilds the rows from the buffer. LoadDone
		/// subscribers are then called with this control as sender and the original arguments.
		/// </summary>
		private void RecipeClass_LoadDone(object sender, LoadRecipeEventArgs e)
		{
            if (this.m_bAutoUpdate == true && this.View == RecipeListViews.Items)
            {
                this.m_strFileName = e.FileName;
                this.UpdateItemsView();
            }

            if (this.m_LoadDoneHandler != null)
            {
                this.m_LoadDoneHandler.Invoke(this, e);
            }
		}

		/// <summary>
		/// A Get fills the buffer from the variables, so the value rows are rebuilt to show the new
		/// buffer contents before subscribers are called.
		/// </summary>
		private void RecipeClass_GetDone(object sender, GetRecipeEventArgs e)
		{
			if(this.m_bAutoUpdate == true && this.View == RecipeListViews.Items)
			{
				this.UpdateItemsView();
			}
            if (this.m_GetDoneHandler != null)
            {
                this.m_GetDoneHandler.Invoke(this, e);
            }
		}

		/// <summary>
		/// A save can add a file, so the Files view is rebuilt before forwarding.
		/// </summary>
		private void RecipeClass_SaveDone(object sender, SaveRecipeEventArgs e)
		{
			if(this.m_bAutoUpdate == true && this.View == RecipeListViews.Files)
			{
                this.UpdateFileView();
			}
            if (this.m_SaveDoneHandler != null)
            {
                this.m_SaveDoneHandler.Invoke(this, e);
            }
		}

        /// <summary>
        /// No view is refreshed here; the event is only forwarded.
        /// </summary>
        private void RecipeClass_SetDone(object sender, SetRecipeEventArgs e)
        {
            if (this.m_SetDoneHandler != null)
            {
                this.m_SetDoneHandler.Invoke(this, e);
            }
        }

		#endregion
		
		#region Events

		/// <summary>
		/// Signalisiert das Ende der 'Get'-Operation das verbundenen Rezeptes
		/// </summary>
		[Description("Signalisiert das Ende der 'Get'-Operation")]
		public event GetRecipeEventHandler GetDone
		{
			// Subscribers are stored on this control rather than on the definition, so they
			// survive a change of definition and always see this control as sender.
			add
			{
				this.m_GetDoneHandler += value;
			}
			remove
			{
				this.m_GetDoneHandler -= value;
			}
		}

		/// <summary>
		/// Signalisiert das Ende der 'Load'-Operation des verbundenen Rezeptes
		/// </summary>
		[Description("Signalisiert das Ende der 'Load'-Operation")]
		public event LoadRecipeEventHandler LoadDone
		{
			add
			{
				this.m_LoadDoneHandler += value;
			}
			remove
			{
				this.m_LoadDoneHandler -= value;
			}
		}
		
		/// <summary>
		/// Signalisiert das Ende der 'Save'-Operation des verbundenen Rezeptes
		/// </summary>
		[Description("Signalisiert das Ende der 'Save'-Operation")]
		public event SaveRecipeEventHandler SaveDone
		{
			add
			{
				this.m_SaveDoneHandler += value;
			}
			remove
			{
				this.m_SaveDoneHandler -= value;
			}
		}

        /// <summary>
        /// Signalisiert das Ende der 'Set'-Operation des verbundenen Rezeptes
        /// </summary>
		[Description("Signalisiert das Ende der 'Set'-Operation")]
		public event SetRecipeEventHandler SetDone
		{
			add
			{
				this.m_SetDoneHandler += value;
			}
			remove
			{
				this.m_SetDoneHandler -= value;
			}
		}

		#endregion
		
		#region Event Handlers

        /// <summary>
        /// Every click first hides both editors. An editor opens only when the user check passes,
        /// ReadOnly is off, the view is Items and a row is selected.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            this.varIn.Visible = false;
            this.dateTimeIn.Visible = false;

            // Benutzerprüfung
            if (!Authorization.IsAuthorized && Authorization.Mode == MelveLor.UserManagement.AuthorizationModes.Disabled)
            {
                return;
            }

            // Es wird nur der EditWert geändert!
            // Transfer Edit-Wert --> Value nur über Commit oder Get
            // Dabei Limit-Check beachten!
            if (!this._readOnly)
            {
                if (this.View == RecipeListViews.Items && this.SelectedIndex >= 0)
                {
                    // Auswahl
                    ListViewBaseItem listViewBaseItem = this.m_ListViewItemCollection[this.SelectedIndex];

                    // Spalte ValueItem
                    ListViewBaseColumn listViewBaseColumn = this.Columns["ItemValue"];

                    if (listViewBaseItem != null && listViewBaseColumn != null)
                    {
                        // Column X is a content position; subtracting the horizontal scroll offset
                        // gives its client position.
                        int x = listViewBaseColumn.X - this.m_HScrollBar.Value;

                        Point p1, p2;
                        p1 = PointToClient(MousePosition);
                        p2 = new Point(x, listViewBaseItem.Top);

                        // The editor opens only if the mouse lies inside the selected row and the
                        // ItemValue column, and the row's bottom and the whole column are inside
                        // m_rcList. Example: column X 200, scroll 50 and width 100 accept mouse X
                        // from 150 to 250, if 150 and 250 both lie within m_rcList.
                        if (p1.Y >= listViewBaseItem.Top && p1.Y <= listViewBaseItem.Top + listViewBaseItem.Height
                            && p1.X >= p2.X && p1.X <= (p2.X + listViewBaseColumn.Width)
                            && listViewBaseItem.Top + listViewBaseItem.Height < this.m_rcList.Bottom
                            && p2.X >= this.m_rcList.Left && (p2.X + listViewBaseColumn.Width) <= this.m_rcList.Right)
                        {

                            this.varIn.Left = p2.X + this.Border.CalculatedWidth;
                            this.varIn.Top = listViewBaseItem.Top;
                            this.varIn.Width = listViewBaseColumn.Width - 1;
                            // With Grid on, the height is one pixel less than the row, as the
                            // width always is one pixel less than the column.
                            this.varIn.Height = this.Grid ? listViewBaseItem.Height - 1 : listViewBaseItem.Height;
                            this.varIn.TextAlign = listViewBaseColumn.Alignment;
                            RecipeListItemItem myRecipeListItemItem = listViewBaseItem as RecipeListItemItem;
                            // The editor's data item is pointed at the row's alias as a recipe
                            // member with unit conversion on, so it reads and writes that recipe
                            // item.
                            var varInAlias = this.varIn.VWItem as ItemBase;
                            varInAlias.Name = myRecipeListItemItem.Alias;
                            varInAlias.RecipeMember = true;

                            this.varIn.VWItem.UnitConversion = true;

                            // For a date item the date editor is bound to the same alias and sized
                            // two rows high, starting at the row's top.
                            if (varInAlias.DataType == MelveLor.DataAccess.DataTypes.VT_DATE)
                            {
                                var dateTimeInAlias = this.dateTimeIn.VWItem as ItemBase;
                                dateTimeInAlias.Name = myRecipeListItemItem.Alias;
                                dateTimeInAlias.RecipeMember = true;
                                this.dateTimeIn.VWItem.UnitConversion = true;

                                this.dateTimeIn.Left = p2.X + this.Border.CalculatedWidth;
                                this.dateTimeIn.Top = listViewBaseItem.Top;
                                this.dateTimeIn.Width = listViewBaseColumn.Width - 1;
                                this.dateTimeIn.Height = this.Grid ? listViewBaseItem.Height * 2 - 1 : listViewBaseItem.Height * 2;
                            }

                            // Limit-Check setzen!
                            var minValue = default(double);
                            // A null limit counts as 0. If either limit is nonzero, input is
                            // checked against both; for example min null and max 100 checks
                            // against 0 to 100. With both zero, no check runs and both limits are
                            // reset to 0.
                            if (myRecipeListItemItem.ItemInfo.MinValue != null)
                                minValue = Convert.ToDouble(myRecipeListItemItem.ItemInfo.MinValue);
                            var maxValue = default(double);
                            if (myRecipeListItemItem.ItemInfo.MaxValue != null)
                                maxValue = Convert.ToDouble(myRecipeListItemItem.ItemInfo.MaxValue);

                            if (maxValue != 0 || minValue != 0)
                            {
                                this.varIn.LimitCheck = LimitCheckMode.OnInput;

                                this.varIn.LimitMin.Value = minValue;
                                this.varIn.LimitMax.Value = maxValue;
                            }
                            else
                            {
                                this.varIn.LimitCheck = LimitCheckMode.None;

                                this.varIn.LimitMin.Value = 0;
                                this.varIn.LimitMax.Value = 0;
                            }

                            // VT_R4 and VT_R8 use AutoFloat; every other type is shown as Number.
                            if (varInAlias.DataType == MelveLor.DataAccess.DataTypes.VT_R4 ||
                                varInAlias.DataType == MelveLor.DataAccess.DataTypes.VT_R8)
                            {
                                this.varIn.Format = Format.AutoFloat;
                            }
                            else
                            {
                                this.varIn.Format = Format.Number;
                            }
                            // With the touch keyboard available and enabled, a non-date value is
                            // handed to it with the item's localized name as label, and varIn is
                            // not made visible here. Dates always use the visible date editor.
                            if (TouchKeyboard.IsAvailable && TouchKeyboard.Enabled)
                            {
                                if (varInAlias.DataType != MelveLor.DataAccess.DataTypes.VT_DATE)
                                {
                                    this.varIn.Label.Text.Text = myRecipeListItemItem.ItemInfo.LocalizedName; ;

                                    TouchKeyboard.ControlClicked(this.varIn);
                                }
                                else
                                {
                                    if (varInAlias.DataType == MelveLor.DataAccess.DataTypes.VT_DATE)
                                    {
                                        this.dateTimeIn.Visible = true;
                                        this.dateTimeIn.Focus();
                                    }
                                }
                            }
                            else
                            {
                                if (varInAlias.DataType == MelveLor.DataAccess.DataTypes.VT_DATE)
                                {
                                    this.dateTimeIn.Visible = true;
                                    this.dateTimeIn.Focus();
                                }
                                else
                                {
                                    // Without the touch keyboard the label is cleared and the
                                    // editor is shown in the cell.
                                    this.varIn.Label.Text.Text = "";
                                    this.varIn.Visible = true;
                                    this.varIn.Focus();
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void OnSelectedIndexChanged(int iSelection)
        {
            // Any selection change hides both editors. In Files view with a handler, the selected
            // file's name and description are copied to the handler's RecipeFile, or empty strings
            // when no file is found.
            base.OnSelectedIndexChanged(iSelection);

            this.varIn.Visible = false;
            this.dateTimeIn.Visible = false;

            if (this._recipeClassHandler != null)
            {
                if (this.View == RecipeListViews.Files && iSelection > -1)
                {
                    this._recipeClassHandler.RecipeFile.FileName = ((this.SelectedRecipeFile != null) ? this.SelectedRecipeFile.FileName : "");
                    this._recipeClassHandler.RecipeFile.FileDescription = ((this.SelectedRecipeFile != null) ? this.SelectedRecipeFile.Description : "");
                }
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Keeps the value editor's text in the list's font.
            this.varIn.Font = this.Font;
        }

		#endregion

		#region Eigene Event Handlers und Funktionen

        /// <summary>
        /// Referenziert einen RecipeClass
        /// </summary>
        private void SetupRecipeClass()
        {
            // Skipped in the designer and while loading. Otherwise it drops the subscriptions on
            // the old definition, picks the name from the handler or from ClassName, and
            // subscribes to the new definition. A null or empty name, or one RecipeManager.Classes
            // returns null for, leaves m_RecipeClass null and m_bEventsAttached false.
            if (this.DesignMode == true || this.m_bLoading == true)
            {
                return;
            }

            // Unsubscribing before subscribing below keeps each handler registered once when the
            // same definition and handler are set up again.
            if (this.m_RecipeClass != null)
            {
                this.m_RecipeClass.LoadDone -= new LoadRecipeEventHandler(RecipeClass_LoadDone);
                this.m_RecipeClass.GetDone -= new GetRecipeEventHandler(RecipeClass_GetDone);
                this.m_RecipeClass.SaveDone -= new SaveRecipeEventHandler(RecipeClass_SaveDone);
                this.m_RecipeClass.SetDone -= new SetRecipeEventHandler(RecipeClass_SetDone);

                this.m_bEventsAttached = false;

                this.m_RecipeClass = null;

                if (this.RecipeClassHandler != null)
                {
                    this.RecipeClassHandler.FileDeleted -= new EventHandler(RecipeClassHandler_FileDeleted);
                    this.RecipeClassHandler.SaveDoneSucceeded -= new EventHandler(RecipeClassHandler_SaveDoneSucceeded);
                    this.RecipeClassHandler.RecipeFile.FileNameChanged -= new EventHandler(RecipeFile_FileNameChanged);
                }
            }

			string strRecipeClassName = "";

			if(this.RecipeClassHandler != null)
			{
				// Neue RecipeClass
				strRecipeClassName = this.RecipeClassHandler.RecipeClass;

				// Handler events are registered whenever a handler is set, even if its definition
				// name then resolves to nothing.
				this.RecipeClassHandler.FileDeleted += new EventHandler(RecipeClassHandler_FileDeleted);
				this.RecipeClassHandler.SaveDoneSucceeded += new EventHandler(RecipeClassHandler_SaveDoneSucceeded);
				this.RecipeClassHandler.RecipeFile.FileNameChanged += new EventHandler(RecipeFile_FileNameChanged);
			}
			else
			{
				strRecipeClassName = ClassName;
			}

            if (strRecipeClassName != null)
            {
                if (strRecipeClassName != "")
                {
                    this.m_RecipeClass = RecipeManager.Classes[strRecipeClassName];

                    if (this.m_RecipeClass != null)
                    {
                        this.m_RecipeClass.LoadDone += new LoadRecipeEventHandler(RecipeClass_LoadDone);
                        this.m_RecipeClass.GetDone += new GetRecipeEventHandler(RecipeClass_GetDone);
                        this.m_RecipeClass.SaveDone += new SaveRecipeEventHandler(RecipeClass_SaveDone);
                        this.m_RecipeClass.SetDone += new SetRecipeEventHandler(RecipeClass_SetDone);

                        this.m_bEventsAttached = true;
                    }
                }
            }
        }

		private void RecipeFile_FileNameChanged(object sender, EventArgs e)
		{
			// Keeps the row marking in step with the handler's current file. Other views only
			// repaint.
			int iSelected = -1;

			if(this.View == RecipeListViews.Files)
			{
				// Alle markierungen löschen
				foreach(RecipeListFileItem myRecipeListFileItem in this.m_ListViewItemCollection)
				{
					myRecipeListFileItem.setSelected(false);
				}

                RecipeListFileItem selectedFileItem;
                // in dieselbe Zeile setzen
                if (this.SelectedIndex > -1 && this.SelectedIndex <= this.m_ListViewItemCollection.Count - 1)
                {
                    selectedFileItem = this.m_ListViewItemCollection[this.SelectedIndex] as RecipeListFileItem;
                    if (selectedFileItem.RecipeFile.FileName.Equals(this._recipeClassHandler.RecipeFile.FileName))
                    {
                        selectedFileItem.setSelected(true);
                        Invalidate();
                        return;
                    }
                }

                // Otherwise the first row with the current file name is marked and its position
                // becomes m_nSelectedIndex.
                foreach (RecipeListFileItem myRecipeListFileItem2 in m_ListViewItemCollection)
				{
					++iSelected;	// Index
					myRecipeListFileItem2.setSelected(false);

					// Filter die zuletzt benutze Datei
					if(myRecipeListFileItem2.RecipeFile.FileName.Equals(this._recipeClassHandler.RecipeFile.FileName))
					{
						myRecipeListFileItem2.setSelected(true);
						this.m_nSelectedIndex = iSelected;
						break;
					}
				}
			}
			Invalidate();
		}

		private void RecipeClassHandler_SaveDoneSucceeded(object sender, EventArgs e)
		{
			// Rebuilds the Files view after a successful save, independent of AutoUpdate.
			if(this.View == RecipeListViews.Files && this.m_RecipeClass != null)
			{
				this.UpdateFileView();
			}
		}

		private void RecipeClassHandler_FileDeleted(object sender, EventArgs e)
		{
			// Rebuilds the Files view after a deletion so the removed file's row disappears,
			// independent of AutoUpdate.
			if(this.View == RecipeListViews.Files && this.m_RecipeClass != null)
			{
				this.UpdateFileView();
			}
		}

        private void UpdateItemsView()
        {
            // Existing value rows release their data item blocks before the list is cleared.
            foreach (RecipeListItemItem myRecipeListItemItem in this.m_ListViewItemCollection)
            {
                myRecipeListItemItem.DisposeItems();
            }

            this.ClearList();

            // Reads the definition's aliases and their values and adds one row per alias. A count
            // of zero or a failed GetValues leaves the list empty; the default sort runs in every
            // case.
            if (this.View == RecipeListViews.Items && this.m_RecipeClass != null)
            {
                int recipeItemCount = 0;
                string[] itemAlias;
                recipeItemCount = this.m_RecipeClass.GetItems(out itemAlias);

                if (recipeItemCount > 0)
                {
                    object[] itemValues;

                    if (this.m_RecipeClass.GetValues(itemAlias, out itemValues))
                    {
                        // die Werteliste füllen
                        for (int i = 0; i < recipeItemCount; i++)
                        {
                            // Values are paired with aliases by position: itemValues[i] belongs to
                            // itemAlias[i].
                            RecipeListItemItem RecipeListItemItem = new RecipeListItemItem(this, itemAlias[i], itemValues[i]);

                            Graphics graphics = CreateGraphics();
                            RecipeListItemItem.CalcHeight(graphics, this.Font, this.ItemHeight, this.ItemAutoHeight);
                            graphics.Dispose();

                            this.m_ListViewItemCollection.Add(RecipeListItemItem);
                        }
                    }
                }
            }
            this.DefaultSortByPropertySetting();
        }

        private void UpdateClassesView()
        {

        }

        private void OnScroll(object sender, MelveLor.Forms.ScrollEventArgs e)
        {
            // Scrolling moves rows under the editor, so it is hidden.
            this.varIn.Visible = false;
        }

        private void dateTimeIn_Change(object sender, DateTimeInChangeEventArgs e)
        {
            // Every change event commits. The edited value is stored in the selected row and, when
            // a definition is set, written to its buffer under the row's alias. The editor then
            // closes and focus returns to the list.
            RecipeListItemItem RecipeListItemItem = this.m_ListViewItemCollection[this.SelectedIndex] as RecipeListItemItem;
            if (RecipeListItemItem != null)
            {
                RecipeListItemItem.Value = this.dateTimeIn.VWItem.EditableValue;

                if (this.m_RecipeClass != null)
                {
                    this.m_RecipeClass.SetValue(RecipeListItemItem.Alias, RecipeListItemItem.Value);
                }
            }

            this.dateTimeIn.Visible = false;
            this.Focus();
            this.Invalidate();
        }

        private void varIn_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
        {
            // Only a StopEdit change counts as a committed edit. Other change sources are ignored
            // here, so the buffer is not written while the value is still being typed.
            if (e.Source == MelveLor.DataAccess.ChangeSources.StopEdit)
            {
                // The row is read at commit time, so the value goes to the row selected when
                // editing stops.
                RecipeListItemItem RecipeListItemItem = this.m_ListViewItemCollection[this.SelectedIndex] as RecipeListItemItem;
                if (RecipeListItemItem != null)
                {
                    RecipeListItemItem.Value = this.varIn.VWItem.EditableValue;

                    if (this.m_RecipeClass != null)
                    {
                        this.m_RecipeClass.SetValue(RecipeListItemItem.Alias, RecipeListItemItem.Value);
                    }
                }

                // Closing the editor and refocusing the list ends the edit, and the repaint shows
                // the new value in the cell.
                this.varIn.Visible = false;
                this.Focus();
                this.Invalidate();
            }
        }

        #endregion

        public override void AttachItems()
        {
            // After the base attaches its items, each value row in the Items view attaches its own
            // item block. Rows of other types are skipped by the as cast.
            base.AttachItems();

            if (this.View == RecipeListViews.Items)
            {
                foreach (object o in this.m_ListViewItemCollection)
                {
                    RecipeListItemItem RecipeListItemItem = o as RecipeListItemItem;
                    if (RecipeListItemItem != null)
                    {
                        RecipeListItemItem.AttachItemBlock();
                    }
                }
            }
        }

        public override void DetachItems()
        {
            // Mirrors AttachItems: after the base detaches, each value row in the Items view
            // detaches its item block.
            base.DetachItems();

            if (this.View == RecipeListViews.Items)
            {
                foreach (object o in this.m_ListViewItemCollection)
                {
                    RecipeListItemItem RecipeListItemItem = o as RecipeListItemItem;
                    if (RecipeListItemItem != null)
                    {
                        RecipeListItemItem.DetachItemBlock();
                    }
                }
            }
        }

        /// <summary>
        /// Checked by OnClick before any editor is opened.
        /// </summary>
        private bool _readOnly;
        /// <summary>
        /// Backing field for RecipeClassHandler; UpdateFileView, OnSelectedIndexChanged and
        /// RecipeFile_FileNameChanged read it directly.
        /// </summary>
        private IRecipeClassHandler _recipeClassHandler;
     }
	
}
