/*
 * Builds a printable table of the pending alarms. UpdateTable clears the rows and wraps each alarm
 * from the owned CurrentAlarms collection in an AlarmTableItem through AddAlarmTableItem. It then
 * sorts the rows by activation time through SortTable and AlarmCompare, and stores the row count
 * in Count. At print time PrintHeader, GetCurrentItemHeight and PrintRow place each item in the
 * given rectangle and let it draw itself; the footer draws nothing. In design mode OnEndInit adds
 * two placeholder rows, which PrintTableOnDesignMode repeats alternately to fill the data area
 * once the initialised flag is set.
 */
using System;
using MelveLor.Forms.Alarm;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using MelveLor.Project;
using MelveLor.Alarm;
using System.ComponentModel;

namespace MelveLor.Forms.Printing.Alarm
{
    /// <summary>
    /// Steuerelement, welches die anstehenden Alarme erfasst und in eine druckbare Tabelle übernimmt
    /// </summary>
    [ToolboxItem(true)]
    [Designer("MelveLor.Forms.Printing.Alarm.Design.AlarmTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [Description("")]
    public class AlarmTable : Table
    {
        /// <summary>
        /// Source of the pending alarms and of the display filter; created in the constructor,
        /// owned by this control and disposed with it.
        /// </summary>
        private CurrentAlarms m_alarms;
        /// <summary>
        /// Copied into each row when it is created, and pushed to all existing rows by the
        /// StateColoring setter.
        /// </summary>
        private bool m_bStateColoring;
        /// <summary>
        /// Gate for PrintTableOnDesignMode, which draws nothing until this is true; set by
        /// OnEndInit, Initialize and RenderOnPage.
        /// </summary>
        private bool initialised = false;
        /// <summary>
        /// Initialize keeps pumping window messages for as long as this flag is true.
        /// </summary>
        private bool _updatingAlarms = false;
        /// <summary>
        /// Written by AddAlarmTableItem with the height of the most recently added row.
        /// </summary>
        private int _currentHeight = 0;
        /// <summary>
        /// Passed to AlarmCompare on every sort; changing it does not re-sort existing rows by
        /// itself.
        /// </summary>
        private AlarmSortModes m_eSortMode;
        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse MelveLor.Forms.Printing.Alarm.AlarmTable
        /// </summary>
        public AlarmTable()
        {
            this.m_alarms = new CurrentAlarms();
            // Footer printing is off for alarm tables, and PrintFooter is overridden to draw
            // nothing.
            this._printFooter = false;
        }

        protected override void Dispose(bool disposing)
        {
            // An exception while disposing the alarm source is swallowed so that base.Dispose
            // still runs.
            try
            {
                this.m_alarms.Dispose();
            }
            catch
            {
            }
            base.Dispose(disposing);
        }

        protected override void OnBeginInit()
        {
            base.OnBeginInit();
        }

        protected override void OnEndInit()
        {
            // The designer gets two placeholder rows of the configured item height for
            // PrintTableOnDesignMode to repeat; at run time rows come only from UpdateTable.
            if (ProjectInfo.IsInDesignMode)
            {
                AlarmTableItem item1 = new AlarmTableItem(this);
                AlarmTableItem item2 = new AlarmTableItem(this);
                item1.Height = this._itemHeight;
                item2.Height = this._itemHeight;
                this.Items.Add(item1);
                this.Items.Add(item2);
            }
            // Footer printing is switched off again after designer initialisation, in addition to
            // the constructor.
            this._printFooter = false;
            this.Header.OnEndInit();
            base.OnEndInit();
            // From here on PrintTableOnDesignMode is allowed to draw.
            this.initialised = true;
        }

        public override void Initialize()
        {
            this.initialised = true;
            // Alarm rows are loaded only at run time; in design mode the placeholder rows from
            // OnEndInit remain.
            if (ProjectInfo.IsInRunMode)
            {
                UpdateTable();
            }
            // Processes pending window messages until _updatingAlarms is false, so base.Initialize
            // does not run while that flag is set.
            while (_updatingAlarms)
                Application.DoEvents();
            base.Initialize();
        }

        public override void RenderOnPage(Graphics graphics, Rectangle bounds)
        {
            base.RenderOnPage(graphics, bounds);
            // Set after the first render, so later design-mode drawing is not skipped.
            this.initialised = true;
        }

        /// <summary>
        /// Draws nothing, so alarm tables print no footer even if a footer rectangle exists.
        /// </summary>
        internal override void PrintFooter(Graphics graphics, Rectangle footerRect)
        {
        }

        internal override void PrintHeader(Graphics graphics, Rectangle headerRect)
        {
            if (this._printHeader)
            {
                // The header is placed at the top-left corner of headerRect before it draws
                // itself.
                this.Header.Top = headerRect.Y;
                this.Header.Left = headerRect.X;
                this.Header.Draw(graphics, 0, false, -1, false);
            }
        }

        internal override int GetCurrentItemHeight(int currentIndex)
        {
            // Out-of-range indexes, and every row when ItemAutoHeight is off, get the fixed
            // _itemHeight; only with auto height does a row report its own measured Height.
            if (((currentIndex >= 0)) && ((currentIndex < this.Items.Count)))
            {
                AlarmTableItem regItem = ((AlarmTableItem)(this.Items[currentIndex]));
                if (this.ItemAutoHeight)
                {
                    return regItem.Height;
                }
                else
                {
                    return this._itemHeight;
                }
            }
            else
            {
                return this._itemHeight;
            }
        }

        internal override void PrintRow(Graphics graphics, int currentIndex, Rectangle rowRect, Color backColor)
        {
            AlarmTableItem alarmItem = null;
            // An index outside Items prints nothing instead of throwing.
            if (((currentIndex >= 0)) && ((currentIndex < this.Items.Count)))
            {
                alarmItem = ((AlarmTableItem)(this.Items[currentIndex]));
            }
            else
            {
                return;
            }
            // The row takes the caller's top, width and left; its height stays as measured when
            // the row was created.
            alarmItem.Top = rowRect.Y;
            alarmItem.Width = rowRect.Width;
            alarmItem.Left = rowRect.Location.X;

            alarmItem.Draw(graphics, this.Font, this.Grid, this.ItemAutoHeight, 0);

        }

        internal override void PrintTableOnDesignMode(Graphics graphics)
        {
            // Nothing is drawn before initialisation; the placeholder rows used below are added in
            // OnEndInit.
            if (!this.initialised)
            {
                return;
            }
            if (this._printHeader)
            {
                this.PrintHeader(graphics, this._headerRect);
            }
            // Rows alternate between Items[1] and Items[0], starting with Items[1] because isFirst
            // begins as false.
            bool isFirst = false;
            Rectangle rect = _dataRect;
            int top = _dataRect.Y;
            int height = _itemHeight;
            // Fills the data area while the remaining height still fits a row of the last measured
            // height; for example, a 100-pixel area with 20-pixel rows draws five rows and stops
            // with 0 remaining.
            while (rect.Height >= height)
            {
                AlarmTableItem alarmItem = null;
                if (isFirst)
                {
                    alarmItem = ((AlarmTableItem)(this.Items[0]));
                }
                else
                {
                    alarmItem = ((AlarmTableItem)(this.Items[1]));
                }
                // Each row is measured before it is placed, so top and the remaining height
                // advance by its actual height.
                alarmItem.CalcHeight(graphics, this.Font, this._itemHeight, this._itemAutoHeight);
                alarmItem.Top = top;
                alarmItem.Width = rect.Width;
                // Left is 0 here, unlike PrintRow, which uses the X of the row rectangle.
                alarmItem.Left = 0;
                alarmItem.Draw(graphics, this.Font, this.Grid, this.ItemAutoHeight, 0);
                isFirst = !isFirst;
                top += alarmItem.Height;
                rect.Height -= alarmItem.Height;
                height = alarmItem.Height;
            }
            // The footer rectangle takes the header's height; with _printFooter false, nothing is
            // printed in it.
            this._footerRect.Height = this._headerRect.Height;
            if (this._printFooter)
            {
                this.PrintFooter(graphics, this._footerRect);
            }
        }

        /// <summary>
        /// Fordert eine Aktualisierung der anzuzeigenden Alarminformationen vom RaldeRen-NET Runtime System an
        /// </summary>
        public void UpdateTable()
        {
            // Rebuilds from scratch: every existing row is dropped and one row is added for each
            // alarm in the current collection.
            this.ClearTable();
            foreach (AlarmItem allAlarmsEnumeratorAlarm in this.m_alarms.Alarms)
            {
                this.AddAlarmTableItem(allAlarmsEnumeratorAlarm);
            }
            // Sorting by activation time according to SortMode replaces the insertion order left
            // by AddAlarmTableItem.
            this.DefaultSortByPropertySetting();
            Count = this.Items.Count;
        }

        /// <summary>
        /// Wraps one alarm in a row and measures it with a temporary Graphics from this control,
        /// which is disposed right afterwards. It also copies the state-coloring setting and always
        /// returns true.
        /// </summary>
        private bool AddAlarmTableItem(AlarmItem hAlarm)
        {
            AlarmTableItem alarmItem = new AlarmTableItem(this);
            alarmItem.AlarmItem = hAlarm;
            alarmItem.m_table = this;
            Graphics graphics = this.CreateGraphics();
            alarmItem.CalcHeight(graphics, this.Font, this.ItemHeight, this.ItemAutoHeight);
            graphics.Dispose();
            alarmItem.m_bStateColoring = this.m_bStateColoring;
            // Index is the row count before insertion, while the row goes to position 0; alarms A,
            // B, C added in that order give the list C, B, A with Index 2, 1, 0.
            alarmItem.Index = this.Items.Count;
            this.Items.Insert(0, alarmItem);
            this._currentHeight = alarmItem.Height;
            return true;
        }

        /// <summary>
        /// Ruft die Sammlung an Informationen über Alarme ab, welche im Steuerelement angezeigt werden sollen
        /// </summary>
        [EditorAttribute("MelveLor.Forms.Printing.Alarm.Design.AlarmTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [Description("Legt die anzuzeigenden Alarminformationen fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override TableColumnCollection Columns
        {
            get
            {
                // Returns the base table's column collection; the designer edits it with the alarm
                // column editor named in the attribute.
                return this._columns;
            }
        }

        /// <summary>
        /// Ruft die Sammlung anstehender Alarme ab
        /// </summary>
        [Browsable(false)]
        [Description("Gibt eine Auflistung der vom Steuerelement erfassten anstehenden Alarme zurück")]
        public EnumerableAlarms Alarms
        {
            get
            {
                // Same collection that UpdateTable iterates, taken from the owned CurrentAlarms
                // instance.
                return this.m_alarms.Alarms;
            }
        }

        /// <summary>
        /// Ruft den Anzeigefilter für die aktuellen Alarme ab
        /// </summary>
        [Category("MelveLor")]
        [Description("Legt einen Anzeigefilter für die Informationen in der Tabelle fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AlarmFilter Filter
        {
            get
            {
                // Exposed from the owned CurrentAlarms instance; the designer serializes its
                // content together with this control.
                return this.m_alarms.Filter;
            }
        }

        /// <summary>
        /// Ruft die Einstellung für Darstellung von Statusfarben eines Alarms ab oder legt sie fest
        /// </summary>
        [Category("Appearance")]
        [Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
        [DefaultValue(false)]
        public bool StateColoring
        {
            get
            {
                return this.m_bStateColoring;
            }
            set
            {
                // Existing rows get the new value immediately and the control is repainted; rows
                // created later copy it in AddAlarmTableItem.
                this.m_bStateColoring = value;
                foreach (AlarmTableItem item in this.Items)
                    item.m_bStateColoring = this.m_bStateColoring;
                this.Invalidate();
            }
        }

        #region Sortieren der Alarme
        /// <summary>
        /// Legt fest, wie neue Alarme in die Tabelle einsortiert werden
        /// </summary>
        [Category("MelveLor")]
        [Description("Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest")]
        [DefaultValue(AlarmSortModes.ByNewestAlarm)]
        public AlarmSortModes SortMode
        {
            get
            {
                return this.m_eSortMode;
            }
            set
            {
                // Only stored; it takes effect at the next SortTable, for example during
                // UpdateTable.
                this.m_eSortMode = value;
            }
        }

        private void DefaultSortByPropertySetting()
        {
            // SortTable ignores the column index, so 0 is passed.
            this.SortTable(0);
        }

        /// <summary>
        /// Sortiert alle Zeilen nach dem Aktivierungszeitpunkt der Alarme gemäß dem eingestellten Sortiermodus.
        /// </summary>
        /// <param name="iSelectedColumn"> Wird nicht ausgewertet. </param>
        /// <returns> Gibt immer true zurück. </returns>
        protected override bool SortTable(int iSelectedColumn)
        {
            // Rows are ordered by AlarmCompare before the base sort runs with column 0.
            IComparer itemComparer = new AlarmCompare(this.m_eSortMode);
            this.Items.SortableTable.Sort(itemComparer);
            base.SortTable(0);
            return true;
        }

        /// <summary>
        /// Orders AlarmTableItem rows by the activation time of their alarms.
        /// </summary>
        internal class AlarmCompare : IComparer
        {
            private AlarmSortModes _mode;
            public AlarmCompare(AlarmSortModes mode)
            {
                this._mode = mode;
            }

            int IComparer.Compare(object x, object y)
            {
                AlarmTableItem alarmItem1 = (AlarmTableItem)x;
                AlarmTableItem alarmItem2 = (AlarmTableItem)y;
                // In ByNewestAlarm mode the plain comparison is returned, so earlier activation
                // times come first; every other mode negates it, so later activation times come
                // first.
                int iRet = alarmItem1.AlarmItem.ActivationTime.CompareTo(alarmItem2.AlarmItem.ActivationTime);
                if (this._mode != AlarmSortModes.ByNewestAlarm)
                    return iRet * -1;
                return (iRet);
            }
        }
        #endregion
    }
}
