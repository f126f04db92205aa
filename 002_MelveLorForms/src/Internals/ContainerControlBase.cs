/*
 * Provides the shared base for container controls: its BeginInit/EndInit cycle hooks the blink
 * service, the authorization object, event agents and property bindings, and BeginInit and Dispose
 * undo these hooks. Event agents and bindings are attached only when the project runs, not in
 * design mode. Mouse handling raises Click only after a left-button press on the control and drops
 * right- and middle-button releases while the left button is held. Variable attach and detach
 * calls go first to the control's own bindings and then to each direct child that is itself a
 * variable container.
 */
namespace MelveLor.Forms.Internals
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Runtime.CompilerServices;
  using MelveLor.Services;

  public abstract class ContainerControlBase : System.Windows.Forms.ContainerControl, System.ComponentModel.ISupportInitialize, MelveLor.Forms.IEventAgentProvider, MelveLor.Forms.IVariableContainer
  {
    [Category("MelveLor")]
	[Description("Meldet den Phasenwechsel des applikationsweit synchronisierten Blinkens")]
	public event BlinkHandler DoBlink;

    /// <summary>
    /// False from BeginInit until EndInit has finished, so derived OnEndInit overrides still see it
    /// as false.
    /// </summary>
    protected bool m_bInitialized = false;
    /// <summary>
    /// True from construction or BeginInit until OnEndInit starts; derived setters use it to put
    /// off work until loading ends.
    /// </summary>
    protected bool m_bLoading = true;
    /// <summary>
    /// Set while the left button is pressed on this control; WndProc and OnClick read it.
    /// </summary>
    protected bool m_bLButtonDown;
    /// <summary>
    /// Set during the on phase of color blinking so that derived paint code can switch to the blink
    /// color.
    /// </summary>
    protected bool m_bUseBlinkColor = false;

    protected MelveLor.Services.BlinkService m_Blink = new BlinkService();

	#region Blink
	/// <summary>
	/// Subscribes OnDoBlink outside design mode, removing it first so repeated EndInit calls never
	/// add a second handler; returns false only when there is no blink service.
	/// </summary>
	protected bool AttachBlink()
	{
		if (m_Blink == null)
			return false;

		if(!DesignMode)
		{
			m_Blink.DoBlink -= new BlinkHandler(this.OnDoBlink);
			m_Blink.DoBlink += new BlinkHandler(this.OnDoBlink);
		}
		return true;
	}

	/// <summary>
	/// Unsubscribes and then disposes the blink service; the disposal also happens in design mode.
	/// </summary>
	protected void DetachBlink()
	{
		if (m_Blink == null)
			return;

		if(!DesignMode)
		{
			m_Blink.DoBlink -= new BlinkHandler(this.OnDoBlink);
		}
		m_Blink.Dispose();
	}
	#endregion

    [Category("MelveLor")]
    [Description("Wird ausgelöst, wenn sich durch das An-/Abmelden eines Benutzers eine Änderung der Darstellung ergibt")]
    public event MelveLor.UserManagement.AuthorizationChangedHandler AuthorizationChanged;

    protected MelveLor.UserManagement.AuthorizationObject m_Authorization = new MelveLor.UserManagement.AuthorizationObject();

    protected EventAgentCollection _eventAgents = new EventAgentCollection();
    private PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();
    private InternalFont _internalFont = new InternalFont();

    public ContainerControlBase()
    {
        ForeColor = SystemColors.ControlText; // See KB Article "PRB: Controls Have DefaultBackColor and DefaultForeColor properties, not BackColor and ForeColor properties" Q319305
        // Each change of the internal font is copied into Font.
        _internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
    }

    private void _internalFont_FontChanged(object sender, EventArgs e)
    {
        this.Font = _internalFont.GetFont();
    }

    /// <summary>
    /// Hooks are removed before the owned objects are disposed, and event agents are detached only
    /// in run mode, matching where OnEndInit attached them.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);

        DetachBlink();
        DetachAuthorization();

        if (Project.ProjectInfo.IsInRunMode)
            _eventAgents.DetachEvents();
        _eventAgents.Dispose();
        _propertyBindings.Dispose();
        base.Dispose(disposing);
    }

