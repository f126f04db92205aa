/*
 * Defines a command that makes the mouse cursor visible again, plus a designer converter. The
 * converter serializes the command as a call to its (int) constructor, passing only the inherited
 * Depth. Execute calls Cursor.Show inside a try block and writes any exception to the event log as
 * a warning without rethrowing it. Clone returns a new command with the same depth.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
    internal class ShowMouseCursorCommandConverter : ExpandableObjectConverter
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
                && (value is ShowMouseCursor)
            )
            {
                var p = (ShowMouseCursor) value;
                ConstructorInfo constr;

                // Looked up on the runtime type of value. If no (int) constructor exists, the base
                // converter handles the request.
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
        TypeConverterAttribute(typeof (ShowMouseCursorCommandConverter)),
        Description("")
    ]
    public class ShowMouseCursor : MelveLor.Commands.Command
    {
        private string _systemInfo = "";

        public ShowMouseCursor()
        {
        }

        public ShowMouseCursor(int depth)
        {
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // Reset on every run, so the log text always begins with the command name.
            _systemInfo = "ShowMouseCursor: ";
            try
            {
                // Undoes HideMouseCursor. Show and Hide calls are counted, so the cursor appears
                // only once every hide has been matched by a show.
                Cursor.Show();
            }
            catch
            {
                // The catch swallows all exception types.
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined error"
                );
            }
        }

        public override object Clone()
        {
            return new ShowMouseCursor(_depth);
        }
    }
}
