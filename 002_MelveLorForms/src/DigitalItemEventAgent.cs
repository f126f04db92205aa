/*
 * Binds an agent's commands to a digital item's Change event. A DigitalChangeHandler-typed event
 * gets OnChangeEvent, which runs the commands without reading its arguments, and any other
 * delegate type goes to the base lookup, which handles only EventHandler or yields null.
 */
using System;
using MelveLor.DataAccess;
using MelveLor.Commands;

namespace MelveLor.Forms {
    public class DigitalItemEventAgent : EventAgent {
        public DigitalItemEventAgent() { }
        public DigitalItemEventAgent(string eventName) : base(eventName) { }
        public DigitalItemEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

        public void OnChangeEvent(object sender, DigitalChangeEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[] { "Change" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            if (delegateType.Equals(typeof(DigitalChangeHandler)))
                return new DigitalChangeHandler(OnChangeEvent);
            return base.GetEventDelegate(delegateType);
        }
    }
}
