using System;
using System.Collections;
using System.Xml;
using MelveLor.Internals.XML;
using MelveLor.Internals.Project;
using Next_Generation_Driver;
using System.Collections.Generic;

namespace MelveLor.Internals.DataAccess
{
	// Hilfsklasse für das Ablegen von Variablen in Gruppen
	internal class DataItemGroup {

		// ctr
		internal DataItemGroup() {
		}

		internal DataItemGroup(string strName) {
			m_strName = strName;
		}

		/// <summary>
		/// The item is always stored, but only an item that is not defined internally and has a
		/// channel gets a zero counter for its channel name; channels seen before keep their count.
		/// </summary>
		internal void AddDataItem(DataItem item) {
			m_items.Add(item);
			if (!item.IsDefinedInternal) {
				if (item.Channel != null) {
					if (!m_ActiveCounter.ContainsKey(item.Channel.Name)) {
						m_ActiveCounter[item.Channel.Name] = 0;
					}
				}
			}
		}

		internal ArrayList DataItems {
			get { return m_items; }
		}

		// Handle, den der Server des Kanals für die Gruppe vergab
		internal int GetHandle(DataChannel channel) {
			int nHandle;
			m_handles.TryGetValue(channel, out nHandle);
			return nHandle;
		}

		internal void SetHandle(DataChannel channel, int nHandle) {
			m_handles[channel] = nHandle;
		}

		// Name der Gruppe
		private string m_strName = "";
		internal string Name {
			get { return m_strName; }
			set { m_strName = value; }
		}

		// Asynchrones Lesen aktivieren
		private bool m_bAsyncRead = true;
		internal bool AsyncRead {
			get { return m_bAsyncRead; }
			set { m_bAsyncRead = value; }
		}

		// Asynchrones Schreiben aktivieren
		private bool m_bAsyncWrite = false;
		internal bool AsyncWrite {
			get { return m_bAsyncWrite; }
			set { m_bAsyncWrite = value; }
		}

		// Art der Gruppenaktivierung
		private GroupActivationMode m_eActivationMode = GroupActivationMode.Automatic;
		internal GroupActivationMode ActivationMode {
			get { return m_eActivationMode; }
			set { m_eActivationMode = value; }
		}
		
		// Ausdruck zur Gruppenaktivierung
		private string m_strActivation = "";
		internal string Activation {
			get { return m_strActivation; }
			set { m_strActivation = value; }
		}

		// Deadband für asynch. Daten in %
		private double m_dftPercentDeadBand = 0.0;
		internal double PercentDeadBand {
			get { return m_dftPercentDeadBand; }
			set { m_dftPercentDeadBand = value; }
		}

		// Zeitzone für asynch. Daten
		private int m_nTimeBias = 0;
		internal int TimeBias {
			get { return m_nTimeBias; }
			set { m_nTimeBias = value; }
		}

		// aktiv?
		private bool m_bActive = false;
		/// <summary>
		/// In Automatic mode the result comes only from the channel counters, so the set value is
		/// ignored; in the other modes it is the stored flag, which ReadGroupAttributes fills from
		/// "On".
		/// </summary>
		internal bool Active {
			get {				
				if (ActivationMode == GroupActivationMode.Automatic)  {
					int cnt = 0;
					foreach (int cntChannel in m_ActiveCounter.Values) {
						cnt += cntChannel;
					}
					return cnt > 0;
				}
				else { // AlwaysActive oder Expression. Rückgabe der gesetzten Aktiv-Variablen
					return m_bActive;
				}
			}
			set { m_bActive = value; }
		}

		// UpdateRate des gesamten Objekts
		private int m_nUpdateRate = 100;
		internal int UpdateRate {
			get { return m_nUpdateRate; }
			set { m_nUpdateRate = value; }
		}

		// Liste der Items in der Gruppe
		private ArrayList m_items = new ArrayList();

		// Zähler für aktive Variablen auf Kanalebene. 
		// Wird verwendet, um bei automatischer Aktivierung zu wissen, ob eine Gruppe immer noch von aktiven Variablen referenziert wird
		private Dictionary<string, int> m_ActiveCounter = new Dictionary<string,int>();

		// Handles der Server je Kanal
		Dictionary<DataChannel, int> m_handles = new Dictionary<DataChannel, int>();

		// flag, ob die Gruppe von der Sps unterstützt wird
		bool m_bValid = false;

