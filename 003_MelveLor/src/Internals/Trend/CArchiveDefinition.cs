namespace MelveLor.Internals.Trend
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.IO;
	using System.Xml;
	using MelveLor.Trend;

	/// <summary>
	/// Implementation of the definition for one archive
	/// </summary>
	internal class CArchiveDefinition
	{	// class CArchiveDefinition
		/// <summary>
		/// This constructor is called when an archive definition is found in the project file
		/// </summary>
		/// <param name="xmlReader">
		/// The structured input stream
		/// </param>
		internal CArchiveDefinition(XmlTextReader xmlReader)
		{	// CArchiveDefinition
			// Trigger mode needs a trigger variable; a missing one is only logged, and the archive
			// is still created.
			m_LanguageSwitch = LanguageSwitching.LSC.SysConti;
			try
			{	// try for abnormal conditions and for statistics
				string	strProject	= Project.SC.SysConti.SystemConfig.ProjectPath;
				m_strName = XML.XMLTools.ReadStringAttribute(xmlReader, "Name", "");
				m_SampleMode = (RealSampleModes) XML.XMLTools.ReadShortAttribute(xmlReader, "SampleMode", 1);
				if (m_SampleMode == RealSampleModes.Trigger)
				{	// if there is meaning in data storage
					m_strTriggerItem =  xmlReader.GetAttribute("Trigger");
					if (m_strTriggerItem == null || m_strTriggerItem.Length == 0)
					{	// if the storage trigger variable name has not been specified, provide an error message
						Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.NoTriggerVar", Name);
					}	// if the storage trigger variable name has not been specified, provide an error message
				}	// if there is meaning in data storage
				// The boolean Location attribute maps true to 1 and false to 0 of RecordLocations,
				// and defaults to true.
				m_RecordLocation = (RecordLocations) (XML.XMLTools.ReadBoolAttribute(xmlReader, "Location", (bool)true)?1:0);
				m_RecordMode = (RecordModes) XML.XMLTools.ReadUIntAttribute(xmlReader, "Type", 0u);
				m_StoreMode = (StoreModes)XML.XMLTools.ReadUIntAttribute(xmlReader, "StoreMode", 1u);
				// Cyclic archives never page to new files, so any NewFile attribute is ignored for
				// them.
				if (m_RecordMode == RecordModes.Cyclic)
					m_PageEvent = PageEvents.Never; // no new files in cyclic mode
				else
					m_PageEvent = SetPageEvent(XML.XMLTools.ReadStringAttribute(xmlReader, "NewFile", ""), out m_strPageTrigger);
				m_nScantime = XML.XMLTools.ReadIntAttribute(xmlReader, "ScanTime", 1000);
				m_nMaxSamples = XML.XMLTools.ReadIntAttribute(xmlReader, "MaxSamples", 1000);
				m_nCacheSize = XML.XMLTools.ReadIntAttribute(xmlReader, "CacheSize", 10);
				m_strStartStopItem = xmlReader.GetAttribute("StartStop");
				m_strResetItem = xmlReader.GetAttribute("Reset");
				m_strFileName = XML.XMLTools.ReadStringAttribute(xmlReader, "FileName", "");	// default empty
				m_strFileParams = XML.XMLTools.ReadStringAttribute(xmlReader, "FileNameParams", "");	// default empty
				m_uiMaxFiles = XML.XMLTools.ReadUIntAttribute(xmlReader, "MaxFiles", 0);
				// MaxSize is read in megabytes.
				m_uiMaxSize = XML.XMLTools.ReadUIntAttribute(xmlReader, "MaxSize", 0); // limit in MB!
				m_strComment = XML.XMLTools.ReadStringAttribute(xmlReader, "Cmt", "");
				m_strCopyPath = XML.XMLTools.ReadStringAttribute(xmlReader, "CopyPath", "");
				if (m_strCopyPath.Length > 0)
				{	// copy path has been specified
					// The copy path gets the project name and archive name appended, for example
					// "D:\Copy" becomes "D:\Copy\<project>\<archive>".
					m_strCopyPath += FileTools.DirSep + Project.SC.SysConti.SystemConfig.ProjectName + FileTools.DirSep
						+ m_strName;
					// If the directory cannot be created or written, copying is turned off by
					// clearing the path instead of failing the archive.
					if (!EnsureCopyPath())
						m_strCopyPath = ""; // try to create path
				}	// copy path has been specified
				// The static counter starts at 100000, so the first archive gets 100001. Connect
				// may later replace this ID with the one from HDStorage.
				m_uiArchiveID = ++m_uiNextUniqueArchiveID;
				m_StateConnection		= DataAccess.CStateItemSink.GlobalInstance;	// the state store involved
				m_TrendSystem			= CTrendSystem.GlobalInstance;				// the trend system is a singleton
				m_AppService			= Services.AppServiceSingleton.GetService();
				// Only the direct subtree of this element is read; the loop stops at the closing
				// Archive tag or when the depth returns to this level.
				if (!xmlReader.IsEmptyElement)
				{	// look for subtags
					int nTagDepth = xmlReader.Depth;
					while (xmlReader.Read() && xmlReader.Depth > nTagDepth)
					{	// read the subtags
						if (xmlReader.Name == "Archive" && xmlReader.NodeType == XmlNodeType.EndElement)
							break;
						if (xmlReader.Name == "Trends")
						{	// read all about the data space
							ReadTrends(xmlReader);
						}	// if
					}	// read the subtags
				}	// look for subtags
			}	// try
			catch (Exception exc)
			{	// problems
				// Any exception leaves the definition half-initialised; it is only logged, and the
				// object is still constructed.
				MelveLor.Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Fatal, "Trend.ArchiveExc", exc, 
					Name, exc.Message);
			}	// catch
		}	// CArchiveDefinition

		/// <summary>
		/// Determine the page event from the new file setting
		/// </summary>
		/// <param name="strNewFile">"$" followed by a time unit, or the name of a trigger variable</param>
		private PageEvents SetPageEvent(string strNewFile, out string strPageTrigger)
		{
			PageEvents PageEvent = PageEvents.Never;
			strPageTrigger = "";
			// An empty setting means paging by event, not Never.
			if (strNewFile == null || strNewFile.Length == 0)
				return PageEvents.ByEvent;
			if (strNewFile[0] == '$')
			{	
				// Names are case-sensitive, and an unknown unit after "$" quietly gives Never.
				switch (strNewFile.Substring(1))
				{
					case "Second":
						PageEvent = PageEvents.BySecond;
						break;
					case "Minute":
						PageEvent = PageEvents.ByMinute;
						break;
					case "Hour":
						PageEvent = PageEvents.ByHour;
						break;
					case "Day":
						PageEvent = PageEvents.ByDay;
						break;
					case "Week":
						PageEvent = PageEvents.ByWeek;
						break;
					case "Month":
						PageEvent = PageEvents.ByMonth;
						break;
					case "Year":
						PageEvent = PageEvents.ByYear;
						break;
					case "X":
						PageEvent = PageEvents.ByX;
						break;
					default:
						PageEvent = PageEvents.Never;
						break;
				}
			}
			else
			{
				// Any value not starting with "$" is taken as the name of the variable that
				// triggers a new file.
				PageEvent = PageEvents.ByTrigger;
				strPageTrigger = strNewFile;
			}	
			return PageEvent;
		}

		/// <summary>
		/// Read the subtags for this archive definition containing the definitions for all the data points
		/// </summary>
		internal void ReadTrends(XmlTextReader xmlReader)
		{	// ReadTrends
			// An empty Trends element with no attributes has no children, and reading further
			// would consume sibling nodes.
			if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes)
				return;
			int	nTagDepth = xmlReader.Depth;
			int nIndex = 0;
			while (xmlReader.Read() && xmlReader.Depth > nTagDepth && (xmlReader.Name != "Trends" || !(xmlReader.NodeType == XmlNodeType.EndElement)))
			{	// loop all the subtags
				if (xmlReader.Name == "Trend" && xmlReader.HasAttributes)
				{	// create a definition and enter it
					// Disabled trends are skipped and use no index, so indexes stay contiguous
					// among active trends only.
					if (!XML.XMLTools.ReadBoolAttribute(xmlReader, "On", (bool)true))
						continue;
					CTrendDefinition	TrendDef = new CTrendDefinition(xmlReader, nIndex++);
					TrendDef.ArchiveDef = this;
					// Hashtable.Add throws on a duplicate trend name; the exception reaches the
					// constructor's catch and ends the reading of further trends.
					m_Trends.Add(TrendDef.Name, TrendDef);
				}	// create a definition and enter it
			}	// loop all the subtags
		}	// ReadTrends

		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal uint ID
		{
			get
			{
				return m_uiArchiveID;
			}
		}

		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal string Name
		{
			get
			{
				return m_strName;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal string Text
		{
			get
			{
				return m_LanguageSwitch.GetArchiveText(Name);
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal string CopyPath
		{
			get
			{
				return m_strCopyPath;
			}
		}
		/// <summary>
		/// Ensure that the path ist created and we have write access to it
		/// </summary>
		/// <returns>
		/// True if directory is accessable for writing
		/// </returns>
		internal bool EnsureCopyPath()
		{
			try
			{
				if (m_strCopyPath == null || m_strCopyPath.Length == 0)
					return true;
				// EnsurePath may return a normalised path, so the field is overwritten with the
				// result.
				m_strCopyPath = FileTools.EnsurePath(m_strCopyPath);	// creates the directory if it does not exist
				if (Directory.Exists(m_strCopyPath))
				{	// do just one check, whether we have write access
					string			strCheckFile = m_strCopyPath + FileTools.DirSep + "Check.dat";
					// Write access is tested by actually writing and deleting a probe file, since
					// an existing directory can still be read-only.
					FileStream		fs = new FileStream(strCheckFile, FileMode.Append);
					BinaryWriter	writer = new BinaryWriter(fs);
					writer.Write("1234567890"); 
					writer.Close();
					fs.Close();
					File.Delete(strCheckFile);
					return true;
				}	// do just one check, whether we have write access
				else
				{	// directory could not be created
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.CopyPathCreationError", 
						m_strCopyPath, m_strName);
					return false;
				}	// directory could not be created
			}	// try
			catch (Exception exc)
			{	// some problem so we can't copy
				Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.CopyPathError", 
					m_strCopyPath, m_strName, exc.Message); 
				return false;
			}	// catch
		}	// EnsureCopyPath
		internal string TextID
		{
			get
			{
				return "@ArchiveSystem."+m_strName;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal RecordLocations RecordLocation
		{
			get
			{
				return m_RecordLocation;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal RecordModes RecordMode
		{
			get
			{
				return m_RecordMode;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal RealSampleModes SampleMode
		{
			get
			{
				return m_SampleMode;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal int MaxSamples
		{
			get
			{
				return m_nMaxSamples;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal int Scantime
		{
			get
			{
				return m_nScantime;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal string Comment
		{
			get
			{
				return m_strComment;
			}
		}
		/// <summary>
		/// Property to get/set the respective member variable
		/// </summary>
		internal int Trigger
		{
			get
			{
				return m_nTriggerCounter;
			}
			set
			{
				// Written under the same lock as Record, so the counter is never changed partway
				// through a sampling decision.
				lock(this)
				{
					m_nTriggerCounter = value;
				}
			}
		}

		internal bool Active
		{
			get
			{
				return m_bActive;
			}
			set
			{
				lock(this)
				{
					m_bActive = value;
					// Deactivating flushes the trend caches right away, so buffered samples are
					// written out when recording stops.
					if (!m_bActive)
						AsyncFlushArchive(false); // close current files
				}
			}
		}

		internal string Filename
		{
			get
			{
				// Locks the shared storage root, not this archive, because the binary archive file
				// is shared with the file enumeration.
				lock(BSC.Storage.SyncRoot)
				{
					if (m_Storage != null)
						return m_Storage.BinaryArchive.CurrentFile;
					else
						return "";
				}
			}
			set
			{
				lock(BSC.Storage.SyncRoot)
				{
					if (m_Storage != null)
						m_Storage.BinaryArchive.AsyncStartNewFile(value);
					// The trend new-file flags are set even when no storage exists.
					SetNewFileFlag();
				}
			}
		}

		private void SetNewFileFlag()
		{
			// loop all the trends and set the new file flag
			foreach (CTrendDefinition Trend in m_Trends.Values)
				Trend.SetNewFile();
		}

		/// <summary>
		/// Get all trend definitions of this archive
		/// </summary>
		internal int GetTrends(out CTrendDefinition[] InternalTrends)
		{
			// With no trends the out array is null, not empty, so callers must check the count
			// first.
			if (m_Trends.Count <= 0)
			{
				InternalTrends = null;
				return 0;
			}
			InternalTrends = new CTrendDefinition[m_Trends.Count];
			int i = 0;
			foreach(CTrendDefinition Trend in m_Trends.Values)
				InternalTrends[i++] = Trend;
			return m_Trends.Count;
		}
		/// <summary>
		/// Return the number of active trends in this archive
		/// </summary>
		internal int CountTrends()
		{
			return m_Trends.Count;
		}
		/// <summary>
		/// Property to find a definition by name
		/// </summary>
		internal CTrendDefinition FindTrend(string strName)
		{
			// Returns null for an unknown name, because the Hashtable indexer does not throw.
			return (CTrendDefinition)m_Trends[strName];
		}

		/// <summary>
		/// Connect to the trigger variable and to dom
		/// </summary>
		internal void Connect()
		{
			long		lResult;		// handle of the connection, 0, if error occured
			if (RecordLocation == RecordLocations.HD)
			{
				// we have to create a storage here
				m_uiArchiveID = HDStorage.AddArchive(m_strName, Text, TypeCode.DateTime, m_strComment);
				// Limit the number of samples, if there is a maximum (also) per file.
				int	nMaxSamples = 0;
				// A per-file sample limit applies only to infinite archives or to mode 0 with
				// trigger sampling; otherwise 0 means no limit.
				if (m_RecordMode == RecordModes.Infinite || (m_RecordMode == 0 && m_SampleMode == RealSampleModes.Trigger))
					nMaxSamples = m_nMaxSamples; // take max samples per archive as max samples per file
				m_Storage = new HDStorage(m_strName, m_uiArchiveID, m_PageEvent, m_strFileName, m_strFileParams, m_StoreMode, nMaxSamples, m_uiMaxFiles, m_uiMaxSize);
			}	// if it has to be stored on the HD
			// check for trigger variable (may be null)
			if (m_strTriggerItem != null && m_strTriggerItem.Length != 0)
			{	// only if we have a trigger variable
				// A zero handle means the variable is unknown; it stays 0, so Disconnect skips
				// releasing it.
				lResult = m_lTriggerHandle = m_StateConnection.AddConnection(m_strTriggerItem, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange), ItemSource.Trend);
				if (lResult == 0)
				{	// too bad
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownTriggerVar", 
						m_strTriggerItem, Name);
				}	// too bad
			}	// only if we have a trigger variable
			// check for page event (may be null)
			if (m_strPageTrigger != null && m_strPageTrigger.Length != 0)
			{	// only if we have a trigger variable
				lResult = m_lPageHandle = m_StateConnection.AddConnection(m_strPageTrigger, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange), ItemSource.Trend);
				if (lResult == 0)
				{	// too bad
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownSwapVar", 
						m_strPageTrigger, Name);
				}	// too bad
			}	// only if we have a trigger variable
			// check for startstop variable (may be null)
			if (m_strStartStopItem != null && m_strStartStopItem.Length != 0)
			{	// only if we have a trigger variable
				lResult = m_lStartStopHandle = m_StateConnection.AddConnection(m_strStartStopItem, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange), ItemSource.Trend);
				if (lResult == 0)
				{	// too bad
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownStartStopVar", 
						m_strStartStopItem, Name);
				}	// too bad
				else
					m_bActive = false; // we wait for start
			}	// only if we have a trigger variable
			// check for reset variable (may be null)
			if (m_strResetItem != null && m_strResetItem.Length != 0)
			{	// only if we have a trigger variable
				lResult = m_lResetHandle = m_StateConnection.AddConnection(m_strResetItem, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange), ItemSource.Trend);
				if (lResult == 0)
				{	// too bad
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownResetVar", 
						m_strResetItem, Name);
				}	// too bad
			}	// only if we have a trigger variable
			// do for all trends
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.Connect(m_Storage, m_nCacheSize);
			if (m_Storage != null)
				m_Storage.InitFileStuff();
		}	// Connect


		internal void SyncFlushCache()
		{
			// do for all trends
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.SyncFlushCache(true);
		}
		/// <summary>
		/// Disconnect from state store
		/// </summary>
		internal void Disconnect()
		{
			if (m_lResetHandle != 0)
				m_StateConnection.ReleaseConnection(m_lResetHandle, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange));
			if (m_lStartStopHandle != 0)
				m_StateConnection.ReleaseConnection(m_lStartStopHandle, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange));
			if (m_lPageHandle != 0)
				m_StateConnection.ReleaseConnection(m_lPageHandle, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange));
			if (m_lTriggerHandle != 0)
				m_StateConnection.ReleaseConnection(m_lTriggerHandle, this, 
					new DataAccess.InternalStateChangeEventHandler(OnInternalStateChange));
			// do for all trends
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.Disconnect();
		}	// Disconnect


		internal void AddArchiveObjekt(MelveLor.Trend.Archive AddToList)
		{
			m_ArchiveObjects.Add(AddToList);
		}

		internal void RemoveArchiveObjekt(MelveLor.Trend.Archive RemoveFromList)
		{
			m_ArchiveObjects.Remove(RemoveFromList);
		}

		internal void Reset()
		{
			lock(this)
				m_bClearArchive = true; // clear the output done in ResetValues()
		}

		/// <summary>
		/// Record all the trends in this archive (if record event is set )
		/// </summary>
		/// <param name="nLastCycle">time in milliseconds since the last scan</param>
		/// <param name="dTimeStamp">Time at which the new sample has been written</param>
		internal void Record(int nLastCycle, DateTime dTimeStamp)
		{
			CTrendDefinition	Trend;

			lock(this)
			{
				// A pending reset is applied before the active check, so even an inactive archive
				// gets cleared.
				if (m_bClearArchive)
				{	// clear the output
					// loop all values
					foreach(object vTrend in m_Trends.Values)
					{
						Trend = (CTrendDefinition)vTrend;
						Trend.Reset();
					}
					m_bClearArchive = false;
				}
				// While inactive, trends are marked as starting to record, so the next stored
				// sample is flagged as a restart.
				if (!m_bActive)
				{
					// loop all values
					foreach(object vTrend in m_Trends.Values)
					{
						Trend = (CTrendDefinition)vTrend;
						Trend.State &= ~(SampleStates.Deaktiviert);
						Trend.State |= SampleStates.StartedRecording;  
					}
					return; // archive is not active
				}
				switch (m_SampleMode)
				{	// switch m_SampleMode
					case RealSampleModes.Synchron:
					case RealSampleModes.Asynchron:
						// Timed modes count down by the elapsed time. For example, ScanTime 1000
						// with 250 ms cycles records on every fourth call.
						m_nTriggerCounter -= nLastCycle;
						if (m_nTriggerCounter > 0)
							return;
						m_nTriggerCounter = m_nScantime;
						break;
					case RealSampleModes.Trigger:
					case RealSampleModes.SaveAll:
					case RealSampleModes.ChangeOnly:
						// Event modes record only after OnInternalStateChange sets the counter,
						// and each trigger gives exactly one sample.
						if (m_nTriggerCounter == 0)
							return;
						m_nTriggerCounter = 0;
						break;
					// ChangeX never records through this cyclic path.
					case RealSampleModes.ChangeX:
						return;
					default:
						return;
				}	// switch m_SampleMode
				OneRecordCycle(dTimeStamp);
			} // lock
		}	// Record


		/// <summary>
		/// Check if a page event has occurred for timers
		/// </summary>
		internal bool CheckForNewFile()
		{
			if (m_RecordLocation == RecordLocations.HD && m_Storage != null)
			{
				if (m_Storage.SyncCheckForNewFile())
					SetNewFileFlag();
				// Returns true for every disk archive, whether or not a new file was started.
				return true; // one archive can store the sample, because we know time-based new files
			}
			return false;
		}

		/// <summary>
		/// Record all trends immediate (analog RecordAll)
		/// </summary>
		/// <param name="dTimeStamp">Time at which the new sample has been written</param>
		private void OneRecordCycle(DateTime dTimeStamp)
		{	// OneRecordCycle
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.Record(dTimeStamp);
		}	// OneRecordCycle

		/// <summary>
		/// Record single trend immediate
		/// </summary>
		/// <param name="dTimeStamp">Time at which the new sample has been written</param>
		internal void RecordTrend(CTrendDefinition Trend, DateTime dTimeStamp)
		{
			// The file is checked before locking, so a time-based page switch happens before the
			// sample is written.
			CheckForNewFile(); // make sure we are in the right file
			lock (this)
				Trend.Record(dTimeStamp);
		}

		/// <summary>
		/// Record a couple of trends immediate;
		/// </summary>
		/// <param name="dTimeStamp">Time at which the new sample has been written</param>
		internal void RecordTrends(CTrendDefinition[] Trends, DateTime dTimeStamp)
		{
			CheckForNewFile(); // make sure we are in the right file
			lock (this)
			{
				for (int i=0; i<Trends.Length; i++)
					Trends[i].Record(dTimeStamp);
			}
		}

		private void AsyncFlushArchive(bool bCloseFile)
		{
			// loop all values
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.AsyncFlushCache(bCloseFile);
		}

		internal event OnInternalArchiveTicker	OnInternalTicker;

		internal void Fire_Ticker(int nEventCode)
		{
			if (OnInternalTicker != null)
				OnInternalTicker(nEventCode);
		}

		internal void LanguageChanged()
		{
			// loop all values
			foreach(CTrendDefinition Trend in m_Trends.Values)
				Trend.LanguageChanged(); // language switching for column names
		}

		internal void OnInternalStateChange(object sender, DataAccess.InternalStateChangeEventArgs e)
		{
			lock(this)
			{	// do all the stuff inside a lock
				// The trigger variable is reset to 0 after it is handled, so the next non-zero
				// write fires again; this works like a one-shot handshake.
				if (e.ItemHandle == m_lTriggerHandle && e.NewValue != 0)
				{	// trigger record (FiFo)
					m_nTriggerCounter = 1;
					m_StateConnection.SetValue(m_lTriggerHandle, 0, MelveLor.DataAccess.ChangeSources.System);
				}	// trigger record (FiFo)
				// either the SwapVar or a time event counter caused the file to be swapped
				if (e.ItemHandle == m_lPageHandle && e.NewValue != 0)
				{	// Swap trigger
					if (m_Storage != null)
					{
						// Switching files by variable uses a name built from the current time.
						m_Storage.BinaryArchive.AsyncStartNewFile(m_Storage.FormatTrendFileName(TimeTools.Now, ""));
						SetNewFileFlag();	
					}
					m_StateConnection.SetValue(m_lPageHandle, 0, MelveLor.DataAccess.ChangeSources.System);
				}	// Swap trigger
				if (e.ItemHandle == m_lStartStopHandle)
				{	// Swap trigger
					// Any non-zero value starts recording and zero stops it; this variable is not
					// reset.
					m_bActive = (e.NewValue != 0);
					if (!m_bActive)
						AsyncFlushArchive(false); // close current files
				}	// Swap trigger
				if (e.ItemHandle == m_lResetHandle && e.NewValue != 0)
				{	// Reset trigger (Retrigger with first value)
					m_bClearArchive = true; // clear the output done in ResetValues()
					m_StateConnection.SetValue(m_lResetHandle, 0, MelveLor.DataAccess.ChangeSources.System);
				}	// Reset trigger (Retrigger with first value)
			}	// lock
		}

		/*
		 * Definition part
		 */
		/// <summary>
		/// unique identifier over process boundaries of this archive
		/// </summary>
		private uint					m_uiArchiveID;
		/// <summary>
		/// unique identifier for generation of the ID
		/// </summary>
		private static uint				m_uiNextUniqueArchiveID = 100000;
		/// <summary>
		/// The name of this archive 
		/// </summary>
		private string					m_strName;
		/// <summary>
		/// The directory part of the storage location
		/// </summary>
		private string					m_strCopyPath;	// optional
		private RecordLocations			m_RecordLocation;  // means memory or storage
		private RecordModes				m_RecordMode;
		private RealSampleModes				m_SampleMode;
		private int						m_nMaxSamples;
		private int						m_nScantime;
		private string					m_strComment;
		private int						m_nTriggerCounter;
		/// <summary>
		/// Archives start active unless a start/stop variable connects in Connect.
		/// </summary>
		private bool					m_bActive = true;
		/// <summary>
		/// a hash table that maps the name of the trend on the trend definition 
		/// </summary>
		private Hashtable				m_Trends = new Hashtable();
		private int						m_nCacheSize;
		// page event specific parameters
		private PageEvents				m_PageEvent;
		private string					m_strPageTrigger;
		private long					m_lPageHandle;
		private string					m_strStartStopItem;
		private long					m_lStartStopHandle;
		private string					m_strResetItem;
		private long					m_lResetHandle;
		private string					m_strTriggerItem;
		private long					m_lTriggerHandle;
		private string					m_strFileName;
		private string					m_strFileParams;
		private uint					m_uiMaxFiles;
		private uint					m_uiMaxSize; // MB
		private bool					m_bClearArchive;
		private ArrayList				m_ArchiveObjects = new ArrayList();
		private LanguageSwitching.LanguageSwitchingManager		m_LanguageSwitch;
		private CTrendSystem			m_TrendSystem;
		private DataAccess.CStateItemSink	m_StateConnection;
		private Services.AppServiceSingleton m_AppService;
		private HDStorage				m_Storage;
		private StoreModes				m_StoreMode;
	}	// class CArchiveDefinition
}
