/*
 * Runs an agent's commands when an analog item raises its Change event. Attach asks
 * GetEventDelegate for a handler that matches the event's delegate type, and an
 * AnalogChangeHandler gets OnChangeEvent, which ignores its arguments.
 */
using System;
using MelveLor.DataAccess;
using MelveLor.Commands;

namespace MelveLor.Forms {
    public class AnalogItemEventAgent : EventAgent {
        public AnalogItemEventAgent() {}
        public AnalogItemEventAgent(string eventName) : base(eventName) {}
        public AnalogItemEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) {}

        public void OnChangeEvent(object sender, AnalogChangeEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[] { "Change" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            // Any other delegate type falls through to EventAgent, which binds only a plain
            // EventHandler.
            if (delegateType.Equals(typeof(AnalogChangeHandler)))
                return new AnalogChangeHandler(OnChangeEvent);
            return base.GetEventDelegate(delegateType);
        }
    }
}
