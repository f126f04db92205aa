/*
 * Owner-drawn list control base that keeps an item collection, a column collection, a header and
 * two scroll bars of its own, and paints every visible row itself. The vertical scroll value is
 * counted in pixels: UpdateItemHeight adds up item heights into m_nListHeight and the vertical
 * maximum, and OnPaint walks the items to find the first row at or below the scroll value, then
 * stacks rows down to the bottom of m_rcList. Resizing sets out the header, both bars and m_rcList
 * from the border width, column width and bar width; it runs on resize, on border, header and
 * column changes, and once on the first paint. Mouse hits, keys and the SelectedIndex setter
 * change the selection fields and item flags, and changes are reported through
 * SelectedIndexChanged except while loading. Most input overrides skip base handling when the user
 * is not authorized and the authorization mode is Disabled.
 */
#region using

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

#endregion // using

namespace MelveLor.Forms.Internals
{
    #region Documentation

    /// <summary>
    /// Abstrakte Basisklasse für die Steuerelemente <see cref="ListViewReport"/> und <see cref="ListViewIconView"/>
    /// </summary>

    #endregion // Documantation
    [ToolboxItem(false), DesignTimeVisible(false), Browsable(false)]
    public abstract class ListViewBase : ControlBase
    {
        #region Internal fields

        /// <summary>
        /// Rows shown by the control; built in the constructor with a back-reference to this
        /// control, and disposed in Dispose. Order in this collection is display order, and every
        /// index field below refers to it.
        /// </summary>
        internal ListViewItemCollection m_ListViewItemCollection = null;
        /// <summary>
        /// Vertical bar whose Value is a pixel offset into the stacked row heights, so Maximum
        /// tracks m_nListHeight and LargeChange tracks the list area height. It becomes a child
        /// control in OnEndInit.
        /// </summary>
        internal ScrollBar m_VScrollBar = null;
        /// <summary>
        /// Horizontal bar whose Value is the pixel offset subtracted from column positions when the
        /// header, rows and focus rectangle are drawn; its Maximum is the total column width minus
        /// one.
        /// </summary>
        internal ScrollBar m_HScrollBar = null;

        #endregion // Internal fields

        #region Private fields

        /// <summary>
        /// Column header drawn by OnPaint; it also owns the column drag state used by the mouse
        /// handlers and receives begin and end init calls along with this control.
        /// </summary>
        private ListViewHeader header = null;
        protected ListViewColumnCollection m_ColumnsCollection;
        /// <summary>
        /// When true, Resizing does nothing, so layout stays frozen; clearing it through
        /// SuspendResize runs one layout at once.
        /// </summary>
        private bool m_bSuspendResize = false;
        private ControlBorder m_Border = new ControlBorder();
        private System.Drawing.Color m_BackColorSelected = System.Drawing.SystemColors.Highlight;
        private System.Drawing.Color m_ForeColorSelected = System.Drawing.SystemColors.HighlightText;
        private bool m_bItemAutoHeight = true;
        private bool m_bGrid = true;
        /// <summary>
        /// Sum of all item heights in pixels, rebuilt by UpdateItemHeight and patched by
        /// Invalidate(int); both keep the vertical Maximum equal to it.
        /// </summary>
        internal int m_nListHeight = 0;
        private LocalizedFont m_LocalizedFont = new LocalizedFont();
        private DateTimeFormat m_DateTimeFormat = new DateTimeFormat();
        /// <summary>
        /// Height of the first fully scrolled-in row, set by OnPaint; used as the scroll step when
        /// moving down by one row, so one step shows the next row.
        /// </summary>
        private int m_nNextSmallInc = 0;
        /// <summary>
        /// Height of the row just above the top row, set by OnPaint; used as the scroll step when
        /// moving up by one row.
        /// </summary>
        private int m_nNextSmallDec = 0;
        /// <summary>
        /// Total height of the rows drawn in the last paint, reset to 0 at each paint; SetSelection
        /// ignores clicks below this height so empty space under the last row selects nothing.
        /// </summary>
        internal int m_nCurrentListHeight = 0;
        /// <summary>
        /// Row area in client coordinates: below the header, left of the vertical bar width and
        /// above the horizontal bar when that bar is shown.
        /// </summary>
        internal System.Drawing.Rectangle m_rcList = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Index of the first row drawn, found in OnPaint from the scroll value; stays -1 until a
        /// paint with a non-zero vertical Maximum, and SetSelection and OnDoubleClick do nothing
        /// while it is negative.
        /// </summary>
        internal int m_nTopIndex = -1;
        /// <summary>
        /// Index of the selected row, or -1 when none is selected.
        /// </summary>
        protected int m_nSelectedIndex = -1;
        /// <summary>
        /// Last row chosen by the user or by SelectIndex; cleared on focus loss. FocusedIndex falls
        /// back to it when nothing is selected.
        /// </summary>
        internal int m_nLastSelectedIndex = -1;
        /// <summary>
        /// Number of rows drawn in the last paint, including a last row that may reach past the
        /// list bottom; used for page steps and for deciding when keyboard selection must scroll.
        /// </summary>
        private int m_nVisibleItemCount = 0;
        /// <summary>
        /// Width needed to show every column without scrolling: column widths plus vertical bar
        /// width plus two border widths. Resizing and OnPaint compare it with Width to decide on
        /// the horizontal bar and on header filler buttons.
        /// </summary>
        private int m_nCalculatedWidth = 0;
        private bool m_bFocus = false;
        private int m_nItemHeight = 20;
        private bool m_bAllowActionOnDblClick = true;
        private bool m_bFocusRect = true;
        protected bool m_bSortDown = true;
        /// <summary>
        /// Header column pressed by the mouse or last passed to SortList, counted among visible
        /// columns only; -1 means none and stops header highlight and sorting on release.
        /// </summary>
        internal int m_iSelectedColum = -1;
        private System.Windows.Forms.Cursor m_CurrentCursor;
        /// <summary>
        /// Set by a mouse press on a sortable header column; OnMouseUp sorts only while it is set
        /// and the release lands on the same column.
        /// </summary>
        private bool m_bHeaderPressed = false;
        /// <summary>
        /// Set by the SelectedIndex setter so that SelectIndex scrolls the chosen row to the top;
        /// SelectIndex clears it after scrolling.
        /// </summary>
        private bool m_bExternalIndexChange = false;
        /// <summary>
        /// Settings for the horizontal bar; not exposed, but filled from the vertical settings
        /// whenever those change.
        /// </summary>
        private ScrollBarProperties m_HScrollBarProperties = new ScrollBarProperties();
        /// <summary>
        /// Settings for the vertical bar, exposed as ScrollBarProperties; its change event drives
        /// which bars are allowed.
        /// </summary>
        private ScrollBarProperties m_VScrollBarProperties = new ScrollBarProperties();

        /// <summary>
        /// Even and odd row colors; these setters only store the value and do not repaint.
        /// </summary>
        private System.Drawing.Color m_BackColorItemEven = System.Drawing.SystemColors.Info;
        private System.Drawing.Color m_ForeColorItemEven = System.Drawing.SystemColors.InfoText;
        private System.Drawing.Color m_BackColorItemOdd = System.Drawing.SystemColors.Window;
        private System.Drawing.Color m_ForeColorItemOdd = System.Drawing.SystemColors.WindowText;

        private bool m_bAllowHorizontalScrollBar = true;
        private bool m_bAllowVerticalScrollBar = true;

        /// <summary>
        /// Backing delegate for SelectedIndexChanged; OnSelectedIndexChanged invokes it.
        /// </summary>
        private event SelectedIndexChangedEventHandler eSelectedIndexChanged = null;
        /// <summary>
        /// Point of the last left-button press in client coordinates.
        /// </summary>
        internal System.Drawing.Point m_baseMousePosition;
        /// <summary>
        /// Makes OnPaint run Resizing once, on the first paint that gets past the update check, so
        /// layout exists before rows are drawn.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Cleared by BeginUpdate and set by EndUpdate; while false, OnPaint draws only the
        /// background and header and returns before rows, focus rectangle and border.
        /// </summary>
        private bool m_bUpdate = true;

        #endregion // Private fields

		#region Constructors


        /// <summary>
        /// Konstruktor der abstrakten Basisklasse
        /// </summary>

        public ListViewBase()
            : base()
        {
            // All drawing, background included, is done in OnPaint; double buffering hides the
            // full fill-then-draw sequence, and ResizeRedraw repaints on every size change.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Both collections get this control so they can reach back into it when they change.
            m_ListViewItemCollection = new ListViewItemCollection(this);
            m_ColumnsCollection = new ListViewColumnCollection(this);

            // The horizontal bar starts with an empty range; Resizing sets Maximum and
            // LargeChange. SmallChange 5 matches the 5-pixel step of the Left and Right keys.
            m_HScrollBar = new ScrollBar();
            m_HScrollBar.ValueChanged += new EventHandler(this.OnHValueChanged);
            m_HScrollBar.Type = ScrollBarTypes.HScrollBar;
            m_HScrollBar.Left = 1;
            m_HScrollBar.Minimum = 0;
            m_HScrollBar.Maximum = 0;
            m_HScrollBar.SmallChange = 5;
            m_HScrollBar.Value = 0;
            m_HScrollBar.listview = true;

            // Configuration is finished before EndInit so the bar starts from the final values.
            m_HScrollBar.EndInit();

            m_VScrollBar = new ScrollBar();
            m_VScrollBar.ValueChanged += new EventHandler(this.OnVValueChanged);
            // These hooks run before each one-row step and replace SmallChange with the height of
            // the neighboring row, so row heights of any size scroll by one row.
            m_VScrollBar.BeforeSmallDecrement += new EventHandler(this.OnBeforeSmallDecrement);
            m_VScrollBar.BeforeSmallIncrement += new EventHandler(this.OnBeforeSmallIncrement);
            m_VScrollBar.Type = ScrollBarTypes.VScrollBar;
            m_VScrollBar.Minimum = 0;
            m_VScrollBar.Maximum = 0;
            // Starting values only: the before-step hooks overwrite SmallChange, and Resizing sets
            // LargeChange to the list area height.
            m_VScrollBar.SmallChange = 1;
            m_VScrollBar.LargeChange = 100;
            m_VScrollBar.Value = 0;
            m_VScrollBar.listview = true;

            m_VScrollBar.EndInit();

            // Each settings object gets the bar it controls.
            m_VScrollBarProperties.m_ScrollBar = m_VScrollBar;
            m_HScrollBarProperties.m_ScrollBar = m_HScrollBar;
            // Only the vertical settings are watched; their handler copies the values into the
            // horizontal settings.
            m_VScrollBarProperties.ScrollBarPropertyChanged += 
                new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);

