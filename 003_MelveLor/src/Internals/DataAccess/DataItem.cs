/*
 * Keeps the runtime state of one process variable: its value, timestamp and quality, a separate
 * recipe-edit copy, limits, units and tracing settings, built from an XML item element, a
 * structure member definition or a name. Driver data enters through OnDataFromDriver and
 * application writes through WriteItemValue and InternalWriteItemValue, and both paths end in
 * DataChanged, which stores the value and sets the item, quality and per-element change flags.
 * FireChangeEvents then notifies the writer and the ItemBase subscribers attached by AddItem and
 * clears those flags, and WriteItemValue afterwards sends the raw value to the group or driver. A
 * process unit makes the stored value a double in engineering units, converted by
 * CalculateProcessValue and ReverseCalculateProcessValue. Structures form a tree of member items
 * built by CreateItemStructure, and CreateInitItem must run before the flat transfers that depend
 * on the member list it fills.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Internals.Project;
using MelveLor.Internals.XML;
using MelveLor.LanguageSwitching;
using MelveLor.Internals.Recipe;
using Next_Generation_Driver;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Text;
using OPCQuality = MelveLor.DataAccess.OPCQuality;
using DataQualities = MelveLor.DataAccess.DataQualities;

namespace MelveLor.Internals.DataAccess
{
    /// <summary>
    /// Each instance is also its own lock object: WriteItemValue and WriteRecipeItemValue lock on
    /// the item being written, and WriteStructureToDriver locks the top-level structure item while
    /// it collects member values.
    /// </summary>
    internal class DataItem
    {
        #region Die OPC-Item-Eigenschaften

        /// <summary>
        /// Name used for lookup, logging and tracing; ReadItemAttributes gives channel items the
        /// form "Channel.Item" and keeps the bare name for items without a channel.
        /// </summary>
        private string m_strName = "";
        /// <summary>
        /// Address handed to the driver by CreateInitItem; for structure members it is the member
        /// name, prefixed by "[i]." when the parent is an array.
        /// </summary>
        private string m_strItemID = "";
        private string m_strPath = "";

        private string m_strDesignDispUnitName = "";
        private string m_strDesignProcUnitName = "";
        /// <summary>
        /// String length from the "Len" attribute, -1 when absent; it scales ItemBitSize for
        /// VT_BSTR and is sent as InitItem.StringLength.
        /// </summary>
        private int m_stringLen = -1;
        /// <summary>
        /// Zero or less means a scalar item. It is set through ArraySize, which keeps the VT_ARRAY
        /// flag of m_eOPCType and the size of m_bArrayChanged in step with it.
        /// </summary>
        private int m_nArraySize = 0;
        /// <summary>
        /// Cleared by option bit 0x4 in SetOptionProperties; a cleared flag makes ItemCount report
        /// 1 for an array item.
        /// </summary>
        private bool m_bSingleAccess = true;
        /// <summary>
        /// m_eRawOPCType is the type the driver delivers; m_eOPCType is the type of m_value,
        /// switched to VT_R4 or VT_R8 when a process unit converts values, and carrying VT_ARRAY
        /// for arrays.
        /// </summary>
        private OPCDataTypes m_eRawOPCType = OPCDataTypes.VT_EMPTY;
        private OPCDataTypes m_eOPCType = OPCDataTypes.VT_EMPTY;
        private OPCAccessRight m_eAccessRight = OPCAccessRight.None;
        /// <summary>
        /// Scalar default, which FullDefaultValue replicates per element; m_nDefaultMode holds the
        /// DefaultMode flags read from "DefMode".
        /// </summary>
        private object m_DefaultValue;
        private int m_nDefaultMode = 0;
        /// <summary>
        /// Limits are kept in raw driver units; MinValue and MaxValue convert them through the
        /// process unit on access.
        /// </summary>
        private double m_dftMinValue = 0;
        private double m_dftMaxValue = 0;

        private UnitClass m_displayUnit = null;
        private UnitClass m_processUnit = null;

        /// <summary>
        /// Live value, in engineering units when a process unit is set; ProcessValue converts it
        /// back to raw units for the driver.
        /// </summary>
        private object m_value = null;
        private DateTime m_dtTimeStamp;
        private OPCQuality m_quality;

        /// <summary>
        /// Recipe editing state: m_rec is non-null while a recipe edit runs, and m_valueRec then
        /// holds the edited copy that subscribers receive in recipe mode.
        /// </summary>
        private CRecipeDefinition m_rec = null;
        private object m_valueRec = null;
        private DateTime m_dtTimeStampRec;
        private OPCQuality m_qualityRec;

        /// <summary>
        /// m_bInternal marks items read without a channel; m_bIsUnlinked marks pseudo items set up
        /// by InitPseudo.
        /// </summary>
        private DataItemGroup m_group = null;
        private DataChannel m_channel = null;
        private bool m_bInternal = false;
        private bool m_bIsUnlinked = false;

        /// <summary>
        /// Non-zero when structure members are placed by offset; CreateInitItem then sends OrderNum
        /// as the member offset instead of -1.
        /// </summary>
        private short m_OrderByOffset;
        /// <summary>
        /// Bit position of the member, filled only for VT_BOOL members of an offset-ordered parent.
        /// </summary>
        private uint bitNumber;
        private uint m_OrderNum;
        private string m_Struct;
        /// <summary>
        /// Member lists of a structure: one list per array element, or a single list for a scalar
        /// structure, each in definition order.
        /// </summary>
        private List<DataItem>[] m_Members;
        /// <summary>
        /// Total members created across all element lists by CreateItemStructure; for example 3
        /// members in a structure array of 4 elements gives 12.
        /// </summary>
        private int m_structMemberCount;
        /// <summary>
        /// Number of subscribed ItemBase objects; AddItem and RemoveItem switch group activation
        /// when it leaves or reaches zero.
        /// </summary>
        private int m_nItemCount = 0;
        /// <summary>
        /// Unlinked items notify this one subscriber directly instead of raising
        /// RefreshAttachedItems; a later AddItem replaces it.
        /// </summary>
        private ItemBase m_pseudoItem = null;
        /// <summary>
        /// Change flags set while values arrive and cleared by FireChangeEvents after subscribers
        /// are told; m_bArrayChanged has one entry per array element and is shared by the live and
        /// recipe values.
        /// </summary>
        private bool m_bItemIsDirty = false;
        private bool[] m_bArrayChanged = null;
        /// <summary>
        /// True while FireChangeEvents is calling subscribers.
        /// </summary>
        private bool m_bItemListBusy = false;
        private bool m_bQualityChanged = false;
        private DataItemType m_DataItemType = DataItemType.Default;
        /// <summary>
        /// For structure members, m_structureItem is the top-level structure item and m_parentItem
        /// the direct parent; the two differ for members of nested structures.
        /// </summary>
        private DataItem m_structureItem = null;
        private DataItem m_parentItem = null;
        /// <summary>
        /// Leaf members of a top-level structure in client-handle order, filled by CreateInitItem
        /// and used for flat driver transfers.
        /// </summary>
        private List<DataItem> m_flatMembers = null;
        /// <summary>
        /// Count of members that currently have subscribers; ChangeMemberActiveStat activates the
        /// structure in its group on the first one and deactivates it after the last.
        /// </summary>
        private int m_nActiveStructMembers = 0;

        #region Generelle Eigenschaften

        private SpecialItems m_eSI;
        /// <summary>
        /// m_bDontWriteSpecial stops a SystemTime item from setting the operating-system clock and
        /// from tracing its writes.
        /// </summary>
        private bool m_bDontWriteSpecial = false;
        private bool m_bOn = true;

        #endregion

        #region Zusätzliche OPC-Eigenschaften
        /// <summary>
        /// Handles and types exchanged with the OPC layer; CreateInitItem overwrites ClientHandle
        /// for structure members.
        /// </summary>
        private int m_nClientHandle = 0;
        private int m_nOptions = 0;
        private OPCDataTypes m_eCanonicalType = OPCDataTypes.VT_EMPTY;
        private OPCAccessRight m_eReturnedAccess = OPCAccessRight.None;
        private int m_nServerHandle = 0;
        #endregion

        #region Historic stuff
        /// <summary>
        /// Fields keep their initial values; ReadItemAttributes or InitPseudo can fill the item
        /// afterwards.
        /// </summary>
        internal DataItem()
        {
        }

        /// <summary>
        /// Copies the name, unlinked flag, type, current value and limits of another item and
        /// grants read and write access with the item switched on. An array value is shared with
        /// the source rather than cloned, and group, channel and units are not copied.
        /// </summary>
        internal DataItem(DataItem itm)
        {
            m_strName = itm.m_strName;
            m_bIsUnlinked = itm.m_bIsUnlinked;
            m_eRawOPCType = m_eOPCType = itm.m_eOPCType;
            m_value = itm.m_value;
            m_dftMaxValue = itm.m_dftMaxValue;
            m_dftMinValue = itm.m_dftMinValue;
            m_eAccessRight = OPCAccessRight.Both;
            m_bOn = true;
        }

        /// <summary>
        /// Fills type and unit names through SetInfosFromEditor, then takes limits and a zero value
        /// from the resulting type. At runtime SetInfosFromEditor returns at once, so the type
        /// stays VT_EMPTY.
        /// </summary>
        internal DataItem(string name)
        {
            m_strName = name;
            SetInfosFromEditor();
            OPCTypeHelper helper = new OPCTypeHelper(m_eOPCType);
            m_dftMaxValue = helper.Max;
            m_dftMinValue = helper.Min;
            m_value = helper.GetTypedZeroObject(-1);
        }

        /// <summary>
        /// Builds a scalar item of a given type: limits and the zero value come from the type
        /// helper, and the zero value also becomes the default.
        /// </summary>
        internal DataItem(string name, OPCDataTypes type, OPCAccessRight rights)
        {
            m_strName = name;
            m_eOPCType = type;
            m_eAccessRight = rights;
            OPCTypeHelper helper = new OPCTypeHelper(m_eOPCType);
            m_dftMaxValue = helper.Max;
            m_dftMinValue = helper.Min;
            m_value = m_DefaultValue = helper.GetTypedZeroObject(-1);
            m_eRawOPCType = m_eOPCType;

            m_bIsUnlinked = false;
            m_bOn = true;
            // -1 keeps the item scalar and clears VT_ARRAY from the type set above.
            ArraySize = -1;
            m_nOptions = 0;
            m_stringLen = 0;
            m_serverMemberHandle = 0;
            m_strItemID = "";
        }

        /// <summary>
        /// Creates one member of a structure: linkage (channel, group, access, on state, unlinked
        /// flag) comes from the top-level structure item, while type, limits, default, size,
        /// options and units come from the member definition.
        /// </summary>
        internal DataItem(StructMemberDef smd, DataItem parent, DataItem structure, int arrayIndex, int memberHandle)
        {
            m_bIsUnlinked = structure.IsUnlinked;
            m_channel = structure.Channel;
            m_bOn = structure.On;
            m_group = structure.Group;
            m_eAccessRight = structure.Access;
            m_structureItem = structure;
            m_parentItem = parent;
            m_strName = smd.Name;
            m_eRawOPCType = m_eOPCType = smd.OPCType.Value;
            m_dftMaxValue = smd.Max;
            m_dftMinValue = smd.Min;
            m_DefaultValue = smd.Default;
            m_Struct = smd.Struct;
            m_OrderNum = smd.OrderNum;
            ArraySize = smd.Count;
            m_nOptions = smd.Options;
            m_stringLen = smd.StringLen;
            m_serverMemberHandle = memberHandle;
            // Bit numbers are kept only for booleans packed into an offset-ordered parent.
            if (parent.OrderByOffset && m_eRawOPCType == OPCDataTypes.VT_BOOL)
                bitNumber = smd.BitNumber;

            // Example: member "Speed" in element 2 of a structure array gets ID "[2].Speed"; under
            // a scalar parent it is just "Speed".
            if (parent.IsArray)
                m_strItemID = String.Format("[{0}].{1}", arrayIndex, smd.Name);
            else
                m_strItemID = smd.Name;

            // Leaf members get a zero value sized by the definition count; members that are
            // structures are typed SubStructure here and get their own members later in
            // CreateItemStructure.
            if (!smd.IsStructure)
            {
                m_value = smd.OPCType.GetTypedZeroObject(ArraySize);
                m_DataItemType = DataItemType.StructMember;
                m_OrderByOffset = (short)(parent.OrderByOffset ? 1 : 0);
            }
            else if (m_structureItem == null)
                m_DataItemType = DataItemType.Structure;
            else
                m_DataItemType = DataItemType.SubStructure;

            // Options must be set before SetOptionProperties, and ArraySize before
            // InitialiseUnits, so that the unit type switch keeps the VT_ARRAY flag.
            SetOptionProperties();
            InitialiseUnits(smd.UnitProc, smd.UnitDisp);
        }
        #endregion

        #region Private data

        #region Private Methods

        /// <summary>
        /// Resolves display and process units by name and subscribes to their change events. A
        /// process unit also switches the value type to floating point, so this must run after
        /// ArraySize has set the array flag.
        /// </summary>
        private void InitialiseUnits(string unitProc, string unitDisp)
        {
            DataAccessManager dac = DAC.SysConti;

            if (!String.IsNullOrEmpty(unitDisp))
            {
                m_displayUnit = dac.InitialGetDisplayUnit(unitDisp);
                if (m_displayUnit != null)
                    m_displayUnit.ProcessUnitChanged += new UnitClass.ProcessUnitChangedHandler(OnVariableUnitChanged);
            }

            if (!String.IsNullOrEmpty(unitProc))
            {
                if (m_channel == null)
                {
                    // Items without a channel cannot have a process unit; the name is logged and
                    // the unit ignored.
                    Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Warning, "DataAccess.NoInternalProcUnit", Name);
                }
                else
                {
                    m_processUnit = dac.InitialGetProcessUnit(unitProc);
                    if (m_processUnit != null)
                    {
                        // Example: a raw VT_I2 array with a unit becomes VT_R8 | VT_ARRAY, while
                        // raw VT_R4 stays VT_R4. The raw type stays in m_eRawOPCType for
                        // conversions back to the driver.
                        OPCDataTypes eUnitType = (m_eRawOPCType == OPCDataTypes.VT_R4) ? OPCDataTypes.VT_R4 : OPCDataTypes.VT_R8;
                        eUnitType |= (m_eOPCType & OPCDataTypes.VT_ARRAY);
                        m_eOPCType = eUnitType;
                        m_processUnit.ProcessUnitChanged += new UnitClass.ProcessUnitChangedHandler(OnProcessUnitChanged);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Example result: "Line.Speed : VT_R8"; an item without a name gives "(Empty)".
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(m_strName))
                return "(Empty)";
            else
                return m_strName + " : " + m_eOPCType;
        }

        /// <summary>
        /// Sets up a pseudo item whose type follows the 11-character "__UNLINKED_" prefix:
        /// "__UNLINKED_R8" gives "VT_R8". Exceptions are swallowed, so a suffix the type helper
        /// rejects leaves only the fields assigned before the failure.
        /// </summary>
        internal void InitPseudo(string strName)
        {
            try
            {
                m_bIsUnlinked = true;
                m_strName = strName;
                string strOPCType = "VT_" + strName.Substring(11);
                OPCTypeHelper helper = new OPCTypeHelper(strOPCType);
                m_eOPCType = helper.Value;
                m_eRawOPCType = helper.Value;
                m_dftMaxValue = helper.Max;
                m_dftMinValue = helper.Min;
                m_value = helper.GetTypedZeroObject(0);
                
                m_eAccessRight = OPCAccessRight.Both;
                m_bOn = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the "Def" attribute as the element type; the array flag is masked out, so arrays
        /// read one scalar. With a null reader a typed zero is stored. The boxed type must match
        /// the element type because FullDefaultValue unboxes it per element; types without a case
        /// leave m_DefaultValue as it was.
        /// </summary>
        private void ReadDefaultValue(XmlTextReader reader)
        {
            switch (m_eOPCType & ~OPCDataTypes.VT_ARRAY)
            {
                case OPCDataTypes.VT_EMPTY:
                case OPCDataTypes.VT_NULL:
                case OPCDataTypes.VT_STRUCT:
                    // Empty and structure items carry no default.
                    m_DefaultValue = null;
                    break;

                case OPCDataTypes.VT_I2:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadShortAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = (short)0;
                    break;

                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_INT:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadIntAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = 0;
                    break;

                case OPCDataTypes.VT_R4:
                    m_DefaultValue = (float)0;
                    if (reader != null)
                        m_DefaultValue = (float)XMLTools.ReadFloatAttribute(reader, "Def", (float)0.0);
                    else
                        m_DefaultValue = (float)0;
                    break;

                case OPCDataTypes.VT_R8:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadDoubleAttribute(reader, "Def", 0.0);
                    else
                        m_DefaultValue = (double)0.0;
                    break;

                case OPCDataTypes.VT_DATE:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadDTAttribute(reader, "Def");
                    else
                        m_DefaultValue = DateTime.MinValue;
                    break;

                case OPCDataTypes.VT_BSTR:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadStringAttribute(reader, "Def", "");
                    else
                        m_DefaultValue = "";
                    break;

                case OPCDataTypes.VT_BOOL:
                    if (reader != null)
                        m_DefaultValue = XMLTools.ReadBoolAttribute(reader, "Def", false);
                    else
                        m_DefaultValue = false;
                    break;

                // Signed and unsigned bytes and words are read through wider readers and then
                // narrowed by cast.
                case OPCDataTypes.VT_I1:
                    if (reader != null)
                        m_DefaultValue = (sbyte)XMLTools.ReadShortAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = (sbyte)0;
                    break;

                case OPCDataTypes.VT_UI1:
                    if (reader != null)
                        m_DefaultValue = (byte)XMLTools.ReadUIntAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = (byte)0;
                    break;

                case OPCDataTypes.VT_UI2:
                    if (reader != null)
                        m_DefaultValue = (ushort)XMLTools.ReadUIntAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = (ushort)0;
                    break;

                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_UINT:
                    if (reader != null)
                        m_DefaultValue = (uint)XMLTools.ReadUIntAttribute(reader, "Def", 0);
                    else
                        m_DefaultValue = (uint)0;
                    break;
            }
        }

        /// <summary>
        /// Returns the default in the shape of m_value: the scalar itself, or a new array of
        /// ArraySize elements, e.g. VT_I2 with default 5 and ArraySize 3 gives short[] {5, 5, 5}.
        /// Each call builds a new array, so the result can become m_value without being shared.
        /// </summary>
        private object FullDefaultValue
        {
            get
            {
                if (ArraySize <= 0)
                    return m_DefaultValue;

                switch (m_eOPCType & ~OPCDataTypes.VT_ARRAY)
                {
                    case OPCDataTypes.VT_I2:
                        short[] varI2 = new short[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varI2[i] = (short)m_DefaultValue;
                        return varI2;

                    case OPCDataTypes.VT_I4:
                    case OPCDataTypes.VT_INT:
                        int[] varI4 = new int[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varI4[i] = (int)m_DefaultValue;
                        return varI4;

                    case OPCDataTypes.VT_R4:
                        float[] varR4 = new float[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varR4[i] = (float)m_DefaultValue;
                        return varR4;

                    case OPCDataTypes.VT_R8:
                        double[] varR8 = new double[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varR8[i] = (double)m_DefaultValue;
                        return varR8;

                    case OPCDataTypes.VT_DATE:
                        DateTime[] varDat = new DateTime[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varDat[i] = (DateTime)m_DefaultValue;
                        return varDat;

                    case OPCDataTypes.VT_BSTR:
                        string[] varStr = new string[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varStr[i] = (string)m_DefaultValue;
                        return varStr;

                    case OPCDataTypes.VT_BOOL:
                        bool[] varBool = new bool[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varBool[i] = (bool)m_DefaultValue;
                        return varBool;

                    case OPCDataTypes.VT_I1:
                        sbyte[] varSByte = new sbyte[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varSByte[i] = (sbyte)m_DefaultValue;
                        return varSByte;

                    case OPCDataTypes.VT_UI1:
                        byte[] varByte = new byte[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varByte[i] = (byte)m_DefaultValue;
                        return varByte;

                    case OPCDataTypes.VT_UI2:
                        ushort[] varUS = new ushort[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varUS[i] = (ushort)m_DefaultValue;
                        return varUS;

                    case OPCDataTypes.VT_UI4:
                    case OPCDataTypes.VT_UINT:
                        uint[] varUI = new uint[ArraySize];
                        for (int i = 0; i < ArraySize; i++)
                            varUI[i] = (uint)m_DefaultValue;
                        return varUI;
                }
                // Element types without a case give null.
                return null;
            }
        }

        /// <summary>
        /// Outside runtime, fills type and unit names from the design-time link; names beginning
        /// with "__UNLINKED_" become pseudo items instead. Any exception is swallowed, leaving the
        /// earlier type and unit names in place.
        /// </summary>
        private void SetInfosFromEditor()
        {
            try
            {
                DataAccessManager dac = DAC.SysConti;
                // At runtime the design link is not queried; types then come from
                // ReadItemAttributes or the constructors.
                if (dac.Runtime)
                    return;

                // Den Namen brauchen wir zwingend
                if (Name == "")
                    return;
                if (Name.StartsWith("__UNLINKED_"))
                {
                    InitPseudo(Name);
                    return;
                }

                int nOPCType = 0;
                string strDesignDispUnitName;
                string strDesignProcUnitName;
                string strAcc;
                DSC.TheLink.GetItemInfo(Name, out nOPCType, out strAcc, out strDesignDispUnitName,
                    out strDesignProcUnitName);

                m_eRawOPCType = (OPCDataTypes)nOPCType;
                // With a process unit the value is held as floating point: VT_R4 stays VT_R4,
                // every other raw type becomes VT_R8.
                if (String.IsNullOrEmpty(strDesignProcUnitName))
                    m_eOPCType = m_eRawOPCType;
                else
                    m_eOPCType = (m_eRawOPCType == OPCDataTypes.VT_R4) ? OPCDataTypes.VT_R4 : OPCDataTypes.VT_R8;

                m_strDesignDispUnitName = strDesignDispUnitName;
                m_strDesignProcUnitName = strDesignProcUnitName;

                // Null unit names are normalised to "" so the localizing getters below receive a
                // string.
                if (m_strDesignDispUnitName == null)
                    m_strDesignDispUnitName = "";
                if (m_strDesignProcUnitName == null)
                    m_strDesignProcUnitName = "";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Localized name of the display unit configured at design time.
        /// </summary>
        internal string DesignDispUnitName
        {
            get
            {
                return Localization.GetText(m_strDesignDispUnitName);
            }
        }

        internal string DesignProcUnitName
        {
            get
            {
                return Localization.GetText(m_strDesignProcUnitName);
            }
        }

        #endregion

        #region Value container handling
        /// <summary>
        /// Subscribers are attached in AddItem and removed in RemoveItem; FireChangeEvents raises
        /// it.
        /// </summary>
        private event RefreshAttachedItemsHandler RefreshAttachedItems;

        public bool IsDirty { get { return m_bItemIsDirty; } }
        /// <summary>
        /// SetDirtyFlag affects only structure items; other items become dirty through value or
        /// quality changes.
        /// </summary>
        public void SetDirtyFlag() { if (IsStructure) m_bItemIsDirty = true; }

        /// <summary>
        /// Applies a new value, timestamp and quality to the live value and sets the change flags;
        /// subscribers are told later by FireChangeEvents. bInternal marks writes from
        /// WriteItemValue, which bypass the read-right check and are not traced as process changes.
        /// Returns false only when a scalar conversion fails or an exception is caught.
        /// </summary>
        internal bool DataChanged(ItemAssignment assignement, object objNewValue, DateTime dtTimeStamp, OPCQuality eQuality, bool bInternal)
        {
            try
            {
                // Items without read access ignore driver updates but still accept internal
                // writes.
                if (((Access & OPCAccessRight.Read) == 0) && bInternal == false)
                    return true;

                object objVal = null;
                TimeStamp = dtTimeStamp;
                // A pending quality change stays set until FireChangeEvents clears it; only the
                // Data and Limit parts of the quality are compared.
                if (!m_bQualityChanged)
                    m_bQualityChanged =
                        (Quality.Data != eQuality.Data || Quality.Limit != eQuality.Limit);
                Quality = eQuality;
                if (m_bQualityChanged)
                {
                    m_bItemIsDirty = true;
                    // On a transition to bad quality, the value is replaced by the default value
                    // when both OnCommFailure and ToHMI are set in the default mode.
                    // IsDefaultMode requires every bit of the mask. The process value is then
                    // discarded.
                    if (eQuality.Main == MainQualities.Bad
                        && IsDefaultMode(DefaultMode.OnCommFailure | DefaultMode.ToHMI))
                    {
                        m_value = FullDefaultValue;
                        return true;
                    }
                }

                // Without a value only timestamp and quality are stored.
                if (objNewValue == null)
                    return true;

                // structs too are checked in DAC's Functions
                if (IsStructure)
                {
                    m_bItemIsDirty = true;
                    return true;
                }

                // With a process unit the value is only made a double, since OnDataFromDriver has
                // already applied the unit; otherwise it is converted to the item type.
                if (ArraySize <= 0)
                {
                    // Der Wert ist kein Array: sinnlose Aufrufe vermeiden
                    if (ProcessUnit == null)
                        objVal = ConvertToItemType(objNewValue, -1, false);
                    else
                        objVal = Convert.ToDouble(objNewValue);

                    if (objVal == null)
                        return false;

                    // A value equal to the stored one is ignored unless a change is already
                    // pending; while the item is dirty the new value is stored again.
                    if (!m_bItemIsDirty && ValuesAreEqual(objVal, m_value))
                        return true;

                    if (!bInternal) Tracky(-1, ItemSource.FromProcess, ItemDir.C, m_value, objVal);
                    m_value = objVal;
                    m_bItemIsDirty = true;
                }
                else
                {
                    // An element assignment carrying a single value updates just that element and
                    // flags its index for CheckForChanges.
                    if (assignement != null && assignement.ArrayElementType && !(objNewValue is Array))
                    {
                        if ((m_value as Array).GetValue(assignement.ArrayIndex) != objNewValue)
                        {
                            m_bItemIsDirty = true;
                            m_bArrayChanged[assignement.ArrayIndex] = true;
                            (m_value as Array).SetValue(objNewValue, assignement.ArrayIndex);
                        }
                    }
                    else if (CompareArrays(m_value, objNewValue, ref m_bArrayChanged))
                    {
                        // Der Wert ist ein Array und hat sich geändert: an die Items übergeben
                        Array arrOrg = (Array)(m_value as Array).Clone();
                        // CompareArrays has flagged the differing indexes; the old array is cloned
                        // first so traces can show old and new elements after
                        // ConvertToOrgTypeArray writes into m_value in place.
                        m_bItemIsDirty = true;
                        ConvertToOrgTypeArray(ref m_value, objNewValue, ref m_bArrayChanged);
                        if (!bInternal)
                            for (int ii = 0; ii < m_bArrayChanged.Length; ii++)
                                if (m_bArrayChanged[ii])
                                    Tracky(ii, ItemSource.FromProcess, ItemDir.C,
                                        arrOrg.GetValue(ii), (m_value as Array).GetValue(ii));
                    }
                    // After a quality change every element counts as changed, so every element
                    // subscriber is refreshed.
                    if (m_bQualityChanged)
                    {
                        for (int ii = 0; ii < m_bArrayChanged.Length; ii++)
                            m_bArrayChanged[ii] = true;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Exceptions are logged as fatal, ItemListBusy is reset and false returned.
                ItemListBusy = false;
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.NotifyNewValueExc", e, Name, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Set by FireChangeEvents around subscriber calls; the exception handlers of DataChanged
        /// and RecipeDataChanged reset it as well.
        /// </summary>
        internal bool ItemListBusy
        {
            get 
            { 
                return m_bItemListBusy;
            }
            set 
            { 
                m_bItemListBusy = value; 
            }
        }

        /// <summary>
        /// Tells the writer and all attached subscribers about a pending change, then clears the
        /// change flags. Unit-conversion sources pass the dirty check and keep the flags, so
        /// pending value changes are still delivered by a later call. Returns false when nothing
        /// was pending.
        /// </summary>
        internal bool FireChangeEvents(ItemBase writtenBy, ChangeSources source, bool bRecipeMode, UnitSource unit)
        {
            // Special handling of unlinked items. There is no item link that notifies changes.
            // To avoid memory leaks due to dangling event subscriptions, we manage the access
            // to them here.
            if (m_bItemIsDirty == false && source != ChangeSources.UnitConversion)
                return false;
            if (IsUnlinked && m_pseudoItem != null)
            {
                m_pseudoItem.ItemValueChanged(null, source, false, unit);
                return true;
            }

            ItemListBusy = true;
            try
            {
                // A quality change arriving from the process is reported with the Quality source.
                if (m_bQualityChanged && source == ChangeSources.Process)
                    source = ChangeSources.Quality;
                // store[.member] -> writtenBy (ProcessItem, WebItem, ...)
                if (writtenBy != null)
                    writtenBy.ItemValueChanged(null, source, bRecipeMode, unit);
                // <> store[.member] -> attached items (Screen, HMIMessages, History, LoggedValue, ...)
                if (source == ChangeSources.ValueProperty || source == ChangeSources.StopEdit)
                    source = ChangeSources.Application;
                // Subscriber exceptions are caught and logged, so ItemListBusy is still reset and
                // the flags below are still cleared.
                if (RefreshAttachedItems != null)
                    RefreshAttachedItems(writtenBy, source, bRecipeMode, unit);
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception",
                    e, String.Format("DataItem.FireChangeEvents : RefreshAttachedItems <{0}>", Name), e.Message);
            }
            ItemListBusy = false;

            // Members are called with the same source; each sends events only if its own flags are
            // set or the source is a unit conversion.
            if (IsStructure)
                foreach (List<DataItem> lstMembers in m_Members)
                    foreach (DataItem member in lstMembers)
                        member.FireChangeEvents(writtenBy, source, bRecipeMode, unit);

            if (source != ChangeSources.UnitConversion)
            {
                m_bItemIsDirty = false;
                m_bQualityChanged = false;
                // Element flags are cleared together with the item flag so CheckForChanges reports
                // no stale elements.
                if (IsArray && m_bArrayChanged != null)
                {
                    for (int ii = 0; ii < m_bArrayChanged.Length; ii++)
                        m_bArrayChanged[ii] = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tells one subscriber whether its part of the value changed: without an assignment the
        /// item flag is returned; element assignments use their index's flag, false when out of
        /// range; other assignments compare the old value with the current one.
        /// </summary>
        internal bool CheckForChanges(object oldValue, ItemAssignment assignement)
        {
            if (assignement == null)
                return m_bItemIsDirty;

            if (!m_bItemIsDirty)
                return false;

            if (IsArray && assignement.ArrayElementType)
            {
                if (m_bArrayChanged == null || assignement.ArrayIndex >= m_bArrayChanged.Length)
                    return false;
                return m_bArrayChanged[assignement.ArrayIndex];
            }

            return assignement.CheckForChanges(oldValue, m_value);
        }

        internal bool QualityChanged
        {
            get { return m_bQualityChanged; }
        }

        /// <summary>
        /// m_strTrackType keeps the letters as configured; m_eTrack holds one TrackType per
        /// element, a single entry for scalars.
        /// </summary>
        private string m_strTrackType = "";
        private TrackType[] m_eTrack = null;

        internal string ItemTrackType
        {
            get { return m_strTrackType; }
        }

        /// <summary>
        /// Index -1 reads entry 0. Example: with 4 entries, index 4 gives None, as does any index
        /// before SetTrackType was called.
        /// </summary>
        internal TrackType GetTrackType(int nIndex)
        {
            if (m_eTrack == null || m_eTrack.Length <= nIndex)
                return TrackType.None;
            return (nIndex < 0) ? m_eTrack[0] : m_eTrack[nIndex];
        }

        /// <summary>
        /// Letters can appear anywhere: "RC" gives Read | Change, "X" gives None.
        /// </summary>
        internal bool SetTrackType(string strType, int nIndex)
        {
            m_strTrackType = strType;
            TrackType eTrackType = TrackType.None;

            if (strType.IndexOf('R') >= 0) eTrackType |= TrackType.Read;
            if (strType.IndexOf('W') >= 0) eTrackType |= TrackType.Write;
            if (strType.IndexOf('C') >= 0) eTrackType |= TrackType.Change;

            return SetTrackType(eTrackType, nIndex);
        }

        /// <summary>
        /// Scalars use entry 0 whatever index is passed; array indexes at or above ItemCount are
        /// rejected. The table is created on first use with ItemCount entries, which is 1 for
        /// scalars and for arrays without single access, and index -1 sets every entry.
        /// </summary>
        internal bool SetTrackType(TrackType t, int nIndex)
        {
            if (!IsArray)
                nIndex = 0;
            else
                if (nIndex >= ItemCount)
                return false;
            if (m_eTrack == null)
            {
                if (!IsArray) m_eTrack = new TrackType[1];
                else m_eTrack = new TrackType[ItemCount];
                for (int i = 0; i < m_eTrack.Length; i++)
                    m_eTrack[i] = TrackType.None;
            }
            if (nIndex == -1)
            {
                for (int i = 0; i < m_eTrack.Length; i++)
                    m_eTrack[i] = t;
            }
            else
                m_eTrack[nIndex] = t;
            return true;
        }

        /// <summary>
        /// Logs a trace entry only when the element's TrackType includes the direction: C needs
        /// Change, R needs Read, W needs Write.
        /// </summary>
        internal void Tracky(int nIndex, ItemSource source, ItemDir dir, object objOld, object objNew)
        {
            TrackType eTrack = GetTrackType(nIndex);
            if (eTrack == TrackType.None)
                return;

            bool bFire = false;
            switch (dir)
            {
                case ItemDir.C: bFire = (eTrack & TrackType.Change) != 0; break;
                case ItemDir.R: bFire = (eTrack & TrackType.Read) != 0; break;
                case ItemDir.W: bFire = (eTrack & TrackType.Write) != 0; break;
            }

            if (bFire) Tools.EventLog.TrackItem(source, dir, Name, nIndex, objOld, objNew);
        }

        /// <summary>
        /// Activation is traced when entry 0 has any tracking set.
        /// </summary>
        internal void TrackActivation(bool bActive)
        {
            TrackType eTrack = GetTrackType(-1);
            if (eTrack == TrackType.None)
                return;
            Tools.EventLog.TrackActivation(bActive, Name);
        }

        /// <summary>
        /// Adds the item to or removes it from its group's active set. Items that are switched off,
        /// work internally, are read once or are write-only are skipped and report true.
        /// </summary>
        internal bool HandleGroupActivation(bool bShouldBeActive)
        {
            // it hat no sense to call ActiveItemsChanged for internal Items
            if (On == false || WorksInternal || (Access & OPCAccessRight.ReadOnce) == OPCAccessRight.ReadOnce ||
                m_eAccessRight == OPCAccessRight.Write)
                return true;

            if (bShouldBeActive)
                return Group.IncreaseActiveItems(this);
            else
                return Group.DecreaseActiveItems(this);
        }

        /// <summary>
        /// At runtime, linked items that are neither read-once nor write-only need an active group
        /// while at least one subscriber is attached.
        /// </summary>
        internal bool NeedsActiveGroup()
        {
            DataAccessManager dac = DAC.SysConti;
            if (!dac.Runtime) return false;
            if (IsUnlinked) return false;
            if ((Access & OPCAccessRight.ReadOnce) == OPCAccessRight.ReadOnce || m_eAccessRight == OPCAccessRight.Write) return false;
            return m_nItemCount > 0;
        }

        /// <summary>
        /// Attaches a subscriber. At design time it only requests a configuration event, and
        /// unlinked items keep a single pseudo subscriber. Otherwise the subscriber joins
        /// RefreshAttachedItems, receives the current value at once, and the first subscriber
        /// activates the item in its group.
        /// </summary>
        internal bool AddItem(ItemBase item)
        {
            try
            {
                DataAccessManager dac = DAC.SysConti;
                if (!dac.Runtime)
                {
                    item.RequestChangeEvent(ChangeSources.Configuration, false, UnitSource.None);
                    return true;
                }

                // Special handling for unlinked items. We don't use the RefreshAttachedItems event.
                if (IsUnlinked)
                {
                    m_pseudoItem = item;
                    item.ItemValueChanged(null, ChangeSources.Configuration, false, UnitSource.None);
                    return true;
                }

                RefreshAttachedItems += new RefreshAttachedItemsHandler(item.ItemValueChanged);
                int nCountBefore;
                m_nItemCount++;
                nCountBefore = m_nItemCount - 1;

                // The initial push uses recipe mode when the subscriber is a recipe member being
                // edited.
                item.ItemValueChanged(null, ChangeSources.Configuration, (item.RecipeMember && item.RecipeEdit), UnitSource.None);
                if (nCountBefore == 0)
                {
                    // Structure members are not activated alone: the base structure item counts
                    // its active members and activates its own group entry.
                    if (item.Assignement != null && item.Assignement.StructureElementType)
                    {
                        DataItem diBase = dac.GetItem(item.Assignement.BaseItemAlias);
                        if (diBase == null || !diBase.IsStructure) return false;
                        diBase.ChangeMemberActiveStat(this, true);
                    }
                    else
                        HandleGroupActivation(true);
                }
                return true;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.EnterItemListExc", e, Name, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Mirror of AddItem: unsubscribes, lowers the count without going below zero and
        /// deactivates when it reaches zero.
        /// </summary>
        internal bool RemoveItem(ItemBase item)
        {
            try
            {
                DataAccessManager dac = DAC.SysConti;
                if (!dac.Runtime)
                    return true;

                // special handling for unlinked items
                if (IsUnlinked)
                {
                    m_pseudoItem = null;
                    return true;
                }

                // A new delegate instance removes the earlier one because delegates compare by
                // target and method.
                RefreshAttachedItems -= new RefreshAttachedItemsHandler(item.ItemValueChanged);
                if (m_nItemCount > 0)
                    m_nItemCount--;

                if (m_nItemCount == 0)
                {
                    if (item.Assignement != null && item.Assignement.StructureElementType)
                    {
                        DataItem diBase = dac.GetItem(item.Assignement.BaseItemAlias);
                        if (diBase == null || !diBase.IsStructure) return false;
                        diBase.ChangeMemberActiveStat(this, false);
                    }
                    else
                        HandleGroupActivation(false);
                }
                return true;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.LeaveItemListExc", e, Name, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Converts a value to the item's element type, or to the raw driver type when
        /// useCanonicalType is set, as ProcessValue does. Returns null for VT_EMPTY, VT_NULL, types
        /// without a case and any conversion that throws; DataChanged and RecipeDataChanged treat
        /// null as a failed conversion.
        /// </summary>
        internal object ConvertToItemType(object valueToConvert, int nArrayIndex, bool useCanonicalType)
        {
            OPCDataTypes eType = useCanonicalType ? m_eRawOPCType : OPCType & ~OPCDataTypes.VT_ARRAY;
            try
            {
                // Null input yields a typed zero for the chosen type.
                if (valueToConvert == null)
                {
                    switch (eType)
                    {
                        case OPCDataTypes.VT_EMPTY:
                        case OPCDataTypes.VT_NULL:
                            return null;
                        case OPCDataTypes.VT_DATE:
                            return DateTime.MinValue;
                        case OPCDataTypes.VT_BSTR:
                            return "";
                        case OPCDataTypes.VT_R8:
                            return (double)0;
                        case OPCDataTypes.VT_R4:
                            return (double)0; // damit auch Visual Basic zufrieden ist...
                        case OPCDataTypes.VT_BOOL:
                            return false;
                        // Integer types.
                        case OPCDataTypes.VT_I2:
                        case OPCDataTypes.VT_I4:
                        case OPCDataTypes.VT_I1:
                        case OPCDataTypes.VT_UI1:
                        case OPCDataTypes.VT_UI2:
                        case OPCDataTypes.VT_UI4:
                        case OPCDataTypes.VT_INT:
                        case OPCDataTypes.VT_UINT:
                            return 0;
                        case OPCDataTypes.VT_STRUCT:
                            return null;
                    }
                }
                else
                {
                    // A value of the same runtime type as the current value is returned unchanged;
                    // this reads m_value's type, so a null m_value ends in the catch below and
                    // gives null.
                    if (!useCanonicalType && m_value.GetType() == valueToConvert.GetType())
                        return valueToConvert;
                    
                    // Scalars and single elements of arrays are converted here; whole arrays take
                    // the else branch.
                    if (!IsArray || nArrayIndex > -1)
                    {
                        switch (eType)
                        {
                            case OPCDataTypes.VT_EMPTY:
                            case OPCDataTypes.VT_NULL:
                                return null;

                            case OPCDataTypes.VT_DATE:
                                return Convert.ToDateTime(valueToConvert);

                            case OPCDataTypes.VT_BSTR:
                                return valueToConvert.ToString();

                            case OPCDataTypes.VT_R8:
                                return Convert.ToDouble(valueToConvert);

                            case OPCDataTypes.VT_R4:
                                return Convert.ToSingle(valueToConvert);

                            // Numbers map to true when non-zero; values Convert.ToInt32 rejects,
                            // such as "True", fall back to Convert.ToBoolean.
                            case OPCDataTypes.VT_BOOL:
                                try
                                {
                                    return Convert.ToInt32(valueToConvert) != 0;
                                }
                                catch
                                {
                                    return Convert.ToBoolean(valueToConvert);
                                }

                            // Reinterprets the low 8 bits as two's complement: 200 gives (~200 &
                            // 0xff) = 55, then -55 - 1 = -56; 300 keeps only its low byte, 44.
                            case OPCDataTypes.VT_I1:
                                {
                                    int nValue1 = Convert.ToInt32(valueToConvert);
                                    nValue1 &= 0xff;
                                    if (nValue1 > 127)
                                    {
                                        nValue1 = (~nValue1 & 0xff) * -1;
                                        nValue1--;
                                    }
                                    return Convert.ToSByte(nValue1);
                                }

                            // Convert.ToByte throws outside 0..255, which makes the method return
                            // null.
                            case OPCDataTypes.VT_UI1:
                                {
                                    int nValue2 = Convert.ToInt32(valueToConvert);
                                    return Convert.ToByte(nValue2);
                                }

                            case OPCDataTypes.VT_I2:
                                {
                                    int nValue3 = Convert.ToInt32(valueToConvert);
                                    return (short)nValue3;
                                }

                            // Keeps the first two bytes of the int, which on little-endian
                            // hardware are the low 16 bits: -1 gives 65535, 70000 gives 4464.
                            case OPCDataTypes.VT_UI2:
                                {
                                    try
                                    {
                                        int nValue4 = Convert.ToInt32(valueToConvert);
                                        byte[] arrValues = BitConverter.GetBytes(nValue4);
                                        ushort shValue = BitConverter.ToUInt16(arrValues, 0);
                                        return shValue;
                                    }
                                    catch
                                    {
                                        return null;
                                    }
                                }

                            // Same byte approach on 64 bits: 4294967295 becomes -1 on
                            // little-endian hardware.
                            case OPCDataTypes.VT_I4:
                            case OPCDataTypes.VT_INT:
                                {
                                    long lValue5 = Convert.ToInt64(valueToConvert);
                                    byte[] arrValues = BitConverter.GetBytes(lValue5);
                                    int nValue6 = BitConverter.ToInt32(arrValues, 0);
                                    return nValue6;
                                }

                            // -1 becomes 4294967295 on little-endian hardware; values outside the
                            // Int64 range make Convert throw and give null.
                            case OPCDataTypes.VT_UI4:
                            case OPCDataTypes.VT_UINT:
                                {
                                    try
                                    {
                                        long lValue8 = Convert.ToInt64(valueToConvert);
                                        byte[] arrValues = BitConverter.GetBytes(lValue8);
                                        uint uiValue = BitConverter.ToUInt32(arrValues, 0);
                                        return uiValue;
                                    }
                                    catch
                                    {
                                        return null;
                                    }
                                }
                        }
                    }
                    else
                    {
                        // It's an array value already, so we prepare a new array 
                        // and fill it with items.
                        object varNewArray = (m_value as Array).Clone();
                        // This local flag array only serves the conversion; the item's own change
                        // flags and m_value stay untouched and the converted clone is returned.
                        bool[] m_bArrayChanged = new bool[ArraySize];
                        ConvertToOrgTypeArray(ref varNewArray, valueToConvert, ref m_bArrayChanged);
                        return varNewArray;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Flags indexes whose elements differ after converting both to the original array's
        /// element type, up to the shortest of the two arrays and the flag array. Already flagged
        /// indexes are skipped and stay set, so the result is true if any flag is set, including
        /// flags from earlier calls not yet cleared by FireChangeEvents. Non-arrays, element types
        /// without a case and exceptions give false.
        /// </summary>
        private bool CompareArrays(object obj1, object obj2, ref bool[] bArrayChanged)
        {
            try
            {
                TypeCode tcOriginal = Type.GetTypeCode(obj1.GetType());
                TypeCode tcNew = Type.GetTypeCode(obj2.GetType());

                if (!(obj1 is Array) || !(obj2 is Array))
                    return false;

                Array objOriginal1 = obj1 as Array;
                Array objNew1 = obj2 as Array;

                int nMax = objOriginal1.Length; // OB ist array
                if (objNew1.Length < nMax)
                    nMax = objNew1.Length;
                if (bArrayChanged.Length < nMax)
                    nMax = bArrayChanged.Length;

                TypeCode tc = TypeCode.Empty;
                // Only array types with an element type yield a TypeCode; the switch below picks
                // the conversion from it.
                if(objOriginal1.GetType().HasElementType)
                    tc = Type.GetTypeCode(objOriginal1.GetType().GetElementType());

                for (int ii = 0; ii < nMax; ii++)
                {
                    if (bArrayChanged[ii])
                        continue;
                    switch (tc)
                    {
                        case TypeCode.Boolean:
                            bArrayChanged[ii] = Convert.ToBoolean(objOriginal1.GetValue(ii))
                                != Convert.ToBoolean(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Byte:
                            bArrayChanged[ii] = Convert.ToByte(objOriginal1.GetValue(ii))
                                != Convert.ToByte(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Char:
                            bArrayChanged[ii] = Convert.ToChar(objOriginal1.GetValue(ii))
                                != Convert.ToChar(objNew1.GetValue(ii));
                            break;

                        case TypeCode.DateTime:
                            bArrayChanged[ii] = Convert.ToDateTime(objOriginal1.GetValue(ii))
                                != Convert.ToDateTime(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Double:
                            bArrayChanged[ii] = Convert.ToDouble(objOriginal1.GetValue(ii))
                                != Convert.ToDouble(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Empty:
                            return (tcNew == TypeCode.Empty ? true : false);

                        case TypeCode.Int16:
                            bArrayChanged[ii] = Convert.ToInt16(objOriginal1.GetValue(ii))
                                != Convert.ToInt16(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Int32:
                            bArrayChanged[ii] = Convert.ToInt32(objOriginal1.GetValue(ii))
                                != Convert.ToInt32(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Int64:
                            bArrayChanged[ii] = Convert.ToInt64(objOriginal1.GetValue(ii))
                                != Convert.ToInt64(objNew1.GetValue(ii));
                            break;

                        case TypeCode.SByte:
                            bArrayChanged[ii] = Convert.ToSByte(objOriginal1.GetValue(ii))
                                != Convert.ToSByte(objNew1.GetValue(ii));
                            break;

                        case TypeCode.Single:
                            bArrayChanged[ii] = Convert.ToSingle(objOriginal1.GetValue(ii))
                                != Convert.ToSingle(objNew1.GetValue(ii));
                            break;

                        case TypeCode.String:
                            bArrayChanged[ii] = Convert.ToString(objOriginal1.GetValue(ii)).GetHashCode()
                                != Convert.ToString(objNew1.GetValue(ii)).GetHashCode();
                            break;

                        case TypeCode.UInt16:
                            bArrayChanged[ii] = Convert.ToUInt16(objOriginal1.GetValue(ii))
                                != Convert.ToUInt16(objNew1.GetValue(ii));
                            break;

                        case TypeCode.UInt32:
                            bArrayChanged[ii] = Convert.ToUInt32(objOriginal1.GetValue(ii))
                                != Convert.ToUInt32(objNew1.GetValue(ii));
                            break;

                        case TypeCode.UInt64:
                            bArrayChanged[ii] = Convert.ToUInt64(objOriginal1.GetValue(ii))
                                != Convert.ToUInt64(objNew1.GetValue(ii));
                            break;
                        default:
                            return false;
                    }
                }

                foreach (bool bChanged in bArrayChanged)
                {
                    if (bChanged)
                        return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Compares after converting the second value to the first value's type: (short)5 and 5.0
        /// are equal, and int 7 equals the string "7". A null on either side makes GetType throw,
        /// which gives false, as do types without a case; callers then treat the value as changed.
        /// </summary>
        private bool ValuesAreEqual(object obj1, object obj2)
        {
            try
            {
                TypeCode tcOriginal = Type.GetTypeCode(obj1.GetType());
                TypeCode tcNew = Type.GetTypeCode(obj2.GetType());

                switch (tcOriginal)
                {
                    case TypeCode.Boolean:
                        return ((bool)obj1 == Convert.ToBoolean(obj2));

                    case TypeCode.Byte:
                        return Convert.ToByte(obj1) == Convert.ToByte(obj2);

                    case TypeCode.Char:
                        return ((char)obj1 == Convert.ToChar(obj2));

                    case TypeCode.DateTime:
                        return ((DateTime)obj1 == Convert.ToDateTime(obj2));

                    case TypeCode.Double:
                        return ((double)obj1 == Convert.ToDouble(obj2));

                    case TypeCode.Empty:
                        return (tcNew == TypeCode.Empty ? true : false);

                    case TypeCode.Int16:
                        return Convert.ToDouble(obj1) == Convert.ToDouble(obj2);

                    case TypeCode.Int32:
                        return ((int)obj1 == Convert.ToInt32(obj2));

                    case TypeCode.Int64:
                        return Convert.ToInt64(obj1) == Convert.ToInt64(obj2);

                    case TypeCode.SByte:
                        return Convert.ToDouble(obj1) == Convert.ToDouble(obj2);

                    case TypeCode.Single:
                        return ((float)obj1 == Convert.ToSingle(obj2));

                    case TypeCode.String:
                        return ((string)obj1 == Convert.ToString(obj2));

                    case TypeCode.UInt16:
                        return ((ushort)obj1 == Convert.ToUInt16(obj2));

                    case TypeCode.UInt32:
                        return ((uint)obj1 == Convert.ToUInt32(obj2));

                    case TypeCode.UInt64:
                        return ((ulong)obj1 == Convert.ToUInt64(obj2));
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts each element of valueToConvert to the element type and writes it into
        /// objOrgArray in place, flagging indexes whose value changed. At most the smallest of
        /// ArraySize, the new array's length and the flag array's length is processed. Returns
        /// false for non-array inputs and when a conversion throws; elements written before the
        /// failure stay written.
        /// </summary>
        private bool ConvertToOrgTypeArray(ref object objOrgArray, object valueToConvert, ref bool[] bChanged)
        {
            try
            {
                if (valueToConvert == null)
                    return false;

                OPCDataTypes eType = OPCType;

                if (!(objOrgArray is Array))
                    return false;

                eType = eType & ~OPCDataTypes.VT_ARRAY;

                if (!(valueToConvert is Array))
                    return false;

                Array newArr = valueToConvert as Array;
                int nMax = ArraySize;
                if (newArr.Length < nMax)
                    nMax = newArr.Length;
                if (bChanged.Length < nMax)
                    nMax = bChanged.Length;

                switch (eType)
                {
                    case OPCDataTypes.VT_EMPTY:
                    case OPCDataTypes.VT_NULL:
                        // Bei empty bleibt alles beim alten
                        break;

                    case OPCDataTypes.VT_DATE:
                        DateTime dat;
                        DateTime[] arrDate = objOrgArray as DateTime[];
                        for (int i = 0; i < nMax; i++)
                        {
                            dat = Convert.ToDateTime(newArr.GetValue(i));
                            if (dat != arrDate[i])
                            {
                                arrDate[i] = dat;
                                bChanged[i] = true;
                            }
                        }
                        break;

                    // Strings are not compared element by element: a string[] replaces the whole
                    // array reference without setting flags, and other element types return false.
                    case OPCDataTypes.VT_BSTR:
                        if (newArr is string[])
                        {
                            objOrgArray = newArr as string[];
                            return true;
                        }
                        return false;

                    case OPCDataTypes.VT_R8:
                        double db;
                        double[] arrDbl = objOrgArray as double[];
                        for (int i = 0; i < nMax; i++)
                        {
                            db = Convert.ToDouble(newArr.GetValue(i));
                            if (db != arrDbl[i])
                            {
                                arrDbl[i] = db;
                                bChanged[i] = true;
                            }
                        }
                        break;

                    case OPCDataTypes.VT_R4:
                        float flt;
                        float[] arrFlt = objOrgArray as float[];
                        for (int i = 0; i < nMax; i++)
                        {
                            flt = Convert.ToSingle(newArr.GetValue(i));
                            if (flt != arrFlt[i])
                            {
                                arrFlt[i] = flt;
                                bChanged[i] = true;
                            }
                        }
                        break;

                    // Booleans follow the same numeric-or-Boolean rule as ConvertToItemType.
                    case OPCDataTypes.VT_BOOL:
                        bool b;
                        bool[] arrBool = objOrgArray as bool[];
                        for (int i = 0; i < nMax; i++)
                        {
                            try
                            {
                                b = Convert.ToInt32(newArr.GetValue(i)) != 0;
                            }
                            catch
                            {
                                b = Convert.ToBoolean(newArr.GetValue(i));
                            }
                            if (b != arrBool[i])
                            {
                                arrBool[i] = b;
                                bChanged[i] = true;
                            }
                        }
                        break;

                    // Convert.ToSByte throws outside -128..127, which ends the loop through the
                    // catch; there is no bit reinterpretation here as in ConvertToItemType.
                    case OPCDataTypes.VT_I1:
                        {
                            int nValue;
                            sbyte sb;
                            sbyte[] arrSByte = objOrgArray as sbyte[];
                            for (int i = 0; i < nMax; i++)
                            {
                                nValue = Convert.ToInt32(newArr.GetValue(i));
                                sb = Convert.ToSByte(nValue);
                                if (sb != arrSByte[i])
                                {
                                    arrSByte[i] = sb;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;

                    case OPCDataTypes.VT_UI1:
                        {
                            int nValue;
                            byte by;
                            byte[] arrByte = objOrgArray as byte[];
                            for (int i = 0; i < nMax; i++)
                            {
                                nValue = Convert.ToInt32(newArr.GetValue(i));
                                by = Convert.ToByte(nValue);
                                if (by != arrByte[i])
                                {
                                    arrByte[i] = by;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;

                    case OPCDataTypes.VT_I2:
                        {
                            int nValue;
                            short nw;
                            short[] arrShort = objOrgArray as short[];
                            for (int i = 0; i < nMax; i++)
                            {
                                nValue = Convert.ToInt32(newArr.GetValue(i));
                                nw = (short)nValue;
                                if (nw != arrShort[i])
                                {
                                    arrShort[i] = nw;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;

                    case OPCDataTypes.VT_UI2:
                        {
                            ushort sh;
                            ushort[] arrusShort = objOrgArray as ushort[];
                            for (int i = 0; i < nMax; i++)
                            {
                                sh = Convert.ToUInt16(newArr.GetValue(i));
                                if (sh != arrusShort[i])
                                {
                                    arrusShort[i] = sh;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;

                    case OPCDataTypes.VT_I4:
                    case OPCDataTypes.VT_INT:
                        {
                            int nValue;
                            int[] arrInt = objOrgArray as int[];
                            for (int i = 0; i < nMax; i++)
                            {
                                nValue = Convert.ToInt32(newArr.GetValue(i));
                                if (nValue != arrInt[i])
                                {
                                    arrInt[i] = nValue;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;

                    case OPCDataTypes.VT_UI4:
                    case OPCDataTypes.VT_UINT:
                        {
                            uint ui;
                            uint[] arrUInt = objOrgArray as uint[];
                            for (int i = 0; i < nMax; i++)
                            {
                                ui = Convert.ToUInt32(newArr.GetValue(i));
                                if (ui != arrUInt[i])
                                {
                                    arrUInt[i] = ui;
                                    bChanged[i] = true;
                                }
                            }
                        }
                        break;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion

        #region Driver stuff

        /// <summary>
        /// Asks the group to read the current value again. On driver channels that cannot read
        /// single structure elements, a structure member reads its whole top-level structure item
        /// instead.
        /// </summary>
        internal bool UpdateDeviceItemValue(ItemAssignment assignment)
        {
            object objValue = null;
            OPCQuality quality;
            DateTime timestamp;
            bool bRes = false;
            if (m_channel.IsDriver)
            {
                if (m_DataItemType == DataItemType.StructMember && !m_channel.ReadStructureElement)
                {
                    if (m_structureItem == null)
                        return false;
                    Group.ReadValue(m_structureItem, null, true, out objValue, out timestamp, out quality);
                }
                else
                {
                    bRes = Group.ReadValue(this, assignment, true, out objValue, out timestamp, out quality);
                }
            }
            else
            {
                bRes = Group.ReadValue(this, assignment, true, out objValue, out timestamp, out quality);
            }
            return bRes;
        }

        /// <summary>
        /// Stores a written value in the live value without touching the driver and reports whether
        /// anything changed; DataChanged then records it as an internal write with quality 192 and
        /// the current time.
        /// </summary>
        private bool InternalWriteItemValue(object objValue, ItemAssignment assignement, ItemSource itmSource)
        {
            int nArrayIndex = -1;
            object objOldElement = null;
            object objNewElement = null;
            bool bChanged = false;

            if (assignement != null)
            {
                // The assignment builds the value to store from the current value and the written
                // one.
                objValue = assignement.GetProcessValue(m_value, objValue);
                if (assignement.ArrayElementType)
                    nArrayIndex = assignement.ArrayIndex;
            }

            // Structures expect an object[] per element, or an array of these for structure
            // arrays, holding one value per member in member order; each member is written
            // recursively and any member change marks the structure changed. A non-array value
            // changes nothing.
            if (IsStructure)
            {
                if (objValue is Array)
                {
                    int i = 0;
                    foreach (List<DataItem> list in m_Members)
                    {
                        int j = 0;
                        object[] members;
                        if (m_Members.Length > 1)
                            members = (object[])(objValue as Array).GetValue(i++);
                        else
                            members = (object[])objValue;
                        foreach (DataItem member in list)
                            bChanged |= member.InternalWriteItemValue(members[j++], assignement, itmSource);
                    }
                }
            }
            else if (ArraySize > 0)
            {
                // Element write: indexes at or above ArraySize are rejected; the element is
                // converted, compared and set in place, its flag raised, and the whole array is
                // passed on. Exceptions leave bChanged false.
                if (nArrayIndex >= 0)
                {
                    try
                    {
                        if (nArrayIndex >= ArraySize)
                            return false;
                        Array arrValue = m_value as Array;
                        object objOldValue = arrValue.GetValue(nArrayIndex);
                        object objNewValue = ConvertToItemType(objValue, nArrayIndex, false);
                        if (ValuesAreEqual(objOldValue, objNewValue))
                            return false;

                        objOldElement = objOldValue;
                        objNewElement = objNewValue;
                        arrValue.SetValue(objNewValue, nArrayIndex);
                        m_bArrayChanged[nArrayIndex] = true;
                        bChanged = true;
                        objValue = arrValue;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Whole-array write: the differing indexes are only flagged here; DataChanged
                    // converts and copies them into m_value.
                    bChanged = CompareArrays(m_value, objValue, ref m_bArrayChanged);
                }
            }
            else
                bChanged = !ValuesAreEqual(objValue, m_value);

            // Writes are traced only for normal items or SystemTime items with writes enabled, and
            // arrays only per element.
            if (bChanged)
            {
                if (IsSpecial == SpecialItems.None ||
                    (IsSpecial == SpecialItems.SystemTime && !DontWriteSpecial))
                {
                    if (!IsArray)
                        Tracky(-1, itmSource, ItemDir.W, m_value, objValue);
                    else
                        if (nArrayIndex >= 0)
                            Tracky(nArrayIndex, itmSource, ItemDir.W, objOldElement, objNewElement);
                }
                DataChanged(assignement, objValue, TimeTools.Now, new OPCQuality(192), true);
            }
            return bChanged;
        }

        /// <summary>
        /// Live value converted back to raw driver units: each element, or the scalar, goes through
        /// ReverseCalculateProcessValue and then to the raw type. The array is cloned so m_value
        /// keeps engineering units; without a process unit m_value itself is returned.
        /// </summary>
        internal object ProcessValue
        {
            get
            {
                if (ProcessUnit != null)
                {
                    object objValue = m_value;
                    if (IsArray)
                    {
                        Array arrOrgLocal = m_value as Array;
                        Array arrLocal = arrOrgLocal.Clone() as Array;

                        for (int i = 0; i < m_nArraySize; i++)
                        {
                            object obj = arrLocal.GetValue(i);
                            obj = ReverseCalculateProcessValue(obj);
                            obj = ConvertToItemType(obj, i, true);
                            arrLocal.SetValue(obj, i);
                        }
                        objValue = arrLocal;
                    }
                    else
                    {
                        objValue = ReverseCalculateProcessValue(objValue);
                        objValue = ConvertToItemType(objValue, -1, true);
                    }
                    return objValue;
                }
                return m_value;
            }
        }

        /// <summary>
        /// Main write path: updates the live value under the item lock, raises change events and
        /// sends the raw value to the driver. Returns the driver result, or true for items that
        /// stay local and at design time.
        /// </summary>
        internal bool WriteItemValue(ItemBase writtenBy, object objValue, ItemAssignment assignement, ChangeSources chgSource, ItemSource itmSource)
        {
            DataAccessManager dac = DAC.SysConti;
            if (!dac.Runtime) return true;

            // bWriteToDriver is true for internal and unlinked items; those skip the driver block
            // below.
            bool bWriteToDriver = WorksInternal || IsUnlinked;
            lock (this)
            {
                bool bRetDriver = true, bRetInternal = this.InternalWriteItemValue(objValue, assignement, itmSource);
                if (bRetInternal)
                {
                    if (bWriteToDriver || IsArray)
                    {
                        FireChangeEvents(writtenBy, chgSource, false, UnitSource.None);

                        // A SystemTime item sets the operating-system clock from the written
                        // DateTime unless DontWriteSpecial is set.
                        if (IsSpecial == SpecialItems.SystemTime && !DontWriteSpecial)
                        {
                            if (objValue is DateTime)
                                TimeTools.SetSystemTime((DateTime)ProcessValue);
                        }
                    }
                }
                // Driver writes need write access. Structure members on channels that cannot write
                // single elements send their whole top-level structure, structures send all flat
                // members, and everything else sends the raw ProcessValue.
                if (!bWriteToDriver)
                {
                    if ((Access & OPCAccessRight.Write) != 0)
                    {
                        if (m_channel.IsDriver)
                        {
                            if (!m_channel.WriteStructureElement && m_DataItemType == DataItemType.StructMember)
                            {
                                if (m_structureItem == null)
                                    return false;
                                bRetDriver = m_structureItem.WriteStructureToDriver();
                            }
                            else if (IsStructure)
                                    bRetDriver = WriteStructureToDriver();
                            else
                                bRetDriver = Group.WriteValue(this, assignement, ProcessValue);
                        }
                        else
                            bRetDriver = Group.WriteValue(this, assignement, ProcessValue);

                    }
                    if (bRetInternal)
                        FireChangeEvents(writtenBy, chgSource, false, UnitSource.None);
                }
                return bRetDriver;
            }
        }

        /// <summary>
        /// Raw driver value to engineering units. The unit's result is scaled by 10^-DecPoint only
        /// for integer raw types: VT_I2 with DecPoint 2 and a unit result of 1234 gives 12.34.
        /// Float raw types keep the unit's result.
        /// </summary>
        internal double CalculateProcessValue(object objValue)
        {
            if (m_processUnit == null)
                return Convert.ToDouble(objValue);

            double dRes = ProcessUnit.CalculateValue(objValue);
            int nDec = ProcessUnit.DecPoint;
            if (nDec == 0)
                return dRes;

            switch (m_eRawOPCType)
            {
                case OPCDataTypes.VT_I2:
                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_I1:
                case OPCDataTypes.VT_UI1:
                case OPCDataTypes.VT_UI2:
                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_INT:
                case OPCDataTypes.VT_UINT:
                    return dRes * Math.Pow(10, -nDec);
            }
            return dRes;
        }

        /// <summary>
        /// Inverse of CalculateProcessValue with the steps in reverse order: for integer raw types,
        /// 12.34 with DecPoint 2 becomes 1234 before the unit's reverse calculation.
        /// </summary>
        internal double ReverseCalculateProcessValue(object objValue)
        {
            if (m_processUnit == null)
                return Convert.ToDouble(objValue);

            int nDec = ProcessUnit.DecPoint;
            if (nDec == 0)
                return ProcessUnit.ReverseCalculateValue(objValue);

            switch (m_eRawOPCType)
            {
                case OPCDataTypes.VT_I2:
                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_I1:
                case OPCDataTypes.VT_UI1:
                case OPCDataTypes.VT_UI2:
                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_INT:
                case OPCDataTypes.VT_UINT:
                    return ProcessUnit.ReverseCalculateValue(Convert.ToDouble(objValue) * Math.Pow(10, nDec));
            }
            return ProcessUnit.ReverseCalculateValue(objValue);
        }

        /// <summary>
        /// Entry point for driver data. Bad values are dropped when the channel ignores them or no
        /// data came, unless the quality marks a last known value; only timestamp and quality are
        /// stored then, and the item is marked dirty so FireChangeEvents reports the quality.
        /// </summary>
        internal void OnDataFromDriver(ItemAssignment assignment, object objData, OPCQuality quality, DateTime dtTime)
        {
            bool ignoreBad = m_channel.IgnoreBadQualityValue || objData == null;
            if (ignoreBad && quality.Main == MainQualities.Bad && quality.Data != DataQualities.LastKnown)
            {
                TimeStamp = dtTime;
                if (!m_bQualityChanged)
                    m_bQualityChanged = (Quality.Data != quality.Data || Quality.Limit != quality.Limit);
                Quality = quality;
                m_bItemIsDirty = true;
                return;
            }
            // Null data with a quality that is not bad is ignored entirely.
            if (objData == null)
                return;
            if (ProcessUnit == null)
                DataChanged(assignment, objData, dtTime, quality, false);
            else
            {
                // With a process unit every element is converted to engineering units into a new
                // double[], sized by the incoming array, before DataChanged stores it.
                if (IsArray)
                {
                    Array arr = objData as Array;
                    if (arr == null) return;

                    double[] arr2 = new double[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        object obj = arr.GetValue(i);
                        obj = CalculateProcessValue(obj);
                        arr2[i] = Convert.ToDouble(obj);
                    }
                    DataChanged(assignment, arr2, dtTime, quality, false);
                }
                else
                {
                    object obj = CalculateProcessValue(objData);
                    DataChanged(assignment, obj, dtTime, quality, false);
                }
            }
        }
        #endregion

        #region Public stuff
        internal object Value
        {
            get { return m_value; }
        }

        internal DateTime TimeStamp
        {
            get { return m_dtTimeStamp; }
            set { m_dtTimeStamp = value; }
        }

        internal OPCQuality Quality
        {
            get { return m_quality; }
            set { m_quality = value; }
        }
        #endregion
        #region Recipe handling

        /// <summary>
        /// Recipe counterpart of DataChanged: updates m_valueRec, its timestamp and quality, and
        /// the shared change flags. The value must convert to the item type, otherwise false is
        /// returned.
        /// </summary>
        internal bool RecipeDataChanged(object objNewValue, DateTime dtTimeStamp, OPCQuality eQuality, int arrayIndex)
        {
            try
            {
                object objVal = ConvertToItemType(objNewValue, arrayIndex, false);
                if (objVal == null)
                    return false;

                RecipeTimeStamp = dtTimeStamp;
                RecipeQuality = eQuality;
                // Scalar recipe values are compared and replaced as a whole.
                if (ArraySize == 0)
                {
                    if (!m_bItemIsDirty && ValuesAreEqual(objNewValue, m_valueRec))
                        return true;
                    m_valueRec = objVal;
                    m_bItemIsDirty = true;
                }
                else if (ArraySize > 0)
                {
                    if (arrayIndex >= 0)
                    {
                        try
                        {
                            if (arrayIndex >= ArraySize)
                                return false;
                            Array arrValue = m_valueRec as Array;
                            object objOldValue = arrValue.GetValue(arrayIndex);
                            object objNewValue2 = ConvertToItemType(objNewValue, arrayIndex, false);
                            if (ValuesAreEqual(objOldValue, objNewValue2))
                                return true;
                            arrValue.SetValue(objNewValue2, arrayIndex);
                            m_bArrayChanged[arrayIndex] = true;
                            m_bItemIsDirty = true;
                        }
                        catch
                        {
                        }
                    }
                    else if (CompareArrays(m_valueRec, objNewValue, ref m_bArrayChanged))
                    {
                        // Whole-array recipe changes are copied into the recipe array in place
                        // after CompareArrays flagged them.
                        m_bItemIsDirty = true;
                        ConvertToOrgTypeArray(ref m_valueRec, objNewValue, ref m_bArrayChanged);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                ItemListBusy = false;
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.NotifyNewValueExc", e, Name, e.Message);
                return false;
            }
        }

        internal bool IsEditingRecipe
        {
            get
            {
                return (m_rec != null);
            }
        }

        /// <summary>
        /// Starts editing for recipe rec. Element edits clone the live array into m_valueRec the
        /// first time and then set one element; other edits replace the recipe value. The dirty
        /// flag makes the next FireChangeEvents deliver the recipe value.
        /// </summary>
        internal bool StartRecipeEdit(CRecipeDefinition rec, object objValue, int arrayIndex)
        {
            m_rec = rec;
            RecipeTimeStamp = TimeTools.Now;
            RecipeQuality = new OPCQuality(192);

            if (IsArray && arrayIndex > -1)
            {
                if(m_valueRec == null)
                    m_valueRec = (m_value as Array).Clone();
                m_bArrayChanged[arrayIndex] = true;
                (m_valueRec as Array).SetValue(objValue, arrayIndex);
            }
            else
                m_valueRec = objValue;

            m_bItemIsDirty = true;
            return true;
        }

        /// <summary>
        /// Only the recipe that started the edit, compared by reference, can stop it; the recipe
        /// copy is dropped and the item marked dirty so the next FireChangeEvents reports the
        /// change.
        /// </summary>
        internal bool StopRecipeEdit(CRecipeDefinition rec)
        {
            if (m_rec == rec)
            {
                m_rec = null;
                m_valueRec = null;
                m_bItemIsDirty = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes into the recipe copy and pushes the result to the recipe definition; the live
        /// value and the driver are not written. Returns false when no edit is running or the
        /// recipe rejects the value, and true when nothing changed.
        /// </summary>
        internal bool WriteRecipeItemValue(ItemBase writtenBy, object objValue, ItemAssignment assignement, ChangeSources source)
        {
            int nArrayIndex = -1;

            if (assignement != null)
            {
                objValue = assignement.GetProcessValue(m_valueRec, objValue);
                if (assignement.ArrayElementType)
                    nArrayIndex = assignement.ArrayIndex;
            }

            DataAccessManager dac = DAC.SysConti;
            if (!dac.Runtime)
                return true;

            lock (this)
            {
                if (m_rec == null)
                    return false;

                bool bChanged = false;
                if (ArraySize > 0)
                {
                    if (nArrayIndex >= 0)
                    {
                        try
                        {
                            if (nArrayIndex >= ArraySize)
                                return false;
                            Array arrValue = m_valueRec as Array;
                            object objOldValue = arrValue.GetValue(nArrayIndex);
                            object objNewValue = ConvertToItemType(objValue, nArrayIndex, false);
                            if (objOldValue == objNewValue)
                                return true;
                            arrValue.SetValue(objNewValue, nArrayIndex);
                            m_bArrayChanged[nArrayIndex] = true;
                            bChanged = true;
                            objValue = arrValue;
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        bChanged = CompareArrays(m_valueRec, objValue, ref m_bArrayChanged);
                    }
                }
                else
                    bChanged = !ValuesAreEqual(objValue, m_valueRec);

                if (bChanged)
                {
                    // Flags and timestamp are refreshed through RecipeDataChanged, then the recipe
                    // receives the whole value under FullName.
                    RecipeDataChanged(objValue, TimeTools.Now, new OPCQuality(192), -1);
                    string[] strItem1 = { FullName };
                    object[] varValues = { RecipeValue };
                    bool[] m_bRes;
                    if (m_rec.SetRecipeValues(strItem1, varValues, out m_bRes))
                    {
                        m_bItemIsDirty = true;
                        FireChangeEvents(writtenBy, source, true, UnitSource.None);
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        internal object RecipeValue
        {
            get { return m_valueRec; }
        }

        internal DateTime RecipeTimeStamp
        {
            get { return m_dtTimeStampRec; }
            set { m_dtTimeStampRec = value; }
        }

        internal OPCQuality RecipeQuality
        {
            get { return m_qualityRec; }
            set { m_qualityRec = value; }
        }

        #endregion

        /// <summary>
        /// Unit-conversion events pass the dirty check in FireChangeEvents, so subscribers redraw
        /// without a value change.
        /// </summary>
        internal void LanguageChanged()
        {
            FireChangeEvents(null, ChangeSources.UnitConversion, false, UnitSource.Language);
        }

        private void OnVariableUnitChanged()
        {
            FireChangeEvents(null, ChangeSources.UnitConversion, false, UnitSource.Variable);
        }

        /// <summary>
        /// The raw value is read again first; events are raised only when that read succeeds.
        /// </summary>
        private void OnProcessUnitChanged()
        {
            if (UpdateDeviceItemValue(null))
            {
                FireChangeEvents(null, ChangeSources.UnitConversion, false, UnitSource.Process);
            }
        }

        #region Binäre Darstellung
        /// <summary>
        /// Integer and boolean types can be shown bit by bit; NumberOfBits gives their width.
        /// </summary>
        internal bool IsBitType
        {
            get
            {
                switch (OPCType & ~OPCDataTypes.VT_ARRAY)
                {
                    case OPCDataTypes.VT_I2:
                    case OPCDataTypes.VT_I4:
                    case OPCDataTypes.VT_BOOL:
                    case OPCDataTypes.VT_I1:
                    case OPCDataTypes.VT_UI1:
                    case OPCDataTypes.VT_UI2:
                    case OPCDataTypes.VT_UI4:
                    case OPCDataTypes.VT_INT:
                    case OPCDataTypes.VT_UINT:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Width in bits of the element type; VT_INT and VT_UINT count as 32, and types without a
        /// case as 0, which makes every bit index invalid in the bit methods below.
        /// </summary>
        internal int NumberOfBits
        {
            get
            {
                switch (OPCType & ~OPCDataTypes.VT_ARRAY)
                {
                    case OPCDataTypes.VT_I2:
                        return 16;

                    case OPCDataTypes.VT_I4:
                        return 32;

                    case OPCDataTypes.VT_BOOL:
                        return 1;

                    case OPCDataTypes.VT_I1:
                    case OPCDataTypes.VT_UI1:
                        return 8;

                    case OPCDataTypes.VT_UI2:
                        return 16;
                    case OPCDataTypes.VT_UI4:
                        return 32;

                    case OPCDataTypes.VT_INT:
                        return 32;

                    case OPCDataTypes.VT_UINT:
                        return 32;
                }
                return 0;
            }

        }

        /// <summary>
        /// Reads one bit of the live value or, when bForRecipe is set during a recipe edit, of the
        /// recipe value; arrays need an element assignment. Example: value 10 (binary 1010) gives
        /// true for bit 1 and false for bit 2.
        /// </summary>
        internal bool GetBitState(int nBit, ItemAssignment assignement, out bool bState, bool bForRecipe)
        {
            bState = false;

            try
            {
                if (nBit < 0 || nBit >= NumberOfBits)
                    return false;
                if (IsArray &&
                    (assignement == null || assignement.ArrayIndex < 0))
                    return false;

                if (bForRecipe && IsEditingRecipe)
                    bState = (Convert.ToInt64(GetDiscreteRecipeValue(assignement)) & ((Int64)1 << nBit)) != 0;
                else
                    bState = (Convert.ToInt64(GetDiscreteValue(assignement)) & ((Int64)1 << nBit)) != 0;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same bit test on a caller's value, checked against this item's bit width.
        /// </summary>
        internal bool GetBitStateExternal(int nBit, out bool bState, object objValue)
        {
            bState = false;

            try
            {
                if (nBit < 0 || nBit >= NumberOfBits)
                    return false;
                bState = (Convert.ToInt64(objValue) & (1L << nBit)) != 0;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The assignment extracts its part of the current value; without one the whole value is
        /// returned.
        /// </summary>
        internal object GetDiscreteValue(ItemAssignment assignement)
        {
            if (assignement == null)
                return m_value;
            return assignement.GetValue(m_value);
        }

        internal object GetDiscreteRecipeValue(ItemAssignment assignement)
        {
            if (assignement == null)
                return m_valueRec;
            return assignement.GetValue(m_valueRec);
        }

        /// <summary>
        /// Sets a bit by writing the boolean with the assignment through the normal or recipe write
        /// path. Assignments not fixed to a single bit get BitNo set to nBit first, which changes
        /// the assignment object itself; a null assignment throws and gives false.
        /// </summary>
        internal bool SetBitState(ItemBase writtenBy, int nBit, bool bNewState, bool bForRecipe, ItemAssignment assignement, ChangeSources changeSrc, ItemSource source)
        {
            try
            {
                if (!assignement.SingleBitType)
                    assignement.BitNo = nBit;
                if (bForRecipe && IsEditingRecipe)
                    return WriteRecipeItemValue(writtenBy, bNewState, assignement, changeSrc);
                else
                    return WriteItemValue(writtenBy, bNewState, assignement, changeSrc, source);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Liefert neuen Umrechnungswert
        /// </summary>
        /// <param name="nBit">Zu ändernendes Bit</param>
        /// <param name="bNewState">Neuer boolscher Wert des Bits</param>
        /// <param name="lValue">alter und neuer Wert</param>
        internal bool SetBitStateExternal(int nBit, bool bNewState, ref long lValue)
        {
            // Switches on the full type, so array types fall to default and return false. Example
            // for VT_I4: value 5 with bit 1 set gives 7, and clearing bit 0 gives 4. A value
            // outside the type's range makes Convert throw and returns false.
            try
            {
                long lNewValue;
                switch (OPCType)
                {
                    case OPCDataTypes.VT_I2:
                        {
                            if (nBit < 0 || nBit > 15)
                                return false;

                            // The word is handled as unsigned so bit 15 can be set or cleared,
                            // then stored back as a signed value.
                            ushort oldValue = (ushort)Convert.ToInt16(lValue);
                            ushort strNewValue = oldValue;
                            if (bNewState)
                                strNewValue |= (ushort)(1 << nBit);
                            else
                                strNewValue &= (ushort)~(1 << nBit);
                            lNewValue = (short)strNewValue;
                        }
                        break;

                    case OPCDataTypes.VT_BOOL:
                        {
                            if (nBit != 0)
                                return false;
                            lNewValue = (bNewState) ? 1 : 0;
                        }
                        break;

                    case OPCDataTypes.VT_I1:
                        {
                            if (nBit < 0 || nBit > 7)
                                return false;

                            int strSBValue = Convert.ToInt32(lValue);

                            sbyte sbOldValue = Convert.ToSByte(strSBValue);
                            if (bNewState)
                                sbOldValue |= (sbyte)((byte)1 << nBit);
                            else
                                sbOldValue &= (sbyte)(~((byte)1 << nBit));
                            lNewValue = sbOldValue;
                        }
                        break;

                    case OPCDataTypes.VT_UI1:
                        {
                            if (nBit < 0 || nBit > 7)
                                return false;

                            int strSBValue = Convert.ToInt32(lValue);

                            byte sbOldValue = Convert.ToByte(strSBValue);
                            if (bNewState)
                                sbOldValue |= (byte)(1 << nBit);
                            else
                                sbOldValue &= (byte)(~(1 << nBit));
                            lNewValue = sbOldValue;
                        }
                        break;

                    case OPCDataTypes.VT_UI2:
                        {
                            if (nBit < 0 || nBit > 15)
                                return false;

                            ushort oldValue = Convert.ToUInt16(lValue);
                            if (bNewState)
                                oldValue |= (ushort)(1 << nBit);
                            else
                                oldValue &= (ushort)~(1 << nBit);
                            lNewValue = oldValue;
                        }
                        break;

                    case OPCDataTypes.VT_I4:
                    case OPCDataTypes.VT_INT:
                        {
                            if (nBit < 0 || nBit > 31)
                                return false;

                            int nOldValue = Convert.ToInt32(lValue);
                            if (bNewState)
                                nOldValue |= 1 << nBit;
                            else
                                nOldValue &= ~(1 << nBit);
                            lNewValue = nOldValue;
                        }
                        break;

                    case OPCDataTypes.VT_UI4:
                    case OPCDataTypes.VT_UINT:
                        {
                            if (nBit < 0 || nBit > 31)
                                return false;

                            uint nOldValue = Convert.ToUInt32(lValue);
                            if (bNewState)
                                nOldValue |= 1u << nBit;
                            else
                                nOldValue &= ~(1u << nBit);
                            lNewValue = nOldValue;
                        }
                        break;
                    default:
                        return false;
                }

                lValue = lNewValue;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a raw value to a state number. Bits: the 1-based position of the highest set bit
        /// above nBitNumber within lRange bits, else the base bit itself. Value: value minus offset
        /// clamped to 0..lRange. Masked: the bits from nBitNumber up to the highest bit of lRange,
        /// clamped to lRange. Other modes and exceptions give 0.
        /// </summary>
        internal long CalculateStateFromValue(long lValue, ItemMode mode, int nBitNumber,
                                                long lOffset, long lRange)
        {
            long lNewState = 0;
            try
            {
                switch (mode)
                {
                    // Example: value 96 (bits 5 and 6), base bit 4 and range 4 scan bits 7 down to
                    // 5; bit 6 is the first set one, so the state is 6 - 4 + 1 = 3. With none set
                    // the state is bit 4's value.
                    case ItemMode.Bits:
                        {
                            int nRange = Convert.ToInt32(lRange);
                            int nMax = NumberOfBits;
                            int nHiBit = nBitNumber + nRange - 1;
                            if (nHiBit >= nMax)
                                nHiBit = nMax - 1;
                            while(nHiBit > nBitNumber)
                            {
                                if ((lValue & (((long)1) << nHiBit)) != 0)
                                {
                                    lNewState = nHiBit - nBitNumber + 1;
                                    return lNewState;
                                }
                                nHiBit--;
                            }
                            lNewState = ((lValue & (((long)1) << nBitNumber)) == 0) ? 0 : 1;
                        }
                        break;
                    // Example: offset 10 and range 5 turn value 18 into 8, clamped to 5; value 7
                    // gives 0.
                    case ItemMode.Value:
                        {
                            lNewState = lValue - lOffset;
                            if (lNewState < 0)
                                lNewState = 0;
                            else if (lNewState > lRange)
                                lNewState = lRange;
                        }
                        break;
                    // Example: range 5 (binary 101) gives a width of 3 bits; value 56 with base
                    // bit 3 reads bits 3 to 5 as 7, clamped to 5. The width is cut so it stays
                    // inside the type.
                    case ItemMode.Masked:
                        {
                            lNewState = 0;
                            int nMax = NumberOfBits;
                            int nRange = Convert.ToInt32(lRange);
                            //wenigstens das höchste Bit in nRange muss man rausfinden !!
                            int zwR = 0; int j = 0;
                            for (j = 0; j < nMax; j++)
                            {
                                if ((nRange & (1 << j)) != 0)
                                zwR = j + 1;
                            }
                            if (nBitNumber + zwR > nMax)
                                zwR = nMax - nBitNumber;

                            for (j = 0; j < zwR; j++)
                            {
                                if ((lValue & (1L << (j + nBitNumber))) != 0)
                                    lNewState |= (1L << j);
                            }

                            if (lNewState > lRange)
                                lNewState = lRange;
                        }
                        break;
                    default:
                        lNewState = 0;
                        break;
                }
            }
            catch (Exception)
            {
                lNewState = 0;
            }
            return lNewState;
        }

        /// <summary>
        /// Inverse of CalculateStateFromValue: builds a raw value from a state, starting from the
        /// current value so bits outside the window keep their state. Returns false for a zero type
        /// width or a state out of range.
        /// </summary>
        internal bool CalculateValueFromState(long lState, long lPrevState,
                                    ItemMode mode, int nBitNumber,
                                        long lOffset, long lRange, out long lNewValue, ItemAssignment assignement)
        {
            lNewValue = 0;

            int nMax = NumberOfBits;
            if (nMax <= 0)
                return false;
            long lResult = Convert.ToInt64(GetDiscreteValue(assignement));

            switch (mode)
            {
                // Clears the window, then sets bit (state - 1 + base); state 0 leaves the window
                // clear. Example: current 255, base 4, range 4 and state 2 clear bits 4..7 to 15
                // and set bit 5, giving 47.
                case ItemMode.Bits:
                    {
                        int nState = Convert.ToInt32(lState);
                        int nOldState = Convert.ToInt32(lPrevState);
                        if (nOldState + nBitNumber > nMax || nState + nBitNumber > nMax)
                            return false;
                        for (int i = nBitNumber; i < (nBitNumber + Convert.ToInt32(lRange)); i++)
                            lResult &= ~((long)1 << i);
                        if (nState > 0)
                            lResult |= ((long)1 << (nState - 1 + nBitNumber));
                        else
                            lResult &= ~((long)1 << nBitNumber);
                        lNewValue = lResult;
                        break;
                    }
                // Current bits are not used here: the result is state plus offset after checking
                // 0..lRange.
                case ItemMode.Value:
                    {
                        if (lState < 0 || lState > lRange)
                            return false;
                        lResult = lState + lOffset;
                        lNewValue = lResult;
                        break;
                    }
                // Writes the state's bits into the mask width above the base bit: range 5 gives
                // width 3, so state 4 with base 3 clears bits 3 and 4 and sets bit 5.
                case ItemMode.Masked:
                    {
                        if (lState > lRange)
                            return false;
                        int nMaskMax;
                        int i = nMaskMax = 0;
                        for (i = 0; i < nMax; i++)
                        {
                            if ((lRange & (1L << i)) != 0)
                                nMaskMax = i + 1;
                        }
                        for (i = 0; i < nMaskMax; i++)
                        {
                            if ((lState & (((long)1) << i)) != 0)
                                lResult |= ((long)1 << (i + nBitNumber));
                            else
                                lResult &= ~((long)1 << (i + nBitNumber));
                        }
                        lNewValue = lResult;
                        break;
                    }
                default:
                    return false;
            }
            return true;
        }
        #endregion

        #region Properties of DataItem

        /// <summary>
        /// Renaming re-reads the design-time type and units and resets the limits to the type's
        /// full range.
        /// </summary>
        internal string Name
        {
            get { return m_strName; }
            set
            {
                m_strName = value;
                SetInfosFromEditor();
                OPCTypeHelper helper = new OPCTypeHelper(m_eOPCType);
                m_dftMaxValue = helper.Max;
                m_dftMinValue = helper.Min;
            }
        }
        /// <summary>
        /// Path of a member below its top-level structure, built from its parents: member "Speed"
        /// of a scalar structure gives ".Speed", in element 2 of a structure array "[2].Speed", and
        /// inside substructure S ".S.Speed". Top-level and plain items give "".
        /// </summary>
        internal string StructuredName
        {
            get
            {
                if (m_DataItemType == DataItemType.SubStructure || m_DataItemType == DataItemType.StructMember)
                {
                    StringBuilder sb = new StringBuilder("");
                    if (m_parentItem != null)
                        sb.Append(m_parentItem.StructuredName);
                    // string begins with arrayIndex ("[%d]"), preceeded by '.' iff it's not the first element at all
                    if (!ItemID.StartsWith("["))
                        sb.Append(".");
                    sb.Append(ItemID);
                    return sb.ToString();
                }
                return "";
            }
        }
        /// <summary>
        /// Structure members are named as structure&lt;path&gt;, e.g. "Line.Motor&lt;.Speed&gt;";
        /// other items use their name.
        /// </summary>
        internal string FullName
        {
            get
            {
                if (m_DataItemType == DataItemType.StructMember)
                {
                    return String.Format("{0}<{1}>", m_structureItem.Name, StructuredName);
                }
                return m_strName;
            }
        }
        internal string ItemID { get { return m_strItemID; } set { m_strItemID = value; } }
        internal string Path { get { return m_strPath; } set { m_strPath = value; } }
        internal int StringLen { get { return m_stringLen; } }
        /// <summary>
        /// The getter returns no negative size. Setting a positive size adds VT_ARRAY and allocates
        /// fresh, cleared element flags, dropping pending ones; zero or less removes VT_ARRAY.
        /// </summary>
        internal int ArraySize
        {
            get
            {
                if (m_nArraySize > 0)
                    return m_nArraySize;
                return 0;
            }
            set
            {
                m_nArraySize = value;
                if (m_nArraySize > 0)
                {
                    m_eOPCType |= OPCDataTypes.VT_ARRAY;
                    m_bArrayChanged = new bool[m_nArraySize];
                    for (int i = 0; i < m_nArraySize; i++)
                        m_bArrayChanged[i] = false;
                }
                else
                    m_eOPCType &= ~OPCDataTypes.VT_ARRAY;
            }
        }
        internal bool SingleAccess { get { return m_bSingleAccess; } }
        /// <summary>
        /// Number of separately addressable entries: member count for structures, 1 for scalars and
        /// for arrays without single access, else the element count. It sizes the tracking table.
        /// </summary>
        internal int ItemCount
        {
            get
            {
                if (IsStructure)
                    return StructMemberCount;

                if (!IsArray)
                    return 1;

                if (!SingleAccess)
                    return 1;
                return ArraySize;
            }
        }

        internal bool IsArray { get { return m_nArraySize > 0; } }
        internal OPCDataTypes OPCType { get { return m_eOPCType; } set { m_eOPCType = value; } }
        /// <summary>
        /// Raw type plus the array flag, which is what the driver is told: a raw VT_I2 array with a
        /// process unit has OPCType VT_R8 | VT_ARRAY but canonical type VT_I2 | VT_ARRAY.
        /// </summary>
        internal OPCDataTypes CanonicalOPCType
        {
            get
            {
                return m_eRawOPCType | (m_eOPCType & OPCDataTypes.VT_ARRAY);
            }
        }
        internal OPCAccessRight Access { get { return m_eAccessRight; } set { m_eAccessRight = value; } }
        internal object DefaultValue { get { return m_DefaultValue; } }
        internal DefaultMode DefaultValueMode { get { return (DefaultMode)m_nDefaultMode; } }
        internal double MinValue
        {
            get { return CalculateProcessValue(m_dftMinValue); }
            set { m_dftMinValue = ReverseCalculateProcessValue(value); }
        }
        internal double MaxValue
        {
            get { return CalculateProcessValue(m_dftMaxValue); }
            set { m_dftMaxValue = ReverseCalculateProcessValue(value); }
        }
        internal UnitClass DisplayUnit { get { return m_displayUnit; } set { m_displayUnit = value; } }
        internal UnitClass ProcessUnit { get { return m_processUnit; } set { m_processUnit = value; } }

        internal DataItemGroup Group { get { return m_group; } set { m_group = value; } }
        internal DataChannel Channel { get { return m_channel; } set { m_channel = value; } }
        /// <summary>
        /// Items defined without a channel, lacking a channel or on an inactive channel keep values
        /// locally and skip group activation.
        /// </summary>
        internal bool WorksInternal { get { return (m_bInternal || m_channel == null) || !m_channel.Active; } }
        internal bool IsDefinedInternal { get { return m_bInternal; } }
        internal bool IsUnlinked { get { return m_bIsUnlinked; } }

        internal SpecialItems IsSpecial { get { return m_eSI; } set { m_eSI = value; } }
        /// <summary>
        /// Structures are identified by a raw type of VT_STRUCT. Plain VARIANT items would be
        /// treated as structures too.
        /// </summary>
        internal bool IsStructure { get { return m_eRawOPCType == OPCDataTypes.VT_STRUCT; } }
        /// <summary>
        /// Leaf member paths: a scalar structure with member A and substructure B holding C gives
        /// ".A" and ".B.C"; elements of a structure array add "[i]" before the member name.
        /// </summary>
        internal string[] MembersNamespace
        {
            get 
            {
                List<String> membersNamespace = new List<String>();
                CreateMembersNamespace(membersNamespace, "");
                return membersNamespace.ToArray();
            }        
        }

        private void CreateMembersNamespace(List<String> membersNamespace, String baseName)
        {
            for (int i = 0; i < m_Members.Length; i++)
            {
                string membersNSName;
                foreach (DataItem member in m_Members[i])
                {
                    if(IsArray)
                        membersNSName = String.Format("{0}[{1}].{2}", baseName, i, member.Name);
                    else
                        membersNSName = String.Format("{0}.{1}", baseName, member.Name);

                    if (member.IsStructure)
                        member.CreateMembersNamespace(membersNamespace, membersNSName);
                    else
                        membersNamespace.Add(membersNSName);
                }
            }
        }

        internal bool DontWriteSpecial { get { return m_bDontWriteSpecial; } set { m_bDontWriteSpecial = value; } }
        internal bool On { get { return m_bOn; } set { m_bOn = value; } }

        /// <summary>
        /// The Name of Localizable Items that can be located in ProjectResources
        /// </summary>
        internal string LocalizableText
        {
            get
            {
                // Example: internal item "Counter" gives "@ItemSystem.Intern.Counter", channel
                // item "Line.Speed" gives "@ItemSystem.Line.Speed", and an item without a name
                // gives "".
                if (IsDefinedInternal)
                    return (!String.IsNullOrEmpty(Name)) ? "@ItemSystem.Intern." + Name : "";
                return (!String.IsNullOrEmpty(Name)) ? "@ItemSystem." + Name : "";
            }
        }
        #endregion

        #region Zusätzliche OPC-Properties
        internal int ClientHandle { get { return m_nClientHandle; } set { m_nClientHandle = value; } }
        internal int Options { get { return m_nOptions; } set { m_nOptions = value; } }
        internal OPCDataTypes ReturnedVTCanonical { get { return m_eCanonicalType; } set { m_eCanonicalType = value; } }
        internal OPCAccessRight ReturnedAccess { get { return m_eReturnedAccess; } set { m_eReturnedAccess = value; } }
        internal int ServerHandle { get { return m_nServerHandle; } set { m_nServerHandle = value; } }

        /// <summary>
        /// Maps the "Acc" attribute: "1xR" means read once plus write; otherwise R and W anywhere
        /// add Read and Write, so the default "R/W" gives both. Null gives no rights and false.
        /// </summary>
        private bool SetAccessRights(string strAcc)
        {
            m_eAccessRight = OPCAccessRight.None;
            if (strAcc == null)
                return false;

            else if (strAcc == "1xR")
            {
                m_eAccessRight = OPCAccessRight.ReadOnce;
                m_eAccessRight |= OPCAccessRight.Write;
                return true;
            }

            if (strAcc.IndexOf('R') > -1)
                m_eAccessRight |= OPCAccessRight.Read;
            if (strAcc.IndexOf('W') > -1)
                m_eAccessRight |= OPCAccessRight.Write;
            return true;
        }

        /// <summary>
        /// Option bit 0x4 clears single access, which makes ItemCount report 1 for arrays.
        /// </summary>
        private void SetOptionProperties()
        {
            if ((m_nOptions & 0x4) != 0)
                m_bSingleAccess = false;
        }


        /// <summary>
        /// Fills the item from one XML item element and registers it in its group. Channel items
        /// get names of the form "Channel.Item"; items without a channel are internal. Returns
        /// false without a name, with an empty group name or on any exception, and the latter two
        /// also drop the channel.
        /// </summary>
        internal bool ReadItemAttributes(XmlTextReader reader, DataChannel channel)
        {
            try
            {
                // elements mustn't be stored differently
                String name = reader.GetAttribute("Name");
                if (name == null)
                    return false;
                if (channel == null)
                {
                    m_bInternal = true;
                    m_strName = name;
                }
                else
                {
                    m_strName = String.Format("{0}.{1}", channel.Name, name);
                    m_channel = channel;
                }

                m_strItemID = XMLTools.ReadStringAttribute(reader, "ID", "");
                m_strPath = XMLTools.ReadStringAttribute(reader, "Path", "");
                m_Struct = XMLTools.ReadStringAttribute(reader, "Struct", "");
                // A missing type attribute means VT_I2.
                OPCTypeHelper helper = new OPCTypeHelper(XMLTools.ReadStringAttribute(reader, "Type", "VT_I2"));
                m_eRawOPCType = helper.Value;
                m_eOPCType = helper.Value;
                // we need a second instance as identifier for structures
                if (m_eOPCType == OPCDataTypes.VT_STRUCT)
                    m_DataItemType = DataItemType.Structure;

                // ArraySize must be set before the zero value is created and before
                // InitialiseUnits, both of which use the array flag.
                ArraySize = XMLTools.ReadIntAttribute(reader, "Cnt", 0);
                m_stringLen = XMLTools.ReadIntAttribute(reader, "Len", -1);

                // Items without a channel get quality 192 and the current time, since no channel
                // delivers them.
                if (channel == null)
                {
                    Quality = new OPCQuality(192);
                    TimeStamp = TimeTools.Now;
                }

                m_nDefaultMode = XMLTools.ReadIntAttribute(reader, "DefMode", (int)DefaultMode.None);
                m_bOn = XMLTools.ReadBoolAttribute(reader, "On", true);
                m_nOptions = XMLTools.ReadIntAttribute(reader, "Options", 0);

                m_value = helper.GetTypedZeroObject(ArraySize);

                // Without a default mode the default is read as a double; with one it is read in
                // the item's own type, which FullDefaultValue needs for unboxing.
                if (m_nDefaultMode == (int)DefaultMode.None)
                    m_DefaultValue = XMLTools.ReadDoubleAttribute(reader, "Def", 0.0);
                else
                    ReadDefaultValue(reader);

                // With both OnStart and ToHMI set the item starts with its default instead of
                // zero.
                if (IsDefaultMode(DefaultMode.OnStart | DefaultMode.ToHMI))
                    m_value = FullDefaultValue;

                m_dftMaxValue = XMLTools.ReadDoubleAttribute(reader, "Max", 0.0);
                m_dftMinValue = XMLTools.ReadDoubleAttribute(reader, "Min", 0.0);
                // Equal limits, including both missing, fall back to the full range of the type.
                if (m_dftMaxValue == m_dftMinValue)
                {
                    m_dftMaxValue = helper.Max;
                    m_dftMinValue = helper.Min;
                }

                string strDisp = reader.GetAttribute("UnitDisp");
                string strProc = reader.GetAttribute("UnitProc");

                InitialiseUnits(strProc, strDisp);

                SetAccessRights(XMLTools.ReadStringAttribute(reader, "Acc", "R/W"));
                SetOptionProperties();

                String strGroup = XMLTools.ReadStringAttribute(reader, "Group", "Standard");
                // An empty group name is logged as an error and the item is rejected.
                if ((strGroup == null) || (strGroup.Length == 0))
                {
                    Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.UndefinedGroup", Name);
                    m_channel = null;
                    return false;
                }

                // The group is looked up for this channel and name; when found, the item is added
                // to it.
                m_group = DAC.SysConti.InitialGetGroup(channel, strGroup);
                if (m_group != null)
                    m_group.AddDataItem(this);

                return true;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ItemReaderExc", e, m_strName, e.Message);
                m_channel = null;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Example: with DefMode holding OnStart alone, the OnStart | ToHMI check in
        /// ReadItemAttributes fails and the item starts at zero.
        /// </summary>
        private bool IsDefaultMode(DefaultMode mode)
        {
            return (DefaultValueMode & mode) == mode;
        }
        #endregion

        #region Historic stuff
        internal bool OrderByOffset { get { return m_OrderByOffset != 0; } }
        internal uint BitNumber { get { return bitNumber; } }
        internal uint OrderNum { get { return m_OrderNum; } }
        internal String Struct { get { return m_Struct; } }
        internal int MemberHandle { get { return m_serverMemberHandle; } }
        /// <summary>
        /// Members of the first element only; MembersOfArray gives those of element idx.
        /// </summary>
        internal DataItem[] Members
        {
            get
            {
                return m_Members[0].ToArray();
            }
        }
        internal DataItem[] MembersOfArray(int idx)
        {
            return m_Members[idx].ToArray();
        }
        /// <summary>
        /// Size of the value in bits: the raw type's width, times the string length for strings and
        /// times the element count for arrays; structures give -1.
        /// </summary>
        int ItemBitSize
        {
            get
            {
                if (IsStructure)
                    return -1;

                OPCTypeHelper typeHelper = new OPCTypeHelper(m_eRawOPCType);

                int bitSize = typeHelper.NumberOfBits;
                if (m_eRawOPCType == OPCDataTypes.VT_BSTR)
                    bitSize *= m_stringLen;
                if (IsArray)
                    bitSize *= m_nArraySize;
                return bitSize;
            }
        }
        internal int StructMemberCount
        {
            get
            {
                if (!IsStructure)
                    return 0;
                else
                    return m_structMemberCount;
            }
            set { m_structMemberCount = value; }
        }
        internal DataItem StructureItem { get { return m_structureItem; } }
        internal DataItem ParentItem { get { return m_parentItem; } }
        /// <summary>
        /// Null until CreateInitItem has filled the flat list.
        /// </summary>
        internal DataItem[] FlatMembers
        {
            get
            {
                if (m_flatMembers == null || m_flatMembers.Count == 0)
                    return null;
                return m_flatMembers.ToArray();
            }
        }
        /// <summary>
        /// One InitItem per member of every element, sized as element count times the first
        /// element's member count; each call appends leaf members to the flat list.
        /// </summary>
        private InitItem[] InitItemMembers(List<DataItem> FlatList, bool itemsActive)
        {
            int itemCount = 0;
            if (m_Members == null || StructMemberCount == 0)
                return null;

            long nCount = ((m_nArraySize > 0) ? m_nArraySize : 1) * m_Members[0].Count;
            InitItem[] arrIi = new InitItem[nCount];
            foreach (List<DataItem> member in m_Members)
            {
                foreach (DataItem itemLocal in member)
                {
                    arrIi[itemCount++] = itemLocal.CreateInitItem(FlatList, itemsActive);
                }
            }
            return arrIi;
        }

        /// <summary>
        /// Describes this item for the driver. Leaf structure members are appended to the flat list
        /// and get their position plus 1 as client handle, so handles start at 1 in leaf order. A
        /// top-level structure starts a new flat list in m_flatMembers that its nested structures
        /// share; HierarchicalValueToFlat, ReadMembers and WriteStructureToDriver need this list.
        /// </summary>
        internal InitItem CreateInitItem(List<DataItem> flatList, bool itemsActive)
        {
            InitItem newItem = new InitItem();
            // count the flat list's items and use that number as client handle
            if (m_DataItemType == DataItemType.StructMember && flatList != null)
            {
                ClientHandle = flatList.Count + 1;
                flatList.Add(this);
            }
            newItem.Address = ItemID;
            newItem.ClientHandle = ClientHandle;
            newItem.OPCType = CanonicalOPCType;
            newItem.TrackType = ItemTrackType;
            // Offset-ordered members send their order number as offset; -1 means no offset.
            if (OrderByOffset)
                newItem.Offset = (int)OrderNum;
            else
                newItem.Offset = -1;
            newItem.Active = itemsActive;
            if (IsArray)
                newItem.ArraySize = ArraySize;
            if (IsStructure)
            {
                if (flatList == null)
                {
                    m_flatMembers = new List<DataItem>();
                    flatList = m_flatMembers;
                }

                newItem.Members = InitItemMembers(flatList, itemsActive);
            }
            else
            {
                if (m_eRawOPCType == OPCDataTypes.VT_BSTR)
                    newItem.StringLength = m_stringLen;
            }

            return newItem;
        }

        /// <summary>
        /// Server-side member handle, numbered by CreateItemStructure.
        /// </summary>
        int m_serverMemberHandle;
        /// <summary>
        /// Creates Item Structure
        /// </summary>
        /// <param name="deepth"> Current "Deepth" of membersCreation</param>
        internal int CreateItemStructure(StructDef sd, int deepth, int memberHandle)
        {
            // Builds this structure's member tree, one member list per array element, and returns
            // the next free member handle. Handles are numbered depth first, structure members
            // included: members A, S{X, Y}, B starting at 0 get A=0, S=1, X=2, Y=3, B=4 and return
            // 5. Depth 10 or more, or a missing definition, returns 0.
            int nArraySize = 1;
            DataItem realStructureItem = this;
            if (deepth >= 10) return 0;
            deepth = deepth + 1;
            if (sd == null) return 0;
            DataAccessManager dac = DAC.SysConti;

            m_OrderByOffset = sd.OrderByOffset;
            nArraySize = IsArray ? m_nArraySize : 1;
            m_Members = new List<DataItem>[nArraySize];
            m_structMemberCount = 0;
            // A member that is itself a structure becomes a SubStructure; its members still point
            // to the top-level item as their structure item.
            if (m_DataItemType == DataItemType.StructMember)
                m_DataItemType = DataItemType.SubStructure;
            if (m_DataItemType == DataItemType.SubStructure)
                realStructureItem = m_structureItem;
            for (int i = 0; i < nArraySize; i++)
            {
                List<DataItem> memberList = new List<DataItem>();
                DataItem memberItem;
                foreach (StructMemberDef member in sd.Members)
                {
                    memberItem = new DataItem(member, this, realStructureItem, i, memberHandle++);
                    if (memberItem.IsStructure)
                        memberHandle = memberItem.CreateItemStructure(dac.GetStructure(memberItem.Struct), deepth, memberHandle);
                    // New members start with the structure's current quality.
                    memberItem.Quality = Quality;

                    memberList.Add(memberItem);
                    m_structMemberCount++;
                }
                if (memberList.Count == 0)
                    m_Members[i] = null;
                else
                    m_Members[i] = memberList;
            }
            // Substructures follow their parent's offset ordering, overriding the value taken from
            // their own definition above.
            if (m_DataItemType == DataItemType.SubStructure)
                m_OrderByOffset = (short)(ParentItem.OrderByOffset ? 1 : 0);
            return memberHandle;
        }

        /// <summary>
        /// Stores the assembled member values in m_value.
        /// </summary>
        internal void UpdateObjectStruct()
        {
            m_value = StructureValue;
        }
        /// <summary>
        /// Creates new Object-Array of Struct
        /// </summary>
        internal Object StructureValue
        {
            // Nested object[] of member values: a scalar structure {A=1, S{X=2}} gives {1, {2}},
            // and a structure array gives one such object[] per element.
            get
            {
                Object[] objValues = null;
                if (!IsStructure) return m_value;

                objValues = new Object[m_Members.Length];
                for (int i = 0; i < m_Members.Length; i++)
                {
                    List<Object> members = new List<object>();
                    foreach (DataItem itemLocal in m_Members[i])
                    {
                        members.Add(itemLocal.StructureValue);
                    }
                    objValues[i] = members.ToArray();
                }
                if (IsArray) return objValues;
                else
                    return objValues[0];
            }
        }

        /// <summary>
        /// same but for recipe's values
        /// </summary>
        internal object StructureValueRecipe
        {
            // Same shape as StructureValue, built from the members' recipe values.
            get
            {
                object[] arrRecipeValues = null;
                if (!IsStructure) return m_valueRec;

                arrRecipeValues = new object[m_Members.Length];
                for (int i = 0; i < m_Members.Length; i++)
                {
                    List<Object> members = new List<Object>();
                    foreach (DataItem itemLocal in m_Members[i])
                    {
                        members.Add(itemLocal.StructureValueRecipe);
                    }
                    arrRecipeValues[i] = members.ToArray();
                }
                if (IsArray) return arrRecipeValues;
                else
                    return arrRecipeValues[0];
            }
        }

        /// <summary>
        /// <p>Creates a Hierarchical Structure from Driver's flat one, which can then be used as a member of
        /// higher-order]-Structures. This is a Recursive Function, because the only complete description of a structure
        /// is Member List,in which each member is either a plain value type or a structure itself.</p>
        /// <param name="valueList">(Object[]) Driver's flat representation of all structure members Values</param>
        /// </summary>
        /// <param name="index">current index in the flat driver's data structure, should lets start with 0 (zero)</param>
        /// <returns>Object Array representing a structure</returns>
        internal object FlatValuesToHierarchical(object[] valueList, ref int index)
        {
            // Example: flat values [1, 2, 3] for members A and S{X, Y} give {1, {2, 3}} and leave
            // index at 3.
            if (valueList == null) return null;
            object[] values = new object[StructMemberCount];
            int innerIndex = 0;
            foreach (List<DataItem> memberList in m_Members)
            {
                foreach (DataItem member in memberList)
                {
                    if (member.IsStructure)
                        values[innerIndex] = member.FlatValuesToHierarchical(valueList, ref index);
                    else
                        values[innerIndex] = valueList[index++];
                    innerIndex++;

                }
            }
            return values;
        }

        /// <summary>
        /// <p>Simple version of a Hierarchical To Flat List Conversion for driver transport</p>
        /// 
        /// Each hierarchical structure has to be of type Object[] of flat members. The result has
        /// one value per flat member, so it requires the flat list from CreateInitItem.
        /// 
        /// </summary>
        internal Object[] HierarchicalValueToFlat(object structure)
        {
            // Needs m_flatMembers from CreateInitItem for its size; returns null when the value is
            // not an object[].
            object[] values = new object[m_flatMembers.Count];
            if (HierarchicalValueToFlat(structure, 0, values) == -1)
                return null;
            return values;
        }

        /// <summary>
        /// One read descriptor per flat member, pairing the server handle from CreateItemStructure
        /// with the client handle from CreateInitItem.
        /// </summary>
        internal IReadMember[] ReadMembers
        {
            get
            {
                IReadMember[] members = new IReadMember[FlatMembers.Length];
                int i = 0;
                foreach (DataItem member in FlatMembers)
                {
                    members[i] = new ReadMember(member.MemberHandle);
                    ((IMemberValue)members[i]).ClientMemberHandle = member.ClientHandle;
                    i++;
                }
                return members;
            }
        }
        /// <summary>
        /// Activate/deactivate struct's item for member <paramref name="member"/>
        /// </summary>
        /// <param name="member">struct-member</param>
        /// <param name="activate">activate/deactivate</param>
        internal bool ChangeMemberActiveStat(DataItem member, bool activate)
        {
            // Example: a count going from 0 to 1 activates the structure in its group, 2 to 1 does
            // nothing, and 1 to 0 deactivates it. The count is floored at zero.
            int nCntBefore = m_nActiveStructMembers;
            if (!IsStructure) return false;

            if (activate)
                m_nActiveStructMembers++;
            else
                m_nActiveStructMembers--;

            if (m_nActiveStructMembers <= 0)
            {
                m_nActiveStructMembers = 0;
                HandleGroupActivation(false);
            }
            else if (nCntBefore == 0)
            {
                HandleGroupActivation(true);
            }

            return true;
        }
        /// <summary>
        /// Converts Object[]-Structure to Flat Members representation for driver-transportation
        /// </summary>
        /// <param name="structure">Object[]-structure to convert</param>
        /// <param name="index">Index in Members array to set, should start with 0</param>
        /// <param name="ValueList">new converted data</param>
        /// <returns>returns last (new) index in (ValueList)[]-array, -1 if faults occur</returns>
        private int HierarchicalValueToFlat(object structure, int index, object[] ValueList)
        {
            // Example: {1, {2, 3}, int[] {4, 5}} fills [1, 2, 3, int[] {4, 5}]: nested object
            // arrays are flattened recursively, while typed arrays stay one value.
            object[] objects = structure as object[];

            if (objects == null) return -1;

            foreach (object obj in objects)
            {
                if (obj is Array)
                {
                    TypeCode array_typecode = Type.GetTypeCode((obj.GetType().HasElementType ?
                        obj.GetType().GetElementType() : obj.GetType()));

                    if (array_typecode == TypeCode.Object)  // Plain Array in Structure?
                    {
                        index = HierarchicalValueToFlat(obj, index, ValueList);
                    }
                    else
                    {
                        ValueList[index] = obj; // Plain Array
                        index++;
                    }
                    continue;
                }
                ValueList[index] = obj;
                index++;
            }

            return index;
        }
        /// <summary>
        /// Splits one path part into name and array index: "Motor[2]" gives "Motor" and 2, "[1]"
        /// gives "" and 1, "Motor" gives "Motor" and -1. An index that fails to parse leaves the
        /// name null.
        /// </summary>
        private class StructMemberHelper
        {
            private string m_memberName;
            private int m_arrayIndex;
            internal string MemberName { get { return m_memberName; } }
            internal int ArrayIndex { get { return m_arrayIndex; } }
            internal StructMemberHelper(string strStruct)
            {
                if (!strStruct.EndsWith("]"))
                {
                    m_memberName = strStruct;
                    m_arrayIndex = -1;
                }

                int nIndex = -1;
                int lastIndex = strStruct.LastIndexOf('[');
                if (lastIndex >= 0)
                {
                    try
                    {
                        nIndex = Int32.Parse(strStruct.Substring(lastIndex + 1, strStruct.Length - lastIndex - 2));
                        m_memberName = strStruct.Substring(0, lastIndex);
                        if (nIndex >= 0)
                            m_arrayIndex = nIndex;
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// returns structmember "behind" item assignement ia
        /// </summary>
        /// <param name="ia">ItemAssignement to "Underlaying member"</param>
        /// <returns>struct-DataItem, null on error</returns>
        internal DataItem GetStructMember(ItemAssignment ia)
        {
            // split by '.' and apply from left to right
            string[] names = ia.StructAlias.Split(new Char[] { '.' });

            // Finds the member addressed by the assignment's StructAlias, a dot-separated path of
            // at most 10 parts. "Motor[2].Speed" looks up Motor in element 0 and then Speed in
            // Motor's element 2; a leading "[1]" selects element 1 of this structure array.
            if (names == null) return null;

            int nameCount = names.Length;

            if (nameCount > 10) return null;

            StructMemberHelper[] arrSMH = new StructMemberHelper[nameCount];
            int idx = 0;
            while (idx < nameCount)
            {
                arrSMH[idx] = new StructMemberHelper(names[idx]);
                idx++;
            }
            if (String.IsNullOrEmpty(arrSMH[0].MemberName)) // Array of struct, first "item" ist d.o.h. [%d]
                return GetStructMember(arrSMH[0].ArrayIndex, arrSMH, 1);

            return GetStructMember(/*First Index*/ 0, arrSMH, 0);
        }
        /// <summary>
        /// Searches element arrayIndex, with negatives meaning 0, for part i and descends into
        /// structure members with that part's index. A path ending on a structure runs out of parts
        /// and yields null, so only leaf members are returned; unknown names also give null.
        /// </summary>
        private DataItem GetStructMember(int arrayIndex, StructMemberHelper[] smh, int i)
        {
            DataItem foundTag = null;
            if (arrayIndex <= 0) arrayIndex = 0;	// if arrIndex is <=0 set it Zero (needed for structure as first item, with only [...], but no membername
            if (smh.Length <= i || m_Members.Length <= arrayIndex) return null;
            List<DataItem> memberList = m_Members[arrayIndex];
            foreach (DataItem member in memberList)
            {
                if (member.Name == smh[i].MemberName)
                {
                    foundTag = member;
                    break;
                }
            }
            if (foundTag != null && foundTag.IsStructure)
                return foundTag.GetStructMember(smh[i].ArrayIndex, smh, ++i);
            return foundTag;
        }

        /// <summary>
        /// Sends all flat members of a top-level structure in one driver write, using their server
        /// and client handles and raw process values. The structure is locked while its members
        /// are read and sent.
        /// </summary>
        private bool WriteStructureToDriver()
        {
            bool retDriver = false;
            // Only top-level structure items send; members reach this through their
            // m_structureItem.
            if (m_DataItemType != DataItemType.Structure) return false;
            WriteMember[] OPCmembers = new WriteMember[m_flatMembers.Count];
            // A member's writer holds its own lock when it gets here, so it must not wait for
            // another member's lock. Locking the structure instead lets one writer at a time read
            // and send the members, so no older set of values reaches the driver after a newer one.
            lock (this)
            {
                for (int j = 0; j < m_flatMembers.Count; j++)
                {
                    OPCmembers[j] = new WriteMember();
                    OPCmembers[j].ServerMemberHandle = m_flatMembers[j].ServerHandle;
                    OPCmembers[j].ClientMemberHandle = m_flatMembers[j].ClientHandle;
                    // Values are raw (ProcessValue) and in flat-list order, matching the client
                    // handles from CreateInitItem.
                    OPCmembers[j].Value = m_flatMembers[j].ProcessValue;
                }
                if ((Access & OPCAccessRight.Write) != 0)
                    retDriver = Group.WriteStruct(this, OPCmembers);
            }
            return retDriver;
        }

        #region Enums

        /// <summary>
        /// Default is a plain item, Structure a top-level structure, StructMember a leaf of a
        /// structure, SubStructure a structure nested in another.
        /// </summary>
        private enum DataItemType
        {
            Default,
            Structure,
            StructMember,
            SubStructure
        }

        /// <summary>
        /// Same signature as ItemBase.ItemValueChanged, which AddItem subscribes.
        /// </summary>
        private delegate void RefreshAttachedItemsHandler(ItemBase writtenBy, ChangeSources source, bool bRecipeMode, UnitSource unit);

        internal enum SpecialItems
        {
            None = 0,   // Normales Benutzeritem
            SystemTime = 1  // Systemzeit
        }
        #endregion
        #endregion
    }
}
