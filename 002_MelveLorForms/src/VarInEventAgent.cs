/*
 * Extends the editable-control events with LimitMinViolation and LimitMaxViolation. Any event
 * typed VarInLimitEventHandler binds to OnLimit, which runs the commands without reading its
 * arguments, so the two limit events cannot be told apart there. Other delegate types, including
 * the change, focus and mouse events, go through InputControlEventAgent.
 */
using System;
using MelveLor.DataAccess;
using MelveLor.Commands;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelveLor.Forms {
    [TypeConverter(typeof(EventAgentConverter))]
    public class VarInEventAgent : InputControlEventAgent {
        public VarInEventAgent() {}
        public VarInEventAgent(string eventName) : base(eventName) {}
        public VarInEventAgent(string eventName, CommandCollection commands) : base(eventName, commands) {}

        public void OnLimit(object sender, VarInLimitEventArgs e) {
            ExecuteCommands();
        }

        public override string[] GetSupportedEvents() {
            return new string[9] { "MouseUp", "MouseDown", "Click", "DoubleClick", "GotFocus", "LostFocus",
                "LimitMinViolation", "LimitMaxViolation", "ChangedByEditing" };
        }

        public override System.Delegate GetEventDelegate(System.Type delegateType) {
            if (delegateType.Equals(typeof(VarInLimitEventHandler)))
                return new VarInLimitEventHandler(OnLimit);
            return base.GetEventDelegate(delegateType);
        }
    }
}
