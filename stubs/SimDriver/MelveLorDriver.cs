// Stand-in for a controller driver, which can't be had on this machine: a simulated controller
// whose variables live in memory by their address. The runtime finds it as MelveLor.Sim.Drv.dll
// (driver name "Sim") in the project's folder and talks to it through IMelveLorDriver only.
using System;
using System.Collections.Generic;

namespace Next_Generation_Driver
{
	/// <summary>
	/// The simulated driver. Items with the same address share one variable; a write stores the
	/// value (or one bit of it) and hands a change to every active item of that address.
	/// </summary>
	public class MelveLorDriver : IMelveLorDriver
	{
		private class Variable
		{
			internal OPCDataTypes Type;
			internal object Value;
			internal DateTime TimeStamp = DateTime.Now;
		}

		private class Handle
		{
			internal int ClientHandle;
			internal Variable Variable;
			internal bool Active;
			internal string Group;
		}

		private readonly object m_lock = new object();
		private readonly Dictionary<string, Variable> m_variables = new Dictionary<string, Variable>();
		private readonly List<Handle> m_handles = new List<Handle>();
		private readonly HashSet<string> m_inactiveGroups = new HashSet<string>();
		private readonly List<IDriverResult> m_results = new List<IDriverResult>();
		private IApplicationEventLog m_log;

		public bool InitNextGenerationDriver(IApplicationEventLog logger, RunTimeType rtType)
		{
			m_log = logger;
			return true;
		}

		public object GetDriverProperty(string strProperty)
		{
			switch (strProperty)
			{
				case "WriteBits":
				case "WriteArrayElements":
				case "ReadArrayElements":
					return true;
				case "InterfaceVersion":
					return "2.0";
				case "DriverVersion":
					return "1.0";
				default:
					return null;
			}
		}

		public object SetDriverProperty(string strProperty, object propertyValue)
		{
			return null;
		}

		public void Exit()
		{
			lock (m_lock)
			{
				m_handles.Clear();
				m_results.Clear();
			}
		}

		public bool PutConfig(string strConfiguration)
		{
			return true;
		}

