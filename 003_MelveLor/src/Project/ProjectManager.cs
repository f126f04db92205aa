using System;
using System.Xml;
using System.Windows.Forms;
using MelveLor.Internals.Project;
using MelveLor.Internals;

namespace MelveLor.Project
{
    /// <summary>
    /// Das Projektmanager-Objekt, in dem es eine Nachbarrichtung je nach seinem Status Interner Zustand sowie Externe Zustand. Es ist eine Mischung aus Fassade und Mediator
    /// das stellt die Kommunikation mit der Außenwelt und die Zusammenarbeit zwischen einzelnen Systemen.
    /// </summary>
    /// <table>
    ///   <tr>
    ///     <th>Zustands-Objekt</th>
    ///     <th>Handlungen</th>
    ///  </tr>
    ///
    ///  <tr>
    ///     <th>Interner Zustand</th>
    ///     <th>Schnittstelle (Aktion)</th>
    ///     <th>Ereignis/Attribut</th>
    ///  </tr>
    ///
    ///  <tr>
    ///    <td>NextIsInit</td>
    ///    <td>LoadProjectAndSystems</td>
    ///    <td colspan="2">Startsystem, .vwn lesen</td>
    ///  </tr>
    ///
    ///  <tr>
    ///    <td>NextIsStartHighPrioritySystems</td> 
    ///    <td>CheckLicense</td> 
    ///    <td colspan="2">holen vom Licensemanger - oder Lizensdatei überprüfen.</td> 
    ///  </tr> 
    ///  <tr> 
    ///    <td>NextIsStartLowPrioritySystems</td> 
    ///    <td>StartHighPrioritySystems</td> 
    ///    <td colspan="2">Kommunikation mit OPC-Server.</td> 
    ///  </tr> 
    ///  <tr> 
    ///    <td>NextIsInitReady</td> 
    ///    <td>StartLowPrioritySystems</td> 
    ///    <td colspan="2">Kommunikation mit der Benutzer.</td> 
    ///  </tr> 
    ///  <tr> 
    ///    <td>NextIsInitReady</td> 
    ///    <td colspan="2">InitReady</td> 
    ///    <td>Anfahrt fertig, die Runtim Anzeigestarten usw.</td> 
    ///  </tr> 
    ///  <tr> 
    ///    <td>NextIsShutdown</td> 
    ///    <td>ShutDownSystems</td> 
    ///    <td colspan="2">Runtime wird verlassen.</td> 
    ///  </tr> 
    ///  <tr> 
    ///    <td>NextIsFinalShutdown</td> 
    ///    <td>FinalShutdown</td> 
    ///    <td colspan="2">letzte Ressourcenfreigabe. Shutdown Windows.</td> 
    ///  </tr> 
    ///</table>
    public class ProjectManager: IProjectManager
	{
		private static ProjectManager m_prj = null;
		private ProjectFile m_prjFile = null;
		private System.Windows.Forms.Timer m_timer = null;

		private enum MachineState
		{
			VeryBusy,
			NextIsNothing,
			NextIsInit,
			NextIsStartHighPrioritySystems,
			NextIsStartLowPrioritySystems,
			NextIsInitReady,
			NextIsShutdown,
			NextIsFinalShutdown,
			NextIsQuit
		};

