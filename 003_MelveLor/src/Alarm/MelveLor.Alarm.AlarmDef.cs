namespace MelveLor.Alarm
{
  using MelveLor.DataAccess;
  using MelveLor.Internals;
  using MelveLor.Internals.Alarm;
  using MelveLor.Internals.LanguageSwitching;
  using MelveLor.Internals.XML;
  using MelveLor.UserManagement;

  /// <summary>
  /// Class for alarm definition configuration
  /// </summary>
  [System.ComponentModel.Description( "Konfigurationsobjekt für Meldungsdefinition" )]
  public class AlarmDef : IAlarmDef
  {

#pragma warning disable IDE1006 // Naming Styles

    /// <summary>
    /// Alarm id
    /// </summary>
    [System.ComponentModel.Description( "Legt eine eindeutige numerische Kennung für die Meldung fest" )]
    private uint m_uiAlarmID;

    /// <summary>
    /// Ressource identifier of the alarm text or the complete name of the alarm text variable
    /// </summary>
    [System.ComponentModel.Description( "Legt den Text zur Meldung fest fest" )]
    private string m_strTextID;

    /// <summary>
    /// Localizable name of the alarm
    /// </summary>
    private string m_strLocalizableName;

    /// <summary>
    /// Localized alarm text
    /// </summary>
    private string m_strLocalizedName;

    /// <summary>
    /// Alarm priority
    /// </summary>
    [System.ComponentModel.Description( "Legt die Priorität der Meldung fest oder gibt sie zurück" )]
    private int m_nPriority;

    /// <summary>
    /// Localized parameter 1 or local variable containing the localized parameter
    /// </summary>
    [System.ComponentModel.Description( "Legt den projektierten Wert des alphanumerischen Parameters \"Parameter1\" fest" )]
    private string m_strParam1;

    /// <summary>
    /// Parameter 2
    /// </summary>
    [System.ComponentModel.Description( "Legt den Wert des numerischen Parameters \"Parameter2\" fest" )]
    private int m_nParam2;

    /// <summary>
    /// Name of the alarm class
    /// </summary>
    [System.ComponentModel.Description( "Legt die Meldeklasse fest, die für das Verhalten der Meldung benutzt werden soll" )]
    private AlarmClass m_Class;

    /// <summary>
    /// Complete node name
    /// </summary>
    [System.ComponentModel.Description( "Legt die Meldegruppe fest, in der die Meldung eingefügt wird" )]
    private AlarmGroup m_Group;

    /// <summary>
    /// Alarm node object
    /// </summary>
    private CAlarmDefinition m_Alarm;
#pragma warning restore IDE1006 // Naming Styles

    /// <summary>
    /// Standard constructor (only for serialization)
    /// </summary>
    public AlarmDef()
    {
    }

    /// <summary>
    /// Constructor to initialize all members
    /// </summary>
    /// <param name="ID">New alarm ID</param>
    /// <param name="alarmGroup">New alarm group</param>
    /// <param name="alarmClass">New alarm class</param>
    /// <param name="locText">New locatizable text</param>
    /// <param name="priority">New priority</param>
    /// <param name="locParam1">New localizable parameter</param>
    /// <param name="param2">New numerical parameter</param>
    public AlarmDef( uint ID, string alarmGroup, string alarmClass, string locText, int priority, string locParam1, int param2 )
    {
      // Find the correct group by its name - may be null
      CAlarmGroupDefinition grp = CAlarmSystem.GlobalInstance.FindGroup( alarmGroup );
      // If the group or class is not found, the member stays null.
      if ( grp != null )
        m_Group = new AlarmGroup( grp );

      // Find the correct class by its name - may be null
      CAlarmClassDefinition cls = CAlarmSystem.GlobalInstance.FindClass( alarmClass );
      if ( cls != null )
        m_Class = new AlarmClass( cls );

      // Set member variables to arguments
      m_uiAlarmID = ID;
      m_strTextID = locText;
      m_nPriority = priority;
      m_strParam1 = locParam1;
      m_nParam2 = param2;
      // The localized name is not set here, so it stays null for definitions built by this
      // constructor.
      m_strLocalizableName = "";
    }

    /// <summary>
    /// Shares alarm object
    /// </summary>
    /// <param name="Alarm">Other alarm object</param>
    internal AlarmDef( CAlarmDefinition Alarm )
    {
      // Set alarm member
      m_Alarm = Alarm;

      // Get alarm group for the alarm and create a property alarm group
      m_Group = new AlarmGroup( m_Alarm.GrpDef );

      // Get alarm class for the alarm and create a property alarm class
      m_Class = new AlarmClass( m_Alarm.ClsDef );

      // Get basic values of the alarm
      m_uiAlarmID = m_Alarm.AlarmID;
      m_strTextID = m_Alarm.TextID;
      m_nPriority = m_Alarm.Priority;
      m_strParam1 = m_Alarm.Param1;
      m_nParam2 = m_Alarm.Param2;

      // Get localizable name of the alarm
      m_strLocalizableName = $"{m_Alarm.LocalizableText}_Txt"; ;
      m_strLocalizedName = Internals.LanguageSwitching.LSC.SysConti.GetAlarmText( m_Alarm.LocalizableText );
      // This subscribes to a static event, which keeps this object alive as long as the event
      // source exists, because it is never unsubscribed here.
      Internals.LanguageSwitching.LSC.SysConti.InternalLanguageChange += SysConti_InternalLanguageChange;
    }

    /// <summary>
    /// called when the language changes
    /// </summary>
    private void SysConti_InternalLanguageChange( Internals.LanguageSwitching.LanguageSwitchingManager.LanguageChangeEventArgs args )
    {
      // Only objects that wrap an internal definition refresh their localized name.
      if ( m_Alarm != null )
        m_strLocalizedName = Internals.LanguageSwitching.LSC.SysConti.GetAlarmText(m_Alarm.LocalizableText);
    }

    //--
    #region public methods
    //--
    /// <summary>
    /// Returns the name of the alarm
    /// </summary>
    /// <returns>Name of the alarm</returns>
    public override string ToString()
    {
      // Unwrapped objects show the numeric ID as their name.
      return Name;
    }
    //--
    #endregion
    //--

    //--
    #region public properties
    //--
    /// <summary>
    /// Gets the name of the alarm
    /// </summary>
    [System.ComponentModel.Description( "Gibt den Namen der Meldung zurück" )]
    public string Name => ( m_Alarm == null ) ? m_uiAlarmID.ToString() : m_Alarm.Name;

    /// <summary>
    /// Gets or sets alarm ID
    /// </summary>
    public uint ID { get => m_uiAlarmID;
      set
      {
        // This changes only this wrapper, not the internal definition it wraps.
        m_uiAlarmID = value;
      }
    }

    /// <summary>
    /// Gets or sets Text ID
    /// </summary>
    public string LocalizableText { get => m_strTextID;
      set
      {
        m_strTextID = value;
      }
    }

    /// <summary>
    /// Gets or sets localizable name of the alarm
    /// </summary>
    public string LocalizableName { get => m_strLocalizableName;
      set
      {
        m_strLocalizableName = value;
      }
    }

    /// <summary>
    /// Gets or sets localized alarm name
    /// </summary>
    public string LocalizedName { get => m_strLocalizedName;
      set
      {
        m_strLocalizedName = value;
      }
    }

    /// <summary>
    /// Gets or sets messages priority
    /// </summary>
    public int Priority { get => m_nPriority;
      set
      {
        m_nPriority = value;
      }
    }

    /// <summary>
    /// Determines if alarm is 0-active
    /// </summary>
    [System.ComponentModel.Description( "Gibt zurück, ob die Meldung 0-aktiv ist" )]
    public bool LowActive => ( m_Alarm == null ) ? false : m_Alarm.LowActive;

    /// <summary>
    /// Gets or sets Localizable parameter 1
    /// </summary>
    public string LocalizableParam1 { get => m_strParam1;
      set
      {
        m_strParam1 = value;
      }
    }

    /// <summary>
    /// Gets or sets Parameter 2
    /// </summary>
    public int Param2 { get => m_nParam2;
      set
      {
        m_nParam2 = value;
      }
    }

    /// <summary>
    /// Gets or sets alarm class
    /// </summary>
    public MelveLor.Alarm.AlarmClass Class { get => m_Class;
      set
      {
        m_Class = value;
      }
    }

    /// <summary>
    /// Gets or sets alarm group
    /// </summary>
    public MelveLor.Alarm.AlarmGroup Group { get => m_Group;
      set
      {
        // This replaces only the wrapper reference; the internal definition keeps its own group.
        m_Group = value;
      }
    }

    /// <summary>
    /// Acknoledgement mode of the alarmservers
    /// </summary>
    [System.ComponentModel.Description( "Gibt zurück, welche Quittierungsart für die Meldung gewählt wurde" )]
    public int AcknowledgeMode => ( m_Alarm == null ) ? (int)AcknowledgeModes.AckReset : (int)m_Alarm.AcknowledgeMode;

    //--
    #endregion
    //--
  }
}
