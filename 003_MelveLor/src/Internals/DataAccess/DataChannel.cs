/*
 * Manages one data channel that links the program's data items to a native driver (through
 * DriverClient) or to an OPC or OPC UA server (through the OPCClient wrapper). Most operations
 * check the channel type and branch to a driver-specific or OPC-specific method. The channel is
 * configured from XML attributes and optional inner configuration XML, and it collects
 * DataItemGroups by name. The code expects this order of calls: load or connect, then create
 * groups and items, then start communication; reads, writes and activation changes follow, and
 * StopCommunication comes last. Driver methods need the DriverClient that LoadDriver creates, and
 * OPC methods need a channel number other than -1. While m_bOn is false, most entry points do
 * nothing and report success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using MelveLor.Internals;
using MelveLor.Internals.XML;
using MelveLor.Internals.Project;
using static MelveLor.Internals.Project.SC;
using MelveLor.DataAccess;
using MelveLor.Internals.PInvokeOPCClient;
using static MelveLor.Tools;
using Next_Generation_Driver;
using OPCQuality = MelveLor.DataAccess.OPCQuality;
using DataQualities = Next_Generation_Driver.DataQualities;

namespace MelveLor.Internals.DataAccess
{
    internal class DataChannel
    {
        /// <summary>
        /// The values start at 1, so a channel whose Type attribute matched no case keeps the
        /// default value 0. That value equals none of the members: IsDriver is false, so calls
        /// route to the OPC methods, and LoadChannelCommunicator returns false.
        /// </summary>
        private enum ChannelType { OPC = 1, Driver, OPCUA }

        private ChannelType m_channelType;

        private string m_strName = "";
        private string m_strProgID = "";
        private string m_strCfgProgID = "";
        private string m_strComputerName = "";
        private bool m_bOn = false;
        private bool m_bCreateItems = false;
        private string m_strDescription = "";


        /// <summary>
        /// A value of -1 means no OPC or OPC UA channel is open. The connect methods set it,
        /// DisconnectOPCServer resets it, and Active reads it.
        /// </summary>
        private int m_nChannel = -1;	// OPC Channel

        /// <summary>
        /// Holds inner XML captured by ReadOPCConfig. It is handed to the driver at load, or
        /// wrapped in an envelope for OPC channel creation. ConnectOPCServer clears it after each
        /// attempt.
        /// </summary>
        private string m_strConfigXml = "";
        /// <summary>
        /// Reading the configuration forces this to true for Driver channels. For OPC channels it
        /// comes from ManageOPCconfig, which defaults to true. For OPC UA channels it is not set.
        /// </summary>
        private bool m_bManageConfig = false;

        /// <summary>
        /// Exposed through IgnoreBadQualityValue, which returns false for driver channels whatever
        /// this holds.
        /// </summary>
        private bool m_ignoreBadQualityValue = false;

        internal DataChannel(){}

        /// <summary>
        /// Maps group name to DataItemGroup. AddGroup keeps the first group stored under a name.
        /// Every loop over Values runs in the Hashtable's unspecified order.
        /// </summary>
        private Hashtable m_groups = new Hashtable();

        /// <summary>
        /// Created by LoadDriver and null for OPC channels. SetDriverGroupActive, ActivateVariable,
        /// the driver reads and writes, and TransmitActivationBlocksToDriver dereference it without
        /// a null check, so they assume a successful load.
        /// </summary>
        private DriverClient m_drv = null;

        /// <summary>
        /// These OPC UA connection settings are read only when Type is OPCUA. The configuration
        /// read replaces the -1 defaults with attribute values, or with 3 and 255 when the
        /// attributes are missing.
        /// </summary>
        private string m_serverCertificate = "";
        private int m_securityMode = -1;
        private int m_encryptionMode = -1;
        private int m_securityAndEncryptionOptions = 0;
        private bool m_sampleInactiveItems = false;

        /// <summary>
        /// Builds the flag word passed to ChkConnectUAChannel. It is 0 by default and 524288 when
        /// SampleInactiveItems is enabled; no other flag is added.
        /// </summary>
        private int BitField
        {
            get
            {
                int bitField = 0;

                if (m_sampleInactiveItems)
                    bitField += 524288;

                return bitField;
            }
        }

        #region Channel Properties
        /// <summary>
        /// A channel that is off counts as a success. For drivers the result of LoadDriver is
        /// returned. The OPC and OPC UA branches always return true, and a failed connection is
        /// recorded by clearing m_bOn, so later calls treat the channel as off and Active becomes
        /// false. An unmatched channel type returns false.
        /// </summary>
        internal bool LoadChannelCommunicator()
        {
            if (!m_bOn) return true;

            switch (m_channelType)
            {
                case ChannelType.Driver:
                    return LoadDriver();

                case ChannelType.OPC:
                    m_bOn = ConnectOPCServer();
                    return true;

                case ChannelType.OPCUA:
                    m_bOn = ConnectOPCUAServer();
                    return true;
            }

            return false;
        }
        #endregion

        #region Init Driver Groups and Items

        /// <summary>
        /// OPC UA channels also go through CreateOPCGroupsAndItems, because only the Driver type is
        /// routed separately.
        /// </summary>
        internal bool InitGroupsAndItems()
        {
            if (!m_bOn) return true;

            if (IsDriver) return InitDriverGroupsAndItems();
            else return CreateOPCGroupsAndItems();
        }

        internal bool SetGroupActive(DataItemGroup group, bool bActive)
        {
            if (!m_bOn) return true;

            if (IsDriver) return SetDriverGroupActive(group, bActive);
            else return SetOPCGroupActive(group, bActive); ;
        }

        /// <summary>
        /// Only drivers need an explicit start call; for OPC and OPC UA this just reports success.
        /// </summary>
        internal bool StartCommunication() 
        {
            if (!m_bOn) return true;

            if (IsDriver) return ActivateDriverCommunication();
            else return true;
        }

        /// <summary>
        /// For OPC channels, the &amp;&amp; would skip the disconnect if group removal failed.
        /// RemoveOPCGroupsAndItems returns true in every case, so the channel is always removed
        /// after the groups.
        /// </summary>
        internal bool StopCommunication() 
        {
            if (!m_bOn) return true;

            if (IsDriver) return ExitDriver();
            else return (RemoveOPCGroupsAndItems() && DisconnectOPCServer());
        }

        /// <summary>
        /// Returns the smallest UpdateRate among the groups; for example, rates 500, 100 and 1000
        /// yield 100. With no groups, Int32.MaxValue is returned.
        /// </summary>
        internal int RetrieveFastestUpdateRate()
        {
            int updateRate = Int32.MaxValue;

            foreach (DataItemGroup group in m_groups.Values)
            {
                if (group.UpdateRate < updateRate) updateRate = group.UpdateRate;
            }

            return updateRate;
        }


        #region Driver communication
        /// <summary>
        /// Configuration XML reaches the driver only when m_bManageConfig is set, which is always
        /// the case for channels read as Driver; otherwise null is passed. An exception turns the
        /// channel off, but a plain false from DriverClient.LoadDriver leaves m_bOn unchanged.
        /// </summary>
        private bool LoadDriver()
        {
            try
            {
                m_drv = new DriverClient(this);

                if (!m_drv.LoadDriver(m_strProgID, m_bManageConfig ? m_strConfigXml : null)) return false;

                return true;
            }
            catch (Exception e)
            {
                m_bOn = false;
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "LoadDriver", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Converts each DataItemGroup into an InitItemGroup that holds only the items that are
        /// switched on and assigned to this channel. Groups left with no items are skipped and not
        /// marked Valid. If no group qualifies, the method returns false and iga stays null.
        /// </summary>
        private bool GetGroupsAndItemsForDriver(out IItemGroup[] iga)
        {
            iga = null;

            ArrayList alGroups = new ArrayList();

            foreach (DataItemGroup g in m_groups.Values)
            {
                InitItemGroup ig = new InitItemGroup();

                ig.Name = g.Name;
                ig.UpdateRate = g.UpdateRate;

                List<InitItem> initItems = new List<InitItem>();

                // Items in groups that are not Automatic are created with activation deferred.
                // Such groups are activated later, through SetGroupActive or through activation
                // blocks.
                bool bDeferedActivation = (g.ActivationMode != GroupActivationMode.Automatic);

                foreach (DataItem idi in g.DataItems)
                {
                    ig.Active = (g.ActivationMode == GroupActivationMode.Always || g.ActivationMode == GroupActivationMode.Automatic);

                    // A group can hold items of several channels, so each item's Channel is
                    // compared with this instance.
                    if (idi.On && idi.Channel != null && idi.Channel.Equals(this))
                    {
                        InitItem ii = idi.CreateInitItem(null, bDeferedActivation);

                        initItems.Add(ii);
                    }
                }

                if (initItems.Count == 0) continue;

                ig.Items = initItems.ToArray();
                alGroups.Add(ig);
                g.Valid = true;
            }

            if (alGroups.Count == 0) return false;

            iga = new IItemGroup[alGroups.Count];
            // The ArrayList of InitItemGroup objects is copied into the typed array that AddItems
            // expects.
            for (int i = 0; i < alGroups.Count; i++) iga[i] = alGroups[i] as Next_Generation_Driver.IItemGroup;

            return true;
        }

        /// <summary>
        /// Having nothing to add counts as success. After AddItems, each returned init item is
        /// matched back to its DataItem by client handle through DAC.SysConti. Server handles are
        /// copied only for successful items; failures are logged one by one and do not change the
        /// true result.
        /// </summary>
        private bool InitDriverGroupsAndItems()
        {
            if (!m_bOn) return true;

            if (m_drv == null || m_drv.TheDriver == null) return false;

            IItemGroup[] iga;

            if (!GetGroupsAndItemsForDriver(out iga)) return true;

            try
            {
                if (!m_drv.TheDriver.AddItems(iga))
                {
                    EventLog.Log(EventSource.Drivers, EventCategory.Error, "DataAccess.CannotAddGroupsAndVariables", m_drv.Name, this.Name);
                    return false;
                }
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "AddItems", e.Message);
                return false;
            }

            foreach (IItemGroup ig in iga)
            {
                foreach (IInitItem ii in ig.Items)
                {
                    DataItem div = DAC.SysConti.GetItem(ii.ClientHandle);

                    if (ii.Result == InitSuccess.Success && div != null)
                        CopyServerHandles(div.FlatMembers, div, ii);
                    else
                        EventLog.Log(EventSource.Drivers, EventCategory.Error, "DataAccess.VariableError", div != null ? div.Name : ii.ClientHandle.ToString(), m_drv.Name);
                }
            }

            return true;
        }

        /// <summary>
        /// Walks the init item tree recursively. A member's ClientHandle is a 1-based index into
        /// flatMembers, so handle 3 maps to flatMembers[2]. A handle of 0 or less has no flat
        /// entry, but its own nested members are still visited with a null target. The returned
        /// type is taken from the item's own OPCType.
        /// </summary>
        private void CopyServerHandles(DataItem[] flatMembers, DataItem da, IInitItem i)
        {
            if (da != null)
            {
                da.ServerHandle = i.ServerHandle;
                da.ReturnedVTCanonical = da.OPCType;
            }

            if (i.Members != null && i.Members.Length > 0)
            {
                foreach (IInitItem ii in i.Members)
                {
                    int idx = ii.ClientHandle - 1;
                    if (idx < 0)
                        CopyServerHandles(flatMembers, null, ii);
                    else
                        CopyServerHandles(flatMembers, flatMembers[idx], ii);
                }
            }
        }

        private bool SetDriverGroupActive(DataItemGroup group, bool bActive)
        {
            // Groups that are Always or Automatic are never switched by this path, and success is
            // reported. An unknown group name is also treated as success.
            if (group.ActivationMode == GroupActivationMode.Always || group.ActivationMode == GroupActivationMode.Automatic)
                return true;

            if (!m_groups.ContainsKey(group.Name)) return true;

            // The driver API takes parallel arrays of group names and states, so a single group is
            // sent as one-element arrays.
            string[] astrGroups = new string[1];
            astrGroups[0] = group.Name;

            bool[] abActive = new bool[1];
            abActive[0] = bActive;

            try
            {
                return m_drv.TheDriver.ChangeGroupActiveState(astrGroups, abActive);
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "ChangeGroupActiveState", e.Message);
                return false;
            }
        }

        private bool ActivateDriverCommunication()
        {
            try
            {
                return m_drv.TheDriver.StartCommunication();
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "StartCommunication", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Driver exit exceptions are logged and reported as false; a clean exit returns true.
        /// </summary>
        private bool ExitDriver()
        {
            try
            {
                m_drv.ExitDriver();
                return true;
         }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "Exit", e.Message);
                return false;
            }
        }

        #endregion

        #region Items and OPC Channel

        /// <summary>
        /// If a group with the same name already exists, the call is ignored without notice.
        /// </summary>
        internal void AddGroup(DataItemGroup group)
        {
            if (!m_groups.ContainsKey(group.Name)) m_groups.Add(group.Name, group);
        }


        /// <summary>
        /// Uses the handle that CreateOPCGroupsAndItems stored on the group for this channel. A
        /// nonzero native result means success.
        /// </summary>
        private bool SetOPCGroupActive(DataItemGroup group, bool bActive)
        {
            if (!m_groups.ContainsKey(group.Name)) return true;

            return OPCClient.ChkSetGroupActive(m_nChannel, group.GetHandle(this), bActive ? 1 : 0) != 0;
        }


        /// <summary>
        /// With managed configuration and non-empty XML, the XML is wrapped in an envelope and mode
        /// flag 1 is passed; otherwise mode 0 and an empty string are passed. A result of -1 means
        /// the channel could not be created. A failure is logged as remote or local, depending on
        /// whether a computer name is set.
        /// </summary>
        private bool ConnectOPCServer()
        {
            if (!m_bOn) return true;

            try
            {
                if (m_bManageConfig && m_strConfigXml != null && m_strConfigXml.Length > 0)
                    m_nChannel = OPCClient.ChkCreateChannel(m_strProgID, m_strComputerName, 1, string.Format("<VWNc><Configuration>{0}</Configuration></VWNc>", m_strConfigXml));
                else
                    m_nChannel = OPCClient.ChkCreateChannel(m_strProgID, m_strComputerName, 0, "");

                // Cleared whatever the result, so a later call to this method creates the channel
                // without configuration.
                m_strConfigXml = "";

                bool ok = (m_nChannel != -1);

                if(!ok)
                {
                    if(m_strComputerName != null && m_strComputerName.Length > 0)
                    {
                        EventLog.Log(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.RemoteOPCError", m_strProgID, m_strComputerName);
                    }
                    else
                    {
                        EventLog.Log(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.LocalOPCError", m_strProgID);
                    }
                }

                return ok;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.LoadOPCExc", e, m_strProgID, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Connects in two steps. Security discovery first creates the channel number through the
        /// out parameter. If discovery returns Invalid or leaves the channel at -1, the method
        /// fails before connecting. The connect call then uses BitField, and a result of 0 means
        /// failure.
        /// </summary>
        private bool ConnectOPCUAServer()
        {
            if (!m_bOn) return true;

            try
            {
                OpcUa_MessageSecurityMode securityMode = OPCClient.ChkDiscoverUASecurity(
                    m_strProgID,
                    m_strComputerName,
                    m_securityMode,
                    m_encryptionMode,
                    m_securityAndEncryptionOptions,
                    m_serverCertificate, out m_nChannel);

                if (securityMode == OpcUa_MessageSecurityMode.Invalid || m_nChannel == -1)
                {
                    EventLog.Log(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.DiscoverUASecurityError", m_strComputerName);

                    return false;
                }

                if (OPCClient.ChkConnectUAChannel(m_nChannel, BitField) == 0)
                {
                    // Removes the channel created during discovery, so a failed connection does
                    // not leave it registered in the native client.
                    OPCClient.ChkRemoveChannel(m_nChannel);

                    // The log message depends on whether the discovered mode was None (an
                    // unsecured connection) or a secured mode; the secured message also carries
                    // the project name.
                    if (securityMode == OpcUa_MessageSecurityMode.None)
                    {
                        EventLog.Log(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ConnectOPCUAError", m_strProgID, m_strComputerName);
                    }
                    else
                    {
                        EventLog.Log(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.SecureConnectOPCUAError", m_strProgID, m_strComputerName, SysConti.SystemConfig.ProjectName);
                    }

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.LoadOPCExc", e, m_strProgID, e.Message);
                return false;
            }
        }

        /// <summary>
        /// For each group, the method creates a native group, stores its handle keyed by this
        /// channel, and adds the matching items in one batch. A negative group handle stops the
        /// method with false; groups created before it stay in place.
        /// </summary>
        private bool CreateOPCGroupsAndItems()
        {
            if (!m_bOn) return true;

            if (m_nChannel == -1) return false;

            foreach (DataItemGroup g in m_groups.Values)
            {
                // The deadband is passed by ref, and the value the native call writes back is not
                // copied into the group.
                double dPercDB = g.PercentDeadBand;

                g.SetHandle(this, OPCClient.ChkCreateGroup(m_nChannel, g.Name, g.AsyncRead ? 1 : 0, g.AsyncWrite ? 1 : 0, ref dPercDB, g.TimeBias, g.UpdateRate));

                if (g.GetHandle(this) < 0)
                {
                    EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.CantCreateGroup", g.Name, this.Name);
                    return false;
                }

                ArrayList alDataItems = new ArrayList();

                foreach (DataItem idi in g.DataItems)
                {
                    if (idi.On && idi.Channel != null && idi.Channel.Equals(this)) alDataItems.Add(idi);
                }

                // A group with no items for this channel is still created on the server, but it is
                // not marked Valid.
                if (alDataItems.Count == 0) continue;

                // add all items using one marshalling session
                OPCClient.ChkStartAddItems(m_nChannel, g.GetHandle(this), alDataItems.Count);

                // Items are queued one by one between ChkStartAddItems and ChkAddItemsToGroup,
                // which commits the whole batch.
                foreach (DataItem idi in alDataItems)
                {
                    OPCClient.ChkAddItem(idi.ClientHandle, idi.ItemID, idi.Path, (int) idi.CanonicalOPCType);
                }

                int nSuccessValue = OPCClient.ChkAddItemsToGroup();

                // Results are fetched in the same order the items were queued, so each result is
                // matched to its item by position.
                foreach (DataItem idi in alDataItems)
                {
                    int ok, handle, vt, access;
                    // A return of -1 means no result is available for this position, and the item
                    // is left unchanged.
                    if(OPCClient.ChkGetAddItemResult(out ok, out handle, out vt, out access) == -1)
                        continue;

                    if (ok == 0)
                    {
                        EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.CantCreateItem", idi.Name, g.Name, this.Name);
                    }
                    else
                    {
                        // Stores the server handle, canonical type and access rights returned by
                        // the server; later reads and writes use the server handle.
                        idi.ServerHandle = handle;
                        idi.ReturnedVTCanonical = (OPCDataTypes) vt;
                        idi.ReturnedAccess = (OPCAccessRight) access;
                    }
                }

                // Closes the batch opened by ChkStartAddItems.
                OPCClient.ChkFinishAddItems();

                g.Valid = true;
            }

            return true;
        }

        /// <summary>
        /// Each group is deactivated before it is removed and is then marked invalid. Native return
        /// values are not checked, so the method returns true whenever the channel is on.
        /// </summary>
        private bool RemoveOPCGroupsAndItems()
        {
            if (!m_bOn) return true;

            foreach (DataItemGroup g in m_groups.Values)
            {
                OPCClient.ChkSetGroupActive(m_nChannel, g.GetHandle(this), 0);
                OPCClient.ChkRemoveGroup(m_nChannel, g.GetHandle(this));
                g.Valid = false;
            }

            return true;
        }

        /// <summary>
        /// A channel that is off or already -1 counts as disconnected. The number is reset to -1 so
        /// Active reports false afterwards.
        /// </summary>
        private bool DisconnectOPCServer()
        {
            try
            {
                if (!m_bOn) return true;
                
                if (m_nChannel > -1) OPCClient.ChkRemoveChannel(m_nChannel);

                m_nChannel = -1;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Access Channel Properties

        internal string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        internal string ProgID
        {
            get
            {
                return m_strProgID;
            }
            set
            {
                m_strProgID = value;
            }
        }

        internal string CfgProgID
        {
            get
            {
                return m_strCfgProgID;
            }
            set
            {
                m_strCfgProgID = value;
            }
        }

        internal string ComputerName
        {
            get
            {
                return m_strComputerName;
            }
            set
            {
                m_strComputerName = value;
            }
        }

        internal bool On
        {
            get
            {
                return m_bOn;
            }
            set
            {
                m_bOn = value;
            }
        }

        /// <summary>
        /// A driver channel counts as active whenever it is on, even if its driver failed to load;
        /// an OPC channel also needs an open channel number.
        /// </summary>
        internal bool Active
        {
            get
            {
                return m_bOn && (m_nChannel != -1 || IsDriver);
            }
        }

        internal bool CreateItems
        {
            get
            {
                return m_bCreateItems;
            }
            set
            {
                m_bCreateItems = value;
            }
        }

        internal string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        #endregion

        internal bool WriteStructureElement
        {
            // The IsDriver check comes first, so m_drv is read only for driver channels.
            get { return IsDriver && m_drv.WriteStructElements; }
        }

        internal bool ReadStructureElement
        {
            get { return IsDriver && m_drv.ReadStructElements;  }
        }

        internal bool IgnoreBadQualityValue
        {
            get
            {
                if (IsDriver) return false;

                return m_ignoreBadQualityValue;
            }
        }

        /// <summary>
        /// Struct writes exist only for drivers; OPC channels always get false.
        /// </summary>
        internal bool WriteStruct(int nGroup, int nServerItem, IWriteMember[] values)
        {
            if (IsDriver) return WriteStructToDriver(nServerItem, values);
            else return false;
        }

        private bool WriteStructToDriver(int nServerItem, IWriteMember[] values)
        {
            try
            {
                WriteDataStruct wds = new WriteDataStruct();
                wds.ServerHandle = nServerItem;
                wds.MemberValues = values;

                return m_drv.TheDriver.SyncWrite(wds);
            }
            catch(Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, Name, e, "DataChannel.WriteValueToDriver", e.Message);
                return false;
            }
        }

        internal bool WriteValue(int nGroup, int nServerItem, ItemAssignment assignment, object newValue)
        {
            if (IsDriver) return WriteValueToDriver(nServerItem, assignment, newValue);
            else return WriteValueToOPC(nGroup, nServerItem, newValue);
        }

        /// <summary>
        /// ArrayIndex -1 addresses the whole item when there is no assignment. If the driver writes
        /// single array elements and the assignment marks an array element, only that element is
        /// sent: a value of int[]{4,5,6} with ArrayIndex 1 writes 5. Success needs both a true
        /// SyncWrite and Good data quality.
        /// </summary>
        private bool WriteValueToDriver(int nServerItem, ItemAssignment assignment, object newValue)
        {
            try
            {
                WriteDataSingle wds = new WriteDataSingle();
                wds.ServerHandle = new ItemHandle() { ArrayIndex = assignment != null ? assignment.ArrayIndex : -1, Item = nServerItem };

                if (m_drv.WriteArrayElements && assignment != null && assignment.ArrayElementType && newValue is Array)
                {
                    wds.Value = ((Array)newValue).GetValue(assignment.ArrayIndex);
                }
                else wds.Value = newValue;

                if (!m_drv.TheDriver.SyncWrite(wds)) return false;
                if (wds.Quality.Data != DataQualities.Good) return false;

                return true;
            }
            catch(Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, Name, e, "DataChannel.WriteValueToDriver", e.Message);
                return false;
            }
        }

        /// <summary>
        /// The value is converted into the native fields first; a value that cannot be converted
        /// returns false without writing. The native array is freed after the write whatever its
        /// result.
        /// </summary>
        private bool WriteValueToOPC(int nGroup, int nServerItem, object newValue)
        {
            int       newVt;
            int       intVal;
            double    dblVal;
            string    strVal;
            IntPtr    arrVal;
            int       nCount;

            if (OPCClient.ObjectToNative(newValue, out newVt, out intVal, out dblVal, out strVal, out arrVal, out nCount))
            {
                bool bResult = (OPCClient.ChkWriteItem(m_nChannel, nGroup, nServerItem, newVt, intVal, ref dblVal, strVal, arrVal, nCount) != 0);

                OPCClient.ChkFreeNativeArray(arrVal);

                return bResult;
            }
            else return false;
        }

        /// <summary>
        /// The out values start as null, MinValue and Good. For drivers they are replaced by the
        /// driver read; OPC channels return false with these values.
        /// </summary>
        internal bool ReadStruct(DataItem item, int nGroup, ItemAssignment assignement, bool bFromDevice, out object readValue, out DateTime dtTime, out OPCQuality quality)
        {
            readValue = null;
            dtTime = DateTime.MinValue;
            quality = new OPCQuality((int)DataQualities.Good);

            if (IsDriver)
            {
                return ReadStructFromDriver(item, assignement, out readValue, out dtTime, out quality);
            }
            return false;
        }

        /// <summary>
        /// Setting MemberValues to null asks the driver for every member. Member values are not
        /// returned through readValue, which stays null; each is pushed to the member at its
        /// 1-based ClientMemberHandle. The out quality starts as the struct quality and is
        /// overwritten by each member with a usable handle, so it ends as the last such member's
        /// quality.
        /// </summary>
        private bool ReadStructFromDriver(DataItem item, ItemAssignment assignement, out object readValue, out DateTime dtTime, out OPCQuality quality)
        {
            readValue = null;
            dtTime = DateTime.MinValue;
            quality = new OPCQuality(0);

            try
            {
                // read all values!!!

                ReadDataStruct rds = new ReadDataStruct();
                rds.ServerHandle = item.ServerHandle;
                rds.MemberValues = null;

                if (m_drv.TheDriver.SyncRead(rds))
                {
                    // Quality is formed by adding the numeric Data and Limit parts into one
                    // OPCQuality value.
                    quality = new OPCQuality((int)rds.Quality.Data + (int)rds.Quality.Limit);
                    dtTime = rds.TimeStamp;

                    foreach (IReadMember i in rds.MemberValues)
                    {
                        int idx = i.ClientMemberHandle - 1;
                        if (idx < 0) continue;

                        quality = new OPCQuality((int)i.Quality.Data + (int)i.Quality.Limit);

                        item.FlatMembers[idx].OnDataFromDriver(null, i.Value, quality, i.TimeStamp);
                    }

                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, Name, e, "DataChannel.ReadValueFromDriver", e.Message);
                return false;
            }
        }

        internal bool ReadValue(int nGroup, int nServerItem, ItemAssignment assignement, bool bFromDevice, out object readValue, out DateTime dtTime, out OPCQuality quality)
        {
            readValue = null;
            dtTime = DateTime.MinValue;
            quality = new OPCQuality((int)DataQualities.Good);

            if (IsDriver)
            {
                return ReadValueFromDriver(nServerItem, assignement, out readValue, out dtTime, out quality);
            }
            else return ReadValueFromOPC(nGroup, nServerItem, bFromDevice, out readValue, out dtTime, out quality);
        }

        /// <summary>
        /// Value, timestamp and quality are filled whenever SyncRead succeeds. The method still
        /// returns false unless the data quality is Good, so callers can inspect a value that
        /// carries bad quality.
        /// </summary>
        private bool ReadValueFromDriver(int nServerItem, ItemAssignment assignement, out object readValue, out DateTime dtTime, out OPCQuality quality)
        {
            readValue = null;
            dtTime = DateTime.MinValue;
            quality = new OPCQuality(0);


            try
            {
                ReadDataSingle rds = new ReadDataSingle();
                rds.ServerHandle = new ItemHandle() { Item =  nServerItem, ArrayIndex = assignement != null ? assignement.ArrayIndex : -1 };

                if (m_drv.TheDriver.SyncRead(rds))
                {
                    quality = new OPCQuality((int)rds.Quality.Data + (int)rds.Quality.Limit);
                    dtTime = rds.TimeStamp;

                    readValue = rds.Value;

                    if (rds.Quality.Data != DataQualities.Good) return false;

                    return true;
                }
                
                return false;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, Name, e, "DataChannel.ReadValueFromDriver", e.Message);
                return false;
            }
        }

        /// <summary>
        /// The timestamp defaults to TimeTools.Now and is replaced by the server time, converted
        /// from its double form, only when the native read succeeds. bFromDevice selects a device
        /// read (1) instead of a cached read (0). The result reports whether NativeToObject could
        /// convert the returned value.
        /// </summary>
        private bool ReadValueFromOPC(int nGroup, int nServerItem, bool bFromDevice, out object readValue, out DateTime dtTime, out OPCQuality quality)
        {
            readValue     = null;
            int veType    = 0;
            int intVal    = 0;
            double dblVal = 0.0;
            double ftVal  = 0.0;
            IntPtr strVal = IntPtr.Zero;
            IntPtr arrVal = IntPtr.Zero;
            int wQuality  = 0;
            int nCount    = 0;
            dtTime        = TimeTools.Now;
            quality       = new OPCQuality((int)DataQualities.Good);

            if (OPCClient.ChkReadItem(m_nChannel, nGroup, nServerItem, bFromDevice ? 1 : 0, out veType, out intVal, out dblVal, out strVal, out wQuality, out ftVal, out arrVal, out nCount) != 0)
            {
                dtTime  = OPCClient.DoubleToDateTime(ftVal);
                quality = new OPCQuality(wQuality);
                bool bVal = OPCClient.NativeToObject(out readValue, veType, intVal, dblVal, strVal, arrVal, nCount);
                return bVal;
            }
            else return false;
        }

        /// <summary>
        /// Returns the number of finished driver results. Non-driver channels, a missing driver,
        /// null results or an exception all yield 0, and results is null in the first three of
        /// those cases.
        /// </summary>
        internal int GetFinishedJobsFromDriver(out IDriverResult[] results)
        {
            results = null;

            try
            {
                if (!IsDriver || m_drv == null|| m_drv.TheDriver == null) return 0;

                results = m_drv.TheDriver.GetResults();

                return results != null ? results.Length : 0;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DataChannel.GetFinishedJobsFromDriver", e, Name, e.Message);
                return 0;
            }
        }

        internal bool NeedsClientCertificate
        {
            get { return m_channelType == ChannelType.OPCUA; }
        }

        internal bool IsDriver
        {
            get { return m_channelType == ChannelType.Driver; }
        }

        internal bool SingleItemActivation
        {
            get { return IsDriver; }
        }

        #region Config file

        /// <summary>
        /// Reads the attributes of the reader's current element. Type defaults to OPC; an unknown
        /// Type leaves the channel type unchanged. Any exception returns false, and fields read
        /// before the exception keep their new values. The channel is on unless On is false.
        /// </summary>
        internal bool ReadDataChannelAttributes(System.Xml.XmlTextReader reader)
        {
            try
            {
                m_strName          = XMLTools.ReadStringAttribute(reader, "Name", "");
                m_strProgID        = XMLTools.ReadStringAttribute(reader, "ProgID", "");
                string type        = XMLTools.ReadStringAttribute(reader, "Type", "OPC");
                switch (type)
                {
                    case "Driver":
                        m_channelType  = ChannelType.Driver;
                        m_bManageConfig = true;
                        break;

                    case "OPC":
                        m_channelType  = ChannelType.OPC;
                        m_bManageConfig = XMLTools.ReadBoolAttribute(reader, "ManageOPCconfig", true);
                        break;

                    case "OPCUA":
                        m_channelType = ChannelType.OPCUA;
                        m_serverCertificate = XMLTools.ReadStringAttribute(reader, "ServerCertificate", "");
                        m_securityMode = XMLTools.ReadIntAttribute(reader, "Security", 3);
                        m_encryptionMode = XMLTools.ReadIntAttribute(reader, "Encryption", 255);
                        m_securityAndEncryptionOptions = XMLTools.ReadIntAttribute(reader, "SecurityAndEncryptionOptions", 0);
                        m_sampleInactiveItems = XMLTools.ReadBoolAttribute(reader, "SampleInactiveItems", false);
                        break;
                }

                m_strComputerName  = XMLTools.ReadStringAttribute(reader, "ComputerName", "");
                m_strDescription   = XMLTools.ReadStringAttribute(reader, "Description", "");
                m_bOn              = XMLTools.ReadBoolAttribute(reader, "On", true);
                m_ignoreBadQualityValue = XMLTools.ReadBoolAttribute(reader, "IgnoreBadQualityValues", false);

                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ReadInnerXml consumes the element's content and moves the reader past it. Empty content
        /// is reported as false.
        /// </summary>
        internal bool ReadOPCConfig(XmlTextReader reader)
        {
            try
            {
                m_strConfigXml = reader.ReadInnerXml();

                return m_strConfigXml != null && m_strConfigXml.Length > 0;
            }

            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Read / Write
        /// <summary>
        /// Requests are ignored while the system is stopping. During block activation they are
        /// queued for TransmitActivationBlocksToDriver; otherwise they are sent to the driver at
        /// once.
        /// </summary>
        internal void AutoActivateVariable(DataItem da, bool bActive)
        {
            if (DAC.SysConti.IsStopping) return;

            if (DAC.SysConti.IsInBlockActivation)
            {
                if (bActive) AddActivationToBlock(da);
                else AddDeactivationToBlock(da);
            }
            else ActivateVariable(da, bActive);
        }

        /// <summary>
        /// ChangeItemActiveStates takes an activation set and a deactivation set, so the item goes
        /// in one slot and null in the other. Driver exceptions are logged and swallowed.
        /// </summary>
        private void ActivateVariable(DataItem da, bool bActive)
        {
            ActivateSingle a = new ActivateSingle();
            a.Item = da.ServerHandle;

            try
            {
                if (bActive) m_drv.TheDriver.ChangeItemActiveStates(a, null);
                else m_drv.TheDriver.ChangeItemActiveStates(null, a);
            }
            catch(Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "ChangeItemActiveStates Single", e.Message);
            }
        }

        /// <summary>
        /// These tables hold pending block changes, keyed by client handle. An item is kept in at
        /// most one of the two tables.
        /// </summary>
        private Hashtable m_activations = new Hashtable();
        private Hashtable m_deactivations = new Hashtable();

        /// <summary>
        /// A new request cancels an opposite pending one, so the last request wins. For example,
        /// deactivating and then activating item 7 in the same block sends only the activation. A
        /// repeated request is ignored, and TrackActivation is not called again.
        /// </summary>
        private void AddActivationToBlock(DataItem itm)
        {
            if (m_deactivations.ContainsKey(itm.ClientHandle)) m_deactivations.Remove(itm.ClientHandle);
            if (m_activations.ContainsKey(itm.ClientHandle)) return;

            m_activations.Add(itm.ClientHandle, itm);
            itm.TrackActivation(true);
        }

        private void AddDeactivationToBlock(DataItem itm)
        {
            if (m_activations.ContainsKey(itm.ClientHandle)) m_activations.Remove(itm.ClientHandle);
            if (m_deactivations.ContainsKey(itm.ClientHandle)) return;
            
            m_deactivations.Add(itm.ClientHandle, itm);
            itm.TrackActivation(false);
        }

        /// <summary>
        /// Drops all pending block changes without sending anything to the driver.
        /// </summary>
        internal void CancelActivations()
        {
            m_activations.Clear();
            m_deactivations.Clear();
        }

        /// <summary>
        /// Does nothing for non-driver channels or when nothing is pending. Each pending item
        /// becomes an ActivateSingle carrying its server handle; either set stays null when empty.
        /// The tables are cleared before the driver call, so changes from a call that throws are
        /// logged and not retried.
        /// </summary>
        internal void TransmitActivationBlocksToDriver()
        {
            if (!IsDriver) return;
            if (m_activations.Count == 0 && m_deactivations.Count == 0) return;

            MultiActivate ma = null;
            MultiActivate md = null;

            if (m_activations.Count > 0)
            {
                ma = new MultiActivate();
                ma.Values = new ActivateSingle[m_activations.Count];

                int i = 0;
                foreach (DataItem itm in m_activations.Values)
                {
                    ActivateSingle a = new ActivateSingle();
                    a.Item = itm.ServerHandle;
                    ma.Values[i++] = a;
                }
            }

            if (m_deactivations.Count > 0)
            {
                md = new MultiActivate();
                md.Values = new ActivateSingle[m_deactivations.Count];

                int i = 0;
                foreach (DataItem itm in m_deactivations.Values)
                {
                    ActivateSingle a = new ActivateSingle();
                    a.Item = itm.ServerHandle;
                    md.Values[i++] = a;
                }
            }

            m_activations.Clear();
            m_deactivations.Clear();
            
            try
            {
                m_drv.TheDriver.ChangeItemActiveStates(ma, md);
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.Drivers, EventCategory.Error, "DriverInterface.Exception", e, this.Name, "ChangeItemActiveStates Multi", e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Reads items whose access rights include ReadOnce. For drivers, these items are batched
        /// into a single MultiData SyncRead. For OPC channels, each item is read directly from the
        /// device using its group's handle for this channel. Results are delivered through
        /// OnDataFromDriver.
        /// </summary>
        internal void ReadStaticValues()
        {
            MultiData multi = null;

            foreach (DataItemGroup g in m_groups.Values)
            {
                foreach (DataItem i in g.DataItems)
                {
                    if ((i.Access & OPCAccessRight.ReadOnce) == OPCAccessRight.ReadOnce)
                    {
                        if (IsDriver)
                        {
                            if (multi == null) multi = new MultiData();
                            multi.AddItem(i);
                        }
                        else
                        {
                            object value;
                            DateTime dt;
                            OPCQuality q;

                            if (ReadValue(g.GetHandle(this), i.ServerHandle, null, true, out value, out dt, out q))
                            {
                                i.OnDataFromDriver(null, value, q, dt);
                            }
                        }
                    }
                }
            }

            // After a successful batch read, results are dispatched by type. A single result is
            // matched to its item through ClientHandle.Item. A struct result is matched through
            // ClientHandle, and its members through 1-based member handles.
            if (multi != null && IsDriver && multi.Values != null && multi.Values.Length > 0)
            {
                if (m_drv.TheDriver.SyncRead(multi))
                {
                    foreach (IDriverData data in multi.Values)
                    {
                        if (data.Type == CommandType.Single)
                        {
                            IReadDataSingle rds = (IReadDataSingle) data;

                            DateTime dt = rds.TimeStamp;
                            OPCQuality q = new OPCQuality((int)rds.Quality.Data + (int)rds.Quality.Limit);

                            DataItem dah = DAC.SysConti.GetItem(rds.ClientHandle.Item);
                            if (dah != null) dah.OnDataFromDriver(null, rds.Value, q, dt);
                        }
                        else if (data.Type == CommandType.Struct)
                        {
                            IReadDataStruct rds = (IReadDataStruct) data;

                            DateTime dt = rds.TimeStamp;
                            OPCQuality q = new OPCQuality((int)rds.Quality.Data + (int)rds.Quality.Limit);

                            DataItem dah = DAC.SysConti.GetItem(rds.ClientHandle);
                            if (dah == null) continue;

                            foreach (IReadMember i in rds.MemberValues)
                            {
                                int idx = i.ClientMemberHandle - 1;
                                if (idx < 0) continue;

                                q = new OPCQuality((int)i.Quality.Data + (int)i.Quality.Limit);

                                dah.FlatMembers[idx].OnDataFromDriver(null, i.Value, q, i.TimeStamp);
                            }
                        }
                    }
                }
                else
                {
                    // If the batch read fails, each requested entry is logged with its client
                    // handle and quality. The quality text is the numeric data part followed by
                    // the limit part's name.
                    foreach (IDriverData data in multi.Values)
                    {
                        if (data.Type == CommandType.Single)
                        {
                            IReadDataSingle rds = (IReadDataSingle)data;

                            EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.InitialReadError", 
                                rds.ClientHandle.Item.ToString(), ((int) rds.Quality.Data).ToString() + rds.Quality.Limit.ToString(), rds.Quality.Data);
                        }
                        else if (data.Type == CommandType.Struct)
                        {
                            IReadDataStruct rds = (IReadDataStruct)data;

                            EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.InitialReadError", 
                                rds.ClientHandle.ToString(), ((int) rds.Quality.Data).ToString() + rds.Quality.Limit.ToString(), rds.Quality.Data);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
