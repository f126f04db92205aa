/*
 * Gives each caller its own view of historical alarms held by the shared CAlarmSystem. The
 * constructor hooks this object into the system's ticker and async-request chains, and Dispose
 * unhooks it; until then the global instance keeps notifying it. GetHistoricalData marks a request
 * as pending and queries with the current Filter, and a later async result replaces the stored
 * list and raises AsyncAlarmRequestFinished. Ticker notifications are passed on with this object
 * as sender.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using MelveLor.Internals.Alarm;
using static MelveLor.Tools;

namespace MelveLor.Alarm
{
  public class HistoricalAlarms : IHistoricalAlarms, IDisposable
  {
    /// <summary>
    /// Replaced as a whole by GetHistoricalData's out argument or by an async result, and becomes
    /// null when the async chain delivers null.
    /// </summary>
    private ArrayList m_HistoricalAlarms = new ArrayList();
    private HistoricalAlarmFilter m_Filter = (HistoricalAlarmFilter) null;
    private string m_strHistoricalFile = "";
    private CAlarmSystem m_AlarmSystem;
    private bool m_bIsDisposed;
    /// <summary>
    /// Set before the system call, so a result raised during that call is still taken; the first
    /// accepted result clears it again.
    /// </summary>
    private bool m_bRequested;
    private AlarmTickerHandler m_AlarmTicker;
    private AsyncAlarmRequestFinishedHandler m_AsyncAlarmRequestFinished;

    public HistoricalAlarms()
    {
      this.m_AlarmSystem = CAlarmSystem.GlobalInstance;
      this.m_AlarmSystem.AlarmTickerChain += new AlarmTickerHandler(this.OnInternalAlarmTicker);
      this.m_AlarmSystem.AsyncAlarmRequestChain += new InternalAsyncAlarmRequestEventHandler(this.OnInternalAsyncAlarmRequest);
      this.m_Filter = new HistoricalAlarmFilter();
    }

    public void Dispose()
    {
      // A second Dispose skips the unhooking, so each handler is removed only once.
      if (!this.m_bIsDisposed)
      {
        this.m_AlarmSystem.AsyncAlarmRequestChain -= new InternalAsyncAlarmRequestEventHandler(this.OnInternalAsyncAlarmRequest);
        this.m_AlarmSystem.AlarmTickerChain -= new AlarmTickerHandler(this.OnInternalAlarmTicker);
      }
      this.m_bIsDisposed = true;
    }

    public HistoricalAlarmFilter Filter
    {
      get
      {
        return this.m_Filter;
      }
      set
      {
        this.m_Filter = value;
      }
    }

    public EnumerableAlarmFiles Files
    {
      get
      {
        // Each read builds a new object that is not tied to this instance's list or filter.
        return new EnumerableAlarmFiles();
      }
    }

    public EnumerableHistoricalAlarms Alarms
    {
      get
      {
        return new EnumerableHistoricalAlarms(this.m_HistoricalAlarms);
      }
    }

    public bool GetHistoricalData()
    {
      // Clear empties the old ArrayList itself, so any code still holding that list sees it empty.
      if (this.m_HistoricalAlarms != null)
      {
        this.m_HistoricalAlarms.Clear();
        this.m_HistoricalAlarms = (ArrayList) null;
      }
      this.m_bRequested = true;
      // The system's boolean result is returned as is, and the out argument writes straight into
      // the field.
      return this.m_AlarmSystem.GetHistoricalAlarms(this.m_strHistoricalFile, this.m_Filter, true, out this.m_HistoricalAlarms);
    }

    public event AlarmTickerHandler AlarmTicker
    {
      // Synchronized accessors lock on this instance, so concurrent adds and removes keep every
      // handler.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_AlarmTicker += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_AlarmTicker -= value;
      }
    }

    public event AsyncAlarmRequestFinishedHandler AsyncAlarmRequestFinished
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_AsyncAlarmRequestFinished += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_AsyncAlarmRequestFinished -= value;
      }
    }

    /// <summary>
    /// Handler exceptions are logged here and do not reach the shared chain.
    /// </summary>
    private void OnInternalAlarmTicker(object sender, AlarmTickerEventArgs e)
    {
      try
      {
        if (this.m_AlarmTicker == null)
          return;
        this.m_AlarmTicker((object) this, e);
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, (object) "HistoricalAlarms.OnInternalAlarmTicker", (object) ex.Message);
      }
    }

    private void OnInternalAsyncAlarmRequest(object sender, ArrayList Alarms)
    {
      // Every instance hears every async result; one that asked for none keeps its alarms.
      if (!this.m_bRequested)
        return;
      this.m_bRequested = false;
      if (this.m_HistoricalAlarms != null)
        this.m_HistoricalAlarms.Clear();
      this.m_HistoricalAlarms = Alarms;
      // Only a non-empty list counts as success, so an empty list reports false just like null.
      bool success = Alarms != null && Alarms.Count > 0;
      try
      {
        if (this.m_AsyncAlarmRequestFinished == null)
          return;
        this.m_AsyncAlarmRequestFinished((object) this, new AsyncRequestSuccessArgs(success));
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, (object) "HistoricalAlarms.OnInternalAsyncAlarmRequest", (object) ex.Message);
      }
    }
  }
}
