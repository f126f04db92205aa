using System;

using MelveLor.Commands;

namespace MelveLor.Forms.Printing
{
	/// <summary>
	/// Agent to fire events including commands of component 'PrintHandler'
	/// </summary>
	public class PrintHandlerEventAgent: EventAgent
	{
	    /// <summary>
		/// Default constructor, initializing a new instance of PrintHandlerEventAgent
		/// </summary>
		public PrintHandlerEventAgent() : base()
		{}

		/// <summary>
		/// Constructor getting the name of the event to proceed
		/// </summary>
		///<param name="eventName">event to handle</param>
		public PrintHandlerEventAgent(string eventName) : base(eventName)
		{}

		/// <summary>
		/// Constructor getting the name of the event to proceed
		/// </summary>
		///<param name="eventName">event to handle</param>
		public PrintHandlerEventAgent(string eventName, CommandCollection commands) : base(eventName, commands)
		{}

		
		
		/// <summary>
		/// Gives a overview of all supported events of PrintHandler
		/// </summary>
		/// <returns>String array containing the supported events</returns>
		public override string[] GetSupportedEvents()
		{
			// The agent advertises exactly these two event names. A new array is built on every
			// call, so a caller may change the returned array without affecting later calls.
			return new string[2]{"PrintingSucceeded", "PrintingFailed"};
		}
	}
}
