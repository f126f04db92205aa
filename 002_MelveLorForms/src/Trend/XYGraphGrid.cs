/*
 * Draws the grid lines of an XY graph across a stored plot rectangle, taking line positions from
 * the ruler points of the parent's X and Y scales. Initialize must store the rectangle before Draw
 * is called. Setting either color raises ViewChanged so the owner can repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using MelveLor.Forms.Internals;
using System;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Raster einer XY-Graphikdarstellung
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class XYGraphGrid
	{
		/// <summary>
		/// The explicit accessors keep the delegate in a private field, so FireViewChanged can
		/// invoke it directly.
		/// </summary>
		private EventHandler ViewChangedEvent;
		internal event EventHandler ViewChanged
		{
			add { ViewChangedEvent = (EventHandler)System.Delegate.Combine(ViewChangedEvent, value); }
			remove { ViewChangedEvent = (EventHandler)System.Delegate.Remove(ViewChangedEvent, value); }
		}

		private void FireViewChanged()
		{
			if (ViewChangedEvent != null)
			{
				ViewChangedEvent(this, new System.EventArgs());
			}
		}

		#region Variablen
		System.Drawing.Rectangle rcPlotArea;
		System.Drawing.Color minorLineColor = Color.Silver;
		System.Drawing.Color majorLineColor = Color.Black;

		XYGraph parent = null;
		#endregion

		#region Konstruktoren, Destruktoren

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="pGraph">Zugehoeriger XY-Graph</param>
		internal XYGraphGrid(XYGraph pGraph)
		{
			parent = pGraph;
		}


		#endregion

		#region Designer-Properties

		[Description("Legt die Farbe der Nebengitternetzlinien fest"), 
		DefaultValue(typeof(System.Drawing.Color), "Silver"), 
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color MinorLineColor
		{
			get { return minorLineColor; }
			// Fires on every assignment, even when the color is unchanged.
			set
			{
				minorLineColor = value;
				FireViewChanged();
			}
		}

		[Description("Legt die Farbe der Nebengitternetzlinien fest"), 
		DefaultValue(typeof(System.Drawing.Color), "Black"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color MajorLineColor
		{
			get { return majorLineColor; }
			set
			{
				majorLineColor = value;
				FireViewChanged();
			}
		}

		#endregion

		internal void Initialize(System.Drawing.Rectangle rectPlotArea)
		{
			rcPlotArea = rectPlotArea;
		}

		#region Drawing
		internal void Draw(System.Drawing.Graphics g)
		{
			// Ruler positions are relative to their ruler. X positions are offset by the plot
			// area's left edge, and Y positions by the Y ruler's top rather than the plot area's
			// top.
			System.Collections.Generic.List<ScalePoint> xPoints = parent.XScale.ScaleImpl.RulerPoints;
			System.Collections.Generic.List<ScalePoint> yPoints = parent.YScale.ScaleImpl.RulerPoints;

			//X-Gitternetz
			using(Pen minorPen = new Pen(minorLineColor))
			using(Pen majorPen = new Pen(majorLineColor))
			{
				int left = rcPlotArea.Left;
				int top = parent.YScale.ScaleImpl.RulerRect.Top;
				foreach (ScalePoint xPoint in xPoints)
				{
					if (xPoint.Visible && !xPoint.Major)
					{
						// Bottom is exclusive (Top + Height), so Bottom-1 keeps the line inside.
						// For example, Top 10 and Height 100 give a line from y 10 to 109.
						g.DrawLine(minorPen, xPoint.Pos+left, rcPlotArea.Top, xPoint.Pos+left, rcPlotArea.Bottom-1);
					}
				}

				foreach (ScalePoint yPoint in yPoints)
				{
					if (yPoint.Visible && !yPoint.Major)
					{
						g.DrawLine(minorPen, rcPlotArea.Left, yPoint.Pos+top, rcPlotArea.Right-1, yPoint.Pos+top);
					}
				}

				// Major lines are drawn after all minor ones, so they cover minor lines at the
				// same position. Only visible ruler points produce lines.
				foreach (ScalePoint xPoint in xPoints)
				{
					if (xPoint.Visible && xPoint.Major)
					{
						g.DrawLine(majorPen, xPoint.Pos+left, rcPlotArea.Top, xPoint.Pos+left, rcPlotArea.Bottom-1);
					}
				}

				foreach (ScalePoint yPoint in yPoints)
				{
					if (yPoint.Visible && yPoint.Major)
					{
						g.DrawLine(majorPen, rcPlotArea.Left, yPoint.Pos+top, rcPlotArea.Right-1, yPoint.Pos+top);
					}
				}
			}
		}

		#endregion
	}
}
