/*
 * Defines a command that logs a user on through UserManager with a configured user name and
 * password. Either one may be written as an '@'-prefixed item name, whose current value is then
 * read at execution time. Execute resolves these references, stops with a warning when the user is
 * missing or a referenced item is invalid, then calls LogOn and logs any result other than
 * success. A companion converter persists the command through the (string, string, int)
 * constructor, which Clone also uses.
 */
using System;
using MelveLor.Commands;
using System.ComponentModel;
using MelveLor.DataAccess;
using System.Drawing.Design;

namespace MelveLor.UserManagement.Commands
{
	[Description("Meldet den angegebenen Benutzer an")]
	[TypeConverter(typeof(LogonUserCommandConverter))]
	public class LogonUser : Command
	{

		#region Constructors and baseclass overridden
		
		public LogonUser() : base() { }

		public LogonUser(string user, string password)
			: this()
		{
			_user = user;
			_pwd = password;
		}

		/// <summary>
		/// The converter and Clone rely on this (string, string, int) signature.
		/// </summary>
		public LogonUser(string user, string password, int depth)
			: this()
		{
			_user = user;
			_pwd = password;
			_depth = depth;
		}

		#endregion

		#region Implementation of ICommand

		public override void Execute()
		{
			string systemInfo;

			systemInfo = "LogOnUser: ";

			// A null or empty user stops execution before any reference is resolved.
			if (string.IsNullOrEmpty(_user))
			{
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo + " user not set");
				return;
			}

			string username = _user;
			string password = _pwd;

			try
			{
				// TrimStart removes every leading '@', so "@@UserItem" reads the item "UserItem".
				if (_user.Length > 0 && _user[0] == '@')
				{
					// Username per Referenz lesen
					string referenceItemName = _user.TrimStart('@');
					ItemInfo itemInfo = new ItemInfo(referenceItemName);
					// The item is checked before it is read, so an unknown name ends execution
					// with a warning.
					if (!itemInfo.IsValid)
					{
						MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo + ": destination item " + referenceItemName + " is invalid");
						return;
					}
					object username_from_item = MelveLor.Services.AppService.VWGet(referenceItemName);
					// Convert.ToString turns a null value into an empty string, which the next
					// check then treats as an unset user.
					username = Convert.ToString(username_from_item);
					if (string.IsNullOrEmpty(username))
					{
						MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo + " user not set");
						return;
					}
				}

				// Unlike the user name, a password read from an item may be empty and is still
				// passed to LogOn.
				if (_pwd.Length > 0 && _pwd[0] == '@')
				{
					// Passwort per Referenz lesen
					string referenceItemName = _pwd.TrimStart('@');
					ItemInfo itemInfo = new ItemInfo(referenceItemName);
					if (!itemInfo.IsValid)
					{
						MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo + ": destination item " + referenceItemName + " is invalid");
						return;
					}
					object password_from_item = MelveLor.Services.AppService.VWGet(referenceItemName);
					password = Convert.ToString(password_from_item);
				}
			}
			catch
			{
				// After an exception, execution still continues to LogOn with the names resolved
				// up to that point, or with the literal strings if nothing was read.
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo + "undefined item error");
			}

			// Every result other than Succeeded is logged as a warning under its enum name.
			LogOnSuccess res = UserManager.LogOn(username, password);
			if(LogOnSuccess.Succeeded != res)
			{
				string systemInfo2;
				systemInfo2 = "LogonUser";
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, systemInfo2 + " :" + res.ToString());
			}
		}

		#endregion

		#region Properties

		[DefaultValue("")]
		[Description("Anmeldename")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string User
		{
			get { return _user; }
			set { _user = value; }
		}

		/// <summary>
		/// The converter emits this value as a constructor argument in the same way as User.
		/// </summary>
		[DefaultValue("")]
		[Description("Passwort des Benutzers")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string Password
		{
			get { return _pwd; }
			set { _pwd = value; }
		}

		#endregion

		#region Private Data

		string _user = "";
		string _pwd = "";

		#endregion

		/// <summary>
		/// Copies user, password and Depth through the three-argument constructor.
		/// </summary>
		public override object Clone()
		{
			return new LogonUser(_user, _pwd, _depth);
		}

	}

	internal class LogonUserCommandConverter : ExpandableObjectConverter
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
			if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is LogonUser))
			{
				LogonUser command = (LogonUser)value;

				Type t = value.GetType();
				// The order of the arguments below must match this signature: user, password,
				// depth.
				System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(int) });
				if (ci != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { command.User, command.Password, command.Depth });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
