using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MelveLor.Forms;
using MelveLor.Internals.Project;
using MelveLor.Project;
using Xunit;

// The runtime is one per process (its systems are static), so no test runs beside the job tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelveLor.Tests
{
	/// <summary>
	/// Runs the test project (TestProject/Test.vwn) once for all job tests, as the program does: a
	/// start form, whose ProjectManager loads and starts the project, on a thread of its own with a
	/// WinForms message loop. Tests call the runtime on that thread through Run and wait for its
	/// asynchronous answers with WaitFor. At the end the start form shuts the project down.
	/// </summary>
	public sealed class RuntimeFixture : IDisposable
	{
		private const int Timeout = 10000;

		private readonly Thread m_thread;
		private readonly ManualResetEvent m_ready = new ManualResetEvent(false);
		private readonly ManualResetEvent m_finished = new ManualResetEvent(false);
		private readonly List<string> m_dialogs = new List<string>();
		private Control m_invoker;
		private StartForm m_start;
		private bool m_bStarted;
		private readonly string m_strProjectDir;

		public RuntimeFixture()
		{
			// a fresh copy of the project each run, with the driver beside it where the runtime looks
			// for it; it stays after the run, since the runtime's log file lives on in it
			string strBase = AppDomain.CurrentDomain.BaseDirectory;
			m_strProjectDir = Path.Combine(strBase, "TestRun");
			if (Directory.Exists(m_strProjectDir))
				Directory.Delete(m_strProjectDir, true);
			Directory.CreateDirectory(m_strProjectDir);
			foreach (string strFile in Directory.GetFiles(Path.Combine(strBase, "TestProject")))
				File.Copy(strFile, Path.Combine(m_strProjectDir, Path.GetFileName(strFile)));
			File.Copy(Path.Combine(strBase, "MelveLor.Sim.Drv.dll"), Path.Combine(m_strProjectDir, "MelveLor.Sim.Drv.dll"));

			m_thread = new Thread(RunMessageLoop) { IsBackground = true, Name = "Runtime UI" };
			m_thread.SetApartmentState(ApartmentState.STA);
			m_thread.Start();
			if (!m_ready.WaitOne(60000) || !m_bStarted)
				throw new InvalidOperationException("The test project did not start. Dialogs: " + string.Join(" | ", m_dialogs));
		}

		private void RunMessageLoop()
		{
			m_invoker = new Control();
			m_invoker.CreateControl();
			// the licence is refused, so the demo notice comes up while the project loads: a user
			// reads it and presses Ok; any other dialog is noted and closed
			var closer = new System.Windows.Forms.Timer { Interval = 100 };
			closer.Tick += (s, e) => CloseDialogs();
			closer.Start();

			// the start form runs the project (RunProject in its Load), as the program's Main does
			ProjectManager.TestProjectDir = m_strProjectDir;
			m_start = new StartForm { Project = "Test" };
			m_start.InitReady += (s, e) =>
			{
				m_bStarted = e.Success;
				m_ready.Set();
			};
			m_start.ProjectShutdownFinished += (s, e) => m_finished.Set();
			Application.Run(m_start);
		}

		private void CloseDialogs()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToArray())
			{
				if (form is DemoMessage)
					form.Controls.OfType<Button>().First(b => b.Text == "Ok").PerformClick();
				else if (form.Modal)
				{
					m_dialogs.Add(form.Text + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
					form.Close();
				}
			}
		}

		/// <summary>Runs the call on the runtime's thread, as a control's event handler would.</summary>
		public void Run(Action action) => m_invoker.Invoke(action);

		public T Run<T>(Func<T> func) => (T)m_invoker.Invoke(func);

		/// <summary>Polls the condition on the runtime's thread until it holds or the time is up.</summary>
		public bool WaitFor(Func<bool> condition, int timeout = Timeout)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			while (!Run(condition))
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(20);
			}
			return true;
		}

		public void Dispose()
		{
			Run(() => m_start.ShutdownProject());
			m_finished.WaitOne(30000);
			m_thread.Join(5000);
			if (m_dialogs.Count > 0)
				throw new InvalidOperationException("Dialogs came up while the project ran: " + string.Join(" | ", m_dialogs));
		}
	}

	[CollectionDefinition("Runtime")]
	public class RuntimeCollection : ICollectionFixture<RuntimeFixture>
	{
	}
}
