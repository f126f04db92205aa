/*
 * Turns one trend element read from XML into a recorder for a single process value. The
 * constructor only stores attribute strings; Connect, which needs ArchiveDef set first, turns each
 * limit, surrogate, hysteresis and error setting into either a number or a live subscription
 * through the shared CValueItemSink, and subscribes to the recorded item. Value changes reach
 * OnInternalValueChange, which updates a setting or passes the recorded value to CookData for
 * error substitution, hysteresis and clamping into m_CurrentData. Record runs once per sampling
 * cycle: it filters that value, appends a new sample or moves the end of a flat stretch, and then
 * trims the RAM list or flushes it to HDStorage. GetTrendData reads a time range back, flushing
 * pending samples first for disk archives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Trend;
using static MelveLor.Tools;
using MelveLor.Internals.XML;
using System.Threading;


namespace MelveLor.Internals.Trend
{
	internal class CTrendDefinition
	{
    /// <summary>
    /// Selects how CookData builds the hysteresis band. Absolute uses m_dftHysVal in value units.
    /// Promill uses m_dftHysVal per mille of |Max - Min|. Value uses m_dftHysVal per mille of the
    /// absolute new value.
    /// </summary>
    enum HysteresisModes { Absolute, Promill, Value };
    /// <summary>
    /// Record picks Cache when m_nCacheSize is above 0 and HD otherwise, whatever the archive's
    /// RecordLocation is.
    /// </summary>
    enum StoreMode { Circle, Cache, HD };
    /// <summary>
    /// Cast straight from the integer "Filter" attribute with no range check, so a number outside
    /// the enum goes to the default branch of Filter and the value passes through raw.
    /// </summary>
    enum FilterModes { NoFilter, Mittelwert, Mittelung, Maximum, Minimum};

    /// <summary>
    /// Connect sets one bit for each setting whose attribute is non-empty. CookData tests these
    /// bits rather than the handles or the values.
    /// </summary>
    [Flags]
    enum TrendConfig { WithMax = 1, WithMin = 2, WithSurMax = 4, WithSurMin = 8, WithHysteresis = 16, WithErrorVal = 32 };

    /// <summary>
    /// Set from the static counter in the constructor. For disk archives, Connect replaces it with
    /// the id from HDStorage.AddTrend, and every later storage call uses it as the key.
    /// </summary>
    uint m_uiTrendID;
    int  m_nIndex;

    string m_strName;
    string m_strTrendItem;

    CArchiveDefinition m_ArchiveDef;

    double m_dftMinVal;
    double m_dftMaxVal;
    double m_dftHysVal;
    string m_strComment;

    /// <summary>
    /// Set by SetNewFile and used and cleared by the next Record, but only when the archive is
    /// stored on disk.
    /// </summary>
    bool _newFile = false;

    /// <summary>
    /// Shared by all instances and pre-incremented, so the first trend built gets ID 1.
    /// </summary>
    static uint m_uiNextUniqueTrendID;

    LanguageSwitchingManager m_LanguageSwitch;
    /// <summary>
    /// A handle of 0 means no subscription. Disconnect skips such handles, and
    /// OnInternalValueChange matches incoming events against these fields.
    /// </summary>
    long m_lTrendItemHandle;

    CTrendSystem m_TrendSystem;
    TrendConfig  m_Config;

    /// <summary>
    /// When above 0, Record keeps samples in m_DataCache and flushes them once more than this many
    /// cycles have passed since the last flush.
    /// </summary>
    int m_nCacheSize;

    /// <summary>
    /// Each setting string holds the raw attribute. The handle beside it is non-zero only when the
    /// string was taken as an item name and the subscription succeeded.
    /// </summary>
    string m_strMaximum;
    long   m_lMaxHandle;
    string m_strMinimum;
    long   m_lMinHandle;

    string m_strSurMaximum;
    long   m_lSurMaxHandle;
    double m_dftSurMaxVal;
    string m_strSurMinimum;
    long   m_lSurMinHandle;
    double m_dftSurMinVal;

    HysteresisModes m_HysMode;
    string  m_strHysteresis;
    long    m_lHysHandle;

    string m_strErrorValue;
    long   m_lErrorHandle;
    double m_dftErrorVal;

    CValueItemSink m_KernelConnection;

    /// <summary>
    /// Counts Record calls since the last flush while caching is on. Both flush methods reset it to
    /// 0.
    /// </summary>
    int m_nCacheCycles;
    /// <summary>
    /// For RAM archives this list is the archive itself. For disk archives it holds the samples not
    /// yet handed to storage.
    /// </summary>
    List<DataSample> m_DataCache;
    /// <summary>
    /// Latest cooked value, timestamp and state bits. CookData writes it on every value change and
    /// Record reads it on every cycle.
    /// </summary>
    DataSample m_CurrentData;
    /// <summary>
    /// Last sample appended. Change detection in Record and hysteresis in CookData compare against
    /// it, and null makes the next Record start a fresh sample.
    /// </summary>
    DataSample m_LastSample;
    OPCQuality m_CurrentQuality;
    OPCQuality m_LastQuality;

    /// <summary>
    /// Filter history. Windowed modes keep up to m_nFilterDepth values; the running modes keep only
    /// one value, in element 0.
    /// </summary>
    ArrayList m_LastValues = new ArrayList();
    FilterModes m_FilterMode;
    int m_nFilterDepth;
    int m_nFilterCount;

    HDStorage m_Storage;


		/// <summary>
		/// Any exception is logged as fatal and not rethrown, so the caller still gets an instance
		/// whose later fields may be unset.
		/// </summary>
		internal CTrendDefinition(XmlTextReader xmlReader, int nIndex)
		{
      try
      {
        m_LanguageSwitch = LSC.SysConti;

        m_strName = XMLTools.ReadStringAttribute(xmlReader, "Name", "");
        // GetAttribute returns null for a missing attribute. Connect skips null or empty strings
        // through IsNullOrEmpty.
        m_strTrendItem = xmlReader.GetAttribute("TrendItm");

        m_strMaximum = xmlReader.GetAttribute("Max");
        m_strMinimum = xmlReader.GetAttribute("Min");

        m_strSurMaximum = xmlReader.GetAttribute("SurrogateMax");
        m_strSurMinimum = xmlReader.GetAttribute("SurrogateMin");


        m_HysMode = (HysteresisModes)XMLTools.ReadIntAttribute(xmlReader, "HysteresisMode", (int)HysteresisModes.Absolute);
        m_strHysteresis = xmlReader.GetAttribute("Hysteresis");

        m_strErrorValue = xmlReader.GetAttribute("ErrorValue");

        m_FilterMode = (FilterModes)XMLTools.ReadIntAttribute(xmlReader, "Filter", 0);
        m_nFilterDepth = XMLTools.ReadIntAttribute(xmlReader, "FilterDepth", 0);

        m_strComment = XMLTools.ReadStringAttribute(xmlReader, "Cmt", "");

        // Pre-increment on the shared counter: the first instance gets 1, the second 2.
        m_uiTrendID = ++m_uiNextUniqueTrendID;
        m_nIndex = nIndex;

        m_CurrentData = new DataSample();
        m_DataCache = new List<DataSample>();

        // A missing trend item is only logged. The trend is still built, and Connect then
        // subscribes nothing for the recorded value.
        if (m_strTrendItem == null || m_strTrendItem.Length == 0)
        {
          EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.NoTrendVar", Name);
        }

        m_TrendSystem = CTrendSystem.GlobalInstance;
        m_KernelConnection = CValueItemSink.GlobalInstance;
      }
      catch (Exception EEx)
      {
        EventLog.ExceptionLog(EventSource.Trend, EventCategory.Fatal, "Trend.TrendExc", EEx, Name, EEx.Message);
      }
		}

    #region Eigenschaften
    internal uint ID
    {
      get { return m_uiTrendID; }
    }

    internal int Index
    {
      get { return m_nIndex; }
    }

    internal string Name
    {
      get { return m_strName; }
    }

    internal string Text
    {
      // Returns an empty string until ArchiveDef has been assigned.
      get { if (ArchiveDef != null) return m_LanguageSwitch.GetTrendText(ArchiveDef.Name, Name); else return ""; }
    }

    internal string TextID
    {
      // Example: archive "A" with trend "T" gives "@ArchiveSystem.A.T".
      get { if (ArchiveDef != null) return String.Format("@ArchiveSystem.{0}.{1}", ArchiveDef.Name, Name); else return ""; }
    }

    internal string TrendItem
    {
      get { return m_strTrendItem; }
    }

    internal SampleStates State
    {
      get { return m_CurrentData.State; }
      set { m_CurrentData.State = value; }
    }

    internal CArchiveDefinition ArchiveDef
    {
      get { return m_ArchiveDef; }
      set { m_ArchiveDef = value; }
    }

    internal double Minimum
    {
      get { return m_dftMinVal; }
    }

    internal double Maximum
    {
      get { return m_dftMaxVal; }
    }

    internal double Hysteresis
    {
      get { return m_dftHysVal; }
    }

    internal string Comment
    {
      get { return m_strComment; }
    }
    #endregion

    internal void Connect(HDStorage Storage, int nCacheSize)
    {
      m_nCacheSize = nCacheSize;
      m_Storage = Storage;

      // register variables at database
      if (m_ArchiveDef.RecordLocation == RecordLocations.HD && Storage != null)
      {
        // Registers the trend with the disk database and adopts the returned id in place of the
        // counter-based one.
        m_uiTrendID = HDStorage.AddTrend(m_ArchiveDef.ID, m_strName, Text, TypeCode.DateTime, m_strComment);
        // When the current file holds no samples for this trend yet, the next sample is marked as
        // the first in the file.
        if (Storage.CountTrendSamplesInCurrentFile(m_uiTrendID) == 0) m_CurrentData.State |= SampleStates.FirstValueinNewFile;
      }
      // Makes the first Record after connecting store a sample unconditionally, and makes CookData
      // skip hysteresis on that first value.
      m_CurrentData.State |= SampleStates.StartedRecording;

      // get connection handle
      ItemAssignment Error;

      if (!String.IsNullOrEmpty(m_strMaximum))
      {
        if (char.IsDigit(m_strMaximum[0]) || m_strMaximum[0] == '-') m_dftMaxVal = Convert.ToDouble(m_strMaximum);
        else
        {
          m_lMaxHandle = m_KernelConnection.AddConnection(m_strMaximum, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lMaxHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownMaxVar", m_strMaximum, Name);
          }
        }
        // The flag is set whether the value came from a literal or from a subscription, including
        // one that returned handle 0.
        m_Config |= TrendConfig.WithMax;
      }

      if (!String.IsNullOrEmpty(m_strMinimum))
      {
        if (char.IsDigit(m_strMinimum[0]) || m_strMinimum[0] == '-') m_dftMinVal = Convert.ToDouble(m_strMinimum);
        else
        {
          m_lMinHandle = m_KernelConnection.AddConnection(m_strMinimum, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lMinHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownMinVar", m_strMinimum, Name);
          }
        }
        m_Config |= TrendConfig.WithMin;
      }

      if (!String.IsNullOrEmpty(m_strSurMaximum))
      {
        if (char.IsDigit(m_strSurMaximum[0]) || m_strSurMaximum[0] == '-') m_dftSurMaxVal = Convert.ToDouble(m_strSurMaximum);
        else
        {
          m_lSurMaxHandle = m_KernelConnection.AddConnection(m_strSurMaximum, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lSurMaxHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownSurMaxVar", m_strSurMaximum, Name);
          }
        }
        m_Config |= TrendConfig.WithSurMax;
      }

      if (!String.IsNullOrEmpty(m_strSurMinimum))
      {
        if (char.IsDigit(m_strSurMinimum[0]) || m_strSurMinimum[0] == '-') m_dftSurMinVal = Convert.ToDouble(m_strSurMinimum);
        else
        {
          m_lSurMinHandle = m_KernelConnection.AddConnection(m_strSurMinimum, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lSurMinHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownSurMinVar", m_strSurMinimum, Name);
          }
        }
        m_Config |= TrendConfig.WithSurMin;
      }

      if (!String.IsNullOrEmpty(m_strHysteresis))
      {
        if (char.IsDigit(m_strHysteresis[0]) || m_strHysteresis[0] == '-') m_dftHysVal = Convert.ToDouble(m_strHysteresis);
        else
        {
          m_lHysHandle = m_KernelConnection.AddConnection(m_strHysteresis, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lHysHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownHystVar", m_strHysteresis, Name);
          }
        }
        m_Config |= TrendConfig.WithHysteresis;
      }

      if (!String.IsNullOrEmpty(m_strErrorValue))
      {
        if (char.IsDigit(m_strErrorValue[0]) || m_strErrorValue[0] == '-') m_dftErrorVal = Convert.ToDouble(m_strErrorValue);
        else
        {
          m_lErrorHandle = m_KernelConnection.AddConnection(m_strErrorValue, this,
            new InternalValueChangeEventHandler(OnInternalValueChange),
            ItemSource.Trend, out Error);
          if (m_lErrorHandle == 0)
          {
            EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownErrorVar", m_strErrorValue, Name);
          }
        }
        m_Config |= TrendConfig.WithErrorVal;
      }

      // The recorded item has no literal form; it is always subscribed.
      if (!String.IsNullOrEmpty(m_strTrendItem))
      {
        m_lTrendItemHandle = m_KernelConnection.AddConnection(m_strTrendItem, this,
          new InternalValueChangeEventHandler(OnInternalValueChange),
          ItemSource.Trend, out Error);
        if (m_lTrendItemHandle == 0)
        {
          EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.UnknownRecordVar", m_strTrendItem, Name);
        }      
      }
    }

    /// <summary>
    /// Releases only the handles that are non-zero. The handle fields keep their values afterwards.
    /// </summary>
    internal void Disconnect()
    {
      // release connection
      if (m_lTrendItemHandle != 0) m_KernelConnection.ReleaseConnection(m_lTrendItemHandle, this);

      if (m_lMaxHandle != 0) m_KernelConnection.ReleaseConnection(m_lMaxHandle, this);
      if (m_lMinHandle != 0) m_KernelConnection.ReleaseConnection(m_lMinHandle, this);

      if (m_lSurMaxHandle != 0) m_KernelConnection.ReleaseConnection(m_lSurMaxHandle, this);
      if (m_lSurMinHandle != 0) m_KernelConnection.ReleaseConnection(m_lSurMinHandle, this);

      if (m_lHysHandle != 0) m_KernelConnection.ReleaseConnection(m_lHysHandle, this);
      if (m_lErrorHandle != 0) m_KernelConnection.ReleaseConnection(m_lErrorHandle, this);
    }

    /// <summary>
    /// Clears the samples, tags the next stored sample with ArchiveCleared, and drops m_LastSample
    /// so the next Record appends fresh. Filter history and m_nCacheCycles are left as they are.
    /// </summary>
    internal void Reset()
    {
      m_DataCache.Clear();
      m_CurrentData.State |= SampleStates.ArchiveCleared;
      m_LastSample = null;
    }
    internal void SetNewFile()
    {
      _newFile = true;
    }
    /// <summary>
    /// Called once per sampling cycle with the cycle time. It uses the value CookData last
    /// prepared, decides whether to append, extend or skip, then trims or flushes according to
    /// RecordMode and SampleMode, and raises the new-data event.
    /// </summary>
    internal void Record(DateTime dTimeStamp)
    {
      bool bNewX = false;
      StoreMode eStoreMode = m_nCacheSize > 0 ? StoreMode.Cache : StoreMode.HD;
      // Limit used for flushing and trimming: the cache size when caching, otherwise the archive's
      // MaxSamples.
      int nArchiveSize = eStoreMode == StoreMode.Cache ? m_nCacheSize : m_ArchiveDef.MaxSamples;

      if (m_DataCache == null) return;

      // time stamp
      if (m_ArchiveDef.SampleMode != RealSampleModes.ChangeOnly) m_CurrentData.dTimeStamp = dTimeStamp;

      bool newFile = false;
      if (m_ArchiveDef.RecordLocation == RecordLocations.HD)
        newFile = _newFile;
      if(newFile)
	    {
        m_CurrentData.State |= SampleStates.FirstValueinNewFile;
        m_CurrentData.State &= ~SampleStates.BadQuality;
        _newFile = false;
	    }
      
      // filter
      double dftValue = m_FilterMode != FilterModes.NoFilter ? Filter(m_CurrentData.dblValue) : m_CurrentData.dblValue;

      if (m_nCacheSize > 0) m_nCacheCycles++; // cache cycles

      if (m_LastSample != null)
      {
        bool bNewY = false;
        // Quality is reduced to a yes or no: does it rank below Uncertain.
        bool bOldQuality = (m_LastQuality.Data < DataQualities.Uncertain);
        bool bNewQuality = (m_CurrentQuality.Data < DataQualities.Uncertain);

        // A new sample is stored when any of these hold: the mode is Trigger or SaveAll, this is
        // the first cycle after Connect, the quality class changed, or the filtered value differs
        // from the last stored one.
        if (
             (m_ArchiveDef.SampleMode == RealSampleModes.Trigger) ||
             (m_ArchiveDef.SampleMode == RealSampleModes.SaveAll) ||
             ((m_CurrentData.State & SampleStates.StartedRecording) != 0) ||
             (bOldQuality != bNewQuality) ||
             (m_LastSample.dblValue != dftValue) 
			   ) // Save new sample
        {
          m_CurrentData.State &= ~SampleStates.BadQuality;
          // The BadQuality bit is set when the current quality ranks below Uncertain.
          if (bNewQuality) m_CurrentData.State |= SampleStates.BadQuality;
        }
        else // Check for change X - Wert
        {
          // In ChangeOnly mode, if the cycle time equals the source timestamp held in
          // m_CurrentData, the method returns at once: nothing is stored, flushed or raised.
          if (m_ArchiveDef.SampleMode == RealSampleModes.ChangeOnly && dTimeStamp == m_CurrentData.dTimeStamp)
		      {
			      return;
		      }

          else bNewY = (m_CurrentData.State & SampleStates.SameYNewX) != 0;
          bNewX = true;
        }


        // The first value of a new file is always appended as its own sample, never used to extend
        // one.
        if ((m_CurrentData.State & SampleStates.FirstValueinNewFile) != 0)
        {
          bNewY = false;
          bNewX = false;

          m_CurrentData.State &= ~SampleStates.BadQuality;  // reset state
        }

        if (bNewY)
        {
          // When m_LastSample is still in m_DataCache, as it is for RAM archives, this in-place
          // change already updates the stored point.
          m_LastSample.dTimeStamp = m_CurrentData.dTimeStamp;
          m_LastSample.State |= SampleStates.SameYNewX;

          // modify last time stamp
          if (eStoreMode == StoreMode.HD && m_Storage != null)
            m_Storage.AsyncChangeLastX(m_uiTrendID, m_CurrentData.dTimeStamp);
          if (eStoreMode == StoreMode.Cache)
            m_DataCache.Add(new DataSample(m_LastSample));
        }
        else
        {
          // The sample copies the current timestamp and state but takes the filtered value.
          // m_CurrentData keeps the raw cooked value.
          m_LastSample = new DataSample(m_CurrentData);
          m_LastSample.dblValue = dftValue;
          m_DataCache.Add(m_LastSample);
        }
      }
      else // new data
      {
        m_LastSample = new DataSample(m_CurrentData);
        m_LastSample.dblValue = dftValue;
        m_DataCache.Add(m_LastSample);
      }

      // The copy is taken before the one-shot state bits are cleared below, so the event reports
      // them.
      DataSample NewDataSample = new DataSample(m_LastSample);

      if (bNewX)
        m_CurrentData.State |= SampleStates.SameYNewX;
      m_LastQuality = m_CurrentQuality;
      // StartedRecording and FirstValueinNewFile are meant to mark a single stored sample only.
      m_CurrentData.State &= ~(SampleStates.StartedRecording | SampleStates.FirstValueinNewFile);

      if (m_ArchiveDef.RecordMode == RecordModes.Cyclic)
      {
        if (m_ArchiveDef.SampleMode != RealSampleModes.Trigger)
        {
          // RAM archives drop the oldest entries until no more than MaxSamples are left.
          if (m_ArchiveDef.RecordLocation == RecordLocations.RAM)
          {
            while (m_DataCache.Count > m_ArchiveDef.MaxSamples) m_DataCache.RemoveAt(0);
          }
          else
          {
            if (((eStoreMode == StoreMode.Cache && m_nCacheCycles > nArchiveSize) || (eStoreMode != StoreMode.Cache && m_Storage != null))) 
            {
              // Before writing, storage is asked to keep the trend within MaxSamples. Without a
              // cache this happens on every cycle; with one, only after more than nArchiveSize
              // cycles.
              m_Storage.AsyncCheckForMaxSamples(m_uiTrendID, m_ArchiveDef.MaxSamples);
              AsyncFlushCache(false);
            }
          }
        }
        else // (m_ArchiveDef.SampleMode == RealSampleModes.Trigger)
        {
          // In Trigger mode on disk without a cache, every cycle is flushed. Otherwise action
          // starts only once the list grows past nArchiveSize.
          if (eStoreMode == StoreMode.HD && m_Storage != null)
            AsyncFlushCache(false);
          else if (m_DataCache.Count > nArchiveSize)
          {
            if (eStoreMode == StoreMode.Cache)
            {
              AsyncFlushCache(false);
            }
            else
            {
              while (m_DataCache.Count > nArchiveSize)
                m_DataCache.RemoveAt(0);
            }
          }
        }
      }
      else
      {
        // Non-cyclic archives flush under the same cycle rule, but only when storage exists.
        if (m_Storage != null && ((eStoreMode == StoreMode.Cache && m_nCacheCycles > nArchiveSize) || eStoreMode == StoreMode.HD))
        {
          m_Storage.AsyncCheckForMaxSamples(m_uiTrendID, m_ArchiveDef.MaxSamples);
          AsyncFlushCache(false);
        }
      }

      // Always reports exactly one point: the sample stored or extended on this cycle.
      Fire_NewTrendData(m_strName, 1, NewDataSample.dTimeStamp, NewDataSample.dblValue, NewDataSample.State);
    }

    /// <summary>
    /// Writes the pending samples and waits for the write to complete; GetTrendData uses it before
    /// reading. The cycle counter is reset even when there is nothing to write or no storage.
    /// </summary>
    internal void SyncFlushCache(bool bCloseFile)
    {
      m_nCacheCycles = 0;
      if (m_Storage != null && m_DataCache.Count > 0)
      {
        // A single pending sample goes through the single-sample call; two or more go through the
        // batch call.
        if (m_DataCache.Count == 1) m_Storage.SyncAddSample(m_uiTrendID, m_DataCache[0], bCloseFile);
        else m_Storage.SyncAddSamples(m_uiTrendID, m_DataCache, bCloseFile);
        m_DataCache.Clear();
      }
    }

    /// <summary>
    /// Same steps as SyncFlushCache, but through the storage's asynchronous calls. Record uses it
    /// so that sampling does not wait for the write.
    /// </summary>
    internal void AsyncFlushCache(bool bCloseFile)
    {
      m_nCacheCycles = 0;
      if (m_Storage != null && m_DataCache.Count > 0)
      {
        if (m_DataCache.Count == 1) m_Storage.AsyncAddSample(m_uiTrendID, m_DataCache[0], bCloseFile);
        else m_Storage.AsyncAddSamples(m_uiTrendID, m_DataCache, bCloseFile);
        m_DataCache.Clear();
      }
    }


    /// <summary>
    /// RAM archives are answered from the in-memory list. For disk archives, pending samples are
    /// flushed first so the read includes them; with no storage the outputs are null and the result
    /// is 0. The whole method runs under the lock on the shared storage SyncRoot.
    /// </summary>
    internal int GetTrendData(string strFilename, DateTime dMinTime, DateTime dMaxTime, out object objXValues, out object objYValues, out object objStates)
    {
      int nRetValue;

      // Lock database while reading
      lock (BSC.Storage.SyncRoot)
      {
        if (m_ArchiveDef.RecordLocation == RecordLocations.RAM)
          return GetRAMTrendData(dMinTime, dMaxTime, out objXValues, out objYValues, out objStates);
        SyncFlushCache(false);

        if (m_Storage == null)
        {
          objXValues = null;
          objYValues = null;
          objStates = null;
          return 0;
        }
        nRetValue = m_Storage.GetTrendData(m_uiTrendID, strFilename,
          dMinTime, dMaxTime, out objXValues, out objYValues, out objStates);
        return nRetValue;
      }
    }


    /// <summary>
    /// DateTime.MinValue means an open bound. The result holds the samples whose timestamps fall
    /// inside the range, plus the nearest sample just outside each bound, flagged OutsideInterval,
    /// so a plot can reach the edges.
    /// </summary>
    private int GetRAMTrendData(DateTime dMinTime, DateTime dMaxTime, out object objXValues, out object objYValues, out object objStates)
    {
      int nIndex = 0;
      int nFirstPos = 0, nLastPos = m_DataCache.Count - 1;

      // get values

      if (dMinTime != DateTime.MinValue)
      {
        for (int i = 0; i < m_DataCache.Count; i++)
        {
          // The first sample at or after the lower bound starts the range. If no sample qualifies,
          // nFirstPos stays 0 and the range starts at the beginning.
          if (dMinTime <= m_DataCache[i].dTimeStamp)
          {
            nFirstPos = i;
            break;
          }
        }
      }
      if (dMaxTime != DateTime.MinValue)
      {
        for (int i = m_DataCache.Count - 1; i >= 0; i--)
        {
          if (dMaxTime >= m_DataCache[i].dTimeStamp)
          {
            nLastPos = i;
            break;
          }
        }
      }

      // Example: 10 samples with the range covering indices 2 to 6 gives 5 inside plus 2 outside
      // neighbours, so 6 - 2 + 3 = 7. An empty list gives -1 - 0 + 1 = 0, and empty arrays are
      // returned.
      if (nFirstPos > 0 && nLastPos < m_DataCache.Count - 1)
        nIndex = nLastPos - nFirstPos + 3;
      else if (nFirstPos > 0 || nLastPos < m_DataCache.Count - 1)
        nIndex = nLastPos - nFirstPos + 2;
      else
        nIndex = nLastPos - nFirstPos + 1;

      DateTime[] dTimeStamps = new DateTime[nIndex];
      double[] dblValues = new double[nIndex];
      SampleStates[] States = new SampleStates[nIndex];

      nIndex = 0;

      DataSample TempSample;
      
      if (nFirstPos > 0)
      {
        TempSample = m_DataCache[nFirstPos - 1];
        dTimeStamps[nIndex] = TempSample.dTimeStamp;
        dblValues[nIndex] = TempSample.dblValue;
        States[nIndex] = TempSample.State | SampleStates.OutsideInterval;
        nIndex++;
      }
      
      for (int i = nFirstPos; i <= nLastPos; i++)
      {
        TempSample = m_DataCache[i];
        dTimeStamps[nIndex] = TempSample.dTimeStamp;
        dblValues[nIndex] = TempSample.dblValue;
        States[nIndex] = TempSample.State;
        nIndex++;
      }

      if (nLastPos < m_DataCache.Count - 1)
      {
        TempSample = m_DataCache[nLastPos + 1];
        dTimeStamps[nIndex] = TempSample.dTimeStamp;
        dblValues[nIndex] = TempSample.dblValue;
        States[nIndex] = TempSample.State | SampleStates.OutsideInterval;
        nIndex++;
      }

      // A single point is returned as a scalar rather than as a one-element array, so callers must
      // handle both shapes.
      if (nIndex == 1)
      {
        objXValues = dTimeStamps[0];
        objYValues = dblValues[0];
        objStates = States[0];
      }
      else
      {
        objXValues = dTimeStamps;
        objYValues = dblValues;
        objStates = States;
      }


			return nIndex;
    }


    #region Events
    internal event InternalNewTrendDataEventHandler OnNewInternalTrendData;
    private void Fire_NewTrendData(string strTrend, int nValueCount, object objXValues, object objYValues, object objStates)
    {
      if (OnNewInternalTrendData != null)
         OnNewInternalTrendData(strTrend, nValueCount, objXValues, objYValues, objStates);
    }
    #endregion


    internal void OnInternalValueChange(object sender, InternalValueChangeEventArgs e)
    {
      double dblTemp = Convert.ToDouble(e.NewValue);

      if (e.ItemHandle == m_lMaxHandle) m_dftMaxVal = dblTemp;
      if (e.ItemHandle == m_lMinHandle) m_dftMinVal = dblTemp;

      if (e.ItemHandle == m_lSurMaxHandle) m_dftSurMaxVal = dblTemp;
      if (e.ItemHandle == m_lSurMinHandle) m_dftSurMinVal = dblTemp;

      if (e.ItemHandle == m_lHysHandle) m_dftHysVal = dblTemp;
      if (e.ItemHandle == m_lErrorHandle) m_dftErrorVal = dblTemp;

      if (e.ItemHandle == m_lTrendItemHandle) CookData(dblTemp, e.Quality, e.TimeStamp);
    }

    internal void LanguageChanged()
    {
      // not used
    }

    /// <summary>
    /// Prepares m_CurrentData for the next Record. It substitutes the error value for bad quality,
    /// or else applies hysteresis and then the limit clamps, and sets the archive trigger when
    /// something new arrived.
    /// </summary>
    private void CookData(double dftNewValue, OPCQuality Quality, DateTime dTimeStamp)
    {
      bool bNewY = false;
      SampleStates NewState = SampleStates.Standard;

      // kommt erste OPC call
      m_CurrentQuality = Quality;

      // In ChangeOnly mode a new source timestamp counts as a change and is kept; in all other
      // cases the sample is stamped with the current time.
      if (m_ArchiveDef.SampleMode == RealSampleModes.ChangeOnly && m_CurrentData.dTimeStamp != dTimeStamp)
      {
        bNewY = true;
        m_CurrentData.dTimeStamp = dTimeStamp;
      }
      else
      {
        m_CurrentData.dTimeStamp = TimeTools.Now;
      }

      // With Bad or NotConnected quality the error value replaces the reading, and hysteresis and
      // clamping are both skipped.
      if ((m_Config & TrendConfig.WithErrorVal) != 0 && (Quality.Data == DataQualities.Bad || Quality.Data == DataQualities.NotConnected))
      {
        dftNewValue = m_dftErrorVal;
      }
      else
      {
        // Hysteresis compares against the last recorded sample, not the last raw value; a cache
        // flush keeps it. It is skipped while there is no last sample and on the first cycle after
        // Connect, so the first value always passes unchanged.
        if (m_LastSample != null && (m_CurrentData.State & SampleStates.StartedRecording) == 0 && (m_Config & TrendConfig.WithHysteresis) != 0)
        {
          double dftOldValue = m_LastSample.dblValue;
          double dftThreshold;

          switch (m_HysMode)
          {
            case HysteresisModes.Absolute: // Hystereseband konstant (Werteinheiten)
              // Example: last stored 10, band 0.5, new reading 10.3. The difference 0.3 is inside
              // the band, so the previous cooked value is kept instead of the reading.
              if (Math.Abs(dftNewValue - dftOldValue) < Math.Abs(m_dftHysVal))
              {
                dftNewValue = m_CurrentData.dblValue;
              }
              break;

            case HysteresisModes.Promill: // Hystereseband variabel in Promille (1...999) der Differenz(Max - Min)

              // Applies only when both Max and Min are configured and the band lies within 0 to
              // 1000. Example: Max 100, Min 0, band 5 gives a threshold of 0.5.
              if ((m_Config & TrendConfig.WithMax) != 0 && (m_Config & TrendConfig.WithMin) != 0 &&
                (m_dftHysVal >= 0 && m_dftHysVal <= 1000))
              {
                dftThreshold = Math.Abs(m_dftMaxVal - m_dftMinVal) * m_dftHysVal / 1000.0;

                if (Math.Abs(dftNewValue - dftOldValue) < dftThreshold)
                {
                  dftNewValue = m_CurrentData.dblValue;
                }
              }
              break;

            case HysteresisModes.Value: // Hystereseband variabel in Promille (1...999) des Wertes

              if ((m_dftHysVal >= 0 && m_dftHysVal <= 1000))
              {
                // Example: new reading 200 with band 10 gives a threshold of 2.
                dftThreshold = Math.Abs(dftNewValue) * m_dftHysVal / 1000.0;
                if (Math.Abs(dftNewValue - dftOldValue) < dftThreshold)
                {
                  dftNewValue = m_CurrentData.dblValue;
                }
              }
              break;
          }
        }

        // check absolute extrema
        if ((m_Config & TrendConfig.WithMax) != 0)
        {
          if (dftNewValue > m_dftMaxVal)
          {
            // Example: Max 100 and reading 120. With a surrogate of 999 the value becomes 999 and
            // is flagged SubstitutedMaxValue; without a surrogate it becomes 100 and is flagged
            // MaxValue.
            dftNewValue = (m_Config & TrendConfig.WithSurMax) != 0 ? m_dftSurMaxVal : m_dftMaxVal;
            m_CurrentData.State |= (m_Config & TrendConfig.WithSurMax) != 0 ? 
              SampleStates.SubstitutedMaxValue : SampleStates.MaxValue ;
          }
        }
        if ((m_Config & TrendConfig.WithMin) != 0)
        {
          if (dftNewValue < m_dftMinVal)
          {
            dftNewValue = (m_Config & TrendConfig.WithSurMin) != 0 ? m_dftSurMinVal : m_dftMinVal;
            m_CurrentData.State |= (m_Config & TrendConfig.WithSurMin) != 0 ? 
              SampleStates.SubstitutedMinValue : SampleStates.MinValue;
          }
        }
      }

      // Any difference from the previously cooked value counts as a new value.
      if (m_CurrentData.dblValue != dftNewValue)
      {
        m_CurrentData.dblValue = dftNewValue;
        bNewY = true;
      }

      // NewState keeps only StartedRecording and FirstValueinNewFile, plus SameYNewX when the
      // value did not change. Any other bit set since the last call, such as a limit flag, makes
      // the old state differ and so also counts as new.
      NewState = m_CurrentData.State & (SampleStates.StartedRecording | SampleStates.FirstValueinNewFile);
      if (!bNewY) NewState |= m_CurrentData.State & SampleStates.SameYNewX;
      if ((m_CurrentData.State & ~SampleStates.BadQuality) != NewState) bNewY = true;
      m_CurrentData.State = NewState;

      // trigger mode?
      if (bNewY && (m_ArchiveDef.SampleMode == RealSampleModes.SaveAll || m_ArchiveDef.SampleMode == RealSampleModes.ChangeOnly))
      {
        // Only SaveAll and ChangeOnly archives are signalled; other modes leave Trigger untouched.
        m_ArchiveDef.Trigger = 1;
      }
    }

    /// <summary>
    /// Keeps its history in m_LastValues and m_nFilterCount across calls; Reset does not clear it.
    /// </summary>
    private double Filter(double dftDirtyValue)
    {
      double dftRetValue = 0;

      switch (m_FilterMode)
      {
        // Moving average
        case FilterModes.Mittelwert:

          // Sliding window of m_nFilterDepth values. Example: depth 3 with inputs 3, 6, 9, 12
          // gives a window of 6, 9, 12 after the fourth call, and returns 9. With a depth of 0 or
          // less, 0 is returned.
          if (m_nFilterDepth > 0) // avoid division by zero
          {
            if (m_LastValues.Count > 0 && m_LastValues.Count >= m_nFilterDepth)
              m_LastValues.RemoveAt(0);
            m_LastValues.Add(dftDirtyValue);
            m_nFilterCount = m_LastValues.Count;
            for (int i = 0; i < m_nFilterCount; i++) dftRetValue += (double)m_LastValues[i];

            dftRetValue /= m_nFilterCount;
          }
          break;

        // Averaging
        case FilterModes.Mittelung:
          // Running mean whose weight stops growing at depth - 1. Example: depth 4 with inputs 8,
          // 4, 9, 11, 12 gives 8, 6, 7, 8, 9; from the fourth input on, the count stays at 3, so
          // each new value counts for a quarter.
          if (m_nFilterCount <= 0)
          {
            dftRetValue = dftDirtyValue;
            m_LastValues.Add(dftRetValue);
          }
          else
          {
            dftRetValue = (m_nFilterCount * (double)m_LastValues[0] + dftDirtyValue) / (m_nFilterCount + 1);
            m_LastValues[0] = dftRetValue;
          }

          if (m_nFilterDepth <= 0 || m_nFilterCount < m_nFilterDepth - 1)
            m_nFilterCount++;

          break;

        // Highest Value
        // m_nFilterCount = Anzahl der Samples seit der letzten Messung
        // m_LastValues[0] = bis jetzt maximaler Wert
        case FilterModes.Maximum:
          dftRetValue = Double.MinValue;

          // With a positive depth this is the maximum over a sliding window. Otherwise it is the
          // highest value since the first call, which never decreases.
          if (m_nFilterDepth > 0)
          {
            if (m_LastValues.Count > 0 && m_LastValues.Count >= m_nFilterDepth)
              m_LastValues.RemoveAt(0);
            m_LastValues.Add(dftDirtyValue);
            m_nFilterCount = m_LastValues.Count;

            for (int i = 0; i < m_nFilterCount; i++) if ((double)m_LastValues[i] > dftRetValue) dftRetValue = (double)m_LastValues[i];
          }
          else
          {
            if (m_nFilterCount <= 0) // first value
            {
              dftRetValue = dftDirtyValue;
              m_LastValues.Add(dftRetValue);
              m_nFilterCount = 1;
            }
            else
            {
              dftRetValue = (dftDirtyValue >= (double)m_LastValues[0]) ? dftDirtyValue : (double)m_LastValues[0];
              m_LastValues[0] = dftRetValue;
            }
          }


          break;

        // Lowest Value
        // m_nFilterCount = Anzahl der Samples seit der letzten Messung
        // m_LastValues[0] = bis jetzt minimaler Wert
        case FilterModes.Minimum:
          dftRetValue = Double.MaxValue;

          // Mirror of the maximum case: the minimum over a sliding window, or the lowest value
          // since the first call when the depth is not positive.
          if (m_nFilterDepth > 0)
          {
            if (m_LastValues.Count > 0 && m_LastValues.Count >= m_nFilterDepth)
              m_LastValues.RemoveAt(0);
            m_LastValues.Add(dftDirtyValue);
            m_nFilterCount = m_LastValues.Count;

            for (int i = 0; i < m_nFilterCount; i++) if ((double)m_LastValues[i] < dftRetValue) dftRetValue = (double)m_LastValues[i];
          }
          else
          {
            if (m_nFilterCount <= 0) // first value
            {
              dftRetValue = dftDirtyValue;
              m_LastValues.Add(dftRetValue);
              m_nFilterCount = 1;
            }
            else
            {
              dftRetValue = (dftDirtyValue <= (double)m_LastValues[0]) ? dftDirtyValue : (double)m_LastValues[0];
              m_LastValues[0] = dftRetValue;
            }
          }
          break;


        // No filter
        case FilterModes.NoFilter:
        // Also catches filter numbers outside the enum, returning the input unchanged.
        default:
          dftRetValue = dftDirtyValue;
          break;
      }

      return dftRetValue;
    }

  }
}
