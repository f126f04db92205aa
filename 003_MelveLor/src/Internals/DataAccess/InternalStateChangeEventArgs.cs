/*
 * Carries one change notification from a state item connection: the connection handle, the new
 * value as long, its OPC quality and its time stamp, all fixed at construction and read-only
 * afterwards. The delegate below is the signature used by connection handler chains, with the
 * connection as sender.
 */
using System;

namespace MelveLor.Internals.DataAccess
{
	#region internal StateChangeEventArgs, StateChangeEventHandler 

	internal class InternalStateChangeEventArgs : EventArgs
	{
		private long m_lItemHandle;
		private long m_lNewValue;
		private MelveLor.DataAccess.OPCQuality m_Quality;
		private System.DateTime m_dtTimeStamp;

		internal InternalStateChangeEventArgs(long lItemHandle,long lNewValue,MelveLor.DataAccess.OPCQuality Quality,System.DateTime dtTimeStamp)
		{
			m_lItemHandle = lItemHandle;
			m_lNewValue = lNewValue;
			m_Quality = Quality;
			m_dtTimeStamp = dtTimeStamp;
		}

		internal long ItemHandle
		{
			get{return (m_lItemHandle);}
		}
		internal long NewValue
		{
			get{return (m_lNewValue);}
		} 
		internal MelveLor.DataAccess.OPCQuality Quality
		{
			get{return (m_Quality);}
		}
		internal System.DateTime TimeStamp
		{
			get{return (m_dtTimeStamp);}
		}
	}

	/// <summary>
	/// Handles the state change of an item connection of the state item sink.
	/// </summary>
	internal delegate void InternalStateChangeEventHandler(object sender, InternalStateChangeEventArgs e);

	#endregion
}
