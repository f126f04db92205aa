/*
 * Starts and stops the data-access runtime held by DataAccessManager. Start first brings up each
 * channel's communicator and items, then the shared language, variable and tracking units, and
 * then the global Multiplexer. Stop reverses this: it halts the Multiplexer before the channels
 * and then releases them. EnterSaveState and the project-reader property complete the controller
 * interface.
 */
using System.Collections;

using MelveLor.Internals.Project;
using static MelveLor.Tools;

namespace MelveLor.Internals.DataAccess
{
	class SystemController : ISystemController
	{
	    internal SystemController()
		{
		}

		public int PriorityInStartOrder
		{
			get {return 1;}
		}

		public bool Start()
		{
			DataAccessManager dac = DAC.SysConti;                      
            bool bRet = true;
			
			dac.Runtime = true;
            dac.InitClientCertificaton();

			foreach (DataChannel dc in dac.Channels)
			{				
				// Groups and items are set up only when the communicator loaded. A failing channel
				// makes the result false, but the loop still starts the remaining channels.
				bool success = dc.LoadChannelCommunicator();

                if (success)
                    success = dc.InitGroupsAndItems();

                if (!success)
    				bRet = false;
			}

			dac.InitLanguageUnits();
			dac.InitVariableUnits();
            dac.InitItemTracking();

            Multiplexer.GlobalInstance.Run();

            MelveLor.Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Informational, "Project.Started");
            
            return bRet;
		}

		public bool Stop()
		{
			DataAccessManager dac = DAC.SysConti;
			System.Collections.ArrayList dcList = dac.Channels;
			// Starts false, so Stop reports true only when at least one channel's
			// StopCommunication returned true; with no channels it returns false.
			bool bRet = false;

			Multiplexer.GlobalInstance.Stop();

			foreach (DataChannel dc in dcList)
			{
				if (dc.StopCommunication())
					bRet = true;
			}
            
			// die Channels wieder freigeben und alles aus dem speicher loeschen
	        dac.RemoveAllChannels();
			dac.Runtime = false;

            MelveLor.Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Informational, "Project.Stopped");
			
            return bRet;
		}
        
        public bool EnterSaveState()
        {
            PowerFailureConfig pfc = SC.SysConti.SystemConfig.PowerFailure;

            // Any other runtime behavior leaves the data access untouched, and the method returns
            // true either way.
            if (pfc.RuntimeBehavior == PowerFailureRuntimeBehavior.Stop)
            {
                DataAccessManager dac = DAC.SysConti;
                dac.EnterSaveState();
            }

            return true;
        }

        public IProjectReader SystemProjectReader
        {
            get { return new ProjectReader(); }
        }

        /// <summary>
        /// Reset server DAC resources
        /// </summary>
        public bool ResetSystem()
        {
            return false;
        }
	}
}
