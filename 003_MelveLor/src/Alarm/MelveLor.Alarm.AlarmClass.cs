namespace MelveLor.Alarm
{
  using MelveLor.Internals;
  using MelveLor.Internals.Alarm;
  using MelveLor.Internals.LanguageSwitching;

  /// <summary>
  /// Class for alarm class configuration
  /// </summary>
  [System.ComponentModel.Description( "Konfigurationsobjekt für Meldungsklassen" )]
  public class AlarmClass : IAlarmClass
  {

    /// <summary>
    /// Internal class object
    /// </summary>
    private CAlarmClassDefinition m_Class;

    /// <summary>
    /// Internal constructor to share definition
    /// </summary>
    /// <param name="Class">Instance of an alarm class definition</param>
    internal AlarmClass( CAlarmClassDefinition Class )
    {
      // Every member dereferences this object, so it must not be null.
      m_Class = Class;
    }

    /// <summary>
    /// Returns class name
    /// </summary>
    /// <returns>Class name</returns>
    public override string ToString()
    {
      return m_Class.Name;
    }

    /// <summary>
    /// Alarm class name
    /// </summary>
    public string Name { get => m_Class.Name;
      // Setting the name is silently ignored.
      set
      { }
    }

    /// <summary>
    /// Text
    /// </summary>
    public string Text => ( m_Class.Text != null ) ? m_Class.Text.Replace( "\\n", "\n" ) : "";

    /// <summary>
    /// Localizable text
    /// </summary>
    public string LocalizableText => m_Class.TextID;

    /// <summary>
    /// Returns instance of internal alarm class definition
    /// </summary>
    internal CAlarmClassDefinition InternalClassDef => m_Class;

    /// <summary>
    /// Retrieves stete information for the given alarm state
    /// </summary>
    /// <param name="State">Alarm state to retrieve</param>
    /// <returns>Alarm state information object</returns>
    public AlarmStateInfo GetStateInfo( AlarmStates State )
    {
      // The lookup is handed to the internal class definition.
      return m_Class.GetStateInfo( State );
    }
  }
}
