/*
 * Holds event agents both in list order and in a Hashtable keyed by event name, so agents can be
 * found by name and Add rejects a second agent for the same name. AttachEvents looks up the
 * source's events through TypeDescriptor and attaches each agent whose name matches. DetachEvents
 * and Dispose walk the list. A converter lets the designer describe the collection as a
 * constructor call.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;

using System.ComponentModel.Design.Serialization;
using System.Reflection;
namespace MelveLor.Forms {
	[Editor("MelveLor.Forms.Design.EventAgentCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	[TypeConverter(typeof(EventAgentCollectionConverter))]
	public class EventAgentCollection : System.Collections.CollectionBase, ICloneable, System.IDisposable {
		private object _eventSource;
		/// <summary>
		/// Maps an event name to its agent and must change together with List; Add, Remove, the int
		/// indexer and OnClear keep them in step.
		/// </summary>
		private Hashtable _eventAgents = new Hashtable();

		public EventAgentCollection() {
		}

		public void Add(EventAgent eventAgent) {
			// An agent whose event name is already in the map throws ArgumentException, e.g. a
			// second Click agent. The key is taken at this moment, so renaming an agent later does
			// not rekey the map.
			if (eventAgent != null && !_eventAgents.Contains(eventAgent.Event)) {
				if (!_eventAgents.Contains(eventAgent.Event)) {
					List.Add(eventAgent);
					_eventAgents.Add(eventAgent.Event, eventAgent);
				} else
					throw new ArgumentException(String.Format("The collection already contains the {0} event", eventAgent.Event), "eventAgent");
			} else
				throw new ArgumentException(String.Format("The collection already contains the {0} event", eventAgent.Event), "eventAgent");
		}
		public void AddRange(EventAgent[] eventAgent) {
			// Stops at the first rejected agent; the agents added before it stay in the
			// collection.
			foreach (EventAgent agent in eventAgent) {
				Add(agent);
			}
		}

		public void Remove(EventAgent eventAgent) {
			if (eventAgent != null) {
				List.Remove(eventAgent);
				_eventAgents.Remove(eventAgent.Event);
			}
		}

		public EventAgent this[int index] {
			get { return (EventAgent)List[index]; }
			// Setting by index also moves the name map from the replaced agent to the new one.
			set {
				EventAgent old = (EventAgent)List[index];
				List[index] = value;
				// The old key is removed first, so replacing an agent with one of the same name
				// leaves the new entry in the map.
				_eventAgents.Remove(old.Event);
				_eventAgents[value.Event] = value;
			}
		}

		public EventAgent this[string index] {
			// Returns null when no agent has that name, because a Hashtable yields null for a
			// missing key.
			get { return (EventAgent)_eventAgents[index]; }
		}

		public void AttachEvents(object eventSource) {
			EventDescriptorCollection descrCollection = System.ComponentModel.TypeDescriptor.GetEvents(eventSource);
			_eventSource = eventSource;
			foreach (EventAgent eventAgent in List) {
				// EventDescriptorCollection returns null for an unknown name, so an agent naming
				// an event the source lacks stays unattached.
				EventDescriptor descriptor = descrCollection[eventAgent.Event];
				if (descriptor != null)
					eventAgent.Attach(eventSource, descriptor);
			}
		}

		public void DetachEvents() {
			foreach (EventAgent eventAgent in List) {
				eventAgent.Detach();
			}
		}

		public override String ToString() {
			String r = "";
			foreach (EventAgent agent in List) {
				r += "; " + agent.Event;
			}
			// E.g. Click and Load build "; Click; Load", and dropping the first two characters
			// gives "Click; Load"; an empty collection gives an empty string.
			if (r.Length > 0)
				r = r.Substring(2);
			return r;
		}

		public EventAgent[] ToArray() {
			ArrayList list = new ArrayList(List);
			return (EventAgent[])list.ToArray(typeof(EventAgent));
		}

		#region ICloneable Member

		public object Clone() {
			EventAgentCollection r = new EventAgentCollection();
			foreach (EventAgent agent in this) {
				// Clones keep their event names, so they cannot clash in the new collection.
				r.Add((EventAgent)agent.Clone());
			}
			return r;
		}

		#endregion

		#region IDisposable Member

		public void Dispose() {
			foreach (EventAgent eventAgent in List) {
				eventAgent.Dispose();
			}

		}

		#endregion

		#region OnClear, OnClearComplete
		/// <summary>
		/// Clear empties List and resets the name map with it.
		/// </summary>
		protected override void OnClear() {
			base.OnClear();
			_eventAgents.Clear();
		}

		protected override void OnClearComplete() {
			base.OnClearComplete();
		}
		#endregion
	}

	class EventAgentCollectionConverter : TypeConverter {

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			try {
				// Builds a constructor call that takes EventAgent[] when the collection type has
				// such a constructor; otherwise, or if anything throws, the base conversion is
				// used.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is EventAgentCollection) {
					EventAgentCollection agentValue = (EventAgentCollection)value;
					Type valueType = value.GetType();

					ConstructorInfo constructor;
					constructor = valueType.GetConstructor(new Type[] { typeof(EventAgent[]) });
					if (constructor != null) {
						return new InstanceDescriptor(constructor, new object[] { agentValue.ToArray() });
					}
				}
			} catch { };
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
