/*
 * A printable table that lists either the files of a recipe class or its items with their values,
 * chosen by View. In design mode it holds two placeholder rows so the layout can be previewed. At
 * run time Initialize calls UpdateTable, which resolves the recipe class from ClassName through
 * RecipeManager.Classes and rebuilds Items. The base Table draws the rows through the PrintHeader,
 * PrintRow and GetCurrentItemHeight overrides. Sorting runs through Sort, SortTable and
 * Items.SortableTable, and the SortMode and SortColumn setters trigger it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using MelveLor.Forms.Recipe;
using MelveLor.Project;
using MelveLor.Recipe;

namespace MelveLor.Forms.Printing.Recipe
{
    [ToolboxItem(true)]
    [Designer("MelveLor.Forms.Printing.Recipe.Design.RecipeTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [Description("")]
    public class RecipeTable : MelveLor.Forms.Printing.Table
    {
        #region constructor / dispose

        /// <summary>
        /// Construct a new RecipeTable
        /// </summary>
        public RecipeTable()
        {
            // The date range starts at 1 January 1999 and ends at construction time.
            m_DateTo = System.DateTime.Now;
            m_DateFrom = new System.DateTime(1999, 1, 1);

            // The footer stays off; OnEndInit forces this again after initialization.
            _printFooter = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the reference to the shared recipe class, if any, before the base table cleans up.
            if (m_RecipeClass != null)
                m_RecipeClass = null;
            
           
            base.Dispose(disposing);
        }
        #endregion

        #region implementation
        
        /// <summary>
        /// Resolved by SetupRecipeClass at run time; null while ClassName is empty or names no
        /// known class.
        /// </summary>
        private MelveLor.Recipe.RecipeClass m_RecipeClass;
		private string m_strClassName = "";
		private string m_strFileName = "";

        protected override void OnBeginInit()
        {
            base.OnBeginInit();
        }

        /// <summary>
        /// Clears Items and adds exactly two placeholder rows at _itemHeight, which
        /// PrintTableOnDesignMode reads at indices 0 and 1. Files view gets two file rows with no
        /// file attached. Every other view gets two item rows, "RecipeItem1" with value 0 and
        /// "RecipeItem2" with value 9999.
        /// </summary>
        private void AddDesignerItems()
        {
            Items.Clear();
            RecipeTableFileItem file, item;
            switch (View)
            {
                case RecipeListViews.Files:
                    // add two file-table rows
                    file = new RecipeTableFileItem(this, null);
                    file.Height = _itemHeight;
                    this.Items.Add(file);
                    item = new RecipeTableFileItem(this, null);
                    item.Height = _itemHeight;
                    this.Items.Add(item);
                    break;
                default:
                    // add two item-table rows
                    RecipeTableItemItem FirstItem = new RecipeTableItemItem(this, "RecipeItem1", 0);
                    FirstItem.Height = _itemHeight;
                    this.Items.Add(FirstItem);
                    RecipeTableItemItem SecondItem = new RecipeTableItemItem(this, "RecipeItem2", 9999);
                    SecondItem.Height = _itemHeight;
                    this.Items.Add(SecondItem);
                    break;
            }
        }

        /// <summary>
        /// In design mode the placeholders are rebuilt here, because View may have changed while
        /// properties were applied.
        /// </summary>
        protected override void OnEndInit() 
        {
            if (ProjectInfo.IsInDesignMode == true)
                AddDesignerItems();

            // Resets the footer flag after initialization, so it is off whatever value it was
            // given.
            _printFooter = false;

            // The header finishes its own initialization before the base table does.
            this.Header.OnEndInit();
            base.OnEndInit();

            // Allows PrintTableOnDesignMode to draw from now on.
            initialised = true;
        }

        /// <summary>
        /// Design mode gets placeholder rows and run mode gets real data. Both then mark the table
        /// initialised before base.Initialize runs.
        /// </summary>
        public override void Initialize()
        {
            if (ProjectInfo.IsInDesignMode)
            {
                this.AddDesignerItems();
            }

            if (ProjectInfo.IsInRunMode)
            {
                UpdateTable();
            }

            initialised = true;
            base.Initialize();
        }

        /// <summary>
        /// Runs only outside design mode. It always drops the previous class first, so a name that
        /// is empty, null or not found leaves m_RecipeClass null. m_bEventsAttached simply records
        /// whether a class is now held.
        /// </summary>
        private void SetupRecipeClass()
        {
            if (ProjectInfo.IsInDesignMode == false)
            {
                if (m_RecipeClass != null)
                {
                    m_bEventsAttached = false;
                    m_RecipeClass = null;
                }

                string str = "";
                str = m_strClassName;

                if (str != null && str.Length > 0)
                {
                    m_RecipeClass = RecipeManager.Classes[str];
                    if (m_RecipeClass != null)
                    {
                        m_bEventsAttached = true;
                    }
                }
            }
        }

        /// <summary>
        /// Re-resolves the recipe class on every call, so a changed ClassName takes effect here.
        /// Items is then rebuilt for the Files or Items view; any other View value leaves Items
        /// unchanged.
        /// </summary>
        private void UpdateTable()
        {
            if (ProjectInfo.IsInRunMode == true)
            {
                SetupRecipeClass();
                switch (View)
                {
                    case RecipeListViews.Files:
                        this.UpdateFileView();
                        break;

                    case RecipeListViews.Items:
                        this.UpdateItemsView();
                        break;
                        
                    default:
                        break;
                }
            }
        }

        public override void RenderOnPage(System.Drawing.Graphics graphics, Rectangle bounds)
        {
            base.RenderOnPage(graphics, bounds);
        }

        /// <summary>
        /// The footer draws nothing.
        /// </summary>
        internal override void PrintFooter(System.Drawing.Graphics graphics, Rectangle footerRect)
        {
        }

        /// <summary>
        /// Moves the header to the top-left corner of headerRect before drawing it; nothing is
        /// drawn while _printHeader is false.
        /// </summary>
        internal override void PrintHeader(System.Drawing.Graphics graphics, Rectangle headerRect)
        {
            if (_printHeader == true)
            {
                this.Header.Top = headerRect.Y;
                this.Header.Left = headerRect.X;

                this.Header.Draw(graphics, 0, false, -1, false);
            }
        }

        /// <summary>
        /// With ItemAutoHeight set and a valid index, returns the height measured for that row. The
        /// cast must match View, so Items has to have been built for the current view. In every
        /// other case, including an index out of range, the fixed _itemHeight is returned.
        /// </summary>
        internal override int GetCurrentItemHeight(int currentIndex)
        {
            if (currentIndex >= 0 && currentIndex < this.Items.Count)
            {
                if (ItemAutoHeight == true)
                {
                    switch (View)
                    {
                        case RecipeListViews.Files:
                            return ((RecipeTableFileItem)this.Items[currentIndex]).Height;
                        case RecipeListViews.Items:
                                return ((RecipeTableItemItem)this.Items[currentIndex]).Height;
                        default:
                            return _itemHeight;
                    }
                }
                else
                    return _itemHeight;
            }

            return _itemHeight;
        }
        

        /// <summary>
        /// Indices outside Items are ignored. Otherwise the row's item is placed at rowRect and
        /// draws itself with the table font and grid.
        /// </summary>
        internal override void PrintRow(System.Drawing.Graphics graphics, int currentIndex, Rectangle rowRect, Color backColor)
        {
            if (currentIndex < 0 || currentIndex >= this.Items.Count)
                return;

            switch (View)
            {
                case RecipeListViews.Files:
                    {
                        RecipeTableFileItem item = (RecipeTableFileItem)this.Items[currentIndex];
                        item.Top = rowRect.Y;
                        item.Width = rowRect.Width;
                        item.Left = rowRect.X;
                        item.Draw(graphics, this.Font, this.Grid, this.ItemAutoHeight, 0);
                        break;
                    }

                case RecipeListViews.Items:
                    {
                        RecipeTableItemItem item = (RecipeTableItemItem)this.Items[currentIndex];
                        item.Top = rowRect.Y;
                        item.Width = rowRect.Width;
                        item.Left = rowRect.X;
                        item.Draw(graphics, this.Font, this.Grid, this.ItemAutoHeight, 0);
                        break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Draws alternating placeholder rows down _dataRect until the remaining height is smaller
        /// than the last row drawn. For example, a height of 100 with rows of 30 draws rows at top,
        /// top+30 and top+60; the remaining 10 is less than 30, so drawing stops. Items[1] is drawn
        /// first and Items[0] second, alternating after that.
        /// </summary>
        internal override void PrintTableOnDesignMode(System.Drawing.Graphics graphics)
        {
            if (this.initialised == false)
                return;

            if (this._printHeader == true)
                this.PrintHeader(graphics, this._headerRect);

            // Picks which of the two placeholders to draw; it flips after every row.
            bool icounter = false;
            Rectangle dataRect = this._dataRect;
            int top = this._dataRect.Y;
            
            // row starts as _itemHeight only for the first check. After that it holds the height
            // of the row just drawn.
            for (int row = this._itemHeight; dataRect.Height >= row; row = row) 
            {
				row = 0;
                switch (View)
                {
                    case RecipeListViews.Files:
                        {
                            RecipeTableFileItem item = null;

                            if (icounter == true)
                                item = (RecipeTableFileItem)this.Items[0];
                            else
                                item = (RecipeTableFileItem)this.Items[1];

                            item.CalcHeight(graphics, this._font, this._itemHeight, this._itemAutoHeight);

                            item.Top = top;
                            item.Width = dataRect.Width;
                            item.Left = 0;
                            item.Draw(graphics, this._font, this.Grid, this.ItemAutoHeight, 0);
                            row = item.Height;

                            break;
                        }
                    case RecipeListViews.Items:
                        {
                            RecipeTableItemItem item = null;

                            if (icounter == true)
                                item = (RecipeTableItemItem)this.Items[0];
                            else
                                item = (RecipeTableItemItem)this.Items[1];

                            item.CalcHeight(graphics, this._font, this._itemHeight, this._itemAutoHeight);

                            item.Top = top;
                            item.Width = dataRect.Width;
                            item.Left = 0;
                            item.Draw(graphics, this._font, this.Grid, this.ItemAutoHeight, 0);
                            row = item.Height;

                            break;
                        }
                    default:
                        break;
                }

                // Stops when a row measured a height of zero or less, or when View matched no
                // case, since the remaining height would then never shrink.
                if (row <= 0)
                    break;

                icounter = !icounter;
                
                top += row;
                dataRect.Height -= row;
            }

            // The footer takes the header's height before the optional footer drawing.
            this._footerRect.Height = this._headerRect.Height;

            if (this._printFooter == true)
                this.PrintFooter(graphics, this._footerRect);
        }

        #endregion
        
        #region properties

        private bool m_bAutoUpdate = true;
        private System.DateTime m_DateFrom;
        private System.DateTime m_DateTo;
        private RecipeListViews m_RecipeListView;
        private bool m_bEventsAttached = false;
        private SortModes m_enumSortMode = SortModes.None;
        private int m_iSortColumn;
        
        /// <summary>
        /// Set by OnEndInit and Initialize; while false, design-mode drawing does nothing.
        /// </summary>
        private bool initialised;

        /// <summary>
        /// Returns the base _columns collection. The attributes make the designer edit it with the
        /// recipe column editor and serialize its contents.
        /// </summary>
        [Editor("MelveLor.Forms.Printing.Recipe.Design.RecipeTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [Description("Legt fest, welche Spalten im Steuerelement sichtbar sein sollen")]
        public override TableColumnCollection Columns
        {
            get
            {
                return _columns;
            }
        }

        /// <summary>
        /// Each change re-sorts right away through SortByPropertySetting and repaints. The sort is
        /// skipped in design mode, with no rows, or when SortMode is None.
        /// </summary>
        [Category("Behavior")]
        [Description("Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen")]
        [DefaultValue(0)]
		public int SortColumn
		{
			get{return m_iSortColumn;}
			set
			{
				m_iSortColumn = value;
				SortByPropertySetting();
				Invalidate();
			}
		}

		/// <summary>
		/// Like SortColumn, each assignment re-sorts immediately under the same conditions and
		/// repaints.
		/// </summary>
		[Description("Legt fest, wie Daten im Steuerelement sortiert werden")]
		[Category("Behavior")]
        [DefaultValue(SortModes.None)]
		public SortModes SortMode
		{
			get{return m_enumSortMode;}
			set
			{
				m_enumSortMode = value;
				this.SortByPropertySetting();
				this.Invalidate();
			}
		}

        [DefaultValue(RecipeListViews.Files)]
        [Description("Legt fest, welche Ansicht im Steuerelement angezeigt werden soll")]
        [Category("Appearance")]
        public RecipeListViews View
        {
            get
            {
                return this.m_RecipeListView;
            }

            // In design mode a real change stores the new view first, because AddDesignerItems
            // switches on View. It then clears the columns, rebuilds the placeholders and
            // repaints. At run time the value is only stored, and rows are not rebuilt until
            // UpdateTable runs.
            set
            {
                if (this.m_RecipeListView != value && ProjectInfo.IsInDesignMode == true)
                {
                    this.m_RecipeListView = value;
                    this.Columns.Clear();
                    this.AddDesignerItems();
                    this.Invalidate();
                }

                this.m_RecipeListView = value;
            }
        }
        
        [Category("MelveLor")]
        [DefaultValue("")]
        [Description("Legt den Namen der Rezeptdefinition fest, deren Informationen (Dateien/Werte) im Steuerelement angezeigt werden sollen")]
        [Editor("MelveLor.Forms.Recipe.Design.RecipeClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public string ClassName
        {
            get
            {
                return m_strClassName;
            }
            // At run time the recipe class is resolved immediately, but rows are only rebuilt by
            // UpdateTable. In design mode only the name is kept.
            set
            {
                m_strClassName = value;
                if (ProjectInfo.IsInDesignMode == true)
                    return;
                else
                    SetupRecipeClass()	;
            }
        }

        [DefaultValue("")]
        [Description("Gibt in der Werteansicht den Namen der geladenen Rezeptdatei zurück")]
        [Browsable(false)]
		public string FileName
		{
            get
            {
                return m_strFileName; 
            }
            // The value is only stored; nothing in this class uses it.
            set
            {
                m_strFileName = value;
            }
		}
        #endregion

        #region MyRegion

        /// <summary>
        /// SortModes.Down sorts with sortDown true. Every other mode except None sorts with
        /// sortDown false.
        /// </summary>
        private void SortByPropertySetting()
		{
			if(ProjectInfo.IsInDesignMode==true){return;}
			if(Items.Count==0){return;}
			if(m_enumSortMode==SortModes.None){return;}

			if(m_enumSortMode==SortModes.Down)
				Sort(m_iSortColumn,true);
			else
				Sort(m_iSortColumn,false);
		}

        /// <summary>
        /// _sortDown is set to the opposite of sortDown because SortTable flips it once more. So
        /// Sort(2, true) leaves _sortDown true when sorting starts. Returns false without sorting
        /// when columnNumber is not below Columns.Count; a negative value is passed on unchanged.
        /// </summary>
        public bool Sort(int columnNumber, bool sortDown)
        {
            if (columnNumber < Columns.Count)
            {
                if (sortDown == true)
                    _sortDown = false;
                else
                    _sortDown = true;

                SortTable(columnNumber);

                this.Invalidate();
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Finds the index of the first column whose Name equals columnName, then sorts like the
        /// index overload. An empty name or a name that matches no column returns false. The loop
        /// casts every column to RecipeTableColumn.
        /// </summary>
        public bool Sort(string columnName, bool sortDown)
        {
            int column = -1;
            int alph = -1;

			if(columnName != "")
			{
				alph = -1;
				foreach(RecipeTableColumn col in  Columns)
				{
					alph++;
					if(col.Name == columnName)
					{
						column= alph;
						break;
					}
				}
			}

            if (column >= 0 && column < Columns.Count)
            {
                if (sortDown == true)
                    _sortDown = false;
                else
                    _sortDown = true;

                SortTable(column);
                this.Invalidate();
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// The column used by the current sort; -1 until the first sort.
        /// </summary>
        internal int _iSelectedColumn = -1;

        /// <summary>
        /// Flips _sortDown and records the column before Items.SortableTable.Sort runs. If sorting
        /// throws, the exception is swallowed and false is returned. Either way base.SortTable is
        /// called with column 0.
        /// </summary>
        protected override bool SortTable(int iSelectedColumn)
        {
            if (_sortDown == true)
                _sortDown = false;
            else
                _sortDown = true;

            _iSelectedColumn = iSelectedColumn;

            try
            {
                Items.SortableTable.Sort();
            }
            catch
            {
                base.SortTable(0);
                return false;
            }

            base.SortTable(0);
            return true;
        }
        #endregion
 
        #region updating routines

        /// <summary>
        /// Detaches every existing item row before clearing Items. It then adds one row per recipe
        /// item, pairing pszItems[i] with ppValues[i]. Rows are added only when the class reports
        /// at least one item and GetValues succeeds; otherwise Items stays empty. Each row's height
        /// is measured on a Graphics that is created and disposed per row. The saved sort is then
        /// applied again.
        /// </summary>
        private void UpdateItemsView()
        {
            foreach(object entry in Items)
            {
                RecipeTableItemItem item = entry as RecipeTableItemItem;
                if (item != null)
                    item.DetachItems();
            }

            this.Items.Clear();
            if (this.View == RecipeListViews.Items)
            {
                if (m_RecipeClass != null)
                {
					int iCount;
					string[] pszItems;
                    iCount = m_RecipeClass.GetItems(out pszItems);
                    object[] ppValues;

					if( iCount > 0 && m_RecipeClass.GetValues(pszItems,out ppValues))
                    {
  						for (int iSequence = 0; iSequence < iCount; iSequence++) 
						{
                            RecipeTableItemItem item = new RecipeTableItemItem(this, pszItems[iSequence], ppValues[iSequence]);
							Graphics g = this.CreateGraphics();
							item.CalcHeight(g, this.Font, this.ItemHeight, this.ItemAutoHeight) ;
                            g.Dispose();
							Items.Add(item);
						}
                    }
                }
            }
			SortByPropertySetting();
        }

        /// <summary>
        /// Adds one row per RecipeFile of the current class, measuring each row's height on a
        /// temporary Graphics. With no class the table stays empty. The saved sort is applied again
        /// at the end.
        /// </summary>
        private void UpdateFileView()
        {
            this.Items.Clear();
            if (View == RecipeListViews.Files)
            {
                if (m_RecipeClass != null)
                {
                    foreach (RecipeFile file in m_RecipeClass.Files)
                    {
                        RecipeTableFileItem item = new RecipeTableFileItem(this, file);
                        Graphics g = this.CreateGraphics();
                        item.CalcHeight(g, this.Font, this.ItemHeight, this.ItemAutoHeight);
                        g.Dispose();
                        Items.Add(item);
                    }
                }
            }

            SortByPropertySetting();
        }
        #endregion       
    }
}
