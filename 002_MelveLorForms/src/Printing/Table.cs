/*
 * Table is a page element that lays out a table for print rendering, drawing a header, alternating
 * placeholder rows and a footer, and that handles mouse input on the column header for column
 * selection and width dragging. RenderOnPage computes the header, footer, row and data rectangles
 * from the bounds it is given. In design mode it then calls PrintTableOnDesignMode, which paints
 * the border, the header, as many rows as fit, and the footer. Changes to the columns and resizes
 * of the control recompute column widths and X positions through Columns, and ViewChanged events
 * from the header trigger a repaint. The mouse handlers share m_iSelectedColum, m_bHeaderPressed
 * and the header's drag state: mouse-down records a column hit or starts a drag, mouse-move
 * updates the cursor and the dragged width, and mouse-up ends the drag.
 */
namespace MelveLor.Forms.Printing
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Printing;

    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using MelveLor.Project;
    using MelveLor.Forms;
    using MelveLor.Forms.Internals;
    using MelveLor.LanguageSwitching;

    [ToolboxItem(false)]
    [Designer("MelveLor.Forms.Printing.Design.TableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public class Table : PageElement
    {
        /// <summary>
        /// Sort direction flag, read through SortDown; it starts out false.
        /// </summary>
        internal bool _sortDown = false;
        /// <summary>
        /// Assigned on every RenderOnPage call, so it refers to the Graphics of the most recent
        /// render.
        /// </summary>
        internal Graphics _graphics;

        /// <summary>
        /// Does not reorder anything. It numbers the items 0, 1, 2, … in their current collection
        /// order and always returns true, whatever column index is passed.
        /// </summary>
        protected virtual bool SortTable(int iSelectedColumn)
        {
            int ix = 0;
            foreach (TableItem item in _items)
            {
                item.Index = ix;
                ix++;
            }
            return true;
        }

        internal bool SortDown
        {
            get { return _sortDown; }
        }

        #region fields

        private ContentAlign _textAlign = ContentAlign.TopLeft;
        private LocalizedFont _localizedFont = new LocalizedFont();
        private TableHeader header;
        /// <summary>
        /// Minimum row height in pixels and the vertical step between design rows.
        /// CheckMinItemHeight raises it to at least Font.Height + 3.
        /// </summary>
        internal int _itemHeight = 20;
        internal int _headerHeight = 40;

        /// <summary>
        /// These four rectangles are rebuilt on every RenderOnPage. PrintTableOnDesignMode then
        /// moves _rowRect down and shrinks _dataRect, so their values after a render are not the
        /// original layout.
        /// </summary>
        internal Rectangle _headerRect = new Rectangle(0, 0, 0, 0);
        internal Rectangle _footerRect = new Rectangle(0, 0, 0, 0);
        internal Rectangle _rowRect = new Rectangle(0, 0, 0, 0);
        internal Rectangle _dataRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// The header and footer flags decide what PrintTableOnDesignMode draws. _printFooter also
        /// decides whether the footer height is taken from the data area.
        /// </summary>
        internal bool _printHeader = true;
        internal bool _printFooter = true;
        internal bool _printingfirstPage = true;

        internal bool _itemAutoHeight = true;
        private bool _bGrid = true;

        private Color m_BackColorItemEven = Color.Transparent;
        private Color m_ForeColorItemEven = SystemColors.InfoText;

        private Color m_BackColorItemOdd = Color.Transparent;
        private Color m_ForeColorItemOdd = SystemColors.WindowText;

        // Cursor Referenzen
        private Cursor m_CurrentCursor;

        private TableItemCollection _items;
        internal TableColumnCollection _columns;

        /// <summary>
        /// Backing value for Count. It defaults to 10 and is not linked to the number of entries in
        /// _items.
        /// </summary>
        private int _itemCount = 10;
        /// <summary>
        /// Index of the pressed sortable column, counted among visible columns only; -1 means no
        /// column is selected.
        /// </summary>
        private int m_iSelectedColum;
        /// <summary>
        /// List area below the header, filled in by Resizing and used by PointInHeader. It stays
        /// empty until the first resize.
        /// </summary>
        private Rectangle m_rcList = new Rectangle(0, 0, 0, 0);

        private bool m_bHeaderPressed = false;

        /// <summary>
        /// Client position of the last left-button press.
        /// </summary>
        internal Point m_baseMousePosition;

        /// <summary>
        /// Total column width plus 2, stored by Resizing.
        /// </summary>
        private int m_nCalculatedWidth;
        /// <summary>
        /// While true, Resizing, CheckMinItemHeight and UpdateItemHeight do nothing.
        /// </summary>
        private bool m_bLoading;

        private bool m_bSuspendResize = false;
        /// <summary>
        /// Sum of all item heights as computed by UpdateItemHeight; ClearTable resets it to 0.
        /// </summary>
        internal int m_nListHeight = 0;
        private DateTimeFormat _dateTimeFormat = new DateTimeFormat();

        /// <summary>
        /// Sets user painting with double buffering and a repaint on every resize. The column
        /// handler is attached only after the header exists, because _columns_CollectionChanged
        /// reads header.DragMode. Every handler attached here is detached again in Dispose.
        /// </summary>
        public Table()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            _dateTimeFormat.PropertyChanged += new EventHandler(_format_PropertyChanged);
            _columns = new TableColumnCollection(this);
            _items = new TableItemCollection(this);
            header = new TableHeader(this);
            header.ViewChanged += new EventHandler(header_ViewChanged);
            _columns.CollectionChanged += new TableColumnCollectionChangedHandler(_columns_CollectionChanged);
        }

        private void header_ViewChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void _format_PropertyChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Runs the same way whether disposing is true or false. Each handler is removed before the
        /// object that raises it is disposed. _dateTimeFormat can be null because the
        /// DateTimeFormat property accepts null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            header.ViewChanged -= new EventHandler(header_ViewChanged);
            this.header.Dispose();

            if (_dateTimeFormat != null)
            {
                _dateTimeFormat.PropertyChanged -= new EventHandler(_format_PropertyChanged);
                _dateTimeFormat.Dispose();
            }

            _items.Clear();
            _items.Dispose();

            _columns.CollectionChanged -= new TableColumnCollectionChangedHandler(_columns_CollectionChanged);
            _columns.Clear();
            _columns.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Does nothing while a header drag is in progress. Otherwise, if the widths of all columns
        /// add up to more than the control width, every column gets an equal share and the
        /// remainder goes to the last column. Example: with a width of 301 and three columns of
        /// 100, 150 and 120 (370 in total), each column becomes 301 / 3 = 100, and the delta of 1
        /// makes the last one 101.
        /// </summary>
        private void _columns_CollectionChanged(object sender, int index)
        {
            if (header.DragMode) return;
            if (_columns.Count > 0)
            {
                //Column width
                int iTotalColumnWidth = 0;
                foreach (TableColumn col in _columns)
                {
                    iTotalColumnWidth += col.Width;
                }
                if (iTotalColumnWidth > this.Width)
                {
                    // Configure size prior to ResizeRedraw
                    int newWidth = Convert.ToInt32(this.Width / _columns.Count);
                    TableColumn tc = null;
                    foreach (TableColumn col in _columns)
                    {
                        col.InternalWidth = newWidth;
                        tc = col;
                    }
                    int delta = this.Width - newWidth * _columns.Count;
                    // The remainder is added through Width, whereas the equal shares are set
                    // through InternalWidth.
                    if (tc != null) tc.Width += delta;
                    Columns.CalculateColumnsXPos();
                    Columns.RecalcWidth(false);
                }
            }
            Invalidate();
        }

        protected override void OnBeginInit()
        {
            base.OnBeginInit();
        }

        /// <summary>
        /// UpdateFont runs once initialization ends, so a FontClass that was deserialized during
        /// init is applied only after all properties have been set.
        /// </summary>
        protected override void OnEndInit()
        {
            this.UpdateFont();
            base.OnEndInit();
        }

        /// <summary>
        /// Zeichnet im Druck die nötigen Elemente für die Tabelle. 
        /// </summary>
        /// <param name="graphics"></param>
        public override void RenderOnPage(Graphics graphics, Rectangle bounds)
        {
            // Example: with bounds of (50, 100, 400, 300) and a header height of 30, the header is
            // (0, 100, 400, 30) and the footer is (0, 370, 400, 30), because the footer reuses the
            // header height. The first row is (0, 131, 400, 20). The data area starts at Y 131
            // with a height of 270, or 240 once a printed footer is subtracted.
            base.RenderOnPage(graphics, bounds);
            // Initialisiert das globale Graphics-Object der Tabelle damit es in allen
            // Funktionen zugreifbar ist. Darf aber nur zur Ausgabe während des Druckvorganges
            // verwendet werden. Deshalb wird im Ende des Drucks das Object auch wieder 
            // freigegeben.
            _graphics = graphics;

            _headerRect = new Rectangle(0, bounds.Y, bounds.Width, this.Header.Height);
            _footerRect = new Rectangle(0, bounds.Y + bounds.Height - _headerRect.Height, bounds.Width, _headerRect.Height);
            _rowRect = new Rectangle(0, bounds.Y + _headerRect.Height + 1, bounds.Width, _itemHeight);
            _dataRect = bounds;
            _dataRect.Height -= _headerRect.Height;
            _dataRect.Y = _rowRect.Y;

            // Only in run mode are the rectangles shifted by bounds.X. In design mode they stay
            // relative to x = 0; with the example bounds, run mode moves all four of them to X 50.
            if (ProjectInfo.IsInRunMode)
            {
                _headerRect.X += bounds.Location.X;
                _footerRect.X += bounds.Location.X;
                _rowRect.X += bounds.Location.X;
                _dataRect.X += bounds.Location.X;
            }

            // Ein eventuel vorhandener Footer wird auf jeden Fall vom Platz für den Datenausdruck
            // abgezogen
            if (_printFooter)
            {
                _dataRect.Height -= _footerRect.Height;
            }

            if (ProjectInfo.IsInDesignMode)
            {
                PrintTableOnDesignMode(graphics);
            }

            // draw drag line, if necessary
            if (header.DragMode && ProjectInfo.IsInDesignMode)
            {
                // MousePosition is in screen coordinates, so it is converted to client
                // coordinates. The line is then drawn at the mouse X from the top down to the
                // bottom of the data area.
                Point p = PointToClient(new Point(MousePosition.X, MousePosition.Y));
                graphics.DrawLine(Pens.Black, p.X, 0, p.X, _dataRect.Bottom);
            }
        }

        /// <summary>
        /// Depends on RenderOnPage having just set _rowRect and _dataRect, because the row loop
        /// moves _rowRect and consumes _dataRect.Height. With 240 pixels of data height and a row
        /// height of 20, it paints 12 rows. bAlternate starts out false, so the first row uses
        /// BackColorItemOdd and the second uses BackColorItemEven.
        /// </summary>
        internal virtual void PrintTableOnDesignMode(Graphics graphics)
        {
            // Randausdruck
            PrintBorder(graphics);

            // Listenkopfausdruck
            if (_printHeader)
            {
                // Drucken des Darstellungsbereichs für den Listenkopf
                PrintHeader(graphics, _headerRect);
            }

            // Zeilenausdruck (Daten)
            bool bAlternate = false;
            while (_dataRect.Height >= _itemHeight)
            {

                if (bAlternate)
                {
                    PrintDesignRow(graphics, _rowRect, BackColorItemEven);
                }
                else
                {
                    PrintDesignRow(graphics, _rowRect, BackColorItemOdd);
                }
                bAlternate = !bAlternate;
                // Setze Y - Zeilenpunkt der Zeile im Darstellungsbereich
                _rowRect.Y += _itemHeight;
                // Ziehe die Zeilenhöhe vom verfügbaren Druckraum ab
                _dataRect.Height -= _itemHeight;
            }

            // Fußzeilenausdruck
            if (_printFooter)
            {
                PrintFooter(graphics, _footerRect);
            }
        }

        /// <summary>
        /// Drucken des Randes um die Tabelle.
        /// </summary>
        /// <param name="graphics"></param>
        internal virtual void PrintBorder(Graphics graphics)
        {
        }

        /// <summary>
        /// Fills the header area with dark gray and outlines it in black.
        /// </summary>
        internal virtual void PrintHeader(Graphics graphics, Rectangle headerRect)
        {
            graphics.FillRectangle(new SolidBrush(Color.DarkGray), headerRect);
            graphics.DrawRectangle(new Pen(Color.Black), headerRect);
        }

        /// <summary>
        /// Returns the fixed _itemHeight for every index; derived classes can override it to give
        /// rows individual heights.
        /// </summary>
        internal virtual int GetCurrentItemHeight(int currentIndex)
        {
            return _itemHeight;
        }

        /// <summary>
        /// Draws the text "ROW n" in the row rectangle. The font size is multiplied by ScaleY, and
        /// the temporary font is disposed once the text has been drawn.
        /// </summary>
        internal virtual void PrintRow(Graphics graphics, int currentIndex, Rectangle rowRect, Color backColor)
        {
            graphics.FillRectangle(new SolidBrush(backColor), rowRect);
            graphics.DrawRectangle(new Pen(Color.Black), rowRect);

            Font font = new Font(this._font.Name, this._font.Size * ScaleY, this._font.Style);
            CtrlPaint.DrawText(graphics, "ROW " + currentIndex.ToString(), font, this._foreColor, rowRect, TextAlign);
            font.Dispose();
        }

        /// <summary>
        /// Same drawing as PrintRow, but with the plain label "ROW" and no index.
        /// </summary>
        internal virtual void PrintDesignRow(Graphics graphics, Rectangle rowRect, Color backColor)
        {
            graphics.FillRectangle(new SolidBrush(backColor), rowRect);
            graphics.DrawRectangle(new Pen(Color.Black), rowRect);

            Font font = new Font(this._font.Name, this._font.Size * ScaleY, this._font.Style);
            CtrlPaint.DrawText(graphics, "ROW", font, this._foreColor, rowRect, TextAlign);
            font.Dispose();
        }

        internal virtual void PrintFooter(Graphics graphics, Rectangle footerRect)
        {
            graphics.FillRectangle(new SolidBrush(Color.DarkGray), footerRect);
            graphics.DrawRectangle(new Pen(Color.Black), footerRect);
        }

        /// <summary>
        /// Example: with a parent of 500×400 and a requested y of 100, the bounds become x 0, width
        /// 500 and height 300, whatever x, width and height were passed.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // When parented, the table always fills the parent's width and extends from its own
            // Top to the parent's bottom, whatever bounds were requested. The bounds are changed
            // before they are set: setting Left, Width or Height here would come back into this
            // method, which Mono does every time.
            if (Parent != null)
            {
                x = 0;
                width = Parent.Width;
                height = Parent.Height - y;
                specified |= BoundsSpecified.X | BoundsSpecified.Width | BoundsSpecified.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Copies the new text into _text before repainting.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _text = this.Text;
            Invalidate();
        }

        #endregion fields

        #region properties

        /// <summary>
        /// The setter also assigns Cursor.Current, so the change takes effect at once. The mouse
        /// handlers set the resize cursor and restore the default one through this property.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Description("Legt den aktuellen Mauszeiger im Steuerelement fest")]
        public Cursor CurrentCursor
        {
            get { return m_CurrentCursor; }
            set
            {
                m_CurrentCursor = value;
                Cursor.Current = this.m_CurrentCursor;
            }
        }

        /// <summary>
        /// Assigning the current instance again returns early, so an object that is still in use is
        /// not disposed. The previous format is unsubscribed and disposed before it is replaced.
        /// Null is accepted, in which case no handler is attached.
        /// </summary>
        [Category("Appearance")]
        [Description("Legt das Format der Datums-/Zeitwerte im Steuerelement fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTimeFormat DateTimeFormat
        {
            get
            {
                return this._dateTimeFormat;
            }
            set
            {
                if (this._dateTimeFormat == value) return;

                if (this._dateTimeFormat != null)
                {
                    _dateTimeFormat.PropertyChanged -= new EventHandler(_format_PropertyChanged);
                    _dateTimeFormat.Dispose();
                }

                _dateTimeFormat = value;

                if (_dateTimeFormat != null)
                {
                    _dateTimeFormat.PropertyChanged += new EventHandler(_format_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Only stores the class name. The font is looked up and applied by UpdateFont when
        /// initialization ends, not when this property is set.
        /// </summary>
        [Category("Appearance"), Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest"),
        DefaultValue(""),
        Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string FontClass
        {
            get { return _localizedFont.FontClass; }
            set { _localizedFont.FontClass = value; }
        }

        [Category("Appearance"),
        Description("Legt das Aussehen des Listenkopfes fest"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableHeader Header
        {
            get { return header; }
        }

        /// <summary>
        /// Passed to each item's CalcHeight in UpdateItemHeight. Setting it does not recompute
        /// heights or repaint.
        /// </summary>
        [Category("Behavior"),
        Description("Legt fest, ob textuelle Daten automatisch umgebrochen werden " +
        "und eine Anpassung der Höhe einer Zeile vorgenommen wird"),
        DefaultValue(true)]
        public bool ItemAutoHeight
        {
            get { return _itemAutoHeight; }
            set { _itemAutoHeight = value; }
        }

        [Category("Appearance"), Description("Legt fest, ob zwischen den einzelnen Datenfeldern Linien angezeigt werden sollen"),
        DefaultValue(true)]
        public bool Grid
        {
            get { return _bGrid; }
            set { _bGrid = value; Invalidate(); }
        }

        /// <summary>
        /// The row color setters store the value without repainting. In design painting, the odd
        /// colors are used for the first row.
        /// </summary>
        [Category("Appearance"),
        Description("Legt die Hintergrundfarbe für die geraden Listenelemente fest"),
        DefaultValue(typeof(Color), "Transparent"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color BackColorItemEven
        {
            get { return m_BackColorItemEven; }
            set { m_BackColorItemEven = value; }
        }

        [Category("Appearance"),
        Description("Legt die Textfarbe für die geraden Listenelemente fest"),
        DefaultValue(typeof(Color), "InfoText"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color ForeColorItemEven
        {
            get { return m_ForeColorItemEven; }
            set { m_ForeColorItemEven = value; }
        }

        [Category("Appearance"),
        Description("Legt die Hintergrundfarbe für die ungeraden Listenelemente fest"),
        DefaultValue(typeof(Color), "Transparent"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color BackColorItemOdd
        {
            get { return m_BackColorItemOdd; }
            set { m_BackColorItemOdd = value; }
        }

        [Category("Appearance"),
        Description("Legt die Textfarbe für die ungeraden Listenelemente fest"),
        DefaultValue(typeof(Color), "WindowText"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color ForeColorItemOdd
        {
            get { return m_ForeColorItemOdd; }
            set { m_ForeColorItemOdd = value; }
        }

        /// <summary>
        /// The setter replaces the reference only; no handlers are connected to the new collection.
        /// </summary>
        [Browsable(false)]
        public TableItemCollection Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public virtual TableColumnCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// Legt die Minimum - Zeilenhöhe fest
        /// </summary>
        [Category("Appearance"),
        Description("Legt die minimale Höhe einer Zeile fest"),
        DefaultValue(20)]
        public int ItemHeight
        {
            get { return _itemHeight; }
            set
            {
                _itemHeight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Stored independently of Items; changing it does not add or remove items.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get { return _itemCount; }
            set
            {
                _itemCount = value;
            }
        }

        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [Category("Appearance"), Description(""),
        DefaultValue(ContentAlign.TopLeft),
        Browsable(false)]
        public ContentAlign TextAlign
        {
            get { return _textAlign; }
            set
            {
                if (value != _textAlign)
                {
                    _textAlign = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Declared with a getter only, so BorderStyle cannot be set through a Table reference.
        /// </summary>
        [Browsable(false)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
        }

        #endregion properties

        #region events

        /// <summary>
        /// True when x lies from header.Left to the right edge of the list area (both inclusive)
        /// and y lies from header.Top up to, but not including, the top of the list area. It relies
        /// on m_rcList having been set by Resizing.
        /// </summary>
        public bool PointInHeader(int x, int y)
        {
            return ((x >= header.Left) && (x <= m_rcList.Right) &&
                (y >= header.Top) && (y < m_rcList.Top));
        }

        /// <summary>
        /// A header click outside design mode and outside a drag is matched against visible columns
        /// by their running right edges. The click must be at least 15 pixels inside both edges of
        /// a column. Example: with columns 100 and 80 wide, x = 50 hits column 0 (100 ≥ 65 and 0 ≤
        /// 35). x = 90 hits nothing, because it lies within 15 pixels of the boundary at 100.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X, e.Y);
                m_baseMousePosition = p;
                // This local rectangle hides the header field, and only its Height is used in the
                // test.
                Rectangle header = new Rectangle(this.header.Left, this.header.Top, this.Width, this.header.Height);

                if ((e.Y < header.Height) && !ProjectInfo.IsInDesignMode && !this.header.DragMode)
                {
                    m_iSelectedColum = -1;
                    int icomp = 0;
                    int j = 0;
                    foreach (TableColumn column in Columns)
                    {
                        if (column.Visible)
                        {
                            icomp = icomp + column.Width;
                            if ((icomp >= e.X + 15) & ((icomp - column.Width <= e.X - 15)))
                            {
                                // A non-sortable column still marks the header as pressed, but
                                // leaves the selection at -1.
                                if (column.Sortable)
                                {
                                    m_iSelectedColum = j;
                                    m_bHeaderPressed = true;
                                }
                                else
                                {
                                    m_iSelectedColum = -1;
                                }
                                m_bHeaderPressed = true;
                                Invalidate();
                                // When a column is hit, the method returns before focusing,
                                // starting a drag or calling base.OnMouseDown.
                                return;
                            }
                            j = j + 1;
                        }
                    }
                }
                this.Focus();
                Invalidate();

                // MouseInDragPosition is set by OnMouseMove when the pointer is near a column
                // edge, so a drag starts only if the mouse moved there first.
                if (this.header.MouseInDragPosition)
                {
                    this.header.StartDrag(e.X, e.Y);
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Active only when the header is resizable or in design mode. During a drag, the dragged
        /// column width follows the mouse X. Outside a drag, the cursor turns to the resize cursor
        /// when X is within 10 pixels of a visible column's right edge.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.header.Resizable || ProjectInfo.IsInDesignMode)
            {
                this.header.MouseInDragPosition = false;
                if (PointInHeader(e.X, e.Y))
                {
                    if (this.header.DragMode)
                    {
                        CurrentCursor = Cursors.SizeWE;
                        this.header.SetColumnDragWidth(e.X);

                        // check maximum width, if mouse is outside of
                        // allowed form an resizing of the colums is executed
                        int iHeaderWidth = this.header.GetTotalHeaderWidthAfterDragStop();
                        // If the header would end up at least as wide as the control, the drag is
                        // stopped at once with StopDragMax set, and the selection and cursor are
                        // reset.
                        if (iHeaderWidth >= this.Width)
                        {
                            this.header.StopDragMax = true;
                            this.header.StopDrag(e.X, e.Y);
                            this.m_bHeaderPressed = false;
                            m_iSelectedColum = -1;
                            CurrentCursor = this.Cursor;
                        }
                    }
                    else
                    {
                        TableColumn tc = null;
                        int xpoint = e.X;
                        for (int i = 0; i < this.Columns.Count; i++)
                        {
                            tc = this.Columns[i];
                            if (tc.Visible)
                            {
                                if (xpoint > (tc.X + tc.Width - 10) && xpoint < (tc.X + tc.Width + 10))
                                {
                                    this.CurrentCursor = Cursors.SizeWE;
                                    this.header.MouseInDragPosition = true;
                                    // Unlike m_iSelectedColum, this index counts all columns,
                                    // hidden ones included.
                                    this.header.DragedColumn = i;
                                    break;
                                }
                                else
                                {
                                    // The cursor is reset for every visible column tested before a
                                    // match, and the loop stops at the first matching edge.
                                    this.CurrentCursor = this.Cursor;
                                }
                            }
                        }
                    }
                    Invalidate();
                }
                else if (!this.header.DragMode)
                {
                    this.CurrentCursor = this.Cursor;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// After a press on a sortable column, this returns early, so StopDrag and base.OnMouseUp
        /// are skipped. Releasing inside a column's inner zone (more than 15 pixels from its edges)
        /// clears the selection. Releasing anywhere else in the header keeps the selected column.
        /// Releasing below the header or in design mode clears it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.m_bHeaderPressed && m_iSelectedColum > -1)
            {
                Point p = new Point(e.X, e.Y);
                Rectangle header = new Rectangle(this.header.Left, this.header.Top, this.Width, this.header.Height);

                if ((e.Y < header.Height) && !ProjectInfo.IsInDesignMode
                    && !this.header.DragMode)
                {
                    this.m_bHeaderPressed = false;
                    int icomp = 0;
                    int j = 0;
                    foreach (TableColumn column in Columns)
                    {
                        if (column.Visible)
                        {
                            icomp = icomp + column.Width;
                            if ((icomp >= e.X + 15) & ((icomp - column.Width <= e.X - 15)))
                            {
                                m_iSelectedColum = -1;
                                break;
                            }
                            j = j + 1;
                        }
                    }
                }
                else
                {
                    this.m_bHeaderPressed = false;
                    m_iSelectedColum = -1;
                }
                return;
            }

            header.StopDrag(e.X, e.Y);
            // The cursor is restored only when the control's own DesignMode is true.
            if (this.DesignMode)
            {
                this.CurrentCursor = this.Cursor;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Sums the widths of all columns, hidden ones included.
        /// </summary>
        private Int32 CurrentTotalColumnWidth()
        {
            int ret = 0;
            foreach (TableColumn column in Columns)
            {
                ret += column.Width;
            }
            return ret;
        }

        /// <summary>
        /// Example: with a font height of 13 the minimum is 16, so an item height of 12 is raised
        /// to 16, while 20 is left as it is.
        /// </summary>
        private void CheckMinItemHeight()
        {
            if (!m_bLoading)
            {
                int min = this.Font.Height + 3;

                if (_itemHeight < min)
                    _itemHeight = min;
            }
        }

        // certain things need only be done when the form size has changed
        internal void Resizing()
        {
            // Layout is skipped while loading or while resize is suspended, so column widths are
            // not recalculated from partial state; and before the constructor has made the header
            // (and the columns before it), since the base constructor's handle is resized first.
            if (!m_bLoading && !m_bSuspendResize && header != null)
            {
                m_nCalculatedWidth = _columns.Width + 2;
                // Sets the header's left offset to the same value as its top offset.
                header.Left = header.Top;

                // drawed list area
                m_rcList.X = 0;
                // Example: in a 400×300 control with a header height of 30, the list area becomes
                // (0, 30, 400, 270).
                m_rcList.Y = header.Height;
                m_rcList.Width = Width;
                m_rcList.Height = this.Height - header.Height;

                // recalculate the width of all visible columns
                Columns.RecalcWidth(true);
                Columns.CalculateColumnsXPos();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            Resizing();
            base.OnResize(e);
        }

        /// <summary>
        /// Each item computes its own height with a Graphics from CreateGraphics, the control font,
        /// the minimum row height and the auto-height flag. The heights are added up, so items of
        /// 20, 40 and 20 give a list height of 80. The Graphics is disposed before the repaint is
        /// requested.
        /// </summary>
        internal void UpdateItemHeight()
        {
            if (!m_bLoading)
            {
                m_nListHeight = 0;
                Graphics g = CreateGraphics();
                foreach (TableItem item in _items)
                {
                    item.CalcHeight(g, Font, _itemHeight, this.ItemAutoHeight);
                    m_nListHeight += item.Height;
                }
                g.Dispose();

                Invalidate();
            }
        }

        #endregion events
        #region methods

        /// <summary>
        /// Empties the items and resets the cached list height, but does not request a repaint.
        /// </summary>
        public void ClearTable()
        {
            _items.Clear();
            m_nListHeight = 0;
        }

        /// <summary>
        /// Does nothing when no font class is set or when the lookup returns null, so the current
        /// Font stays in place.
        /// </summary>
        private void UpdateFont()
        {
            if (!string.IsNullOrEmpty(_localizedFont.FontClass))
            {
                System.Drawing.Font font = _localizedFont.GetFont();
                if (font != null)
                {
                    this.Font = font;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Empty here; derived classes can override it to react to localized text changes.
        /// </summary>
        protected virtual void OnLocalizedTextChange(object sender, TextChangeEventArgs e)
        {
        }

        #endregion methods
    }
}
