using System;

namespace Next_Generation_Driver
{
	#region Enumerations
	/// <summary>
	/// Indicator for which type of call is made
	/// </summary>
	public enum CommandType
	{
		/// <summary>
		/// The command is for a single item.
		/// </summary>
		Single = 0,

		/// <summary>
		/// The command holds a list of several commands.
		/// </summary>
		Multi = 1,

		/// <summary>
		/// The command being used is for a structure.
		/// </summary>
		Struct = 2
	}

	/// <summary>
	/// Indicator for Results type.
	/// </summary>
	public enum ResultType
	{
		/// <summary>
		/// Results are for value change items.
		/// </summary>
		Change = 0,

		/// <summary>
		/// Results are for asynchronous read.
		/// </summary>
		AsyncRead = 1,

		/// <summary>
		/// Results are for asynchronous write.
		/// </summary>
		AsyncWrite = 2
	}

	/// <summary>
	/// Identifies the run time type of the driver
	/// </summary>
	public enum RunTimeType
	{
		/// <summary>
		/// The driver is known to be compact .NET framework (for Windows Mobile)
		/// </summary>
		CompactCE = 0,

		/// <summary>
		/// The driver is compact .NET framework (for Windows CE)
		/// </summary>
		CompactEmbedded = 1,

		/// <summary>
		/// The driver is standard .NET framework
		/// </summary>
		Standard = 2
	}

	/// <summary>
	/// Identifies the status of initializing an item.
	/// </summary>
	public enum InitSuccess
	{
		/// <summary>
		/// Address is valid for this driver
		/// </summary>
		Success = 0,

		/// <summary>
		/// Address is not valid for this driver.
		/// </summary>
		BadAddress = 1,

		/// <summary>
		/// No results. It will typically be used if tyhere are unused entries in an array of InitSuccess[].
		/// </summary>
		None = 2,
	}

	/// <summary>
	/// Identifies the limit status of of the data quality.
	/// </summary>
	public enum LimitQualities
	{
		/// <summary>
		/// Not limited
		/// </summary>
		Ok = 0,

		/// <summary>
		/// The value is pegged low.
		/// </summary>
		Low = 1,

		/// <summary>
		/// The value is pegged high.
		/// </summary>
		High = 2,

		/// <summary>
		/// This field has been configured as a constant, hence its value cannot change.
		/// </summary>
		Const = 3
	}

	/// <summary>
	/// Identifies the specific detailed state of the data quality.
	/// </summary>
	public enum DataQualities
	{
		/// <summary>
		/// The value is bad.
		/// </summary>
		Bad = 0,

		/// <summary>
		/// The quality of the value is uncertain.
		/// </summary>
		Uncertain = 0x40,

		/// <summary>
		/// The quality of the value is good.
		/// </summary>
		Good = 0xc0,

		/// <summary>
		/// A configuration error.
		/// </summary>
		ConfigError = 0x04,

		/// <summary>
		/// The OPC server has not connected to its data source.
		/// </summary>
		NotConnected = 0x08,

		/// <summary>
		/// The source of value is no longer connected.
		/// </summary>
		DeviceFailure = 0x0c,

		/// <summary>
		/// Sensor is not connected to its data source.
		/// </summary>
		SensorFailure = 0x10,

		/// <summary>
		/// Communication has failed, the last known value is available.
		/// </summary>
		LastKnown = 0x14,

		/// <summary>
		/// Communication failures.
		/// </summary>
		CommFailure = 0x18,

		/// <summary>
		/// The item is known to be out of service.
		/// </summary>
		OutofService = 0x1c,

		/// <summary>
		/// Last good value was returned by the driver due to failures 
		/// </summary>
		LastUsable = 0x44,

		/// <summary>
		/// The sensor is known to be out of calibration.
		/// </summary>
		SensorCal = 0x50,

		/// <summary>
		/// The value is outside the engineering unit limits.
		/// </summary>
		EguExceeded = 0x54,

		/// <summary>
		/// Thir value is derived from multiple sources and has less than the required number of Good sources.
		/// </summary>
		SubNormal = 0x58,

