/*
 * Binds an agent's commands to a state item's Change event. A StateChangeHandler-typed event gets
 * OnChangeEvent, which runs the commands and ignores its arguments, and other types fall back to
 * EventAgent, which binds only a plain EventHandler.
 */
using System;
using MelveLor.DataAccess;
using MelveLor.Commands;

namespace MelveLor.Forms {
    public class StateItemEventAgent : EventAgent {
        public StateItemEventAgent() { }
        public StateItemEventAgent(string eventName) : base(eventName) { }
        public StateItemEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

        public void OnChangeEvent(object sender, StateChangeEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[] { "Change" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            if (delegateType.Equals(typeof(StateChangeHandler)))
                return new StateChangeHandler(OnChangeEvent);
            return base.GetEventDelegate(delegateType);
        }
    }
}
