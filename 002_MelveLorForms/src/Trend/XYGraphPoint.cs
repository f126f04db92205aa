using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// X und Y-Wert der XY-Kurve
	/// </summary>
	[System.ComponentModel.TypeConverter("MelveLor.Forms.Trend.XYGraphPointConverter")]
	public class XYGraphPoint
	{
		//Variablen

		int x = 0; //X-Pixelposition im Graphen
		/// <summary>
		/// X and Y are pixel values derived from the real values by the curve. They are not
		/// serialized and go stale until the curve recalculates.
		/// </summary>
		int y = 0; //Y-Pixelposition im Graphen

		double xValue = 0;  //echter X-Wert fuer die Kurve
		double yValue = 0;  //echter Y-Wert fuer die Kurve

		/// <summary>
		/// Ticks of 0 mark a point without a time stamp. Data read from the plant takes the X
		/// array's time stamp.
		/// </summary>
		System.DateTime time = new System.DateTime(0);	//Zeit, zu der das Item geändert wurde

		//Konstruktoren

		public XYGraphPoint()
		{ }

		public XYGraphPoint(double xVal, double yVal, System.DateTime t)
		{
			xValue = xVal;
			yValue = yVal;
			time = t;
		}

		/// <summary>
		/// Echter X-Wert fuer die Kurve
		/// </summary>
		public double XValue
		{
			get { return xValue; }
			set { xValue = value; }
		}

		/// <summary>
		/// Echter Y-Wert fuer die Kurve
		/// </summary>
		public double YValue
		{
			get { return yValue; }
			set { yValue = value; }
		}

		/// <summary>
		/// Zeit, zu der das Item geändert wurde
		/// </summary>
		public System.DateTime Time
		{
			get { return time; }
			set { time = value; }
		}

		/// <summary>
		/// Pixelposition im Graphen
		/// </summary>
		internal int X
		{
			get { return x; }
			set { x = value; }
		}

		/// <summary>
		/// Pixelposition im Graph
		/// </summary>
		internal int Y
		{
			get { return y; }
			set { y = value; }
		}
	}

	public class XYGraphPointConverter : TypeConverter
	{
		//=====================================================================
		//Methode    : CanConvertTo
		//=====================================================================
		//Beschreibung:
		//Gibt an, ob der Designer InstanceDescriptor-Objekte verwenden soll
		//=====================================================================
		public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		//=====================================================================
		//Methode    : ConvertTo
		//=====================================================================
		//Beschreibung:
		//Die eigentliche Konvertierung. Ueber ein InstanceDescriptor-Objekt
		//kann dem Designer-Werte fuer serialisieren der Properties
		//einer Instanz geliefert werden. In diesem Fall wird
		//eine Serialisierung ueber den Konstruktor umgesetzt.
		//=====================================================================
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			// A point is rebuilt from its real values and time only. Pixel positions are
			// recomputed after loading.
			if (destinationType == typeof(InstanceDescriptor) && value is XYGraphPoint)
			{
				//This code is only executed if the CanConvertTo method 
				//returned true for this specific conversion. 

				XYGraphPoint point = (XYGraphPoint)value;

				Type t = typeof(XYGraphPoint);
				System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(double), typeof(double), typeof(System.DateTime) });
				if (ci != null)
				{
					object[] args = new object[] { point.XValue, point.YValue, point.Time };
					// false marks the descriptor as incomplete, so the designer may still
					// serialize remaining public properties.
					return new InstanceDescriptor(ci, args, false);
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