		/// <summary>
		/// This value has been forced.
		/// </summary>
		LocalOverride = 0xd8,
	}

	/// <summary>
	/// Identifies the primary state of the data quality.
	/// </summary>
	public enum QualityState
	{
		/// <summary>
		/// The value is bad.
		/// </summary>
		Bad = 0,

		/// <summary>
		/// The quality of the value is uncertain.
		/// </summary>
		Uncertain = 0x40,		

		/// <summary>
		/// The quality of the value is good.
		/// </summary>
		Good = 0xc0
	}

	/// <summary>
	/// OPC data type identifiers of an item.
	/// </summary>
	[Flags]
	public enum OPCDataTypes
	{
		/// <summary>No type.</summary>
		VT_EMPTY = 0,

		/// <summary>Null value.</summary>
		VT_NULL = 1,

		/// <summary>16 bit signed integer.</summary>
		VT_I2 = 2,

		/// <summary>32 bit signed integer.</summary>
		VT_I4 = 3,

		/// <summary>32 bit floating point.</summary>
		VT_R4 = 4,

		/// <summary>64 bit floating point.</summary>
		VT_R8 = 5,

		/// <summary>Date and time.</summary>
		VT_DATE = 7,

		/// <summary>String.</summary>
		VT_BSTR = 8,

		/// <summary>Boolean.</summary>
		VT_BOOL = 11,

		/// <summary>8 bit signed integer.</summary>
		VT_I1 = 16,

		/// <summary>8 bit unsigned integer.</summary>
		VT_UI1 = 17,

		/// <summary>16 bit unsigned integer.</summary>
		VT_UI2 = 18,

		/// <summary>32 bit unsigned integer.</summary>
		VT_UI4 = 19,

		/// <summary>Signed integer.</summary>
		VT_INT = 22,

		/// <summary>Unsigned integer.</summary>
		VT_UINT = 23,

		/// <summary>Array flag, combined with the element type.</summary>
		VT_ARRAY = 0x2000,

		/// <summary>Structure.</summary>
		VT_STRUCT = 12,
	}

	#endregion

	#region Interfaces

	#region Base Item Interface

	/// <summary>
	/// Defines all the members that make up a scalar item handle
	/// </summary>
	public interface IItemHandle
	{
		/// <summary>
		/// This is an item handle for a value.  
		/// On the client side it is a clientside matching handle.
		/// On the server side it is the item handle that MelveLor sent when adding an item item.
		/// </summary>
		int Item
		{
			// The handle is made of three parts, Item, Member and ArrayIndex, and a value is
			// located by all three together rather than by Item alone.
			get;
			set;
		}

		/// <summary>
		/// This is a structure member handle for an item that is of type struxture.  
		/// On the client side it is a clientside matching handle.
		/// On the server side it is the member handle that MelveLor sent when adding an item item.
		/// </summary>
		int Member
		{
			get;
			set;
		}

		/// <summary>
		/// This is an item handle for an array.
		/// On the client side it is a clientside matching handle.
		/// On the server side it is the array index handle that MelveLor sent when adding an item item.
		/// </summary>
		int ArrayIndex
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines all the properties of an item value
	/// </summary>
	public interface IItemValue
	{
		/// <summary>
		/// Client references to this value.  This object contains the item handle, structure member handle and array index.
		/// </summary>
		IItemHandle ClientHandle
		{
			get;
			set;
		}

		/// <summary>
		/// Server reference to this value. This object contains the item handle, structure member handle and array index.
		/// </summary>
		IItemHandle ServerHandle
		{
			// The server handle has no setter in this contract, so a result is matched back to its
			// request through ClientHandle.
			get;
		}

		/// <summary>
		/// The returned value of this item.
		/// </summary>
		object Value
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines base driver data
	/// </summary>
	public interface IDriverData
	{
		/// <summary>
		/// Identifies the command type of this data.  This can be used to recast the object if needed.
		/// </summary>
		CommandType Type
		{
			// Implementations are told apart by this value instead of by runtime type tests, so it
			// must agree with the concrete interface the object implements.
			get;
		}
	}

