/*
 * A list control shows the application's users, one row per User in UserManager.Users, and lets
 * users be added, changed, activated, deactivated or deleted. UpdateUsersView builds the rows and
 * then applies the default sort. It runs when designer initialisation ends (if AutoUpdate is set),
 * on each language change and after every user action. GetCommand hands out the five command
 * classes at the end, and ExecuteCommand routes them by type name back to the matching method. The
 * fields _ConfigDialogs and _ConfigDialogAppearance share one ConfigDialogs instance, which is
 * passed to the FUser dialogs.
 */
namespace MelveLor.Forms.UserManagement
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Diagnostics;
	using System.Drawing.Design;

	using MelveLor.Project;
	using MelveLor.LanguageSwitching;
	using MelveLor.Commands;
	using MelveLor.UserManagement;
	using MelveLor.Forms.Internals;

	/// <summary>
	/// Steuerelement, das die Benutzer der Applikation in Listenform darstellt
	/// </summary>
	[Description("Steuerelement, das die Benutzer der Applikation in tabellarischer Form darstellt und Funktionen zum Administrieren der Benutzer bereitstellt")]
	[Designer("MelveLor.Forms.UserManagement.Design.UserManagementListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class UserManagementList : MelveLor.Forms.Internals.ListViewBase, ICommandProvider
	{
		#region Declarations
		/// <summary>
		/// Column index that DefaultSortByPropertySetting passes to Sort. It is not range-checked
		/// here; Sort returns false when it is not below the column count.
		/// </summary>
		private int m_iDefaultSortColumn;
		/// <summary>
		/// None leaves rows in the order UserManager returns them. Down sorts with sortDown true,
		/// and any other value sorts with sortDown false.
		/// </summary>
		private SortModes m_enumDefaultSortMode = SortModes.None;
		/// <summary>
		/// Read only in OnEndInit. When false, rows appear only after UpdateUsersView is called
		/// from outside.
		/// </summary>
		private bool m_bAutoUpdate = true;
		private string[] _Excludes = new string[0];
		private UserManagementListViews _UserManagementListView;
		/// <summary>
		/// Instance kept to receive LanguageChange. It is subscribed in the constructor and
		/// unsubscribed in Dispose.
		/// </summary>
		private Localization loc = new Localization();
		private ConfigDialogAppearance _ConfigDialogAppearance;
		private bool _confirmDelete = true;
		/// <summary>
		/// The field initializer runs before the constructor body, so this instance already exists
		/// when _ConfigDialogAppearance is built from it.
		/// </summary>
		private ConfigDialogs _ConfigDialogs = new ConfigDialogs();
		#endregion

		#region constructor, destructor, events
		/// <summary>
		/// Konstruktor
		/// </summary>
		public UserManagementList():base()
		{
            // Passing _ConfigDialogs ties the appearance object to the same instance that
            // ConfigUserDialog reads and writes.
            _ConfigDialogAppearance = new ConfigDialogAppearance(_ConfigDialogs);
            //positive event aus Localization
			loc.LanguageChange += new LanguageChangeHandler(loc_LanguageChange);
		}

		private void loc_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			// Skipped in design mode and while loading; OnEndInit does the first fill.
			if (MelveLor.Project.ProjectInfo.IsInDesignMode || m_bLoading)
				return;
			// Only the Users view is rebuilt so its rows pick up the new language; other views are
			// left as they are.
			switch (View)
			{
				case UserManagementListViews.Users:
					UpdateUsersView ();
					break;
				default:
					break;
			}
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
			return;
		}
		
		protected override void OnEndInit()
		{
			// The first fill runs only while m_bInitialized is false; later EndInit calls do
			// nothing. UpdateUsersView itself does nothing while m_bLoading is set.
			if (! m_bInitialized) 
			{
				base.OnEndInit ();
				
				if (m_bAutoUpdate)
				{
					switch (View)
					{
						case UserManagementListViews.Users:
							UpdateUsersView ();
							break;
						default:
							break;
					}
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			//trigger Negativ Event an Localization
			loc.LanguageChange -= new LanguageChangeHandler(loc_LanguageChange);
            // The handler was removed just above, so loc's delegate no longer points at this
            // control once it is disposed.
            base.Dispose(disposing);
		}
		#endregion

		#region Properties

		[Description("Gibt den Index der Spalte an, nach deren Inhalt die Daten sortiert werden sollen")]
		[DefaultValue(0)]
		[Category("Behavior")]
		public int DefaultSortColumn
		{
			get
			{
				return m_iDefaultSortColumn;
			}
			set
			{
				m_iDefaultSortColumn = value;
				// The sort is reapplied at once only when rows exist outside design mode and
				// loading. Otherwise only the value is stored, and UpdateUsersView applies it
				// later.
				DefaultSortByPropertySetting();
				this.Invalidate();
			}
		}

		
		
		[Category("Behavior")]
		[DefaultValue(SortModes.None)]
		[Description("Legt fest, wie die Daten sortiert werden sollen")]
		public SortModes DefaultSortMode
		{
			get
			{
				return m_enumDefaultSortMode;
			}
			set
			{
				// Same rule as DefaultSortColumn: the sort takes effect now only if rows are
				// present.
				m_enumDefaultSortMode = value;
				DefaultSortByPropertySetting();
				this.Invalidate();
			}
		}



		
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Legt fest, ob beim Laden des Steuerelementes automatisch Daten angezeigt werden")]
		public bool AutoUpdate
		{
			get
			{
				return m_bAutoUpdate;
			}
			set
			{
				m_bAutoUpdate = value;
			}
		}
		
		[Description("Legt fest, welche Benutzerinformationan als Spalten im Steuerelement angezeigt werden")]
		[Editor("MelveLor.Forms.UserManagement.Design.UserManagementListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		public override ListViewColumnCollection Columns
		{
			get
			{
				return m_ColumnsCollection;
			}
		}

		
		[Category("Appearance")]
		[Description("")]
		[DefaultValue(UserManagementListViews.Users)]
				[Browsable(false)]
		public UserManagementListViews View
		{
			get
			{
				return _UserManagementListView;
			}
			set
			{
				// Assigning the same value is ignored, so the list is not cleared for nothing.
				if (_UserManagementListView != value)
				{
					_UserManagementListView = value;
					// Outside loading, switching views removes both rows and columns. While
					// loading, the columns set by the designer are kept.
					if (!m_bLoading)
					{
						ClearList();
						Columns.Clear();
					}
					this.Invalidate();
				}
			}
		}
		
		[Browsable(false)]
		[Description("Gibt zurück, welcher Benutzer im Steuerelement markiert ist")]
		public UserManagementListUserItem SelectedUser
		{
			get
			{
				// Returns null for no selection (-1) or an index past the last row, e.g.
				// SelectedIndex 5 with 5 rows.
				if (SelectedIndex < 0 || SelectedIndex >= m_ListViewItemCollection.Count)
					return null;
				// The cast holds for rows added by UpdateUsersView, which adds only
				// UserManagementListUserItem objects.
				return (UserManagementListUserItem)m_ListViewItemCollection[SelectedIndex];
			}
		}

		[Description("Legt fest, welche Elemente auf den Dialogen zum Hinzufügen oder Ändern eines Benutzers angezeigt werden")]
		[Category("Config")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigUserDialog ConfigUserDialog
		{
			get
			{
				return _ConfigDialogs.m_ConfigUserDialog;
			}
			set
			{
				_ConfigDialogs.m_ConfigUserDialog = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt fest, wie die Elemente auf den Dialogen zum Hinzufügen oder Ändern eines Benutzers dargestellt werden")]
		[Category("Config")]
		public ConfigDialogAppearance ConfigDialogAppearance
		{
			get
			{
				return _ConfigDialogAppearance;
			}
			set
			{
				_ConfigDialogAppearance = value;
			}
		}
		
		[DefaultValue(true)]
		[Category("Config")]
		[Description("Legt fest, ob vor dem Löschen eines Benutzers eine Abfrage angezeigt werden soll")]
		public bool ConfirmDelete
		{
			get
			{
				return _confirmDelete;
			}
			set
			{
				_confirmDelete = value;
			}
		}
		#endregion

		#region Methods
		
		public void UpdateUsersView()
		{
			// Nothing is read from UserManager in design mode or while loading.
			if (MelveLor.Project.ProjectInfo.IsInDesignMode || m_bLoading)
				return;
			// Rows are rebuilt from scratch on each call, never merged with the old ones.
			ClearList( ) ;
			UserManagementListUserItem currdataset;

			foreach (User user in UserManager.Users)
			{
				currdataset = new UserManagementListUserItem (this, user);
				// A Graphics is created and disposed for each user so that CalcHeight can measure
				// the row with the control's Font before the row is added.
				Graphics g = this.CreateGraphics ();
				currdataset.CalcHeight (g, Font, ItemHeight, ItemAutoHeight);
				g.Dispose ();
				m_ListViewItemCollection.Add (currdataset);
			}
			// Reapplies DefaultSortMode to the fresh rows; with None they stay in UserManager
			// order.
			DefaultSortByPropertySetting ();

		}

		private void DefaultSortByPropertySetting()
		{
			if (this.DesignMode || m_bLoading)
				return;
			// With design mode, loading, no rows or SortModes.None, the order is left untouched.
			if (m_ListViewItemCollection.Count == 0)
				return;
			
			if (m_enumDefaultSortMode == SortModes.None)
				return;
			else if (m_enumDefaultSortMode == SortModes.Down)
			{
				Sort(m_iDefaultSortColumn, true);

			}
			else
			{
				Sort(m_iDefaultSortColumn, false);
			}
		}
		
		/// <summary>
		/// Returns false without sorting when columnNumber is not below the column count, e.g. 3
		/// columns and index 3.
		/// </summary>
		public  bool Sort(int columnNumber, bool sortDown)
		{
			if (columnNumber < m_ColumnsCollection.Count)
			{
				// The flag is set to the opposite of sortDown because SortList flips it again.
				// Sort(2, true) sets false and SortList makes it true, so m_bSortDown ends equal
				// to sortDown.
				if(sortDown)
					m_bSortDown = false;
				else
					m_bSortDown = true;
				
				SortList ( columnNumber);
				this.Invalidate();
			}
			else
				return false;
			return true;
		}
		
		public  bool Sort(string columnName, bool sortDown)
		{
			// Stays -1 when the name is empty or not found; the method then returns false.
			int columnNumber = -1;
			
			// Finds the first column whose Name matches. UsersViewColumn names come from their
			// UsersViewColumns value.
			if (columnName != "")
			{
				int i = -1;
				foreach (UserManagementListColumn column in m_ColumnsCollection)
				{
					i++;
					if (column.Name == columnName)
					{
						columnNumber = i;
						break;
					}
				}
			}

			// A found index is always below Count, so false means the name was empty or matched no
			// column.
			if (columnNumber > -1 && columnNumber < m_ColumnsCollection.Count)
			{
				if(sortDown){
					
					m_bSortDown = false;
				}
				else{
					m_bSortDown = true;
				}
				
				SortList ( columnNumber);
				this.Invalidate();
			}
			else
				return false;
			return true;
		}
		
		protected override bool SortList(int iSelectedColumn)
		{
			// Flips the direction on each call. Both Sort overloads pre-invert it, so the net
			// result equals their sortDown argument.
			if(m_bSortDown)
				
				m_bSortDown = false;
			else
				
				m_bSortDown = true;
			
			// The column is stored before SortableList.Sort runs, and base.SortList receives 0
			// rather than the column index.
			m_iSelectedColum = iSelectedColumn;
			m_ListViewItemCollection.SortableList.Sort ();
			
			base.SortList(0);

			return true;
		}
		#endregion

		#region ICommandProvider Member

		[Description("Unterstützt die MelveLor Infrastruktur")]
		[Browsable(false)]
		public Type[] SupportedCommands
		{
			get
			{
				// A new array is built on each read, listing the five commands GetCommand can
				// create.
				return new Type[]
					{
						typeof(AddUser),
						typeof(ChangeUser),
						typeof(DeactivateUser),
						typeof(ActivateUser),
						typeof(DeleteUser)
					};
			}
		}


		public ICommand GetCommand(Type commandType)
		{
			// Compares exact types, so subclasses of these commands are not matched; any other
			// type yields null.
			if (commandType.Equals(typeof(AddUser)))
				return new AddUser(this);
			if (commandType.Equals(typeof(ChangeUser)))
				return new ChangeUser(this);
			if (commandType.Equals(typeof(DeactivateUser)))
				return new DeactivateUser(this);
			if (commandType.Equals(typeof(ActivateUser)))
				return new ActivateUser(this);
			if (commandType.Equals(typeof(DeleteUser)))
				return new DeleteUser(this);
			return null;
		}

		public void ExecuteCommand(Type commandType)
		{
			// Dispatches on the simple type name, so the command class names must stay equal to
			// these strings. Unknown names are ignored.
			switch(commandType.Name)
			{
				case "AddUser":
					this.AddUser();
					break;
				case "ChangeUser":
					this.ChangeUser();
					break;
				case "DeactivateUser":
					this.DeactivateUser();
					break;
				case "ActivateUser":
					this.ActivateUser();
					break;
				case "DeleteUser":
					this.DeleteUser();
					break;
				default:
					break;
			}
		}


		public void DeleteUser()
		{
			string debuginfo = "DeleteUser";
			// Without a selection nothing is deleted; only a debug log entry is written.
			if (SelectedUser == null)
			{
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : no User selected");
				return;
			}
			// With ConfirmDelete false no question is asked and the user is deleted at once.
			DialogResult result = DialogResult.Yes;
			bool deleted = true;

			if (_confirmDelete)
				result = ShowConfirmDeleteMsgBox();
			// On No, deleted stays true, so no failure is logged and the list is still refreshed.
			if (result == DialogResult.Yes)
				deleted = UserManager.Users.Remove(SelectedUser.Name);

			// A false result from Remove is only logged; no message is shown.
			if (! deleted)
			{
				debuginfo = "DeleteUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " " + SelectedUser.FullName + " : failed");
			}
			// Refreshes even when nothing was deleted, so the rows mirror UserManager.Users.
			this.UpdateUsersView();
			this.Invalidate();
		}

		private DialogResult ShowConfirmDeleteMsgBox()
		{
			// Localized question text. The caption is empty, and only Yes leads to deletion in
			// DeleteUser.
			var text = Localization.GetText(TextTypes.MessageBox,"Dialogs.UserManagement.msgRemoveUser");
			
			return FMessageBox.Show(new ConfigDialogs (), text, "", MessageBoxButtons.YesNo);
		}

		public void ActivateUser()
		{
			string debuginfo = "";
			if (SelectedUser == null)
			{
				debuginfo = "ActivateUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : no User selected");
				return;
			}
			// Looks the user up by the selected row's Name, sets its State and writes it back
			// through Change.
			User user = UserManager.Users[SelectedUser.Name];
			user.State = UserStates.Active;
			ChangeUserSuccess success = UserManager.Users.Change(user);
			// On failure the ChangeUserSuccess value is logged and also appended to a localization
			// key, e.g. a value X gives Dialogs.UserManagement.ChangeUserSuccess.X.
			if (success != ChangeUserSuccess.Succeeded)
			{
				debuginfo = "ActivateUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : " + success);
				var text = Localization.GetText(TextTypes.MessageBox, "Dialogs.UserManagement.ChangeUserSuccess." + success);
				FMessageBox.Show(new ConfigDialogs (), text);
			}
			this.UpdateUsersView();
			this.Invalidate();
		}

		public void DeactivateUser()
		{
			string debuginfo = "";
			if (SelectedUser == null)
			{
				debuginfo = "DeactivateUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : no User selected");
				return;
			}
			// Same sequence as ActivateUser, but with UserStates.Deactivated.
			User user = UserManager.Users[SelectedUser.Name];
			user.State = UserStates.Deactivated;
			ChangeUserSuccess success = UserManager.Users.Change(user);
			if (success != ChangeUserSuccess.Succeeded)
			{
				debuginfo = "DeactivateUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : " + success);
				var text = Localization.GetText(TextTypes.MessageBox, "Dialogs.UserManagement.ChangeUserSuccess." + success);
				FMessageBox.Show(new ConfigDialogs (), text);
			}
			this.UpdateUsersView();
			this.Invalidate();
		}

		public void ChangeUser()
		{
			string debuginfo = "";
			if (SelectedUser == null)
			{
				debuginfo = "ChangeUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : no User selected");
				return;
			}
			User user = null;
			// The dialog form is chosen by screen orientation. Landscape and portrait each have a
			// touch form; any other screen uses FUser with _ConfigDialogs.
			if (DialogScreenHelper.Landscape)
			{
				user = FUserTouch320x240.ShowChangeDialog(SelectedUser.Name);
			}
			else if (DialogScreenHelper.Portait)
			{
				user = FUserTouch240x320.ShowChangeDialog(SelectedUser.Name);
			}
			else
			{
				user = FUser.ShowChangeDialog(_ConfigDialogs, SelectedUser.Name);
			}
			// A null result is logged as unreadable, and nothing is written back.
			if (user != null)
			{
				ChangeUserSuccess success = UserManager.Users.Change(user);
				if (success != ChangeUserSuccess.Succeeded)
				{
					debuginfo = "ChangeUser";
					Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : " + success);
					var text = Localization.GetText(TextTypes.MessageBox, "Dialogs.UserManagement.ChangeUserSuccess." + success);
					FMessageBox.Show(new ConfigDialogs (), text);
				}
			}
			else
			{
				debuginfo = "ChangeUser";
				Tools.EventLog.Log (EventSource.MelveLor, EventCategory.Debug, debuginfo + " : can not read User");
			}
			this.UpdateUsersView();
			this.Invalidate();
		}

		public void AddUser()
		{
			// Same form selection as ChangeUser. The dialog's result is not used here; the refresh
			// below shows whatever UserManager holds afterwards.
			if (DialogScreenHelper.Landscape)
			{
				FUserTouch320x240.ShowAddDialog();
			}
			else if (DialogScreenHelper.Portait)
			{
				FUserTouch240x320.ShowAddDialog();
			}
			else
			{
				FUser.ShowAddDialog(_ConfigDialogs);
			}
			this.UpdateUsersView();
			this.Invalidate();
		}

		#endregion
	}
	
	/// <summary>
	/// GetCommand creates this command with the list as provider, and ExecuteCommand matches it by
	/// the class name AddUser. Clone copies Provider and Depth into a new instance.
	/// </summary>
	public class AddUser : ComponentCommand
	{
		public AddUser()
			: base(null)
		{}
		
		public AddUser(ICommandProvider provider)
			: base(provider)
		{}
		
		public AddUser(ICommandProvider provider, int depth)
			: base(provider, depth)
		{}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		public override object Clone()
		{
			return new AddUser(Provider, Depth);
		}
	}

	/// <summary>
	/// Same pattern as AddUser; dispatched to UserManagementList.ChangeUser.
	/// </summary>
	public class ChangeUser : ComponentCommand
	{
		public ChangeUser()
			: base(null)
		{}
		
		public ChangeUser(ICommandProvider provider)
			: base(provider)
		{}
		
		public ChangeUser(ICommandProvider provider, int depth)
			: base(provider, depth)
		{}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		public override object Clone()
		{
			return new ChangeUser(Provider, Depth);
		}
	}

	/// <summary>
	/// Same pattern as AddUser; dispatched to UserManagementList.DeactivateUser.
	/// </summary>
	public class DeactivateUser : ComponentCommand
	{
		public DeactivateUser()
			: base(null)
		{}
		
		public DeactivateUser(ICommandProvider provider)
			: base(provider)
		{}
		
		public DeactivateUser(ICommandProvider provider, int depth)
			: base(provider, depth)
		{}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		public override object Clone()
		{
			return new DeactivateUser(Provider, Depth);
		}
	}

	/// <summary>
	/// Same pattern as AddUser; dispatched to UserManagementList.ActivateUser.
	/// </summary>
	public class ActivateUser : ComponentCommand
	{
		public ActivateUser()
			: base(null)
		{}
		
		public ActivateUser(ICommandProvider provider)
			: base(provider)
		{}
		
		public ActivateUser(ICommandProvider provider, int depth)
			: base(provider, depth)
		{}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		public override object Clone()
		{
			return new ActivateUser(Provider, Depth);
		}
	}

	/// <summary>
	/// Same pattern as AddUser; dispatched to UserManagementList.DeleteUser.
	/// </summary>
	public class DeleteUser : ComponentCommand
	{
		public DeleteUser()
			: base(null)
		{}
		
		public DeleteUser(ICommandProvider provider)
			: base(provider)
		{}
		
		public DeleteUser(ICommandProvider provider, int depth)
			: base(provider, depth)
		{}
		
		public override void Dispose()
		{
			base.Dispose();
		}
		
		public override object Clone()
		{
			return new DeleteUser(Provider, Depth);
		}
	}
}
