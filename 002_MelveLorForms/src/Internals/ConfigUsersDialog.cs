/*
 * Collects the design-time settings for a user list dialog: seven flags that choose which columns
 * appear in the list, and five authorization objects for its add, change, activate, deactivate and
 * remove buttons. The column flags are stored as given with no checks. The full-name and state
 * columns start visible, and the other five start hidden. The authorization objects last for the
 * life of the instance, are exposed through getter-only properties, and are released together when
 * the owner calls the internal Dispose.
 */
using System.ComponentModel;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// With the expandable converter, a property grid shows this object as a node that unfolds into
    /// its column flags and authorization objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ConfigUsersDialog
    {
        /// <summary>
        /// The five column flags that start hidden. Each one matches the DefaultValue(false) on its
        /// property.
        /// </summary>
        private bool m_ColumnCode = false;
        private bool m_ColumnRemainingLogOns = false;
        private bool m_ColumnRenewPassword = false;
        private bool m_ColumnDeactivationTime = false;
        private bool m_ColumnComment = false;
        /// <summary>
        /// Each of the five buttons gets its own authorization object at construction, and the
        /// fields are never reassigned, so the getters below never return null. Settings are
        /// changed on these shared instances in place.
        /// </summary>
        private AuthorizationObject m_AuthorizationAddButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationChangeButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationActivateButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationDeactivateButton = new AuthorizationObject();
        private AuthorizationObject m_AuthorizationRemoveButton = new AuthorizationObject();
        /// <summary>
        /// Only these two column flags start as true, which matches DefaultValue(true) on
        /// ColumnFullName and ColumnState.
        /// </summary>
        private bool m_ColumnFullName = true;
        private bool m_ColumnState = true;

        #region Construcors

        /// <summary>
        /// The internal constructor limits creation to this assembly. All state comes from the
        /// field initializers.
        /// </summary>
        internal ConfigUsersDialog()
        {
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes all five button authorization objects in declaration order. The getters still
        /// return these same objects afterwards.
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

        #region Properties

        /// <summary>
        /// Content visibility tells the designer to serialize the members of this existing object
        /// rather than the reference, which a getter-only property needs in order to keep its
        /// design-time settings.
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

        /// <summary>
        /// Activate and deactivate have separate authorization objects, so each of the two actions
        /// can be enabled, shown or restricted independently.
        /// </summary>
        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Aktivieren\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationActivateButton
        {
            get { return m_AuthorizationActivateButton; }
        }

        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Deaktivieren\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationDeactivateButton
        {
            get { return m_AuthorizationDeactivateButton; }
        }

        [Category("Behavior"),
         Description("Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AuthorizationObject AuthorizationRemoveButton
        {
            get { return m_AuthorizationRemoveButton; }
        }

        /// <summary>
        /// The DefaultValue attribute does not set the value; it must agree with the field
        /// initializer, or the designer will treat the default as a change.
        /// </summary>
        [Category("Appearance"), DefaultValue(true),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"Voller Name\" angezeigt werden soll")]
        public bool ColumnFullName
        {
            set { m_ColumnFullName = value; }
            get { return m_ColumnFullName; }
        }

        /// <summary>
        /// Hidden by default. When true, the user list shows the code column.
        /// </summary>
        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"maschineller Code\" angezeigt werden soll")]
        public bool ColumnCode
        {
            get { return m_ColumnCode; }
            set { m_ColumnCode = value; }
        }

        [Category("Appearance"), DefaultValue(true),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"Status\" angezeigt werden soll")]
        public bool ColumnState
        {
            set { m_ColumnState = value; }
            get { return m_ColumnState; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"verbleibende Anmeldeversuche\" angezeigt werden soll\n")]
        public bool ColumnRemainingLogOns
        {
            set { m_ColumnRemainingLogOns = value; }
            get { return m_ColumnRemainingLogOns; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"Passwortgültigkeitsdauer\" angezeigt werden soll")]
        public bool ColumnRenewPassword
        {
            set { m_ColumnRenewPassword = value; }
            get { return m_ColumnRenewPassword; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"Deaktivierungszeitpunkt\" angezeigt werden soll")]
        public bool ColumnDeactivationTime
        {
            set { m_ColumnDeactivationTime = value; }
            get { return m_ColumnDeactivationTime; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob in der Liste der Benutzer die Spalte \"Kommentar\" angezeigt werden soll")]
        public bool ColumnComment
        {
            set { m_ColumnComment = value; }
            get { return m_ColumnComment; }
        }

        #endregion

    }
}
