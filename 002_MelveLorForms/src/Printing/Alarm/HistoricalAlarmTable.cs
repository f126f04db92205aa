/*
 * Prints a table of recorded alarms. A HistoricalAlarmTable owns a HistoricalAlarmFile, asks it
 * for data through UpdateTable, and rebuilds one HistoricalAlarmTableItem row per alarm when the
 * file raises its asynchronous finished event. The rows are then ordered by the column and mode
 * set in DefaultSortColumn and DefaultSortMode, using one nested IComparer per
 * HistoricalAlarmProperties value, picked in SortTable from the column's HistoricalAlarmProperty.
 * At run time Initialize starts the request and pumps Windows messages until the finished handler
 * clears the busy flag, so the rows exist before the base initialization runs.
 * HistoricalAlarmTableColumn binds a column to one alarm property, and its converter lets the
 * designer serialize a column as a call to the six-argument constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

using MelveLor.Alarm;
using MelveLor.Forms.Alarm;
using MelveLor.Project;

namespace MelveLor.Forms.Printing.Alarm
{
  #region HistoricalAlarmTable

  /// <summary>
  /// Printable table whose rows come from the owned alarm file; rows are discarded and rebuilt on
  /// each finished request, never updated in place.
  /// </summary>
  [ToolboxItem(true)]
  [Description("")]
  [Designer("MelveLor.Forms.Printing.Alarm.Design.HistoricalAlarmTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
  public class HistoricalAlarmTable : Table
  {
    #region Members

    /// <summary>
    /// Copied into every row when the row is created, and pushed to existing rows by the
    /// StateColoring setter.
    /// </summary>
    private bool m_bStateColoring;
    /// <summary>
    /// Column index used by the automatic sort after each rebuild; it is checked against
    /// Columns.Count only when the sort runs.
    /// </summary>
    private int m_iDefaultSortColumn;
    /// <summary>
    /// None turns the automatic sort off, so rows keep their insertion order.
    /// </summary>
    private SortModes m_enumDefaultSortMode = SortModes.None;

    /// <summary>
    /// Created with the table and disposed with it; it is the only source of rows, filter and file
    /// time range.
    /// </summary>
    private HistoricalAlarmFile m_HAlarms = new HistoricalAlarmFile();
    
    /// <summary>
    /// Guards PrintTableOnDesignMode, which returns early until this is set by OnEndInit,
    /// Initialize or RenderOnPage.
    /// </summary>
    private bool initialised;
    /// <summary>
    /// Set by UpdateTable and cleared by the finished handler; Initialize spins on it.
    /// </summary>
    private bool _updatingAlarms;
    /// <summary>
    /// Records the height of the most recently added row.
    /// </summary>
    private int _currentHeight;

    #endregion

    #region Constructor, Destructor, ...

    /// <summary>
    /// Subscribes to the file's finished event here so that every request started later, by
    /// UpdateTable, reaches the row rebuild.
    /// </summary>
    public HistoricalAlarmTable()
      : base()
    {
      m_HAlarms.AsyncAlarmRequestFinished += new AsyncAlarmRequestFinishedHandler(m_HAlarms_AsyncAlarmRequestFinished);
      _printFooter = false;
    }

    /// <summary>
    /// Unsubscribes before disposing the file, so a late finished event cannot rebuild rows on a
    /// disposed table.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Any exception from the file is swallowed so that base.Dispose still runs.
      try {
        m_HAlarms.AsyncAlarmRequestFinished -= new AsyncAlarmRequestFinishedHandler(m_HAlarms_AsyncAlarmRequestFinished);
        m_HAlarms.Dispose();
      }
      catch { }

      base.Dispose(disposing);
    }

    #endregion

    #region Functions

    #region Overrides

    protected override void OnBeginInit()
    {
      base.OnBeginInit();
    }

    /// <summary>
    /// In design mode two placeholder rows are added because PrintTableOnDesignMode reads Items[0]
    /// and Items[1] directly.
    /// </summary>
    protected override void OnEndInit()
    {
      if (ProjectInfo.IsInDesignMode) {
        HistoricalAlarmTableItem hi1 = new HistoricalAlarmTableItem(this);
        HistoricalAlarmTableItem hi2 = new HistoricalAlarmTableItem(this);

        hi1.Height = _itemHeight;
        hi2.Height = _itemHeight;

        Items.Add(hi1);
        Items.Add(hi2);
      }
      // Footers are switched off again here, in case property loading during initialization turned
      // them on; PrintFooter draws nothing anyway.
      _printFooter = false;

      Header.OnEndInit();

      base.OnEndInit();

      // Marks the table ready only after the header and base class have finished their own
      // end-of-init work.
      this.initialised = true;
    }

    /// <summary>
    /// In run mode this blocks, pumping messages with Application.DoEvents, until the handler has
    /// rebuilt the rows and cleared _updatingAlarms; in design mode the flag stays false and the
    /// loop is skipped.
    /// </summary>
    public override void Initialize()
    {
      this.initialised = true;

      if (ProjectInfo.IsInRunMode)
        UpdateTable();

      while (_updatingAlarms) Application.DoEvents();

      // Runs after the rows are in place, so the base initialization sees the final Items list.
      base.Initialize();
    }

    /// <summary>
    /// Drawing on a page also marks the table ready, for tables that are rendered without going
    /// through OnEndInit or Initialize.
    /// </summary>
    public override void RenderOnPage(Graphics graphics, Rectangle bounds)
    {
      base.RenderOnPage(graphics, bounds);
      this.initialised = true;
    }

    /// <summary>
    /// Left empty, so a footer is never drawn even when PrintFooter is called.
    /// </summary>
    internal override void PrintFooter(Graphics graphics, Rectangle footerRect)
    {
    }

    /// <summary>
    /// Draws the header at the given rectangle's top-left corner; nothing is drawn when
    /// _printHeader is off.
    /// </summary>
    internal override void PrintHeader(Graphics graphics, Rectangle headerRect)
    {
      if (_printHeader) {
        Header.Top = headerRect.Y;
        Header.Left = headerRect.X;

        Header.Draw(graphics, 0, false, -1, false);
      }
    }

    /// <summary>
    /// An index outside Items falls back to the fixed row height. With ItemAutoHeight on, the
    /// height the row computed in CalcHeight is used; for example, a row measured at 34 returns 34
    /// even if _itemHeight is 20.
    /// </summary>
    internal override int GetCurrentItemHeight(int currentIndex)
    {
      if (currentIndex < 0 || currentIndex >= Items.Count)
        return _itemHeight;

      if (ItemAutoHeight)
        return ((HistoricalAlarmTableItem)Items[currentIndex]).Height;
      else
        return _itemHeight;
    }

    /// <summary>
    /// An index outside Items prints nothing. Otherwise the row is placed at the rectangle's
    /// position and width and then drawn.
    /// </summary>
    internal override void PrintRow(Graphics graphics, int currentIndex, Rectangle rowRect, Color backColor)
    {
      HistoricalAlarmTableItem item = null;

      if (currentIndex >= 0 && currentIndex < Items.Count)
        item = (HistoricalAlarmTableItem)Items[currentIndex];
      else
        return;

      item.Top = rowRect.Y;
      item.Width = rowRect.Width;
      item.Left = rowRect.Location.X;

      item.Draw(graphics, Font, Grid, ItemAutoHeight, 0);
    }

    /// <summary>
    /// Design-time preview. It fills the data area with alternating copies of the two placeholder
    /// rows until less than one row height is left.
    /// </summary>
    internal override void PrintTableOnDesignMode(Graphics graphics)
    {
      // The placeholders exist only after OnEndInit, so drawing before then would index an empty
      // list.
      if (!initialised)
        return;

      if (_printHeader)
        PrintHeader(graphics, _headerRect);

      bool oddRow = false;
      Rectangle dataRect = _dataRect;
      int lastY = _dataRect.Y;
      int itemHeight = _itemHeight;

      // The loop continues while the remaining height still fits the last drawn row. Example: a
      // height of 100 with rows of 20 draws five rows and leaves 0.
      while (dataRect.Height >= itemHeight) {
        HistoricalAlarmTableItem item = null;

        // oddRow starts false, so Items[1] is drawn first and the rows then alternate.
        if (oddRow)
          item = (HistoricalAlarmTableItem)Items[0];
        else
          item = (HistoricalAlarmTableItem)Items[1];

        // Heights are recomputed for each drawn row, so with auto height the count of rows that
        // fit depends on the text.
        item.CalcHeight(graphics, this.Font, _itemHeight, _itemAutoHeight);

        item.Top = lastY;
        item.Width = dataRect.Width;
        item.Left = 0;

        item.Draw(graphics, this.Font, this.Grid, this.ItemAutoHeight, 0);

        oddRow = !oddRow;
        lastY += item.Height;
        dataRect.Height -= item.Height;
        // The next loop test uses the height just drawn, so a tall row can end the fill earlier.
        itemHeight = item.Height;
      }

      // The footer rectangle takes the header height before the footer flag is checked.
      _footerRect.Height = _headerRect.Height;
      if (_printFooter)
        PrintFooter(graphics, _footerRect);
    }

    #endregion

    #region Updating

    /// <summary>
    /// Starts the data request and marks the table busy. The rows are replaced later by the
    /// finished handler, not by this call.
    /// </summary>
    public void UpdateTable()
    {
      m_HAlarms.GetHistoricalData();
      this._updatingAlarms = true;
    }

    /// <summary>
    /// Called when the file's request finishes. The rows are rebuilt whether or not e.Success is
    /// true, and then the busy flag is cleared so Initialize can return.
    /// </summary>
    void m_HAlarms_AsyncAlarmRequestFinished(object sender, AsyncRequestSuccessArgs e)
    {
      UpdateHistoricalAlarmTableContent(e.Success);
      this._updatingAlarms = false;
    }

    /// <summary>
    /// The success flag is not used. When a request fails, whatever the file's Alarms holds is
    /// still shown.
    /// </summary>
    private void UpdateHistoricalAlarmTableContent(bool success)
    {
      ClearTable();

      // Each alarm is inserted at the front, so the list ends up in reverse enumeration order.
      // Example: A, B, C become rows C, B, A.
      foreach (HistoricalAlarmItem v in m_HAlarms.Alarms)
        AddAlarmHistoryTableItem(v);

      // The automatic sort runs after all rows are in place. It is skipped in design mode, while
      // loading, with no rows, or with mode None.
      DefaultSortByPropertySetting();

      // Count is copied from Items only after the rebuild and sort.
      Count = Items.Count;
    }

    /// <summary>
    /// Builds one row for an alarm and measures it. It always returns true.
    /// </summary>
    private bool AddAlarmHistoryTableItem(HistoricalAlarmItem hAlarm)
    {
      HistoricalAlarmTableItem hi = new HistoricalAlarmTableItem(this);

      hi.HistoricalAlarmItem = hAlarm;
      hi.m_table = this;

      // A temporary Graphics from the control is used only to measure the row, and it is disposed
      // right away.
      Graphics g = this.CreateGraphics();
      hi.CalcHeight(g, Font, ItemHeight, ItemAutoHeight);
      g.Dispose();

      hi.m_bStateColoring = m_bStateColoring;
      // Index is the count before insertion. For A, B, C this gives A=0, B=1, C=2 even though C
      // ends up first in the list.
      hi.Index = Items.Count;

      // Inserting at position 0 is what reverses the order of the rows.
      Items.Insert(0, hi);

      // This is overwritten on every call, so after a rebuild it holds the height of the last
      // alarm enumerated.
      _currentHeight = hi.Height;
      return true;
    }

    #endregion
    
    #endregion

    #region Properties

    /// <summary>
    /// Setting the column re-sorts existing rows right away, through the same guarded path as a
    /// rebuild.
    /// </summary>
    [Category("Behavior")]
    [Description("Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird")]
    [DefaultValue(0)]
    public int DefaultSortColumn
    {
      get
      {
        return m_iDefaultSortColumn;
      }
      set
      {
        m_iDefaultSortColumn = value;
        DefaultSortByPropertySetting();
        Invalidate();
      }
    }

    /// <summary>
    /// Down sorts with sortDown true and Up with false; None leaves the order as it is. Setting the
    /// mode re-sorts at once.
    /// </summary>
    [Category("Behavior")]
    [Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
    [DefaultValue(SortModes.None)]
    public SortModes DefaultSortMode
    {
      get
      {
        return m_enumDefaultSortMode;
      }
      set
      {
        m_enumDefaultSortMode = value;
        DefaultSortByPropertySetting();
        Invalidate();
      }
    }

    /// <summary>
    /// Columns are serialized by content, with each column written through
    /// HistoricalAlarmTableColumnConverter.
    /// </summary>
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Legt die anzuzeigenden Alarminformationen fest")]
    [Editor("MelveLor.Forms.Printing.Alarm.Design.HistoricalAlarmTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
    public override TableColumnCollection Columns
    {
      get { return _columns; }
    }

    /// <summary>
    /// Reads through to the file's alarm list, which can differ from Items until the next rebuild.
    /// </summary>
    [Browsable(false)]
    [Description("Gibt eine Auflistung der vom Steuerelement erfassten aufgezeichneten Alarme zurück")]
    public EnumerableHistoricalAlarms Alarms { get { return m_HAlarms.Alarms; } }

    /// <summary>
    /// The filter object belongs to the file; the designer serializes its contents, not a
    /// reference.
    /// </summary>
    [Category("MelveLor")]
    [Description("Legt den Filter für die anzuzeigenden Alarme fest")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public HistoricalAlarmFilter Filter { get { return m_HAlarms.Filter; } }

    [Browsable(false)]
    [Category("Behavior")]
    [Description("Gibt den Zeitstempel des letzten aufgezeichneten Alarms zurück")]
    public System.DateTime MaxFileTime { get { return m_HAlarms.MaxFileTime; } }
    
    [Category("Behavior")]
    [Description("Gibt den Zeitstempel des ersten aufgezeichneten Alarms zurück")]
    [Browsable(false)]
    public System.DateTime MinFileTime { get { return m_HAlarms.MinFileTime; } }

    /// <summary>
    /// Forwards straight to the file's FileName; the rows are not rebuilt here.
    /// </summary>
    [Category("MelveLor")]
    [Browsable(false)]
    [Description("Filtert die angezeigten Informationen nach Dateiinhalten")]
    public string HistoricalFile 
    {
      set 
      {
        m_HAlarms.FileName = value; 
      } 
      get 
      { 
        return m_HAlarms.FileName; 
      } 
    }

    /// <summary>
    /// Setting this updates every existing row, and new rows copy the field when they are created.
    /// </summary>
    [DefaultValue(false)]
    [Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
    [Category("Appearance")]
    public bool StateColoring
    {
      get
      {
        return m_bStateColoring;
      }
      set
      {
        m_bStateColoring = value;
        foreach (HistoricalAlarmTableItem hi in Items)
          hi.m_bStateColoring = m_bStateColoring;
        Invalidate();
      }
    }

    #endregion

    #region Sorting

    /// <summary>
    /// Called after each rebuild and from the two default-sort setters. The guard stops sorting
    /// while the designer is active or properties are loading.
    /// </summary>
    private void DefaultSortByPropertySetting()
    {
      // Returning here in design mode keeps the placeholder rows in their fixed order.
      if (DesignMode || _bLoading) return;
      if (Items.Count == 0) return;
      if (m_enumDefaultSortMode == SortModes.None) return;
      if (m_enumDefaultSortMode == SortModes.Down)
        Sort(m_iDefaultSortColumn, true);
      else
        Sort(m_iDefaultSortColumn, false);
    }

    #region IStandardProperties Members

    /// <summary>
    /// An index of at least Columns.Count returns false; any other index passes this check and
    /// returns true, whatever SortTable does.
    /// </summary>
    public bool Sort(int columnNumber, bool sortDown)
    {
      if (columnNumber < Columns.Count) {
        // This stores the inverse because SortTable flips _sortDown first. Example: sortDown true
        // gives false here and true inside SortTable, so the comparer gets true and sorts
        // ascending by CompareTo.
        if (sortDown)
          _sortDown = false;
        else
          _sortDown = true;

        SortTable(columnNumber);
        Invalidate();
      }
      else
        return false;

      return true;
    }

    /// <summary>
    /// Finds the column by its Name, taking the first match. An empty name or no match leaves -1,
    /// and the call returns false.
    /// </summary>
    public bool Sort(string columnName, bool sortDown)
    {
      int columnNumber = -1;
      if (columnName != "") {
        int i = -1;
        foreach (HistoricalAlarmTableColumn c in Columns) {
          i++;
          if (c.Name == columnName) {
            columnNumber = i;
            break;
          }
        }
      }
      // The same inverse-then-flip trick as the index overload, so the comparer receives sortDown.
      if (columnNumber > -1 && columnNumber < Columns.Count) {
        if (sortDown)
          _sortDown = false;
        else
          _sortDown = true;

        SortTable(columnNumber);
        Invalidate();
      }
      else
        return false;

      return true;
    }

    #endregion

    /// <summary>
    /// Each call flips _sortDown, so repeated direct calls alternate the direction. The column's
    /// HistoricalAlarmProperty chooses the comparer.
    /// </summary>
    protected override bool SortTable(int iSelectedColumn)
    {
      // This flip is what Sort relies on when it pre-stores the inverse value.
      if (_sortDown) _sortDown = false;
      else _sortDown = true;

      HistoricalAlarmProperties prop;
      HistoricalAlarmTableColumn TBCclm;

      // An out-of-range index returns false after the flip, so _sortDown stays inverted.
      if (iSelectedColumn < Columns.Count && iSelectedColumn > -1) {
        TBCclm = (HistoricalAlarmTableColumn)Columns[iSelectedColumn];
        prop = TBCclm.HistoricalAlarmProperty;
      }
      else
        return false;

      IComparer myComperator = null;

      // A property with no case sorts nothing, but the base call below still runs.
      switch (prop) {
        case HistoricalAlarmProperties.Text:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmTextCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.ActivationTime:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmActivationTimeCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.DeactivationTime:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmDeactivationTimeCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.AcknowledgeTime:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmAcknowledgeTimeCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Priority:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmPriorityCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Param1:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmParam1Compare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Param2:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmParam2Compare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Group:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmGroupCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.State:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmStateCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.ActivationCounter:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmActivationCounterCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Class:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmClassCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.NotesCount:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmCountCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.FileName:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmFileNameCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.User:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmUserCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
        case HistoricalAlarmProperties.Machine:
          myComperator = new HistoricalAlarmTable.HistoricalAlarmMachineCompare(_sortDown);
          Items.SortableTable.Sort(myComperator);
          break;
      }
      // The base sort is always called with column 0 after the rows have been reordered, whatever
      // column was chosen.
      base.SortTable(0);
      return true;
    }

    /// <summary>
    /// Orders rows by alarm text. With the flag true the order follows string CompareTo, which is
    /// culture-sensitive; with false it is reversed.
    /// </summary>
    internal class HistoricalAlarmTextCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmTextCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        // Multiplying by -1 reverses the order; equal texts stay 0 either way.
        int nRet = hATableItem1.HistoricalAlarmItem.Text.CompareTo(hATableItem2.HistoricalAlarmItem.Text);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Orders by the recorded user name, with the same direction rule as the text comparer.
    /// </summary>
    internal class HistoricalAlarmUserCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmUserCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.User.CompareTo(hATableItem2.HistoricalAlarmItem.User);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }

    /// <summary>
    /// Orders by machine name, with the same direction rule.
    /// </summary>
    internal class HistoricalAlarmMachineCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmMachineCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.Machine.CompareTo(hATableItem2.HistoricalAlarmItem.Machine);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }

    /// <summary>
    /// Groups are compared by their ToString text, so the order is textual: if the values were 9
    /// and 10, "10" would sort before "9".
    /// </summary>
    internal class HistoricalAlarmGroupCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmGroupCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.Group.ToString().CompareTo(hATableItem2.HistoricalAlarmItem.Group.ToString());
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Classes are compared by their ToString text, not by any value of their own.
    /// </summary>
    internal class HistoricalAlarmClassCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmClassCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.Class.ToString().CompareTo(hATableItem2.HistoricalAlarmItem.Class.ToString());
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }

    /// <summary>
    /// Orders by the file name stored on each alarm, as text.
    /// </summary>
    internal class HistoricalAlarmFileNameCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmFileNameCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.FileName.CompareTo(hATableItem2.HistoricalAlarmItem.FileName);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }

    /// <summary>
    /// States are compared by their ToString text, so the order is alphabetical by name, not by any
    /// underlying value.
    /// </summary>
    internal class HistoricalAlarmStateCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmStateCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.State.ToString().CompareTo(hATableItem2.HistoricalAlarmItem.State.ToString());
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Param1 is compared as text through ToString, unlike Param2, which uses numeric operators.
    /// </summary>
    internal class HistoricalAlarmParam1Compare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmParam1Compare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.Param1.ToString().CompareTo(hATableItem2.HistoricalAlarmItem.Param1.ToString());
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Compares priorities with &lt; and &gt;. With the flag true lower priority comes first; with
    /// false higher priority comes first. For example, 3 against 5 returns -1 when the flag is true
    /// and 1 when it is false.
    /// </summary>
    internal class HistoricalAlarmPriorityCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmPriorityCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        if (hATableItem1.HistoricalAlarmItem.Priority < hATableItem2.HistoricalAlarmItem.Priority) {
          if (!m_bSortDown)
            return 1;
          return -1;
        }
        if (hATableItem1.HistoricalAlarmItem.Priority > hATableItem2.HistoricalAlarmItem.Priority) {
          if (!m_bSortDown)
            return -1;
          return 1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Orders by activation count with the same rule as priority: ascending when the flag is true.
    /// </summary>
    internal class HistoricalAlarmActivationCounterCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmActivationCounterCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        if (hATableItem1.HistoricalAlarmItem.ActivationCounter < hATableItem2.HistoricalAlarmItem.ActivationCounter) {
          if (!m_bSortDown)
            return 1;
          return -1;
        }
        if (hATableItem1.HistoricalAlarmItem.ActivationCounter > hATableItem2.HistoricalAlarmItem.ActivationCounter) {
          if (!m_bSortDown)
            return -1;
          return 1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Param2 is compared with &lt; and &gt;, so ordering follows its value rather than its text.
    /// </summary>
    internal class HistoricalAlarmParam2Compare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmParam2Compare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        if (hATableItem1.HistoricalAlarmItem.Param2 < hATableItem2.HistoricalAlarmItem.Param2) {
          if (!m_bSortDown)
            return 1;
          return -1;
        }
        if (hATableItem1.HistoricalAlarmItem.Param2 > hATableItem2.HistoricalAlarmItem.Param2) {
          if (!m_bSortDown)
            return -1;
          return 1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Orders by the number of notes each row reports. GetNotesCount is called up to twice per side
    /// for each comparison.
    /// </summary>
    internal class HistoricalAlarmCountCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmCountCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        if (hATableItem1.GetNotesCount() < hATableItem2.GetNotesCount()) {
          if (!m_bSortDown)
            return 1;
          return -1;
        }
        if (hATableItem1.GetNotesCount() > hATableItem2.GetNotesCount()) {
          if (!m_bSortDown)
            return -1;
          return 1;
        }
        return 0;
      }
    }

    /// <summary>
    /// Orders by acknowledge time through its CompareTo, reversed when the flag is false.
    /// </summary>
    internal class HistoricalAlarmAcknowledgeTimeCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmAcknowledgeTimeCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(Object x, Object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.AcknowledgeTime.CompareTo(hATableItem2.HistoricalAlarmItem.AcknowledgeTime);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Orders by activation time, ascending when the flag is true.
    /// </summary>
    internal class HistoricalAlarmActivationTimeCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmActivationTimeCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.ActivationTime.CompareTo(hATableItem2.HistoricalAlarmItem.ActivationTime);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }
    /// <summary>
    /// Orders by deactivation time, ascending when the flag is true.
    /// </summary>
    internal class HistoricalAlarmDeactivationTimeCompare : IComparer
    {
      private bool m_bSortDown;

      public HistoricalAlarmDeactivationTimeCompare(bool cmp)
      {
        m_bSortDown = cmp;
      }
      int IComparer.Compare(object x, object y)
      {
        HistoricalAlarmTableItem hATableItem1 = (HistoricalAlarmTableItem)x;
        HistoricalAlarmTableItem hATableItem2 = (HistoricalAlarmTableItem)y;
        int nRet = hATableItem1.HistoricalAlarmItem.DeactivationTime.CompareTo(hATableItem2.HistoricalAlarmItem.DeactivationTime);
        if (!m_bSortDown)
          return nRet * -1;
        else
          return nRet;
      }
    }

    #endregion
  }

  #endregion

  #region HistoricalAlarmTableColumn

  /// <summary>
  /// Column bound to one alarm property; the converter turns it into a six-argument constructor
  /// call for designer code.
  /// </summary>
  [TypeConverter(typeof(HistoricalAlarmTableColumnConverter))]
  public class HistoricalAlarmTableColumn : TableColumn
  {
    #region Members...

    /// <summary>
    /// Selects both the comparer in SortTable and the default header text.
    /// </summary>
    private HistoricalAlarmProperties m_eProp;

    #endregion

    #region Constructor / Destructor

    /// <summary>
    /// Defaults are the Text property, width 100, centred and sortable, with the enum name as the
    /// header.
    /// </summary>
    public HistoricalAlarmTableColumn()
      : base()
    {
      m_eProp = HistoricalAlarmProperties.Text;
      Width = 100;
      // The header is the enum member's name, for example "Text".
      SetHeaderText(this.m_eProp.ToString());
      this.Alignment = HorizontalAlignment.Center;
      Sortable = true;
    }

    /// <summary>
    /// Same defaults as the parameterless constructor, but for the given property.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty)
      : base()
    {
      m_eProp = alarmProperty;
      Width = 100;
      SetHeaderText(this.m_eProp.ToString());
      this.Alignment = HorizontalAlignment.Center;
      Sortable = true;
    }
    /// <summary>
    /// Like the single-argument constructor, with an explicit width.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty, int width)
      : base()
    {
      m_eProp = alarmProperty;
      Width = width;
      SetHeaderText(this.m_eProp.ToString());
      this.Alignment = HorizontalAlignment.Center;
      Sortable = true;
    }

    /// <summary>
    /// Alignment is taken from the caller instead of being centred.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty, int width, HorizontalAlignment alignment)
      : base()
    {
      m_eProp = alarmProperty;
      Width = width;
      Alignment = alignment;
      SetHeaderText(this.m_eProp.ToString());
      Sortable = true;
    }

    /// <summary>
    /// The first overload that takes header text instead of the enum name.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment)
      : base()
    {
      m_eProp = alarmProperty;
      Width = width;
      Alignment = alignment;
      SetHeaderText(header);
      Sortable = true;
    }

    /// <summary>
    /// The first overload in which sortability is chosen by the caller.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable)
      : base()
    {
      m_eProp = alarmProperty;
      Width = width;
      Alignment = alignment;
      SetHeaderText(header);
      Sortable = sortable;
    }

    /// <summary>
    /// The overload the converter targets. Its parameter order must match the argument array built
    /// there.
    /// </summary>
    public HistoricalAlarmTableColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible)
      : base()
    {
      Visible = bVisible;
      m_eProp = alarmProperty;
      Width = width;
      Alignment = alignment;
      SetHeaderText(header);
      Sortable = sortable;
    }

    /// <summary>
    /// Returns the bound property's name, not the header text.
    /// </summary>
    public override string ToString()
    {
      return m_eProp.ToString();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Changing this later does not update the header text set by the constructor.
    /// </summary>
    [Description("Gibt den Typ der Alarminformation zurück")]
    public HistoricalAlarmProperties HistoricalAlarmProperty
    {
      get
      {
        return m_eProp;
      }

      set
      {
        m_eProp = value;
      }
    }

    #endregion
  }
  #endregion

  #region HistoricalAlarmTableColumnConverter

  /// <summary>
  /// Lets the designer write columns as constructor calls and still edit them as expandable
  /// objects.
  /// </summary>
  internal class HistoricalAlarmTableColumnConverter : ExpandableObjectConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      // Reporting InstanceDescriptor support is what makes code serialization use ConvertTo below.
      if (destinationType == typeof(InstanceDescriptor))
        return true;

      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // Builds the descriptor for TableColumn values and falls through to the base conversion for
      // every other case.
      if (destinationType == typeof(InstanceDescriptor) && value is TableColumn) {
        HistoricalAlarmTableColumn hATateColumn = (HistoricalAlarmTableColumn)value;

        // This looks up the six-argument constructor by exact parameter types; if that signature
        // changes, the lookup returns null and the base conversion is used instead.
        System.Reflection.ConstructorInfo ctor = typeof(HistoricalAlarmTableColumn).GetConstructor(
              new Type[] { typeof(HistoricalAlarmProperties), typeof(string), typeof(int), typeof(HorizontalAlignment), typeof(bool), typeof(bool) });

        if (ctor != null) {
          // The argument order must match the constructor's parameters: property, header, width,
          // alignment, sortable, visible.
          return new InstanceDescriptor(ctor, new object[] {
              hATateColumn.HistoricalAlarmProperty,
              hATateColumn.HeaderText,
              hATateColumn.Width, 
              hATateColumn.Alignment,
              hATateColumn.Sortable,
              hATateColumn.Visible});
        }
      }

      // Other destination types, and a failed constructor lookup, fall back to the standard
      // expandable-object conversion.
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }

  #endregion
}
