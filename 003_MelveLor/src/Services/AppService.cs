/*
 * Static script-facing calls that read and write items, single bits and active-form counts through
 * the object returned by AppServiceSingleton.GetService. On the application thread each call goes
 * straight to that object. From any other thread, reads run while holding a lock on it. Writes are
 * posted to the message window with AsyncOperationPost, and the caller blocks on a shared
 * AutoResetEvent for up to 10 seconds. Array overloads apply the single-item logic to each entry
 * in order. In design mode, writes report success without touching any item.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

using MelveLor.DataAccess;
using MelveLor.Diagnostics;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Project;
using MelveLor.Internals.UserManagement;
using MelveLor.Internals.Services;
using static MelveLor.Tools;

namespace MelveLor.Services
{
	/// <summary>
	/// Some functions of the AppService can be used from scripts
	/// </summary>
	public class AppService
	{
		internal AppService()
		{
		}

		public static object VWGet(string VWItem)
		{
			return VWGet(VWItem, false);
		}

		public static object VWGet(string VWItem, bool avoidCache)
		{
			AppServiceSingleton app = AppServiceSingleton.GetService();
            // Off the application thread, the lock serializes concurrent script reads against the
            // singleton; on the application thread the lock is skipped.
            if (!DAC.SysConti.MsgWindow.IsApplicationThread)
            {
                lock ( app )
                {
                    return app.GetItemValue(VWItem, avoidCache);
                }
            }
            else
                return app.GetItemValue(VWItem, avoidCache);
		}

		public static object VWGet(string VWItem, out OPCQuality quality)
		{
			return VWGet(VWItem, false, out quality);
		}
				
		public static object VWGet(string VWItem, bool avoidCache, out OPCQuality quality)
		{
			AppServiceSingleton app = AppServiceSingleton.GetService();
			DataAccessManager dac = DAC.SysConti;
			ItemAssignment ia = null;
			object value = null;

			// Quality starts as Bad and stays Bad, with a null value, when GetMuxItem finds no
			// item.
			quality = new OPCQuality(OPCQuality.QualityType.Bad);

			if (!DAC.SysConti.MsgWindow.IsApplicationThread)
			{
				lock (app)
				{
					// GetMuxItem resolves the name and returns the ItemAssignment, which
					// GetItemValue needs together with the item.
					DataItem item = dac.GetMuxItem(VWItem, out ia);
					if (item != null)
					{
						value = app.GetItemValue(item, ia, avoidCache);
						quality = item.Quality;
					}
				}
            }
            else
            {
				DataItem item = dac.GetMuxItem(VWItem, out ia);
				if (item != null)
				{
					value = app.GetItemValue(item, ia, avoidCache);
					quality = item.Quality;
				}
			}
			return value;
		}

		// this array gives back the current values of the given VW Items

		public static object[] VWGet(string[] VWItems)
		{
			OPCQuality[] qual;

			return VWGet(VWItems, false, out qual);
		}

		public static object[] VWGet(string[] VWItems, bool avoidCache)
		{
			OPCQuality[] quals;

			return VWGet(VWItems, avoidCache, out quals);
		}

		public static object[] VWGet(string[] VWItems, out OPCQuality[] qualities)
		{
			return VWGet(VWItems, false, out qualities);
		}

		public static object[] VWGet(string[] VWItems, bool avoidCache, out OPCQuality[] qualities)
		{
			List<object> arrayData = new List<object>();
			List<OPCQuality> arrayQuality = new List<OPCQuality>();
			AppServiceSingleton app = AppServiceSingleton.GetService();

			qualities = null;

			if (!DAC.SysConti.MsgWindow.IsApplicationThread)
			{
				lock (app)
				{
                    // The lock is held for the whole batch, so the values are collected without
                    // other locked readers in between.
                    CollectItemValues(app, VWItems, avoidCache, arrayData, arrayQuality);
                }
            }
            else
            {
                CollectItemValues(app, VWItems, avoidCache, arrayData, arrayQuality);
			}
			// Both arrays have exactly one entry per requested name, in input order.
			qualities = arrayQuality.ToArray();

			return arrayData.ToArray();
		}

        private static void CollectItemValues(AppServiceSingleton app, string[] VWItems, bool avoidCache,
                                               List<object> arrayData, List<OPCQuality> arrayQuality)
        {
            DataAccessManager dac = DAC.SysConti;
            ItemAssignment ia = null;

            foreach ( string VWItem in VWItems )
            {
                DataItem item = dac.GetMuxItem(VWItem, out ia);
                if (item != null)
                {
                    arrayData.Add(app.GetItemValue(item, ia, avoidCache));
                    arrayQuality.Add(item.Quality);
                }
                else
                {
                    // A null value with Bad quality keeps the result index aligned with the input
                    // index when a name does not resolve.
                    arrayData.Add(null);
                    arrayQuality.Add(new OPCQuality(OPCQuality.QualityType.Bad));
                }
            }
        }

		// This method writes an array of values back to the application. This is necessary if we have to change more than one value
		// in the same damn time

		public static bool VWSet(string[] VWItems, object[] newValues, out OPCQuality[] qualities)
		{
			bool bSuccess = true;
			// newValues must hold at least VWItems.Length entries, because it is indexed by the
			// same counter.
			qualities = new OPCQuality[VWItems.Length];

			for (int i = 0; i < VWItems.Length; i++)
				bSuccess &= VWSet(VWItems[i], newValues[i], out qualities[i]);

			return bSuccess;
		}

		public static bool VWSet(string[] VWItems, object[] newValues)
		{
			bool bSuccess = true;

			for (int i = 0; i < VWItems.Length; i++)
				bSuccess &= VWSet(VWItems[i], newValues[i]);

			return bSuccess;
		}

		public static bool VWSet(string VWItem, object newValue)
		{
			OPCQuality quality;
			return VWSet(VWItem, newValue, out quality);
		}
		// This method writes back the inputted Value of the given VW Item
		public static bool VWSet(string VWItem, object newValue, out OPCQuality quality)
		{
		    if (ProjectInfo.IsInDesignMode)
            {
		        // In design mode no item is written; the call reports Good/Nonspecific quality and
		        // success.
		        quality = new OPCQuality(OPCQuality.QualityType.Good | OPCQuality.QualityType.Nonspecific);
		        return true;
		    }

			AppServiceSingleton app = AppServiceSingleton.GetService();

			if (!DAC.SysConti.MsgWindow.IsApplicationThread)
			{
				// It is not the application thread, we therefore need to synchronize so that no thread
				// collision occurs:	

				AutoResetEvent resetEvent = m_autoResetEvent;
				SendOrPostCallback del;
				bool bSuccess = false;
				// The lock lets only one caller at a time use the shared m_autoResetEvent, so a
				// Set from one write cannot release another caller's wait.
				lock ( app )
				{
					// Re-Arm the auto reset event and ....
					resetEvent.Reset();

					OPCQuality myQuality = new OPCQuality(OPCQuality.QualityType.Bad);
					del = delegate(object state) 
					      { 
					          // This runs on the application thread; bSuccess and myQuality are
					          // captured variables, which the waiting caller reads afterwards.
					          bSuccess = app.SetItemValue(VWItem, newValue, ChangeSources.Application, out myQuality);
					          // Now we're going to kick the auto-Reset
					          resetEvent.Set();
					      };
					// Schedule the parallel work item, that's all ....
					DAC.SysConti.MsgWindow.AsyncOperationPost(del);
					// Now wait for the event to trigger or the 10second timeout to exceed
					if (!resetEvent.WaitOne(10000, false))
					{
						// We gave the parallel thread no chance to call us back within 10 seconds. This
						// is an absolute timeout, there is a fatality .....
						bSuccess = false;
						// After a timeout the result is false, and quality is whatever myQuality
						// holds at that moment, initially Bad.
						EventLog.Log(MelveLor.EventSource.System, MelveLor.EventCategory.Fatal, "Timeout in async VWSet for Item: " + VWItem);
					}
					quality = myQuality;
				}
				return bSuccess;
			}
            else
            {
                return app.SetItemValue(VWItem, newValue, ChangeSources.Application, out quality);
            }
		}

		/// <summary>
		/// VWSet and VWSetBit share this event, and both take the lock on the singleton before
		/// resetting and waiting on it.
		/// </summary>
		static AutoResetEvent m_autoResetEvent = new AutoResetEvent(false);

		public static int AddActiveForm(string formName)
		{
			AppServiceSingleton app = AppServiceSingleton.GetService();

			// Forwards to the singleton without the thread checks or locking used by the value
			// calls.
			return app.AddActiveForm(formName);
		}

		public static int ReleaseActiveForm(string formName)
		{
			AppServiceSingleton app = AppServiceSingleton.GetService();

			return app.ReleaseActiveForm(formName);
		}

		// This method reads a specific BIT number from the integer value of a BIT number (= Address) of the PLC
		public static bool VWGetBit(string VWItem, int bitNumber)
		{
			return VWGetBit(VWItem, bitNumber, false);
		}

		public static bool VWGetBit(string VWItem, int bitNumber, bool avoidCache)
		{
			// A null or empty name returns false without reading.
			if (VWItem == null || VWItem.Length == 0)
				return false;

			try
			{
				// The value is read as in VWGet and converted to a long. Any conversion or read
				// exception yields false. Example: value 5, bitNumber 2 gives 5 & 4 = 4, so the
				// result is true.
				long itemValue = Convert.ToInt64(VWGet(VWItem, avoidCache));
				return (itemValue & (1 << bitNumber)) != 0;
			}
		    catch (Exception)
			{
				return false;
			}
		}

		public static bool VWSetBit(string VWItem, int bitNumber, int bitValue)
		{
			// Any nonzero int counts as setting the bit; 0 clears it.
			return VWSetBit(VWItem, bitNumber, (bitValue != 0), false);
		}

		public static bool VWSetBit(string VWItem, int bitNumber, bool bitValue)
		{
			return VWSetBit(VWItem, bitNumber, bitValue, false);
		}

		public static bool VWSetBit(string VWItem, int bitNumber, int bitValue, bool avoidCache)
		{
			return VWSetBit(VWItem, bitNumber, (bitValue != 0), avoidCache);
		}

		public static bool VWSetBit(string VWItem, int bitNumber, bool bitValue, bool avoidCache)
		{
		    if (ProjectInfo.IsInDesignMode)
		        return true;

			AppServiceSingleton app = AppServiceSingleton.GetService();

			// Synchronize the operation:

			if (!DAC.SysConti.MsgWindow.IsApplicationThread)
			{
				AutoResetEvent resetEvent = m_autoResetEvent;
				SendOrPostCallback del = null;
				bool bSuccess = false;
				lock ( app )
				{
					resetEvent.Reset();

					if (del == null)
						del = delegate(object state)
							  {
								  // SetBitValue does the read-modify-write of the bit on the
								  // application thread, and the event is signalled once it
								  // returns.
								  bSuccess = app.SetBitValue(VWItem, bitNumber, bitValue, avoidCache, ChangeSources.Application);
								  // Now kick it
								  resetEvent.Set();
							  };
					DAC.SysConti.MsgWindow.AsyncOperationPost(del);
					// and wait ...
					if (!resetEvent.WaitOne(10000, false))
					{
						bSuccess = false;
						// On timeout the result is false and a Fatal entry is logged, the same as
						// in VWSet.
						EventLog.Log(MelveLor.EventSource.System, MelveLor.EventCategory.Fatal, "Timeout in async VWSetBit for Item: " + VWItem);
					}
				}
				return bSuccess;
			}
            else
            {
                return app.SetBitValue(VWItem, bitNumber, bitValue, avoidCache, ChangeSources.Application);
            }
		}
	}
}
