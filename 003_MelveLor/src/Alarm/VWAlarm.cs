/*
 * Wraps historical alarm archives and the filters used to query them. A HistoricalAlarmFile joins
 * the global alarm system's async request chain when it is constructed and leaves it in Dispose.
 * GetHistoricalData marks the instance as requesting and asks the alarm system for alarms; the
 * chain handler later swaps in the returned list and raises AsyncAlarmRequestFinished.
 * EnumerableAlarmFiles takes a snapshot of the archive file names once and hands out a new
 * HistoricalAlarmFile for each index access or enumeration step. AlarmFilter reports every
 * property change to internal subscribers as a pre-change and post-change pair, and
 * HistoricalAlarmFilter adds a time range and a user that change without any notification.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using MelveLor;
using static MelveLor.Tools;
using MelveLor.Internals.Alarm;

namespace MelveLor.Alarm 
{
	public class HistoricalAlarmFile : IHistoricalAlarmFile, IDisposable
	{
		/// <summary>
		/// The constructor that takes a name and the FileName setter turn null into an empty
		/// string, so only the parameterless constructor leaves this null.
		/// </summary>
		private string					m_strFile		= null;
		private HistoricalAlarmFilter	m_Filter		= null;
		/// <summary>
		/// MinValue on both bounds means no contents info has been read, as happens for an empty
		/// file name.
		/// </summary>
		private DateTime				m_dtTo			= DateTime.MinValue;
		private DateTime				m_dtFrom		= DateTime.MinValue;
		private ArrayList				m_HistoricalAlarms = new ArrayList();

		/// <summary>
		/// Subscribers of AsyncAlarmRequestFinished, changed only under the instance lock taken by
		/// the add and remove accessors.
		/// </summary>
		private	AsyncAlarmRequestFinishedHandler dm = null;

		private CAlarmSystem	m_AlarmSystem = null;
		private bool			m_bIsDisposed = false;
		/// <summary>
		/// GetHistoricalData sets this and the first async result that arrives afterwards clears
		/// it, so each request consumes one result.
		/// </summary>
		private bool			m_bRequested = false;

		/// <summary>
		/// Every instance joins the global async chain here, and the chain's delegate keeps the
		/// instance reachable until Dispose removes it.
		/// </summary>
		public HistoricalAlarmFile()
		{
			m_AlarmSystem = CAlarmSystem.GlobalInstance;
			// attach handler for async archive reading
			m_AlarmSystem.AsyncAlarmRequestChain += new InternalAsyncAlarmRequestEventHandler(OnInternalAsyncAlarmRequest);
			m_Filter = new HistoricalAlarmFilter();
		}

		public HistoricalAlarmFile(string fileName)
		{
			m_AlarmSystem = CAlarmSystem.GlobalInstance;
			// attach handler for async archive reading
			m_AlarmSystem.AsyncAlarmRequestChain += new InternalAsyncAlarmRequestEventHandler(OnInternalAsyncAlarmRequest);
			m_strFile = fileName;
			// An empty name skips the ContentsInfo lookup, so both time bounds stay MinValue.
			if (m_strFile == null) m_strFile = "";
			if (m_strFile != "") m_AlarmSystem.ContentsInfo(m_strFile, out m_dtFrom, out m_dtTo);

			m_Filter = new HistoricalAlarmFilter();
		}

		public void Dispose()
		{
			// The guard keeps a second Dispose from unsubscribing again; removing with a fresh
			// delegate works because delegates for the same method and target compare equal.
			if (!m_bIsDisposed) m_AlarmSystem.AsyncAlarmRequestChain -= new InternalAsyncAlarmRequestEventHandler(OnInternalAsyncAlarmRequest);
			m_bIsDisposed = true;
		}

		#region IHistoricalAlarmFile Members
		public string FileName
		{
			get	{ return m_strFile; }
			set	
			{ 
				m_strFile = value;
				if (m_strFile == null) m_strFile = "";
				// Clearing the name also resets the time bounds, so they never describe a file
				// that was set earlier.
				if (m_strFile == "") m_dtFrom = m_dtTo = DateTime.MinValue;
				else m_AlarmSystem.ContentsInfo(m_strFile, out m_dtFrom, out m_dtTo);
			}
		}

		public HistoricalAlarmFilter Filter
		{
			get	{ return m_Filter; }
			set	{ m_Filter = value; }
		}

		/// <summary>
		/// Setting MaxFileTime or MinFileTime overwrites the bounds read from the file until
		/// FileName is assigned again.
		/// </summary>
		public DateTime MaxFileTime
		{
			get	{ return m_dtTo; }
			set	{ m_dtTo = value; }
		}

		public DateTime MinFileTime
		{
			get	{ return m_dtFrom; }
			set	{ m_dtFrom = value; }
		}

		/// <summary>
		/// Returns enumerable alarms
		/// </summary>
		public EnumerableHistoricalAlarms Alarms
		{
			// Wraps whatever list is held at call time; a later async result replaces
			// m_HistoricalAlarms with a different list object.
			get { return new EnumerableHistoricalAlarms(m_HistoricalAlarms); }
		}

		public bool GetHistoricalData()
		{
			// This replaces m_HistoricalAlarms with the list the alarm system returns. The async
			// result that follows is taken only by an instance that asked for one.
			m_bRequested = true;
			// The success flag from the alarm system is returned unchanged.
			return m_AlarmSystem.GetHistoricalAlarms(m_strFile, m_Filter, true, out m_HistoricalAlarms);
		}

		#endregion

		/// <summary>
		/// Wird gefeuert nachdem historische Alarme asynchron gelesen wurden
		/// </summary>
		public event AsyncAlarmRequestFinishedHandler AsyncAlarmRequestFinished 
		{ 
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
			// subscriber from dm.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { dm += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { dm -= value; } 
		}


		/// <summary>
		/// Internal handler called after async alarm request has finished
		/// </summary>
		private void OnInternalAsyncAlarmRequest(object sender, ArrayList Alarms)
		{
			// Every instance hears every async result; one that asked for none keeps its alarms.
			if (!m_bRequested) return;
			m_bRequested = false;
			// The previous list is emptied in place before the new one replaces it.
			if (m_HistoricalAlarms != null) m_HistoricalAlarms.Clear();
			m_HistoricalAlarms = Alarms;

			// For example, a result holding 3 alarms reports true and an empty result reports
			// false.
			bool bAnyDataExist = Alarms.Count > 0 ? true : false;

			try 
			{
				// A throwing subscriber is logged instead of passing back into the alarm system's
				// chain, and any subscribers after it in dm are not called.
				if (dm != null) dm(this, new AsyncRequestSuccessArgs(bAnyDataExist));
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "HistoricalAlarmFile.OnInternalAsyncAlarmRequest", ex.Message);
			}
		}
	}

	///<summary>
	/// Represents all historical alarm files
	///</summary> 
	public class EnumerableAlarmFiles : IEnumerableAlarmFiles, IEnumerable
	{
		private int		m_nCount;
		private string[]	m_strFiles;

		internal EnumerableAlarmFiles()
		{
			// The file list is copied once here, so files added or removed later appear only in a
			// new EnumerableAlarmFiles.
			ArrayList FileList = CAlarmSystem.GlobalInstance.EnumFiles(DateTime.MinValue, DateTime.MinValue);
			m_nCount = FileList.Count;
			m_strFiles = new string[m_nCount];
			for (int i=0; i<m_nCount; i++) m_strFiles[i] = (string)FileList[i];
		}

		/// <summary>
		/// The name is not checked against the snapshot; any name yields a new HistoricalAlarmFile,
		/// which reads its own contents info when constructed.
		/// </summary>
		public HistoricalAlarmFile this[ string FileName ] 
		{ 
			/// <summary>
			/// Returns HistoricalAlarmFile by file name
			///</summary> 
			get { return new HistoricalAlarmFile(FileName); }
		}

		public HistoricalAlarmFile this[ int index ]
		{
			/// <summary>
			/// Returns HistoricalAlarmFile by index
			///</summary> 
			get 
			{ 
				// Valid indices run from 0 to Count - 1, so with 4 files index 4 throws.
				if (index < 0 || index >= m_nCount) throw new IndexOutOfRangeException();
				// Each access creates a new instance subscribed to the alarm system, which the
				// caller then owns and should dispose.
				return new HistoricalAlarmFile(m_strFiles[index]); 
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new AlarmFileEnumerator(m_strFiles);
		}

		public int Count
		{
			get { return m_nCount; }
		}
	}

	public class AlarmFileEnumerator : IEnumerator
	{
		private string[] m_strFiles;
		/// <summary>
		/// Starts before the first element, so MoveNext must be called before Current.
		/// </summary>
		private int m_nEnumIndex = -1;
		private int m_nEnumCount = 0;

		internal AlarmFileEnumerator(string[] strFiles)
		{
			m_strFiles = strFiles;
			m_nEnumCount = m_strFiles.Length;
		}

		public void Reset()
		{ 
			m_nEnumIndex = -1; 
		}

		public object Current
		{
			get 
			{ 
				// Reading Current before the first MoveNext, or after MoveNext has returned false,
				// indexes outside the array and throws.
				return new HistoricalAlarmFile(m_strFiles[m_nEnumIndex]);
			}
		}

		public bool MoveNext()
		{
			// Pre-increment: with 2 files the calls return true, true, then false, and they keep
			// returning false.
			return (++m_nEnumIndex < m_nEnumCount);
		}
	}

	#region AlarmFilter [...]
	/// <summary>
	/// The expandable converter lets a property grid show the filter's properties as nested rows.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    [Editor("MelveLor.Alarm.Design.AlarmFilterEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	public class AlarmFilter : IAlarmFilter
	{
		/// <summary>
		/// -1 is the starting value for both priority bounds.
		/// </summary>
		private int	m_nMinPriority		= -1;
		private int	m_nMaxPriority		= -1;
		private string m_strDesiredClasses = "";
		private string m_strDesiredGroups  = "";
		private AlarmStates m_DesiredStates = AlarmStates.None;

		/// <summary>
		/// Internal subscribers notified before and after every property change.
		/// </summary>
		private	InternalAlarmFilterChangeEventHandler dn = null;
		
		public AlarmFilter()
		{
			m_nMinPriority		= -1;
			m_nMaxPriority		= -1;
			m_strDesiredGroups  = "";
			m_strDesiredClasses = "";
			m_DesiredStates     = AlarmStates.None;
		}

		public override string ToString()
		{
			return "Classes: " + DesiredClasses + "; " + "Groups: " + DesiredGroups + "; "
				+ "MinPriority: " + MinPriority.ToString() + "; " + "MaxPriority: " + MaxPriority.ToString() + "; "
				+ "States: " + DesiredStates;
		}
		
        #region IAlarmFilter Members
		
		[Description("Filter für untere Prioritätsgrenze\n"), DefaultValue(-1)]
		public int MinPriority					
		{
			get { return m_nMinPriority;	}
			// Each setter fires PreChange before the field changes and PostChange after it, even
			// when the new value equals the old one.
			set	{ FirePreChanges(); m_nMinPriority = value;	FireChanges(); }
		}

		[Description("Filter für obere Prioritätsgrenze"), DefaultValue(-1)]
		public int MaxPriority					
		{
			get { return m_nMaxPriority;	}
			set	{ FirePreChanges(); m_nMaxPriority = value; FireChanges(); }
		}

		[Description("Filter für Meldeklassen"), DefaultValue("")]
		public string DesiredClasses 
		{
			get { return m_strDesiredClasses; }
			set { FirePreChanges(); m_strDesiredClasses = value; FireChanges();	}
		}

		[Description("Filter für Meldegruppen"), DefaultValue("")]
		public string DesiredGroups
		{
			get { return m_strDesiredGroups; }
			set	{ FirePreChanges(); m_strDesiredGroups = value; FireChanges(); }
		}

		[Description("Filter für Meldezustände"), DefaultValue(AlarmStates.None)]
		public AlarmStates DesiredStates
		{
			get { return m_DesiredStates; }
			set	{ FirePreChanges(); m_DesiredStates = value; FireChanges(); }
		}
		#endregion

		private void FirePreChanges()
		{
			// An exception from a subscriber is logged and swallowed, so the assignment in the
			// setter still happens.
			try { if (dn != null) dn(this, FilterChangeMode.PreChange); }
			catch(Exception ex)	{ EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "FirePreChanges", ex.Message); }
		}

		private void FireChanges()
		{
			try { if (dn != null) dn(this, FilterChangeMode.PostChange); }
			catch(Exception ex)	{ EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "FireChanges", ex.Message); }
		}

		internal event InternalAlarmFilterChangeEventHandler FilterChangeChain
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { dn += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { dn -= value; }
		}
	}
	#endregion

	// used in Hist Alarms
	public class HistoricalAlarmFilter: AlarmFilter, IHistoricalAlarmFilter, IAlarmFilter
	{
		/// <summary>
		/// Unlike the inherited properties, the time range and user below raise no change
		/// notifications.
		/// </summary>
		private DateTime	m_dtFrom	= DateTime.MinValue;
		private DateTime	m_dtTo		= DateTime.MinValue;
		private string		m_strUser	= "";

		#region Ctor
		internal HistoricalAlarmFilter()
		{}

		#endregion

		public override string ToString()
		{
			return "Classes: " + DesiredClasses + "; " + "Groups: " + DesiredGroups + "; "
				+ "MinPriority: " + MinPriority.ToString() + "; " + "MaxPriority: " + MaxPriority.ToString() + "; "
				+ "States: " + DesiredStates + "; From: " + MinTime + "; To: " + MaxTime;
		}

		#region IHistoricalAlarmFilter Members
		[Browsable(false), DefaultValue(0), Description("Legt den Startzeitpunkt des zeitlichen Filters fest")]
		public DateTime MinTime
		{
			get { return m_dtFrom; }
			set { m_dtFrom = value; }
		}

		[Browsable(false), DefaultValue(0), Description("Legt den Endzeitpunkt des zeitlichen Filters fest")]
		public DateTime MaxTime
		{
			get { return m_dtTo; }
			set { m_dtTo = value; }
		}


		[Browsable(false), DefaultValue("")]
		public string User 
		{
			get	{ return m_strUser;	}
			set	{ m_strUser = value; }
		}
		#endregion
        /////////////////////////////////////////////////////////////////////////////////////////
		// internal only
		internal IHistoricalAlarmFilter Clone()
		{
			// The copy's setters fire change events on the new instance, which has no subscribers
			// yet; subscribers of this filter are not carried over.
			return new HistoricalAlarmFilter()
			{
				MinPriority = MinPriority,
				MaxPriority = MaxPriority,
				DesiredGroups = DesiredGroups,
				DesiredClasses = DesiredClasses,
				DesiredStates = DesiredStates,
				MinTime = m_dtFrom,
				MaxTime = m_dtTo,
				User  = m_strUser
			};
		}
        /////////////////////////////////////////////////////////////////////////////////////////
	}
}
