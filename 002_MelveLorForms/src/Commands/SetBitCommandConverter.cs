/*
 * Lets designer code serialization rebuild a SetBit command through its (string, string, bool,
 * int) constructor, and lets a property grid expand it. ConvertTo finds that constructor by
 * reflection and supplies Name, BitNumber, AvoidCache and Depth in parameter order. Any other case
 * falls to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands {
  class SetBitCommandConverter : ExpandableObjectConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(InstanceDescriptor)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      if ((destinationType == typeof(InstanceDescriptor)) && (value is SetBit)) { 
        SetBit op = (SetBit)value;
        Type pt = value.GetType();

        ConstructorInfo ci = pt.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(int) });
        
        if (ci != null) { 
          return new InstanceDescriptor(ci, new object[] { op.Name, op.BitNumber, op.AvoidCache, op.Depth });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
