/*
 * Holds the background color, border color and border style of an XY graph's plot area. It fills
 * or outlines a rectangle supplied by the caller. Each setter raises ViewChanged only when the
 * value actually changes, so repeated assignments cause no repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using MelveLor.Forms.Internals;
using System;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Die eigentliche Zeichenfläche in der XY-Graphikdarstellung
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class XYGraphPlotArea
	{
		/// <summary>
		/// 3D-Stil der Zeichenfläche
		/// </summary>
		public enum BorderStyles { None, FixedSingle }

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
		System.Drawing.Color backColor = Color.White;           //Hintergrundfarbe der Zeichenfläche
		System.Drawing.Color borderColor = Color.Black;           //Farbe der Rundumlinie

		XYGraph parent = null;
		BorderStyles borderStyle = BorderStyles.None;	//3D-Effekt der Zeichenfläche
		#endregion

		#region Konstruktoren, Destruktoren

		internal XYGraphPlotArea(XYGraph pGraph)
		{
			parent = pGraph;
		}

		#endregion

		#region Designer-Properties

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)), DefaultValue(typeof(System.Drawing.Color), "White")]
		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set
			{
				if (backColor != value)
				{
					backColor = value; 
					FireViewChanged();
				}
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "Black"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public System.Drawing.Color BorderColor
		{
			get { return borderColor; }
			set
			{
				if (borderColor != value)
				{
					borderColor = value; 
					FireViewChanged();
				}
			}
		}

		[Description("Legt den Rahmenart der Diagrammfläche fest")]
		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set
			{
				if (borderStyle != value)
				{
					borderStyle = value; 
					FireViewChanged();
				}
			}
		}

		/// <summary>
		/// Designer convention pair: None counts as the default, so it is not written to
		/// InitializeComponent. Reset restores None through the setter, which raises ViewChanged if
		/// the style changed.
		/// </summary>
		bool ShouldSerializeBorderStyle()
		{
			return (borderStyle == BorderStyles.None) ? false : true;
		}
		void ResetBorderStyle()
		{
			this.BorderStyle = BorderStyles.None;
		}
		#endregion

		#region Drawing

		/// <summary>
		/// Fills the whole rectangle with backColor, creating and disposing the brush on each call.
		/// </summary>
		internal void DrawBackground(Graphics g, System.Drawing.Rectangle rcPlotArea)
		{
			System.Drawing.Brush brush = new SolidBrush(backColor);
			g.FillRectangle(brush, rcPlotArea);  //Zeichenbereich ausfuellen
			brush.Dispose();
		}

		/// <summary>
		/// DrawRectangle places the right and bottom edges on Right and Bottom, one pixel beyond
		/// the area FillRectangle covers.
		/// </summary>
		internal void DrawBorder(Graphics g, System.Drawing.Rectangle rcPlotArea)
		{
			System.Drawing.Pen p = new System.Drawing.Pen(borderColor);
			g.DrawRectangle(p, rcPlotArea); //Rahmen zeichnen
			p.Dispose();
		}
		#endregion
	}
}
