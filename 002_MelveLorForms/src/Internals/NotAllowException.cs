/*
 * Exception that refuses an operation and carries an information text, empty unless given; the
 * text is not passed on to Exception's Message.
 */
using System;

namespace MelveLor.Forms.Internals
{
	public class NotAllowException : Exception
	{
		#region Member

		private string infoText = "";

		#endregion

		#region Constructor

		public NotAllowException()
		{}

		public NotAllowException(string info)
		{
			this.infoText = info;
		}

		#endregion

		#region Public Properties

		public string InformationText
		{
			get {  return this.infoText; }
		}

		#endregion
	}
}
