/*
 * Lets the designer expand an agent in the property grid and serialize it as a constructor call.
 * ConvertTo produces an InstanceDescriptor for the (string, CommandCollection) constructor,
 * passing the agent's Event and Commands.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace MelveLor.Forms {
	class EventAgentConverter : ExpandableObjectConverter {

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			// Only InstanceDescriptor targets for EventAgent values are handled here; other
			// targets, such as string, go to the base converter.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is MelveLor.Forms.EventAgent) {
				MelveLor.Forms.EventAgent agentValue = (MelveLor.Forms.EventAgent)value;
				Type valueType = value.GetType();

				ConstructorInfo constructor;
				constructor = valueType.GetConstructor(new Type[] { typeof(string), typeof(MelveLor.Commands.CommandCollection) });
				// Without such a constructor, the request falls to ExpandableObjectConverter's own
				// conversion.
				if (constructor != null) {
					return new InstanceDescriptor(constructor, new object[] { agentValue.Event, agentValue.Commands });
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
