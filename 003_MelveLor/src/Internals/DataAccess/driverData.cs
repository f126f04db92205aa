/*
 * Holds the data objects passed to and from the driver layer. StructDef reads a structure
 * definition from XML into a list of member definitions sorted by order number and then bit
 * number. The other classes are mostly property holders for driver requests and results: write
 * payloads for structures and their members, item initialisation records, activation requests and
 * batched multi-item reads. MultiData is the only class that builds requests itself. It turns each
 * DataItem into either a struct read or a single-item read and collects them in call order.
 */
using System;
using System.Collections.Generic;
using Next_Generation_Driver;
using MelveLor.Internals.XML;
using System.Xml;

namespace MelveLor.Internals.DataAccess
{
	#region Underlying class for StructSettings
	/// <summary>
	/// Parsed form of one structure definition; after construction its member list holds only
	/// entries with a non-empty name, sorted by CompareOrderNumber.
	/// </summary>
	internal class StructDef
	{
		private List<StructMemberDef> m_Members;

		/// <summary>
		/// Returns a new array on each call, so callers cannot reorder or change the internal list.
		/// </summary>
		public StructMemberDef[] Members
		{
			get
			{
				if (m_Members != null) return m_Members.ToArray();
				return null;
			}
		}
		/// <summary>
		/// Read from the OrderByOffset attribute of the structure element, with 0 passed to
		/// ReadShortAttribute as the default.
		/// </summary>
		private short m_OrderByOffset;
		public short OrderByOffset
		{
			get { return m_OrderByOffset; }
		}

		/// <summary>
		/// Constructor. Reads the XML defining the structure
		/// </summary>
		/// <param name="reader"> XML reader </param>
		internal StructDef(XmlTextReader reader)
		{
			if (m_Members == null) m_Members = new List<StructMemberDef>();

			m_OrderByOffset = MelveLor.Internals.XML.XMLTools.ReadShortAttribute(reader, "OrderByOffset", 0);
			// The member loop compares against the structure element's own depth, taken before
			// the loop's first read moves off that element onto the first member.
			int myDepth = reader.Depth;
			// Stops at the first node back at or above the structure's depth, such as its end tag
			// or a sibling, or at end of input. A StructMemberDef is built for every node read
			// inside, and only those with a non-empty Name are kept.
			while (reader.Read() && reader.Depth > myDepth)
			{
				StructMemberDef newMember = new StructMemberDef(reader);                
                if (!string.IsNullOrEmpty(newMember.Name)) m_Members.Add(newMember);
			}
            // Sorts once, after all members are read, so Members comes out in order; List.Sort is
            // not stable, so members with equal OrderNum and BitNumber may end up in either order.
            m_Members.Sort(CompareOrderNumber);
		}

        /// <summary>
        /// Orders by OrderNum, then by BitNumber, with null entries first. Example: (OrderNum 2,
        /// BitNumber 5) against (2, 3) returns 1, so the bit-3 member comes first; (1, 7) against
        /// (2, 0) returns -1 whatever the bits.
        /// </summary>
        private static int CompareOrderNumber(StructMemberDef EntryX, StructMemberDef EntryY)
        {
            if (EntryX == null)
            {
                if (EntryY == null) return 0;
                return -1;
            }
            else if (EntryY == null) return 1;
            else if (EntryX.OrderNum < EntryY.OrderNum) return -1;
            else if (EntryX.OrderNum > EntryY.OrderNum) return 1;
            else if (EntryX.BitNumber < EntryY.BitNumber) return -1;
            else if (EntryX.BitNumber > EntryY.BitNumber) return 1;
            return 0;
        }
    }
	#endregion Underlying class for StructSettings...------------------------------------------------------------------------

    #region direct driver interface classes...

	/// <summary>
	/// Write request for a whole structure: one client/server handle pair and a quality for the
	/// item, plus one IWriteMember per member to write; Type always reports Struct.
	/// </summary>
	internal class WriteDataStruct : IWriteDataStruct
	{
		#region IWriteDataStruct Members

		/// <summary>
		/// Null until assigned; nothing in this class checks its length against the structure's
		/// members.
		/// </summary>
		protected IWriteMember[] m_MemberValues = null;

		public int ClientHandle
		{
			get { return m_clientHandle; }
			set { m_clientHandle = value; }
		}

