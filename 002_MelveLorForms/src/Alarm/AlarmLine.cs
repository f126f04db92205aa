/*
 * Windows Forms control that shows one alarm from a StatusBarAlarm client and colours itself from
 * that alarm's state. The alarm is shown either as side-by-side columns under an optional header
 * or as one joined line of text. The client's ChangeAlarm, ClearAlarm and ToggleAlarm events store
 * the alarm to draw in _currentAlarm, request a repaint and are raised again as the control's own
 * events. OnEndInit wires these events, applies the font class and attaches a data item named
 * __ACTIVE_ALARMS, whose value feeds the Count column. As an ICommandProvider it hands out an
 * AcknowledgeCurrentAlarm command, and executing that command ends in the AcknowledgeCurrentAlarm
 * method here.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using MelveLor.Alarm;
using MelveLor.Commands;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Alarm
{
   [DescriptionAttribute("Steuerelement, das eine Alarmzeile repräsentiert")]
   [DesignerAttribute("MelveLor.Forms.Alarm.Design.AlarmLineDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
   public class AlarmLine : TextOutBase, ICommandProvider, IVariableContainer
   {
      #region private member
      /// <summary>
      /// Columns to draw, in order. In column mode each column's Width sets how far the next column
      /// is shifted to the right, and any change to the collection triggers a repaint.
      /// </summary>
      private AlarmColumnCollection m_Columns;
      private AlarmLineHeader m_Header;
      /// <summary>
      /// Supplies the alarm to show and holds its filter, sort and toggle settings; several public
      /// properties only forward to it.
      /// </summary>
      private StatusBarAlarm m_AlarmClient = new StatusBarAlarm();
      /// <summary>
      /// Owned by the control: replacing it through the property disposes the old instance, and its
      /// property changes trigger a repaint.
      /// </summary>
      private DateTimeFormat m_DateTimeFormat = new DateTimeFormat();
      /// <summary>
      /// Columns is the default; ShouldSerializeDisplayMode only writes other values.
      /// </summary>
      private AlarmLineDisplayModes m_eDisplayMode = AlarmLineDisplayModes.Columns;
      /// <summary>
      /// Resolves FontClass to a concrete font after loading and on every language change; while
      /// its FontClass is empty, the control's own Font stays as it is.
      /// </summary>
      private LocalizedFont m_LocalizedFont = new LocalizedFont();
      /// <summary>
      /// Used here only for its LanguageChange notification.
      /// </summary>
      private Localization m_Localization = new Localization();
      /// <summary>
      /// Data item named __ACTIVE_ALARMS. It is created in OnEndInit and is null before that, in
      /// which case the Count column shows "-".
      /// </summary>
      private MelveLor.DataAccess.Item _alarmCounterItem;
      /// <summary>
      /// Alarm delivered by the last change or toggle event, or null after a clear; OnPaint draws
      /// this alarm in preference to the client's CurrentAlarm.
      /// </summary>
      private AlarmItem _currentAlarm;
      #endregion

      public AlarmLine()
      {
         // Allows a transparent BackColor, which is the colour used while no alarm is shown.
         SetStyle(ControlStyles.SupportsTransparentBackColor, true);
         m_Columns = new AlarmColumnCollection(this);

         // Replaces the base default of MiddleCenter with TopLeft, matching the DefaultValue
         // declared on TextAlign.
         m_eTextAlign = ContentAlign.TopLeft;
         m_DateTimeFormat.PropertyChanged += new EventHandler(OnDateTimeFormatPropertyChanged);
         m_Columns.CollectionChanged += new AlarmColumnCollectionChangedHandler(OnColumnsCollectionChanged);
         m_Header = new AlarmLineHeader(this);
         m_Header.ViewChanged += new EventHandler(HeaderViewChanged);
         m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
      }


      /// <summary>
      /// Unsubscribes every handler added in the constructor and in OnEndInit before disposing the
      /// objects it owns, so no event from a member that is being disposed reaches this control.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (m_DateTimeFormat != null)
         {
            m_DateTimeFormat.PropertyChanged -= new EventHandler(OnDateTimeFormatPropertyChanged);
            m_DateTimeFormat.Dispose();
         }
         m_Columns.CollectionChanged -= new AlarmColumnCollectionChangedHandler(OnColumnsCollectionChanged);
         m_Header.ViewChanged -= new EventHandler(HeaderViewChanged);
         m_Localization.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);
         // Besides unsubscribing, this also disposes the alarm client.
         DetachAlarmClient();
         // Unsubscribes, detaches and disposes the counter item and sets the field back to null.
         DetachTotalAlarmCounter();
         m_Localization.Dispose();
         m_Columns.Dispose();
         m_Header.Dispose();
         base.Dispose(disposing);
      }

      protected override void OnBeginInit()
      {
         // The header is told when initialisation starts; it gets its matching OnEndInit call in
         // this control's OnEndInit.
         m_Header.OnBeginInit();
         base.OnBeginInit();
      }



      protected override void OnEndInit()
      {
         // Everything below, the base call included, runs only while m_bInitialized is still
         // false.
         if (!this.m_bInitialized)
         {
            // Client events are wired here, after the designer has set the filter, sort mode and
            // toggle setting.
            Attach();
            // The FontClass setter does not resolve the font while loading, so it is resolved once
            // here.
            UpdateFont();
            m_Header.OnEndInit();
            AttachTotalAlarmCounter();
            base.OnEndInit();
         }
      }

      /// <summary>
      /// Draws the border and background itself without calling the base, then draws the alarm.
      /// With no alarm outside design mode, or with no columns, only the background appears. In
      /// design mode placeholder values are drawn even when there is no alarm.
      /// </summary>
      protected override void OnPaint(PaintEventArgs pe)
      {
         Graphics grfx = null;
         grfx = pe.Graphics;
         Rectangle rect = new Rectangle(0, 0, Width, Height);
         // Rahmen ziehen
         Border.DrawBorder(grfx, ref rect, true);
         // Hintergrund ausfüllen
         SolidBrush brush = new SolidBrush(CurrentBackColor);
         grfx.FillRectangle(brush, rect);
         brush.Dispose();
         // Alarminfo holen
         AlarmItem item = m_AlarmClient.CurrentAlarm;
         if (_currentAlarm != null)
         {
            item = _currentAlarm;
         }
         bool bDesign = this.DesignMode;
         if (bDesign || item != null)
         {
            if (Columns.Count == 0)
            { }
            else
            {
               // Column mode: each column gets its own cell, as wide as the column, with its own
               // alignment.
               if (m_eDisplayMode == AlarmLineDisplayModes.Columns)
               {
                  // Text für Spaltenköpfe holen
                  // evtl. vorhandene Header zeichnen
                  int headerHeight = m_Header.Visible ? (int)System.Math.Ceiling(grfx.MeasureString(" ", m_Header.Font).Height) : 0;
                  // The header cells and the value cells both start at the left edge and advance
                  // by the same widths, so each header sits above its value.
                  Rectangle rectHeader = new Rectangle(rect.Left, rect.Top, rect.Width, headerHeight);
                  // alarm als text zeichnen
                  Rectangle rectText = new Rectangle(rect.Left, rect.Top + headerHeight, rect.Width, rect.Height - headerHeight);
                  StringBuilder sbHeaderText = new StringBuilder();
                  StringBuilder sbText = new StringBuilder();
                  foreach (AlarmColumn column in Columns)
                  {
                     if (m_Header.Visible)
                     {
                        rectHeader.Width = column.Width;
                        // zeichnen der Spaltenüberschrift
                        if (column.HeaderText != null && column.HeaderText.Length > 0)
                        {
                           sbHeaderText.Append(column.HeaderText);
                           CtrlPaint.DrawText(grfx, sbHeaderText.ToString(), Header.Font, CurrentForeColor, rectHeader, column.Alignment);
                           // Cleared after each draw so the builder can be reused for the next
                           // column.
                           sbHeaderText.Remove(0, sbHeaderText.Length);
                        }
                        // An empty header text draws nothing but still moves the position by the
                        // column width, which keeps later headers aligned.
                        rectHeader.X += column.Width;
                     }
                     // zeichnen der eigentlichen Spalte
                     rectText.Width = column.Width;
                     // kommt ein Symbol ins Spiel, dann muß hier eine Ausnahme gemacht werden
                     if (column.AlarmProperty != AlarmProperties.Symbol)
                     {
                        // Values arrive as text from GetAlarmItemProperty; symbol columns take the
                        // else branch because their value is an image.
                        sbText.Append(GetAlarmItemProperty(item, column.AlarmProperty, bDesign));

                        CtrlPaint.DrawText(grfx, sbText.ToString(), Font, CurrentForeColor, rectText, column.Alignment);
                        sbText.Remove(0, sbText.Length);
                     }
                     else
                     {
                        Image image = null;
                        // In design mode no image is looked up, so a symbol column stays empty
                        // there.
                        if (!DesignMode)
                        {
                           image = item.StateInfo.Image;
                        }
                        // ist ein Bitmap hinterlegt, wird es gezeichnet.
                        if (image != null)
                        {
                           CtrlPaint.DrawImage(grfx, image, rectText, column.Alignment, false, Color.Black);
                        }
                     }
                     // The position moves on by the column width whether or not anything was
                     // drawn.
                     rectText.X += column.Width;
                  }
               }
               else
               {
                  // Single-line mode joins all columns into one string and draws it once across
                  // the whole area using TextAlign, ignoring column widths and alignments. With a
                  // visible header and the columns Prio=42 and Text=Meldetext, the result is "Prio
                  // 42 Text Meldetext "; with the header hidden it is "42 Meldetext ".
                  StringBuilder strText = new StringBuilder();
                  foreach (AlarmColumn column in Columns)
                  {
                     // evtl. vorhandene Spaltenüberschrift
                     if (m_Header.Visible)
                     {
                        strText.Append(column.HeaderText);
                     }

                     // A space follows the header text only when a non-empty header was appended,
                     // and a space follows every value. A symbol column contributes "-" here.
                     strText.AppendFormat(null, "{0}{1}{2}", (m_Header.Visible && !string.IsNullOrEmpty(column.HeaderText)) ? " " : "",
                     GetAlarmItemProperty(item, column.AlarmProperty, bDesign), " ");
                  }
                  CtrlPaint.DrawText(grfx, strText.ToString(), Font, CurrentForeColor, rect, TextAlign);
               }
            }
         }
      }

      /// <summary>
      /// Turns one alarm property into display text. With bDesign set it returns fixed placeholder
      /// values and never reads alarm, which may then be null; otherwise alarm must not be null.
      /// Times are formatted through DateTimeFormat, and properties not handled here return an
      /// empty string.
      /// </summary>
      private string GetAlarmItemProperty(AlarmItem alarm, AlarmProperties property, bool bDesign)
      {
         switch (property)
         {
            case AlarmProperties.AcknowledgeTime:
               {
                  if (bDesign)
                  {
                     // In design mode the current time is shown in the configured format.
                     return DateTimeFormat.FormatDateTime(DateTime.Now);
                  }
                  else
                  {
                     DateTime value = alarm.AcknowledgeTime;
                     // ist die Zeit 0, liefert die die Anzeige "30.12.1899 00:00:00
                     // diese muß unterdrückt werden, weil das unvollständige Datum/Zeit suggeriert
                     if (value.ToOADate() == 0)
                     {
                        return "";
                     }
                     else
                     {
                        return DateTimeFormat.FormatDateTime(alarm.AcknowledgeTime);
                     }
                  }
               }
            case AlarmProperties.ActivationCounter:
               {
                  if (bDesign)
                  {
                     return "1";
                  }
                  else
                  {
                     return alarm.ActivationCounter.ToString();
                  }
               }
            case AlarmProperties.ActivationTime:
               {
                  if (bDesign)
                  {
                     return DateTimeFormat.FormatDateTime(DateTime.Now);
                  }
                  else
                  {
                     DateTime value = alarm.ActivationTime;
                     // ist die Zeit 0, liefert die die Anzeige "30.12.1899 00:00:00
                     // diese muß unterdrückt werden, weil das unvollständige Datum/Zeit suggeriert
                     if (value.ToOADate() == 0)
                     {
                        return "";
                     }
                     else
                     {
                        return DateTimeFormat.FormatDateTime(alarm.ActivationTime);
                     }
                  }
               }
            case AlarmProperties.Class:
               if (bDesign)
               {
                  return "Name der Meldeklasse";
               }
               else
               {
                  return alarm.Class.Text;
               }
            case AlarmProperties.DeactivationTime:
               if (bDesign)
               {
                  return DateTimeFormat.FormatDateTime(DateTime.Now);
               }
               else
               {
                  // Same rule as for the other times: a time whose OLE date is 0 is shown as
                  // empty.
                  if (alarm.DeactivationTime.ToOADate() == 0)
                  {
                     return "";
                  }
                  else
                  {
                     return DateTimeFormat.FormatDateTime(alarm.DeactivationTime);
                  }
               }
            case AlarmProperties.Group:
               if (bDesign)
               {
                  return "Name der Meldegruppe";
               }
               else
               {
                  return alarm.Group.Text;
               }
            case AlarmProperties.Param1:
               if (bDesign)
               {
                  return "Parameter 1";
               }
               else
               {
                  return alarm.Param1;
               }
            case AlarmProperties.Param2:
               if (bDesign)
               {
                  return "Parameter 2";
               }
               else
               {
                  return alarm.Param2.ToString();
               }
            case AlarmProperties.Priority:
               if (bDesign)
               {
                  return "42";
               }
               else
               {
                  return alarm.Priority.ToString();
               }
            case AlarmProperties.State:
               if (bDesign)
               {
                  return "Active";
               }
               else
               {
                  return alarm.StateInfo.Text;
               }
            case AlarmProperties.Text:
               if (bDesign)
               {
                  return "Meldetext";
               }
               else
               {
                  return alarm.Text;
               }
            case AlarmProperties.Count:
               if (bDesign)
               {
                  return "0";
               }
               else
               {
                  // Count shows the value of the __ACTIVE_ALARMS item. It shows "-" when that item
                  // has not been created yet or is not attached, for example after
                  // IVariableContainer.DetachItems.
                  if (this._alarmCounterItem == null)
                  {
                     return "-";
                  }
                  else
                  {
                     if (!this._alarmCounterItem.IsAttached)
                     {
                        return "-";
                     }
                     else
                     {
                        return this._alarmCounterItem.Value.ToString();
                     }
                  }
               }
            case AlarmProperties.Symbol:
               // Only reached in single-line mode, because column mode draws symbols as images.
               return "-";
            default:
               return "";
         }
      }

      /// <summary>
      /// Overridden only to change the DefaultValue to TopLeft, which matches the value set in the
      /// constructor.
      /// </summary>
      [DefaultValue(ContentAlign.TopLeft)]
      public override ContentAlign TextAlign
      {
         get
         {
            return base.TextAlign;
         }
         set
         {
            base.TextAlign = value;
         }
      }

      public override Font Font
      {
         get
         {
            return base.Font;
         }
         set
         {
            base.Font = value;
         }
      }

      /// <summary>
      /// Font is written only when Control itself would write it and no FontClass is set. Control's
      /// ShouldSerializeFont is not public, so it is called through reflection. With a font class,
      /// UpdateFont replaces the font after loading, so a stored font would be overwritten anyway.
      /// </summary>
      private bool ShouldSerializeFont()
      {
         Control baseControl = this;
         bool baseShouldSerialize = (bool)typeof(Control).InvokeMember("ShouldSerializeFont",
             System.Reflection.BindingFlags.NonPublic |
             System.Reflection.BindingFlags.InvokeMethod |
             System.Reflection.BindingFlags.Instance, null,
             baseControl, null);
         return baseShouldSerialize &&
            (string.IsNullOrEmpty(m_LocalizedFont.FontClass));
      }

      [EditorAttribute("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
      [DefaultValue("")]
      [CategoryAttribute("Appearance")]
      [DescriptionAttribute("Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest")]
      public string FontClass
      {
         get
         {
            return m_LocalizedFont.FontClass;
         }
         set
         {
            m_LocalizedFont.FontClass = value;
            // While loading, the font is resolved in OnEndInit instead.
            if (!m_bLoading)
            {
               UpdateFont();
            }
            Invalidate();
         }
      }

      [CategoryAttribute("MelveLor")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [DescriptionAttribute("Legt den Filter für die anzuzeigenden Alarme fest")]
      public AlarmFilter AlarmFilter
      {
         // Forwards to the alarm client and is serialised as content, meaning its own properties
         // are written out.
         get
         {
            return m_AlarmClient.Filter;
         }
         set
         {
            m_AlarmClient.Filter = value;
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [DescriptionAttribute("Legt das Aussehen der Spaltenköpfe fest")]
      [CategoryAttribute("Appearance")]
      public AlarmLineHeader Header
      {
         get
         {
            return m_Header;
         }
      }


      [DescriptionAttribute("Legt fest, wie ein Alarm im Steuerelement dargestellt wird")]
      [CategoryAttribute("Appearance")]
      public AlarmLineDisplayModes DisplayMode
      {
         get
         {
            return m_eDisplayMode;
         }
         set
         {
            m_eDisplayMode = value;
            Invalidate();
         }
      }

      private bool ShouldSerializeDisplayMode()
      {
         // Only modes other than Columns are written by the designer.
         return m_eDisplayMode != AlarmLineDisplayModes.Columns;
      }


      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [DescriptionAttribute("Legt die anzuzeigenden Alarminformationen fest")]
      [CategoryAttribute("Appearance")]
      public AlarmColumnCollection Columns
      {
         get
         {
            return m_Columns;
         }
      }

      [CategoryAttribute("MelveLor")]
      [DescriptionAttribute("Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest")]
      public AlarmSortModes SortMode
      {
         get
         {
            return m_AlarmClient.SortMode;
         }
         set
         {
            m_AlarmClient.SortMode = value;
         }
      }

      private bool ShouldSerializeAlarmSortModes()
      {
         // Compares against the enum's default value, which is its zero member.
         return m_AlarmClient.SortMode != default(AlarmSortModes);
      }

      [CategoryAttribute("MelveLor")]
      [DefaultValueAttribute(false)]
      [DescriptionAttribute("Legt fest, ob zwischen mehreren anstehenden Alarmen zyklisch umgeschaltet werden soll")]
      public bool ToggleAlarms
      {
         get
         {
            return m_AlarmClient.ToggleAlarms;
         }
         set
         {
            m_AlarmClient.ToggleAlarms = value;
         }
      }

      [BrowsableAttribute(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [CategoryAttribute("MelveLor")]
      [DescriptionAttribute("Gibt den aktuell im Steuerelement angezeigten Alarm zurück")]
      public AlarmItem CurrentAlarm
      {
         get
         {
            // Returns the client's current alarm, which can differ from the alarm OnPaint draws
            // after a change or toggle event. The colours and AcknowledgeCurrentAlarm follow this
            // property.
            return m_AlarmClient.CurrentAlarm;
         }
      }

      [DescriptionAttribute("Legt die Datums-/Zeitformatierung der Alarminformationen für die Anzeige fest")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [CategoryAttribute("Appearance")]
      public DateTimeFormat DateTimeFormat
      {
         get
         {
            return m_DateTimeFormat;
         }
         set
         {
            // Assigning the instance already held returns early so it is not disposed while still
            // in use. The old instance is unsubscribed and disposed, null is accepted, and no
            // repaint is requested here.
            if (m_DateTimeFormat == value)
            {
               return;
            }
            if (m_DateTimeFormat != null)
            {
               m_DateTimeFormat.PropertyChanged -= new EventHandler(OnDateTimeFormatPropertyChanged);
               m_DateTimeFormat.Dispose();
            }
            m_DateTimeFormat = value;
            if (m_DateTimeFormat != null)
            {
               m_DateTimeFormat.PropertyChanged += new EventHandler(OnDateTimeFormatPropertyChanged);
            }
         }
      }

      private bool ShouldSerializeDateTimeFormat()
      {
         // The format is written only when the date format, time format or mode differs from a
         // freshly constructed DateTimeFormat, which is disposed again right after the check.
         using (DateTimeFormat dtf = new DateTimeFormat())
         {
            if (m_DateTimeFormat.FormatDate == dtf.FormatDate &&
               m_DateTimeFormat.FormatTime == dtf.FormatTime &&
               m_DateTimeFormat.Mode == dtf.Mode)
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Acknowledges the client's current alarm, if there is one. It is called directly or through
      /// ExecuteCommand when an AcknowledgeCurrentAlarm command runs.
      /// </summary>
      public void AcknowledgeCurrentAlarm()
      {
         if (m_AlarmClient.CurrentAlarm != null)
         {
            m_AlarmClient.CurrentAlarm.Acknowledge();
         }
      }

      private void UpdateFont()
      {
         // Font changes only when a font class is set and resolves to a font; otherwise the
         // current font stays.
         if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
         {
            Font f = m_LocalizedFont.GetFont();
            if (f != null)
            {
               Font = f;
            }
         }
      }

      #region alarm client handling

      private void Attach()
      {
         if (m_AlarmClient != null)
         {
            // Removing the handlers before adding them keeps each one subscribed once, even if
            // Attach runs more than once.
            m_AlarmClient.ChangeAlarm -= new AlarmHandler(OnChangeAlarm);
            m_AlarmClient.ClearAlarm -= new ClearAlarmHandler(OnClearAlarm);
            m_AlarmClient.ToggleAlarm -= new AlarmHandler(OnToggleAlarm);
            m_AlarmClient.ChangeAlarm += new AlarmHandler(OnChangeAlarm);
            m_AlarmClient.ClearAlarm += new ClearAlarmHandler(OnClearAlarm);
            m_AlarmClient.ToggleAlarm += new AlarmHandler(OnToggleAlarm);
         }
      }

      private void DetachAlarmClient()
      {
         if (m_AlarmClient != null)
         {
            m_AlarmClient.ChangeAlarm -= new AlarmHandler(OnChangeAlarm);
            m_AlarmClient.ClearAlarm -= new ClearAlarmHandler(OnClearAlarm);
            m_AlarmClient.ToggleAlarm -= new AlarmHandler(OnToggleAlarm);
         }
         m_AlarmClient.Dispose();
      }

      #endregion

      #region handling of the display
      protected override string CurrentText
      {
         get
         {
            // Empty, because OnPaint draws the alarm itself instead of the control's Text.
            return "";
         }
      }

      protected override Color CurrentBackColor
      {
         get
         {
            // Design mode shows red with white text. At run time the colours come from the state
            // of the client's current alarm, or from BackColor and ForeColor when there is none.
            if (DesignMode)
            {
               return Color.Red;
            }
            else
            {
               AlarmItem a = CurrentAlarm;
               if (a == null)
               {
                  return BackColor;
               }
               else
               {
                  return a.StateInfo.BackColor;
               }
            }
         }
      }

      protected override Color CurrentForeColor
      {
         get
         {
            if (DesignMode)
            {
               return Color.White;
            }
            else
            {
               AlarmItem a = CurrentAlarm;
               if (a == null)
               {
                  return ForeColor;
               }
               else
               {
                  return a.StateInfo.ForeColor;
               }
            }
         }
      }
      #endregion
      #region handling of alarms

      [CategoryAttribute("MelveLor")]
      [DescriptionAttribute("Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Alarminformation sich geändert hat")]
      public event AlarmHandler ChangeAlarm;

      [CategoryAttribute("MelveLor")]
      [DescriptionAttribute("Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Alarminformation gelöscht wird")]
      public event ClearAlarmHandler ClearAlarm;

      [CategoryAttribute("MelveLor")]
      [DescriptionAttribute("Wird ausgelöst, wenn im Togglemodus zwischen den Alarmen gewechselt wird")]
      public event AlarmHandler ToggleAlarm;

      /// <summary>
      /// Stores the new alarm for painting, requests a repaint, then raises the control's own event
      /// with the control as sender and the client's event args.
      /// </summary>
      protected virtual void OnChangeAlarm(object sender, AlarmEventArgs e)
      {
         _currentAlarm = e.Alarm;
         Invalidate();
         if (ChangeAlarm != null)
         {
            ChangeAlarm(this, e);
         }
      }

      protected virtual void OnClearAlarm(object sender, EventArgs e)
      {
         // Dropping the stored alarm makes OnPaint fall back to the client's CurrentAlarm.
         _currentAlarm = null;
         Invalidate();
         if (ClearAlarm != null)
         {
            ClearAlarm(this, e);
         }
      }

      protected virtual void OnToggleAlarm(object sender, AlarmEventArgs e)
      {
         // Handled like a change: the toggled-to alarm becomes the one OnPaint draws.
         _currentAlarm = e.Alarm;
         Invalidate();
         if (ToggleAlarm != null)
         {
            ToggleAlarm(this, e);
         }
      }
      #endregion


      #region Ereignisprozeduren

      private void OnDateTimeFormatPropertyChanged(object sender, EventArgs e)
      {
         Invalidate();
      }

      private void OnColumnsCollectionChanged(object sender, int index)
      {
         Invalidate();
      }

      private void HeaderViewChanged(object sender, System.EventArgs e)
      {
         Invalidate();
      }

      private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
      {
         // Re-resolves the font classes of both the control and the header for the new language.
         UpdateFont();
         m_Header.UpdateFont();
      }
      #endregion

      #region Alarmzähler
      private void DetachTotalAlarmCounter()
      {
         // Does nothing when no counter item exists.
         if (_alarmCounterItem != null)
         {
            _alarmCounterItem.Change -= new MelveLor.DataAccess.ChangeHandler(_alarmCounterItem_Change);
            if (_alarmCounterItem.IsAttached)
            {
               _alarmCounterItem.Detach();
            }
            _alarmCounterItem.Dispose();
            _alarmCounterItem = null;
         }
      }



      /// <summary>
      /// Creates the item on the first call and names it before attaching. The Change handler is
      /// added only together with Attach, so an item that is already attached does not get a second
      /// handler.
      /// </summary>
      private void AttachTotalAlarmCounter()
      {
         if (_alarmCounterItem == null)
         {
            _alarmCounterItem = new MelveLor.DataAccess.Item();
         }
         if (_alarmCounterItem != null)
         {
            _alarmCounterItem.Name = "__ACTIVE_ALARMS";
            if (!_alarmCounterItem.IsAttached)
            {
               _alarmCounterItem.Change += new MelveLor.DataAccess.ChangeHandler(_alarmCounterItem_Change);
               _alarmCounterItem.Attach();
            }
         }
      }

      private void _alarmCounterItem_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
      {
         // Every change of the counter value triggers a repaint, which reads the value again for
         // the Count column.
         Invalidate();
      }
      #endregion
      #region ICommandProvider Members

      [BrowsableAttribute(false)]
      public Type[] SupportedCommands
      {
         get
         {
            // Lists the only command type this control provides.
            return new Type[] { typeof(AcknowledgeCurrentAlarm ) };
         }
      }

      public ICommand GetCommand(Type commandType)
      {
         // Returns a command bound to this control for AcknowledgeCurrentAlarm and null for every
         // other type; commandType must not be null.
         if (commandType.Equals(typeof(AcknowledgeCurrentAlarm)))
         {
            return new AcknowledgeCurrentAlarm(this);
         }
         return null;
      }

      public void ExecuteCommand(Type commandType)
      {
         // Matching is by type name only, so any type named AcknowledgeCurrentAlarm triggers the
         // acknowledgement; other names are ignored.
         switch (commandType.Name)
         {
            case "AcknowledgeCurrentAlarm":
            this. AcknowledgeCurrentAlarm();
               break;
         }
      }

      #endregion

      #region IVariableContainer Members

      /// <summary>
      /// Re-attaches the counter item without adding its Change handler again, since that handler
      /// stays subscribed from AttachTotalAlarmCounter. Does nothing before OnEndInit has created
      /// the item.
      /// </summary>
      void IVariableContainer.AttachItems()
      {
         if (_alarmCounterItem == null)
         {
            return;
         }
         if (!_alarmCounterItem.IsAttached)
         {
            _alarmCounterItem.Attach();
         }
      }

      /// <summary>
      /// Detaches without unsubscribing or disposing, so AttachItems can resume later; meanwhile
      /// the Count column shows "-".
      /// </summary>
      void IVariableContainer.DetachItems()
      {
         if (_alarmCounterItem == null)
         {
            return;
         }
         if (_alarmCounterItem.IsAttached)
         {
            _alarmCounterItem.Detach();
         }
      }

      #endregion
   }
}
