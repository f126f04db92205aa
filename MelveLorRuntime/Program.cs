using System;
using System.Windows.Forms;
using MelveLor.Forms;

namespace MelveLorRuntime
{
	/// <summary>
	/// Starts the sample project: the start form runs the project and shows its first form.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new StartForm() { Project = "Sample", FirstProjectForm = "Main" });
		}
	}
}
