/*
 * Agent for editable controls: adds focus events and ChangedByEditing to the control events and
 * binds the change through whichever delegate type the control declares. GetEventDelegate checks
 * ChangeHandler, AnalogChangeHandler, DigitalChangeHandler and StateChangeHandler in turn, and
 * each handler runs the commands whatever its arguments; other types go to ControlEventAgent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using MelveLor.Commands;
using MelveLor.DataAccess;

namespace MelveLor.Forms {
	[TypeConverter(typeof(EventAgentConverter))]
	public class InputControlEventAgent : ControlEventAgent {
		public InputControlEventAgent() { }
		public InputControlEventAgent(string eventName) : base(eventName) { }
		public InputControlEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

		#region Overrided EventAgent Members
		public override string[] GetSupportedEvents() {
			return new string[7] { "MouseUp", "MouseDown", "Click", "DoubleClick", "GotFocus", "LostFocus", "ChangedByEditing" };
		}

		public void OnChangedByEditing(object sender, ChangeEventArgs e) {
			ExecuteCommands();
		}

		public void OnAnalogChangedByEditing(object sender, AnalogChangeEventArgs e) {
			ExecuteCommands();
		}

		public void OnDigitalChangedByEditing(object sender, DigitalChangeEventArgs e) {
			ExecuteCommands();
		}

		public void OnStateChangedByEditing(object sender, StateChangeEventArgs e) {
			ExecuteCommands();
		}

		public override System.Delegate GetEventDelegate(System.Type delegateType) {
			// The delegate type alone decides the handler, not the event name, so any event of one
			// of these types, e.g. a ChangedByEditing declared as AnalogChangeHandler, binds to
			// the matching method.
			if (delegateType.Equals(typeof(ChangeHandler)))
				return new ChangeHandler(OnChangedByEditing);
			else if(delegateType.Equals(typeof(AnalogChangeHandler)))
				return new AnalogChangeHandler(OnAnalogChangedByEditing);
			else if (delegateType.Equals(typeof(DigitalChangeHandler)))
				return new DigitalChangeHandler(OnDigitalChangedByEditing);
			else if (delegateType.Equals(typeof(StateChangeHandler)))
				return new StateChangeHandler(OnStateChangedByEditing);
			return base.GetEventDelegate(delegateType);
		}
		#endregion
	}
}
