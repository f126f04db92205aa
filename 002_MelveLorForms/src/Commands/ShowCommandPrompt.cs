/*
 * Defines a command that opens a command prompt window, plus a designer converter. The converter
 * turns an instance into an InstanceDescriptor for the (int) constructor, carrying only the
 * inherited Depth. Execute starts "cmd" through Process.Start and ignores the returned process.
 * Any exception, such as the program not being found, is logged as a warning and not rethrown.
 * Clone builds a new instance with the same depth.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Diagnostics;

namespace MelveLor.Forms.Commands
{
    using Process = System.Diagnostics.Process;

    internal class ShowCommandPromptCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType
        )
        {
            if (destinationType == typeof (InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType
        )
        {
            if (
                (destinationType == typeof (InstanceDescriptor))
                && (value is ShowCommandPrompt)
            )
            {
                var p = (ShowCommandPrompt) value;
                ConstructorInfo constr;

                // Only depth is serialized, because the command has no other settings.
                constr = value.GetType().GetConstructor(new Type[] {typeof (int)});
                if (constr != null)
                {
                    return new InstanceDescriptor(constr, new object[] {p.Depth});
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [
        TypeConverterAttribute(typeof (ShowCommandPromptCommandConverter)),
        Description("")
    ]
    public class ShowCommandPrompt : MelveLor.Commands.Command
    {
        private string _systemInfo = "";

        public ShowCommandPrompt()
        {
        }

        public ShowCommandPrompt(int depth)
        {
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // Reset on every run, so each log entry starts with the command name.
            _systemInfo = "ShowCommandPrompt: ";
            try
            {
                // The bare name "cmd" is resolved by the system search rules, not by a full path.
                Process.Start("cmd");
            }
            catch
            {
                // Every failure is reduced to one fixed message, and the exception details are not
                // written to the log.
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined error"
                );
            }
        }

        public override object Clone()
        {
            return new ShowCommandPrompt(_depth);
        }
    }
}
