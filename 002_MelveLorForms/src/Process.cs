/*
 * Wraps a System.Diagnostics.Process as a designer component that the MelveLor command
 * infrastructure can start and kill. Its settings live in its own ProcessStartInfo and event flag,
 * which StartProcess copies into the single inner process object each time it runs. EndInit hooks
 * the inner process's output, error and exit events and re-raises them with the component as
 * sender, and Dispose unhooks them again. Outside design mode EndInit also initializes the
 * property bindings against this component, and Dispose releases them. Commands reach the
 * component either as StartProcess or KillProcess command objects from GetCommand or through
 * ExecuteCommand, and both routes end in the same two methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Diagnostics;
using MelveLor.Commands;
using MelveLor.Project;


namespace MelveLor.Forms {
	/// <summary>Unterstützt den Zugriff auf Remote-Prozesse und erlaubt das Starten und Stoppen lokaler Prozesse</summary>
	[ Description( "Unterstützt den Zugriff auf Remote-Prozesse und erlaubt das Starten und Stoppen lokaler Prozesse" ) ]
	public class Process: System.ComponentModel.Component, System.ComponentModel.ISupportInitialize, ICommandProvider {
		
		#region private members
		/// <summary>
		/// Owned by the component and exposed read-only through StartInfo, so the designer fills in
		/// its properties instead of replacing the object.
		/// </summary>
		private ProcessStartInfo _startInfo											= new ProcessStartInfo();
		/// <summary>
		/// One inner process object is reused for every start, and each StartProcess overwrites its
		/// StartInfo and EnableRaisingEvents.
		/// </summary>
		private System.Diagnostics.Process _process									= new System.Diagnostics.Process();
		/// <summary>
		/// Holds only the prefix that StartProcess puts in front of its log messages.
		/// </summary>
		private string _systemInfo =	"";
		/// <summary>
		/// Takes effect only at the next StartProcess, when it is copied to the inner process;
		/// Exited is raised only when it was true at that start.
		/// </summary>
		private bool _enableRaisingEvents;
		/// <summary>
		/// Initialized in EndInit and disposed in Dispose, in both cases only outside design mode.
		/// </summary>
		private PropertyBindingCollection	_propertyBindings = new PropertyBindingCollection();
		#endregion private members

		#region constructors/destructors
		public Process( IContainer container ) {
			// Adding itself to the container lets the container dispose this component along with
			// its other members.
			container.Add(this);
			InitializeComponent();
		}
		public Process() {
			// Für die Unterstützung des Designers erforderlich
			InitializeComponent();
		}
		private void InitializeComponent() {
		}
		#endregion constructors/destructors
		#region ISupportInitialize interface
		public void BeginInit() {
		}
		// End of the initialization process. 
		// Used by ISupportInitialize to indicate that initialization is 
		// ending.
		public void EndInit() {
			// Bind the internal handlers
			_process.ErrorDataReceived	-= new DataReceivedEventHandler( this._process_ErrorDataReceived );
			// Removing first means repeated EndInit calls leave exactly one subscription of each
			// handler, because removing a handler that is not attached does nothing.
			_process.Exited				-= new System.EventHandler( this._process_Exited );
			_process.OutputDataReceived	-= new DataReceivedEventHandler( this._process_OutputDataReceived );

			_process.ErrorDataReceived	+= new DataReceivedEventHandler( this._process_ErrorDataReceived );
			_process.Exited				+= new System.EventHandler( this._process_Exited );
			_process.OutputDataReceived	+= new DataReceivedEventHandler( this._process_OutputDataReceived );
			
			// In the designer the bindings are left uninitialized, which Dispose mirrors by not
			// disposing them there.
			if( !ProjectInfo.IsInDesignMode ) {
				_propertyBindings.Initialize( this );
			}
		}
		/// <summary>
		/// Mirrors EndInit by detaching the three forwarding handlers and, outside design mode,
		/// disposing the bindings before the base component is disposed.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Unbind to the internal handlers
			_process.ErrorDataReceived	-= new DataReceivedEventHandler( this._process_ErrorDataReceived );
			_process.Exited				-= new System.EventHandler( this._process_Exited );
			_process.OutputDataReceived	-= new DataReceivedEventHandler( this._process_OutputDataReceived );
			if( !ProjectInfo.IsInDesignMode ) {
				_propertyBindings.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion ISupportInitialize interface
		#region public properties

		/// <summary>Legt fest, welcher Prozess gestartet wird</summary>
		[ Description( "Legt fest, welcher Prozess gestartet wird" ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[Category("MelveLor")]
		public ProcessStartInfo StartInfo {
			get { return _startInfo; }
		}
		/// <summary>Legt fest, ob das 'Exited'-Ereignis ausgelöst werden soll</summary>
		[ Description( "Legt fest, ob das 'Exited'-Ereignis ausgelöst werden soll" ) ]
		[Category("MelveLor")]
		public bool EnableRaisingEvents {
			get { return _enableRaisingEvents; }
			set { _enableRaisingEvents = value; }
		}
		#endregion

		/// <summary>
		/// Applies the configured settings to the inner process and starts it only if FileName
		/// names an existing file. It then begins asynchronous reads for each redirected stream.
		/// Every failure is logged rather than thrown.
		/// </summary>
		public void StartProcess(){
			_systemInfo			= "StartProcess: ";
			_process.StartInfo	= _startInfo;
			_process.EnableRaisingEvents = _enableRaisingEvents;
			// FileName must name an existing file, and a relative name is resolved against the
			// current working directory.
			System.IO.FileInfo info = new System.IO.FileInfo(_process.StartInfo.FileName);
			if( info.Exists == true) 
			{ 
				try
				{
					// A false result from Start is logged as a failed start, and no asynchronous
					// reading is begun.
					bool process_success = _process.Start();
					if( process_success == false ) {
						Tools.EventLog.Log( EventSource.Project, EventCategory.Error, _systemInfo + " can not start external Process '" + _startInfo.FileName + "'");
					} else {
						// BeginOutputReadLine and BeginErrorReadLine throw
						// InvalidOperationException unless the matching stream is redirected, so
						// each is called only when its flag is set; lines then arrive through the
						// forwarded data events.
						if( _startInfo.RedirectStandardOutput ) {
							_process.BeginOutputReadLine();
						}
						if( _startInfo.RedirectStandardError ) {
							_process.BeginErrorReadLine();
						}
					}
				}
				catch( System.ComponentModel.Win32Exception e )
				{
					// A Win32Exception from Start, for example for a file the system cannot run,
					// is logged together with its native error code.
					Tools.EventLog.Log( EventSource.Project, EventCategory.Error, _systemInfo + " can not start external Process -'" + _startInfo.FileName + "' " + e.NativeErrorCode.ToString());
				}
			}else	{
				Tools.EventLog.Log( EventSource.Project, EventCategory.Error, _systemInfo + " can not start external Process - missing Application'" + _startInfo.FileName + "'");
			}

		}
		/// <summary>
		/// Any exception from Kill, such as the one thrown when no process is running, is
		/// discarded, so this can be called at any time without effect.
		/// </summary>
		public void KillProcess(){
			try{
				_process.Kill();
			}
			catch{
			}
		}
		#region ICommandProvider Members
		/// <summary>Unterstützt die MelveLor Infrastruktur</summary>
		[ Browsable( false ),
		  Description("Unterstützt die MelveLor Infrastruktur" )]
		public Type[]	SupportedCommands {
			// A new array is built on every read, and its two entries are the only types that
			// GetCommand and ExecuteCommand handle.
			get { return new Type[] { typeof( StartProcess ),
									typeof( KillProcess)
									}; }
		}
		/// <summary>
		/// Returns a new command bound to this component for either supported type, and null for
		/// any other type.
		/// </summary>
		public ICommand GetCommand( Type commandType ) {
			if(		commandType.Equals( typeof( StartProcess ) ) ) {
				return new StartProcess( this );
			} else if( commandType.Equals( typeof( KillProcess ) ) ) {
				return new KillProcess( this );
			}

			return null;
		}

		public void ExecuteCommand( Type commandType ) {
			// Dispatch compares only the simple type name, so any type named StartProcess or
			// KillProcess triggers the method whatever its namespace; other names do nothing.
			string typeName = commandType.Name;
			if(		typeName == "StartProcess" ) {
				StartProcess();
			}
			else if( typeName == "KillProcess" ) {
				KillProcess();
			}
		}
		#endregion ICommandProvider Members
    /// <summary>Bindet Eigenschaftenwerte an Laufzeitdaten</summary>
    [ Category("MelveLor"),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
      Description("Bindet Eigenschaftenwerte an Laufzeitdaten" ) ]
    public PropertyBindingCollection PropertyBindings {
      get { 
		  return _propertyBindings; 
      }
    }

		#region Events

		/// <summary>Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Fehlerausgabe generiert</summary>
		[ Description("Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Fehlerausgabe generiert" ) ]
		public event DataReceivedEventHandler ErrorDataReceived;
		/// <summary>Tritt auf, wenn der gestartete Prozess beendet wird</summary>
		[ Description("Tritt auf, wenn der gestartete Prozess beendet wird" ) ]
		public event EventHandler Exited;
		/// <summary>Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Ausgabe generiert</summary>
		[ Description("Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Ausgabe generiert" ) ]
		public event DataReceivedEventHandler OutputDataReceived;

		/// <summary>
		/// Each forwarding handler re-raises the event with the component as sender, on whatever
		/// thread the inner process raised it, and does nothing when no one has subscribed.
		/// </summary>
		private void _process_OutputDataReceived( object sender, DataReceivedEventArgs e ) {
			if( OutputDataReceived != null ) {
				OutputDataReceived( this, e );
			}
		}
		private void _process_Exited( object sender, System.EventArgs e ) {
			if( Exited != null ) {
				Exited( this, e );
			}
		}
		private void _process_ErrorDataReceived( object sender, DataReceivedEventArgs e ) {
			if( ErrorDataReceived != null ) {
				ErrorDataReceived( this, e );
			}
		}
		#endregion Events
	}

	/// <summary>
	/// A command object that only holds its providing component; its type is what GetCommand and
	/// ExecuteCommand match on to start the process.
	/// </summary>
	[Description("Startet den in der 'Process'-Komponente angegebenen Prozess")]
	public class StartProcess : ComponentCommand {
		// Constructors/Destructors
		public StartProcess() : base( null ) { }
		public StartProcess( ICommandProvider provider ) : base( provider ) { }
		public StartProcess( ICommandProvider provider, int depth ) : base( provider, depth ) { }

		// Object overrides
		public override void Dispose() { base.Dispose(); }
		public override object Clone() { return new StartProcess( Provider ); }
	}
	/// <summary>
	/// The matching command type that GetCommand and ExecuteCommand map to KillProcess.
	/// </summary>
	[Description("Beendet den in der 'Process'-Komponente angegebenen Prozess")]
	public class KillProcess : ComponentCommand {
		// Constructors/Destructors
		public KillProcess() : base( null ) { }
		public KillProcess( ICommandProvider provider ) : base( provider ) { }
		public KillProcess( ICommandProvider provider, int depth ) : base( provider, depth ) { }

		// Object overrides
		public override void Dispose() { base.Dispose(); }
		public override object Clone() { return new KillProcess( Provider, Depth ); }
	}

}
