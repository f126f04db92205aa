/*
 * Binds an agent's commands to a BitChange event. When Attach passes the event's delegate type, a
 * BitChangeHandler gets OnChangeEvent, which runs the commands and ignores its arguments; other
 * types go to the base lookup.
 */
using System;
using MelveLor.DataAccess;
using MelveLor.Commands;

namespace MelveLor.Forms {
    public class BitChangeEventAgent : EventAgent {
		public BitChangeEventAgent() { }
		public BitChangeEventAgent(string eventName) : base(eventName) { }
		public BitChangeEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

        public void OnChangeEvent(object sender, BitChangeEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[] { "BitChange" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            if (delegateType.Equals(typeof(BitChangeHandler)))
                return new BitChangeHandler(OnChangeEvent);
            return base.GetEventDelegate(delegateType);
        }
    }
}
