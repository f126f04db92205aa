/*
 * Represents one attached state item that several clients share. The first successful AddClient
 * creates and attaches a StateItem under the given name and takes a handle. Later calls with the
 * same name only register another client and an optional change handler. Item changes arrive in
 * ItemChangeHandler and are re-sent to the combined handler chain, tagged with the handle, and
 * FireEvents pushes the current state the same way on demand. When the last client is removed, by
 * name or by handle, the item is detached and its change subscription dropped.
 */
using System;
using System.Collections;

using MelveLor;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Verwaltet eine State-Objekt-Verbindung
	/// ( z.B. Variablen im PC9, Register o.ä. ) Unter einer Verbindung können mehrere
	/// Clients angemeldet werden. Solange ein Client angemeldet ist, existiert die
	/// Verbindung weiter
	/// </summary>
	internal class CStateItemConnection
	{
		private ItemSource m_usedIn;
		private string m_strItem;
		private long m_lItemHandle;
		/// <summary>
		/// Combined handler chain of every client that passed a non-null handler; it is invoked
		/// with this connection as sender.
		/// </summary>
		private InternalStateChangeEventHandler er;
		/// <summary>
		/// Client references as registered; duplicates are kept, and the count decides when the
		/// item is detached.
		/// </summary>
		private ArrayList m_Clients;
		private StateItem m_Item;

		internal CStateItemConnection(ItemSource source)
		{
			m_Clients = new ArrayList();
			m_usedIn = source;
		}
		public override string ToString()
		{
			return m_strItem == null ? "" : m_strItem;
		}

		/// <summary>
		/// Returns the connection handle, or 0 when the name is empty, the item is invalid or fails
		/// to attach, or the name differs from the one already bound. Only the first successful
		/// call creates the item.
		/// </summary>
		internal long AddClient(string strItem,object ItemRef,
			InternalStateChangeEventHandler processStateChange)
		{
			if (strItem==null || strItem.Length==0)
				return 0;
			if (m_strItem==null || m_strItem.Length==0)
			{
				m_Item = new StateItem();
				m_Item.UsedIn = m_usedIn;
				m_Item.Name = strItem;
				if (!m_Item.IsValid)
					return 0;
				m_Item.Change += new StateChangeHandler(this.ItemChangeHandler);
				if (m_Item.Attach())
				{
					// The handle is the connection's own hash code, so every client of this item
					// receives the same value.
					m_lItemHandle = GetHashCode();
					m_strItem = strItem;
				}
				else
					return 0;
			}
			else
			{
				// Once a name is bound, any other name is refused with 0 and no client is added.
				if (strItem != m_strItem)
					return 0;
			}
			m_Clients.Add(ItemRef);
			if (processStateChange!=null)
				er += processStateChange;
			return (m_lItemHandle);
		}

		internal int RemoveClient(string strItem,object ItemRef,
			InternalStateChangeEventHandler processStateChange)
		{
			if (m_strItem != null && m_strItem.Length>0 && strItem==m_strItem)
			{
				m_Clients.Remove(ItemRef);
				// Only the removal of the last client detaches the item; ArrayList.Remove drops a
				// single occurrence, so a client added twice must be removed twice.
				if (m_Clients.Count==0 && m_Item.IsValid)
				{
					m_Item.Detach();
					m_Item.Change -= new StateChangeHandler(ItemChangeHandler);
				}
				if (processStateChange!=null)
					er -= processStateChange;
			}
			// The remaining count lets the sink drop the connection once it reaches zero.
			return (m_Clients.Count);
		}

		/// <summary>
		/// Same as the name overload but matched by handle; it also checks that m_Item exists
		/// before detaching.
		/// </summary>
		internal int RemoveClient(long lItemHandle,object ItemRef,
			InternalStateChangeEventHandler processStateChange)
		{
			if (m_lItemHandle==lItemHandle)
			{
				m_Clients.Remove(ItemRef);
				if (m_Clients.Count==0 && m_Item != null && m_Item.IsValid)
				{
					m_Item.Detach();
					m_Item.Change -= new StateChangeHandler(ItemChangeHandler);
				}
				if (processStateChange!=null)
					er -= processStateChange;
			}
			return (m_Clients.Count);
		}

		internal bool GetBit(int nBit)
		{
			if (m_Item == null)
				return false;
			bool bState;
			m_Item.GetBitState((short)nBit,out bState);
			return (bState);
		}

		internal void SetBit(int nBit,bool bOnOff,
			MelveLor.DataAccess.ChangeSources source)
		{
			if (m_Item == null)
				return;
			m_Item.SetBitState((short)nBit,bOnOff,source);
		}

		internal ulong Value
		{
			get 
			{
				if (m_Item==null)
					return 0;
				return ((ulong)(m_Item.Value));
			}
		}

		internal void SetValue(ulong ulVal,MelveLor.DataAccess.ChangeSources source)
		{
			if (m_Item == null)
				return;
			// Unchecked cast: values above long.MaxValue reach the item as negative longs with the
			// same bit pattern.
			m_Item.WriteValue((long)ulVal,source);
		}

		internal OPCQuality Quality
		{
			get 
			{
				if (m_Item==null)
					return new OPCQuality(0);
				return (m_Item.Quality);
			}
		}

		internal DateTime TimeStamp
		{
			get 
			{
				if (m_Item==null)
					return DateTime.MinValue;
				return (m_Item.TimeStamp);
			}
		}

		internal string Item
		{
			get {return (m_strItem);}
		}

		internal long ItemHandle
		{
			get {return (m_lItemHandle);}
		}

		#region Events

		event InternalStateChangeEventHandler StateChangeChain
		{
			[System.Runtime.CompilerServices.MethodImplAttribute
			(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				er += value;
			}

			[System.Runtime.CompilerServices.MethodImplAttribute
			(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				er -= value;
			}
		}

		/// <summary>
		/// Forwards item changes together with the handle so subscribers can tell connections
		/// apart; exceptions thrown by subscribers are logged, not passed back to the item.
		/// </summary>
		private void ItemChangeHandler(object sender,StateChangeEventArgs e)
		{
			try
			{
				if (er != null)
					er(this,new InternalStateChangeEventArgs(m_lItemHandle,e.Value,e.Quality,e.TimeStamp));
			}
			catch (Exception oEx)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess,
					EventCategory.Error,"DataAccess.Exception",oEx, 
					string.Format("StateItemSink.ItemChangeHandler <{0}>",Item),
					oEx.Message);
			}
		}

		/// <summary>
		/// Raises the chain with the item's current value, quality and time stamp even when nothing
		/// changed; before attachment it does nothing.
		/// </summary>
		internal void FireEvents()
		{
			if (m_Item==null)
				return;

			try
			{
				if (er != null)
					er(this,new InternalStateChangeEventArgs(
						m_lItemHandle,m_Item.Value,m_Item.Quality,m_Item.TimeStamp));
			}
			catch (Exception oEx)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess,
					EventCategory.Error,"DataAccess.Exception",oEx, 
					string.Format("StateItemSink.ItemChangeHandler <{0}>",Item),
					oEx.Message);
			}
		}
		#endregion
	}
}
