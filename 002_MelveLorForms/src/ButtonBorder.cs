/*
 * Holds the style, width and three colours of a button border, which the property grid shows as an
 * expandable property, and paints that border. Every setter raises ViewChanged so an owner can
 * repaint. DrawBorder chooses the drawing by Style. When asked to inflate, it shrinks the caller's
 * rectangle by the border thickness so content can be painted inside. In the unpressed and
 * user-defined cases this is the thickness CalculatedWidth reports. A Style other than the four
 * handled ones draws nothing and leaves the rectangle unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ButtonBorder
	{
		ButtonBorderStyle m_eStyle;
		int m_nWidth = 2;
		System.Drawing.Color m_clr1 = SystemColors.ControlDark;
		System.Drawing.Color m_clr2 = SystemColors.ControlLightLight;
		System.Drawing.Color m_clr3 = Color.Black;

		public ButtonBorder()
		{
		}

		/// <summary>
		/// A type converter's string conversion falls back to ToString, so the collapsed row in the
		/// property grid shows the style name.
		/// </summary>
		public override string ToString()
		{
			return m_eStyle.ToString();
		}

		[DefaultValue(ButtonBorderStyle.WindowsStandard)]
		[Description("Festlegung des generellen Aussehens der Umrandung")]
		public ButtonBorderStyle Style
		{
			get { return m_eStyle; }
			set
			{
				m_eStyle = value;
				FireViewChanged();
			}
		}

		[DefaultValue(2)]
		[Description("Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt")]
		public int Width
		{
			get { return m_nWidth; }
			set
			{
				m_nWidth = value;
				FireViewChanged();
			}
		}

		[Browsable(false)]
		public int CalculatedWidth
		{
			get
			{
				// For example, UserDefSingle with Width 3 gives 4: a one-pixel outer frame plus
				// three pixels of bevel. Unhandled styles report 0, matching DrawBorder, which
				// draws nothing for them.
				switch (m_eStyle)
				{
					case ButtonBorderStyle.WindowsStandard:
					case ButtonBorderStyle.Switch:
						return 2;
					case ButtonBorderStyle.UserDef:
						return m_nWidth;
					case ButtonBorderStyle.UserDefSingle:
						return m_nWidth + 1;
					default:
						return 0;
				}
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "ControlDark")]
		[Description("Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color Color1
		{
			get { return m_clr1; }
			set
			{
				m_clr1 = value;
				FireViewChanged();
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "ControlLightLight")]
		[Description("Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color Color2
		{
			get { return m_clr2; }
			set
			{
				m_clr2 = value;
				FireViewChanged();
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "Black")]
		[Description("Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color Color3
		{
			get { return m_clr3; }
			set
			{
				m_clr3 = value;
				FireViewChanged();
			}
		}

		#region public

		/// <summary>
		/// Always shrinks rcBounds to the area inside the border.
		/// </summary>
		public void DrawBorder(Graphics g, ref Rectangle rcBounds, bool down, bool selected)
		{
			DrawBorder(g, ref rcBounds, true, down, selected);
		}

		public void DrawBorder(Graphics g, ref Rectangle rcBounds, bool bInflate, bool down, bool selected)
		{
			switch (m_eStyle)
			{
				// Returns before any drawing, so rcBounds stays as it was.
				default:
					return;
				case ButtonBorderStyle.WindowsStandard:
					if (down)
						MelveLor.Forms.Internals.CtrlPaint.DrawButtonDownBorder(g, ref rcBounds, bInflate);
					else
					{
						// The selection frame and up-bevel are drawn on a copy, so the caller's
						// rectangle shrinks by exactly 2 whether or not the black frame was added.
						Rectangle rc = rcBounds;
						if (selected)
						{
							g.DrawRectangle(Pens.Black, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
							rc.Inflate(-1, -1);
						}
						MelveLor.Forms.Internals.CtrlPaint.DrawButtonUpBorder(g, ref rc, false);
						if (bInflate)
							rcBounds.Inflate(-2, -2);
					}
					break;
				case ButtonBorderStyle.Switch:
					// Same as WindowsStandard, except that the pressed state uses the lowered
					// border.
					if (down)
						MelveLor.Forms.Internals.CtrlPaint.DrawLoweredBorder(g, ref rcBounds, bInflate);
					else
					{
						Rectangle rc = rcBounds;
						if (selected)
						{
							g.DrawRectangle(Pens.Black, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
							rc.Inflate(-1, -1);
						}
						MelveLor.Forms.Internals.CtrlPaint.DrawButtonUpBorder(g, ref rc, false);
						if (bInflate)
							rcBounds.Inflate(-2, -2);
					}
					break;
				case ButtonBorderStyle.UserDef:
					// DrawUserDefBorder gets the rectangle by value, so only this step shrinks it.
					// With Width 0 nothing is drawn and nothing shrinks.
					DrawUserDefBorder(g, rcBounds, down);
					if (bInflate)
						rcBounds.Inflate(-m_nWidth, -m_nWidth);
					break;
				case ButtonBorderStyle.UserDefSingle:
					// A one-pixel Color3 frame, with the user-defined bevel inside it. For
					// example, Width 2 and bounds (0,0,20,20) give the bevel in (1,1,18,18) and
					// leave rcBounds at (3,3,14,14).
					Rectangle rcSingle;
					rcSingle = rcBounds;
					Pen pn = new Pen(m_clr3);
					g.DrawRectangle(pn, rcSingle.Left, rcSingle.Top, rcSingle.Width - 1, rcSingle.Height - 1);
					rcSingle.Inflate(-1, -1);
					DrawUserDefBorder(g, rcSingle, down);
					rcSingle.Inflate(-m_nWidth, -m_nWidth);
					pn.Dispose();
					if (bInflate)
						rcBounds.Inflate(-(m_nWidth + 1), -(m_nWidth + 1));
					break;
			}
		}

		#endregion

		#region privates

		private void DrawUserDefBorder(Graphics g, Rectangle rcBounds, bool bDown)
		{
			// A width of 0 would make nB -1 and give inverted polygons, so nothing is drawn.
			if (m_nWidth == 0)
				return;

			// nB is the inset of the bevel's inner corners. For example, Width 3 on (0,0,10,10)
			// gives the top-left band (0,8),(0,0),(8,0),(6,2),(2,2),(2,6).
			int nB = m_nWidth - 1;

			Rectangle rc = rcBounds;
			Point[] pnts = new Point[6];
			// The top-left band gets Color2 when up and Color1 when down. With the default colours
			// it is light when raised and dark when pressed.
			Color clr = bDown ? Color1 : Color2;
			Pen pn = new Pen(clr);
			SolidBrush br = new SolidBrush(clr);

			pnts[0].X = rc.Left;
			pnts[0].Y = rc.Bottom - 2;
			pnts[1].X = rc.Left;
			pnts[1].Y = rc.Top;
			pnts[2].X = rc.Right - 2;
			pnts[2].Y = rc.Top;
			pnts[3].X = (rc.Right - nB) - 2;
			pnts[3].Y = rc.Top + nB;
			pnts[4].X = rc.Left + nB;
			pnts[4].Y = rc.Top + nB;
			pnts[5].X = rc.Left + nB;
			pnts[5].Y = (rc.Bottom - nB) - 2;

			// Both drawing and filling are done, so the polygon's edge pixels are covered as well
			// as its inside.
			g.DrawPolygon(pn, pnts);
			g.FillPolygon(br, pnts);

			pn.Dispose();
			br.Dispose();

			// The bottom-right band takes the other colour. For the same example it runs
			// (0,9),(9,9),(9,0),(7,2),(7,7),(2,7).
			clr = bDown ? Color2 : Color1;
			pn = new Pen(clr);
			br = new SolidBrush(clr);

			pnts[0].X = rc.Left;
			pnts[0].Y = rc.Bottom - 1;
			pnts[1].X = rc.Right - 1;
			pnts[1].Y = rc.Bottom - 1;
			pnts[2].X = rc.Right - 1;
			pnts[2].Y = rc.Top;
			pnts[3].X = (rc.Right - nB) - 1;
			pnts[3].Y = rc.Top + nB;
			pnts[4].X = (rc.Right - nB) - 1;
			pnts[4].Y = (rc.Bottom - nB) - 1;
			pnts[5].X = rc.Left + nB;
			pnts[5].Y = (rc.Bottom - nB) - 1;

			g.DrawPolygon(pn, pnts);
			g.FillPolygon(br, pnts);

			pn.Dispose();
			br.Dispose();
		}

		private void DrawRaisedBorder(Graphics g, Rectangle rcBounds)
		{
			// rcBounds is a local copy here, so the shrinking done by this call and the loop below
			// never reaches the caller.
			MelveLor.Forms.Internals.CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, true);

			if (m_nWidth > 0)
			{
				Pen pn = new Pen(m_clr3);

				// Draws Width concentric one-pixel Color3 rectangles, each one pixel inside the
				// last. A final Color1 rectangle is then drawn inside them.
				for (int i = 0; i < m_nWidth; i++)
				{
					g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
					rcBounds.Inflate(-1, -1);
				}

				pn.Dispose();
			}

			Pen pnHL = new Pen(Color1);
			g.DrawRectangle(pnHL, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);

			rcBounds.Inflate(-1, -1);
			pnHL.Dispose();
		}

		private void DrawFrameBorder(Graphics g, Rectangle rcBounds)
		{
			MelveLor.Forms.Internals.CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, true);

			if (m_nWidth > 0)
			{
				Pen pn = new Pen(m_clr3);

				for (int i = 0; i < m_nWidth; i++)
				{
					g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
					rcBounds.Inflate(-1, -1);
				}

				pn.Dispose();
			}

			// Same as the raised border, but it ends with a lowered bevel inside the Color3 rings
			// instead of a Color1 line.
			MelveLor.Forms.Internals.CtrlPaint.DrawLoweredBorder(g, ref rcBounds, true);
		}

		private void DrawGroupBoxBorder(Graphics g, Rectangle rcBounds)
		{
			Pen pn = new Pen(SystemColors.ControlLightLight);
			// A light rectangle offset one pixel down-right, then a dark one over it, gives a
			// two-tone etched edge. The two lines after that redraw the bottom and right edges in
			// the light colour.
			g.DrawRectangle(pn, rcBounds.Left + 1, rcBounds.Top + 1, rcBounds.Width - 1, rcBounds.Height - 1);
			pn.Color = SystemColors.ControlDark;
			g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 2, rcBounds.Height - 2);
			pn.Color = SystemColors.ControlLightLight;
			g.DrawLine(pn, rcBounds.Left, rcBounds.Bottom - 1, rcBounds.Right, rcBounds.Bottom - 1);
			g.DrawLine(pn, rcBounds.Right - 1, rcBounds.Bottom - 1, rcBounds.Right - 1, rcBounds.Top);
			pn.Dispose();
		}

		#endregion

		#region events

		[Description("Wird ausgelöst, wenn sich die Umrandungsdarstellung durch die Änderung einer Eigenschaft geändert hat")]
		public event EventHandler ViewChanged;
		private void FireViewChanged()
		{
			// Raised synchronously from every setter, even when the new value equals the old one.
			if (ViewChanged != null)
				ViewChanged(this, new EventArgs());
		}

		#endregion
	}
}