	#endregion

	#region Non-structure Write...

	/// <summary>
	/// Defines all the operations for a regular write command
	/// </summary>
	public interface IWriteCommand : IItemValue
	{
		/// <summary>
		/// If greater than zero, refers to a bit to be logically masked with the specified operation: or, xor, and.
		/// </summary>
		int BitNumber
		{
			// Only values greater than zero select a bit, so zero and negative values mean the
			// whole value is written.
			get;
		}
	}

	/// <summary>
	/// Defines all the operations for a regular write of a value
	/// </summary>
	public interface IWriteData : IItemValue
	{
		/// <summary>
		/// Quality of the write to the device.
		/// </summary>
		OPCQuality Quality
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines a write of a single bit of a value
	/// </summary>
	public interface IWriteDataBit : IWriteData
	{
		/// <summary>
		/// Number of the bit to be written.
		/// </summary>
		int BitNumber
		{
			// This member hides the BitNumber of the base value interface only by name; they are
			// separate interfaces.
			get;
		}
	}

	/// <summary>
	/// Defines the member value information for a value that is part of a structure being written
	/// </summary>
	public interface IWriteMemberValue
	{
		/// <summary>
		/// Server identifier for a member of a structure that is being written.
		/// </summary>
		int ServerMemberHandle
		{
			// This handle is read-only here, so a write refers to a member through the server side
			// only. IMemberValue adds the client handle needed for results.
			get;
		}

		/// <summary>
		/// Value to write to the device.
		/// </summary>
		object Value
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines the member value information for a value that is part of a structure being read
	/// </summary>
	public interface IMemberValue : IWriteMemberValue
	{
		/// <summary>
		/// Client identifier for a member of a structure.
		/// </summary>
		int ClientMemberHandle
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines a member of a structure that was written to the device
	/// </summary>
	public interface IWriteMember : IMemberValue
	{
		/// <summary>
		/// Quality of the write of this member.
		/// </summary>
		OPCQuality Quality
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines a write command of a single (non-structure) item, handed to SyncWrite with Type
	/// Single. The driver sets the quality of the write.
	/// </summary>
	public interface IWriteDataSingle : IWriteDataBit, IDriverData
	{
	}

	#endregion

	#region Structure Members...
	/// <summary>
	/// Defines an item group to be added into MelveLor
	/// </summary>
	public interface IItemGroup
	{
		/// <summary>
		/// Name to assign to the melvelor item group.
		/// </summary>
		string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Update rate setting for the MelveLor group
		/// </summary>
		int UpdateRate
		{
			get;
			set;
		}

		/// <summary>
		/// Items in the melvelor group
		/// </summary>
		IInitItem[] Items
		{
			// Each entry may carry nested Members for structures, so code walking a group has to
			// recurse and cannot assume a flat list.
			get;
			set;
		}

		/// <summary>
		/// Active state to assign to the melvelor group
		/// </summary>
		bool Active
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines an item to be added to a group into MelveLor
	/// </summary>
	public interface IInitItem
	{
		/// <summary>
		/// Item handle MelveLor will send when the item is read, on initial read or value change only.
		/// </summary>
		int ClientHandle
		{
			get;
			set;
		}

		/// <summary>
		/// MelveLor item handle for asynchronous commands only.
		/// </summary>
		int ServerHandle
		{
			get;
			set;
		}

		/// <summary>
		/// OPC type identifier MelveLor refers to for reading and writing capabilities to this item.
		/// The driver should recast this OPC type as a genric type the driver references. For example,
		/// This item is described as a VT_UINT (0x17) hence the driver will likely cast it as a UInt32.
		/// </summary>
		OPCDataTypes OPCType
		{
			// The driver has to map this enum to its own type. VT_ARRAY is a flag, so an array of
			// VT_I4 arrives as 0x2003 and must be masked before comparing.
			get;
			set;
		}

