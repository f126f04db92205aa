/*
 * Builds one node of an alarm group tree from XML, creating its child groups and alarm definitions
 * recursively, and then drives that tree at run time. After construction, Connect registers the
 * group's off and acknowledge items and those of everything below it. Item changes arrive in
 * OnInternalStateChange, which acknowledges or disables the whole subtree. State bits and the
 * highest-priority alarm are pushed from a group up its parent chain and written to the configured
 * state and priority items. Disable keeps two flags, so a direct disable and one inherited from an
 * ancestor are lifted independently.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

using MelveLor.Alarm;
using MelveLor.DataAccess;
using MelveLor.Internals;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Project;
using MelveLor.Internals.Services;
using static MelveLor.Tools;
using MelveLor.Internals.XML;
using MelveLor.Internals.Logbook;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Each instance is a tree node, with its parent in m_GrpDef and children in m_SubGroups, and
	/// it owns the alarm definitions declared under it; every definition it creates is also
	/// registered with the global alarm system.
	/// </summary>
	internal class CAlarmGroupDefinition : IStoredText
	{
		private string m_strName;
		private string m_strGroupTree;
		private string m_strText;
		private string m_strTextID;

		private Image m_Icon = null;
		private string m_strHelpID;
		private string m_strOffItem;
		private short m_sOffBit;
		private string m_strStateItem;
		private short m_sStateBit;
		private StateBitModes m_StateBitMode;
		private string m_strAckItem;
		private short m_sAckBit;
		private string m_strPrioItem;

		/// <summary>
		/// Parent group, null for a root. The parent's ReadSubGroups sets it after construction,
		/// and the upward refresh walks follow it.
		/// </summary>
		private CAlarmGroupDefinition m_GrpDef;
		private LanguageSwitchingManager m_LanguageSwitch;

		private ArrayList m_SubGroups;
		private ArrayList m_AlarmDefs;

		/// <summary>
		/// Last computed OR of the children's state bits. StateBits exposes only its low three
		/// bits, and RefreshState compares against it to decide whether to write the state item.
		/// </summary>
		private uint m_uiState4Item = 0;
		/// <summary>
		/// Starts at 0, so before any rescan only an activation with priority 0 or more can take
		/// over. A rescan that finds nothing active leaves -1.
		/// </summary>
		private int m_nHighestPriority;
		private CAlarmDefinition m_HighestAlarm;

		/// <summary>
		/// Handles returned by the kernel connection. 0 means not registered, and
		/// OnInternalStateChange matches incoming handles against these two.
		/// </summary>
		private long m_lAckHandle;
		private long m_lOffHandle;
		private CAlarmSystem m_AlarmSystem;
		private CStateItemSink m_KernelConnection;
		private AppServiceSingleton m_AppService;

		private int m_nHash = 0;

		/// <summary>
		/// m_bSubDisabled holds a disable that came from an ancestor, and m_bDisabled one set
		/// directly on this group; the group counts as disabled while either is set.
		/// </summary>
		private bool m_bSubDisabled;
		private bool m_bDisabled;

		internal CAlarmGroupDefinition(string strGroupTree, XmlTextReader xmlReader, Hashtable ClassDefs, Hashtable TypeDefs)
		{
			this.m_AlarmDefs = new ArrayList();
			this.m_SubGroups = new ArrayList();

			this.m_LanguageSwitch = LSC.SysConti;

			try
			{
				string strProjectPath = SC.SysConti.SystemConfig.ProjectPath;
				this.m_strName = XMLTools.ReadStringAttribute(xmlReader, "Name", "");
				// Example: parent tree "Plant" and name "Pump" give "Plant.Pump", which makes the
				// text ID "@Plant.Pump". A root with an empty prefix gives just "Pump".
				this.m_strGroupTree = ((string.IsNullOrEmpty(strGroupTree) == false) ? strGroupTree + "." + this.m_strName : this.m_strName);
				this.m_strTextID = string.Format("@{0}", this.m_strGroupTree);
				this.m_strHelpID = XMLTools.ReadStringAttribute(xmlReader, "HlpID", "");
				this.m_strOffItem = XMLTools.ReadStringAttribute(xmlReader, "ItmOff", "");
				this.m_sOffBit = (short) XMLTools.ReadShortAttribute(xmlReader, "ItmOffB", (short) 0);
				this.m_strStateItem = XMLTools.ReadStringAttribute(xmlReader, "ItmSt", "");
				// The state bit offset is read only when a state item is named; otherwise it stays
				// 0.
				if (!(this.m_strStateItem == null || this.m_strStateItem.Length == 0))
					this.m_sStateBit = (short) XMLTools.ReadShortAttribute(xmlReader, "ItmStB", (short) 0);
				this.m_strAckItem = XMLTools.ReadStringAttribute(xmlReader, "ItmAck", "");
				this.m_sAckBit = (short) XMLTools.ReadShortAttribute(xmlReader, "ItmAckB", (short) 0);
				this.m_strPrioItem = XMLTools.ReadStringAttribute(xmlReader, "ItmPrio", "");

				this.m_StateBitMode = (StateBitModes) XMLTools.ReadIntAttribute(xmlReader, "StateBitMode", 0);

				this.m_KernelConnection = CStateItemSink.GlobalInstance;
				this.m_AlarmSystem = CAlarmSystem.GlobalInstance;
				this.m_AppService = AppServiceSingleton.GetService();
				// Registration happens before the children are parsed, so a parent is in the
				// finder before its subgroups. It also stays there if parsing throws later.
				this.m_AlarmSystem.InsertInGroupFinder(this.m_strGroupTree, this);
				m_nHash = MyHash.HashOfString(this.m_strGroupTree);

				if (!xmlReader.IsEmptyElement)
				{
					int nDepth = xmlReader.Depth;

					// The depth check stops at the element that closes this group, so the caller's
					// loop continues with the siblings.
					while (xmlReader.Read() && xmlReader.Depth > nDepth)
					{
						if (xmlReader.Name == "Group" && xmlReader.NodeType == XmlNodeType.EndElement)
							return;

						if (xmlReader.Name == "Groups")
						{
							this.ReadSubGroups(xmlReader, ClassDefs, TypeDefs);
						}
						else if (xmlReader.Name == "Alarms")
						{
							this.ReadAlarms(xmlReader, ClassDefs, TypeDefs);
						}
					}
				}
			}
			catch (Exception e)
			{
				// An exception ends parsing of this group. Children read so far stay attached, and
				// the error is logged with the group path.
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Fatal, "Alarm.GroupException", e,
					this.m_strGroupTree, e.Message);
			}
		}

		internal int NameHash
		{
			get { return this.m_nHash; }
		}

		public string Name
		{
			get { return this.m_strName; }
		}

		internal string GroupTree
		{
			get { return this.m_strGroupTree; }
		}

		/// <summary>
		/// Null until LanguageChanged has run once.
		/// </summary>
		public string Text
		{
			get { return this.m_strText; }
		}

		internal string TextID
		{
			get { return this.m_strTextID; }
		}

		/// <summary>
		/// Returns the text ID, not the translated text; the language switch resolves it.
		/// </summary>
		public string LocalizableText
		{
			get { return this.m_strTextID; }
		}

		internal Image Icon
		{
			get { return this.m_Icon; }
		}

		internal string HelpID
		{
			get { return this.m_strHelpID; }
		}

		internal string OffItem
		{
			get { return this.m_strOffItem; }
		}

		internal short OffItemBit
		{
			get { return this.m_sOffBit; }
		}

		internal string StateItem
		{
			get { return this.m_strStateItem; }
		}

		internal short StateItemBit
		{
			get { return this.m_sStateBit; }
		}

		internal StateBitModes StateBitMode
		{
			get { return this.m_StateBitMode; }
		}

		internal string AcknowledgeItem
		{
			get { return this.m_strAckItem; }
		}

		internal short AcknowledgeItemBit
		{
			get { return this.m_sAckBit; }
		}


		internal string PriorityItem
		{
			get { return this.m_strPrioItem; }
		}

		internal bool Disabled
		{
			get { return (this.m_bDisabled || this.m_bSubDisabled); }
			// Setting the property goes through Disable as a direct (depth 0) change, so the flag
			// held by an ancestor is untouched.
			set { this.Disable(value, 0); }
		}


		internal CAlarmGroupDefinition GrpDef
		{
			get { return this.m_GrpDef; }
			set { this.m_GrpDef = value; }
		}

		internal ArrayList SubGroups
		{
			get { return this.m_SubGroups; }
		}

		internal InternalStateBits StateBits
		{
			// Example: a state word of 0b1101 yields 0b101.
			get { return (InternalStateBits) (int) (this.m_uiState4Item & 7U); }
		}

		internal CAlarmDefinition HighestAlarm
		{
			get { return this.m_HighestAlarm; }
		}

		/// <summary>
		/// Group children with On="false" are skipped together with their whole subtree. Each other
		/// Group element becomes a child whose constructor consumes its own XML subtree, using this
		/// group's path as prefix.
		/// </summary>
		private void ReadSubGroups(XmlTextReader xmlReader, Hashtable ClassDefs, Hashtable TypeDefs)
		{

			// An empty element with no attributes has no children to read.
			if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes)
				return;
			int nDepth = xmlReader.Depth;


			while (xmlReader.Read() && xmlReader.Depth > nDepth)
			{
				if (xmlReader.Name == "Groups" && xmlReader.NodeType == XmlNodeType.EndElement)
					break;

				if (xmlReader.Name == "Group" && xmlReader.HasAttributes)
				{
					if (!(XMLTools.ReadBoolAttribute(xmlReader, "On", true)))
					{
						// XML-Baum ignorieren
						XMLTools.SkipXMLTree(xmlReader);
					}
					else
					{
						CAlarmGroupDefinition GrpDef = new CAlarmGroupDefinition(this.m_strGroupTree, xmlReader,
						                                                         ClassDefs, TypeDefs);
						// The parent link is set after construction, so during the child's own
						// constructor GrpDef is still null.
						GrpDef.GrpDef = this;
						this.m_SubGroups.Add(GrpDef);
					}
				}
			}
		}

		/// <summary>
		/// Bit alarms are parsed by CAlarmDefinition straight from the reader; Bit is also the
		/// default when AType is missing or not recognised. Numeric and BitBlock alarms expand into
		/// one definition per value of the named type, combining alarm-level and type-level
		/// settings through GetParamByMode and GetTextByMode.
		/// </summary>
		internal void ReadAlarms(XmlTextReader xmlReader, Hashtable ClassDefs, Hashtable TypeDefs)
		{
			if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes)
				return;
			int nDepth = xmlReader.Depth;

			while (xmlReader.Read() && xmlReader.Depth > nDepth)
			{
				if (xmlReader.Name == "Alarms" && xmlReader.NodeType == XmlNodeType.EndElement)
					break;

				if (xmlReader.Name == "Alarm" && xmlReader.HasAttributes)
				{
					string strOn = xmlReader.GetAttribute("On");
					// An On attribute of 0 skips the alarm, and a missing attribute keeps it.
					if (!(strOn == null) && Convert.ToInt16(strOn) == 0)
					{
						continue;
					}


					AlarmTypes AType = AlarmTypes.Bit;
					string strAType = XMLTools.ReadStringAttribute(xmlReader, "AType", "Bit");
					// The comparison ignores case, so "Numeric" and "BITBLOCK" match too.
					if (strAType.ToLower() == "numeric")
						AType = AlarmTypes.Numerical;
					else if (strAType.ToLower() == "bitblock")
						AType = AlarmTypes.BitBlock;

					if (AType == AlarmTypes.Numerical || AType == AlarmTypes.BitBlock)
					{
						string strName = XMLTools.ReadStringAttribute(xmlReader, "Name", "");
						string strTypeName = XMLTools.ReadStringAttribute(xmlReader, "TypeName", "");
						// An unknown type name logs an error and produces no definitions for this
						// alarm.
						if (!(TypeDefs.ContainsKey(strTypeName)))
						{
							EventLog.Log(EventSource.Alarm, EventCategory.Error, "Alarm.UnknownAlarmType", strTypeName, this.Name, strName);
						}
						else
						{
							CAlarmTypeDefinition TypeDef = (CAlarmTypeDefinition)TypeDefs[strTypeName];
							try
							{
								// All expanded definitions share this alarm ID, e.g.
								// "@Plant.Pump.Level". Each gets its own name, such as
								// "Level#High", and the text ID "@TypeName.ValueName".
								string strAlarmID = string.Format("@{0}.{1}", this.m_strGroupTree, strName);
								int nPrio = XMLTools.ReadIntAttribute(xmlReader, "Prio", 0);
								string strEvent = XMLTools.ReadStringAttribute(xmlReader, "ItmEvt", "");
								string strState = XMLTools.ReadStringAttribute(xmlReader, "ItmSt", "");
								string strAck = XMLTools.ReadStringAttribute(xmlReader, "ItmAck", "");
								string str1 = XMLTools.ReadStringAttribute(xmlReader, "P1", "");
								int n2 = XMLTools.ReadIntAttribute(xmlReader, "P2", 0);
								foreach (CAlarmTypeValueDefinition ValueDef in TypeDef.Values)
								{
									CAlarmDefinition AlarmDef = new CAlarmDefinition(AType,
									                                                 strName + "#" + ValueDef.Name,
									                                                 ValueDef.Class, TypeDef.TextMode,
									                                                 strAlarmID,
									                                                 string.Format("@{0}.{1}",
									                                                               TypeDef.Name,
									                                                               ValueDef.Name),
									                                                 GetParamByMode(nPrio,
									                                                                ValueDef.Priority,
									                                                                TypeDef.PriorityMode),
									                                                 strEvent,
									                                                 ValueDef.Value,
									                                                 (short) ValueDef.BitNo,
									                                                 ValueDef.LowActive,
									                                                 GetTextByMode(str1,
									                                                               ValueDef.Param1,
									                                                               TypeDef.Param1Mode),
									                                                 GetParamByMode(n2,
									                                                                ValueDef.Param2,
									                                                                TypeDef.Param2Mode),
									                                                 GetTextByMode(strState,
									                                                               ValueDef.StateVar,
									                                                               TypeDef.StateVarMode),
									                                                 (short) ValueDef.StateBitNo,
									                                                 GetTextByMode(strAck,
									                                                               ValueDef.AckVar,
									                                                               TypeDef.AckVarMode),
									                                                 (short) ValueDef.AckBitNo,
									                                                 TypeDef.ResetMode,
									                                                 this.m_strGroupTree);
									// A class not found in ClassDefs leaves ClsDef unset instead
									// of failing.
									if (ClassDefs.ContainsKey(AlarmDef.Class))
										AlarmDef.ClsDef = (CAlarmClassDefinition)ClassDefs[AlarmDef.Class];
									AlarmDef.GrpDef = this;
									this.m_AlarmDefs.Add(AlarmDef);
									this.m_AlarmSystem.AddAlarmDef(AlarmDef);
								}
							}
							catch (Exception e)
							{
								// The exception stops expansion for this alarm only. Definitions
								// already added for earlier values stay registered.
								EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Fatal, "Alarm.ReaderException", e,
									this.m_strGroupTree, strName, e.Message);
							}
						}
					}
					else
					{
						CAlarmDefinition AlarmDef = new CAlarmDefinition(xmlReader, this.m_strGroupTree);
						if (ClassDefs.ContainsKey(AlarmDef.Class))
							AlarmDef.ClsDef = (CAlarmClassDefinition)ClassDefs[AlarmDef.Class];
						AlarmDef.GrpDef = this;
						this.m_AlarmDefs.Add(AlarmDef);
						this.m_AlarmSystem.AddAlarmDef(AlarmDef);
					}
				}
			}
		}

		/// <summary>
		/// Example with nA 5 and nT 3: AlarmOnly gives 5, TypeOnly gives 3 and AddAlarmAndType
		/// gives 8. Any other mode falls back to the alarm value, 5.
		/// </summary>
		internal int GetParamByMode(int nA, int nT, ParamMode pM)
		{
			switch (pM)
			{
				case ParamMode.AlarmOnly:
					return nA;
				case ParamMode.TypeOnly:
					return nT;
				case ParamMode.AddAlarmAndType:
					return nA + nT;
				default:
					return nA;
			}
		}

		internal string GetTextByMode(string strA, string strT, TextMode tM)
		{
			switch (tM)
			{
				case TextMode.Alarm:
					return strA.Replace("@J@", strT);
				case TextMode.Type:
					return strT.Replace("@J@", strA);
				default:
					return strA;
			}
		}

		/// <summary>
		/// Alarms added here are flagged UserAlarm. The duplicate check matches only other user
		/// alarms with the same AlarmID, so an XML-defined alarm with that ID does not block the
		/// add.
		/// </summary>
		internal void AddAlarm(CAlarmDefinition AlarmDef)
		{
			// Prüfen, ob er nicht bereits vorhanden ist
			foreach (CAlarmDefinition a in this.m_AlarmDefs)
			{
				if (a.AlarmID == AlarmDef.AlarmID && a.UserAlarm)
					return;
			}

			AlarmDef.UserAlarm = true;
			this.m_AlarmDefs.Add(AlarmDef);
			this.m_AlarmSystem.AddAlarmDef(AlarmDef);
		}
		/// <summary>
		/// Removes the alarm from both this group's list and the alarm system, mirroring AddAlarm.
		/// </summary>
		internal void RemoveAlarm(CAlarmDefinition AlarmDef)
		{
			this.m_AlarmDefs.Remove(AlarmDef);
			this.m_AlarmSystem.RemoveAlarmDef(AlarmDef);
		}

		/// <summary>
		/// A linear scan returns the first alarm whose NameHash matches, so equal hashes of
		/// different names resolve to the earliest in list order. With no match, the out value is
		/// "Alarm?" and the result is false.
		/// </summary>
		internal bool FindAlarm(int nHash, out string strName)
		{
			foreach (CAlarmDefinition a in this.m_AlarmDefs)
			{
				if (a.NameHash == nHash)
				{
					strName = a.Name;
					return true;
				}
			}
			strName = "Alarm?";
			return false;
		}

		/// <summary>
		/// Registers the off and acknowledge items with OnInternalStateChange as the callback, then
		/// connects subgroups and alarms recursively. An unknown item returns handle 0, which is
		/// logged and stored; Disconnect and Disable treat 0 as not connected.
		/// </summary>
		internal void Connect()
		{
			int i = 0;

			long lHandle;

			if (!(this.m_strOffItem == null || this.m_strOffItem.Length == 0))
			{
				lHandle = this.m_KernelConnection.AddConnection(this.m_strOffItem, this,
				                                                OnInternalStateChange, ItemSource.Alarm);
				this.m_lOffHandle = lHandle;
				if (lHandle == 0L)
				{
					EventLog.Log(EventSource.Alarm, EventCategory.Error, "Alarm.UnknownInactiveVar", this.m_strOffItem,
					             this.m_strGroupTree);
				}
			}

			if (!(this.m_strAckItem == null || this.m_strAckItem.Length == 0))
			{
				lHandle = this.m_KernelConnection.AddConnection(this.m_strAckItem, this,
				                                                OnInternalStateChange, ItemSource.Alarm);
				this.m_lAckHandle = lHandle;
				if (lHandle == 0L)
				{
					EventLog.Log(EventSource.Alarm, EventCategory.Error, "Alarm.UnknownAckVar", this.m_strAckItem,
					             this.m_strGroupTree);
				}
			}

			for (i = 0; i < this.m_SubGroups.Count; i++)
				((CAlarmGroupDefinition)this.m_SubGroups[i]).Connect();

			for (i = 0; i < this.m_AlarmDefs.Count; i++)
				((CAlarmDefinition)this.m_AlarmDefs[i]).Connect();
		}

		/// <summary>
		/// Runs in the reverse order of Connect: alarms first, then subgroups, then this group's
		/// own handles.
		/// </summary>
		internal void Disconnect()
		{
			int i = 0;

			for (i = 0; i < this.m_AlarmDefs.Count; i++)
				((CAlarmDefinition)this.m_AlarmDefs[i]).Disconnect();

			for (i = 0; i < this.m_SubGroups.Count; i++)
				((CAlarmGroupDefinition)this.m_SubGroups[i]).Disconnect();

			if (this.m_lAckHandle != 0)
				this.m_KernelConnection.ReleaseConnection(this.m_lAckHandle, this, null);

			if (this.m_lOffHandle != 0)
				this.m_KernelConnection.ReleaseConnection(this.m_lOffHandle, this, null);
		}

		/// <summary>
		/// nDepth counts the levels walked upward, and the chain stops after ten levels.
		/// </summary>
		internal void RefreshState(int nDepth, bool bWriteThru)
		{
			if (nDepth >= 10)
				return;

			uint uiValue = 0;


			// A bit is set in the group if it is set in any direct subgroup or alarm.
			foreach (CAlarmGroupDefinition g in this.m_SubGroups)
				uiValue |= (uint) (int) (g.StateBits);

			foreach (CAlarmDefinition a in this.m_AlarmDefs)
				uiValue |= (uint) (int) (a.StateBits);

			// Full mode compares only the low three bits with the stored word, OnlyAck compares
			// the whole word, and bWriteThru forces the write. In a mode other than these two, the
			// stored word changes only on write-through.
			if (bWriteThru || ((this.StateBitMode == StateBitModes.Full) && ((this.m_uiState4Item & 7U) != uiValue))
			    || ((this.StateBitMode == StateBitModes.OnlyAck) && (this.m_uiState4Item != uiValue)))
			{
				this.m_uiState4Item = uiValue;

				// The item is read and modified in place, so bits outside the group's field keep
				// their values.
				if (!(this.m_strStateItem == null || this.m_strStateItem.Length == 0))
				{
					try
					{
						object item = this.m_AppService.GetItemValue(this.m_strStateItem, false);
						uint AsUInt;
						if (item != null)
						{
							if (SafeTypeConversion.ConvertFromAllIntToUInt32(item, out AsUInt))
							{
								if (this.StateBitMode == StateBitModes.Full)
								{
									unchecked
									{
										// Clears the three-bit field at m_sStateBit and writes the
										// state into it. Example with bit 4, item 0xFF and state
										// 2: 0xFF & ~0x70 gives 0x8F, then | 0x20 gives 0xAF.
										AsUInt = (uint) ((AsUInt & ~(7U << this.m_sStateBit)) |
										                 (this.m_uiState4Item << this.m_sStateBit));
									}
								}
								else
								{
									unchecked
									{
										// Any mode other than Full maps the state to one bit, set
										// if any child bit is set and cleared otherwise. Example
										// with bit 2, item 0x07 and state 0: the result is 0x03.
										if (this.m_uiState4Item != 0)
											AsUInt |= (uint) (1U << this.m_sStateBit);
										else
											AsUInt &= ~((uint) (1U << this.m_sStateBit));
									}
								}


								this.m_AppService.SetItemValue(this.m_strStateItem, AsUInt, ChangeSources.System);
							}
						}
					}
					catch
					{
					}
				}
			}

			// The parent is refreshed even when nothing changed here, so a write-through reaches
			// the whole chain.
			if (this.m_GrpDef != null)
				this.m_GrpDef.RefreshState(nDepth + 1, bWriteThru);
		}

      internal void RefreshHighestPriority(CAlarmDefinition HighAlarm, bool bActive, int nPriority, int nDeep)
      {
         if (nDeep >= 10)
            return;

         // On activation, an equal or higher priority replaces the cached alarm, so at equal
         // priority the newer activation wins. If the alarm is already cached or lower, the method
         // returns and skips both the priority item write and the parent walk.
         if (bActive)
         {
            // Alarm ak
            if (nPriority >= this.m_nHighestPriority && (object)this.m_HighestAlarm != (object)HighAlarm)
            {
               // gibt es einen höheren Alarm
               this.m_nHighestPriority = nPriority;
               this.m_HighestAlarm = HighAlarm;
            }
            else
            {
               return;
            }
         }
         else
         {
            // Alarm ab
            if ((object)this.m_HighestAlarm != (object)HighAlarm)
            {
               return;
            }
            else
            {
               // -> Suche neu
               DateTime highestTimeStamp = DateTime.MinValue;
               this.m_HighestAlarm = null;
               this.m_nHighestPriority = -1;
               foreach (CAlarmGroupDefinition g in this.m_SubGroups)
               {
                  // The rescan keeps a candidate if its priority is higher than the best so far,
                  // or equal to it with a strictly later activation time. Among the candidates of
                  // the highest priority, the newest one wins.
                  if ((object)g.HighestAlarm != null && (g.HighestAlarm.Priority > this.m_nHighestPriority ||
                      (g.HighestAlarm.Priority == this.m_nHighestPriority && g.HighestAlarm.ActivationTime > highestTimeStamp)))
                  {
                     this.m_HighestAlarm = g.HighestAlarm;
                     this.m_nHighestPriority = g.HighestAlarm.Priority;
                     highestTimeStamp = g.HighestAlarm.ActivationTime;
                  }
               }
               foreach (CAlarmDefinition d in this.m_AlarmDefs)
               {
                  if ((d.StateBits & InternalStateBits.Active) != 0 && (d.Priority > this.m_nHighestPriority ||
                      (d.Priority == this.m_nHighestPriority && d.ActivationTime > highestTimeStamp)))
                  {
                     this.m_HighestAlarm = d;
                     this.m_nHighestPriority = d.Priority;
                     highestTimeStamp = d.ActivationTime;
                  }
               }
            }
         }

         // Prio berechnet -> Priority-Item setzen
			if (!(this.m_strPrioItem == null || this.m_strPrioItem.Length == 0))
         {
            // Written on every change that reaches this point, including -1 when the rescan found
            // nothing active.
            this.m_AppService.SetItemValue(this.m_strPrioItem, m_nHighestPriority, ChangeSources.System);
         }            
         // The parent receives the original alarm and arguments and applies the same comparison;
         // on deactivation its rescan reads this group's fresh HighestAlarm.
         if (this.m_GrpDef != null)
            this.m_GrpDef.RefreshHighestPriority(HighAlarm, bActive, nPriority, nDeep + 1);
      }


      /// <summary>
      /// nDeep 0 is a direct call, from the property setter or the off item. Larger values come
      /// from an ancestor and set the inherited flag instead.
      /// </summary>
      private void Disable(bool bDisable, int nDeep)
      {
         if (nDeep >= 10)
            return;

			if (bDisable)
			{
				// A group that is already disabled, by itself or by a parent, is not disabled
				// again, and its children are not walked a second time. The new source is still
				// recorded.
				if (this.m_bDisabled || this.m_bSubDisabled)
				{
					// Example: a group is disabled directly and then its parent disables too. Only
					// m_bSubDisabled is set here, and the early return leaves the children as they
					// are.
					if (nDeep == 0)
						this.m_bDisabled = true;
					else
						this.m_bSubDisabled = true;
					return;
				}
			}
			else
			{
				if (nDeep == 0)
				{
					// A direct enable acts only if this group disabled itself and no parent still
					// holds it disabled. Otherwise only the own flag is cleared.
					if (this.m_bSubDisabled)
						this.m_bDisabled = false;
					if (this.m_bSubDisabled || !(this.m_bDisabled))
						return;
				}
				else
				{
					// An enable from a parent acts only if the parent's disable is set here and
					// the group's own disable is not. Otherwise only the parent's flag is cleared.
					if (this.m_bDisabled)
						this.m_bSubDisabled = false;
					// Continuing the example: when the parent re-enables, m_bDisabled is still
					// set, so only m_bSubDisabled clears. The group stays disabled until it is
					// enabled directly.
					if (!(this.m_bSubDisabled) || this.m_bDisabled)
						return;
				}
			}

			// Disabling releases the acknowledge item's connection, and enabling registers it
			// again and stores the new handle; both happen only when a handle is set. The off item
			// is left connected, so its change to 0 can still enable the group.
			if (this.m_lAckHandle != 0)
			{
				if (bDisable)
					this.m_KernelConnection.ReleaseConnection(this.m_lAckHandle, this, this.OnInternalStateChange);
				else
					this.m_lAckHandle = this.m_KernelConnection.AddConnection(this.m_strAckItem, this,
					                                                          this.OnInternalStateChange,
					                                                          ItemSource.Alarm);
			}

			foreach (CAlarmGroupDefinition g in this.m_SubGroups)
         {
            // Children get nDeep + 1, so they record the change in their inherited flag; the walk
            // stops after ten levels.
            g.Disable(bDisable, nDeep + 1);
			}
			foreach (CAlarmDefinition a in this.m_AlarmDefs)
			{
				a.Disabled = bDisable;
			}
			// The flag is set last, after the subgroups and alarms have been updated.
			if (nDeep == 0) 
				this.m_bDisabled = bDisable;
			else 
				this.m_bSubDisabled = bDisable;
		}

      

		/// <summary>
		/// Walks the subgroups depth-first, then acknowledges this group's own alarms through the
		/// alarm system with the same time stamp. nDeep bounds the recursion at ten levels.
		/// </summary>
		internal void Acknowledge(DateTime dTimeStamp, int nDeep)
		{
			if (nDeep >= 10)
				return;
			foreach (CAlarmGroupDefinition gd in this.m_SubGroups)
			{
				gd.Acknowledge(dTimeStamp, nDeep + 1);
			}

			foreach (CAlarmDefinition ad in this.m_AlarmDefs)
			{
				this.m_AlarmSystem.AcknowledgeAlarm(ad, dTimeStamp);
			}
		}

		/// <summary>
		/// Uses the same walk as Acknowledge, but reports each alarm as gone through
		/// AlarmChange(false, ...).
		/// </summary>
		internal void Clear(DateTime dTimeStamp, int nDeep)
		{
			if (nDeep >= 10)
				return;
			foreach (CAlarmGroupDefinition gd in this.m_SubGroups)
			{
				gd.Clear(dTimeStamp, nDeep + 1);
			}
			foreach (CAlarmDefinition ad in this.m_AlarmDefs)
			{
				this.m_AlarmSystem.AlarmChange(false, ad, dTimeStamp);
			}
		}

		/// <summary>
		/// Only group texts are refreshed in this walk; alarms are not touched.
		/// </summary>
		internal void LanguageChanged()
		{
			this.m_strText = this.m_LanguageSwitch.GetAlarmGroupText(this.m_strTextID);

			for (int i = 0; i < this.m_SubGroups.Count; i++)
				((CAlarmGroupDefinition)this.m_SubGroups[i]).LanguageChanged();
		}

		/// <summary>
		/// Callback for both items registered in Connect and Disable; the handle tells which one
		/// changed.
		/// </summary>
		internal void OnInternalStateChange(object sender, InternalStateChangeEventArgs e)
		{
			if (e.ItemHandle == this.m_lAckHandle)
			{
				// Only a nonzero value acknowledges. With ResetAckItems set, the item is written
				// back to 0, and if that write comes back as an event, its 0 value is ignored by
				// this check.
				if (e.NewValue != 0)
				{
					this.Acknowledge(e.TimeStamp, 0);

					if (this.m_AlarmSystem.ResetAckItems)
						this.m_KernelConnection.SetValue(this.m_lAckHandle, 0, ChangeSources.System);
				}
			}
			if (e.ItemHandle == this.m_lOffHandle)
			{
				int i;
				// Any nonzero value disables the subtree and 0 enables it, both as a direct change
				// at depth 0.
				if (e.NewValue == 0)
					i = 0;
				else
					i = 1;

				this.Disable(i != 0, 0);
			}
		}
	}
}
