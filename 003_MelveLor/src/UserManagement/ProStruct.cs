/*
 * Wraps the user-management and project services behind small classes. Right holds one right's
 * name, texts, active flag and group names, and forwards activation changes to the system user
 * manager. PasswordPolicies reads and writes the shared password configuration, logging each real
 * change. BlinkSystemManager drives five toggling states from one Windows Forms timer and raises
 * an event whenever one of them flips. License reads the license file through native calls, works
 * out demo mode and the allowed power-tag count, and keeps the application start time for uptime.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace MelveLor.UserManagement
{
    /// <summary>
    /// Each instance looks up the system user manager once, in its field initializer, and uses it
    /// for group lookups and activation changes.
    /// </summary>
    public class Right
    {
        private MelveLor.Internals.UserManagement.UserSystemManager m_usm = MelveLor.Internals.UserManagement.UserManagerContainer.GetSystemManager();
        private string m_strName = "";
        private string m_strComment = "";
        private string m_strLocalizableText = "";
        private bool m_bActive = true;
        /// <summary>
        /// Holds group names as strings, filled once at construction; the public constructor leaves
        /// it empty, never null.
        /// </summary>
        private ArrayList m_strGroups = null;

        /// <summary>
        /// Copies the given values, then asks the user manager which groups hold this right and
        /// keeps only their names.
        /// </summary>
        internal Right(string strName, string strComment, string strLocalizableText, bool bActive)
        {
            m_strName = strName;
            m_strComment = strComment;
            m_strLocalizableText = strLocalizableText;
            m_bActive = bActive;
            // Called with m_strName after it is set, so the lookup uses the right's own name.
            UserGroup[] groups = m_usm.GetGroups(m_strName);
            m_strGroups = new ArrayList(groups.Length);
            foreach (UserGroup group in groups)
            {
                m_strGroups.Add(group.Name);
            }
        }

        /// <summary>
        /// Leaves the name, comment and localizable text empty, Active true and no groups; nothing
        /// is read from the user manager.
        /// </summary>
        public Right()
        {
            m_strGroups = new ArrayList();
        }

        /// <summary>
        /// Fetches a fresh system manager on each call and returns whatever its GetRight yields for
        /// the name.
        /// </summary>
        public static Right Get(string name)
        {
            MelveLor.Internals.UserManagement.UserSystemManager usm = MelveLor.Internals.UserManagement.UserManagerContainer.GetSystemManager();
            return usm.GetRight(name);
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public string Comment
        {
            get { return m_strComment; }
            set { m_strComment = value; }
        }

        /// <summary>
        /// Tries the localization lookup only when a localizable text is set; otherwise it returns
        /// Name.
        /// </summary>
        public string Text
        {
            get
            {
                if (m_strLocalizableText != null && m_strLocalizableText.Length != 0)
                {
                    string text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.ServerSystem, m_strLocalizableText);
                    // The lookup result is used only if it is non-null and differs from the key
                    // minus its first character; for example with LocalizableText "#Edit", a
                    // result of "Edit" counts as untranslated and Name is returned.
                    if (text != null && text != m_strLocalizableText.Substring(1))
                        return text;
                    return m_strName;
                }
                return m_strName;
            }
            // The setter writes the name field, so assigning Text changes Name as well.
            set { m_strName = value; }
        }

        public string LocalizableText
        {
            get { return m_strLocalizableText; }
            set { m_strLocalizableText = value; }
        }

        /// <summary>
        /// Assigning the current value does nothing; otherwise the change goes to the user manager
        /// first, and the local flag flips only when that call returns true, so a refused change
        /// leaves Active as it was.
        /// </summary>
        public bool Active
        {
            get { return m_bActive; }
            set
            {
                if (m_bActive == value)
                    return;
                // The current value picks the direction: true means a deactivate request, false an
                // activate request.
                if (m_bActive)
                {
                    if (m_usm.DeactivateRight(m_strName))
                        m_bActive = false;
                }
                else
                {
                    if (m_usm.ActivateRight(m_strName))
                        m_bActive = true;
                }
            }
        }

        /// <summary>
        /// Returns a new array copied from the list on each call, so changes to the array do not
        /// reach this right.
        /// </summary>
        public string[] GroupNames
        {
            get
            {
                string[] names = new string[m_strGroups.Count];
                m_strGroups.CopyTo(names);
                return names;
            }
        }

        /// <summary>
        /// Builds a new RightGroups on every access, handed the group list and this right's name.
        /// </summary>
        public RightGroups Groups
        {
            get { return new RightGroups(m_strGroups, m_strName); }
        }
    }

    /// <summary>
    /// Holds no policy values itself; every property goes straight to the shared password
    /// configuration, so all instances see and change the same settings.
    /// </summary>
    public class PasswordPolicies
    {
        /// <summary>
        /// One ForbiddenPasswords object per policies instance, created with it and returned
        /// unchanged by the property.
        /// </summary>
        private ForbiddenPasswords m_ForbiddenPasswords = new ForbiddenPasswords();

        internal PasswordPolicies()
        {
        }

        /// <summary>
        /// Each setter follows one pattern: compare with the stored value, and only if it differs
        /// log the old and new value and then store it, so assigning an unchanged value writes no
        /// log entry.
        /// </summary>
        public int MinimumLength
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumLength; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumLength != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMinLength(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumLength, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumLength = value;
                }
            }
        }

        public int MaximumLength
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumLength; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumLength != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMaxLength(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumLength, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumLength = value;
                }
            }
        }

        /// <summary>
        /// The boolean setters pass only the new value to the log, not the old one.
        /// </summary>
        public bool MustContainLetters
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainLetters; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainLetters != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMustContainLetters(value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainLetters = value;
                }
            }
        }

        public bool MustContainDigits
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainDigits; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainDigits != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMustContainDigits(value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainDigits = value;
                }
            }
        }

        public bool MustContainSpecialCharacters
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainSpecialCharacters; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainSpecialCharacters != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMustContainSpecialCharacters(value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainSpecialCharacters = value;
                }
            }
        }

        public bool MustContainUpperandLowerCase
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainUpperandLowerCase; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainUpperandLowerCase != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMustContainUpperandLowerCase(value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MustContainUpperandLowerCase = value;
                }
            }
        }

        public int MaximumSubsequentEqualChars
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumSubsequentEqualChars; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumSubsequentEqualChars != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMaximumSubsequentEqualChars(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumSubsequentEqualChars, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MaximumSubsequentEqualChars = value;
                }
            }
        }

        public int MinimumDifferentChars
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDifferentChars; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDifferentChars != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMinimumDifferentChars(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDifferentChars, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDifferentChars = value;
                }
            }
        }

        public int MinimumDiffCharsToPriorPW
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDiffCharsToPriorPW; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDiffCharsToPriorPW != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolMinimumDiffCharsToPriorPW(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDiffCharsToPriorPW, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.MinimumDiffCharsToPriorPW = value;
                }
            }
        }

        public int PasswordAgingCount
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingCount; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingCount != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolPasswordAgingCount(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingCount, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingCount = value;
                }
            }
        }

        public int PasswordAgingTime
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingTime; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingTime != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolPasswordAgingTime(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingTime, value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.AgingTime = value;
                }
            }
        }

        public ForbiddenPasswords ForbiddenPasswords
        {
            get { return m_ForbiddenPasswords; }
        }

        public bool UserNameUnequalPassword
        {
            get { return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.UserNameUnequalPassword; }
            set
            {
                if (MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.UserNameUnequalPassword != value)
                {
                    MelveLor.Internals.UserManagement.UMC.SysConti.LogChangePwPolUserNameUnequalPassword(value);
                    MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.UserNameUnequalPassword = value;
                }
            }
        }

        /// <summary>
        /// Validation is left to the system manager, which fills the compliance result through the
        /// out parameter.
        /// </summary>
        public ValidatePasswordSuccess ValidatePassword(string newPassword, out PasswordCompliance compliance)
        {
            return MelveLor.Internals.UserManagement.UMC.SysConti.ValidatePassword(newPassword, out compliance);
        }
    }
}

namespace MelveLor.Internals.Services
{
    /// <summary>
    /// Creates the single BlinkSystemManager on the first read of SysConti and returns that same
    /// object afterwards.
    /// </summary>
    internal class BlinkSC
    {
        private static BlinkSystemManager m_Blinky = null;

        public BlinkSC()
        {
        }

        internal static BlinkSystemManager SysConti
        {
            get
            {
                // No lock is taken around this check.
                if (m_Blinky == null)
                    m_Blinky = new BlinkSystemManager();
                return m_Blinky;
            }
        }
    }

    /// <summary>
    /// Counts timer ticks and toggles five boolean states at different rates; listeners on DoBlink1
    /// to DoBlink5 are told each time their state flips.
    /// </summary>
    internal class BlinkSystemManager
    {
        /// <summary>
        /// bState is the new state; bFinal is true only for the closing call made by
        /// StopBlinkSystem.
        /// </summary>
        internal delegate void DoBlinkHandler(bool bState, bool bFinal);

        /// <summary>
        /// Sets the length of m_bStates and the loop bound in the tick handler; the five events and
        /// handler fields are written out separately, so changing this count alone does not add or
        /// remove events.
        /// </summary>
        private const int m_nMaxStates = 5;

        private DoBlinkHandler m_DoBlink1;
        private DoBlinkHandler m_DoBlink2;
        private DoBlinkHandler m_DoBlink3;
        private DoBlinkHandler m_DoBlink4;
        private DoBlinkHandler m_DoBlink5;

        private System.Windows.Forms.Timer m_timer = null;
        /// <summary>
        /// Tick counter, reset to zero by both StartBlinkSystem and StopBlinkSystem; m_bStates is
        /// not reset, so states carry over into a restart.
        /// </summary>
        private int m_nBlinkState = 0;
        private bool m_bEnabled = true;
        private int m_nMainBlinkCycle = 1000;
        private bool[] m_bStates = new bool[m_nMaxStates];

        internal BlinkSystemManager()
        {
        }

        internal bool BlinkEnabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// <summary>
        /// Negative values are ignored; an accepted value becomes the interval of a running timer
        /// at once and is used by the next StartBlinkSystem.
        /// </summary>
        public int MainBlinkCycle
        {
            get { return m_nMainBlinkCycle; }
            set
            {
                if (value < 0)
                    return;
                m_nMainBlinkCycle = value;
                if (m_timer != null)
                    m_timer.Interval = value;
            }
        }

        /// <summary>
        /// Creates a fresh timer on each call, wired to m_timer_Tick and started with the current
        /// cycle; any exception is swallowed and the system stays stopped.
        /// </summary>
        internal void StartBlinkSystem()
        {
            try
            {
                m_timer = new System.Windows.Forms.Timer();
                m_timer.Tick += new EventHandler(m_timer_Tick);
                m_timer.Interval = m_nMainBlinkCycle;
                m_timer.Enabled = true;
                m_nBlinkState = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Safe to call when not started: the counter is reset, then it returns early with no final
        /// callbacks.
        /// </summary>
        internal void StopBlinkSystem(bool bFireFinal)
        {
            try
            {
                m_nBlinkState = 0;
                if (m_timer == null)
                    return;
                // The timer is disabled and unhooked before disposal so no tick runs after the
                // reference is cleared.
                m_timer.Enabled = false;
                m_timer.Tick -= new EventHandler(m_timer_Tick);
                m_timer.Dispose();
                m_timer = null;
                // Each subscribed handler is called with (false, true) regardless of its current
                // state, letting listeners reset their display.
                if (bFireFinal)
                {
                    if (m_DoBlink1 != null) m_DoBlink1(false, true);
                    if (m_DoBlink2 != null) m_DoBlink2(false, true);
                    if (m_DoBlink3 != null) m_DoBlink3(false, true);
                    if (m_DoBlink4 != null) m_DoBlink4(false, true);
                    if (m_DoBlink5 != null) m_DoBlink5(false, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The accessors are Synchronized, so add and remove lock on the instance and cannot
        /// interleave with each other.
        /// </summary>
        internal event DoBlinkHandler DoBlink1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_DoBlink1 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_DoBlink1 -= value; }
        }

        internal event DoBlinkHandler DoBlink2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_DoBlink2 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_DoBlink2 -= value; }
        }

        internal event DoBlinkHandler DoBlink3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_DoBlink3 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_DoBlink3 -= value; }
        }

        internal event DoBlinkHandler DoBlink4
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_DoBlink4 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_DoBlink4 -= value; }
        }

        internal event DoBlinkHandler DoBlink5
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_DoBlink5 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_DoBlink5 -= value; }
        }

        /// <summary>
        /// Runs on each timer tick; state i toggles whenever the tick count is a multiple of i + 1,
        /// so with the default 1000 ms cycle DoBlink1 fires every second and DoBlink5 every five
        /// seconds.
        /// </summary>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            // The copy taken before toggling is compared afterwards to tell which states changed
            // on this tick.
            bool[] oldStates = m_bStates.Clone() as bool[];
            m_nBlinkState++;
            for (int i = 0; i < m_nMaxStates; i++)
            {
                // Worked case: at tick 6, 6 is a multiple of 1, 2 and 3, so states 0, 1 and 2
                // flip, while 6 % 4 = 2 and 6 % 5 = 1 leave states 3 and 4 as they were.
                if (m_nBlinkState % (i + 1) == 0)
                    m_bStates[i] = !m_bStates[i];
            }
            try
            {
                // A handler is called only when its own state changed, and handlers run in order 1
                // to 5; one that throws skips the later ones for this tick.
                if (m_DoBlink1 != null && oldStates[0] != m_bStates[0]) m_DoBlink1(m_bStates[0], false);
                if (m_DoBlink2 != null && oldStates[1] != m_bStates[1]) m_DoBlink2(m_bStates[1], false);
                if (m_DoBlink3 != null && oldStates[2] != m_bStates[2]) m_DoBlink3(m_bStates[2], false);
                if (m_DoBlink4 != null && oldStates[3] != m_bStates[3]) m_DoBlink4(m_bStates[3], false);
                if (m_DoBlink5 != null && oldStates[4] != m_bStates[4]) m_DoBlink5(m_bStates[4], false);
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged here rather than passed to the timer.
                Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Services.Exception", ex, "BlinkSystemManager.m_timer_Tick", ex.Message);
            }
        }
    }
}

namespace MelveLor.Project
{
    /// <summary>
    /// Carries only a success flag, fixed at construction and read-only afterwards.
    /// </summary>
    public class ProjectManagerEventArgs : EventArgs
    {
        private bool m_bSuccess;

        internal ProjectManagerEventArgs(bool bSuccess)
        {
            m_bSuccess = bSuccess;
        }

        public bool Success
        {
            get { return m_bSuccess; }
        }
    }
}

namespace MelveLor.Internals.Project
{
    /// <summary>
    /// Defaults describe a demo licence: demo on, no power tags, licensee "Demo"; GetLicenseInfo
    /// replaces them from the licence file.
    /// </summary>
    internal class License
    {
        private bool m_bSmartDev = false;
        private int m_nPTs = 0;
        private bool m_bDemo = true;
        /// <summary>
        /// Set when the object is created, so UpTime counts from then.
        /// </summary>
        private DateTime m_appStartedAt = TimeTools.Now;
        private string m_strLicensee = "Demo";

        internal License()
        {
        }

        internal bool SmartDev
        {
            get { return m_bSmartDev; }
        }

        /// <summary>
        /// Reads the licence file for the project, derives runtime, development and smart flags
        /// from the licence integers, and sets demo mode, power tags and licensee; demo mode then
        /// shows a message with the value from ChkGetFirstMAC and sets power tags to -1.
        /// </summary>
        internal void GetLicenseInfo()
        {
            string projectPath = SC.SysConti.SystemConfig.ProjectPath;
            // One trailing backslash is removed before the path goes to the native reader.
            if (projectPath.EndsWith("\\"))
                projectPath = projectPath.Substring(0, projectPath.Length - 1);
            int readResult = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkReadLicFile(projectPath);
            // Checked after the read call; if the native library is missing, a message naming it
            // is shown and the method returns with the demo defaults kept and no demo message.
            if (!MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.DllExists)
            {
                System.Windows.Forms.MessageBox.Show(MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.NativeDll + " nicht gefunden! MelveLor nicht lauffaehig!", "Fatal");
                return;
            }
            // The licence values are read only when the read result is non-zero; otherwise the
            // defaults stay and the demo branch below runs.
            if (readResult != 0)
            {
                int development = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Development", 0);
                int version = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Version", 0);
                int professional = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Professional", 0);
                int smart = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Smart", 0);
                int embedded = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Embedded", 0);
                int standard = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Standard", 0);
                int enterprise = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Enterprise", 0);
                m_nPTs = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicInt("MelveLor", "Powertags", 0);
                // && binds tighter than ||, so this is true when professional is non-zero or
                // development is non-zero; for example professional 0 and development 1 give true.
                bool isDevelopment = professional != 0 || development != 0 && professional == 0;
                // True when any of embedded, standard or enterprise is non-zero.
                bool isRuntime = !(embedded == 0 && standard == 0) || enterprise != 0;
                bool isSmart = professional == 0 && smart != 0;
                // Computed before the version check below, so it still reflects the runtime flags
                // as read.
                bool hasPowerTags = isRuntime && m_nPTs > 0;
                // With a development or smart licence, a version below 60 turns off runtime, which
                // leads to demo mode.
                if ((isDevelopment || isSmart) && version < 60)
                    isRuntime = false;
                if (!isRuntime)
                {
                    m_bDemo = true;
                }
                else
                {
                    m_bDemo = false;
                    // Inside this branch runtime is true, so !hasPowerTags means the count is 0 or
                    // less; for example 0 becomes 2000, -1 stays -1, and 500 stays 500.
                    if ((isDevelopment || isSmart) && (!hasPowerTags && m_nPTs < 2000) && m_nPTs != -1)
                        m_nPTs = 2000;
                    if (isSmart)
                    {
                        Tools.EventLog.Log(EventSource.Project, EventCategory.Informational, "Project.IsSmart");
                        m_bSmartDev = true;
                        SmartWarning.ShowSmartWarning();
                    }
                }
                IntPtr licenseeName = IntPtr.Zero;
                // The licensee name is replaced only when the call returns a positive result and a
                // non-null pointer.
                if (MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetLicString("Customer", "Name1", out licenseeName) > 0 && licenseeName != IntPtr.Zero)
                    m_strLicensee = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.GetBSTRContent(licenseeName);
            }
            if (m_bDemo)
            {
                IntPtr macAddress = IntPtr.Zero;
                MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkGetFirstMAC(out macAddress);
                string mac = MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.GetBSTRContent(macAddress);
                DemoMessage.ShowMessage(mac);
                // -1 marks the demo state in PowerTagsAllowed; it is also set when the file read
                // result was zero.
                m_nPTs = -1;
            }
        }

        internal int PowerTagsAllowed
        {
            get { return m_nPTs; }
        }

        internal bool Demo
        {
            get { return m_bDemo; }
        }

        internal int UpTime
        {
            // Whole seconds since construction, truncated by integer division; for example 90.7
            // seconds gives 90.
            get { return Convert.ToInt32((TimeTools.Now - m_appStartedAt).Ticks / TimeSpan.TicksPerSecond); }
        }

        internal string Licensee
        {
            get { return m_strLicensee; }
        }
    }
}