		/// <summary>
		/// Address of the item, as specified by the Engineer.
		/// </summary>
		string Address
		{
			get;
			set;
		}

		/// <summary>
		/// For only items not being part of a structure. Support status returned from the driver
		/// </summary>
		InitSuccess Result
		{
			// The driver fills this in during AddItems. For structure members it is not used, as
			// the summary says, so only top-level items report support.
			get;
			set;
		}

		/// <summary>
		/// Type name of the item.
		/// This is used for user defined structures.
		/// </summary>
		string TrackType
		{
			get;
			set;
		}

		/// <summary>
		/// Items being part of a structure.  The driver should check to see if this is available for
		/// this member.
		/// This is used for user define(P.B.) structures.
		/// </summary>
		IInitItem[] Members
		{
			// This may be null or empty for items that are not structures, so check it before
			// iterating.
			get;
			set;
		}

		/// <summary>
		/// If non-zero then defines this item as a native PB array of the type specified in OPCType.
		/// </summary>
		int ArraySize
		{
			get;
		 	// Zero means a scalar. A positive size combined with OPCType gives the element count
		 	// of a native array.
		 	set;
		}

		/// <summary>
		/// Length of the string if the item is of a string type.
		/// </summary>
		int StringLength
		{
			get;
			set;
		}

		/// <summary>
		/// For user defined structures. Offset of this item within the structure.
		/// </summary>
		int Offset
		{
			// The offset is measured within the enclosing structure, not within the device address
			// space.
			get;
			set;
		}

		/// <summary>
		/// Active state of this particular item in the collection of items
		/// </summary>
		bool Active
		{
			get;
			set;
		}
	}

	#endregion

	#region Non-structure Read...


	/// <summary>
	/// Defines all the operations for a regular read command
	/// </summary>
    public interface IReadData : IItemValue
    {
        /// <summary>
        /// Timestamp associated with the value when it was read.
        /// </summary>
        DateTime TimeStamp
        {
            get;
            set;
        }

        /// <summary>
        /// Quality of the value associated with the read from the device.
        /// </summary>
        OPCQuality Quality
        {
            get;
            set;
        }
    }

	/// <summary>
	/// Defines a member of a structure that was read from the device
	/// </summary>
	public interface IReadMember : IMemberValue
	{
		/// <summary>
		/// Timestamp associated with the value when it was read.
		/// </summary>
		DateTime TimeStamp
		{
			get;
			set;
		}

		/// <summary>
		/// Quality of the value associated with the read from the device.
		/// </summary>
		OPCQuality Quality
		{
			get;
			set;
		}
	}


	/// <summary>
	/// Defines a read command of a single (non-structure) item, handed to SyncRead with Type
	/// Single. The driver fills in the value, time stamp and quality.
	/// </summary>
	public interface IReadDataSingle : IReadData, IDriverData
	{
	}

	#endregion

	#region Structures

	/// <summary>
	/// Defines a result or read Structure.
	/// </summary>
	public interface IReadDataStruct : IDriverData
	{
		/// <summary>Client handle of the structure</summary>
		int ClientHandle
		{
			get;
			set;
		}

		/// <summary>Server handle of the structure</summary>
		int ServerHandle
		{
			// The server handle is read-only, so a driver filling a result sets ClientHandle,
			// TimeStamp, Quality and members, but not this handle.
			get;
		}

		/// <summary>Timestamp of the read</summary>
		DateTime TimeStamp
		{
			get;
			set;
		}

		/// <summary>Quality of the read</summary>
		OPCQuality Quality
		{
			get;
			set;
		}

		/// <summary>Values of the structure members</summary>
		IReadMember[] MemberValues
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines a write command Structure.
	/// </summary>
	public interface IWriteDataStruct : IDriverData
	{
		/// <summary>Client handle of the structure</summary>
		int ClientHandle
		{
			get;
			set;
		}

		/// <summary>Server handle of the structure</summary>
		int ServerHandle
		{
			get;
		}

		/// <summary>Quality of the write</summary>
		OPCQuality Quality
		{
			get;
			set;
		}


