using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using MelveLor;
using MelveLor.DataAccess;
using MelveLor.Forms;
using MelveLor.Internals.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;


namespace MelveLor.Forms.UserManagement
{
    using MelveLor.Forms.Internals;

    /// <summary>
    /// Auswahl der anzuzeigenden Items der Anwenderverwaltung und -gruppen
    /// 
    /// UserGroups   Entsprechend filter alle Anwendergruppen/ nur die gefilterte Anwendergruppe werden angezeigt
    /// Users        Alle Anwender/ alle Anwender in der gefilterten Anwendergruppe werden angezeigt
    /// UserRights   Alle Rechte/ alle Rechte in der gefilterten Anwendergruppe werden angezeigt
    /// </summary>
    public enum UserManagementComboBoxModes
    {
        /// <summary>
        /// Auflistung der Anwender
        /// </summary>
        Users,

        /// <summary>
        /// Auflistung der Anwendergruppen
        /// </summary>
        UserGroups,

        /// <summary>
        /// Auflistung der Anwenderrechte
        /// </summary>
        UserRights
    }

    #region UserManagementComboBox

    #region Deklarationen

    /// <summary>
    /// Anzeige der Items der Anwenderverwaltung und -gruppe
    /// 
    /// Im Designer haben Sie eine RaldeRen - Eigenschaft (VWItem) die Sie an ein Element der
    /// Anwenderverwaltung/-gruppe binden können.
    /// 
    /// Bei der Anzeige der Anwenderverwaltung und der Anwendergruppe kann über die Eigenschaft
    /// 'Mode' gesetzt werden, was angezeigt werden soll:
    /// 
    /// Mode = 'Users'				alle Anwender werden in der ComboBox angezeigt.
    /// 
    /// Mode = 'UserGroups'			alle Anwendergruppen werden in der ComboBox angezeigt.
    /// 
    /// Mode = 'UserRights'			alle Rechte werden in der ComboBox angezeigt.
    /// 
    /// Im Designer lassen sich weiterhin einstellen, ob das aktuell selektierte Item NICHT
    /// als Filter, sondern als Ausschluss verwendet werden soll.
    /// 
    /// Exclude					// Das selektierte Item wird NICHT in der ComboBox angezeigt.
    /// </summary>
    [Designer("MelveLor.Forms.UserManagement.Design.UserManagementComboBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public class UserManagementComboBox : ComboBoxBase
    {
        private Localization _Localization;
        private UserManagementComboBoxModes _Mode = UserManagementComboBoxModes.UserGroups;
        private string _Filter = "";
        private string[] _Excludes = new string[0];
        private Item _VWItem = new Item();
        #endregion Deklarationen

        #region Constructor / Destructor

        /// <summary>
		/// Konstruktor.
		/// </summary>
		public UserManagementComboBox()
		{
			// It's manual mode.
			base.Mode = ListBoxModes.Manual;
			// Manual mode with a non-editable box: entries come only from FillComboBox, and the
			// user cannot type a name that is not in the list.
			ClearText = true;
			Editable = false;

			_Localization = new MelveLor.LanguageSwitching.Localization();

			// Localization raises the language change, and the displayed texts are then rebuilt.
			_Localization.LanguageChange += new MelveLor.LanguageSwitching.LanguageChangeHandler(_Localization_LanguageChange);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				// Release managed resources
				if (_Localization != null)
					_Localization.Dispose();
				// _VWItem is created with the control and owned by it, so it is disposed here
				// together with the localization object.
				if (_VWItem != null)
					_VWItem.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Constructor / Destructor



		#region Properties

        /// <summary>
		/// Gibt die anzuzeigenden Items an.
		/// </summary>
		[DefaultValue(UserManagementComboBoxModes.UserGroups)]
		[Description("")]
		public UserManagementComboBoxModes Mode
		{
			get { return _Mode; }
			set
			{
				// The list is refilled only on a real change, so setting the same value again does
				// not clear the selection.
				if (_Mode != value)
				{
					_Mode = value;
					FillComboBox();
				}
			}
		}

		/// <summary>
		/// Beschränkt die Anzeige auf die Einträge, die der angegebenen Anwendergruppe
		/// bzw. dem angegebenen Recht zugeordnet sind.
		/// </summary>
		[Description("")]
		[DefaultValue("")]
		public string Filter
		{
			get { return _Filter; }
			set
			{
				if (_Filter != value)
				{
					_Filter = value;
					FillComboBox();
				}
			}
		}

		/// <summary>
		/// Liste der Item, die in der ComboBox nicht angezeigt werden sollen (auch wenn
		/// Sie über die Filter-Eigenschaft gewählt sind).
		/// </summary>
		[Description("Liste der nicht zu zeigenden Einträge")]
		public string[] Excludes
		{
			get { return _Excludes; }
			set
			{
				// This is a reference comparison. Changing elements inside the same array does not
				// refill the list; a new array must be assigned.
				if (_Excludes != value)
				{
					_Excludes = value;
					FillComboBox();
				}
			}
		}

		/// <summary>
		/// Liefert die Einträge der ComboBox.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("")]
		public new ListItemCollection Items
		{
			get
			{
				return base.Items;
			}
		}
		
		/// <summary>
		/// Zu dieser Eigenschaft kann eine Systemvariable als String zugewiesen werden.
		/// </summary>
		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.DataAccess.Item VWItem
		{
			get { return _VWItem; }
		}

		#endregion Properties


        protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// The list can only be filled after initialization, when Mode, Filter and Excludes hold
		/// their final values.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit();

			FillComboBox();

			// The handler is removed before it is added, so that repeated EndInit calls attach it
			// only once.
			VWItem.Change -= new MelveLor.DataAccess.ChangeHandler(VWItem_Change);
			VWItem.Change += new MelveLor.DataAccess.ChangeHandler(VWItem_Change);
		}

		/// <summary>
		/// Keeps the selection in step with the process variable. A new value selects the entry
		/// whose Name equals it; a value matching no entry sets SelectedIndex to -1, which in turn
		/// writes an empty string back to the variable.
		/// </summary>
		private void VWItem_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
		{
			int newIndex = -1;

			// Only string variables are accepted, because the value is compared with and written
			// as a name. The check applies only to Process changes; other change sources
			// still reach the cast below.
			if ((e.Source == MelveLor.DataAccess.ChangeSources.Process) && (VWItem.DataType != DataTypes.VT_BSTR))
			{
				throw (new ArgumentException("Only item of datatype = VT_BSTR allowed!"));
			}

			for (int i = 0; i < this.Items.Count; i++)
			{
				// The comparison uses the name taken from the entry's Tag, never the shown text.
				// User groups and rights show their localized Text but are still matched by Name.
				if ((string)e.Value == GetNameFromTagObject(this.Items[i]))
				{
					newIndex = i;
					break;
				}
			}

			this.SelectedIndex = newIndex;
		}

		/// <summary>
		/// OnSelectedIndexChanged.
		/// </summary>
		protected override void OnSelectedIndexChanged()
		{
			// Writes the Name of the selected entry to the process variable. With no selection, an
			// empty string is written, so the variable never keeps a name that is no longer
			// selected.
			base.OnSelectedIndexChanged();

			if (this.SelectedItem == null)
			{
				VWItem.Value = "";
			}
			else
			{
				VWItem.Value = GetNameFromTagObject(this.SelectedItem);
			}
		}

		/// <summary>
		/// Reads the Name from the Tag object, whose type depends on Mode. The Mode must not have
		/// changed since the entries were filled, otherwise the cast fails. The Mode setter refills
		/// the list, which keeps the two in step.
		/// </summary>
		private string GetNameFromTagObject(ListItem itm)
		{
			switch (_Mode)
			{
				case UserManagementComboBoxModes.Users:
					{
						User u = (User)itm.Tag;
						return u.Name;
					}
				case UserManagementComboBoxModes.UserGroups:
					{
						UserGroup g = (UserGroup)itm.Tag;
						return g.Name;
					}
				case UserManagementComboBoxModes.UserRights:
					{
						Right r = (Right)itm.Tag;
						return r.Name;
					}
			}

			return "";
		}

		/// <summary>
		/// Rebuilds the list from UserManager for the current Mode and Filter. It does nothing
		/// before EndInit has set m_bInitialized, so property setters in designer code do not fill
		/// the list repeatedly. OnEndInit performs the one fill with the final settings.
		/// </summary>
		private void FillComboBox()
		{
			if (m_bInitialized)
			{
				// Clearing the text as well keeps a stale selection from the previous mode or
				// filter from staying visible.
				this.Items.Clear();
				this.Text = "";
				// Any exception while reading UserManager ends the fill silently. The entries
				// added up to that point stay in the list.
				try
				{
					switch (_Mode)
					{
						case UserManagementComboBoxModes.Users:
							// An empty Filter lists all users. Otherwise Filter is the name of a
							// user group, and only that group's users are listed. An unknown group
							// name gives an empty list.
							if (_Filter == "")
							{
								foreach (User u in UserManager.Users)
								{
									AddItem(u.Name, u.Name, u);
								}
							}
							else
							{
								//Filteranwender enthalten
								UserGroup userGroup = UserManager.Groups[_Filter];
								if (userGroup != null)
								{
									foreach (User u in userGroup.Users)
									{
										AddItem(u.Name, u.Name, u);
									}
								}
							}
							break;
						case UserManagementComboBoxModes.UserGroups:
							// With a Filter, it is the name of a right, and only the groups
							// holding that right are listed.
							if (_Filter == "")
							{
								foreach (UserGroup u in UserManager.Groups)
								{
									// Groups and rights are shown with their Text and identified
									// by Name. Users are shown and identified by Name.
									AddItem(u.Name, u.Text, u);
								}
							}
							else
							{
								//nur Filteranwender enthalten
								MelveLor.UserManagement.Right r = UserManager.Rights[_Filter];
								if (r != null)
								{
									foreach (UserGroup u in r.Groups)
									{
										AddItem(u.Name, u.Text, u);
									}
								}
							}
							break;
						case UserManagementComboBoxModes.UserRights:
							// With a Filter, it is the name of a user group, and only the rights
							// of that group are listed.
							if (_Filter == "")
							{
								foreach (MelveLor.UserManagement.Right r in UserManager.Rights)
								{
									AddItem(r.Name, r.Text, r);
								}
							}
							else
							{
								//nur Filteranwender enthalten
								UserGroup u = UserManager.Groups[_Filter];
								if (u != null)
								{
									foreach (MelveLor.UserManagement.Right r in u.Rights)
									{
										AddItem(r.Name, r.Text, r);
									}
								}
							}
							break;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Adds one entry unless its name matches an entry in Excludes. The match is by Name
		/// (case-sensitive string equality), not by display text, so an exclude list works in every
		/// language. A null Excludes array would throw here, and the exception is swallowed by the
		/// catch in FillComboBox, leaving the list partly filled.
		/// </summary>
		private void AddItem(string name, string text, object tag)
		{
			// Excludes testen.
			bool exclude = true;
			foreach(string s in _Excludes)
			{
				if (s == name)
				{
					exclude = false;
				}
			}
			if (exclude)
			{
				this.Items.Add(text, tag);
			}
		}



		/// <summary>
		/// Refreshes the shown text after a language switch. Groups and rights get their localized
		/// Text again; users keep their Name. The text of the edit portion is refreshed separately,
		/// because it is not bound to the entry.
		/// </summary>
		private void _Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			if (m_bInitialized)
			{
				foreach (ListItem li in this.Items)
				{
					switch (_Mode)
					{
						case UserManagementComboBoxModes.Users:
							li.Text = ((User)li.Tag).Name;
							break;
						case UserManagementComboBoxModes.UserGroups:
							li.Text = ((UserGroup)li.Tag).Text;
							break;
						case UserManagementComboBoxModes.UserRights:
							li.Text = ((Right)li.Tag).Text;
							break;
					}
				}
				if (this.SelectedItem != null)
				{
				Text = this.SelectedItem.Text;
				}
			}
		}
	}
	#endregion UserManagementComboBox
}
