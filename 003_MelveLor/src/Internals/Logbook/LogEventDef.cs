using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using MelveLor.Internals;
using MelveLor.Internals.XML;
using MelveLor.Internals.LanguageSwitching;

using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// Event definition read from the configuration, or a temporary one built from an alarm that
	/// has no category/event entry.
	/// </summary>
	internal class LogEventDef : IStoredText
	{
		// wird von der Category an das Alarm geshippted, wenn der Alarm nicht dem Category/Event System angehört
		private string			m_strAlarmEventText;

		// wir brauchen das, wenn wir aus der Ini-Datei lesen
		private string			m_strName;
		private LogParamDef[]	m_Params;

		// dazugehörige Category
		private LogCatDef		m_cat = null;

		// diese Information wird benötigt, um bei einem Texttausch
		// innerhalb eines Alarms coorekt zu antworten
		private bool			m_bIsTemporaryForAlarm = false;

		private int				m_nHash = 0;

		private bool			m_bEnabled = false;

		internal LogEventDef(LogCatDef lc)
		{
			m_cat = lc;
		}

		internal LogEventDef(LogCatDef lc, MelveLor.Internals.Alarm.HistoricalEntry histAlarm)
		{
			m_bIsTemporaryForAlarm = true;
			m_cat = lc;
			m_strName = histAlarm.strAlarmName;
			// Without an alarm text the alarm name is used, followed by the state text.
			if (string.IsNullOrEmpty(histAlarm.strText))
				m_strAlarmEventText = m_strName + " " + histAlarm.strStateText;
			else
				m_strAlarmEventText = histAlarm.strText + " " + histAlarm.strStateText;
		}


		internal LogCatDef ContainingCategory
		{
			get
			{
				return m_cat;
			}
		}


		internal bool CopyToExternal(out  LoggingEvent le)
		{
			le = null;
			if (m_cat != null)
			{
				le = new LoggingEvent(this);
				return true;
			}
			return false;
		}


		// buildung legacy logbook items from alarms
		
		internal string Name
		{
			get
			{
				return m_strName;
			}
		}

		internal int NameHash
		{
			get
			{
				return m_nHash;
			}
		}


		internal bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
			}
		}

		internal LogParamDef[] Params
		{
			get
			{
				return m_Params;
			}
		}

		
		// HistoricalEvent Interface
		public string Text
		{
			get
			{
				// A temporary alarm event returns its alarm text and has no localization key.
				if (m_bIsTemporaryForAlarm)
					return m_strAlarmEventText;
				else
					return LSC.SysConti.GetLoggingEventText(ContainingCategory.Name, Name);
			}
		}


		// HistoricalEvent Interface
		public string LocalizableText
		{
			get
			{
				if (m_bIsTemporaryForAlarm)
					return "";
				else
					return LSC.SysConti.GetLoggingEventKey(ContainingCategory.Name, Name);
			}
		}


		/// <summary>
		/// Rebuilds the list in configuration order. A parameter matches by index, or by name when
		/// its index is -1. Unknown parameters are dropped, and missing ones other than UserDefined
		/// are added from their definition. Parameters given for an event with no definitions
		/// return false.
		/// </summary>
		internal bool ValidateParameters(ref LoggingParameter[] parameter)
		{
			// parameters are correctly ordered
			// invalid parameters are deleted from the list
			// retrieve result

			bool result = true;

			bool paramOK = (parameter != null && parameter.Length > 0);
			bool paramXN = (Params != null && Params.Length > 0);

			if (!paramOK && !paramXN)
				return true;

			if (paramOK && !paramXN)
				return false;

			// providing empty array in case we have no matching params
			{ 
				List<LoggingParameter> newParams = new List<LoggingParameter>();

				//iterate through actual configuration parameters
				for (int i = 0; i < Params.Length; i++)
				{
					LogParamDef param = Params[i];
					bool found = false;

					// find match
					if (parameter != null)
					{
						foreach(LoggingParameter p in parameter)
						{
							// The matched object is changed in place, so the caller's parameter
							// gets the configured index, type and name.
							if (param.Index == p.Index || (p.Index == -1 && p.Name.CompareTo(param.Name) == 0))
							{
								// correct a valid index
								p.Index = param.Index;
								p.InternalEvent = this;
								p.ParamType = param.ParamType;
								p.Name = param.Name;

								newParams.Add(p);
								found = true;
								break;
							}
						}
					}

					// there are required parameters missing!
					// constuct matching itemy for missing one
					if (!found && param.ParamType != ParamTypes.UserDefined)
					{
						LoggingParameter newp = param.CopyToExternal();
						newParams.Add(newp);
					}
				}

				parameter = newParams.ToArray();
			}

			return result;
		}

		internal bool ReadEvent(XmlTextReader reader)
		{
			// An empty element with no attributes is no event; empty with attributes is an event
			// without parameters.
			if (reader.IsEmptyElement && !reader.HasAttributes)
				return false;

			int myDepth = reader.Depth;

			m_bEnabled = XMLTools.ReadBoolAttribute(reader, "On", true);
			m_strName = XMLTools.ReadStringAttribute(reader, "Name", "");
			// The hash is what read filters compare against, so it must come from the same name.
			m_nHash = (int) MyHash.HashOfString(m_strName);
			
			if (!reader.IsEmptyElement)
			{
				// Alarm hat keine feste Anzahl Parameter
				// darum bau die Parameter in eine untere Schicht
				// Tiefe
				ArrayList lp = new ArrayList();

				reader.Read();
				myDepth = reader.Depth;

				// jetzt wird er eingelesen
				if (reader.Name == "Params") 
				{
					// Reads every element deeper than the Params element; empty elements without
					// attributes are skipped.
					while (reader.Read() && reader.Depth > myDepth)
					{
						if (reader.IsEmptyElement && !reader.HasAttributes)
							continue;

						LogParamDef lpd = new LogParamDef(this);
						lpd.ReadLogParam(reader);
						lp.Add(lpd);
						continue;
					}
				}
				else
					return true;

				reader.Read();

				// A Params element with no usable entries makes the event invalid.
				if (lp.Count <= 0)
					return false;

				m_Params = new LogParamDef[lp.Count];
				for(int i = 0; i < lp.Count; i++)
					m_Params[i] = (LogParamDef) lp[i];

				return true;
			}

			return true;
		}
	}
}