#region ISupportInitialize
    /// <summary>
    /// In run mode, removes the event agent hooks and the bindings; OnEndInit puts them back once
    /// the properties have been loaded.
    /// </summary>
    protected virtual void OnBeginInit()
    {
				if (Project.ProjectInfo.IsInRunMode)
				{
					_eventAgents.DetachEvents();
					_propertyBindings.UnInitialize(this);
				}
    }

    /// <summary>
    /// Ends loading and hooks blink and authorization; in run mode it then applies the initial
    /// authorization state and attaches agents and bindings.
    /// </summary>
    protected virtual void OnEndInit()
    {
        m_bLoading = false;
				AttachBlink();
				AttachAuthorization();

        if (Project.ProjectInfo.IsInRunMode)
        {
            // Applies only when a right is set. In Disabled mode, Enabled becomes
            // Authorization.Enabled && IsAuthorized, and in Invisible mode, Visible becomes
            // Authorization.Visible && IsAuthorized. For example, Disabled mode with Enabled true
            // and an unauthorized user disables the control.
            if (Authorization.Right != null && Authorization.Right.Length > 0)
            {
                switch (Authorization.Mode)
                {
                    case MelveLor.UserManagement.AuthorizationModes.Disabled:
                        OnAuthorizationChangedEnabled(Authorization.Enabled && Authorization.IsAuthorized);
                        break;
                    case MelveLor.UserManagement.AuthorizationModes.Invisible:
                        OnAuthorizationChangedVisible(Authorization.Visible && Authorization.IsAuthorized);
                        break;
                }
            }
        }

        if (Project.ProjectInfo.IsInRunMode)
        {
            _eventAgents.AttachEvents(this);
            _propertyBindings.Initialize(this);
        }
    }

    public void BeginInit()
    {
        // The flags are set before OnBeginInit so that overrides see the loading state.
        m_bLoading = true;
        m_bInitialized=false;
        OnBeginInit();
    }

    public void EndInit()
    {
        // m_bInitialized turns true only after the whole OnEndInit override chain has run.
        OnEndInit();
        m_bInitialized = true;
    }