        /// <summary>
        /// Verwaltung der verschiedenen Systemstatuszustände und Zwangswechsel bzw. Nutzung der zugehörigen Systemfunktionen.
        /// </summary>
        /// <param name="sender">Übergaberumpeln bzw. Status... wird hier nicht weiter behandelt.</param>
        /// <param name="e">Übergaberumpel bzw. Status... wird hier nicht weiter behandelt.</param>
		private void m_timer_Tick(object sender, EventArgs e)
		{
			// Each tick runs at most one step; setting VeryBusy first means a tick that arrives
			// while a step is still running falls into the empty VeryBusy case instead of starting
			// the step again.
			string strMessage;
			switch (m_eState)
			{
				case MachineState.VeryBusy:
					break;
				// Any failed step goes to NextIsNothing, and that state is handled by the default
				// branch: error report, ShutDownSystems and InitReady(false).
				case MachineState.NextIsInit:
					m_eState = MachineState.VeryBusy;
					if(LoadProjectAndSystems(m_strProjectToLoad))
						m_eState = MachineState.NextIsStartHighPrioritySystems;
					else
						m_eState = MachineState.NextIsNothing;
					break;
				// A failed licence check stops the timer and reports InitReady(false) directly,
				// without ShutDownSystems; no systems have been started at this point.
				case MachineState.NextIsStartHighPrioritySystems:
					m_eState = MachineState.VeryBusy;
					if(!CheckLicense())
					{
						StopStateMachine();
						Fire_InitReady(false);
					}
					else
					{
						if (StartHighPrioritySystems())
							m_eState = MachineState.NextIsStartLowPrioritySystems;
						else
							m_eState = MachineState.NextIsNothing;
					}
					break;
				case MachineState.NextIsStartLowPrioritySystems:
					m_eState = MachineState.VeryBusy;
					if(StartLowPrioritySystems())
					{
						// Communication starts only after every low-priority system is up, and the
						// item sinks then fire their events once.
						Internals.DataAccess.DAC.SysConti.ActivatePermanentGroups();
						Internals.DataAccess.DAC.SysConti.StartCommunication();
						Internals.DataAccess.CStateItemSink.GlobalInstance.FireEvents();
						Internals.DataAccess.CValueItemSink.GlobalInstance.FireEvents();
						// Countdown in ticks, not in seconds. It is StartDelay * 5 ticks at the
						// 200 ms interval set by RunProject, so StartDelay 1 gives 5 ticks, about
						// one second, and 3 gives 15 ticks.
						m_nSecondsToInitReady = m_nStartDelay * 5;
						m_eState = MachineState.NextIsInitReady; 
					}
					else
						m_eState = MachineState.NextIsNothing;
					break;
				case MachineState.NextIsInitReady:
					// The timer is stopped before any dialog is shown, so a modal MessageBox
					// cannot let further ticks run this state again.
					if(--m_nSecondsToInitReady <= 0)
					{
						StopStateMachine();
						if(Tools.EventLog.ReportErrors)
						{
							strMessage = Internals.LanguageSwitching.LSC.SysConti.GetSystemText("Project.ErrorsWhileProjectStartup");
							if(DialogResult.Yes == MessageBox.Show(strMessage, SC.SysConti.SystemConfig.ProjectName, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1))
							{
								Diagnostics.ApplicationEventLog.Show();
							}
						}
						// TASK #1 der QS-Pflichtenheft nach Wechsel zu 6.3 (DisableWindowsKey)
						if (this.DisableWindowsKeys)
							this.DisableWindowsKeys = true;
						Fire_InitReady(true);
					}
					break;
				// The shutdown steps run on two ticks: subsystems are stopped on this tick and the
				// final release on the next, so PreProjectShutdown handlers run before anything is
				// torn down.
				case MachineState.NextIsShutdown:
					m_eState = MachineState.VeryBusy;
					SysLogFile.Log("\r\n- - - - - - - - - - - - - - - - - -");
					Tools.EventLog.Log(EventSource.Project, MelveLor.EventCategory.Informational, "Project.ShutdownRequest");
					Fire_PreProjectShutdown();
					ShutDownSystems();
					m_eState = MachineState.NextIsFinalShutdown;
					break;
				case MachineState.NextIsFinalShutdown:
					StopStateMachine();
					SysLogFile.Log("\r\n< < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < < <");
					FinalShutdown();
					break;
				default:
					StopStateMachine();
					// The event log is written only if the native DLL is present; without it, only
					// the dialog below reports the failure.
					if(MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.DllExists)
					{
                        Tools.EventLog.Log(EventSource.Project, MelveLor.EventCategory.Fatal, "Project.StartupFailed");
					}
					strMessage = Internals.LanguageSwitching.LSC.SysConti.GetSystemText("Project.ErrorsWhileProjectStartup");
					if(DialogResult.Yes == MessageBox.Show(strMessage, SC.SysConti.SystemConfig.ProjectName, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1))
					{
						Diagnostics.ApplicationEventLog.Show();
					}
					ShutDownSystems();
					Fire_InitReady(false);
					break;
				// NextIsQuit is handled after default but still matches exactly; case order in a
				// C# switch does not change which case is chosen.
				case MachineState.NextIsQuit:
					StopStateMachine();
					ShutDownSystems();
					Fire_InitReady(false);
					break;
			}
		}
        /// <summary>
        /// Öffentliche Methode zum Ausführen des Projektobjektes. Startet die Zustandsmaschine zum Laden des Projektes.
        /// </summary>
        /// <param name="projectName">Projektname aus der .vwn Datei</param>
        /// <returns>bool - Ja/Nein - Rückmeldung zum Ausführen </returns>
		public bool RunProject(string projectName)
		{
			// Always returns true. Loading happens later on timer ticks, so a load failure is
			// reported through InitReady(false), not through this return value.
			m_strProjectToLoad = projectName;
			StartStateMachine(200, MachineState.NextIsInit);
			return true;
		}
		