		public int ServerHandle
		{
			get { return m_serverHandle; }
			set { m_serverHandle = value; }
		}

		public OPCQuality Quality
		{
			get { return m_q; }
			set { m_q = value; }
		}

		public IWriteMember[] MemberValues
		{
			get { return m_MemberValues; }
			set { m_MemberValues = value; }
		}

		#endregion

		#region IDriverData Members

		public CommandType Type
		{
			get { return CommandType.Struct; }
		}

		#endregion

		#region Fields

		private int m_clientHandle = 0;
		private int m_serverHandle = 0;
		/// <summary>
		/// Quality starts as an OPCQuality built from 0, the same as in WriteMember.
		/// </summary>
		private OPCQuality m_q = new OPCQuality(0);

		#endregion
	}

	/// <summary>
	/// Value and quality for one structure member, addressed by its client and server member
	/// handles; Value is an untyped object stored as set.
	/// </summary>
	internal class WriteMember : IWriteMember
	{
		private OPCQuality m_q = new OPCQuality(0);
		private int m_clientMemberHandle = 0;
		private int m_serverMemberHandle = 0;
		private object m_value = null;

		#region IWriteMember Members

		public OPCQuality Quality
		{
			get { return m_q; }
			set { m_q = value; }
		}

		public int ClientMemberHandle
		{
			get { return m_clientMemberHandle; }
			set { m_clientMemberHandle = value; }
		}

		public int ServerMemberHandle
		{
			get { return m_serverMemberHandle; }
			set { m_serverMemberHandle = value; }
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		#endregion
	}

	/// <summary>
	/// Class restricted to internal use
	/// </summary>
	public class InitItem : IInitItem
	{
		public InitItem()
		{
		}

		/// <summary>
		/// Uses the structure form when Members is non-null and non-empty, otherwise the
		/// single-item form. Example: Address "DB1", two members, type VT_I4, handles 5 and 9,
		/// ArraySize -1 gives Structitem=DB1|Count=2|Type=VT_I4|CntHndl=5|SvrHndl=9|Array=-1.
		/// </summary>
		public override string ToString()
		{
			if (m_members != null && m_members.Length > 0)
				return string.Format("Structitem={0}|Count={1}|Type={2}|CntHndl={3}|SvrHndl={4}|Array={5}", Address, Members.Length, OPCType, ClientHandle, ServerHandle, ArraySize);
			return string.Format("Item={0}|Type={1}|CntHndl={2}|SvrHndl={3}|Array={4}", Address, OPCType, ClientHandle, ServerHandle, ArraySize);
		}


		private string m_strTracky;
		private bool m_bActive = true;
		/// <summary>
		/// -1 stands for no array or string length and no handle assigned; an item starts as
		/// active, empty-typed and with None as its result.
		/// </summary>
		private int m_nArraySize = -1;
		private int m_nStringLength = -1;
		/// <summary>
		/// Starts as an empty array rather than null, so a fresh item formats as a single item; the
		/// setter accepts null, which ToString also handles.
		/// </summary>
		private IInitItem[] m_members = new IInitItem[0];
		private int m_nOffset = 0;
		private int m_nServerHandle = -1;
		private string m_strAddress = "";
		private InitSuccess m_eSuccess = InitSuccess.None;
		private int m_nClientHandle = -1;
		private OPCDataTypes m_eType = OPCDataTypes.VT_EMPTY;

		#region IInitItem Members

		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		public int ArraySize
		{
			get { return m_nArraySize; }
			set { m_nArraySize = value; }
		}

		public int StringLength
		{
			get { return m_nStringLength; }
			set { m_nStringLength = value; }
		}

		public IInitItem[] Members
		{
			get { return m_members; }
			set { m_members = value; }
		}

		public int Offset
		{
			get { return m_nOffset; }
			set { m_nOffset = value; }
		}

		public int ServerHandle
		{
			get { return m_nServerHandle; }
			set { m_nServerHandle = value; }
		}

		public string Address
		{
			get { return m_strAddress; }
			set { m_strAddress = value; }
		}

		public InitSuccess Result
		{
			get { return m_eSuccess; }
			set { m_eSuccess = value; }
		}

		public int ClientHandle
		{
			get { return m_nClientHandle; }
			set { m_nClientHandle = value; }
		}

