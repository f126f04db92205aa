/*
 * Holds one curve of an XY graph. Its points come from two array-valued data items that are read
 * when a trigger fires. It maps those values to pixels with the parent graph's scales and draws
 * them as a polyline. The owning collection first calls SetReference to link the parent, then
 * AttachItems to subscribe the items. A rising trigger runs GetItemData, which rebuilds the point
 * list, calls Initialize to recompute pixel positions and rebind properties, and raises a view
 * change. Curves on the same parent that share a trigger name coordinate through their dataUpdated
 * flags. The paired converter lets the forms designer recreate a curve through its nine-argument
 * constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Repesentiert eine XY-Kurve auf eine Graphproesentation
	/// </summary>
	[System.ComponentModel.TypeConverter("MelveLor.Forms.Trend.XYGraphCurveConverter")]
	public class XYGraphCurve : Curve, System.IDisposable
	{
		internal enum Properties
		{
			ArchiveX = 0,
			TrendX = 1,
			ArchiveY = 2,
			TrendY = 3,
		}

		internal delegate void PropertyChangedChangedHandler(object sender, Properties p);
		/// <summary>
		/// Raised by FirePropertyChanged with the Properties value that changed; with no
		/// subscribers the null check makes the call do nothing.
		/// </summary>
		internal event PropertyChangedChangedHandler PropertyChanged;

		private void FirePropertyChanged(Properties p)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, p);
			}
		}

		#region Variablen

		XYGraph parent = null;
		/// <summary>
		/// Set when this curve has loaded data for the current trigger edge. It is cleared by
		/// whichever curve finds that every curve on the same trigger has updated.
		/// </summary>
		bool dataUpdated = false;

		/// <summary>
		/// Data values together with their computed pixel positions; rebuilt on each trigger and
		/// read as they are by Draw.
		/// </summary>
		XYGraphPointCollection points = new XYGraphPointCollection();

		/// <summary>
		/// X and Y are read as arrays. The array-length item, when it has a name, limits how many
		/// elements are used. The trigger item starts each read.
		/// </summary>
		MelveLor.DataAccess.Item vwItemX = new MelveLor.DataAccess.Item();
		MelveLor.DataAccess.Item vwItemY = new MelveLor.DataAccess.Item();
		MelveLor.DataAccess.Item vwItemArrLen = new MelveLor.DataAccess.Item();
		MelveLor.DataAccess.DigitalItem vwItemTrigger = new MelveLor.DataAccess.DigitalItem();

		PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();
		#endregion

		#region Konstruktoren, Destruktoren

		/// <summary>
		/// Keeps the freshly created unnamed items and the empty binding collection from the field
		/// initializers.
		/// </summary>
		public XYGraphCurve()
		{
		}

		/// <summary>
		/// Standardkonstruktor für den Designer
		/// </summary>
		/// <param name="_lineColor">Farbe der Kurve</param>
		/// <param name="_lineStyle">Stil der Kurve</param>
		/// <param name="_lineWidth">Breite der Linie</param>
		public XYGraphCurve(Color _lineColor, CurveLineStyles _lineStyle, int _lineWidth,
			string _vwItemX_Name, string _vwItemY_Name, string _vwItemArrLen_Name, int _vwItemTrigger_BitNumber, string  _vwItemTrigger_Name)
		{
			_LineColor = _lineColor;
			_LineStyle = _lineStyle;
			_LineWidth = _lineWidth;

			vwItemX.Name = _vwItemX_Name;
			vwItemY.Name = _vwItemY_Name;
			vwItemArrLen.Name = _vwItemArrLen_Name;

			vwItemTrigger.BitNumber = _vwItemTrigger_BitNumber;
			vwItemTrigger.Name = _vwItemTrigger_Name;
		}

		/// <summary>
		/// Standardkonstruktor für den Designer
		/// </summary>
		/// <param name="_lineColor">Farbe der Kurve</param>
		/// <param name="_lineStyle">Stil der Kurve</param>
		/// <param name="_lineWidth">Breite der Linie</param>
		public XYGraphCurve(Color _lineColor, CurveLineStyles _lineStyle, int _lineWidth,
			string _vwItemX_Name, string _vwItemY_Name, string _vwItemArrLen_Name, int _vwItemTrigger_BitNumber, string _vwItemTrigger_Name, PropertyBindingCollection bindings)
		{
			_LineColor = _lineColor;
			_LineStyle = _lineStyle;
			_LineWidth = _lineWidth;

			vwItemX.Name = _vwItemX_Name;
			vwItemY.Name = _vwItemY_Name;
			vwItemArrLen.Name = _vwItemArrLen_Name;

			vwItemTrigger.BitNumber = _vwItemTrigger_BitNumber;
			vwItemTrigger.Name = _vwItemTrigger_Name;

			// Replaces the empty collection from the field initializer with the one the designer
			// emits through XYGraphCurveConverter.
			_propertyBindings = bindings;
		}

		~XYGraphCurve()
		{
			Dispose();
		}

		/// <summary>
		/// Disposes the bindings, detaches the items while they still exist, then disposes and
		/// nulls each item. The null checks make a repeated call skip items already released.
		/// </summary>
		public void Dispose()
		{
			if (_propertyBindings != null)
			{
				_propertyBindings.Dispose();
			}

			// Must come before the item disposals below, because DetachItems works on the items
			// and skips them once they are null.
			DetachItems();

			if (vwItemX != null) { vwItemX.Dispose(); }
			vwItemX = null;

			if (vwItemY != null) { vwItemY.Dispose(); }
			vwItemY = null;

			if (vwItemArrLen != null) { vwItemArrLen.Dispose(); }
			vwItemArrLen = null;

			if (vwItemTrigger != null) { vwItemTrigger.Dispose(); }
			vwItemTrigger = null;
		}
		#endregion

		#region Designer-Properties

		//=====================================================================
		//Methode    : PropertyBindings
		//=====================================================================
		//Beschreibung:
		//Property-Bindings
		//=====================================================================
		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PropertyBindingCollection PropertyBindings
		{
			get { return _propertyBindings; }
		}

		//=============================================================================================================
		//Methode    : ShouldSerializePropertyBindings
		//=============================================================================================================
		//Beschreibung:
		//Legt fest, ob die Proberty "PropertyBindings" vom Windows-Forms Designer in den InitializeComponent-Code
		//generiert wird.
		//=============================================================================================================
		bool ShouldSerializePropertyBindings()
		{
			// Designer convention: an empty collection emits no code in InitializeComponent.
			if (_propertyBindings.Count == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Content visibility makes the designer write the item's own properties, such as Name,
		/// into the generated code instead of assigning a new item; there is no setter.
		/// </summary>
		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.Item VWItemX
		{
			get { return vwItemX; }
		}

		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.Item VWItemY
		{
			get { return vwItemY; }
		}

		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.Item VWItemArrayLength
		{
			get { return vwItemArrLen; }
		}

		[Category("MelveLor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.DigitalItem VWItemTrigger
		{
			get { return vwItemTrigger; }
		}

		/// <summary>
		/// Liste von Werten
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public XYGraphPointCollection Points
		{
			get { return points; }
		}
		#endregion

		#region Internals

		/// <summary>
		/// Links the curve to its graph. At run time only, it rebuilds the property bindings
		/// against this curve, uninitializing any existing bindings first. Failures in either step
		/// are swallowed, so the call always returns normally.
		/// </summary>
		internal void SetReference(XYGraph pXYGraph)
		{
			parent = pXYGraph;

			if (MelveLor.Project.ProjectInfo.IsInRunMode)
			{
				try
				{
					if (_propertyBindings.Count > 0)
					{
						_propertyBindings.UnInitialize(this);
					}
				}
				catch
				{
				}

				try
				{
					_propertyBindings.Initialize(this);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Recomputes pixel positions from the current scales, then repeats the run-time binding
		/// refresh done in SetReference. The parent must already be set, because CalculatePoints
		/// reads its scales.
		/// </summary>
		internal void Initialize()
		{
			CalculatePoints();

			if (MelveLor.Project.ProjectInfo.IsInRunMode)
			{
				try
				{
					if (_propertyBindings.Count > 0)
					{
						_propertyBindings.UnInitialize(this);
					}
				}
				catch
				{
				}

				try
				{
					_propertyBindings.Initialize(this);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Acts only at run time and reads parent without a null check, so SetReference must come
		/// first. The collection's OnInsertComplete and OnSetComplete call the two in that order.
		/// </summary>
		internal void AttachItems()
		{
			if (parent.Designmode) { return; }

			vwItemX.Attach();
			vwItemY.Attach();
			vwItemArrLen.Attach();

			vwItemTrigger.Change += new MelveLor.DataAccess.DigitalChangeHandler(vwItemTrigger_Change);
			vwItemTrigger.Attach();
		}

		internal void DetachItems()
		{
			// parent may still be null when Dispose runs on a curve never added to a graph, so
			// only a known design-mode parent skips detaching.
			if (parent != null && parent.Designmode) { return; }

			if (vwItemX != null) { vwItemX.Detach(); }
			if (vwItemY != null) { vwItemY.Detach(); }
			if (vwItemArrLen != null) { vwItemArrLen.Detach(); }

			if (vwItemTrigger != null)
			{
				// A new delegate for the same instance method compares equal, so this removes the
				// handler added in AttachItems.
				vwItemTrigger.Change -= new MelveLor.DataAccess.DigitalChangeHandler(vwItemTrigger_Change);
				vwItemTrigger.Detach();
			}
		}

		#endregion

		#region Calculation

		/// <summary>
		/// Berechnet die Pixel-Position der einzelnen XY-Datenpunkte
		/// </summary>
		void CalculatePoints()
		{
			// Converts each stored data value to a pixel coordinate with the parent's X and Y
			// scales; Draw uses these cached positions unchanged.
			foreach (XYGraphPoint xyPoint in points)
			{
				xyPoint.X = parent.XScale.ValueToPosition(xyPoint.XValue);
				xyPoint.Y = parent.YScale.ValueToPosition(xyPoint.YValue);
			}
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Zeichnet die Kurve
		/// </summary>
		/// <param name="g">Grafikobjekt</param>
		internal void Draw(Graphics g)
		{
			// Graphics.DrawLines also needs at least two points.
			if (points.Count <= 1)
			{
				return; //wenn nur ein oder gar kein Punkt, wird auch keine Kurve gezeichnet
			}

			Pen linePen = new Pen(_LineColor, _LineWidth);
			// The cast relies on CurveLineStyles sharing numeric values with DashStyle.
			linePen.DashStyle = (DashStyle)_LineStyle;

			System.Drawing.Point[] pointArr = new System.Drawing.Point[points.Count];
			for (int i = 0; i < points.Count; i++)
			{
				XYGraphPoint xyPoint = points[i];

				pointArr[i].X = xyPoint.X;
				pointArr[i].Y = xyPoint.Y;
			}

			// Joins consecutive points in list order, so the line follows the order of the source
			// arrays, not sorted X.
			g.DrawLines(linePen, pointArr);

			linePen.Dispose();
		}

		#endregion

        /// <summary>
        /// Rebuilds the points from the X and Y item values on each trigger. The points are cleared
        /// first, so if either value is not an array the curve is left empty, with no recalculation
        /// and no view change.
        /// </summary>
        private void GetItemData()
        {
            points.Clear();
            int iArrLen = 0;
            bool useArrLen = false;

            // An unnamed array-length item means every paired element is used.
            if (!string.IsNullOrEmpty(vwItemArrLen.Name)) { useArrLen = true; }

            object valueX = vwItemX.Value;
            object valueY = vwItemY.Value;

            if (useArrLen)
            {
                iArrLen = Convert.ToInt32(vwItemArrLen.Value);
            }

            System.Type typeX = valueX.GetType();
            System.Type typeY = valueY.GetType();

            if (typeX.IsArray && typeY.IsArray)
            {
                // arrays must have the same length, use shorter one.
                Array arX = (Array)valueX;
                Array arY = (Array)valueY;
                int size = Math.Min(arX.Length, arY.Length);
                // Example: X has 10 elements and Y has 8, so size is 8. A length value of 5 gives
                // 5 points; 12, 8, -1 or no length item all give 8.
                if (iArrLen < 0 || iArrLen >= size || !useArrLen) { iArrLen = size; }

                // use timestamp of X array for all points
                System.DateTime timestamp = vwItemX.TimeStamp;
                // If any element fails to convert to double, the partly filled list is discarded
                // and the curve shows nothing.
                try
                {
                    for (int i = 0; i < iArrLen; i++)
                    {
                        points.Add(new XYGraphPoint(Convert.ToDouble(arX.GetValue(i)), Convert.ToDouble(arY.GetValue(i)), timestamp));
                    }
                }
                catch
                {
                    points.Clear();
                }

                // Also runs after a failed conversion, so positions and bindings refresh and the
                // graph repaints the empty curve.
                Initialize();
				FireViewChanged();
			}
		}

		void vwItemTrigger_Change(object sender, MelveLor.DataAccess.DigitalChangeEventArgs e)
		{
			MelveLor.DataAccess.DigitalItem digitalItem = (MelveLor.DataAccess.DigitalItem)sender;

			// Only a change to true starts a read.
			if (e.State)
			{
				GetItemData();
				dataUpdated = true;

				// Example: curves A and B share trigger T. A's handler reads its data, sees B not
				// yet updated and stops. B's handler then finds both updated, clears both flags
				// and writes false to the trigger.
				bool allCurvesUpdated = true;
				foreach (XYGraphCurve curve in parent.Curves)
				{
					//alle Kurven mit dem selben Trigger sind geupdated
					if (curve.VWItemTrigger.Name == digitalItem.Name && !curve.dataUpdated)
					{
						allCurvesUpdated = false;
						break;
					}
				}

				if (allCurvesUpdated)
				{
					//reset all curves
					foreach (XYGraphCurve curve in parent.Curves)
					{
						if (curve.VWItemTrigger.Name == digitalItem.Name)
						{
							curve.dataUpdated = false;
						}
					}

					vwItemTrigger.State = false; //reset!
				}
			}
		}
	}

    #region XYGraphCurveConverter
    public class XYGraphCurveConverter : System.ComponentModel.TypeConverter
	{
		//=====================================================================
		//Methode    : CanConvertTo
		//=====================================================================
		//Beschreibung:
		//Gibt an, ob der Designer InstanceDescriptor-Objekte verwenden soll
		//=====================================================================
		public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
		{
			// Reporting InstanceDescriptor support makes the designer call ConvertTo to produce
			// constructor-based code.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is XYGraphCurve)
			{
				//dieser Code wird nur ausgefuehrt, wenn die InstanceDescriptor-Anforderung 
				//von der CanConvertTo-Methode bejaht wurde
				System.Reflection.ConstructorInfo ci;
				XYGraphCurve curve = (XYGraphCurve)value;

				Type t = typeof(XYGraphCurve);
				// The type list must match the nine-parameter constructor exactly; if no
				// constructor is found, the base conversion is used instead.
				ci = t.GetConstructor(new Type[] { typeof(Color), typeof(CurveLineStyles), typeof(int), typeof(string), typeof(string), typeof(string), typeof(int), typeof(string), typeof(PropertyBindingCollection) });

				if (ci != null)
				{
					// Argument order mirrors the constructor: line settings, item names, trigger
					// bit number and name, then the bindings.
					object[] args = new object[] { curve.LineColor, curve.LineStyle, curve.LineWidth,
						curve.VWItemX.Name, curve.VWItemY.Name, curve.VWItemArrayLength.Name, curve.VWItemTrigger.BitNumber, curve.VWItemTrigger.Name,
						curve.PropertyBindings};
					return new InstanceDescriptor(ci, args);
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		} 
		#endregion
	}
}