        /// <summary>
        /// Überprüft die Lizenz des Programmes - wenn gültig oder nicht. 
        /// </summary>
        /// <returns>bool - ist die Lizenz gültig/ nicht gültig </returns>
		internal bool CheckLicense()
		{
			SystemsContainer prj = SC.SysConti;
			return prj.CheckLicense();
		}
		
        /// <summary>
        /// Initialisierungshilfsfunktion mit Auslösung der externen Systeme. 
        /// </summary> 
        /// <returns>bool - ist die Initialisierung erfolgt?</returns>
		internal bool StartHighPrioritySystems()
		{
			SystemsContainer prj = SC.SysConti;
			return prj.StartHighPrioritySystems();
		}
		
        /// <summary>
        /// iniitalisierungshilfsfunktion mit Auslösung der internen Systeme 
        /// </summary>
        /// <returns>bool - ist die Initialisierung erfolgt?</returns>
		internal bool StartLowPrioritySystems()
		{
			SystemsContainer prj = SC.SysConti;
			return prj.StartLowPrioritySystems();
		}
		
        /// <summary>
        /// Auslösen der DeInitialisierung - falls dies nicht bereits ausgelöst wurde. (2. Aufruf wird unterdrückt 
        /// </summary>
		private bool _ShutDown = false;
		internal void ShutDownSystems()
		{
			// The flag is never reset, so the systems are stopped at most once per ProjectManager,
			// even when both the error path and the shutdown path reach this method.
			if(_ShutDown) return;
			_ShutDown = true;
			SystemsContainer prj = SC.SysConti;
			SC.SysConti.LogProjectStop(SC.SysConti.SystemConfig.ProjectName);
			prj.StopSystems();
		}
        /// <summary>
        /// Final schließen/abschalten des Programms bzw. der Logischen Anwendung.
        /// </summary>
		internal void FinalShutdown()
		{
			// In Runtime windows shutdown
			if(m_bShutdownWindows)
				MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkShutdownWindows(m_bReboot ? 1 : 0, m_bForceShutdown ? 1 : 0);
			Fire_ProjectShutdownFinished();
		}
		