            // Width 24 matches the DefaultValue of ScrollBarWidth; the vertical settings handler
            // is already attached at this point, so it can react to this assignment.
            this.ScrollBarProperties.Width = 24;

            // The control's own cursor is the one restored when the mouse leaves a column edge.
            m_CurrentCursor = this.Cursor;
            header = new ListViewHeader(this);
            // Header, column and border changes all end in a new layout through OnResize; language
            // changes reload fonts and row heights.
            header.ViewChanged += new EventHandler(OnHeaderViewChanged);
            m_ColumnsCollection.CollectionChanged += 
                new ListViewColumnCollectionChangedHandler( OnColumnCollectionChanged );
            m_ColumnsCollection.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
            m_Border.ViewChanged += new EventHandler(OnBorderViewChanged);
        }

        #endregion // Constructors

        #region Overrides

        /// <summary>
        /// Wird beim Beginn der Initialisierung des Steuerelementes ausgeführt
        /// </summary>

        protected override void OnBeginInit()
        {
            // The header enters init mode before the base, which is the reverse of the order in
            // OnEndInit.
            header.OnBeginInit();
            base.OnBeginInit();
        }

        /// <summary>
        /// Wird am Ende der Initialisierung des <see cref="ListViewBase"/> ausgeführt
        /// </summary>

        protected override void OnEndInit()
        {
            // Runs its work only once, guarded by the inherited initialized flag.
            if (!m_bInitialized)
            {
                // Base and header leave init mode first so the layout below is not skipped as
                // still loading.
                base.OnEndInit();
                header.OnEndInit();
                // Layout runs before the bars are added as children, so they already have their
                // size and position when they appear.
                this.OnResize(new EventArgs());

                this.Controls.Add(m_HScrollBar);
                this.Controls.Add(m_VScrollBar);
                // Applies a font class set during loading; the FontClass setter skips this while
                // loading.
                this.UpdateFont();
            }
        }

        /// <summary>
        /// Gibt alle vom <see cref="ListViewBase"/> verwendeten Ressourcen frei
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> wenn verwaltete und nicht verwaltete Ressourcen freigegeben werden sollen; 
        /// <b>false</b> wenn nur nicht verwaltete Ressourcen freigegeben werden sollen. 
        /// </param>

        protected override void Dispose( bool disposing )
        {
            // Detaches every handler wired in the constructor before the owned objects are
            // disposed.
            m_HScrollBar.ValueChanged -= new EventHandler(this.OnVValueChanged);
            m_VScrollBar.ValueChanged -= new EventHandler(this.OnVValueChanged);
            m_VScrollBar.BeforeSmallDecrement -= new EventHandler(this.OnBeforeSmallDecrement);
            m_VScrollBar.BeforeSmallIncrement -= new EventHandler(this.OnBeforeSmallIncrement);
            header.ViewChanged -= new EventHandler(this.OnHeaderViewChanged);
            header.Dispose();
            m_ColumnsCollection.CollectionChanged -= 
                new ListViewColumnCollectionChangedHandler( OnColumnCollectionChanged );
            m_ColumnsCollection.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);
            m_Border.ViewChanged -= new EventHandler(OnBorderViewChanged);

            m_ListViewItemCollection.Dispose();

            // Each column loses its collection back-reference before it is disposed; the
            // collection is then emptied and disposed.
            foreach (ListViewBaseColumn column in m_ColumnsCollection)
            {
                column.collection = null;
                column.Dispose();
            }
            m_ColumnsCollection.Clear();
            m_ColumnsCollection.Dispose();

            // The date/time format object is owned by this control; the DateTimeFormat setter
            // disposes a replaced one in the same way.
            m_DateTimeFormat.Dispose();

