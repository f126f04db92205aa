/*
 * Provides a wait-indicator component whose first constructed instance becomes a process-wide
 * singleton driven by static methods. Show creates the indicator form on first use, either the
 * built-in SandglassForm or a project form named by FormName, then places it with CalcPosition and
 * pumps pending messages so it paints at once. Close only hides the form, so later Show calls
 * reuse it until the component is disposed. Instance properties set on that first component decide
 * what the static calls do. BeginInit and EndInit bracket designer initialization through the
 * Loading flag.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
namespace MelveLor.Forms
{
  /// <summary>
  /// Summary description for Sandglass.
  /// </summary>
  [Description("")]
  public class Sandglass : Component,System.ComponentModel.ISupportInitialize 
	{
    /// <summary>
    /// The constructor that runs first sets this; instances created later do not replace it, and
    /// all static members read it.
    /// </summary>
    private static Sandglass _instance;
    internal static Sandglass Instance{get{return _instance;}}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    /// <summary>
    /// When false, Show does nothing and UseSandglass reports false.
    /// </summary>
    private bool _enabled = true;

    /// <summary>
    /// Created on the first Show and kept until Dispose; Close only hides it.
    /// </summary>
    private Form _sandGlassForm;
    private string _sandglassName = "";
    private bool m_bLoading;
    private Point _sandglassLocation=new Point(0,0);
    private SandglassShowBehavior _showBehavior;
    private SandglassPosition _sandglassPosition;
      

    #region New & Disposing
    /// <summary>
    /// Adding itself to the container ties this component's disposal, and with it the form's, to
    /// the owning container.
    /// </summary>
    public Sandglass(System.ComponentModel.IContainer container)
    {
      container.Add(this);
      if (_instance == null)
      {
        _instance = this;
      }

    }
    public Sandglass()
    {
      if (_instance == null)
      {
        _instance = this;
      }
    }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The form is disposed whatever the value of disposing.
      if (_sandGlassForm != null)
      {
        _sandGlassForm.Dispose();
        _sandGlassForm = null;
      }
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion
    #region ISupportInitialize Members
    public void BeginInit()
    {
      this.m_bLoading = true;
    }

    public void EndInit()
    {
     this.m_bLoading=false;
    }
    internal bool Loading{get{return this.m_bLoading;}}
    #endregion

    #region public static features
    public static void Show()
    {
      if (_instance != null && _instance._enabled)
      {
        if (_instance._sandGlassForm == null)
        {
          // An empty FormName selects the built-in form; otherwise ProjectForms.Load supplies it,
          // and if that yields null nothing is shown.
          if (string.IsNullOrEmpty(_instance._sandglassName))
          {
            _instance._sandGlassForm = new SandglassForm();

          }
          else
          {
            _instance._sandGlassForm = ProjectForms.Load(_instance._sandglassName);
          }
        }
        if (_instance._sandGlassForm != null)
        {
          // The position is set before Show on every call, so changes to the position settings
          // apply the next time the indicator appears.
          _instance._sandGlassForm.Location = CalcPosition();
          _instance._sandGlassForm.Show();
          // DoEvents processes pending messages so the form paints before control returns to the
          // caller.
          Application.DoEvents();
        }
      }
    }
    /// <summary>
    /// Centring uses the primary screen: a 1920×1080 screen and a 300×100 form give (810, 490).
    /// Manual returns SandglassLocation. Both named cases set StartPosition to Manual, while the
    /// default branch centres without touching it.
    /// </summary>
    private static Point CalcPosition()
    {
      switch (_instance.SandglassPosition)
      {
        case SandglassPosition.CenterScreen:
          _instance._sandGlassForm.StartPosition = FormStartPosition.Manual;
          return new Point((Screen.PrimaryScreen.Bounds.Width - _instance._sandGlassForm.Size.Width) / 2,
                     (Screen.PrimaryScreen.Bounds.Height - _instance._sandGlassForm.Size.Height) / 2);

        case SandglassPosition.Manual:
          _instance._sandGlassForm.StartPosition = FormStartPosition.Manual;
          return _instance.SandglassLocation;
        default:    // center screen
          return new Point((Screen.PrimaryScreen.Bounds.Width - _instance._sandGlassForm.Size.Width) / 2,
                    (Screen.PrimaryScreen.Bounds.Height - _instance._sandGlassForm.Size.Height) / 2);
      }
    }
    /// <summary>
    /// Hides rather than disposes, so the next Show reuses the same form and recomputes its
    /// position.
    /// </summary>
    public static void Close()
    {
      if (_instance != null && _instance._sandGlassForm != null)
      {
        _instance._sandGlassForm.Hide();
      }
    }

    #endregion
    #region Public static properties
    [Category("Behavior"),Description("Legt fest, ob die Anzeige beim Formularwechsel aktiv ist"),DefaultValue(true)]
    public bool Enabled
    {
      get{return _enabled;}
      set{_enabled=value;}
    }
    /// <summary>
    /// Reflects the singleton's Enabled, not that of the instance it is read through.
    /// </summary>
    [Category("Behavior"),DefaultValue(true),Description("Unterstützt die MelveLor Infrastruktur")]
    public static bool UseSandglass
    {
      get{return _instance!=null && _instance._enabled;}
    }
    [Category("Behavior"),Description("Gibt den Namen eines Formulars an, das statt der vorgegebenen Anzeige dargestellt wird"),DefaultValue("")]
    public string FormName
    {
      get{return this._sandglassName;}
      set{_sandglassName = value;}
    }
    [Category("Appearance"),Description("Gibt die Position der Anzeige an, wenn SandglassPosition auf 'Manual' eingestellt ist"), DefaultValue("")]
    public Point SandglassLocation
    {
      get{return _sandglassLocation;}
      set{_sandglassLocation = value;}
    }
    [Category("Appearance"), Description("Legt fest, wann die Warteanzeige erscheinen soll"), DefaultValue(SandglassShowBehavior.Always)]
    public SandglassShowBehavior ShowBehavior
    {
      get { return _showBehavior; }
      set { _showBehavior = value; }
    }
    [Category("Appearance"), Description("Gibt an, ob die Anzeige in der Mitte des Bildschirmes oder an den angegebenen Bildschirmkoordinaten angezeigt werden soll"), DefaultValue(SandglassPosition.CenterScreen)]
    public SandglassPosition SandglassPosition
    {
      get { return _sandglassPosition; }
      set { _sandglassPosition = value; }
    }
    [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static bool IsAvailable
    {
      // True once any Sandglass has been constructed.
      get { return !(_instance == null); }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static bool IsVisible
    {
      // True only after a Show has created the form and while that form is visible.
      get { return _instance != null && _instance._sandGlassForm != null && _instance._sandGlassForm.Visible; }
    }
    #endregion
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

  }

}
