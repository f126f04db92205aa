/*
 * Lets the Windows Forms designer write a TrendScale as a call to its twelve-parameter
 * constructor, and shows the scale as an expandable property, since TrendScale names this
 * converter in its TypeConverter attribute. CanConvertTo reports InstanceDescriptor support, and
 * ConvertTo builds one from the scale's current property values.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace MelveLor.Forms.Trend
{
    public class TrendScaleConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof (System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, 
            Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                (value is TrendScale))
            {
                TrendScale scale = (TrendScale)value;
                // The type list must match the constructor's parameters exactly; if that signature
                // changes, GetConstructor returns null and conversion falls through to the base
                // converter.
                ConstructorInfo constructorInfo = typeof(TrendScale).GetConstructor(new Type[] {
                            typeof (int), 
                            typeof (System.Drawing.Font), 
                            typeof (System.Drawing.Color), 
                            typeof (double), 
                            typeof (double), 
                            typeof (int), 
                            typeof (bool),
                            typeof (MelveLor.Forms.Internals.ScaleAutoAlignment),
                            typeof (MelveLor.Forms.Internals.LogarithmProperties) ,
                            typeof (TrendScaleUnitLayouts),
                            typeof (Format),
                            typeof (LimitsVisibilities)});
                if (constructorInfo != null)
                {
                    // Arguments follow the type list order. Font comes from the getter, so a scale
                    // without its own font writes the chart's font or Control.DefaultFont.
                    // MajorAlignment and MinorAlignment are read from ScaleImpl's ruler values.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, 
                        new object[] {
				            scale.DecPoint,
				            scale.Font,
				            scale.ForeColor,
                            scale.MajorAlignment,
                            scale.MinorAlignment,
                            scale.Position,
                            scale.Visible,
                            scale.AutoAlignment,
                            scale.Logarithm,
                            scale.UnitLayout,
                            scale.Format,
                            scale.LimitsVisibility});
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
