/*
 * A self-drawn list control that keeps its rows in an internal List object and draws them in
 * OnPaint, with its own vertical and horizontal ScrollBar children. It also ties the selection to
 * a process value held in a StateItem. In Manual mode rows come from AddItem or InsertItem, and
 * the process value carries the selected index. In Automatic mode AddNewIndexTextList fills the
 * rows from the state texts 0..Range, and the process value carries the selected row's State.
 * Mouse and key handlers change the list's selection, SetVWItemManualAndSelctionModeOne writes the
 * process value, and OnSelectedIndexChanged updates the text and raises SelectedIndexChanged.
 * Values coming back from the process variable arrive in OnChange, and m_bReDraw tells OnPaint
 * when to recompute the first shown row.
 */
namespace MelveLor.Forms 
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.CodeDom.Compiler;
	using MelveLor.Forms.Internals;
	using MelveLor.Internals.DataAccess;
	using MelveLor.LanguageSwitching;
	using MelveLor.DataAccess;
	using MelveLor.Project;
	
	/// <summary>
	/// Darstellung von RaldeRen-Listenelementen
	/// </summary>
	[DefaultEvent("SelectedIndexChanged")]
	[Designer("MelveLor.Forms.Design.ListBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [Description("Steuerelement, das ein Listenfeld darstellt")]
	public class ListBox : ControlBase
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Area inside the border, rebuilt on every paint and narrowed by the vertical bar's width;
		/// the mouse handlers ignore presses whose X is at or beyond its Width, which is the scroll
		/// bar region.
		/// </summary>
		private Rectangle rcBounds;
		/// <summary>
		/// Rubber-band rectangle of a multi-selection drag: its origin is set on MouseDown, its
		/// size on MouseMove (negative when dragging up or left), and it is cleared on MouseUp.
		/// </summary>
		private Rectangle rcSelect;
		/// <summary>
		/// True only while a multi-selection drag is in progress; in single-select mode MouseDown
		/// handles the click at once and leaves this false.
		/// </summary>
		private bool m_bMouseDown;
		private bool m_bScrollAlwaysVisible;
		private bool m_bHorizontalScrollBar;
		/// <summary>
		/// Read by SetBoundsCore and, when the control sits in a ComboListForm, by OnPaint to
		/// resize the drop-down.
		/// </summary>
		private bool m_bIntegralHeight; // When true, list will be resized to avoid partial items
		/// <summary>
		/// Index of the first shown row, derived from the 1-based vertical scroll value; reset to 0
		/// when the item collection is cleared.
		/// </summary>
		private int m_iActualVScrollBarPosition;
		/// <summary>
		/// Number of rows returned by SetFirstShownItemIndex; the Down key uses it to scroll a
		/// hidden selection into view as the last visible row.
		/// </summary>
		private int m_VisibleItems;
		/// <summary>
		/// Set around some writes to the process value so OnChange returns early instead of
		/// reselecting from the value it just received.
		/// </summary>
		private bool m_bInternalChange;
		/// <summary>
		/// When true, OnSelectedIndexChanged still raises SelectedIndexChanged for a repeated
		/// single-select index (see ComboboUsage).
		/// </summary>
		internal bool m_bComboBoxUsage;

		/// <summary>
		/// Statuswertänderung
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert")]
		public event DataAccess.StateChangeHandler Change;
		
		/// <summary>
		/// Statusbitänderung
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert")]
		public event DataAccess.BitChangeHandler BitChange;

		private ControlBorder m_Border   = new ControlBorder();    // Umrandung des Listenfeldes
		/// <summary>
		/// Last index reported by OnSelectedIndexChanged, used to suppress repeated notifications;
		/// -2 matches no real selection index, and Clear, RemoveAll and AddNewIndexTextList reset
		/// it to -1.
		/// </summary>
		private int m_iLastIndex = -2;
		private int[] m_iLastIndices = new int[1];

		/// <summary>
		/// Elemente
		/// </summary>
		private List m_List = new List();

		/// <summary>
		/// vertikale Bildlaufleiste
		/// </summary>
		private ScrollBar m_VScroll = new ScrollBar();
	
		/// <summary>
		/// horizontale Bildlaufleiste
		/// </summary>
		private ScrollBar m_HScroll = new ScrollBar();

		/// <summary>
		/// Source of the state texts in Automatic mode; TextGroup, TextPrefix and TextType read and
		/// write its settings.
		/// </summary>
		private LocalizedStateText m_StateText = new LocalizedStateText();   // Zustandstextumschaltung
		/// <summary>
		/// Only its LanguageChange event is used; it forces the state texts to reload in the new
		/// language.
		/// </summary>
		private Localization m_Localization = new Localization();

		/// <summary>
		/// Textumschaltung
		/// </summary>
		protected LocalizedStateText m_Text = new LocalizedStateText();

		/// <summary>
		/// Schriftartumschaltung
		/// </summary>
		protected LocalizedFont m_LocalizedFont = new LocalizedFont();

		/// <summary>
		/// definiert, ob eine Neuberechnung der ListView notwendig ist.
		/// </summary>
		private bool m_bReDraw = true;

		/// <summary>
		/// Position, an der MouseUp-Event auftrat 
		/// </summary>
		private Point pMouseUp = new Point(0, 0);

		/// <summary>
		/// Position, an der MouseDown-Event auftrat 
		/// </summary>
		private Point pMouseDown = new Point(0, 0);

		/// <summary>
		/// Steuerelement sortiert sich selbständig
		/// </summary>
		private SortModes m_enumSortDirection = SortModes.None;

		/// <summary>
		/// Vordergrundfarbe der markierten Zeile
		/// </summary>
		private Color m_clrForeColorSelected = SystemColors.HighlightText;

		/// <summary>
		/// Hintergrundfarbe der markierten Zeile
		/// </summary>
		private Color m_clrBackColorSelected = SystemColors.Highlight;

		/// <summary>
		/// Modus des Steuerelementes
		/// </summary>
		private ListBoxModes m_enumMode = ListBoxModes.Manual;

		/// <summary>
		/// Richtung des Cursors
		/// </summary>
		private int m_iDecrease = -1;
		/// <summary>
		/// Step added to SelectedIndex or to the scroll value by the Down key, paired with
		/// m_iDecrease for the Up key.
		/// </summary>
		private int m_iIncrease = 1;

		/// <summary>
		/// Prozesswert
		/// </summary>
		private StateItem m_Item = new StateItem();

		/// <summary>
		/// vormals benutzte Textgruppe
		/// </summary>
		private string saveLastGroup = "";
		/// <summary>
		/// Stored together with saveLastGroup after each rebuild of the text list; clearing both
		/// forces the next AddNewIndexTextList to reload.
		/// </summary>
		private string saveLastTextPrefix = "";

		/// <summary>
		/// Passed to m_List.DrawList on every paint.
		/// </summary>
		private bool _multiLine = true;

		/// <summary>
		/// neue Eigenschaften des Scrollbars (Höhe, Style, usw.)
		/// </summary>
		private ScrollBarProperties m_HScrollBarProperties = new ScrollBarProperties();

		/// <summary>
		/// neue Eigenschaften des Scrollbars (Höhe, Style, usw.)
		/// </summary>
		private ScrollBarProperties m_VScrollBarProperties = new ScrollBarProperties();

		/// <summary>
		/// Steuert Aktualisierung des Steuerelementes
		/// </summary>
		private bool m_bUpdate = true;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public ListBox()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// The control paints everything itself in OnPaint through a back buffer, and
			// ResizeRedraw repaints the whole area after each size change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// The list measures and draws with its own font reference, which OnFontChanged and the
			// Font setter keep in step with the control.
			m_List.Font = Font;
			// Item additions and removals mark the layout dirty and recompute the vertical scroll
			// range (ItemCollectionChanged).
			m_List.ItemCollectionChanged +=new ListItemCollectionChangedHandler(ItemCollectionChanged);
			// A cleared collection resets the stored text source and the scroll position
			// (List_ItemCollectionCleared).
			m_List.ItemCollectionCleared += new EventHandler(List_ItemCollectionCleared);
		
			// default properties
			Controls.Add(m_VScroll);
			// Both scroll bars are child controls that OnPaint positions over the list area.
			Controls.Add(m_HScroll);

			// Only the vertical bar's property object is watched; each change is copied onto the
			// horizontal bar's properties so both bars look the same.
			m_VScrollBarProperties.m_ScrollBar = m_VScroll;
			m_VScrollBarProperties.ScrollBarPropertyChanged +=new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);

			m_HScrollBarProperties.m_ScrollBar = m_HScroll;

			// EndInit is called on both bars before their events and types are set.
			m_VScroll.EndInit();
			m_HScroll.EndInit();
		
			m_VScroll.ValueChanged +=new EventHandler(VScroll_ValueChanged);
			// The vertical bar starts hidden unless ScrollAlwaysVisible; OnPaint later shows it
			// whenever rows overflow.
			m_VScroll.Visible = m_bScrollAlwaysVisible;
			// One arrow step moves by one row, because the vertical scroll value counts rows.
			m_VScroll.SmallChange = 1;
			m_VScroll.Type = ScrollBarTypes.VScrollBar;

			m_HScroll.ValueChanged +=new EventHandler(HScroll_ValueChanged);
			m_HScroll.Type = ScrollBarTypes.HScrollBar;

			MouseDown +=new MouseEventHandler(ListBox_MouseDown);
			MouseUp +=new MouseEventHandler(ListBox_MouseUp);
			MouseMove +=new MouseEventHandler(ListBox_MouseMove);

			// The overridden setters also push these colours into the list items.
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;

			m_Border.ViewChanged +=new EventHandler(OnViewChangedBorder);
			// Tells the border object which control type it belongs to.
			m_Border._parent = ControlBorder.RaldeRenControlType.ListBox;
			m_StateText.UseTextOn = false;
			
	        m_Localization.LanguageChange+=new LanguageChangeHandler(m_Localization_LanguageChange);
			
			rcSelect = new Rectangle (0,0,0,0);
			// Sets the scroll bar width to 20, the same value ScrollBarSize declares as its
			// default.
			this.ScrollBarProperties.Width = 20;
		}

		/// <summary>
		/// Freigabe aller verwendeten Ressourcen
		/// </summary>
		/// <param name="disposing">TRUE, wenn verwaltete Ressourcen gelöscht werden sollen.</param>
		protected override void Dispose( bool disposing )
		{
			// Unhooks and disposes the process value first, so no more Change or BitChange
			// notifications reach this control during teardown.
			DisposeItem();
			// Each handler subscribed in the constructor is removed here; removing a delegate that
			// equals the subscribed one detaches it.
			m_VScrollBarProperties.ScrollBarPropertyChanged -= new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
			m_Border.ViewChanged -= new EventHandler(OnViewChangedBorder);
			m_VScroll.ValueChanged -=new EventHandler(VScroll_ValueChanged);
			m_HScroll.ValueChanged -=new EventHandler(HScroll_ValueChanged);

			MouseDown -= new MouseEventHandler(ListBox_MouseDown);
			MouseUp -= new MouseEventHandler(ListBox_MouseUp);
			MouseMove -= new MouseEventHandler(ListBox_MouseMove);
			m_List.ItemCollectionChanged -= new ListItemCollectionChangedHandler(ItemCollectionChanged);
			m_Localization.LanguageChange -= new LanguageChangeHandler(m_Localization_LanguageChange);
			
			// Event unhooking and disposal of the text, localization and process-value objects run
			// whether or not disposing is true; only the designer container depends on the flag.
			m_List.Items.Clear();
			m_Localization.Dispose();
			m_StateText.Dispose();
			m_Text.Dispose();
			m_Item.Dispose();

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// BeginInit notification
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// EndInit notification
		/// </summary>
		protected override void OnEndInit()
		{
			// Runs only while m_bInitialized is false, so a second EndInit does not reattach the
			// process value or rebuild the list.
			if (m_bInitialized == false)
			{ 
				base.OnEndInit();
                // Attaches the process value now that all designer properties are set.
                AttachItemLogic();
				// In Automatic mode the rows are built here, because the TextGroup, TextPrefix and
				// TextType setters skip the rebuild while loading.
				if (m_enumMode == ListBoxModes.Automatic)
					AddNewIndexTextList();
	
				m_bReDraw=true;

				// Starts at the top row after loading.
				m_VisibleItems = m_List.SetFirstShownItemIndex(0);
				// Applies the control's colours to the items the designer loaded, which may have
				// been created before the colours were set.
				m_List.SetItemBackColor(this.BackColor);
				m_List.SetItemForeColor(this.ForeColor);
				m_List.SetItemBackColorSelected(this.BackColorSelected);
				m_List.SetItemForeColorSelected(this.ForeColorSelected);
				m_List.SetSelected(m_List.SelectedIndex, true); // to recalculate item height in list class
			}
		}

        /// <summary>
        /// Decides whether to attach the process value at EndInit. If the hosting form implements
        /// IVariableActivator, it attaches only when the form activates variables on load or is
        /// already visible. Without such a form, or with no form at all, it attaches right away.
        /// </summary>
        private void AttachItemLogic()
        {
            Form frm = FindForm();
            if (frm != null && frm is IVariableActivator) // frm can be null during design mode
            {
                if (((IVariableActivator)frm).VariableActivationMode == VariableActivationMode.ActivateOnLoad || frm.Visible)
                {
                    AttachItem();
                }
            }
            else
            {
                AttachItem();
            }
        
       }

		/// <summary>
		/// Zeichnen eines Listenfeldes
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Lays out the scroll bars, recomputes the shown rows when m_bReDraw is set, draws the
			// rows and any drag rectangle, and finally redraws the border over the scroll bar
			// edges when the horizontal bar is shown.
			Graphics g = null;
			
			g = pe.Graphics;

			rcBounds = new Rectangle(0, 0, Width, Height);

			// DrawBorder shrinks rcBounds by reference to the area inside the border.
			m_Border.DrawBorder(g, ref rcBounds);

			// Copy of the inner area before it is narrowed, used to place the horizontal bar and
			// to redraw the border at the end.
			Rectangle rcBorder = rcBounds; // Umrandung zeichnen für HScroll
	
			// Unless ScrollAlwaysVisible is set, the vertical bar is shown exactly when some rows
			// do not fit.
			if (m_bScrollAlwaysVisible == false)
			{
				m_VScroll.Visible = m_List.ListBoxHasInvisibleItems();
			}

			if(m_VScroll.Visible ==true)
			{
				// Falls back to a width of 20 if the configured width is zero or negative.
				if(ScrollBarSize <=0)
				{
					ScrollBarSize = 20;
				}

				m_VScroll.Top = rcBounds.Y;

				// Inside a drop-down, the host form's height is set here as well.
				if((this.Parent) is ComboListForm)
				{
					ComboListForm comboList = (ComboListForm) this.Parent;
					if (m_bIntegralHeight)
					{
						int realHeight	= 0; 
						// Example with ItemHeight 20 and CalculatedWidth 2: an inner height of 115
						// gives 5 whole rows and realHeight 100+8=108. That is less than 115, so
						// the drop-down shrinks to 108 and, without a horizontal bar, the vertical
						// bar becomes 108-4=104 high.
						int integralHeight =  rcBounds.Height / this.ItemHeight;
						realHeight = integralHeight * this.ItemHeight + this.Border.CalculatedWidth*4; // Entspricht die neue Size der ListBox nun der gewünschten, wird eine ScrollBar angezeigt
						if (realHeight < rcBounds.Height)
						{
							if(this.m_bHorizontalScrollBar || m_HScroll.Visible == true)
							{
								m_VScroll.Height = realHeight - this.ScrollBarSize - this.m_Border.CalculatedWidth*2;
							}
							else
							{
								m_VScroll.Height = realHeight - this.m_Border.CalculatedWidth*2;
							}
							// The host form is shrunk to whole rows plus border allowance.
							comboList.Height = realHeight;
						}
						else
						{
							if(this.m_bHorizontalScrollBar || m_HScroll.Visible == true)
							{
								m_VScroll.Height = rcBounds.Height - ScrollBarSize;
							}
							else
							{
								m_VScroll.Height = rcBounds.Height;
							}
							// When no shrinking happens, the host keeps the inner height plus two
							// border widths.
							comboList.Height = rcBounds.Height + this.m_Border.CalculatedWidth*2;
						}
					}
					else
					{
						if(this.m_bHorizontalScrollBar || m_HScroll.Visible == true)
						{
							m_VScroll.Height = rcBounds.Height - ScrollBarSize;
						}
						else
						{
							m_VScroll.Height = rcBounds.Height;
						}
						comboList.Height = rcBounds.Height + this.m_Border.CalculatedWidth*2;
					}
				}
				else
				{
					// Outside a drop-down, the vertical bar leaves room for the horizontal bar at
					// the bottom when that bar is shown.
					if(m_bHorizontalScrollBar || m_HScroll.Visible == true)
					{
						m_VScroll.Height = rcBounds.Height - ScrollBarSize;
					}
					else
					{
						m_VScroll.Height = rcBounds.Height;
					}
				}
				// Places the bar against the right inner edge, offset by the border width.
				m_VScroll.Left = rcBounds.Width - m_VScroll.Width + m_Border.CalculatedWidth;
				m_VScroll.Minimum = 0;

				// Range and page size are recomputed before rcBounds is narrowed, because
				// RecalculateVerticalScrollBar works from the control's full Height.
				RecalculateVerticalScrollBar();							
				// From here on, the row area and the mouse hit test exclude the vertical bar.
				rcBounds.Width = rcBounds.Width - m_VScroll.Width;						
			}

			if(m_bHorizontalScrollBar == true)
			{
				// The horizontal bar spans the row area and sits at the bottom inside the border.
				m_HScroll.Width = rcBounds.Width-this.m_Border.CalculatedWidth+1;
				m_HScroll.Top = rcBorder.Height - m_HScroll.Height+ this.m_Border.CalculatedWidth;
				m_HScroll.Left = rcBounds.X;
				m_HScroll.Visible = true;
				// Lowers the vertical page step by one row, but never below 1, on each paint with
				// the horizontal bar shown.
				if(m_VScroll.LargeChange >1)
				{
					m_VScroll.LargeChange = m_VScroll.LargeChange-1;
				}
				// Horizontal scrolling always uses left-aligned text, whatever TextAlign was set
				// to.
				m_List.TextAlignment = HorizontalAlignment.Left;

				// The row area is widened to the longest text so the rows draw in full, and the
				// horizontal offset below then shifts them.
				int longestElement = m_List.GetLongestTextElement(g);

				if(rcBounds.Width < longestElement)
				{
					rcBounds.Width = longestElement;
				}

				if (m_VScroll.Visible == true)
				{
					// Page step is the visible width, less the vertical bar when shown and less
					// the bar height.
					m_HScroll.LargeChange = rcBorder.Width-m_VScroll.Width-m_HScroll.Height;
				}
				else
				{
					m_HScroll.LargeChange = rcBorder.Width-m_HScroll.Height;
				}
				m_HScroll.SmallChange = 1;
				m_HScroll.Minimum = 0;

				if (longestElement <= rcBounds.Width)
				{
					// The scroll maximum is derived from the widened row width, less the vertical
					// bar and border.
					m_HScroll.Maximum = rcBounds.Width-m_VScroll.Width-this.m_Border.CalculatedWidth;
				}
				else
				{
					m_HScroll.Maximum = rcBounds.Width;
				}				
			}
			else
			{
				m_HScroll.Visible = false;
			}

			// Set by scrolling, resizing, border, item height and collection changes; the first
			// shown row is recomputed only then.
			if(m_bReDraw)
			{
				if(m_HScroll.Value > 0)
				{
					// Horizontal scrolling moves the row area left: a scroll value of 30 starts
					// the rows at X = -30.
					rcBounds.X -= m_HScroll.Value;
				}
				m_List.ListRect = rcBounds;

				// When all rows fit, the view snaps back to the first row so no stale scroll
				// offset remains.
				if (m_List.GetFullItemListHeigth() <= rcBounds.Height)
				{
					m_VisibleItems = m_List.SetFirstShownItemIndex(0);
				}
				else
				{
					m_VisibleItems = m_List.SetFirstShownItemIndex(m_iActualVScrollBarPosition);
				}

				m_bReDraw = false;
			}

			// Between BeginUpdate and EndUpdate the rows are not drawn.
			if(m_bUpdate == true)
			{
				m_List.DrawList(g,_multiLine);

				if(m_bMouseDown == true)
				{
					DrawSelection(g);
				}
			}

			if(m_bHorizontalScrollBar == true)
			{
				// Fills the corner to the right of the horizontal bar with the control colour.
				SolidBrush solidBrush = new SolidBrush(SystemColors.Control);

				g.FillRectangle(solidBrush, this.m_HScroll.Right, this.m_HScroll.Top, rcBorder.Width-this.m_HScroll.Right + 2,this.m_HScroll.Bottom-this.m_HScroll.Top+1);
				solidBrush.Dispose();
				// Inflating by the border width restores the outer rectangle, so the border is
				// drawn again around and over the scroll bars.
				rcBorder.Inflate(this.m_Border.CalculatedWidth,this.m_Border.CalculatedWidth);
				this.m_Border.DrawBorder(g, ref rcBorder);
			}

			// In the designer an empty list shows its control name so it stays visible.
			if (DesignMode)
			{
				if (m_List.Items.Count == 0)
				{
					g.DrawString(this.Name, Font, new SolidBrush(ForeColor), 5, 5);
				}
			}
			base.OnPaint (pe);
		}

		/// <summary>
		/// Zeichnet die Markierung
		/// </summary>
		/// <param name="g"></param>
		private void DrawSelection (Graphics g)
		{
			// Draws the drag rectangle as a one-pixel black outline while a multi-selection drag
			// is active.
			SolidBrush solidBrush = new SolidBrush(Color.Black);
			Pen pen = new Pen(solidBrush, 1);

			g.DrawRectangle(pen, rcSelect.X, rcSelect.Y, rcSelect.Width, rcSelect.Height);

			solidBrush.Dispose();
			pen.Dispose();
		}


		/// <summary>
		/// Hinzufügen von Items in den Listenwertevektor
		/// </summary>
		/// <param name="item"></param>
		public bool AddItem(Object item)
		{
			// In Automatic mode the rows come only from the state texts, so manual additions are
			// refused with false.
			if(m_enumMode == ListBoxModes.Automatic)
				return false;

			// New items copy the control's current colours and the collection's row height; a null
			// item throws a NullReferenceException at ToString.
			ListItem listItem = new ListItem();
			listItem.ForeColor = ForeColor;
			listItem.BackColor = BackColor;
			listItem.ForeColorSelected = ForeColorSelected;
			listItem.BackColorSelected = BackColorSelected;
			listItem.ItemHeight = m_List.Items.ItemHeight;
			listItem.Value = item.ToString();
			m_List.Items.Add(listItem);

			Invalidate();
            return true;
		}

		/// <summary>
		/// Hinzufügen von Items in den Listenwertevektor
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		public bool InsertItem(int index, object item)
		{
			if(m_enumMode == ListBoxModes.Automatic) 
				return false;

    		// Negative indexes are refused; the upper bound is left to the collection's Insert.
    		if(index < 0)
				return false;

			ListItem listItem = new ListItem();
			listItem.ForeColor = ForeColor;
			listItem.BackColor = BackColor;
			listItem.ForeColorSelected = ForeColorSelected;
			listItem.BackColorSelected = BackColorSelected;
			listItem.ItemHeight = m_List.Items.ItemHeight;
			listItem.Value = item.ToString();
			m_List.Items.Insert(index, listItem);

			Invalidate();
            return true;
		}

		/// <summary>
		/// selektierten Eintrag löschen
		/// </summary>
		public void DeleteSelection()
		{
			// Removes every selected row in one step and repaints.
			m_List.RemoveAllSelected();
			Invalidate();
		}

		/// <summary>
		/// Ereignis, wenn linke Maustaste gedrückt wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListBox_MouseDown(object sender, MouseEventArgs e)
		{
		    // Takes focus so the arrow and Return keys reach OnKeyDown.
		    Focus();
			
			// Presses on the vertical scroll bar strip are ignored.
			if (e.X >= rcBounds.Width)
				return;

            // In single-select mode the press alone is the click: start and end points are equal,
            // so ProcessMouseClick takes its single-item path at once.
            if (m_List.SelectionMode == SelectionModes.One)
            {
                pMouseDown.X = e.X;
                pMouseDown.Y = e.Y;

                pMouseUp.X = e.X;
                pMouseUp.Y = e.Y;

                ProcessMouseClick();
                m_bMouseDown = false;
                Invalidate();
            }
            else
            {
                // In multi-select mode a drag starts here; MouseMove grows rcSelect and MouseUp
                // evaluates it.
                m_bMouseDown = true;
                pMouseDown.X = e.X;
                pMouseDown.Y = e.Y;

                pMouseUp.X = e.X;
                pMouseUp.Y = e.Y;


                rcSelect.X = e.X;
                rcSelect.Y = e.Y;
                rcSelect.Height = 0;
                rcSelect.Width = 0;
            }
		}

		/// <summary>
		/// Ereignis, wenn linke Maustaste losgelassen wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.X >= rcBounds.Width)
				return;

			// Only a drag begun in multi-select mode is evaluated here; single-select presses were
			// already handled on MouseDown.
			if (m_bMouseDown == false)
				return;

			// If the pointer did not move, the end point equals the start and the release counts
			// as a single click.
			pMouseUp.X = e.X;
			pMouseUp.Y = e.Y;
			m_bMouseDown = false;

			// Auswertung
			ProcessMouseClick();
			
			// zurücksetzen der Werte
			pMouseDown.X = 0;
			pMouseDown.Y = 0;
			pMouseUp.X = 0;
			pMouseUp.Y = 0;

			rcSelect.X = 0;
			rcSelect.Y = 0;
			rcSelect.Height = 0;
			rcSelect.Width = 0;
			Invalidate();
		}

		/// <summary>
		/// Anzeige der Markierung
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bMouseDown == false)
				return;

			// Width and height are measured from the drag origin and turn negative when dragging
			// up or left.
			rcSelect.Height = e.Y - rcSelect.Y;
			rcSelect.Width = e.X - rcSelect.X;
			Invalidate();
		}

		/// <summary>
		/// Markierung bzw. Selektion eines oder mehrerer Items
		/// </summary>
		private void ProcessMouseClick()
		{
			// Equal points mean a click; different points mean a drag over a range of rows.
			if (pMouseDown == pMouseUp) // nur eine Selektion
			{
				if (m_enumMode == ListBoxModes.Automatic) //Wenn stateList
				{
					// In Automatic mode the clicked row's State, not its index, goes to the
					// process value; SelectedIndexChanged is raised before that write.
					int isClick = m_List.SelectSingleItemByPosition(pMouseDown, true );

					OnSelectedIndexChanged(isClick);

					if (m_Item == null)
						return;
					// Guards the write so the echoed Change notification does not reselect.
					m_bInternalChange = true;
					
					if (isClick >= 0 && isClick <= m_List.Items.Count)
					{
						m_Item.EditableState = m_List.Items[isClick].State;
					}

					m_bInternalChange = false;
				}
				else //Wenn itemList
				{
					// Results greater than -2, including -1, are reported and written to the
					// process value as an index.
					int isClick = m_List.SelectSingleItemByPosition(pMouseDown, false);

					if (isClick > -2)
					{
							OnSelectedIndexChanged(isClick);

						SetVWItemManualAndSelctionModeOne(isClick);
					}
				}
			}
			else // Multiselection			
			{
				// Selects the rows covered by the drag and reports the result when it is greater
				// than -2.
				int isClick = m_List.SelectMultiItemsByPosition(pMouseDown, pMouseUp);

				if(isClick> -2)
				{
						OnSelectedIndexChanged(isClick);
				}
				
			}
			Invalidate();
		}

		/// <summary>
		/// behandelt das Bewegen des Bildlaufbalkens
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VScroll_ValueChanged(object sender, EventArgs e)
		{
			// The vertical scroll value is 1-based: value 5 shows row 4 first. ScrollToIndex and
			// FindAndSelectValue set index+1 to match.
			m_iActualVScrollBarPosition = m_VScroll.Value-1;
			m_VisibleItems = m_List.SetFirstShownItemIndex(m_iActualVScrollBarPosition);
			m_bReDraw=true;
			Invalidate();
		}

		/// <summary>
		/// behandelt das Bewegen des Bildlaufbalkens
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HScroll_ValueChanged(object sender, EventArgs e)
		{
			// The horizontal offset is applied in OnPaint from m_HScroll.Value; this handler only
			// requests a fresh layout.
			m_bReDraw=true;
			Invalidate();
		}

		/// <summary>
		/// Neuberechnung der vertikalen ScrollBar
		/// </summary>
		private void RecalculateVerticalScrollBar()
		{
			// The scroll range counts rows.
			m_VScroll.Maximum = m_List.Items.Count;

			// With Height 100 and ItemHeight 20, five rows fit: 4 rows disable the bar with a page
			// step of 1, and 8 rows enable it.
			if (m_VScroll.Maximum<this.Height/this.ItemHeight)
			{
				m_VScroll.LargeChange = 1;
				m_VScroll.Enabled =false;
				return;
			}
			else
			{
				if (!m_VScroll.Enabled)
				{
					m_VScroll.Enabled = true;
				}
			}
			if (m_Border.CalculatedWidth < 2)
				m_VScroll.LargeChange = this.Height/(this.ItemHeight+2);
			// The page step ends as the number of whole rows fitting the control height, for
			// example 100/20 = 5.
			m_VScroll.LargeChange = this.Height/this.ItemHeight;

		}

        /// <summary>
        /// Declares Return, Escape and the arrow keys as input keys so they reach OnKeyDown instead
        /// of being used for dialog navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return :
                case Keys.Escape :
                case Keys.Left :
                case Keys.Up :
                case Keys.Right :
                case Keys.Down :
                    return true;
                default :
                    return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Raised on Return when the list sits in a ComboListForm, so the drop-down can close.
        /// </summary>
        internal event EventHandler CloseComboListForm;
        
        /// <summary>
		/// behandeln von Tastaturereignissen
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs  e)
		{	
			switch (e.KeyData) 
			{
				case Keys.Return :
                    // Inside a drop-down, Return only asks the host to close; the selection was
                    // already applied by the click or arrow keys.
                    if(this.Parent is MelveLor.Forms.Internals.ComboListForm)
                    {
                        if(this.CloseComboListForm != null)
                        {
                            this.CloseComboListForm(this, new EventArgs());
                        }
                        return;
                    }
					// Return commits the current single selection to the process value.
					int isClick = m_List.SelectedIndex;

					if (m_List.SelectionMode == SelectionModes.One && isClick > -2 && isClick < m_List.Items.Count)
					{
						m_List.SetSelected(isClick, true);

						if (m_enumMode == ListBoxModes.Automatic)
						{
							m_bInternalChange = true;

							if (isClick >= 0 && isClick <= m_List.Items.Count)
							{
								if (Mode == ListBoxModes.Automatic)
								{
									// In Automatic mode the selected row's State is written under
									// m_bInternalChange, and SelectedIndexChanged is not raised on
									// this path.
									m_Item.EditableState = m_List.Items[isClick].State;
								}
								else
								{
									SetVWItemManualAndSelctionModeOne(isClick);
								}
							}

							m_bInternalChange = false;
						}
						else
						{
							// In Manual mode the index is written and then reported.
							SetVWItemManualAndSelctionModeOne(isClick);
							OnSelectedIndexChanged (isClick);
						}
					}
					break;
				
				case Keys.Up :
					int saveSelectedIndex = m_List.SelectedIndex;

					// Moves up only in single-select mode with a row above; otherwise the view
					// just scrolls up one row.
					if(m_List.SelectionMode == SelectionModes.One && m_List.SelectedIndex > 0)
					{
						m_List.SelectedIndex = m_List.SelectedIndex +(int) m_iDecrease;

						if(m_List.SelectedIndex > -1)
						{
							if(!m_List.Items[m_List.SelectedIndex].Visible)
							{
								// Scrolls so the selection becomes the top row: with 10 rows and
								// index 3 the value is 10-6=4, which shows row 3 first.
								this.m_VScroll.Value = this.m_VScroll.Maximum-(m_List.Items.Count-m_List.SelectedIndex-1);
							}
						}
					}
					else
					{
						this.m_VScroll.Value = this.m_VScroll.Value+(int) m_iDecrease;
					}

					int index = m_List.SelectedIndex;
					
					// Reports only an actual change of selection.
					if (m_List.SelectionMode == SelectionModes.One && index > -2 && index < m_List.Items.Count && index != saveSelectedIndex)
					{
						m_List.SetSelected(index, true);						
						SetVWItemManualAndSelctionModeOne(index);
						OnSelectedIndexChanged(index);
					}
					
					Invalidate();
					break;

				case Keys.Down :
					int saveSelectedIndex2 = m_List.SelectedIndex;

					// Moves down only in single-select mode with a row below; otherwise the view
					// just scrolls down one row.
					if(m_List.SelectionMode == SelectionModes.One && m_List.SelectedIndex < m_List.Items.Count-1)
					{
						m_List.SelectedIndex = m_List.SelectedIndex +(int) m_iIncrease;
						
						if(m_List.SelectedIndex > -1)
						{
							if(!m_List.Items[m_List.SelectedIndex].Visible)
							{
								// Scrolls so the selection becomes the last visible row: index 7
								// with 5 visible rows gives value 4, showing rows 3 to 7.
								this.m_VScroll.Value = m_List.SelectedIndex -(m_VisibleItems-2);
							}
						}
					}
					else
					{
						this.m_VScroll.Value = this.m_VScroll.Value + (int) m_iIncrease;
					}

					int index2 = m_List.SelectedIndex;
					
					if (m_List.SelectionMode == SelectionModes.One && index2 > -2 && index2 < m_List.Items.Count && index2 != saveSelectedIndex2)
					{
						m_List.SetSelected(index2, true);						
						SetVWItemManualAndSelctionModeOne(index2);
						OnSelectedIndexChanged(index2);
					}

					Invalidate();
					break;

				// Escape, Left and Right are accepted as input keys but take no action here.
				case Keys.Escape :
					break;

				case Keys.Left  :
					break;

				case Keys.Right  :
					break;
			}

			base.OnKeyDown (e);
		}
		
		/// <summary>
		/// verarbeitet Tastatureingaben (nur für Auswahl eines Elementes)
		/// </summary>
		/// <param name="index"></param>
		private void SetVWItemManualAndSelctionModeOne(int index)
		{
			// Writes the process value only for single selection. In Automatic mode it writes the
			// row's State when the index is in range, and in Manual mode it writes the index
			// itself, -1 included.
			if(m_List.SelectionMode == SelectionModes.One)
			{
				if(m_Item == null)
					return;

				if(this.Mode == ListBoxModes.Automatic)
				{
					if(index < Items.Count && index > -1)
					{
						m_Item.EditableState = Items[index].State;
					}
				}
				else if(m_enumMode == ListBoxModes.Manual)
				{
					m_Item.EditableState = index;
				}

				m_bInternalChange = false;
			}

		}

		internal void AddNewIndexTextList()
		{
			// Builds nothing while loading or in the designer; EndInit calls this again once
			// loading ends.
			if (m_bLoading || ProjectInfo.IsInDesignMode)
            {
				return;
            }
			else
			{
				if (m_enumMode != ListBoxModes.Automatic)
					return;

				// Without a text group there is no source for the rows.
				if (m_StateText.TextGroup == "")
					return;

				// The list is only rebuilt when the text group differs from the one last loaded,
				// or when the last stored prefix or the current prefix is not empty. Clear, RemoveAll, a cleared item
				// collection and a language change reset both fields so the next call always
				// reloads.
				if(saveLastGroup == this.TextGroup && saveLastTextPrefix=="" && this.TextPrefix=="")
				{
					return;
				}
				else
				{
					// Remembers the text source so a repeat call with the same group and no prefix
					// is skipped.
					saveLastGroup = this.TextGroup;
					saveLastTextPrefix = this.TextPrefix;
				}
			}
			
			// The current selection is saved so it can be restored after the rows are rebuilt.
			int isClick = -1;
			m_iLastIndex = -1;
			int state = -1;

			if(SelectionMode == SelectionModes.One)
			{
				isClick = m_List.SelectedIndex;
				if (m_List.SelectedIndex >-1)
				{
					state = m_List.Items[m_List.SelectedIndex].State;
				}
			

				// With an attached process value the saved selection becomes a State; if no row
				// was selected, the process value's current state is used.
				if (m_Item.IsAttached)
				{
					if(state == -1 && m_Item.IsAttached)
							state = (int)m_Item.EditableState;
					isClick = state;
				}
			}						
    

			m_List.Items.Clear();
			string stateText;
			// States 0 to Range inclusive are queried: a Range of 3 loads texts for states 0, 1, 2
			// and 3, so the row index and the State can differ once texts are skipped.
			for(int i = 0; i <= m_Item.Range; i++)
			{
				m_StateText.LoadStateText(i);
				stateText = m_StateText.DisplayText;
				if(stateText != null)
				{
					/// write entries of prozessvalue (newer Projects)
					if (stateText == String.Empty)
					{
						m_List.Items.InternalAdd(m_StateText.DisplayText, i);
					}
					/// write entries of prozessvalue (projects older than 4.1)
					else if (stateText[0] != '@')
					{
						m_List.Items.InternalAdd(m_StateText.DisplayText, i);
					}

					stateText = null;
				}
			}

			if(SelectionMode == SelectionModes.One && isClick > -1)
			{
				int newSelectedIndex = isClick;
				// Maps the saved State back to a row index: with rows for states 0, 1 and 3, a
				// saved State of 3 becomes index 2, and a missing State gives -1.
				if(m_Item.IsAttached)
				{
					newSelectedIndex = -1;
					int i = 0;
					foreach (ListItem listItem in m_List.Items)
					{
						if(listItem.State == isClick)
						{
							newSelectedIndex = i;
							break;
						}
						i++;
					}
				}

				// SelectedIndexChanged is raised only when the restored index differs from the
				// list's current one.
				if (m_List.SelectedIndex != newSelectedIndex)
				{
					m_List.SelectedIndex = newSelectedIndex;
					OnSelectedIndexChanged();
				}
				else
				{
					m_List.SelectedIndex = newSelectedIndex; // nur Index setzen
				}
			}
			// Rows are added in state order, so a sorted list is sorted again after each rebuild.
			if (m_List.Sorted)
			{
				m_List.Sort(m_List.SortDirDown);
			}

            // Raised after every rebuild that gets this far.
            if(TextGroupChanged != null)
            {
                TextGroupChanged(this, new EventArgs());
            }

			Invalidate();
		}

		public event System.EventHandler TextGroupChanged;

		/// <param name="directionDown"></param>
		private void SortList(bool directionDown)
		{
			m_List.Sort(directionDown);
			Invalidate();
		}

		/// <param name="s"></param>
		/// <param name="select"></param>
		public int FindAndSelectValue(String s, bool select)
		{
			// Linear search by Value that stops at the first match and returns its index, or -1.
			// With select set, it also selects that row, makes it the first shown and sets the
			// 1-based scroll value. No SelectedIndexChanged is raised and the process value is not
			// written.
			int retVal = -1 ;
			int c=0;

			foreach(ListItem i in m_List.Items)
			{
				if(i.Value == s)
				{
					retVal = c;

					
					if(select == false)
					{
						break;
					}
					m_List.SelectedIndex = c;
					m_VisibleItems = m_List.SetFirstShownItemIndex(c);
					m_VScroll.Value = c + 1;
					break;
				}
				c++;
			};

			return retVal;
		}

		#region HIER BEGINNEN DIE EIGENSCHAFTEN DES STEUERELEMENTES!!

		#region Border

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		[Description("Umrandung des Steuerelementes")]
		public ControlBorder Border
		{
			get{return m_Border;}
		}

		private bool ShouldSerializeBorder()
		{
			// The designer writes Border only when one of these five settings differs from a
			// freshly created default border.
			ControlBorder border =  new ControlBorder();
			if ((m_Border.Color1 == border.Color1)&&
				(m_Border.Color2 == border.Color2)&&
				(m_Border.Color3 == border.Color3)&&
				(m_Border.Style == border.Style)&&
				(m_Border.Width == border.Width))
			{
				return false;
			}
			return true;
		}
        
		protected virtual void OnViewChangedBorder(object sender, EventArgs e)
		{
			// Border changes are ignored while loading; otherwise they mark the layout dirty.
			if (m_bLoading == false)
			{
				m_bReDraw=true;
				Invalidate();
			}
		}

		#endregion //Border

		#region SelectedIndex

		[Browsable(false)]
		[Description ("Gibt den Index des selektierten Listenelementes an")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
				return m_List.SelectedIndex;
			}
			set
			{
				// The old index is captured first so the change can be judged against what the
				// list reports after assignment.
				int oldSelectedIndex = m_List.SelectedIndex;

				// Assignments made while loading are discarded.
				if(m_bLoading == true)
				{
					return;
				}
			
				if(m_List.SelectedIndex == value)
				{
					return;
				}

				m_List.SelectedIndex = value;
				// Writes the new selection to the process value before reporting it.
				SetVWItemManualAndSelctionModeOne(m_List.SelectedIndex);		

				if (oldSelectedIndex != m_List.SelectedIndex)
				{
					OnSelectedIndexChanged(m_List.SelectedIndex);
				}

				if(m_List.SelectedIndex > -1)
				{
					if(!m_List.Items[m_List.SelectedIndex].Visible)
					{
						// Scrolls a hidden selection to the top, with the same formula as the Up
						// key.
						this.m_VScroll.Value = this.m_VScroll.Maximum-(m_List.Items.Count-m_List.SelectedIndex-1);
					}
				}

					Invalidate();
			}
		}

		#endregion

		
		[Description ("Gibt die Indizes der selektierten Listenelemente bei Mehrfachselektion an")]
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int [] SelectedIndices
		{
			get { return m_List.SelectedIndices; }
			set	{m_List.SelectedIndices = value; }
		}

		/// <summary>
		/// Selektieren bzw. Deselektieren von Items der Liste
		/// </summary>
		/// <param name="index"></param>
		/// <param name="val"></param>
		public void SetSelected(int index, bool val)
		{
			// Selecting a hidden row scrolls it to the top; neither the process value nor
			// SelectedIndexChanged is touched.
			m_List.SetSelected(index, val);

			if(val == true)
			{
				if(m_List.SelectedIndex > -1)
				{
					if(!m_List.Items[m_List.SelectedIndex].Visible)
					{
						this.m_VScroll.Value = this.m_VScroll.Maximum-(m_List.Items.Count-m_List.SelectedIndex-1);
					}
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Prüf.-Methode, ob Item selektiert ist
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool GetSelected(int index)
		{
			return m_List.GetSelected(index);
		}

		/// <summary>
		/// alle Items deselektieren
		/// </summary>
		public void ClearSelected()
		{
			m_List.ClearSelected();
		}

		/// <summary>
		/// scrollt bis zum jew. Index
		/// </summary>
		/// <param name="index"></param>
		public bool ScrollToIndex(int index)
		{
			// Out-of-range indexes, and any index on an empty list, return false without
			// scrolling.
			if(index < 0 || index > m_List.Items.Count-1)
			{
				return false;
			}

			// The loop yields index+1, the 1-based scroll value: index 4 sets 5.
			int setIndex = 1;
			for(int i=0; i < index ; i++)
			{
				setIndex = setIndex +1;
			}
			
			m_VScroll.Value = setIndex;
			Invalidate();
		
			return true;
		}

		/// <summary>
		/// Entfernt die Elemente aus dem Steuerelement
		/// </summary>
		public void RemoveAll ()
		{
			// Clearing the stored text source lets the next AddNewIndexTextList reload even for
			// the same group.
			saveLastGroup = "";
			saveLastTextPrefix = "";

			m_List.RemoveAll();
			m_iLastIndex = -1;
		}
	
		/// <summary>
		/// alle Elemente entfernen
		/// </summary>
		public void Clear()
		{

			saveLastGroup = "";
			saveLastTextPrefix = "";

			m_List.Clear();
			m_iLastIndex = -1;
		}

		[DefaultValue(true)]
		[Category("Appearance")]
		public bool Multiline
		{
			get { return _multiLine;}
			set { _multiLine= value;
				Invalidate();
			}
		}

		#region VScrollBarProperties
		[Description("Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden")]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScrollBarProperties ScrollBarProperties
		{
			get{return m_VScrollBarProperties;}
			set 
			{ 
				// The old property object is unhooked and the new one hooked and bound to the
				// vertical bar; null is accepted and left unbound.
				if(m_VScrollBarProperties != null)
				{
					m_VScrollBarProperties.ScrollBarPropertyChanged -=new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
				}
				m_VScrollBarProperties = value; 
				if(m_VScrollBarProperties != null)
				{
					m_VScrollBarProperties.ScrollBarPropertyChanged +=new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
					m_VScrollBarProperties.m_ScrollBar = m_VScroll;
				}
			}
		}
		
		private bool ShouldSerializeScrollBarProperties()
		{
			// Serialized only when Equals against a new default instance returns false.
			ScrollBarProperties sbProp = new ScrollBarProperties();
			if(m_VScrollBarProperties.Equals(sbProp))
			{
				return false;
			}
			return true;
		}

		private void m_VScrollBarProperties_ScrollBarPropertyChanged(object sender, EventArgs e)
		{	
			// Keeps the horizontal bar's properties equal to the vertical bar's after each change.
			m_VScrollBarProperties.WritePropertiesTo(m_HScrollBarProperties);
		}


		#endregion VScrollBarProperties

		#region Colors

		/// <summary>
		/// holt/setzt die Hintergrundfarbe des selektierten Items
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Highlight")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description ("Legt die Hintergrundfarbe des markierten Listenelementes fest")]
		public Color BackColorSelected
		{
			get
			{
				return m_clrBackColorSelected;
			}
			set
			{
				// The colour goes to the existing items and to the item collection, as AddItem
				// also reads it.
				m_clrBackColorSelected = value;

				if (m_List != null)
				{
					m_List.SetItemBackColorSelected (m_clrBackColorSelected);
					m_List.Items.BackColorSelected = m_clrBackColorSelected;
				}
			}
		}
		
		/// <summary>
		/// holt/setzt die Vordergrundfarbe des selektierten Items
		/// </summary>
		[DefaultValue(typeof(Color), "HighlightText")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[Description ("Legt die Schriftfarbe des markierten Listenelementes fest")]
		public Color ForeColorSelected
		{
			get
			{ 
				return m_clrForeColorSelected;
			}
			set
			{
				m_clrForeColorSelected = value;

				if (m_List != null)
				{
					m_List.SetItemForeColorSelected (m_clrForeColorSelected);
					m_List.Items.ForeColorSelected = m_clrForeColorSelected;
				}
			}
		}

		#endregion //Colors

		#region IntegralHeight

        /// <summary>
        /// holt/setzt die Eigenschaft, ob die Größe des Steuerelementes automatisch so angepasst wird, damit keine Elemente abgeschnitten werden
        /// </summary>
		[Category("Appearance")]
		[DefaultValue(true)]
        [Description("Ruft einen Wert ab, der angibt, ob die Größe des Steuerelements automatisch so angepasst wird, dass keine Elemente abgeschnitten werden, oder legt diesen fest.\n")]
		public bool IntegralHeight
        {
            get
            {
                return m_bIntegralHeight;
            }
            set
            {
                // Only stored; it takes effect at the next SetBoundsCore or paint.
                m_bIntegralHeight = value;
            }
        }

		#endregion //IntegralHeight

		/// <summary>
		/// TRUE, wenn mind. ein Item nicht vollständig sichtbar
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description ("Gibt zurück, ob die Bildlaufleiste zur Zeit sichtbar ist")]
		[Browsable(false)]
		public bool ScrollBarIsVisible
		{
			get
			{
				// Reports whether rows overflow, not the bar's Visible state; OnPaint overrides
				// the setter's value unless ScrollAlwaysVisible is set.
				return m_List.ListBoxHasInvisibleItems();
			}
			set
			{
				m_VScroll.Visible=value;
			}
		}

		#region Item
		/// <summary>
		/// Zugriff auf Items der Liste
		/// </summary>
		[Category("Data")]
		[Description ("Auflistung der Listenelemente")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue(null)]
		public ListItemCollection Items
		{
			get
			{
				return m_List.Items;
			}
		}

		private bool ShouldSerializeItems()
		{
			// The designer writes Items only when the list has at least one row.
			if(m_List.Items.Count == 0)
				return false;
			else
				return true;
		} 

		#endregion //Item

		#region ItemHeight

		[Description ("Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück")]
		[DefaultValue(20)]
		[Category("Behavior")]
		public int ItemHeight
		{
			get
			{
				return m_List.Items.ItemHeight;
			}
			set
			{
				// Changing the row height forces a layout pass on the next paint.
				m_List.Items.ItemHeight = value;
				m_bReDraw=true;
				Invalidate();
			}
		} 
        #endregion // ItemHeight

        #region ScrollBarSize

        /// <summary>
		/// Breite der Bildlaufleiste
		/// </summary>
		[Obsolete("Use ScrollBarProperties.Width instead.")]
		[DefaultValue(20)]
		[Category("Behavior")]
		[Description ("Gibt die Breite der Bildlaufleiste an")]
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int ScrollBarSize
		{
			get
			{
				// Alias for the width in ScrollBarProperties.
				return m_VScrollBarProperties.Width;
			}
			set
			{
				m_VScrollBarProperties.Width = value;
				Invalidate();
			}

		}

		#endregion //ScrollBarSize


		#region HorizontalScrollBar

		/// <summary>
		/// Sichtbarkeit der horizontale ScrollBar
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description ("Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll")]
		public bool HorizontalScrollBar
		{
			get
			{
				return m_bHorizontalScrollBar;
			}

			set
			{
				// Forces a layout pass so the row area and scroll ranges are rebuilt.
				m_bHorizontalScrollBar = value;
				m_HScroll.Visible = value;
				m_bReDraw=true;
				Invalidate();
			}
		}

		#endregion //HorizontalScrollBar

		#region ScrollAlwaysVisible

		/// <summary>
		/// ScrollBar always visible
		/// </summary>
		[Category("Behavior")]
		[Description ("Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n")]
		[DefaultValue(false)]
		public bool ScrollAlwaysVisible
		{
			get {return m_bScrollAlwaysVisible;}
			set 
			{
				// Also shows or hides the horizontal bar, but OnPaint hides it again whenever
				// HorizontalScrollBar is false.
				m_bScrollAlwaysVisible = value;
				m_VScroll.Visible = m_bScrollAlwaysVisible;
				m_HScroll.Visible = m_bScrollAlwaysVisible;
				Invalidate();
			}
		}

		#endregion //ScrollAlwaysVisible
	
		#region SetTextAlign

		/// <summary>
		/// holt/setzt horizontale Ausrichtung der Items
		/// </summary>
		[DefaultValue(HorizontalAlignment.Left)]
		[Description ("Legt die Textausrichtung der Listenelemente fest")]
		[Category("Appearance")]
		public HorizontalAlignment TextAlign
		{
			get { return m_List.TextAlignment; }
			// When HorizontalScrollBar is on, OnPaint overrides this with Left.
			set { m_List.TextAlignment = value;m_bReDraw=true;Invalidate(); }
		}
		#endregion //SetTextAlign

		#region SelectionMode

		/// <summary>
		/// Toggle between multi-select & single-select
		/// </summary>
		[DefaultValue(SelectionModes.One)]
		[Category("Behavior")]
		[Description ("Gibt an, wie Listenelemente vom Bediener selektiert werden können")]
		public SelectionModes SelectionMode
		{
			get { return m_List.SelectionMode; }
			set { m_List.SelectionMode = value;Invalidate(); }
		}
		#endregion //SelectionMode

		#region ListBoxModes

		/// <summary>
		/// Zugriff auf die Eigenschaft Mode des RaldeRen ListBox Steuerelementes
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(ListBoxModes.Manual)]
		[Description ("Gibt an, ob die Listenelemente automatisch (aus den Texten der Sprachumschaltung) oder manuell (über die 'Add'-Methode der Items-Auflistung) gefüllt werden")]
		public ListBoxModes Mode
		{
			get {return m_enumMode;}
			set 
			{
				// The item collection is told it is in internal mode exactly when the list is
				// Automatic.
				m_enumMode = value;

				this.m_List.Items.InternalMode = (m_enumMode != ListBoxModes.Automatic) ? false : true;
			}
		}
		#endregion //ListBoxModes

		#region VWItem
		/// <summary>
		/// Zugriff auf Prozesswert
		/// </summary>
		[Category("MelveLor")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[Description ("Verbindung der Selektion im Steuerelement mit einem Prozesswert")]
		public StateItem VWItem
		{
			get
			{
				return m_Item;
			}
		}
		#endregion //VWItem

		#region TextType
		
		[Description ("Legt fest, wo die angegebenen Texte gesucht werden")]
		[Category("Behavior")]
		public TextTypes TextType
		{
			get 
			{
				return m_StateText.TextType;
			}
			set 
			{
				m_StateText.TextType = value;
				// Rebuilds the rows when not loading; AddNewIndexTextList itself also returns at
				// once outside Automatic mode or in the designer.
				if (m_bLoading == false)
				AddNewIndexTextList();
			}
		}

		#endregion //TextType

		
		#region TextGroup
		
		/// <summary>
		/// holt/setzt die zu verwendende Textgruppe
		/// </summary>
		[Description ("Angabe der Textgruppe zum Lesen von Texten aus der Sprachumschaltung")]
		[Category("Behavior")]
		[Editor("MelveLor.LanguageSwitching.Design.TextGroupEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		public string TextGroup
		{
			get
			{
				return m_StateText.TextGroup;
			}
			set
			{
				m_StateText.TextGroup = value;
				if (m_bLoading == false)
					AddNewIndexTextList();
			}
		}

		#endregion //TextGroup

		#region TextPrefix

		/// <summary>
		/// Prefix für Temp.
		/// </summary>
		[Editor("MelveLor.LanguageSwitching.Design.TextPrefixEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Category("Behavior")]
		[Description ("Filter für einen Textbereich innerhalb einer Gruppe")]
		public string TextPrefix
		{
			get
			{
				return m_StateText.TextPrefix;
			}
			set
			{
				m_StateText.TextPrefix = value;

				if (m_bLoading == false)
					AddNewIndexTextList();
			}
		}
		#endregion //TextPrefix

		#region Sorted

		[DefaultValue(SortModes.None)]
		[Category("Behavior")]
		[Description ("Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen")]
		public SortModes Sorted
		{
			get 
			{
				return m_enumSortDirection; 
			}
			set
			{				
				// None and Down both call SortList, with direction false and true respectively;
				// any other value only clears m_List.Sorted without sorting.
				m_enumSortDirection = value;

				if(value == SortModes.None)
				{
					m_List.SortDirDown = false;
					SortList(false) ;
				}
				else if(value == SortModes.Down)
				{
					m_List.SortDirDown = true;
					SortList(true);
				}
				else // nur defaults
					m_List.Sorted = false;
			}
		}
		#endregion //Sorted

		#region ScrollBarStyle
		[Browsable(false)]
		[Description ("Bestimmt das Aussehen der Bildlaufleisten")]
		[Category("Appearance")]
		public ScrollBarStyles ScrollBarStyle
		{
			get
			{
				return m_VScroll.Style;
			}
		}

		private bool ShouldSerializeScrollBarStyle()
		{
			// The Touch style is not written by the designer; every other style is.
			if (m_VScroll.Style == ScrollBarStyles.Touch)
			{
				return false;
			}
			return true;
		}

		#endregion //ScrollBarStyle

		
		#region ThumbActive

		[Category("Behavior")]
		[Description ("Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind")]
		[DefaultValue(true)]
		public bool ThumbActive
		{
			get
			{
				return m_VScroll.ThumbActive;
			}
			set
			{
				// The same setting goes to both bars; the getter reads it from the vertical bar.
				m_VScroll.ThumbActive = value;
				m_HScroll.ThumbActive = value;
				Invalidate();
			}
		}
		#endregion //ThumbActive

		#region m_Item.Attach & Detach

		/// <summary>
		/// Verknüpfung der Steuerelement mit einer Variablen und Festlegen der Ereignisbehandlung
		/// </summary>
		private void AttachItem()
		{
			// Removing before adding keeps each handler subscribed once, even when AttachItem runs
			// more than once.
			m_Item.Change -= new StateChangeHandler(this.OnChange);
			m_Item.BitChange -= new BitChangeHandler(this.Item_BitChange);

			m_Item.Change += new StateChangeHandler(this.OnChange);
			m_Item.BitChange += new BitChangeHandler(this.Item_BitChange);

			// Attaches the process value only if it is not already attached.
			if (!m_Item.IsAttached)
				m_Item.Attach();
		}

		private void DetachItem()
		{
			if (m_Item == null)
				return;


			// Handlers are removed before detaching so no late notification reaches the control.
			m_Item.Change -= new StateChangeHandler(this.OnChange);
			m_Item.BitChange -= new BitChangeHandler(this.Item_BitChange);

			if (m_Item.IsAttached) 
				m_Item.Detach();
		}

		private void DisposeItem()
		{
			if (m_Item == null)
				return;
			// Detaches before disposing so both event handlers are gone first.
			DetachItem();
			m_Item.Dispose();
		}
		#endregion //m_Item.Attach & Detach

		#region OnChange

		private void OnChange(object sender, StateChangeEventArgs e)
		{
			// Notifications during loading are ignored; OnEndInit builds the state later.
			if(m_bLoading)
				return;

			// In Automatic mode the incoming value is a State: the first row with that State is
			// selected, and a State with no row clears the selection to -1.
			if(m_enumMode == ListBoxModes.Automatic)
			{
				if(m_bInternalChange == true)
					return;

				bool finded = false;

				int state = -1;

				state = System.Convert.ToInt32(e.State);

				for (int i = 0;i < m_List.Items.Count; i++)
				{
					if (m_List.Items[i].State == state)
					{
						finded = true;
						m_List.SelectedIndex = i;
						if(i <= -2)
							break;
						OnSelectedIndexChanged(i);
						break;
					}
				}
				if (!finded)
				{
					m_List.SelectedIndex = -1;
					OnSelectedIndexChanged(-1);

				}

			}
			else
			{
				if(this.m_bInternalChange == true)
					return;

				int selIndex = -1;
				// In Manual mode the incoming value is an index; values outside -1..Count-1 leave
				// the selection as it is but are still reported.
				selIndex = System.Convert.ToInt32(e.State);
			
				m_bInternalChange = true;
			
				if(selIndex > -2 && selIndex < m_List.Items.Count)
				{
					m_List.SelectedIndex = selIndex;
				}

				m_bInternalChange = false;
				
				OnSelectedIndexChanged(selIndex);
			}
			
			m_bInternalChange = false;

			Invalidate();
			// Change is forwarded for every handled notification, and ChangedByEditing only when
			// the value came from the Value property or from StopEdit.
			if (Change != null)
			{
				Change(this, e);
			}
			if (e.Source == ChangeSources.ValueProperty || e.Source == ChangeSources.StopEdit)
				OnChangedByEditing(this, e);
		}

		/// <summary>
		/// Statuswertänderung bei Editieren über Steuerelementfunktionen
		/// </summary>
		[Category("MelveLor")]
		[Description ("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
		public event StateChangeHandler ChangedByEditing;

		protected virtual void OnChangedByEditing(object sender, StateChangeEventArgs e)
		{
			if (ChangedByEditing != null)
			{
				ChangedByEditing(this, e);
			}
		}

		#endregion //OnChange

		#region ItemCollectionChanged (Internals.List)

		private void ItemCollectionChanged(object sender, int index)
		{
			// Item changes during loading are left for OnEndInit.
			if(m_bLoading == false)
			{
				RecalculateVerticalScrollBar();
				m_bReDraw=true;
				Invalidate();
			}
		}

		#endregion //ItemCollectionChanged (Internals.List)

		#region Item_BitChange (VWItem)

		private void Item_BitChange(object sender, BitChangeEventArgs e)
		{
			// Bit notifications during loading are dropped; otherwise the control repaints and
			// forwards them.
			if(m_bLoading == true)
				return;

			Invalidate();
			if (BitChange != null)
			{
				BitChange(this, e);
			}
		}

		#endregion //Item_BitChange (VWItem)

		#region m_Localization_LanguageChange

		private void m_Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			if(m_bLoading == true)
				return;

			// Clearing the stored text source forces the rows to reload in the new language.
			saveLastGroup = "";
			saveLastTextPrefix = "";
			AddNewIndexTextList();
            
			// Reassigns the list's font class with the control's current value after the reload.
			m_List.FontClass = this.FontClass;
			Invalidate();
		}

		#endregion //m_Localization_LanguageChange

		#region OnResize

		protected override void OnResize(EventArgs e)
		{
			m_bReDraw = true;
			// Keeps the row area's height equal to the new control height until the next paint
			// rebuilds it.
			m_List.ListRect = new Rectangle(m_List.ListRect.Left, m_List.ListRect.Top, m_List.ListRect.Width, this.Height);

			base.OnResize (e);
		}

		#endregion //OnResize


		#region SetBoundsCore

		protected override void SetBoundsCore(int x, int y,int width, int height, BoundsSpecified specified)
		{
			// A non-positive row height drops the bounds change entirely.
			int realHeight = height;
			//Wenn ItemHeight = 0 wird return zurückgeliefert
			if(ItemHeight <= 0)
			{
				return;
			}
			if (m_bIntegralHeight) 
			{
				// Snaps to whole rows plus two border widths: height 107 with ItemHeight 20 and
				// CalculatedWidth 2 becomes 100+4=104.
				int integralHeight =  height / ItemHeight;
				
				realHeight = integralHeight * ItemHeight + Border.CalculatedWidth*2; // Entspricht die neue Size der ListBox nun der gewünschten, wird eine ScrollBar angezeigt
			}

			base.SetBoundsCore (x, y,width, realHeight, specified);	
		}
		#endregion //SetBoundsCore

		#region SelChange, Click

		/// <summary>
		/// Set by the hosting combo box so repeated selections of the same row are still reported.
		/// </summary>
		internal bool ComboboUsage
		{
			get{return m_bComboBoxUsage;}
			set{m_bComboBoxUsage = value;}
		}

        /// <summary>
        /// Ereignis wird ausgelöst, wenn die Markierung ausgewählt wurde
        /// </summary>
		[Description ("Wird ausgelöst, wenn sich der Selektionszustand im Steuerelement ändert")]
		[Category("Behavior")]
		public event System.EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged()
        {
            OnSelectedIndexChanged(m_List.SelectedIndex);
        }

        /// <summary>
        /// Reads the selection from m_List.SelectedIndex, not from its argument. It also copies the
        /// selected row's text into m_Text and raises SelectedIndexChanged.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(int index)
		{
			if(this.DesignMode == true || m_bLoading == true)
				return;
	
			// With selection turned off, only the text is cleared and no event is raised.
			if(this.SelectionMode == SelectionModes.None)
			{
				m_Text.Text = "";
				return;
			}

			int indexValue = -1;

			// A repeated single-select index is suppressed unless the control serves a combo box
			// with subscribers.
			if(m_iLastIndex == m_List.SelectedIndex && SelectionMode == SelectionModes.One)
			{
                if(this.m_bComboBoxUsage == true && SelectedIndexChanged!= null)
                {
                    indexValue = m_List.SelectedIndex;
                }
                else
                {
				    return;
                }
			}
			else if(SelectedIndexChanged!= null)
			{
				// m_iLastIndex and indexValue are taken from the list only when
				// SelectedIndexChanged has subscribers.
				m_iLastIndex = m_List.SelectedIndex;
				indexValue = m_List.SelectedIndex;
			}			

			if(indexValue > -1)
			{
				if(indexValue < m_List.Items.Count)
				{	
					if(m_List.Items[indexValue].Text!=null)
					{
						// A row without text keeps the previous text.
						m_Text.Text = m_List.Items[indexValue].Text;
					}
				}
			}
			else
			{	
				m_Text.Text = "";		
			}

			if(SelectedIndexChanged!= null)
			{
				SelectedIndexChanged(this,EventArgs.Empty);
			}

			Invalidate();
		}

		#endregion //SelChange, Click

		#region LostFocus, GotFocus

		/// <summary>
		/// LostFocus
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}
		/// <summary>
		/// GotFocus
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
		}

		#endregion //LostFocus, GotFocus

		#region OnFontChanged

		protected override void OnFontChanged(EventArgs e)
		{
			// Keeps the list's font in step with the control's.
			m_List.Font = Font;
			base.OnFontChanged (e);
		}
		#endregion //OnFontChanged

		#region OnForeColorChanged

		protected override void OnForeColorChanged(EventArgs e)
		{
			// The new colour goes both to existing items and to the item collection.
			m_List.SetItemForeColor(ForeColor);
			m_List.Items.ForeColor = ForeColor;
			base.OnForeColorChanged (e);
		}
		#endregion //OnForeColorChanged

		#region OnBackColorChanged

		protected override void OnBackColorChanged(EventArgs e)
		{
			m_List.SetItemBackColor(BackColor);
			m_List.Items.BackColor = BackColor;
			base.OnBackColorChanged (e);
		}
		#endregion //OnBackColorChanged

		#region BackColor
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "Window")]
		public override Color BackColor
		{
			get	
			{
				return base.BackColor;
			}
			set
			{	
				// The m_List check covers setter calls that happen before the list field is
				// assigned.
				base.BackColor = value;

				if (m_List != null)
				{
					m_List.SetItemBackColor (base.BackColor);
					m_List.Items.BackColor = base.BackColor;
				}
			}
		}
		#endregion //BackColor

		#region ForeColor
		[DefaultValue(typeof(Color), "WindowText")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public override Color ForeColor
		{			
			get
			{	
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				
				if (m_List != null)
				{
					m_List.SetItemForeColor (base.ForeColor);
					m_List.Items.ForeColor = base.ForeColor;
				}
			}
		}
		#endregion //ForeColor

		#region Font

		/// <summary>
		/// Hides the base Font so the list receives every new font directly.
		/// </summary>
		public new Font Font
		{
			get
			{
				return	base.Font;
			}
			set
			{
				base.Font = value;

				if (m_List != null)
				{
					m_List.Font = base.Font;
				}
			}
		}

		#endregion Font

		#region FontClass
		/// <summary>
		/// holt/setzt die Fontklasse
		/// </summary>
		[Description ("Bezug auf eine Fontklassendefinition aus der Projektdatenbank")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		public string FontClass
		{
			get	{	return m_List.FontClass;	}
			set	
			{	
				// Only stored in the list and repainted; the list applies the class itself.
				m_List.FontClass = value;	
				Invalidate();
			}
		}
		#endregion //FontClass

		#region Text

		/// <summary>
		/// Anzeigetext des Steuerelementes
		/// </summary>
		[RefreshPropertiesAttribute(RefreshProperties.All)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				// Returns the localized display text; the setter stores the raw text and mirrors
				// it to the base Text.
				return m_Text.DisplayText;
			}
			set
			{
				m_Text.Text = value;
				Invalidate();
				base.Text = m_Text.Text;
			}
		}


        /// <summary>
        /// Raised only through OnInternalLostFocus.
        /// </summary>
        internal event InternalLostFocusEventHandler InternalLostFocus;
        internal delegate void InternalLostFocusEventHandler(object sender);

		internal virtual void OnInternalLostFocus()
		{
			if(this.InternalLostFocus != null)
			{
				this.InternalLostFocus(this);
			}
		}

		#endregion //Text

		#region BeginUpdate

		public void BeginUpdate()
		{
            // Suspends row drawing in OnPaint and in the list until EndUpdate.
            m_bUpdate = false;
            m_List.BeginUpdate();
		}
		#endregion //BeginUpdate

		#region EndUpdate

		public void EndUpdate()
		{
			// Resumes drawing and repaints once.
			m_bUpdate = true; 
            m_List.EndUpdate();
            Invalidate();
		}
		#endregion //EndUpdate

		#region List_ItemCollectionCleared
		private void List_ItemCollectionCleared(object sender, EventArgs e)
		{
			// After a clear, the next rebuild reloads and the view starts at the top.
			// SelectedIndexChanged is raised directly, skipping the text update and the
			// design-time check of OnSelectedIndexChanged.
			saveLastGroup = "";
			saveLastTextPrefix = "";
			m_iActualVScrollBarPosition = 0;

            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this,EventArgs.Empty);
            }

		}
		#endregion //List_ItemCollectionCleared

		#endregion //END EIGENSCHAFTEN, METHODEN DES STEUERELEMENTS

		#region IRaldeRenControlBase Members with EventAgents

		public override Type[] GetSupportedEventAgents()
		{
			// Event agents this control supports: the base input agent and the agent for the
			// process value.
			return new Type[]{typeof (InputControlEventAgent),  // Base agent
								typeof(StateItemEventAgent)
							 };
		}
		public override string GetDefaultEvent()
		{
			// Reports the process-value Change event as the default event.
			return "Change";
		}
		#endregion

        #region IRaldeRenControl members

        public override void AttachItems()
        {
            base.AttachItems();
            // Attaches the process value only if it is not already attached, after the base class
            // attaches its own items.
            if (m_Item.IsAttached != true)
            {
                AttachItem(); 
            }
        }

        public override void DetachItems()
        {
            base.DetachItems();
            // Detaches the process value only while it is attached.
            if (m_Item.IsAttached == true)
            {
                DetachItem(); 
            }
        }
        #endregion


    }
}