		public OPCDataTypes OPCType
		{
			get { return m_eType; }
			set { m_eType = value; }
		}

		public string TrackType
		{
			get { return m_strTracky; }
			set { m_strTracky = value; }
		}
		#endregion
	}

	/// <summary>
	/// Class restricted to internal use
	/// </summary>
	public class ActivateSingle : IActivateSingle
	{
		/// <summary>
		/// All three indices start at -1 until the caller sets them.
		/// </summary>
		private int m_nIndex = -1;
		private int m_nItem = -1;
		private int m_nMember = -1;

		#region IActivateSingle Members

		public int ArrayIndex
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		public int Item
		{
			get { return m_nItem; }
			set { m_nItem = value; }
		}

		public int Member
		{
			get { return m_nMember; }
			set { m_nMember = value; }
		}
		#endregion

		#region IDriverData Members

		public CommandType Type
		{
			get { return CommandType.Single; }
		}
		#endregion
	}

	/// <summary>
	/// Class restricted to internal use
	/// </summary>
	public class ActivateStruct : IActivateStruct
	{
		private int m_serverHandle = 0;
		private int[] m_serverMemberHandles = null;
		/// <summary>
		/// Stores the given array itself, not a copy, so later changes the caller makes to it show
		/// through ServerMemberHandles; neither value can be replaced afterwards through this
		/// class.
		/// </summary>
		internal ActivateStruct(int serverHandle, int[] serverMemberHandles)
		{
			m_serverHandle = serverHandle;
			m_serverMemberHandles = serverMemberHandles;
		}

		#region IActivateStruct Members

		public int ServerHandle
		{
			get { return m_serverHandle; }
		}

		public int[] ServerMemberHandles
		{
			get { return m_serverMemberHandles; }
		}

		#endregion

		#region IDriverData Members

		public CommandType Type
		{
			get { return CommandType.Struct; }
		}
		#endregion
	}

	/// <summary>
	/// Class restricted to internal use
	/// </summary>
	public class MultiActivate : IMultiActivate
	{
		/// <summary>
		/// Null until Values is set; Type always reports Multi.
		/// </summary>
		private IActivationData[] m_values = null;

		#region IMultiActivate Members

		public IActivationData[] Values
		{
			get { return m_values; }
			set { m_values = value; }
		}
		#endregion

		#region IDriverData Members

		public CommandType Type
		{
			get { return CommandType.Multi; }
		}
		#endregion

	}

	/// <summary>
	/// Class restricted to internal use
	/// </summary>
	public class MultiData : IMultiData
	{
		#region IMultiData Members
        private List<IDriverData> m_ValueList = null;

        /// <summary>
        /// Creates the list on first use, then appends one read request per call, in call order.
        /// </summary>
        internal void AddItem(DataItem di)
        {
            if (m_ValueList == null) m_ValueList = new List<IDriverData>();
            // Any exception thrown while building or adding the request is caught and ignored;
            // AddItem gives the caller no indication, and the list keeps whatever was added
            // before.
            try
            {
                // Each branch adds its request to the list.
                if (di.IsStructure)
                {
                    ReadDataStruct rds = new ReadDataStruct();
                    rds.ServerHandle = di.ServerHandle;
                    // For a structure read, only the server handle is taken from the DataItem;
                    // member values are left null.
                    rds.MemberValues = null;
                    m_ValueList.Add(rds);
                }
                else
                {
                    ReadDataSingle rds = new ReadDataSingle();
                    ItemHandle hndl = new ItemHandle();
                    hndl.Item = di.ServerHandle;
                    // Only the item handle is taken from the DataItem, and ArrayIndex is
                    // explicitly set to -1.
                    hndl.ArrayIndex = -1;
                    rds.ServerHandle = hndl;
                    m_ValueList.Add(rds);
                }
            }
            catch { }

        }

		public IDriverData[] Values
		{
            get
            {
                // Null before the first AddItem call; afterwards a new array copied from the list,
                // in the order the items were added.
                if (m_ValueList == null) return null;
                return m_ValueList.ToArray();
            }
        }
        #endregion

        #region IDriverData Members

        public CommandType Type
		{
			get { return CommandType.Multi; }
		}

		#endregion
	}

	#endregion direct driver interface classes...
}
