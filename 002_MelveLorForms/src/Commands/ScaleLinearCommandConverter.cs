/*
 * Lets designer code serialization rebuild a ScaleLinear command as a constructor call, and lets a
 * property grid expand its properties. CanConvertTo reports InstanceDescriptor support. ConvertTo
 * then looks up the public (string, string, string, string, bool, int) constructor by reflection
 * and pairs it with X, Y, a, b, AvoidCache and Depth in that order. Any other value or target
 * type, or a missing constructor, goes to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands {
  class ScaleLinearCommandConverter : ExpandableObjectConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((destinationType == typeof(InstanceDescriptor)) && (value is ScaleLinear)) { 
        ScaleLinear op = (ScaleLinear)value;
        Type pt = value.GetType();

        ConstructorInfo ci = pt.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int) });
        
        if (ci != null) { 
          return new InstanceDescriptor(ci, new object[] { op.X, op.Y, op.a, op.b, op.AvoidCache, op.Depth });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