        /// <summary>
        /// Lesen der Projektdatei und dazugehörigen Systeme. 
        /// </summary>
        /// <param name="projectName">Projektname, Pfad und .vwn Dateiendung werden ermittelt)</param>
        /// <returns>bool - Ja/Nein Flag, kompletter Durchlauf der Aktion. Flag für Fehlererkennung/Ausgabe</returns>
		internal bool LoadProjectAndSystems(string projectName)
		{
			XmlTextReader xmlReader;
			SystemsContainer prj = SC.SysConti;
			// Without the native DLL nothing is loaded, and the state machine ends up in the
			// failure branch.
			if(!MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.DllExists)
			{
				return false;
			}
			/* Start: Projektdatei lesen */
			m_prjFile = new ProjectFile();
			if (m_prjFile.OpenProjectFile(projectName) == false)
				return false;
			// The licence information is read before the configuration, which the CheckLicense
			// step on a later tick relies on.
			prj.License.GetLicenseInfo();
			if (m_prjFile.GotoConfiguration() == false)
			{
				return false;
			}
			xmlReader = m_prjFile.Reader;
			if(prj.SystemConfig.ReadConfig(xmlReader) == false)
			{
				return false;
			}
			prj.SystemConfig.ReadRuntimeConfig();
			if(prj.CreateSystems() == false)
			{
				return false;
			}
			// Moves from the end of Configuration to the next node. Anything other than an element
			// there, for example a comment or end tag, makes the load fail.
			xmlReader.Read();
			if(xmlReader.NodeType != XmlNodeType.Element)
			{
				return false;
			}
			if(prj.LetSystemsReadProject(xmlReader) == false)
			{
				return false;
			}
			// Closed only on success; the failure returns above leave m_prjFile and its reader
			// open.
			m_prjFile.CloseProjectFile();
			m_prjFile = null;
			/* Ende: Projektdatei lesen */
			return true;
		}
		
		private MachineState m_eState = MachineState.NextIsNothing;
		private string m_strProjectToLoad = "";
		private int m_nSecondsToInitReady = 0;

		/// <summary>
		/// Start der Statemaschine
		/// </summary>
		private void StartStateMachine(int nInterval, MachineState eInit)
		{
			// The state is set before the timer is enabled, so the first tick always sees eInit.
			// Reusing an existing timer only changes the interval and the state.
			m_eState = eInit;
			if (m_timer == null)
			{
				m_timer = new System.Windows.Forms.Timer();
				m_timer.Interval = nInterval;
				m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
				m_timer.Enabled = true;
			}
			else
			{
				m_timer.Interval = nInterval;
				m_timer.Enabled = true;
			}
		}
		/// <summary>
		/// Stopp der Statemachine
		/// </summary>
		private void StopStateMachine()
		{
			m_eState = MachineState.VeryBusy;
			if (m_timer != null)
			{
				m_timer.Enabled = false;

				// Removing the handler with a new delegate instance works because delegate
				// equality compares target and method.
				m_timer.Tick -= new System.EventHandler(this.m_timer_Tick);
				m_timer.Dispose();
				m_timer = null;
			}
		}
        /// <summary>
        /// Die aktuelle Instanz des Projektmanagers.
        /// </summary>
		internal static ProjectManager TheProject
		{
			get { return m_prj; }
		}

		// *** für die externen Objekte ***/
		private bool m_bIsInShutdown = false;
		internal bool	IsInShutdown{get{return m_bIsInShutdown;} set{m_bIsInShutdown = value;}}
		
		
        /// <summary>
        /// Kontruktor des Projektobjektes setzt es eindeutig
        /// </summary>
        public ProjectManager()
		{
			// The last constructed instance replaces TheProject; earlier instances are no longer
			// reachable through it.
			m_prj			= this;
		}
        /// <summary>
        /// Beenden der logischen Anwendung über die Zustandsmaschine.
        /// </summary>
		public void ShutdownProject()
		{
			// Repeated requests are ignored, so the shutdown sequence runs only once.
			if(IsInShutdown) return;
			IsInShutdown = true;
			m_strProjectToLoad = "";
			StartStateMachine(200, MachineState.NextIsShutdown);
		}
		private int m_nStartDelay = 1;
		public int StartDelay
		{
			get{return m_nStartDelay;}
			// Values below 1 are ignored, which keeps the InitReady countdown at least 5 ticks.
			set{if(value >= 1) m_nStartDelay = value;}
		}
		
