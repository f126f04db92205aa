/*
 * Connects one object to one of five shared blink clocks of BlinkSC.SysConti, selected by
 * BlinkCycle, and re-raises the clock's state as its own DoBlink event. A handler is attached only
 * while Enabled is true and BlinkCycle is positive, and values above 5 attach to no clock.
 * Changing BlinkCycle or Enabled detaches from the clock that m_nBlinkCycle names before that
 * value changes. Stopping can force CurrentState to FinalBlinkState with one last event. OnDoBlink
 * raises DoBlink only when the state changes, while the Mode and BlinkColor setters re-raise the
 * current state.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;


using MelveLor.Internals.Services;
using System.Runtime.CompilerServices;

namespace MelveLor.Services {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BlinkService : IBlinkService, IDisposable {
        #region construction
        public BlinkService() {
        }
        /// <summary>
        /// Detaches from the current clock without forcing the final state, so disposing raises no
        /// DoBlink.
        /// </summary>
        public void Dispose() {
            RemoveBlinky(false);
        }
        /// <summary>
        /// The expandable converter shows this text, the cycle number, for the collapsed entry in a
        /// property grid.
        /// </summary>
        public override string ToString() {
            return m_nBlinkCycle.ToString();
        }
        #endregion construction

        #region Eventproducer DoBlink

        BlinkHandler m_OnDoBlink;
        [Browsable(false)]
        public event BlinkHandler DoBlink {
            // Synchronized locks the instance during add and remove, so two concurrent subscribers
            // cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                m_OnDoBlink = (BlinkHandler)Delegate.Combine(m_OnDoBlink, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                m_OnDoBlink = (BlinkHandler)Delegate.Remove(m_OnDoBlink, value);
            }
        }
        /// <summary>
        /// Set after the first caught exception and never cleared, so only that first failure is
        /// logged and later ones pass silently.
        /// </summary>
        bool m_bErrorReported = false;

        void Fire_DoBlink(bool bState) {
            try {
                if (m_OnDoBlink == null) return;
                BlinkEventArgs args = new BlinkEventArgs(bState);
                m_OnDoBlink(this, args);
            } catch (Exception exMyDoBlink) {
                // Exceptions from subscribers stop here and do not reach the caller, whether that
                // is a clock or a property setter.
                if (!m_bErrorReported)
                    Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Services.Exception"
                        , exMyDoBlink, "BlinkService.Fire_DoBlink", exMyDoBlink.Message);
                m_bErrorReported = true;
            }
        }
        #endregion Eventproducer DoBlink

        #region Property Blinktakt
        int m_nBlinkCycle = 1;
        bool m_bEnabled = false;

        /// <summary>
        /// Zeroing the BlinkCycle will cancel the referring blinking Widget's
        /// </summary>
        [DefaultValue(1)]
        public int BlinkCycle {
            get { return m_nBlinkCycle; }
            // Negative values are ignored. RemoveBlinky picks its event from m_nBlinkCycle, so it
            // runs before the new value is stored: enabled at cycle 2, setting 4 detaches from
            // DoBlink2, stores 4 and attaches to DoBlink4, keeping the current state. Setting 0
            // detaches and forces the final state, and a later positive value skips the detach
            // because the stored cycle is 0.
            set {
                if (value < 0) return;

                if (value > 0) {
                    if ((m_nBlinkCycle != 0) && m_bEnabled)
                        RemoveBlinky(false);
                    m_nBlinkCycle = value;
                    if (m_bEnabled)
                        AddBlinky();
                }
                else {
                    if (m_bEnabled && (m_nBlinkCycle > 0) && (value == 0))
                        RemoveBlinky(true);
                    m_nBlinkCycle = value;
                }
            }
        }
        /// <summary>
        /// Set Enabled to false to ignore Blink-property of this Widget
        /// </summary>
        [DefaultValue(false)]
        public bool Enabled {
            get {
                return m_bEnabled;
            }
            set {
                // Returning early on an unchanged value keeps a repeated true from attaching a
                // second handler; with a cycle of 0 only the flag is stored, and BlinkCycle
                // attaches later.
                if (m_bEnabled == value)
                    return;
                m_bEnabled = value;
                if (m_nBlinkCycle > 0) {
                    if (m_bEnabled)
                        AddBlinky();
                    else
                        RemoveBlinky(true);
                }
            }
        }
        #endregion Property Blinktakt

        #region Property Mode
        BlinkMode m_eMode = BlinkMode.EventOnly;
        [DefaultValue(BlinkMode.EventOnly)]
        [Description("Gibt die Betriebsart des Blinkens für die Steuerelemente an, die das Objekt verwenden")]
        public BlinkMode Mode {
            get {
                return m_eMode;
            }
            set {
                // Re-raises the unchanged current state so subscribers pick up the new Mode; the
                // state itself does not toggle.
                m_eMode = value;
                if ((m_nBlinkCycle > 0) && m_bEnabled)
                    Fire_DoBlink(m_bCurrentState);
            }
        }
        #endregion Property Mode

        #region Property BlinkColor
        Color m_blinkColor = Color.Red;
        [Description("Puffert einen Farbwert für die Umschaltung einer Steuerelementefarbe")]
        [DefaultValue(typeof(Color), "Red")]
        public Color BlinkColor {
            get {
                return m_blinkColor;
            }
            set {
                // Re-raises the current state in the same way as Mode, so the new color reaches
                // subscribers at once.
                m_blinkColor = value;
                if ((m_nBlinkCycle > 0) && m_bEnabled)
                    Fire_DoBlink(m_bCurrentState);
            }
        }
        #endregion Property BlinkColor

        #region Property BlinkState
        bool m_bCurrentState = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CurrentState {
            get {
                return m_bCurrentState;
            }
        }
        #endregion Property BlinkState

        #region Property MainBlinkCycle
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MainBlinkCycle {
            get {
                return BlinkSC.SysConti.MainBlinkCycle;
            }
        }
        #endregion Property MainBlinkCycle

        #region Property FinalBlinkState
        /// <summary>
        /// State forced when blinking stops through RemoveBlinky(true), and used in place of the
        /// clock's value when OnDoBlink gets bFinal.
        /// </summary>
        bool m_bFinalBlinkState = true;
        [DefaultValue(true)]
        public bool FinalBlinkState {
            get {
                return m_bFinalBlinkState;
            }
            set {
                m_bFinalBlinkState = value;
            }
        }
        #endregion Property FinalBlinkState


        #region run-time: Events automatic
        /// <summary>
        /// Maps any nonzero sState to true and raises DoBlink on every call while enabled, without
        /// comparing with or storing m_bCurrentState.
        /// </summary>
        void OnUnderlyingBlink(short sState) {
            if (m_bEnabled) {
                int nState;
                if (sState == 0)
                    nState = 0;
                else
                    nState = 1;
                Fire_DoBlink(nState == 0 ? false : true);
            }
        }
        #endregion run-time: Events automatic

        /// <summary>
        /// Cycles outside 1 to 5 subscribe to nothing. Each call adds one more handler, so callers
        /// attach only after a matching detach or from a detached state.
        /// </summary>
        void AddBlinky() {
            BlinkSystemManager sc = BlinkSC.SysConti;
            switch (m_nBlinkCycle) {
                case 5:
                    sc.DoBlink5 += new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 4:
                    sc.DoBlink4 += new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 3:
                    sc.DoBlink3 += new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 2:
                    sc.DoBlink2 += new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 1:
                    sc.DoBlink1 += new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
            }
        }
        /// <summary>
        /// A new delegate for the same instance and method compares equal, so it removes the
        /// handler that AddBlinky attached. CurrentState is updated before the event fires, so
        /// subscribers reading it see the final state, and nothing fires when the state already
        /// equals FinalBlinkState.
        /// </summary>
        void RemoveBlinky(bool bFireFinalState) {
            BlinkSystemManager sc = BlinkSC.SysConti;
            switch (m_nBlinkCycle) {
                case 5:
                    sc.DoBlink5 -= new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 4:
                    sc.DoBlink4 -= new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 3:
                    sc.DoBlink3 -= new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 2:
                    sc.DoBlink2 -= new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
                case 1:
                    sc.DoBlink1 -= new BlinkSystemManager.DoBlinkHandler(this.OnDoBlink);
                    break;
            }
            if (bFireFinalState) {
                if (m_bFinalBlinkState != m_bCurrentState) {
                    m_bCurrentState = m_bFinalBlinkState;
                    Fire_DoBlink(m_bFinalBlinkState);
                }
            }
        }
        /// <summary>
        /// Raises DoBlink only on a change: with the state false, a clock value of true stores and
        /// fires true, and a second true does nothing. bFinal replaces the clock's value with
        /// FinalBlinkState.
        /// </summary>
        void OnDoBlink(bool bState, bool bFinal) {
            bool bLocState;
            if (bFinal)
                bLocState = FinalBlinkState;
            else
                bLocState = bState;
            if (m_bCurrentState != bLocState) {
                m_bCurrentState = bLocState;
                Fire_DoBlink(m_bCurrentState);
            }
        }
    }
}
