/*
 * Keeps the curves of a TrendChart in a typed list built on CollectionBase. Add and Insert both
 * pass through OnInsertComplete, which hands each new curve a reference to the owning chart and
 * then raises CurveInserted with its index. Removal and clearing raise one internal event before
 * and one after the change, so listeners can act on a curve while it is still present and again
 * once it is gone. The converter lets designer code generation describe the collection as a
 * constructor call over its curve array.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;

namespace MelveLor.Forms.Trend
{
	[Editor("MelveLor.Forms.Trend.Design.CurveCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(TrendCurveCollectionConverter))]
	public class TrendCurveCollection:CollectionBase
	{

		
#region "Events"
		internal delegate void CollectionChangedHandler(object sender, int index);
		internal delegate void CollectionClearHandler();

		internal event CollectionChangedHandler CurveInserted;
		internal event CollectionChangedHandler CurveRemoved;
		internal event CollectionChangedHandler RemoveCurve;
		internal event CollectionClearHandler ClearCurves;
		internal event CollectionClearHandler CurvesCleared;
#endregion

		
		private TrendChart _parentTrend;

		public TrendCurveCollection(TrendChart pCtrl)
		{
			this._parentTrend = pCtrl;
		}

		public TrendCurve this[int index]
		{
			get
			{
				return (TrendCurve) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(TrendCurve pCurve)
		{
			return List.Add(pCurve);
		}

		public int IndexOf(TrendCurve pCurve)
		{
			return List.IndexOf(pCurve);
		}

		public void Insert(int index, TrendCurve pCurve)
		{
			List.Insert(index, pCurve);
		}

		public void Remove(TrendCurve pCurve)
		{
			List.Remove(pCurve);
		}

		public bool Contains(TrendCurve pCurve)
		{
			return List.Contains(pCurve);
		}

		/// <summary>
		/// Runs after the item is stored, so List[index] is the inserted curve.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((TrendCurve) List[index]).SetReference(_parentTrend);
			if (!(CurveInserted == null))
			{
				CurveInserted(this, index);
			}
		}


		protected override void OnRemoveComplete(int index, object value)
		{
			if (!(CurveRemoved == null))
			{
				CurveRemoved(this, index);
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Fires before the item is taken out, so subscribers still find it at index; CurveRemoved
		/// later reports the same index.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			if (!(RemoveCurve == null))
			{
				RemoveCurve(this, index);
			}
		}

		protected override void OnClear()
		{
			if (!(ClearCurves == null))
			{
				ClearCurves();
			}
		}

		protected override void OnClearComplete()
		{
			if (!(CurvesCleared == null))
			{
				CurvesCleared();
			}
		}


		/// <summary>
		/// Copies into a new array, so later changes to the collection do not affect the returned
		/// array.
		/// </summary>
		public TrendCurve[] ToArray()
		{
			ArrayList l_List = new ArrayList(base.List);

			return (TrendCurve[]) l_List.ToArray(typeof(TrendCurve));
		}
	}

	internal class TrendCurveCollectionConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				// Reports support only when the collection type declares a public constructor
				// taking a TrendCurve array; otherwise the base converter decides.
				return typeof(TrendCurveCollection).GetConstructor(new Type[]{typeof(TrendCurve[])}) != null;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) && value is TrendCurveCollection)
			{
				TrendCurveCollection indexes = (TrendCurveCollection) value;
				Type type = value.GetType();
				ConstructorInfo ci = type.GetConstructor(new Type[]{typeof(TrendCurve[])});
				// Without that constructor the call falls through to the base conversion.
				if (!(ci == null))
				{
					return new InstanceDescriptor(ci, new object[]{indexes.ToArray()});
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
