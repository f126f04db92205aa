/*
 * Defines a command that opens SystemInfoDialog modally, plus a designer converter. The converter
 * serializes the command through its (int) constructor, carrying only the inherited Depth. Execute
 * creates the dialog and blocks in ShowDialog until the user closes it. Any exception thrown while
 * building or showing the dialog is logged as a warning and not rethrown. Clone returns a new
 * command with the same depth.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
    internal class ShowSystemInfoCommandConverter : ExpandableObjectConverter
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
                && (value is ShowSystemInfo)
            )
            {
                var p = (ShowSystemInfo) value;
                ConstructorInfo constr;

                // Depth is the only value this command carries, so it is the only constructor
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
        TypeConverterAttribute(typeof (ShowSystemInfoCommandConverter)),
        Description("")
    ]
    public class ShowSystemInfo : MelveLor.Commands.Command
    {
        private string _systemInfo = "";


        public ShowSystemInfo()
        {
        }

        public ShowSystemInfo(int depth)
        {
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // Reset on every run so the prefix in the log is always current.
            _systemInfo = "ShowSystemInfo: ";
            try
            {
                // The dialog fills its list in its constructor, so a failure while reading the
                // project or memory data lands in this catch as well.
                var dlg = new MelveLor.Forms.Commands.Functions.SystemInfoDialog();
                // ShowDialog returns only after the dialog closes, so Execute does not finish
                // while it is open.
                dlg.ShowDialog();
            }
            catch
            {
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined item error"
                );
            }
        }

        public override object Clone()
        {
            return new ShowSystemInfo(_depth);
        }
    }
}