#endregion

    [Browsable(false)]
    [Description("Gibt zurück, ob das Projekt im Designmodus ist")]
    public bool ProjectDesignMode
    {
        get
        {
            return Project.ProjectInfo.IsInDesignMode;            
        }
    }

    protected override void WndProc(ref Message m)
    {
      const int WM_RBUTTONUP = 517;
      const int WM_MBUTTONUP = 520;
      // Right- and middle-button releases that arrive while the left button is held never reach
      // the base handling.
      if (m.Msg == WM_RBUTTONUP || m.Msg == WM_MBUTTONUP)
      {
        if (m_bLButtonDown)
          return;
      }
	  base.WndProc(ref m);
	}

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Left)
      {
        m_bLButtonDown = true;
      }
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Left)
      {
        m_bLButtonDown = false;
      }
      base.OnMouseUp (e);
    }

    /// <summary>
    /// Click is raised only while the left-button flag is set, so clicks with no recorded
    /// left-button press on this control are dropped; FireClick raises Click unconditionally.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
      if (m_bLButtonDown)
      {
        base.OnClick(e);
      }
    }

    protected void FireClick()
    {
      base.OnClick(EventArgs.Empty);
    }

    #region Eigenschaftenverwaltung

    [Category("MelveLor")]
    [Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PropertyBindingCollection PropertyBindings
    {
      get { return _propertyBindings; }
    }

    private bool ShouldSerializePropertyBindings()
    {
      // The designer writes the bindings only when at least one exists.
      if (_propertyBindings.Count == 0)
        return false;
      return true;
    }
    #endregion
    
    #region EventAgents

    [Category("MelveLor")]
    [Description("Verknüpft Steuerelementeereignisse mit Funktionen")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EventAgentCollection Events
    {
      get { return _eventAgents; }
      // The setter replaces the whole collection.
      set { _eventAgents = value; }
    }

    private bool ShouldSerializeEvents()
    {
      // The designer writes the event agents only when at least one exists.
      if (_eventAgents.Count == 0)
        return false;
      return true;
    }
    #endregion

    #region BlinkService-Eigenschaften
    [Category("MelveLor")]
    [Description("Legt das Verhalten des Steuerelementes bezüglich des applikationsweit synchronisierten Blinken fest")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BlinkService Blink
    {
      get {return m_Blink;}
    }

    /// <summary>
    /// Blink settings are written only when one of the six compared properties differs from the
    /// value on a new BlinkService.
    /// </summary>
    private bool ShouldSerializeBlink()
    {
      BlinkService Blink = new BlinkService();

      if (Blink.BlinkColor == m_Blink.BlinkColor && Blink.BlinkCycle == m_Blink.BlinkCycle &&
        Blink.Enabled == m_Blink.Enabled && Blink.FinalBlinkState == m_Blink.FinalBlinkState &&
        Blink.MainBlinkCycle == m_Blink.MainBlinkCycle && Blink.Mode == m_Blink.Mode)
      {
        return false;
      }
      return true;
    }
    #endregion
    #region AuthorizationService-Eigenschaften
    [Category("MelveLor")]
	[Description("Legt das Verhalten des Steuerelementes bezüglich der Anbindung an die Benutzerverwaltung fest")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public MelveLor.UserManagement.AuthorizationObject Authorization
	{
		get {return m_Authorization;}
	}

	/// <summary>
	/// Authorization settings are written only when Enabled, Mode, Right or Visible differs from
	/// the value on a new AuthorizationObject.
	/// </summary>
	private bool ShouldSerializeAuthorization()
	{
		MelveLor.UserManagement.AuthorizationObject authorization = new MelveLor.UserManagement.AuthorizationObject();

		if (authorization.Enabled == m_Authorization.Enabled && authorization.Mode == m_Authorization.Mode &&
			authorization.Right == m_Authorization.Right && authorization.Visible == m_Authorization.Visible)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// Uses the same remove-then-add pattern as AttachBlink for the three authorization events, and
    /// skips it in design mode.
    /// </summary>
    protected bool AttachAuthorization()
    {
      if (m_Authorization == null)
        return false;

      if(!DesignMode)
      {
        m_Authorization.AuthorizationChanged -=  new MelveLor.UserManagement.AuthorizationChangedHandler (this.OnAuthorizationChanged);
        m_Authorization.ChangeEnabled -=  new MelveLor.UserManagement.ChangeEnabledHandler (this.OnChangeEnabled);
        m_Authorization.ChangeVisible -=  new MelveLor.UserManagement.ChangeVisibleHandler (this.OnChangeVisible);

        m_Authorization.AuthorizationChanged +=  new MelveLor.UserManagement.AuthorizationChangedHandler (this.OnAuthorizationChanged);
        m_Authorization.ChangeEnabled +=  new MelveLor.UserManagement.ChangeEnabledHandler (this.OnChangeEnabled);
        m_Authorization.ChangeVisible +=  new MelveLor.UserManagement.ChangeVisibleHandler (this.OnChangeVisible);
      }
      return true;
    }

	/// <summary>
	/// Unhooks the events outside design mode, then disposes the authorization object in every
	/// mode.
	/// </summary>
	protected void DetachAuthorization()
	{
      if (m_Authorization == null)
        return;

      if(!DesignMode)
      {
        m_Authorization.AuthorizationChanged -=  new MelveLor.UserManagement.AuthorizationChangedHandler (this.OnAuthorizationChanged);
        m_Authorization.ChangeEnabled -=  new MelveLor.UserManagement.ChangeEnabledHandler (this.OnChangeEnabled);
        m_Authorization.ChangeVisible -=  new MelveLor.UserManagement.ChangeVisibleHandler (this.OnChangeVisible);
      }
	  m_Authorization.Dispose();
	}
    #endregion

    /// <summary>
    /// Visible blinking toggles visibility unless authorization works by hiding the control, so
    /// blinking cannot show a control that is hidden for lack of rights. Color blinking stores the
    /// phase and repaints, and any other mode clears the blink-color flag. The DoBlink event is
    /// raised after these changes.
    /// </summary>
    protected virtual void OnDoBlink(object sender, BlinkEventArgs e)
    {
        try
        {
            if (m_Blink.Mode == BlinkMode.Visible && Authorization.Mode != MelveLor.UserManagement.AuthorizationModes.Invisible)
                this.Visible = e.BlinkState;

            if (m_Blink.Mode == BlinkMode.Color)
            {
                m_bUseBlinkColor = e.BlinkState;
                Invalidate();
            }
            else
                m_bUseBlinkColor = false;

            if (DoBlink != null)
                DoBlink(this, e);
        }
        catch (System.ObjectDisposedException)
        {
            // happens while the user closes forms
        }
    }

    /// <summary>
    /// Follows the authorization result directly, unlike OnEndInit, which also combines it with the
    /// Enabled setting.
    /// </summary>
    protected virtual void OnChangeEnabled(object sender, MelveLor.UserManagement.AuthorizationEventArgs e)
    {
        this.Enabled = e.IsAuthorized;
    }

    protected virtual void OnChangeVisible(object sender, MelveLor.UserManagement.AuthorizationEventArgs e)
    {
        this.Visible = e.IsAuthorized;
    }

    protected virtual void OnAuthorizationChangedEnabled(bool enabled)
    {
        this.Enabled = enabled;
    }

    protected virtual void OnAuthorizationChangedVisible(bool visible)
    {
        this.Visible = visible;
    }

    protected virtual void OnAuthorizationChanged(object sender, MelveLor.UserManagement.AuthorizationEventArgs e)
    {
        if(AuthorizationChanged != null)
            AuthorizationChanged(this, e);
    }

    #region IEventAgentProvider Members
    /// <summary>
    /// Offers only ControlEventAgent; derived controls can override this to add more.
    /// </summary>
    public virtual  Type[] GetSupportedEventAgents()
    {
      return new Type[]{typeof(MelveLor.Forms.ControlEventAgent)};
    }

    public virtual string GetDefaultEvent()
    {
      // An empty string means there is no default event.
      return "";
    }
    #endregion
    
    #region Property IVariableContainer
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Unterstützt die MelveLor Infrastruktur")]
    public InternalFont InternalFont
    {
      get{return _internalFont;}
      set{_internalFont = value;}
    }
    #endregion

    #region IVariableContainer Members
    /// <summary>
    /// Attaches the control's own bindings first, then each direct child that implements
    /// IVariableContainer; deeper levels are reached only through those children's own AttachItems.
    /// </summary>
    public virtual void AttachItems()
    {
      _propertyBindings.AttachItems();

      foreach(Control ctrl in Controls)
      {
        IVariableContainer container = ctrl as IVariableContainer;
        if (container != null)
          container.AttachItems();
      }
    }

    /// <summary>
    /// Mirrors AttachItems: the control's own bindings first, then direct children that are
    /// variable containers.
    /// </summary>
    public virtual void DetachItems()
    {
      _propertyBindings.DetachItems();

      foreach(Control ctrl in Controls)
      {
        IVariableContainer container = ctrl as IVariableContainer;
        if (container != null)
          container.DetachItems();
      }
    }
    #endregion
 }
}
