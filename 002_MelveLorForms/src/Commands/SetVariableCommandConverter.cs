/*
 * Lets designer code serialization rebuild a SetVariable command through its (string, string,
 * bool, int) constructor, and lets a property grid expand it. ConvertTo supplies Name, Value,
 * AvoidCache and Depth in parameter order. Any other case falls to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands {
  class SetVariableCommandConverter : ExpandableObjectConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((destinationType == typeof(InstanceDescriptor)) && (value is SetVariable)) { 
        SetVariable op = (SetVariable)value;
        Type pt = value.GetType();
        
        // A public constructor with exactly these types must exist, or ci is null and the base
        // converter is used.
        ConstructorInfo ci = pt.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(int) });
        
        if (ci != null) { 
          return new InstanceDescriptor(ci, new object[] { op.Name, op.Value, op.AvoidCache, op.Depth });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
