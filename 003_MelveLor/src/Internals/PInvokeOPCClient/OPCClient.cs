using System;
using System.Text;
using System.Runtime.InteropServices;
using MelveLor;
using MelveLor.Internals.DataAccess;
using Next_Generation_Driver;
using static MelveLor.Tools;

namespace MelveLor.Internals.PInvokeOPCClient
   {
   /// <summary>
   /// Wraps the OPC client calls of the native helper library, and converts values between the
   /// managed side and the plain native form of an OPC value.
   /// </summary>
   /// <remarks>
   /// A value crosses the native border as its VARTYPE (OPCDataTypes, with VT_ARRAY for arrays) and
   /// one of: an integer (VT_BOOL, VT_I1 to VT_UINT; a true VT_BOOL is -1), a double (VT_R4, VT_R8,
   /// VT_DATE as OLE automation date), a zero terminated UTF-16 string (VT_BSTR), or a block of
   /// nCount elements of the element type (arrays; VT_BOOL elements are 16 bit, strings follow one
   /// another zero terminated). Blocks and strings handed out by either side are CoTaskMem memory
   /// and are released with FreeNativeArray.
   /// </remarks>
   internal static class OPCClient
      {
      private const string	m_strDll = "VWN64EPC.dll";

      #region native functions
      /// <summary>Connects to the (classic) OPC server strProgID on strComputer and returns the new channel, or -1.
      /// With nManageConfig = 1 the configuration XML is handed to the server.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int CreateChannel(string strProgID, string strComputer, int nManageConfig, string strConfigXml);

      /// <summary>Finds the endpoint of the OPC UA server strProgID on strComputer that fits the requested
      /// security, creates a channel for it (-1 if none) and returns its message security mode (0 = invalid).</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int DiscoverUASecurity(string strProgID, string strComputer, int nSecurityMode, int nEncryptionMode, int nOptions, string strServerCertificate, out int nChannel);

      /// <summary>Opens the session of an OPC UA channel with the option bits nFlags; 0 on failure.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int ConnectUAChannel(int nChannel, int nFlags);

      /// <summary>Sets the client certificate and the folders of the certificates and private keys for OPC UA.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void SetupClientSecurity(string strCertificate, string strCertificateDir, string strPrivateKeyDir);

      /// <summary>Sets the fields of the client certificate that is created when none exists.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void SetCertificateInfo(string strApplication, string strOrganization, string strOrganizationUnit, string strLocality, string strState, string strCountry, string strDomain);

      /// <summary>Creates a group on a channel and returns its handle, or a negative value. The server may change the deadband.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int CreateGroup(int nChannel, string strName, int nAsyncRead, int nAsyncWrite, ref double dPercentDeadband, int nTimeBias, int nUpdateRate);

      /// <summary>Activates (nActive = 1) or deactivates a group; 0 on failure.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int SetGroupActive(int nChannel, int nGroup, int nActive);

      /// <summary>Removes a group from a channel.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void RemoveGroup(int nChannel, int nGroup);

      /// <summary>Disconnects and removes a channel.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void RemoveChannel(int nChannel);

      /// <summary>Starts collecting nCount items to be added to a group in one go.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void StartAddItems(int nChannel, int nGroup, int nCount);

      /// <summary>Adds one item (client handle, item ID, access path, requested VARTYPE) to the collection.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void AddItem(int nClientHandle, string strItemID, string strPath, int nVt);

      /// <summary>Adds the collected items to the group; returns the number of items added.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int AddItemsToGroup();

      /// <summary>Returns the result of the next collected item, in the order they were added: success,
      /// server handle, canonical VARTYPE and access rights. Returns -1 when no result is left.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int GetAddItemResult(out int nOk, out int nServerHandle, out int nVt, out int nAccess);

      /// <summary>Releases the collection of items to add.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void FinishAddItems();

      /// <summary>Reads an item from the cache or (nFromDevice = 1) from the device: its value in native form,
      /// its quality and its time stamp as OLE automation date. A string or array handed out must be
      /// released with FreeNativeArray. 0 on failure.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int ReadItem(int nChannel, int nGroup, int nServerHandle, int nFromDevice, out int nVt, out int nIntVal, out double dDblVal, out IntPtr pStrVal, out int nQuality, out double dTimeStamp, out IntPtr pArrVal, out int nCount);

      /// <summary>Writes a value in native form to an item; 0 on failure.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int WriteItem(int nChannel, int nGroup, int nServerHandle, int nVt, int nIntVal, ref double dDblVal, string strVal, IntPtr pArrVal, int nCount);

      /// <summary>Releases a string or array block of a native value.</summary>
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void FreeNativeArray(IntPtr pArray);
      #endregion native functions

      #region checked wrapper functions
      /// <summary>
      /// Returns -1, as for a failed connect, when the library is absent or the call throws.
      /// </summary>
      internal static int ChkCreateChannel(string strProgID, string strComputer, int nManageConfig, string strConfigXml)
         {
         if(!RaldeRenOS.DllExists) return -1;
         try
            {
            return CreateChannel(strProgID, strComputer, nManageConfig, strConfigXml);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "CreateChannel", e.Message);
            return -1;
            }
         }

      /// <summary>
      /// The channel is -1 and the mode Invalid on every failure path.
      /// </summary>
      internal static OpcUa_MessageSecurityMode ChkDiscoverUASecurity(string strProgID, string strComputer, int nSecurityMode, int nEncryptionMode, int nOptions, string strServerCertificate, out int nChannel)
         {
         nChannel = -1;
         if(!RaldeRenOS.DllExists) return OpcUa_MessageSecurityMode.Invalid;
         try
            {
            return (OpcUa_MessageSecurityMode)DiscoverUASecurity(strProgID, strComputer, nSecurityMode, nEncryptionMode, nOptions, strServerCertificate, out nChannel);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "DiscoverUASecurity", e.Message);
            nChannel = -1;
            return OpcUa_MessageSecurityMode.Invalid;
            }
         }

      internal static int ChkConnectUAChannel(int nChannel, int nFlags)
         {
         if(!RaldeRenOS.DllExists) return 0;
         try
            {
            return ConnectUAChannel(nChannel, nFlags);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "ConnectUAChannel", e.Message);
            return 0;
            }
         }

      internal static void ChkSetupClientSecurity(string strCertificate, string strCertificateDir, string strPrivateKeyDir)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            SetupClientSecurity(strCertificate, strCertificateDir, strPrivateKeyDir);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "SetupClientSecurity", e.Message);
            }
         }

      internal static void ChkSetCertificateInfo(string strApplication, string strOrganization, string strOrganizationUnit, string strLocality, string strState, string strCountry, string strDomain)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            SetCertificateInfo(strApplication, strOrganization, strOrganizationUnit, strLocality, strState, strCountry, strDomain);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "SetCertificateInfo", e.Message);
            }
         }

      /// <summary>
      /// Returns -1, a handle the callers treat as a failed group, when the library is absent or the
      /// call throws.
      /// </summary>
      internal static int ChkCreateGroup(int nChannel, string strName, int nAsyncRead, int nAsyncWrite, ref double dPercentDeadband, int nTimeBias, int nUpdateRate)
         {
         if(!RaldeRenOS.DllExists) return -1;
         try
            {
            return CreateGroup(nChannel, strName, nAsyncRead, nAsyncWrite, ref dPercentDeadband, nTimeBias, nUpdateRate);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "CreateGroup", e.Message);
            return -1;
            }
         }

      internal static int ChkSetGroupActive(int nChannel, int nGroup, int nActive)
         {
         if(!RaldeRenOS.DllExists) return 0;
         try
            {
            return SetGroupActive(nChannel, nGroup, nActive);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "SetGroupActive", e.Message);
            return 0;
            }
         }

      internal static void ChkRemoveGroup(int nChannel, int nGroup)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            RemoveGroup(nChannel, nGroup);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "RemoveGroup", e.Message);
            }
         }

      internal static void ChkRemoveChannel(int nChannel)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            RemoveChannel(nChannel);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "RemoveChannel", e.Message);
            }
         }

      internal static void ChkStartAddItems(int nChannel, int nGroup, int nCount)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            StartAddItems(nChannel, nGroup, nCount);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "StartAddItems", e.Message);
            }
         }

      internal static void ChkAddItem(int nClientHandle, string strItemID, string strPath, int nVt)
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            AddItem(nClientHandle, strItemID, strPath, nVt);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "AddItem", e.Message);
            }
         }

      internal static int ChkAddItemsToGroup()
         {
         if(!RaldeRenOS.DllExists) return 0;
         try
            {
            return AddItemsToGroup();
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "AddItemsToGroup", e.Message);
            return 0;
            }
         }

      /// <summary>
      /// The out values are zero and the result is -1 (no result left) on every failure path.
      /// </summary>
      internal static int ChkGetAddItemResult(out int nOk, out int nServerHandle, out int nVt, out int nAccess)
         {
         nOk = nServerHandle = nVt = nAccess = 0;
         if(!RaldeRenOS.DllExists) return -1;
         try
            {
            return GetAddItemResult(out nOk, out nServerHandle, out nVt, out nAccess);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "GetAddItemResult", e.Message);
            return -1;
            }
         }

      internal static void ChkFinishAddItems()
         {
         if(!RaldeRenOS.DllExists) return;
         try
            {
            FinishAddItems();
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "FinishAddItems", e.Message);
            }
         }

      /// <summary>
      /// The out values are zero on every failure path, so no pointer is left to release.
      /// </summary>
      internal static int ChkReadItem(int nChannel, int nGroup, int nServerHandle, int nFromDevice, out int nVt, out int nIntVal, out double dDblVal, out IntPtr pStrVal, out int nQuality, out double dTimeStamp, out IntPtr pArrVal, out int nCount)
         {
         nVt = nIntVal = nQuality = nCount = 0;
         dDblVal = dTimeStamp = 0.0;
         pStrVal = pArrVal = IntPtr.Zero;
         if(!RaldeRenOS.DllExists) return 0;
         try
            {
            return ReadItem(nChannel, nGroup, nServerHandle, nFromDevice, out nVt, out nIntVal, out dDblVal, out pStrVal, out nQuality, out dTimeStamp, out pArrVal, out nCount);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "ReadItem", e.Message);
            return 0;
            }
         }

      internal static int ChkWriteItem(int nChannel, int nGroup, int nServerHandle, int nVt, int nIntVal, ref double dDblVal, string strVal, IntPtr pArrVal, int nCount)
         {
         if(!RaldeRenOS.DllExists) return 0;
         try
            {
            return WriteItem(nChannel, nGroup, nServerHandle, nVt, nIntVal, ref dDblVal, strVal, pArrVal, nCount);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "WriteItem", e.Message);
            return 0;
            }
         }

      /// <summary>
      /// A zero pointer is ignored. A block made by ObjectToNative is CoTaskMem memory too, so it is
      /// released here whether or not the library is present.
      /// </summary>
      internal static void ChkFreeNativeArray(IntPtr pArray)
         {
         if(pArray == IntPtr.Zero) return;
         if(!RaldeRenOS.DllExists)
            {
            Marshal.FreeCoTaskMem(pArray);
            return;
            }
         try
            {
            FreeNativeArray(pArray);
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "FreeNativeArray", e.Message);
            }
         }
      #endregion checked wrapper functions

      #region conversions
      /// <summary>
      /// OLE automation date of a time; DateTime.MinValue gives 0, which the storage files read as
      /// "not set".
      /// </summary>
      internal static double DateTimeToDouble(DateTime dt)
         {
         return dt.ToOADate();
         }

      /// <summary>
      /// Time of an OLE automation date. An invalid date throws.
      /// </summary>
      internal static DateTime DoubleToDateTime(double d)
         {
         return DateTime.FromOADate(d);
         }

      /// <summary>
      /// Like DoubleToDateTime, but 0 and any double that is no valid OLE automation date (as read
      /// from a damaged file) give DateTime.MinValue instead of throwing.
      /// </summary>
      internal static DateTime CheckedDoubleToDateTime(double d)
         {
         if(d == 0 || double.IsNaN(d)) return DateTime.MinValue;
         try
            {
            return DateTime.FromOADate(d);
            }
         catch(ArgumentException)
            {
            return DateTime.MinValue;
            }
         }

      /// <summary>
      /// OPC type of a value: its element type, with VT_ARRAY for an array. Types without an OPC
      /// counterpart (and null) give VT_EMPTY; 64 bit integers give VT_R8.
      /// </summary>
      internal static OPCDataTypes OpcTypeFromObject(object value)
         {
         if(value == null) return OPCDataTypes.VT_EMPTY;
         Type t = value.GetType();
         if(t.IsArray)
            {
            OPCDataTypes elem = TypeToOpcType(t.GetElementType());
            return (elem == OPCDataTypes.VT_EMPTY ? OPCDataTypes.VT_EMPTY : elem | OPCDataTypes.VT_ARRAY);
            }
         return TypeToOpcType(t);
         }

      private static OPCDataTypes TypeToOpcType(Type t)
         {
         switch(Type.GetTypeCode(t))
            {
            case TypeCode.Boolean:	return OPCDataTypes.VT_BOOL;
            case TypeCode.SByte:		return OPCDataTypes.VT_I1;
            case TypeCode.Byte:		return OPCDataTypes.VT_UI1;
            case TypeCode.Int16:		return OPCDataTypes.VT_I2;
            case TypeCode.UInt16:	return OPCDataTypes.VT_UI2;
            case TypeCode.Int32:		return OPCDataTypes.VT_I4;
            case TypeCode.UInt32:	return OPCDataTypes.VT_UI4;
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Double:
            case TypeCode.Decimal:	return OPCDataTypes.VT_R8;
            case TypeCode.Single:	return OPCDataTypes.VT_R4;
            case TypeCode.DateTime:	return OPCDataTypes.VT_DATE;
            case TypeCode.String:	return OPCDataTypes.VT_BSTR;
            }
         return OPCDataTypes.VT_EMPTY;
         }

      /// <summary>
      /// Size in bytes of one array element of an OPC type in the native block, 0 for strings and
      /// types that have no native form.
      /// </summary>
      private static int NativeElementSize(OPCDataTypes vt)
         {
         switch(vt)
            {
            case OPCDataTypes.VT_I1:
            case OPCDataTypes.VT_UI1:	return 1;
            case OPCDataTypes.VT_BOOL:
            case OPCDataTypes.VT_I2:
            case OPCDataTypes.VT_UI2:	return 2;
            case OPCDataTypes.VT_I4:
            case OPCDataTypes.VT_UI4:
            case OPCDataTypes.VT_INT:
            case OPCDataTypes.VT_UINT:
            case OPCDataTypes.VT_R4:	return 4;
            case OPCDataTypes.VT_R8:
            case OPCDataTypes.VT_DATE:	return 8;
            }
         return 0;
         }

      /// <summary>
      /// Puts a value into its native form for WriteItem. An array is copied into a new block that the
      /// caller releases with ChkFreeNativeArray. Returns false for a value without native form.
      /// </summary>
      internal static bool ObjectToNative(object value, out int nVt, out int nIntVal, out double dDblVal, out string strVal, out IntPtr pArrVal, out int nCount)
         {
         nIntVal = 0;
         dDblVal = 0.0;
         strVal = null;
         pArrVal = IntPtr.Zero;
         nCount = 0;
         OPCDataTypes vt = OpcTypeFromObject(value);
         nVt = (int)vt;
         if(vt == OPCDataTypes.VT_EMPTY) return false;
         try
            {
            if((vt & OPCDataTypes.VT_ARRAY) == 0)
               {
               switch(vt)
                  {
                  case OPCDataTypes.VT_BOOL:	nIntVal = ((bool)value ? -1 : 0); break;
                  case OPCDataTypes.VT_UI4:	nIntVal = unchecked((int)(uint)value); break;
                  case OPCDataTypes.VT_R4:
                  case OPCDataTypes.VT_R8:	dDblVal = Convert.ToDouble(value); break;
                  case OPCDataTypes.VT_DATE:	dDblVal = DateTimeToDouble((DateTime)value); break;
                  case OPCDataTypes.VT_BSTR:	strVal = (string)value; break;
                  default:							nIntVal = Convert.ToInt32(value); break;
                  }
               return true;
               }

            Array arr = (Array)value;
            OPCDataTypes elem = vt & ~OPCDataTypes.VT_ARRAY;
            nCount = arr.Length;
            if(elem == OPCDataTypes.VT_BSTR)
               {
               StringBuilder sb = new StringBuilder();
               foreach(object o in arr)
                  sb.Append(o == null ? "" : (string)o).Append('\0');
               pArrVal = Marshal.StringToCoTaskMemUni(sb.ToString());
               return true;
               }

            int nSize = NativeElementSize(elem);
            pArrVal = Marshal.AllocCoTaskMem(Math.Max(1, nSize * nCount));
            for(int i = 0; i < nCount; i++)
               {
               object o = arr.GetValue(i);
               IntPtr p = new IntPtr(pArrVal.ToInt64() + i * nSize);
               switch(elem)
                  {
                  case OPCDataTypes.VT_BOOL:	Marshal.WriteInt16(p, (short)((bool)o ? -1 : 0)); break;
                  case OPCDataTypes.VT_I1:	Marshal.WriteByte(p, unchecked((byte)(sbyte)o)); break;
                  case OPCDataTypes.VT_UI1:	Marshal.WriteByte(p, (byte)o); break;
                  case OPCDataTypes.VT_I2:	Marshal.WriteInt16(p, (short)o); break;
                  case OPCDataTypes.VT_UI2:	Marshal.WriteInt16(p, unchecked((short)(ushort)o)); break;
                  case OPCDataTypes.VT_I4:	Marshal.WriteInt32(p, (int)o); break;
                  case OPCDataTypes.VT_UI4:	Marshal.WriteInt32(p, unchecked((int)(uint)o)); break;
                  case OPCDataTypes.VT_R4:	Marshal.Copy(new float[] { (float)o }, 0, p, 1); break;
                  case OPCDataTypes.VT_R8:	Marshal.Copy(new double[] { Convert.ToDouble(o) }, 0, p, 1); break;
                  case OPCDataTypes.VT_DATE:	Marshal.Copy(new double[] { DateTimeToDouble((DateTime)o) }, 0, p, 1); break;
                  }
               }
            return true;
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "ObjectToNative", e.Message);
            if(pArrVal != IntPtr.Zero) Marshal.FreeCoTaskMem(pArrVal);
            pArrVal = IntPtr.Zero;
            return false;
            }
         }

      /// <summary>
      /// Builds the managed value of a value in native form as ReadItem hands it out, and releases the
      /// string or array block of the native value. Returns false for a type without managed form.
      /// </summary>
      internal static bool NativeToObject(out object value, int nVt, int nIntVal, double dDblVal, IntPtr pStrVal, IntPtr pArrVal, int nCount)
         {
         value = null;
         OPCDataTypes vt = (OPCDataTypes)nVt;
         try
            {
            if((vt & OPCDataTypes.VT_ARRAY) == 0)
               {
               switch(vt)
                  {
                  case OPCDataTypes.VT_BOOL:	value = (nIntVal != 0); break;
                  case OPCDataTypes.VT_I1:	value = unchecked((sbyte)nIntVal); break;
                  case OPCDataTypes.VT_UI1:	value = unchecked((byte)nIntVal); break;
                  case OPCDataTypes.VT_I2:	value = unchecked((short)nIntVal); break;
                  case OPCDataTypes.VT_UI2:	value = unchecked((ushort)nIntVal); break;
                  case OPCDataTypes.VT_I4:
                  case OPCDataTypes.VT_INT:	value = nIntVal; break;
                  case OPCDataTypes.VT_UI4:
                  case OPCDataTypes.VT_UINT:	value = unchecked((uint)nIntVal); break;
                  case OPCDataTypes.VT_R4:	value = (float)dDblVal; break;
                  case OPCDataTypes.VT_R8:	value = dDblVal; break;
                  case OPCDataTypes.VT_DATE:	value = CheckedDoubleToDateTime(dDblVal); break;
                  case OPCDataTypes.VT_BSTR:	value = (pStrVal == IntPtr.Zero ? "" : Marshal.PtrToStringUni(pStrVal)); break;
                  default:							return false;
                  }
               return true;
               }

            OPCDataTypes elem = vt & ~OPCDataTypes.VT_ARRAY;
            if(pArrVal == IntPtr.Zero) nCount = 0;
            if(elem == OPCDataTypes.VT_BSTR)
               {
               string[] astr = new string[nCount];
               IntPtr p = pArrVal;
               for(int i = 0; i < nCount; i++)
                  {
                  astr[i] = Marshal.PtrToStringUni(p);
                  p = new IntPtr(p.ToInt64() + (astr[i].Length + 1) * 2);
                  }
               value = astr;
               return true;
               }

            int nSize = NativeElementSize(elem);
            if(nSize == 0) return false;
            Array arr;
            switch(elem)
               {
               case OPCDataTypes.VT_BOOL:	arr = new bool[nCount]; break;
               case OPCDataTypes.VT_I1:	arr = new sbyte[nCount]; break;
               case OPCDataTypes.VT_UI1:	arr = new byte[nCount]; break;
               case OPCDataTypes.VT_I2:	arr = new short[nCount]; break;
               case OPCDataTypes.VT_UI2:	arr = new ushort[nCount]; break;
               case OPCDataTypes.VT_I4:
               case OPCDataTypes.VT_INT:	arr = new int[nCount]; break;
               case OPCDataTypes.VT_UI4:
               case OPCDataTypes.VT_UINT:	arr = new uint[nCount]; break;
               case OPCDataTypes.VT_R4:	arr = new float[nCount]; break;
               case OPCDataTypes.VT_R8:	arr = new double[nCount]; break;
               default:							arr = new DateTime[nCount]; break;
               }
            for(int i = 0; i < nCount; i++)
               {
               IntPtr p = new IntPtr(pArrVal.ToInt64() + i * nSize);
               switch(elem)
                  {
                  case OPCDataTypes.VT_BOOL:	arr.SetValue(Marshal.ReadInt16(p) != 0, i); break;
                  case OPCDataTypes.VT_I1:	arr.SetValue(unchecked((sbyte)Marshal.ReadByte(p)), i); break;
                  case OPCDataTypes.VT_UI1:	arr.SetValue(Marshal.ReadByte(p), i); break;
                  case OPCDataTypes.VT_I2:	arr.SetValue(Marshal.ReadInt16(p), i); break;
                  case OPCDataTypes.VT_UI2:	arr.SetValue(unchecked((ushort)Marshal.ReadInt16(p)), i); break;
                  case OPCDataTypes.VT_I4:
                  case OPCDataTypes.VT_INT:	arr.SetValue(Marshal.ReadInt32(p), i); break;
                  case OPCDataTypes.VT_UI4:
                  case OPCDataTypes.VT_UINT:	arr.SetValue(unchecked((uint)Marshal.ReadInt32(p)), i); break;
                  case OPCDataTypes.VT_R4:	arr.SetValue(BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(p)), 0), i); break;
                  case OPCDataTypes.VT_R8:	arr.SetValue(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p)), i); break;
                  case OPCDataTypes.VT_DATE:	arr.SetValue(CheckedDoubleToDateTime(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p))), i); break;
                  }
               }
            value = arr;
            return true;
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "OPCClient.Exception", e, "NativeToObject", e.Message);
            value = null;
            return false;
            }
         finally
            {
            ChkFreeNativeArray(pStrVal);
            ChkFreeNativeArray(pArrVal);
            }
         }
      #endregion conversions
      }
   }
