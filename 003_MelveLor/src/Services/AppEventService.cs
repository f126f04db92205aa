using System;
using MelveLor.Internals.Project;

namespace MelveLor.Services
{
	/// <summary>
	/// Für die UPS-Ereignisse.
	/// </summary>
	public class UPSEventArgs:EventArgs
	{
		//Attribut
		private UPSEventCodes m_c;
		
		internal UPSEventArgs(UPSEventCodes c)
		{
			m_c=c;
		}

		public UPSEventCodes UPSEvent
		{
			get{return m_c;}
		}
	}

	
	/// <summary>
	/// Stellt die Anwendungsereignisse der Betriebsspannung (UPS) bereit.
	/// </summary>
	public class AppEventService:IDisposable
	{
		/// <summary>
		/// Liefert die Events für Betriebsspannung UPS.
		/// </summary>
		public AppEventService()
		{
			// Subscribing to the shared container keeps this object alive until Dispose removes
			// the handler.
			SC.SysConti.UPSonBatteryPower+=new SystemsContainer.UPSonBatteryPowerHandler(On_UPSonBatteryPower);
		}

		//event wird mit FireUPSEvent(...) gefeuert.
		public event UPSEventHandler UPSEvent;

		/// <summary>
		/// Exec-Methode: feuert UPSEvents mit einem übergebenen Code
		/// </summary>
		/// <param name="code">Ein Wert von der entsprechende Enum</param>
		internal void FireUPSEvent(UPSEventCodes code)
		{
			try
			{

				if(UPSEvent!=null)
				{
					UPSEventArgs o=new UPSEventArgs(code);
					UPSEvent(this,o);
				}
			}
			catch(Exception)
			{
			}
		}

		#region Implementation of IDisposable
		private bool m_bIsDisposed=false;
		public void Dispose()
		{
			if(m_bIsDisposed)return;
			m_bIsDisposed=true;

			SC.SysConti.UPSonBatteryPower-=new SystemsContainer.UPSonBatteryPowerHandler(On_UPSonBatteryPower);
		}
		#endregion


		#region private Teil für Eventhandling
		private void On_UPSonBatteryPower()
		{
			// Guards against a call that arrives after Dispose has started removing the handler.
			if(m_bIsDisposed)
				return;
			FireUPSEvent(UPSEventCodes.OnBatteryPower);
		}
		#endregion
	}
}
