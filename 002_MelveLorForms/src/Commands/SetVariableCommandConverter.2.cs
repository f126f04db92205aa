/*
 * Lets the Windows Forms designer persist a SetVariable command as a call to its (string, string,
 * bool, int) constructor, passing Name, Value, AvoidCache and Depth in that order.
 */
using System;
using System.ComponentModel;

namespace MelveLor.Forms.Commands
{
    internal class SetVariableCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor support is what makes the designer code serializer
            // ask ConvertTo for a constructor call.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is SetVariable))
            {
                SetVariable command = (SetVariable)value;

                Type t = value.GetType();
                // If SetVariable has no constructor with exactly this signature, ci is null and
                // conversion falls through to the base converter.
                System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(int) });
                if (ci != null)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { command.Name, command.Value, command.AvoidCache, command.Depth });
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
