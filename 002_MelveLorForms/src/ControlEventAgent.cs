/*
 * Base agent for Windows Forms controls. GetEventDelegate maps MouseEventHandler events to
 * OnMouseEvent and BlinkHandler events to OnDoBlink, and leaves plain EventHandler events to
 * EventAgent.OnEvent. Every handler just runs the agent's commands.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms {
	[TypeConverter(typeof(EventAgentConverter))]
	public class ControlEventAgent : EventAgent {
		public ControlEventAgent() { }
		public ControlEventAgent(string eventName) : base(eventName) { }
		public ControlEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

		public void OnMouseEvent(object sender, MouseEventArgs e) {
			ExecuteCommands();
		}

		public void OnDoBlink(object sender, MelveLor.Services.BlinkEventArgs e) {
			ExecuteCommands();
		}

		public override string[] GetSupportedEvents() {
			// MouseUp and MouseDown use MouseEventHandler; Click and DoubleClick use EventHandler
			// and so bind through the base class.
			return new string[4] { "MouseUp", "MouseDown", "Click", "DoubleClick" };
		}

		public override System.Delegate GetEventDelegate(System.Type delegateType) {
			if (delegateType.Equals(typeof(MouseEventHandler)))
				return new MouseEventHandler(OnMouseEvent);
			if (delegateType.Equals(typeof(MelveLor.Services.BlinkHandler)))
				return new MelveLor.Services.BlinkHandler(OnDoBlink);
			return base.GetEventDelegate(delegateType);
		}
	}
}