		private bool m_bKeysDisabled = false;
		public bool DisableWindowsKeys
		{
			get{return m_bKeysDisabled;}
			set
			{
				m_bKeysDisabled = value;
				// The flag is always stored, but the native key lock is changed only while the
				// runtime is active.
				if(Internals.DataAccess.DAC.SysConti.Runtime)
					MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkDisableWindowsKeys(m_bKeysDisabled ? 1 : 0);
			}
		}
		
		private bool m_bShutdownWindows = false;
		private bool m_bReboot = false;
		private bool m_bForceShutdown = false;
		public void ShutdownProjectAndWindows(bool reboot, bool forceShutdown)
		{
			// The Windows flags must be set before ShutdownProject. If a shutdown is already
			// running, ShutdownProject returns at once, but FinalShutdown still reads the new
			// flags.
			m_bShutdownWindows = true;
			m_bReboot = reboot;
			m_bForceShutdown = forceShutdown;
			Tools.EventLog.Log(EventSource.Project, MelveLor.EventCategory.Informational, "Project.ShutdownWin", m_bReboot, m_bForceShutdown);
			ShutdownProject();
		}

		#region event InitReady
		event InitReadyHandler m_initReady;
		public event InitReadyHandler InitReady
		{
			add { m_initReady += value; }
			remove { m_initReady -= value; }
		}
		
		private void Fire_InitReady(bool bSuccess)
		{
			// With no subscriber, nothing is logged: no InitReady log entry and no LogProjectStart
			// call.
			if(m_initReady == null) return;
			try
			{
                Tools.EventLog.Log(EventSource.Project, MelveLor.EventCategory.Informational, bSuccess ? "Project.SucceededInitReady" : "Project.FailedInitReady");
				ProjectManagerEventArgs e = new ProjectManagerEventArgs(bSuccess);
				if(bSuccess) SysLogFile.Log("\r\n+ + + + + + + + + + + + + + + + + +\r\n");
				// System errors are produced from this point on, even if a handler throws below.
				Tools.EventLog.GenerateSystemErrors = true;
				m_initReady(this, e);
				SC.SysConti.LogProjectStart(SC.SysConti.SystemConfig.ProjectName, bSuccess);
			}
			catch(Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Project, MelveLor.EventCategory.Error, "Project.Exception", exc, string.Format("ProjectManager.Fire_InitReady({0})", bSuccess), exc.Message);
				// A throwing handler causes the start to be recorded as failed, even when bSuccess
				// was true.
				SC.SysConti.LogProjectStart(SC.SysConti.SystemConfig.ProjectName, false);
			}
		}
		#endregion

		#region event PreProjectShutdown
		event PreShutdownHandler m_preProjectShutdown;
		public event PreShutdownHandler PreProjectShutdown
		{
			add { m_preProjectShutdown += value; }
			remove { m_preProjectShutdown -= value; }
		}
		
		private void Fire_PreProjectShutdown()
		{
			if(m_preProjectShutdown == null) return;
			try
			{
				// Exceptions from handlers are discarded so that shutdown always goes on.
				m_preProjectShutdown(this, EventArgs.Empty);
			}
			catch
			{
			}
		}
		#endregion

		#region event ProjectShutdownFinished
		event ProjectShutdownFinishedHandler m_projectShutdownFinished;
		public event ProjectShutdownFinishedHandler ProjectShutdownFinished
		{
			add { m_projectShutdownFinished += value; }
			remove { m_projectShutdownFinished -= value; }
		}
		
		private void Fire_ProjectShutdownFinished()
		{
			if(m_projectShutdownFinished == null) return;
			try
			{
                // Exceptions are discarded; this is the last step of the shutdown.
                m_projectShutdownFinished(this, EventArgs.Empty);
			}
			catch
			{
			}
		}

		// TestProjektpfad
		private static string m_strTestProjectDir;
		internal static string TestProjectDir { get { return m_strTestProjectDir; } set { m_strTestProjectDir = value; } }
		
		#endregion
	}
}
