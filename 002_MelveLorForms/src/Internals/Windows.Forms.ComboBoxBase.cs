/*
 * Implements an abstract owner-drawn combo box made of a borderless TextBox child for editing and
 * a separate ComboListForm window whose ListBox holds the items and the selection. Painting draws
 * the border, places the text box and draws a square drop button with an arrow at the right edge.
 * Mouse and keyboard handlers open the list through ControlComboListForm, which sizes it and
 * places it below the control or above it, and close it through myLostFocus. List box selection
 * changes feed Text and this control's SelectedIndexChanged event, with m_iActSelect and
 * m_ilastSelectedIndex tracking the previous index. The list box's change and selection handlers
 * are attached in OnEndInit, and most public properties forward to the list box.
 */
namespace MelveLor.Forms.Internals
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel.Design.Serialization;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using MelveLor.LanguageSwitching;
	using MelveLor.DataAccess;
	using MelveLor.Forms;
	using BorderStyle = MelveLor.Forms.BorderStyle;
	using ListBox = MelveLor.Forms.ListBox;
	
	/// <summary>
	/// Design-time behaviour comes from a designer type in a separate design assembly, named by its
	/// assembly-qualified string so this assembly needs no compile-time reference to it.
	/// </summary>
	[Designer("MelveLor.Forms.Internals.Design.ComboBoxBaseDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	/// <summary>
	/// Stellt die Basklasse für ein ComboBox-Steuerelement dar.
	/// </summary>
	/// <remarks>
	/// Im MelveLor Framework wird die ComboBoxBase als Basisklasse für die Klassen 
	/// <see cref="MelveLor.Forms.ComboBoxList">ComboBoxList</see> und <see cref="MelveLor.Forms.ComboBoxValueList">ComboBoxValueList</see> verwendet.
	/// </remarks>
	[DefaultEvent("SelectedIndexChanged")]
	public abstract class ComboBoxBase : ControlBase 
	{		
		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose only when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Draws the control's frame; its ViewChanged event marks the text box layout dirty so the
		/// next paint places the text box again.
		/// </summary>
		private ControlBorder m_Border = new ControlBorder();
		/// <summary>
		/// Separate top-level window holding the drop-down ListBox; it is created with the control,
		/// kept hidden until ControlComboListForm shows it, and owns the items, selection and
		/// scroll settings that many properties here forward to.
		/// </summary>
		private ComboListForm m_ListForm = new ComboListForm();
		/// <summary>
		/// Previous selected index; Escape in the list restores the selection to this value, and
		/// Clear or a cleared item collection resets it to -1.
		/// </summary>
		private int m_ilastSelectedIndex = -1;
		/// <summary>
		/// Text flows both ways: the Text setter writes into this box, and TextBox_TextChanged
		/// writes the box's text back into base.Text.
		/// </summary>
		internal System.Windows.Forms.TextBox m_TextBox = new System.Windows.Forms.TextBox();
		protected LocalizedFont m_LocalizedFont = new LocalizedFont();
		private bool m_bShowListModal = false;
		private bool m_bUseTouchKeyboard = true;
		private System.Drawing.Point pMouseDown = new System.Drawing.Point(0,0);
		
		/// <summary>
		/// Used by OnEndInit as the list form's initial height; MaxDropDownItems recomputes it as
		/// items times item height, or 100 when the count is zero or negative.
		/// </summary>
		private int m_iDropDownWidth = 100;
		/// <summary>
		/// Upper limit of rows the opened list shows before it scrolls.
		/// </summary>
		private int m_iMaxDropDownItems = 8;

		/// <summary>
		/// Recomputed on every paint; after DrawSpecialisedBorder it holds the rectangle left
		/// inside the border.
		/// </summary>
		private System.Drawing.Rectangle rcBounds;
		/// <summary>
		/// Last drawn drop button rectangle, handed to the list form as ButtonRect when the list
		/// opens.
		/// </summary>
		private System.Drawing.Rectangle rcButtonRect;
		/// <summary>
		/// Side length of the square drop button, taken from the control height and, for
		/// inner-border styles, enlarged by twice the border width.
		/// </summary>
		private int m_iClickButtenSize	= 0;		
		/// <summary>
		/// True while the mouse is pressed on the button area, or anywhere on a non-editable box;
		/// it selects the pressed button look and the upward arrow.
		/// </summary>
		private bool m_bMouseDown		= false;
		/// <summary>
		/// True for border styles where the frame surrounds only the text area and the button sits
		/// outside it.
		/// </summary>
		private bool m_bInnerBorder		= false;
		
		/// <summary>
		/// Set when the list selection changes or focus is lost while the list is open; with it
		/// set, the next mouse down or up closes the list instead of reopening it.
		/// </summary>
		private bool m_IndexChanged = false;
		private bool m_bFocusRect = false;
		/// <summary>
		/// Set by OnMouseDown before it calls Focus so that OnLostFocus does not treat the
		/// resulting focus change as leaving the control; OnLostFocus clears it each time.
		/// </summary>
		private bool m_bInternalFocus = false;
		/// <summary>
		/// When true, the next mouse down or mouse up closes the list; myLostFocus resets it.
		/// </summary>
		private bool m_bWillaZuMachen = false;
		/// <summary>
		/// When true while the list is hidden, a mouse down closes rather than opens; OnGotFocus
		/// clears it when the list is hidden, and myLostFocus clears it.
		/// </summary>
		private bool m_bDeactivateWithbotton = false;
		/// <summary>
		/// Dirty flag for the text box layout: CalcTextBoxPosition runs only while it is true and
		/// clears it, and resize, font, border and SetTextBox set it again.
		/// </summary>
		private bool m_bTextBoxCalc = true;
		private System.Drawing.Color m_clrBackColorButton = System.Drawing.SystemColors.Control;
		private System.Drawing.Color m_clrForeColorButton = System.Drawing.SystemColors.ControlText;

		/// <summary>
		/// Until the list has been opened once, list selection changes do not set m_IndexChanged;
		/// the first open also shows and hides the form once before placing it.
		/// </summary>
		private bool m_bFirstTime = true;
		/// <summary>
		/// On the first mouse down, m_IndexChanged is cleared after the open or close decision,
		/// whichever branch ran.
		/// </summary>
		private bool m_bFirstMouseDown = true;
		/// <summary>
		/// Selection as last seen by ListBox_SelectedIndexChanged; comparing it with the previous
		/// value decides whether SelectedIndexChanged is raised.
		/// </summary>
		private int m_iActSelect = -1;
		/// <summary>
		/// Raises LanguageChange, on which the font of the font class is reloaded; disposed
		/// together with the control.
		/// </summary>
		private Localization m_Localization = new Localization();	
		/// <summary>
		/// Only consulted when the box is editable; a non-editable box clears its text whenever the
		/// selection becomes -1.
		/// </summary>
		private bool m_bClearText = true; //if SelectedIndex = -1 clear Text

		public ComboBoxBase() 
		{
			InitializeComponent();
			// The control paints itself double-buffered; the text box is the only child window,
			// and the list form lives outside the control tree.
			SetStyle(ControlStyles.UserPaint|ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_ListForm.Hide();
			m_Border.ViewChanged += new System.EventHandler(this.OnViewChangedBorder);
			this.BackColor = SystemColors.Window;
			this.ForeColor = SystemColors.WindowText;

			this.Controls.Add(this.m_TextBox);
			m_TextBox.KeyDown +=new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
			m_TextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			m_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_TextBox.Click +=new EventHandler(this.TextBox_Click);
			m_TextBox.DoubleClick	+=new EventHandler(this.TextBox_DoubleClick);
			m_ListForm.ListBox.IntegralHeight = true;
			m_ListForm.ListBox.MouseUp +=new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseUp);
			m_ListForm.Deactivate +=new EventHandler(this.ListForm_Deactivate);
			m_ListForm.ListBox.ComboboUsage = true;
			m_Localization.LanguageChange +=new LanguageChangeHandler(m_Localization_LanguageChange);
			m_ListForm.CloseComboListForm +=new ComboListForm.AltUpEventHandler(this.ListForm_CloseComboListForm);
			m_ListForm.EscapeOnComboListForm +=new ComboListForm.EscapeEventHandler(this.ListForm_EscapeOnComboListForm);
			m_ListForm.EnterOnComboListForm +=new ComboListForm.EnterEventHandler(this.ListForm_EnterOnComboListForm);
			// Goes through the SelectedIndex setter so the text rules apply;
			// ListBox_SelectedIndexChanged is not attached yet, as that happens in OnEndInit.
			SelectedIndex = -1;
			m_ListForm.TextGroupChanged +=new EventHandler(this.ListForm_TextGroupChanged);
			m_ListForm.CloseComboListForm2 +=new EventHandler(this.ListForm_CloseComboListForm2);
		}
		
		/// <summary>
		/// The list form is closed and disposed whether or not disposing is true, since it is a
		/// separate window not held in Controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			m_Border.ViewChanged -= new System.EventHandler(this.OnViewChangedBorder);
			if (m_TextBox != null)
			{
				m_TextBox.KeyUp -=new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
				m_TextBox.Click -=new EventHandler(this.TextBox_Click);
				m_TextBox.DoubleClick	-=new EventHandler(this.TextBox_DoubleClick);
			}
			if (m_ListForm != null)
			{
				m_ListForm.ListBox.Change	-= new StateChangeHandler(ListBox_Change);				
				m_ListForm.ListBox.SelectedIndexChanged	-= new EventHandler(ListBox_SelectedIndexChanged);				
				m_ListForm.ListBox.VWItem.Change			-= new StateChangeHandler(ListBox_Change);
				m_ListForm.ListBox.BitChange				-= new BitChangeHandler(this.ListBox_BitChange);
				m_ListForm.ListBox.LostFocus -= new EventHandler(this.ListBox_LostFocus);
				m_ListForm.ListBox.InternalLostFocus -= new ListBox.InternalLostFocusEventHandler(this.ListBox_InternalLostFocus);
			}
			if (m_Localization != null)
			{
				m_Localization.LanguageChange -=new LanguageChangeHandler(m_Localization_LanguageChange);
			}
			m_Localization.Dispose();
			if (m_ListForm != null)
			{
				m_ListForm.Close();
				m_ListForm.Dispose();
			}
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components	= new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Resets widths from the control width: the list form and list box take the full width,
		/// and the text box takes the width minus the height to leave room for the square button,
		/// e.g. a 150x24 control gives a 126-pixel text box before CalcTextBoxPosition trims it
		/// further on the next paint.
		/// </summary>
		private void SetTextBox()
		{
			m_ListForm.Width = this.Width;
			m_ListForm.ListBox.Width = this.Width;
			m_TextBox.Width = this.Width - this.Height;
			m_bTextBoxCalc = true;
			m_TextBox.TextAlign = this.TextAlign;
		}

		/// <summary>
		/// Brackets the list box's initialization with this control's, matching the EndInit call in
		/// OnEndInit.
		/// </summary>
		protected override void OnBeginInit()
		{
			m_ListForm.ListBox.BeginInit();
			base.OnBeginInit();
		}
		
		/// <summary>
		/// Runs once, guarded by m_bInitialized; it lays out the list, forces single selection and
		/// a single border, applies the font class, then attaches the list box handlers and sets
		/// Text from any selection the list box already holds.
		/// </summary>
		protected override void OnEndInit()
		{
			if(m_bInitialized)	return;
			
			// Starts empty so a text typed in the designer does not override the selected item's
			// text set below.
			Text = "";
			m_ListForm.Width = this.Width;
			m_ListForm.ListBox.Width = this.Width;
			m_TextBox.Width = this.Width - this.Height;
			
			m_ListForm.Height = m_iDropDownWidth;
			m_ListForm.Hide();
			m_ListForm.ListBox.SelectionMode = SelectionModes.One;
			m_ListForm.ListBox.Border.Style = BorderStyle.Single;
			m_bTextBoxCalc = true;
			m_ListForm.ListBox.FontClass = m_LocalizedFont.FontClass;
			// Removing before adding keeps a single subscription even if this code runs with
			// handlers already attached.
			m_ListForm.ListBox.Items.CollectionCleared -= new System.EventHandler(this.Items_CollectionCleared);
			m_ListForm.ListBox.Items.CollectionCleared += new System.EventHandler(this.Items_CollectionCleared);
			UpdateFont();		
			m_ListForm.ListBox.EndInit();
			// The list box finishes its own initialization first; when its index equals the
			// current one the setter only updates m_ilastSelectedIndex.
			SelectedIndex = m_ListForm.ListBox.SelectedIndex; 
			// Attached only after the list box's EndInit, so selection changes made while loading
			// do not reach ListBox_SelectedIndexChanged or the Change and BitChange forwarders.
			m_ListForm.ListBox.Change						-= new StateChangeHandler(ListBox_Change);
			m_ListForm.ListBox.SelectedIndexChanged			-= new EventHandler(ListBox_SelectedIndexChanged);
			m_ListForm.ListBox.BitChange					-= new BitChangeHandler(this.ListBox_BitChange);
			m_ListForm.ListBox.Change						+= new StateChangeHandler(ListBox_Change);
			m_ListForm.ListBox.SelectedIndexChanged			+= new EventHandler(ListBox_SelectedIndexChanged);
			m_ListForm.ListBox.BitChange					+= new BitChangeHandler(this.ListBox_BitChange);
			base.OnEndInit();
			try
			{
				// The index is bounds-checked before reading the item; any exception while reading
				// it is swallowed and Text stays empty.
				if(m_ListForm.ListBox.SelectedIndex > -1 && m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count)
				{	
					Text = m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex].Text;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Paint order matters: the border pass shrinks rcBounds and positions the text box, the
		/// button is drawn into the shrunk bounds, and when the text box is hidden the control
		/// draws the text itself.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics	g		= null;
			g	= pe.Graphics;	

			rcBounds = new System.Drawing.Rectangle(0, 0, Width, Height);

			DrawSpecialisedBorder(g);
			bool bFocus = Focused;

			// Each paint sets the list row height to the inner height of the control, so drop-down
			// rows match the edit field; ControlComboListForm sizes the list from this value.
			m_ListForm.ListBox.ItemHeight = rcBounds.Height;

			DrawClickButton(g);

			// A disabled control with the default window background is filled with the control
			// colour, which covers the button as well.
			if (!Enabled)
			{
				Color clrBack = BackColor;
				if (!Enabled && BackColor == SystemColors.Window)
				{
					clrBack = SystemColors.Control;
				}
				SolidBrush backBrush = new SolidBrush(clrBack);
				g.FillRectangle(backBrush, rcBounds);
			}

			// Drawn again after the disabled fill, which paints over the whole inner rectangle
			// including the button.
			DrawClickButton(g);

			// The text box is hidden when the box is not editable or is disabled, so the text is
			// painted here instead.
			if(!m_TextBox.Visible)
			{
				Rectangle rcText = rcBounds;
				rcText.Inflate(-1,-1);
				// Shrinks the background by one pixel on each side and removes the button width
				// plus one pixel on the right.
				rcText.Width -= m_iClickButtenSize + 1;
				Color clrTextBack = BackColor;
				Color clrText = (Enabled ? m_TextBox.ForeColor : SystemColors.GrayText);
				// Highlight colours are used only when FocusRect is set and either the control or
				// the list form has focus.
				if(m_bFocusRect)
				{
					if(Focused|| m_ListForm.Focused)
					{
						clrTextBack = SystemColors.Highlight;
						clrText = (Enabled ? SystemColors.HighlightText : SystemColors.GrayText);
					}
				}

				if (!Enabled && BackColor == SystemColors.Window)
				{
					clrTextBack = SystemColors.Control;
				}

				SolidBrush backBrush = new SolidBrush(clrTextBack);
				g.FillRectangle(backBrush, rcText);
				backBrush.Dispose();

				// The text rectangle is rebuilt from the full bounds without the one-pixel inset
				// used for the background fill.
				rcText = rcBounds;
				rcText.Width -= m_iClickButtenSize + 1;
				CtrlPaint.DrawText( g, Text, m_TextBox.Font, clrText,
					rcText, m_TextBox.TextAlign );
				
			}

			base.OnPaint(pe);

		}
		
		/// <summary>
		/// For the first group of styles the frame surrounds the whole control and the button sits
		/// inside it; for the second the frame is drawn around the text area only, by cutting the
		/// button width off before drawing and adding it back afterwards. Example: a 150x24 control
		/// with a Single border hands a 126-pixel-wide rectangle to DrawBorder and
		/// CalcTextBoxPosition.
		/// </summary>
		private void DrawSpecialisedBorder(Graphics g)
		{
			System.Drawing.Rectangle rcBorder = rcBounds;
			switch(m_Border.Style)
			{
				case BorderStyle.None:
				case BorderStyle.Lowered:
				case BorderStyle.UserDef:
				case BorderStyle.UserDefSingle:
				case BorderStyle.Frame:
					m_bInnerBorder = false;
					m_iClickButtenSize = Height;
					break;
				case BorderStyle.Single:
				case BorderStyle.ButtonUp:
				case BorderStyle.ButtonDown:
				case BorderStyle.Raised:
					m_bInnerBorder = true;
					m_iClickButtenSize = this.Height;
					rcBorder.Width -= m_iClickButtenSize;
					break;
			}
			m_Border.DrawBorder(g, ref rcBorder, true);
			CalcTextBoxPosition(rcBorder);

			if(m_bInnerBorder)
			{
				rcBorder.Width += m_iClickButtenSize;
			}
			// rcBounds becomes whatever DrawBorder left in rcBorder, plus the button width again
			// for inner-border styles.
			rcBounds = rcBorder;
		}
		
		/// <summary>
		/// Places a square button at the right end of rcBounds; for inner-border styles it grows by
		/// twice the border width and moves one border width right and up so it aligns with the
		/// outer edge. Example: inner height 22 and border width 1 give a 24-pixel button.
		/// </summary>
		private void DrawClickButton(Graphics g)
		{
			m_iClickButtenSize = rcBounds.Height;
			if (m_bInnerBorder) m_iClickButtenSize+=(2 * m_Border.CalculatedWidth);
			Rectangle rcButtonDec = new Rectangle(rcBounds.X + rcBounds.Width - m_iClickButtenSize,
				rcBounds.Y,
				m_iClickButtenSize, m_iClickButtenSize);
			if (m_bInnerBorder)
			{
				int xPos = rcButtonDec.Left + m_Border.CalculatedWidth; 
				int yPos = rcButtonDec.Top - m_Border.CalculatedWidth;
				rcButtonDec.Location = new Point(xPos, yPos);
			}
			CtrlPaint.DrawButton( g, rcButtonDec, m_clrBackColorButton,
				m_bMouseDown, false );
			// A pressed button or an open list shows the upward arrow; otherwise the downward
			// arrow is drawn.
			if (m_bMouseDown || m_ListForm.Visible)
			{
				DrawDecArrow(g, rcButtonDec);
			}
			else
			{
				DrawIncArrow(g, rcButtonDec);
			}
			this.rcButtonRect = rcButtonDec;
		}
		
		/// <summary>
		/// Draws an upward triangle whose apex is the first point. Example for a 24x24 button: both
		/// usable extents are 20, iTarget is 6, so the apex is at left+12, top+8 and the base
		/// corners at left+6 and left+18, top+15.
		/// </summary>
		private void DrawDecArrow( Graphics grf, Rectangle rectButtonDec )
		{
			Point[]	ptArrow				= new System.Drawing.Point[3];
			int		iDefaultExtent		= 4;
			int		iButtonArrowWidth	= rectButtonDec.Right - rectButtonDec.Left - iDefaultExtent;
			int		iButtonArrowHeight	= rectButtonDec.Bottom - rectButtonDec.Top - iDefaultExtent;
			// calc target size
			int iTarget;
			int arrowWidth, arrowHeight;

			iTarget = iButtonArrowHeight / 3;
			arrowHeight = iTarget * 2 - 1;
			// Clamps the arrow for buttons too narrow for the height-derived size and halves the
			// target accordingly.
			if ( arrowHeight > (iButtonArrowWidth - 3))
			{
				// the button isn't high enough
				arrowHeight = iButtonArrowWidth - 3;
				iTarget = arrowHeight / 2;
			}
			arrowWidth = iTarget;

			ptArrow[0].Y = rectButtonDec.Top + 1 + (iButtonArrowHeight-iTarget)/2;
			ptArrow[0].X = rectButtonDec.Left + 2 + iButtonArrowWidth / 2;
			ptArrow[1].X = ptArrow[0].X + arrowWidth;
			ptArrow[1].Y = ptArrow[0].Y + (arrowWidth + 1);
			ptArrow[2].X = ptArrow[0].X - arrowWidth;
			ptArrow[2].Y = ptArrow[1].Y;
			Brush backBrush;
			Color zw = Enabled ? m_clrForeColorButton : SystemColors.GrayText;
			backBrush = new SolidBrush( zw );
			grf.FillPolygon( backBrush, ptArrow );
			backBrush.Dispose();
		}
		/// <summary>
		/// Draws a downward triangle whose tip is the first point. Example for a 24x24 button:
		/// iTarget is 6, so the tip is at left+12, top+16 and the top corners at left+7 and
		/// left+18, top+10; the left side is one pixel narrower.
		/// </summary>
		private void DrawIncArrow( Graphics grf, Rectangle rectButtonInc )
		{
			Point[]	ptArrow				= new System.Drawing.Point[3];
			int		iDefaultExtent		= 4;
			int		iButtonArrowWidth	= rectButtonInc.Right - rectButtonInc.Left - iDefaultExtent;
			int		iButtonArrowHeight	= rectButtonInc.Bottom - rectButtonInc.Top - iDefaultExtent;
			// calc target size
			int iTarget;
			int arrowWidth, arrowHeight;

			iTarget = iButtonArrowHeight / 3;
			arrowHeight = iTarget * 2 - 1;
			if ( arrowHeight > (iButtonArrowWidth - 3))
			{
				// the button isn't high enough
				arrowHeight = iButtonArrowWidth - 3;
				iTarget = arrowHeight / 2;
			}
			arrowWidth = iTarget;

			ptArrow[0].Y = rectButtonInc.Top + 3 + (iButtonArrowHeight-iTarget)/2 + iTarget;
			ptArrow[0].X = rectButtonInc.Left + 2 + iButtonArrowWidth / 2;
			ptArrow[1].X = ptArrow[0].X + arrowWidth;
			ptArrow[1].Y = ptArrow[0].Y - arrowWidth;
			ptArrow[2].X = ptArrow[0].X - (arrowWidth - 1);
			ptArrow[2].Y = ptArrow[1].Y;
			Brush backBrush;
			Color zw = Enabled ? m_clrForeColorButton : SystemColors.GrayText;
			backBrush = new SolidBrush( zw );
			grf.FillPolygon( backBrush, ptArrow );
			backBrush.Dispose();
		}
		/// <summary>
		/// Checks the opened list against the primary screen height only; if it would run past the
		/// bottom, the list moves above the control when there is room, and otherwise it is
		/// shortened to the rows that fit below, capped by MaxDropDownItems.
		/// </summary>
		private void CalculateFormPaintDirection()
		{
			Screen aScreen = Screen.PrimaryScreen;
			int iScreenHeight;
			iScreenHeight = aScreen.Bounds.Height;
			if (m_ListForm.Top + m_ListForm.Height <= iScreenHeight)
			{
				return;
			}

			// The control's screen position comes from Parent.PointToScreen, so the control needs
			// a parent here.
			System.Drawing.Point pos = this.Parent.PointToScreen(this.Location);

			if (pos.Y - m_ListForm.Height > 0)
			{
				// With a border width of 1, the list's bottom edge lands exactly on the control's
				// top edge.
				Point dDown = new Point(m_ListForm.Left, 
					pos.Y - m_ListForm.Height - 2 + 2 * m_Border.CalculatedWidth);
				m_ListForm.Location = dDown;
				return;
			}
			else if (pos.Y - m_ListForm.Height > m_ListForm.Top + m_ListForm.Height)
			{
				Point dDown = new Point (m_ListForm.Left, 1);
				m_ListForm.Location = dDown;

				m_ListForm.Height = pos.Y - 1;
				return;
			}

			// Rows fitting below the list's top, keeping 5 pixels free. Example: screen height
			// 768, list top 700 and row height 20 give 63 pixels and 3 rows, so the height becomes
			// 60 plus twice the border width.
			int iTmp = iScreenHeight - m_ListForm.Top - 5;
			int CountListToShow = iTmp / m_ListForm.ListBox.ItemHeight; 

			if (CountListToShow > m_iMaxDropDownItems)
			{
				CountListToShow = m_iMaxDropDownItems;
			}
			m_ListForm.Height = CountListToShow * m_ListForm.ListBox.ItemHeight;
			if(m_ListForm.ListBox.HorizontalScrollBar)
				m_ListForm.Height += m_ListForm.ListBox.ScrollBarSize;
			m_ListForm.Height += 2 * this.Border.CalculatedWidth;
		}
		
		/// <summary>
		/// Opens the list: it sits directly below the control in screen coordinates at the
		/// control's width, with a height from the item count, and is then checked against the
		/// screen, shown and made topmost. Example: 5 items of 20 pixels with MaxDropDownItems 8
		/// give 101, plus 1 without a horizontal scroll bar, and the list box gets 102.
		/// </summary>
		private void ControlComboListForm()
		{
			System.Drawing.Point	pnt	 = new System.Drawing.Point();
			pnt = this.Parent.PointToScreen(this.Location);
			m_ListForm.ComboBoxBase = this;
			m_ListForm.ButtonRect = rcButtonRect;
			m_ListForm.Location = new Point(pnt.X, pnt.Y + this.Height);
			m_ListForm.Width = this.Width;
			
			// An empty list still gets one row of height so the form stays visible.
			if(m_ListForm.ListBox.Items.Count == 0)
			{
				m_ListForm.Height = m_ListForm.ListBox.ItemHeight;
			}
			else if (m_ListForm.ListBox.Items.Count <= m_iMaxDropDownItems)
			{
				m_ListForm.Height = m_ListForm.ListBox.Items.Count * m_ListForm.ListBox.ItemHeight  + 1;
			}
			else if (m_ListForm.ListBox.Items.Count > m_iMaxDropDownItems)
			{					
				m_ListForm.Height = m_iMaxDropDownItems * m_ListForm.ListBox.ItemHeight ;
			}

			// The list's scroll bar is sized to the drop button's side length.
			m_ListForm.ListBox.ScrollBarSize = m_iClickButtenSize;

			if(m_ListForm.ListBox.HorizontalScrollBar)
				m_ListForm.Height += m_ListForm.ListBox.ScrollBarSize;

			if(m_ListForm.ListBox.HorizontalScrollBar)
				m_ListForm.Height += Border.CalculatedWidth;
			else
				 m_ListForm.Height += 1;

			if(m_ListForm.ListBox.HorizontalScrollBar)
				m_ListForm.ListBox.Height = m_ListForm.Height - m_ListForm.ListBox.ScrollBarSize;
			else
				m_ListForm.ListBox.Height = m_ListForm.Height;

			// On the first open the form is shown and hidden once, then its location and width are
			// set again from the control's current screen position.
			if(m_bFirstTime)
			{
				m_bFirstTime = false;
				m_ListForm.Show();
				m_ListForm.Hide();
				pnt = this.Parent.PointToScreen(this.Location);
				m_ListForm.Location = new Point(pnt.X, pnt.Y + this.Height);
				m_ListForm.Width = this.Width;
			}

			// Without a visible vertical scroll bar the form is narrowed by the button width and
			// grows by one pixel.
			if(	!m_ListForm.ListBox.ScrollAlwaysVisible&&
				!m_ListForm.ListBox.ScrollBarIsVisible)
			{
				m_ListForm.Width -= m_iClickButtenSize;
				m_ListForm.Height += 1;
			}

			CalculateFormPaintDirection();

			m_ListForm.ShowInTaskbar = false;
			m_ListForm.BringToFront();
			m_ListForm.Refresh();
			// A list with a visible scroll bar is widened back to at least the control width minus
			// both border edges.
			if(m_ListForm.Width < this.Width - 2 * m_Border.CalculatedWidth 
				&& m_ListForm.ListBox.ScrollBarIsVisible)
			{
				m_ListForm.Width = this.Width - 2 * m_Border.CalculatedWidth;
			}
			m_ListForm.Show();
			m_ListForm.TopMost = true; 
		}
		
		/// <summary>
		/// Hook for derived classes, called just before a mouse click opens the list; opening with
		/// Alt+Down does not call it.
		/// </summary>
		protected virtual void OnPopup()
		{		
		}
		
		/// <summary>
		/// A click counts as a button press when it lands right of the text box or the box is not
		/// editable. A press then closes the list if a selection change or a pending close is
		/// recorded, and otherwise opens it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_bInternalFocus = true;
			this.Focus();
			if(e.X > m_TextBox.Width	||
				!Editable)
			{
				m_bMouseDown = true;
			}
			if(m_bMouseDown)
			{
				if((m_ListForm.Visible && m_IndexChanged) ||
					(m_bWillaZuMachen	||
					(!m_ListForm.Visible && m_bDeactivateWithbotton)))
				{
					myLostFocus();
				}
				else
				{	
					OnPopup();
					m_IndexChanged = false;
					ControlComboListForm();
				}
			}
			if(m_bFirstMouseDown)
			{
				m_bFirstMouseDown = false;
				m_IndexChanged = false;
			}
			
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Closes the list when a selection was made while it was open, e.g. after an item was
		/// picked, and repaints the button unpressed.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_bMouseDown = false;
			if(m_IndexChanged || m_bWillaZuMachen)
			{
				myLostFocus();
			}
			
			this.Invalidate();
			base.OnMouseUp(e);
		}
		
		/// <summary>
		/// A focus loss not caused by this control's own mouse down marks the selection as changed
		/// and closes the list.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			if(!m_bInternalFocus)
			{	
				m_IndexChanged = true;
				myLostFocus();
			}
			m_bInternalFocus = false;
			base.OnLostFocus (e);
		}
		
		/// <summary>
		/// Leaving the control, text box included, closes the list.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			myLostFocus();
			base.OnLeave(e);
		}

		/// <summary>
		/// With the list hidden, a later click must open the list rather than be taken as closing
		/// it.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			if(! m_ListForm.Visible)
			{
				m_bDeactivateWithbotton = false;
			}
		}
		
		/// <summary>
		/// An editable box passes focus on to its text box so typing goes there.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			if(this.Editable)
			{
				m_TextBox.Focus();
			}
			Invalidate();
		}
		/// <summary>
		/// Shared close routine used by mouse, focus, key and list form handlers: it hides the
		/// list, resets every open and close flag and repaints so the arrow points down again.
		/// </summary>
		private void myLostFocus()
		{
			m_ListForm.Hide();
			m_bWillaZuMachen = false;
			m_bDeactivateWithbotton = false;
			m_bMouseDown = false;
			m_IndexChanged = false;
			Invalidate();
		}
		
		/// <summary>
		/// Finishes the text box layout from the inner rectangle: the height matches it, the width
		/// set by SetTextBox is trimmed by the border width (at least 5) and by twice the border
		/// width, and the box is centred vertically with a 2-pixel indent for left-aligned text. It
		/// subtracts from the current width, so it relies on the dirty flag to run once per
		/// SetTextBox. Example: 126 minus 5 minus 2 gives 119 for border width 1.
		/// </summary>
		private void CalcTextBoxPosition(Rectangle rcBounds)
		{
			if(!m_bTextBoxCalc)return;
			// calculated the size of the embedded text box.
			this.m_TextBox.Height = rcBounds.Height;
			if(this.Border.CalculatedWidth  < 5)
			{	
				this.m_TextBox.Width -= 5;
			}
			else
			{
				this.m_TextBox.Width -= this.Border.CalculatedWidth;
			}
			if(m_ListForm.ListBox.TextAlign == HorizontalAlignment.Left)
			{
				rcBounds.X += 2; rcBounds.Width -= 2;
			}
			this.m_TextBox.Location = CtrlPaint.TranslateContentAlignment( 
				ContentAlign.MiddleLeft, this.m_TextBox.Size, rcBounds );
			if(m_ListForm.ListBox.TextAlign == HorizontalAlignment.Left)
			{
				rcBounds.X -= 2; rcBounds.Width += 2;
			}

			this.m_TextBox.Width -= m_Border.CalculatedWidth * 2;
			m_bTextBoxCalc = false;
		}
		
		/// <summary>
		/// Width changes reset the text box and list widths, and the repaint runs
		/// CalcTextBoxPosition again.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			m_bTextBoxCalc = true;
			SetTextBox();
			this.Invalidate();
			base.OnResize(e);
		}
		
		/// <summary>
		/// The font is pushed to the list and the text box before their widths are reset.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			m_bTextBoxCalc = true;
			m_ListForm.ListBox.Font = this.Font;
			m_TextBox.Font = this.Font;
			SetTextBox();
			base.OnFontChanged (e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			m_TextBox.BackColor = BackColor;
			m_ListForm.ListBox.BackColor = BackColor;
			base.OnBackColorChanged (e);
		}
		
		[DefaultValue(typeof(Color), "Window")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				if(m_TextBox != null)
				{
					m_TextBox.BackColor = base.BackColor;
				}
				if(m_ListForm != null)
				{
					m_ListForm.ListBox.BackColor = base.BackColor;
				}
			}
		}
		
		protected override void OnForeColorChanged(EventArgs e)
		{
			m_TextBox.ForeColor = ForeColor;
			m_ListForm.ListBox.ForeColor = ForeColor;
			base.OnForeColorChanged (e);
		}

		/// <summary>
		/// The text box is visible only when the control is enabled and editable; otherwise OnPaint
		/// draws the text.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			if(!m_TextBox.ReadOnly)
			{
				m_TextBox.Visible = Enabled;
			}
			else
			{
				m_TextBox.Visible = false;
			}
			base.OnEnabledChanged (e);
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), DefaultValue(typeof(Color), "WindowText")]
		public new Color ForeColor
		{
			get 
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				if(m_TextBox != null)
				{
					m_TextBox.ForeColor = base.ForeColor;
				}
				if(m_ListForm != null)
				{
					m_ListForm.ListBox.ForeColor = base.ForeColor;
				}
			}
		}

	
		/// <summary>
		/// Backing delegate for Change; ListBox_Change invokes it with this control as sender.
		/// </summary>
		private StateChangeHandler m_ChangeHandler;

		[Category("MelveLor")]
		[Description ("Wird ausgelöst, wenn sich der Wert der angebundenen Prozessvariable ändert")]
		public event MelveLor.DataAccess.StateChangeHandler Change
		{
			// Synchronized makes add and remove lock on this instance.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_ChangeHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_ChangeHandler -= value;
			}
		}

	
		private BitChangeHandler m_BitChangeHandler;

		[Category("MelveLor")]
		[Description ("Wird ausgelöst, wenn sich das über 'WatchedBitNo' festgelegte Bit in der Prozessvariablen ändert")]
		public event MelveLor.DataAccess.BitChangeHandler BitChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_BitChangeHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_BitChangeHandler -= value;
			}
		}

		/// <summary>
		/// Forwards the list box's value change as this control's Change event; nothing is raised
		/// while m_bLoading is set.
		/// </summary>
		private void ListBox_Change(object sender, StateChangeEventArgs e)
		{
			if (m_bLoading) return;
			if(m_ChangeHandler != null)
			{
				m_ChangeHandler(this, e);
			}
			Invalidate();
		}

		/// <summary>
		/// Forwards the watched-bit change the same way, also suppressed while loading.
		/// </summary>
		private void ListBox_BitChange(object sender, BitChangeEventArgs e)
		{
			if (m_bLoading) return;
			if(m_BitChangeHandler != null)
			{
				m_BitChangeHandler(this, e);
			}
			Invalidate();
		}

		//Event
		private void ListBox_SelectedIndexChanged(object sender, EventArgs e)		
		{
			if (m_bLoading) return;

			m_ilastSelectedIndex = m_iActSelect;
			m_iActSelect = m_ListForm.ListBox.SelectedIndex;

			if (m_ilastSelectedIndex != m_iActSelect)
			{
				OnSelectedIndexChanged();
			}

			if(m_iActSelect> -1)
			{	
				Text = m_ListForm.ListBox.Items[m_iActSelect].Text;
			}			

			// After the first open, any list selection marks m_IndexChanged so the next mouse down
			// or up closes the list.
			if(!m_bFirstTime)m_IndexChanged = true;

			// No selection: a non-editable box clears its text, an editable one clears it only
			// when ClearText is set.
			if(m_iActSelect == -1)
			{	
				m_IndexChanged = true;
				if(!Editable)
				{
					this.Text = "";
				}
				else
				{
					if (m_bClearText)
					{
						Text = "";
					}
				}
			}
			
			Invalidate();
		}

		/// <summary>
		/// Closes the list when the list box loses focus.
		/// </summary>
		private void ListBox_LostFocus(object sender, EventArgs e)
		{
			myLostFocus();
		}

		private void ListForm_CloseComboListForm(object sender)
		{
			myLostFocus();			
		}

		/// <summary>
		/// Closes the list and then marks the selection as changed, since myLostFocus clears that
		/// flag.
		/// </summary>
		private void ListBox_InternalLostFocus(object sender)
		{
			myLostFocus();
			m_IndexChanged = true;
		}

		/// <summary>
		/// When the list window deactivates: with no selection change and focus outside the control
		/// and text box, the list closes; with a change and focus outside, it is only marked so the
		/// next click closes it; in the remaining cases the mark is set when the focus change was
		/// not internal or the list is hidden.
		/// </summary>
		private void ListForm_Deactivate(object sender, EventArgs e)
		{
			if(!m_IndexChanged&&m_ListForm.Visible&&!Focused&&!m_TextBox.Focused)
			{
				myLostFocus();
			}
			else if(m_ListForm.Visible&&!Focused&&!m_TextBox.Focused)
			{
				m_IndexChanged = true;
			}	
			else if(!m_bInternalFocus || !m_ListForm.Visible)
			{	
				m_IndexChanged = true;
			}
		}

		
		/// <summary>
		/// Arrows, Return and Alt are always claimed as input keys so they reach the key handlers
		/// instead of dialog navigation; Escape is claimed only while the list is open.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Escape:
					if(m_ListForm.Visible)
					{
						return true;
					}
					return base.IsInputKey(keyData);
				case Keys.Left: 
				case Keys.Up: 
				case Keys.Right: 
				case Keys.Down:
					return true;				
				case Keys.Return:
				case Keys.Alt:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Keyboard handling for a non-editable box; an editable box handles keys in
		/// TextBox_KeyDown instead. Alt+Down opens and Alt+Up closes the list; Up and Down move one
		/// row within bounds, e.g. Up at index 0 does nothing; Return selects the item found for
		/// the current Text.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(Editable)return;
			bool bHandled = false;
			int iActSelect = m_ListForm.ListBox.SelectedIndex;
			if (e.Alt)
			{
				if ( e.KeyCode == Keys.Down)
				{
					{
						m_IndexChanged = false;
						ControlComboListForm();
					}
				}
				else if(e.KeyCode == Keys.Up)
				{
					myLostFocus();								
				}
				// Alt combinations return before the base handler and the repaint.
				return;
			}
			else
			{				
				switch(e.KeyData)
				{
					case Keys.Up:
					{
						if(this.m_ListForm.ListBox.SelectedIndex>0)
						{
							bHandled = true;
							iActSelect--;
							m_ListForm.ListBox.SelectedIndex = iActSelect;								
						}
					}
						break;
					case Keys.Down:
					{
						if(this.m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count - 1)
						{
							bHandled = true;
							iActSelect++;
							m_ListForm.ListBox.SelectedIndex = iActSelect;
						}
					}
						break;
					case Keys.Return:
					{
						iActSelect = this.m_ListForm.ListBox.FindAndSelectValue(Text, true);
						if(m_ListForm.ListBox.SelectedIndex != iActSelect)
						{
							m_ListForm.ListBox.SelectedIndex = iActSelect;
						}
					}	
						break;
					case Keys.Escape:
						break;
					case Keys.Right:
						break;
				}	
						
				// After an arrow move, the row is selected again and Text is refreshed from the
				// list box's resulting index.
				if(bHandled)
				{
					if(iActSelect < 0 || iActSelect > m_ListForm.ListBox.Items.Count - 1)
					{
						return;
					}
					m_ListForm.ListBox.SetSelected(iActSelect, true); // wegen addscrollbar in current row
					iActSelect = m_ListForm.ListBox.SelectedIndex; // <- diese zeile geht net in onselectedindexchanged!
					if(iActSelect > -1 && iActSelect < m_ListForm.ListBox.Items.Count)
					{
						Text = m_ListForm.ListBox.Items[iActSelect].Text;
					}
					bHandled = false;
				}						
			}	
			this.Invalidate();
			base.OnKeyDown (e);
		}

		/// <summary>
		/// A click on the text box notifies the touch keyboard when UseTouchKeyboard is set.
		/// </summary>
		private void TextBox_Click(object sender, EventArgs e)
		{
			if(m_bUseTouchKeyboard)
			{
				TouchKeyboard.ControlClicked(this);
			}
			
		}

		private void TextBox_DoubleClick(object sender, EventArgs e)
		{
			if(m_bUseTouchKeyboard)
			{
				TouchKeyboard.ControlDoubleClicked(this);
			}
		}

		/// <summary>
		/// Key handling for the text box: Alt+Down and Alt+Up open and close the list, Return
		/// selects the item found for the typed text, and Up and Down move one row within bounds.
		/// After an arrow move in an editable box, Text is set from the item and
		/// OnSelectedIndexChanged is called directly.
		/// </summary>
		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			bool bHandled = false;
			int iActSelect = m_ListForm.ListBox.SelectedIndex;
			if (e.Alt)
			{
				if ( e.KeyCode == Keys.Down)
				{
					{
						m_IndexChanged = false;
						ControlComboListForm();
					}
				}
				else if(e.KeyCode == Keys.Up)
				{
					myLostFocus();								
				}
				return;
			}
			else
			{
				switch(e.KeyData)
				{					
					case Keys.Return:
						iActSelect = this.m_ListForm.ListBox.FindAndSelectValue(Text, true);
						if(m_ListForm.ListBox.SelectedIndex != iActSelect)
						{
							m_ListForm.ListBox.SelectedIndex = iActSelect;
						}
						break;
					case Keys.Up:
					{
						if(this.m_ListForm.ListBox.SelectedIndex>0)
						{
							bHandled = true;
							iActSelect--;
							m_ListForm.ListBox.SelectedIndex = iActSelect;								
						}
					}
						break;
					case Keys.Down:
					{
						if(this.m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count - 1)
						{
							bHandled = true;
							iActSelect++;
							m_ListForm.ListBox.SelectedIndex = iActSelect;
						}
					}
						break;
					case Keys.Right:
						break;
				}	

				if(bHandled)
				{	
					if(!Editable)return;
					if(iActSelect < 0 || iActSelect > m_ListForm.ListBox.Items.Count - 1)
					{
						return;
					}
					m_ListForm.ListBox.SetSelected(iActSelect, true); // wegen addscrollbar in current row
					iActSelect = m_ListForm.ListBox.SelectedIndex; // <- diese zeile geht net in onselectedindexchanged!
					if(iActSelect > -1 && iActSelect < m_ListForm.ListBox.Items.Count)
					{
						Text = m_ListForm.ListBox.Items[iActSelect].Text;
						OnSelectedIndexChanged();
					}
					bHandled = false;
				}						
			}	
			
		}

		// Properties

		[Category("Appearance"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Umrandung des Steuerelementes")]
		public ControlBorder Border
		{
			get
			{
				return m_Border;
			}
		}
		
		/// <summary>
		/// Marks the text box layout dirty; the repaint is skipped while loading.
		/// </summary>
		protected virtual void OnViewChangedBorder(object sender, EventArgs e)
		{
			m_bTextBoxCalc = true;
			if (!m_bLoading)
			{
				Invalidate();
			}
		}

		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListItem SelectedItem
		{
			
			// Returns null when nothing is selected or the index is outside the items.
			get
			{
				if(m_ListForm.ListBox.SelectedIndex > -1 
					&& m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count)
				{
					return m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex];
				}
				else
				{
					return null;
				}
			}
		}

		[DefaultValue(typeof(Color), "Control"), 
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)),
		Category("Appearance"),
		Description("Legt die Hintergrundfarbe der Schaltfläche zum Öffnen der Auswahlliste fest")]
		public Color BackColorButton
		{
			get
			{
				return m_clrBackColorButton;
			}
			set
			{
				m_clrBackColorButton = value;
				Invalidate();
			}
		}
		
		[Category("Appearance"), 
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), 
		DefaultValue(typeof(Color), "ControlText"), 
		Description("Legt die Farbe des Pfeils auf der Schaltfläche zum Öffnen der Auswahlliste fest")]
		public Color ForeColorButton 
		{
			get
			{
				return m_clrForeColorButton;
			}
			set
			{
				m_clrForeColorButton = value;
				Invalidate();
			}
		}
		
		[Category("Appearance"),
		DefaultValue(typeof(Color), "Highlight"), 
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)),
		Description("Legt die Hintergrundfarbe des markierten Listenelementes fest")]
		public Color BackColorSelected
		{
			get
			{
				// Forwarded to the list box, which paints the selected row with this colour.
				return m_ListForm.ListBox.BackColorSelected;
			}
			set
			{
				m_ListForm.ListBox.BackColorSelected = value;
			}
		}	

		[Category("Appearance"),
		DefaultValue(typeof(Color), "HighlightText"), 
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)),
		Description("Legt die Schriftfarbe des markierten Listenelementes fest")]
		public Color ForeColorSelected
		{
			get
			{
				return m_ListForm.ListBox.ForeColorSelected;
			}
			set
			{
				m_ListForm.ListBox.ForeColorSelected = value;
			}
		}
		[Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden")]
		public ScrollBarProperties ScrollBarProperties
		{
			get
			{
				return m_ListForm.ListBox.ScrollBarProperties;
			}
			set
			{
				m_ListForm.ListBox.ScrollBarProperties = value;
			}
		}
		/// <summary>
		/// Decides whether ScrollBarProperties is written by the designer serializer.
		/// </summary>
		private bool ShouldSerializeScrollBarProperties()
		{
			return !m_ListForm.ListBox.Equals(new ScrollBarProperties());
		}

		[Category("Behavior"),
		DefaultValue(true),
		Description("Legt fest, ob der  im Textfeld dargestellte Text zurückgesetzt wird, wenn die 'SelectedIndex'-Eigenschaft den Wert -1 einnimmt")]
		public bool ClearText
		{
			get
			{
				return m_bClearText;
			}
			set
			{
				m_bClearText = value;
			}
		}
		public override string Text 
		{
			get
			{
				return base.Text;
			}
			// Writing the text box raises its TextChanged, which copies the text back into
			// base.Text.
			set
			{
				base.Text = value;
				this.m_TextBox.Text = base.Text;
				Invalidate();
			}
		}

		[Category("Behavior"),
		DefaultValue(false),
		Description("Legt fest, ob die Auswahlliste im Steuerelement modal sein soll")]
		public bool ShowListModal
		{
			get
			{
				return m_bShowListModal;
			}
			set
			{
				m_bShowListModal = value;
			}
		}

		/// <summary>
		/// Used by OnPaint to draw the text in highlight colours while the control or list is
		/// focused, and only when the text box is hidden; the setter does not repaint.
		/// </summary>
		[
			Category("Appearance"),
			DefaultValue(false),
			Description("Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll")
		]
		public bool FocusRect
		{
			get
			{
				return m_bFocusRect;
			}
			set
			{
				m_bFocusRect = value;
			}
		}

		[Category("Appearance"), 
		Browsable(false),
		Description("Bestimmt das Aussehen der Bildlaufleisten")]
		public ScrollBarStyles ScrollBarStyle
		{
			get
			{
				return m_ListForm.ListBox.ScrollBarStyle;
			}
		}

		/// <summary>
		/// A Touch scroll bar style is left out of designer serialization; every other style is
		/// written.
		/// </summary>
		private bool ShouldSerializeScrollBarStyle()
		{
			if(m_ListForm.ListBox.ScrollBarStyle == ScrollBarStyles.Touch)
				return false;
			return true;
		}

		[
			Category("Behavior"),
			DefaultValue(false),
			Description("Legt fest, ob eine horizontale Bildlaufleiste angezeigt werden soll")
		]
		public bool HorizontalScrollBar
		{
			get
			{
				return m_ListForm.ListBox.HorizontalScrollBar;
			}
			set
			{
				m_ListForm.ListBox.HorizontalScrollBar = value;
				Invalidate();
			}
		}

		[Category("Behavior"),
		DefaultValue(true),
		Description("Legt fest, ob das Textfeld des Steuerelementes editierbar ist")]
		public bool Editable
		{
			get
			{
				// Editable is stored only as the text box's ReadOnly flag.
				if (m_TextBox.ReadOnly == false)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				// A non-editable box hides the text box, so OnPaint draws the text and OnKeyDown
				// instead of TextBox_KeyDown handles keys.
				m_TextBox.Visible = value;
				if (value == true)
				{
					m_TextBox.ReadOnly = false;
				}
				else
				{
					m_TextBox.ReadOnly = true;
				}
			}
		}

		[Category("Behavior"),
		DefaultValue(8),
		Description("Anzahl der maximal sichtbaren Listenelemente nach dem Öffnen der Auswahlliste")]
		public int MaxDropDownItems
		{
			get
			{
				return m_iMaxDropDownItems;
			}
			// Also recomputes the initial list height from the current row height, e.g. 8 rows of
			// 20 pixels give 160; a count of zero or less falls back to 100.
			set
			{
				m_iMaxDropDownItems = value;
				if (m_iMaxDropDownItems > 0)
				{
					m_iDropDownWidth = value * m_ListForm.ListBox.ItemHeight;
				}
				else
				{
					m_iDropDownWidth = 100;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Protected so derived classes decide how the items are exposed.
		/// </summary>
		[
			Category("Data"), 
			DefaultValue(null), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Description("Auflistung der Listenelemente"),
		]
		protected ListItemCollection Items
		{
			get
			{
				return m_ListForm.ListBox.Items;
			}
		}

		[Category("Behavior"), Browsable(false), 
		DefaultValue(20),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück")]
		public int ItemHeight
		{
			// OnPaint overwrites this with the control's inner height on every paint.
			get
			{
				return m_ListForm.ListBox.ItemHeight;
			}
			set
			{
				m_ListForm.ListBox.ItemHeight = value;
			}
		}

		[
			Category("Behavior"),
			DefaultValue(true),
			Description("Legt fest, ob die Bedienung der Bildlaufleisten über Positionsleiste oder Positionierungszeiger erlaubt sind")
		]
		public bool ThumbActive
		{
			get
			{
				return m_ListForm.ListBox.ThumbActive;
			}
			set
			{
				m_ListForm.ListBox.ThumbActive = value;
			}
		}

		[
			Category("Behavior"),
			DefaultValue(false),
			Description("Legt fest, ob die vertikale Bildlaufleiste immer sichtbar sein soll\n")
		]
		public bool ScrollAlwaysVisible
		{
			get
			{
				return m_ListForm.ListBox.ScrollAlwaysVisible;
			}
			set
			{
				m_ListForm.ListBox.ScrollAlwaysVisible = value;
				Invalidate();
			}
		}

		[
			Category("Appearance"),
			DefaultValue(HorizontalAlignment.Left),
			Description("Legt die Textausrichtung der Listenelemente fest")
		]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return m_ListForm.ListBox.TextAlign;
			}
			// Applied to both the list and the text box; CalcTextBoxPosition reads the list's
			// value to decide on the 2-pixel left indent.
			set
			{
				m_ListForm.ListBox.TextAlign = value;
				m_TextBox.TextAlign = value;
				Invalidate();
			}
		}

		[
			Category("Behavior"),
			DefaultValue(SelectionModes.One)
		]
		internal SelectionModes SelectionMode
		{
			get
			{
				return m_ListForm.ListBox.SelectionMode;
			}
			set
			{
				m_ListForm.ListBox.SelectionMode = value;
				Invalidate();
			}
		}

		[
			Category("Behavior"),
			DefaultValue(ListBoxModes.Manual),
			Description("Gibt an, ob die Liste automatisch (aus den Texten der Sprachumschaltung) oder manuell (über die 'Add'-Methode der Items-Auflistung) mit Elementen gefüllt wird")
		]
		protected ListBoxModes Mode
		{
			get
			{
				return m_ListForm.ListBox.Mode;
			}
			set
			{
				m_ListForm.ListBox.Mode = value;
				Invalidate();
			}
		}

		[
			Category("MelveLor"),
			Description("Verbindung der Selektion im Steuerelement mit einem Prozesswert"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		protected StateItem VWItem
		{
			get
			{
				return m_ListForm.ListBox.VWItem;
			}
		}

		[
			Category("Behavior"),
			Description("Legt fest, wo die angegebenen Texte gesucht werden")
		]
		public MelveLor.LanguageSwitching.TextTypes TextType
		{
			get
			{
				return m_ListForm.ListBox.TextType;
			}
			set
			{
				m_ListForm.ListBox.TextType = value;
				Invalidate();
			}
		}

		[
			Category("Behavior"),
			DefaultValue(""),
			Description("Angabe der Textgruppe zum Lesen von Texten aus der Sprachumschaltung"),
			Editor("MelveLor.LanguageSwitching.Design.TextGroupEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))
		]
		protected string TextGroup
		{
			get
			{
				return m_ListForm.ListBox.TextGroup;
			}
			set
			{
				m_ListForm.ListBox.TextGroup = value;
				Invalidate();
			}
		}

		[
			Category("Behavior"),
			DefaultValue(""),
			Description("Filter für einen Textbereich innerhalb einer Gruppe"),
			Editor("MelveLor.LanguageSwitching.Design.TextPrefixEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))
		]
		protected string TextPrefix
		{
			get
			{
				return m_ListForm.ListBox.TextPrefix;
			}
			set
			{
				m_ListForm.ListBox.TextPrefix = value;
				Invalidate();
			}
		}

		[
			Category("Behavior"),
			DefaultValue(SortModes.None),
			Description("Legt fest, ob die Listenelemente alphabetisch sortiert werden sollen")
		]
		public SortModes Sorted
		{
			get
			{
				return m_ListForm.ListBox.Sorted;
			}
			set
			{
				m_ListForm.ListBox.Sorted = value;
			}
		}

		[
			Category("Behavior"),
			DefaultValue(true),
			Description("Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll")
		]
		public bool UseTouchKeyboard
		{
			get
			{
				return m_bUseTouchKeyboard;
			}
			// Turning the touch keyboard on also makes the box editable; turning it off leaves
			// Editable unchanged.
			set
			{
				m_bUseTouchKeyboard = value;
				if(m_bUseTouchKeyboard)
				{	
					Editable = true;
				}
			}
		}

		/// <summary>
		/// Backing delegate for SelectedIndexChanged.
		/// </summary>
		private EventHandler m_SelectedIndexChangedHandler;

		[Category("Behavior"),
		Description ("Wird ausgelöst, wenn sich die Auswahl im Steuerelement ändert")]
		public event EventHandler SelectedIndexChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_SelectedIndexChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_SelectedIndexChangedHandler -= value;
			}
		}

		/// <summary>
		/// Suppressed while loading; otherwise it stores the current index in m_ilastSelectedIndex
		/// before notifying, so after a raised change the previous index equals the new selection,
		/// and Escape in the list restores that.
		/// </summary>
		protected virtual void OnSelectedIndexChanged()
		{
			if (m_bLoading) return;
			{
				m_ilastSelectedIndex = SelectedIndex;
				if(m_SelectedIndexChangedHandler != null)
				{
					m_SelectedIndexChangedHandler(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Calls Control's non-public ShouldSerializeFont by reflection and serializes the font
		/// only when the base would and no font class is set, since a font class supplies the font
		/// through UpdateFont.
		/// </summary>
		private bool ShouldSerializeFont()
		{		
			bool isset;
			System.Windows.Forms.Control obj = this;

			isset = (bool) typeof(Control).InvokeMember("ShouldSerializeFont", 
				System.Reflection.BindingFlags.InvokeMethod | 
				System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Instance, 
				null, obj, null);
			return isset && string.IsNullOrEmpty(m_LocalizedFont.FontClass);
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			// Setting the font goes through OnFontChanged, which passes it on to the list and the
			// text box.
			set
			{
				base.Font = value;
			}
		}

		[Category("Appearance"),
		DefaultValue(""),
		Description("Bezug auf eine Fontklassendefinition aus der Projektdatenbank"),
		Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClass
		{
			get
			{
				return m_LocalizedFont.FontClass;
			}
			// The font class is stored both here and on the list box, and the resolved font is
			// applied at once.
			set
			{
				m_LocalizedFont.FontClass = value;
				m_ListForm.ListBox.FontClass = value;
				UpdateFont();
				Invalidate();
			}
		}

		/// <summary>
		/// Leaves the font unchanged when no font class is set or the class yields no font.
		/// </summary>
		private void UpdateFont()
		{	
			if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
			{

				Font f = m_LocalizedFont.GetFont();
				if (f != null)
				{
					Font = f;
				}
			}
			
		}

		/// <summary>
		/// A language switch reloads the font of the font class.
		/// </summary>
		private void m_Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			UpdateFont();
			Invalidate();
		}

		/// <summary>
		/// Releasing the mouse on the list, e.g. after clicking an item, closes it.
		/// </summary>
		private void ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			myLostFocus();
			Invalidate();
		}

		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Legt den Index des selektierten Listenelementes fest oder gibt ihn zurück")]
		public int SelectedIndex
		{
			get
			{
				return m_ListForm.ListBox.SelectedIndex;
			}
			// Ignored while loading. Example: changing from 1 to 4 selects row 4, sets Text to its
			// text and raises SelectedIndexChanged; setting -1 clears Text unless the box is
			// editable and ClearText is off; setting the current value only updates
			// m_ilastSelectedIndex.
			set
			{
				if (m_bLoading) return;
				m_ilastSelectedIndex = m_ListForm.ListBox.SelectedIndex;
				if(m_ListForm.ListBox.SelectedIndex != value)
				{
					m_ListForm.ListBox.SelectedIndex = value;
					if (value == -1)
					{
						if (Editable)
						{
							if ((m_ilastSelectedIndex != -1) || (m_ListForm.ListBox.SelectedIndex == -1))
							{
								if (m_bClearText)
								{
									this.Text = "";
								}								
							}
						}
						if (!Editable)
						{
							this.Text = "";
						}
					}
					else
					{
						if((m_ListForm.ListBox.SelectedIndex > -1)
							&&(m_ListForm.ListBox.SelectedIndex < m_ListForm.ListBox.Items.Count))
						{
							this.Text = m_ListForm.ListBox.Items[m_ListForm.ListBox.SelectedIndex].Text;
						}
					}
					if (m_ilastSelectedIndex != m_ListForm.ListBox.SelectedIndex)
					{
						OnSelectedIndexChanged();
					}
				}
			}
		}
		
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Legt bei einer Mehrfachselektion die Indizes der selektierten Listenelemente fest oder gibt sie zurück")]
		public int[] SelectedIndices
		{
			get
			{
				return m_ListForm.ListBox.SelectedIndices;
			}
			set
			{
				m_ListForm.ListBox.SelectedIndices = value;
			}
		}
		
		/// <summary>
		/// Forwarded to the list box; unlike the SelectedIndex setter it does not update Text
		/// directly.
		/// </summary>
		public void SetSelected(int index, bool val)																						 
		{
			m_ListForm.ListBox.SetSelected(index, val);	
		}

		public bool GetSelected(int index)
		{	
			return m_ListForm.ListBox.GetSelected(index);
		}

		public void RemoveAllSelected()
		{
			m_ListForm.ListBox.DeleteSelection();
		}

		public void ClearSelected()
		{
			m_ListForm.ListBox.ClearSelected();
		}
		
		/// <summary>
		/// Empties the list, the text and both index trackers, so the next selection counts as a
		/// change from -1.
		/// </summary>
		public void Clear()
		{
			m_ListForm.ListBox.RemoveAll();
			m_ListForm.ListBox.Clear();
			this.Text = "";
			m_iActSelect = -1;
			m_ilastSelectedIndex = -1;
			Invalidate();
		}
		/// <summary>
		/// Same reset as Clear when the item collection is cleared elsewhere, leaving the list
		/// itself alone.
		/// </summary>
		private void Items_CollectionCleared(object sender, System.EventArgs e)
		{
			this.Text = "";
			m_iActSelect = -1;
			m_ilastSelectedIndex = -1;
			Invalidate();
		}

		/// <summary>
		/// Escape in the open list puts back the previous selection, clears the text by the same
		/// rules as the SelectedIndex setter when that selection is -1, and closes the list.
		/// </summary>
		private void ListForm_EscapeOnComboListForm(object sender)
		{
			m_ListForm.ListBox.SelectedIndex = m_ilastSelectedIndex;			
			if (m_ilastSelectedIndex == -1)
			{
				if(!Editable)
				{
					Text = "";
				}
				else
				{
					if (m_bClearText)
					{
						Text = "";
					}
				}
			}
			myLostFocus();
			m_TextBox.Invalidate();
		}

		private void ListForm_EnterOnComboListForm(object sender)
		{			
			myLostFocus();
			Invalidate();
		}

		/// <summary>
		/// Mirrors typed text into base.Text so the Text getter returns the edit without writing
		/// back into the text box.
		/// </summary>
		private void TextBox_TextChanged(object sender, System.EventArgs e)
		{
			base.Text = m_TextBox.Text;
		}

		/// <summary>
		/// After the list reloads its texts, Text is refreshed from the selected item, or cleared
		/// when the index is out of range, and SelectedIndexChanged is raised when the index
		/// differs from the previous one.
		/// </summary>
		private void ListForm_TextGroupChanged(object sender, EventArgs e)
		{
			int iIndex = m_ListForm.ListBox.SelectedIndex;
			if(iIndex > - 1 && iIndex < m_ListForm.ListBox.Items.Count)
			{
				Text = m_ListForm.ListBox.Items[iIndex].Text;
			}
			else
			{
				Text = "";
			}
				
			if(m_ilastSelectedIndex != m_ListForm.ListBox.SelectedIndex)
			{
				m_ilastSelectedIndex = m_ListForm.ListBox.SelectedIndex; 
				OnSelectedIndexChanged();
			}
			
		}

		private void ListForm_CloseComboListForm2(object sender, EventArgs e)
		{
			myLostFocus();
			Invalidate();
		}

		/// <summary>
		/// Pair with EndUpdate around bulk item changes; EndUpdate also repaints this control.
		/// </summary>
		public void BeginUpdate()
		{
			m_ListForm.ListBox.BeginUpdate();			
		}

		public void EndUpdate()
		{
			m_ListForm.ListBox.EndUpdate();
			Invalidate();
		}
	}
}
