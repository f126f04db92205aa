/*
 * Lets the Windows Forms designer serialize a TrendCurve as a call to its twelve-parameter
 * constructor. CanConvertTo reports support for InstanceDescriptor. ConvertTo looks up that
 * constructor by reflection and fills its arguments from the curve's current properties in
 * matching order. Any other target type or value goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Summary description for TrendCurveConverter.
	/// </summary>
	public class TrendCurveConverter : TypeConverter

	{

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)

		{

			// Answering true here is what leads the designer to call ConvertTo with
			// InstanceDescriptor as the target.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))

				return true;

			else

				return base.CanConvertTo(context, destinationType);

		}

		public override object ConvertTo(ITypeDescriptorContext context,
									System.Globalization.CultureInfo culture, object value,
									Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is TrendCurve)
			{
				TrendCurve curve = (TrendCurve)value;

				// Create a ContructorInfo that contains the custom set of parameters
				ConstructorInfo info = typeof(TrendCurve).GetConstructor(new Type[] { typeof(double), typeof(double), 
																					  typeof(TrendCurveStyles), 
																					  typeof(int), typeof(CurveLineStyles), 
																					  typeof(Color), typeof(string), 
																					  typeof(string), typeof(string), 
																					  typeof(TrendScale), typeof(PropertyBindingCollection),
																					  typeof(bool)});

				// GetConstructor returns null when no public constructor has exactly these
				// parameter types in this order; the conversion then falls through to the base
				// class.
				if (info != null)
				{
					// The argument array must line up with the Type array above position by
					// position: MinValue fills the first double, MaxValue the second, and so on
					// through UnitConversion for the final bool.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor (info, new object[]{  curve.MinValue, curve.MaxValue,
																													curve.Style, curve.LineWidth,
																													curve.LineStyle, curve.LineColor, 
																													curve.Archive, curve.Trend,
																													curve.FileName, curve.Scale,
																													curve.PropertyBindings,
																													curve.UnitConversion});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
