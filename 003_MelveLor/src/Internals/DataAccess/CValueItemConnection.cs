/*
 * Shares one data-access Item among several clients that register under the same item name. The
 * first AddClient creates, names and attaches the Item and subscribes to its Change event. Later
 * calls only store the client reference and an optional value-change handler. Item changes arrive
 * in ItemChangeHandler and are passed on to the chained handlers as InternalValueChangeEventArgs
 * tagged with this connection's handle, and FireEvents re-sends the current state on demand.
 * RemoveClient unsubscribes and detaches the Item once the client list is empty, and its returned
 * count lets the owner drop the connection.
 */
using System;
using System.Collections;
using MelveLor.DataAccess;
using Item = MelveLor.DataAccess.Item;

namespace MelveLor.Internals.DataAccess {
    #region CItemConnection
    /// <summary>
    /// One item/Multiple clients
    /// </summary>
    internal class CValueItemConnection
    {
        #region Constructor / Destructor
       
        /// <summary>
        /// The source is kept for the Item that the first AddClient call creates. No Item exists
        /// yet, so Value returns null and SetValue does nothing until a client has been added.
        /// </summary>
        internal CValueItemConnection(ItemSource source) {
            m_Clients = new ArrayList();
            m_usedIn = source;
        }

        #endregion  // Constructor Destructor

        #region Local Functions
        /// <summary>
        /// Add one client to connection
        /// </summary>
        internal Int64 AddClient(string strItem, Object ItemRef, InternalValueChangeEventHandler processValueChange, out ItemAssignment assignement) {
            // assignement stays null on every early return, so callers get null together with the
            // 0 handle.
            assignement = null;
            if (strItem==null||strItem.Length==0) return 0;

            // An empty m_strItem means no Item is bound yet. It is set only after the Item proved
            // valid and was attached, so a failed attempt leaves the connection unbound and a
            // later call can try again.
            if (m_strItem==null||m_strItem.Length==0)
            {
                m_Item = new Item();
                m_Item.UsedIn = m_usedIn;
                m_Item.Name = strItem;
                if (!m_Item.IsValid)
                    return 0;
            
                //Add Change notification
                m_Item.Change += new ChangeHandler (ItemChangeHandler);
                //activate 
                m_Item.Attach ();

                // The handle is this connection object's hash code, so every client of the same
                // connection gets the same value; CValueItemSink uses it as the key of its handle
                // table.
                m_lItemHandle = GetHashCode();
                //save the new item
                m_strItem = strItem;
            }
            else if (strItem!=m_strItem) {
                // A connection serves exactly one item name; a different name is refused with
                // handle 0 and nothing is added.
                return 0;
            }

            //save the client
            m_Clients.Add(ItemRef);
            //add a new change handler
            if (processValueChange!=null)
                ValueChangeChain += processValueChange;

            // For an existing connection this is the assignment of the Item created on the first
            // call.
            assignement = m_Item.Assignement;

            return m_lItemHandle;
        }

        /// <summary>
        /// Remove one client from item by item-string
        /// </summary>
        internal int RemoveClient(string strItem, Object ItemRef)
        {
            // The item is detached only when the last client is removed, so remaining clients
            // keep receiving changes.
            if (m_strItem!=null && m_strItem.Length>0 && strItem==m_strItem) {
                //remove client
                m_Clients.Remove(ItemRef);
                // ArrayList.Remove ignores an ItemRef it does not hold, so removing an unknown
                // client leaves the count unchanged and cannot detach an Item that is still in
                // use.
                if (m_Clients.Count==0 && m_Item.IsValid) {
                    //remove change notification
                    m_Item.Change -= new ChangeHandler (ItemChangeHandler);
                    m_Item.Detach();
                }
                
            }
            // The count is returned even when the name does not match, so the caller sees the
            // unchanged number of clients.
            return m_Clients.Count;
        }

        /// <summary>
        /// Remove one client from item by item-handle
        /// </summary>
        internal int RemoveClient(long lItemHandle, Object ItemRef)
        {
            // Same rules as the name overload, but matched on the value AddClient returned, for
            // callers that kept only the handle.
            if (m_lItemHandle==lItemHandle){
                //remove client
                m_Clients.Remove(ItemRef);
                if (m_Clients.Count==0 && m_Item.IsValid) {
                    //remove change notification
                    m_Item.Change -= new ChangeHandler (ItemChangeHandler);
                    m_Item.Detach();
                }
            }
            
            //return clients amount
            return m_Clients.Count;
        }

