/*
 * Keeps the runtime alarm state of a project. It reads alarm classes, types and groups from the
 * configuration XML, tracks each raised alarm as a list entry keyed by its definition through set,
 * clear and acknowledge calls, and archives state changes as historical entries. Init must run
 * before Start. Start connects the groups, the language switch, the page trigger and the flush
 * timer, and Stop flushes, disconnects and clears all tables. SaveAlarm picks a target file by the
 * paging rule and gathers entries in a cache with a summary header, which the storage object
 * writes in blocks; a file index keyed by full path backs retention limits, time-range queries and
 * historical reads, and in logbook mode entries and queries go to the logbook instead of alarm
 * files. Subscribers learn of changes through the alarm change and ticker events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MelveLor.Internals.Project;
using MelveLor.Alarm;
using MelveLor.Internals.XML;
using static MelveLor.Tools;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.Internals.Trend;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Logbook;
using MelveLor.Logbook;
using MelveLor.Internals.Services;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Singleton reached only through GlobalInstance; the private constructor registers the default
	/// system texts.
	/// </summary>
	internal class CAlarmSystem
	{
        /// <summary>
        /// Created on the first GlobalInstance read and kept for the life of the process; Stop
        /// clears the tables but keeps this object.
        /// </summary>
        private static CAlarmSystem m_AlarmSystem = null;
        private static bool m_bHasInstance = false;

        /// <summary>
        /// Created on the first GetWeek call and reused for every later week calculation.
        /// </summary>
        private GregorianCalendar m_Cal;
        private bool m_bResetAck;
        /// <summary>
        /// Bit mask of the alarm states SaveAlarm archives, read from the SaveStates attribute in
        /// ReadConfig.
        /// </summary>
        private SavedAlarmStates m_ArchiveCfg;
        private string m_strAlarmDir;
        private string m_strCurrentFilePath;
        private string m_strCurrentFile;
        /// <summary>
        /// Period name that the paging rule produced for the current file; OpenAlarmDB compares
        /// each freshly formatted name with it to notice a new period, so it can differ from
        /// m_strCurrentFile when a FileName pattern is configured.
        /// </summary>
        private string m_strNewFile;
        /// <summary>
        /// Set when the next OpenAlarmDB must start a new file; CloseAlarmDB fires the NewFile
        /// ticker while it is set and then clears it.
        /// </summary>
        private bool m_bNewFile;
        private PageEvents m_PageEvent;
        private string m_strPageTrigger;
        /// <summary>
        /// Handle the state sink returned for the page trigger variable; 0 means the connection was
        /// refused.
        /// </summary>
        private long m_lTriggerHandle;
        /// <summary>
        /// Optional file name pattern, with m_strFileParams holding its parameter names; when set,
        /// OpenAlarmDB builds every new file name from them through the localized text formatter.
        /// </summary>
        private string m_strFileName;
        private string m_strFileParams;
        /// <summary>
        /// Retention and flush limits, where 0 switches the matching rule off: file count, total
        /// size in thousands of bytes, cached entries before a flush, and minutes between timed
        /// flushes.
        /// </summary>
        private uint m_uiMaxFiles;
        private uint m_uiMaxSizeKb;
        private uint m_uiFlushAlarms;
        private uint m_uiFlushTime;
        private bool m_bSaveToLogBook;
        private HistoricalArchiveMode archiveMode;
        private uint bufferSize;
        /// <summary>
        /// Historical entries added to the cache since the last FlushCache; CloseAlarmDB compares
        /// it with m_uiFlushAlarms.
        /// </summary>
        private uint m_uiDirty;
        private LanguageSwitchingManager m_LanguageSwitch;
        /// <summary>
        /// Pending deferred history read: the timer, the file name and the cloned filter it will
        /// use; a non-null timer blocks further async requests.
        /// </summary>
        private Timer m_AsyncTimer;
        private string m_strAsyncFilename;
        private IHistoricalAlarmFilter m_AsyncFilter;
        private bool m_bRuntime = false;
        /// <summary>
        /// Tick counter and reference time for the timed flush check in SysConti_OneSecondTick.
        /// </summary>
        private int m_nCheck = 0;
        private DateTime m_dtLastCheck = DateTime.MinValue;
        /// <summary>
        /// Pending logbook query; while it is non-null a second logbook request is refused until
        /// the completion handler resets it.
        /// </summary>
        private HistoricalAlarmLogging m_logBook = null;
        private Hashtable m_ClassDefs = new Hashtable();
        private Hashtable m_TypeDefs = new Hashtable();
        private ArrayList m_GroupDefs = new ArrayList();
        /// <summary>
        /// Group lookup by name, filled through InsertInGroupFinder and not by ReadGroups;
        /// FindGroup(string), ClearGroup, AcknowledgeGroup and historical reads use it.
        /// </summary>
        private Hashtable m_GroupFinder = new Hashtable();
        /// <summary>
        /// Live alarm entries keyed by their CAlarmDefinition object; an alarm stays here from
        /// activation until Deactivate or Acknowledge reports that it can be removed.
        /// </summary>
        private Hashtable m_AlarmList = new Hashtable();
        /// <summary>
        /// Alarm definitions keyed by group tree, a dot and the alarm name.
        /// </summary>
        private Hashtable m_AlarmDefs = new Hashtable();
        private AlarmStorageFile alarmStorageFile = null;
        /// <summary>
        /// Historical file index keyed by full path including the extension.
        /// </summary>
        private Hashtable m_HistFileIndex = new Hashtable();
        /// <summary>
        /// Summary of the entries cached since the last flush (time range, count, priority range,
        /// states); FlushCache writes it to the file header and then clears it.
        /// </summary>
        private HistoricalInfoHeader m_HistoricalInfoHeader = new HistoricalInfoHeader();
        /// <summary>
        /// HistoricalEntry objects waiting for FlushCache to write them.
        /// </summary>
        private ArrayList m_HistoricalCache = new ArrayList();

        // Private Konstruktion neuer Objekte (Singleton-Pattern)!
		CAlarmSystem()
		{
            AddSystemTexts();
		}
        /// <summary>
        /// Zugriff auf die globale Instanz des Alarm-Servers.
        /// </summary>
        internal static CAlarmSystem GlobalInstance
        {
            get
            {
                // The first read creates the instance; every later read returns the same object.
                if( !m_bHasInstance )
                {
                    m_AlarmSystem = new CAlarmSystem( );
                    m_bHasInstance = true;
                }

                return m_AlarmSystem;
            }
        }

        /// <summary>
        /// True between Start and Stop.
        /// </summary>
        internal bool Runtime
        {
            get { return m_bRuntime; }
            set { m_bRuntime = value; }
        }

        /// <summary>
        /// Called by Stop; afterwards FindAlarm, FindGroup and the Get copies find nothing until
        /// definitions are read and registered again.
        /// </summary>
        internal void ResetSystem()
        {
            // Clears definitions, the group lookup, live alarms and history state.
            if (m_GroupFinder != null) m_GroupFinder.Clear();
            if (m_AlarmList != null) m_AlarmList.Clear();
            if (m_ClassDefs != null) m_ClassDefs.Clear();
            if (m_TypeDefs != null) m_TypeDefs.Clear();
            if (m_GroupDefs != null) m_GroupDefs.Clear();
            if (m_HistFileIndex != null) m_HistFileIndex.Clear();
            if (m_HistoricalCache != null) m_HistoricalCache.Clear();
            if (m_AlarmDefs != null) m_AlarmDefs.Clear();
        }

        /// <summary>
        /// Ruecksetzen, nur fuer das Testen, NICHT FUER RUNTIME
        /// </summary>
        internal void TestSetAllAlarmsToInital()
        {
            // all Alarms should be resetted
            if(m_AlarmList != null) m_AlarmList.Clear();
            if(m_HistFileIndex != null) m_HistFileIndex.Clear();
            if(m_HistoricalCache != null) m_HistoricalCache.Clear();

            // Rebuilding the index from disk keeps retention and queries in line with the files
            // already present, and the raised flag makes the next save start a fresh page.
            RefreshFileIndex();
            m_bNewFile = true;
        }

		/// <summary>
		/// Reads the AlarmSystem element, then chooses the file that saving continues in. For an
		/// empty element it returns false and reads no settings.
		/// </summary>
		internal bool Init( XmlTextReader xmlReader )
		{
            if( xmlReader.IsEmptyElement )        	// no definitions at all
                return false;

            // Stored before the definitions are read; later calls such as Start, Stop,
            // Save2AlarmDB and historical reads use it.
            m_LanguageSwitch = LSC.SysConti;
			ReadDefinitions( xmlReader );

            string strLastFile;
            // The directory scan relies on the path and storage type that ReadConfig set inside
            // ReadDefinitions, so it has to come after that call. The returned value is the period
            // name for the newest file's last write time; in ByDay mode, for example, it is the
            // name of the day that file was last written.
            m_strNewFile    = GetLastAlarmFileName( out strLastFile );
            // No alarm file exists yet, so saving continues with the configured FileName if there
            // is one, and otherwise with the period name.
            if( string.IsNullOrEmpty( strLastFile )) 
            {
                if (string.IsNullOrEmpty(m_strFileName))
                {
                    m_strCurrentFile = m_strNewFile;
                    strLastFile = m_strNewFile;
                }
                else
                {
                    m_strCurrentFile = m_strFileName;
                    strLastFile = m_strFileName;
                }
            }
            else m_strCurrentFile = strLastFile;
            // Path that the cache is flushed into until OpenAlarmDB switches files.
            m_strCurrentFilePath = m_strAlarmDir + FileTools.DirSep + strLastFile + AlarmFileExtension;

            return true;
		}
        #region Initialisierung - Lesen der Definitionen
		/// <summary>
		/// Hands each child of the AlarmSystem element to its reader until the reader leaves that
		/// element's depth or reaches the AlarmSystem tag. Unknown names, including the end tags of
		/// the sections, fall into default and are passed over.
		/// </summary>
		private void ReadDefinitions( XmlTextReader  xmlReader )
		{
            int nDepth = xmlReader.Depth;
            while (xmlReader.Read() && (xmlReader.Depth > nDepth))
			{
                string strName = xmlReader.Name;
                switch( strName )
                {
                case "Settings":			// global settings
                    ReadConfig( xmlReader );
                    break;
                case "Classes":				// alarm classes
                    ReadClasses( xmlReader );
                    break;
                case "Types":				// alarm types
                    ReadTypes( xmlReader );
                    break;
                case "Groups":				// alarm groups
                    ReadGroups( xmlReader );
                    break;
                case "AlarmSystem":			// all done
                    return;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// All settings come from attributes of the Settings element itself; a missing attribute
        /// takes the default given in its call.
        /// </summary>
        private void ReadConfig( XmlTextReader xmlReader )
        {
            SystemsContainer Conti = SC.SysConti;
            
            // set alarm file path
            string strProjectName = Conti.SystemConfig.ProjectName;
            string strProjectPath = Conti.SystemConfig.ProjectPath;

            m_ArchiveCfg		   = (SavedAlarmStates)XMLTools.ReadUIntAttribute	( xmlReader, "SaveStates", (uint)SavedAlarmStates.All );
            string strTmpPath      =                   XMLTools.ReadStringAttribute ( xmlReader, "AlarmPath", @"#ProjectDir#\Alarms");
            m_bResetAck		       =                   XMLTools.ReadBoolAttribute	( xmlReader, "ResetAck", false );
            m_PageEvent			   = (PageEvents)      XMLTools.ReadUIntAttribute	( xmlReader, "PageEvent", (uint)PageEvents.Never );
            m_strPageTrigger       =                   xmlReader.GetAttribute		("NewFileTrigger");
            m_strFileName          =                   xmlReader.GetAttribute		("FileName");
            m_strFileParams        =                   xmlReader.GetAttribute		("ParamNames");
            m_uiMaxFiles           =                   XMLTools.ReadUIntAttribute	( xmlReader, "MaxFiles", 0 );
            m_uiMaxSizeKb          =                   XMLTools.ReadUIntAttribute	( xmlReader, "MaxSizeKb", 0 );
            m_uiFlushAlarms        =                   XMLTools.ReadUIntAttribute	( xmlReader, "FlushMaxAlarms", 0 );
            m_uiFlushTime          =                   XMLTools.ReadUIntAttribute	( xmlReader, "FlushTime", 0 );
            bufferSize             =                   XMLTools.ReadUIntAttribute	( xmlReader, "BufferSize", 500);
            // Mode is set before CreateAlarmStorageFile because its setter derives the logbook
            // flag, and the storage factory reads that flag and the ring buffer choice.
            ArchiveMode            =    (HistoricalArchiveMode)XMLTools.ReadUIntAttribute(xmlReader, "Mode", (uint)HistoricalArchiveMode.SeparateDisplayFile);
            // Format true selects binary storage; false or a missing attribute selects XML
            // storage.
            CreateAlarmStorageFile(XMLTools.ReadBoolAttribute(xmlReader, "Format", false)); 

            // Set last, because the Filepath setter rebuilds the file index, and that needs the
            // archive mode and storage type chosen above.
            Filepath = strTmpPath;
        }

        internal HistoricalArchiveMode ArchiveMode
        {
            get { return archiveMode; }
            // SaveToLogbook is the one mode that routes history to the logbook; every other mode
            // writes alarm files.
            set { archiveMode = value; m_bSaveToLogBook = (archiveMode == HistoricalArchiveMode.SaveToLogbook); }
        }

        /// <summary>
        /// Read only when binary storage is created, so changing it later does not resize a store
        /// that already exists.
        /// </summary>
        internal uint BufferSize
        {
            get { return bufferSize; }
            set { 
                bufferSize = value; 
            }
        }

        /// <summary>
        /// Logbook mode creates no storage object, which leaves alarmStorageFile null, so
        /// AlarmFileExtension reports the XML extension. The binary store gets the buffer size and
        /// runs as a ring buffer in Ringbuffer mode.
        /// </summary>
        internal void CreateAlarmStorageFile(bool binaryHistoricalData)
        {
            if (m_bSaveToLogBook) return;

            if (binaryHistoricalData){
                alarmStorageFile = new AlarmStorageBinary(BufferSize, ArchiveMode == HistoricalArchiveMode.Ringbuffer);
            } else alarmStorageFile = new AlarmStorageXML();
        }

        /// <summary>
        /// Adds each Class element that has attributes; when a name is already present, the first
        /// definition stays and later duplicates are dropped.
        /// </summary>
        private void ReadClasses( XmlTextReader xmlReader )
        {
            if( xmlReader.IsEmptyElement && !xmlReader.HasAttributes )
                return;             // if 0 elements nothing was executed, 1 return to get to next element

            int nDepth = xmlReader.Depth;			// store depth of <Classes>
            // The loop stops at the first node that is not deeper than Classes, which is its end
            // tag.
            while( xmlReader.Read() && xmlReader.Depth > nDepth && (xmlReader.Name != "Classes" || xmlReader.NodeType != XmlNodeType.EndElement) )
            {
                if( xmlReader.Name == "Class" && xmlReader.HasAttributes )
                {
                    CAlarmClassDefinition ClassDef = new CAlarmClassDefinition( xmlReader );
                    if( !m_ClassDefs.Contains( ClassDef.Name ) )			// look for double names
                        m_ClassDefs.Add( ClassDef.Name, ClassDef );
                }
            }
        }

        /// <summary>
        /// Types under ValueAlarms become Numerical definitions and those under BitBlockAlarms
        /// become BitBlock definitions. Both sections fill one table, so a name found in both keeps
        /// the type that was read first.
        /// </summary>
        private void ReadTypes( XmlTextReader xmlReader )
        {
            if( xmlReader.IsEmptyElement && !xmlReader.HasAttributes )
                return;             // if 0 elements nothing was executed, 1 return to get to next element

            int nDepth = xmlReader.Depth;           // store depth of <Types>
            while (xmlReader.Read() && (xmlReader.Depth > nDepth))
            {
                if (xmlReader.Name == "ValueAlarms")		// different types are grouped
                {
                    if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes) continue;	// empty is empty

                    int nTypeDepth = xmlReader.Depth;       // store depth of <ValueAlarms>
                    while (xmlReader.Read() && (xmlReader.Depth > nTypeDepth) && (xmlReader.Name != "ValueAlarms" || xmlReader.NodeType != XmlNodeType.EndElement))
                    {
                        if (xmlReader.Name == "Type" && xmlReader.HasAttributes)	// get one Type
                        {
                            CAlarmTypeDefinition TypeDef = new CAlarmTypeDefinition(AlarmTypes.Numerical, xmlReader);
                            if (!m_TypeDefs.Contains(TypeDef.Name))				// look for double names
                                m_TypeDefs.Add(TypeDef.Name, TypeDef);
                        }
                    }
                }
                else if (xmlReader.Name == "BitBlockAlarms")		// different types are grouped
                {
                    if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes) continue; 	// empty is empty

                    int nTypeDepth = xmlReader.Depth;       // store depth of <BitBlockAlarms>
                    while (xmlReader.Read() && (xmlReader.Depth > nTypeDepth) && (xmlReader.Name != "BitBlockAlarms" || xmlReader.NodeType != XmlNodeType.EndElement))
                    {
                        if (xmlReader.Name == "Type" && xmlReader.HasAttributes)	// get one Type
                        {
                            CAlarmTypeDefinition TypeDef = new CAlarmTypeDefinition(AlarmTypes.BitBlock, xmlReader);
                            if (!m_TypeDefs.Contains(TypeDef.Name))				// look for double names
                                m_TypeDefs.Add(TypeDef.Name, TypeDef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each class definition in a public AlarmClass; the order follows Hashtable
        /// enumeration, not the configuration.
        /// </summary>
        internal MelveLor.Alarm.AlarmClass[] GetClasses()
        {
            MelveLor.Alarm.AlarmClass[] CpyClasses = new MelveLor.Alarm.AlarmClass[m_ClassDefs.Count];

            int nIdx = 0;
            foreach (CAlarmClassDefinition Class in m_ClassDefs.Values)
            {
                CpyClasses[nIdx++] = new MelveLor.Alarm.AlarmClass(Class);
            }

            return CpyClasses;
        }

        /// <summary>
        /// Only groups whose On attribute is missing or true are built, in file order. Each group
        /// receives the class and type tables as filled so far, so Classes or Types sections placed
        /// after Groups are not yet in those tables when the group is built.
        /// </summary>
        private void ReadGroups( XmlTextReader xmlReader )
        {
            if( xmlReader.IsEmptyElement && !xmlReader.HasAttributes )
                return;             // if 0 elements nothing was executed, 1 return to get to next element

            int nDepth = xmlReader.Depth;			// store depth of <Groups>
            while( xmlReader.Read() && xmlReader.Depth > nDepth && (xmlReader.Name != "Groups" || xmlReader.NodeType != XmlNodeType.EndElement) )
            {
                if( xmlReader.Name == "Group" && xmlReader.HasAttributes )
                {
                    if (!XMLTools.ReadBoolAttribute(xmlReader, "On", true))		// skip inactive groups
                    {
                        XMLTools.SkipXMLTree(xmlReader);		// goto next || </Group>
                        continue;
                    }

                    CAlarmGroupDefinition GroupDef = new CAlarmGroupDefinition( null, xmlReader, m_ClassDefs, m_TypeDefs );
                    m_GroupDefs.Add( GroupDef );
                }
            }
        }

        /// <summary>
        /// Public copies in configuration order; inactive groups are absent because ReadGroups
        /// never stored them.
        /// </summary>
        internal MelveLor.Alarm.AlarmGroup[] GetGroups()
        {
            MelveLor.Alarm.AlarmGroup[] CpyGroups = new MelveLor.Alarm.AlarmGroup[m_GroupDefs.Count];

            int nIdx = 0;
            foreach (CAlarmGroupDefinition Group in m_GroupDefs)
            {
                CpyGroups[nIdx++] = new MelveLor.Alarm.AlarmGroup(Group);
            }

            return CpyGroups;
        }

        /// <summary>
        /// Linear scan over all definitions that returns only user alarms, so an internal alarm
        /// with the same ID is not found here. If several user alarms share an ID, Hashtable order
        /// decides which one is returned.
        /// </summary>
        internal CAlarmDefinition FindAlarm( uint ID )
        {
            foreach( CAlarmDefinition Alarm in m_AlarmDefs.Values )
            {
                if( Alarm.AlarmID == ID && Alarm.UserAlarm)
                    return Alarm;
            }
            
            return null;
        }

        /// <summary>
        /// Counterpart for non-user alarms; historical reads use it as the last lookup when they
        /// rebuild texts.
        /// </summary>
        internal CAlarmDefinition FindInternalAlarm( uint ID )
        {
            foreach( CAlarmDefinition Alarm in m_AlarmDefs.Values )
            {
                if( Alarm.AlarmID == ID && !Alarm.UserAlarm)
                    return Alarm;
            }

            return null;
        }

        /// <summary>
        /// Searches only the live list, so ID-based clear and acknowledge calls reach a user alarm
        /// only while it has an entry.
        /// </summary>
        internal CAlarmDefinition FindAlarmEntry( uint uiAlarmID )
        {
            foreach( CAlarmListEntry Entry in m_AlarmList.Values )
            {
                if( Entry.AlarmID == uiAlarmID && Entry.UserAlarm )
                    return Entry.AlarmDef;
            }
            return null;
        }
        #endregion

        #region Alarm-Services and methods
        /// <summary>
        /// The key is group tree, a dot and the alarm name, as AddAlarmDef builds it.
        /// </summary>
        internal CAlarmDefinition FindAlarm( string strName )
        {
            return (CAlarmDefinition)m_AlarmDefs[strName];
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when the same group tree and name is added twice.
        /// </summary>
        internal void AddAlarmDef( CAlarmDefinition newAlarm )
        {
            m_AlarmDefs.Add( newAlarm.GrpDef.GroupTree + '.' + newAlarm.Name, newAlarm );
        }

        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        internal void RemoveAlarmDef( CAlarmDefinition Alarm )
        {
            m_AlarmDefs.Remove( Alarm.GrpDef.GroupTree + '.' + Alarm.Name );
        }

        /// <summary>
        /// Group texts are refreshed first so the copies carry texts in the current language.
        /// </summary>
        internal MelveLor.Alarm.AlarmDef[] GetAlarmDefs()
        {
            foreach (CAlarmGroupDefinition Group in m_GroupDefs)
            {
                Group.LanguageChanged();
            }

            int nIdx = 0;
            AlarmDef[] CpyAlarmDefs = new AlarmDef[m_AlarmDefs.Count];
            foreach (CAlarmDefinition Alarm in m_AlarmDefs.Values)
                CpyAlarmDefs[nIdx++] = new AlarmDef( Alarm );
            return CpyAlarmDefs;
        }

        /// <summary>
        /// Unknown names are ignored without error.
        /// </summary>
        internal void SetAlarm( string strName, DateTime dTimeStamp, object[] objTextParams )
        {
            CAlarmDefinition Alarm = (CAlarmDefinition)m_AlarmDefs[strName];
            if( Alarm != null )
                AlarmChange( true, Alarm, dTimeStamp );
        }

        /// <summary>
        /// Same as above, but the two parameters are also stored on the entry when raising it
        /// changes its state.
        /// </summary>
        internal void SetAlarm( string strName, DateTime dTimeStamp, object[] objTextParams, string strParam1, int nParam2 )
        {
            CAlarmDefinition Alarm = (CAlarmDefinition)m_AlarmDefs[strName];
            if( Alarm != null )
                AlarmChange( true, Alarm, dTimeStamp, strParam1, nParam2 );
        }

        /// <summary>
        /// Raises a user alarm described through the public interface. An ID not yet known creates
        /// a definition from the interface data and adds it to its group; a known ID reuses the
        /// stored definition, so changed text or priority in a later call is not applied.
        /// </summary>
        internal void SetNewAlarm( IAlarmDef AlarmDef, DateTime dTimeStamp )
        {
            if (AlarmDef == null || AlarmDef.Group == null || AlarmDef.Class == null)
                return;        // Adding only dynamic alarms with Group and Class

            CAlarmDefinition MyAlarmDef = FindAlarm( AlarmDef.ID );
            if( dTimeStamp == DateTime.MinValue )
                dTimeStamp = TimeTools.Now;
  
            if( MyAlarmDef == null )
            {
                CAlarmGroupDefinition GrpDef = AlarmDef.Group.InternalGroupDef;
                CAlarmClassDefinition ClsDef = AlarmDef.Class.InternalClassDef;
                MyAlarmDef = new CAlarmDefinition( AlarmDef.ID, ClsDef.Name, AlarmDef.LocalizableText, AlarmDef.Priority, AlarmDef.LocalizableParam1, AlarmDef.Param2 );
                MyAlarmDef.GrpDef = GrpDef;
                MyAlarmDef.ClsDef = ClsDef;
                GrpDef.AddAlarm( MyAlarmDef );
            }

            AlarmChange( true, MyAlarmDef, dTimeStamp );
        }

        internal void SetNewAlarm( IAlarmDef AlarmDef, DateTime dTimeStamp, object[] objTextParams )
        {
            SetNewAlarm( AlarmDef, dTimeStamp );            // not used yet
        }

        /// <summary>
        /// Same flow as the two-argument form, but AlarmChange receives the parameters through its
        /// parameter path.
        /// </summary>
        internal void SetNewAlarm( IAlarmDef AlarmDef, DateTime dTimeStamp, object[] objTextParams, string strParam1, int nParam2 )
        {
            if (AlarmDef == null || AlarmDef.Group == null || AlarmDef.Class == null)
                return;        // Adding only dynamic alarms with Group and Class

            CAlarmDefinition MyAlarmDef = FindAlarm( AlarmDef.ID );
            if( dTimeStamp == DateTime.MinValue )
                dTimeStamp = TimeTools.Now;
  
            if( MyAlarmDef == null )
            {
                CAlarmGroupDefinition Group = AlarmDef.Group.InternalGroupDef;
                CAlarmClassDefinition Class = AlarmDef.Class.InternalClassDef;
                MyAlarmDef = new CAlarmDefinition( AlarmDef.ID, Class.Name, AlarmDef.LocalizableText, AlarmDef.Priority, AlarmDef.LocalizableParam1, AlarmDef.Param2 );
                MyAlarmDef.GrpDef = Group;
                MyAlarmDef.ClsDef = Class;
                Group.AddAlarm( MyAlarmDef );
            }

            AlarmChange( true, MyAlarmDef, dTimeStamp, strParam1, nParam2 );
        }

        /// <summary>
        /// The ID is looked up among live user alarm entries only.
        /// </summary>
        internal void ClearAlarm( uint uiAlarmID, DateTime dTimeStamp )
        {
            CAlarmDefinition Alarm = FindAlarmEntry( uiAlarmID );
            if( Alarm != null )
                AlarmChange( false, Alarm, dTimeStamp );
        }

        internal void ClearAlarm( string strName, DateTime dTimeStamp )
        {
            CAlarmDefinition Alarm = (CAlarmDefinition)m_AlarmDefs[strName];
            if( Alarm != null )
                AlarmChange( false, Alarm, dTimeStamp );
        }

        /// <summary>
        /// The definitions are copied first because AlarmChange removes entries from m_AlarmList,
        /// and changing a Hashtable while enumerating its Values throws InvalidOperationException.
        /// </summary>
        internal void ClearAll( DateTime dTimeStamp )
        {
            int nIdx = 0;
            CAlarmDefinition[] Alarms = new CAlarmDefinition[m_AlarmList.Count];
            foreach( CAlarmListEntry Entry in m_AlarmList.Values )
                Alarms[nIdx++] = Entry.AlarmDef;

            foreach( CAlarmDefinition Alarm in Alarms )
                AlarmChange( false, Alarm, dTimeStamp );
        }

        internal void ClearGroup( string strName, DateTime dTimeStamp )
        {
            CAlarmGroupDefinition Group = FindGroup( strName );
            if (Group != null) Group.Clear( dTimeStamp, 0 );
        }

        /// <summary>
        /// The snapshot array is sized for all entries, while nIdx counts only those of the named
        /// class; only that prefix is cleared.
        /// </summary>
        internal void ClearClass( string strName, DateTime dTimeStamp )
        {
            int nIdx = 0;
            CAlarmDefinition[] Alarms = new CAlarmDefinition[m_AlarmList.Count];
            foreach( CAlarmListEntry AlarmEntry in m_AlarmList.Values )
            {
                if( AlarmEntry.ClsDef.Name == strName )
                    Alarms[nIdx++] = AlarmEntry.AlarmDef;
            }

            for( int i = 0; i < nIdx; i++ )
                AlarmChange( false, Alarms[i], dTimeStamp );
        }

        internal void AcknowledgeAlarm( uint uiAlarmID, DateTime dTimeStamp )
        {
            CAlarmDefinition Alarm = FindAlarmEntry( uiAlarmID );
            if( Alarm != null )
                Alarm.Acknowledge( dTimeStamp );
        }

        internal void AcknowledgeAlarm( string strName, DateTime dTimeStamp )
        {
            CAlarmDefinition Alarm = (CAlarmDefinition)m_AlarmDefs[strName];
            if( Alarm != null )
                Alarm.Acknowledge( dTimeStamp );
        }

        /// <summary>
        /// The snapshot keeps the loop independent of any entries removed from the list while
        /// acknowledging.
        /// </summary>
        internal void AcknowledgeAll( DateTime dTimeStamp )
        {
            int nIdx = 0;
            CAlarmDefinition[] Alarms = new CAlarmDefinition[m_AlarmList.Count];
            foreach( CAlarmListEntry Entry in m_AlarmList.Values )
                Alarms[nIdx++] = Entry.AlarmDef;

            foreach( CAlarmDefinition Alarm in Alarms )
                Alarm.Acknowledge( dTimeStamp );
        }

        /// <summary>
        /// The group is found through m_GroupFinder; an unknown name does nothing.
        /// </summary>
        internal void AcknowledgeGroup( string strName, DateTime dTimeStamp )
        {
            CAlarmGroupDefinition Group = FindGroup( strName );
            if (Group != null) Group.Acknowledge( dTimeStamp, 0 );
        }

        internal void AcknowledgeClass( string strName, DateTime dTimeStamp )
        {
            int nIdx = 0;
            CAlarmDefinition[] Alarms = new CAlarmDefinition[m_AlarmList.Count];
            foreach( CAlarmListEntry AlarmEntry in m_AlarmList.Values )
            {
                if( AlarmEntry.ClsDef.Name == strName )
                    Alarms[nIdx++] = AlarmEntry.AlarmDef;
            }

            for( int i = 0; i < nIdx; i++ )
                Alarms[i].Acknowledge( dTimeStamp );
        }
        #endregion

        #region Runtime - Start/Stop und Alarmwechsel
        /// <summary>
        /// Hashtable indexing returns null for an unknown name.
        /// </summary>
        internal CAlarmClassDefinition FindClass( string strName )
        {
            return (CAlarmClassDefinition)m_ClassDefs[strName];
        }

        internal CAlarmGroupDefinition FindGroup( string strName )
        {
            return (CAlarmGroupDefinition)m_GroupFinder[strName];
        }

        /// <summary>
        /// Add throws when the same group name is registered twice.
        /// </summary>
        internal void InsertInGroupFinder( string strGroupName, CAlarmGroupDefinition Group )
        {
            m_GroupFinder.Add( strGroupName, Group );
        }

        /// <summary>
        /// Exposes the ResetAck setting read in ReadConfig.
        /// </summary>
        internal bool ResetAckItems
        {
            get { return m_bResetAck; }
        }

        /// <summary>
        /// The getter always ends with the separator: directory D gives D plus separator, and an
        /// empty directory gives the separator alone.
        /// </summary>
        internal string Filepath
        {
            get { return m_strAlarmDir + FileTools.DirSep; }
            set
            {
                // An empty value clears the directory without refreshing the index or firing the
                // ticker.
                if( string.IsNullOrEmpty( value ))
                {
                    m_strAlarmDir = "";
                }
                else
                {
                    // EnsurePath runs only when the value changes, but the index refresh and the
                    // NewPath ticker happen on every non-empty assignment.
                    if( m_strAlarmDir != value )
                        m_strAlarmDir = FileTools.EnsurePath( value );
                    RefreshFileIndex();
                    Fire_InternalAlarmTicker( MelveLor.Alarm.EventCodes.NewPath, m_strAlarmDir + FileTools.DirSep, 0 );
                }
            }
        }

        /// <summary>
        /// The extension follows the storage type: binary storage uses .VBA, while XML storage and
        /// logbook mode (no storage object) use .VXA.
        /// </summary>
        internal string AlarmFileExtension
        {
            get { return (alarmStorageFile is AlarmStorageBinary) ? ".VBA" : ".VXA"; }
        }

        /// <summary>
        /// Setting it takes effect only in ByInterface mode and with a non-empty name. The name is
        /// held as pending, and the next OpenAlarmDB switches to it because that mode formats the
        /// pending name unchanged.
        /// </summary>
        internal string CurrentFile
        {
            get { return m_strCurrentFile; }
            set
            {
                if( m_PageEvent != PageEvents.ByInterface )
                    return;
                if( string.IsNullOrEmpty( value ))
                    return;

                m_strNewFile = value;
                m_bNewFile   = true;
            }
        }

        /// <summary>
        /// Texts are brought to the current language before the change event is hooked. Then the
        /// page trigger, the group connections and the flush timer are set up. The result is true
        /// even when the trigger variable is unknown; that case is logged instead.
        /// </summary>
        internal bool Start()
        {
            Runtime = true;
            CStateItemSink StateSink = CStateItemSink.GlobalInstance;

            LanguageChangeHandler( null );
            m_LanguageSwitch.InternalLanguageChange += new LanguageSwitchingManager.LanguageChangeHandler( LanguageChangeHandler );

            if( m_PageEvent == PageEvents.ByTrigger && !string.IsNullOrEmpty( m_strPageTrigger ))
            {
                m_lTriggerHandle = StateSink.AddConnection( m_strPageTrigger, this, new InternalStateChangeEventHandler( OnInternalStateChange ), ItemSource.Alarm );
                if( m_lTriggerHandle == 0 )
                    EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.UnknownFileVar", m_strPageTrigger );
            }

            for( int i = 0; i < m_GroupDefs.Count; i++ )
                ((CAlarmGroupDefinition)m_GroupDefs[i]).Connect();

            // Without FlushTime, CloseAlarmDB flushes after every save, so no tick handler is
            // needed.
            if( m_uiFlushTime != 0 )
                SC.SysConti.OneSecondTick += new OneSecondTickHandler( SysConti_OneSecondTick );

            EventLog.Log( EventSource.Alarm, EventCategory.Informational, "Project.Started" );
            return true;
        }

        /// <summary>
        /// Writes cached entries to disk only when the power failure configuration asks for the
        /// alarm cache to be saved.
        /// </summary>
        internal void EnterSaveState()
        {
            PowerFailureConfig PowerFailure = SC.SysConti.SystemConfig.PowerFailure;
            if( PowerFailure.SaveAlarmCache )
                FlushCache();
        }

        /// <summary>
        /// Mirrors Start. The tick handler is removed first so no timed flush runs during shutdown,
        /// and the cache is written while the current file path is still valid. Removing handlers
        /// with new delegate instances works because delegates compare equal by target and method.
        /// </summary>
        internal bool Stop()
        {
            if( m_uiFlushTime != 0 )
                SC.SysConti.OneSecondTick -= new OneSecondTickHandler( SysConti_OneSecondTick );
            FlushCache();

            CStateItemSink StateSink = CStateItemSink.GlobalInstance;
            m_LanguageSwitch.InternalLanguageChange -= new LanguageSwitchingManager.LanguageChangeHandler( LanguageChangeHandler );

            for( int i = 0; i < m_GroupDefs.Count; i++ )
                ((CAlarmGroupDefinition)m_GroupDefs[i]).Disconnect();

            if( !string.IsNullOrEmpty( m_strPageTrigger ))
                StateSink.ReleaseConnection( m_strPageTrigger, this, new InternalStateChangeEventHandler( OnInternalStateChange ));

            Runtime = false;
            // ResetSystem drops definitions and groups, so a later Start needs a fresh Init.
            ResetSystem();
            EventLog.Log( EventSource.Alarm, EventCategory.Informational, "Project.Stopped" );
            return true;
        }

        /// <summary>
        /// A trigger value above zero starts a new file at once, and writing 0 back re-arms the
        /// trigger so the next non-zero value is seen again. In ByTrigger mode the new name carries
        /// the time, so a trigger at 13:05:09 gives a name ending in #13-05-09.
        /// </summary>
        internal void OnInternalStateChange( object sender, InternalStateChangeEventArgs e )
        {
            if( e.ItemHandle == m_lTriggerHandle && Convert.ToInt32( e.NewValue ) > 0 )
            {
                m_bNewFile = true;
                OpenAlarmDB();
                m_bNewFile = false;
                CStateItemSink.GlobalInstance.SetValue( m_lTriggerHandle, 0ul, ChangeSources.Alarm );
            }
        }

        /// <summary>
        /// Forwards without parameters, so the entry keeps whatever parameters it already had.
        /// </summary>
        internal long AlarmChange( bool bAlarmOn, CAlarmDefinition AlarmDef, DateTime dtTimeStamp )
        {
            return AlarmChange( bAlarmOn, AlarmDef, dtTimeStamp, false, null, 0 );
        }

        /// <summary>
        /// Forwards with parameters, which are stored on the entry when its state changes.
        /// </summary>
        internal long AlarmChange( bool bAlarmOn, CAlarmDefinition AlarmDef, DateTime dtTimeStamp, string strParam1, int nParam2 )
        {
            return AlarmChange( bAlarmOn, AlarmDef, dtTimeStamp, true, strParam1, nParam2 );
        }

        /// <summary>
        /// Central state change for one alarm. With a live entry, raising calls Activate and
        /// clearing calls Deactivate; each reports whether the state changed, and only then are
        /// parameters stored and an event fired. Without an entry, raising creates one and fires
        /// New, while clearing only refreshes the definition's state when it reports a first valid
        /// event value. The return value is 0 on every path.
        /// </summary>
        internal long AlarmChange( bool bAlarmOn, CAlarmDefinition AlarmDef, DateTime dtTimeStamp, bool bWithParams, string strParam1, int nParam2 )
        {
            // DateTime.MinValue stands for "now", as in SetNewAlarm.
            if( dtTimeStamp == DateTime.MinValue )
                dtTimeStamp = TimeTools.Now;
            bool bRemove = false;
            // Entries are keyed by the definition object itself.
            CAlarmListEntry AlarmEntry = (CAlarmListEntry)m_AlarmList[AlarmDef];

            if( AlarmEntry != null )
            {
                if( bAlarmOn )
                {
                    if( AlarmEntry.Activate( dtTimeStamp ))
                    {
                        if( bWithParams )
                        {
                            AlarmEntry.LocalizableParam1 = strParam1;
                            AlarmEntry.Param2            = nParam2;
                        }
                        Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Change );
                    }
                }
                else if( AlarmEntry.Deactivate( dtTimeStamp, out bRemove ))
                {
                    // bRemove ends the entry's life: it is unlinked from the definition, dropped
                    // from the list and, for user alarms, removed from its group before Clear is
                    // fired.
                    if( bRemove )
                    {
                        AlarmDef.AlarmListEntry = null;
                        m_AlarmList.Remove( AlarmDef );
                        if( AlarmDef.UserAlarm )
                            AlarmDef.GrpDef.RemoveAlarm( AlarmDef );
                        Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Clear );
                    }
                    else
                        Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Change );
                }
            }
            else if( bAlarmOn )
            {
                AlarmEntry = new CAlarmListEntry( AlarmDef );
                if( bWithParams )
                {
                    AlarmEntry.LocalizableParam1 = strParam1;
                    AlarmEntry.Param2            = nParam2;
                }
                AlarmDef.AlarmListEntry = AlarmEntry;
                // The parameters were set before activation, so the entry already carries them
                // when it is activated and when New fires.
                AlarmEntry.Activate( dtTimeStamp );
                m_AlarmList.Add( AlarmDef, AlarmEntry );
                Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.New );
            }
            else if( AlarmDef.FirstValidEventValue )
            {
                AlarmDef.RefreshState();
            }

            // __ACTIVE_ALARMS receives the number of live entries, which also counts acknowledged
            // and inactive entries still waiting for removal; GetActiveAlarms counts only active
            // states.
            AppServiceSingleton Service = AppServiceSingleton.GetService();
            Service.SetItemValue( "__ACTIVE_ALARMS", m_AlarmList.Count, ChangeSources.System );
            return 0;
        }

        /// <summary>
        /// Returns true only when the acknowledge removed the entry. It returns false when there is
        /// no entry, when the entry is already ActiveAck, when Acknowledge refuses, or when the
        /// entry stays and a Change event fires.
        /// </summary>
        internal bool AcknowledgeAlarm( CAlarmDefinition AlarmDef, DateTime dtTimeStamp )
        {
            if( dtTimeStamp == DateTime.MinValue )
                dtTimeStamp = TimeTools.Now;
            CAlarmListEntry AlarmEntry = (CAlarmListEntry)m_AlarmList[AlarmDef];
            if( AlarmEntry == null || AlarmEntry.State == AlarmStates.ActiveAck )
                return false;

            bool bRemove = false;
            if( !AlarmEntry.Acknowledge( dtTimeStamp, out bRemove ))
                return false;

            // The Clear event fires after the entry is removed, as in AlarmChange, so handlers
            // that look for the next alarm to show no longer find it in the list.
            if( bRemove )
            {
                AlarmDef.AlarmListEntry = null;
                m_AlarmList.Remove( AlarmDef );
                if( AlarmDef.UserAlarm )
                    AlarmDef.GrpDef.RemoveAlarm( AlarmDef );
                Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Clear );
                return true;
            }

            Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Change );
            return false;
        }

        /// <summary>
        /// Same as the definition overload, but for an entry already in hand and stamped with the
        /// current time.
        /// </summary>
        internal bool AcknowledgeAlarm( CAlarmListEntry AlarmEntry )
        {
            if( AlarmEntry.State == AlarmStates.ActiveAck )
                return false;

            DateTime dtNow = TimeTools.Now;
            bool bRemove = false;
            if( !AlarmEntry.Acknowledge( dtNow, out bRemove ))
                return false;

            if( bRemove )
            {
                CAlarmDefinition AlarmDef = AlarmEntry.AlarmDef;
                AlarmDef.AlarmListEntry = null;
                m_AlarmList.Remove( AlarmDef );
                if( AlarmDef.UserAlarm )
                    AlarmDef.GrpDef.RemoveAlarm( AlarmDef );
                Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Clear );
                return true;
            }

            Fire_InternalAlarmChange( AlarmEntry, AlarmEvent.Change );
            return false;
        }

        /// <summary>
        /// Counts Active and Reactivated entries only; for example, entries Active, ActiveAck and
        /// Reactivated give 2.
        /// </summary>
        internal uint GetActiveAlarms()
        {
            uint uiCount = 0;
            foreach( CAlarmListEntry Entry in m_AlarmList.Values )
            {
                if( Entry.State == AlarmStates.Active || Entry.State == AlarmStates.Reactivated )
                    uiCount++;
            }
            return uiCount;
        }

        /// <summary>
        /// Entries in an acknowledged state are put back through Reactivate, and a Change event
        /// fires only for those whose state actually changed.
        /// </summary>
        internal void ResetAlarmAcknowledge()
        {
            foreach( CAlarmListEntry Entry in m_AlarmList.Values )
            {
                if( Entry.State == AlarmStates.InactiveAck || Entry.State == AlarmStates.ActiveAck )
                {
                    if( Entry.Reactivate() )
                        Fire_InternalAlarmChange( Entry, AlarmEvent.Change );
                }
            }
        }

        /// <summary>
        /// Returns an array of CAlarmListEntry in Hashtable order. Later list changes do not alter
        /// the array, but its elements are the live entry objects.
        /// </summary>
        internal Array GetAlarmListCopy()
        {
            if( m_AlarmList == null )
                return null;

            Array Entries = Array.CreateInstance( typeof( CAlarmListEntry ), m_AlarmList.Count );
            m_AlarmList.Values.CopyTo( Entries, 0 );
            return Entries;
        }
        #endregion

        #region Historie/Pagebase - Historische Daten
        /// <summary>
        /// Picks the alarm file with the newest last write time; on equal times the file met later
        /// in the listing wins because of &gt;=. It returns the period name for that write time, or
        /// the bare file name when the paging rule gives none. When no file exists it returns an
        /// empty string and requests a new file. strLastFile receives the newest file's name
        /// without extension.
        /// </summary>
        private string GetLastAlarmFileName( out string strLastFile )
        {
            string strFileName = "";
            DateTime dtLastFilewrite = DateTime.MinValue;
            strLastFile = "";

            DirectoryInfo di      = new DirectoryInfo( m_strAlarmDir );
            FileInfo[]    aryFile = di.GetFiles( '*' + AlarmFileExtension );
            foreach( FileInfo File in aryFile )
            {
                if (File.LastWriteTime >= dtLastFilewrite)
                {
                    // The extension is cut at its last occurrence, so A.VXA gives A.
                    strLastFile = File.Name.Substring( 0, File.Name.LastIndexOf( AlarmFileExtension ));
                    dtLastFilewrite = File.LastWriteTime;
                }
            }
            if( dtLastFilewrite != DateTime.MinValue )
            {
                strFileName  = FormatAlarmFileName( strLastFile, dtLastFilewrite );
                if( strFileName == null )		// invalid event
                    strFileName = strLastFile;	// keep first file
            }
            else
                m_bNewFile   = true;

            return strFileName;
        }

        internal int GetWeek( DateTime dt )
        {
            if (m_Cal == null)
                m_Cal = new GregorianCalendar();

            // ISO-style week: weeks start on Monday and week 1 holds the first four-day week. Days
            // in early January that belong to the previous year's last week are named with that
            // previous year by the ByWeek page rule.
            return m_Cal.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Builds the period name for a time under the paging rule. Ring buffer mode always uses
        /// the single data file. ByMonth formats year and month only, so all saves in one month
        /// give the same name. ByInterface keeps the given default. Any other rule returns null,
        /// and OpenAlarmDB then refuses the save.
        /// </summary>
        private string FormatAlarmFileName( string strDefault, DateTime dtFormatTime )
        {
            if( ArchiveMode == HistoricalArchiveMode.Ringbuffer )
                return "__DATA";

            string strFile;
            switch( m_PageEvent )
            {
            case PageEvents.ByDay:
                strFile = dtFormatTime.ToString( "yyyy-MM-dd" );
                break;
            case PageEvents.ByWeek:
                strFile = TimeTools.WeekName( dtFormatTime, GetWeek( dtFormatTime ) );
                break;
            case PageEvents.ByMonth:
                strFile = dtFormatTime.ToString( "yyyy-MM" );
                break;
            case PageEvents.ByYear:
                strFile = dtFormatTime.ToString( "yyyy" );
                break;
            case PageEvents.ByTrigger:
                // "HH" is the 24-hour clock, so triggers at 01:00 and 13:00 on the same day
                // format to different names.
                strFile = dtFormatTime.ToString( "yyyy-MM-dd#HH-mm-ss" );
                break;
            case PageEvents.ByInterface:
                strFile = strDefault;
                break;
            default:
                return null;
            }

            return strFile;
        }

        /// <summary>
        /// Archives one entry only if its state is enabled in SaveStates. With only In and Out set,
        /// for example, Active, Reactivated, Inactive and Cleared entries are kept, while ActiveAck
        /// and InactiveAck are skipped. The file is prepared, the entry appended, and the close
        /// step decides whether to flush; exceptions are logged, not thrown.
        /// </summary>
        internal void SaveAlarm( CAlarmListEntry Entry )
        {
            bool bSave;
            switch( Entry.State )
            {
            case AlarmStates.InactiveAck:
                bSave = (m_ArchiveCfg & SavedAlarmStates.ClearedUser) != 0;
                break;
            case AlarmStates.Inactive:
            case AlarmStates.Cleared:
                bSave = (m_ArchiveCfg & SavedAlarmStates.Out) != 0;
                break;
            case AlarmStates.ActiveAck:
                bSave = (m_ArchiveCfg & SavedAlarmStates.Acknowledged) != 0;
                break;
            case AlarmStates.Active:
            case AlarmStates.Reactivated:
                bSave = (m_ArchiveCfg & SavedAlarmStates.In) != 0;
                break;
            default:
                return;
            }

            if( !bSave )
                return;

            try
            {
                if( OpenAlarmDB() )
                {
                    Save2AlarmDB( Entry );
                    CloseAlarmDB( false );
                }
            }
            catch( Exception exc )
            {
                EventLog.ExceptionLog( EventSource.Alarm, EventCategory.Error, "Alarm.Exception", exc, "SystemManager.SaveAlarm", exc.Message );
            }
        }

        /// <summary>
        /// Prepares the target file for one save and returns false when no name can be formed;
        /// logbook mode has nothing to open. For time-based paging a changed period name forces a
        /// new file: in ByDay mode the first save after midnight formats a new day name that
        /// differs from m_strNewFile.
        /// </summary>
        private bool OpenAlarmDB()
        {
            try
            {
                if( m_bSaveToLogBook )
                    return true;

                string strFile = FormatAlarmFileName( m_strNewFile, TimeTools.Now );
                if( strFile == null )
                    return false;

                if( m_PageEvent != PageEvents.ByTrigger && m_PageEvent != PageEvents.ByInterface && strFile != m_strNewFile )
                    m_bNewFile = true;

                if( m_bNewFile )
                {
                    // The period name is kept for the next comparison, while the file actually
                    // used can come from the FileName pattern.
                    m_strNewFile = strFile;
                    if( !string.IsNullOrEmpty( m_strFileName ))
                        strFile = LSC.SysConti.FormatLocalizedText( m_strFileName, m_strFileParams );
                    m_strCurrentFile = strFile;
                }

                if( string.IsNullOrEmpty( m_strCurrentFile ))
                    return false;

                if( m_bNewFile )
                {
                    // Entries cached for the old file are written there before the path changes.
                    if( !string.IsNullOrEmpty( m_strCurrentFilePath ))
                        FlushCache();
                    m_strCurrentFilePath = m_strAlarmDir + FileTools.DirSep + m_strCurrentFile + AlarmFileExtension;
                    // Any file already at the new path is cleared through the storage object, so
                    // the new page starts empty.
                    alarmStorageFile.DeleteHistoricalData( m_strCurrentFilePath );
                }
                return true;
            }
            catch( Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Updates the running summary and turns the entry into a HistoricalEntry. MinValue times
        /// and negative priorities count as unset, so the first entry sets both ends of each range.
        /// Cleared is recorded as Inactive and Reactivated as Active in the state mask.
        /// </summary>
        private void Save2AlarmDB( CAlarmListEntry Entry )
        {
            try
            {
                if( m_HistoricalInfoHeader.MinTime == DateTime.MinValue || Entry.ActivationTime < m_HistoricalInfoHeader.MinTime )
                    m_HistoricalInfoHeader.MinTime = Entry.ActivationTime;
                if( m_HistoricalInfoHeader.MaxTime == DateTime.MinValue || Entry.ActivationTime > m_HistoricalInfoHeader.MaxTime )
                    m_HistoricalInfoHeader.MaxTime = Entry.ActivationTime;
                m_HistoricalInfoHeader.AlarmCounter += 1;
                if( m_HistoricalInfoHeader.MinPriority < 0 || Entry.Priority < m_HistoricalInfoHeader.MinPriority )
                    m_HistoricalInfoHeader.MinPriority = Entry.Priority;
                if( m_HistoricalInfoHeader.MaxPriority < 0 || Entry.Priority > m_HistoricalInfoHeader.MaxPriority )
                    m_HistoricalInfoHeader.MaxPriority = Entry.Priority;

                switch( Entry.State )
                {
                case AlarmStates.Inactive:
                case AlarmStates.Cleared:
                    m_HistoricalInfoHeader.States |= AlarmStates.Inactive;
                    break;
                case AlarmStates.InactiveAck:
                    m_HistoricalInfoHeader.States |= AlarmStates.InactiveAck;
                    break;
                case AlarmStates.ActiveAck:
                    m_HistoricalInfoHeader.States |= AlarmStates.ActiveAck;
                    break;
                case AlarmStates.Active:
                case AlarmStates.Reactivated:
                    m_HistoricalInfoHeader.States |= AlarmStates.Active;
                    break;
                }

                HistoricalEntry NewEntry = new HistoricalEntry();
                // The running count doubles as this entry's historical ID.
                NewEntry.uiHistoricalID     = m_HistoricalInfoHeader.AlarmCounter;
                NewEntry.uiAlarmID          = Entry.AlarmID;
                // The language at save time is stored so that reads in another language can
                // rebuild the texts.
                NewEntry.nLCID              = m_LanguageSwitch.CurrentLanguage;
                NewEntry.State              = Entry.State;
                NewEntry.dtInTime           = Entry.ActivationTime;
                NewEntry.dtAckTime          = Entry.AcknowledgeTime;
                NewEntry.dtOutTime          = Entry.DeactivationTime;
                NewEntry.strStateText       = Entry.ClsDef.GetStateText( Entry.State );
                NewEntry.strStateTextID     = Entry.ClsDef.GetStateTextID( Entry.State );
                NewEntry.strParam1          = Entry.LocalizableParam1;
                NewEntry.nParam2            = Entry.Param2;
                NewEntry.strMsgText         = Entry.MessageText;
                NewEntry.strMsgTextSkeleton = Entry.MessageSkeleton;
                NewEntry.nPriority          = Entry.Priority;
                NewEntry.nActivationCounter = Entry.ActivationCounter;
                NewEntry.strGroupName       = Entry.GrpDef.GroupTree;
                NewEntry.strGroupText       = Entry.GrpDef.Text;
                NewEntry.strGroupTextID     = Entry.GrpDef.TextID;
                NewEntry.strClassName       = Entry.ClsDef.Name;
                NewEntry.strAlarmName       = Entry.Name;
                NewEntry.strText            = Entry.Text;

                // Logbook entries are written at once; file entries wait in the cache and raise
                // the dirty count.
                if( m_bSaveToLogBook )
                    LGC.SysConti.SaveAlarm( NewEntry );
                else
                {
                    m_HistoricalCache.Add( NewEntry );
                    m_uiDirty++;
                }
            }
            catch( Exception )
            {
            }
        }

        /// <summary>
        /// Decides whether the cache goes to disk now: when forced, when no FlushTime is set (so
        /// after every save), or when FlushMaxAlarms is set and reached. With FlushTime 10 and
        /// FlushMaxAlarms 20, for example, entries are written on the twentieth cached entry or by
        /// the timer. Retention limits are applied only after a flush.
        /// </summary>
        private void CloseAlarmDB( bool bForce )
        {
            if( m_bSaveToLogBook )
                return;

            if( bForce || m_uiFlushTime == 0 || (m_uiFlushAlarms != 0 && m_uiDirty >= m_uiFlushAlarms) )
            {
                FlushCache();

                if( m_uiMaxFiles != 0 )
                {
                    // Oldest files are deleted until the count limit is met. DeleteOldestFile
                    // never removes the current file and returns 0 when the oldest file is the
                    // current one. In that case the count stays the same and this loop stops.
                    while( m_HistFileIndex.Count > m_uiMaxFiles )
                    {
                        int nIndexCount = m_HistFileIndex.Count;
                        DeleteOldestFile();
                        if( m_HistFileIndex.Count == nIndexCount )
                            break;
                    }
                }

                if( m_uiMaxSizeKb != 0 )
                {
                    // Sizes are in thousands of bytes, the unit that GetFileSizeKb and
                    // RefreshFileIndex store.
                    uint uiTotalSize = 0;
                    foreach( HistIndex Item in m_HistFileIndex.Values )
                        uiTotalSize += Item.Size;

                    // The total is not summed again but lowered by each deleted file's size. With
                    // a limit of 100 and files of 60, 50 and 40 where the 60 one is oldest, that
                    // file is deleted and 90 remains. Subtracting only a smaller value keeps the
                    // unsigned total from wrapping.
                    while( uiTotalSize > m_uiMaxSizeKb )
                    {
                        uint uiDeleted = DeleteOldestFile();
                        if( uiDeleted < uiTotalSize )
                            uiTotalSize -= uiDeleted;
                        if( uiDeleted == 0 )
                            break;
                    }
                }
            }

            // In file mode the NewFile ticker fires whether or not this call flushed.
            if( m_bNewFile )
                Fire_InternalAlarmTicker( MelveLor.Alarm.EventCodes.NewFile, m_strCurrentFilePath, 0 );
            m_bNewFile = false;
        }

        /// <summary>
        /// Checks on every thirtieth tick whether more than FlushTime minutes have passed since the
        /// last timed flush; the reference time is taken on the very first tick only. With one tick
        /// a second and FlushTime 5, the check near 330 seconds is the first whose elapsed time
        /// exceeds 5 minutes, and it forces a flush plus retention.
        /// </summary>
        private void SysConti_OneSecondTick()
        {
            if( m_nCheck == 0 && m_dtLastCheck == DateTime.MinValue )
                m_dtLastCheck = TimeTools.Now;

            if( ++m_nCheck < 30 )
                return;

            m_nCheck = 0;
            TimeSpan tsElapsed = TimeTools.Now - m_dtLastCheck;
            if( tsElapsed.TotalMinutes > m_uiFlushTime )
            {
                m_dtLastCheck = TimeTools.Now;
                CloseAlarmDB( true );
            }
        }

        /// <summary>
        /// Does nothing with an empty cache or while writing is stopped, and the dirty count then
        /// stays as it is. The cache is copied and cleared before writing, and the summary header
        /// is written and reset along with the entries. A file flushed for the first time joins the
        /// index with the storage object's header; its size is updated on every flush.
        /// </summary>
        private void FlushCache()
        {
            if( m_HistoricalCache.Count == 0 || SC.StopWriting )
                return;

            HistoricalEntry[] Entries = (HistoricalEntry[])m_HistoricalCache.ToArray( typeof( HistoricalEntry ));
            m_HistoricalCache.Clear();

            alarmStorageFile.StartWritingEntries( m_strCurrentFilePath );
            alarmStorageFile.WriteEntries( Entries );
            alarmStorageFile.UpdateInfoHeader( m_HistoricalInfoHeader );
            m_HistoricalInfoHeader.ClearValues();

            HistIndex Item = (HistIndex)m_HistFileIndex[m_strCurrentFilePath];
            if( Item == null )
            {
                Item = new HistIndex( alarmStorageFile.FileHeader );
                Item.FileName     = m_strCurrentFilePath;
                Item.CreationTime = TimeTools.Now;
                m_HistFileIndex.Add( Item.FileName, Item );
            }
            Item.Size = GetFileSizeKb( m_strCurrentFilePath );
            m_uiDirty = 0;
        }

        /// <summary>
        /// Rebuilds the index from disk, reading each file's summary from the file itself. In ring
        /// buffer mode only the single data file is indexed, and a missing file leaves the index
        /// empty; an exception in that branch falls through to the directory scan. Files that fail
        /// to read are left out, and sizes are bytes divided by 1000, so 2500 bytes give 2.
        /// </summary>
        private void RefreshFileIndex()
        {
            if (SC.StopReading) return;

            m_HistFileIndex.Clear();		// index should be rebuild

            string strHistoricalFileName;
            HistIndex Item;
            FileInfo fi;

            if(ArchiveMode == HistoricalArchiveMode.Ringbuffer)
            {
                try
                {
                    const string strNameBuffer = "__DATA.VBA";     // binary!

                    Item = new HistIndex(ContentsInfo(strNameBuffer, true));  // index with MinTimeOfAll bis MaxTimeOfAll

                    // The full path has the same form as the directory scan keys, so lookups by
                    // path match.
                    Item.FileName = @"" + m_strAlarmDir + FileTools.DirSep + strNameBuffer;
                    fi = new FileInfo(Item.FileName);
                    if (!fi.Exists) return;               // No ringbuffer in this case actually not ralevant, since entries are wrriten to ringbuffer after start...
                    Item.Size = (uint)(fi.Length/1000);
                    Item.CreationTime = fi.CreationTime;
                    m_HistFileIndex.Add(Item.FileName, Item);
                    return;
                }
                catch{}
            }

            DirectoryInfo di = new DirectoryInfo( m_strAlarmDir );
            FileInfo[]    aryInfo = di.GetFiles( '*' + AlarmFileExtension );

            foreach (FileInfo info in aryInfo)							// alle Files im BasisDir durchsuchen
            {   // get MinMaxTime and Alarmcount of file and write it in Item!
                try
                {
                    if (SC.StopReading) return;
                    Item = new HistIndex(ContentsInfo(info.Name, true));  // index with MinTimeOfAll bis MaxTimeOfAll
                    Item.FileName = @"" + m_strAlarmDir + FileTools.DirSep + info.Name;
                    Item.CreationTime = info.CreationTime;
                    Item.Size = (uint)(info.Length/1000);
                    m_HistFileIndex.Add(Item.FileName, Item);
                }
                catch{}
            }
        }

        /// <summary>
        /// Returns 0 when the file is missing or cannot be read; 999 bytes also give 0 through
        /// integer division.
        /// </summary>
        private uint GetFileSizeKb( string strFileName )
        {
            try{
                FileInfo fi = new FileInfo( strFileName );
                if (fi.Exists)
                    return (uint)(fi.Length/1000);
                return 0;
            }
            catch(Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Gives the time range of one history file, and the logbook index answers in logbook mode.
        /// Otherwise a bare name is placed in the alarm directory and the alarm extension is added
        /// when missing, so Shift becomes directory, separator, Shift and extension. The index
        /// answers first, and the file is consulted only when it is not indexed. The result is
        /// false when the file is unknown or reading is stopped.
        /// </summary>
        internal bool ContentsInfo( string strFileName, out DateTime dtFrom, out DateTime dtTo )
        {
            dtFrom = DateTime.MinValue;
            dtTo   = DateTime.MinValue;

            if (SC.StopReading) return false;

            if (m_bSaveToLogBook)
            {
                LoggingStorageFile File  = LGC.SysConti.Storage.Index.FindStorageFile(strFileName);
                if (File == null) return false; 
                dtFrom = File.MinTimeOfAll;
                dtTo = File.MaxTimeOfAll;
                return true;
            }

            string strPath;
            string strPath2 = Path.GetDirectoryName( strFileName );
            if( strPath2 == null || strPath2.Length == 0 )
                strPath = m_strAlarmDir + FileTools.DirSep + strFileName;     
            else
                strPath = strFileName;						// with path

            if (Path.GetExtension(strFileName) != AlarmFileExtension)
                strPath += AlarmFileExtension;

            HistIndex Item  = (HistIndex)m_HistFileIndex[strPath];
            if( Item != null )
            {
                dtFrom = Item.MinTime;
                dtTo   = Item.MaxTime;
                return true;
            }
            else if( !File.Exists( strPath ))
                return false;

            return HistoricalInfoHeader.TimeSpan( strFileName, ref dtFrom, ref dtTo );
        }

        /// <summary>
        /// Returns a file's summary from the index, unless bFromFile forces a read of the file
        /// header. RefreshFileIndex passes true because it has just cleared the index. A missing
        /// file yields an empty header, while stopped reading and logbook mode yield null.
        /// </summary>
        private HistoricalInfoHeader ContentsInfo( string strFileName, bool bFromFile )
        {
            if (SC.StopReading) return null;

            if (m_bSaveToLogBook)
            {
                return null;
            }

            HistoricalInfoHeader Info = new HistoricalInfoHeader();

            string strPath;
            string strPath2 = Path.GetDirectoryName( strFileName );
            if( strPath2 == null || strPath2.Length == 0 )
                strPath = m_strAlarmDir + FileTools.DirSep + strFileName;
            else
                strPath = strFileName;					// with path
            
            if (Path.GetExtension(strFileName) != AlarmFileExtension)
                strPath += AlarmFileExtension;

            if( !bFromFile )
            {
                HistIndex Item = (HistIndex)m_HistFileIndex[strPath];
                if (Item != null)
                {
                    Info.MinTime      = Item.MinTime;
                    Info.MaxTime      = Item.MaxTime;
                    Info.AlarmCounter = Item.AlarmCounter;
                    Info.MinPriority  = Item.MinPriority;
                    Info.MaxPriority  = Item.MaxPriority;
                    Info.States       = Item.States;
                    return Info;
                }
            }

            if( !File.Exists( strPath ))
                return Info;
            
            alarmStorageFile.LoadHistoricalInfo(strPath, Info);
            
            return Info;
        }

        /// <summary>
        /// Rebuilds the index, then keeps files whose time range overlaps the request; a MinValue
        /// bound leaves that side open. A file covering 08:00 to 12:00, for example, is skipped for
        /// a request starting at 12:30. Names come back without directory and extension, in
        /// Hashtable order.
        /// </summary>
        internal ArrayList EnumFiles( DateTime dtFrom, DateTime dtTo )
        {
            if (SC.StopReading) return null;

            RefreshFileIndex();

            ArrayList arrResult = new ArrayList();
            foreach( HistIndex Item in m_HistFileIndex.Values )
            {
                if( (dtFrom != DateTime.MinValue && Item.MaxTime < dtFrom) ||
                    (dtTo   != DateTime.MinValue && Item.MinTime > dtTo) )
                    continue;

                arrResult.Add( Path.GetFileNameWithoutExtension( Item.FileName ) );
            }

            return arrResult;
        }

        /// <summary>
        /// Forwards a successful logbook result to the async subscribers; a failed request forwards
        /// nothing. The finally block clears the pending request so GetHistoricalAlarms accepts the
        /// next one.
        /// </summary>
        private void log_AsyncLoggingRequestFinished( System.Object sender, MelveLor.Logbook.AsyncRequestSuccessArgs e )
        {
            try
            {
                if (!e.Success) return;

                if (AsyncAlarmRequestChain != null)
                    AsyncAlarmRequestChain(this, m_logBook.Result.Entries);
            }
            catch (Exception exc)
            {  
                EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.ResultFromLogbookException", exc, exc.Message);
            }
            finally
            { 
                m_logBook = null;
            }
        }

        /// <summary>
        /// Follows one of three paths: logbook mode starts a logbook query, the async path
        /// schedules a file read on a timer, and the sync path reads at once into Alarms. The
        /// logbook and async paths leave Alarms null and deliver their results through
        /// AsyncAlarmRequestChain.
        /// </summary>
        internal bool GetHistoricalAlarms(  string strFilename, HistoricalAlarmFilter Filter, 
                                            bool bAsync,
                                            out ArrayList Alarms )
		{ 	// file without path and extension or complete path+name+extension
            Alarms = null;
            if( SC.StopReading ) return false;

            if (m_bSaveToLogBook)
            {
                if (m_logBook != null) return false; // only one request at a time

                HistoricalLoggingFilter F = new HistoricalLoggingFilter();
                F.EntryTypes = LoggingEntryTypes.Alarm;
                if (Filter != null) 
                {
                    F.MaxTime = Filter.MaxTime;
                    F.MinTime = Filter.MinTime;
                    if (!string.IsNullOrEmpty(Filter.User))
                        F.Users.Add(Filter.User);
                    if (!string.IsNullOrEmpty(Filter.DesiredGroups))
                    {
                        // DesiredGroups is a semicolon-separated list, and each part becomes a
                        // category, so A;B gives two categories.
                        string[] str = Filter.DesiredGroups.Split(';');
                        foreach (string s in str)
                            F.Categories.Add(new HistoricalCategory(s));
                    }
                    m_logBook = new HistoricalAlarmLogging();
                    m_logBook.Filter = F;
                    m_logBook.AlarmFilter = Filter;
                    m_logBook.AsyncLoggingRequestFinished += new AsyncLoggingRequestFinishedHandler(log_AsyncLoggingRequestFinished);
                    // The query runs with the file name and an unlimited time span; its result
                    // arrives through log_AsyncLoggingRequestFinished.
                    m_logBook.GetHistoricalData("", strFilename, 0, TimeSpan.MaxValue);
                }
                return true;
            }

            else if( bAsync )
            {
                // Refused when nobody listens for the result or when a request is still pending.
                if( AsyncAlarmRequestChain == null || m_AsyncTimer != null )
                    return false;
  
                // A Windows Forms timer raises Tick on the thread that runs the message loop, so
                // the read runs there after this call returns.
                m_AsyncTimer = new Timer();
                m_AsyncTimer.Interval = 1;
                m_AsyncTimer.Tick += new System.EventHandler(AsyncAlarmRequest);

                if( strFilename != null )
                    m_strAsyncFilename = strFilename;
                else
                    m_strAsyncFilename = "";

                // The filter is cloned here so the deferred read uses this call's values.
                m_AsyncFilter       = Filter.Clone();
                m_AsyncTimer.Enabled = true;
                return true;
            }
            else
            {
                Alarms = InternalGetHistoricalAlarms( strFilename, Filter );
                return true;
            }
        }

        // INTERNAL_ASYNC: Event - externer Alarme
        internal event InternalAsyncAlarmRequestEventHandler AsyncAlarmRequestChain;

        /// <summary>
        /// Runs once: the timer is disabled first so Tick does not repeat during the read. On an
        /// exception the subscribers receive an empty list. The timer is then disposed and cleared
        /// so that a new async request can be made.
        /// </summary>
        private void AsyncAlarmRequest( Object myObject, EventArgs myEventArgs )
        {
            m_AsyncTimer.Enabled = false;
            try
            {
                if (AsyncAlarmRequestChain != null)
                {
                    ArrayList Entries = InternalGetHistoricalAlarms(m_strAsyncFilename, m_AsyncFilter);
                    AsyncAlarmRequestChain(this, Entries);
                }
            }
            catch (Exception exc)
            {  
                EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", exc, "SystemManager.AsyncAlarmRequest", exc.Message);                                                   
                AsyncAlarmRequestChain(this, new ArrayList()); // fire empty result in Exception
            }
            m_AsyncTimer.Dispose();
            m_AsyncTimer = null;
        }

        /// <summary>
        /// Reads entries through the storage object from one named file or from every indexed file,
        /// then binds them to live definitions and sorts them by activation time. Ring buffer mode
        /// always reads the data file. A named file that is not in the index gives an empty result,
        /// because the read loop needs its index item.
        /// </summary>
        private ArrayList InternalGetHistoricalAlarms( string strFilename, IHistoricalAlarmFilter filter )
        {
            List<HistoricalAlarmItem> alarms = new List<HistoricalAlarmItem>();

            int         nCount   = 0;
            HistoricalInfoHeader     Info       = null;
            IEnumerator IterFiles = null;
            string      strPath  = null;

            if (ArchiveMode == HistoricalArchiveMode.Ringbuffer) strFilename = "__DATA";

            if( !string.IsNullOrEmpty(strFilename))				// only one file
            {
                strPath = m_strAlarmDir + FileTools.DirSep + strFilename + AlarmFileExtension;
                nCount  = 1;
                Info    = (HistoricalInfoHeader)m_HistFileIndex[strPath];
            }
            else
            {										// all files
                nCount    = m_HistFileIndex.Count;
                IterFiles = m_HistFileIndex.Values.GetEnumerator();
                if( IterFiles.MoveNext() )
                {
                    Info    = (HistoricalInfoHeader)( IterFiles.Current );
                    strPath = ((HistIndex)(IterFiles.Current)).FileName;
                }
            }

            // Cached entries are written first so that the read includes them.
            FlushCache();

            // The storage object applies the filter and the display language during ReadEntries.
            this.alarmStorageFile.Filter = new HistoricalEntryFilter(filter);
            this.alarmStorageFile.CurrentLanguage = m_LanguageSwitch.CurrentLanguage;

            while( strPath != null && Info != null )
            {
                try
                {
                    if (SC.StopReading) return null;
                    alarms.AddRange(this.alarmStorageFile.ReadEntries(strPath));
                }
                catch{}

                // For a single named file nCount is 1, so the loop ends after that file.
                if( nCount > 1 && IterFiles.MoveNext() )
                {
                    Info    = (HistoricalInfoHeader)( IterFiles.Current );
                    strPath = ((HistIndex)(IterFiles.Current)).FileName;
                }
                else
                {
                    strPath = null;
                }
            }

            // now change the live values of the text creation.
            foreach (HistoricalAlarmItem alarm in alarms)
            {
                HistoricalEntry Entry = alarm.Entry;
                Entry.GroupDef  = FindGroup( Entry.strGroupName );
                Entry.ClassDef  = FindClass( Entry.strClassName );

                // Texts are rebuilt only for entries saved in another language.
                if (this.m_LanguageSwitch.CurrentLanguage != Entry.nLCID)
                {
                    // create new text
                    try
                    {
                        // Lookup order is full name, then user alarm ID, then internal alarm ID;
                        // when none matches, the access below throws and the catch takes over.
                        CAlarmDefinition Alarm = FindAlarm(Entry.AlarmName);
                        if (Alarm == null) Alarm = FindAlarm(Entry.uiAlarmID);
                        if (Alarm == null) Alarm = FindInternalAlarm(Entry.uiAlarmID);

                        if (Alarm.UserAlarm)
                        {
                            Entry.strMsgText = this.m_LanguageSwitch.GetUserText(Entry.strMsgTextSkeleton, null);
                        }
                        else
                        {
                            if (Alarm.Type == AlarmTypes.Bit)			// bit does not have subbit types
                            {
                                Entry.strMsgText = this.m_LanguageSwitch.GetAlarmGroupText(Entry.strMsgTextSkeleton);
                            }
                            else
                            {
                                // Typed alarms join group text and type text by replacing @J@. In
                                // Alarm text mode the type text goes into the group text; in the
                                // other mode the group text goes into the type text.
                                string strGrp = this.m_LanguageSwitch.GetAlarmGroupText(Entry.strMsgTextSkeleton);
                                string strTyp = this.m_LanguageSwitch.GetAlarmTypeText(Alarm.Type, Alarm.TypeTextID);
                                if (Alarm.TextMode == TextMode.Alarm)
                                    Entry.strMsgText = strGrp.Replace("@J@", strTyp);
                                else
                                    Entry.strMsgText = strTyp.Replace("@J@", strGrp);
                            }
                        }
                    }
                    catch
                    {
                        // Any failure falls back to the group text built from the stored skeleton.
                        Entry.strMsgText = this.m_LanguageSwitch.GetAlarmGroupText(Entry.strMsgTextSkeleton);
                    }

                    Entry.strGroupText = this.m_LanguageSwitch.GetAlarmGroupText	(Entry.strGroupTextID);
                    Entry.strStateText = this.m_LanguageSwitch.GetAlarmClassText(Entry.strStateTextID);
                }
            }

            // Oldest activation comes first. List.Sort is not stable, so entries with equal times
            // have no fixed order among themselves.
            alarms.Sort(new OldestInTimeSorter());       // sort by time

            return new ArrayList(alarms);
		}

        /// <summary>
        /// Orders historical items by activation time, earlier first; equal times compare as 0.
        /// </summary>
        private class OldestInTimeSorter : IComparer<HistoricalAlarmItem>
        {
            public int Compare(object EntryX, object EntryY)
            {
                if (((HistoricalAlarmItem)EntryX).ActivationTime < ((HistoricalAlarmItem)EntryY).ActivationTime)
                    return -1;
                else if (((HistoricalAlarmItem)EntryX).ActivationTime > ((HistoricalAlarmItem)EntryY).ActivationTime)
                    return 1;
                return 0;
            }

            public int Compare(HistoricalAlarmItem entryX, HistoricalAlarmItem entryY)
            {
                if (entryX.ActivationTime < entryY.ActivationTime)
                    return -1;
                else if (entryX.ActivationTime > entryY.ActivationTime)
                    return 1;
                return 0;
            }
        }

        // Wenn die aelteste Datei geloescht wird, 
        // muss sie aus dem Index entfernt werden.
        private uint DeleteOldestFile( )
        {
            // Finds the indexed file with the earliest creation time (the first one met on ties)
            // and deletes it unless it is the current file. Returns its size in thousand-byte
            // units, or 0 when the index is empty or the oldest file is the current one.
            string	 strFileName   = "";
            DateTime dtFileCreation= DateTime.MaxValue;
            uint     uiSize        = 0;

            foreach( HistIndex Item in m_HistFileIndex.Values )
            {
                if( Item.CreationTime < dtFileCreation )
                {
                    dtFileCreation   = Item.CreationTime;
                    strFileName = Item.FileName;
                    uiSize      = Item.Size;
                }
            }
            if( dtFileCreation != DateTime.MaxValue &&
                strFileName != m_strCurrentFilePath )	// nicht die aktuelle Datei !
            {
                alarmStorageFile.DeleteHistoricalData(strFileName);

                m_HistFileIndex.Remove( strFileName );
                return uiSize;
            }
            else
                return 0;
        }
        #endregion
        #region Events -- changes and tickers
        // Liste aller Clients registrieren sich mit ihrem Event
        internal event InternalAlarmChangeEventHandler	  AlarmChangeChain;	// Alarmstatus aendert sich
        internal event MelveLor.Alarm.AlarmTickerHandler AlarmTickerChain;// Alarmverwaltunganzeigen

        /// <summary>
        /// Handler exceptions are logged and not passed to the caller that changed the alarm; a
        /// throwing subscriber stops the later subscribers of that call.
        /// </summary>
        private void Fire_InternalAlarmChange( CAlarmListEntry AlarmEntry, AlarmEvent ev )
        {
            try
            {
                if( AlarmChangeChain != null )
                    AlarmChangeChain( this, new InternalAlarmChangeEventArgs( AlarmEntry, ev ) );		// Event feuern
            }
            catch( Exception exc )
            {
                EventLog.ExceptionLog( EventSource.Alarm, EventCategory.Error, "Alarm.Exception", exc, "SystemManager.Fire_InternalAlarmChange", exc.Message );
            }
        }

        /// <summary>
        /// Ticker events such as NewPath and NewFile get the same logging of handler exceptions.
        /// </summary>
        private void Fire_InternalAlarmTicker( MelveLor.Alarm.EventCodes code, string strParam1, int nParam2 )
        {
            try
            {
                if( AlarmTickerChain != null )
                    AlarmTickerChain( this,
                        new MelveLor.Alarm.AlarmTickerEventArgs( code, strParam1, nParam2 ) ); // fire event	
            }
            catch( Exception exc )
            {
                EventLog.ExceptionLog( EventSource.Alarm, EventCategory.Error, "Alarm.Exception", exc, "SystemManager.Fire_InternalAlarmTicker", exc.Message );
            }
        }
		#endregion

        #region Language Change
        /// <summary>
        /// args is never read, which lets Start call this with null to bring texts up to date.
        /// Classes, then groups, then live entries are refreshed.
        /// </summary>
        private void LanguageChangeHandler( LanguageSwitchingManager.LanguageChangeEventArgs args )		// language has changed
        {
            foreach( CAlarmClassDefinition Class in m_ClassDefs.Values )
                Class.LanguageChanged();

            foreach (CAlarmGroupDefinition group in m_GroupDefs)
                group.LanguageChanged();

            foreach (CAlarmListEntry Entry in m_AlarmList.Values)
                Entry.LanguageChanged();
        }
        #endregion

        /// <summary>
        /// Registers default texts under the keys that this class's EventLog calls use, such as
        /// Alarm.UnknownFileVar in Start. It runs in the constructor, and so on the first
        /// GlobalInstance read.
        /// </summary>
        private void AddSystemTexts()
        {
            LSC.SysConti.AddSystemText("Alarm.Caption",				"Alarmverwaltung" );
            LSC.SysConti.AddSystemText("Alarm.EmptyEventVar",		"Keine Ereignisvariable fuer Alarm {0}.{1} angegeben!" );
            LSC.SysConti.AddSystemText("Alarm.ReaderException",		"Exception bei Einlesen von Alarm {0}.{1} ! Meldung = {3}" );
            LSC.SysConti.AddSystemText("Alarm.NoAckVar",			"Quittiervariable {0} von Alarm {1} unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.NoStateVar",			"Statusvariable {0} von Alarm {1} unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.NoEventVar",			"Ereignisvariable {0} von Alarm {1} unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.ClassException",		"Exception bei Alarmklasse {0}! Meldung: {1}" );
            LSC.SysConti.AddSystemText("Alarm.GroupException",		"Exception bei Alarmgruppe {0}! Meldung: {1}" );
            LSC.SysConti.AddSystemText("Alarm.UnknownInactiveVar",	"Deaktivierungsvariable {0} von Alarmgruppe {1} unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.UnknownAckVar",		"Quittiervariable {0} von Alarmgruppe {1} unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.UnknownFileVar",		"Dateitriggervariable {0} von Alarmhistorie unbekannt!" );
            LSC.SysConti.AddSystemText("Alarm.Exception",			"Im System Alarmverwaltung ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}" );
            LSC.SysConti.AddSystemText("Alarm.UnknownAlarmType",	"Unbekannter Alarmtyp {0} in Gruppe {1} bei Alarm {2}!" );
            LSC.SysConti.AddSystemText("Alarm.ResultFromLogbookException","Das Auswerten historischer Alarme aus dem Logbuch hat eine Exception ausgeloest! Beschreibung: {0}");
        }
        
        /// <summary>
        /// Linear search by NameHash over the configured groups that returns the first match;
        /// unlike FindGroup(string), it does not use m_GroupFinder.
        /// </summary>
        internal CAlarmGroupDefinition FindGroup(int nHash)
        {
            foreach (CAlarmGroupDefinition MyGroup in m_GroupDefs)
            {
                if (MyGroup.NameHash == nHash)
                {
                    return MyGroup;
                }
            }

            return null;
        }
	}
}