		/// <summary>Values of the structure members to write</summary>
		IWriteMember[] MemberValues
		{
			// Only the getter is exposed, so a driver writes each member's Quality into the
			// existing array elements rather than replacing the array.
			get;
		}
	}

	#endregion

	#region Asynchronous...
	
	///  <summary>
	/// Defines all operations common to reading asynchronously
	///  </summary>
	public interface IAsyncReadDataStruct : IAsyncDriverData
	{
		/// <summary>Server handle of the structure</summary>
		int ServerHandle
		{
			get;
		}

		/// <summary>Single or array of member handles</summary>
		int[] ServerMemberHandles
		{
			// A single member is passed as an array of one element, not as a separate field.
			get;
		}
	}

	/// <summary>
	/// Defines all operations common to writing asynchronously
	/// </summary>
	public interface IAsyncWriteDataStruct : IAsyncDriverData
	{
		/// <summary>Server handle of the structure</summary>
		int ServerHandle
		{
			get;
		}

		/// <summary>Single or array of IMemberValue handles</summary>
		IWriteMemberValue[] ServerMemberValues
		{
			get;
		}
	}

	#endregion

	#region Driver Result sets

	/// <summary>
	/// Defines all operations common to an asynchronous result
	/// </summary>
	public interface IAsyncDriverResult : IDriverResult
	{
		/// <summary>Transaction ID returned by AsyncRead or AsyncWrite</summary>
		int TransactionID
		{
			// This must equal the ID handed out by AsyncRead or AsyncWrite, so the host can pair
			// the result with its request.
			get;
		}
	}
	
	/// <summary>
	/// Defines all operations common to an asynchronous write structure
	/// </summary>
	public interface IAsyncWriteStructResult : IAsyncDriverResult
	{
		/// <summary>Client handle of the structure</summary>
		int ClientHandle
		{
			get;
		}

		/// <summary>Server handle of the structure</summary>
		int ServerHandle
		{
			get;
		}

		/// <summary>Overall quality of the write</summary>
		OPCQuality Quality
		{
			get;
		}

		/// <summary>Individual member quality result</summary>
		IWriteMember[] MemberResults
		{
			// The overall Quality is reported alongside these per-member qualities, one entry for
			// each member written.
			get;
		}
	}

	/// <summary>
	/// Defines all operations common to a driver result
	/// </summary>
	public interface IDriverResult : IDriverData
	{
		/// <summary>Result indicator</summary>
		ResultType Result
		{
			// The host uses this value to tell value changes apart from asynchronous read and
			// write completions in the array from GetResults.
			get;
		}
	}


	/// <summary>
	/// Defines the value change of a single (non-structure) item, as returned by GetResults with
	/// Type Single.
	/// </summary>
	public interface IChangeDataSingle : IReadData, IDriverResult
	{
	}

	/// <summary>
	/// Defines the value change of a structure, as returned by GetResults with Type Struct.
	/// </summary>
	public interface IChangeDataStruct : IReadDataStruct, IDriverResult
	{
	}

	#endregion

	#region Others

	/// <summary>
	/// Defines the application event logger interface
	/// </summary>
	public interface IApplicationEventLog
	{
		/// <summary>
		/// The system LCID passed to the driver.
		/// </summary>
		int SystemLCID
		{
			get;
		}
		
		/// <summary>
		/// The channel name passed to the driver.
		/// </summary>
		string Channel
		{
			get;
		}

		/// <summary>
		/// The name of the host driver.
		/// </summary>
		string Driver
		{
			get;
		}

		/// <summary>
		/// Allows a driver to pre-load event log entries locally before any log entries
		/// are actually made in order to avoid any runtime string load penalties. This
		/// can be useful in those situations where your events are created inside hard
		/// time loops.  The strTextIndex is the hash key to a runtime dictionary.  The
		/// strLogText must have the same number of variable replacements as are expected
		/// when the log event is actually made.
		/// </summary>
		/// <param name="strTextIndex">The hash key.</param>
		/// <param name="strLogText">The local text to be referenced when the log event is made.</param>
		void AddLogText(string strTextIndex, string strLogText);

