/*
 * Collects the design-time settings for a user-group list dialog: seven flags that choose which
 * columns the list shows, and three authorization objects for its add, change and remove buttons.
 * The column flags are stored as given with no checks. Two of them start visible and five start
 * hidden. The authorization objects are created with the instance and exposed through getter-only
 * properties, and the owner releases them by calling the internal Dispose.
 */
using System.ComponentModel;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// The converter lets a property grid expand this object, so the column flags and the nested
    /// authorization objects can be edited in place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ConfigUserGroupsDialog
    {
        private bool m_ColumnAutoLogOffTime = false;
        private bool m_ColumnUsersRemovable = false;
        private bool m_ColumnRenewPasswordInterval = false;
        private bool m_ColumnMaxFailedLogOns = false;
        private bool m_ColumnComment = false;
        /// <summary>
        /// Each button gets its own authorization object when the instance is built, and the fields
        /// are never reassigned, so the getters never return null. Callers change the existing
        /// object in place and cannot replace it.
        /// </summary>
        private AuthorizationObject m_AuthorizationAddButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationChangeButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationRemoveButton = new AuthorizationObject();
        /// <summary>
        /// Unlike the other column flags, these two start as true, which matches the
        /// DefaultValue(true) on their properties.
        /// </summary>
        private bool m_ColumnAuthorizationLevel = true;
        private bool m_ColumnUsersCount = true;

        #region Construcors

        internal ConfigUserGroupsDialog()
        {
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the three button authorization objects one after another. After this call the
        /// getters still return the same objects, which are now disposed.
        /// </summary>
        internal void Dispose()
        {
            m_AuthorizationAddButton.Dispose();
            m_AuthorizationChangeButton.Dispose();
            m_AuthorizationRemoveButton.Dispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Content visibility makes the designer write out the members of the existing
        /// authorization object instead of assigning a new one. A property with no setter could not
        /// take an assignment.
        /// </summary>
        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Hinzufügen\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationAddButton
        {
            get { return m_AuthorizationAddButton; }
        }

        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Ändern\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationChangeButton
        {
            get { return m_AuthorizationChangeButton; }
        }

        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationRemoveButton
        {
            get { return m_AuthorizationRemoveButton; }
        }

        /// <summary>
        /// This default of true must stay in step with the field initializer; otherwise the
        /// designer will treat the initial state as changed and serialize it.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Authorisierungsebene\" angezeigt werden soll\n")]
        public bool ColumnAuthorizationLevel
        {
            set { m_ColumnAuthorizationLevel = value; }
            get { return m_ColumnAuthorizationLevel; }
        }

        /// <summary>
        /// Hidden by default. When true, the group list shows the automatic log-off time column.
        /// </summary>
        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Zeit bis zum automatischen Abmelden\" angezeigt werden soll")]
        public bool ColumnAutoLogOffTime
        {
            set { m_ColumnAutoLogOffTime = value; }
            get { return m_ColumnAutoLogOffTime; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Benutzer dieser Gruppe dürfen gelöscht werden\" angezeigt werden soll")]
        public bool ColumnUsersRemovable
        {
            set { m_ColumnUsersRemovable = value; }
            get { return m_ColumnUsersRemovable; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Passworterneuerungsintervall\" angezeigt werden soll")]
        public bool ColumnRenewPasswordInterval
        {
            // The order of the getter and setter makes no difference; like the other flags, this
            // property only stores and returns its field.
            get { return m_ColumnRenewPasswordInterval; }
            set { m_ColumnRenewPasswordInterval = value; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"maximal erlaubte Anmeldefehlversuche\" angezeigt werden soll")]
        public bool ColumnMaxFailedLogOns
        {
            get { return m_ColumnMaxFailedLogOns; }
            set { m_ColumnMaxFailedLogOns = value; }
        }

        [Category("Appearance"), DefaultValue(true),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Anzahl Benutzer\" angezeigt werden soll")]
        public bool ColumnUsersCount
        {
            get { return m_ColumnUsersCount; }
            set { m_ColumnUsersCount = value; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Kommentar\" angezeigt werden soll")]
        public bool ColumnComment
        {
            get { return m_ColumnComment; }
            set { m_ColumnComment = value; }
        }

        #endregion
    }
}
