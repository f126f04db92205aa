using MelveLor.Internals.Services;
using MelveLor.Internals.Project;



namespace MelveLor.Services
{
    public class BlinkManager
    {
        /// <summary>
        /// Shared by every caller; blinking starts enabled.
        /// </summary>
        private static bool m_bEnabled = true;
        /// <summary>
        /// Defines the main blink cycle
        /// </summary>
        public static int MainBlinkCycle
        {
            get
            {
                // The cycle is stored in the blink controller, not in this class.
                return BlinkSC.SysConti.MainBlinkCycle;
            }
            set
            {
                BlinkSC.SysConti.MainBlinkCycle = value;
            }
        }

        /// <summary>
        /// Enables / Disables the complete blink mechanism. It is still possible to
        /// change variables with dynamic blink method but also in these cases
        /// no visible changes caused with blink animation will be done!
        /// </summary>
        public static bool MainBlinkEnabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                // Assigning the current value does nothing, so the blink system is never started
                // or stopped twice.
                if (m_bEnabled == value)
                    return;
                m_bEnabled = value;
                if( m_bEnabled )
                    BlinkSC.SysConti.StartBlinkSystem();
                else
                    BlinkSC.SysConti.StopBlinkSystem(true);
            }
        }
    }
}
