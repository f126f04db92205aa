/*
 * Stores how a tab control's border looks (a style, a width and three colors) and paints it. Every
 * property setter raises ViewChanged so a listener can repaint, even when the value written is the
 * same. DrawBorder paints according to Style and can shrink the caller's rectangle by the
 * thickness it used. For the styles drawn here, CalculatedWidth returns that same thickness
 * without drawing, so layout can reserve the space first. The user-defined styles build the border
 * from two filled polygons: Color1 for the top and left, Color2 for the bottom and right, and
 * Color3 as an optional outer frame.
 */
namespace MelveLor.Forms
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using MelveLor.Forms.Internals;

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show an instance as a nested, expandable
    /// entry, and the collapsed text comes from ToString.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class TabControlBorder
    {
        [Description("Wird ausgelöst, wenn sich die Umrandungsdarstellung durch die Änderung einer Eigenschaft geändert hat")]
        public event EventHandler ViewChanged;

        /// <summary>
        /// Starts as ButtonUp with width 2 and the dark, light and face system colors. Width and
        /// the colors only take effect through the UserDef styles in DrawBorder.
        /// </summary>
        private TabBorderStyle m_eStyle = TabBorderStyle.ButtonUp;
        private int m_nWidth = 2;
        private Color m_clr1 = SystemColors.ControlDark;
        private Color m_clr2 = SystemColors.ControlLight;
        private Color m_clr3 = SystemColors.Control;
        
        public TabControlBorder()
        {
        }

        public override string ToString()
        {
            return m_eStyle.ToString();
        }

        [DefaultValue(BorderStyle.Lowered)]
        [Description("Festlegung des generellen Aussehens der Umrandung")]
        public TabBorderStyle Style
        {
            get { return m_eStyle; }
            set { m_eStyle = value; FireViewChanged(); }
        }

        [DefaultValue(2)]
        [Description("Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt")]
        public int Width
        {
            get { return m_nWidth; }
            set { m_nWidth = value; FireViewChanged(); }
        }

        [Browsable(false)]
        public int CalculatedWidth
        {
            get
            {
                // Gives the pixel thickness each style uses, matching how far DrawBorder shrinks
                // the rectangle for Single and both UserDef styles. For example, UserDefSingle
                // with Width 3 gives 3 + 1 = 4, where the extra pixel is the Color3 frame. None,
                // and any style not listed, gives 0.
                switch (m_eStyle)
                {
                    case TabBorderStyle.None:
                        return 0;
                    case TabBorderStyle.Single:
                        return 1;
                    case TabBorderStyle.ButtonUp:
                        return 2;
                    case TabBorderStyle.UserDef:
                        return m_nWidth;
                    case TabBorderStyle.UserDefSingle:
                        return m_nWidth + 1;
                }
                return 0;
            }
        }

        [DefaultValue(typeof(System.Drawing.Color), "ControlDark")] 
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
        public Color Color1
        {
            get { return m_clr1; }
            set { m_clr1 = value; FireViewChanged(); }
        }

        [Description("Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [DefaultValue(typeof(System.Drawing.Color), "ControlLight")]
        public Color Color2
        {
            get { return m_clr2; }
            set { m_clr2 = value; FireViewChanged(); }
        }
        
        [DefaultValue(typeof(System.Drawing.Color), "Control")] 
        [Description("Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color Color3
        {
            get { return m_clr3; }
            set { m_clr3 = value; FireViewChanged(); }
        }

        public void DrawBorder(Graphics g, ref Rectangle rcBounds)
        {
            DrawBorder(g, ref rcBounds, true);
        }

        /// <summary>
        /// rcBounds is passed by ref so the caller gets the inner area back. With bInflate true it
        /// shrinks on every side by the border thickness; with false it keeps its size. A style
        /// without a case here draws nothing and leaves rcBounds unchanged.
        /// </summary>
        public void DrawBorder(Graphics g, ref Rectangle rcBounds, bool bInflate)
        {
            switch (m_eStyle)
            {
                case TabBorderStyle.Single:
                    // With a one-pixel pen, DrawRectangle covers Width + 1 by Height + 1 pixels,
                    // so subtracting 1 keeps the outline inside the bounds.
                    g.DrawRectangle(Pens.Black, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
                    if (bInflate)
                        rcBounds.Inflate(-1, -1);
                    break;
                case TabBorderStyle.ButtonUp:
                    // For this style, drawing and shrinking are left to CtrlPaint, which receives
                    // the same ref rectangle and bInflate.
                    CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, bInflate);
                    break;
                case TabBorderStyle.UserDef:
                    DrawUserDefBorder(g, rcBounds);
                    if (bInflate)
                        rcBounds.Inflate(-m_nWidth, -m_nWidth);
                    break;
                case TabBorderStyle.UserDefSingle:
                    // A copy is used so the frame and the inner border can be placed without
                    // moving rcBounds before the final shrink. The inner border sits one pixel
                    // inside the Color3 frame.
                    Rectangle r = rcBounds;
                    Pen p = new Pen(m_clr3);
                    g.DrawRectangle(p, r.Left, r.Top, r.Width - 1, r.Height - 1);
                    p.Dispose();
                    r.Inflate(-1, -1);
                    DrawUserDefBorder(g, r);
                    if (bInflate)
                        rcBounds.Inflate(-(m_nWidth + 1), -(m_nWidth + 1));
                    break;
            }
        }

        private void DrawUserDefBorder(Graphics g, Rectangle rcBounds)
        {
            // A width of 0 draws nothing, so a UserDef border with Width 0 is invisible but still
            // reserves no space.
            if (m_nWidth == 0) return;
            // nDist is how far the inner edge of each band lies from its outer edge. The diagonal
            // points at the ends of each polygon form mitred corners where the two colors meet.
            int nDist = m_nWidth - 1;
            Rectangle r = rcBounds;
            Point[] pts = new Point[6];

            Pen p = new Pen(Color1);
            SolidBrush brush = new SolidBrush(Color1);

            // The first polygon, in Color1, is the top-left band: down the outer left edge, across
            // the outer top, diagonally inward, back along the inner top and down the inner left.
            // For r = (0,0,100,50) and Width 2 (nDist 1), the points are (0,48), (0,0), (98,0),
            // (97,1), (1,1), (1,47).
            pts[0].X = r.Left;
            pts[0].Y = r.Bottom - 2;

            pts[1].X = r.Left;
            pts[1].Y = r.Top;

            pts[2].X = r.Right - 2;
            pts[2].Y = r.Top;

            pts[3].X = r.Right - nDist - 2;
            pts[3].Y = r.Top + nDist;

            pts[4].X = r.Left + nDist;
            pts[4].Y = r.Top + nDist;

            pts[5].X = r.Left + nDist;
            pts[5].Y = r.Bottom - nDist - 2;

            // Both outline and fill are painted in the same color. At Width 1 (nDist 0) the
            // polygon has no area and only the outline shows, which gives a one-pixel line.
            g.DrawPolygon(p, pts);
            g.FillPolygon(brush, pts);

            p.Dispose();
            brush.Dispose();

            p = new Pen(Color2);
            brush = new SolidBrush(Color2);

            // The second polygon, in Color2, is the bottom-right band and is drawn after the
            // first, so it covers any overlap. With the same example its points are (0,49),
            // (99,49), (99,0), (98,1), (98,48), (1,48).
            pts[0].X = r.Left;
            pts[0].Y = r.Bottom - 1;

            pts[1].X = r.Right - 1;
            pts[1].Y = r.Bottom - 1;

            pts[2].X = r.Right - 1;
            pts[2].Y = r.Top;

            pts[3].X = r.Right - nDist - 1;
            pts[3].Y = r.Top + nDist;

            pts[4].X = r.Right - nDist - 1;
            pts[4].Y = r.Bottom - nDist - 1;

            pts[5].X = r.Left + nDist;
            pts[5].Y = r.Bottom - nDist - 1;

            g.DrawPolygon(p, pts);
            g.FillPolygon(brush, pts);

            p.Dispose();
            brush.Dispose();
        }

        private void DrawRaisedBorder(Graphics g, Rectangle rcBounds)
        {
            CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, true);
            if (m_nWidth > 0)
            {
                Pen p3 = new Pen(m_clr3);
                for (int i = 0; i < m_nWidth; i++)
                {
                    g.DrawRectangle(p3, rcBounds.Left, rcBounds.Top,
                            rcBounds.Width - 1, rcBounds.Height - 1);
                    rcBounds.Inflate(-1, -1);
                }
                p3.Dispose();
            }
            Pen p1 = new Pen(m_clr1);
            g.DrawRectangle(p1, rcBounds.Left, rcBounds.Top,
                    rcBounds.Width - 1, rcBounds.Height - 1);
            rcBounds.Inflate(-1, -1);
            p1.Dispose();
        }

        private void DrawFrameBorder(Graphics g, Rectangle rcBounds)
        {
            CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, true);
            if (m_nWidth > 0)
            {
                Pen p3 = new Pen(m_clr3);
                for (int i = 0; i < m_nWidth; i++)
                {
                    g.DrawRectangle(p3, rcBounds.Left, rcBounds.Top,
                            rcBounds.Width - 1, rcBounds.Height - 1);
                    rcBounds.Inflate(-1, -1);
                }
                p3.Dispose();
            }
            CtrlPaint.DrawLoweredBorder(g, ref rcBounds, true);
        }

        private void DrawGroupBoxBorder(Graphics g, Rectangle rcBounds)
        {
            Pen p = new Pen(SystemColors.ControlLightLight);
            g.DrawRectangle(p, rcBounds.Left + 1, rcBounds.Top + 1,
                rcBounds.Width - 1, rcBounds.Height - 1);
            p.Color = SystemColors.ControlDark;
            g.DrawRectangle(p, rcBounds.Left, rcBounds.Top,
                rcBounds.Width - 2, rcBounds.Height - 2);
            p.Color = SystemColors.ControlLightLight;
            g.DrawLine(p, rcBounds.Left, rcBounds.Bottom - 1,
                rcBounds.Right, rcBounds.Bottom - 1);
            g.DrawLine(p, rcBounds.Right - 1, rcBounds.Bottom - 1,
                rcBounds.Right - 1, rcBounds.Top);
            p.Dispose();
        }

        /// <summary>
        /// Raises ViewChanged only when a handler is attached, with this border as sender and empty
        /// EventArgs.
        /// </summary>
        private void FireViewChanged()
        {
            if (ViewChanged != null)
                ViewChanged(this, new EventArgs());
        }

    }
}
