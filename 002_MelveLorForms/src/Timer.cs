using System;
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.ComponentModel;
using MelveLor.Commands;

namespace MelveLor.Forms
{
  /// <summary>
  /// Komponente zum Zugriff auf einen Prozesswert ohne bestimmte Interpretation
  /// </summary>
  [System.ComponentModel.Description("Komponente zum Zugriff auf einen Prozesswert ohne bestimmte Interpretation")]
  public class Timer : System.Windows.Forms.Timer, ISupportInitialize, IEventAgentProvider, ICommandProvider
  {
    EventAgentCollection _eventAgents = new EventAgentCollection();
    PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();

    /// <summary>
    /// Initialisiert eine Instanz der <see cref="MelveLor.Forms.Timer"/>-Klasse
    /// </summary>
    public Timer()
    {
      // nothing to do
    }

    #region ISupportInitialize

    /// <summary>
    /// At runtime the event agents are detached while the designer code sets properties, so no
    /// linked function fires during setup.
    /// </summary>
    public void BeginInit()
    {
      if (!Project.ProjectInfo.IsInDesignMode)
        _eventAgents.DetachEvents();
    }

    /// <summary>
    /// Events are attached and bindings initialised only after all properties are loaded; in design
    /// mode nothing is connected.
    /// </summary>
    public void EndInit()
    {
      if (!Project.ProjectInfo.IsInDesignMode)
      {
        _eventAgents.AttachEvents(this);
        _propertyBindings.Initialize(this);
      }
    }

    #endregion

    /// <summary>
    /// Agents are detached outside design mode before the collections are disposed, then the base
    /// timer is released.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!DesignMode) 
        _eventAgents.DetachEvents();

      _eventAgents.Dispose();
      _propertyBindings.Dispose();

      base.Dispose(disposing);
    }


    #region IEventAgentProvider
    /// <summary>
    /// Gibt den Typ des zur Steuerung der Komponente verwendeten EventAgent zurück
    /// </summary>
    /// <returns>Einen Typ vom Typ System.Type[].</returns>
    public virtual Type[] GetSupportedEventAgents()
    {
      return new Type[] { typeof(TimerEventAgent) };
    }

    /// <summary>
    /// Gibt den Default-Namen des von der Komponente unterstützten Ereignisses zurück.
    /// </summary>
    /// <returns>Einen string.</returns>
    public virtual string GetDefaultEvent()
    {
      return "Tick";
    }
    #endregion


    #region Events

    /// <summary>
    /// Verknüpft die Ereignisse der Komponente mit Funktionen
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Description("Verknüpft die Ereignisse der Komponente mit Funktionen")]
    [System.ComponentModel.Category("MelveLor")]
    public EventAgentCollection Events
    {
      get { return _eventAgents; }
      // Replacing the collection here does not detach agents already attached to the old one.
      set { _eventAgents = value; }
    }

    /// <summary>
    /// Verknüpft die Eigenschaftswerte der Komponente mit anderen Laufzeitdaten
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
    [System.ComponentModel.Category("MelveLor")]
    public PropertyBindingCollection PropertyBindings
    {
      get { return _propertyBindings; }
    }

    #endregion


    #region ICommandProvider
    /// <summary>
    /// For internal use only
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Unterstützt die MelveLor Infrastruktur")]
    public Type[] SupportedCommands
    {
      // A new array is returned on each call, so callers may change it freely.
      get { return new Type[] { typeof(StartTimer), typeof(StopTimer) }; }
    }

    /// <summary>
    /// For internal use only
    /// </summary>
    public MelveLor.Commands.ICommand GetCommand(System.Type commandType)
    {
      if (commandType.Equals(typeof(StartTimer)))
        return new StartTimer(this);
      if (commandType.Equals(typeof(StopTimer)))
        return new StopTimer(this);
      return null;
    }

    /// <summary>
    /// For internal use only
    /// </summary>
    public void ExecuteCommand(System.Type commandType)
    {
      // Matching goes by the type's simple name, so any type named StartTimer or StopTimer
      // triggers the action; other names are ignored.
      switch (commandType.Name)
      {
        case "StartTimer": StartTimer(); break;
        case "StopTimer": StopTimer(); break;
      }
    }

    private void StopTimer()
    {
        // Setting Enabled is the same as calling Stop or Start on the base timer.
        this.Enabled = false;
    }

    private void StartTimer()
    {
        this.Enabled = true;
    }

    #endregion    
  }

  #region Commands

  /// <summary>
  /// Startet den Timer.
  /// </summary>
  [System.ComponentModel.Description("Stoppt den Timer.")]
  public class StartTimer : MelveLor.Commands.ComponentCommand
  {
    #region constructors

    public StartTimer() : base(null) { }
    public StartTimer(ICommandProvider provider) : base(provider) { }
    public StartTimer(ICommandProvider provider, int depth) : base(provider, depth) { }

    #endregion

    #region IDisposable
    public override void Dispose()
    {
      base.Dispose();
    }
    #endregion

    #region ICloneable
    public override object Clone()
    {
      // The clone keeps the same provider and depth but is a new command object.
      return new StartTimer(this.Provider, this.Depth);
    }
    #endregion
  }

  /// <summary>
  /// Stoppt den Timer.
  /// </summary>
  [System.ComponentModel.Description("Stoppt den Timer.")]
  public class StopTimer : MelveLor.Commands.ComponentCommand
  {
    #region constructors

    public StopTimer() : base(null) { }
    public StopTimer(ICommandProvider provider) : base(provider) { }
    public StopTimer(ICommandProvider provider, int depth) : base(provider, depth) { }

    #endregion

    #region IDisposable
    public override void Dispose()
    {
      base.Dispose();
    }
    #endregion

    #region ICloneable
    public override object Clone()
    {
      return new StopTimer(this.Provider, this.Depth);
    }
    #endregion
  }
  #endregion
}
