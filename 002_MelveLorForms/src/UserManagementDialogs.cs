using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using MelveLor;
using MelveLor.Commands;
using MelveLor.Forms;
using MelveLor.Forms.Internals;
using MelveLor.UserManagement;

namespace MelveLor.Forms
{
	/// <summary>
	/// Komponente, die die Dialoge der Benutzerverwaltung zur Verfügung stellt.
	/// Summary description for UserManagementDialogs.
	/// </summary>
	[Description("Komponente, die die Dialoge der Benutzerverwaltung zur Verfügung stellt")]
	public class UserManagementDialogs : System.ComponentModel.Component, ICommandProvider
	{
		private System.ComponentModel.Container components;

		#region Constructor / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserManagementDialogs"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public UserManagementDialogs(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets the designer's container dispose this component
			// together with the form.
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UserManagementDialogs"/> class.
		/// </summary>
		public UserManagementDialogs()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Required method for designer support.
		/// </summary>
		/// <exclude/>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UserManagementDialogs"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">[true] to release both managed and unmanaged resources; [false] to release only unmanaged resources.</param>
		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			// The shared dialog settings are released together with the component. Every dialog
			// opened afterwards would receive a disposed settings object.
			m_ConfigDialogs.Dispose();
			base.Dispose(disposing);
		}

		#endregion Constructor / Destructor



		#region Properties

		/// <summary>
		/// One settings object holds the fonts, sizes and sub-dialog settings. It is passed to
		/// every non-touch dialog. The touch layouts below take no settings, so these properties do
		/// not affect them.
		/// </summary>
		internal ConfigDialogs m_ConfigDialogs = new ConfigDialogs();


