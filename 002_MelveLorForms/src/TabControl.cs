/*
 * Implements a self-drawn tab control: it keeps a collection of pages, lays a strip of tab headers
 * along one edge with the page area beside it, paints the headers itself and changes the selection
 * by mouse, keyboard or code. Layout lives in a few rectangle fields that Recalculate rebuilds
 * only while m_bRecalculate is set, and in most handlers only once m_bInitialized is true;
 * OnEndInit performs the first full layout. When the headers overflow, two nested arrow buttons
 * scroll the strip by changing m_iScrollTabButton, a zero or negative pixel offset used by both
 * hit testing and drawing. Selecting goes through the SelectedIndex setter, which raises a
 * cancellable changing event and calls SetActiveTabPage to show one page, hide the rest and raise
 * SelectedIndexChanged. Authorization changes only set a flag, and the resulting reselection is
 * done by the next OnPaint through ResetSelectedTabPage.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MelveLor.Forms.Internals;
using MelveLor.UserManagement;
using MelveLor.LanguageSwitching;
using MelveLor.DataAccess;
using System.ComponentModel;
using MelveLor.Project;

namespace MelveLor.Forms
{
	[Description("Karteikartensteuerelement")]
	[Designer("MelveLor.Forms.Design.TabControlDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class TabControl : ContainerControlBase{

		#region Fields

		/// <summary>
		/// Collection index of the first header shown after scrolling. The arrow buttons move it
		/// and skip invisible pages, Recalculate sets it back to 0 when nothing overflows, and the
		/// nested buttons draw the back arrow grey while it is 0.
		/// </summary>
		internal int					m_iFirstVisibleTabPage;
		/// <summary>
		/// Set to m_iFirstVisibleTabPage at the start of DrawTabs and raised by one by each DrawTab
		/// or DrawSelectedTab call that paints its header. After a paint it therefore holds the
		/// first index plus the number of headers drawn, and the forward arrow is drawn black while
		/// it is below the page count.
		/// </summary>
		internal int					m_iLastVisibleTabPage;
		/// <summary>
		/// Pixel offset added to every header position while hit testing and drawing; it is 0 or
		/// negative. GetScrollRange sets it to minus the summed size plus padding of the visible
		/// pages before the first visible one, e.g. two pages of width 80 with padding 2 give -164.
		/// </summary>
		internal int                    m_iScrollTabButton;
		/// <summary>
		/// Scroll buttons are child controls created in the constructor and kept hidden until
		/// SetScrollButton shows them; their ButtonType chooses which arrow the nested OnPaint
		/// draws.
		/// </summary>
		internal TabControlCommandButton m_btnForward;
		internal TabControlCommandButton m_btnBack;
		/// <summary>
		/// Normal selects the hand-drawn three-dimensional header edges; any other value draws
		/// headers through VisualStyleRenderer.
		/// </summary>
		internal TabControlStyle		_controlStyle;
        private Localization             m_Localization = new Localization();
        /// <summary>
        /// Area that holds the headers, computed by CalculateRectangles; its X (top and bottom) or
        /// Y (left and right) is where ResizeTabPages places the first header.
        /// </summary>
        Rectangle				        m_rcTabLine = new Rectangle(0,0,0,0);
        /// <summary>
        /// Area that every page is moved and sized to, in ResizeTabPages, OnControlAdded and the
        /// collection change handler.
        /// </summary>
        Rectangle				        m_rcTabPage = new Rectangle(0,0,0,0);
        /// <summary>
        /// Area behind the headers that is filled with BackColor and the strip background image
        /// before any header is drawn.
        /// </summary>
        Rectangle				        m_rcTabLineBackground = new Rectangle(0,0,0,0);
        /// <summary>
        /// Set by HandleAuthorizationChanged and consumed by the next OnPaint, which calls
        /// ResetSelectedTabPage before drawing the headers.
        /// </summary>
        private bool					m_bTabSelectionToChange;
        /// <summary>
        /// Holds the rectangle left over after OnPaint has drawn the border; it is only stored
        /// here.
        /// </summary>
        Rectangle				        m_rcBackground = new Rectangle(0,0,0,0);
        /// <summary>
        /// True while the headers overflow the strip. It gates DrawScrollButton and makes DrawTab
        /// and DrawSelectedTab skip headers that would reach the back button.
        /// </summary>
        bool					        m_bDrawButtons;
        /// <summary>
        /// Dirty flag for layout: Recalculate does nothing unless it is set and clears it when
        /// done. It starts true so the first Recalculate always runs.
        /// </summary>
        private bool                    m_bRecalculate = true;
        /// <summary>
        /// Length of each scroll button along the strip; ButtonForwardClick also uses twice this
        /// value as the room the buttons take away.
        /// </summary>
        private int                     m_iScrollButtonSize = 72;
        LocalizedText					m_LocalizedText = new LocalizedText();
        LocalizedFont					m_LocalizedFont = new LocalizedFont();
        /// <summary>
        /// Backing delegate for SelectedIndexChanged; the event accessors are synchronized on the
        /// instance.
        /// </summary>
        private System.EventHandler m_SelectedIndexChanged;
		private SelectedIndexChangingHandler m_SelectedIndexChanging;

		/// <summary>
		/// Index of the selected page; -1 means no page is shown.
		/// </summary>
		private int						m_SelectedIndex = 0;
		/// <summary>
		/// Read by ResetSelectedTabPage to choose the replacement when the selected page becomes
		/// invisible or disabled.
		/// </summary>
		private TabReactivationModes	m_TabReactivationMode = TabReactivationModes.NoSelection;
		private int						m_iTabPadding = 0;
        /// <summary>
        /// Width is used for headers whose Tab width is 0; Height is the strip thickness for top
        /// and bottom and the step between headers for left and right.
        /// </summary>
        private Size					m_TabMinSize = new Size(80,80);
		private TabPageCollection		m_TabPageCollection = null;
		private TabPositions			m_enumTabPosition = TabPositions.Top;
        private TabControlBorder		m_Border = new TabControlBorder();
		/// <summary>
		/// Set by collection, view and authorization changes; Recalculate then calls
		/// AddTabPagesToTabControl, which only clears it.
		/// </summary>
		private bool					m_bTabPagesChanged = false;
		private bool					m_bFocusRect = true;
		private Image					m_BackgroundImageTabLine = null;
        /// <summary>
        /// With SelectedTabChange, SetActiveTabPage detaches the items of every page and attaches
        /// those of the selected page; with Never no item handling happens there.
        /// </summary>
        private VariableDeactivationModes _variableDeactivationMode = VariableDeactivationModes.Never;
        /// <summary>
        /// Client rectangle shrunk by the border width on every side; rebuilt in OnEndInit,
        /// OnSizeChanged and OnResize and passed to CalculateRectangles.
        /// </summary>
        private Rectangle               m_rcBounds = new Rectangle(0,0,0,0);
        /// <summary>
        /// Area that covers both scroll buttons, set by SetScrollButton and cleared with BackColor
        /// by DrawScrollButton.
        /// </summary>
        private Rectangle               m_rcScrollButton = new Rectangle(0,0,0,0);
		#endregion
	
        #region Constructor, Destructor
        /// <summary>
		/// Konstruktor
		/// </summary>
		public TabControl()
		{
				
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer lets OnPaint draw everything
            // off-screen, and ResizeRedraw repaints the whole control on every size change.
            this.SetStyle( ControlStyles.DoubleBuffer | 
                ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.Selectable | 
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.AllowDrop = false;

			// At this point the position field still holds its initializer Top, so the first
			// branch runs; the mapping matches the one the TabPosition setter applies later.
			if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
			{
				// Button types 3 and 4 draw left and right arrows in the nested OnPaint; types 1
				// and 2 draw up and down arrows.
				m_btnBack = new TabControlCommandButton(this,3);
				m_btnForward = new TabControlCommandButton(this,4);
			}
			else
			{
				m_btnBack = new TabControlCommandButton(this,1);
				m_btnForward = new TabControlCommandButton(this,2);
			}
			// Any change of the border width or view marks the layout dirty through
			// Border_ViewChanged.
			m_Border.ViewChanged += new EventHandler(Border_ViewChanged);

			
			m_Border.Style = TabBorderStyle.ButtonUp;
			m_btnForward.Visible = false;
			m_btnBack.Visible = false;
			
			// The collection gets this control as owner; its CollectionChanged handler moves and
			// adds the pages as child controls, and ViewChanged triggers relayout.
			m_TabPageCollection = new TabPageCollection(this);
			m_TabPageCollection.CollectionChanged += new TabPageCollectionChangedHandler(TabPageCollection_CollectionChanged);
			m_TabPageCollection.ViewChanged += new EventHandler(TabPageCollection_ViewChanged);
			m_btnForward.Size = new Size(20,20);
			m_btnBack.Size = new Size(20,20);
			// The buttons are child controls so they receive their own clicks. Pages added later
			// are brought to the front by OnControlAdded, which is why DrawScrollButton brings the
			// buttons forward again on every paint.
			this.Controls.Add(m_btnForward);
			this.Controls.Add(m_btnBack);

			m_btnForward.Click += new System.EventHandler(this.btnForward_Click);
			m_btnBack.Click += new System.EventHandler(this.btnBack_Click);
			m_btnForward.BringToFront();
			m_btnBack.BringToFront();
			// Both subscriptions are removed again in Dispose.
			m_Authorization.AuthorizationChanged += new AuthorizationChangedHandler(Authorization_AuthorizationChanged);
            m_Localization.LanguageChange += new LanguageChangeHandler(Localization_LanguageChange);
		}

		/// <summary>
		/// Ressourcen freigeben
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Pages are taken out of Controls first so that base.Dispose, which disposes child
            // controls, does not reach them; they are handled through m_TabPageCollection.Dispose
            // below.
            foreach (TabPage page in m_TabPageCollection)
            {
                if (this.Controls.Contains(page))
                {
                    this.Controls.Remove(page);
                }
            }
			// Removing with a new delegate instance works because delegate removal matches target
			// and method, not the instance.
			m_Authorization.AuthorizationChanged -= new AuthorizationChangedHandler(Authorization_AuthorizationChanged);
            m_Localization.LanguageChange -= new LanguageChangeHandler(Localization_LanguageChange);
			m_btnForward.Click -= new System.EventHandler(this.btnForward_Click);
			m_btnBack.Click -= new System.EventHandler(this.btnBack_Click);
			m_TabPageCollection.CollectionChanged -= new TabPageCollectionChangedHandler(TabPageCollection_CollectionChanged);
			m_TabPageCollection.ViewChanged -= new EventHandler(TabPageCollection_ViewChanged);
			if (m_Border != null)
			{
				m_Border.ViewChanged -= new EventHandler(Border_ViewChanged);
			}
			// The collection, text, authorization and localization objects are disposed only after
			// every handler on them has been detached.
			m_TabPageCollection.Dispose();
			m_LocalizedText.Dispose();
			m_Authorization.Dispose();
            m_Localization.Dispose();
			m_Border = null;
			base.Dispose( disposing );
		}
		#endregion

		#region Public events

        /// <summary>
        /// Diese Ereignis tritt auf, wenn das Steuerelement geändert wird
        /// </summary>
        public event System.EventHandler SelectedIndexChanged {[MethodImpl(MethodImplOptions.Synchronized)]add { m_SelectedIndexChanged += value;}[MethodImpl(MethodImplOptions.Synchronized)]remove {m_SelectedIndexChanged -= value;}}

		/// <summary>
		/// Dieses Ereignis tritt vor der Änderung des ausgewählten Indexes auf.
		/// </summary>
		public event SelectedIndexChangingHandler SelectedIndexChanging {[MethodImpl(MethodImplOptions.Synchronized)]add { m_SelectedIndexChanging += value;}[MethodImpl(MethodImplOptions.Synchronized)]remove {m_SelectedIndexChanging -= value;}}
		#endregion

        /// <summary>
        /// Read-only view of the inherited loading flag for other types in the assembly.
        /// </summary>
        internal bool Loading
        {
            get
            {
                return m_bLoading;
            }
        }

		#region Public properties

		/// <summary>
		/// Bereich für die Darstellung der Karteireiter
		/// </summary>
		internal Rectangle TabLineRect
		{
			// Returns a copy of the header strip rectangle; changing the copy does not move the
			// strip.
			get
			{
				return m_rcTabLine;
			}
		}

		/// <summary>
		/// Bereich für die Darstellung des Inhaltes unter den Karteireitern
		/// </summary>
		internal Rectangle TabPageREct
		{
			get
			{
				return m_rcTabPage;
			}
		}

        /// <summary>
        /// Legt fest, wann und wie die auf dem Steuerelement verwendeten Prozessvariablen beim Variablenkern angemeldet werden
        /// </summary>
        [Description("Legt fest, wann und wie die auf dem Steuerelement verwendeten Prozessvariablen beim Variablenkern angemeldet werden"),DefaultValue(VariableDeactivationModes.Never),Category("Behavior")]
        public VariableDeactivationModes VariableDeactivationMode
        {
            get
            {
                return _variableDeactivationMode;
            }
            set
            {
                // Only stored here; SetActiveTabPage reads it on each selection change, and
                // setting it triggers no relayout.
                _variableDeactivationMode = value;
            }
        }

		/// <summary>
		/// Legt fest, mit welchem Stil das Steuerelement gezeichnet wird
		/// </summary>
		[Description("Legt fest, mit welchem Stil das Steuerelement gezeichnet wird"),Category("Appearance"),Browsable(false)]
		public TabControlStyle TabControlStyle
		{
			get
			{
				return _controlStyle;
			}
			set
			{
				// Repaints so the headers switch between hand-drawn and visual-style rendering.
				_controlStyle = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Legt fest, welche Karteikarte aktiv ist
		/// </summary>
		[Description("Legt fest, welche Karteikarte aktiv ist")]
		[Category("Behavior"),DefaultValue(0)]
		public int SelectedIndex
		{
			get
			{
                return m_SelectedIndex;
			}
			set
			{
				// Values below -1 are ignored without any change.
				if (value < -1)
				{
					return;
				}
				// Values of -1, or any value while the control is disabled, go to the last branch,
				// which stores the value without the range and enable checks and without the
				// changing event.
				if ((value!=-1)&&this.Enabled)
				{
					if (m_TabPageCollection.Count > 0)
					{
						if (value < m_TabPageCollection.Count)
						{
							// Only an enabled page within range runs the full path: changing
							// event, store, SetActiveTabPage and repaint.
							if (m_TabPageCollection[value].internalEnable)
							{
								if (m_SelectedIndexChanging != null)
								{
									// The arguments carry the old index, the new index and Cancel
									// false; a handler that sets Cancel leaves index and pages
									// unchanged.
									SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(m_SelectedIndex,value,false);
									m_SelectedIndexChanging(this,e);
									if (e.Cancel)
									{
										return;
									}
								}
								m_SelectedIndex = value;
								SetActiveTabPage();
								Invalidate();
							}
							else
							{
								// Disabled target page: before initialization the value is stored
								// so OnEndInit can reapply it; afterwards the index stays and
								// SetActiveTabPage shows the current page again and raises
								// SelectedIndexChanged.
								if (!m_bInitialized)
								{
									m_SelectedIndex = value;
								}
								SetActiveTabPage();
							}
						}
						else
						{
							// Index beyond the page count is kept only before initialization, when
							// pages may still be missing; OnEndInit sends it through this setter
							// again once they exist.
							if (!m_bInitialized)
							{
								m_SelectedIndex = value;
							}
						}
					}
					else
					{
						if (!m_bInitialized)
						{
							m_SelectedIndex = value;
						}
					}
				}
				else
				{
                    // Also reached by ResetSelectedTabPage with -1, which hides every page.
                    m_SelectedIndex = value;
					SetActiveTabPage();
				}
			}
		}

        /// <summary>
        /// Gibt zurück, welche Karteikarte aktiv ist
        /// </summary>
        [Browsable(false),Description("Gibt zurück, welche Karteikarte aktiv ist")]
        public TabPage SelectedTab
        {
            get
            {
                // Any index from 0 upward is passed to the collection indexer; -1 gives null.
                if (m_SelectedIndex > -1)
                {
                    return this.TabPages[m_SelectedIndex];
                }
                return null;
            }
        }

		/// <summary>
		/// Legt fest, ob der selekierte Karteireiter durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll
		/// </summary>
		[Description("Legt fest, ob der selekierte Karteireiter durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll")]
		[Category("Appearance"),DefaultValue(true)]
		public bool FocusRect
		{
			get
			{
				return m_bFocusRect;
			}
			set
			{
				// Only read by DrawFocus; setting it does not repaint.
				m_bFocusRect = value;
			}
		}

		/// <summary>
		/// Legt fest, welche Karteikarte aktiviert wird, wenn die aktuelle Karteikarte durch eine fehlende Authorisierung deaktiviert oder unsichtbar geschaltet wird
		/// </summary>
		[Description("Legt fest, welche Karteikarte aktiviert wird, wenn die aktuelle Karteikarte durch eine fehlende Authorisierung deaktiviert oder unsichtbar geschaltet wird")]
		[Category("Appearance"),DefaultValue(TabReactivationModes.NoSelection)]
		public TabReactivationModes TabReactivationMode
		{
			get
			{
				return m_TabReactivationMode;
			}
			set
			{
				// Takes effect at the next authorization change, when ResetSelectedTabPage runs.
				m_TabReactivationMode = value;
			}
		}

		/// <summary>
		/// Overrides the base image with a field of its own, which DrawTabBackgroundAndBaseLine
		/// paints only inside the header strip, not behind the whole control.
		/// </summary>
		[Category("Appearance"),DefaultValue(null),Description("Legt das Hintergrundbild für den Karteireiterbereich fest")]
		public override Image BackgroundImage
		{
			get
			{
				return m_BackgroundImageTabLine;
			}
			set
			{
				m_BackgroundImageTabLine = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Legt fest. an welcher Kante des Steuerelementes die Karteireiter gezeichnet werden
		/// </summary>
		[Description("Legt fest. an welcher Kante des Steuerelementes die Karteireiter gezeichnet werden"),Category("Appearance"),DefaultValue(TabPositions.Top)]
		public TabPositions TabPosition
		{
			get
			{
				return m_enumTabPosition;
			}
			set
			{
				// Acts only on a real change. The buttons switch to left and right arrows for
				// horizontal strips and to up and down arrows for vertical ones; before
				// initialization OnEndInit does the layout.
				if (m_enumTabPosition != value)
				{
					m_enumTabPosition = value;
					m_bRecalculate = true;
					switch (m_enumTabPosition)
					{
						case TabPositions.Top:
						case TabPositions.Bottom:
							m_btnBack.ButtonType = 3;
							m_btnForward.ButtonType = 4;
							break;

						case TabPositions.Left:
						case TabPositions.Right:
							m_btnBack.ButtonType = 1;
							m_btnForward.ButtonType = 2;
							break;
					}
					if (m_bInitialized)
					{
						Recalculate();
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Legt den Abstand zwischen den Karteireitern fest
		/// </summary>
		[Description("Legt den Abstand zwischen den Karteireitern fest"),Category("Appearance"),DefaultValue(0)]
		public int TabPadding
		{
			get
			{
				return m_iTabPadding;
			}
			set
			{
				// The padding is the gap added after every visible header in layout, hit testing,
				// overflow measuring and scroll ranges.
				if (m_iTabPadding != value)
				{
					m_iTabPadding = value;
					m_bRecalculate = true;
					if (m_bInitialized)
					{
						Recalculate();
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Legt die Abmessungen der Schaltfläche zum Scrollen der Karteireiter fest
		/// </summary>
		[Description("Legt die Abmessungen der Schaltfläche zum Scrollen der Karteireiter fest"),Category("Appearance"),DefaultValue(72)]
		public int ScrollButtonSize
		{
			get
			{
				return m_iScrollButtonSize;
			}
			set
			{
				// Changes the button length and forces a relayout so SetScrollButton resizes and
				// moves both buttons.
				if (m_iScrollButtonSize != value)
				{
					m_iScrollButtonSize = value;
					m_bRecalculate = true;
					if (m_bInitialized)
					{
						Recalculate();
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Legt die minimale Abmessung der Karteireiter fest
		/// </summary>
		[Description("Legt die minimale Abmessung der Karteireiter fest"),Category("Appearance")]
		public Size TabMinSize
		{
			get
			{
				return m_TabMinSize;
			}
			set
			{
				// Unlike the other setters it runs even for an equal value; SetTabMinSize first
				// grows every page's Tab to at least the new size, then the layout is rebuilt.
				m_TabMinSize = value;
				SetTabMinSize();
				m_bRecalculate = true;
				if (m_bInitialized)
				{
					Recalculate();
				}
				Invalidate();
			}
		}

        /// <summary>
		/// Dieser Eigenschaft gibt die Position des Rahmens relativ zum Steuerelement zurück.
		/// </summary>
		[Category("Appearance"),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		internal TabControlBorder Border
		{
			// The border object owns the width that every rectangle calculation subtracts.
			get
			{
				return m_Border;
			}
		}
		/// <summary>
		/// Enthält die Karteikarten des Steuerelementes
		/// </summary>
		[Description("Enthält die Karteikarten des Steuerelementes"),Category("Data"),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("MelveLor.Forms.Design.TabPageCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public TabPageCollection TabPages
		{
			get
			{
				return m_TabPageCollection;
			}
			set
			{
				// Only replaces the reference and repaints; no relayout is requested here.
				m_TabPageCollection = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Follows the designer ShouldSerialize naming convention: an empty collection is not
		/// written out.
		/// </summary>
		private bool ShouldSerializeTabPages()
		{
			if(m_TabPageCollection.Count == 0)
				return false;

			return true;
		}

		/// <summary>
		/// Authorisierungsobjekt
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),ReadOnly(true),Browsable(false)]
		internal AuthorizationObject Authorization
		{
			// Exposes the inherited authorization object whose AuthorizationChanged event this
			// control handles.
			get
			{
				return m_Authorization;
			}
		}

		#endregion
		#region Protected methods/events

		protected override void OnBeginInit()
		{
			// Only forwards to the base.
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
            // The first pass also calls base.OnEndInit; any later call repeats the same layout and
            // selection steps without it.
            if (!m_bInitialized)
            {
                base.OnEndInit();
                foreach (TabPage page in TabPages)
                {
                    // Each page is initialized before the layout so its Tab sizes and visibility
                    // are settled when measured.
                    page.Initialize();
                }
                // Client area shrunk by the border width, e.g. 300 x 200 with border width 2 gives
                // (2, 2, 296, 196).
                m_rcBounds = new Rectangle(0, 0, Width, Height);
                m_rcBounds.Inflate(-m_Border.CalculatedWidth, -m_Border.CalculatedWidth);
                // Runs the full layout while m_bRecalculate still holds its initial true, then
                // forces the flag off.
                Recalculate();
                m_bRecalculate = false;
                // Sends the index stored during loading back through the setter, so its checks,
                // the changing event and SetActiveTabPage now run with the pages present.
                SelectedIndex = m_SelectedIndex;
                return;
            }
            foreach (TabPage page in TabPages)
            {
                page.Initialize();
            }
            m_rcBounds = new Rectangle(0, 0, Width, Height);
            m_rcBounds.Inflate(-m_Border.CalculatedWidth, -m_Border.CalculatedWidth);
            Recalculate();
            m_bRecalculate = false;
            SelectedIndex = m_SelectedIndex;
		}

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // A page added as a child takes the page area and comes to the front; other child
            // controls such as the scroll buttons are left untouched.
            if (e.Control is TabPage)
            {
                e.Control.Size = new Size(m_rcTabPage.Width, m_rcTabPage.Height);
                e.Control.Location = new Point(m_rcTabPage.X, m_rcTabPage.Y);
                e.Control.Visible = true;
                e.Control.BringToFront();
            }
            base.OnControlAdded(e);
        }

		/// <summary>
		/// Hit tests headers in the order of the collection, starting at the scroll offset, and
		/// selects the enabled header under the pointer; separate branches handle each strip
		/// position.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Taking focus lets the arrow keys and the focus rectangle work after a click.
			if (!this.Focused)
			{
				this.Focus();
			}
			Point pt = new Point(e.X,e.Y);
			int i = 0;
			// Starting at the scroll offset keeps hit testing aligned with the headers as drawn,
			// shifted left or up.
			int iPos = m_iScrollTabButton ;
			int iPos1 = m_iScrollTabButton;


			// A click inside either visible button scrolls and returns, so no header behind the
			// button is selected.
			if (m_btnBack.Bounds.Contains(pt) && m_btnBack.Visible)
			{
				ButtonBackClick();
				return;
			}

			if (m_btnForward.Bounds.Contains(pt) && m_btnForward.Visible)
			{
				ButtonForwardClick();
				return;
			}

			switch (m_enumTabPosition)
			{
				case TabPositions.Top:
					// Only clicks within the first TabMinSize.Height pixels from the top reach the
					// headers.
					if (pt.Y > m_TabMinSize.Height)
						return;
					foreach (TabPage page in TabPages)
					{
						if (page.internalVisible)
						{
							// Strict comparisons mean a click exactly on a header edge selects
							// nothing. Example: headers 80 wide, no padding or offset, click at x
							// 100: the first range 0..80 misses, iPos becomes 80, the second range
							// 80..160 hits and index 1 is selected.
							if (pt.X > iPos)
							{
								if (pt.X <iPos+page.Tab.Size.Width)
								{
									if (page.internalEnable)
									{
										// The header must end inside the control; with scroll
										// buttons shown it must also end before the back button,
										// with a 4 pixel margin for every header except the last.
										if (iPos+page.Tab.Size.Width < this.Width)
										{
											if (!m_btnBack.Visible)
											{
												SelectedIndex = i;
											}
											else
											{
												if (TabPages[TabPages.Count - 1] == page)
												{
													// letzter Tab
													if (m_btnBack.Visible)
													{
														if (iPos+ page.Tab.Size.Width < m_btnBack.Location.X)
														{
															SelectedIndex = i;
														}
													}
												}
												else
												{
													if (m_btnBack.Visible)
													{
														if (iPos+ page.Tab.Size.Width < m_btnBack.Location.X-4)
														{
															SelectedIndex = i;
														}
													}
												}
											}
										}
									}
								}
							}
							// Advancing uses TabMinSize.Width for a header with Tab width 0, the
							// same rule ResizeTabPages uses when placing it.
							Size size = page.Tab.Size;
							if (size.Width == 0)
							{
								iPos += m_TabMinSize.Width;
							}
							else
							{
								iPos += page.Tab.Size.Width;
							}
							if (m_iTabPadding > 0)
							{
								iPos += m_iTabPadding;
							}
						}
						// The counter counts invisible pages as well, so it stays a collection
						// index for SelectedIndex.
						i++;
					}
					break;

				case TabPositions.Bottom:
					// For a bottom strip, points above its top edge are ignored.
					if (pt.Y < m_rcTabLine.Y)
						return;
					foreach (TabPage page in TabPages)
					{
						if (page.internalVisible)
						{
							if (pt.X > iPos)
							{
								if (pt.X <iPos+page.Tab.Size.Width)
								{
									if (page.internalEnable)
									{
										if (iPos+page.Tab.Size.Width < this.Width)
										{
											if (!m_btnBack.Visible)
											{
												SelectedIndex = i;
											}
											else
											{
												if (TabPages[TabPages.Count - 1] == page)
												{
													// letzter Tab
													if (m_btnBack.Visible)
													{
														if (iPos+ page.Tab.Size.Width < m_btnBack.Location.X)
														{
															SelectedIndex = i;
														}
													}
												}
												else
												{
													if (m_btnBack.Visible)
													{
														if (iPos+ page.Tab.Size.Width < m_btnBack.Location.X-4)
														{
															SelectedIndex = i;
														}
													}
												}
											}
										}
									}
								}
							}
							Size size = page.Tab.Size;
							if (size.Width == 0)
							{
								iPos += m_TabMinSize.Width;
							}
							else
							{
								iPos += page.Tab.Size.Width;
							}
							if (m_iTabPadding > 0)
							{
								iPos += m_iTabPadding;
							}
						}
						i++;
					}
					break;

				case TabPositions.Left:
					// For a left strip, only points within its width count; headers are stacked
					// downwards by their Tab height.
					if (pt.X > m_rcTabLine.Width)
						return;
					foreach (TabPage page in TabPages)
					{
						if (page.internalVisible)
						{
							if (pt.Y > iPos1)
							{
								if (pt.Y <iPos1+page.Tab.Size.Height)
								{
									if (page.internalEnable)
									{
										if (iPos1+page.Tab.Size.Height < this.Height)
										{
											if (!m_btnBack.Visible)
											{
												SelectedIndex = i;
											}
											else
											{
												if (TabPages[TabPages.Count-1] == page)
												{
													// letzter Tab
													if (m_btnBack.Visible)
													{
														if (iPos1 + page.Tab.Size.Height < m_btnBack.Location.Y)
														{
															SelectedIndex = i;
														}
													}
												}
												else
												{
													if (m_btnBack.Visible)
													{
														if (iPos1+ page.Tab.Size.Height < m_btnBack.Location.Y-4)
														{
															SelectedIndex = i;
														}
													}
												}
											}
										}
									}
								}
							}
							// Vertical stacking advances by TabMinSize.Height when the Tab height
							// is 0.
							Size size = page.Tab.Size;
							if (size.Height == 0)
							{
								iPos1 += m_TabMinSize.Height;
							}
							else
							{
								iPos1 += page.Tab.Size.Height;
							}
							if (m_iTabPadding > 0)
							{
								iPos1 += m_iTabPadding;
							}
						}
						i++;
					}
					break;

				case TabPositions.Right:
					// For a right strip, only points at or beyond its left edge count.
					if (pt.X < m_rcTabLine.X)
						return;
					foreach (TabPage page in TabPages)
					{
						if (page.internalVisible)
						{
							if (pt.Y > iPos1)
							{
								if (pt.Y <iPos1+page.Tab.Size.Height)
								{
									if (page.internalEnable)
									{
										if (iPos1+page.Tab.Size.Height < this.Height)
										{
											if (!m_btnBack.Visible)
											{
												SelectedIndex = i;
											}
											else
											{
												if (TabPages[TabPages.Count-1] == page)
												{
													// letzter Tab
													if (m_btnBack.Visible)
													{
														if (iPos1 + page.Tab.Size.Height < m_btnBack.Location.Y)
														{
															SelectedIndex = i;
														}
													}
												}
												else
												{
													if (m_btnBack.Visible)
													{
														if (iPos1+ page.Tab.Size.Height < m_btnBack.Location.Y-4)
														{
															SelectedIndex = i;
														}
													}
												}
											}
										}
									}
								}
							}
							Size size = page.Tab.Size;
							if (size.Height == 0)
							{
								iPos1 += m_TabMinSize.Height;
							}
							else
							{
								iPos1 += page.Tab.Size.Height;
							}
							if (m_iTabPadding > 0)
							{
								iPos1 += m_iTabPadding;
							}
						}
						i++;
					}
					break;
			}
		}


		#endregion

		#region Private methods

		/// <summary>
		/// Hinzufügen der Seiten zum TabControl
		/// </summary>
		private void AddTabPagesToTabControl()
		{
			// Only clears the change flag; pages are added as child controls by
			// TabPageCollection_CollectionChanged.
			m_bTabPagesChanged = false;
		}

		/// <summary>
		/// The bounds arrive by value, so Inflate changes only this copy; since m_rcBounds is
		/// already shrunk once, the border width is taken off twice here.
		/// </summary>
		private void CalculateRectangles(Rectangle rcBounds)
		{
			switch (m_enumTabPosition)
			{
				case TabPositions.Top:
					// Top example, control 300 x 200, border width 2, TabMinSize height 30: local
					// bounds (4,4,292,192), header strip (2,2,288,26), page area (2,27,296,171).
					m_rcTabLineBackground.X = 0;
					m_rcTabLineBackground.Y = 0;
					m_rcTabLineBackground.Height = m_TabMinSize.Height;
					m_rcTabLineBackground.Width = this.Width;

					rcBounds.Inflate(-m_Border.CalculatedWidth,-m_Border.CalculatedWidth);
					m_rcTabLine = new Rectangle(rcBounds.Left,rcBounds.Top,rcBounds.Width,m_TabMinSize.Height);
					m_rcTabLine.Inflate(-2,-2);
					m_rcTabLine.X -= 4;
					m_rcTabLine.Y -= 4;

					m_rcTabPage = new Rectangle(rcBounds.Left-m_Border.CalculatedWidth,rcBounds.Top + m_rcTabLine.Height + 1 - 4,rcBounds.Width + 2 * m_Border.CalculatedWidth,rcBounds.Height - m_rcTabLine.Height + 1 + 4);
					break;
				
				case TabPositions.Bottom:
					rcBounds.Inflate(-m_Border.CalculatedWidth,-m_Border.CalculatedWidth);
					// For the bottom strip the page area starts at the top and loses
					// TabMinSize.Height; the header strip is placed directly below it.
					m_rcTabPage = new Rectangle(rcBounds.Left-m_Border.CalculatedWidth,rcBounds.Y - m_Border.CalculatedWidth,rcBounds.Width + 2 * m_Border.CalculatedWidth,rcBounds.Height - m_TabMinSize.Height + 3* m_Border.CalculatedWidth);
					m_rcTabLineBackground = new Rectangle(0,this.Height - m_TabMinSize.Height,this.Width,m_TabMinSize.Height);

					m_rcTabLine = new Rectangle(rcBounds.X-m_Border.CalculatedWidth,m_rcTabPage.Y + m_rcTabPage.Height,rcBounds.Width,m_TabMinSize.Height);
					m_rcTabLine.Inflate(-2,-2);
					m_rcTabLine.X -= 2;
					break;

				case TabPositions.Left:
					m_rcTabLineBackground.X = 0;
					m_rcTabLineBackground.Y = 0;
					m_rcTabLineBackground.Height = this.Height;
					// The left strip is one pixel wider than the widest header and spans the full
					// height; the page area starts just right of it.
					m_rcTabLineBackground.Width = GetMaxTabWidth() + 1;

					rcBounds.Inflate(-m_Border.CalculatedWidth,-m_Border.CalculatedWidth);
					m_rcTabLine = m_rcTabLineBackground;
					m_rcTabLine.Inflate(-2,-2);
					m_rcTabPage = new Rectangle(m_rcTabLineBackground.Width+1,rcBounds.Top - m_Border.CalculatedWidth,rcBounds.Width-m_rcTabLineBackground.Width+2*m_Border.CalculatedWidth+1,rcBounds.Height + m_Border.CalculatedWidth);
					break;

				case TabPositions.Right:
					m_rcTabLineBackground.Y = 0;
					m_rcTabLineBackground.Height = this.Height;
					m_rcTabLineBackground.Width = GetMaxTabWidth();
					// The right strip's X is the bounds width minus the widest header plus the
					// border width, so it sits at the right edge.
					m_rcTabLineBackground.X = rcBounds.Width - GetMaxTabWidth() + m_Border.CalculatedWidth;
					m_rcTabLineBackground.Width += m_Border.CalculatedWidth;
					rcBounds.Inflate(-m_Border.CalculatedWidth,-m_Border.CalculatedWidth);
					m_rcTabLine = m_rcTabLineBackground;
					m_rcTabLine.Inflate(-2,-2);
					m_rcTabPage = new Rectangle(rcBounds.Left-m_Border.CalculatedWidth,rcBounds.Top-m_Border.CalculatedWidth,rcBounds.Width-m_rcTabLineBackground.Width+3*m_Border.CalculatedWidth,rcBounds.Height + 2 * m_Border.CalculatedWidth);
					break;
			}
		}

		/// <summary>
		/// Order matters: the rectangles come first, then pages and headers are placed, then the
		/// total header length decides whether scroll buttons appear, and SetScrollButton depends
		/// on m_rcTabLine being current.
		/// </summary>
		private void Recalculate()
		{
			int iTabSize;

			if (m_bRecalculate)
			{
				if (m_bTabPagesChanged)
				{
					AddTabPagesToTabControl();
				}
				CalculateRectangles(m_rcBounds);
				OrganiseTabPages();
          
				// Sums visible header lengths plus padding after each. Widths 80, 0 and 100 with
				// padding 4 give 80+4+80+4+100+4 = 272, and the subtraction below removes the
				// trailing gap to give 268.
				iTabSize = 0;
				foreach (TabPage page in m_TabPageCollection)
				{
					if (page.internalVisible)
					{
						if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
						{
							Size size = page.Tab.Size;
							if (size.Width == 0)
							{
								iTabSize += m_TabMinSize.Width;
							}
							else
							{
								iTabSize += page.Tab.Size.Width;
							}
							if (m_iTabPadding > 0)
							{
								iTabSize += m_iTabPadding;
							}
						}
						else
						{
							// For vertical strips a Tab width of 0 selects TabMinSize.Height,
							// otherwise the Tab height is added.
							Size size = page.Tab.Size;
							if (size.Width == 0)
							{
								iTabSize += m_TabMinSize.Height;
							}
							else
							{
								iTabSize += page.Tab.Size.Height;
							}
							if (m_iTabPadding > 0)
							{
								iTabSize += m_iTabPadding;
							}
						}
					}
				}
				// The trailing padding is subtracted even when no page is visible, giving a value
				// of zero or less.
				iTabSize -= m_iTabPadding;

				// An exact fit, total equal to the width, also shows the buttons.
				if (((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))&&(iTabSize >= this.Width))
				{
					SetScrollButton();
					m_bDrawButtons = true;
				}
				else
				{
					if (((m_enumTabPosition == TabPositions.Left)||(m_enumTabPosition == TabPositions.Right))&&(iTabSize >= this.Height))
					{
						SetScrollButton();
						m_bDrawButtons = true;
					}
					else
					{
						// Without overflow the buttons hide and scrolling returns to the start, so
						// a resize that makes room undoes earlier scrolling.
						m_btnForward.Visible = false;
						m_btnBack.Visible = false;
						m_bDrawButtons = false;
						m_iFirstVisibleTabPage = 0;
						m_iScrollTabButton = 0;
					}
				}

				m_bRecalculate = false;
			}
		}

		/// <summary>
		/// Paint order: border first, which shrinks rc, then the deferred reselection, headers,
		/// button backdrop and finally the focus rectangle on top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = null;

			g = e.Graphics;
			Rectangle rc = new Rectangle(0,0,this.Width,this.Height);
			SolidBrush lbrush = new SolidBrush(BackColor);
			// Den Rand zeichnen

			m_Border.DrawBorder(g,ref rc);

			m_rcBackground = rc;
			if (m_bTabSelectionToChange)
			{
				// Reselection happens before drawing so the headers show the replacement page; the
				// setter's own Invalidate causes another paint.
				ResetSelectedTabPage();
  			}
			DrawTabs(g);
         
			if (m_bDrawButtons)
			{
				DrawScrollButton(g);
			}
			// The buttons repaint because their arrow colours depend on the first and last visible
			// indices that DrawTabs has just updated.
			m_btnForward.Invalidate();
			m_btnBack.Invalidate();

			DrawFocus(g);

			lbrush.Dispose();
			base.OnPaint (e);
		}

		/// <summary>
		/// Drops onto the control are refused.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			// Any drag started from the control is cancelled at once.
			e.Action = DragAction.Cancel;
		}

		private void SetScrollButton()
		{
			// Button thickness is capped at the strip thickness minus 2; e.g. strip height 26 and
			// size 72 give buttons 72 wide and 24 high for a top strip.
			int		iButtonSize = m_iScrollButtonSize;
			switch (m_enumTabPosition)
			{
				case TabPositions.Top:
				case TabPositions.Bottom:
					if (m_rcTabLine.Height <= iButtonSize)
					{
						iButtonSize = m_rcTabLine.Height-2;
					}
					break;

				case TabPositions.Left:
				case TabPositions.Right:
					if (m_rcTabLine.Width <= iButtonSize)
					{
						iButtonSize = m_rcTabLine.Width-2;
					}
					break;
			}
			switch (m_enumTabPosition)
			{
				case TabPositions.Top:
					// Forward sits at the right edge, one pixel in, and back directly left of it;
					// m_rcScrollButton spans both plus two pixels.
					m_btnForward.Visible = true;
					m_btnBack.Visible = true;
					m_btnForward.Size = new Size(m_iScrollButtonSize,iButtonSize);
					m_btnBack.Size = m_btnForward.Size;
					m_btnForward.Location = new Point(this.Width-1-m_btnForward.Width,
														m_rcTabLine.X+m_rcTabLine.Height - m_btnForward.Size.Height + 2 - 4);
					m_btnBack.Location = new Point(m_btnForward.Location.X - m_btnBack.Width,m_btnForward.Location.Y);
					m_rcScrollButton = new Rectangle(new Point(m_btnBack.Location.X,m_btnBack.Location.Y),new Size(m_btnForward.Width+m_btnBack.Width+2,m_btnForward.Height));
					break;

				case TabPositions.Bottom:
					m_btnForward.Visible = true;
					m_btnBack.Visible = true;
					m_btnForward.Size = new Size(m_iScrollButtonSize,iButtonSize);
					m_btnBack.Size = m_btnForward.Size;
					// For a bottom strip both buttons start at the strip's top edge.
					m_btnForward.Location = new Point(this.Width-1-m_btnForward.Width,
						m_rcTabLine.Y);
				
					m_btnBack.Location = new Point(m_btnForward.Location.X - m_btnBack.Width,m_btnForward.Location.Y);
					m_rcScrollButton = new Rectangle(new Point(m_btnBack.Location.X,m_btnBack.Location.Y),new Size(m_btnForward.Width+m_btnBack.Width+2,m_btnForward.Height));
					break;

				case TabPositions.Left:
					m_btnForward.Visible = true;
					m_btnBack.Visible = true;
					m_btnForward.Size = new Size(iButtonSize,m_iScrollButtonSize);
					m_btnBack.Size = m_btnForward.Size;
					// For vertical strips forward sits at the bottom of the strip and back
					// directly above it with a 2 pixel gap.
					m_btnForward.Location = new Point(m_rcTabLine.Y+m_rcTabLine.Width - m_btnForward.Width,
						m_rcTabLine.Y+m_rcTabLine.Height - m_btnForward.Size.Height + 2);
					m_btnBack.Location = new Point(m_btnForward.Location.X,m_btnForward.Location.Y - m_btnBack.Height - 2);
					m_rcScrollButton = new Rectangle(new Point(m_btnBack.Location.X,m_btnBack.Location.Y),new Size(m_btnForward.Width,m_btnForward.Height+m_btnBack.Height));
					break;

				case TabPositions.Right:
					m_btnForward.Visible = true;
					m_btnBack.Visible = true;
					m_btnForward.Size = new Size(iButtonSize,m_iScrollButtonSize);
					m_btnBack.Size = m_btnForward.Size;
					m_btnForward.Location = new Point(m_rcTabLine.X,m_rcTabLine.Y+m_rcTabLine.Height - m_btnForward.Size.Height);
					m_btnBack.Location = new Point(m_btnForward.Location.X,m_btnForward.Location.Y - m_btnBack.Height - 2);
					m_rcScrollButton = new Rectangle(new Point(m_btnBack.Location.X,m_btnBack.Location.Y),new Size(m_btnForward.Width,m_btnForward.Height+m_btnBack.Height));
					break;
			}
		}

		/// <summary>
		/// Clears the area behind the buttons and brings them to the front, since pages added later
		/// are brought forward by OnControlAdded.
		/// </summary>
		private void DrawScrollButton(Graphics g)
		{
			SolidBrush br = new SolidBrush(BackColor);
			g.FillRectangle(br,m_rcScrollButton);
			m_btnBack.BringToFront();
			m_btnForward.BringToFront();
			br.Dispose();
		}


		/// <summary>
		/// Only grows Tab sizes; headers already larger than the minimum keep their size.
		/// </summary>
		private void SetTabMinSize()
		{
			foreach (TabPage page in m_TabPageCollection)
			{
				if (page.Tab.Width < m_TabMinSize.Width)
				{
					page.Tab.Width = m_TabMinSize.Width;
				}
				if (page.Tab.Height < m_TabMinSize.Height)
				{
					page.Tab.Height = m_TabMinSize.Height;
				}
			}
		}

		/// <summary>
		/// Result is at least TabMinSize.Width and includes invisible pages, so hidden wide headers
		/// still widen a vertical strip.
		/// </summary>
		private int GetMaxTabWidth()
		{
			int iWidth = m_TabMinSize.Width;

			foreach (TabPage page in m_TabPageCollection)
			{
				Size size = page.Tab.Size;
				if (size.Width > iWidth)
				{
					iWidth = page.Tab.Size.Width;
				}
			}
			return iWidth;
		}
		#endregion
		#region Private methods for organising the tabs,pages and the button

		/// <summary>
		/// Berechnung der einzelnen Rechtecke
		/// </summary>
		private void OrganiseTabPages()
		{
			// Only delegates to ResizeTabPages.
			ResizeTabPages();
		}

		/// <summary>
		/// Die Seiten auf die richtige größe setzen
		/// </summary>
		private void ResizeTabPages()
		{
			// Places headers one after another from the strip start; invisible pages are neither
			// moved nor advance the position.
			int		iStart = m_rcTabLine.X;
			if ((m_enumTabPosition == TabPositions.Left)||(m_enumTabPosition == TabPositions.Right))
				iStart = m_rcTabLine.Y;

			foreach (TabPage page in m_TabPageCollection)
			{
				if (page.internalVisible)
				{
					if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
					{
						// Every visible page fills the page area; only the selected one is shown,
						// by SetActiveTabPage.
						page.Location = new Point(m_rcTabPage.X,m_rcTabPage.Y);
						page.Size = new Size(m_rcTabPage.Width,m_rcTabPage.Height);

						page.TabButton.Location = new Point(iStart,m_rcTabLine.Y); 
						Size size = page.Tab.Size;
						if (size.Width == 0)
						{
							// Header width is Tab width or TabMinSize.Width when that is 0; the
							// height is always TabMinSize.Height.
							page.TabButton.Size = new Size(m_TabMinSize.Width,m_TabMinSize.Height);
							iStart += page.TabButton.Size.Width + m_iTabPadding;
						}
						else
						{
							page.TabButton.Size = new Size(page.Tab.Size.Width,m_TabMinSize.Height);
							iStart += page.TabButton.Size.Width + m_iTabPadding;
						}
						page.TabButton.m_rcRect = new Rectangle(iStart,m_rcTabLine.Y,page.TabButton.Size.Width,page.TabButton.Size.Height);
						// A Tab without a font takes the control font.
						if (page.Tab.Font == null)
						{
							page.Tab.Font = this.Font;
						}
					}
					else
					{	
						page.Location = new Point(m_rcTabPage.X,m_rcTabPage.Y);
						page.Size = new Size(m_rcTabPage.Width,m_rcTabPage.Height);

						page.TabButton.Location = new Point(m_rcTabLine.X,iStart); 
						Size size = page.Tab.Size;
						if (size.Width == 0)
						{
							page.TabButton.Size = new Size(m_TabMinSize.Width,m_TabMinSize.Height);
							// Vertical strips advance by TabMinSize.Height plus padding for every
							// header, whatever the Tab height.
							iStart += m_TabMinSize.Height + m_iTabPadding;
						}
						else
						{
							page.TabButton.Size = new Size(page.Tab.Size.Width,m_TabMinSize.Height);
							iStart += m_TabMinSize.Height + m_iTabPadding;
						}
						page.TabButton.m_rcRect = new Rectangle(iStart,m_rcTabLine.Y,page.TabButton.Size.Width,page.TabButton.Size.Height);
						if (page.Tab.Font == null)
						{
							page.Tab.Font = this.Font;
						}
					}
				}
			}
		}


		/// <summary>
		/// Only a top strip is changed: 4 pixels shorter before the fill and 4 pixels taller again
		/// before the base line; the other positions stay as they are.
		/// </summary>
		private void ResizeTabLineBackground(bool bSmaller,ref Rectangle rcTabLineBackground,TabPositions tabPosition)
		{
			switch (tabPosition)
			{
				case TabPositions.Top:
					if (bSmaller)
					{
						rcTabLineBackground.Height -= 4;
					}
					else
					{
						rcTabLineBackground.Height +=4;
					}
					break;
				case TabPositions.Bottom:
				case TabPositions.Left:
				case TabPositions.Right:
					break;
			}
		}


		/// <summary>
		/// The rectangle is a value copy, so shrinking and growing it never touches
		/// m_rcTabLineBackground.
		/// </summary>
		private void DrawTabBackgroundAndBaseLine(Graphics g,Rectangle rcTabLineBackground,TabPositions tabPosition)
		{
			ResizeTabLineBackground(true,ref rcTabLineBackground,tabPosition);
			SolidBrush brush = new SolidBrush(BackColor);
			g.FillRectangle(brush,rcTabLineBackground);
			if (m_BackgroundImageTabLine != null)
			{
				// Source and destination have the same size, so the image is drawn unscaled from
				// its top-left corner and cropped to the strip.
				Rectangle rcSourceImage = new Rectangle(0,0,rcTabLineBackground.Width,rcTabLineBackground.Height);
				g.DrawImage(m_BackgroundImageTabLine,rcTabLineBackground,rcSourceImage,GraphicsUnit.Pixel);
			}

			ResizeTabLineBackground(false,ref rcTabLineBackground,tabPosition);
			Pen pen = new Pen(SystemColors.ControlLightLight);
			switch (tabPosition)
			{
				case TabPositions.Top:
					// For a top strip the light base line runs 4 pixels above the strip's bottom
					// edge.
					g.DrawLine(pen,rcTabLineBackground.X,rcTabLineBackground.Height+rcTabLineBackground.Y -4,rcTabLineBackground.Width+rcTabLineBackground.X-2,rcTabLineBackground.Height+rcTabLineBackground.Y-4);
					break;

				case TabPositions.Bottom:
					pen.Color = SystemColors.ControlDark;
					// For a bottom strip two dark lines mark the strip's top edge.
					g.DrawLine(pen,rcTabLineBackground.X,rcTabLineBackground.Y,rcTabLineBackground.Width+rcTabLineBackground.X-2,rcTabLineBackground.Y);
					pen.Color = SystemColors.ControlDarkDark;
					g.DrawLine(pen,rcTabLineBackground.X,rcTabLineBackground.Y + 1,rcTabLineBackground.Width+rcTabLineBackground.X-2,rcTabLineBackground.Y+1);
					break;
				
				case TabPositions.Left:
					g.DrawLine(pen,m_rcTabLineBackground.X+rcTabLineBackground.Width,rcTabLineBackground.Y,rcTabLineBackground.X+rcTabLineBackground.Width,rcTabLineBackground.Y+rcTabLineBackground.Height);
					break;

				case TabPositions.Right:
					pen.Color = SystemColors.ControlDark;
					g.DrawLine(pen,rcTabLineBackground.X,rcTabLineBackground.Y,rcTabLineBackground.X,rcTabLineBackground.Y+rcTabLineBackground.Height);
					break;
			}
			pen.Dispose();
			brush.Dispose();
		}


		/// <summary>
		/// With no pages nothing is drawn, not even the strip background.
		/// </summary>
		private void DrawTabs(Graphics g)
		{
			if (m_TabPageCollection.Count <= 0)
				return;

			// Resets the drawn-header counter that the scroll arrows read.
			m_iLastVisibleTabPage = m_iFirstVisibleTabPage;
			int		xPos = m_rcTabLine.X;
			int		yPos = m_rcTabLine.Y;

			DrawTabBackgroundAndBaseLine(g,m_rcTabLineBackground,TabPosition);
			TabPage pageActive=null;
			int iActiveX =0;
			int iActiveY =0;
			// Unselected headers are drawn in order; the selected one is remembered and drawn last
			// so its larger shape overlaps its neighbours.
			foreach (TabPage tabPage in m_TabPageCollection)
			{
				if (tabPage.internalVisible)
				{
					if (tabPage.IsSelectedPage)
					{
						pageActive = tabPage;
						iActiveX = xPos;
						iActiveY = yPos;
					}
					else
					{
						if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
						{
							DrawTab(g,tabPage,xPos);
						}
						else
						{
							DrawTab(g,tabPage,yPos);
						}
					}
					// Both coordinates advance; only the one matching the strip orientation is
					// passed on.
					xPos += tabPage.TabButton.Size.Width + m_iTabPadding;
					yPos += tabPage.TabButton.Size.Height + m_iTabPadding;
				}
			}
			if (pageActive != null)
			{
				if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
				{
					DrawSelectedTab(g,pageActive,iActiveX);
				}
				else
				{
					DrawSelectedTab(g,pageActive,iActiveY);
				}
			}
		} 

		/// <summary>
		/// Draws the selected header larger than the others, with its own back colour; its position
		/// is taken from TabButton, while xPos feeds the edge lines.
		/// </summary>
		private void DrawSelectedTab(Graphics g,TabPage page,int xPos)
		{
			if (page.internalVisible==false)
				return;

			// Headers scrolled past the strip start, with a negative position, are skipped
			// entirely.
			xPos += m_iScrollTabButton; 
			if (xPos < 0)
				return;
			Pen		pen = new Pen(this.ForeColor);
			SolidBrush br = new SolidBrush(SystemColors.Control);

			// Tab.BackColorSelected is used only when the Tab has a back colour set; otherwise the
			// control back colour fills it.
			if (page.Tab.BackColor != Color.Empty)
			{
				br.Color = page.Tab.BackColorSelected;
			}
			else
			{
				br.Color = this.BackColor;
			}

			if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
			{
				if (m_bDrawButtons)
				{
					// With scroll buttons shown, a header that would reach the back button is not
					// drawn; vertical strips allow 10 pixels of overlap here.
					if (page.TabButton.Location.X + m_iScrollTabButton + page.TabButton.Size.Width >= m_btnBack.Location.X-1)
						return;
				}
			}
			else
			{
				if (m_bDrawButtons)
				{
					if ((page.TabButton.Location.Y + m_iScrollTabButton + page.TabButton.Size.Height) >= m_btnBack.Location.Y + 10)
						return;
				}
			}

			Rectangle rc = new Rectangle(page.TabButton.Location.X + m_iScrollTabButton,page.TabButton.Location.Y,page.TabButton.Size.Width,TabMinSize.Height-1);
			if ((m_enumTabPosition == TabPositions.Left)||(m_enumTabPosition == TabPositions.Right))
			{
				// For vertical strips the offset moves from X to Y.
				rc.X -= m_iScrollTabButton;
				rc.Y += m_iScrollTabButton;
			}

			if (_controlStyle == TabControlStyle.Normal)
			{
				switch (m_enumTabPosition)
				{
					// The rectangle is widened and the fill drawn one pixel inset, then the light
					// left and top edges and dark right edges are drawn.
					case TabPositions.Top:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Width += 4;
						rc.Width += 2;
						rc.Inflate(-1,-1);
						rc.Height -= 1;
						rc.Width += 1;
						g.FillRectangle(br,rc);
						rc.Height += 1;
						rc.Width -= 1;
						rc.Inflate(1,1);

						pen.Color = SystemColors.ControlLightLight;
						// 1 Linie links
						if (xPos == 2)
						{
							g.DrawLines(pen,new Point[] {	new Point(xPos-2,rc.Height+4),
															new Point(xPos-2,rc.Y + 2),
															new Point(xPos, rc.Y),
															new Point(xPos +rc.Width-3,rc.Y)});
						}
						else
						{
							g.DrawLines(pen,new Point[] {	new Point(xPos-2,rc.Height),
															new Point(xPos-2,rc.Y + 2),
															new Point(xPos, rc.Y),
															new Point(xPos+rc.Width-3,rc.Y)});
						}
						pen.Color = SystemColors.ControlLight;
						// 2. Linie links
						if (xPos == 2)
						{
							g.DrawLines(pen,new Point[] {	new Point(xPos-1,rc.Height+1),
																new Point(xPos-1,rc.Y + 2),
																new Point(xPos, rc.Y + 1),
																new Point(xPos +rc.Width-3,rc.Y+1)});
						}
						else
						{
							g.DrawLines(pen,new Point[] {	new Point(xPos-1,rc.Height+1),
																new Point(xPos-1,rc.Y + 2),
																new Point(xPos, rc.Y + 1),
																new Point(xPos+rc.Width-3,rc.Y+1)});
						}
						pen.Color = SystemColors.ControlDark;
						g.DrawLine(pen,xPos + rc.Width-2,rc.Y + 1,xPos+rc.Width-2,rc.Y+rc.Height-3);
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLine(pen,xPos + rc.Width-2,rc.Y + 1,xPos+rc.Width-1,rc.Y+2);
						g.DrawLine(pen,xPos + rc.Width-1,rc.Y + 2,xPos+rc.Width-1,rc.Y+rc.Height-3);
						break;

					case TabPositions.Bottom:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Width += 6;
						rc.X += 1;
						rc.Width -= 1;
						rc.Height -= 3;
						g.FillRectangle(br,rc);
						rc.Height += 3;
						rc.X -= 1;
						rc.Width += 1;

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLine(pen,xPos-2,rc.Y-1,xPos-2,rc.Height+rc.Y-4);
						pen.Color = SystemColors.ControlLight;
						g.DrawLine(pen,xPos-1,rc.Y-1,xPos-1,rc.Height+rc.Y-4);
						pen.Color = SystemColors.ControlDark;
						g.DrawLines(pen,new Point[] {	new Point(xPos+rc.Width-2,rc.Y-1),
														new Point(xPos+rc.Width-2,rc.Height+rc.Y-3),
														new Point(xPos-1,rc.Height+rc.Y-3)});
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLines(pen,new Point[] {	new Point(xPos+rc.Width-1,rc.Y-1),
														new Point(xPos+rc.Width-1,rc.Height+rc.Y-4),
														new Point(xPos+rc.Width-3,rc.Height+rc.Y-2),
														new Point(xPos,rc.Height+rc.Y-2)});
						break;
				
					case TabPositions.Left:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Height += 6;
						rc.Width += 1;
						rc.X += 2;
						rc.Width -= 1;
						g.FillRectangle(br,rc);
						rc.X -= 2;
						rc.Width += 1;

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLines(pen, new Point[] {	new Point(rc.X,rc.Height+rc.Y-3),
															new Point(rc.X,rc.Y + 2),
															new Point(rc.X + 2,rc.Y),
															new Point(rc.X + rc.Width,rc.Y)});
						pen.Color = SystemColors.ControlLight;
						g.DrawLines(pen, new Point[] {	new Point(rc.X+1,rc.Height+rc.Y-2),
															new Point(rc.X + 1,rc.Y+2),
															new Point(rc.X + 2,rc.Y+1),
															new Point(rc.X + rc.Width,rc.Y+1)});
						pen.Color = SystemColors.ControlDark;
						g.DrawLine(pen,rc.X+1,rc.Y + rc.Height-1,rc.X+rc.Width,rc.Y+rc.Height-1);
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLine(pen,rc.X+2,rc.Y + rc.Height,rc.X+rc.Width,rc.Y+rc.Height);
						break;

					case TabPositions.Right:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Height += 6;
						g.FillRectangle(br,rc);

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLine(pen,rc.X,rc.Y,rc.X+rc.Width-1,rc.Y);
						pen.Color = SystemColors.ControlLight;
						g.DrawLine(pen,rc.X,rc.Y+1,rc.X+rc.Width,rc.Y+1);
						pen.Color = SystemColors.ControlDark;
						g.DrawLines(pen, new Point[] {	new Point(rc.X,rc.Height+rc.Y),
															new Point(rc.X + rc.Width-1,rc.Height+rc.Y),
															new Point(rc.X + rc.Width,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width,rc.Y + 2)});
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLines(pen, new Point[] {	new Point(rc.X+1,rc.Height+rc.Y+1),
															new Point(rc.X + rc.Width-1,rc.Height+rc.Y+1),
															new Point(rc.X + rc.Width+1,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width + 1,rc.Y+2)});
						break;
				}
			}
			else
			{
                // In the visual-style branch only a top strip uses the pressed tab renderer; other
                // positions get only the colour fill.
                VisualStyleRenderer r;

				switch (m_enumTabPosition)
				{
					case TabPositions.Top:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Width += 4;
						rc.Width += 2;
						rc.Inflate(-1,-1);
						rc.Height -= 1;
						rc.Width += 1;
						g.FillRectangle(br,rc);
						rc.Height += 1;
						rc.Width -= 1;
						rc.Inflate(1,1);
						r = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Pressed);
                        r.DrawBackground(g, rc);
                        r.DrawEdge(g, rc, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
						break;

					case TabPositions.Bottom:
						rc.X -= 2;
                        rc.Y -= 2;
						rc.Width += 6;
						rc.X += 1;
						rc.Width -= 1;
						rc.Height -= 3 ;
						g.FillRectangle(br, rc);
						rc.Height += 3;
						rc.X -= 1;
						rc.Width += 1;
						break;
				
					case TabPositions.Left:
						rc.X -= 2;
						rc.Y -= 2;
						rc.Height += 6;
						rc.Width += 1;
						rc.X += 2;
						rc.Width -= 1;
						g.FillRectangle(br, rc);
						rc.X -= 2;
						rc.Width += 1;
						break;

					case TabPositions.Right:
						rc.X -= 2;
                        rc.Y -= 2;
						rc.Height += 6;
						g.FillRectangle(br, rc);
						break;
				}

			}
			// Content area is 4 pixels inside the header; the image is drawn before the text so
			// the text lies on top.
			rc.Inflate(-4,-4);
			
			DrawImage(g,page,rc,xPos);
			DrawText(g,page,rc,xPos);
			pen.Dispose();
			br.Dispose();
			// Counts the header for the forward arrow colour.
			m_iLastVisibleTabPage++;
		}

		/// <summary>
		/// Draws one unselected header; it is one pixel narrower than the selected shape and uses
		/// Tab.BackColor when set.
		/// </summary>
		private void DrawTab(Graphics g,TabPage page,int xPos)
		{
			xPos += m_iScrollTabButton; 
			if (xPos<0)
				return;
			Pen		pen = new Pen(this.ForeColor);
			SolidBrush brush = new SolidBrush(BackColor);
			Rectangle rc = new Rectangle(page.TabButton.Location.X + m_iScrollTabButton,page.TabButton.Location.Y,page.TabButton.Size.Width-1,TabMinSize.Height-1);
			if ((m_enumTabPosition == TabPositions.Left)||(m_enumTabPosition == TabPositions.Right))
			{
				rc.X -= m_iScrollTabButton;
				rc.Y += m_iScrollTabButton;
			}
			if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
			{
				if (m_bDrawButtons)
				{
					// With scroll buttons shown, a header that would reach within one pixel of the
					// back button is not drawn.
					if (page.TabButton.Location.X + m_iScrollTabButton + page.TabButton.Size.Width >= m_btnBack.Location.X-1)
						return;
				}
			}
			else
			{
				if (m_bDrawButtons)
				{
					if (page.TabButton.Location.Y + m_iScrollTabButton + page.TabButton.Size.Height >= m_btnBack.Location.Y-1)
						return;
				}
			}
			if (page.Tab.BackColor != Color.Empty)
			{
				brush.Color = page.Tab.BackColor;
			}
			else
			{
				brush.Color = this.BackColor;
			}

			if (_controlStyle == TabControlStyle.Normal)
			{
            
				switch (m_enumTabPosition)
				{
					case TabPositions.Top:
						// For a top strip the fill stops 4 pixels above the bottom so the base
						// line from DrawTabBackgroundAndBaseLine stays visible.
						rc.Inflate(-1,-1);
						rc.Height -= 4;
						g.FillRectangle(brush,rc);

						rc.Height += 4;
						rc.Inflate(1,1);

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLines(pen,new Point[] {	
														new Point(xPos,rc.Height+rc.Y-6),
														new Point(xPos,rc.Y + 2),
														new Point(xPos + 2,rc.Y),
														new Point(xPos +rc.Width-2,rc.Y),
														new Point(xPos +rc.Width,rc.Y+2)});
						pen.Color = SystemColors.ControlLight;
						g.DrawLines(pen,new Point[] {	new Point(xPos+1,rc.Height+rc.Y-6),
															new Point(xPos + 1,rc.Y + 2),
															new Point(xPos + 2,rc.Y + 1),
															new Point(xPos +rc.Width-2,rc.Y+1)});
						pen.Color = SystemColors.ControlDark;
						g.DrawLine(pen,xPos + rc.Width-1,rc.Y + 1,xPos+rc.Width-1,rc.Y+rc.Height-6);
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLine(pen,xPos + rc.Width-1,rc.Y + 1,xPos+rc.Width,rc.Y+2);
						g.DrawLine(pen,xPos + rc.Width,rc.Y + 2,xPos+rc.Width,rc.Y+rc.Height-6);

						break;


					case TabPositions.Bottom:
						rc.Inflate(-1,-1);
						rc.Height -= 5;
						rc.Y -=2;
						rc.X += 1;
						rc.Width -= 1;
						g.FillRectangle(brush,rc);
						rc.X -= 1;
						rc.Width += 1;
						rc.Y += 2;
						rc.Height += 5;
						rc.Inflate(1,1);

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLine(pen,xPos,rc.Y-1,xPos,rc.Height+rc.Y-10);
						pen.Color = SystemColors.ControlLight;
						g.DrawLine(pen,xPos+1,rc.Y-1,xPos+1,rc.Height+rc.Y-10);
						pen.Color = SystemColors.ControlDark;
						g.DrawLines(pen,new Point[] {	new Point(xPos+rc.Width-1,rc.Y-1),
														new Point(xPos+rc.Width-1,rc.Height+rc.Y-9),
														new Point(xPos+1,rc.Height+rc.Y-9)});
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLines(pen,new Point[] {	new Point(xPos+rc.Width,rc.Y-1),
														new Point(xPos+rc.Width,rc.Height+rc.Y-10),
														new Point(xPos+rc.Width-2,rc.Height+rc.Y-8),
														new Point(xPos+2,rc.Height+rc.Y-8)});
						break;
				
					case TabPositions.Left:
						rc.X +=4;
						rc.Width -= 4;
						rc.X += 2;
						rc.Width -= 2;
						g.FillRectangle(brush,rc);
						rc.X -= 2;
						rc.Width += 2;

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLines(pen, new Point[] {	new Point(rc.X,rc.Height+rc.Y-3),
															new Point(rc.X,rc.Y + 2),
															new Point(rc.X + 2,rc.Y),
															new Point(rc.X + rc.Width-1,rc.Y)});
						pen.Color = SystemColors.ControlLight;
						g.DrawLines(pen, new Point[] {	new Point(rc.X+1,rc.Height+rc.Y-2),
															new Point(rc.X + 1,rc.Y+2),
															new Point(rc.X + 2,rc.Y+1),
															new Point(rc.X + rc.Width-1,rc.Y+1)});
						pen.Color = SystemColors.ControlDark;
						g.DrawLine(pen,rc.X+2,rc.Y + rc.Height-1,rc.X+rc.Width-1,rc.Y+rc.Height-1);
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLine(pen,rc.X+3,rc.Y + rc.Height,rc.X+rc.Width-1,rc.Y+rc.Height);
						break;

					case TabPositions.Right:
						rc.X -=1;
						rc.Width -= 3;
						g.FillRectangle(brush,rc);

						pen.Color = SystemColors.ControlLightLight;
						g.DrawLine(pen,rc.X,rc.Y,rc.X+rc.Width-1,rc.Y);
						pen.Color = SystemColors.ControlLight;
						g.DrawLine(pen,rc.X,rc.Y+1,rc.X+rc.Width,rc.Y+1);
						pen.Color = SystemColors.ControlDark;
						g.DrawLines(pen, new Point[] {	new Point(rc.X,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width-1,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width,rc.Y + 2)});
						pen.Color = SystemColors.ControlDarkDark;
						g.DrawLines(pen, new Point[] {	new Point(rc.X,rc.Height+rc.Y),
															new Point(rc.X + rc.Width-1,rc.Height+rc.Y),
															new Point(rc.X + rc.Width+1,rc.Height+rc.Y-1),
															new Point(rc.X + rc.Width + 1,rc.Y+2)});
						break;
				}

			}
			else
			{
                // In the visual-style branch every position draws the normal tab renderer after
                // the colour fill.
                VisualStyleRenderer r = null;

				switch (m_enumTabPosition)
				{
					case TabPositions.Top:
						rc.Inflate(-1,-1);
						rc.Height -= 4;
						g.FillRectangle(brush,rc);

						rc.Height += 4;
						rc.Inflate(1,1);
						rc.Height -= 4;
						rc.Y += 1;
						rc.Height -= 1;
						r = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Normal);
                        r.DrawBackground(g, rc);
                        r.DrawEdge(g, rc, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
						break;

					case TabPositions.Bottom:
						rc.Inflate(-1,-1);
						rc.Height -= 5;
						rc.Y -=2;
						rc.X += 1;
						rc.Width -= 1;
						g.FillRectangle(brush,rc);
						rc.X -= 1;
						rc.Width += 1;
						rc.Y += 2;
						rc.Height += 5;
						rc.Inflate(1,1);
						r = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Normal);
                        r.DrawBackground(g, rc);
                        r.DrawEdge(g, rc, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
						break;
				
					case TabPositions.Left:
						rc.X +=4;
						rc.Width -= 4;
						rc.X += 2;
						rc.Width -= 2;
						g.FillRectangle(brush,rc);
						rc.X -= 2;
						rc.Width += 2;
						r = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Normal);
                        r.DrawBackground(g, rc);
                        r.DrawEdge(g, rc, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
						break;

					case TabPositions.Right:
						rc.X -=1;
						rc.Width -= 3;
						g.FillRectangle(brush,rc);
						r = new VisualStyleRenderer(VisualStyleElement.Tab.TabItem.Normal);
                        r.DrawBackground(g, rc);
                        r.DrawEdge(g, rc, Edges.Diagonal, EdgeStyle.Sunken, EdgeEffects.Flat);
						break;
				}
			}
			rc.Inflate(-4,-4);
			DrawImage(g,page,rc,xPos);
			DrawText(g,page,rc,xPos);
			pen.Dispose();
			brush.Dispose();
			m_iLastVisibleTabPage++;
		}

		private void DrawText(Graphics g,TabPage page,Rectangle rc,int xPos)
		{
			// Skipped only when both the display text and CurrentText are empty; otherwise
			// DisplayText is drawn.
			if ((page.Tab.LocalizedText.DisplayText == "")&&(page.CurrentText==""))
			{
				return;
			}
			// Disabled pages are passed as disabled so their text is drawn greyed.
			MelveLor.Forms.Internals.CtrlPaint.DrawText(g,page.Tab.LocalizedText.DisplayText,page.CurrentFont,
				page.CurrentForeColor,page.CurrentBackColor,rc,page.Tab.TextAlign,!page.internalEnable,page.Tab.UseMnemonic);
		}

		private void DrawImage(Graphics g,TabPage page,Rectangle rc,int xPos)
		{
			if (page.CurrentImage == null)
			{
				return;
			}
			if (page.CurrentImage != null)
			{
				// Image alignment and transparent colour come from the page's Tab.
				MelveLor.Forms.Internals.CtrlPaint.DrawImage(g,page.CurrentImage,rc,page.Tab.ImageAlign,!page.internalEnable,page.Tab.TransparentColor);
			}
		}

		/// <summary>
		/// Zeichnen des Fokus
		/// </summary>
		/// <param name="g"></param>
		private void DrawFocus(Graphics g)
		{
			// Only while focused, with FocusRect on and a page selected.
			if ((this.Focused)&&(m_bFocusRect)&&(SelectedIndex > -1)&&(SelectedTab != null))
			{
				Rectangle rc = new Rectangle(0,0,0,0);

                rc.Location = SelectedTab.TabButton.Location;
                rc.Size = SelectedTab.TabButton.Size;

				if (_controlStyle == TabControlStyle.Normal)
				{
					if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
					{
						// Normal style: the rectangle is capped to the strip thickness minus 2 and
						// widened by 3.
						if (rc.Height > m_rcTabLine.Height)
						{
							rc.Height = m_rcTabLine.Height-2;
						}
						rc.Width +=3;
					}
					else
					{
						if (rc.Width > m_rcTabLine.Width)
						{
							rc.Width = m_rcTabLine.Width-2;
						}
						rc.Width +=3;
					}
				}
				else
				{
					if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
					{
						// Visual style: capped to the strip thickness minus 5, moved down 2 and
						// widened by 1.
						if (rc.Height > m_rcTabLine.Height)
						{
							rc.Height = m_rcTabLine.Height - 5;
						}
						rc.Y += 2;
						rc.Width +=1;
					}
					else
					{
						if (rc.Width > m_rcTabLine.Width)
						{
							rc.Width = m_rcTabLine.Width - 4;
						}
						rc.X +=1;
						rc.Width +=1;
					}
				}
                MelveLor.Forms.Internals.CtrlPaint.DrawFocusRectangle(g,rc);
			}
		}


		#endregion
		#region Private methods and eventhandlers

		
		/// <summary>
		/// Returns false only when a non-negative index yields a null page; otherwise all pages are
		/// hidden and the selected one is shown.
		/// </summary>
		private bool SetActiveTabPage()
		{
			TabPage		page=null;
			
			if (m_SelectedIndex > -1)
			{
				page = m_TabPageCollection[m_SelectedIndex];
			}
			if ((page == null)&&(m_SelectedIndex > -1))
			{
				return false;
			}

	
			// Alle Visible-Properties der Seiten auf false setzen
			if (_variableDeactivationMode == VariableDeactivationModes.SelectedTabChange)
            {
                // Detaching inside a start and finish block groups every page's deactivation into
                // one batch.
                MultiItemActivator.DeactivationBlockStart("TabControl");
            }
            foreach (TabPage itemPage in m_TabPageCollection)
            {
                if (_variableDeactivationMode == VariableDeactivationModes.SelectedTabChange)
                {
                    itemPage.DetachItems();
                }
                // Every page loses its selected mark and is hidden before the chosen one is shown.
                itemPage.IsSelectedPage = false;
                itemPage.baseVisible = false;
            }

            if (_variableDeactivationMode == VariableDeactivationModes.SelectedTabChange)
            {
                MultiItemActivator.DeactivationBlockFinished("TabControl", true);
            }

			// Wenn alle Seiten ausgeblendet ist und gewünscht
			if (m_SelectedIndex == -1)
			{
				// With -1 every page stays hidden and SelectedIndexChanged is not raised.
				return true;
			}

			if (page != null)
			{
                if (_variableDeactivationMode == VariableDeactivationModes.SelectedTabChange)
                {
                    // Only the selected page's items are attached again, inside an activation
                    // block.
                    MultiItemActivator.ActivationBlockStart("TabControl");
                    m_TabPageCollection[m_SelectedIndex].AttachItems();
                    MultiItemActivator.ActivationBlockFinished("TabControl", true);
                }
				m_TabPageCollection[m_SelectedIndex].baseVisible = true;
				m_TabPageCollection[m_SelectedIndex].IsSelectedPage = true;
				// Bringing the page to the front puts it above the other pages in the child order.
				m_TabPageCollection[m_SelectedIndex].BringToFront();
			}
			// Raised on every call that shows a page, including calls whose index did not change.
			if (m_SelectedIndexChanged != null)
			{
				m_SelectedIndexChanged(this,new EventArgs());
			}
			return true;
		}

		
        /// <summary>
        /// Setzt die neue Karteikarte aktive wenn die aktuelle Karteikarte deaktiviert oder unsichtbar geschaltet wird
        /// </summary>
		private void ResetSelectedTabPage()
		{
			int i = SelectedIndex;

			
			// The flag is cleared first, so one authorization change causes one reselection.
			m_bTabSelectionToChange = false;
			if ((i > -1)&&(i < m_TabPageCollection.Count))
			{
				// Acts when the selected page is invisible, or disabled while the control itself
				// is enabled.
				if ((!m_TabPageCollection[i].internalVisible)|| ((!m_TabPageCollection[i].internalEnable)&&this.Enabled))
				{
					switch (m_TabReactivationMode)
					{
						case TabReactivationModes.NoSelection:
							SelectedIndex = -1;
							break;
						case TabReactivationModes.FirstPossible:
							// Picks the first visible page, without checking whether it is
							// enabled. With three pages all invisible the result is 3, which the
							// initialized setter ignores, so the selection stays.
							int		iTabPageNr = 0;
							while ((iTabPageNr < m_TabPageCollection.Count)&&(!m_TabPageCollection[iTabPageNr].internalVisible))
							{
								iTabPageNr++;
							}
							SelectedIndex = iTabPageNr;
							break;
						case TabReactivationModes.NoChange:
							break;
					}
				}
			}
		}


		private void btnForward_Click(object sender, System.EventArgs e)
		{
			ButtonForwardClick();
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			ButtonBackClick();
		}

		/// <summary>
		/// Steps back to the previous visible header but never below 0; page 0 is not checked for
		/// visibility.
		/// </summary>
		internal void ButtonBackClick()
		{
			m_iFirstVisibleTabPage--;
			while ((m_iFirstVisibleTabPage > 0)&&(!m_TabPageCollection[m_iFirstVisibleTabPage].internalVisible))
			{
				m_iFirstVisibleTabPage--;
			}
			if (m_iFirstVisibleTabPage < 0)
			{
				m_iFirstVisibleTabPage = 0;
			}
			if (m_iFirstVisibleTabPage > 0)
			{
				// A new first index above 0 gets an offset from GetScrollRange; index 0 resets the
				// offset.
				m_iScrollTabButton = GetScrollRange(m_iFirstVisibleTabPage);
			}
			else
			{
				m_iScrollTabButton = 0;
			}

			// The relayout may hide the buttons and reset scrolling when everything fits again.
			m_bRecalculate = true;
			if (m_bInitialized)
			{
				Recalculate();
			}
			Invalidate();
		}

		internal void ButtonForwardClick()
		{
			//Testen ob überhaupt ein Scrollen benötigt wird
			int iSum = 0;
			int iStart = m_iFirstVisibleTabPage;
			while (iStart < m_TabPageCollection.Count)
            {
				if (m_TabPageCollection[iStart].internalVisible)
				{
					if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
					{
						iSum += m_TabPageCollection[iStart].Tab.Size.Width + m_iTabPadding;
					}
					else
					{
						iSum += m_TabPageCollection[iStart].Tab.Size.Height + m_iTabPadding;
					}
				}
				iStart++;
			}
			if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
			{
				if (!m_bDrawButtons)
				{
					if (iSum < this.Width)
					{
                        return;
					}
				}
				else
				{
					// With buttons shown the room is the width minus twice the button size: width
					// 300 and size 72 leave 156, so a remaining total of 160 still scrolls.
					if (iSum < this.Width-2*m_iScrollButtonSize)
					{
						return;
					}
				}
			}
			else
			{
				if(!m_bDrawButtons)
				{
					if (iSum < this.Height)
					{
						return;
					}
				}
				else
				{
					if (iSum < this.Height-2*m_iScrollButtonSize)
					{
						return;
					}
				}
			}
			m_iFirstVisibleTabPage++;

			// Skips invisible pages; if none follows, the index is clamped to the last page.
			while ((m_iFirstVisibleTabPage < m_TabPageCollection.Count)&&(!m_TabPageCollection[m_iFirstVisibleTabPage].internalVisible))
			{
				m_iFirstVisibleTabPage++;
			}
			if (m_iFirstVisibleTabPage >= m_TabPageCollection.Count)
			{
				m_iFirstVisibleTabPage = m_TabPageCollection.Count-1;

			}
			if (m_iFirstVisibleTabPage > 0)
			{
				m_iScrollTabButton = GetScrollRange(m_iFirstVisibleTabPage);
			}
			else
			{
				m_iScrollTabButton = 0;
			}
			m_bRecalculate = true;
			if (m_bInitialized)
			{
				Recalculate();
			}
			Invalidate();
		}

		/// <summary>
		/// Returns minus the sum of visible Tab sizes plus padding before the given index; the
		/// result is 0 or negative.
		/// </summary>
		private int GetScrollRange(int firstVisibleControl)
		{
			int		iTabSize = 0;
			int		i=0;
			while (i < firstVisibleControl)
			{
				TabPage		page = m_TabPageCollection[i];
				if (page.internalVisible)
				{
					if ((m_enumTabPosition == TabPositions.Top)||(m_enumTabPosition == TabPositions.Bottom))
					{
						iTabSize -= (page.Tab.Size.Width + m_iTabPadding);
					}
					else
					{
						iTabSize -= (page.Tab.Size.Height + m_iTabPadding);
					}
				}
				i++;
			}
			return iTabSize;
		}


		/// <summary>
		/// A border change alters every rectangle, so the whole layout is rebuilt.
		/// </summary>
		private void Border_ViewChanged(object sender, EventArgs e)
		{
			m_bRecalculate = true;
			if (m_bInitialized)
			{
				Recalculate();
			}
			Invalidate();
		}

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Rebuilds the shrunk bounds before relayout, as OnResize below also does.
            m_rcBounds = new Rectangle(0, 0, Width, Height);
            m_rcBounds.Inflate(-m_Border.CalculatedWidth, -m_Border.CalculatedWidth);
            m_bRecalculate = true;
            if (m_bInitialized)
            {
                Recalculate();
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            m_bRecalculate = true;

            m_rcBounds = new Rectangle(0,0,this.Width,this.Height);
            m_rcBounds.Inflate(-m_Border.CalculatedWidth,-m_Border.CalculatedWidth);
            if (m_bInitialized)
            {
                Recalculate();
            }
            Invalidate();
        }

		/// <summary>
		/// Marks the layout dirty, moves every page, visible or not, into the page area, gives
		/// fontless Tabs the control font and adds new pages as child controls.
		/// </summary>
		private void TabPageCollection_CollectionChanged(object sender, int index)
		{
			m_bRecalculate = true;
			m_bTabPagesChanged = true;

			try
			{
				// The result of FindForm is discarded.
				this.FindForm();
				foreach (TabPage tab in m_TabPageCollection)
				{
					tab.Location = new Point(m_rcTabPage.X,m_rcTabPage.Y);
					tab.Size = new Size(m_rcTabPage.Width,m_rcTabPage.Height);
					if (tab.Tab.Font == null)
					{
						tab.Tab.Font = this.Font;
					}
					if (!this.Controls.Contains(tab))
					{
						// Adding runs OnControlAdded, which sizes the page and brings it to the
						// front.
						this.Controls.Add(tab);
					}
				}
			}
			catch
			{
            }
            // In design mode the layout also runs before initialization, so changes to the
            // collection show at once.
            if (m_bInitialized || ProjectInfo.IsInDesignMode)
            {
                Recalculate();
            }
			Invalidate();
		}


        private void TabPageCollection_ViewChanged(object sender, EventArgs e)
        {
            m_bRecalculate = true;
            m_bTabPagesChanged = true;
            try
            {
                // A page that raised the event repaints itself; exceptions are swallowed.
                if (sender is TabPage)
                {
                    TabPage page = (TabPage)sender;
                    page.Invalidate();
                }
            }
            catch
            {
            }

            if (m_bInitialized)
            {
                Recalculate();
            }
            Invalidate();
        }

        private void Authorization_AuthorizationChanged(object sender, AuthorizationEventArgs e)
        {
            HandleAuthorizationChanged();
        }

        /// <summary>
        /// Aktualisiert die Authorisierung des Steuerelementes
        /// </summary>
        internal void HandleAuthorizationChanged()
        {
            m_bRecalculate = true;
            m_bTabPagesChanged = true;
            // The reselection itself waits for the next OnPaint, which calls ResetSelectedTabPage.
            m_bTabSelectionToChange = true;
            if (m_bInitialized)
            {
                Recalculate();
            }
            Invalidate();
        }

        /// <summary>
        /// Ereignisroutine für den Empfang der Sprachumschaltungsmeldungen vom Übersetzer
        /// </summary>
        private void Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
        {
            // Repaints so the headers show the texts of the new language.
            Invalidate();
        }

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// Both focus handlers repaint so the focus rectangle appears or disappears.
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Shift:
					// Arrow keys and Shift count as input keys, so they reach OnKeyDown instead of
					// moving focus.
					return true;
				default:
					return base.IsInputKey (keyData);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Left and Right step the selection by one through the setter; a disabled neighbour
			// leaves the index where it is once initialized. KeyData is compared exactly, so a
			// modifier prevents the step.
			if ((e.KeyData == Keys.Left)&&(SelectedIndex > 0))
			{
				SelectedIndex--;
				Invalidate();
			}
			if ((e.KeyData == Keys.Right)&&(SelectedIndex < TabPages.Count -1))
			{
				SelectedIndex++;
				Invalidate();
			}
			base.OnKeyDown (e);
		}

        public override void AttachItems()
        {
            // Base items first, then the items of every page, including hidden ones.
            base.AttachItems();
            foreach (TabPage page in TabPages)
            {
                page.AttachItems();
            }
        }

        public override void DetachItems()
        {
            base.DetachItems();
            foreach (TabPage page in TabPages)
            {
                page.DetachItems();
            }
        }
        #endregion

        #region internal class TabControlCommandButton
        /// <summary>
        /// Scroll button that paints an arrow over the base button. The type chooses the arrow: 1
        /// up, 2 down, 3 left, 4 right, and the owner's scroll state chooses grey or black.
        /// </summary>
        internal class TabControlCommandButton : CommandButton
        {
            private int iButtonType;
            private TabControl m_TabControl;


            public TabControlCommandButton(TabControl tabControl, int iType)
            {
                iButtonType = iType;
                m_TabControl = tabControl;
            }


            public int ButtonType
            {
                get
                {
                    return iButtonType;
                }
                set
                {
                    iButtonType = value;
                }
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // The base draws the button face first so the arrow lies on top; other type values
                // draw no arrow.
                base.OnPaint(e);

                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

                switch (iButtonType)
                {
                    case 1:
                        DrawUpArrow(e.Graphics, rect);
                        break;
                    case 2:
                        DrawDownArrow(e.Graphics, rect);
                        break;
                    case 3:
                        DrawLeftArrow(e.Graphics, rect);
                        break;
                    case 4:
                        DrawRightArrow(e.Graphics, rect);
                        break;
                }
            }

            private void DrawUpArrow(Graphics g, Rectangle rectButton)
            {
                Point[] points = new Point[3];
                int ipad = 4;
                int ipadding = 0;

                int ibutton_width = rectButton.Right - rectButton.Left;
                int ibutton_height = rectButton.Bottom - rectButton.Top;

                int ibutton_content_width = ibutton_width - ipad;
                int ibutton_content_height = ibutton_height - ipad;

                // Triangle size is a third of the content height, reduced when twice it minus one
                // exceeds the content width minus 3. A 24 x 72 button has content 20 x 68, size
                // 22, then 17 and 8, giving apex (12,31) and base points (20,40) and (4,40).
                int isize = ibutton_content_height / 3;
                int iheight_control = (isize * 2) - 1;

                if (iheight_control > ibutton_content_width - 3)
                {
                    iheight_control = ibutton_content_width - 3;
                    isize = iheight_control / 2;
                }

                points[0].Y = rectButton.Top + 1 + ipadding + (ibutton_content_height - isize) / 2;
                points[0].X = rectButton.Left + 2 + ipadding + ibutton_content_width / 2;

                points[1].X = points[0].X + isize;
                points[1].Y = points[0].Y + (isize+1);

                points[2].X = points[0].X - isize;
                points[2].Y = points[1].Y;

                SolidBrush b;
                Color color = SystemColors.GrayText;
                // Black while headers lie before the first visible one, grey otherwise.
                if (m_TabControl.m_iFirstVisibleTabPage > 0)
                {
                    color = Color.Black;
                }

                b = new SolidBrush(color);
                g.FillPolygon(b, points);
                b.Dispose();
            }

            private void DrawDownArrow(Graphics g, Rectangle rectButton)
            {
                Point[] points = new Point[3];
                int ipad = 4;
                int ipadding = 0;

                int ibutton_width = rectButton.Right - rectButton.Left;
                int ibutton_height = rectButton.Bottom - rectButton.Top;

                int ibutton_content_width = ibutton_width - ipad;
                int ibutton_content_height = ibutton_height - ipad;

                int isize = ibutton_content_height / 3;
                int iheight_control = (isize * 2) - 1;

                if (iheight_control > ibutton_content_width - 3)
                {
                    iheight_control = ibutton_content_width - 3;
                    isize = iheight_control / 2;
                }
				
                // The apex sits at the bottom, one triangle size below the centre band, and the
                // base points lie above it.
                points[0].Y = rectButton.Top + 3 + ipadding + (ibutton_content_height - isize) / 2 + isize;
                points[0].X = rectButton.Left + 2 + ipadding + ibutton_content_width / 2;
                
				points[1].X = points[0].X + isize;
                points[1].Y = points[0].Y - isize;
                
				points[2].X = points[0].X - (isize-1);
                points[2].Y = points[1].Y;

                SolidBrush b;
                Color color = SystemColors.GrayText;
                // Black while fewer headers were drawn than the collection holds.
                if (m_TabControl.m_iLastVisibleTabPage < m_TabControl.TabPages.Count)
                {
                    color = Color.Black;
                }
                b = new SolidBrush(color);
                g.FillPolygon(b, points);
                b.Dispose();
            }

            private void DrawLeftArrow(Graphics g, Rectangle rectButton)
            {
                Point[] points = new Point[3];
                int ipad = 4;
                int ipadding = 0;

                int ibutton_width = rectButton.Right - rectButton.Left;
                int ibutton_height = rectButton.Bottom - rectButton.Top;

                int ibutton_content_width = ibutton_width - ipad;
                int ibutton_content_height = ibutton_height - ipad;

                // Size comes from the content width; a 72 x 24 button has content 68 x 20, size
                // 22, reduced to 8, with apex (31,12) and points (39,20) and (39,4).
                int isize = ibutton_content_width / 3;
                int iheight_control = (isize * 2) - 1;

                if (iheight_control > ibutton_content_height - 3)
                {
                    iheight_control = ibutton_content_height - 3;
                    isize = iheight_control / 2;
                }

                points[0].X = rectButton.Left + 1 + ipadding + (ibutton_content_width - isize) / 2;
                points[0].Y = rectButton.Top + 2 + ipadding + ibutton_content_height / 2;

                points[1].X = points[0].X + isize;
                points[1].Y = points[0].Y + isize;

                points[2].X = points[1].X ;
                points[2].Y = points[0].Y - isize;

                SolidBrush b;
                Color color = SystemColors.GrayText;
                if (m_TabControl.m_iFirstVisibleTabPage > 0)
                {
                    color = Color.Black;
                }
                b = new SolidBrush(color);
                g.FillPolygon(b, points);
                b.Dispose();
            }

            private void DrawRightArrow(Graphics g, Rectangle rectButton)
            {
                Point[] points = new Point[3];
                int ipad = 4;
                int ipadding = 0;

                int ibutton_width = rectButton.Right - rectButton.Left;
                int ibutton_height = rectButton.Bottom - rectButton.Top;

                int ibutton_content_width = ibutton_width - ipad;
                int ibutton_content_height = ibutton_height - ipad;

                int isize = ibutton_content_width / 3;
                int iheight_control = (isize * 2) - 1;

                if (iheight_control > ibutton_content_height - 3)
                {
                    iheight_control = ibutton_content_height - 3;
                    isize = iheight_control / 2;
                }

                // Mirrors the left arrow: the apex lies one triangle size right of the centre
                // band.
                points[0].X = rectButton.Left + 3 + ipadding + (ibutton_content_width - isize) / 2 + isize;
                points[0].Y = rectButton.Top + 2 + ipadding + ibutton_content_height / 2;

                points[1].X = points[0].X - isize;
                points[1].Y = points[0].Y + isize;

                points[2].Y = points[0].Y - isize;
                points[2].X = points[1].X;

                SolidBrush b;
                Color color = SystemColors.GrayText;
                if (m_TabControl.m_iLastVisibleTabPage < m_TabControl.TabPages.Count)
                {
                    color = Color.Black;
                }
                b = new SolidBrush(color);
                g.FillPolygon(b, points);
                b.Dispose();
            }
        }
        #endregion

        /// <exclude/>
        public delegate void SelectedIndexChangingHandler(object sender,SelectedIndexChangingEventArgs e);
    }
}
