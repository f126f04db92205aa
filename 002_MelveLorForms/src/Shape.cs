/*
 * Draws a geometric shape whose fill colour follows the state of a bound process variable, and
 * passes that variable's events on to the control's own subscribers. The constructor sets up
 * owner-drawn, double-buffered painting and repaints when FillColors changes. OnEndInit attaches
 * the StateItem, depending on the hosting form's activation mode. A state change repaints the
 * control and re-raises Change. OnPaint takes its colour from CurrentFillColor: the blink colour,
 * else the FillColors entry at the state index, else White. Dispose detaches and disposes the
 * item. SliderScrollEventArgs carries a previous and a new value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MelveLor;
using MelveLor.Internals;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;


namespace MelveLor.Forms
{
	///<summary>Steuerelement, das eine geometrische Form mit Farbumschlag darstellt</summary>
	[
		Description("Steuerelement, das eine geometrische Form mit Farbumschlag darstellt"),
		DefaultEvent("Change"),
		Designer("MelveLor.Forms.Design.ShapeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")
	]
	public class Shape : MelveLor.Forms.Internals.ControlBase
	{
		///<summary>Wird ausgelöst, wenn sich der Wert der angebundenen Variablen ändert</summary>
		[Description("Wird ausgelöst, wenn sich der Wert der angebundenen Variablen ändert"), Category("MelveLor")]
		public event StateChangeHandler Change;

		///<summary>Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert</summary>
		[Description("Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert"), Category("MelveLor")]
		public event BitChangeHandler BitChange;

		#region members

		/// <summary>
		/// Picks the branch in OnPaint and DrawTriangle; any value that OnPaint's switch does not
		/// list is drawn by DrawTriangle.
		/// </summary>
		private Shapes m_eOutline;
		private Color  m_clrBorder = SystemColors.ControlText;
		/// <summary>
		/// When this is zero or negative, OnPaint and DrawRoundedRect use a 1-pixel pen in the fill
		/// colour, so no separate border colour shows.
		/// </summary>
		private int    m_nBorderWidth = 1;
		/// <summary>
		/// The item's State, cast to int, is the index into m_FillColors.
		/// </summary>
		private StateItem m_Item = new StateItem();
		private ColorCollection m_FillColors = new ColorCollection();

		#endregion


		///<summary>MelveLor.Forms.Shape</summary>
		public Shape()
		{
			// The paint logic depends on the size, so ResizeRedraw is needed; without it a resize
			// would leave stale drawing. The control cannot take focus.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);

			m_FillColors.CollectionChanged += new ColorCollectionChangedHandler(OnColorCollectionChanged);

			// Setting a transparent BackColor throws unless SupportsTransparentBackColor was
			// enabled first, so this must stay after the SetStyle calls.
			BackColor = Color.Transparent;
		}

		#region destructors

		protected override void Dispose(bool disposing)
		{
			// The item is detached and disposed before the base control is torn down.
			DisposeItem();

			base.Dispose(disposing);
		}

		#endregion


		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
			// The m_bInitialized guard keeps a repeated EndInit from attaching the item again.
			if(!m_bInitialized)
			{
				AttachItemLogic();
				base.OnEndInit();
			}
		}


		private void AttachItemLogic()
		{
			Form form = FindForm();

			// On a form that implements IVariableActivator, the item is attached now only if the
			// mode is ActivateOnLoad or the form is already visible. Otherwise it stays detached
			// until AttachItems is called. With no form, or any other form, it attaches at once.
			if(form != null && form is IVariableActivator)
			{
				if(((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad ||
					form.Visible)
					AttachItem();
			}
			else
				AttachItem();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = null;
			g = pe.Graphics;

			// Clears the whole client area with BackColor before drawing the shape.
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			Color background = BackColor;
			SolidBrush brush = new SolidBrush(background);
			g.FillRectangle(brush, rect);
			brush.Dispose();

			// A Width×Height rectangle outline would reach one pixel past the client area. For
			// Width 100 the right edge becomes x=99.
			rect.Width -= 1;
			rect.Height -= 1;

			Color clrAnim = CurrentFillColor;
			Pen renderPen = new Pen(m_nBorderWidth > 0 ? m_clrBorder : clrAnim, (m_nBorderWidth > 0 ? m_nBorderWidth : 1));
			SolidBrush renderBrush = new SolidBrush(clrAnim);

			if(m_eOutline == Shapes.Circle || m_eOutline == Shapes.Square)
			{
				// Centres a square in the longer dimension. Example: 100×60 becomes 99×59;
				// Inflate(-20,0) gives x=20, width 59.
				if(Width != Height)
				{
					if(Width > Height)
						rect.Inflate((Height - Width) / 2, 0);
					else 
						rect.Inflate(0, (Width - Height) / 2);

				}
			}

			// The pen is centred on the outline, so the shape is inset by half the border width to
			// keep the border inside. Example: width 4 gives n=2, and 55×55 at (22,2) is built
			// from 59×59 at (20,0). An even width then adds 1 back.
			int n = m_nBorderWidth / 2;
			if(n >= 1)
				rect.Inflate(-n , -n);
			
			if(m_nBorderWidth % 2 == 0)
			{
				rect.Width += 1;
				rect.Height += 1;
			}

			// The default branch handles every triangle variant.
			switch(m_eOutline)
			{
				case Shapes.Rect:
				case Shapes.Square:
					g.FillRectangle(renderBrush, rect);
					g.DrawRectangle(renderPen, rect);
					break;
				case Shapes.RoundedRect:
					DrawRoundedRect(g, rect);
					break;
				case Shapes.Ellipse:
				case Shapes.Circle:
					g.FillEllipse(renderBrush, rect);
					g.DrawEllipse(renderPen, rect);
					break;
				default:
					DrawTriangle(g, rect, renderBrush, renderPen);
					break;
			}
			renderPen.Dispose();
			renderBrush.Dispose();
		}

		/// <summary>
		/// The corners use a rectangle built from the client size at (1,1), not rectOrg, so
		/// OnPaint's inset and square adjustments have no effect here. The background is filled
		/// with SystemColors.Control.
		/// </summary>
		private void DrawRoundedRect(Graphics g, Rectangle rectOrg)
		{
			Rectangle rectNew = new Rectangle(1, 1, Width - 1, Height - 1);

			SolidBrush brush = new SolidBrush(SystemColors.Control);
			g.FillRectangle(brush, rectNew);

			// The corner ellipses take one fifth of each dimension. Example: for 100×50, x=20 and
			// y=10, so r1=(1,1,20,10) and r2=(79,1,20,10).
			int x = Width / 5;
			int y = Height / 5;
			Rectangle r1 = new Rectangle(rectNew.X, rectNew.Y, x, y);
			Rectangle r2 = new Rectangle(rectNew.Width - x, rectNew.Y, x, y);
			Rectangle r3 = new Rectangle(rectNew.X, rectNew.Height - y, x, y);
			Rectangle r4 = new Rectangle(rectNew.Width - x, rectNew.Height - y, x, y);

			brush.Color = CurrentFillColor;
			g.FillEllipse(brush, r1);
			g.FillEllipse(brush, r2);
			g.FillEllipse(brush, r3);
			g.FillEllipse(brush, r4);

			Pen pen = new Pen(m_nBorderWidth > 0 ? m_clrBorder : CurrentFillColor, (m_nBorderWidth > 0 ? m_nBorderWidth : 1));
			g.DrawEllipse(pen, r1);
			g.DrawEllipse(pen, r2);
			g.DrawEllipse(pen, r3);
			g.DrawEllipse(pen, r4);

			// Two cross rectangles fill between the corners. Continuing the example:
			// r5=(11,1,79,49) and r6=(1,6,98,39).
			Rectangle r5 = new Rectangle(r1.X + (r1.Width / 2), r1.Y, r2.X, r4.Y + r4.Height);
			Rectangle r6 = new Rectangle(r1.X, r1.Y + (r1.Height / 2), r2.X + r2.Width - 1, r4.Y);
			g.FillRectangle(brush, r5);
			g.FillRectangle(brush, r6);

			// The top and bottom lines of r5 and the left and right lines of r6 form the straight
			// edges of the border.
			g.DrawLine(pen, r5.X, r5.Y, r5.X + r5.Width, r5.Y);
			g.DrawLine(pen, r5.X, r5.Y + r5.Height - 1, r5.X + r5.Width, r5.Y + r5.Height - 1);

			g.DrawLine(pen, r6.X, r6.Y, r6.X, r6.Y + r6.Height);
			g.DrawLine(pen, r6.X + r6.Width, r6.Y, r6.X + r6.Width, r6.Y + r6.Height);

			pen.Dispose();
			brush.Dispose();
		}

		private void DrawTriangle(Graphics g, Rectangle rcBounds, SolidBrush brFill, Pen penBorder)
		{
			// Variants 1–4 point up, down, right and left. Variants 5–8 have their right angle at
			// bottom-left, bottom-right, top-left and top-right. An unlisted value leaves all
			// points at (0,0).
			Point[] points = new Point[4];
			Rectangle r = rcBounds;

			switch(m_eOutline)
			{
				case Shapes.Triangle1:
					points[0].X = r.Left;
					points[0].Y = r.Bottom;
					points[1].X = r.Left + r.Width / 2;
					points[1].Y = r.Top;
					points[2].X = r.Right;
					points[2].Y = r.Bottom;
					break;
				case Shapes.Triangle2:
					points[0].X = r.Left;
					points[0].Y = r.Top;
					points[1].X = r.Left + r.Width / 2;
					points[1].Y = r.Bottom;
					points[2].X = r.Right;
					points[2].Y = r.Top;
					break;
				case Shapes.Triangle3:
					points[0].X = r.Left;
					points[0].Y = r.Top;
					points[1].X = r.Left;
					points[1].Y = r.Bottom;
					points[2].X = r.Right;
					points[2].Y = r.Top + r.Height / 2;
					break;
				case Shapes.Triangle4:
					points[0].X = r.Left;
					points[0].Y = r.Top + r.Height / 2;
					points[1].X = r.Right;
					points[1].Y = r.Top;
					points[2].X = r.Right;
					points[2].Y = r.Bottom;
					break;
				case Shapes.Triangle5:
					points[0].X = r.Left;
					points[0].Y = r.Top;
					points[1].X = r.Left;
					points[1].Y = r.Bottom;
					points[2].X = r.Right;
					points[2].Y = r.Bottom;
					break;
				case Shapes.Triangle6:
					points[0].X = r.Left;
					points[0].Y = r.Bottom;
					points[1].X = r.Right;
					points[1].Y = r.Top;
					points[2].X = r.Right;
					points[2].Y = r.Bottom;
					break;
				case Shapes.Triangle7:
					points[0].X = r.Left;
					points[0].Y = r.Top;
					points[1].X = r.Left;
					points[1].Y = r.Bottom;
					points[2].X = r.Right;
					points[2].Y = r.Top;
					break;
				case Shapes.Triangle8:
					points[0].X = r.Left;
					points[0].Y = r.Top;
					points[1].X = r.Right;
					points[1].Y = r.Top;
					points[2].X = r.Right;
					points[2].Y = r.Bottom;
					break;
			}
			// The fourth point repeats the first to close the outline.
			points[3] = points[0];
			g.FillPolygon(brFill, points);
			g.DrawPolygon(penBorder, points);
		}


		#region Properties

		/// <summary>
		/// This override only adds the colour editor and a Transparent default for the designer.
		/// </summary>
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), DefaultValue(typeof(Color), "Transparent"), Description("Legt die Hintergrundfarbe des Steuerelementes fest")]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		/// <summary>
		/// The designer serializes the collection's contents. Entry i is shown when the variable's
		/// state is i.
		/// </summary>
		[Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Auflistung von Farben, die bei Änderung des Prozesswertes angezeigt werden sollen")]
		public ColorCollection FillColors
		{
			get { return m_FillColors; }
		}

		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Anbindung an eine Prozessvariable")]
		public StateItem VWItem
		{
			get { return m_Item; }
		}

		#region appearance

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor)), DefaultValue(typeof(Color), "ControlText"), Category("Appearance"), Description("Farbe der Umrandung")]
		public Color BorderColor
		{
			get { return m_clrBorder; }
			set { m_clrBorder = value; Invalidate(); }
		}
		
		/// <summary>
		/// Each appearance setter calls Invalidate, so a change shows on the next paint.
		/// </summary>
		[DefaultValue(1), Category("Appearance"), Description("Breite der Umrandung")]
		public int BorderWidth
		{
			get { return m_nBorderWidth; }
			set { m_nBorderWidth = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(Shapes.Rect), Description("Auswahl der geometrischen Form")]
		public Shapes Outline
		{
			get { return m_eOutline; }
			set { m_eOutline = value; Invalidate(); }
		}
		
		#endregion


		protected Color CurrentFillColor
		{
			get 
			{
				// While blinking, the blink colour overrides the state colour.
				if(m_bUseBlinkColor)
					return m_Blink.BlinkColor;

				Color color = Color.White;
				// Any exception from the lookup, such as an index the collection does not accept,
				// gives White. Example: with two colours and state 3, the fill is White.
				try
				{
					color = FillColors[(int)VWItem.State];
				}
				catch(Exception)
				{
					color = Color.White;
				}
				return color;
			}
		}

		#endregion


		#region private methods

		/// <summary>
		/// Removing the handlers before adding them keeps them from being registered twice when
		/// OnEndInit and AttachItems both call this. Removing a handler that is not registered has
		/// no effect.
		/// </summary>
		private void AttachItem()
		{
			if(m_Item  == null)
				return;

			// ensure event handlers are attached
			m_Item.Change -= new StateChangeHandler(OnChange);
			m_Item.BitChange -= new BitChangeHandler(OnBitChange);
			m_Item.Change += new StateChangeHandler(OnChange);
			m_Item.BitChange += new BitChangeHandler(OnBitChange);
			
			if(!m_Item.IsAttached)
				m_Item.Attach();
		}

		private void DetachItem()
		{
			if(m_Item == null)
				return;

			m_Item.Change -= new StateChangeHandler(OnChange);
			m_Item.BitChange -= new BitChangeHandler(OnBitChange);
			// Detach is called even if the item is not attached.
			m_Item.Detach();
		}

		private void DisposeItem()
		{
			if(m_Item == null)
				return;

			// The handlers and the item's attachment are released before the item itself is
			// disposed.
			DetachItem();
			m_Item.Dispose();
		}

		#endregion


		/// <summary>
		/// The control repaints so the fill follows the new state, then re-raises the event with
		/// this control as sender.
		/// </summary>
		protected virtual void OnChange(object sender, StateChangeEventArgs e)
		{
			Invalidate();

			// raise event
			if(Change != null)
				Change(this, e);
		}

		protected virtual void OnBitChange(object sender, BitChangeEventArgs e)
		{
			// raise event
			if(BitChange != null)
				BitChange(this, e);
		}

		/// <summary>
		/// Repaints are skipped while m_bLoading is set, for example while colours are being added
		/// during loading.
		/// </summary>
		private void OnColorCollectionChanged(object collection, int index)
		{
			if(!m_bLoading)
				Invalidate();
		}

		/// <summary>
		/// The IsAttached check, together with AttachItem's handler reset, lets callers invoke this
		/// repeatedly.
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems();
			if(!m_Item.IsAttached)
				AttachItem();
		}


		public override void DetachItems()
		{
			base.DetachItems();
			if(m_Item.IsAttached)
				DetachItem();
		}

		#region IControlDescriptor Members

		/// <summary>
		/// Besides the general control agent, events of the bound StateItem are offered to event
		/// agents.
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			return new Type[]{typeof(ControlEventAgent), typeof(StateItemEventAgent)};
		}

		public override string GetDefaultEvent()
		{
			return "Change";
		}

		#endregion
	}


	#region Argument classes

	///<summary>Argument class for the 'Scroll' event</summary>
	public class SliderScrollEventArgs : EventArgs
	{
		/// <summary>
		/// The values are set by the internal constructor, and the property setters let handlers
		/// overwrite them.
		/// </summary>
		double m_dblPreviousValue;
		double m_dblNewValue;

		internal SliderScrollEventArgs(double previousValue, double newValue)
		{
			m_dblPreviousValue = previousValue;
			m_dblNewValue = newValue;
		}

		public double previousValue
		{
			get { return m_dblPreviousValue; }
			set { m_dblPreviousValue = value; }
		}

		public double newValue
		{
			get { return m_dblNewValue; }
			set { m_dblNewValue = value; }
		}
	}

	#endregion

}
