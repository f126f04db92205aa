/*
 * Keeps ten per-area system-error flags and one collective flag as project digital items, and
 * keeps the collective flag consistent with the others. Raising any single flag from one of the
 * accepted change sources sets the collective flag. Clearing a single flag clears the collective
 * flag only when no other single flag is still set. Clearing the collective flag resets all ten
 * single flags. SystemErrors creates one shared container lazily on first use and only ever raises
 * flags.
 */
using MelveLor.DataAccess;

namespace MelveLor
{
    /// <summary>
    /// Each flag is attached by its item name, and change handlers are added only to items that
    /// attached, so an unattached item never takes part in the propagation.
    /// </summary>
    internal class SysErrorContainer
    {
        internal DigitalItem m_Collective;
        internal DigitalItem m_DataAccess;
        internal DigitalItem m_LanguageSwitching;
        internal DigitalItem m_Project;
        internal DigitalItem m_Alarm;
        internal DigitalItem m_Recipe;
        internal DigitalItem m_UserManagement;
        internal DigitalItem m_Trend;
        internal DigitalItem m_Logging;
        internal DigitalItem m_Forms;
        internal DigitalItem m_Drivers;

        internal SysErrorContainer()
        {
            m_Collective = new MelveLor.DataAccess.DigitalItem();
            m_Collective.UsedIn = ItemSource.Project;
            m_Collective.Name = "__SYSTEM_ERRORS.COLLECTIVE";
            // The collective item gets its own handler because clearing it has to reset the single
            // flags rather than recompute itself.
            m_Collective.Attach();
            if (m_Collective.IsAttached)
                m_Collective.Change += new DigitalChangeHandler(m_Collective_Change);

            m_DataAccess = new MelveLor.DataAccess.DigitalItem();
            m_DataAccess.UsedIn = ItemSource.Project;
            m_DataAccess.Name = "__SYSTEM_ERRORS.DATA_ACCESS";
            m_DataAccess.Attach();
            if (m_DataAccess.IsAttached)
                m_DataAccess.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_LanguageSwitching = new MelveLor.DataAccess.DigitalItem();
            m_LanguageSwitching.UsedIn = ItemSource.Project;
            m_LanguageSwitching.Name = "__SYSTEM_ERRORS.LANGUAGE_SWITCHING";
            m_LanguageSwitching.Attach();
            if (m_LanguageSwitching.IsAttached)
                m_LanguageSwitching.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Project = new MelveLor.DataAccess.DigitalItem();
            m_Project.UsedIn = ItemSource.Project;
            m_Project.Name = "__SYSTEM_ERRORS.PROJECT";
            m_Project.Attach();
            if (m_Project.IsAttached)
                m_Project.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Alarm = new MelveLor.DataAccess.DigitalItem();
            m_Alarm.UsedIn = ItemSource.Project;
            m_Alarm.Name = "__SYSTEM_ERRORS.ALARM";
            m_Alarm.Attach();
            if (m_Alarm.IsAttached)
                m_Alarm.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Recipe = new MelveLor.DataAccess.DigitalItem();
            m_Recipe.UsedIn = ItemSource.Project;
            m_Recipe.Name = "__SYSTEM_ERRORS.RECIPE";
            m_Recipe.Attach();
            if (m_Recipe.IsAttached)
                m_Recipe.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_UserManagement = new MelveLor.DataAccess.DigitalItem();
            m_UserManagement.UsedIn = ItemSource.Project;
            m_UserManagement.Name = "__SYSTEM_ERRORS.USER_MANAGEMENT";
            m_UserManagement.Attach();
            if (m_UserManagement.IsAttached)
                m_UserManagement.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Trend = new MelveLor.DataAccess.DigitalItem();
            m_Trend.UsedIn = ItemSource.Project;
            m_Trend.Name = "__SYSTEM_ERRORS.TREND";
            m_Trend.Attach();
            if (m_Trend.IsAttached)
                m_Trend.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Logging = new MelveLor.DataAccess.DigitalItem();
            m_Logging.UsedIn = ItemSource.Project;
            m_Logging.Name = "__SYSTEM_ERRORS.LOGGING";
            m_Logging.Attach();
            if (m_Logging.IsAttached)
                m_Logging.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Forms = new MelveLor.DataAccess.DigitalItem();
            m_Forms.UsedIn = ItemSource.Project;
            m_Forms.Name = "__SYSTEM_ERRORS.FORMS";
            m_Forms.Attach();
            if (m_Forms.IsAttached)
                m_Forms.Change += new DigitalChangeHandler(SysAlarm_Change);

            m_Drivers = new MelveLor.DataAccess.DigitalItem();
            m_Drivers.UsedIn = ItemSource.Project;
            m_Drivers.Name = "__SYSTEM_ERRORS.DRIVERS";
            m_Drivers.Attach();
            if (m_Drivers.IsAttached)
                m_Drivers.Change += new DigitalChangeHandler(SysAlarm_Change);
        }

