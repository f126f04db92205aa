/*
 * Draws a semicircular needle gauge as a Windows Forms control whose needle follows the value of a
 * bound analog item. The static parts (control border, meter face, bevelled edges, major and minor
 * ticks, scale labels) are drawn once into a cached bitmap by ReCalcNPaintBitmap. Each OnPaint
 * copies that bitmap and then draws only the needle and its caps on top. The m_bRecalculate flag
 * links the two paths: property setters, range changes, resize, font, back colour and border
 * changes set it and invalidate, while item value changes only invalidate. Every position comes
 * from CalculateAngle, which maps a value onto 0..100 across the min–max range, and from
 * ValuePosition, which places that number on an arc running from the left end of the face over the
 * top to the right end.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using MelveLor;
using MelveLor.DataAccess;

namespace MelveLor.Forms
{
	/// <summary>
	/// Needle gauge control. Its range comes from MinValue and MaxValue, and the needle position
	/// comes from the bound VWItem.
	/// </summary>
	[global::System.ComponentModel.DesignerAttribute("MelveLor.Forms.Design.MeterDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=" +
		"neutral, PublicKeyToken=3d70d0e64510241c")]
	[global::System.ComponentModel.DescriptionAttribute("Steuerelement, das ein Zeigerinstrument darstellt")]
	public class Meter : global::MelveLor.Forms.Internals.ContainerControlBase
	{
		/// <summary>
		/// Hub shape drawn by DrawPointerStartCabs: Dot fills a circle and Rect fills a square.
		/// With None, DrawMeter skips the hub call.
		/// </summary>
		internal enum PointerStartCabs
		{
			Dot = 0,
			Rect = 1,
			None = 2,
		}
		/// <summary>
		/// Tip decoration handled by DrawPointerEndCabs. Anker draws two lines back from the tip;
		/// with None, DrawPointer skips the call.
		/// </summary>
		internal enum PointerEndCabs
		{
			Arrow = 0,
			Anker = 1,
			None = 2,
		}
		internal enum MeterScalePositions
		{
			OuterScale = 0x0,
			InnerScale = 0x1,
		} 
		
		private global::System.ComponentModel.Container components = null;

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			// These steps run whether or not disposing is true, so the range values and the bound
			// item are unhooked and disposed on either path. Only the components container waits
			// for disposing.
			m_MinValue.Change -= new global::MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MinValue_Change);
			m_MaxValue.Change -= new global::MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MaxValue_Change);
			
			m_MinValue.Dispose();
			m_MaxValue.Dispose();
			
			// Removes the OnChange handler and detaches the item before disposing it.
			DisposeItem();
			
			if( disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region private members

		/// <summary>
		/// Extra inset applied inside the drawn border; ReCalcNPaintBitmap uses it only when it is
		/// positive.
		/// </summary>
		private int m_iMargin = 0;
		/// <summary>
		/// Ticks at or above this value are drawn red, but only while it is greater than zero.
		/// </summary>
		private int m_iCriticalValue = 0;
		/// <summary>
		/// Radius of the inner face edge. Tick lengths, label ring and needle length are all
		/// derived from it.
		/// </summary>
		private int m_iInnerBorderRadius = 0;
		/// <summary>
		/// Radius of the outer face edge. With RulerType.Complete and no meter border, the ruler
		/// arc is drawn along it.
		/// </summary>
		private int m_iOuterRadius = 0;
		/// <summary>
		/// Cached image of everything except the needle. It is rebuilt only when m_bRecalculate is
		/// set, and the previous bitmap is disposed first.
		/// </summary>
		private Bitmap m_memBitmap = null;
		/// <summary>
		/// Backing delegate of the Change event; OnChange invokes it after invalidating.
		/// </summary>
		private MelveLor.DataAccess.AnalogChangeHandler ea;

		/// <summary>
		/// Upper end of the scale, set to 100 in the constructor. Its Change event marks the cached
		/// face for rebuilding.
		/// </summary>
		private MelveLor.DataAccess.AnalogValue m_MaxValue = new MelveLor.DataAccess.AnalogValue();
		/// <summary>
		/// Lower end of the scale, set to 0 in the constructor.
		/// </summary>
		private MelveLor.DataAccess.AnalogValue m_MinValue = new MelveLor.DataAccess.AnalogValue();
		private global::MelveLor.Forms.ControlBorder m_Border = new global::MelveLor.Forms.ControlBorder();

		private global::System.Drawing.Color m_rcMeterBackColor = global::System.Drawing.Color.Beige;
		private System.Drawing.Color m_clrForeColorScale = System.Drawing.SystemColors.ControlText;
		private System.Drawing.Color m_clrForeColorRuler = System.Drawing.SystemColors.ControlText;

		private System.Drawing.Rectangle m_rcMeter = new System.Drawing.Rectangle(0, 0, 0, 0);
		private System.Drawing.Rectangle m_rcBackground = new System.Drawing.Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Set by anything that alters the static face. OnPaint rebuilds the bitmap and clears it
		/// when it is true.
		/// </summary>
		private bool m_bRecalculate = true;
		private bool m_bMeterBorder = true;

        /// <summary>
        /// ValuePosition uses alpha = 90 - x - 40 and then alpha / 100 * PI. So x = 0 gives alpha
        /// 50 (half PI, left end), x = 50 gives 0 (top) and x = 100 gives -50 (right end).
        /// </summary>
        private int m_iStartAngle = 40;
		private int m_iMeterDegrees = 100;

        private MeterScalePositions m_enumScalePosition = MeterScalePositions.InnerScale;
		/// <summary>
		/// Face outline points: two baseline corners followed by the arc points. They are filled
		/// during recalculation and cleared once the bitmap is drawn.
		/// </summary>
		private global::System.Collections.ArrayList ptsMeterBackground = new global::System.Collections.ArrayList();
		private global::System.Collections.ArrayList ptsInnerMeterBackground = new global::System.Collections.ArrayList();
		/// <summary>
		/// Hub of the needle, ticks and labels. Unlike the point lists, it stays valid after
		/// recalculation, so OnPaint can still use it.
		/// </summary>
		private System.Drawing.Point m_ptsInnerCenter = new System.Drawing.Point(0, 0);
		private System.Drawing.Point m_ptsOuterCenter = new System.Drawing.Point(0, 0);
		private TextRegion m_Label = new global::MelveLor.Forms.TextRegion();

		private RulerType m_enumRulerType;
		private ScaleDisplay m_enumDisplay;
		private PointerStartCabs m_enumPointerStartCab;
		/// <summary>
		/// Bound process item whose Value positions the needle. DrawMeter clamps it into the
		/// min–max range.
		/// </summary>
		private MelveLor.DataAccess.AnalogItem m_Item = new MelveLor.DataAccess.AnalogItem();
		
        /// <summary>
        /// Step widths in scale units. A value of zero or less makes DrawMeterScale skip that
        /// layer.
        /// </summary>
        private double m_dblRulerMajorAlign = 25;
        private double m_dblScaleAlign = 25;
		private double m_dblRulerMinorAlign = 5;
		private PointerEndCabs m_enumPointerEndCab = PointerEndCabs.None;

		#endregion

		// - Konstruktor --------------------------------------------------------------------------------
		public Meter()
		{
			// UserPaint, AllPaintingInWmPaint and DoubleBuffer together let all drawing happen in
			// OnPaint into a back buffer. ResizeRedraw repaints the whole control on every resize.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			
			// Tells the border which kind of control it belongs to.
			m_Border._parent = MelveLor.Forms.ControlBorder.RaldeRenControlType.Meter;
			
			m_MinValue.Value = 0;
			m_MaxValue.Value = 100;
			
			m_Border.Style = BorderStyle.ButtonUp;
			// Border changes set the recalculation flag through Border_ViewChanged.
			m_Border.ViewChanged += new System.EventHandler(this.Border_ViewChanged);
			
			InitializeComponent();
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Runs the setup only once, guarded by the inherited m_bInitialized. It attaches the item,
		/// hooks the range handlers, and draws the face eagerly so the first paint has a bitmap.
		/// </summary>
		protected override void OnEndInit()
		{
			if (!m_bInitialized) {
				m_bRecalculate = true;
				AttachItemLogic();

				// Removing before adding keeps exactly one subscription each, even if these
				// handlers were already attached.
				m_MinValue.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MinValue_Change);
				m_MaxValue.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MaxValue_Change);
				
				m_MinValue.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MinValue_Change);
				m_MaxValue.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.MaxValue_Change);

				System.Drawing.Graphics g = CreateGraphics();
				System.Drawing.Rectangle newBounds = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
				// Builds the face at the full client size; OnPaint later blits this bitmap.
				ReCalcNPaintBitmap(g, newBounds);
				
				m_bRecalculate = false;
				base.OnEndInit();
			}
		}
		
        /// <summary>
        /// Attaches the item at once, unless the form implements IVariableActivator, is not in
        /// ActivateOnLoad mode and is not yet visible. In that case AttachItem is not called here.
        /// </summary>
        private void AttachItemLogic() {
            Form parent = FindForm();
            if (parent != null && parent is IVariableActivator) {
                if ( (((IVariableActivator)parent).VariableActivationMode == VariableActivationMode.ActivateOnLoad) || parent.Visible) {
                    AttachItem();
                }
            } else {
                AttachItem();
            }
        }

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}


        #region paint

		/// <summary>
		/// Renders the static face into a fresh bitmap. The sizes are clamped to at least 1, since
		/// a Bitmap cannot have a zero dimension. All drawing goes into the bitmap's own Graphics.
		/// </summary>
		private void ReCalcNPaintBitmap(Graphics g, Rectangle rcBounds)
		{
			if (m_memBitmap != null)
				m_memBitmap.Dispose();

			int iWidth = rcBounds.Width <= 0 ? 1 : rcBounds.Width;
			int iHeight = rcBounds.Height <= 0 ? 1 : rcBounds.Height;

			m_memBitmap = new Bitmap(iWidth, iHeight);
			Graphics gdevice = Graphics.FromImage(m_memBitmap);

			// DrawBorder takes rcBounds by ref and gets it back for the area inside the border,
			// which becomes m_rcBackground.
			m_Border.DrawBorder(gdevice, ref rcBounds);
			
			if (m_iMargin > 0)
				rcBounds.Inflate(-(m_iMargin), -(m_iMargin));
			m_rcBackground = rcBounds;
			
			// The order matters: both border calculations read m_rcMeter, and the draw calls that
			// follow read the two point lists and both centers.
			CalculateRectangles(gdevice);
			CalculateOuterMeterBorder(gdevice);
			CalculateInnerMeterBorder(gdevice);

			// The flag is cleared before drawing, so a paint during the draw calls does not start
			// another rebuild.
			m_bRecalculate = false;

			DrawMeterBackground(gdevice, m_rcBackground);
			DrawMeterScale(gdevice);
			DrawMeterBackgroundBorder(gdevice);

			gdevice.Dispose();

			// The point lists are only needed while the bitmap is built. The centers and radii
			// stay set for the needle and ticks.
			ptsMeterBackground.Clear();
			ptsInnerMeterBackground.Clear();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			Graphics g = null;
			g = pe.Graphics;

            Rectangle rcBounds = new Rectangle(0, 0, this.Width, this.Height);

            // Value changes reach this point without the flag set, so only the needle is redrawn
            // over the cached face.
            if (m_bRecalculate) {
                ReCalcNPaintBitmap(g, rcBounds);
            }
			
            g.DrawImage(m_memBitmap, 0, 0);
            DrawMeter(g);
		}

		/// <summary>
		/// Derives the meter rectangle from the background. Its height is twice its width, so
		/// height / 4 in the border code comes out near the radius. Example: a 200x150 background
		/// gives X 10, Y -2, width 180, height 400.
		/// </summary>
		private void CalculateRectangles(Graphics g)
		{
			m_rcMeter = m_rcBackground;
			
			// Höhe setzen
			m_rcMeter.Height = 2 * m_rcMeter.Width;
			// links und rechts einrücken
			m_rcMeter.Inflate(-10, 0);
			// oben hoch
			m_rcMeter.Y -= 2;
		}

		/// <summary>
		/// Widens m_rcMeter by 6 on each side to get the outer edge. With the 180-wide example the
		/// radius is 96 and the center is (100, 99). The polygon starts with the right and left
		/// baseline corners, which sit 0.6 of a text height below the center.
		/// </summary>
		private void CalculateOuterMeterBorder(Graphics g)
		{
			Rectangle rcMeter = m_rcMeter;
			
			rcMeter.X -= 6;
			rcMeter.Y -= 6;
			rcMeter.Width += 12;
			rcMeter.Height += 12;

			int iRadius = rcMeter.Width/2; // Radius
			m_iOuterRadius = iRadius;
			
			// The step count is the range truncated to int, times 10, and never below 1000.
			// Example: a range of 100 gives 1000 arc points, each 0.1 scale units apart, starting
			// at the minimum.
			int iSteps = (int)(m_MaxValue.Value - m_MinValue.Value) * 10;
			Point ptsCenter = new Point(0, 0); // Mittelpunkt
			
			ptsCenter.X = rcMeter.X + rcMeter.Width/2;
			ptsCenter.Y = rcMeter.Y + rcMeter.Height/4 + 4;
			
			m_ptsOuterCenter = ptsCenter;

			// Meter Background
			ptsMeterBackground.Clear();
			ptsMeterBackground.Add(new Point(ptsCenter.X + iRadius-1, ptsCenter.Y + (int)(g.MeasureString("0", this.Font).Height * 0.6)));
			ptsMeterBackground.Add(new Point(ptsCenter.X - iRadius, ptsCenter.Y + (int)(g.MeasureString("0", this.Font).Height  * 0.6)));
			
			int i = 2;
			double actValue = m_MinValue.Value;
			if (iSteps < 1000) // Skala zu groß
				iSteps = 1000;
			
			for (; i < iSteps + 2; i++) 
			{
				ptsMeterBackground.Add(ValuePosition(g, actValue, ptsCenter, iRadius, 0f));
				actValue += (m_MaxValue.Value - m_MinValue.Value) / iSteps;
			}
		}

		/// <summary>
		/// Same outline as the outer border, but with a radius one pixel smaller and the baseline
		/// one pixel higher. DrawMeterBackgroundBorder draws it just inside the outer edge.
		/// </summary>
		private void CalculateInnerMeterBorder(Graphics g)
		{
			Rectangle rcMeter = m_rcMeter;
			
			rcMeter.X -= 6;
			rcMeter.Y -= 6;
			rcMeter.Width += 12;
			rcMeter.Height += 12;
			
			int iRadius = rcMeter.Width / 2 - 1; // Radius
			m_iInnerBorderRadius = iRadius;
			
			int iSteps = (int)(m_MaxValue.Value- m_MinValue.Value) * 10;
			Point ptsCenter = new Point(0, 0); // Mittelpunkt
			
			ptsCenter.X = rcMeter.X + rcMeter.Width/2;
			ptsCenter.Y = rcMeter.Y + rcMeter.Height/4 + 4;
			
			m_ptsInnerCenter = ptsCenter;

			// Meter Background
			ptsInnerMeterBackground.Clear();
			ptsInnerMeterBackground.Add(new Point(ptsCenter.X + iRadius-1, ptsCenter.Y + (int)(g.MeasureString("0", this.Font).Height * 0.6) - 1));
			ptsInnerMeterBackground.Add(new Point(ptsCenter.X - iRadius, ptsCenter.Y + (int)(g.MeasureString("0", this.Font).Height  * 0.6) - 1));
			
			int i = 2;
			double actValue = m_MinValue.Value;
			if (iSteps < 1000) // Skala zu groß
				iSteps = 1000;
			
			for (; i < iSteps + 2; i++) 
			{
				ptsInnerMeterBackground.Add(ValuePosition(g, actValue, ptsCenter, iRadius, 0f));
				actValue += (m_MaxValue.Value - m_MinValue.Value) / iSteps;
			}
		}

		/// <summary>
		/// Maps a value to 0..100 across the range. Example: min -50, max 50 and value 0 give
		/// 100/100 * 50 = 50, the top of the arc. When min equals max, the value itself is returned
		/// to avoid dividing by zero.
		/// </summary>
		private float CalculateAngle(double iValue)
		{
			if (m_MaxValue.Value - m_MinValue.Value == 0)
				return (float)iValue;
			
			float factor;
			factor = (float)(100d / (m_MaxValue.Value - m_MinValue.Value));
			
			return (float)(iValue - m_MinValue.Value) * factor;
		}

		/// <summary>
		/// Turns a value into a point on a circle of radius rad - TextOff around centerPos. The
		/// value is converted with CalculateAngle, shifted by m_iStartAngle and scaled by
		/// m_iMeterDegrees into radians. Results are truncated to whole pixels.
		/// </summary>
		private Point ValuePosition(Graphics g, double actValue, Point centerPos, float rad, float TextOff)
		{
			float x = CalculateAngle(actValue);
			float alpha = 90F - x - m_iStartAngle;
			
			double px = centerPos.X - Math.Sin((double)alpha / m_iMeterDegrees * Math.PI) * ((double)rad - (double)TextOff);
			double py = centerPos.Y - Math.Cos((double)alpha / m_iMeterDegrees * Math.PI) * ((double)rad - (double)TextOff);
			Point p = new Point((int)px, (int)py);
			
			return p;
		}

		private int get_Radius()
		{
			return (int)m_rcMeter.Width/2;
		}

		/// <summary>
		/// Both coordinates use the width, so the Y coordinate lies a radius below the top of the
		/// meter rectangle.
		/// </summary>
		private Point get_Center()
		{
			return new Point((int)(m_rcMeter.Left + m_rcMeter.Width/2), 
			                 (int)(m_rcMeter.Top + m_rcMeter.Width / 2));
		}

		/// <summary>
		/// Clears the whole background with BackColor first, then fills the face outline in the
		/// meter colour.
		/// </summary>
		private void DrawMeterBackground(Graphics g, System.Drawing.Rectangle m_rcBackground)
		{
			SolidBrush brush = new SolidBrush(this.BackColor);
			g.FillRectangle(brush, m_rcBackground.X, m_rcBackground.Y, m_rcBackground.Width, m_rcBackground.Height);
			
			brush.Color = m_rcMeterBackColor;
			g.FillPolygon(brush, (Point[])ptsMeterBackground.ToArray(typeof(Point)));
			
			brush.Dispose();
		}

		/// <summary>
		/// With a complete ruler and no meter border, draws the ruler colour arc in 1000 straight
		/// segments along the outer radius. Otherwise it draws bevelled outer and inner edges.
		/// </summary>
		private void DrawMeterBackgroundBorder(Graphics g)
		{
			Pen p = new Pen(System.Drawing.SystemColors.ControlDark);
			Point s, e;
			
			if ((m_enumRulerType == RulerType.Complete) && !m_bMeterBorder) {
				// Border
				double dblLen = Math.Round((this.m_MaxValue.Value - this.m_MinValue.Value) / 1000, 10);
				double topStep = this.m_MinValue.Value;
				double actval = topStep;
				
				p.Color = m_clrForeColorRuler;
				
				int PosRad = m_iOuterRadius;
				
				while (topStep < m_MaxValue.Value - dblLen) {
					actval += dblLen;
					s = ValuePosition(g, topStep, m_ptsOuterCenter, PosRad, 0);
					e = ValuePosition(g, actval, m_ptsOuterCenter, PosRad, 0);
					g.DrawLine(p, s.X, s.Y, e.X, e.Y);
					topStep = actval;
				}
			}

			if (m_bMeterBorder == false) {
				p.Dispose();
				return;
			}
			
			// Outer Border
			int endPosOuter = (int)(ptsMeterBackground.Count * 0.75);
			
			int bgCount = ptsMeterBackground.Count;
			p = new Pen(System.Drawing.SystemColors.ControlDark);
			for (int i = 1; i < bgCount-1; i++) {
				s = (Point)ptsMeterBackground[i];
				e = (Point)ptsMeterBackground[i + 1];
				g.DrawLine(p, s.X, s.Y, e.X, e.Y);
				if (i == endPosOuter)
					p = new Pen(System.Drawing.SystemColors.ControlLightLight);
			}
			
			// The closing segments run from the last arc point to the right corner and then along
			// the baseline. They use whichever pen is current at that point.
			s = (Point)ptsMeterBackground[ptsMeterBackground.Count-1];
			e = (Point)ptsMeterBackground[0];
			g.DrawLine(p, s.X, s.Y, e.X, e.Y);
			
			s = (Point)ptsMeterBackground[0];
			e = (Point)ptsMeterBackground[1];
			g.DrawLine(p, s.X, s.Y, e.X, e.Y);
			
			// Inner Border
			bgCount = this.ptsInnerMeterBackground.Count;
			// The inner edge switches two points later and reuses the current pen object after
			// recolouring it darker.
			endPosOuter = (int)(this.ptsInnerMeterBackground.Count * 0.75) + 2;
			
			p.Color = System.Drawing.SystemColors.ControlDarkDark;
			for (int i = 1; i < bgCount-1; i++) {
				s = (Point)ptsInnerMeterBackground[i];
				e = (Point)ptsInnerMeterBackground[i + 1];
				g.DrawLine(p, s.X, s.Y, e.X, e.Y);
				if (i == endPosOuter)
					p = new Pen(System.Drawing.SystemColors.ControlLight);
			}
			
			s = (Point)ptsInnerMeterBackground[ptsInnerMeterBackground.Count-1];
			e = (Point)ptsInnerMeterBackground[0];
			g.DrawLine(p, s.X, s.Y, e.X, e.Y);
			
			s = (Point)ptsInnerMeterBackground[0];
			e = (Point)ptsInnerMeterBackground[1];
			g.DrawLine(p, s.X, s.Y, e.X, e.Y);
			
			p.Dispose();
		}

		private void DrawMeterScale(Graphics g)
		{
			// Tick lengths scale with the radius but have minimums. Example: radius 95 gives a
			// minor tick of 4 pixels (5 percent, truncated) and a major tick of 9 pixels (10
			// percent).
			int iRadius = (int)m_iInnerBorderRadius;
			int iMinorAlignOffset = iRadius - (int)((m_iInnerBorderRadius * 0.05) < 3 ? 3 : (m_iInnerBorderRadius * 0.05));
			int iMajorAlignOffset = iRadius - (int)((m_iInnerBorderRadius * 0.1) < 6 ? 6 : (m_iInnerBorderRadius * 0.1));
			int iTextPosition = 0;

			// Textposition berechnen
			int maxText = (int)g.MeasureString(m_MaxValue.Value.ToString(), this.Font).Width;
			int minText = (int)g.MeasureString(m_MinValue.Value.ToString(), this.Font).Width;
			// Labels sit inside the major ticks, or inside the rim when only the scale is shown.
			// They are pulled in further by a quarter of the wider of the min and max label
			// widths.
			if (m_enumDisplay == ScaleDisplay.ScaleOnly)
				iTextPosition = iRadius - (minText > maxText ? minText / 4 : maxText / 4);
			else
				iTextPosition = iMajorAlignOffset - (minText > maxText ? minText / 4 : maxText / 4);

			
			// Mojor Ruler
			if (this.m_dblRulerMajorAlign > 0) {
				DrawMeterScale_MajorRuler(g, iMajorAlignOffset, iRadius);
			}
			
			// Minor Ruler
			if (this.m_dblRulerMinorAlign > 0) {
				DrawMeterScale_MinorRuler(g, iMinorAlignOffset, iRadius);
			}
			
			if (m_dblScaleAlign > 0) {
				if (m_enumDisplay != ScaleDisplay.RulerOnly && m_enumDisplay != ScaleDisplay.RulerOnlyScaleInvisible) {
					DrawMeterScale_Scale(g, iTextPosition);
				}
			}
		}
		
		/// <summary>
		/// Draws a major tick at each multiple of the step inside the range. It computes each
		/// position as mod * step rounded to 10 decimals instead of summing steps, so rounding
		/// errors do not accumulate.
		/// </summary>
		private void DrawMeterScale_MajorRuler(Graphics g, int iMajorAlignOffset, int iRulerOuter)
		{
			Point s = new Point(0, 0);
			Point e = new Point(0, 0);
			Pen p = new Pen(m_clrForeColorRuler);
			
			// mod is min / step, truncated toward zero. Example: min -30 with step 25 gives mod
			// -1.
			int mod = (int) Math.Round(this.m_MinValue.Value / this.m_dblRulerMajorAlign, 10);
			double actval = m_MinValue.Value;
			
			// For a negative mod, a tick is drawn at the minimum itself before stepping. Example:
			// min -30 first gets a tick at -30, then the loop starts at -25.
			if (mod < 0) {
				s = ValuePosition(g, m_MinValue.Value, m_ptsInnerCenter, iRulerOuter, 0);
				e = ValuePosition(g, m_MinValue.Value, m_ptsInnerCenter, iMajorAlignOffset, 0);
				if (m_MinValue.Value >= m_iCriticalValue && m_iCriticalValue > 0) {
					p.Color = Color.Red;
				}
				if (m_enumDisplay != ScaleDisplay.ScaleOnly) {
					g.DrawLine(p, s.X, s.Y, e.X, e.Y);
				}
				
				actval = Math.Round(mod * m_dblRulerMajorAlign, 10);
			} else if (mod > 0) {
				actval = Math.Round(mod * m_dblRulerMajorAlign, 10);
			}
			
			// For mod 0 with a nonzero minimum, the first tick goes at the minimum. A negative
			// minimum also lowers mod, so the next tick lands on 0. Example: min -10 gives ticks
			// at -10, 0, 25 and so on.
			if (mod == 0) {
				if (m_MinValue.Value != Math.Round(mod * m_dblRulerMajorAlign, 10)) {
					actval = m_MinValue.Value;
					if (m_MinValue.Value < 0)
						mod--;
				}
			}
			
			double prev = actval;
			while (actval <= m_MaxValue.Value) {
				prev = actval;
				
				s = ValuePosition(g, actval, m_ptsInnerCenter, iRulerOuter, 0);
				e = ValuePosition(g, actval, m_ptsInnerCenter, iMajorAlignOffset, 0);
				// The pen is never reset, so once it has turned red every later major tick is red
				// too.
				if (actval >= m_iCriticalValue && m_iCriticalValue > 0) {
					p.Color = Color.Red;
				}
				if (m_enumDisplay != ScaleDisplay.ScaleOnly) {
					g.DrawLine(p, s.X, s.Y, e.X, e.Y);
				}
				
				mod++;
				// The last step is clamped to the maximum, so the end of the range always gets a
				// tick. When the clamped value repeats the previous one, the loop stops. Example:
				// max 110 with step 25 ends with ticks at 100 and 110.
				actval = Math.Round(mod * m_dblRulerMajorAlign, 10);
				if (actval > m_MaxValue.Value)
					actval = m_MaxValue.Value;
				
				if (prev == actval)
					break;
			}
			
			p.Dispose();
		}
		
		/// <summary>
		/// Draws minor ticks at multiples of the minor step. Positions that are exact multiples of
		/// the major step are skipped, since major ticks already cover them.
		/// </summary>
		private void DrawMeterScale_MinorRuler(Graphics g, int iMinorAlignOffset, int iRulerOuter)
		{
			Point s = new Point(0, 0);
			Point e = new Point(0, 0);
			Pen p = new Pen(m_clrForeColorRuler);
			
			int mod = 0;
			
			mod = (int)Math.Round(this.m_MinValue.Value / this.m_dblRulerMinorAlign, 10);
			double actval = Math.Round(mod * this.m_dblRulerMinorAlign, 10);
			
			// If the truncated start lies below the minimum, it moves up one step. Example: min 12
			// with step 5 starts at 15.
			if (actval < this.m_MinValue.Value) {
				mod++;
				actval = Math.Round(mod * this.m_dblRulerMinorAlign, 10);
			}
			
			double prev = actval;
			while (actval <= this.m_MaxValue.Value) {			
				prev = actval;
				
				if ((actval % this.m_dblRulerMajorAlign) == 0) {
					mod++;
					actval = Math.Round(mod * this.m_dblRulerMinorAlign, 10);
					if (actval > m_MaxValue.Value)
						actval = m_MaxValue.Value;
					// A skipped position still advances and clamps like a drawn one. The loop
					// stops once the clamped value stops changing.
					if (prev != actval)
						continue;
                    else
						break;
				}
				
				s = ValuePosition(g, actval, m_ptsInnerCenter, iRulerOuter, 0);
				e = ValuePosition(g, actval, m_ptsInnerCenter, iMinorAlignOffset, 0);
				// The colour is reset for every tick, so only ticks at or above the critical value
				// are red.
				p.Color = m_clrForeColorRuler;
				if (actval >= m_iCriticalValue && m_iCriticalValue > 0) {
					p.Color = Color.Red;
				}
				
				if (m_enumDisplay != ScaleDisplay.ScaleOnly) {
					g.DrawLine(p, s.X, s.Y, e.X, e.Y);
				}
				
				mod++;
				actval = Math.Round(mod * this.m_dblRulerMinorAlign, 10);
				if (actval > m_MaxValue.Value)
					actval = m_MaxValue.Value;
				
				if (prev == actval)
					break;
			}
			
			p.Dispose();
		}
		
		/// <summary>
		/// Places the label text using the same stepping as the major ticks, but with its own step,
		/// on the iTextPosition ring. ValuePosition moves each point one text height further
		/// inward.
		/// </summary>
		private void DrawMeterScale_Scale(Graphics g, int iTextPosition)
		{
			Point s = new Point(0, 0);
			Point e = new Point(0, 0);
			
			int mod = (int)Math.Round(m_MinValue.Value / m_dblScaleAlign, 10);
			double actval = m_MinValue.Value;
			
			SizeF stringSize = g.MeasureString("0", this.Font);
			
			if (mod < 0) {
				double tmparc = CalculateAngle(m_MinValue.Value);
				tmparc = 90 - tmparc - m_iStartAngle;
				s = ValuePosition(g, m_MinValue.Value, m_ptsInnerCenter, iTextPosition, stringSize.Height);
				DrawScaleValue(g, m_MinValue.Value.ToString(), s, tmparc);
				actval = Math.Round(mod * m_dblScaleAlign, 10);
			} else if (mod > 0) {
				actval = Math.Round(mod * m_dblScaleAlign, 10);
			}
			
			if (mod == 0) {
				if (m_MinValue.Value != Math.Round(mod * this.m_dblScaleAlign, 10)) {
					actval = m_MinValue.Value;
					if (m_MinValue.Value < 0)
						mod--;
				}
			}
			
			double prev = actval;
			
			// The extra equality tests allow a label exactly at the minimum or maximum. The repeat
			// check below still ends the loop after the clamped maximum.
			while ((actval <= this.m_MaxValue.Value) || (actval == this.m_MinValue.Value) || (actval == this.m_MaxValue.Value)) {
				double tmparc = CalculateAngle(actval);
				tmparc = 90 - tmparc - m_iStartAngle;
				
				prev = actval;
				
				s = ValuePosition(g, actval, m_ptsInnerCenter, iTextPosition, stringSize.Height);
				DrawScaleValue(g, actval.ToString(), s, tmparc);
				
				mod++;
				actval = Math.Round(mod * m_dblScaleAlign, 10);
				if (actval > m_MaxValue.Value)
					actval = (double)m_MaxValue;
				
				if (prev == actval) {
					break;
				}
			}
		}

		/// <summary>
		/// Centers the text on textPos by subtracting half of its measured size.
		/// </summary>
		private void DrawScaleValue(Graphics g, string actValue, Point textPos, double angle)
		{
			SizeF m_size;
			
			m_size = new SizeF();
			m_size = g.MeasureString(actValue.ToString(), this.Font);
			textPos.X -= (int)m_size.Width / 2;
			textPos.Y -= (int)m_size.Height/ 2;
			SolidBrush brush = new SolidBrush(m_clrForeColorScale);
			g.DrawString(actValue.ToString(), this.Font, brush, textPos.X, textPos.Y);
			brush.Dispose();
		}

		/// <summary>
		/// The hub is a 1x1 rectangle at the inner center, grown by 3 on each side to 7x7 when the
		/// meter is narrower than 100 pixels, otherwise by 5 to 11x11.
		/// </summary>
		private void DrawPointerStartCabs(Graphics g)
		{
			Point p = m_ptsInnerCenter;
			
			SolidBrush brush = new SolidBrush(this.ForeColor);
			Rectangle rect = new Rectangle(p.X, p.Y, 1, 1);
			if (m_rcMeter.Width < 100) {
				rect.Inflate(3, 3);
			} else {
				rect.Inflate(5, 5);
			}
			
			switch (m_enumPointerStartCab)
			{
				case PointerStartCabs.Dot:
					g.FillEllipse(brush, rect);
					break;
				case PointerStartCabs.Rect:
					g.FillRectangle(brush, rect);
					break;
			}
		}

		/// <summary>
		/// For Anker, draws lines to the tip from the points on the same circle at dblValue + 2 and
		/// dblValue - 2. The offset is in scale units, so the spread narrows as the range grows.
		/// </summary>
		private void DrawPointerEndCabs(Graphics g, double dblValue, double rad, Point posCalc, Point centerPos)
		{
			Pen pen;
			
			Point pts;
			pen = new Pen(this.ForeColor);
			
			float deg = 0;
			float degAlpha = 0;
			
			double px = 0;
			double py = 0;
			switch (m_enumPointerEndCab)
			{
				case PointerEndCabs.Anker:
					deg = CalculateAngle(dblValue + 2);
					degAlpha = 90 - deg - m_iStartAngle;
					
					px = centerPos.X - Math.Sin((double)degAlpha / this.m_iMeterDegrees * Math.PI) * rad;
					py = centerPos.Y - Math.Cos((double)degAlpha / this.m_iMeterDegrees * Math.PI) * rad;
					
					pts = new Point((int)px, (int)py);
					g.DrawLine(pen, pts.X, pts.Y, posCalc.X, posCalc.Y);
					
					deg = CalculateAngle(dblValue - 2);
					degAlpha = 90 - deg - m_iStartAngle;
					
					px = centerPos.X - Math.Sin((double)degAlpha / m_iMeterDegrees * Math.PI) * rad;
					py = centerPos.Y - Math.Cos((double)degAlpha / m_iMeterDegrees * Math.PI) * rad;
					
					pts = new Point((int)px, (int)py);
					g.DrawLine(pen, pts.X, pts.Y, posCalc.X, posCalc.Y);
					break;
				case PointerEndCabs.Arrow:
					
					break;
                case PointerEndCabs.None:
				    break;
			}
			pen.Dispose();
		}

		/// <summary>
		/// Clamps the item value into the range so the needle stays on the face. The needle is 80
		/// percent of the inner radius with RulerOnlyScaleInvisible and 95 percent otherwise.
		/// </summary>
		private void DrawMeter(Graphics g)
		{
			double dblValue = m_Item.Value;
			Point posCenter = m_ptsInnerCenter;
			
			if (m_Item.Value > m_MaxValue.Value) 
				dblValue = m_MaxValue.Value;
			if (m_Item.Value < m_MinValue.Value)
				dblValue = m_MinValue.Value;
			
			float deg = CalculateAngle(dblValue);
			
			switch (m_enumDisplay)
			{
				case ScaleDisplay.RulerOnlyScaleInvisible:
					DrawPointer(g, posCenter, deg, (int)((double)(m_iInnerBorderRadius) * 0.8), dblValue);
					break;
				default:
					DrawPointer(g, posCenter, deg, (int)((double)(this.m_iInnerBorderRadius) * 0.95), dblValue);
					break;
			}
			
			// The hub is drawn after the needle so it covers the needle's base.
			if (m_enumPointerStartCab != PointerStartCabs.None) {
				DrawPointerStartCabs(g);
			}
		}

		/// <summary>
		/// Uses the same angle formula as ValuePosition, with angle already taken from
		/// CalculateAngle. It draws from the hub to the computed tip, then adds the tip cap.
		/// </summary>
		private void DrawPointer(Graphics g, Point centerPos, float angle, float rad, double dblValue)
		{
			float alpha = 90 - angle - m_iStartAngle;
			
			double px = centerPos.X - Math.Sin((double)alpha / m_iMeterDegrees * Math.PI) * rad;
			double py = centerPos.Y - Math.Cos((double)alpha / m_iMeterDegrees * Math.PI) * rad;
			Point posPoint = new Point((int)px, (int)py);
			
			Pen pen = new Pen(this.ForeColor);
			g.DrawLine(pen, centerPos.X, centerPos.Y, posPoint.X, posPoint.Y);
			
			pen.Dispose();
			
			if (m_enumPointerEndCab != PointerEndCabs.None) {
				DrawPointerEndCabs(g, dblValue, rad, posPoint, centerPos);
			}
		}

        #endregion
        #region properties

		[global::System.ComponentModel.CategoryAttribute("Appearance")]
		[global::System.ComponentModel.DescriptionAttribute("Umrandung des Steuerelementes")]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
		public  global::MelveLor.Forms.ControlBorder Border
		{
			get { return m_Border; }
		}

		/// <summary>
		/// The designer convention calls this to decide whether Border is written out. The border
		/// is serialized only when any colour, the style or the width differs from a newly
		/// constructed ControlBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ControlBorder defaultBorder = new ControlBorder();
			
			if ((m_Border.Color1 == defaultBorder.Color1)
			    && (m_Border.Color2 == defaultBorder.Color2)
			    && (m_Border.Color3 == defaultBorder.Color3)
			    && (m_Border.Style == defaultBorder.Style) 
			    && (m_Border.Width == defaultBorder.Width)) {
				return false;
			} else {
				return true;
			}
		}

		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.DefaultValueAttribute(RulerType.Complete)]
		[global::System.ComponentModel.DescriptionAttribute("Legt fest, welche Bestandteile der Skala gezeichnet werden")]
		public RulerType RulerType
		{
			get { return m_enumRulerType; }
			// Like the other appearance setters below, it marks the cached face stale and
			// invalidates, so the next OnPaint rebuilds the bitmap.
			set
			{
				m_enumRulerType = value;
				m_bRecalculate = true;
				
				Invalidate();
			}
		}

		[global::System.ComponentModel.CategoryAttribute("Appearance")]
		[global::System.ComponentModel.DefaultValueAttribute(true)]
		[global::System.ComponentModel.DescriptionAttribute("Legt fest, ob um das Zeigerinstrument zusätzlich ein Rahmen gezeichnet werden soll")]
		public bool ShowMeterBorder
		{
			get { return m_bMeterBorder; }
			set 
			{
				m_bMeterBorder = value;
				m_bRecalculate = true;
				
				Invalidate();
			}
		}

		[global::System.ComponentModel.CategoryAttribute("MelveLor")]
		[global::System.ComponentModel.DescriptionAttribute("Legt die Prozessvariable fest, deren Wert den Zeigerausschlag bestimmt")]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.AnalogItem VWItem
	    {
	        get { return m_Item; }
	    }

		[global::System.ComponentModel.CategoryAttribute("Appearance")]
		[global::System.ComponentModel.EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=" +
			"neutral, PublicKeyToken=3d70d0e64510241c", typeof(global::System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Drawing.Color), "Color.Beige")]
		[global::System.ComponentModel.DescriptionAttribute("Legt die Hintergrundfarbe des Zeigerinstrumentes fest")]
		public global::System.Drawing.Color BackColorMeter
		{
			get { return m_rcMeterBackColor; }
			set
			{
				m_rcMeterBackColor = value;
				
				m_bRecalculate = true;
				
				Invalidate();
			}
		}

		[global::System.ComponentModel.CategoryAttribute("Behavior")]
		[global::System.ComponentModel.DescriptionAttribute("Legt den minimalen Skalenwert fest")]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.AnalogValue MinValue
		{
			get { return m_MinValue; }
		}

		[global::System.ComponentModel.CategoryAttribute("Behavior")]
		[global::System.ComponentModel.DescriptionAttribute("Legt den maximalen Skalenwert fest")]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.AnalogValue MaxValue
		{
			get { return m_MaxValue; }
		}
		
		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=" +
			"neutral, PublicKeyToken=3d70d0e64510241c", typeof(global::System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DescriptionAttribute("Legt die Farbe des Lineals und der Skalenstriche fest")]
		[global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Drawing.Color), "ControlText")]
		public global::System.Drawing.Color ForeColorRuler
		{
			get { return m_clrForeColorRuler; }
			set 
			{
				m_clrForeColorRuler = value;
				m_bRecalculate = true;
				Invalidate();
			}
		}

		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=" +
			"neutral, PublicKeyToken=3d70d0e64510241c", typeof(global::System.Drawing.Design.UITypeEditor))]
		[global::System.ComponentModel.DescriptionAttribute("Legt die Farbe der Skalenwerte fest")]
		[global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Drawing.Color), "ControlText")]
		public global::System.Drawing.Color ForeColorScale
		{
			get { return m_clrForeColorScale; }
			set 
			{
				m_clrForeColorScale = value;
				m_bRecalculate = true;
				Invalidate();
			}
		}

		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.DescriptionAttribute("Legt fest, welche Bestandteile der Skala im Steuerelement dargestellt werden")]
		[global::System.ComponentModel.DefaultValueAttribute(ScaleDisplay.Both)]
		public ScaleDisplay ScaleDisplay
		{
			get { return m_enumDisplay; }
			set
			{
				m_enumDisplay = value;
				m_bRecalculate = true;
				
				Invalidate();
			}
		}

		[global::System.ComponentModel.DescriptionAttribute("Gibt die Schrittweite der Skalenlinien des Hauptrasters an")]
		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.DefaultValueAttribute(25d)]
		public double RulerMajorAlign
		{
			get { return m_dblRulerMajorAlign; }
			set 
			{
				m_bRecalculate = true;
				m_dblRulerMajorAlign = value;
				
				Invalidate();
			}
		}
		
		[global::System.ComponentModel.DescriptionAttribute("Gibt die Schrittweite der Skalenwerte an")]
		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.DefaultValueAttribute(25d)]
		public double ScaleAlign
		{
			get { return m_dblScaleAlign; }
			set 
			{
				m_bRecalculate = true;
				m_dblScaleAlign = value;
				
				Invalidate();
			}
		}

		[global::System.ComponentModel.DescriptionAttribute("Gibt die Schrittweite der Skalenlinien des Unterrasters an")]
		[global::System.ComponentModel.CategoryAttribute("Scale")]
		[global::System.ComponentModel.DefaultValueAttribute(5d)]
		public double RulerMinorAlign
		{
			get { return m_dblRulerMinorAlign; }
			set 
			{
				m_dblRulerMinorAlign = value;
				m_bRecalculate = true;
				
				Invalidate();
			}
		}
		
        #endregion
		#region EventHandler
        #region RaldeRen specific

        /// <summary>
        /// Removing before adding leaves exactly one OnChange subscription. Attach is called only
        /// when the item is not attached yet.
        /// </summary>
        private void AttachItem()
		{
			if (m_Item == null)
				return;

			m_Item.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChange);
			
			m_Item.Change += new MelveLor.DataAccess.AnalogChangeHandler(this.OnChange);
			if (!m_Item.IsAttached)
				m_Item.Attach();
		}

		/// <summary>
		/// Unhooks OnChange first, so no value change arrives after Detach.
		/// </summary>
		private void DetachItem()
		{
			if (m_Item == null)
				return;
			m_Item.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChange);
			m_Item.Detach();
		}

		private void DisposeItem()
		{
			if (m_Item == null)
				return;

			DetachItem();
			m_Item.Dispose();
		}
		#endregion

		#region Control specific

		// Value Change-Event ausführen
		protected virtual void OnChange(object sender, MelveLor.DataAccess.AnalogChangeEventArgs e)
		{
			// Only repaints: the cached face stays valid and the needle is redrawn from the new
			// value. The event is then passed on to Change subscribers.
			Invalidate();
			
			if (ea != null) {
				ea(this, e);
			}
		}

		/// <summary>
		/// Range changes move every tick and label, so the face must be rebuilt.
		/// </summary>
		private void MinValue_Change(object sender, global::MelveLor.DataAccess.AnalogValueChangeEventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();
		}

		private void MaxValue_Change(object sender, global::MelveLor.DataAccess.AnalogValueChangeEventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();
		}

		protected override void OnBackColorChanged(System.EventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();

			base.OnBackColorChanged(e);
		}

		/// <summary>
		/// Label sizes and the baseline offset depend on Font, so the face is rebuilt.
		/// </summary>
		protected override void OnFontChanged(System.EventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();

			base.OnFontChanged(e);
		}

		private void Label_ViewChanged(object sender, System.EventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();
		}

		private void Label_PropertyChanged(object sender, global::MelveLor.Forms.TextRegion.PropertyChangedEventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();
		}

	    [global::System.ComponentModel.Category("MelveLor")]
		[global::System.ComponentModel.Description("Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert")]
		public event global::MelveLor.DataAccess.AnalogChangeHandler Change
		{
			// Both accessors are synchronized on the instance, so concurrent subscriptions cannot
			// lose each other's delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
	    	add { this.ea = (MelveLor.DataAccess.AnalogChangeHandler)Delegate.Combine(this.ea, value); }
		    [MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.ea = (MelveLor.DataAccess.AnalogChangeHandler)Delegate.Remove(this.ea, value); }
		}

		#endregion
		#region OS (Windows) specific

		/// <summary>
		/// Sizes are derived from the client size, so every resize rebuilds the face.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			m_bRecalculate = true;
			Invalidate();
			
			base.OnResize(e);
		}

		#endregion
		#region UserControl specific
		
		private void Border_ViewChanged(object sender, System.EventArgs e)
		{
			m_bRecalculate = true;
			
			Invalidate();
		}

		#endregion
		#endregion
		#region The IDataAccess interface

		/// <summary>
		/// Two agent types, for control events and analog item events.
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			Type[] agents = new Type[2];
			agents[0] = typeof(ControlEventAgent);
			agents[1] = typeof(AnalogItemEventAgent);
			return agents;
		}

		public override String GetDefaultEvent()
		{
			// Must match the name of the Change event declared above.
			return "Change";
		}

		/// <summary>
		/// The base class runs first. Then the item, maximum and minimum are each attached only
		/// when they are not already attached.
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems();
			
			if (!m_Item.IsAttached)
				AttachItem();
			if (!m_MaxValue.IsAttached)
				m_MaxValue.Attach();
			if (!m_MinValue.IsAttached)
				m_MinValue.Attach();
		}

		/// <summary>
		/// Mirrors AttachItems and detaches only what is currently attached.
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems();
			
			if (m_Item.IsAttached)
				DetachItem();
			if (m_MaxValue.IsAttached)
				m_MaxValue.Detach();
			if (m_MinValue.IsAttached)
				m_MinValue.Detach();
		}
		
		#endregion
	}
}
