/*
 * Public, read-only view of one logged entry read back from history. CopyFromInternal builds it
 * from a BinaryLoggingEntry. It copies the time, user, type, names, validity and parameters, and
 * resolves the category and event names against the current logbook or alarm configuration. The
 * resolved definitions are wrapped in StoredTexts together with the texts stored in the entry. Any
 * exception during the copy yields null instead of an entry.
 */
using System;
using MelveLor.Internals.Alarm;
using MelveLor.Internals.Logbook;

namespace MelveLor.Logbook
{
	/// <summary>
	/// Summary description for HistoricalLoggingEntry.
	/// </summary>
	public class HistoricalLoggingEntry
	{
		/// <summary>
		/// All is the default set by ResetMembers for an entry not built from a stored record.
		/// </summary>
		private LoggingEntryTypes m_type = LoggingEntryTypes.All;
		private LoggingParameter[] m_params = new LoggingParameter[0];
		private string m_strCategoryName, m_strEventName;
		private LogCatDef m_cat;
		private LogEventDef m_evt;
		private string m_strUser;
		private System.DateTime m_dtTimeStamp;
		private bool m_bValid;
		private HistoricalLogText m_text;
		private StoredTexts m_catTexts, m_evtTexts;

		internal HistoricalLoggingEntry()
		{
			ResetMembers();
		}
		internal static HistoricalLoggingEntry CopyFromInternal(BinaryLoggingEntry be)
		{
			try
			{
				HistoricalLoggingEntry entry = new HistoricalLoggingEntry();
				entry.m_dtTimeStamp = be.TheEntry.TimeStamp;
				entry.m_strUser = be.TheEntry.User;
				entry.m_type = be.TheEntry.EntryType;
				entry.m_strCategoryName = be.TheEntry.CatName;
				entry.m_strEventName = be.TheEntry.EvtName;
				// Only the Logbook type resolves against logbook categories; every other type is
				// looked up in the alarm system.
				if(entry.m_type == LoggingEntryTypes.Logbook)
				{
					// A category or event missing from the current configuration leaves a null
					// definition. StoredTexts still receives the name and the stored text.
					entry.m_cat = LGC.SysConti.Categories[be.TheEntry.CatName] as LogCatDef;
					if(entry.m_cat != null)
						entry.m_evt = entry.m_cat.Events[be.TheEntry.EvtName] as LogEventDef;
					entry.m_catTexts = new StoredTexts(entry.m_cat, be.TheEntry.CatName, be.TheEntry.StoredCatText);
					entry.m_evtTexts = new StoredTexts(entry.m_evt, be.TheEntry.EvtName, be.TheEntry.StoredEvtText);
				}
				else
				{
					CAlarmGroupDefinition grp = CAlarmSystem.GlobalInstance.FindGroup(be.TheEntry.CatName);
					entry.m_catTexts = new StoredTexts(grp, be.TheEntry.CatName, be.TheEntry.StoredCatText);
					CAlarmDefinition act = CAlarmSystem.GlobalInstance.FindAlarm(be.TheEntry.EvtName);
					entry.m_evtTexts = new StoredTexts(act, be.TheEntry.EvtName, be.TheEntry.StoredEvtText);
				}
				entry.m_bValid = be.Valid;
				// The array is cloned, so replacing its elements does not reach the internal
				// entry. A missing array becomes empty, so Parameters is never null.
				if(be.TheEntry.Params != null)
					entry.m_params = (LoggingParameter[]) be.TheEntry.Params.Clone();
				else
					entry.m_params = new LoggingParameter[0];
				entry.m_text = new HistoricalLogText(entry);
				// The text object is linked to this entry and given the formatted text saved with
				// the record.
				entry.m_text.StoredText = be.TheEntry.FormattedLogText;
				return entry;
			}
			catch
			{
				return null;
			}
		}
		private void ResetMembers()
		{
			m_cat = null;
			m_catTexts = null;
			m_evt = null;
			m_evtTexts = null;
			m_type = LoggingEntryTypes.All;
			m_strUser = "";
			m_dtTimeStamp = DateTime.MinValue;
			m_bValid = false;
			m_strCategoryName = "";
			m_strEventName = "";
			m_text = new HistoricalLogText(null);
		}
		public override string ToString()
		{
			// Without both category and event texts, as after ResetMembers, only the stored text
			// is shown, after "Invalid:".
			if(Category != null && Event != null)
				return MelveLor.Internals.XML.XMLTools.DTToAttributeString(TimeStamp) + " | " + EntryType.ToString() + " | "
					+ Category.ToString() + " | " + Event.ToString() + " | " + User + " | " + m_text.StoredText;
			else
				return "Invalid: " + m_text.StoredText;
		}
		public LoggingEntryTypes EntryType
		{
			get
			{
				return m_type;
			}
		}
		public string User
		{
			get
			{
				return m_strUser;
			}
		}
		public System.DateTime TimeStamp
		{
			get
			{
				return m_dtTimeStamp;
			}
		}
		public bool Valid
		{
			get
			{
				return m_bValid;
			}
			internal set
			{
				m_bValid = value;
			}
		}
		public HistoricalLogText Text
		{
			get
			{
				return m_text;
			}
		}
		public StoredTexts Category
		{
			get
			{
				return m_catTexts;
			}
		}
		public StoredTexts Event
		{
			get
			{
				return m_evtTexts;
			}
		}
		public LoggingParameter[] Parameters
		{
			get
			{
				return m_params;
			}
		}
	}
}
