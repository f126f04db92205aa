/*
 * Holds the configuration objects for user-management and recipe dialogs as plain settings classes
 * that the property grid shows as expandable nodes. ConfigDialogs is the container: its fields
 * carry layout values and font class names, and its constructor creates one instance of each
 * dialog settings class, which callers then reach through those fields. Most settings are bool or
 * SortModes flags kept in private fields whose DefaultValue attributes match their initializers,
 * so the designer persists only changed values. ConfigRightsDialog differs by exposing get-only
 * AuthorizationObject instances that the designer serializes by content and that its Dispose
 * releases.
 */
using MelveLor.Forms;
using MelveLor.UserManagement;
using MelveLor.Project;

namespace MelveLor.Forms.Internals
{
	#region "ConfigDialogs"
	/// <summary>
	/// Internal container for dialog settings. The constructor fills all eight dialog fields, so
	/// none of them starts out null.
	/// </summary>
	internal class ConfigDialogs
	{
		#region "Klassendaten"

        /// <summary>
        /// Layout values for the dialogs: a minimum button height of 28, a minimum input height of
        /// 24 and padding of 8. They are stored as plain ints with no conversion here.
        /// </summary>
        internal int m_iMinHeightButtons = 28;
        internal int m_iMinHeightInputs = 24;

        internal int m_iPadding = 8;
        /// <summary>
        /// Names of the font classes used for buttons, captions, inputs and labels. The fields are
        /// internal and writable, so code in this assembly can point a dialog area at another font
        /// class.
        /// </summary>
        internal string m_sFontClassButtons = "Buttons";
        internal string m_sFontClassCaptions = "Captions";
        internal string m_sFontClassInputs = "Inputs";
        internal string m_sFontClassLabels = "Labels";
		#endregion
		
		#region "Dialoge-Objekte"
		
		//Objekte der "Normalen Dialogansicht"
		internal ConfigUsersDialog m_ConfigUsersDialog;
		internal ConfigUserDialog m_ConfigUserDialog;
		internal ConfigUserGroupsDialog m_ConfigUserGroupsDialog;
		internal ConfigRightsDialog m_ConfigRightsDialog;
		internal ConfigUserGroupDialog m_ConfigUserGroupDialog;
		internal ConfigRightDialog m_ConfigRightDialog;

        //Dialog für Rezeptverwaltung laden/speichern
        internal ConfigRecipeLoadDialog m_ConfigRecipeLoad;
        /// <summary>
        /// The recipe load and save dialogs share the same two options but are kept as separate
        /// instances, so each can be configured on its own.
        /// </summary>
        internal ConfigRecipeSaveDialog m_ConfigRecipeSave;

		#endregion
		
		#region "Konstruktor/Destruktor"
		/// <summary>
		/// Creates every settings object eagerly. The recipe, right and user settings types in this
		/// file have internal constructors, so code outside the assembly cannot create them itself.
		/// </summary>
		internal ConfigDialogs()
		{
			
			//normale Konfigurationsdialoge
			m_ConfigUsersDialog = new ConfigUsersDialog();
			m_ConfigUserDialog = new ConfigUserDialog();
			m_ConfigUserGroupsDialog = new ConfigUserGroupsDialog();
			m_ConfigRightsDialog = new ConfigRightsDialog();
			m_ConfigUserGroupDialog = new ConfigUserGroupDialog();
			m_ConfigRightDialog = new ConfigRightDialog();
            m_ConfigRecipeLoad = new ConfigRecipeLoadDialog();
            m_ConfigRecipeSave = new ConfigRecipeSaveDialog();
		}

		/// <summary>
		/// Calls Dispose on three of the held settings objects. For ConfigRightsDialog this in turn
		/// disposes its five AuthorizationObject instances.
		/// </summary>
		internal void Dispose()
		{
			m_ConfigUsersDialog.Dispose();
			m_ConfigUserGroupsDialog.Dispose();
			m_ConfigRightsDialog.Dispose();
		}
		#endregion
	}
	#endregion
	