		/// <summary>
		/// Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest")]
		[DefaultValue(typeof(string), "Buttons")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClassButtons
		{
			get
			{
				return m_ConfigDialogs.m_sFontClassButtons;
			}
			set
			{
				m_ConfigDialogs.m_sFontClassButtons = value;
			}
		}

		/// <summary>
		/// Legt die Fontklassendefinition für die Titelzeile der Dialoge fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Titelzeile der Dialoge fest")]
		[DefaultValue(typeof(string), "Captions")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClassCaptions
		{
			get
			{
				return m_ConfigDialogs.m_sFontClassCaptions;
			}
			set
			{
				m_ConfigDialogs.m_sFontClassCaptions = value;
			}
		}

		/// <summary>
		/// Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest")]
		[DefaultValue(typeof(string), "Inputs")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClassInputs
		{
			get
			{
				return m_ConfigDialogs.m_sFontClassInputs;
			}
			set
			{
				m_ConfigDialogs.m_sFontClassInputs = value;
			}
		}

		/// <summary>
		/// Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest")]
		[DefaultValue(typeof(string), "Labels")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClassLabels
		{
			get
			{
				return m_ConfigDialogs.m_sFontClassLabels;
			}
			set
			{
				m_ConfigDialogs.m_sFontClassLabels = value;
			}
		}

		/// <summary>
		/// Legt die minimale Höhe der Schaltflächen auf den Dialogen fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die minimale Höhe der Schaltflächen auf den Dialogen fest")]
		[DefaultValue(28)]
		public int MinHeightButtons
		{
			get
			{
				return m_ConfigDialogs.m_iMinHeightButtons;
			}
			set
			{
				m_ConfigDialogs.m_iMinHeightButtons = value;
			}
		}

		/// <summary>
		/// Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest")]
		[DefaultValue(24)]
		public int MinHeightInputs
		{
			get
			{
				return m_ConfigDialogs.m_iMinHeightInputs;
			}
			set
			{
				m_ConfigDialogs.m_iMinHeightInputs = value;
			}
		}

		/// <summary>
		/// Gibt den Abstand der einzelnen Elemente auf den Dialogen an.
		/// </summary>
		/// <exclude/>
		[Category("Appearance"), Description("Gibt den Abstand der einzelnen Elemente auf den Dialogen an")]
		[DefaultValue(8)]
		public int Padding
		{
			get
			{
				return m_ConfigDialogs.m_iPadding;
			}
			set
			{
				m_ConfigDialogs.m_iPadding = value;
			}
		}

		#endregion Properties

		#region Sub-control properties

		/// <summary>
		/// Parametriert den Dialog zum Ändern der Parameter eines Rechtes.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Ändern der Parameter eines Rechtes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigRightDialog ConfigRightDialog 
		{
			get
			{
				return m_ConfigDialogs.m_ConfigRightDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigRightDialog = value;
			}
		}


		/// <summary>
		/// Parametriert den Dialog zum Administrieren der Rechte des Projektes.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Administrieren der Rechte des Projektes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigRightsDialog ConfigRightsDialog
		{
			get
			{
				return m_ConfigDialogs.m_ConfigRightsDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigRightsDialog = value;
			}
		}

		/// <summary>
		/// Parametriert den Dialog zum Ändern der Parameter eines Benutzers.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Ändern der Parameter eines Benutzers")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigUserDialog ConfigUserDialog 
		{
			get
			{
				return m_ConfigDialogs.m_ConfigUserDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigUserDialog = value;
			}
		}

		/// <summary>
		/// Parametriert den Dialog zum Administrieren der Benutzer des Projektes.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Administrieren der Benutzer des Projektes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigUsersDialog ConfigUsersDialog 
		{
			get
			{
				return m_ConfigDialogs.m_ConfigUsersDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigUsersDialog = value;
			}
		}

		/// <summary>
		/// Parametriert den Dialog zum Ändern der Parameter eines Benutzers.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Ändern der Parameter eines Benutzers")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigUserGroupDialog ConfigUserGroupDialog
		{
			get
			{
				return m_ConfigDialogs.m_ConfigUserGroupDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigUserGroupDialog = value;
			}
		}

		/// <summary>
		/// Parametriert den Dialog zum Administrieren der Benutzergruppen des Projektes.
		/// </summary>
		/// <exclude/>
		[Category("Behavior"), Description("Parametriert den Dialog zum Administrieren der Benutzergruppen des Projektes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigUserGroupsDialog ConfigUserGroupsDialog 
		{
			get
			{
				return m_ConfigDialogs.m_ConfigUserGroupsDialog;
			}
			set
			{
				m_ConfigDialogs.m_ConfigUserGroupsDialog = value;
			}
		}

		#endregion Sub-control properties

		#region Methods

		/// <summary>
		/// Zeigt den Dialog zum Anmelden an und führt die Anmeldung selbständig bei OK durch.
		/// </summary>
		/// <returns>Die Rückgabewerte sind wie bei <see cref="System.Windows.Forms.Form.ShowDialog()"/>.</returns>
		public DialogResult ShowLogOn()
		{
			// Landscape is tested before portrait, so if both report true the 320x240 layout wins.
			// Only when neither is set is the configurable standard dialog used.
			if (DialogScreenHelper.Landscape)
			{
				return FLogOnTouch320x240.ShowLogOn(true);
			}
			if (DialogScreenHelper.Portait)
			{
				return FLogOnTouch240x320.ShowLogOn(true);
			}
			// The parameterless overload always offers the logoff button.
			return FLogOn.ShowLogOn(m_ConfigDialogs, true);
		}

		/// <summary>
		/// Zeigt den Dialog zum Anmelden an und führt die Anmeldung selbständig bei OK durch.
		/// </summary>
		/// <param name="showLogOff">[true] zeigt den Button zum Abmelden an.</param>
		/// <returns>Die Rückgabewerte sind wie bei <see cref="System.Windows.Forms.Form.ShowDialog()"/>.</returns>
		public DialogResult ShowLogOn(bool showLogOff)
		{
			if (DialogScreenHelper.Landscape)
			{
				return FLogOnTouch320x240.ShowLogOn(showLogOff);
			}
			if (DialogScreenHelper.Portait)
			{
				return FLogOnTouch240x320.ShowLogOn(showLogOff);
			}
			return FLogOn.ShowLogOn(m_ConfigDialogs, showLogOff);
		}

		/// <summary>
		/// Zeigt den Dialog an, um eine vorher getätigte Anmeldung zu überprüfen.
		/// Kann sich der Benutzer anschließend nicht anmelden, so wird er abgemeldet.
		/// Eine Anmeldung auf diesem Dialog ist nicht möglich.
		/// </summary>
		/// <returns>Die Rückgabewerte sind wie bei <see cref="System.Windows.Forms.Form.ShowDialog()"/>.</returns>
		public DialogResult ShowVerify()
		{
			if (DialogScreenHelper.Landscape)
			{
				return FLogOnTouch320x240.ShowVerify();
			}
			if (DialogScreenHelper.Portait)
			{
				return FLogOnTouch240x320.ShowVerify();
			}
			return FLogOn.ShowVerify(m_ConfigDialogs);

		}


		/// <summary>
		/// Zeigt einen Dialog, um ein neues Recht hinzuzufügen.
		/// </summary>
		/// <returns>Hinzugefügtes Recht.</returns>
		public Right ShowAddRight()
		{
			// Rights and user groups have no touch layout; they always open the standard dialog
			// with the settings.
			return FRight.ShowAddDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog, um ein Recht zu ändern.
		/// </summary>
		/// <param name="right">Zu änderndes Recht.</param>
		/// <returns>Geändertes Recht.</returns>
		public Right ShowChangeRight(string right)
		{
			return FRight.ShowChangeDialog(m_ConfigDialogs, right);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um die Rechte zu verwalten.
		/// </summary>
		public void ShowRights()
		{
			FRights.ShowDialog(m_ConfigDialogs);
		}
 
		/// <summary>
		/// Zeigt einen Dialog, um einen neuen Benutzer anzulegen.
		/// </summary>
		/// <returns>Zugefügter Benutzer.</returns>
		public User ShowAddUser()
		{
			if (DialogScreenHelper.Landscape)
			{
				return FUserTouch320x240.ShowAddDialog();
			}
			if (DialogScreenHelper.Portait)
			{
				return FUserTouch240x320.ShowAddDialog();
			}
			return FUser.ShowAddDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um die Daten eines Benutzers zu ändern.
		/// </summary>
		/// <param name="userName">Der Name des zu ändernden Benutzers.</param>
		/// <returns>Geänderter Benutzer.</returns>
		public User ShowChangeUser(string userName)
		{
			if (DialogScreenHelper.Landscape)
			{
				return FUserTouch320x240.ShowChangeDialog(userName);
			}
			if (DialogScreenHelper.Portait)
			{
				return FUserTouch240x320.ShowChangeDialog(userName);
			}
			return FUser.ShowChangeDialog(m_ConfigDialogs, userName);
		}

		/// <summary>
		/// Zeigt einen Dialog, um eine neue Benutzergruppen anzulegen.
		/// </summary>
		/// <returns>Zugefügte Benutzergruppe.</returns>
		public UserGroup ShowAddUserGroup()
		{
			return FUserGroup.ShowAddDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog zum Ändern der Benutzergruppe.
		/// </summary>
		/// <param name="userGroup">Die zu ändernde Benutzergruppe.</param>
		/// <returns>Geänderte Benutzergruppe.</returns>
		public UserGroup ShowChangeUserGroup(string userGroup)
		{
			return FUserGroup.ShowChangeDialog(m_ConfigDialogs, userGroup);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um die Benutzergruppen zu verwalten.
		/// </summary>
		public void ShowUserGroups()
		{
			FUserGroups.ShowDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um die Benutzer zu verwalten.
		/// </summary>
		public void ShowUsers()
		{
			if (DialogScreenHelper.Landscape)
			{
				// The touch variants return nothing, so the method returns right away instead of
				// also opening the standard dialog.
				FUsersTouch320x240.ShowDialog();
				return;
			}
			if (DialogScreenHelper.Portait)
			{
				FUsersTouch240x320.ShowDialog();
				return;
			}
			FUsers.ShowDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um das Password des aktuellen Benutzers zu ändern. Wurde
		/// man nicht angemeldet, so wird der LogOnScreen eingeblendet.
		/// </summary>
		/// <returns>[DialogResult.OK] Benutzer wurde angemeldet und das Password wurde geändert.<br/>
		/// [DialogResult.Cancel] Benutzer wurde angemeldet und das Password wurde nicht geändert.<br/>
		/// [DialogResult.No] Keine Anmeldung getätigt und das Password wurde nicht geändert.
		/// </returns>
		/// <remarks>
		/// Mindestens ein Benutzer der nicht [Nobody] heisst muss existieren.
		/// </remarks>
		internal DialogResult ShowChangePassword(bool showLoginDialog)
		{
			// OK is the starting value, so when a user is already logged on, or no login is
			// requested, the password dialog opens directly.
			DialogResult Result = DialogResult.OK;
			// The login is shown only if requested and nobody is logged on. The login dialog is
			// opened without the logoff button, because a logoff makes no sense here.
			if (showLoginDialog && UserManager.CurrentUser == null)
			{
				// No is preset so that every result other than an OK from the login counts as "not
				// logged on".
				Result = DialogResult.No;

				if (DialogScreenHelper.Landscape)
				{
					Result = FLogOnTouch320x240.ShowLogOn(false);
				}
				else
				{
					if (DialogScreenHelper.Portait)
					{
						Result = FLogOnTouch240x320.ShowLogOn(false);
					}
					else
					{
						Result = FLogOn.ShowLogOn(m_ConfigDialogs, false);
					}
				}
			}
				
			// Any login result other than OK stops here and is returned unchanged, for example
			// Cancel from the login dialog. The password dialog then never opens.
			if (Result != DialogResult.OK)
			{
				string Tag = "ChangePassword";
				Tools.EventLog.Log(EventSource.UserManagementNet, EventCategory.UserManagemennt, Tag + " : ChangePassword failed - no user logged in");
				return Result;
			}
			
			// The name is read only after the login, so a user who has just logged on gets their
			// own password dialog.
			return ShowChangePassword(UserManager.CurrentUserName);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um das Password des aktuellen Benutzers zu ändern.
		/// </summary>
		/// <returns>[DialogResult.OK] Das Password wurde geändert.<br/>
		/// [DialogResult.Cancel] Das Password wurde nicht geändert.<br/>
		/// </returns>
		public DialogResult ShowChangePassword()
		{
			if (DialogScreenHelper.Landscape)
			{
				return FChangePasswordTouch320x240.ShowDialog();
			}
			if (DialogScreenHelper.Portait)
			{
				return FChangePasswordTouch240x320.ShowDialog();
			}
			return FChangePassword.ShowDialog(m_ConfigDialogs);
		}

		/// <summary>
		/// Zeigt einen Dialog an, um das Password für den angegebenen Benutzer zu ändern.
		/// </summary>
		/// <param name="userName">Name des Benutzers dessen Password geändert werden soll.</param>
		/// <returns>[DialogResult.OK] Das Password wurde geändert.<br/>
		/// [DialogResult.Cancel] Das Password wurde nicht geändert.<br/>
		/// </returns>
		public DialogResult ShowChangePassword(string userName)
		{
			if (DialogScreenHelper.Landscape)
			{
				return FChangePasswordTouch320x240.ShowDialog(userName);
			}
			if (DialogScreenHelper.Portait)
			{
				return FChangePasswordTouch240x320.ShowDialog(userName);
			}
			return FChangePassword.ShowDialog(m_ConfigDialogs, userName);
		}

		#endregion Methods

		#region ICommand von MelveLor.IVMDesigner

		/// <exclude/>
		[Description("Unterstützt die MelveLor Infrastruktur")]
		[Browsable(false)]
		public Type[] SupportedCommands
		{
			get
			{
				// The order and size of this array must match the command types handled in
				// GetCommand and ExecuteCommand; a new command needs an entry in all three.
				Type[] result = new Type[6];
				result[0] = typeof(ShowLogOnDialog);
				result[1] = typeof(ShowUsersDialog);
				result[2] = typeof(ShowUserGroupsDialog);
				result[3] = typeof(ShowRightsDialog);
				result[4] = typeof(ShowAddUserDialog);
				result[5] = typeof(ShowChangePasswordDialog);
				return result;
			}
		}

		/// <exclude/>
		public ICommand GetCommand(Type commandType)
		{
			// Each call builds a new command bound to this component. Types that are not supported
			// return null.
			if (commandType.Equals(typeof(ShowLogOnDialog)))
				return new ShowLogOnDialog(this);
			if (commandType.Equals(typeof(ShowUsersDialog)))
				return new ShowUsersDialog(this);
			if (commandType.Equals(typeof(ShowUserGroupsDialog)))
				return new ShowUserGroupsDialog(this);
			if (commandType.Equals(typeof(ShowRightsDialog)))
				return new ShowRightsDialog(this);
			if (commandType.Equals(typeof(ShowAddUserDialog)))
				return new ShowAddUserDialog(this);
			if (commandType.Equals(typeof(ShowChangePasswordDialog)))
				return new ShowChangePasswordDialog(this);
			return null;
		}

		/// <exclude/>
		public void ExecuteCommand(Type commandType)
		{
			// Dispatch is by the simple type name, not by the type itself, so any type with one of
			// these names triggers the dialog.
			string typeName = commandType.Name;
			if (typeName == "ShowLogOnDialog")
			{
				ShowLogOn();
			}
			if (typeName == "ShowUsersDialog")
			{
				ShowUsers();
			}
			if (typeName == "ShowUserGroupsDialog")
			{
				ShowUserGroups();
			}
			if (typeName == "ShowRightsDialog")
			{
				ShowRights();
			}
			if (typeName == "ShowAddUserDialog")
			{
				ShowAddUser();
			}
			if (typeName == "ShowChangePasswordDialog")
			{
				// The command path asks for a login first when nobody is logged on, unlike the
				// public parameterless ShowChangePassword.
				ShowChangePassword(true);
			}
		}
		#endregion ICommand von MelveLor.IVMDesigner
	}

	#region Benutzereinstellungen

	/// <summary>
	/// Zeigt den Dialog zur Passworteingabe an.
	/// </summary>
	/// <exclude/>
	public class ShowChangePasswordDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowChangePasswordDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowChangePasswordDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowChangePasswordDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowChangePasswordDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This overload carries the depth over, so Clone keeps both the provider and the depth of
		/// the original command.
		/// </summary>
		public ShowChangePasswordDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			// Clone binds the copy to the same provider, so executing the copy opens the dialog on
			// the same component.
			return new ShowChangePasswordDialog(Provider, Depth);
		}
		#endregion
	}

	/// <summary>
	/// Zeigt den Dialog zur Anmeldung an.
	/// </summary>
	/// <exclude/>
	public class ShowLogOnDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowLogOnDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowLogOnDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowLogOnDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowLogOnDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This is used by Clone, which keeps the provider and depth of the original.
		/// </summary>
		public ShowLogOnDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			return new ShowLogOnDialog(Provider, Depth);
		}
		#endregion
	}

	/// <summary>
	/// Zeigt den Benutzerverwaltungsdialog an.
	/// </summary>
	/// <exclude/>
	public class ShowUsersDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowUsersDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowUsersDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowUsersDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowUsersDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This is used by Clone, which keeps the provider and depth of the original.
		/// </summary>
		public ShowUsersDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			return new ShowUsersDialog(Provider, Depth);
		}
		#endregion
	}

	/// <summary>
	/// Zeigt den Benutzergruppenverwaltungsdialog an.
	/// </summary>
	/// <exclude/>
	public class ShowUserGroupsDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowUserGroupsDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowUserGroupsDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowUserGroupsDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowUserGroupsDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This is used by Clone, which keeps the provider and depth of the original.
		/// </summary>
		public ShowUserGroupsDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			return new ShowUserGroupsDialog(Provider, Depth);
		}
		#endregion
	}

	/// <summary>
	/// Zeigt den Benutzerrechteverwaltungsdialog an.
	/// </summary>
	/// <exclude/>
	public class ShowRightsDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowRightsDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowRightsDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowRightsDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowRightsDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This is used by Clone, which keeps the provider and depth of the original.
		/// </summary>
		public ShowRightsDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			return new ShowRightsDialog(Provider, Depth);
		}
		#endregion
	}

	/// <summary>
	/// Zeigt den Dialog zum Anlegen eines Benutzers an.
	/// </summary>
	/// <exclude/>
	[Description("Zeigt einen Dialog zur Benutzerrechteadministration an.")]
	public class ShowAddUserDialog : ComponentCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShowAddUserDialog"/> class.
		/// </summary>
		/// <exclude/>
		public ShowAddUserDialog() : base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShowAddUserDialog"/> class.
		/// </summary>
		/// <param name="provider">Provider that executes the command.</param>
		/// <exclude/>
		public ShowAddUserDialog(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// This is used by Clone, which keeps the provider and depth of the original.
		/// </summary>
		public ShowAddUserDialog(ICommandProvider provider, int depth) : base(provider, depth)
		{
		}

		#region Explicit overrides

		public override void Dispose()
		{
			base.Dispose();
		}

		public override object Clone()
		{
			return new ShowAddUserDialog(Provider, Depth);
		}
		#endregion
	}
	#endregion

}
