/*
 * Holds three speed stages, each with a delay and a change interval, as plain integers with preset
 * defaults. The values are stored as given, with no range check, so zero or negative values pass
 * through unchanged.
 */
using System.ComponentModel;

namespace MelveLor.Forms
{
  /// <summary>
  /// ExpandableObjectConverter lets a property grid unfold this object into its six properties
  /// under the owning property.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [Description("")]
  public class TimeSettings
  {
    /// <summary>
    /// Defaults: stage 1 uses delay 1000 with interval 500; stages 2 and 3 share delay 3000 while
    /// the interval drops from 250 to 100.
    /// </summary>
    private int m_Delay1 = 1000;
    private int m_Delay2 = 3000;
    private int m_Delay3 = 3000;
    private int m_Interval1 = 500;
    private int m_Interval2 = 250;
    private int m_Interval3 = 100;

    /// <summary>
    /// The field initializers already set every default, so the constructor has nothing to add.
    /// </summary>
    public TimeSettings()
    {
    }

    #region Public Properties

    [Description("Legt die Verzögerung für die erste Geschwindigkeitsstufe fest")]
    public int Delay1
    {
      get
      {
        return m_Delay1;
      }
      set
      {
        m_Delay1 = value;
      }
    }

    [Description("Legt die Verzögerung für die zweite Geschwindigkeitsstufe fest\n")]
    public int Delay2
    {
      get
      {
        return m_Delay2;
      }
      set
      {
        m_Delay2 = value;
      }
    }

    [Description("Legt die Verzögerung für die dritte Geschwindigkeitsstufe fest\n")]
    public int Delay3
    {
      get
      {
        return m_Delay3;
      }
      set
      {
        m_Delay3 = value;
      }
    }

    [Description("Legt das Änderungsinterval der ersten Geschwindigkeitsstufe fest")]
    public int Interval1
    {
      get
      {
        return m_Interval1;
      }
      set
      {
        m_Interval1 = value;
      }
    }

    [Description("Legt das Änderungsinterval der zweiten Geschwindigkeitsstufe fest")]
    public int Interval2
    {
      get
      {
        return m_Interval2;
      }
      set
      {
        m_Interval2 = value;
      }
    }

    [Description("Legt das Änderungsinterval der dritten Geschwindigkeitsstufe fest")]
    public int Interval3
    {
      get
      {
        return m_Interval3;
      }
      set
      {
        m_Interval3 = value;
      }
    }

    #endregion
  }
}
