/*
 * Lists the event names offered for a form. Activated, Load and Closed use EventHandler and bind
 * through EventAgent.OnEvent, while the mouse events come from ControlEventAgent.
 */
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

using MelveLor.Commands;

namespace MelveLor.Forms {
	public class FormEventAgent : ControlEventAgent {
		public FormEventAgent() { }
		public FormEventAgent(string eventName) : base(eventName) { }
		public FormEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

		#region Overrided EventAgent Members
		public override string[] GetSupportedEvents() {
			return new string[] { "MouseUp", "MouseDown", "Click", "DoubleClick", "Activated", "Load", "Closed" };
		}
		#endregion
	}
}