	#region "ConfigRecipeLoadDialog"
	/// <summary>
	/// ExpandableObjectConverter lets the property grid show this object as a node whose
	/// ShowDeleteButton and DefaultSortMode can be edited in place.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ConfigRecipeLoadDialog
	{
		#region "Klassendaten"

		/// <summary>
		/// DefaultValue(true) matches the field initializer below, so the designer writes this
		/// value into generated code only when it is set to false.
		/// </summary>
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt fest, ob der Dialog eine Schaltfläche zum Löschen von Rezeptdateien anzeigen soll")]
		[System.ComponentModel.DefaultValue(true)]
        public bool ShowDeleteButton
        {
            get
            {
                return _showDeleteButton;
            }

            set
            {
                _showDeleteButton = value;
            }
        }

        private bool _showDeleteButton = true;

        /// <summary>
        /// The default of None matches the initializer, so any other SortModes value is persisted
        /// by the designer.
        /// </summary>
        [System.ComponentModel.DefaultValue(SortModes.None)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Legt fest, wie die aufgelisteten Rezeptdateien beim Öffnen des Dialoges sortiert werden")]
        public SortModes DefaultSortMode
        {
            get
            {
                return m_enumDefaultSortMode;
            }
            set
            {
                m_enumDefaultSortMode = value;
            }
        }

        private SortModes m_enumDefaultSortMode = SortModes.None;
		#endregion

		#region "Konstruktor/Destruktor"
		/// <summary>
		/// Empty constructor: the defaults come from the field initializers, and ConfigDialogs
		/// creates the instance.
		/// </summary>
		internal ConfigRecipeLoadDialog()
		{
		}
		#endregion
	}
	#endregion
	
	#region "ConfigRecipeSaveDialog"
	/// <summary>
	/// Has the same two options as ConfigRecipeLoadDialog, held in a separate type so that the save
	/// dialog is configured independently.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ConfigRecipeSaveDialog
	{
		#region "Klassendaten"

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt fest, ob der Dialog eine Schaltfläche zum Löschen von Rezeptdateien anzeigen soll")]
		[System.ComponentModel.DefaultValue(true)]
        public bool ShowDeleteButton
        {
            get
            {
                return _showDeleteButton;
            }

            set
            {
                _showDeleteButton = value;
            }
        }

        private bool _showDeleteButton = true;

        [System.ComponentModel.DefaultValue(SortModes.None)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Legt fest, wie die aufgelisteten Rezeptdateien beim Öffnen des Dialoges sortiert werden")]
        public SortModes DefaultSortMode
        {
            get
            {
                return m_enumDefaultSortMode;
            }
            set
            {
                m_enumDefaultSortMode = value;
            }
        }

        private SortModes m_enumDefaultSortMode = SortModes.None;
		#endregion

		#region "Konstruktor/Destruktor"
		internal ConfigRecipeSaveDialog()
		{
		}
		#endregion
	}
	#endregion
	
	#region "ConfigRightDialog"
	/// <summary>
	/// Holds two opt-in flags, both false by default, for extra inputs on the right editing dialog.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ConfigRightDialog
	{
		#region "Klassendaten"

		#region "InputActive-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung der Aktiv-Option im ConfigRightDialog
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("Legt fest ob die \"Aktiv\"-Option angezeigt werden soll")]
		public bool InputActive
		{
			get
			{
				return m_InputActive;
			}
			set
			{
				m_InputActive = value;
			}
		}
		
		private bool m_InputActive = false;
		#region "InputComment-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung der Kommentar-Option im ConfigRightDialog
		/// </summary>
		#endregion
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt fest, ob die \"Kommentar\"-Eingabe für das Recht freigeschaltet werden soll")]
		public bool InputComment
		{
			get
			{
				return m_InputComment;
			}
			set
			{
				m_InputComment = value;
			}
		}
		private bool m_InputComment = false;
		#endregion
		
