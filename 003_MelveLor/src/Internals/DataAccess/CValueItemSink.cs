/*
 * Keeps a process-wide registry of CValueItemConnection objects, one per item name, indexed both
 * by name and by the handle the connection returned for its first client. Clients register through
 * AddConnection and release through either key. Reads and writes are routed to the matching
 * connection, and unknown keys are ignored or answered with a default. A connection enters both
 * tables only after a successful first client and leaves both when its client count drops to zero,
 * which keeps the two tables in step. FireEvents replays the current state of every registered
 * connection.
 */
using System;
using System.Collections;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess
{
	///<summary>
	///Item Sink. For One Item-Many Clients
	/// </summary>
	/// 
	internal class CValueItemSink
	{
        private static CValueItemSink	m_ItemSink = null;
		private static bool	m_bHasInstance = false;

        private CValueItemSink () 
        {
        }

        /// <summary>
        /// Created on first access; the constructor is private, so this property is the only way to
        /// obtain an instance.
        /// </summary>
        internal static CValueItemSink GlobalInstance 
        { 
            get {
                if (!m_bHasInstance)
                {
                    m_ItemSink = new CValueItemSink ();
                    m_bHasInstance = true;
                }
                return m_ItemSink;
            }
        }
        #region Variables Declaration

		/// <summary>
		/// Item name to connection.
		/// </summary>
		Hashtable           m_ItemConnections = new Hashtable ();
        /// <summary>
        /// Handle (a boxed long) to the same connection objects.
        /// </summary>
        Hashtable           m_ItemHandleConnections = new Hashtable();
		#endregion

		#region Methods
		/// <summary>
		/// Add a connection
		/// </summary>
        internal long AddConnection (string strItem, Object ItemRef, 
            InternalValueChangeEventHandler processValueChange, ItemSource source, out ItemAssignment assignement) {
            assignement = null;
            CValueItemConnection Connection;
			// A Hashtable lookup of a missing name returns null, which marks the first client for
			// this name.
			if ((Connection=(CValueItemConnection)m_ItemConnections[strItem])==null)
			{
				//add a new connection
				Int64 lItemHandle = 0;
                    // The ItemSource takes effect only when the connection is created; later
                    // clients of the same name share the first caller's source.
                    Connection = new CValueItemConnection(source);
                    lItemHandle = Connection.AddClient(strItem, ItemRef, 
                    	processValueChange, out assignement);
				// A 0 handle means the name was empty or the Item was not valid. The new
				// connection is then dropped and never registered.
				if (lItemHandle != 0)
				{
                    m_ItemConnections.Add (strItem, Connection);
                    m_ItemHandleConnections.Add (lItemHandle, Connection);
				}
				return lItemHandle;
			}
			else {
                // An existing connection leaves the tables unchanged; its AddClient returns the
                // shared handle, or 0 for a mismatch.
                return Connection.AddClient(strItem, ItemRef, 
                    processValueChange, out assignement);
			}
		}

		/// <summary>
		/// Release a connection
		/// </summary>
        internal void ReleaseConnection (string strItem, Object ItemRef)
		{
            CValueItemConnection Connection;
            if ((Connection = (CValueItemConnection)m_ItemConnections[strItem]) == null)  //item doesn't exist
                return;

            // With no clients left, the connection is removed from both tables, so the next
            // AddConnection for this name builds a new one.
            if (Connection.RemoveClient (strItem, ItemRef) <= 0) {
                m_ItemHandleConnections.Remove (Connection.ItemHandle);
                m_ItemConnections.Remove (strItem);
            }
		}

		/// <summary>
		/// Release a connection
		/// </summary>
        internal void ReleaseConnection (long lItemHandle, Object ItemRef)
		{
            CValueItemConnection Connection;
            if ((Connection = (CValueItemConnection)m_ItemHandleConnections[lItemHandle])==null)  //item doesn't exist
                return;

            if (Connection.RemoveClient(lItemHandle, ItemRef) <= 0) {
                    //if no client connectd -> remove connection
                    m_ItemHandleConnections.Remove(Connection.ItemHandle);
                    // The name for the second table is read from the connection, because only the
                    // handle was supplied.
                    m_ItemConnections.Remove(Connection.Item);
                }
            }

		/// <summary>
		/// Get the Item-Value
		/// </summary>
        internal Object GetValue(string strItem)
		{
            CValueItemConnection Connection;
            // An unknown name gives a boxed Int32 0, whereas a registered connection without an
            // Item gives null.
            if ((Connection=(CValueItemConnection)m_ItemConnections[strItem])==null)  //item doesn't exist
                return (Int32)0;
			
			//Get Item from Connection
            return Connection.Value;
		}

		/// <summary>
		/// Get the Item-Value
		/// </summary>
        internal Object GetValue(long lItemHandle)
		{
            CValueItemConnection Connection;
            // Same defaults as the name overload.
            if ((Connection=(CValueItemConnection)m_ItemHandleConnections[lItemHandle])==null)  //item doesn't exist
                return (Int32)0;
			
			//Get Item from Connection
            return Connection.Value;
		}

		/// <summary>
		/// Set the Item-value
		/// </summary>
        internal void SetValue(string strItem, Object NewValue, ChangeSources source)
		{
            CValueItemConnection Connection;
            // Writes to unknown names are dropped without notice.
            if ((Connection=(CValueItemConnection)m_ItemConnections[strItem])==null)  //item doesn't exist
                return;
            
			//write value into Connection
            Connection.SetValue(NewValue, source);
		}

		/// <summary>
		/// Set the Item-value
		/// </summary>
        internal void SetValue(long lItemHandle, Object NewValue, ChangeSources source)
		{
            CValueItemConnection Connection;
            if ((Connection = (CValueItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
                return;

            Connection.SetValue(NewValue, source);
		}

        /// <summary>
		/// Set the Item-value
		/// </summary>
        internal void SetRecipeValue(string strItem, Object NewValue)
        {
            CValueItemConnection Connection;
            if ((Connection = (CValueItemConnection)m_ItemConnections[strItem]) == null)
                return;

            // The Boolean result of the connection's recipe write is discarded here.
            Connection.SetRecipeValue(NewValue);
        }

        /// <summary>
		/// Set the Item-value
		/// </summary>
        internal void SetRecipeValue(long lItemHandle, Object NewValue)
        {
            CValueItemConnection Connection;
            if ((Connection = (CValueItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
                return;

            Connection.SetRecipeValue(NewValue);
        }

        internal object GetRecipeZeroValue(long lItemHandle)
        {
            CValueItemConnection Connection;
            // This query exists only by handle; an unknown handle gives null.
            if ((Connection = (CValueItemConnection)m_ItemHandleConnections[lItemHandle]) == null)
                return null;

            return Connection.GetRecipeZeroValue();
        }

        #endregion

        #region Methods
        internal void FireEvents() {
            // Iterates the name table. Each connection catches and logs its own handler
            // exceptions, so one failing connection does not stop the loop.
            foreach (CValueItemConnection valueItemconnection in m_ItemConnections.Values)
                valueItemconnection.FireEvents();
        }
        #endregion

    }
}
