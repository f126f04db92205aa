namespace MelveLor.Internals.Alarm
{
  using System;
  using System.Xml;
  using MelveLor.Alarm;
  using MelveLor.DataAccess;
  using MelveLor.Internals.DataAccess;
  using MelveLor.Internals.Logbook;
  using MelveLor.Internals.XML;

  /// <summary>
  /// Class to hold informations about a single alarm definition
  /// </summary>
  internal class CAlarmDefinition : IStoredText
  {
    /// <summary>
    /// Constructor for legacy alarms
    /// </summary>
    /// <param name="uiAlarmID">Unique numerical ID of the alarm</param>
    /// <param name="strClass">Name of the alarm class</param>
    /// <param name="strTextID">Message text or local variable containing the (localized) message text</param>
    /// <param name="nPriority">Priority of the alarm</param>
    /// <param name="strParam1">Localized parameter 1 or local variable containing the localized parameter</param>
    /// <param name="nParam2">Parameter 2</param>
    internal CAlarmDefinition(uint uiAlarmID, string strClass, string strTextID,
                               int nPriority, string strParam1, int nParam2)
    {
      // Name = ID
      m_strName = uiAlarmID.ToString();
      // The name is the decimal form of the ID, so legacy alarm 17 gets the name "17" and the hash
      // of that string.
      m_nHash = MyHash.HashOfString(m_strName);

      // Set defaults to bit alarm
      m_Type = AlarmTypes.Bit;
      m_uiAlarmID = uiAlarmID;
      m_strClass = strClass;
      m_TextMode = TextMode.Alarm;
      m_strTextID = strTextID;
      m_strTypeTextID = "";
      m_nPriority = nPriority;
      m_strParam1 = strParam1;
      m_nParam2 = nParam2;
      // Event, state and acknowledge items stay empty here, so Connect attaches nothing for a
      // legacy alarm.
      m_AlarmSystem = CAlarmSystem.GlobalInstance;
      m_KernelConnection =  CStateItemSink.GlobalInstance;
    }

    /// <summary>
    /// Constructor that takes all important parameters
    /// </summary>
    /// <param name="strName">Unique name of the alarm</param>
    /// <param name="type">Alarm type</param>
    /// <param name="strClass">Name of the alarm class</param>
    /// <param name="textMode">Whether strText is direct alarm text or indirect</param>
    /// <param name="strTextID">Message text or local variable containing the message text</param>
    /// <param name="strTypeTextID">Message text or local variable containing the message text corresponding to the alarm type</param>
    /// <param name="nPriority">Priority of the alarm</param>
    /// <param name="strEventItem">Item indicating an alarm event</param>
    /// <param name="nValue">Event value for numerical alarms</param>
    /// <param name="sBitNo">Bit number for bit alarms</param>
    /// <param name="bLowActive">true = alarm is set when bit is 0 or no event occurs</param>
    /// <param name="strParam1">Localized parameter 1 or local variable containing the localized parameter</param>
    /// <param name="nParam2">Parameter 2</param>
    /// <param name="strStateItem">Item for writing the alarm state</param>
    /// <param name="sStateBit">Bit number for writing the alarm state</param>
    /// <param name="strAckItem">Item for acknowledging the alarm</param>
    /// <param name="sAckBit">Bit number of acknowledgement item</param>
    /// <param name="resetMode">How to reset an active numeric alarm</param>
    /// <param name="strGroupTree">Complete node name of the group a new alarm belongs to</param>
    internal CAlarmDefinition( AlarmTypes type, string strName, string strClass, TextMode textMode, string strTextID, string strTypeTextID, int nPriority,
                               string strEventItem, int nValue, short sBitNo, bool bLowActive, string strParam1, int nParam2,
                               string strStateItem, short sStateBit, string strAckItem, short sAckBit, ResetMode resetMode, string strGroupTree )
    {
      // Set members
      m_strName = strName;
      m_nHash = MyHash.HashOfString( m_strName );
      m_Type = type;
      m_strClass = strClass;
      m_strTextID = strTextID;
      m_TextMode = textMode;
      m_strTypeTextID = strTypeTextID;
      m_nPriority = nPriority;
      m_bLowActive = bLowActive;
      m_strEventItem = strEventItem;
      m_sEventBit = sBitNo;
      m_nEventValue = nValue;
      m_strStateItem = strStateItem;
      m_sStateBit = sStateBit;
      m_strAckItem = strAckItem;
      m_sAcknowledgeBit = sAckBit;
      m_strParam1 = strParam1;
      m_nParam2 = nParam2;
      m_ResetMode = resetMode;
      
      // Generate unique alarm id
      m_uiAlarmID = ++m_uiNextUniqueAlarmID;

      // Check if event item is valid
      if ( m_strEventItem == null || m_strEventItem.Length == 0 )
        Tools.EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.EmptyEventVar", strGroupTree, m_strName );

      // Initialize interal members
      m_AlarmSystem = CAlarmSystem.GlobalInstance;
      m_KernelConnection =  CStateItemSink.GlobalInstance;
    }

    /// <summary>
    /// Constructor that reads values from an XML reader
    /// </summary>
    /// <param name="xmlReader">XML textreader containing the values</param>
    /// <param name="strGroupTree">Complete node name of the group a new alarm belongs to</param>
    internal CAlarmDefinition( XmlTextReader xmlReader, string strGroupTree )
    {
      // On any read error the exception is logged and the object stays partly filled, with unset
      // fields left at their defaults.
      try
      {
        m_strName = XMLTools.ReadStringAttribute( xmlReader, "Name", "" );
        m_nHash = MyHash.HashOfString( m_strName );
        m_Type = AlarmTypes.Bit;
        m_strClass = XMLTools.ReadStringAttribute( xmlReader, "Cls", "Alarm" );
        m_TextMode = TextMode.Alarm;
        // The text ID is "@" plus the group path and the name, for example "@Plant.Line1.Motor".
        // Connect later removes the leading "@" when it logs.
        m_strTextID = $"@{strGroupTree}.{m_strName}";
        m_strTypeTextID = "";
        m_nPriority = XMLTools.ReadIntAttribute( xmlReader, "Prio", 0 );
        // A missing LowAct attribute gives null, and Convert.ToInt16(null) is 0, so the alarm is
        // then high-active.
        m_bLowActive = Convert.ToInt16( xmlReader.GetAttribute( "LowAct" ) ) != 0;
        m_strEventItem = XMLTools.ReadStringAttribute( xmlReader, "ItmEvt", "" );
        m_sEventBit = XMLTools.ReadShortAttribute( xmlReader, "ItmEvtB", 0 );
        m_strStateItem = XMLTools.ReadStringAttribute( xmlReader, "ItmSt", "" );
        m_sStateBit = XMLTools.ReadShortAttribute( xmlReader, "ItmStB", 0 );
        m_strAckItem = XMLTools.ReadStringAttribute( xmlReader, "ItmAck", "" );
        // This is read raw, so a missing attribute gives 0, but a text that is not a number throws
        // and ends up in the catch block.
        m_sAcknowledgeBit = Convert.ToInt16( xmlReader.GetAttribute( "ItmAckB" ) );
        m_strParam1 = XMLTools.ReadStringAttribute( xmlReader, "P1", "" );
        m_nParam2 = XMLTools.ReadIntAttribute( xmlReader, "P2", 0 );

        // Generate unique alarm id
        m_uiAlarmID = ++m_uiNextUniqueAlarmID;

        // Check if event item is valid
        if ( m_strEventItem == null || m_strEventItem.Length == 0 )
          Tools.EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.EmptyEventVar", strGroupTree, m_strName );

        // Initialize interal members
        m_AlarmSystem = CAlarmSystem.GlobalInstance;
        m_KernelConnection =  CStateItemSink.GlobalInstance;
      }
      catch ( Exception exc )
      {
        Tools.EventLog.ExceptionLog( EventSource.Alarm, EventCategory.Fatal, "Alarm.ReaderException", exc, strGroupTree, m_strName, exc.Message );
      }
    }

    //--
    #region internal properties
    //--
    internal uint AlarmID => m_uiAlarmID;

    internal AlarmTypes Type => m_Type;

    internal string Name => m_strName;

    public string Text => m_strName;

    internal string Class => m_strClass;

    /// <summary>
    /// This throws if no group has been assigned yet.
    /// </summary>
    internal string Group => m_GrpDef.Name;

    internal TextMode TextMode => m_TextMode;

    internal string TextID => m_strTextID;

    public string LocalizableText => m_strTextID;

    internal string TypeTextID => m_strTypeTextID;

    internal int Priority => m_nPriority;

    internal bool LowActive => m_bLowActive;

    internal string EventItem => m_strEventItem;

    internal long EventItemHandle => m_lEventHandle;

    internal short EventItemBit => m_sEventBit;

    internal int EventItemValue => m_nEventValue;

    internal string StateItem => m_strStateItem;

    internal short StateItemBit => m_sStateBit;

    internal string AcknowledgeItem => m_strAckItem;

    internal short AcknowledgeItemBit => m_sAcknowledgeBit;

    internal string Param1 => m_strParam1;

    internal int Param2 => m_nParam2;

    internal CAlarmClassDefinition ClsDef { get => m_ClsDef;
      set => m_ClsDef = value;
    }

    internal CAlarmGroupDefinition GrpDef { get => m_GrpDef;
      set => m_GrpDef = value;
    }

    /// <summary>
    /// An alarm without a class needs no acknowledgement.
    /// </summary>
    internal AcknowledgeModes AcknowledgeMode => ( m_ClsDef == null ) ? AcknowledgeModes.NoAck : m_ClsDef.AcknowledgeMode;

    internal bool Save => m_ClsDef != null && m_ClsDef.Save;

    internal bool Disabled { get => m_bDisabled;
      set
      {
        // Setting the same value again does nothing, so connections are never added or released
        // twice.
        if ( m_bDisabled != value )
        {
          m_bDisabled = value;

          if ( m_bDisabled ) // If alarm has been disabled
          {
            // Release connection
            if ( m_lEventHandle != 0 )
              m_KernelConnection.ReleaseConnection( m_lEventHandle, this, OnInternalStateChange );
            if ( m_lAckHandle != 0 )
              m_KernelConnection.ReleaseConnection( m_lAckHandle, this, OnInternalStateChange );

            // Unsubscribe alarm
            if ( m_AlarmListEntry != null )
            {
              // An alarm that is in the list is reset and then acknowledged, so disabling it takes
              // it fully out of the list.
              m_AlarmSystem.AlarmChange( false, this, TimeTools.Now );
              m_AlarmSystem.AcknowledgeAlarm( this, TimeTools.Now );
            }

            // Reset valid flag
            m_bEventValueIsValid = false;
          }
          else // if alarm has been enabled again
          {
            // Reestablish connection
            if ( m_strEventItem != null && m_strEventItem.Length > 0 )
            {
              // Connect event item to internal callback
              m_lEventHandle = m_KernelConnection.AddConnection( m_strEventItem, this, OnInternalStateChange, ItemSource.Alarm );

              // Simulate state change
              ulong ulValue = m_KernelConnection.GetValue( m_lEventHandle );
              // This reinterprets the raw 64 bits as a signed value rather than converting it, so
              // the bit pattern is kept.
              byte[] bytes =  BitConverter.GetBytes( ulValue );
              long lValue = BitConverter.ToInt64( bytes, 0 );
              m_KernelConnection.GetQandT( m_lEventHandle, out var q, out var t );
              // The current value is fed in as if it had just changed, so the alarm state matches
              // the process right after it is enabled again.
              OnInternalStateChange( this, new InternalStateChangeEventArgs( m_lEventHandle, lValue, q, t ) );
            }
            if ( m_strAckItem != null && m_strAckItem.Length > 0 )
              m_lAckHandle = m_KernelConnection.AddConnection( m_strAckItem, this, OnInternalStateChange, ItemSource.Alarm );
          }
        }
      } }

    internal CAlarmListEntry AlarmListEntry { get => m_AlarmListEntry;
      set => m_AlarmListEntry = value;
    }

    internal InternalStateBits StateBits => (InternalStateBits)m_uiState4Item;

    internal DateTime ActivationTime => ( m_AlarmListEntry != null ) ? m_AlarmListEntry.ActivationTime : DateTime.MinValue;

    internal bool UserAlarm { get => m_bIsUserGenerated;
      set => m_bIsUserGenerated = value;
    }

    internal int NameHash => m_nHash;

    #endregion
    //--
    #region internal methods
    //--

    /// <summary>
    /// Set connections to configured items
    /// </summary>
    internal void Connect()
    {
      // Connect acknowledge item to internal callback
      if ( m_strAckItem != null && m_strAckItem.Length != 0 )
      {
        m_lAckHandle = m_KernelConnection.AddConnection( m_strAckItem, this, OnInternalStateChange, ItemSource.Alarm );
        // A handle of 0 means the connection failed; the alarm still works but cannot be
        // acknowledged by the item.
        if ( m_lAckHandle == 0 )
        {
          // Write event log
          Tools.EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.NoAckVar", m_strAckItem, m_strTextID.Substring( 1 ) );
        }
      }
      // Connect state item to internal callback
      if ( m_strStateItem != null && m_strStateItem.Length != 0 )
      {
        m_lStateHandle = m_KernelConnection.AddConnection( m_strStateItem, this, OnInternalStateChange, ItemSource.Alarm );
        if ( m_lStateHandle == 0 )
        {
          // Without a state item the bit number is reset to 0.
          m_sStateBit = 0;
          // Write event log
          Tools.EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.NoStateVar", m_strStateItem, m_strTextID.Substring( 1 ) );
        }
      }
      // Connect event item to internal callback
      if ( m_strEventItem != null && m_strEventItem.Length != 0 )
      {
        m_lEventHandle = m_KernelConnection.AddConnection( m_strEventItem, this, OnInternalStateChange, ItemSource.Alarm );
        if ( m_lEventHandle == 0 )
        {
          // Write event log
          Tools.EventLog.Log( EventSource.Alarm, EventCategory.Error, "Alarm.NoEventVar", m_strEventItem, m_strTextID.Substring( 1 ) );
        }
      }
    }

    /// <summary>
    /// Disconnects items so that handles can bee released
    /// </summary>
    internal void Disconnect()
    {
      // A null handler is passed here, whereas Disabled passes OnInternalStateChange when it
      // releases.
      if ( m_lEventHandle != 0 )
        m_KernelConnection.ReleaseConnection( m_lEventHandle, this, (InternalStateChangeEventHandler)null );
      if ( m_lStateHandle != 0 )
        m_KernelConnection.ReleaseConnection( m_lStateHandle, this, (InternalStateChangeEventHandler)null );
      if ( m_lAckHandle != 0 )
        m_KernelConnection.ReleaseConnection( m_lAckHandle, this, (InternalStateChangeEventHandler)null );
    }

    /// <summary>
    /// Returns whether the event value is valid
    /// </summary>
    internal bool EventValueIsValid => m_bEventValueIsValid;

    /// <summary>
    /// Returns whether it is the first valid event
    /// </summary>
    /// <value><c>true</c> if [first valid event value]; otherwise, <c>false</c>.</value>
    internal bool FirstValidEventValue => m_bFirstValidValue;

    /// <summary>
    /// Called on indicating events
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event argument with item handle, value, quality and time stamp</param>
    internal void OnInternalStateChange( object sender, InternalStateChangeEventArgs e )
    {
      // Process alarm event
      if ( e.ItemHandle == m_lEventHandle )
      {
        // For any other alarm type the event value stays false.
        bool bNewValue = false; // Default for all other modes
        if ( m_Type == AlarmTypes.Bit || m_Type == AlarmTypes.BitBlock )
        {
          // Bit alarms test one bit of the item value; with bit 3, a value of 8 sets the alarm and
          // 0 resets it.
          bNewValue = ( e.NewValue & ( 1L << m_sEventBit ) ) != 0;
        }
        else if ( m_Type == AlarmTypes.Numerical )
        {
          // Get value
          int nValue = Convert.ToInt32( e.NewValue );

          switch ( m_ResetMode )
          {
          // With event value 5: a value of 5 sets the alarm, 0 resets it, and 7 is ignored.
          case ResetMode.ZeroResetsAll:
            // Set with own value, reset with zero, ignore all other values
            if ( nValue == m_nEventValue )
              bNewValue = true;
            else if ( nValue == 0 )
              bNewValue = false;
            else
              return;
            break;

          // With event value 5: 5 sets the alarm, -5 resets it, and anything else is ignored.
          case ResetMode.NegativeValueResets:
            // Set with own value, reset with negative own value, ignore all other values
            if ( nValue == m_nEventValue )
              bNewValue = true;
            else if ( nValue == -m_nEventValue )
              bNewValue = false;
            else
              return;
            break;

          // With event value 5: any value other than 5, including 0, resets the alarm.
          case ResetMode.NewValueResetsOld: // Any other value resets the alarm
            bNewValue = ( nValue == m_nEventValue );
            break;
          }
        }
        // Until a valid value has arrived, every event is passed on, even if its value has not
        // changed.
        if ( !m_bEventValueIsValid ||m_bLastEventValue != bNewValue )
        {
          // Only Good quality makes the value valid and marks it as the first valid one for
          // RefreshState.
          if (!m_bEventValueIsValid  && e.Quality.Data == DataQualities.Good )
          {
              m_bEventValueIsValid = true;
              m_bFirstValidValue = true;
            }
          m_bLastEventValue = bNewValue;
          // For a low-active alarm the result is inverted, so a clear bit raises the alarm.
          m_AlarmSystem.AlarmChange( bNewValue ? !m_bLowActive : m_bLowActive , this, e.TimeStamp );
        }
      }
      // Process alarm acknowledge event
      if ( e.ItemHandle == m_lAckHandle && e.NewValue != 0 )
      {
        // Process acknowledge for all groups
        m_AlarmSystem.AcknowledgeAlarm( this, e.TimeStamp );

        // Reset bit if any flag set
        if ( m_AlarmSystem.ResetAckItems )
          m_KernelConnection.SetValue( m_lAckHandle, 0, ChangeSources.System );
      }
      // first valid event value was handeled.
      m_bFirstValidValue = false;
    }

    /// <summary>
    /// renews state values of all alarms
    /// </summary>
    internal void RefreshState()
    {
      // Get new state information
      uint uiNewState = 0;

      // Check if only summary bit will be set
      if ( GrpDef != null && GrpDef.StateBitMode == StateBitModes.OnlyAck )
      {
        // Set the ack state bit only
        if ( m_AlarmListEntry != null )
        {
          // In OnlyAck mode the state is 1 only for ActiveAck; every other state gives 0.
          if ( m_AlarmListEntry.State == AlarmStates.ActiveAck )
            uiNewState = 1;
        }
      }
      else
      {
        // Set all state bits acording to the current alarm state
        if ( m_AlarmListEntry != null )
        {
          // Three-bit state codes: 5 for reactivated, 4 for active, 3 for active and acknowledged,
          // 1 for inactive, 0 when the alarm is not in the list.
          switch ( m_AlarmListEntry.State )
          {
          case AlarmStates.Reactivated:
            uiNewState = 5;
            break;
          case AlarmStates.Active:
            uiNewState = 4;
            break;
          case AlarmStates.ActiveAck:
            uiNewState = 3;
            break;
          case AlarmStates.Inactive:
          case AlarmStates.InactiveAck:
            uiNewState = 1;
            break;
          }
        }
      }
      // Write state items if necessary
      // \note: When requesting a new alarm the number of active items must become valid
      //        so this must be done after any new event.
      if (m_uiState4Item != uiNewState || FirstValidEventValue )
      {
        // Update state
        m_uiState4Item = uiNewState;

        // Get handle to state item
        try
        {
          // Without a state handle only the cached state changes; nothing is written.
          if ( m_lStateHandle != 0 )
          {
            // Get current state of item
            object value =  m_KernelConnection.GetValue(m_lStateHandle);
            if (value != null)
            {
              // This reads the whole item so that bits belonging to other alarms are kept.
              uint dataVal = Convert.ToUInt32(value);

              // Update
              if (GrpDef != null && GrpDef.StateBitMode == StateBitModes.OnlyAck)
              {
                // Check if we should set the bit
                if (m_uiState4Item != 0)
                {
                  // Set ack bit
                  dataVal |= 1u << m_sStateBit;
                }
                else
                {
                  // Reset ack bit
                  dataVal &= ~(1u << m_sStateBit);
                }
              }
              else
              {
                // Reset old state and update state bits
                dataVal = (dataVal & ~(7u << (m_sStateBit))) | (m_uiState4Item << (m_sStateBit));
              }
              // Write new value to state item
              m_KernelConnection.SetValue( m_lStateHandle, dataVal, ChangeSources.System );
            }
          }
        }
        catch ( Exception exc )
        {
          Tools.EventLog.ExceptionLog( EventSource.Alarm, EventCategory.Error,
                                      "Alarm.Exception", exc,
                                      "HistoricalAlarms.OnInternalAsyncAlarmRequest",
                                      exc.Message );
        }
      }

      // Refresh group state
      if(m_GrpDef != null)
        m_GrpDef.RefreshState( 0 , FirstValidEventValue);
    }

    /// <summary>
    /// Refreshes the highest priority of the alarm definitions linked to group
    /// </summary>
    /// <param name="bActive">Determines if the alarm becomes active(true) or reset(false)</param>
    internal void RefreshHighestPriority( bool bActive )
    {
      // A null group is skipped here.
      m_GrpDef?.RefreshHighestPriority( this, bActive, m_nPriority, 0 );
    }

    /// <summary>
    /// Acknowledges alarm
    /// </summary>
    /// <param name="dtTimeStamp">Requested time stamp for acknowledgment or default</param>
    /// <returns>Always false</returns>
    internal bool Acknowledge( DateTime dtTimeStamp )
    {
      // Acknowledge only if alarm is active
      if ( m_AlarmListEntry != null )
        m_AlarmSystem.AcknowledgeAlarm( this, dtTimeStamp );

      // The result is always false, whether or not the alarm was in the list.
      return false;
    }
    //--
    #endregion
    //--
    //--
    #region private members
    //--
    /// <summary> Unique ID of the alarm </summary>
    private uint m_uiAlarmID;

    /// <summary> Alarm type </summary>
    private AlarmTypes m_Type;

    /// <summary> Alarmname </summary>
    private string m_strName;

    /// <summary> Name of the alarm class </summary>
    private string m_strClass;

    /// <summary> Message text </summary>
    private TextMode m_TextMode;

    /// <summary> ID of localized or local variable containing the localized text </summary>
    private string m_strTextID;

    /// <summary> Text that is displayed for the type information </summary>
    private string m_strTypeTextID;

    /// <summary> Priority of the alarm </summary>
    private int m_nPriority;
    private bool m_bLowActive;
    private string m_strEventItem;
    private long m_lEventHandle;
    private short m_sEventBit;
    private int m_nEventValue;
    private string m_strStateItem;
    private short m_sStateBit;
    private string m_strAckItem;
    private short m_sAcknowledgeBit;
    private string m_strParam1;
    private int m_nParam2;
    private CAlarmClassDefinition m_ClsDef;
    private CAlarmGroupDefinition m_GrpDef;
    private bool m_bDisabled;
    private CAlarmListEntry m_AlarmListEntry;
    /// <summary>
    /// This is shared by all instances and only ever counts up.
    /// </summary>
    private static uint m_uiNextUniqueAlarmID;
    private long m_lAckHandle;
    private long m_lStateHandle;

    /// <summary> Current state for state item </summary>
    private uint m_uiState4Item;
    private CAlarmSystem m_AlarmSystem;
    private CStateItemSink m_KernelConnection;
    private bool m_bEventValueIsValid;
    private bool m_bLastEventValue;
    private ResetMode m_ResetMode;
    private bool m_bIsUserGenerated = false;
    private int m_nHash = 0;

    /// <summary>
    /// True if first valid value
    /// </summary>
    private bool m_bFirstValidValue = false;

    #endregion
  }
}
