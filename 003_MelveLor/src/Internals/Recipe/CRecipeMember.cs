/*
 * Holds one recipe value that is bound by name to a data item and kept in step with that item,
 * recording each change in the parent recipe's diary. Connect must run first. It resolves the item
 * and either opens a kernel connection, whose handle serves reads, writes and change callbacks, or
 * keeps the DataItem itself with a typed zero start value. ReadValue and WriteValue then choose
 * the handle path or the DataItem path by the parent's SaveSPS flag, and return false when Connect
 * did not set up the path they need. m_bChanged marks a value not yet written and is cleared by
 * WriteValue; _changedFromFile marks file loads and is cleared only by GetAndResetChangedFromFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using MelveLor.DataAccess;
using MelveLor.UserManagement;

using MelveLor.Internals.DataAccess;
using MelveLor.Internals.Services;
using MelveLor.Internals.Recipe;
using MelveLor.Internals.UserManagement;

using MelveLor.Internals;

namespace MelveLor.Internals.Recipe
{
    //! \cond SILENT_EXCLUDE
    //! \endcond
    internal class CRecipeMember
    {
        private string m_strNameItem; //!< Name of the data item
        private object m_Value;  //!< Value of the data item
        private ItemAssignment m_itemAssigne;
        private RecipeSystemManager m_RecipeSystem;
        private CRecipeDefinition m_ParentRecipe;
        private CValueItemSink m_KernelConnection;
        private DataItem m_Item;
        /// <summary>
        /// Kernel connection handle; 0 means no connection, which makes the SaveSPS paths return
        /// false and Disconnect do nothing.
        /// </summary>
        private long m_lNameItemHandle;
        /// <summary>
        /// Set by each value change and cleared only after WriteValue succeeds, so an unforced
        /// write writes only members that changed.
        /// </summary>
        private bool m_bChanged;
        private bool _changedFromFile;
        /// <summary>
        /// Stays -1 until a caller assigns an order; this class only stores it.
        /// </summary>
        private int m_nSortID = -1;
        private bool m_isCreatedFromStruct = false;
        private bool m_isStruct = false;

        #region Construction

        /// <summary>
        /// Only reads the Name attribute, which does not move the reader. Any exception is logged
        /// as fatal and leaves a partly initialized member.
        /// </summary>
        internal CRecipeMember(XmlTextReader xmlReader, CRecipeDefinition m_Parent)
        {
            try
            {
                m_ParentRecipe = m_Parent;

                m_strNameItem = xmlReader.GetAttribute("Name");
                m_RecipeSystem = RSC.SysConti;
                m_KernelConnection = CValueItemSink.GlobalInstance;
            }
            catch (Exception e)
            {
                //! \EvEnd
                Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Fatal, "Recipe.ItemException", e, m_strNameItem, m_Parent.Name, e.Message);
            }
        }

        /// <summary>
        /// createdFromStruct marks members produced by StructMembers; WriteValue skips those on the
        /// DataItem path.
        /// </summary>
        internal CRecipeMember(string nameItem, CRecipeDefinition m_Parent, bool createdFromStruct)
        {
            try
            {
                m_ParentRecipe = m_Parent;
                m_strNameItem = nameItem;
                m_RecipeSystem = RSC.SysConti;
                m_KernelConnection = CValueItemSink.GlobalInstance;
                m_isCreatedFromStruct = createdFromStruct;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Fatal, "Recipe.ItemException", e, m_strNameItem, m_Parent.Name, e.Message);
            }
        }


        #endregion

        #region Access Interface

        /// <summary>
        /// Gets the name of the attribute
        /// </summary>
        internal string Name
        {
            get { return m_strNameItem; }
        }

        internal int SortID
        {
            get { return m_nSortID; }
            set { m_nSortID = value; }
        }

        /// <summary>
        /// Example: a file value {10, 20, 30} for a member with ArrayIndex 1 stores 20. Unlike the
        /// Value setter, this adds no diary entry and triggers neither a save order nor a
        /// write-through. _changedFromFile is set even when m_Value was not replaced.
        /// </summary>
        internal void SetValueFromFile(object value)
        {
            if (value != m_Value)
            {
                if (value is Array && IsInArray)
                {
                    m_Value = ((Array)value).GetValue(ArrayIndex);
                }
                else
                {
                    m_Value = value;
                }
                m_bChanged = true;
            }
            _changedFromFile = true;
        }

        /// <summary>
        /// Gets/Sets the value of the attribute
        /// </summary>
        internal object Value
        {
            get { return m_Value; }
            set
            {
                if (value != m_Value)
                {
                    // A null or empty current user is recorded in the diary as "System".
                    string user = UserManager.CurrentUserName;

                    if (string.IsNullOrEmpty(user) == true)
                    {
                        user = "System";
                    }

                    DateTime now = TimeTools.Now;

                    // The diary receives the old value before the next line overwrites it.
                    m_ParentRecipe.AddDiaryEntry(this.m_strNameItem, user, m_Value, value, now);

                    m_Value = value;
                    m_bChanged = true;

                    if (m_ParentRecipe.SaveThru)
                        m_ParentRecipe.AddLastSaveOrder(now);

                    // Write-through writes at once; on success WriteValue clears m_bChanged again.
                    if (m_ParentRecipe.WriteThru)
                        WriteValue(true);
                }
            }
        }

        internal bool IsCreatedFromStruct
        {
            get { return m_isCreatedFromStruct; }
        }

        internal bool IsStruct
        {
            set { m_isStruct = value; }
            get { return m_isStruct; }
        }

        internal ItemAssignment Assignement
        {
            get { return m_itemAssigne; }
        }

        /// <summary>
        /// Each access builds new, unconnected members named "Parent&lt;Member&gt;", so item "Tank"
        /// with member "Level" gives "Tank&lt;Level&gt;". The result is empty unless Connect stored
        /// a DataItem whose FlatMembers is not null.
        /// </summary>
        internal CRecipeMember[] StructMembers
        {
            get 
            {
                if(m_Item != null && m_Item.FlatMembers != null)
                {
                    List<CRecipeMember> lMembers = new List<CRecipeMember>();

                    foreach( string member in m_Item.MembersNamespace)
                    {
                        lMembers.Add( new CRecipeMember(m_strNameItem+"<"+member+">", m_ParentRecipe, true) );
                    }

                    return lMembers.ToArray();
                }
                else
                    return new CRecipeMember[0];
                    
            }
        }

        /// <summary>
        /// Gets the index of the array, if the recipe value is an array
        /// </summary>
        internal int ArrayIndex
        {
            get
            {
                // Without an assignment the member is not an array element; -1 makes IsInArray
                // false.
                if (this.m_itemAssigne == null)
                    return -1;
                return this.m_itemAssigne.ArrayIndex;
            }
        }
        /// <summary>
        /// true, if this recipe is an array member
        /// </summary>
        internal bool IsInArray
        {
            get { return this.ArrayIndex >= 0; }
        }

        #endregion

        #region CRecipeMember Operations

        /// <summary>
        /// The recipe can be connected to an item (SPS) or can be used alone (SPS). This function makes the connection.
        /// </summary>
        internal bool Connect(bool bSaveValueChanges)
        {
            // Returns false for a null or empty name or an unknown item; true means the path
            // chosen below is ready for reads and writes.
            DataAccessManager dacMgr = DAC.SysConti;

            if (m_strNameItem != null && m_strNameItem.Length > 0)
            {
                // GetItem fills m_itemAssigne; on the kernel path AddConnection overwrites it
                // again.
                DataItem item = dacMgr.GetItem(m_strNameItem, out this.m_itemAssigne);
                if (item == null)
                    return false;

                m_isStruct = item.IsStructure;
                // Reset so that a member on the DataItem path has no handle and Disconnect
                // releases nothing.
                m_lNameItemHandle = 0;

                // Only non-structure items with saving of value changes get a kernel connection;
                // structures and the no-save case keep the DataItem instead.
                if (!m_isStruct && bSaveValueChanges)
                {
                	m_lNameItemHandle = this.m_KernelConnection.AddConnection(m_strNameItem, this, new InternalValueChangeEventHandler(this.OnInternalValueChange), ItemSource.Recipe, out this.m_itemAssigne);
                	if (0 == m_lNameItemHandle)
                	{
                	    //! \EvText Der angegebene Item Parameter ist der Rezeptname
                	    //! \EvSeverity Error
                	    //! \EvCause Beim Lesen des Rezeptes wurde ein unbekanntes Item angegeben
                	    Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UnknownNameItem", m_strNameItem, m_ParentRecipe.Name);
                	    return false;
                	}
                	// The start value comes from the connection. When the assignment selects one
                	// element and an array came back, only that element is kept.
                	m_Value = this.m_KernelConnection.GetRecipeZeroValue(m_lNameItemHandle);
                    if (Assignement != null && Assignement.ArrayElementType && m_Value is Array)
                    {
                        m_Value = Assignement.GetValue(m_Value);
                    }
                }
                else
                {
                    m_Item = item;

                    //Read Value into this.m_Value as inital value
                    OPCTypeHelper hp = new OPCTypeHelper(m_Item.CanonicalOPCType);
                    int nArrSize = 0;
                    // Example: an item with ArraySize 8 and no element assignment gets an
                    // 8-element zero array. With an element assignment, size 0 is passed and the
                    // zero value stands for one element.
                    if (m_Item.ArraySize > 0 &&
                        ((Assignement == null) || (Assignement != null && !Assignement.ArrayElementType)))
                        nArrSize = m_Item.ArraySize;

                    m_Value = hp.GetTypedZeroObject(nArrSize);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// End the connection to the item
        /// </summary>
        internal void Disconnect()
        {
            // Does nothing when Connect opened no connection and the handle is 0.
            if (m_lNameItemHandle != 0)
                m_KernelConnection.ReleaseConnection(m_lNameItemHandle, this);
        }


        /// <summary>
        /// The value read replaces m_Value and adds a "System" diary entry only when it differs;
        /// true is also returned when nothing changed.
        /// </summary>
        internal bool ReadValue( bool useItemCache)
        {
            object valueRead = m_Value;
            if (m_ParentRecipe.SaveSPS)
            {
                if (this.m_lNameItemHandle == 0)
                    return false;
                
                valueRead = this.m_KernelConnection.GetValue(m_lNameItemHandle);
            }
            else
            {
                if (this.m_Item == null)
                    return false;

                // useItemCache is passed negated as the last argument of GetItemValue.
                valueRead = AppServiceSingleton.GetService().GetItemValue(m_Item, Assignement, !useItemCache);

                if (valueRead == null)
                {
                    //! \EvText Der angegebene Item Parameter ist der Rezeptname
                    //! \EvSeverity Information
                    Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.GetItemRead", m_strNameItem, m_ParentRecipe.Name);
                    return false;
                }
            }
            // Compared by value (element-wise for arrays), so a fresh boxed read with the same
            // content is not logged as a change.
            if (!StructuralComparisons.StructuralEqualityComparer.Equals(valueRead, m_Value))
            {
                m_ParentRecipe.AddDiaryEntry(this.m_strNameItem, "System", m_Value, valueRead, TimeTools.Now);

                m_Value = valueRead;
                m_bChanged = true;
            }
            return true;
        }

        /// <summary>
        /// Writes the current value of the recipe memeber to the item
        /// </summary>
        internal bool WriteValue(bool bForce)
        {
            // With neither force nor a pending change nothing is written, but the method still
            // clears the flag and returns true.
            if (bForce || m_bChanged)
            {
                if (m_ParentRecipe.SaveSPS)
                {
                    if (this.m_lNameItemHandle == 0)
                        return false;

                    this.m_KernelConnection.SetRecipeValue(this.m_lNameItemHandle, m_Value);
                }
                else
                {
                    // Returns before the flag reset below, so such a member keeps m_bChanged set.
                    if (IsCreatedFromStruct) return true; /* structur members can not be written alone */
                    
                    if (m_Item == null)
                        return false;
                    
                    if (IsStruct)
                    {
                        // A structure is written as the item's current recipe structure value,
                        // which first replaces m_Value.
                        this.m_Value = m_Item.StructureValueRecipe;
                    }
                    
                    if (!this.m_Item.WriteItemValue(null, m_Value, this.m_itemAssigne, ChangeSources.Recipe, ItemSource.Recipe))
                    {
                        //! \EvText Der angegebene Item Parameter ist der Rezeptname
                        //! \EvSeverity Information
                        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.SetItemWrite", m_strNameItem, m_ParentRecipe.Name);
                        // Returns without clearing m_bChanged, so a later unforced WriteValue
                        // tries again.
                        return false;
                    }
                }
            }

            m_bChanged = false;
            return true;
        }

        #endregion

        #region private Helper Methods
        // called by internal ItemSystem if value has changed
        internal void OnInternalValueChange(object sender, InternalValueChangeEventArgs e)
        {
            // Reached through the handler that Connect passes to AddConnection. A change from the
            // item is recorded with the event's timestamp and always queues a save order, whatever
            // SaveThru says, but is never written back.
            if (e.NewValue == m_Value)
                return;

            object newValue = e.NewValue;
            object oldValue = m_Value;
            m_Value = newValue;
            m_bChanged = true;
            this.m_ParentRecipe.AddDiaryEntry(this.m_strNameItem, "System", oldValue, newValue, e.TimeStamp);

            m_ParentRecipe.AddLastSaveOrder(e.TimeStamp);
        }
        #endregion

        /// <summary>
        /// Read and clear: reports whether SetValueFromFile ran since the last call, then resets
        /// the flag.
        /// </summary>
        internal bool GetAndResetChangedFromFile()
        {
            bool ret = _changedFromFile;
            _changedFromFile = false;
            return ret;
        }
    }

}
