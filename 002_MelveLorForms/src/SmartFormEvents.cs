/*
 * Offers the same event names as a form plus Deactivate. All binding is inherited, with
 * EventHandler events such as Deactivate and Load handled by EventAgent.OnEvent.
 */
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

using MelveLor.Commands;

namespace MelveLor.Forms {
	public class SmartFormEvents : ControlEventAgent {
		public SmartFormEvents() { }
		public SmartFormEvents(string eventName) : base(eventName) { }
		public SmartFormEvents(string eventName, CommandCollection commands) : base(eventName, commands) { }

		#region Overrided EventAgent Members
		public override string[] GetSupportedEvents() {
			return new string[] { "MouseUp", "MouseDown", "Click", "DoubleClick", "Activated", "Deactivate", "Load", "Closed" };
		}
		#endregion
	}
}
