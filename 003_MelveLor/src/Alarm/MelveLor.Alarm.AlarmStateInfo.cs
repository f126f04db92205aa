namespace MelveLor.Alarm
{
  using System.Drawing;
  using MelveLor.Internals;
  using MelveLor.Internals.Alarm;
  using MelveLor.Internals.LanguageSwitching;

  /// <summary>
  /// Class for alarm configuration for different alarm states
  /// </summary>
  [System.ComponentModel.Description("Konfigurationsobjekt für Eigenschaften einer Meldung abhängig vom Meldezustand eines Meldungsobjektes")]
  public class AlarmStateInfo : IAlarmStateInfo
  {

    //--
    #region constructor
    //--
    /// <summary>
    /// Constructor that stores all relevant informations
    /// </summary>
    /// <param name="stateImage">Image to use</param>
    /// <param name="stateText">Text to use</param>
    /// <param name="locStateText">Localizable text to use</param>
    /// <param name="foreColor">Foreground color</param>
    /// <param name="backColor">Background color</param>
    /// <param name="bIsPrint">True if state is printed</param>
    /// <param name="bIsLogging">True if state is logged in sql</param>
    internal AlarmStateInfo( Image stateImage, string stateText, string locStateText, Color foreColor, Color backColor, bool bIsPrint, bool bIsLogging )
    {
      // The values are fixed at construction; this object offers no setters, so it is read-only.
      m_img = stateImage;
      m_strState = stateText;
      m_strLocalizableState = locStateText;
      m_clrFore = foreColor;
      m_clrBack = backColor;
      m_bIsPrinting = bIsPrint;
      m_bIsLogging = bIsLogging;
    }
    //--
    #endregion
    //--

    //--
    #region public properties
    //--
    /// <summary>
    /// Image
    /// </summary>
    public Image Image => m_img;

    /// <summary>
    /// Text
    /// </summary>
    public string Text => m_strState;

    /// <summary>
    /// Localizable text
    /// </summary>
    public string LocalizableText => m_strLocalizableState;

    /// <summary>
    /// Foreground color
    /// </summary>
    public Color ForeColor => m_clrFore;

    /// <summary>
    /// Background color
    /// </summary>
    public Color BackColor => m_clrBack;

    /// <summary>
    /// Flag for state printing
    /// </summary>
    public bool IsPrinting => m_bIsPrinting ;

    /// <summary>
    /// Flag for state logging
    /// </summary>
    public bool IsLogging => m_bIsLogging ;
    //--
    #endregion
    //--

    /// <summary>
    /// Image
    /// </summary>
    private Image m_img;
    private string m_strState;
    private string m_strLocalizableState;
    private Color m_clrFore;
    private Color m_clrBack;
    private bool m_bIsPrinting;
    private bool m_bIsLogging;
  }
}
