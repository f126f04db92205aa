/*
 * Shows the alarms recorded in a historical alarm file as a sortable list control and lets a host
 * trigger a reload through a command interface. A reload starts with UpdateList, which asks the
 * HistoricalAlarmFile held in m_HAlarms for data. When that file reports completion, the control
 * forwards the completion, rebuilds every list item from m_HAlarms.Alarms, applies the configured
 * default sort, repaints and raises UpdateListFinished. Sorting picks one of the nested IComparer
 * classes by the column's alarm property and sorts the base class's item list in place, with
 * m_bSortDown carrying the direction from Sort through SortList to the comparer. A
 * BackgroundWorker path builds items the same way off the UI thread, coordinated through
 * _stopWorker, _BGRunning and the worker's cancellation flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelveLor.Alarm.Commands;
using MelveLor.Alarm;
using MelveLor;
using MelveLor.Forms.Alarm;
using MelveLor.Forms.Internals;
using MelveLor.Commands;

namespace MelveLor.Forms.Alarm
{
	/// <summary>
	/// Steuerelement, das die Ansicht auf die vom System aufgezeichnetenen Alarmen ermöglicht
	/// </summary>
	[Description("Steuerelement, das die Ansicht auf die vom System aufgezeichnetenen Alarmen ermöglicht")]
	[Designer("MelveLor.Forms.Alarm.Design.HistoricalAlarmListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public class HistoricalAlarmList : ListViewBase, ICommandProvider
	{
		/// <summary>
		/// The field initializer has already created m_HAlarms when this body runs, so the
		/// subscription never sees null; every completion the file reports is routed to
		/// m_HAlarms_AsyncAlarmRequestFinished.
		/// </summary>
		public HistoricalAlarmList()
		{
            m_HAlarms.AsyncAlarmRequestFinished += new AsyncAlarmRequestFinishedHandler(m_HAlarms_AsyncAlarmRequestFinished);
		}
		/// <summary>
		/// Sets _stopWorker before anything else so the background loop, AddAlarmHistoryListItemBG
		/// and UpdateHistoricalAlarmListContent stop at their next check. The handler is detached
		/// before m_HAlarms is disposed, so a completion raised during or after that disposal no
		/// longer reaches this control; any exception from either step is swallowed so base.Dispose
		/// still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_stopWorker = true;
			try
			{
                if (m_HAlarms != null)
                {
                    m_HAlarms.AsyncAlarmRequestFinished -= new AsyncAlarmRequestFinishedHandler(m_HAlarms_AsyncAlarmRequestFinished);
                    m_HAlarms.Dispose();
                }
            }
			catch
			{
				//ok
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only defers to the base class; no extra work runs here at the end of designer
		/// initialization.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit ();
		}

		/// <summary>
		/// This member does the real work of adding a history list item.
		/// </summary>
		/// <param name="hAlarm"></param>
		/// <returns>true if appending alarm success</returns>
        private bool AddAlarmHistoryListItem(HistoricalAlarmItem hAlarm)
        {
            // Builds one display item for hAlarm. Each call creates and disposes its own Graphics
            // just to measure the item's height from the control's Font, ItemHeight and
            // ItemAutoHeight, so the height follows the font settings in effect when the item is
            // added.
            HistoricalAlarmListItem haListItem = new HistoricalAlarmListItem(this);
            haListItem.HistoricalAlarmItem = hAlarm;
            haListItem.m_listView = _haList;

            Graphics graphics = CreateGraphics();
            haListItem.CalcHeight(graphics, Font, ItemHeight, ItemAutoHeight);
            graphics.Dispose();

            haListItem.m_bStateColoring = m_bStateColoring;
            // Index is the collection count before insertion while the item goes to position 0, so
            // positions run opposite to Index: adding alarms A, B, C in that order gives the
            // collection C(2), B(1), A(0).
            haListItem.Index = m_ListViewItemCollection.Count;

            m_ListViewItemCollection.Insert(0, haListItem);
            // Holds only the height of the most recently added item, not a running total.
            _currentHeight = haListItem.Height;

            // Returns true on every path; problems surface as exceptions from the item or graphics
            // calls.
            return true;      
        }

        #region BGWorkerForHistoricalAlarmList

        /// <summary>
        /// Report the progress of UpdateHistoricalAlarmListContent
        /// </summary>
        public event UpdateListProgressEventHandler UpdateListProgress;

        /// <summary>
        /// Created and wired by InitializeBGWorker; UpdateHistoricalAlarmListContentBG and the
        /// worker handlers dereference it without a null check, so InitializeBGWorker must run
        /// first.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Receives one snapshot per alarm each time UpdateHistoricalAlarmListContentBG runs.
        /// </summary>
        internal List<myHistoricalAlarmFileItem> myHistoricalAlarmFile = new List<myHistoricalAlarmFileItem>();
        /// <summary>
        /// Source HistoricalAlarmItem objects the background loop reads; refilled from
        /// m_HAlarms.Alarms before each start.
        /// </summary>
        private ArrayList _workerList = new ArrayList();
        /// <summary>
        /// Items that RunWorkerCompleted appends to the visible collection after a pass that was
        /// not cancelled; cleared at each background start.
        /// </summary>
        private ArrayList _resultList = new ArrayList();
        
        /// <summary>
        /// Hooks the worker's three events and the control's Disposed event; ExitBGWorker removes
        /// exactly these handlers again, so both methods must change together. Cancellation support
        /// is enabled here, while progress reporting is switched on inside DoWork.
        /// </summary>
        private void InitializeBGWorker()
        {
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerSupportsCancellation = true;

            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            this.Disposed += new EventHandler(HistoricalAlarmList_Disposed);
        }

        /// <summary>
        /// Starts a background rebuild: clears the visible list, resets both work lists, fills
        /// _workerList in m_HAlarms.Alarms order, then starts the worker.
        /// </summary>
        private void UpdateHistoricalAlarmListContentBG(bool success)
        {
            ClearList();
            _haList = this;
            _resultList.Clear();
            _workerList.Clear();
            myHistoricalAlarmFileItem hitem;
            foreach (HistoricalAlarmItem item in m_HAlarms.Alarms)
            {
                // Each snapshot reads the Group, StateInfo and Class texts, so an alarm with any
                // of those objects null throws here before the worker starts.
                hitem = new myHistoricalAlarmFileItem(item);
                myHistoricalAlarmFile.Add(hitem);
                _workerList.Add(item);
            }

            // RunWorkerAsync is skipped while the worker is busy, since BackgroundWorker throws
            // InvalidOperationException when started twice.
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Stops a running background pass before teardown: requests cancellation, busy-waits until
        /// _BGRunning is cleared by RunWorkerCompleted or ExitBGWorker, then detaches the worker
        /// handlers. Nothing happens when the worker was never created or is idle, and any
        /// exception is swallowed.
        /// </summary>
        private void DisposeBackGroundWorker()
        {
            if (backgroundWorker1 != null)
            {
                try
                {
                    if (backgroundWorker1.IsBusy)
                    {
                        // CancelAsync only sets CancellationPending; the pass ends when DoWork
                        // sees that flag at its next item check.
                        backgroundWorker1.CancelAsync();
                        while (_BGRunning)
                        {
                        }
                        ExitBGWorker();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Mirrors the flag set in Dispose so a pass still running after the control is disposed
        /// stops at its next check.
        /// </summary>
        private void HistoricalAlarmList_Disposed(object sender, EventArgs e)
        {
            _stopWorker = true;
        }

        /// <summary>
        /// Clears _BGRunning and removes the handlers added in InitializeBGWorker. Removal with a
        /// fresh delegate works because delegates compare equal when their target and method match.
        /// </summary>
        private void ExitBGWorker()
        {
            _BGRunning = false;
            backgroundWorker1.DoWork -= new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged -= new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            this.Disposed -= new EventHandler(HistoricalAlarmList_Disposed);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The checks up front skip the pass when cancellation,
        /// _stopWorker or disposal is already in effect; the same three checks repeat for every
        /// item so a long pass stops soon after any of them changes.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (backgroundWorker1.CancellationPending)
            {
                return;
            }
            if (_stopWorker)
            {
                return;
            }
            if (this.Disposing)
            {
                return;
            }
            try
            {
                int progress = 0;
                // Must be true before ReportProgress is called, otherwise BackgroundWorker throws
                // InvalidOperationException.
                backgroundWorker1.WorkerReportsProgress = true;
                // Walks _workerList from end to start while AddAlarmHistoryListItemBG inserts each
                // item at position 0, so the final order matches _workerList: for A, B, C it
                // inserts C, then B, then A, giving A, B, C.
                for (int i = _workerList.Count - 1; i >= 0; i--)
                {
                    if (backgroundWorker1.CancellationPending)
                    {
                        return;
                    }
                    if (_stopWorker)
                    {
                        return;
                    }
                    if (this.Disposing)
                    {
                        return;
                    }
                    HistoricalAlarmItem itemToProcess = (HistoricalAlarmItem)_workerList[i];
                    // False means a stop condition became true inside the add, so the pass ends
                    // without further progress reports.
                    if (!AddAlarmHistoryListItemBG(itemToProcess))
                        return;
                    // Percentage counted from the end: with 4 items, i = 3, 2, 1, 0 gives 25, 50,
                    // 75 and 100. On an empty list the loop body does not run, so the division
                    // never sees a zero count.
                    progress = (int)(100f - (float)i / (float)_workerList.Count * 100f);
                    backgroundWorker1.ReportProgress(progress);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same construction as AddAlarmHistoryListItem, preceded by the three stop checks so no
        /// item is added once cancellation, _stopWorker or disposal is in effect; returns false in
        /// that case so DoWork ends its loop.
        /// </summary>
        private bool AddAlarmHistoryListItemBG(HistoricalAlarmItem hAlarm)
        {
            if (backgroundWorker1.CancellationPending)
            {
                return false;
            }
            if (_stopWorker)
            {
                return false;
            }
            if (this.Disposing)
            {
                return false;
            }
            HistoricalAlarmListItem haListItem = new HistoricalAlarmListItem(this);
            haListItem.HistoricalAlarmItem = hAlarm;
            haListItem.m_listView = _haList;
            Graphics graphics = CreateGraphics();
            haListItem.CalcHeight(graphics, Font, ItemHeight, ItemAutoHeight);
            graphics.Dispose();

            haListItem.m_bStateColoring = m_bStateColoring;
            // Index counts up while each item goes to the front, as in AddAlarmHistoryListItem.
            haListItem.Index = m_ListViewItemCollection.Count;

            m_ListViewItemCollection.Insert(0, haListItem);
            _currentHeight = haListItem.Height;
            return true;
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context captured when the worker
        /// started, and the handler forwards the percentage through UpdateListProgress.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (UpdateListProgress != null)
                UpdateListProgress(this, new UpdateListProgressEventArgs(e.ProgressPercentage));
        }

        /// <summary>
        /// Clears _BGRunning first so the wait in DisposeBackGroundWorker ends even for a cancelled
        /// pass. A cancelled pass adds nothing more, skips the default sort and raises no
        /// UpdateListFinished; otherwise _resultList is appended, the default sort applied and
        /// listeners receive _success.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _BGRunning = false;
            if (e.Cancelled)
            {
                return;
            }
            // These come after the items the pass already inserted, so they end up at the bottom
            // until the default sort reorders them.
            foreach (HistoricalAlarmListItem item in _resultList)
            {
                m_ListViewItemCollection.Add(item);
            }
            DefaultSortByPropertySetting();
            base.Invalidate();
            if (UpdateListFinished != null)
                UpdateListFinished(this, new UpdateListFinishedEventArgs(_success));
        }

        #endregion

        #region EventDefinitions

		/// <summary>
		/// Interface zum asynchron Empfangen einer Antwort auf einen Alarmfilter
		/// </summary>
		public event AsyncAlarmRequestFinishedHandler AsyncAlarmRequestFinished;

		/// <summary>
		/// Definiert den Delegate für das Ereignis Update list finished
		/// </summary>
		public delegate void UpdateListFinishedEventHandler(object sender, UpdateListFinishedEventArgs e);
		/// <summary>
		/// Wird ausgelöst wenn das Update der Zyklischen Alarme beendet ist
		/// </summary>
        public event UpdateListFinishedEventHandler UpdateListFinished;

        #endregion

        #region UpdateList

        private HistoricalAlarmFile m_HAlarms = new HistoricalAlarmFile();
        private int _currentHeight;

		/// <summary>
		/// Interface zum asynchronen Empfangen einer Antwort auf einen Alarmfilter
		/// Weiterleitung vom HistorischenAlarmfile
		/// </summary>
        private void m_HAlarms_AsyncAlarmRequestFinished(object sender, AsyncRequestSuccessArgs e)
        {
            // The completion is forwarded first, with this control as sender in place of the
            // HistoricalAlarmFile, so subscribers see the list control.
            if (this.AsyncAlarmRequestFinished != null)
                this.AsyncAlarmRequestFinished(this, e);

            // Skips the rebuild while one is already under way, so a rebuild in progress is not
            // cleared midway by a second one.
            if (!_updateRunning)
                UpdateHistoricalAlarmListContent(e.Success);

            // Reset here as well as at the end of the rebuild, because the rebuild returns early
            // without resetting it when _stopWorker is set.
            _updateRunning = false;
            base.Invalidate();
        }

		/// <summary>
		/// Definiert den Ablauf des Updatens der Alarmliste
		/// </summary>
        public void UpdateList()
        {
            // Only asks the file for data; the list is rebuilt in
            // m_HAlarms_AsyncAlarmRequestFinished once the file reports completion.
            m_HAlarms.GetHistoricalData();
        }

		/// <summary>
		/// Aktualisierung der Alarmliste
		/// </summary>
		/// <param name="success">erfolg</param>
		private void UpdateHistoricalAlarmListContent(bool success)
        {
            // Set before the early return so the completion handler sees a rebuild in progress
            // even on that path; that handler clears it again.
            _updateRunning = true;
            if (_stopWorker)
            {
                return;
            }
            // Removes the previous result so items from an earlier request do not mix with the new
            // ones.
            ClearList();

            int progress = 0;
            int loopcounter = 0;
            _haList = this;
            foreach (HistoricalAlarmItem item in m_HAlarms.Alarms)
            {
                loopcounter++;
                // Percentage after each item: with 3 alarms, 1/3, 2/3 and 3/3 give 33, 66 and 100
                // because the cast truncates. On an empty result the loop body does not run and no
                // progress is reported.
                progress = (int)((double)loopcounter / (double)m_HAlarms.Alarms.Count * 100);
                AddAlarmHistoryListItem(item);
                if (UpdateListProgress != null)
                    UpdateListProgress(this, new UpdateListProgressEventArgs(progress));
            }

            // Runs after all items exist; when a default sort applies it replaces the added order,
            // which front insertion has reversed relative to the file.
            DefaultSortByPropertySetting();
            base.Invalidate();
            // Send the event...
            if (UpdateListFinished != null)
                UpdateListFinished(this, new UpdateListFinishedEventArgs(success));

            // Cleared only after UpdateListFinished handlers have returned, so a completion
            // handled from inside those handlers still skips the rebuild.
            _updateRunning = false;
        }

		/// <summary>
		/// Argumente für das Ereignis Update List Finished
		/// </summary>
		public class UpdateListFinishedEventArgs : EventArgs
		{
			/// <summary>
			/// Initialisiert eine neue Instanz der UpdateListFinishedEventArgs-Klasse.
			/// </summary>
			/// <param name="bResult">Ergebnis</param>
			public UpdateListFinishedEventArgs(bool bResult)
			{
				m_bResult = bResult;
			}

			/// <summary>
			/// The default of true is overwritten by the constructor; the public setter lets one
			/// handler change the value later handlers see, since all of them receive the same args
			/// object.
			/// </summary>
			private bool m_bResult = true;

			/// <summary>
			/// true wenn das Updaten erfolgreich verlief 
			/// </summary>
			public bool UpdateListResult
			{
				get { return m_bResult; }
				set { m_bResult = value; }
			}
        }
        #endregion
        /// <summary>
		/// Setzt das verhalten beim selektieren eines Elemente.
		/// Setzt auf die Datenansicht um.
		/// </summary>
		protected override void OnSelectedIndexChanged (int iSelection)
		{
			// Only passes the selection change on to the base class.
			base.OnSelectedIndexChanged (iSelection);
		}
        /// <summary>
        /// There is no setter: the filter object belongs to m_HAlarms, and Content serialization
        /// makes the designer write the filter's own properties instead of assigning a new
        /// instance.
        /// </summary>
        [Category("MelveLor")]
        [Description("Legt den Filter für die anzuzeigenden Alarme fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HistoricalAlarmFilter Filter
        {
            get { return m_HAlarms.Filter; }
        }

		/// <summary>
		/// Read straight from m_HAlarms on every access, so it reflects whatever that file holds at
		/// the moment.
		/// </summary>
		[Browsable(false)]
		[Category("Behavior")]
        [Description("Gibt den Zeitstempel des ersten aufgezeichneten Alarms zurück")]
		public DateTime MinFileTime
		{
			get { return m_HAlarms.MinFileTime; }
		}
		/// <summary>
		/// Same pass-through as MinFileTime, for the latest timestamp.
		/// </summary>
		[Browsable(false)]
		[Category("Behavior")]
        [Description("Gibt den Zeitstempel des letzten aufgezeichneten Alarms zurück")]
		public DateTime MaxFileTime
		{
			get { return m_HAlarms.MaxFileTime; }
		}

        #region Sort

		/// <summary>
		/// Prüft die Eigenschaft DefaultSortColumn und ruft 
		/// anschließen Sort mit der entsprechenden Spalte
		/// und der Sortierrichtung auf.
		/// </summary>
        private void DefaultSortByPropertySetting()
        {
            // Called after each rebuild and whenever DefaultSortColumn or DefaultSortMode changes.
            // It does nothing in the designer, while m_bLoading is set, on an empty list or with
            // SortModes.None; Down maps to Sort(column, true) and any other mode to Sort(column,
            // false).
            if (this.DesignMode)
                return;

            if (m_bLoading)
                return;

            if (m_ListViewItemCollection.Count == 0)
                return;

            if (m_enumDefaultSortMode == SortModes.None)
            {
                return;
            }

            if (m_enumDefaultSortMode == SortModes.Down)
            {
                this.Sort(m_iDefaultSortColumn, true);
            }
            else
            {
                this.Sort(m_iDefaultSortColumn, false);
            }
		}

		/// <summary>
		/// Sortiert nach einer angegebenen Spalte.
		/// Beim zweiten Mal wird umgekehrt sortiert (geprüft).
		/// </summary>
        /// <param name="columnNumber">Zu sortierende Spalte</param>
        /// <param name="sortDown">Sortierrichtung runter</param>
        public bool Sort(int columnNumber, bool sortDown)
        {
            if (columnNumber < m_ColumnsCollection.Count)
            {
                // Stores the opposite of sortDown because SortList flips m_bSortDown before
                // building its comparer. Trace: sortDown true sets false here, SortList turns it
                // to true, and the comparer returns its natural comparison so smaller values come
                // first; sortDown false gives the reverse.
                if (sortDown == true)
                {
                    m_bSortDown = false;
                }
                else
                {
                    m_bSortDown = true;
                }

                this.SortList(columnNumber);
                base.Invalidate();
            }
            else
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Sortiert nach einer angegebenen Spalte.
		/// Beim zweiten Mal wird umgekehrt sortiert (geprüft).
		/// </summary>
        /// <param name="columnName">Zu sortierende Spalte</param>
        /// <param name="sortDown">Sortierrichtung runter</param>
        public bool Sort(string columnName, bool sortDown)
        {
            // Resolves the name to the position of the first column whose Name matches; with an
            // empty name or no match it stays -1, which SortList rejects without sorting.
            // Direction handling then matches Sort(int, bool).
            int columnNumber = -1;
            if (columnName != "")
            {
                int i = -1;
                foreach (HistoricalAlarmListColumn column in m_ColumnsCollection)
                {
                    i++;
                    if (column.Name == columnName)
                    {
                        columnNumber = i;
                        break;
                    }
                }
            }
            if (columnNumber < m_ColumnsCollection.Count)
            {
                if (sortDown == true)
                {
                    m_bSortDown = false;
                }
                else
                {
                    m_bSortDown = true;
                }

                this.SortList(columnNumber);
                base.Invalidate();
            }
            else
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Sortiert die Liste.
		/// </summary>
		/// <param name="iSelectedColumn">nach dieser Spalte soll sortiert werden</param>
        protected override bool SortList(int iSelectedColumn)
        {
            // Every call flips the direction, so sorting the same column twice in a row alternates
            // the order; Sort pre-inverts m_bSortDown to turn this flip into the direction it was
            // asked for.
            if (m_bSortDown == true)
            {
                m_bSortDown = false;
            }
            else
            {
                m_bSortDown = true;
            }

            int listViewItemCollectionCount = m_ListViewItemCollection.Count;
            HistoricalAlarmProperties propertyToSort;
            HistoricalAlarmListColumn colToSort;
            // Valid columns are 0 to Columns.Count - 1; any other value returns false after the
            // direction has already been flipped.
            if (iSelectedColumn < this.Columns.Count && iSelectedColumn > -1)
            {
                colToSort = (HistoricalAlarmListColumn)this.Columns[iSelectedColumn];
                // The column's HistoricalAlarmProperty selects the comparer; a property with no
                // case below leaves the order unchanged but still reaches base.SortList and
                // returns true.
                propertyToSort = (HistoricalAlarmProperties)colToSort.HistoricalAlarmProperty;
            }
            else
                return false;

            IComparer myComparer = null;
            // Each case sorts the base collection's SortableList in place with ArrayList.Sort,
            // which is not stable, so rows that compare equal can change their relative order
            // between sorts.
            switch (propertyToSort)
            {
                case HistoricalAlarmProperties.Text:
                    {
                        myComparer = new HistoricalAlarmTextCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.ActivationTime:
                    {
                        myComparer = new HistoricalAlarmActivationTimeCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.DeactivationTime:
                    {
                        myComparer = new HistoricalAlarmDeactivationTimeCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.AcknowledgeTime:
                    {
                        myComparer = new HistoricalAlarmAcknowledgeTimeCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Priority:
                    {
                        myComparer = new HistoricalAlarmPriorityCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Param1:
                    {
                        myComparer = new HistoricalAlarmParam1Compare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Param2:
                    {
                        myComparer = new HistoricalAlarmParam2Compare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Group:
                    {
                        myComparer = new HistoricalAlarmGroupCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.State:
                    {
                        myComparer = new HistoricalAlarmStateCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.ActivationCounter:
                    {
                        myComparer = new HistoricalAlarmActivationCounterCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Class:
                    {
                        myComparer = new HistoricalAlarmClassCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.NotesCount:
                    {
                        myComparer = new HistoricalAlarmCountCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.FileName:
                    {
                        myComparer = new HistoricalAlarmFileNameCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.User:
                    {
                        myComparer = new HistoricalAlarmUserCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
                case HistoricalAlarmProperties.Machine:
                    {
                        myComparer = new HistoricalAlarmMachineCompare(m_bSortDown);
                        ((ArrayList)this.m_ListViewItemCollection.SortableList).Sort(myComparer);
                        break;
                    }
            }
            // Runs the base class step once the items are already in their new order.
            base.SortList(0);
            return true;
        }

		#region comparer

		/// <summary>
		/// Flat copy of an alarm's display values, taken when the object is built. The constructor
		/// reads Group.Text, StateInfo.Text, StateInfo.Image and Class.Text, so those sub-objects
		/// must be non-null; NotesCount starts at 0 without being read from the alarm, and
		/// dateTimeFormat and fFeeParam are not filled from it.
		/// </summary>
		internal class myHistoricalAlarmFileItem
		{
			public string User = "";
			public string Machine = "";
			public string Text = "";
			public DateTime ActivationTime = DateTime.MinValue;
			public DateTime DeactivationTime = DateTime.MinValue;
			public int Priority = 0;
			public MelveLor.LanguageSwitching.DateTimeFormat dateTimeFormat = new MelveLor.LanguageSwitching.DateTimeFormat();
			public DateTime AcknowledgeTime = DateTime.MinValue;
			public string Param1 = "";
			public int Param2 = 0;
			public string GroupText = "";
			public string StateInfoText = "";
			public int ActivationCounter = 0;
			public string ClassText = "";
			public int NotesCount = 0;
			public Image StateInfoImage = null;
			public string FileName = "";
			public object fFeeParam;

			public myHistoricalAlarmFileItem(HistoricalAlarmItem m_hAlarmItem)
			{
				this.User = m_hAlarmItem.User;
				this.Machine = m_hAlarmItem.Machine;
				this.Text = m_hAlarmItem.Text;
				this.ActivationTime = m_hAlarmItem.ActivationTime;
				this.DeactivationTime = m_hAlarmItem.DeactivationTime;
				this.AcknowledgeTime = m_hAlarmItem.AcknowledgeTime;
				this.Priority = m_hAlarmItem.Priority;
				this.Param1 = m_hAlarmItem.Param1;
				this.Param2 = m_hAlarmItem.Param2;
				this.GroupText = m_hAlarmItem.Group.Text;
				this.StateInfoText = m_hAlarmItem.StateInfo.Text;
				this.ActivationCounter = m_hAlarmItem.ActivationCounter;
				this.ClassText = m_hAlarmItem.Class.Text;
				this.NotesCount = 0;
				this.StateInfoImage = m_hAlarmItem.StateInfo.Image;
				this.FileName = m_hAlarmItem.FileName;
			}
		}

		/// <summary>
		/// String comparers like this one use string.CompareTo, which is culture-sensitive. The
		/// left item's value must be non-null because the method is called on it, while a null
		/// right value counts as smaller. m_bSortDown true keeps the natural order and false
		/// negates it.
		/// </summary>
		internal class HistoricalAlarmTextCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmTextCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
				HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
				HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				int i = itemX.HistoricalAlarmItem.Text.CompareTo(itemY.HistoricalAlarmItem.Text);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Same pattern as the text comparer, applied to User.
		/// </summary>
		internal class HistoricalAlarmUserCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmUserCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				int i = itemX.HistoricalAlarmItem.User.CompareTo(itemY.HistoricalAlarmItem.User);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Same pattern as the text comparer, applied to Machine.
		/// </summary>
		internal class HistoricalAlarmMachineCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmMachineCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
                int i = itemX.HistoricalAlarmItem.Machine.CompareTo(itemY.HistoricalAlarmItem.Machine);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Compares the text of Group.ToString(); any exception, such as from a null Group, is
		/// caught and the pair counts as equal.
		/// </summary>
		internal class HistoricalAlarmGroupCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmGroupCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
				HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
				HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				try
				{
					int i = itemX.HistoricalAlarmItem.Group.ToString().CompareTo(itemY.HistoricalAlarmItem.Group.ToString());

					if (m_bSortDown == true)
					{
						return i;
					}
					else
					{
						return i * (-1);
					}
				}
				catch
				{
				}
				return 0;
			}
		}

		/// <summary>
		/// Same as the group comparer, applied to Class, including the caught exception giving 0.
		/// </summary>
		internal class HistoricalAlarmClassCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmClassCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				try
				{
					int i = itemX.HistoricalAlarmItem.Class.ToString().CompareTo(itemY.HistoricalAlarmItem.Class.ToString());
					if (m_bSortDown == true)
					{
						return i;
					}
					else
					{
						return i * (-1);
					}
				}
				catch
				{
				}
				return 0;
			}
		}

		/// <summary>
		/// Same pattern as the text comparer, applied to FileName.
		/// </summary>
		internal class HistoricalAlarmFileNameCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmFileNameCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
                int i = itemX.HistoricalAlarmItem.FileName.CompareTo(itemY.HistoricalAlarmItem.FileName);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Orders by the text of State.ToString(), so the order is alphabetical by that text.
		/// </summary>
		internal class HistoricalAlarmStateCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmStateCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
                int i = itemX.HistoricalAlarmItem.State.ToString().CompareTo(itemY.HistoricalAlarmItem.State.ToString());

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Param1 is compared as text, so in natural order "10" sorts before "9".
		/// </summary>
		internal class HistoricalAlarmParam1Compare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmParam1Compare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
                int i = itemX.HistoricalAlarmItem.Param1.ToString().CompareTo(itemY.HistoricalAlarmItem.Param1.ToString());

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Numeric comparison written branch by branch: with m_bSortDown true, priorities 3 and 7
		/// give -1 so 3 comes first; with false they give 1 so 7 comes first.
		/// </summary>
		internal class HistoricalAlarmPriorityCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmPriorityCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				if (itemX.HistoricalAlarmItem.Priority < itemY.HistoricalAlarmItem.Priority)
				{
					if (m_bSortDown == false)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				else if (itemX.HistoricalAlarmItem.Priority > itemY.HistoricalAlarmItem.Priority)
				{
					if (m_bSortDown == false)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Same numeric pattern as the priority comparer, applied to ActivationCounter.
		/// </summary>
		internal class HistoricalAlarmActivationCounterCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmActivationCounterCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}
			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				if (itemX.HistoricalAlarmItem.ActivationCounter < itemY.HistoricalAlarmItem.ActivationCounter)
				{
					if (m_bSortDown == false)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				else if (itemX.HistoricalAlarmItem.ActivationCounter > itemY.HistoricalAlarmItem.ActivationCounter)
				{
					if (m_bSortDown == false)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Param2 is compared numerically, unlike Param1, so 9 sorts before 10 in natural order.
		/// </summary>
		internal class HistoricalAlarmParam2Compare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmParam2Compare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				if (itemX.HistoricalAlarmItem.Param2 < itemY.HistoricalAlarmItem.Param2)
				{
					if (m_bSortDown == false)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				else if (itemX.HistoricalAlarmItem.Param2 > itemY.HistoricalAlarmItem.Param2)
				{
					if (m_bSortDown == false)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Uses GetNotesCount on the list item rather than a value stored on the alarm, calling it
		/// up to four times per comparison, so the order depends on what that method returns at
		/// sort time.
		/// </summary>
		internal class HistoricalAlarmCountCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmCountCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
                HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
                HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				if (itemX.GetNotesCount() < itemY.GetNotesCount())
				{
					if (m_bSortDown == false)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				else if (itemX.GetNotesCount() > itemY.GetNotesCount())
				{
					if (m_bSortDown == false)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// DateTime.CompareTo compares tick counts only, so the Kind of the two values plays no
		/// part in the order.
		/// </summary>
		internal class HistoricalAlarmAcknowledgeTimeCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmAcknowledgeTimeCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
				HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
				HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				int i = itemX.HistoricalAlarmItem.AcknowledgeTime.CompareTo(itemY.HistoricalAlarmItem.AcknowledgeTime);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Same tick-based comparison as the acknowledge-time comparer, applied to ActivationTime.
		/// </summary>
		internal class HistoricalAlarmActivationTimeCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmActivationTimeCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}
			int IComparer.Compare(Object x, Object y)
			{
				HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
				HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				int i = itemX.HistoricalAlarmItem.ActivationTime.CompareTo(itemY.HistoricalAlarmItem.ActivationTime);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		/// <summary>
		/// Same tick-based comparison, applied to DeactivationTime.
		/// </summary>
		internal class HistoricalAlarmDeactivationTimeCompare : IComparer
		{
			bool m_bSortDown;
			public HistoricalAlarmDeactivationTimeCompare(bool cmp)
			{
				m_bSortDown = cmp;
			}

			int IComparer.Compare(Object x, Object y)
			{
				HistoricalAlarmListItem itemX = (HistoricalAlarmListItem)x;
				HistoricalAlarmListItem itemY = (HistoricalAlarmListItem)y;
				int i = itemX.HistoricalAlarmItem.DeactivationTime.CompareTo(itemY.HistoricalAlarmItem.DeactivationTime);

				if (m_bSortDown == false)
				{
					return i * (-1);
				}
				else
				{
					return i;
				}
			}
		}

		#endregion comparer
		#endregion Sort

		/// <summary>
		/// Argumente für das Ereignis UpdateListProgress
		/// </summary>
		public class UpdateListProgressEventArgs : EventArgs
		{
			/// <summary>
			/// Carries a whole percentage of at most 100 from either rebuild path; the value cannot
			/// change once created.
			/// </summary>
			public UpdateListProgressEventArgs(int progress)
			{
				_progress = progress;
			}

			private int _progress;

			public int Progress
			{
				get { return _progress; }
			}
		}
		/// <summary>
		/// Signature shared by UpdateListProgress on both the foreground and the background
		/// rebuild.
		/// </summary>
		public delegate void UpdateListProgressEventHandler(object sender, UpdateListProgressEventArgs e);

		#region SupportingFunctions

		/// <summary>
		/// Macht den konfigurations Editor verfügbar
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("MelveLor.Forms.Design.HistoricalAlarmListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[Description("Legt die anzuzeigenden Alarminformationen fest")]
		public override ListViewColumnCollection Columns
		{
			// Returns the base class column collection; with no setter, Content serialization
			// writes the columns' contents, and the Editor attribute supplies the design-time
			// column editor.
			get { return m_ColumnsCollection; }
		}

		/// <summary>
		/// Gibt das im Steuerelement selektierte Element zurück
		/// </summary>
		[Description("Gibt das im Steuerelement selektierte Element zurück")]
		[Browsable(false)]
		public HistoricalAlarmItem SelectedAlarm
		{
			get
			{
				// Returns null for a negative index or one at or beyond the item count, e.g. index
				// 5 on a 3-item list.
				if (m_nSelectedIndex >= 0 && m_nSelectedIndex < m_ListViewItemCollection.Count)
				{
					HistoricalAlarmListItem selectedItem = (HistoricalAlarmListItem)m_ListViewItemCollection[m_nSelectedIndex];
					return selectedItem.HistoricalAlarmItem as HistoricalAlarmItem;
				}
				return null;
			}
		}

		/// <summary>
		/// Column position used by DefaultSortByPropertySetting; it is not range-checked here, and
		/// Sort returns false for a position at or beyond the column count.
		/// </summary>
		private int m_iDefaultSortColumn = 0;

		/// <summary>
		/// Setzt oder gibt die Spalte an, die als Default sortiert
		/// wird, wenn das HistoricalData Abfrageergebniss angezeigt wird.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(0)]
		[Description("Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird")]
		public int DefaultSortColumn
		{
			get { return m_iDefaultSortColumn; }
			set 
			{ 
				// Re-applies the default sort at once to the rows already shown, subject to the
				// same skips as after a rebuild.
				m_iDefaultSortColumn = value;
				this.DefaultSortByPropertySetting();
				this.Invalidate();
			}
		}

		private SortModes m_enumDefaultSortMode = SortModes.None;
		[Category("Behavior")]
		[DefaultValue(SortModes.None)]
		[Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
		public SortModes DefaultSortMode
		{
			get { return m_enumDefaultSortMode; }
			set 
			{ 
				// As with DefaultSortColumn, the new mode takes effect on the current rows
				// straight away.
				m_enumDefaultSortMode = value;
				this.DefaultSortByPropertySetting();
				this.Invalidate();
			}
		}
		/// <summary>
		/// Copied into each item as it is created; the setter also pushes a change into every
		/// existing item so the current rows repaint with the new setting.
		/// </summary>
		private bool m_bStateColoring = true;
		/// <summary>
		/// Sets/gets display coloring type. 
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(true)]
		[Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
		public bool StateColoring
		{
			get { return m_bStateColoring; }
			set
			{
				m_bStateColoring = value;
				foreach (HistoricalAlarmListItem item in m_ListViewItemCollection)
				{
					item.m_bStateColoring = m_bStateColoring;
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Filtert die angezeigten Informationen nach Dateiinhalten
		/// </summary>
		[Browsable(false)]
		[Description("Filtert die angezeigten Informationen nach Dateiinhalten")]
		[Category("MelveLor")]
		public string HistoricalFile
		{
			// Reads and writes the file name held by m_HAlarms; the control keeps no copy of its
			// own.
			get { return m_HAlarms.FileName; }
			set { m_HAlarms.FileName = value; }
		}

		/// <summary>
		/// Returns the alarms
		/// </summary>
		[Browsable(false)]
		[Description("Gibt die im Steuerelement dargestellten historischen Alarminformationen als Auflistung zurück")]
		public EnumerableHistoricalAlarms Alarms
		{
			get
			{
				// Returns the file's own alarm collection, not the list items, so its order is the
				// order the file holds and does not follow the column sort.
				return m_HAlarms.Alarms;
			}
		}

		#endregion SupportingFunctions
		/// <summary>
		/// Rebuilds and repaints without the _updateRunning check or the event forwarding done by
		/// m_HAlarms_AsyncAlarmRequestFinished; the constructor subscribes that other handler to
		/// m_HAlarms.
		/// </summary>
		private void m_HAlarmFile_AsyncAlarmRequestFinished(object sender, AsyncRequestSuccessArgs e)
		{
			UpdateHistoricalAlarmListContent(e.Success);
			base.Invalidate();
		}

		/// <summary>
		/// Result passed to UpdateListFinished at the end of a background pass.
		/// </summary>
		private bool _success;
		/// <summary>
		/// Set by Dispose and by the Disposed handler; checked before every item on the background
		/// path and at the start of a foreground rebuild. Nothing in this class clears it, so once
		/// set no further rebuild runs on this instance.
		/// </summary>
		private bool _stopWorker;
		/// <summary>
		/// Cleared by RunWorkerCompleted and ExitBGWorker; DisposeBackGroundWorker spins on it
		/// while waiting for a cancelled pass to end.
		/// </summary>
		private bool _BGRunning;

		/// <summary>
		/// Set to this before each rebuild and stored in every new item's m_listView.
		/// </summary>
		private HistoricalAlarmList _haList = null;
		private bool _useResultList = false;

		/// <summary>
		/// True while UpdateHistoricalAlarmListContent fills the list;
		/// m_HAlarms_AsyncAlarmRequestFinished reads it to decide whether to start a rebuild.
		/// </summary>
		private bool _updateRunning = false;

		#region GetCommand

		[Browsable(false)]
		[Description("Unterstützt die MelveLor Infrastruktur")]
		public System.Type[] SupportedCommands
		{
			get 
			{
				// A new one-element array is built on each read, so a caller changing it does not
				// affect the control.
				Type[] Retval = new Type[1];
				Retval[0] = typeof(UpdateList);
				return Retval;
			}
		}

		public MelveLor.Commands.ICommand GetCommand(Type commandType)
		{
			// Type.Equals matches the exact type only, so a derived command type gets null; each
			// call returns a new command bound to this control.
			if (commandType.Equals(typeof(UpdateList)))
			{
				return new UpdateList(this);
			}
			else if (commandType.Equals(typeof(UpdateList)))
			{
				return new UpdateList(this);
			}
			return null;
		}

		public void ExecuteCommand(Type commandType)
		{
			// Matches by the type's simple Name, so any type named UpdateList starts a reload
			// regardless of its namespace, and every other name is ignored without error.
			switch (commandType.Name)
			{
				case "UpdateList":
					UpdateList();
					break;
			}
		}

		#endregion
	}
}
