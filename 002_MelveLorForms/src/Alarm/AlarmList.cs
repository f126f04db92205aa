/*
 * Owner-drawn Windows Forms list of the alarms currently pending, with a column header, its own
 * vertical and horizontal scroll bars and a border. A CurrentAlarms client delivers init, new,
 * change and clear notifications. Each handler updates an ArrayList of AlarmListItem rows, keeps
 * the vertical scroll range equal to the summed row heights in pixels, and invalidates so that
 * OnPaint lays out and draws the visible rows. OnPaint also records the top row, the number of
 * drawn rows and the heights of neighbouring rows, which the mouse, keyboard and scroll methods
 * read afterwards. Selection is held both in each item's Selected flag and in m_nSelectedIndex,
 * and CorrectSelectedIndex re-syncs the index after rows shift; alarm subscriptions start in
 * OnEndInit and end in Dispose.
 */
using System;
using System.ComponentModel;
using MelveLor.LanguageSwitching;
using MelveLor.Alarm;

namespace MelveLor.Forms.Alarm
{
	/// <summary>
	/// Steuerelement, das eine Ansicht auf die aktuell im System anstehenden Alarme erlaubt.
	/// </summary>
	[System.ComponentModel.Designer(@"MelveLor.Forms.Alarm.Design.AlarmListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[System.ComponentModel.Description("Steuerelement, das eine Ansicht auf die aktuell im System anstehenden Alarme erlaubt")]
	public class AlarmList : MelveLor.Forms.Internals.ControlBase, MelveLor.Commands.ICommandProvider
	{
		/// <summary>
		/// The vertical bar works in pixels: its Maximum is kept equal to the summed heights of all
		/// rows, and its Value is the pixel offset of the view into that stack. Every add, remove
		/// or height change therefore adjusts Maximum by the row height involved.
		/// </summary>
		private ScrollBar vScrollBar;
		/// <summary>
		/// The horizontal bar also works in pixels, over the total column width. Its Value is added
		/// to mouse X positions and passed to header and row drawing, so the content shifts left as
		/// it grows.
		/// </summary>
		private ScrollBar hScrollBar;
		/// <summary>
		/// Draws the column titles and handles column-width dragging; its Height and Visible feed
		/// into every layout calculation in Resizing.
		/// </summary>
		private AlarmListHeader header;
		/// <summary>
		/// The total Width of these columns sets the horizontal scroll range and the width needed
		/// to avoid horizontal scrolling.
		/// </summary>
		private AlarmColumnCollection columnsCollection;
		/// <summary>
		/// While true, Resizing does nothing; setting SuspendResize back to false runs one relayout
		/// to catch up.
		/// </summary>
		private bool m_bSuspendResize = false;

		/// <summary>
		/// Sum of all row heights in pixels, mirrored into vScrollBar.Maximum by AddAlarm,
		/// OnClearAlarm and UpdateItemHeight.
		/// </summary>
		private int m_nListHeight = 0;
		/// <summary>
		/// Height of the first row drawn by the last paint, and height of the row just above it.
		/// The vertical bar's before-step handlers copy these into SmallChange, so one arrow click
		/// scrolls by exactly one row, whatever its height.
		/// </summary>
		private int m_nNextSmallInc = 0;
		private int m_nNextSmallDec = 0;
		/// <summary>
		/// Width needed to show all columns plus the vertical bar and the border on both sides.
		/// Resizing compares it with Width to choose horizontal-bar visibility, and OnPaint uses it
		/// to size the header filler block.
		/// </summary>
		private int m_nCalculatedWidth = 0;

		/// <summary>
		/// Height of the rows actually drawn by the last paint. Mouse selection ignores clicks
		/// below it, and the left grid line is drawn only this long.
		/// </summary>
		private int m_nCurrentListHeight;
		/// <summary>
		/// Number of rows drawn by the last paint; keyboard selection uses it to detect that the
		/// selection has reached the bottom edge.
		/// </summary>
		private int m_nVisibleItemCount;

		#region DataAccess

		/// <summary>
		/// Data item bound by name to the runtime value read by ActiveAlarms; its changes only
		/// trigger a repaint.
		/// </summary>
		MelveLor.DataAccess.Item _alarmCounterItem;

		/// <summary>
		/// Releases the counter item in reverse order of setup: unhook the handler, detach only if
		/// still attached, dispose, then clear the field. Clearing lets a later attach create a
		/// fresh item and makes repeated calls do nothing.
		/// </summary>
		void DetachTotalAlarmCounter()
		{
			if (_alarmCounterItem != null)
			{
				_alarmCounterItem.Change -= new MelveLor.DataAccess.ChangeHandler(_alarmCounterItem_Change);
				if (_alarmCounterItem.IsAttached)
					_alarmCounterItem.Detach();
				_alarmCounterItem.Dispose();
				_alarmCounterItem = null;
			}
		}

		/// <summary>
		/// Creates the counter item on first use. It subscribes and attaches only when the item is
		/// not yet attached, so a second call on an attached item does not add another Change
		/// handler.
		/// </summary>
		void AttachTotalAlarmCounter()
		{
			if (_alarmCounterItem == null)
				_alarmCounterItem = new MelveLor.DataAccess.Item();
			if (_alarmCounterItem != null)
			{
				_alarmCounterItem.Name = "__ACTIVE_ALARMS";
				if (!_alarmCounterItem.IsAttached)
				{
					_alarmCounterItem.Change+=new MelveLor.DataAccess.ChangeHandler(_alarmCounterItem_Change);
					_alarmCounterItem.Attach();
				}
			}
		}

		/// <summary>
		/// The handler only repaints; the count itself is read through ActiveAlarms while drawing.
		/// </summary>
		void _alarmCounterItem_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
		{
			this.Invalidate();
		}

		#endregion DataAccess

		#region Events

		/// <summary>
		/// Wird ausgelöst, wenn sich der Zustand eines in der Alarmliste angezeigten Alarmsändert
		/// </summary>
		[System.ComponentModel.Category("MelveLor"), System.ComponentModel.Description("Wird ausgelöst, wenn sich der Zustand eines in der Alarmliste angezeigten Alarmsändert")]
		public event MelveLor.Alarm.AlarmHandler ChangeAlarm;

		/// <summary>
		/// Wird ausgelöst, wenn ein Alarm aus der Alarmliste entfernt wird.
		/// </summary>
		[System.ComponentModel.Description("Wird ausgelöst, wenn ein Alarm aus der Alarmliste entfernt wird")]
		[System.ComponentModel.Category("MelveLor")]
		public event MelveLor.Alarm.ClearAlarmHandler ClearAlarm;

		/// <summary>
		/// Wird ausgelöst, wenn ein neuer Alarm im System auftritt.
		/// </summary>
		[System.ComponentModel.Description("Wird ausgelöst, wenn ein neuer Alarm im System auftritt")]
		[System.ComponentModel.Category("MelveLor")]
		public event MelveLor.Alarm.AlarmHandler NewAlarm;

		/// <summary>
		/// Wird nach dem Laden des Steuerelementes ausgelöst.
		/// </summary>
		[System.ComponentModel.Category("MelveLor"), System.ComponentModel.Description("Wird nach dem Laden des Steuerelementes ausgelöst")]
		public event MelveLor.Alarm.AlarmHandler InitAlarm;

		/// <summary>
		/// Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert.
		/// </summary>
		[System.ComponentModel.Description("Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert")]
		[System.ComponentModel.Category("Behavior")]
		public event System.EventHandler SelectedIndexChanged;

		#endregion Events

		#region Members

		/// <summary>
		/// The border's CalculatedWidth is the inset used by all layout and drawing, and its
		/// ViewChanged event triggers a relayout.
		/// </summary>
		private ControlBorder m_Border = new ControlBorder();

		/// <summary>
		/// Source of the alarm notifications handled below; its Filter is exposed as the
		/// AlarmFilter property.
		/// </summary>
		private MelveLor.Alarm.CurrentAlarms m_AlarmClient = new MelveLor.Alarm.CurrentAlarms();
		private MelveLor.LanguageSwitching.LocalizedFont m_LocalizedFont = new MelveLor.LanguageSwitching.LocalizedFont();
		/// <summary>
		/// Watches for the acknowledge key combination; KeyAcknowledge sets its code and subscribes
		/// OnKeyServiceKeyDown.
		/// </summary>
		private MelveLor.Services.KeyService m_KeyAck = new MelveLor.Services.KeyService();
		MelveLor.LanguageSwitching.DateTimeFormat m_DateTimeFormat = new DateTimeFormat();

		/// <summary>
		/// AlarmListItem rows in display order, with index 0 as the top row. New rows are inserted
		/// at index 0; in Priority mode the whole list is re-sorted by the items' own comparison.
		/// </summary>
		private System.Collections.ArrayList alarmItemCollection = new System.Collections.ArrayList();

		/// <summary>
		/// Minimum row height in pixels; once loading is over, CheckMinItemHeight raises it to at
		/// least the font height plus 3.
		/// </summary>
		private int m_nItemHeight = 20;
		/// <summary>
		/// List area: inside the border, below the header, left of the vertical bar and above the
		/// horizontal bar when that is shown. Resizing sets it, and hit tests, the focus rectangle
		/// and the paint cut-off read it.
		/// </summary>
		private System.Drawing.Rectangle m_rcList = new System.Drawing.Rectangle(0, 0, 0, 0);
		private System.Drawing.Color backColorSelected =  System.Drawing.SystemColors.Highlight;
		private System.Drawing.Color foreColorSelected = System.Drawing.SystemColors.HighlightText;
		private bool m_bItemAutoHeight = true;
		private bool stateColoring = true;
		private bool grid = true;

		/// <summary>
		/// Index of the first drawn row, set only by OnPaint. It stays -1 until a paint with a
		/// non-empty scroll range, and the mouse handlers ignore clicks while it is -1.
		/// </summary>
		private int m_nTopIndex = -1;

		/// <summary>
		/// Selected row index, or -1 for none; it should match the row whose Selected flag is set,
		/// and CorrectSelectedIndex restores that after rows move.
		/// </summary>
		private int m_nSelectedIndex = -1;
		/// <summary>
		/// Previous selection, remembered when the selected row is removed or moved, so that
		/// FocusedIndex can still place the focus rectangle near it. It is reset when focus is
		/// lost.
		/// </summary>
		private int m_nLastSelectedIndex = -1;

		/// <summary>
		/// m_bAllowAck follows authorization through OnAuthorizationChangedEnabled and gates only
		/// double-click acknowledging. m_bAllowAcknowledge is the designer property, checked by
		/// double-click and by both Acknowledge methods.
		/// </summary>
		private bool m_bAllowAck = true;
		private bool m_bAllowAcknowledge = true;
		private System.Windows.Forms.Cursor m_CurrentCursor;
		private bool m_bFocusRect = true;
		/// <summary>
		/// Set and cleared by the focus events; OnKeyServiceKeyDown uses it to decide whether the
		/// acknowledge key applies to this list.
		/// </summary>
		private bool m_bFocus;

		#endregion Members

		#region Construction Destruction

		/// <summary>
		/// Initialisiert die interne Laufzeitdatenbankverbindung zu den aktuell anstehenden Alarmen.
		/// </summary>
		public AlarmList()
		{
			// UserPaint, AllPaintingInWmPaint and DoubleBuffer together let OnPaint draw the whole
			// control in one buffered pass, without a separate background erase. ResizeRedraw
			// repaints everything on resize, because the layout depends on the size.
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

			this.columnsCollection = new AlarmColumnCollection(this);

			// Both bars start with an empty range. Added rows widen the vertical range, and
			// Resizing sets the horizontal range from the column width.
			this.hScrollBar = new ScrollBar();
			this.hScrollBar.ValueChanged +=new EventHandler(OnHValueChanged);
			this.hScrollBar.Type = ScrollBarTypes.HScrollBar;
			this.hScrollBar.Left = 1;
			this.hScrollBar.Minimum = 0;
			this.hScrollBar.Maximum = 0;
			// Matches the 5-pixel step used by the Left and Right keys in OnKeyDown.
			this.hScrollBar.SmallChange = 5;
			this.hScrollBar.Value = 0;
			this.hScrollBar.EndInit();

			this.vScrollBar = new ScrollBar();
			this.vScrollBar.ValueChanged +=new EventHandler(OnVValueChanged);
			// Before each small step the bar raises these events, and the handlers replace
			// SmallChange with the height of the neighbouring row.
			this.vScrollBar.BeforeSmallDecrement += new EventHandler(OnBeforeSmallDecrement);
			this.vScrollBar.BeforeSmallIncrement += new EventHandler(OnBeforeSmallIncrement);
			this.vScrollBar.Type = ScrollBarTypes.VScrollBar;
			this.vScrollBar.Minimum = 0;
			this.vScrollBar.Maximum = 0;
			this.vScrollBar.SmallChange = 1;
			// Resizing later overwrites this with the list area height in pixels.
			this.vScrollBar.LargeChange = 100;
			this.vScrollBar.Value = 0;
			this.vScrollBar.EndInit();

			// Both property objects are bound to their bars; only the vertical one is exposed, and
			// its changes are copied into the horizontal one.
			m_HScrollBarProperties.m_ScrollBar = this.hScrollBar;
			m_VScrollBarProperties.m_ScrollBar = this.vScrollBar;
			// The vertical bar's width is also used as the horizontal bar's height in Resizing, so
			// this one value sets the thickness of both bars.
			this.ScrollBarProperties.Width = 24;
			this.m_VScrollBarProperties.ScrollBarPropertyChanged+=new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);
			// Cursor to restore when the pointer leaves a column edge.
			this.m_CurrentCursor = this.Cursor;
			this.header = new AlarmListHeader(this);
			this.header.ViewChanged +=new EventHandler(OnHeaderViewChanged);
			this.columnsCollection.CollectionChanged +=new AlarmColumnCollectionChangedHandler(OnColumnCollectionChanged);
			this.columnsCollection.LanguageChange += new MelveLor.LanguageSwitching.LanguageChangeHandler(OnLanguageChange);
			this.m_Border.ViewChanged +=new EventHandler(OnBorderViewChanged);

			// Format changes only alter the displayed text, so they just repaint.
			this.m_DateTimeFormat.PropertyChanged += new EventHandler(OnDateTimeFormatPropertyChanged);
		}

		private void OnDateTimeFormatPropertyChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// The header begins initialization before the base, mirroring OnEndInit, where the header
		/// finishes right after the base.
		/// </summary>
		protected override void OnBeginInit()
		{
			this.header.OnBeginInit();
			base.OnBeginInit();
		}

		/// <summary>
		/// Aktiviert das Steuerelement.
		/// </summary>
		protected override void OnEndInit()
		{
			// The guard makes repeated EndInit calls do nothing once the control is initialized.
			if (!m_bInitialized)
			{
				base.OnEndInit();
				// The header finishes before the first relayout, because Resizing reads the
				// header's height and visibility.
				this.header.OnEndInit();

				// Lays out the bars and list area once before the bars are added as child
				// controls.
				this.OnResize(new System.EventArgs());

				this.Controls.Add(hScrollBar);
				this.Controls.Add(vScrollBar);
				// Applies the font class; when that changes Font, the Font setter also
				// recalculates row heights.
				this.UpdateFont();

				// Removing before adding keeps exactly one subscription per event, even if
				// handlers were already attached; removing a delegate that is not attached does
				// nothing.
				this.m_AlarmClient.NewAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnNewAlarm);
				this.m_AlarmClient.ChangeAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnChangeAlarm);
				this.m_AlarmClient.ClearAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnClearAlarm);
				this.m_AlarmClient.InitAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnInitAlarm);