		public bool AddItems(IItemGroup[] groups)
		{
			lock (m_lock)
			{
				foreach (IItemGroup group in groups)
				{
					if (!group.Active) m_inactiveGroups.Add(group.Name);
					foreach (IInitItem item in group.Items)
					{
						item.Result = AddItem(group.Name, item);
						if (item.Result != InitSuccess.Success && m_log != null)
							m_log.Log(EventCategory.Error, "Sim: address {0} can't be held", item.Address);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// An address is held when it is not empty and its type is a scalar or an array of
		/// scalars; a structure is not. An address keeps the type it was first added with.
		/// </summary>
		private InitSuccess AddItem(string group, IInitItem item)
		{
			if (string.IsNullOrEmpty(item.Address)) return InitSuccess.BadAddress;
			if ((item.Members != null && item.Members.Length > 0) || ClrType(item.OPCType) == null) return InitSuccess.None;

			Variable variable;
			if (!m_variables.TryGetValue(item.Address, out variable))
			{
				variable = new Variable() { Type = item.OPCType, Value = DefaultValue(item.OPCType, item.ArraySize) };
				m_variables[item.Address] = variable;
			}
			else if (variable.Type != item.OPCType) return InitSuccess.BadAddress;
			// handles start at 1: the runtime takes server handle 0 for an item the driver refused
			m_handles.Add(new Handle() { ClientHandle = item.ClientHandle, Variable = variable, Active = item.Active, Group = group });
			item.ServerHandle = m_handles.Count;
			return InitSuccess.Success;
		}

		public bool StartCommunication()
		{
			lock (m_lock)
			{
				foreach (Handle handle in m_handles)
					if (IsActive(handle)) m_results.Add(new Change(handle));
			}
			return true;
		}

		public bool ChangeItemActiveStates(IActivationData activate, IActivationData deactivate)
		{
			lock (m_lock)
			{
				bool bOK = SetActive(activate, true);
				return SetActive(deactivate, false) && bOK;
			}
		}

		private bool SetActive(IActivationData data, bool bActive)
		{
			if (data == null) return true;
			switch (data.Type)
			{
				case CommandType.Multi:
					bool bOK = true;
					foreach (IActivationData entry in ((IMultiActivate)data).Values)
						bOK = SetActive(entry, bActive) && bOK;
					return bOK;
				case CommandType.Single:
					Handle handle = GetHandle(((IItemHandle)data).Item);
					if (handle == null) return false;
					bool bWasActive = handle.Active;
					handle.Active = bActive;
					if (!bWasActive && IsActive(handle)) m_results.Add(new Change(handle));
					return true;
				default:
					return false;
			}
		}

		public bool ChangeGroupActiveState(string[] strGroups, bool[] bActivate)
		{
			lock (m_lock)
			{
				for (int i = 0; i < strGroups.Length; i++)
				{
					if (bActivate[i])
					{
						if (!m_inactiveGroups.Remove(strGroups[i])) continue;
						foreach (Handle handle in m_handles)
							if (handle.Group == strGroups[i] && handle.Active) m_results.Add(new Change(handle));
					}
					else m_inactiveGroups.Add(strGroups[i]);
				}
			}
			return true;
		}

		public IDriverResult[] GetResults()
		{
			lock (m_lock)
			{
				IDriverResult[] results = m_results.ToArray();
				m_results.Clear();
				return results;
			}
		}

		public bool SyncRead(IDriverData command)
		{
			lock (m_lock)
			{
				return Read(command);
			}
		}

		private bool Read(IDriverData command)
		{
			switch (command.Type)
			{
				case CommandType.Multi:
					bool bOK = true;
					foreach (IDriverData entry in ((IMultiData)command).Values)
						bOK = Read(entry) && bOK;
					return bOK;
				case CommandType.Single:
					IReadData read = (IReadData)command;
					Handle handle = GetHandle(read.ServerHandle.Item);
					if (handle == null) return false;
					Array array = handle.Variable.Value as Array;
					int index = read.ServerHandle.ArrayIndex;
					if (array != null && index >= 0)
					{
						if (index >= array.Length) return false;
						read.Value = array.GetValue(index);
					}
					else read.Value = Copy(handle.Variable.Value);
					read.TimeStamp = handle.Variable.TimeStamp;
					read.Quality = new OPCQuality((int)DataQualities.Good);
					return true;
				default:
					return false;
			}
		}

		public bool SyncWrite(IDriverData command)
		{
			lock (m_lock)
			{
				return Write(command);
			}
		}

		private bool Write(IDriverData command)
		{
			switch (command.Type)
			{
				case CommandType.Multi:
					bool bOK = true;
					foreach (IDriverData entry in ((IMultiData)command).Values)
						bOK = Write(entry) && bOK;
					return bOK;
				case CommandType.Single:
					IWriteDataBit write = (IWriteDataBit)command;
					Handle handle = GetHandle(write.ServerHandle.Item);
					if (handle == null) return false;
					Variable variable = handle.Variable;
					try
					{
						variable.Value = NewValue(variable.Value, write.Value, write.ServerHandle.ArrayIndex, write.BitNumber);
					}
					catch (Exception e)
					{
						if (m_log != null) m_log.Log(EventCategory.Error, "Sim: write failed: {0}", e.Message);
						write.Quality = new OPCQuality((int)DataQualities.Bad);
						return false;
					}
					variable.TimeStamp = DateTime.Now;
					write.Quality = new OPCQuality((int)DataQualities.Good);
					foreach (Handle other in m_handles)
						if (other.Variable == variable && IsActive(other)) m_results.Add(new Change(other));
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The stored value after a write: an array element where an index is given, one bit
		/// where a bit number above zero is given, else the whole value, each in the stored type.
		/// </summary>
		private static object NewValue(object stored, object value, int index, int bitNumber)
		{
			Array array = stored as Array;
			if (array != null)
			{
				Type element = array.GetType().GetElementType();
				if (index < 0)
				{
					Array source = (Array)value;
					Array copy = Array.CreateInstance(element, source.Length);
					for (int i = 0; i < source.Length; i++) copy.SetValue(Convert.ChangeType(source.GetValue(i), element), i);
					return copy;
				}
				array = (Array)array.Clone();
				array.SetValue(Convert.ChangeType(value, element), index);
				return array;
			}
			if (bitNumber > 0)
			{
				long word = Convert.ToInt64(stored);
				long mask = 1L << bitNumber;
				word = Convert.ToBoolean(value) ? word | mask : word & ~mask;
				return Convert.ChangeType(word, stored.GetType());
			}
			return Convert.ChangeType(value, stored.GetType());
		}

		public bool AsyncRead(IAsyncDriverData command, out int nTransactionID)
		{
			nTransactionID = 0;
			return false;
		}

		public bool AsyncWrite(IAsyncDriverData command, out int nTransactionID)
		{
			nTransactionID = 0;
			return false;
		}

		public bool ShowDiagnostic()
		{
			return false;
		}

		public InitSuccess SetAddress(int nServerHandle, string strNewAddress)
		{
			lock (m_lock)
			{
				Handle handle = GetHandle(nServerHandle);
				if (handle == null || string.IsNullOrEmpty(strNewAddress)) return InitSuccess.BadAddress;
				Variable variable;
				if (!m_variables.TryGetValue(strNewAddress, out variable))
				{
					variable = new Variable() { Type = handle.Variable.Type, Value = Copy(handle.Variable.Value) };
					m_variables[strNewAddress] = variable;
				}
				handle.Variable = variable;
				if (IsActive(handle)) m_results.Add(new Change(handle));
				return InitSuccess.Success;
			}
		}

		private Handle GetHandle(int nServerHandle)
		{
			return nServerHandle > 0 && nServerHandle <= m_handles.Count ? m_handles[nServerHandle - 1] : null;
		}

		private bool IsActive(Handle handle)
		{
			return handle.Active && !m_inactiveGroups.Contains(handle.Group);
		}

		private static object Copy(object value)
		{
			Array array = value as Array;
			return array != null ? array.Clone() : value;
		}

		private static Type ClrType(OPCDataTypes type)
		{
			switch (type & ~OPCDataTypes.VT_ARRAY)
			{
				case OPCDataTypes.VT_I1: return typeof(sbyte);
				case OPCDataTypes.VT_UI1: return typeof(byte);
				case OPCDataTypes.VT_I2: return typeof(short);
				case OPCDataTypes.VT_UI2: return typeof(ushort);
				case OPCDataTypes.VT_I4:
				case OPCDataTypes.VT_INT: return typeof(int);
				case OPCDataTypes.VT_UI4:
				case OPCDataTypes.VT_UINT: return typeof(uint);
				case OPCDataTypes.VT_R4: return typeof(float);
				case OPCDataTypes.VT_R8: return typeof(double);
				case OPCDataTypes.VT_BOOL: return typeof(bool);
				case OPCDataTypes.VT_DATE: return typeof(DateTime);
				case OPCDataTypes.VT_BSTR: return typeof(string);
				default: return null;
			}
		}

		private static object DefaultValue(OPCDataTypes type, int arraySize)
		{
			Type clrType = ClrType(type);
			object value = clrType == typeof(string) ? "" : Activator.CreateInstance(clrType);
			if ((type & OPCDataTypes.VT_ARRAY) == 0) return value;
			Array array = Array.CreateInstance(clrType, Math.Max(arraySize, 0));
			for (int i = 0; i < array.Length; i++) array.SetValue(value, i);
			return array;
		}

		/// <summary>
		/// A value change of one item, as GetResults hands it to the runtime.
		/// </summary>
		private class Change : IChangeDataSingle, IItemHandle
		{
			private readonly int m_nClientHandle;
			private object m_value;
			private DateTime m_timeStamp;
			private OPCQuality m_quality = new OPCQuality((int)DataQualities.Good);

			internal Change(Handle handle)
			{
				m_nClientHandle = handle.ClientHandle;
				m_value = Copy(handle.Variable.Value);
				m_timeStamp = handle.Variable.TimeStamp;
			}

			public IItemHandle ClientHandle { get { return this; } set { } }
			public IItemHandle ServerHandle { get { return null; } }
			public object Value { get { return m_value; } set { m_value = value; } }
			public DateTime TimeStamp { get { return m_timeStamp; } set { m_timeStamp = value; } }
			public OPCQuality Quality { get { return m_quality; } set { m_quality = value; } }
			public CommandType Type { get { return CommandType.Single; } }
			public ResultType Result { get { return ResultType.Change; } }
			int IItemHandle.Item { get { return m_nClientHandle; } set { } }
			int IItemHandle.Member { get { return -1; } set { } }
			int IItemHandle.ArrayIndex { get { return -1; } set { } }
		}
	}
}
