/*
 * Runs a set of configured printer forms as one print job in the background and reports the
 * outcome as PrintingSucceeded or PrintingFailed. Print builds one PrintDocument per configured
 * form, then hands the list to OnPrintInternal on a thread-pool thread through a delegate's
 * BeginInvoke. That worker posts progress text and a final result through an AsyncOperation, so
 * OnPrintingLog and OnPrintCompleted run on the context that called Print. The AsyncOperation
 * field doubles as the busy flag and is cleared only in OnPrintCompleted, which also hides the
 * status dialog and resets the cancel flag. Commands from the MelveLor infrastructure reach the
 * same public methods through ExecuteCommand or GetCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;

using static MelveLor.Tools;

using MelveLor.Commands;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Printing
{
	public class PrintHandler : Component, ISupportInitialize, ICommandProvider, IEventAgentProvider
	{
		#region Attribute
		/// <summary>
		/// Set in Print and cleared at the end of OnPrintCompleted, so it is non-null exactly while
		/// a job is running; IsPrinting reads it directly.
		/// </summary>
		AsyncOperation _asyncOperation;
		PrintDelegate _printDelegate;
		SendOrPostCallback _completionMethodDelegate;
		/// <summary>
		/// Created once and reused by both Print and PrintScreenshot; its CancelRequest is wired to
		/// Cancel in InternalConstruct.
		/// </summary>
		PrintingDialog _printingDialog = new PrintingDialog();
		SendOrPostCallback _printingLogMethodDelegate;

		bool _unloadAfterPrinting = true;
		PrinterFormsCollection _printerForms = new PrinterFormsCollection();
		EventAgentCollection _eventAgents = new EventAgentCollection();
		/// <summary>
		/// Set by Cancel on the calling thread and read by the worker loop after each document;
		/// OnPrintCompleted resets it so the next job starts uncancelled.
		/// </summary>
		bool _cancelPrinting;
		private bool _showPrintingDialog;
		#endregion

		#region Eventhandling
		public event EventHandler PrintingSucceeded;
		public event EventHandler PrintingFailed;
		#endregion

		public PrintHandler()
		{
			InternalConstruct();
		}

		#region Event processing
		/// <summary>
		/// Both constructors share this, so the delegates exist once and every BeginInvoke and Post
		/// reuses the same instances.
		/// </summary>
		void InternalConstruct()
		{
			_printDelegate = OnPrintInternal;
			_completionMethodDelegate = OnPrintCompleted;
			_printingLogMethodDelegate = OnPrintingLog;
			_printingDialog.CancelRequest += OnPrintingDialogCancelRequest;
		}

		public PrintHandler(System.ComponentModel.IContainer container)
		{
			container.Add(this);

			InternalConstruct();
		}

		/// <summary>
		/// Base disposal runs first; event agents are detached only outside design mode, but the
		/// agents and the dialog are disposed either way.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (!DesignMode)
			{
				_eventAgents.DetachEvents();
			}

			_eventAgents.Dispose();
			_printingDialog.Dispose();
		}

		/// <summary>
		/// Detaching here and reattaching in EndInit keeps agents from being bound while the
		/// designer is still setting properties.
		/// </summary>
		public void BeginInit()
		{
			if (!DesignMode)
			{
				_eventAgents.DetachEvents();
			}
		}

		public void EndInit()
		{
			if (!DesignMode)
			{
				_eventAgents.AttachEvents(this);
			}
		}
		#endregion

		#region Properties
		[Description("Legt fest, welche Druckerformulare über den 'Print'-Befehl zum Drucker gesendet werden")]
		[System.ComponentModel.Editor("MelveLor.Forms.Printing.Design.PrinterFormCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PrinterFormsCollection PrinterForms
		{
			get
			{
				return _printerForms;
			}
		}

		[Description("Gibt zurück, ob aktuell ein Druckauftrag von der Komponente angesteuert wird")]
		[Browsable(false)]
		public bool IsPrinting
		{
			get
			{
				return _asyncOperation != null;
			}
		}

		[Category("MelveLor")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Verknüpft Steuerelementeereignisse mit Funktionen")]
		public EventAgentCollection Events
		{
			get
			{
				return _eventAgents;
			}
			set
			{
				_eventAgents = value;
			}
		}

		[DefaultValue(false)]
		[Description("Legt fest, ob während des Ausdruckes ein Statusfenster angezeigt werden soll")]
		public bool ShowPrintingDialog
		{
			get
			{
				return _showPrintingDialog;
			}
			set
			{
				_showPrintingDialog = value;
			}
		}

		[DefaultValue(true)]
		[Description("Legt fest, ob die während des Ausdruckes erzeugten Druckerformularinstanzen nach dem Ausdruck entladen werden sollen")]
		public bool UnloadFormsAfterPrinting
		{
			get
			{
				return _unloadAfterPrinting;
			}
			set
			{
				_unloadAfterPrinting = value;
			}
		}
		#endregion

		#region Public methods
		public void Print()
		{
			// A call made while a job is running does nothing, with no error or event.
			if (_asyncOperation == null)
			{
				if (_showPrintingDialog)
				{
					_printingDialog.Initialize();
					_printingDialog.StatusText = Localization.GetText(TextTypes.Labels, "Dialogs.Printing.Progress.Loading");
					_printingDialog.Show();
				}

				List<PrintDocument> printDocuments = new List<PrintDocument>();
				foreach (PrinterFormsCollectionItem printerForm in PrinterForms)
				{
					PrinterFormDocument printDocument = printerForm.CreatePrintDocument();
					if (printDocument != null)
					{
						// StandardPrintController prints without the framework's own progress
						// window, leaving the optional PrintingDialog as the only status display.
						printDocument.PrintController = new StandardPrintController();
						printDocument.Initialize();
						printDocuments.Add(printDocument);
					}
					else
					{
						// A form that yields no document is logged and skipped, so the job
						// continues with the remaining forms.
						EventLog.Log(EventSource.WinClient, EventCategory.Recoverable, String.Format("Creating PrintDocument for PrinterForm failed. PrinterForm: {0}", printerForm.PrinterForm));
					}
				}

				// The operation captures the current synchronization context, which is why the
				// posted callbacks run on the thread that called Print.
				_asyncOperation = AsyncOperationManager.CreateOperation(this);
				// Print returns at once; the result arrives later through OnPrintCompleted.
				_printDelegate.BeginInvoke(printDocuments, _asyncOperation, _completionMethodDelegate, null, null);
			}
		}

		/// <summary>
		/// The flag takes effect only between documents, so the document being printed still
		/// finishes.
		/// </summary>
		public void Cancel()
		{
			if (IsPrinting == true)
			{
				_cancelPrinting = true;
			}
		}

		public void ShowPrinterSettings()
		{

			try
			{
				System.Diagnostics.Process process = new System.Diagnostics.Process();
				System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
				start.FileName = @"rundll32.exe";
				// These arguments ask the Windows shell to open the printers folder; any failure
				// to start the process is logged, not thrown.
				start.Arguments = "shell32.dll,SHHelpShortcuts_RunDLL";
				start.Arguments += " PrintersFolder";
				process.StartInfo = start;
				process.Start();
			}
			catch (Exception ex)
			{
				EventLog.Log(EventSource.WinClient, EventCategory.Recoverable, "ShowPrinterSettings: " + ex.Message);
			}
		}

		/// <summary>
		/// Uses neither the async operation nor IsPrinting, so it can run alongside a form print.
		/// The dialog shown here is hidden when the screen print ends, by PrintingSucceeded or
		/// PrintingFailed of the PrintScreen command.
		/// </summary>
		public void PrintScreenshot()
		{
			MelveLor.Forms.Commands.PrintScreen print = new MelveLor.Forms.Commands.PrintScreen();
			print.PrintingFailed += print_PrintingFailed;
			print.PrintingSucceeded += print_PrintingSucceeded;

			if (_showPrintingDialog)
			{
				_printingDialog.Initialize();
				_printingDialog.StatusText = Localization.GetText(TextTypes.Labels, "Dialogs.Printing.Progress.PrintScreen");
				_printingDialog.Show();
			}
			print.Execute();
		}

		void print_PrintingSucceeded(object sender, EventArgs e)
		{
			_printingDialog.Hide();
			OnPrintingSucceeded();
		}

		void print_PrintingFailed(object sender, EventArgs e)
		{
			_printingDialog.Hide();
			OnPrintingFailed();
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Runs on the worker thread and touches the UI only through asyncOperation.Post.
		/// </summary>
		void OnPrintInternal(IEnumerable<PrintDocument> printDocuments, AsyncOperation asyncOperation, SendOrPostCallback completionMethodDelegate)
		{
			IEnumerator<PrintDocument> enumerator = printDocuments.GetEnumerator();
			PrintDocument currentPrintDocument = null;
			bool succeeded = true;
			Exception error = null;
			string logText;
			try
			{
				// With documents A and B, the loop prints A, then B, then finds no next element,
				// sets the current document to null and exits; with an empty list it exits at once
				// and still reports success.
				do
				{
					if (enumerator.MoveNext())
					{
						currentPrintDocument = enumerator.Current;

						logText = Localization.GetText(TextTypes.Labels, "Dialogs.Printing.Progress.Printing", currentPrintDocument.DocumentName);
						// The localized label receives the document name and is shown by
						// OnPrintingLog on the UI context.
						asyncOperation.Post(_printingLogMethodDelegate, logText);

						currentPrintDocument.Print();
					}
					else
					{
						currentPrintDocument = null;
					}
				} while (!_cancelPrinting && currentPrintDocument != null);
			}
			catch (Exception ex)
			{
				succeeded = false;
				error = ex;
			}
			PrintingFinishedEventArgs finished = new PrintingFinishedEventArgs(succeeded, error);
			// This ends the operation, and OnPrintCompleted receives the result as its state.
			asyncOperation.PostOperationCompleted(completionMethodDelegate, finished);
		}

		void OnPrintCompleted(object state)
		{
			// Every configured form is unloaded, including any skipped or left unprinted after a
			// cancel or error.
			if (UnloadFormsAfterPrinting == true)
			{
				foreach (PrinterFormsCollectionItem printerForm in PrinterForms)
				{
					MelveLor.Forms.PrinterForms.Unload(printerForm.PrinterForm);
				}
			}

			_printingDialog.Hide();

			// A state that is not PrintingFinishedEventArgs counts as success.
			PrintingFinishedEventArgs printFinished = state as PrintingFinishedEventArgs;
			bool succeeded = true;
			if (printFinished != null)
			{
				succeeded = printFinished.Succeeded;
			}

			if (succeeded == true)
			{
				OnPrintingSucceeded();
			}
			else
			{
				OnPrintingFailed();
			}

			_cancelPrinting = false;
			// Clearing this last means IsPrinting stays true while the completion events run, so a
			// Print call from a handler is ignored.
			_asyncOperation = null;
		}

		protected virtual void OnPrintingSucceeded()
		{
			if (PrintingSucceeded != null)
			{
				PrintingSucceeded(this, EventArgs.Empty);
			}
		}

		protected virtual void OnPrintingFailed()
		{
			if (PrintingFailed != null)
			{
				PrintingFailed(this, EventArgs.Empty);
			}
		}

		void OnPrintingLog(object state)
		{
			// Only non-null text replaces the status; a post with null state leaves the dialog
			// unchanged.
			if (_printingDialog != null && state != null)
			{
				_printingDialog.StatusText = state.ToString();
			}
		}

		void OnPrintingDialogCancelRequest(object sender, EventArgs e)
		{
			Cancel();
		}

		#endregion

		#region ICommandProvider Members
		public void ExecuteCommand(Type commandType)
		{
			// Matching uses only the simple type name, so a command type named Print in any
			// namespace starts a print.
			if (commandType.Name == "Print")
			{
				Print();
				return;
			}

			if (commandType.Name == "Cancel")
			{
				Cancel();
				return;
			}

			if (commandType.Name == "ShowPrinterSettings")
			{
				ShowPrinterSettings();
				return;
			}

			if (commandType.Name == "PrintScreenshot")
			{
				PrintScreenshot();
				return;
			}

			
		}

		/// <summary>
		/// Unlike ExecuteCommand, this compares exact types and returns null for any other type.
		/// </summary>
		public ICommand GetCommand(Type commandType)
		{
			if (commandType.Equals(typeof(Commands.Print)))
			{
				return new Commands.Print(this);
			}

			if (commandType.Equals(typeof(Commands.Cancel)))
			{
				return new Commands.Cancel(this);
			}

			if (commandType.Equals(typeof(Commands.ShowPrinterSettings)))
			{
				return new Commands.ShowPrinterSettings(this);
			}

			if (commandType.Equals(typeof(Commands.PrintScreenshot)))
			{
				return new Commands.PrintScreenshot(this);
			}
			
			return null;
		}

		[Browsable(false)]
		[Description("Unterstützt die MelveLor Infrastruktur")]
		public Type[] SupportedCommands
		{
			get
			{
				return new[]
				    {
				    	typeof(Commands.Print),
				    	typeof(Commands.Cancel),
				    	typeof(Commands.ShowPrinterSettings),
						typeof (Commands.PrintScreenshot)
				    };
			}
		}

		#endregion

		#region IEventAgentProvider Members
		public Type[] GetSupportedEventAgents()
		{
			return new[]
                       {
                       	typeof(PrintHandlerEventAgent)
                       };
		}

		/// <summary>
		/// Names the event an event agent binds to when none is chosen.
		/// </summary>
		public virtual string GetDefaultEvent()
		{
			return "PrintingSucceeded";
		}
		#endregion

		/// <summary>
		/// Carries the worker's outcome to OnPrintCompleted; the parameterless constructor defaults
		/// to success.
		/// </summary>
		class PrintingFinishedEventArgs : EventArgs
		{
			Exception _error;
			bool _succeeded = true;

			public PrintingFinishedEventArgs()
			{
			}

			public PrintingFinishedEventArgs(bool succeeded, Exception error)
			{
				_succeeded = succeeded;
				_error = error;
			}

			public bool Succeeded
			{
				get
				{
					return _succeeded;
				}
				set
				{
					_succeeded = value;
				}
			}

			public Exception Error
			{
				get
				{
					return _error;
				}
				set
				{
					_error = value;
				}
			}

		}

		/// <summary>
		/// Matches OnPrintInternal's signature so Print can run it asynchronously with BeginInvoke.
		/// </summary>
		delegate void PrintDelegate(IEnumerable<PrintDocument> printDocuments, AsyncOperation asyncOp, SendOrPostCallback completionMethodDelegate);
	}
}