		#region "Konstruktor/Destruktor"
		internal ConfigRightDialog()
		{
		}
		#endregion
		
	}
	#endregion
	
	#region "ConfigRightsDialog"
	/// <summary>
	/// Besides two column-visibility flags, holds five authorization settings, one per action
	/// button.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ConfigRightsDialog
	{
		#region "Klassendaten"

		#region "AuthorizationAddButton-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Authorisierung 
		/// in ConfigRightsDialog für AddButton.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Legt die Authorisierung für die \"Hinzufügen\"-Schaltfläche fest")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AuthorizationObject AuthorizationAddButton
		{
			// There is no setter, so the AuthorizationObject created at field initialization is
			// the one the designer edits. DesignerSerializationVisibility.Content makes generated
			// code set its members rather than assign a new object. The same holds for the four
			// authorization properties that follow.
			get
			{
				return m_AuthorizationAddButton;
			}
		}
		
		/// <summary>
		/// Created with the instance and never replaced, so Dispose releases exactly the objects
		/// the designer configured.
		/// </summary>
		private AuthorizationObject m_AuthorizationAddButton = new AuthorizationObject();
		#region "AuthorizationChangeButton-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Authorisierung 
		/// in ConfigRightsDialog für ChangeButton.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Legt die Authorisierung für die \"Ändern\"-Schaltfläche fest")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AuthorizationObject AuthorizationChangeButton
		{
			get
			{
				return m_AuthorizationChangeButton;
			}
		}
		
		private AuthorizationObject m_AuthorizationChangeButton = new AuthorizationObject();
		#region "AuthorizationActivateButton-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Authorisierung 
		/// in ConfigRightsDialog für ActivateButton.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Legt die Authorisierung für die \"Aktivieren\"-Schaltfläche fest")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AuthorizationObject AuthorizationActivateButton
		{
			get
			{
				return m_AuthorizationActivateButton;
			}
		}
		
		private AuthorizationObject m_AuthorizationActivateButton = new AuthorizationObject();
		#region "AuthorizationDeactivateButton-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Authorisierung 
		/// in ConfigRightsDialog für DeactivateButton.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Legt die Authorisierung für die \"Deaktivieren\"-Schaltfläche fest")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AuthorizationObject AuthorizationDeactivateButton
		{
			get
			{
				return m_AuthorizationDeactivateButton;
			}
		}
		
		private AuthorizationObject m_AuthorizationDeactivateButton = new AuthorizationObject();
		#region "AuthorizationRemoveButton-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Authorisierung 
		/// in ConfigRightsDialog für RemoveButton.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public AuthorizationObject AuthorizationRemoveButton
		{
			get
			{
				return m_AuthorizationRemoveButton;
			}
		}
		
		private AuthorizationObject m_AuthorizationRemoveButton = new AuthorizationObject();

        #region "ColumnActive-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung  der Spalte Aktiv im Dialog ConfigRightsDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.Description("Legt fest, ob die \"Status\"-Spalte in der Liste aller Rechte angezeigt werden soll")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(false)]
		public bool ColumnActive
		{
			get
			{
				return m_ColumnActive;
			}
			set
			{
				m_ColumnActive = value;
			}
		}
		
		/// <summary>
		/// ColumnActive and ColumnComment both start false, matching their DefaultValue attributes,
		/// so only true values are persisted.
		/// </summary>
		private bool m_ColumnActive = false;
		#region "ColumnComment-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Festlegung der Sichtbarkeit der Spalte Kommentar im Dialog ConfigRightsDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt fest, ob in der Liste aller Rechte die \"Kommentar\"-Spalte sichtbar sein soll")]
		public bool ColumnComment
		{
			get
			{
				return m_ColumnComment;
			}
			set
			{
				m_ColumnComment = value;
			}
		}
		
		private bool m_ColumnComment = false;

		#endregion
		#region "Konstruktor/Destruktor"
		/// <summary>
		/// Empty constructor: the five AuthorizationObject fields are already initialized before
		/// this body runs.
		/// </summary>
		internal ConfigRightsDialog()
		{
		}

		/// <summary>
		/// Disposes each of the five AuthorizationObject instances. The two bool column flags hold
		/// no resources.
		/// </summary>
		internal void Dispose()
		{
			m_AuthorizationAddButton.Dispose();
			m_AuthorizationChangeButton.Dispose();
			m_AuthorizationActivateButton.Dispose();
			m_AuthorizationDeactivateButton.Dispose();
			m_AuthorizationRemoveButton.Dispose();
		}
		#endregion
	}
	#endregion
	
	#region "ConfigUserDialog"
	/// <summary>
	/// Flags for which input fields the user editing dialog offers. Full name and state start
	/// enabled, and the other four start disabled.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ConfigUserDialog
	{
		#region "Klassendaten"

		#region "InputFullName-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für den vollen Namen im Dialog ConfigUserDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.Description("Legt fest, ob das Eingabefeld für den vollen Namen des Benutzers angezeigt werden sollen\n")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("Appearance")]
		public bool InputFullName
		{
			get
			{
				return m_InputFullName;
			}
			set
			{
				m_InputFullName = value;
			}
		}
		
		/// <summary>
		/// The initializer true matches DefaultValue(true). Changing one without the other would
		/// make the designer persist or drop the value against the real default.
		/// </summary>
		private bool m_InputFullName = true;
		#region "InputCode-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für den Code im Dialog ConfigUserDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("Legt fest ob das Eingabefeld für den Parameter \"maschineller Code\" angezeigt werden soll")]
		[System.ComponentModel.Category("Appearance")]
		public bool InputCode
		{
			get
			{
				return m_InputCode;
			}
			set
			{
				m_InputCode = value;
			}
		}
		
		private bool m_InputCode = false;
		#region "InputState-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für den Status des entsprechenden Benutzers.
		/// </summary>
		#endregion
		[System.ComponentModel.Description("Legt fest, ob das Eingabefeld zum manuellen Wechsel des Benutzerzustandes angezeigt werden sollen")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(true)]
		public bool InputState
		{
			get
			{
				return m_InputState;
			}
			set
			{
				m_InputState = value;
			}
		}
		
		private bool m_InputState = true;
		#region "InputDeactivationTime-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für den Deaktivierungszeitpunkt im Dialog ConfigUserDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("Legt fest, ob die Eingabefelder zum Festlegen eines Deaktivierungszeitpunktes für den Benutzer angezeigt werden sollen\n")]
		public bool InputDeactivationTime
		{
			get
			{
				return m_InputDeactivationTime;
			}
			set
			{
				m_InputDeactivationTime = value;
			}
		}
		
		/// <summary>
		/// DeactivationTime and DeactivationDuration are separate flags, and InputDeactivation
		/// combines them into one answer.
		/// </summary>
		private bool m_InputDeactivationTime = false;
		#region "InputDeactivationDuration-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für die Deaktivierungsdauer im Dialog ConfigUserDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.Description("Legt fest, ob die Eingabefelder zum Festlegen eines Gültigkeitszeitraumes für den Benutzer angezeigt werden sollen")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Appearance")]
		public bool InputDeactivationDuration
		{
			get
			{
				return m_InputDeactivationDuration;
			}
			set
			{
				m_InputDeactivationDuration = value;
			}
		}
		
		private bool m_InputDeactivationDuration = false;
		#region "InputComment-Property-Info"

		/// <summary>
		/// Personalisierungsvariable zur Freischaltung des Eingabefeldes für einen Kommentar im Dialog ConfigUserDialog.
		/// </summary>
		#endregion
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("Legt fest, ob die \"Kommentar\"-Eingabe für den Benutzer freigeschaltet werden soll")]
		[System.ComponentModel.Category("Appearance")]
		public bool InputComment
		{
			get
			{
				return m_InputComment;
			}
			set
			{
				m_InputComment = value;
			}
		}
		
		private bool m_InputComment = false;
		#endregion
		
		#region "Konstruktor/Destruktor"
		internal ConfigUserDialog()
		{
		}
		#endregion
		
		#region "InputDeactivation"
		/// <summary>
		/// Returns true when either deactivation input is enabled. For example, time false and
		/// duration true gives true. It returns false only when both are false, as they are by
		/// default. It reads the fields directly, so one call answers whether any deactivation
		/// input is needed.
		/// </summary>
		internal bool InputDeactivation()
		{
			//Status des Properties wird erfasst
			return (m_InputDeactivationDuration || m_InputDeactivationTime);
		}
		#endregion
		
	}
	#endregion
}
