/*
 * Runs commands on a timer's Tick, offering only that event name.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms {
    [TypeConverter(typeof(EventAgentConverter))]
    public class TimerEventAgent : EventAgent {
        public TimerEventAgent() { }
        public TimerEventAgent(string eventName) : base(eventName) { }
        public TimerEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

        public void OnTimerTick(object sender, EventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[1] { "Tick" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            // Takes over EventHandler from the base so that a Tick binds to OnTimerTick instead of
            // OnEvent. Both end in ExecuteCommands, and any EventHandler-typed event this agent
            // names binds the same way.
            if (delegateType.Equals(typeof(EventHandler)))
                return new EventHandler(OnTimerTick);
            return base.GetEventDelegate(delegateType);
        }
    }
}
