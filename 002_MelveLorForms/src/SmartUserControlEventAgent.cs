/*
 * Lists the event names a user control offers, adding focus, Load and Closed to the mouse and
 * click events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using MelveLor.Commands;

namespace MelveLor.Forms {
	[TypeConverter(typeof(EventAgentConverter))]
	public class SmartUserControlEventAgent : ControlEventAgent {
		public SmartUserControlEventAgent() { }
		public SmartUserControlEventAgent(string eventName) : base(eventName) { }
		public SmartUserControlEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

		#region Overrided EventAgent Members
		public override string[] GetSupportedEvents() {
			return new string[] { "MouseUp", "MouseDown", "Click", "DoubleClick", "GotFocus", "LostFocus", "Load", "Closed" };
		}
		public void OnFormClosed(object sender, FormClosedEventHandler e) {
			ExecuteCommands();
		}

		/// <summary>
		/// Adds no mapping of its own: mouse events bind through ControlEventAgent and EventHandler
		/// events through EventAgent, and any other delegate type gets null, so Attach registers
		/// nothing.
		/// </summary>
		public override System.Delegate GetEventDelegate(System.Type delegateType) {
			return base.GetEventDelegate(delegateType);
		}
		#endregion
	}
}
