/*
 * Lets designer code serialization rebuild a ScaleReverseLinear command as a call to its
 * six-parameter constructor, and lets a property grid expand it. CanConvertTo reports
 * InstanceDescriptor support. ConvertTo passes X, Y, a, b, AvoidCache and Depth in constructor
 * order. Other targets, other values or a missing constructor go to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands {
  class ScaleReverseLinearCommandConverter : ExpandableObjectConverter {

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((destinationType == typeof(InstanceDescriptor)) && (value is ScaleReverseLinear)) { 
        ScaleReverseLinear op = (ScaleReverseLinear)value;
        Type pt = value.GetType();
                
        // GetConstructor without binding flags finds only public constructors, so this one must
        // stay public or ci is null.
        ConstructorInfo ci = pt.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int) });
        
        if (ci != null) { 
          return new InstanceDescriptor(ci, new object[] { op.X, op.Y, op.a, op.b, op.AvoidCache, op.Depth });
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
