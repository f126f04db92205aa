/*
 * Lets designer code serialization rebuild a SetDateTime command as a constructor call, and lets a
 * property grid expand it. ConvertTo finds the nine-parameter constructor by reflection and passes
 * DateTime, Year, Month, Day, Hour, Minute, Second, AvoidCache and Depth in that order. Other
 * cases fall to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands {
  class SetDateTimeCommandConverter : ExpandableObjectConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((destinationType == typeof(InstanceDescriptor)) && (value is SetDateTime)) { 
        SetDateTime op = (SetDateTime)value;
        Type pt = value.GetType();

        // The types must match the SetDateTime constructor in order; the overload without the bool
        // would not be found by this lookup.
        ConstructorInfo ci = pt.GetConstructor(new Type[] {typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int) } );

        if (ci != null) { 
          return new InstanceDescriptor(ci, new object[] { op.DateTime , op.Year, op.Month, op.Day, op.Hour, op.Minute, op.Second, op.AvoidCache, op.Depth });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
