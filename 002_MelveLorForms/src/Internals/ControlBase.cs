using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using MelveLor.Project;
using MelveLor.Services;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Gemeinsame Eigenschaften von MelveLor Alarm-, Plattform- und Prozess-Controls
  /// </summary>
	public abstract class ControlBase : Control, ISupportInitialize, IEventAgentProvider, IVariableContainer
	{
    #region Class - event

    /// <summary>
    /// Wird bei einem Phasenwechsel ausgelöst.
    /// </summary>
    [ Description( "Meldet den Phasenwechsel des applikationsweit synchronisierten Blinkens" ) ]
    [ Category( "MelveLor" ) ]
    public event BlinkHandler DoBlink;

    
    /// <summary>
    /// tritt auf, wenn sich die Benutzerinformationen ändern
    /// </summary>
    [ Category( "MelveLor" ) ]
    [ Description( "Wird ausgelöst, wenn sich durch das An-/Abmelden eines Benutzers eine Änderung der Darstellung ergibt" ) ]
    public event MelveLor.UserManagement.AuthorizationChangedHandler AuthorizationChanged;

    #endregion

    #region Member
    /// <summary>
    /// The control starts in the loading state; it stays there until EndInit, and BeginInit sets it
    /// again.
    /// </summary>
    protected bool m_bLoading=true;

    protected bool m_bInitialized=false;

    protected bool m_bLButtonDown=false;

    protected bool m_bUseBlinkColor=false;

    /// <summary>
    /// The blink and authorization objects belong to the control and are disposed in Dispose.
    /// </summary>
    protected BlinkService m_Blink=new BlinkService();

    protected MelveLor.UserManagement.AuthorizationObject m_Authorization=
      new MelveLor.UserManagement.AuthorizationObject();

    protected EventAgentCollection _eventAgents=new EventAgentCollection();

    private PropertyBindingCollection _propertyBindings=new PropertyBindingCollection();

    private InternalFont _InternalFont=new InternalFont();
    #endregion

    #region Konstruktion / Destruktion

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="ControlBase" />-Klasse.
    /// </summary>
    public ControlBase()
		{
      _InternalFont.FontChanged+=new EventHandler(_InternalFont_FontChanged);
		}

    /// <summary>
    /// Gibt die vom Control verwendeten Resourcen frei
    /// </summary>
    /// <param name="disposing">wenn true, werden auch die von diesem Control
    /// enthaltenen Resourcen frei gegeben, sonst werden nur die von dieser 
    /// Klasse beanspruchten Resourcen frei gegeben</param>
    protected override void Dispose(bool disposing)
    {
      // Handlers are removed and the services disposed first; event agents are detached only at
      // run time, since they are attached only then.
      _InternalFont.FontChanged-=new EventHandler(_InternalFont_FontChanged);
      DetachBlink();
      DetachAuthorization();

      if (!DesignMode)
      {
        _eventAgents.DetachEvents();
      }
      _eventAgents.Dispose();
      _propertyBindings.Dispose();
      
      base.Dispose(disposing);
    }
    #endregion

    #region Initialisierung
    /// <summary>
    /// Virtuelle Funktion. Wird zu Beginn der Initialisierung aufgerufen.
    /// Trennt die Items und zur Laufzeit die Ereignisverknüpfungen und Eigenschaftenbindungen.
    /// </summary>
    protected virtual void OnBeginInit()
    {
      // Items and, at run time, events and bindings are detached first, so that EndInit can attach
      // them again without duplicates.
      DetachItems();

      if ( ProjectInfo.IsInRunMode )
      {
        _eventAgents.DetachEvents();
        _propertyBindings.UnInitialize( this );
      }
    }

    /// <summary>
    /// Virtuelle Funktion. Wird am Ende der Initialisierung aufgerufen,
    /// also nachdem alle Daten initialisiert worden sind.
    /// </summary>
    protected virtual void OnEndInit()
    {
      // The loading state ends before the services are attached, so that handlers that run during
      // attachment do not see the control as still loading.
      m_bLoading=false;
      AttachBlink();
      AttachAuthorization();

      // Rights are applied only at run time and only if a right is set, so the designer always
      // shows the control enabled and visible.
      if ( ProjectInfo.IsInRunMode && 
  			( Authorization.Right != null ) && 
		  	( Authorization.Right.Length > 0 ) )
      {
        switch ( Authorization.Mode )
        {
          // In Disabled mode the control is enabled only if both the configured Enabled value and
          // the current authorization are true; Invisible mode combines Visible and the
          // authorization in the same way.
          case MelveLor.UserManagement.AuthorizationModes.Disabled:
            OnAuthorizationChangedEnabled( 
              Authorization.Enabled && Authorization.IsAuthorized );
            break;
          case MelveLor.UserManagement.AuthorizationModes.Invisible :
            OnAuthorizationChangedVisible( 
              Authorization.Visible && Authorization.IsAuthorized );
            break;
        }
      }

      if ( ProjectInfo.IsInRunMode )
      {
        // Event agents and bindings are attached last, after the authorization state has been
        // applied.
        _eventAgents.AttachEvents( this );
        _propertyBindings.Initialize( this );
      }
    }

    /// <summary>
    /// Signalisiert den Beginn der Initialisierung. 
    /// </summary>
    public void BeginInit()
    {
      m_bInitialized=false;
      this.m_bLoading=true;
      OnBeginInit();
    }

    /// <summary>
    /// Signalisiert das Ende der Initialisierung. 
    /// </summary>
    public void EndInit()
    {
      OnEndInit();
      // Initialized becomes true only after OnEndInit has finished, so overrides still see false
      // while they run.
      m_bInitialized=true;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gibt zurück, ob das Projekt im Designmodus ist
    /// </summary>
    [ Description( "Gibt zurück, ob das Projekt im Designmodus ist" ) ]
    [ Browsable( false ) ]
    public bool ProjectDesignMode
    {
      get{  return ProjectInfo.IsInDesignMode;  }
    }

    #endregion

    #region Messageverarbeitung

    /// <summary>
    /// Wertet die von Windows empfangenen Botschaften aus
    /// </summary>
    /// <param name="m">WIN-Messageobjekt</param>
    protected override void WndProc(ref Message m)
    {
      // While the left button is held down, right and middle button releases are dropped so that
      // they do not trigger context actions during a left click.
      if ( m.Msg == 0x0205 || m.Msg == 0x0208) // WM_RBUTTONUP, WM_MBUTTONUP
      {
        if ( m_bLButtonDown )
          return;
      }
      base.WndProc (ref m);
    }

    #endregion

    #region Mausverarbeitung

    /// <summary>
    /// Überschreibung der virtuellen Funktion behandelt das Mausdown-Ereignis
    /// </summary>
    /// <param name="e">Argumente zum Mausereignis</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if ( e.Button == MouseButtons.Left )
        m_bLButtonDown=true;
      // The pressed state is recorded before the base handler runs, so MouseDown listeners already
      // see it.
      base.OnMouseDown (e);
    }

    /// <summary>
    /// Überschreibung der virtuellen Funktion behandelt das Mausup-Ereignis
    /// </summary>
    /// <param name="e">Argumente zum Mausereignis</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if ( e.Button == MouseButtons.Left )
        m_bLButtonDown=false;
      base.OnMouseUp (e);
    }

    /// <summary>
    /// Überschreibung der virtuellen Funktion behandelt das Click-Ereignis
    /// </summary>
    /// <param name="e">Argumente zum Clickereignis</param>
    protected override void OnClick(EventArgs e)
    {
      // Clicks are passed on only while the left button is down, so clicks caused by other means
      // are suppressed; FireClick raises the event directly.
      if ( m_bLButtonDown )
        base.OnClick (e);
    }

    /// <summary>
    /// Löst das Clickereignis aus
    /// </summary>
    protected void FireClick()
    {
      base.OnClick( EventArgs.Empty );
    }
    #endregion

    #region Properties

    //
    // Öffentliche Properties
    //

    #region at runtime

    #region MelveLor

    /// <summary>
    /// Bindet Eigenschaftenwerte an Laufzeitdaten
    /// </summary>
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
    [ Description( "Bindet Eigenschaftenwerte an Laufzeitdaten" ) ]
    [ Category( "MelveLor" ) ]
    public PropertyBindingCollection PropertyBindings
    {
      get{  return _propertyBindings;  }
    }

    /// <summary>
    /// Bindings are written to designer code only if there is at least one.
    /// </summary>
    private bool ShouldSerializePropertyBindings()
    {
      if ( _propertyBindings.Count==0 )
        return false;
      return true;
    }

    /// <summary>
    /// Verknüpft Steuerelementeereignisse mit Funktionen
    /// </summary>
    [ Category( "MelveLor" ) ]
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
    [ Description( "Verknüpft Steuerelementeereignisse mit Funktionen" ) ]
    public EventAgentCollection Events
    {
      get{  return _eventAgents;  }
      set{  _eventAgents=value;  }
    }

    #endregion

    #region Blink

    /// <summary>Legt das Verhalten des Steuerelementes bezüglich des applikationsweit abgestimmten Blinken fest</summary>
    [ Category( "MelveLor" ) ]
    [ Description( "Legt das Verhalten des Steuerelementes bezüglich des applikationsweit synchronisierten Blinken fest" ) ]
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
    public BlinkService Blink
    {
      get{  return m_Blink;  }
    }

    private bool ShouldSerializeBlink()
    {
      // The blink settings are written only if any of them differs from those of a newly created
      // BlinkService.
      BlinkService blinkService = new BlinkService();
      if ( (blinkService.BlinkColor       == m_Blink.BlinkColor) &&
           (blinkService.BlinkCycle       == m_Blink.BlinkCycle) &&
           (blinkService.Enabled          == m_Blink.Enabled) &&
           (blinkService.FinalBlinkState  == m_Blink.FinalBlinkState) &&
           (blinkService.MainBlinkCycle   == m_Blink.MainBlinkCycle) &&
           (blinkService.Mode             == m_Blink.Mode)
         )
        return false;
      return true;
    }
    #endregion

    #region Benutzerverwaltung

    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
    [ Category( "MelveLor" ) ]
    [ Description( "Legt das Verhalten des Steuerelementes bezüglich der Anbindung an die Benutzerverwaltung fest" ) ]
    public MelveLor.UserManagement.AuthorizationObject Authorization
    {
      get{  return m_Authorization;  }
    }

    private bool ShouldSerializeAuthorization()
    {
      // The authorization settings are compared with a new default object, in the same way as the
      // blink settings.
      MelveLor.UserManagement.AuthorizationObject authorization=new MelveLor.UserManagement.AuthorizationObject();
      if ((authorization.Enabled==m_Authorization.Enabled)      &&
          (authorization.Mode   ==m_Authorization.Mode)         &&
          (authorization.Right  ==m_Authorization.Right)        &&
          (authorization.Visible==m_Authorization.Visible))
        return false;
      return true;
    }
    #endregion

    #endregion

    internal bool RunMode
    {
      get{  return !this.DesignMode;  }
    }

    #endregion

    #region Blink

    //
    // Blink
    //

    /// <summary>Verknüpft den Blinkdienst mit dem Steuerelement</summary>
    protected bool AttachBlink() 
    {
      if ( m_Blink == null ) 
        return false;

      if ( !DesignMode ) 
      {
        // The handler is removed before it is added, so repeated EndInit calls do not attach it
        // more than once.
        m_Blink.DoBlink-=new BlinkHandler(OnDoBlink);
        m_Blink.DoBlink+=new BlinkHandler(OnDoBlink);
      }

      return true;
    }

    /// <summary>Trennt die Verknüpfung des Blinkdienst vom Steuerelement.</summary>
    protected void DetachBlink() 
    {
      if ( m_Blink == null ) 
        return;

      // Detaching disposes the BlinkService itself, so it cannot be attached again afterwards.
      m_Blink.Dispose();
    }
    #endregion

    #region Autorisierung

    /// <summary>
    /// Verknüpft das Authorize-Objekt mit dem Control
    /// </summary>
    protected bool AttachAuthorization()
    {
      if (m_Authorization==null)
        return false;

      // Authorization events are used only at run time; the handlers are removed before they are
      // added so that none are registered twice.
      if ( ProjectInfo.IsInRunMode)
      {
        m_Authorization.AuthorizationChanged-=new MelveLor.UserManagement.AuthorizationChangedHandler(OnAuthorizationChanged);
        m_Authorization.ChangeEnabled-=new MelveLor.UserManagement.ChangeEnabledHandler(OnChangeEnabled);
        m_Authorization.ChangeVisible-=new MelveLor.UserManagement.ChangeVisibleHandler(OnChangeVisible);
        
        m_Authorization.AuthorizationChanged+=new MelveLor.UserManagement.AuthorizationChangedHandler(OnAuthorizationChanged);
        m_Authorization.ChangeEnabled+=new MelveLor.UserManagement.ChangeEnabledHandler(OnChangeEnabled);
        m_Authorization.ChangeVisible+=new MelveLor.UserManagement.ChangeVisibleHandler(OnChangeVisible);
      }
      return true;
    }

    /// <summary>
    /// Trennt das Authorize-Objekt vom Control
    /// </summary>
    protected void DetachAuthorization()
    {
      if (m_Authorization==null)
        return;
      if ( ProjectInfo.IsInRunMode)
      {
        m_Authorization.AuthorizationChanged-=new MelveLor.UserManagement.AuthorizationChangedHandler(OnAuthorizationChanged);
        m_Authorization.ChangeEnabled-=new MelveLor.UserManagement.ChangeEnabledHandler(OnChangeEnabled);
        m_Authorization.ChangeVisible-=new MelveLor.UserManagement.ChangeVisibleHandler(OnChangeVisible);
      }
      // The authorization object is disposed in design mode as well, where no handlers were
      // attached.
      m_Authorization.Dispose();
    }

    #endregion

    #region Eventhandler

    /// <summary>
    /// Behandelt die empfangenen Blinkereignisse
    /// </summary>
    /// <param name="sender">Die auslösende Instanz</param>
    /// <param name="e">Die Argumente mit dem evtl. zugeordneten Objekt</param>
    protected virtual void OnDoBlink(object sender,BlinkEventArgs e)
    {
      try
      {
        // Blinking changes visibility only if the authorization mode does not control visibility
        // itself, so that blinking cannot show a hidden control.
        if (m_Blink.Mode == BlinkMode.Visible
          && Authorization.Mode != MelveLor.UserManagement.AuthorizationModes.Invisible)
          Visible=e.BlinkState;
        if ( m_Blink.Mode == BlinkMode.BlinkColor ) 
        {
          // The blink colour is drawn only while the blink state is true; Invalidate causes a
          // repaint in the new phase.
          m_bUseBlinkColor=e.BlinkState;
          Invalidate();
        }
        else
          m_bUseBlinkColor=false;

        if ( DoBlink != null )
          DoBlink( this,e );
      }
      catch(ObjectDisposedException)
      {
      }
    }

    private void OnChangeEnabled(object sender, MelveLor.UserManagement.AuthorizationEventArgs e)
    {
      OnAuthorizationChangedEnabled(e.IsAuthorized);
    }

    private void OnChangeVisible(object sender, MelveLor.UserManagement.AuthorizationEventArgs e)
    {
      OnAuthorizationChangedVisible(e.IsAuthorized);
    }

    /// <summary>
    /// Virtuelle Funktion. Wird bei einem Autorisierungs-
    /// ereignis mit dem Parameter Enable zugerufen.
    /// </summary>
    /// <param name="enabled">true, wenn das Control freigegeben werden soll, 
    /// sonst false</param>
    protected virtual void OnAuthorizationChangedEnabled(bool enabled)
    {
      this.Enabled=enabled;
    }

    /// <summary>
    /// Virtuelle Funktion. Wird bei einem Autorisierungs-
    /// ereignis mit dem Parameter Visible zugerufen.
    /// </summary>
    /// <param name="visible">true, wenn das Control sichtbar gemacht werden soll,
    /// sonst false</param>
    protected virtual void OnAuthorizationChangedVisible(bool visible)
    {
      this.Visible=visible;
    }

    /// <summary>
    /// Behandelt das Autorisierungsereignis
    /// </summary>
    /// <param name="sender">Die auslösende Instanz</param>
    /// <param name="e">Die zugehörigen Argumente dazu</param>
    protected virtual void OnAuthorizationChanged(object sender,MelveLor.UserManagement.AuthorizationEventArgs e)
    {
      if ( AuthorizationChanged != null )
        AuthorizationChanged( this,e );
    }

    #endregion

    #region IEventAgentProvider Members

    /// <summary>
    /// Gibt die vom Steuerelement unterstützten EventAgent-Typen zurück
    /// </summary>
    /// <returns>System.Type[]</returns>
    public virtual System.Type[] GetSupportedEventAgents()
    {
      return new Type[]{  typeof( ControlEventAgent )  };
    }

    /// <summary>
    /// Gibt den Namen des Standardereignisses zurück
    /// </summary>
    /// <returns>string</returns>
    public virtual string GetDefaultEvent()
    {
      return "Click";
    }
    #endregion

    #region ScaleControl

    /// <summary>
    /// Skaliert das Steuerelement, seine Schrift und die Schriften der untergeordneten Steuerelemente
    /// </summary>
    /// <param name="factor">Der Skalierungsfaktor</param>
    /// <param name="specified">Die zu skalierenden Grenzen</param>
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      base.ScaleControl (factor, specified);
      // After the base scaling, the control's font and the own fonts of its direct child controls
      // are scaled by the horizontal factor; children that inherit this control's font follow it,
      // and deeper child controls are not scaled here.
      this.Font=ScaleFont(this.Font,factor.Width);
      foreach (Control ctrl in Controls)
      {
        if ( !ReferenceEquals( ctrl.Font, this.Font ) )
          ctrl.Font=ScaleFont(ctrl.Font,factor.Width);
      }
    }

    private System.Drawing.Font ScaleFont( System.Drawing.Font font, float ratio )
    {
      // A font of size 1 or smaller is not reduced any further; this test uses the control's own
      // font even when a child's font is being scaled.
      if(this.Font.Size <= 1 && ratio < 1)
        return font;

      float size=font.Size * ratio;
      // The smallest size is 1. Example: size 8 with a ratio of 0.1 would give 0.8, which is
      // raised to 1.
      if(size <= 1)
        size=1f;

      System.Drawing.Font retval=new System.Drawing.Font(font.FontFamily, size, 
        font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
      return retval == null ? font : retval;
    }
    #endregion
    #region Properties

    [ Browsable( false ) ]
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    [ Description( "Unterstützt die MelveLor Infrastruktur" ) ]
    public InternalFont InternalFont
    {
      get
      {
        // Each read creates a new InternalFont from the current Font and moves the change handler
        // to it, so a change to the returned object updates this control's Font.
        _InternalFont.FontChanged-=new EventHandler(_InternalFont_FontChanged);
        _InternalFont=new InternalFont(Font);
        _InternalFont.FontChanged+=new EventHandler(_InternalFont_FontChanged);
        return _InternalFont;
      }
      set
      {
        // The handler is moved from the old object to the new one, so only the current object can
        // change the font.
        _InternalFont.FontChanged-=new EventHandler(_InternalFont_FontChanged);
        _InternalFont=value;
        Font=_InternalFont.GetFont();
        _InternalFont.FontChanged+=new EventHandler(_InternalFont_FontChanged);
      }
    }

    private void _InternalFont_FontChanged(object sender,EventArgs e)
    {
      Font=_InternalFont.GetFont();
    }

    /// <summary>
    /// Ruft die Hintergrundfarbe für das Steuerelement ab oder legt diese fest
    /// </summary>
    [ Editor( "MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",typeof( System.Drawing.Design.UITypeEditor ) ) ]
    [Description("Ruft die Hintergrundfarbe für das Steuerelement ab oder legt diese fest")]
    public override System.Drawing.Color BackColor 
    {
      get{  return base.BackColor;  }
      set{  base.BackColor=value;   }
    }

    /// <summary>
    /// Ruft die Vordergrundfarbe des Steuerelements ab oder legt diese fest
    /// </summary>
    [ Editor( "MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",typeof( System.Drawing.Design.UITypeEditor ) ) ]
    [Description("Ruft die Vordergrundfarbe des Steuerelements ab oder legt diese fest")]
    public override System.Drawing.Color ForeColor 
    {
      get{  return base.ForeColor;  }
      set{  base.ForeColor=value;   }
    }
    #endregion

    #region Item

    /// <summary>
    /// Virtuelle Funktion. Wird bei der Inbetriebnahme aufgerufen.
    /// </summary>
    public virtual void AttachItems()
    {
      _propertyBindings.AttachItems();
    }

    /// <summary>
    /// Virtuelle Funktion. Wird beim Beenden der Anzeige aufgerufen.
    /// </summary>
    public virtual void DetachItems()
    {
      _propertyBindings.DetachItems();
    }
    #endregion
  }
}
