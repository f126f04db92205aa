/*
 * A command that, depending on its mode, ends either the project alone or the project and Windows,
 * with reboot and force options for the second case. Its type converter lets the designer
 * serialize an instance as a call to the four-argument constructor, so the Depth inherited from
 * Command survives alongside the three settings. Clone uses the same constructor to copy all four
 * values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands
{
    [TypeConverter(typeof(ExitApplicationCommandConverter))]
    [Description("Beenden der Visualisierungsapplikation")]
    public class ExitApplication : MelveLor.Commands.Command
    {
        private ExitApplicationModes _mode;
        private bool _reboot;
        private bool _forceShutdown;

        /// <summary>
        /// Fields keep their defaults: the mode is the enum's zero value, and both flags are false.
        /// </summary>
        public ExitApplication() { }

        public ExitApplication(ExitApplicationModes mode, bool reboot, bool forceShutdown)
        {
            _mode = mode;
            _reboot = reboot;
            _forceShutdown = forceShutdown;
        }

        /// <summary>
        /// _depth is the inherited nesting level that CommandCollection.ExecuteCommands uses to
        /// group commands under conditions.
        /// </summary>
        public ExitApplication(ExitApplicationModes mode, bool reboot, bool forceShutdown, int depth)
        {
            _mode = mode;
            _reboot = reboot;
            _forceShutdown = forceShutdown;
            _depth = depth;
        }

        /// <summary>
        /// Reboot and ForceShutdown take effect only in ExitApplicationAndWindows mode. Mode values
        /// not listed do nothing.
        /// </summary>
        public override void Execute()
        {
            switch (_mode)
            {
                case ExitApplicationModes.ExitApplication:
                    Forms.ProjectForms.StartForm.ShutdownProject();
                    break;
                case ExitApplicationModes.ExitApplicationAndWindows:
                    Forms.ProjectForms.StartForm.ShutdownProjectAndWindows(_reboot, _forceShutdown);
                    break;
            }
        }

        [DefaultValue(ExitApplicationModes.ExitApplication)]
        [Description("ExitApplication: Nur die Visualisierung wird beendet\nExitApplicationAndWindows: Der Rechner wird heruntergefahren")]
        public ExitApplicationModes Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        [DefaultValue(false)]
        [Description("für Mode = 'ExitApplicationAndWindows'\nTrue: Der Rechner wird nach dem Herunterfahren neu gestartet. \nFalse: Der Rechner wird nach dem Herunterfahren nicht neu gestartet")]
        public bool Reboot
        {
            get { return _reboot; }
            set { _reboot = value; }
        }
        [DefaultValue(false)]
        [Description("für Mode = 'ExitApplicationAndWindows'\nTrue: Der Rechner wird heruntergefahren, auch wenn weitere laufende Applikationen sich nicht ordnungsgemäß terminieren lassen\nFalse: Andere Programm können das Herunterfahren des Rechners verhindern")]
        public bool ForceShutdown
        {
            get { return _forceShutdown; }
            set { _forceShutdown = value; }
        }

        public override object Clone()
        {
            return new ExitApplication(_mode, _reboot, _forceShutdown, _depth);
        }
    }

    internal class ExitApplicationCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The constructor is looked up on the runtime type. A subclass therefore serializes
            // through this path only if it declares the same four-parameter constructor, and
            // otherwise falls back to the base conversion. When found, the InstanceDescriptor
            // carries the current property values as constructor arguments.
            if (destinationType == typeof(InstanceDescriptor) && value is ExitApplication)
            {
                ExitApplication command = (ExitApplication)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                ctor = type.GetConstructor(new Type[] { typeof(ExitApplicationModes), typeof(bool), typeof(bool), typeof(int) });
                if (ctor != null)
                {
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { command.Mode, command.Reboot, command.ForceShutdown, command.Depth});
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);            
        }
    }
}
