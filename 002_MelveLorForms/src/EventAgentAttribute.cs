/*
 * Class-level attribute that records an event agent Type, exposed read-only through
 * EventAgentType.
 */
using System;

namespace MelveLor.Forms {
	[AttributeUsage(AttributeTargets.Class)]
	public class EventAgentAttribute : Attribute {
		private Type _eventAgentType;

        public EventAgentAttribute(Type eventAgentType) {
			_eventAgentType = eventAgentType;
		}

		public Type EventAgentType { 
			get { return _eventAgentType; }
		}
	}
}