        /// <summary>
        /// Does nothing for an unattached item or one whose State already equals the value, so
        /// repeated Set calls do not call SetState again.
        /// </summary>
        internal void SetItem(MelveLor.DataAccess.DigitalItem di, bool bValue)
        {
            if (di.IsAttached && di.State != bValue)
                di.SetState(bValue, ChangeSources.System);
        }

        internal void SetCollective(bool bValue)
        {
            SetItem(m_Collective, bValue);
        }

        /// <summary>
        /// True if any of the ten single flags is still set; the collective flag itself is not
        /// included.
        /// </summary>
        private bool AlarmsAreSet
        {
            get
            {
                return (
                    m_DataAccess.State ||
                    m_LanguageSwitching.State ||
                    m_Project.State ||
                    m_Alarm.State ||
                    m_Recipe.State ||
                    m_UserManagement.State ||
                    m_Trend.State ||
                    m_Logging.State ||
                    m_Forms.State ||
                    m_Drivers.State);
            }
        }

        /// <summary>
        /// Other ChangeSources values are ignored, so the collective flag follows the single flags
        /// only for these sources.
        /// </summary>
        private void SysAlarm_Change(object sender, DigitalChangeEventArgs e)
        {
            if (e.Source == ChangeSources.System ||
                e.Source == ChangeSources.None ||
                e.Source == ChangeSources.Application ||
                e.Source == ChangeSources.StopEdit ||
                e.Source == ChangeSources.ValueProperty)
            {
                if (e.State)
                    SetCollective(true);
                else
                {
                    // One area clearing must not drop the collective flag while another area still
                    // reports an error.
                    if (!AlarmsAreSet)
                        SetCollective(false);
                }
            }
        }

        private void m_Collective_Change(object sender, DigitalChangeEventArgs e)
        {
            // Setting the collective flag directly does not touch the single flags; only clearing
            // it is propagated.
            if (e.State)
                return;

            // The same sources as in SysAlarm_Change clear the single flags.
            if (e.Source == ChangeSources.System ||
                e.Source == ChangeSources.None ||
                e.Source == ChangeSources.Application ||
                e.Source == ChangeSources.StopEdit ||
                e.Source == ChangeSources.ValueProperty)
            {
                SetItem(m_DataAccess, false);
                SetItem(m_LanguageSwitching, false);
                SetItem(m_Project, false);
                SetItem(m_Alarm, false);
                SetItem(m_Recipe, false);
                SetItem(m_UserManagement, false);
                SetItem(m_Trend, false);
                SetItem(m_Logging, false);
                SetItem(m_Forms, false);
                SetItem(m_Drivers, false);
            }
        }
    }

    /// <summary>
    /// Each Set method creates the shared container on its first call, then raises one area's flag;
    /// this class has no way to clear a flag.
    /// </summary>
    internal class SystemErrors
    {
        static SysErrorContainer m_sys;

        internal static void SetDataAccess()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_DataAccess, true);
        }

        internal static void SetLanguageSwitching()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_LanguageSwitching, true);
        }

        internal static void SetProject()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Project, true);
        }

        internal static void SetAlarm()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Alarm, true);
        }

        internal static void SetRecipe()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Recipe, true);
        }

        internal static void SetUserManagement()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_UserManagement, true);
        }

        internal static void SetTrend()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Trend, true);
        }

        internal static void SetLogging()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Logging, true);
        }

        internal static void SetForms()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Forms, true);
        }

        internal static void SetDrivers()
        {
            if (m_sys == null)
                m_sys = new SysErrorContainer();
            m_sys.SetItem(m_sys.m_Drivers, true);
        }
    }
}
