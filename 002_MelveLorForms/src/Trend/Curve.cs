/*
 * Abstract base for trend curves that holds the line appearance shared by all curves (color,
 * width, style), together with protected fields for derived classes. Derived classes call
 * FireViewChanged to raise ViewChanged when a property change requires the curve to be redrawn;
 * the setters shown here do not raise it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using MelveLor.Forms;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Base of all Curves
	/// </summary>
	public abstract class Curve
	{
		#region Members
		
		/// <summary>
		/// Untyped point storage kept for derived classes; its element type is not set here.
		/// </summary>
		protected ArrayList _pointsArrL = new ArrayList();
		
		protected bool _initializing;

		protected bool _archiveNameChanged;
		protected bool _trendNameChanged;
		
		protected string _archiveName="";
		protected string _trendName="";
		
		protected Color _LineColor = Color.Black;
		protected int _LineWidth = 1;
		protected CurveLineStyles _LineStyle;

		#endregion Members

		#region Construction

		public Curve()
		{
		}
		#endregion Construction

		#region Properties
		///<summary>
		///Legt die Farbe der Trendkurve fest</summary>
		[Editor ("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue (typeof(Color), "Black")]
		[Description("Legt die Farbe der Trendkurve fest")]
		public virtual Color LineColor
		{
			set
			{
				_LineColor = value;
			}
			get
			{
				return _LineColor;
			}
		}

		///<summary>Legt die Linienbreite der Trendkurve fest</summary>
		[DefaultValue (1)]
		[Description("Legt die Linienbreite der Trendkurve fest")]
		public virtual int LineWidth
		{
			set
			{
				// Widths of zero or less are ignored and the previous width is kept.
				if (value>0 && _LineWidth!=value)
				{
					_LineWidth=value;
				}
			}
			get
			{
				return _LineWidth;
			}
		}
		///<summary>Legt die Linienart der Kurve fest</summary>
		[Description ("Legt die Linienart der Kurve fest")]
		public virtual CurveLineStyles LineStyle 
		{
			get 
			{
				return _LineStyle;
			}
			set 
			{
				if (_LineStyle != value) 
				{
					_LineStyle = value;					
				}
			}
		}

		/// <summary>
		/// Solid is treated as the default: only other styles are written by the designer, and
		/// ResetLineStyle restores Solid.
		/// </summary>
		private bool ShouldSerializeLineStyle () 
		{
			return _LineStyle != CurveLineStyles.Solid;
		}

		private void ResetLineStyle () 
		{
			LineStyle = CurveLineStyles.Solid;
		}
		#endregion Properties

		#region Events
		/// <summary>
		/// Wird ausgelöst, wenn die Änderung einer Eigenschaft das Neuzeichnen der Kurve verlangt
		/// </summary>
		[Description("Wird ausgelöst, wenn die Änderung einer Eigenschaft das Neuzeichnen der Kurve verlangt")]
		public event EventHandler ViewChanged;

		/// <summary>
		/// Intended for derived classes; it does nothing when no handler is attached.
		/// </summary>
		protected void FireViewChanged()
		{
			if (ViewChanged != null)
				ViewChanged(this, new EventArgs());
		}

		#endregion
	}
}