				this.m_AlarmClient.NewAlarm += new MelveLor.Alarm.AlarmHandler(this.OnNewAlarm);
				this.m_AlarmClient.ChangeAlarm += new MelveLor.Alarm.AlarmHandler(this.OnChangeAlarm);
				this.m_AlarmClient.ClearAlarm += new MelveLor.Alarm.AlarmHandler(this.OnClearAlarm);
				this.m_AlarmClient.InitAlarm += new MelveLor.Alarm.AlarmHandler(this.OnInitAlarm);
				// The counter item is attached after the alarm handlers, so the list is wired
				// before the first repaint request from the counter.
				this.AttachTotalAlarmCounter();
			}
		}

		/// <summary>
		/// Gibt alle vom Steuerelement genutzten Ressourcen frei.
		/// </summary>
		/// <param name="disposing"><B>true</B> wenn verwaltete und unverwaltete Ressourcen freigegeben werden,
		/// <B>false</B> nur unverwaltete Ressourcen freigegeben werden.</param>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribes everything hooked in the constructor and in OnEndInit before disposing
			// the owned objects, so later notifications from those objects no longer reach this
			// control.
			this.header.ViewChanged -= new EventHandler(OnHeaderViewChanged);
			this.header.Dispose();
			this.m_Border.ViewChanged -= new EventHandler(OnBorderViewChanged);
			this.columnsCollection.CollectionChanged -= new AlarmColumnCollectionChangedHandler(OnColumnCollectionChanged);
			this.columnsCollection.LanguageChange -= new MelveLor.LanguageSwitching.LanguageChangeHandler(OnLanguageChange);
			this.hScrollBar.ValueChanged -= new EventHandler(OnHValueChanged);
			this.vScrollBar.ValueChanged -= new EventHandler(OnVValueChanged);
			this.vScrollBar.BeforeSmallDecrement -= new EventHandler(OnBeforeSmallDecrement);
			this.vScrollBar.BeforeSmallIncrement -= new EventHandler(OnBeforeSmallIncrement);
			this.m_VScrollBarProperties.ScrollBarPropertyChanged -= new EventHandler(m_VScrollBarProperties_ScrollBarPropertyChanged);

			this.m_KeyAck.Dispose();
			this.columnsCollection.Dispose();

			this.m_AlarmClient.NewAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnNewAlarm);
			this.m_AlarmClient.ChangeAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnChangeAlarm);
			this.m_AlarmClient.ClearAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnClearAlarm);
			this.m_AlarmClient.InitAlarm -= new MelveLor.Alarm.AlarmHandler(this.OnInitAlarm);
			this.DetachTotalAlarmCounter();
			this.m_AlarmClient.Dispose();
			// The DateTimeFormat property can be set to null, so the format object is released
			// only when present.
			if(m_DateTimeFormat != null)
			{
				m_DateTimeFormat.PropertyChanged -= new EventHandler(OnDateTimeFormatPropertyChanged);
				m_DateTimeFormat.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Construction Destruction

		#region Properties

		/// <summary>
		/// Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden
		/// </summary>
		[System.ComponentModel.Description("Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScrollBarProperties ScrollBarProperties
		{
			// The exposed object belongs to the vertical bar; the change handler copies its
			// settings to the horizontal bar's object.
			get { return m_VScrollBarProperties; }
			set 
			{
				// Moves the change subscription to the new object and binds it to the vertical
				// bar. A null value leaves the list with no subscription and no binding.
				if(this.m_VScrollBarProperties != null)
				{
					this.m_VScrollBarProperties.ScrollBarPropertyChanged -= new EventHandler(this.m_VScrollBarProperties_ScrollBarPropertyChanged);
				}
				m_VScrollBarProperties = value;
				if(this.m_VScrollBarProperties != null)
				{
					this.m_VScrollBarProperties.ScrollBarPropertyChanged += new EventHandler(this.m_VScrollBarProperties_ScrollBarPropertyChanged);
					this.m_VScrollBarProperties.m_ScrollBar = this.vScrollBar;
				}
			}
		}

		/// <summary>
		/// Following the designer's ShouldSerialize convention, the property is written only when
		/// it differs from a default-constructed object according to Equals.
		/// </summary>
		private bool ShouldSerializeScrollBarProperties()
		{
			return !m_VScrollBarProperties.Equals(new ScrollBarProperties());
		}

		/// <summary>
		/// Legt fest, ob im Steuerelement Alarme durch einen Doppelklick auf die entsprechenden Listeneinträge
		/// quittiert werden können
		/// </summary>
		[System.ComponentModel.Description("Legt fest, ob im Steuerelement Alarme durch einen Doppelklick auf die entsprechenden Listeneinträge quittiert werden können")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("MelveLor")]
		public bool AllowAcknowledge
		{
			get	{ return m_bAllowAcknowledge; }
			set	{ m_bAllowAcknowledge = value; }
		}

		/// <summary>
		/// Gibt den Index des im Steuerelement selektierten Alarms zurück
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Description("Gibt den Index des im Steuerelement selektierten Alarms zurück")]
		public int SelectedIndex
		{
			get { return m_nSelectedIndex; }
			set 
			{ 
				// Values at or above Count are ignored except for the repaint, and any negative
				// value clears the selection. SelectedIndexChanged is raised even when the index
				// does not change.
				if(value < this.alarmItemCollection.Count)
				{
					if(value < 0)
						SelectIndex(-1);
					else
						SelectIndex(value);

					OnSelectedIndexChanged();
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gibt die Informationen des im Steuerelement selektierten Alarms zurück
		/// </summary>
		[System.ComponentModel.Description("Gibt die Informationen des im Steuerelement selektierten Alarms zurück")]
		[System.ComponentModel.Browsable(false)]
		public MelveLor.Alarm.AlarmItem SelectedAlarm
		{
			get 
			{ 
				// Returns null when nothing is selected or the stored index lies outside the list.
				if(SelectedIndex >= 0 && SelectedIndex < alarmItemCollection.Count)
					return ((AlarmListItem)alarmItemCollection[SelectedIndex]).AlarmItem;
				return null;
			}
		}

		/// <summary>
		/// Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest
		/// </summary>
		[System.ComponentModel.Description("Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest")]
		[System.ComponentModel.DefaultValue(MelveLor.Alarm.AlarmSortModes.Time)]
		[System.ComponentModel.Category("MelveLor")]
		public MelveLor.Alarm.AlarmSortModes SortMode
		{
			get { return m_eSortMode; }
			set 
			{ 
				// The mode is always stored. The list is re-sorted only at runtime after loading;
				// in the designer or while loading, only the mode is kept.
				m_eSortMode = value;
				if(!this.DesignMode && !m_bLoading)
				{
					alarmItemCollection.Sort();
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// In the default Time mode, AddAlarm keeps the newest row on top by inserting at index 0
		/// without sorting.
		/// </summary>
		private MelveLor.Alarm.AlarmSortModes m_eSortMode = MelveLor.Alarm.AlarmSortModes.Time;

		/// <summary>
		/// Legt fest, ob die im Steuerelement selektierte Zeile zusätzlich durch ein gestricheltes
		/// Rechteck dargestellt wird.
		/// </summary>
		[System.ComponentModel.Description("Legt fest, ob die im Steuerelement selektierte Zeile zusätzlich durch ein gestricheltes Rechteck dargestellt wird")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("Appearance")]
		public bool FocusRect
		{
			get { return this.m_bFocusRect; }
			set { this.m_bFocusRect = value; }
		}

		/// <summary>
		/// Legt den Filter für die anzuzeigenden Alarme fest
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Category("MelveLor"), System.ComponentModel.Description("Legt den Filter für die anzuzeigenden Alarme fest")]
		public MelveLor.Alarm.AlarmFilter AlarmFilter
		{
			// The filter lives on the alarm client; setting it does not touch the rows already in
			// the list.
			get { return m_AlarmClient.Filter; }
			set { m_AlarmClient.Filter = value; }
		}

		/// <summary>
		/// Legt die Datums-/Zeitformatierung der Alarminformationen für die Anzeige fest
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Description("Legt die Datums-/Zeitformatierung der Alarminformationen für die Anzeige fest")]
		[System.ComponentModel.Category("Appearance")]

		public MelveLor.LanguageSwitching.DateTimeFormat DateTimeFormat
		{
			get { return this.m_DateTimeFormat; }
			set
			{
				// Assigning the same instance returns early, so the current object is not disposed
				// while it is still in use.
				if(this.m_DateTimeFormat == value)
					return;

				// The replaced object is unhooked and disposed, so the list owns any format object
				// assigned to it and callers must not reuse a replaced one.
				if(this.m_DateTimeFormat != null)
				{
					this.m_DateTimeFormat.PropertyChanged -= new EventHandler(this.OnDateTimeFormatPropertyChanged);
					this.m_DateTimeFormat.Dispose();
				}

				this.m_DateTimeFormat = value;

				if(this.m_DateTimeFormat != null)
					this.m_DateTimeFormat.PropertyChanged += new EventHandler(this.OnDateTimeFormatPropertyChanged);
			}
		}

		private bool ShouldSerializeDateTimeFormat()
		{
			// Compares date format, time format and mode with a fresh default object, which the
			// using block disposes.
			using(MelveLor.LanguageSwitching.DateTimeFormat df = new DateTimeFormat())
			{
				if(this.m_DateTimeFormat.FormatDate == df.FormatDate &&
				   this.m_DateTimeFormat.FormatTime == df.FormatTime &&
				   this.m_DateTimeFormat.Mode == df.Mode)
				{
					return false;
				}
				else
					return true;
			}
		}

		/// <summary>
		/// Kodierter Wert der Tastenkombination, die einen Alarm quittiert
		/// </summary>
		[System.ComponentModel.Editor(@"MelveLor.Services.Design.KeyCodeEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.Category("MelveLor")]
		[System.ComponentModel.Description("Kodierter Wert der Tastenkombination, die einen Alarm quittiert")]
		public int KeyAcknowledge
		{
			get { return m_KeyAck.KeyCode; }
			set 
			{
				// error is true when a non-zero code was already set. The handler is added only on
				// a change from 0 to a non-zero code, and removed only on a change from non-zero
				// back to 0. Switching between two non-zero codes therefore keeps the single
				// existing subscription.
				bool error = m_KeyAck.KeyCode == 0 ? false : true;
				m_KeyAck.KeyCode = value;
				if(value != 0 && !error) 
					m_KeyAck.KeyDown+=new System.Windows.Forms.KeyEventHandler(OnKeyServiceKeyDown);
				if(value == 0)
				{
					if(error) m_KeyAck.KeyDown-=new System.Windows.Forms.KeyEventHandler(OnKeyServiceKeyDown);
				}
			}
		}

		/// <summary>
		/// Legt den Bezuf zu einer Fontklasse fest.
		/// </summary>
		[System.ComponentModel.Description("Legt den Bezuf zu einer Fontklasse fest")]
		[System.ComponentModel.Editor(@"MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue("")]
		public string FontClass
		{
			get { return this.m_LocalizedFont.FontClass; }
			set 
			{ 
				// The font is applied at once only after loading; during loading, OnEndInit
				// applies it.
				m_LocalizedFont.FontClass = value;
				if(!m_bLoading)
					UpdateFont();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Legt die minimale Höhe eines Alarmeintrages fest
		/// </summary>
		[System.ComponentModel.Description("Legt die minimale Höhe eines Alarmeintrages fest")]
		[System.ComponentModel.DefaultValue(20)]
		[System.ComponentModel.Category("Appearance")]
		public int ItemHeight
		{
			get { return m_nItemHeight; }
			set 
			{ 
				// Only a real change runs. The new value may be raised to the font minimum, then
				// all row heights and the scroll range are recalculated.
				if(value != m_nItemHeight)
				{
					m_nItemHeight = value;
					CheckMinItemHeight();
					UpdateItemHeight();
				}
			}
		}

		/// <summary>
		/// Umrandung des Steuerelementes
		/// </summary>
		[System.ComponentModel.Description("Umrandung des Steuerelementes")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border
		{
			get { return m_Border;  }
		}

		private bool ShouldSerializeBorder()
		{
			// The border is written only if one of its three colours, its style or its width
			// differs from a default ControlBorder.
			ControlBorder cb = new ControlBorder();;
			if(m_Border.Color1 == cb.Color1 &&
			   m_Border.Color2 == cb.Color2 &&
			   m_Border.Color3 == cb.Color3 &&
			   m_Border.Style == cb.Style &&
			   m_Border.Width == cb.Width)
			{
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Legt die anzuzeigenden Alarminformationen fest
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt die anzuzeigenden Alarminformationen fest")]
		public AlarmColumnCollection Columns
		{
			get { return columnsCollection; }
		}

		/// <summary>
		/// Legt das Aussehen des Tabellenkopfes fest
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Legt das Aussehen des Tabellenkopfes fest")]
		public Header Header
		{
			get { return header; }
		}

		private bool ShouldSerializeHeader()
		{
			// The header is written only when it differs from a default Header according to
			// Equals.
			if(header.Equals(new Header()))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Legt fest, ob textuelle Alarminformationen automatisch umgebrochen werden und eine Anpassung der Höhe
		/// eines Alarmeintrages vorgenommen wird.
		/// </summary>
		[System.ComponentModel.Description("Legt fest, ob textuelle Alarminformationen automatisch umgebrochen werden und eine Anpassung der Höhe eines Alarmeintrages vorgenommen wird")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("Behavior")]
		public bool ItemAutoHeight
		{
			get { return m_bItemAutoHeight; }
			set 
			{ 
				// Every set recalculates all row heights, since wrapping changes how tall the rows
				// are.
				m_bItemAutoHeight = value;
				UpdateItemHeight();
			}
		}

		/// <summary>
		/// Legt die Schriftfarbe des selektierten Alarms fest
		/// </summary>
		[System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "HighlightText")]
		[System.ComponentModel.Editor(@"MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Legt die Schriftfarbe des selektierten Alarms fest")]
		[System.ComponentModel.Category("Appearance")]
		public System.Drawing.Color ForeColorSelected
		{
			get { return this.foreColorSelected; }
			set
			{
				// Colour changes only affect drawing, so they just repaint.
				this.foreColorSelected = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Legt die Hintergrundfarbe des selektierten Alarms fest
		/// </summary>
		[System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "Highlight")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Editor(@"MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Legt die Hintergrundfarbe des selektierten Alarms fest")]
		public System.Drawing.Color BackColorSelected
		{
			get { return this.backColorSelected; }
			set
			{
				this.backColorSelected = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Legt fest, ob die einzelnen Alarminformationen wie in einer Tabelle durch Linien getrennt
		/// werden sollen
		/// </summary>
		[System.ComponentModel.Description("Legt fest, ob die einzelnen Alarminformationen wie in einer Tabelle durch Linien getrennt werden sollen")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("Appearance")]
		public bool Grid
		{
			get { return this.grid; }
			set
			{
				this.grid = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Legt die Breite der vertikalen Bildlaufleiste fest
		/// </summary>
		[Obsolete("Use ScrollBarProperties.Width instead.")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(24)]
		[System.ComponentModel.Description("Legt die Breite der vertikalen Bildlaufleiste fest")]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollBarWidth
		{
			// Forwards to ScrollBarProperties.Width; this property is hidden from the designer and
			// marked obsolete.
			get { return this.ScrollBarProperties.Width; }
			set { this.ScrollBarProperties.Width = value; }
		}

		/// <summary>
		/// Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen
		/// Farben verwendet werden sollen
		/// </summary>
		[System.ComponentModel.Description("Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(true)]
		public bool StateColoring
		{
			get { return stateColoring; }
			set
			{
				this.stateColoring = value;
				this.Invalidate();
			}
		}

		internal int ActiveAlarms
		{
			get
			{
				// Returns 0 in the designer, before the counter item exists, or while it is not
				// attached. Otherwise the item's value is converted with Convert.ToInt32.
				if(MelveLor.Project.ProjectInfo.IsInDesignMode)
					return 0;

				if(_alarmCounterItem == null)
					return 0;

				if(_alarmCounterItem.IsAttached)
				{
					return System.Convert.ToInt32(_alarmCounterItem.Value);
				}
				else
					return 0;
			}
		}

		/// <summary>
		/// Gibt alle im Steuerelement angezeigten Alarmdaten als <B>ArrayList</B> zurück.
		/// </summary>
		/// <remarks>Zum späteren Wiederherstellen der Alarmliste über die
		/// <B>RestoreAlarms</B>-Methode darf die <B>ArrayList</B> nicht sortiert worden sein!
		/// </remarks>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public System.Collections.ArrayList Alarms
		{
			// ArrayList.Clone is shallow: callers get their own list order but the same
			// AlarmListItem objects.
			get	{ return this.alarmItemCollection.Clone() as System.Collections.ArrayList; }
		}

		#endregion Properties

		#region Overrides
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// Setting the font also enforces the minimum row height and recalculates all rows;
				// UpdateFont relies on this by assigning Font.
				base.Font = value;
				this.CheckMinItemHeight();
				this.UpdateItemHeight();
			}
		}
		#endregion

		#region Eventhandling

		/// <summary>
		/// Aktualisiert die Informationen der internen Alarmliste, Initialisiert das Vorwählen von Alarmen.
		/// </summary>
		/// <param name="e">Informationen des Ereignisses.</param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left button selects rows or starts a column drag.
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.Focus();
				// Row selection needs a non-empty scroll range and at least one earlier paint that
				// set the top index.
				if(vScrollBar.Maximum > 0 && m_nTopIndex >= 0)
				{
					// Uses the current cursor position converted to client coordinates, not the
					// event's coordinates.
					System.Drawing.Point p = this.PointToClient(new System.Drawing.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));
					// Clicks inside the list area but below the last drawn row change nothing.
					if(m_rcList.Contains(p.X, p.Y) && p.Y <= m_rcList.Top + m_nCurrentListHeight)
					{
						AlarmListItem ali = null;
						bool bHit = false;

						// The selection is cleared first, and the loop visits every row so that
						// every row except the one hit ends unselected. The hit row is toggled, so
						// clicking the selected row again leaves the index at -1. Rows above the
						// top index never match.
						this.m_nSelectedIndex = -1;

						for(int i=0;i<alarmItemCollection.Count;i++)
						{
							ali = (AlarmListItem)alarmItemCollection[i];
							if(!bHit && i >= m_nTopIndex && ali.HitTest(p))
							{
								ali.Selected = !ali.Selected;

								if(ali.Selected)
									this.m_nSelectedIndex = i;
								bHit = true;
							}
							else
								ali.Selected = false;
						}

						// Raised after every click in the rows area, even when the selection is
						// unchanged.
						OnSelectedIndexChanged();
						this.Invalidate();

					}
				}

				// A column drag starts only if OnMouseMove last found the pointer near a column
				// edge.
				if(this.header.MouseInDragPosition)
					this.header.StartDrag();
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Beendet die Header-Größenänderung für eine Alarmspalte.
		/// </summary>
		/// <param name="e">Informationen des Ereignisses.</param>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// X is shifted by the horizontal scroll so that the header works in column
			// coordinates; this is called on every mouse-up, dragging or not.
			header.StopDrag(e.X + hScrollBar.Value, e.Y );

			// In the designer, the cursor is reset to the control's own cursor after each click.
			if(this.DesignMode)
				this.CurrentCursor = this.Cursor;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Quittiert den Alarm, für den der Listeneintrag <B>doppelt Angeklickt</B> wurde.
		/// Ist der entsprechende Alarm nicht Quittierbar oder fehlt die Berechtigung, so wird der Alarm NICHT quittiert.
		/// </summary>
		/// <param name="e">Informationen des Ereignisses.</param>
		protected override void OnDoubleClick(System.EventArgs e)
		{
			// Needs a shown list, an earlier paint and authorization; m_bAllowAcknowledge is
			// checked separately below.
			if(vScrollBar.Maximum > 0 && m_nTopIndex >= 0 && m_bAllowAck)
			{
				System.Drawing.Point p = this.PointToClient(new System.Drawing.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));
				AlarmListItem ali = null;
				if(m_rcList.Contains(p))
				{
					// The search starts at the top row, since rows above it are not drawn, and
					// stops at the first row hit.
					for(int i=m_nTopIndex; i < this.alarmItemCollection.Count; i++)
					{
						ali = (AlarmListItem)alarmItemCollection[i];
						if(ali.HitTest(p))
						{
							// The list repaints after a hit even when acknowledging is switched
							// off.
							if(m_bAllowAcknowledge)
								ali.AlarmItem.Acknowledge();
							this.Invalidate();
							break;
						}
					}
				}
			}
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Recomputes the layout of the header, both bars and the list area from the size, the
		/// border, the column width and the header. It is skipped while loading or while resizing
		/// is suspended.
		/// </summary>
		internal void Resizing()
		{
			if(!m_bLoading && !m_bSuspendResize)
			{
				int nBorder = m_Border.CalculatedWidth;
				// Example: columns 400 wide, vertical bar 24 and border 2 give 400 + 24 + 4 = 428,
				// so a control 450 wide shows all columns without a horizontal bar.
				this.m_nCalculatedWidth = columnsCollection.Width +
										  this.vScrollBar.Width +
										  2 * nBorder;
				this.header.Left = this.header.Top = nBorder;

				// When wide enough, the view scrolls back to the left and the horizontal bar is
				// hidden. The vertical bar is shown unless Visibility is None or Horizontal.
				if(this.Width >= this.m_nCalculatedWidth)
				{
					hScrollBar.Value = 0;
					hScrollBar.Visible = false;
					if(this.m_VScrollBarProperties.Visibility != ScrollBarVisibility.None &&
					   this.m_VScrollBarProperties.Visibility != ScrollBarVisibility.Horizontal)
						this.vScrollBar.Visible = true;
				}
				else
				{
					// When too narrow, the horizontal bar is shown if it is allowed.
					if(!vScrollBar.Visible && this.Width >= this.m_nCalculatedWidth - this.vScrollBar.Width)
						vScrollBar.Visible = false;
					else
						if(this.m_bAllowHorizontalScrollBar)
							hScrollBar.Visible = true;
				}

				this.vScrollBar.Height = this.Height - header.Height - vScrollBar.Width - 2 * nBorder;
				this.hScrollBar.Left = nBorder;
				// The vertical bar's width doubles as the horizontal bar's thickness, so the
				// horizontal bar sits that far above the bottom border.
				this.hScrollBar.Top = this.Height - this.vScrollBar.Width - nBorder;

				if(!this.vScrollBar.Visible)
					this.hScrollBar.Width = this.ClientSize.Width - 2 * nBorder;
				else
					this.hScrollBar.Width = this.ClientSize.Width - this.vScrollBar.Width - 2 * nBorder;

				// One page equals the visible bar width, and Maximum is the column width minus 1,
				// so the range covers every column pixel.
				this.hScrollBar.LargeChange = this.hScrollBar.Width;
				this.hScrollBar.Height = this.vScrollBar.Width;
				this.hScrollBar.Maximum = columnsCollection.Width - 1;

				// With the header shown, the vertical bar starts below it. Its height shrinks by
				// the bar thickness when the horizontal bar is visible, leaving the corner square
				// that OnPaint fills.
				if(this.header.Visible)
				{
					this.vScrollBar.Top = header.Height + nBorder;
					if(this.hScrollBar.Visible)
						this.vScrollBar.Height = this.Height - header.Height - vScrollBar.Width - (2 * nBorder);
					else
						this.vScrollBar.Height = this.Height - header.Height - (2 * nBorder);
				}
				else
				{
					this.vScrollBar.Top = nBorder;
					if(this.hScrollBar.Visible)
						this.vScrollBar.Height = this.Height - (2 * nBorder) - vScrollBar.Width;
					else
						this.vScrollBar.Height = this.Height - (2 * nBorder);
				}

				this.vScrollBar.Left = this.Width - vScrollBar.Width - nBorder;

				this.m_rcList.X = nBorder;
				this.m_rcList.Y = nBorder + header.Height;
				this.m_rcList.Width = this.Width - 2 * nBorder - vScrollBar.Width;
				this.m_rcList.Height = this.Height - 2 * nBorder - header.Height - (hScrollBar.Visible ? hScrollBar.Height : 0);

				// One page equals the list area height in pixels, so ScrollPageUp and
				// ScrollPageDown move by one screen.
				vScrollBar.LargeChange = this.m_rcList.Height;
			}
		}

		/// <summary>
		/// Passt die Größe des Steuerelementes dynamisch an Änderungen der Spaltenanordnung an.
		/// </summary>
		/// <param name="e">Informationen des Ereignisses.</param>
		protected override void OnResize(System.EventArgs e)
		{
			// The layout is done before the base raises Resize, so Resize subscribers see the new
			// positions.
			this.Resizing();
			base.OnResize(e);
		}

		/// <summary>
		/// Draws in this order: background, header, row layout and rows, focus rectangle, border or
		/// grid line, corner square, drag line. Later steps paint over earlier ones.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = null;

			g = e.Graphics;

			// Rectangle of the whole control, reused for the border.
			System.Drawing.Rectangle rc = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
			System.Drawing.Brush b = new System.Drawing.SolidBrush(this.BackColor);
			g.FillRectangle(b, rc);
			b.Dispose();

			if(this.header.Visible)
			{
				header.Draw(g, hScrollBar.Value);

				// A button-styled block above the vertical bar, in the header row, extends the
				// header strip to the right edge.
				System.Drawing.Rectangle r = new System.Drawing.Rectangle(this.ClientSize.Width - this.vScrollBar.Width - this.m_Border.CalculatedWidth,
																	m_Border.CalculatedWidth,
																	ScrollBarProperties.Width,
																	header.Height);
				Internals.CtrlPaint.DrawButton(g, r, header.BackColor, false, false);

				// When the control is wider than needed, a second block fills the gap between the
				// last column and that corner. Example: Width 500 and a calculated width of 428
				// give a block 72 wide, moved 72 to the left.
				if(m_nCalculatedWidth < this.Width)
				{
					int x = this.Width - m_nCalculatedWidth;
					r.Width = x;
					r.X -= x;
					Internals.CtrlPaint.DrawButton(g, r, header.BackColor, false, false);
				}
			}

			// Reset on every paint; it stays 0 for an empty list, so clicks are ignored and no
			// grid line is drawn.
			this.m_nCurrentListHeight = 0;
			if(this.vScrollBar.Maximum > 0)
			{
				// Finds the top row: the first row whose start offset is at or past the scroll
				// Value. Example: heights 20, 30, 20 and Value 35 give offsets 0 and 20 (below 35)
				// and then 50, so the top index is 2. m_nNextSmallDec ends as 30 and
				// m_nNextSmallInc as 20.
				int nMax = 0;
				this.m_nTopIndex = 0;
				foreach(AlarmListItem ali in alarmItemCollection)
				{
					if(nMax - vScrollBar.Value >= 0)
					{
						m_nNextSmallInc = ali.Height;
						break;
					}
					this.m_nNextSmallDec = ali.Height;
					nMax += ali.Height;
					this.m_nTopIndex++;
				}

				AlarmListItem aliFirstVisible = null;
				// When the top index is the last row or past the end, the last row is drawn at the
				// top, so a non-empty list always shows at least one row.
				if(m_nTopIndex < this.alarmItemCollection.Count - 1)
					aliFirstVisible = (AlarmListItem)alarmItemCollection[m_nTopIndex];
				else
					if(this.alarmItemCollection.Count > 0)
				{
					aliFirstVisible = (AlarmListItem)alarmItemCollection[alarmItemCollection.Count - 1];
					m_nTopIndex = this.alarmItemCollection.Count - 1;
				}

				if(aliFirstVisible != null)
				{
					int top = m_rcList.Top;
					var l_alarmsCount = this.alarmItemCollection.Count;
					this.m_nVisibleItemCount = 0;
					// Rows are stacked downward from the list top. The positions stored on each
					// item are what HitTest and the focus rectangle use later.
					for(int i=m_nTopIndex; i < l_alarmsCount && i < alarmItemCollection.Count ; i++)
					{
						AlarmListItem ali = (AlarmListItem)alarmItemCollection[i];
						ali.Left = this.m_Border.CalculatedWidth;
						ali.Width = this.Width;
						ali.Top = top;
						
						// The check runs after positioning, so a row starting at or below the list
						// bottom gets a position but is neither drawn nor counted. A row only
						// partly inside is still drawn.
						if(top >= m_rcList.Bottom)
							break;						

						ali.Draw(g, this.Font, grid, stateColoring, m_bItemAutoHeight, hScrollBar.Value);
						this.m_nCurrentListHeight += ali.Height;
						this.m_nVisibleItemCount++;
						top = ali.Top + ali.Height;
					}
				}
			}

			// The focus rectangle appears only while FocusRect is on and the control has focus.
			if(this.m_bFocusRect && this.Focused)
			{
				// FocusedIndex picks the row: the selection, else the last selection, else the top
				// row.
				int fi = this.FocusedIndex;
				System.Drawing.Rectangle rcFocus = new System.Drawing.Rectangle(1, 1, 1, 1);
				// Without a valid row, the rectangle is drawn at the list top with ItemHeight as
				// its height.
				if(this.alarmItemCollection.Count > 0 && fi >= 0 &&  fi < alarmItemCollection.Count)
				{
					AlarmListItem ali = (AlarmListItem)alarmItemCollection[fi];
					if(ali != null)
					{
						rcFocus.Y += ali.Top;
						rcFocus.Height = ali.Height - 3;
					}
				}
				else
				{
					rcFocus.Y += m_rcList.Top;
					rcFocus.Height = this.ItemHeight - 3;
				}
				// Inset by 1 pixel, shifted left by the horizontal scroll, and spanning the total
				// column width minus 3.
				rcFocus.X = m_rcList.Left + rcFocus.X - hScrollBar.Value;
				rcFocus.Width = columnsCollection.Width - 3;
				MelveLor.Forms.Internals.CtrlPaint.DrawFocusRectangle(g, rcFocus);
			}

			// The left grid line is drawn only when there is no border, the grid is on, rows are
			// drawn and the view is not scrolled horizontally.
			if(m_Border.Style != BorderStyle.None)
				m_Border.DrawBorder(g, ref rc, false);
			else
			if(this.grid && this.m_nCurrentListHeight > 0 && this.hScrollBar.Value == 0)
				g.DrawLine(System.Drawing.Pens.Black, 0, m_rcList.Top, 0, m_rcList.Top + m_nCurrentListHeight - 1);

			// Fills the corner square between the two bars with the header colour.
			if(this.hScrollBar.Visible)
			{
				System.Drawing.Brush br = new System.Drawing.SolidBrush(header.BackColor);
				g.FillRectangle(br, vScrollBar.Left, vScrollBar.Top + vScrollBar.Height, this.vScrollBar.Width, this.hScrollBar.Height);
				br.Dispose();
			}

			// During a column drag, a line at the pointer's X runs from the top border to the list
			// bottom. OnMouseMove invalidates on each move, so the line follows the pointer.
			if(this.header.DragMode)
			{
				System.Drawing.Point p = this.PointToClient(new System.Drawing.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));
				g.DrawLine(System.Drawing.Pens.Black, p.X, this.m_Border.CalculatedWidth, p.X, this.m_rcList.Bottom);
			}
		}

		/// <summary>
		/// Verändert das Aussehen des Mauszeigers an der Trennlinie der Tabellenkopfspalten.
		/// </summary>
		/// <param name="e">Informationen des Ereignisses.</param>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			// Column-edge cursor handling runs only when the header is resizable, or in the
			// designer.
			if(this.header.Resizable || this.DesignMode)
			{
				// The drag-position flag is reset on every move and set again only while the
				// pointer is near an edge.
				this.header.MouseInDragPosition = false;
				if(PointInHeader(e.X, e.Y)) //wenn mouse im header
				{
					if(this.header.DragMode) //wenn ziehen wir jedentfalls den cursor
					{
						this.CurrentCursor = System.Windows.Forms.Cursors.SizeWE;
					}
					else //sonst beim wechseln des cursor two way cursor
					{
						// A column edge counts within 10 pixels either side of its right end, in
						// column coordinates. Example: Left 100 and Width 80 match x from 171 to
						// 189; the first matching column wins and becomes the dragged column.
						AlarmColumn ac = null;
						int x = e.X + hScrollBar.Value ;
						for(int i=0;i<this.Columns.Count;i++)
						{
							ac = this.Columns[i];
							if(x > ac.Left + ac.Width - 10 && x < ac.Left + ac.Width + 10)
							{
								this.CurrentCursor = System.Windows.Forms.Cursors.SizeWE;
								this.header.MouseInDragPosition = true;
								this.header.DragedColumn = i;
								break;
							}
							else
								this.CurrentCursor = this.Cursor;
						}
					}

					if(this.header.DragMode)
						this.Invalidate();
				}
				else
					if(!this.header.DragMode)
					this.CurrentCursor = this.Cursor;
			}
			base.OnMouseMove (e);
		}

		/// <summary>
		/// Merkt sich den Fokus und zeichnet das Steuerelement neu.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			// Remembered so the acknowledge key applies while this list has focus.
			m_bFocus = true;
			this.Invalidate();
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Setzt den Fokuszustand zurück und zeichnet das Steuerelement neu.
		/// </summary>
		protected override void OnLostFocus(System.EventArgs e)
		{
			m_bFocus = false;
			// Drops the remembered selection, so after refocusing FocusedIndex falls back to the
			// top row unless a row is selected.
			m_nLastSelectedIndex = -1;
			this.Invalidate();
			base.OnLostFocus (e);
		}

		/// <summary>
		/// Überladen, um Cursortasten zu verarbeiten.
		/// </summary>
		/// <param name="keyData">Zu prüfende Taste.</param>
		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			// Arrow keys are reported as input keys so they reach OnKeyDown instead of moving
			// focus to another control.
			switch(keyData)
			{
				case System.Windows.Forms.Keys.Left:
				case System.Windows.Forms.Keys.Up:
				case System.Windows.Forms.Keys.Right:
				case System.Windows.Forms.Keys.Down:
					return true;
			}
			return base.IsInputKey (keyData);
		}

		/// <summary>
		/// Verarbeitet Cursortasten zum Bildlauf und zur Selektion sowie die Eingabetaste zum Quittieren.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData is matched exactly, so keys with modifiers fall to the default branch and
			// reach the base; the handled keys do not.
			switch(e.KeyData)
			{
				case System.Windows.Forms.Keys.Right:
					// Steps of 5 pixels, matching the horizontal bar's SmallChange.
					this.hScrollBar.Value += 5;
					break;

				case System.Windows.Forms.Keys.Left:
					this.hScrollBar.Value -=5;
					break;

				case System.Windows.Forms.Keys.Up:
					DecrementSelection();
					break;

				case System.Windows.Forms.Keys.Down:
					IncrementSelection();
					break;

				case System.Windows.Forms.Keys.Enter:
					// Enter acknowledges only when Authorization.IsAuthorized; this check is
					// separate from m_bAllowAck, which only gates double-clicks.
					if(Authorization.IsAuthorized)
						this.AcknowledgeSelectedAlarm();
					break;
				default:
					base.OnKeyDown (e);
					break;
			}
		}

		#endregion Eventhandling

		#region Functions

		/// <summary>
		/// SystemCursor-Eigenschaft.
		/// </summary>
		public System.Windows.Forms.Cursor CurrentCursor
		{
			get { return this.m_CurrentCursor; }
			set
			{
				m_CurrentCursor = value;
				// Also sets Cursor.Current, so the new cursor shows at once.
				System.Windows.Forms.Cursor.Current = m_CurrentCursor;
			}
		}

		/// <summary>
		/// Gibt zurück, ob sich der Mauszeiger im Tabellenkopf befindet.
		/// </summary>
		/// <param name="x">X-Postion auf Client-Koordinaten.</param>
		/// <param name="y">Y-Postion auf Client-Koordinaten.</param>
		/// <returns>True, wenn sich der Mauszeiger im Tabellenkopf befindet.</returns>
		public bool PointInHeader(int x, int y)
		{
			// The header band runs horizontally from the header's left to the list's right, and
			// vertically from the header's top to just above the list top, in client coordinates.
			return x >= header.Left &&
				   x <= m_rcList.Right &&
				   y >= header.Top &&
				   y < m_rcList.Top;
		}

		/// <summary>
		/// Moves the selection down one row. When nothing is selected, it selects the
		/// focus-rectangle row instead of moving past it.
		/// </summary>
		private void IncrementSelection()
		{
			int nNext = 0;
			if(m_nSelectedIndex >= 0)
				nNext = m_nSelectedIndex + 1;
			else
				nNext = FocusedIndex;

			// SelectIndex fails past the last row, so at the bottom nothing changes and no event
			// is raised.
			if(SelectIndex(nNext))
			{
				// Uses row heights from the last paint. A selection above the top row scrolls up
				// by one row, and a selection past the second-to-last drawn row scrolls down by
				// one. Example: top 3 and 6 rows drawn give a threshold of 7, so selecting row 8
				// scrolls.
				if(m_nSelectedIndex < this.m_nTopIndex)
					vScrollBar.Value -= this.m_nNextSmallDec;
				if(m_nSelectedIndex > this.m_nTopIndex + m_nVisibleItemCount - 2)
					vScrollBar.Value += this.m_nNextSmallInc;
				this.Invalidate();
				OnSelectedIndexChanged();
			}
		}

		/// <summary>
		/// Mirrors IncrementSelection going up. From row 0, SelectIndex(-1) succeeds and clears the
		/// selection.
		/// </summary>
		private void DecrementSelection()
		{
			int nNext = 0;
			if(m_nSelectedIndex >= 0)
				nNext = m_nSelectedIndex - 1;
			else
				nNext = FocusedIndex;

			if(SelectIndex(nNext))
			{
				if(m_nSelectedIndex < this.m_nTopIndex)
					vScrollBar.Value -= m_nNextSmallDec;
				if(m_nSelectedIndex > this.m_nTopIndex + m_nVisibleItemCount - 2)
					vScrollBar.Value += m_nNextSmallInc;
				this.Invalidate();
				OnSelectedIndexChanged();
			}
		}

		/// <summary>
		/// Accepts -1 to Count-1: it clears the old row's flag and sets the new one without raising
		/// an event. Any other index returns false and leaves the state unchanged.
		/// </summary>
		private bool SelectIndex(int index)
		{
			if(index >= -1 && index < alarmItemCollection.Count)
			{
				AlarmListItem ali = null;
				if(m_nSelectedIndex >= 0 && m_nSelectedIndex < alarmItemCollection.Count)
				{
					ali = (AlarmListItem)alarmItemCollection[m_nSelectedIndex];
					ali.Selected = false;
				}
				
				if(index >= 0)
				{
					ali = (AlarmListItem)alarmItemCollection[index];
					ali.Selected = true;
				}
				m_nSelectedIndex = index;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Aktiviert und deaktiviert die Alarmquittierung im Steuerelement.
		/// </summary>
		/// <param name="enabled">Wenn True, wird die Quittierung aktiv, wenn false, deaktiviert.</param>
		protected override void OnAuthorizationChangedEnabled(bool enabled)
		{
			// Only double-click acknowledging follows this flag.
			m_bAllowAck = enabled;
		}

		private void AddAlarm(MelveLor.Alarm.AlarmItem alarm)
		{
			AddAlarm(alarm, false);
		}

		/// <summary>
		/// The height is measured with a temporary Graphics before insertion, so the scroll range
		/// grows by exactly that row. Value is then reset to 0, so every new row scrolls the view
		/// back to the top.
		/// </summary>
		private void AddAlarm(MelveLor.Alarm.AlarmItem alarm, bool select)
		{
			AlarmListItem ali = new AlarmListItem(this);
			ali.AlarmItem = alarm;
			ali.Selected = select;
			System.Drawing.Graphics g = this.CreateGraphics();
			ali.CalcHeight(g, this.Font, m_nItemHeight, m_bItemAutoHeight );
			g.Dispose();
			// The newest row goes on top; in Priority mode the re-sort may move it elsewhere.
			this.alarmItemCollection.Insert(0, ali);
			if(m_eSortMode == MelveLor.Alarm.AlarmSortModes.Priority )
				this.alarmItemCollection.Sort();
			
			vScrollBar.Maximum += ali.Height;
			m_nListHeight += ali.Height;
			vScrollBar.Value = 0;
		}

		/// <summary>
		/// Setzt die Änderung der Skalierung der Bildlaufleisten (True) bzw. nimmt diese
		/// wieder vor (False).
		/// </summary>
		public bool SuspendResize
		{
			get { return m_bSuspendResize;  }
			set
			{
				// Clearing the flag runs one full relayout to apply the changes made while it was
				// set.
				this.m_bSuspendResize = value;
				if(!m_bSuspendResize)
					this.OnResize(new System.EventArgs());
			}
		}

		private void CheckMinItemHeight()
		{
			if(!m_bLoading)
			{
				// Example: a font 16 pixels high gives a minimum of 19, so an ItemHeight of 15
				// becomes 19. This does nothing while loading.
				int nh = this.Font.Height + 3;
				if(m_nItemHeight < nh)
					m_nItemHeight = nh;
			}
		}

		/// <summary>
		/// Recomputes every row height with the current font and settings, rebuilds the list height
		/// and sets the scroll Maximum. It runs after font, item-height or language changes.
		/// </summary>
		internal void UpdateItemHeight()
		{
			if(!m_bLoading)
			{
				m_nListHeight = 0;
				System.Drawing.Graphics g = this.CreateGraphics();
				foreach(AlarmListItem ali in alarmItemCollection)
				{
					ali.CalcHeight(g, this.Font, m_nItemHeight, this.m_bItemAutoHeight);
					m_nListHeight += ali.Height;
				}
				g.Dispose();
				this.vScrollBar.Maximum = this.m_nListHeight;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Estimates rows per page as the list height divided by the average row height rounded up,
		/// plus 1 when that count does not exceed the row count. Example: list area 200, total 100
		/// over 4 rows gives 200/25 = 8; since 8 &gt; 4, LargeChange stays 8.
		/// </summary>
		private void UpdateLargeChange()
		{
			if(m_nListHeight > 0)
			{
				int nl = (int)Math.Floor(this.m_rcList.Height/Math.Ceiling((double)this.m_nListHeight/(double)this.alarmItemCollection.Count));
				this.vScrollBar.LargeChange = nl;
				if(nl <= this.alarmItemCollection.Count)
					this.vScrollBar.LargeChange += 1;
			}
		}

		/// <summary>
		/// Acts only with a non-empty font class and a font that is returned; assigning Font then
		/// runs the Font setter.
		/// </summary>
		private void UpdateFont()
		{
			if(m_LocalizedFont.FontClass != null && m_LocalizedFont.FontClass.Length > 0)
			{
				System.Drawing.Font fnt = m_LocalizedFont.GetFont();
				if(fnt != null)
				{
					Font = fnt;
				}
			}
		}

		/// <summary>
		/// Scans all rows for one flagged Selected at a different index, adopts it, remembers the
		/// old index and raises the event. Example: row 3 selected and a new row inserted at 0
		/// leaves the flag on row 4, so the index becomes 4.
		/// </summary>
		private void CorrectSelectedIndex()
		{
			for(int i = 0; i <= this.alarmItemCollection.Count - 1; i++)
			{
				AlarmListItem ali = (AlarmListItem)alarmItemCollection[i];
				if(ali.Selected && i != this.m_nSelectedIndex)
				{
					m_nLastSelectedIndex = this.m_nSelectedIndex;
					this.m_nSelectedIndex = i;
					OnSelectedIndexChanged();
				}
			}
		}

		/// <summary>
		/// The row is added before the event, so NewAlarm handlers already find it in the list; the
		/// index is corrected afterwards.
		/// </summary>
		private void OnNewAlarm(object sender, MelveLor.Alarm.AlarmEventArgs e)
		{
			AddAlarm(e.Alarm);
			if(this.NewAlarm != null)
				this.NewAlarm(this, e);
			CorrectSelectedIndex();
		}

		private void OnChangeAlarm(object sender, MelveLor.Alarm.AlarmEventArgs e)
		{
			// For AlarmStateForward, the row is removed and added again on top (or by sort),
			// keeping its selection, and ClearAlarm is also raised for this removal. Other states
			// only repaint and raise ChangeAlarm.
			if(e.Alarm.State == MelveLor.Alarm.AlarmStates.AlarmStateForward)
			{
				// Entfernung des Alarms aus der Anzeige
				bool bChange = OnClearAlarm(this, e, false);
				AddAlarm(e.Alarm, bChange);
				CorrectSelectedIndex();
			}
			this.Invalidate();
			if(this.ChangeAlarm != null)
				this.ChangeAlarm(this, e);
		}

		/// <summary>
		/// On the notification path, SelectedIndexChanged is raised when the selected row is
		/// removed.
		/// </summary>
		private void OnClearAlarm(object sender, MelveLor.Alarm.AlarmEventArgs e)
		{
			OnClearAlarm(sender, e, true);
			CorrectSelectedIndex();
		}

		/// <summary>
		/// Removes the first row whose alarm Equals the notified one and returns whether that row
		/// was selected. The selection index is cleared and kept in m_nLastSelectedIndex, and
		/// ClearAlarm is raised even when no row matched.
		/// </summary>
		private bool OnClearAlarm(object sender, MelveLor.Alarm.AlarmEventArgs e, bool withChangedEvent)
		{
			bool bChange = false;
			bool bFound = false;
			AlarmListItem ali = null;
			for(int i=0;i<=alarmItemCollection.Count-1;i++)
			{
				ali = (AlarmListItem)alarmItemCollection[i];
				if(ali.AlarmItem.Equals(e.Alarm))
				{
					if(ali.Selected)
					{
						bChange = true;
						m_nLastSelectedIndex = m_nSelectedIndex;
						m_nSelectedIndex = -1;
						if(withChangedEvent)
							OnSelectedIndexChanged();
					}
					bFound = true;
					this.alarmItemCollection.RemoveAt(i);
					// Both paths leave the loop after the single removal; in Priority mode the
					// list is re-sorted first.
					if(this.m_eSortMode == MelveLor.Alarm.AlarmSortModes.Priority)
					{
						this.alarmItemCollection.Sort();
						break;
					}
					break;
				}
			}

			// The scroll range and stored list height shrink by the height of the removed item,
			// and the view is moved up by the same amount.
			if(bFound && vScrollBar.Maximum > vScrollBar.Minimum)
			{
				vScrollBar.Maximum -= ali.Height;
				m_nListHeight -= ali.Height;
				vScrollBar.Value -= ali.Height;
			}

			this.Invalidate();

			if(this.ClearAlarm != null)
				this.ClearAlarm(this, e);

			return bChange;
		}

		/// <summary>
		/// Initial alarms are added like new ones, each scrolling the view back to the top.
		/// </summary>
		private void OnInitAlarm(object sender, MelveLor.Alarm.AlarmEventArgs e)
		{
			AddAlarm(e.Alarm);
			if(InitAlarm != null)
				InitAlarm(this, e);
			CorrectSelectedIndex();
		}

		/// <summary>
		/// Border changes alter every inset, so the layout is redone once loading is over.
		/// </summary>
		private void OnBorderViewChanged(object sender, EventArgs e)
		{
			if(!this.m_bLoading)
			{
				this.OnResize(new System.EventArgs());
				this.Invalidate();
			}
		}

		private void OnHeaderViewChanged(object sender, EventArgs e)
		{
			if(!this.m_bLoading)
			{
				this.OnResize(new System.EventArgs());
				this.Invalidate();
			}
		}

		private void OnBeforeSmallDecrement(object sender, EventArgs e)
		{
			this.vScrollBar.SmallChange = m_nNextSmallDec;
		}

		private void OnBeforeSmallIncrement(object sender, EventArgs e)
		{
			this.vScrollBar.SmallChange = m_nNextSmallInc;
		}

		/// <summary>
		/// A language change can change the font class font and the header font, so row heights and
		/// the scroll range are recalculated afterwards.
		/// </summary>
		private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
		{
			this.UpdateFont();
			this.header.UpdateFont();
			this.UpdateItemHeight();
			this.Invalidate();
		}

		private void OnVValueChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void OnHValueChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Adding, removing or resizing columns changes the total width, so the layout is redone
		/// once loading is over.
		/// </summary>
		private void OnColumnCollectionChanged(object sender, int index)
		{
			if(!m_bLoading)
				OnResize(new System.EventArgs());
		}

		private void OnKeyServiceKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Acknowledges only when enabled and either focused or part of the active form. Two
			// enabled lists on the active form therefore both acknowledge their own selection.
			if((!m_bFocus && !this.ParentOwner.Equals(System.Windows.Forms.Form.ActiveForm)) || !Enabled)
				return;

			AcknowledgeSelectedAlarm();
		}

		private System.Windows.Forms.Control ParentOwner
		{
			get
			{
				// Walks up the Parent chain to the topmost control, which is the list itself when
				// it has no parent.
				System.Windows.Forms.Control p = this, r = null;
				while((r = p.Parent) != null)
					p = r;
				return p;
			}
		}

		/// <summary>
		/// Row for the focus rectangle and the start of keyboard moves: -1 when empty, else the
		/// selection, else the last selection limited to the last row, else the top row. Example: 5
		/// rows and a last selection of 7 give 4.
		/// </summary>
		private int FocusedIndex
		{
			get
			{
				if(this.alarmItemCollection.Count == 0)
					return -1;
				if(this.m_nSelectedIndex != -1)
					return this.m_nSelectedIndex;
				if(m_nLastSelectedIndex != -1)
				{
					if(this.m_nLastSelectedIndex >= this.alarmItemCollection.Count-1)
						return alarmItemCollection.Count-1;
					return this.m_nLastSelectedIndex;
				}
				return this.m_nTopIndex;
			}
		}

		private void OnSelectedIndexChanged()
		{
			if(this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// Quittiert den selektierten Alarm.
		/// </summary>
		public void AcknowledgeSelectedAlarm()
		{
			// Does nothing when acknowledging is switched off, when nothing is selected, or when
			// the index lies outside the list.
			if(!this.m_bAllowAcknowledge)
				return;

			if(this.alarmItemCollection.Count > 0 && m_nSelectedIndex >= 0 && m_nSelectedIndex < this.alarmItemCollection.Count)
			{
				AlarmListItem ali = (AlarmListItem)alarmItemCollection[m_nSelectedIndex];
				if(ali != null)
					ali.AlarmItem.Acknowledge();
			}
		}

		/// <summary>
		/// Quittier alle angezeigten Alarme.
		/// </summary>
		public void AcknowledgeAllAlarms()
		{
			if (!this.m_bAllowAcknowledge)
				return;

			if(this.alarmItemCollection.Count > 0)
			{
				// Acknowledges each row from a copy of the list, so the loop is unaffected if rows
				// are removed or reinserted while it runs, as the change and clear handlers do.
				System.Collections.ArrayList tmp = (System.Collections.ArrayList)alarmItemCollection.Clone();
				for(int i=0;i < tmp.Count;i++)
				{
					((AlarmListItem)tmp[i]).AlarmItem.Acknowledge();
				}
			}
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert eine Bildlaufleistenseitengröße nach oben.
		/// </summary>
		/// <returns>Immer <B>true</B>.</returns>
		public bool ScrollPageUp()
		{
			// LargeChange is the list area height in pixels, so this scrolls by one visible page.
			this.vScrollBar.Value -= this.vScrollBar.LargeChange;
			return true;
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert eine Bildlaufleistenseitengröße nach unten.
		/// </summary>
		/// <returns>Immer <B>true</B>.</returns>
		public bool ScrollPageDown()
		{
			this.vScrollBar.Value += this.vScrollBar.LargeChange;
			return true;
		}

		/// <summary>
		/// Schaltet den Bildlaufleistenwert auf den Index von Alarmeintrag.
		/// </summary>
		/// <param name="index">Index des anzuzeigenden Alarmeintrages</param>
		/// <returns><B>false</B>, wenn der Index ungültig ist, sonst <B>true</B>.</returns>
		public bool ScrollToIndex(int index)
		{
			// Sums the heights of the rows above the index. Example: heights 20, 30, 20 and index
			// 2 give 50, which puts row 2 at the top.
			if(index < 0 || index > alarmItemCollection.Count - 1)
				return false;

			int nValue = 0;
			for(int i = 0; i < index; i++)
				nValue += ((AlarmListItem)alarmItemCollection[i]).Height;
			this.vScrollBar.Value = nValue;
			return true;
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert eine Alarmeintraghöhe nach oben.
		/// </summary>
		/// <returns><B>true</B>, wenn der Bildlauf ausgeführt wurde.</returns>
		/// <remarks>Wenn sich der oberste bereits angezeigte Alarmeintrag im Steuerelement
		/// der erste ist, wird die Anzeiger-Aktion NICHT ausgeführt.</remarks>
		public bool ScrollUp()
		{
			// Scrolls up by the height of the row above the first scrolled row and returns false
			// when already at the top.
			int index = GetFirstScrolledIndex();
			if(index <= 0)
				return false;

			int nDecr = ((AlarmListItem)this.alarmItemCollection[index - 1]).Height;
			this.vScrollBar.Value -= nDecr;
			return true;
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert eine Alarmeintraghöhe nach unten.
		/// </summary>
		/// <returns><B>true</B>, wenn der Bildlauf ausgeführt wurde.</returns>
		/// <remarks>Wenn sich der oberste bereits angezeigte Alarmeintrag im Steuerelement
		/// der letzte ist, wird die Anzeiger-Aktion NICHT ausgeführt.</remarks>
		public bool ScrollDown()
		{
			// Returns false when the first scrolled row is the last row or lies beyond it;
			// otherwise it scrolls down by that row's height.
			int index = GetFirstScrolledIndex();
			if(index >= alarmItemCollection.Count - 1)
				return false;

			int nInc = ((AlarmListItem)this.alarmItemCollection[index]).Height;
			this.vScrollBar.Value += nInc;
			return true;
		}

		/// <summary>
		/// Anzeiger-Aktion.
		/// Schaltet den internen Bildlaufleistenwert count textuelle Alarmeintraghöhen nach oben.
		/// </summary>
		/// <param name="count">Anzahl der textuellen Alarmeintraghöhen.</param>
		/// <returns><B>false</B>, wenn bereits der erste Alarmeintrag oben angezeigt wird, sonst <B>true</B>.</returns>
		/// <remarks>Bitte beachten Sie, dass die Höhe einer Alarmzeile je nach Länge des Alarms un seiner textuellen 
		/// Beschreibungen unterschiedlich sein kann.</remarks>
		public bool ScrollUp(int count)
		{
			// Sums the heights of up to count rows above the first scrolled row. Example: first
			// index 3, count 2, and rows 2 and 1 of 20 and 30 scroll up by 50.
			int vChange=0;
			int index = GetFirstScrolledIndex();
			if(index == 0)
				return false;
			while(index > 0 && count > 0)
			{
				vChange += ((AlarmListItem)alarmItemCollection[index - 1]).Height;
				index --;
				count --;
			}
			this.vScrollBar.Value -= vChange;
			return true;
		}

		/// <summary>
		/// Anzeiger-Aktion.
		/// Schaltet den internen Bildlaufleistenwert count textuelle Alarmeintraghöhen nach unten.
		/// </summary>
		/// <param name="count">Anzahl der textuellen Alarmeintraghöhen.</param>
		/// <returns>Immer <B>true</B>.</returns>
		/// <remarks>Bitte beachten Sie, dass die Höhe einer Alarmzeile je nach Länge des Alarms un seiner textuellen 
		/// Beschreibungen unterschiedlich sein kann.</remarks>
		public bool ScrollDown(int count)
		{
			int vChange=0;
			// Sums the heights of up to count rows from the first scrolled row onward, stopping at
			// the list end.
			for(int i = GetFirstScrolledIndex();i < alarmItemCollection.Count && count > 0; i++, count--)
			{
				vChange += ((AlarmListItem)alarmItemCollection[i]).Height;
			}
			this.vScrollBar.Value += vChange;
			return true;
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert im Steuerelement auf seinen oberen Wert.
		/// </summary>
		/// <returns>Immer <B>true</B>.</returns>
		/// <remarks>Es wird der oberste Wert der Bildlaufleiste aktiviert: Das bedeutet, dass nach dem Aufruf der
		/// Funktion der erste Alarmeintrag in der Liste im Anzeigebereich als erster angezeigt wird.</remarks>
		public bool ScrollToTop()
		{
			this.vScrollBar.Value = 0;
			return true;
		}

		/// <summary>
		/// Schaltet den internen Bildlaufleistenwert im Steuerelement auf seinen unteren Wert.
		/// </summary>
		/// <returns>Immer <B>true</B>.</returns>
		/// <remarks>Es wird der unterste Wert der Bildlaufleiste aktiviert: Das bedeutet, dass nach dem Aufruf
		/// der Funktion der letzte Alarmeintrag in der Liste im Anzeigebereich als letzter angezeigt wird.</remarks>
		public bool ScrollToBottom()
		{
			// Maximum is the total list height, so this scrolls to the end of the stack.
			this.vScrollBar.Value = this.vScrollBar.Maximum;
			return true;
		}

		/// <summary>
		/// Adds row heights until the sum reaches the scroll Value; a Value inside a row returns
		/// the next row. Example: heights 20, 30, 20 and Value 35 sum to 20 and then 50, which
		/// returns 2.
		/// </summary>
		private int GetFirstScrolledIndex()
		{
			int nRealMax = 0;
			int index = 0;
			while(nRealMax < vScrollBar.Value)
			{
				nRealMax += ((AlarmListItem)alarmItemCollection[index]).Height;
				index ++;
			}
			return index;
		}

		/// <summary>
		/// Applies the two allow flags to the bars, and relays out and repaints only when a
		/// visibility actually changed.
		/// </summary>
		private void HandleScrollBarAppearence()
		{
			bool bRepaint = false;
			if(vScrollBar.Visible != this.m_bAllowVerticalScrollBar)
			{
				vScrollBar.Visible = this.m_bAllowVerticalScrollBar;
				bRepaint = true;
			}
			if(hScrollBar.Visible != this.m_bAllowHorizontalScrollBar)
			{
				hScrollBar.Visible = this.m_bAllowHorizontalScrollBar;
				bRepaint = true;
			}
			if(bRepaint)
			{
				OnResize(new EventArgs());
				this.Invalidate();
			}
		}

		bool m_bAllowHorizontalScrollBar = true;
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("")]
		[System.ComponentModel.Browsable(false)]
		internal bool AllowHorizontalScrollBar
		{
			get { return m_bAllowHorizontalScrollBar; }
			set 
			{
				this.m_bAllowHorizontalScrollBar = value;
				this.HandleScrollBarAppearence();
			}
		}

		bool m_bAllowVerticalScrollBar = true;
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DefaultValue(true)]
		internal bool AllowVerticalScrollBar
		{
			get { return m_bAllowVerticalScrollBar; }
			set 
			{
				this.m_bAllowVerticalScrollBar = value;
				this.HandleScrollBarAppearence();
			}
		}

		ScrollBarProperties m_HScrollBarProperties = new ScrollBarProperties();
		ScrollBarProperties m_VScrollBarProperties = new ScrollBarProperties();

		/// <summary>
		/// Maps Visibility to the two allow flags. It then syncs the width, applies the visibility,
		/// and copies all settings to the horizontal object so both bars look alike.
		/// </summary>
		private void m_VScrollBarProperties_ScrollBarPropertyChanged(object sender, EventArgs e)
		{
			bool bRepaint = false;
			switch(this.m_VScrollBarProperties.Visibility)
			{
				case ScrollBarVisibility.None:
					{
						this.m_bAllowVerticalScrollBar = false;
						this.m_bAllowHorizontalScrollBar = false;
						bRepaint = true;
						break;
					}

				case ScrollBarVisibility.Horizontal:
					{
						this.m_bAllowVerticalScrollBar = false;
						this.m_bAllowHorizontalScrollBar = true;
						bRepaint = true;
						break;
					}
				case ScrollBarVisibility.Vertical:
					{
						this.m_bAllowVerticalScrollBar = true;
						this.m_bAllowHorizontalScrollBar = false;
						bRepaint = true;
						break;
					}
				case ScrollBarVisibility.Both:
					{
						this.m_bAllowVerticalScrollBar = true;
						this.m_bAllowHorizontalScrollBar = true;
						bRepaint = true;
						break;
					}
			}

			if(this.ScrollBarWidth != this.m_VScrollBarProperties.Width)
				this.ScrollBarWidth = this.m_VScrollBarProperties.Width;

			if(bRepaint)
				this.HandleScrollBarAppearence();

			this.m_VScrollBarProperties.WritePropertiesTo(this.m_HScrollBarProperties);
		}

		#region ICommandProvider members
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Description("Unterstützt die MelveLor Infrastruktur")]
		public System.Type[] SupportedCommands
		{
			get 
			{ 
				// Two command types, named like the two acknowledge methods.
				System.Type[] a = new System.Type[2];
				a[0] = typeof(AcknowledgeSelectedAlarm);
				a[1] = typeof(AcknowledgeAllAlarms);
				return a;
			}
		}

		public MelveLor.Commands.ICommand GetCommand(System.Type commandType)
		{
			// Returns a new command object bound to this list on each call, or null for an unknown
			// type.
			if(commandType.Equals(typeof(AcknowledgeSelectedAlarm)))
				return new AcknowledgeSelectedAlarm(this);
			if(commandType.Equals(typeof(AcknowledgeAllAlarms)))
				return new AcknowledgeAllAlarms(this);

			return null;
		}

		public void ExecuteCommand(System.Type commandType)
		{
			// Dispatches on the type's Name only, so any type with one of these two names runs the
			// method; other names are ignored.
			switch(commandType.Name)
			{
				case "AcknowledgeSelectedAlarm":
					this.AcknowledgeSelectedAlarm();
					break;
				case "AcknowledgeAllAlarms":
					this.AcknowledgeAllAlarms();
					break;
			}
		}

		#endregion //ICommandProvider

		#endregion Functions

	}
}
