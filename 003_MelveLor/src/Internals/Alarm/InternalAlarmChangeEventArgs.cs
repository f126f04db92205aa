/*
 * Event data that pairs an alarm list entry with the alarm event that changed it, fixed at
 * construction and exposed through read-only properties.
 */
using System;

namespace MelveLor.Internals.Alarm
   {
   class InternalAlarmChangeEventArgs : EventArgs
      {
      #region //// CONSTRUCTION ////
      /// <summary>
      /// Both values are stored as passed, with no null check, so receivers may see null if the
      /// raiser passes it.
      /// </summary>
      internal InternalAlarmChangeEventArgs(CAlarmListEntry Entry, AlarmEvent Event)
         {
         m_Event	= Event;
         m_Alarm	= Entry;
         }
      #endregion // CONSTRUCTION ////

      #region //// PROPERTIES ////
      internal CAlarmListEntry AlarmEntry
         {
         get { return m_Alarm; }
         }

      internal AlarmEvent Event
         {
         get { return m_Event; }
         }

      #endregion

      #region //// PRIVATE DATA ////
      private CAlarmListEntry	m_Alarm;
      private AlarmEvent		m_Event;
      #endregion // PRIVATE DATA ////
      }
   }