            base.Dispose(disposing);
         }

        /// <summary>
        /// Legt die Sortierspalte fest und aktualisiert die Indizes der Listenelemente
        /// </summary>
        /// <param name="iSelectedColumn">Index der Sortierspalte</param>
        /// <returns><b>true</b></returns>

        protected virtual bool SortList(int iSelectedColumn)
        {
            // Records the sort column and renumbers Index on each item in current collection
            // order; overrides may reorder the collection and call this to resync. The selected
            // index is then moved to the first item whose Selected flag is set; for items A, B, C
            // with B selected it becomes 1. When nothing is flagged, the old index is kept. Always
            // returns true.
            m_iSelectedColum = iSelectedColumn;

            int i = 0;
            foreach (ListViewBaseItem item in m_ListViewItemCollection)
            {
                item.Index = i;
                i++;
            }

            if (m_nSelectedIndex > -1)
            {
                int index = -1;
                foreach (ListViewBaseItem item in m_ListViewItemCollection)
                {
                    index++;
                    if (item.Selected)
                    {
                        m_nSelectedIndex = index;
                        break;
                    }
                }
            }
            return true;
        }

        #endregion // Overrides

        #region Properties

        /// <summary>
        /// Ermittelt, ob absteigend sortiert wird.
        /// </summary>

        internal bool SortDown
        {
            get { return m_bSortDown; }
        }

        /// <summary>
        /// Bestimmt die selektierte Spalte im <see cref="ListViewBase"/> bzw. legt dieses neu fest.
        /// </summary>
        /// <value>
        /// <b>n</b> = die n-te Spalte ist selektiert;
        /// </value>

        internal int SelectedColum
        {
            get { return m_iSelectedColum; }
        }

        /// <summary>
        /// Bestimmt die <see cref="ScrollBarProperties"/> im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance")]
        [Description("Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScrollBarProperties ScrollBarProperties
        {
            // The getter returns the vertical settings; the setter moves the change subscription
            // to the new object and binds it to the vertical bar.
            get { return m_VScrollBarProperties; }
            set
            {
                if (m_VScrollBarProperties != null)
                {
                    m_VScrollBarProperties.ScrollBarPropertyChanged -= new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
                }

                m_VScrollBarProperties = value;

                if (m_VScrollBarProperties != null)
                {
                    m_VScrollBarProperties.ScrollBarPropertyChanged +=
                        new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
                    m_VScrollBarProperties.m_ScrollBar = m_VScrollBar;
                }
            }
        }
        private bool ShouldSerializeScrollBarProperties()
        {
            // Serialized only when it differs from a freshly built default object, compared
            // through Equals.
            return !this.m_VScrollBarProperties.Equals(new ScrollBarProperties());
        }

        /// <summary>
        /// Legt fest ob das selektierte Listenelement mit einem gepunkteten Rechteck umrandet werden soll.
        /// </summary>

        [Category("Appearance"), DefaultValue(true),
        Description("Legt fest, ob das selektierte Listenelement durch einen gestrichelten Rahmen gekennzeichnet werden soll")]
        public bool FocusRect
        {
            get { return m_bFocusRect; }
            set { m_bFocusRect = value; }
        }


        /// <summary>
        /// Bestimmt die <see cref="DateTimeFormat"/> im <see cref="ListViewBase"/> bzw. legt dieses neu fest.
        /// </summary>

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt das Format der Datums-/Zeitwerte im Steuerelement fest")]
        public DateTimeFormat DateTimeFormat
        {
            get { return m_DateTimeFormat; }
            set
            {
                // Assigning the same object returns early so it is not disposed while still in
                // use; a different old object is disposed because this control owns it.
                if (m_DateTimeFormat == value)
                {
                    return;
                }

                if (m_DateTimeFormat != null)
                {
                    m_DateTimeFormat.Dispose();
                }
                m_DateTimeFormat = value;
            }
        }
        private bool ShouldSerializeDateTimeFormat()
        {
            // The default for comparison is a temporary object, released by the using block; the
            // value is serialized only if date format, time format or mode differs.
            using (MelveLor.LanguageSwitching.DateTimeFormat df = new MelveLor.LanguageSwitching.DateTimeFormat())
            {
                if (m_DateTimeFormat.FormatDate == df.FormatDate &&
                    m_DateTimeFormat.FormatTime == df.FormatTime &&
                    m_DateTimeFormat.Mode == df.Mode)
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Bestimmt die <see cref="Font"/> im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set
            { 
                // A new font can make rows taller than the set item height, so the minimum is
                // raised and every row height is recomputed.
                base.Font = value;
                this.CheckMinItemHeight();
                this.UpdateItemHeight();
            }
        }
        private bool ShouldSerializeFont()
        {
            ControlBase cb = this;
            // Calls the non-public ShouldSerializeFont of Control through reflection to learn
            // whether the font differs from the inherited one.
            bool b = (bool)typeof(System.Windows.Forms.Control).InvokeMember("ShouldSerializeFont",
                System.Reflection.BindingFlags.InvokeMethod |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance,
                null, cb, null);
            // A font coming from a font class is not serialized, since UpdateFont reloads it from
            // the class.
            return b && String.IsNullOrEmpty(this.m_LocalizedFont.FontClass); 
        }

        /// <summary>
        /// Bestimmt die Fontklasse im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance")]
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest")]
        [DefaultValue("")]
        public string FontClass
        {
            get { return this.m_LocalizedFont.FontClass; }
            set
            {
                this.m_LocalizedFont.FontClass = value;
                // While loading, the font is not resolved yet; OnEndInit calls UpdateFont once
                // loading is done.
                if (!m_bLoading)
                {
                    this.UpdateFont();
                }
                this.Invalidate();
            }
        }
        private void UpdateFont()
        {
            // Nothing happens when no class is set or the class gives no font. Assigning Font goes
            // through the override, so row heights follow the new font.
            if (!String.IsNullOrEmpty(this.m_LocalizedFont.FontClass))
            {
                Font fnt = this.m_LocalizedFont.GetFont();
                if (fnt != null)
                {
                    this.Font = fnt;
                }
            }
        }

        /// <summary>
        /// Bestimmt die <see cref="ItemHeight"/> im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(20),
         Description("Legt die minimale Höhe einer Zeile fest")]
        public int ItemHeight
        {
            get { return m_nItemHeight; }
            set
            {
                // Equal values are ignored. The stored value can end higher than the one set: with
                // Font.Height 16 the minimum is 19, so setting 12 stores 19, while the default 20
                // is kept.
                if (value != m_nItemHeight)
                {
                    m_nItemHeight = value;
                    this.CheckMinItemHeight();
                    this.UpdateItemHeight();
                }
            }
        }

        /// <summary>
        /// Bestimmt den <see cref="Border"/> im <see cref="ListViewBase"/> bzw. legt ihn neu fest.
        /// </summary>

        [Category("Appearance")]
        [Description("Umrandung des Steuerelementes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBorder Border
        {
            get { return m_Border; }
        }
        private bool ShouldSerializeBorder()
        {
            ControlBorder border = new ControlBorder();
            // The border counts as default only when all five compared properties match a new
            // ControlBorder.
            if (m_Border.Color1 == border.Color1 && 
                m_Border.Color2 == border.Color2 &&
                m_Border.Color3 == border.Color3 &&
                m_Border.Style == border.Style &&
                m_Border.Width == border.Width)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Bestimmt die <see cref="ListViewColumnCollection"/> im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance")]
        [Description("Definiert die anzuzeigenden Spalten")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ListViewColumnCollection Columns
        {
            get { return m_ColumnsCollection; }
        }

        /// <summary>
        /// Bestimmt die <see cref="Header"/> im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance")]
        [Description("Legt das Aussehen des Listenkopfes fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Header Header
        {
            get { return header; }
        }
        private bool ShouldSerializeHeader()
        {
            // Compared with a newly built Header through Equals.
            return !this.header.Equals(new Header());
        }

        /// <summary>
        /// Bestimmt ob das Steuerelement die Höhe der Zeilen selbständig anpassen soll bzw. legt dieses neu fest.
        /// <b>true</b> indicates automatic height vor rows depending of the data
        /// </summary>

        [Category("Behavior"), DefaultValue(true),
        Description("Legt fest, ob textuelle Daten automatisch umgebrochen werden und eine Anpassung der Höhe einer Zeile vorgenommen wird")]
        public bool ItemAutoHeight
        {
            get { return m_bItemAutoHeight; }
            set
            {
                // Row heights depend on wrapping, so all rows are measured again.
                m_bItemAutoHeight = value;
                this.UpdateItemHeight();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Bestimmt die Textfarbe des selektierten Listenelementes im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "HighlightText"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Textfarbe für die im Steuerelement selektierte Zeile fest")]
        public System.Drawing.Color ForeColorSelected
        {
            get { return m_ForeColorSelected; }
            set { m_ForeColorSelected = value; this.Invalidate();}
        }

        /// <summary>
        /// Bestimmt die Hintergrundfarbe des selektierten Listenelementes im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "Highlight"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Hintergrundfarbe für die im Steuerelement selektierte Zeile fest")]
        public System.Drawing.Color BackColorSelected
        {
            get { return m_BackColorSelected; }
            set { m_BackColorSelected = value; this.Invalidate();}
        }

        /// <summary>
        /// Bestimmt ob die Datenblattlinien im <see cref="ListViewBase"/> angezeigt bzw. unterdrückt werden sollen.
        /// </summary>

        [Category("Appearance"), DefaultValue(true),
        Description("Legt fest, ob zwischen den einzelnen Datenfeldern Datenblattlinien angezeigt werden sollen")]
        public bool Grid
        {
            get { return m_bGrid; }
            set { m_bGrid = value; this.Invalidate();}
        }

        /// <summary>
        /// Bestimmt die Breite der vertikalen Bildlaufleiste im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Browsable(false), DefaultValue(24)]
        [Category("Appearance")]
        [Description("Legt die Breite der vertikalen Bildlaufleiste fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Use ScrollBarProperties.Width instead.")]
        public int ScrollBarWidth
        {
            // Forwards to the vertical settings, the same Width that ScrollBarProperties exposes.
            get { return this.ScrollBarProperties.Width; }
            set { this.ScrollBarProperties.Width = value; }
        }

        /// <summary>
        /// Bestimmt ob die Größe des <see cref="ListViewBase"/> geändert werden kann bzw. legt dies neu fest.
        /// </summary>

        [Browsable(false), Description("Legt fest, ob die Breite der Spalten zur Laufzeit einstellbar sein soll")]
        public bool SuspendResize
        {
            get { return m_bSuspendResize; }
            // Clearing the flag runs one layout at once so changes made while suspended show up.
            set { m_bSuspendResize = value; if (!m_bSuspendResize) {OnResize(new EventArgs());} }
        }

        /// <summary>
        /// Bestimmt die Hintergrundfarbe der geraden angezeigten Zeilen im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "Info"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Hintergrundfarbe für die geraden Listenelemente fest")]
        public System.Drawing.Color BackColorItemEven
        {
            get { return m_BackColorItemEven; }
            set { m_BackColorItemEven = value;}
        }

        /// <summary>
        /// Bestimmt die Textfarbe der geraden angezeigten Zeilen im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "InfoText"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Textfarbe für die geraden Listenelemente fest")]
        public System.Drawing.Color ForeColorItemEven
        {
            get { return m_ForeColorItemEven; }
            set { m_ForeColorItemEven = value; }
        }

        /// <summary>
        /// Bestimmt die Hintergrundfarbe der ungeraden angezeigten Zeilen im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "Window"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Hintergrundfarbe für die ungeraden Listenelemente fest")]
        public System.Drawing.Color BackColorItemOdd
        {
            get { return m_BackColorItemOdd; }
            set { m_BackColorItemOdd = value;}
        }

        /// <summary>
        /// Bestimmt die Textfarbe der ungeraden angezeigten Zeilen im <see cref="ListViewBase"/> bzw. legt diese neu fest.
        /// </summary>

        [Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "WindowText"),
        Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        Description("Legt die Textfarbe für die ungeraden Listenelemente fest")]
        public System.Drawing.Color ForeColorItemOdd
        {
            get { return m_ForeColorItemOdd; }
            set { m_ForeColorItemOdd = value; }
        }

        /// <summary>
        /// Ermittelt ob eine horizontalen Bildlaufleiste in der <see cref="ListViewReport"/> sichtbar ist
        /// </summary>
        /// <value>
        /// <b>true</b> wenn die horizontalen Bildlaufleiste der <see cref="ListViewReport"/> sichtbar ist;
        /// <b>false</b> wenn die horizontalen Bildlaufleiste der <see cref="ListViewReport"/> nicht sichtbar ist;
        /// </value>

        [Category("Appearance"), DefaultValue(true)]
        [Browsable(false)]
        internal bool AllowHorizontalScrollBar
        {
            get { return m_bAllowHorizontalScrollBar; }
            // Setting either flag applies it at once through HandleScrollBarAppearence, which
            // shows or hides the bar and lays out again.
            set { m_bAllowHorizontalScrollBar = value; this.HandleScrollBarAppearence(); }
        }

        /// <summary>
        /// Ermittelt ob eine vertiklen Bildlaufleiste in der <see cref="ListViewReport"/> sichtbar ist
        /// </summary>
        /// <value>
        /// <b>true</b> wenn die vertiklen Bildlaufleiste der <see cref="ListViewReport"/> sichtbar ist;
        /// <b>false</b> wenn die vertiklen Bildlaufleiste der <see cref="ListViewReport"/> nicht sichtbar ist;
        /// </value>

        [Category("Appearance"), DefaultValue(true)]
        [Browsable(false)]
        internal bool AllowVerticalScrollBar
        {
            get { return m_bAllowVerticalScrollBar; }
            set { m_bAllowVerticalScrollBar = value; this.HandleScrollBarAppearence(); }
        }
  
        #endregion // Properties

        #region Events

        /// <summary>
        /// Lets other code in this assembly raise SelectedIndexChanged through the virtual path.
        /// </summary>
        internal void CallSelectedIndexChanged(int selectedIndex)
        {
            this.OnSelectedIndexChanged(selectedIndex);
        }

        /// <summary>
        /// Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert
        /// </summary>

        [Category("Behavior"), Description("Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert")]
        public event SelectedIndexChangedEventHandler SelectedIndexChanged
        {
           add { eSelectedIndexChanged += value; }
           remove { eSelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Löst das <see cref="SelectedIndexChanged"/>-Ereignis aus.
        /// </summary>
        /// <param name="iSelection">Die aktuelle Selektion des Steuerelementes</param>

        protected virtual void OnSelectedIndexChanged(int iSelection)
        {
            // No event is raised while the control is loading, so designer-set values do not reach
            // handlers.
            if (!m_bLoading)
            {
                if (eSelectedIndexChanged != null)
                {
                    eSelectedIndexChanged(this, new SelectedIndexChangedEventArgs(iSelection));
                }
            }
        }

        /// <summary>
        /// OnClick
        /// </summary>

        protected override void OnClick(EventArgs e)
        {
            // Input is blocked only when the user is not authorized and the mode is Disabled; in
            // other modes unauthorized users still get the base event.
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Selects the row under a point in the list area. It needs a non-zero vertical Maximum and
        /// a painted top row, and the point must be inside m_rcList and not below the last drawn
        /// row. Every row is scanned: the first row from m_nTopIndex on that hit-tests becomes
        /// selected, and all other rows, including those above the top row, are cleared. A newly
        /// selected row raises the event; a row already selected keeps its state and raises
        /// nothing; a miss leaves -1 and raises the event with -1.
        /// </summary>
        private void SetSelection(Point pt)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }

            if (m_VScrollBar.Maximum > 0 && m_nTopIndex >= 0)
            {
                if (m_rcList.Contains(pt.X, pt.Y) && pt.Y <= (m_rcList.Top + m_nCurrentListHeight))
                {
                    ListViewBaseItem item = null;
                    bool bInList = false;
                    // Reset before the scan so that a click that hits no row ends as -1.
                    m_nSelectedIndex = -1;
                    for (int i = 0; i < m_ListViewItemCollection.Count; i++)
                    {
                        item = m_ListViewItemCollection[i];
 
                        if (!bInList && i >= m_nTopIndex && item.HitTest(pt))
                        {
                            if (!item.Selected)
                            {
                                // Flipping a row that is not selected always sets it to true, so
                                // the check below always passes here.
                                item.setSelected(!item.Selected);
                                m_nSelectedIndex = i;
                                if (m_nLastSelectedIndex != m_nSelectedIndex)
                                {
                                    m_nLastSelectedIndex = m_nSelectedIndex;
                                }

                                if (item.Selected)
                                {
                                    this.OnSelectedIndexChanged(m_nSelectedIndex);
                                }
                            }
                            else
                            {
                                m_nSelectedIndex = i;
                            }
                            bInList = true;
                        }
                        else
                        {
                            item.setSelected(false);
                        }
                    }
                    if (m_nSelectedIndex == -1)
                    {
                        this.OnSelectedIndexChanged(m_nSelectedIndex);
                    }
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// OnMouseClick
        /// </summary>

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }

            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button does anything here; other buttons only reach the authorization
            // guard and the base call.
            if (e.Button == MouseButtons.Left)
            {
                System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                this.m_baseMousePosition = pt;
                System.Drawing.Rectangle titlerect =
                    new System.Drawing.Rectangle(header.Left, header.Top, this.Width, header.Height);

                // A press counts as a header press when its Y lies within the header height,
                // outside the designer and while no column is being dragged; titlerect supplies
                // only that height.
                if (e.Y < titlerect.Height && !this.DesignMode && !header.DragMode)
                {
                    int iSelectedColumnSave = m_iSelectedColum;
                    m_iSelectedColum = -1;
                    // Column hit test: wall is the right edge of the current visible column,
                    // shifted by the horizontal scroll. A press must lie at least 15 pixels inside
                    // both edges so presses near a boundary are left for column resizing. With
                    // widths 100 and 80 and no scroll, X = 120 gives 180 >= 135 and 100 <= 105, so
                    // column 1; X = 90 hits neither column.
                    int wall = 0;
                    int i = 0;
                    foreach (ListViewBaseColumn column in this.Columns)
                    {
                        if (column.Visible)
                        {
                            wall += column.Width;
                            if ((wall - m_HScrollBar.Value >= e.X + 15) &&
                                (wall - column.Width - m_HScrollBar.Value <= e.X - 15))
                            {
                                if (column.Sortable)
                                {
                                    // i counts only visible columns, so the stored column is a
                                    // position among visible columns.
                                    m_iSelectedColum = i;
                                    this.m_bHeaderPressed = true;
                                }
                                else
                                {
                                    // A press on a column that cannot sort keeps the earlier
                                    // column and does not arm sorting on release.
                                    m_iSelectedColum = iSelectedColumnSave;
                                    this.m_bHeaderPressed = false;
                                }
                                this.Invalidate();

                                // A header column press returns here, so it skips focus,
                                // selection, drag start and the base event.
                                return;
                            }
                            i++;
                        }
                    }
                }
                
                // Focus first so the focus rectangle paints. SetSelection runs its own
                // authorization check and ignores points outside the row area, such as presses in
                // the header gaps that reach this line.
                this.Focus();

                SetSelection(pt);
                // A press on a column edge, flagged by OnMouseMove, starts the header's resize
                // drag.
                if (header.MouseInDragPosition)
                {
                    header.StartDrag();
                }
            }

            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ermittelt bzw. legt Index der im Steuerelement selektierten Zeile.
        /// </summary>
        /// <value>
        /// <b>-1</b> wenn keine Zeile im <see cref="ListViewBase"/> selektiert ist;
        /// <b>n</b> der Index der im <see cref="ListViewBase"/> selektierten Zeile;
        /// </value>

        [Browsable(false), Description("Gibt den Index der im Steuerelement selektierten Zeile zurück")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return m_nSelectedIndex; }
            set
            {
                // Values at or above Count are ignored and only cause a repaint; any negative
                // value clears the selection. Valid values set the external-change flag so
                // SelectIndex scrolls the row to the top.
                if (value < m_ListViewItemCollection.Count)
                {
                    m_bExternalIndexChange = true;
                    if (value < 0)
                    {
                        this.SelectIndex(-1);
                    }
                    else
                    {
                        this.SelectIndex(value);
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// OnMouseUp
        /// </summary>

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Completes a header press from OnMouseDown with the same 15-pixel hit test. Sorting
            // happens only when the release lands on the pressed column; a release elsewhere in
            // the header or below it only clears the pressed state. Neither path raises the base
            // MouseUp.
            if (this.m_bHeaderPressed && this.m_iSelectedColum > -1)
            {
                System.Drawing.Rectangle titlerect =
                    new System.Drawing.Rectangle(header.Left, header.Top, this.Width, header.Height);

                if (e.Y < titlerect.Height && !this.DesignMode && !header.DragMode)
                {
                    this.m_bHeaderPressed = false;

                    int wall = 0;
                    int i = 0;

                    foreach (ListViewBaseColumn column in this.Columns)
                    {
                        if (column.Visible)
                        {
                            wall += column.Width;
                            if ((wall - m_HScrollBar.Value >= e.X + 15) &&
                                (wall - column.Width - m_HScrollBar.Value <= e.X - 15))
                            {
                                if (this.m_iSelectedColum == i)
                                {
                                    this.SortList(i);
                                }
                                m_iSelectedColum = -1;
                                this.Invalidate();
                                break;
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    this.m_bHeaderPressed = false;
                    m_iSelectedColum = -1;
                }
            }
            else
            {
                // Ends any column drag at the release point converted to unscrolled header
                // coordinates by adding the horizontal scroll.
                header.StopDrag(e.X + m_HScrollBar.Value, e.Y);
                if (this.DesignMode)
                {
                    // In the designer the cursor is put back after a drag so the resize cursor
                    // does not stay.
                    this.CurrentCursor = this.Cursor;
                }

                if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                {
                    return;
                }

                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// OnDoubleClick
        /// </summary>

        protected override void OnDoubleClick(EventArgs e)
        {
            // Only finds the row under the mouse and repaints when one is hit; the selection is
            // left unchanged. The flag is set by OnAuthorizationChangedEnabled.
            if (m_VScrollBar.Maximum > 0 && m_nTopIndex >= 0 && this.m_bAllowActionOnDblClick)
            {
                // No position comes with the event, so the current screen mouse position is
                // converted to client coordinates.
                System.Drawing.Point pt = this.PointToClient(
                    new System.Drawing.Point( Control.MousePosition.X,
                    Control.MousePosition.Y));
                if (m_rcList.Contains(pt))
                {
                    ListViewBaseItem item = null;
                    for (int i = m_nTopIndex; i < m_ListViewItemCollection.Count; i++)
                    {
                        item = m_ListViewItemCollection[i];
                        if (item.HitTest(pt))
                        {
                            this.Invalidate();
                            break;
                        }
                    }
                }
            }

            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnDoubleClick(e);
        }

	    internal void Resizing()
	    {
            // Lays out header, bars and row area from the border width. Example: columns 300, bar
            // 24, border 1 give a needed width of 326. At Width 400 the horizontal bar is hidden
            // and its scroll reset to 0. At Width 310 with the vertical bar hidden, 310 >= 302, so
            // it stays hidden because the freed bar column is enough. Otherwise it appears only
            // when allowed.
            if (!m_bLoading && !m_bSuspendResize)
            {
                int border = m_Border.CalculatedWidth;
			    this.m_nCalculatedWidth =
                    m_ColumnsCollection.Width + this.m_VScrollBar.Width + 2 * border;

                header.Left = header.Top = border;

                if (this.Width >= this.m_nCalculatedWidth)
                {
                    m_HScrollBar.Value = 0;
                    m_HScrollBar.Visible = false;
                }
                else if (!this.m_VScrollBar.Visible &&
                    this.Width >= this.m_nCalculatedWidth - this.m_VScrollBar.Width)
                {
                    m_HScrollBar.Visible = false;
                }
                else
                {
                    if (m_bAllowHorizontalScrollBar)
                    {
                        m_HScrollBar.Visible = true;
                    }
                }

                // Provisional height; the header-visible branch below sets the final value.
                m_VScrollBar.Height = Height - header.Height - m_VScrollBar.Width - 2 * border;

                m_HScrollBar.Left = border;
                // The horizontal bar is as thick as the vertical bar is wide, so both bars share
                // one size.
                m_HScrollBar.Top = Height - m_VScrollBar.Width - border;
                if (!this.m_VScrollBar.Visible)
                {
                    m_HScrollBar.Width = ClientSize.Width - 2 * border;
                }
                else
                {
                    m_HScrollBar.Width = ClientSize.Width - m_VScrollBar.Width - 2 * border;
                }
                // One page is the visible width, and the range covers the full column width, both
                // in pixels.
                m_HScrollBar.LargeChange = m_HScrollBar.Width;
                m_HScrollBar.Height = m_VScrollBar.Width;
                m_HScrollBar.Maximum = m_ColumnsCollection.Width - 1;

                // The vertical bar starts under the header when there is one and leaves room at
                // the bottom only when the horizontal bar is shown.
                if (header.Visible)
                {
                    m_VScrollBar.Top = header.Height + border;
                    if (m_HScrollBar.Visible)
                    {
                        m_VScrollBar.Height = Height - header.Height - m_VScrollBar.Width - 2 * border;
                    }
                    else
                    {
                        m_VScrollBar.Height = Height - header.Height - 2 * border;
                    }
                }
                else
                {
                    m_VScrollBar.Top = border;
                    if (m_HScrollBar.Visible)
                    {
                        m_VScrollBar.Height = Height - 2 * border - m_VScrollBar.Width;
                    }
                    else
                    {
                        m_VScrollBar.Height = Height - 2 * border;
                    }
                }

                m_VScrollBar.Left = Width - m_VScrollBar.Width - border;

                m_rcList.X = border;
                m_rcList.Y = border + header.Height;
                // The row area always leaves room for the vertical bar width and only leaves room
                // for the horizontal bar while it is visible.
                m_rcList.Width = Width - 2 * border - m_VScrollBar.Width;
                m_rcList.Height = Height - 2 * border - header.Height - (m_HScrollBar.Visible ? m_HScrollBar.Height : 0);

                // A page of vertical scrolling equals the row area height in pixels.
                m_VScrollBar.LargeChange = m_rcList.Height;
            }
		}

        protected override void OnResize(EventArgs e)
        {
            // Layout runs before the base raises Resize, so handlers see the new positions.
            this.Resizing();
            base.OnResize(e);
        }

        internal void Invalidate(int itemIndex)
        {
            // Out-of-range indexes and null items fall back to a full repaint with no height
            // update.
            if (itemIndex < 0 || itemIndex > m_ListViewItemCollection.Count -1)
            {
                this.Invalidate();
                return;
            }
            
            ListViewBaseItem item = m_ListViewItemCollection[itemIndex];
            if (item == null)
            {
                this.Invalidate();
                return;
            }

            System.Drawing.Graphics graphics2 = this.CreateGraphics();

            // Removes the row's old height from both totals, measures it again and adds the new
            // height, so Maximum and m_nListHeight stay equal without measuring every row. A row
            // going from 20 to 36 with Maximum 200 gives 216.
            m_VScrollBar.Maximum -= item.Height;
            m_nListHeight -= item.Height;
            item.CalcHeight(graphics2, this.Font, this.ItemHeight, this.ItemAutoHeight);
            m_VScrollBar.Maximum += item.Height;
            m_nListHeight += item.Height;

            graphics2.Dispose();
            this.Invalidate();
        }

        /// <summary>
        /// OnPaint
        /// </summary>

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints background, header, filler buttons, rows, focus rectangle, border, the corner
            // between the bars and the drag line, in that order, so later parts are drawn over
            // earlier ones.
            System.Drawing.Graphics graphics = null;
            graphics = e.Graphics;

            System.Drawing.Rectangle rcAll =
                new System.Drawing.Rectangle(0, 0,
                this.Width, this.Height);

            System.Drawing.Brush brush =
                new System.Drawing.SolidBrush(this.BackColor);

            graphics.FillRectangle(brush, rcAll);
            brush.Dispose();

            if (header.Visible)
            {
                // The header is drawn shifted by the horizontal scroll, with the pressed column
                // and the sort direction.
                header.Draw(graphics, m_HScrollBar.Value, m_bHeaderPressed, m_iSelectedColum, m_bSortDown);

                // Filler cell at the top right, above the vertical bar, spanning the bar width and
                // header height.
                System.Drawing.Rectangle rcScrollBarEnd = new System.Drawing.Rectangle(
                    ClientSize.Width - this.m_VScrollBar.Width - this.m_Border.CalculatedWidth,
                    m_Border.CalculatedWidth,
                    this.ScrollBarProperties.Width,
                    header.Height);

                // With a visible vertical bar, a plain button caps the header above it.
                if (m_bAllowVerticalScrollBar && m_VScrollBar.Visible)
                {
                    CtrlPaint.DrawButton(graphics, rcScrollBarEnd, header.BackColor,
                        false, false);
                }
                else if (!m_VScrollBar.Visible &&
                    Width >= this.m_nCalculatedWidth - this.m_VScrollBar.Width &&
                    m_HScrollBar.Value == 0 &&
                    this.m_nCalculatedWidth - this.m_HScrollBar.Value > this.Width)
                {
                    // Covers the case where the vertical bar is hidden and the columns overflow by
                    // less than its width. With a needed width of 326, bar 24, Width 310 and
                    // border 1, the filler is 310 - 302 = 8 wide at X = 301.
                    int iWidth = this.Width - (this.m_nCalculatedWidth - this.m_VScrollBar.Width);
                    rcScrollBarEnd.Width = iWidth;
                    rcScrollBarEnd.X = this.Width - this.m_Border.CalculatedWidth - iWidth;
                    CtrlPaint.DrawButton(graphics, rcScrollBarEnd, header.BackColor,
                        false, false);
                }

                // When the scrolled columns end before the right edge, the gap is filled with a
                // header button. With no columns and no vertical bar it spans the whole inner
                // width; with the vertical bar not allowed it also covers the bar column;
                // otherwise it extends left from the filler cell. Width 400 against a needed 326
                // gives a gap of 74, so the button is 73 wide.
                if (this.m_nCalculatedWidth - this.m_HScrollBar.Value < this.Width)
                {
                    if (this.Columns.Count == 0 && !m_VScrollBar.Visible)
                    {
                        rcScrollBarEnd.X = this.m_Border.CalculatedWidth;
                        rcScrollBarEnd.Width = this.Width - 2*this.m_Border.CalculatedWidth;
                    }
                    else if (!m_bAllowVerticalScrollBar)
                    {
                        int iWidthPlus = this.Width - this.m_nCalculatedWidth;
                        rcScrollBarEnd.Width = iWidthPlus - 1;
                        rcScrollBarEnd.X = rcScrollBarEnd.X - (iWidthPlus - 1);
                        rcScrollBarEnd.Width = rcScrollBarEnd.Width + m_VScrollBar.Width;
                    }
                    else
                    {
                        int iWidthPlus = this.Width - this.m_nCalculatedWidth;
                        rcScrollBarEnd.Width = iWidthPlus - 1;
                        rcScrollBarEnd.X = rcScrollBarEnd.X - (iWidthPlus - 1);
                    }

                    CtrlPaint.DrawButton(graphics, rcScrollBarEnd, header.BackColor,
                        false, false);
                }
            }

            // Reset before the update check so a suppressed paint leaves no stale row height.
            m_nCurrentListHeight = 0;

            if (!m_bUpdate)
            {
                return;
            }
            
            // Lays out once before the first rows are drawn.
            if (firstTime)
            {
                this.Resizing();
                firstTime = false;
            }

            /* Viewsensitive drawing depends on actual topindex
             * 
             */
			if (this.m_VScrollBar.Maximum > 0)
			{                
				// Finds the top row: the first row whose top, counted in pixels from the list
				// start, is at or past the scroll value. With heights 20, 20, 30 and Value 25,
				// rows 0 and 1 are passed (next step up is 20) and row 2 becomes the top with next
				// step down 30, so drawing lines up with row edges. When Value is past the total
				// height, the index ends at Count and nothing is drawn.
				int y = 0;
                m_nTopIndex = 0;
				foreach (ListViewBaseItem item in m_ListViewItemCollection)
				{
					if (y - this.m_VScrollBar.Value >= 0)
					{
                        m_nNextSmallInc = item.Height;
                        break;
					}
                    m_nNextSmallDec = item.Height;

                    y = y + item.Height;
					m_nTopIndex ++;
				}

                ListViewBaseItem itemTop = null;
                if (m_ListViewItemCollection.Count > 0 &&  m_nTopIndex < m_ListViewItemCollection.Count)
                {
                    itemTop = m_ListViewItemCollection[m_nTopIndex];
                }

                if (itemTop != null)
                {
				    int top = m_rcList.Top;
                    m_nVisibleItemCount = 0;
				    for (int i = m_nTopIndex; i < m_ListViewItemCollection.Count; i++)
				    {
					    ListViewBaseItem item = m_ListViewItemCollection[i];

                        // Every drawn row is placed again before drawing: left at the border, full
                        // control width, stacked under the previous row from the list top.
                        item.Left = m_Border.CalculatedWidth;
                        item.Width = this.Width;

					    item.Top = top;
					    // Stops at the first row that would start at or below the list bottom; a
					    // row starting above it is drawn at full height and counted as visible.
					    if (top >= m_rcList.Bottom)
					    {
						    break;
					    }
					    item.Draw(graphics, this.Font, m_bGrid, this.m_bItemAutoHeight, m_HScrollBar.Value);
					    m_nCurrentListHeight = m_nCurrentListHeight + item.Height;
                        m_nVisibleItemCount++;
					    top = item.Top + item.Height;
				    }
                }
			}

            // The focus rectangle goes around FocusedIndex, or around the first row slot when
            // there is no such row. It is shifted by the horizontal scroll and is as wide as the
            // columns, less 3.
            if (this.m_bFocusRect && this.Focused)
            {
                int iItem = this.FocusedIndex;

                System.Drawing.Rectangle rcFocusDim =
                    new System.Drawing.Rectangle(1, 1, 1, 1);

                if (m_ListViewItemCollection.Count > 0 && iItem >= 0 && iItem < m_ListViewItemCollection.Count)
                {
                    ListViewBaseItem item = m_ListViewItemCollection[iItem];
                    if (item != null)
                    {
                        rcFocusDim.Y = rcFocusDim.Y + item.Top;
                        rcFocusDim.Height = item.Height - 3;
                    }
                }
                else
                {
                    rcFocusDim.Y = rcFocusDim.Y + m_rcList.Top;
                    rcFocusDim.Height = this.ItemHeight - 3;
                }

                rcFocusDim.X = rcFocusDim.X + m_rcList.Left - m_HScrollBar.Value; 
                rcFocusDim.Width = m_ColumnsCollection.Width - 3;

                CtrlPaint.DrawFocusRectangle(graphics, rcFocusDim);
            }

            // Without a border, a left grid line closes the rows drawn, but only when the view is
            // not scrolled sideways.
            if (m_Border.Style != BorderStyle.None)
            {
                m_Border.DrawBorder(graphics, ref rcAll, false);
            }
            else if (m_bGrid && m_nCurrentListHeight > 0 && m_HScrollBar.Value == 0)
            {
                // paint left line of ListViewReport
                graphics.DrawLine(System.Drawing.Pens.Black, 0, m_rcList.Top, 0, m_rcList.Top + m_nCurrentListHeight - 1);
            }

            // Fills the square between the ends of the two bars in the header color.
            if (this.m_HScrollBar.Visible)
            {
                System.Drawing.Brush brushScrollBarOffsetColor =
                    new System.Drawing.SolidBrush(header.BackColor);

                graphics.FillRectangle(brushScrollBarOffsetColor,
                    m_VScrollBar.Left, m_VScrollBar.Top + m_VScrollBar.Height,
                    m_VScrollBar.Width, m_HScrollBar.Height);
                brushScrollBarOffsetColor.Dispose();
            }

            // While a column edge is dragged, a vertical line follows the mouse through header and
            // rows; OnMouseMove repaints during the drag so it moves.
            if (header.DragMode)
            {
                System.Drawing.Point ptm =
                    this.PointToClient(new System.Drawing.Point(Control.MousePosition.X,
                    Control.MousePosition.Y));

                graphics.DrawLine(System.Drawing.Pens.Black, ptm.X,
                    this.m_Border.CalculatedWidth,
                    ptm.X, this.m_rcList.Bottom);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Column edge tracking runs only when the header allows resizing or in the designer;
            // the drag-position flag is cleared on every move and set again only on a hit.
            if (header.Resizable || this.DesignMode)
            {
                header.MouseInDragPosition = false;
                if (PointInHeader(e.X, e.Y))
                {
                    if (header.DragMode)
                    {
                        this.CurrentCursor = Cursors.SizeWE;
                    }
                    else
                    {
                        // Mouse X is moved into unscrolled column coordinates. A visible column is
                        // hit when X is within 10 pixels of its right edge; with a column at 0 and
                        // width 100, X 95 qualifies. DragedColumn receives the index in Columns,
                        // so hidden columns are counted here.
                        ListViewBaseColumn column = null;
                        int iX = e.X + m_HScrollBar.Value;
                        for (int i = 0; i < this.Columns.Count; i++)
                        {
                            column = this.Columns[i];

                            if (column.Visible)
                            {
                                if (iX > (column.X + column.Width) - 10 &&
                                    iX < column.X + column.Width + 10)
                                {
                                    this.CurrentCursor = Cursors.SizeWE;
                                    header.MouseInDragPosition = true;
                                    header.DragedColumn = i;
                                    break;
                                }
                                // Each visible column that misses resets the cursor, so it stays
                                // the resize cursor only when the loop breaks on a hit.
                                this.CurrentCursor = this.Cursor;
                            }
                        }
                    }
                    if (header.DragMode)
                    {
                        this.Invalidate();
                    }
                }
                else
                {
                    if (!header.DragMode)
                    {
                        this.CurrentCursor = this.Cursor;
                    }
                }
            }

            // In the designer, hovering the horizontal bar repaints it.
            if (this.DesignMode)
            {
                if (PointInHScrollBar(e.X, e.Y))
                {
                    this.m_HScrollBar.Invalidate();
                }
            }

            // Edge tracking above still runs for blocked users; the same guard in the following
            // handlers only keeps the base events from firing.
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseCaptureChanged(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnMouseLeave(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // The flag and the repaint come before the guard, so the focus rectangle follows focus
            // even for blocked users.
            m_bFocus = true;
            this.Invalidate();
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            m_bFocus = false;
            // Forgetting the last selection makes FocusedIndex fall back to the top row after
            // focus returns.
            m_nLastSelectedIndex = -1;
            this.Invalidate();
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnLostFocus(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
			Keys keys = keyData;
			// Page and arrow keys are claimed as input so they reach OnKeyDown instead of moving
			// focus to other controls.
			switch(keys)
			{
                case Keys.Prior:
				case Keys.Next:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Left: return true;
			}

            return base.IsInputKey (keyData);
        }  

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
            {
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifiers, so an arrow key with Shift or Ctrl falls to the default
            // branch. Left and Right scroll sideways by 5 pixels with no authorization check.
            switch (e.KeyData)
            {
                case Keys.Right:
                    m_HScrollBar.Value = m_HScrollBar.Value + 5;
                    return;
                case Keys.Left:
                    m_HScrollBar.Value = m_HScrollBar.Value - 5;
                    return;
                case Keys.Up:
                    // Blocked users can only scroll: Up moves by the larger of SmallChange and the
                    // row above's height; authorized users move the selection instead.
                    if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                    {
                        if (m_VScrollBar.Value > 0)
                        {
                            m_VScrollBar.Value -=
                                m_VScrollBar.SmallChange > m_nNextSmallDec ? m_VScrollBar.SmallChange : m_nNextSmallDec;
                        }
                    }
                    else
                    {
                        DecrementSelection();
                    }
                    return;
                case Keys.Down:
                    // Blocked users scroll down by the larger of SmallChange and the top row's
                    // height; otherwise the selection moves to the next row.
                    if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                    {
                        if (m_VScrollBar.Value <= m_VScrollBar.Maximum)
                        {
                            m_VScrollBar.Value +=
                                m_VScrollBar.SmallChange > m_nNextSmallInc ? m_VScrollBar.SmallChange : m_nNextSmallInc;
                        }
                    }
                    else
                    {
                        IncrementSelection();
                    }
                    return;
                case Keys.Prior:
                    // Page keys scroll by one page of list height for blocked users and move the
                    // selection by one screen of rows otherwise.
                    if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                    {
                        if (m_VScrollBar.Value > 0)
                        {
				            m_VScrollBar.Value -= m_VScrollBar.LargeChange;
                        }
                    }
                    else
                    {
                        DecrementPageSelection();
                    }
                    return;
                case Keys.Next:
                    if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                    {
                        if (m_VScrollBar.Value <= m_VScrollBar.Maximum)
                        {
				            m_VScrollBar.Value += m_VScrollBar.LargeChange;
                        }
                    }
                    else
                    {
                        IncrementPageSelection();
                    }
                    return;
                default:
                {
                    // Keys not handled above reach the base only for users who are not blocked.
                    if (!Authorization.IsAuthorized && Authorization.Mode == AuthorizationModes.Disabled)
                    {
                        return;
                    }
                    base.OnKeyDown(e);
                    return;
                }
            }
        }

        [Browsable(false)]
        [Description("Legt den aktuellen Mauszeiger im Steuerelement fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cursor CurrentCursor
        {
            // Sets the global Cursor.Current, not the control's Cursor property, so the control's
            // own cursor stays as the one to restore.
            get { return this.m_CurrentCursor; }
            set
            {
                this.m_CurrentCursor = value;
                Cursor.Current = m_CurrentCursor;
            }
        }

        #endregion // Trigger Events

        #region Functions

        public bool PointInHeader (int x, int y)
        {
            // Header zone: from the header's left to the row area's right edge, so the vertical
            // bar column is excluded, and from the header top down to the row area top.
            return (x >= header.Left && x <= m_rcList.Right) &&
                (y >= header.Top && y < m_rcList.Top);
        }

        internal bool PointInHScrollBar (int x, int y)
        {
            // Horizontal bar zone, limited on the right by the row area's right edge.
            return (x >= m_HScrollBar.Left && x <= m_rcList.Right) &&
            (y >= m_HScrollBar.Top && y <= m_HScrollBar.Bottom);
        }

        /// <summary>
        /// Moves the selection down one row; with no selection it reselects FocusedIndex instead of
        /// moving past it. After a successful SelectIndex, a row above the top scrolls up one row,
        /// and a row past the second-to-last visible one scrolls down one row. With top 5 and 8
        /// visible rows, selecting 12 scrolls. Handlers get SelectedIndexChanged from SelectIndex
        /// and again here.
        /// </summary>
        private void IncrementSelection()
        {
            int iIndex = 0;
            if (m_nSelectedIndex >= 0)
            {
                iIndex = m_nSelectedIndex + 1;
            }
            else
            {
                iIndex = this.FocusedIndex;
            }

            if (this.SelectIndex(iIndex))
            {
                if (m_nSelectedIndex < m_nTopIndex)
                {
                    m_VScrollBar.Value -= m_nNextSmallDec;
                }

                if (m_nSelectedIndex > m_nTopIndex + m_nVisibleItemCount - 2)
                {
                    m_VScrollBar.Value += m_nNextSmallInc;
                }

                this.Invalidate();
                this.OnSelectedIndexChanged(iIndex);
            }
        }

        /// <summary>
        /// Moves the selection down by the number of rows drawn, clamped to the last row, then
        /// scrolls one page. Selected 3 with 10 visible rows and 8 items gives 7.
        /// </summary>
        private void IncrementPageSelection()
        {
            int iIndex = 0;
            if (m_nSelectedIndex >= 0)
            {
                iIndex = m_nSelectedIndex + m_nVisibleItemCount;

                if (iIndex >= m_ListViewItemCollection.Count)
                {
                    iIndex = m_ListViewItemCollection.Count - 1;
                }
            }
            else
            {
                iIndex = this.FocusedIndex;
            }

            if (this.SelectIndex(iIndex))
            {
				m_VScrollBar.Value += m_VScrollBar.LargeChange;

                this.Invalidate();
                this.OnSelectedIndexChanged(iIndex);
            }
        }

        /// <summary>
        /// Moves the selection up one row, with the same fallback and scroll rules as
        /// IncrementSelection; moving up from row 0 gives -1, which SelectIndex treats as clearing
        /// the selection.
        /// </summary>
        private void DecrementSelection()
        {
            int iIndex = 0;
            if (m_nSelectedIndex >= 0)
            {
                iIndex = m_nSelectedIndex - 1; 
            }
            else
            {
                iIndex = this.FocusedIndex;
            }

            if (this.SelectIndex(iIndex))
            {
                if (m_nSelectedIndex < m_nTopIndex)
                {
                    m_VScrollBar.Value -= m_nNextSmallDec;
                }

                if (m_nSelectedIndex > m_nTopIndex + m_nVisibleItemCount - 2)
                {
                    m_VScrollBar.Value += m_nNextSmallInc;
                }

                this.Invalidate();
                this.OnSelectedIndexChanged(iIndex);
            }
        }

        /// <summary>
        /// Moves the selection up by the number of rows drawn, clamped to row 0, then scrolls up
        /// one page.
        /// </summary>
        private void DecrementPageSelection()
        {
            int iIndex = 0;
            if (m_nSelectedIndex >= 0)
            {
                iIndex = m_nSelectedIndex - m_nVisibleItemCount;

                if (iIndex < 0)
                {
                    iIndex = 0;
                }

            }
            else
            {
                iIndex = this.FocusedIndex;
            }

            if (this.SelectIndex(iIndex))
            {
				m_VScrollBar.Value -= m_VScrollBar.LargeChange;
                
                this.Invalidate();
                this.OnSelectedIndexChanged(iIndex);
            }
        }

        /// <summary>
        /// Central selection change. -1 clears every row flag and raises the event. A valid index
        /// clears only the previously selected row, sets the new one and raises the event. Any
        /// other value returns false with no change.
        /// </summary>
        private bool SelectIndex(int index)
        {
            if (index == -1)
            {
                foreach (ListViewBaseItem item in m_ListViewItemCollection)
                {
                    item.setSelected(false);
                }
                m_nSelectedIndex = -1;
                this.OnSelectedIndexChanged(m_nSelectedIndex);
                return true;
            }

            if (index >= 0 && index < m_ListViewItemCollection.Count)
            {
                ListViewBaseItem item = null;
                if (m_nSelectedIndex >= 0 && m_nSelectedIndex < m_ListViewItemCollection.Count)
                {
                    item = m_ListViewItemCollection[m_nSelectedIndex];
                    item.setSelected(false);
                }
                item = m_ListViewItemCollection[index];
                item.setSelected(true);
                
                // The last chosen row is updated only when the selection really changes.
                if (m_nSelectedIndex != index && index != -1)
                {
                    m_nLastSelectedIndex = index;
                }
                m_nSelectedIndex = index;

                // For SelectedIndex assignments, the row is scrolled to the top: the scroll value
                // becomes the sum of the heights above it, so with heights 20, 20, 30 row 2 gives
                // 40.
                if (m_nSelectedIndex > -1 && this.m_bExternalIndexChange)
                {
                    int height = 0;
                    for (int i = 0; i < m_nSelectedIndex; i++)
                    {
                        height += m_ListViewItemCollection[i].Height;
                    }
                    m_VScrollBar.Value = height;
                    m_bExternalIndexChange = false;
                }
                this.OnSelectedIndexChanged(m_nSelectedIndex);
                return true;
            }

            return false;
        }

        protected override void OnAuthorizationChangedEnabled(bool enabled)
        {
            // The authorization state decides whether double clicks hit-test and repaint rows.
            this.m_bAllowActionOnDblClick = enabled;
        }

        private void CheckMinItemHeight()
        {
            // A row is never lower than the font height plus 3 pixels; the check is skipped while
            // loading, when the font may not be final.
            if (!this.m_bLoading)
            {
                int count = Font.Height + 3;
                if (m_nItemHeight < count)
                {
                    m_nItemHeight = count;
                }
            }
        }

        internal void UpdateItemHeight()
        {
            // Measures every row with a temporary Graphics from CreateGraphics, which is disposed
            // afterwards, then sets the vertical Maximum to the total height in pixels. Skipped
            // while loading.
            if (!this.m_bLoading)
            {
                m_nListHeight = 0;
                System.Drawing.Graphics graphics2 = this.CreateGraphics();

		        foreach (ListViewBaseItem item in m_ListViewItemCollection)
		        {
			        item.CalcHeight(graphics2, this.Font, m_nItemHeight, this.m_bItemAutoHeight);
			        m_nListHeight += item.Height;
		        }

                graphics2.Dispose();
                m_VScrollBar.Maximum = m_nListHeight;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Works out rows per page from the average row height rounded up: list height 200 with 10
        /// rows totalling 450 gives 200 / 45 = 4 rows, and one is added because 4 is not more than
        /// the row count, giving 5.
        /// </summary>
        private void UpdateLargeChange()
        {
            if (m_nListHeight > 0)
            {
            int iLargeChange = (int) Math.Floor(m_rcList.Height / 
                Math.Ceiling((double)m_nListHeight/(double)m_ListViewItemCollection.Count));
            m_VScrollBar.LargeChange = iLargeChange;
            if (iLargeChange <= m_ListViewItemCollection.Count)
            {
                m_VScrollBar.LargeChange += 1;
            }
            }
        }

        #endregion // Functions

        #region EventHandlers

        private void OnBorderViewChanged(object sender, EventArgs e)
        {
            // Border width changes move every part, so layout runs again unless loading.
            if (!m_bLoading)
            {
                OnResize(new EventArgs());
                this.Invalidate();
            }
        }

        /// <summary>
        /// OnHeaderViewChanged
        /// </summary>

        private void OnHeaderViewChanged(object sender, EventArgs eventargs)
        {
            // Header height or visibility changes move the row area and bars, so layout runs again
            // unless loading.
            if (!m_bLoading)
            {
                OnResize(new EventArgs());
                this.Invalidate();
            }
        }

        private void OnBeforeSmallDecrement(object sender, EventArgs eventargs)
        {
            // Runs right before the bar's one-step move up, so the step is the height of the row
            // above the top row as found by the last paint.
            m_VScrollBar.SmallChange = m_nNextSmallDec;
        }

        private void OnBeforeSmallIncrement(object sender, EventArgs eventargs)
        {
            // Runs right before the one-step move down, so the step is the height of the current
            // top row.
            m_VScrollBar.SmallChange = m_nNextSmallInc;
        }
        
        private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
        {
            // A language change can swap the font classes, so control and header fonts are
            // reloaded and row heights measured again.
            this.UpdateFont();
            header.UpdateFont();
            this.UpdateItemHeight();
            this.Invalidate();
        }

        internal void DetachScrollBarEvents()
        {
            m_HScrollBar.ValueChanged -= new EventHandler(this.OnVValueChanged);
            m_VScrollBar.ValueChanged -= new EventHandler(this.OnVValueChanged);
        }

        internal void AttachScrollBarEvents()
        {
            m_HScrollBar.ValueChanged += new EventHandler(this.OnVValueChanged);
            m_VScrollBar.ValueChanged += new EventHandler(this.OnVValueChanged);
        }

        /// <summary>
        /// OnVValueChanged
        /// </summary>

        private void OnVValueChanged(object sender, EventArgs eventargs)
        {
            // Any scroll value change only repaints; OnPaint works out the top row again from the
            // new value.
            this.Invalidate();
        }

        private void OnHValueChanged(object sender, EventArgs eventargs)
        {
            this.Invalidate();
        }

        /// <summary>
        /// OnColumnCollectionChanged
        /// </summary>

        private void OnColumnCollectionChanged( object sender, int index )
        {
            // Column width or visibility changes alter the needed width, so layout runs again
            // unless loading.
            if (!m_bLoading)
            {
                OnResize(new EventArgs());
            }
        }

        /// <summary>
        /// OnKeyServiceKeyDown
        /// </summary>

        private void OnKeyServiceKeyDown(object sender, KeyEventArgs e)
        {
            if (m_bFocus == true || this.ParentOwner.Equals(Form.ActiveForm))
            {
                bool bEnabled = this.Enabled;
            }
        }

        private Control ParentOwner
        {
            get
            {
                // Walks up the Parent chain and returns the topmost ancestor, or this control when
                // it has no parent.
                Control c = this;
                
                while (c.Parent != null)
                {
                    c = c.Parent;
                }

                return c;
            }
        }
        private int FocusedIndex
        {
            get
            {
                // Order of choice: current selection, then the last chosen row clamped to the last
                // row, then the top row. With a last row of 12 and 10 items it gives 9.
                if (m_nSelectedIndex != -1)
                {
                    return this.m_nSelectedIndex;
                }

                if (m_nLastSelectedIndex != -1)
                {
                    if (m_nLastSelectedIndex >= m_ListViewItemCollection.Count -1)
                    {
                        return m_ListViewItemCollection.Count - 1;
                    }

                    return m_nLastSelectedIndex;
                }

                return m_nTopIndex;
            }
        }

        #endregion // EventHandlers

        #region Public functions

        /// <summary>
        /// Löscht alle <see cref="ListViewBaseItem"/> im Steuerelement.
        /// </summary>

        public void ClearList()
        {
            // Besides emptying the items, resets the scroll range and position and raises
            // SelectedIndexChanged with -1.
            m_ListViewItemCollection.Clear();
            m_VScrollBar.Maximum = 0;
            m_nListHeight = 0;
            m_VScrollBar.Value = 0;
            m_nSelectedIndex = -1;
            this.OnSelectedIndexChanged(m_nSelectedIndex);
            this.Invalidate();
        }

        internal void BeginUpdate()
        {
            // Only paints are held back; EndUpdate does not repaint, so the rows show on the next
            // repaint that something else triggers.
            m_bUpdate = false;
        }

        internal void EndUpdate()
        {
            m_bUpdate = true;
        }

        public bool ScrollPageUp()
        {
            // Moves one page of list height in pixels, the LargeChange set by Resizing.
            m_VScrollBar.Value -= m_VScrollBar.LargeChange;
            return true;
        }

        public bool ScrollPageDown()
        {
            m_VScrollBar.Value += m_VScrollBar.LargeChange;
            return true;
        }

        public bool ScrollToIndex(int index)
        {
            // Indexes outside the list return false. Otherwise the scroll value becomes the sum of
            // the heights above the row, putting it at the top.
            if (index < 0 || index > m_ListViewItemCollection.Count - 1)
            {
                return false;
            }

            int height = 0;
            for (int i = 0; i < index; i++)
            {
                height += m_ListViewItemCollection[i].Height;
            }
            m_VScrollBar.Value = height;

            return true;
        }

        public bool ScrollUp()
        {
            // The first scrolled-in row is found as in OnPaint; returns false at the top,
            // otherwise scrolls up by the height of the row just above it.
            int scrolledOutIndex = GetFirstScrolledIndex();
            if (scrolledOutIndex <= 0)
            {
                return false;
            }

            int delta = m_ListViewItemCollection[scrolledOutIndex - 1].Height;
            m_VScrollBar.Value -= delta;
            return true;
        }

        public bool ScrollDown()
        {
            // Scrolls down by the height of the first scrolled-in row; returns false once that row
            // is the last one.
            int scrolledOutIndex = GetFirstScrolledIndex();
            if (scrolledOutIndex >= m_ListViewItemCollection.Count - 1)
            {
                return false;
            }

            int delta = m_ListViewItemCollection[scrolledOutIndex].Height;
            m_VScrollBar.Value += delta;
            return true;
        }

        /// <summary>
        /// Adds up the heights of up to count rows above the first scrolled-in row and scrolls up
        /// by the total. Heights 20, 20, 30 with row 2 first and count 5 give 40. Returns false
        /// only when already at the top.
        /// </summary>
        public bool ScrollUp(int count)
        {
            int pixelCountToScrollUp = 0;
            int scrolledOutIndex = GetFirstScrolledIndex();
            if (scrolledOutIndex == 0)
            {
                return false;
            }

            while (scrolledOutIndex > 0 && count > 0)
            {
                pixelCountToScrollUp += m_ListViewItemCollection[scrolledOutIndex - 1].Height;
                scrolledOutIndex--;
                count--;
            }
            m_VScrollBar.Value -= pixelCountToScrollUp;

            return true;
        }

        /// <summary>
        /// Adds up the heights of up to count rows from the first scrolled-in row and scrolls by
        /// the total; returns true even when nothing is left to scroll.
        /// </summary>
        public bool ScrollDown(int count)
        {
            int pixelCountToScrollDown = 0;
            int scrolledInIndex = GetFirstScrolledIndex();

            while (scrolledInIndex < m_ListViewItemCollection.Count && count > 0)
            {
                pixelCountToScrollDown += m_ListViewItemCollection[scrolledInIndex].Height;
                scrolledInIndex++;
                count--;
            }
            m_VScrollBar.Value += pixelCountToScrollDown;

            return true;
        }

        public bool ScrollToTop()
        {
            m_VScrollBar.Value = 0;
            return true;
        }

        public bool ScrollToBottom()
        {
            m_VScrollBar.Value = m_VScrollBar.Maximum;
            return true;
        }

        private int GetFirstScrolledIndex()
        {
            // Adds row heights until the sum reaches the scroll value and returns the count of
            // rows added. Heights 20, 20, 30 with Value 25 give 2, the same top row OnPaint picks;
            // Value 0 gives 0.
            int height = 0;
            int scrolledIndex = 0;
            while (height < m_VScrollBar.Value)
            {
                height += m_ListViewItemCollection[scrolledIndex].Height;
                scrolledIndex++;
            }
            return scrolledIndex;
        }

        #endregion // Public functions

        #region private procedures

        private void HandleScrollBarAppearence()
        {
            // Sets each bar's visibility to its allow flag and runs layout once if either changed.
            // Resizing may then hide the horizontal bar again when the columns fit.
            bool bScrollBarAppearanceChanged = false;
            if (m_VScrollBar.Visible != m_bAllowVerticalScrollBar)
            {
                m_VScrollBar.Visible = m_bAllowVerticalScrollBar;
                bScrollBarAppearanceChanged = true;
            }
            if (m_HScrollBar.Visible != m_bAllowHorizontalScrollBar)
            {
                m_HScrollBar.Visible = m_bAllowHorizontalScrollBar;
                bScrollBarAppearanceChanged = true;
            }
            if (bScrollBarAppearanceChanged)
            {
                OnResize(new EventArgs());
                this.Invalidate();
            }
        }

        private void m_VScrollBarProperties_ScrollBarPropertyChanged(object sender, EventArgs e)
        {
            bool bScrollBarAppearanceChanged = false;
            // Maps the visibility setting onto the two allow flags; a value not listed leaves both
            // flags unchanged and skips the update.
            switch (m_VScrollBarProperties.Visibility)
            {
                case ScrollBarVisibility.None:
                    {
                        m_bAllowVerticalScrollBar = false;
                        m_bAllowHorizontalScrollBar = false;
                        bScrollBarAppearanceChanged = true;
                        break;
                    }
                case ScrollBarVisibility.Horizontal:
                    {
                        m_bAllowVerticalScrollBar = false;
                        m_bAllowHorizontalScrollBar = true;
                        bScrollBarAppearanceChanged = true;
                        break;
                    }
                case ScrollBarVisibility.Vertical:
                    {
                        m_bAllowVerticalScrollBar = true;
                        m_bAllowHorizontalScrollBar = false;
                        bScrollBarAppearanceChanged = true;
                        break;
                    }
                case ScrollBarVisibility.Both:
                    {
                        m_bAllowVerticalScrollBar = true;
                        m_bAllowHorizontalScrollBar = true;
                        bScrollBarAppearanceChanged = true;
                        break;
                    }
            }

            if (this.ScrollBarWidth != m_VScrollBarProperties.Width)
            {
                this.ScrollBarWidth = m_VScrollBarProperties.Width;
            }

            if (bScrollBarAppearanceChanged)
            {
                this.HandleScrollBarAppearence();
            }

            // The horizontal settings are never edited on their own; they are overwritten with the
            // vertical ones on every change.
            m_VScrollBarProperties.WritePropertiesTo(m_HScrollBarProperties);
        }

        #endregion // private procedures

        #region Methods

        internal bool internalDesignMode
        {
            get
            {
                // Gives code in this assembly read access to the protected DesignMode flag.
                return base.DesignMode;
            }
        }

        #endregion // Methods
    }
}
