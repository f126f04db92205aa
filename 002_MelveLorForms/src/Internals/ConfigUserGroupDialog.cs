/*
 * Holds five on/off switches that a designer sets to choose which input fields of a user-group
 * editing dialog are enabled. It has no behaviour of its own: each property only stores and
 * returns its private flag, and every flag starts as false. Only code in the same assembly can
 * create an instance, because the constructor is internal.
 */
using System.ComponentModel;
using MelveLor.UserManagement;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// The expandable converter lets a property grid unfold this object under the property that
    /// exposes it and show each flag as its own child row.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ConfigUserGroupDialog
    {
        /// <summary>
        /// These initial values are the real defaults; the DefaultValue attributes below only
        /// describe them to the designer.
        /// </summary>
        private bool m_InputAutoLogOffTime = false;
        private bool m_InputUsersRemovable = false;
        private bool m_InputRenewPasswordInterval = false;
        private bool m_InputMaxFailedLogOns = false;
        private bool m_InputComment = false;

        #region Construcors

        internal ConfigUserGroupDialog()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// DefaultValue(false) does not set the flag. It tells the designer that false is the
        /// unchanged state, so it must keep matching the field initializer, or the designer will
        /// treat an untouched flag as changed and write it out.
        /// </summary>
        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob das Eingabefeld für den Parameter \"Zeit bis zum automatischen Abmelden\" freigeschaltet werden soll\n")]
        public bool InputAutoLogOffTime
        {
            set { m_InputAutoLogOffTime = value; }
            get { return m_InputAutoLogOffTime; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob das Eingabefeld für den Parameter \"Benutzer dieser Gruppe dürfen gelöscht werden\" freigeschaltet werden soll")]
        public bool InputUsersRemovable
        {
            set { m_InputUsersRemovable = value; }
            get { return m_InputUsersRemovable; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob das Eingabefeld für den Parameter \"Passworterneuerungsintervall\" freigeschaltet werden soll\n\n")]
        public bool InputRenewPasswordInterval
        {
            set { m_InputRenewPasswordInterval = value; }
            get { return m_InputRenewPasswordInterval; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob das Eingabefeld für den Parameter \"maximal erlaubte Anmeldefehlversuche\" freigeschaltet werden soll")]
        public bool InputMaxFailedLogOns
        {
            set { m_InputMaxFailedLogOns = value; }
            get { return m_InputMaxFailedLogOns; }
        }

        [Category("Appearance"), DefaultValue(false),
         Description("Legt fest, ob das \"Kommentar\"-Eingabefeld freigeschaltet werden soll\n")]
        public bool InputComment
        {
            set { m_InputComment = value; }
            get { return m_InputComment; }
        }

        #endregion
    }
}
