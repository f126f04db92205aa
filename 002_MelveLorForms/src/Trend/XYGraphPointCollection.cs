using System.ComponentModel;
using System.Collections.Generic;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Liste von XY-Wert
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class XYGraphPointCollection : System.Collections.CollectionBase
	{
		//als Event-Argument wird der Index übergeben
		internal delegate void CollectionChangedHandler(object sender, int index);
		internal event CollectionChangedHandler PointInserted = null; //Hinzufuegen
		internal event CollectionChangedHandler PointRemove = null; //Entfernen

		internal delegate void CollectionClearHandler();
		internal event CollectionClearHandler OnClearAll = null;    //alle entfernen

		internal XYGraphPointCollection()
		{
		}

		/// <summary>
		/// Index von pPoint
		/// </summary>
		public XYGraphPoint this[int index]
		{
			get { return (XYGraphPoint)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Hinzufuegen
		/// </summary>
		public int Add(XYGraphPoint pPoint)
		{
			return List.Add(pPoint);
		}

		/// <summary>
		/// Each element goes through List.Add, so PointInserted fires once per point.
		/// </summary>
		public void AddRange(XYGraphPoint[] pointArr)
		{
			foreach (XYGraphPoint xyPoint in pointArr)
			{
				List.Add(xyPoint);
			}
		}

		/// <summary>
		/// Position von pPoint
		/// </summary>
		public int IndexOf(XYGraphPoint pPoint)
		{
			return List.IndexOf(pPoint);
		}

		/// <summary>
		/// Einfügen an Position index 
		/// </summary>
		public void Insert(int index, XYGraphPoint pPoint)
		{
			List.Insert(index, pPoint);
		}

		/// <summary>
		/// Entferenn eines Punktes
		/// </summary>
		public void Remove(XYGraphPoint pPoint)
		{
			List.Remove(pPoint);
		}

		/// <summary>
		/// existiert ein Punkt
		/// </summary>
		public bool Contains(XYGraphPoint pPoint)
		{
			return List.Contains(pPoint);
		}

		/// <summary>
		/// Listeners get the index after insertion, when the point is already in the list.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (PointInserted != null)
			{
				PointInserted(this, index);
			}
		}

		/// <summary>
		/// This fires before removal, so the index still refers to the point being removed.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			if (PointRemove != null)
			{
				PointRemove(this, index);
			}
		}

		protected override void OnClear()
		{
			if (OnClearAll != null)
			{
				OnClearAll();
			}
		}

	}
}
