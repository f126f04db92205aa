/*
 * Defines a command that hides the mouse cursor while it is over the application, plus a designer
 * converter that serializes the command as a call to its (int) constructor carrying only the
 * inherited Depth. Execute calls Cursor.Hide inside a try block. Any exception is written to the
 * event log as a warning and is not rethrown, so a failure never stops the caller. ShowMouseCursor
 * is the counterpart that makes the cursor visible again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using MelveLor.Tools;

namespace MelveLor.Forms.Commands
{
    internal class HideMouseCursorCommandConverter : ExpandableObjectConverter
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
                && (value is HideMouseCursor)
            )
            {
                var p = (HideMouseCursor) value;
                ConstructorInfo constr;

                // HideMouseCursor has no settings of its own, so depth is the only constructor
                // argument.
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
        TypeConverterAttribute(typeof (HideMouseCursorCommandConverter)),
        Description("Blendet den Mauszeiger aus dem Bildschirmbereich der Applikation aus")
    ]
    public class HideMouseCursor : MelveLor.Commands.Command
    {
        private string _systemInfo = "";

        public HideMouseCursor()
        {
        }

        public HideMouseCursor(int depth)
        {
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // The prefix is reset on every run, so the logged text always begins with the command
            // name.
            _systemInfo = "HideMouseCursor: ";
            try
            {
                // Hide and Show calls are counted by the platform, so two hides need two
                // ShowMouseCursor runs before the cursor appears again.
                Cursor.Hide();
            }
            catch
            {
                // The bare catch takes every exception type, and none of them reaches the caller.
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined error"
                );
            }
        }

        public override object Clone()
        {
            return new HideMouseCursor(_depth);
        }
    }
}
