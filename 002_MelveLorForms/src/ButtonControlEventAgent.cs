/*
 * Narrows the event names offered for a button to mouse up/down, click and focus changes, while
 * handler binding, including the ChangedByEditing handler types, comes unchanged from
 * InputControlEventAgent.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms {
	[TypeConverter(typeof(EventAgentConverter))]
	public class ButtonControlEventAgent : InputControlEventAgent {
		public ButtonControlEventAgent() { }
		public ButtonControlEventAgent(string eventName) : base(eventName) { }
		public ButtonControlEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

		#region Overrided EventAgent Members
		public override string[] GetSupportedEvents() {
			return new string[5] { "MouseUp", "MouseDown", "Click", "GotFocus", "LostFocus" };
		}
		#endregion
	}
}
