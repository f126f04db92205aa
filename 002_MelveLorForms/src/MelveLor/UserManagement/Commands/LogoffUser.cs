/*
 * Defines a parameterless command that logs off the current user through UserManager and writes an
 * error to the event log when LogOff reports failure. Depth is its only state. A companion
 * converter persists it as a call to the int constructor, which Clone also uses.
 */
using System;
using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.UserManagement.Commands
{
	[TypeConverter(typeof(LogoffUserCommandConverter))]
	[Description("Meldet den aktuell angemeldeten Benutzer ab.")]
	public class LogoffUser : Command
	{

		#region Constructors and baseclass overridden

		public LogoffUser() : base() { }

		public LogoffUser(int depth)
			: this()
		{
			_depth = depth;
		}

		#endregion

		#region ICommand Members

		public override void Execute()
		{
			// A false result is reported as "no user logged on"; nothing is thrown.
			bool bRes = UserManager.LogOff();
			if (!bRes)
			{
				string systemInfo;
				systemInfo = "LogoffUser";
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.ErrorMessage, systemInfo + " : LogOut failed - no user logged on");
			}
		}

		#endregion

		public override object Clone()
		{
			return new LogoffUser(_depth);
		}

	}

	internal class LogoffUserCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is LogoffUser))
			{
				LogoffUser command = (LogoffUser)value;

				Type t = value.GetType();
				// Only Depth is persisted, so the designer emits new LogoffUser(depth).
				System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(int) });
				if (ci != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { command.Depth });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
    }
}
