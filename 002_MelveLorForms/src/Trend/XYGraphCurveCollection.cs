using System.ComponentModel;
using System.Collections.Generic;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Liste der Kurven in einer XY-Graphikdarstellung
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class XYGraphCurveCollection : System.Collections.CollectionBase
	{
		//als Event-Argument wird der Index übergeben
		internal delegate void CollectionChangedHandler(object sender, int index);
		internal event CollectionChangedHandler CurveInserted = null; //Hinzufuegen
		internal event CollectionChangedHandler CurveRemove = null; //Entfernen

		internal delegate void CollectionClearHandler();
		internal event CollectionClearHandler OnClearAll = null;    //alle entfernen
		
		XYGraph parent = null;

		internal XYGraphCurveCollection(XYGraph pCtrl)
		{
			parent = pCtrl;
		}

		/// <summary>
		/// Index von pCurve
		/// </summary>
		public XYGraphCurve this[int index]
		{
			get { return (XYGraphCurve)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Hinzufuegen
		/// </summary>
		public int Add(XYGraphCurve pCurve)
		{
			return List.Add(pCurve);
		}

		/// <summary>
		/// Position von pCurve
		/// </summary>
		public int IndexOf(XYGraphCurve pCurve)
		{
			return List.IndexOf(pCurve);
		}

		/// <summary>
		/// Einfügen an Position index 
		/// </summary>
		public void Insert(int index, XYGraphCurve pCurve)
		{
			List.Insert(index, pCurve);
		}

		/// <summary>
		/// Entferenn einer Kurve
		/// </summary>
		public void Remove(XYGraphCurve pCurve)
		{
			List.Remove(pCurve);
		}

		/// <summary>
		/// Vorhandensein einer Kurve?
		/// </summary>
		public bool Contains(XYGraphCurve pCurve)
		{
			return List.Contains(pCurve);
		}

		/// <summary>
		/// A curve is wired to the graph and its items are attached after insertion, so that the
		/// parent is known before attaching.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			XYGraphCurve item = List[index] as XYGraphCurve;

			if (item != null)
			{
				//Initialisieren
				item.SetReference(parent);
				item.AttachItems();
			}

			if (CurveInserted != null)
			{
				CurveInserted(this, index);
			}
		}

		/// <summary>
		/// Ersetzen einer Kurve: die alte Kurve wird geloest, die neue initialisiert
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			XYGraphCurve oldItem = oldValue as XYGraphCurve;
			if (oldItem != null)
			{
				oldItem.DetachItems();
			}

			XYGraphCurve newItem = newValue as XYGraphCurve;
			if (newItem != null)
			{
				newItem.SetReference(parent);
				newItem.AttachItems();
			}
		}

		/// <summary>
		/// This runs before the removal, so List[index] is still the curve being removed and can be
		/// detached.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			XYGraphCurve item = (XYGraphCurve)List[index];
			item.DetachItems();

			if (CurveRemove != null)
			{
				CurveRemove(this, index);
			}
		}

		/// <summary>
		/// Every curve is detached before the list is emptied, so no trigger handler keeps firing
		/// for a removed curve.
		/// </summary>
		protected override void OnClear()
		{
			foreach (XYGraphCurve curve in List)
			{
				curve.DetachItems();
			}

			if (OnClearAll != null)
			{
				OnClearAll();
			}
		}
	}
}
