/*
 * Links one named event of some object to a collection of commands. Attach gets a handler from the
 * virtual GetEventDelegate, keyed on the event's delegate type, and registers it through the
 * EventDescriptor; every handler ends in ExecuteCommands. Subclasses add handlers for their own
 * delegate types and list event names in GetSupportedEvents. The source and descriptor are kept so
 * that Detach can remove the handler again.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using MelveLor.Commands;

namespace MelveLor.Forms {
	[TypeConverter(typeof(EventAgentConverter))]
	public class EventAgent : ICloneable, System.IDisposable {
		protected object _eventSource;
		protected EventDescriptor _eventDescriptor;
		protected string _event = "";
		protected CommandCollection _commands = new CommandCollection();

		public EventAgent() { }
		public override String ToString() {
			if (_event.Length == 0)
				return base.ToString();
			
			return _event + " EventAgent";
		}
		public EventAgent(string eventName) {
			_event = eventName;
		}
		public EventAgent(string eventName, CommandCollection commands) {
			_event = eventName;
			_commands = commands;
		}
		public string Event {
			get { return _event; }
			set {
				_event = value;
			}
		}

		public virtual void OnEvent(object sender, EventArgs e) {
			ExecuteCommands();
		}
		public void ExecuteCommands() {
			Commands.ExecuteCommands();
		}

		public virtual string[] GetSupportedEvents() {
			return null;
		}

		public virtual string GetDefaultEvent() {
			return "";
		}

		public virtual System.Delegate GetEventDelegate(System.Type delegateType) {
			if (delegateType.Equals(typeof(EventHandler))) {
				return new EventHandler(OnEvent);
			}
			// Null means the delegate type is unsupported, and Attach and Detach then register or
			// remove nothing.
			return null;
		}

		public void Attach(object eventSource, EventDescriptor eventDescriptor) {
			// Detaching first keeps each agent registered on at most one source at a time.
			Detach();
			_eventSource = eventSource;
			_eventDescriptor = eventDescriptor;
			Commands.InitializeCommands();
			try {
				System.Delegate d = GetEventDelegate(_eventDescriptor.EventType);
				if (d != null)
					_eventDescriptor.AddEventHandler(_eventSource, d);
			} catch (Exception ex) {
				// Exceptions from the lookup or registration are caught and dropped, so a failed
				// registration leaves the agent without a handler instead of throwing.
				ex.Message.ToString();
			}
		}

		public void Detach() {
			if (_eventDescriptor != null && _eventSource != null) {
				try {
					// A freshly made delegate can remove the earlier one because delegates compare
					// equal when their target and method match.
					System.Delegate d = GetEventDelegate(_eventDescriptor.EventType);
					if (d != null)
						_eventDescriptor.RemoveEventHandler(_eventSource, d);
				} catch (Exception ex) {
					ex.Message.ToString();
				}
				_eventSource = null;
				_eventDescriptor = null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		public CommandCollection Commands {
			get { return _commands; }
		}

		#region ICloneable Member

		public object Clone() {
			Type agentType = GetType();
			// Each subclass needs a (string, CommandCollection) constructor; every agent class
			// here has one.
			return Activator.CreateInstance(agentType, new object[] { Event, Commands.Clone() });
		}

		#endregion

		#region IDisposable Member

		public void Dispose() {
			// Disposes the commands only; it does not detach from the event source.
			foreach (ICommand command in _commands) {
				command.Dispose();
			}
		}

		#endregion
	}
}
