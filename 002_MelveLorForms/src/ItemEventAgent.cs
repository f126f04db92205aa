/*
 * Runs commands on an item's Change event, whether it is declared as ChangeHandler or
 * StateChangeHandler.
 */
using System;
using MelveLor.Commands;
using MelveLor.DataAccess;

namespace MelveLor.Forms {
    public class ItemEventAgent : EventAgent {
        public ItemEventAgent() { }
        public ItemEventAgent(string eventName) : base(eventName) { }
        public ItemEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) { }

        public void OnChangeEvent(object sender, ChangeEventArgs e) {
            ExecuteCommands();
        }

        public void OnChangeEvent(object sender, StateChangeEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[] { "Change" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            // Both branches pass the overloaded OnChangeEvent. C# picks the overload whose
            // parameters match the delegate, so ChangeHandler gets the ChangeEventArgs one and
            // StateChangeHandler the StateChangeEventArgs one.
            if (delegateType.Equals(typeof(ChangeHandler)))
                return new ChangeHandler(OnChangeEvent);
            else if (delegateType.Equals(typeof(StateChangeHandler)))
                return new StateChangeHandler(OnChangeEvent);
            return base.GetEventDelegate(delegateType);
        }
    }
}
