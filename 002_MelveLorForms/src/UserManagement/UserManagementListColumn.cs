/*
 * Column classes for the user list. UsersViewColumn binds a column to one UsersViewColumns value
 * and sets its header, alignment, width, sortability and visibility. Every constructor that takes
 * that value derives Name from the enum name, which the list's Sort(string) matches on.
 * UsersViewColumnConverter lets the Windows Forms designer write each column as a call to the
 * seven-argument constructor.
 */
namespace MelveLor.Forms.UserManagement
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Reflection;
	using System.Globalization;
	using System.ComponentModel.Design.Serialization;

	using MelveLor.Forms.Internals;

	public class UserManagementListColumn : MelveLor.Forms.Internals.ListViewBaseColumn
	{



		#region constructors
		/// <summary>
		/// Konstruktor
		/// </summary>
		public UserManagementListColumn ()
		{
		}
		#endregion

	}

	#region UserManagementListColumn
	[TypeConverterAttribute(typeof(UsersViewColumnConverter))]
	public class UsersViewColumn : UserManagementListColumn
	{
		#region Declarations
		private UsersViewColumns _userManagementListProperty;
		#endregion
		
		#region constructors

		/// <summary>
		/// Name is not set here, so Sort(string) cannot find this column until Name is assigned.
		/// The header becomes "None".
		/// </summary>
		public UsersViewColumn ()
		{
			_userManagementListProperty = UsersViewColumns.None;
			SetHeaderText(_userManagementListProperty.ToString());
			this.Alignment = HorizontalAlignment.Center;
			this.Width = 100;
			this.Sortable = true;
		}

		public UsersViewColumn(UsersViewColumns property):base ()
		{
			_userManagementListProperty = property;
			SetHeaderText(_userManagementListProperty.ToString());
			this.Alignment = HorizontalAlignment.Center;
			this.Width = 100;
			this.Sortable = true;
			this.Name = property.ToString();
		}

		/// <summary>
		/// Name is taken from property, not from the name argument; e.g. UsersViewColumns.Group
		/// gives Name "Group".
		/// </summary>
		public UsersViewColumn(UsersViewColumns property, string name, string header, int width, HorizontalAlignment alignment):base ()
		{
			_userManagementListProperty = property;
			SetHeaderText(header);
			this.Alignment = alignment;
			this.Width = width;
			this.Name = property.ToString();
			this.Sortable = true;
		}

		public UsersViewColumn(UsersViewColumns property, string name, string header, int width, HorizontalAlignment alignment, bool sortable):base ()
		{
			_userManagementListProperty = property;
			SetHeaderText(header);
			this.Alignment = alignment;
			this.Width = width;
			this.Name = property.ToString();
			this.Sortable = sortable;
		}
		/// <summary>
		/// This is the overload the converter targets, so its parameter order must match the
		/// converter's types array.
		/// </summary>
		public UsersViewColumn(UsersViewColumns property, string name, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible):base ()
		{
			this.Visible = bVisible;
			_userManagementListProperty = property;
			SetHeaderText(header);
			this.Alignment = alignment;
			this.Width = width;
			this.Name = property.ToString();
			this.Sortable = sortable;
		}

		#endregion
		/// <summary>
		/// Group and State map to "UserGroup" and "UserState"; every other value returns its enum
		/// name.
		/// </summary>
		public override string ToString()
		{
			if (_userManagementListProperty == UsersViewColumns.Group)
				return "UserGroup";
			else if(_userManagementListProperty == UsersViewColumns.State)
				return"UserState";
			else
				return Convert.ToString(_userManagementListProperty);
			}
		/// <summary>
		/// Hides the base Name but only forwards to it.
		/// </summary>
		public new string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		public UsersViewColumns UserManagementListProperty
		{
			get
			{
				return _userManagementListProperty;
			}
			set
			{
				_userManagementListProperty = value;
			}
		}

	}

	internal class UsersViewColumnConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor support lets designer code generation rebuild a column through a
			// constructor call.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,

			Type destinationType)
		{


			// The type test accepts any ListViewBaseColumn, but the cast below needs a
			// UsersViewColumn.
			if ((destinationType == typeof(InstanceDescriptor)) && (value is MelveLor.Forms.Internals.ListViewBaseColumn)) 
			{
				UsersViewColumn column2 = (UsersViewColumn) value;
				Type[] types1 = new Type[] { typeof(UsersViewColumns), typeof(string), typeof(string), typeof(int), 
					typeof(HorizontalAlignment), typeof(bool), typeof(bool) };
				// Looks up the seven-parameter constructor; objArray1 must list its values in the
				// same order as types1.
				ConstructorInfo constructor1 = typeof(UsersViewColumn).GetConstructor(types1);
				object[] objArray1 = new object[] { column2.UserManagementListProperty, column2.Name, column2.HeaderText, 
					column2.Width, column2.Alignment, column2.Sortable, column2.Visible };
				return new InstanceDescriptor(constructor1, objArray1);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
#endregion