        /// <summary>
        /// Return value of item
        /// </summary>
        internal Object Value 
        {
            // Returns null when no Item was ever created, for example after AddClient failed at
            // the validity check.
            get{
                if (m_Item == null)
                    return null;
                
                return m_Item.Value;
            }
        }

        /// <summary>
        /// Set Value of item
        /// </summary>
        internal void SetValue(Object objNewValue, ChangeSources source)
        {
            if (m_Item == null)
                return;
            m_Item.WriteValue(objNewValue, source);
        }
        
        /// <summary>
        /// Set recipe Value of item
        /// </summary>
        internal bool SetRecipeValue(Object newValue)
        {
            if (m_Item == null)
                return false;
            // Returns the result of WriteValue, or false when no Item exists, so a recipe caller
            // can tell that a write was refused.
            return m_Item.WriteValue(newValue, ChangeSources.Recipe);
        }

        internal object GetRecipeZeroValue()
        {
            if (m_Item == null)
                return null;
            // Looks up the configuration entry for the bound item name; a missing Item or an
            // unknown name gives null rather than a zero.
            DataItem dataItem = DAC.SysConti.GetItem(m_Item.Name);
            if (dataItem == null)
                return null;
            OPCTypeHelper optTypeConvertor = new OPCTypeHelper(dataItem.CanonicalOPCType);
            // The helper built from the item's canonical OPC type is asked for a typed object for
            // 0, so the returned zero follows that type instead of being a plain Int32.
            return optTypeConvertor.GetTypedZeroObject(0);
        }

        /// <summary>
        /// Property for item string
        /// </summary>
        internal string Item
        {
            get{return m_strItem;}
        }
        
        /// <summary>
        /// Property for item handle
        /// </summary>
        internal long ItemHandle
        {
            get{return m_lItemHandle;}
        }

        /// <summary>
        /// Multicast chain of the clients' handlers; AddClient appends each non-null handler to it.
        /// </summary>
        private event InternalValueChangeEventHandler ValueChangeChain;

        #endregion  // Local Functions

        #region Event Handlers
        private void ItemChangeHandler (object sender, ChangeEventArgs e) {
            try
            {
                // Value, quality and time stamp are copied from the Item's event, with the handle
                // added so that a handler shared by several connections can tell them apart.
                InternalValueChangeEventArgs connectionEvent = new InternalValueChangeEventArgs(m_lItemHandle, e.Value, e.Quality, e.TimeStamp);
                if (ValueChangeChain != null)
                    ValueChangeChain(this, connectionEvent);
            }
            catch (Exception ex)
            { 
                // Exceptions from subscribers are logged instead of being thrown back into the
                // Item's change notification. A throwing handler also ends the multicast call, so
                // handlers after it miss that change.
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", ex, string.Format("ValueItemSink.ItemChangeHandler <{0}>",Item), ex.Message);
            }
        }
        #endregion  // Event Handlers

        #region Variables Declaration
        /// <summary>
        /// This initializer is overwritten by the constructor argument.
        /// </summary>
        private ItemSource      m_usedIn = ItemSource.Application;
        private string          m_strItem;      //item name
        private long            m_lItemHandle;  //Item Key
        /// <summary>
        /// Client references are used only for counting and removal; nothing in this class calls
        /// them.
        /// </summary>
        private ArrayList       m_Clients;      //clients of connection
        private Item            m_Item;         //Item
        #endregion  // Variables Declaration


        #region Methods
        /// <summary>
        /// Pushes the Item's current value, quality and time stamp to all chained handlers without
        /// a change having occurred; CValueItemSink.FireEvents calls this for each registered
        /// connection.
        /// </summary>
        internal void FireEvents() {
            if (m_Item == null)
                return;

            try {
                if (ValueChangeChain != null)
                    ValueChangeChain(this, new InternalValueChangeEventArgs(m_lItemHandle, m_Item.Value, m_Item.Quality, m_Item.TimeStamp));
            }
            catch (Exception ex) { 
                // Logged the same way as in ItemChangeHandler, including that method's name in the
                // message text.
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", ex, string.Format("ValueItemSink.ItemChangeHandler <{0}>",Item), ex.Message);
            }
        }
        #endregion
    }
    #endregion  // CItemConnection
}
