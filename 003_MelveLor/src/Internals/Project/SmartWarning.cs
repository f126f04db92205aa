using System.Drawing;
using System.Windows.Forms;

using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Internals.Project
{
	/// <summary>
	/// The notice of the smart development licence: shown at the licence check, removed by the
	/// SystemsContainer's timer a few seconds after the start.
	/// </summary>
	internal class SmartWarning : Form
	{
		private static SmartWarning m_warning = null;

		private SmartWarning()
		{
			Label lbl = new Label();
			lbl.Dock = DockStyle.Fill;
			lbl.TextAlign = ContentAlignment.MiddleCenter;
			lbl.Font = new Font("Tahoma", 12f, FontStyle.Regular);
			lbl.Text = LSC.SysConti.GetSystemText("Project.IsSmart");
			this.Controls.Add(lbl);
			this.ClientSize = new Size(306, 160);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Text = "MelveLor Smart";
		}

		internal static void ShowSmartWarning()
		{
			if (m_warning != null)
				return;
			m_warning = new SmartWarning();
			m_warning.Show();
		}

		internal static void RemoveSmartWarning()
		{
			if (m_warning == null)
				return;
			m_warning.Close();
			m_warning.Dispose();
			m_warning = null;
		}
	}
}
