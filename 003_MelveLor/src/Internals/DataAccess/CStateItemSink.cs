/*
 * Keeps the single process-wide registry of state item connections, indexed twice: by item name
 * and by the handle a connection returns on its first successful AddClient. AddConnection reuses
 * the connection for a known name, or creates one and records it in both tables only when a
 * nonzero handle comes back. Every accessor looks the connection up by name or handle and forwards
 * to it. When nothing is registered, accessors return false, 0, quality 0 or DateTime.MinValue.
 * ReleaseConnection removes both table entries once the connection reports no clients left, so the
 * two tables stay in step.
 */
using System;
using System.Collections;

using MelveLor;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// DataAccess interne Klasse.
	/// 
	/// Es verwaltet Ausprägungen von State-Objekten (z.B. PC9-Variable),
	/// wenn sich eine Ausprägung ändert, wird der angemeldete Client benachrichtigt.
	/// 
	/// Die Klasse selbst ist als Singleton ausgeführt, d.H. es existiert innerhalb einer 
	/// .NET-Anwendung nur einmal pro Client-Prozess.
	/// 
	/// </summary>
	internal class CStateItemSink
	{
		#region Singleton
		/// <summary>
		/// Created lazily on the first read of GlobalInstance; the flag, not a null test, decides
		/// whether to create it.
		/// </summary>
		private static CStateItemSink m_ItemSink=null;
		private static bool m_bHasInstance = false;
		#endregion

		/// <summary>
		/// Item name to connection.
		/// </summary>
		private Hashtable m_ItemConnections = new Hashtable();
		/// <summary>
		/// Connection handle (boxed long) to the same connection objects as the name table.
		/// </summary>
		private Hashtable m_ItemHandleConnections = new Hashtable();

		private CStateItemSink()
		{
		}

		internal static CStateItemSink GlobalInstance
		{
			get 
			{
				if (!m_bHasInstance)
				{
					m_ItemSink = new CStateItemSink();
					m_bHasInstance = true;
				}
				return (m_ItemSink);
			}
		}

		/// <summary>
		/// Returns the connection handle, or 0 on failure. A new connection whose first AddClient
		/// fails is discarded, so a later call with the same name tries again. For a known name the
		/// existing connection decides, and a repeated client only adds another reference.
		/// </summary>
		internal long AddConnection(string strItem,
			object ItemRef,
			InternalStateChangeEventHandler processStateChange,
			ItemSource source)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
			{
				long lHandle = 0;
				conn = new CStateItemConnection(source);
				lHandle = conn.AddClient(strItem,ItemRef,processStateChange);
				if (lHandle != 0)
				{
					m_ItemConnections.Add(strItem,conn);
					m_ItemHandleConnections.Add(lHandle,conn);
				}
				return (lHandle);
			}
			return conn.AddClient(strItem,ItemRef,processStateChange); 
		}

		internal void ReleaseConnection(string strItem,object ItemRef,
			InternalStateChangeEventHandler processStateChange)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return;
			// RemoveClient returns the number of clients left; at zero the connection has already
			// detached its item, so both index entries are removed together.
			if (conn.RemoveClient(strItem,ItemRef,processStateChange) <= 0)
			{
				m_ItemHandleConnections.Remove(conn.ItemHandle);
				m_ItemConnections.Remove(strItem);
			}
		}

		internal void ReleaseConnection(long lItemHandle,object ItemRef,
			InternalStateChangeEventHandler processStateChange)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return;
			if (conn.RemoveClient(lItemHandle,ItemRef,processStateChange) <= 0)
			{
				m_ItemHandleConnections.Remove(conn.ItemHandle);
				// The name key is taken from the connection, since the caller only supplies the
				// handle.
				m_ItemConnections.Remove(conn.Item);
			}
		}

		internal bool GetBit(string strItem,int nBit)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return false;
			return conn.GetBit(nBit);
		}

		internal bool GetBit(long lItemHandle,int nBit)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return false;
			return conn.GetBit(nBit);
		}

		/// <summary>
		/// The outputs are preset to quality 0 and DateTime.MinValue, which remain when the name is
		/// unknown and false is returned.
		/// </summary>
		internal bool GetQandT(string strItem,out OPCQuality quality,out DateTime timeStamp)
		{
			quality = new OPCQuality(0);
			timeStamp = DateTime.MinValue;

			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return false;
			quality = conn.Quality;
			timeStamp = conn.TimeStamp;
			return true;
		}

		internal bool GetQandT(long lItemHandle,out OPCQuality quality,out DateTime timeStamp)
		{
			quality = new OPCQuality(0);
			timeStamp = DateTime.MinValue;

			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return false;
			quality = conn.Quality;
			timeStamp = conn.TimeStamp;
			return true;
		}

		internal void SetBit(string strItem,int nBit,bool bOnOff,MelveLor.DataAccess.ChangeSources source)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return;
			conn.SetBit(nBit,bOnOff,source);
		}

		internal void SetBit(long lItemHandle,int nBit,bool bOnOff,MelveLor.DataAccess.ChangeSources source)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return;
			conn.SetBit(nBit,bOnOff,source);
		}

		internal ulong GetValue(string strItem)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return 0;
			// A return of 0 does not distinguish an unknown item from a genuine zero value.
			return conn.Value;
		}

		internal ulong GetValue(long lItemHandle)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return 0;
			return conn.Value;
		}

		internal void SetValue(string strItem,ulong ulNewValue,MelveLor.DataAccess.ChangeSources source)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemConnections[strItem]) == null)
				return;
			conn.SetValue(ulNewValue,source);
		}

		internal void SetValue(long lItemHandle,ulong ulNewValue,MelveLor.DataAccess.ChangeSources source)
		{
			CStateItemConnection conn;
			if ((conn = (CStateItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
				return;
			conn.SetValue(ulNewValue,source);
		}

		/// <summary>
		/// Re-sends the current value, quality and time stamp of every registered connection to its
		/// subscribers, whether or not anything changed.
		/// </summary>
		internal void FireEvents()
		{
			foreach(CStateItemConnection conn in m_ItemConnections.Values)
				conn.FireEvents();
		}
	} // CStateItemSink
}
