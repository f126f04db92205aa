/*
 * Defines a command that starts the system task manager, plus a designer converter. The converter
 * serializes the command as a call to its (int) constructor with the inherited Depth. Execute
 * calls Process.Start with the bare name "taskmgr" and keeps nothing from the result. Any
 * exception, such as the program not starting, is written to the event log as a warning and not
 * rethrown. Clone copies only the depth.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
    using Process = System.Diagnostics.Process;

    internal class ShowTaskManagerCommandConverter : ExpandableObjectConverter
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
                && (value is ShowTaskManager)
            )
            {
                var p = (ShowTaskManager) value;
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

    [TypeConverterAttribute(typeof (ShowTaskManagerCommandConverter))]
    [Description("Öffnet den betriebssystemeigenen Taskmanager")]
    public class ShowTaskManager : MelveLor.Commands.Command
    {
        private string _systemInfo = "";

        public ShowTaskManager()
        {
        }

        public ShowTaskManager(int depth)
        {
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // Reset on every run, so the log entry always begins with the command name.
            _systemInfo = "ShowTaskManager: ";
            try
            {
                // The program name is resolved by the system search rules, and the started process
                // is not tracked.
                Process.Start("taskmgr");
            }
            catch
            {
                // Every failure produces the same fixed message, and the exception details are not
                // logged.
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined error"
                );
            }
        }

        public override object Clone()
        {
            return new ShowTaskManager(_depth);
        }
    }
}
