/*
 * Defines a command that opens a Control Panel dialog by running rundll32 with a shell32 entry
 * point and an applet argument, plus a designer converter. The converter serializes the command
 * through the (ControlPanelElement, int) constructor, using the Arguments property and the
 * inherited Depth. Execute picks the entry point from the element, and CPLType adds the applet or
 * folder keyword. The assembled command line is then started as a new process. Failures are logged
 * as warnings and not rethrown.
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

    internal class ShowControlPanelCommandConverter : ExpandableObjectConverter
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
                && (value is ShowControlPanel)
            )
            {
                var p = (ShowControlPanel) value;
                ConstructorInfo constr;

                constr = value.GetType().GetConstructor(new Type[] {typeof (ControlPanelElement), typeof (int)});
                if (constr != null)
                {
                    // The Arguments property holds the chosen element, not a command-line string.
                    return new InstanceDescriptor(constr, new object[] {p.Arguments, p.Depth});
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [
        TypeConverterAttribute(typeof (ShowControlPanelCommandConverter)),
        Description("Öffnet einen Systemsteuerungsdialog")
    ]
    public class ShowControlPanel : MelveLor.Commands.Command
    {
        /// <summary>
        /// Chooses both the shell32 entry point and the suffix that CPLType appends.
        /// </summary>
        private ControlPanelElement _args;

        private string _systemInfo = "";


        public ShowControlPanel()
        {
        }

        public ShowControlPanel(ControlPanelElement type)
        {
            _args = type;
        }

        public ShowControlPanel(ControlPanelElement type, int depth)
        {
            _args = type;
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            _systemInfo = "ShowControlPanel: ";
            try
            {
                var prc = new Process();
                var ps = new ProcessStartInfo();
                ps.FileName = @"rundll32.exe";
                // Fonts and Printer are opened as shell folders through SHHelpShortcuts_RunDLL.
                // Every other element goes through Control_RunDLL with a .cpl file.
                if ((_args == ControlPanelElement.Fonts) || (_args == ControlPanelElement.Printer))
                {
                    ps.Arguments = @"shell32.dll,SHHelpShortcuts_RunDLL";
                }
                else
                {
                    ps.Arguments = @"shell32.dll,Control_RunDLL";
                }
                // CPLType returns a suffix with a leading space. Mouse therefore yields
                // "shell32.dll,Control_RunDLL main.cpl @0", and All yields
                // "shell32.dll,Control_RunDLL" with no applet named.
                ps.Arguments += CPLType(_args);
                prc.StartInfo = ps;
                // The Process object is not kept, so the command does not wait for or watch the
                // dialog.
                prc.Start();
            }
            catch
            {
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "undefined error"
                );
            }
        }

        [DefaultValue(ControlPanelElement.All)]
        public ControlPanelElement Arguments
        {
            get { return _args; }

            set { _args = value; }
        }

        /// <summary>
        /// Maps each element to the text placed after the entry point. Each non-empty result starts
        /// with a space, which separates it from the entry-point name.
        /// </summary>
        private string CPLType(ControlPanelElement type)
        {
            string r;
            switch (type)
            {
                case ControlPanelElement.AccessibilityOptions:
                    r = " access.cpl";
                    break;
                case ControlPanelElement.All:
                    r = "";
                    break;
                case ControlPanelElement.AddRemove_Programs:
                    r = " appwiz.cpl";
                    break;
                case ControlPanelElement.Display:
                    r = " desk.cpl";
                    break;
                case ControlPanelElement.Internet:
                    r = " inetcpl.cpl";
                    break;
                case ControlPanelElement.RegionalSettings:
                    r = " intl.cpl";
                    break;
                case ControlPanelElement.Joystick:
                    r = " joy.cpl";
                    break;
                case ControlPanelElement.Mouse:
                    // Mouse and Keyboard share main.cpl; the "@0" and "@1" suffixes select which
                    // of its dialogs opens.
                    r = " main.cpl @0";
                    break;
                case ControlPanelElement.Keyboard:
                    r = " main.cpl @1";
                    break;
                case ControlPanelElement.Modem:
                    r = " modem.cpl";
                    break;
                case ControlPanelElement.Multimedia:
                    r = " mmsys.cpl";
                    break;
                case ControlPanelElement.Network:
                    r = " ncpa.cpl";
                    break;
                case ControlPanelElement.Server:
                    r = " srvmgr.cpl";
                    break;
                case ControlPanelElement.System:
                    r = " sysdm.cpl";
                    break;
                case ControlPanelElement.TimeDate:
                    r = " timedate.cpl";
                    break;
                case ControlPanelElement.Printer:
                    // Printer and Fonts give folder keywords rather than .cpl file names, which is
                    // why Execute switches their entry point.
                    r = " PrintersFolder";
                    break;
                case ControlPanelElement.Fonts:
                    r = " FontsFolder";
                    break;
                // Values with no case of their own give an empty suffix, which behaves the same as
                // All.
                default:
                    r = "";
                    break;
            }

            return r;
        }


        public override object Clone()
        {
            // Copies the element and the depth, which are the only values Execute depends on.
            return new ShowControlPanel(_args, _depth);
        }
    }
}