		/// <summary>
		/// Log an event entry with not part string replacements.
		/// </summary>
		/// <param name="category">The event log category.</param>
		/// <param name="logText">The text to log.</param>
		void Log(EventCategory category, string logText);

		/// <summary>
		/// Log an event entry with one part string replacements.
		/// </summary>
		/// <param name="category">The event log category.</param>
		/// <param name="logText">The text to log.</param>
		/// <param name="param1">The first text replacement value.</param>
		void Log(EventCategory category, string logText, object param1);

		/// <summary>
		/// Log an event entry with two part string replacements.
		/// </summary>
		/// <param name="category">The event log category.</param>
		/// <param name="logText">The text to log.</param>
		/// <param name="param1">The first text replacement value.</param>
		/// <param name="param2">The second text replacement value.</param>
		void Log(EventCategory category, string logText, object param1, object param2);

		/// <summary>
		/// Log an event entry with three part string replacements.
		/// </summary>
		/// <param name="category">The event log category.</param>
		/// <param name="logText">The text to log.</param>
		/// <param name="param1">The first text replacement value.</param>
		/// <param name="param2">The second text replacement value.</param>
		/// <param name="param3">The third text replacement value.</param>
		void Log(EventCategory category, string logText, object param1, object param2, object param3);
	}

	/// <summary>
	/// Defines the operations for the MelveLor.Driver interface
	/// </summary>
	public interface IMelveLorDriver
	{
		/// <summary>
		/// Initialize the driver before any other call in preparation for real-time processing.
		/// </summary>
		/// <param name="logger">Event logging interface</param>
		/// <param name="rtType">Run time architecture that is hosting this driver</param>
		/// <returns>
		/// True if the driver was able to initialize its resources.
		/// False if the initialization failed.
		/// </returns>
		bool InitNextGenerationDriver(IApplicationEventLog logger, RunTimeType rtType);

		/// <summary>
		/// Retreive a simple driver property value
		/// </summary>
		/// <param name="strProperty">Property identifier.</param>
		/// <returns>
		/// Object associated with that property.
		/// </returns>
		object GetDriverProperty(string strProperty);

		/// <summary>
		/// Optionally set a simple driver property and supply a new value for it.
		/// </summary>
		/// <param name="strProperty">Property identifier.</param>
		/// <param name="propertyValue">New property value to assign to the driver.</param>
		/// <returns>
		/// Result of the request.
		/// </returns>
		object SetDriverProperty(string strProperty, object propertyValue);

		/// <summary>
		/// This is the last call generally before MelveLor terminates.  The resources that were allocated
		/// using InitNextGenerationDriver should be released at this point.
		/// </summary>
		void Exit();

		/// <summary>
		/// Optionally send a configuration string to the MelveLor driver. The format of the
		/// configuration string is defined by the driver and can differ substantially from one
		/// driver to the next.
		/// </summary>
		/// <param name="strConfiguration">Configuration string sent to the driver.</param>
		/// <returns>Boolean indicating the successful acceptance of the configuration parameters.</returns>
		bool PutConfig(string strConfiguration);

		/// <summary>
		/// Used to add one or more groups of items into the driver.  Once the AddItems call is made
		/// the driver should be able to process Sync Read/Write and Async Read/Write requests.
		/// </summary>
		/// <param name="groups">
		/// Defines the item groups MelveLor is adding to the driver. Item groups are vital for
		/// asynchronous reads and subscription changes. Initial item groups can be defines per the
		/// server configuration. Item groups can also be added while the driver is running.
		/// </param>
		/// <returns>
		/// Boolean indicating acceptance of the items.
		/// </returns>
		bool AddItems(IItemGroup[] groups);

		/// <summary>
		/// Optionally called after AddItems has completed to inform the driver that the
		/// initialization stage is completed and all item groups have been added.  This call
		/// is typically called before any subscriptions or read/write requests are initiated.
		/// </summary>
		/// <returns>
		/// Boolean indicating correct behavior.
		/// </returns>
        bool StartCommunication();