		// Gruppenattribute auslesen
		internal bool ReadGroupAttributes(XmlTextReader reader) {
			try {
				// Each attribute falls back to its default when absent; note UpdateRate defaults
				// to 250 here, not the field's 100. Any exception makes the whole read return
				// false, with earlier fields already overwritten.
				m_eActivationMode = (GroupActivationMode)XMLTools.ReadIntAttribute(reader, "ActivationMode", 0);
				m_strActivation = XMLTools.ReadStringAttribute(reader, "Activation", "");
				m_bAsyncRead = XMLTools.ReadBoolAttribute(reader, "AsyncRead", true);
				m_bAsyncWrite = XMLTools.ReadBoolAttribute(reader, "AsyncWrite", false);
				m_dftPercentDeadBand = XMLTools.ReadDoubleAttribute(reader, "PercentDeadband", 0.0);
				m_nTimeBias = XMLTools.ReadIntAttribute(reader, "TimeBias", 0);
				m_nUpdateRate = XMLTools.ReadIntAttribute(reader, "UpdateRate", 250);
				m_bActive = XMLTools.ReadBoolAttribute(reader, "On", true);
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		internal bool Valid {
			get { return m_bValid;}
			set { m_bValid = value;}
		}

		/// <summary>
		/// Sum over all channel counters, e.g. channels A=2 and B=1 give 3.
		/// </summary>
		internal int ActiveItems {
			get {
				int cnt = 0;
				foreach (int cntChannel in m_ActiveCounter.Values) {
					cnt += cntChannel;
				}
				return cnt;
			}
		}

		// Aktivierung der Gruppe in Abhängigkeit der Variablen
		internal bool ActivateGroup(bool bActivate, DataItem itm) {
			if (ActivationMode == GroupActivationMode.Automatic) return false;
			if (!Valid) return false;

			return DAC.SysConti.SetGroupActive(this, bActivate);
		}

		// Automatische Gruppenaktivierung in Abhängigkeit von der Variable und ihrem Kanal
		private bool ActivateAutomaticGroup(DataChannel channel, bool bActivate) {
			if (!Valid) return false;

			bool bResult = DAC.SysConti.SetChannelGroupActive(channel, this, bActivate);
			return bResult;
		}

		// Aufgerufen, wenn eine Variable der Gruppe aktiv wird. Sorgt dafür, dass die Gruppe entsprechend aktiviert wird.
		internal bool IncreaseActiveItems(DataItem itm) {
			m_ActiveCounter[itm.Channel.Name]++;
			if (ActivationMode == GroupActivationMode.Automatic) {
				if (itm.Channel.IsDriver) {
					itm.Channel.AutoActivateVariable(itm, true);
					return true;
				}
				else { // erste aktive Variable des Kanals: Gruppe aktivieren
					if (m_ActiveCounter[itm.Channel.Name] == 1) {
						return this.ActivateAutomaticGroup(itm.Channel, true); }
					}
			}

			return true;
		}

		// Aufgerufen, wenn eine Variable inaktiv wird.
		internal bool DecreaseActiveItems(DataItem itm) {
			// A count below zero is rebuilt from all items that still need an active group, so the
			// counter reflects current demand instead of staying negative.
			m_ActiveCounter[itm.Channel.Name]--;
			// wenn wir ins Negative rutschen, dann müssen wir nochmal die Gruppe neu analysieren!
			// this could happen, if we activate an item, and the group changes the activation mode. Because we do not add to all the other counters, we get a neg. Counter!
			if (m_ActiveCounter[itm.Channel.Name] < 0) {
				foreach (string channelName in new List<string>(m_ActiveCounter.Keys)) {
					this.m_ActiveCounter[channelName] = 0;
				}
				foreach (DataItem dataItem in this.m_items) {
					if (dataItem.NeedsActiveGroup()) {
						m_ActiveCounter[dataItem.Channel.Name]++;
					}
				}				
			}
			
			if (ActivationMode == GroupActivationMode.Automatic) {
				if (itm.Channel.IsDriver) {
					itm.Channel.AutoActivateVariable(itm, false);
				}
				else {
					// Only the step down to zero switches the group off for this channel; driver
					// channels deactivate the single variable and fall through to return true.
					if (m_ActiveCounter[itm.Channel.Name] == 0) {
						return this.ActivateAutomaticGroup(itm.Channel, false); 
					}

					return true;
				}
			}
			
			return true;
		}
		// Werte schreiben
		internal bool WriteStruct(DataItem item, IWriteMember[] valueList) {
			// Internal items report success without touching a channel; struct and plain writes
			// are kept apart and the wrong kind returns false.
			if (item.WorksInternal) return true;
			if (!item.IsStructure) return false; // falscher Funktionsaufruf
			return item.Channel.WriteStruct(GetHandle(item.Channel), item.ServerHandle, valueList);
		}

		internal bool WriteValue(DataItem item, ItemAssignment assignment, object objValue) {
			if (item.WorksInternal) return true;
			if (item.IsStructure) return false; // falscher Funktionsaufruf
			return item.Channel.WriteValue(GetHandle(item.Channel), item.ServerHandle, assignment, objValue);
		}

		internal bool ReadValue(DataItem item, ItemAssignment assignement, bool bFromDevice, out object objValue, out DateTime dtTime, out MelveLor.DataAccess.OPCQuality quality) {
			// Internal or write-only items yield no value, the current time and quality 0, and
			// return false.
			if (item.WorksInternal || (item.Access == OPCAccessRight.Write))  {
				objValue = null;
				dtTime = TimeTools.Now;
				quality = new MelveLor.DataAccess.OPCQuality(0);
				return false;
			}
			bool success = false;
			if (item.IsStructure) {
				success = item.Channel.ReadStruct(item, GetHandle(item.Channel), assignement, bFromDevice, out objValue, out dtTime, out quality);
			}
			else {
				success = item.Channel.ReadValue(GetHandle(item.Channel), item.ServerHandle, assignement, bFromDevice, out objValue, out dtTime, out quality);
				// Only plain values are passed to the item after a successful read; structures are
				// returned without it.
				if (success) item.OnDataFromDriver(assignement, objValue, quality, dtTime);
			}

			return success;
		}
	}
}