		/// <summary>
		/// Changes the set of items whose value changes are monitored by the driver.  Once
		/// an item is activated it is put in the set of active items and the value of that item
		/// will be updated at the update rate specified for its group.
		/// </summary>
		/// <param name="activate">Defines either individual or multi-item value change activation</param>
		/// <param name="deactivate">Defines either individual or multi-item value change deactivation</param>
		/// <returns>Boolean indicating correct behavior.</returns>
		bool ChangeItemActiveStates(IActivationData activate, IActivationData deactivate);

		/// <summary>
		/// This function is used the control the active state of individual and multiple item
		/// groups.
		/// </summary>
		/// <param name="strGroups">Array of group names</param>
		/// <param name="bActivate">Array of boolean equalivant indicators</param>
		/// <returns>Boolean indicating correct behavior.</returns>
		bool ChangeGroupActiveState(string[] strGroups, bool[] bActivate);

		/// <summary>
		/// Called to collect the results the driver has gathered since the last call,
		/// value changes as well as completed asynchronous reads and writes.
		/// </summary>
		/// <returns>Array of IDriverResult</returns>
		IDriverResult[] GetResults();

		/// <summary>
		/// The command is a synchronous command from an operator interface screen and must
		/// be fulfilled before this call is complete.  The result of that call is returned in
		/// the same call in the reference parameter.
		/// </summary>
		/// <param name="command">Single item, multi-item, single structure or multi-structure read request.</param>
		/// <returns>Boolean indicating the successful completion of the command.</returns>
		bool SyncRead(IDriverData command);

		/// <summary>
		/// The command is a synchronous command from an operator interface screen and must
		/// be fulfilled before this call is complete.  The result of that call is returned in
		/// the internal results of this call.
		/// </summary>
		/// <param name="command">Single item, multi-item, single struucture or multi-structure write requeset.</param>
		/// <returns>Boolean indicating the successful completion of the command.</returns>
		bool SyncWrite(IDriverData command);

		/// <summary>
		/// The command is an asynchronous command from an operator interface screen and will be
		/// fulfilled at a later time when the driver is ready to do so.  The transaction ID needed
		/// to satisfy the request is returned and used to complete the call.  This driver must queue
		/// up the results of this call and make the results available to the host as part on the
		/// GetResults method.
		/// </summary>
		/// <param name="command">Single item, multi-item, single structure or multi-structure read request.</param>
		/// <param name="nTransactionID">Identifier for the asynchronous transaction to be completed.</param>
		/// <returns>Boolean indicating the successful completion of the command.</returns>
		bool AsyncRead(IAsyncDriverData command, out int nTransactionID);

		/// <summary>
		/// The command is an asynchronous command from an operator interface screen and will be
		/// fulfilled at a later time when the driver is ready to do so.  The transaction ID needed
		/// to satisfy the request is returned and used to complete the call.  This driver must queue
		/// up the results of this call and make the results available to the host as part on the
		/// GetResults method.
		/// </summary>
		/// <param name="command">Single item, multi-item, single structure or multi-structure write request.</param>
		/// <param name="nTransactionID">Identifier for the asynchronous transaction to be completed.</param>
		/// <returns>Boolean indicating the successful completion of the command.</returns>
		bool AsyncWrite(IAsyncDriverData command, out int nTransactionID);

		/// <summary>
		/// This is an optional call that provide diagnostic information along with connections
		/// pertaining to this driver. A window is opened if this is called and the driver developer
		/// can present any messages deemed necessary to validate the operation of the driver.
		/// </summary>
		/// <returns>Boolean indicating presence of diagnostic window.</returns>
		bool ShowDiagnostic();

		/// <summary>
		/// Assigns a new address to the item with the given server handle and reports
		/// whether the driver supports that address.
		/// </summary>
		/// <param name="nServerHandle">Server handle corresponding to the item address.</param>
		/// <param name="strNewAddress">New address for the item.</param>
		/// <returns>Status of the address in question.</returns>
		InitSuccess SetAddress(int nServerHandle, string strNewAddress);
	}

	/// <summary>
	/// Defines the categories of event log entries
	/// </summary>
	public enum EventCategory
	{
		/// <summary>
		/// Successful type of event
		/// </summary>
		Success = 0,

		/// <summary>
		/// Informational type of event
		/// </summary>
		Informational = 1,

		/// <summary>
		/// Warning type of event
		/// </summary>
		Warning = 2,

		/// <summary>
		/// Error type of event
		/// </summary>
		Error = 3,

		/// <summary>
		/// Fatal type of event
		/// </summary>
		Fatal = 4
	}

	/// <summary>
	/// Multiple instances of all commands. Results in a one multi-dimension array
	/// </summary>
	public interface IMultiResult : IDriverData
	{
		/// <summary>Multi-dimension array of either IReadData or IReadDataStruct.</summary>
		IDriverResult[] Values
		{
			// The elements are results themselves, so one entry can itself be a nested multi
			// result.
			get;
		}
	}

	#region Activation interfaces

	/// <summary>
	/// Defines all operations common to all activations
	/// </summary>
	public interface IActivationData
	{
		/// <summary>
		/// Identifies the command type of this activation data.  This can be used to recast the object if needed.
		/// </summary>
		CommandType Type
		{
			// Type tells whether this is a single entry, an IMultiActivate list or an
			// IActivateStruct, and the object is recast on that basis.
			get;
		}
	}

	/// <summary>
	/// Defines all the operations common to all bulk activations
	/// </summary>
	public interface IMultiActivate : IActivationData
	{
		/// <summary>
		/// Client Server tuples for multiple activations or deactivations.
		/// </summary>
		IActivationData[] Values
		{
			// An entry may itself be a multi activation, so handlers should recurse through these
			// values.
			get;
		}
	}

	/// <summary>
	/// Allows client to activate struct value changes as whole.
	/// Since driver is required to report a status for each struct activation,
	/// code activates struct members as each one must be counted and treated
	/// as individual.
	/// </summary>
	public interface IActivateStruct : IActivationData
	{
		/// <summary>
		/// OPC Structure Server handle
		/// </summary>
		int ServerHandle
		{
			get;
		}

		/// <summary>
		/// OPC Structure Server member handles
		/// </summary>
		int[] ServerMemberHandles
		{
			// Each member handle is counted as its own activation, as the summary of this
			// interface requires.
			get;
		}
	}

	/// <summary>
	/// Activation or deactivation of a single item, or of one element or member of it
	/// (Type Single).
	/// </summary>
	public interface IActivateSingle : IActivationData, IItemHandle
	{
	}

	#endregion

	/// <summary>
	/// Multiple instances of all commands. Results in a multi-dimension array.
	/// </summary>
	public interface IMultiData : IDriverData
	{
		/// <summary>Multi-dimension array of either bulk read, write or asynchronous.</summary>
		IDriverData[] Values
		{
			// SyncRead and SyncWrite receive this when Type is Multi. Each element is dispatched
			// again on its own Type.
			get;
		}
	}


	/// <summary>
	/// Multiple instances of all commands. Results ina one multi-dimension array
	/// </summary>
	public interface IAsyncMultiData : IAsyncDriverData
	{
		/// <summary>Multi-dimension array of either bulk read, write or asynchronous.</summary>
		IAsyncDriverData[] Values
		{
			// The asynchronous commands have a separate hierarchy that does not derive from
			// IDriverData, so a single transaction ID covers the whole list.
			get;
		}
	}

	/// <summary>
	/// Defines all the properties and methods for an asynchronous request
	/// </summary>
	public interface IAsyncDriverData
	{
		/// <summary>
		/// Identifies the command type of this driver asynchronous data object.
		/// </summary>
		CommandType Type
		{
			// Type is kept apart from IDriverData's Type, so one object can implement both
			// interfaces under one value.
			get;
		}
	}

	#endregion

	#endregion
}
