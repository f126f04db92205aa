/*
 * Gathers small support types from several namespaces: a helper that turns integer-like values
 * into uint, a lazily created service object that reads and writes data items, recipe job and
 * event-argument types, and public event-argument types for asynchronous logbook requests and file
 * operations. Each service read or write looks the item up by name through
 * DAC.SysConti.GetMuxItem, which also returns an optional item assignment, and then reads or
 * writes through that item. Three service members throw NotSupportedException. The event-argument
 * types only expose values set in their constructors, while RecipeJob also has settable fields and
 * two events raised by its Fire methods.
 */
using System;
using System.ComponentModel;		//for LVColumnSorter
using System.Windows.Forms;			//for WinControl (and others)
using System.IO;							//for File access

using MelveLor.Internals.DataAccess;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.LanguageSwitching;
using MelveLor.Internals.UserManagement;
using MelveLor.UserManagement;
using MelveLor.Internals.Services;
using MelveLor.Internals.Recipe;

namespace MelveLor
{
	internal class SafeTypeConversion
    {
        /// <summary>
        /// Reinterprets the bits of an integer-like value as uint rather than checking its range.
        /// It returns false for null, unsupported types and strings that parse as neither Int32 nor
        /// UInt32. A string is tried as Int32 first and its bits reused, and only then as UInt32.
        /// For example, "-1" becomes 4294967295, while "4000000000" fails as Int32 and succeeds as
        /// UInt32. Int64, UInt64, floating-point and decimal values fall to the default branch and
        /// give false.
        /// </summary>
        internal static bool ConvertFromAllIntToUInt32(object objValue, out uint uVal)
        {
            bool bRet;
            uVal = 0;
            // The four-byte buffer starts zeroed, so narrower types copied into its start leave
            // the upper bytes zero, as read on a little-endian machine.
            byte[] binVal = new byte[4];
            TypeCode tc;
            int nValue;

            if (objValue == null) return false;

            tc = Type.GetTypeCode(objValue.GetType());
            if (tc == TypeCode.String)
            {
                bool bIsConvertable = true;
                try
                {
                    nValue = Int32.Parse((string)objValue);
                    tc = TypeCode.Int32;
                    // The parsed Int32 replaces the string and is handled by the Int32 case below.
                    objValue = nValue;
                }
                catch
                {
                    bIsConvertable = false;
                }
                if (!bIsConvertable) //not were wee expected it ... so try simple uint
                {
                    try
                    {
                        uVal = UInt32.Parse((string)objValue);
                        bRet = true;
                    }
                    catch
                    {
                        bRet = false;
                    }
                    return bRet;
                }
            }
                        
            // Any exception from a cast or a conversion inside the switch turns into a false
            // result.
            try
            {
                int nMyValue = 0;
                bool bNoError = false;
                switch (tc)
                {
                    case TypeCode.Boolean:
                        // Boolean maps to 1 or 0; Byte and UInt32 are assigned directly without
                        // going through the buffer.
                        uVal = (uint)(((bool)objValue) ? 1 : 0);
                        return true;
                    case TypeCode.Byte:
                        uVal = (byte)objValue;
                        return true;
                    case TypeCode.UInt16:
                        // UInt16 and Char are never negative, so widening to int keeps the value:
                        // for example, 'A' becomes 65.
                        nMyValue = (int)((ushort)objValue);
                        BitConverter.GetBytes(nMyValue).CopyTo(binVal, 0);
                        bNoError = true;
                        break;
                    case TypeCode.Char:
                        nMyValue = (int)((char)objValue);
                        BitConverter.GetBytes(nMyValue).CopyTo(binVal, 0);
                        bNoError = true;
                        break;
                    case TypeCode.SByte:
                        // SByte is widened to short, not int, so a negative value fills only two
                        // bytes. On a little-endian machine -1 becomes 65535, not 4294967295.
                        byte[] ssVal = BitConverter.GetBytes((short)(sbyte)objValue);
                        ssVal.CopyTo(binVal, 0);
                        bNoError = true;
                        break;
                    case TypeCode.Int32:
                        // Int32 fills all four bytes, so -2 becomes 4294967294.
                        byte[] siVal = BitConverter.GetBytes((int)objValue);
                        siVal.CopyTo(binVal, 0);
                        bNoError = true;
                        break;
                    case TypeCode.Int16:
                        // Int16 fills two bytes, so on a little-endian machine -1 becomes 65535.
                        byte[] sVal = BitConverter.GetBytes((short)objValue);
                        sVal.CopyTo(binVal, 0);
                        bNoError = true;
                        break;
                    case TypeCode.UInt32:
                        uVal = (uint)objValue;
                        return true;
                    default:
                        bRet = false;
                        break;
                };
                // In the default branch bNoError is still false, so the result is false and uVal
                // stays 0.
                if (bNoError) uVal = BitConverter.ToUInt32(binVal, 0);
                bRet = bNoError;
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
    }
}

namespace MelveLor.Internals.Services
{
    /// <summary>
    /// The constructor is internal, so code other than GetService can still create instances.
    /// GetService creates one on its first call and returns that instance afterwards.
    /// </summary>
    internal class AppServiceSingleton
    {
        private static AppServiceSingleton m_app=null;
        internal AppServiceSingleton()
        {
        }

        internal static AppServiceSingleton GetService()
        {
            if (m_app == null) m_app = new AppServiceSingleton();
                return m_app;
        }

        /// <summary>
        /// Looks up the item and its assignment by name, then hands both to the overload below,
        /// which returns null when the lookup gives no item.
        /// </summary>
        internal object GetItemValue(string strItem, bool bAvoidCache)
        {
            DataAccessManager myStatic = DAC.SysConti;
            ItemAssignment myItemAssignment;
            DataItem myItem = myStatic.GetMuxItem(strItem, out myItemAssignment);
            
            return GetItemValue(myItem, myItemAssignment, bAvoidCache);
        }
        internal object GetItemValue(DataItem item, ItemAssignment assignement, bool bAvoidCache)
        {
            if (item == null) return null;
            try
            {
                // The device value is refreshed first only when the item is not internal, its
                // access is not Write, and either the caller asks to bypass the cache or the item
                // needs no active group. A failed refresh returns null.
                if ((item.WorksInternal == false) &&
                    (item.Access != OPCAccessRight.Write) &&
                    (bAvoidCache || (!item.NeedsActiveGroup()))
                    )
                {
                    if (!item.UpdateDeviceItemValue(assignement)) return null;
                }
                // With an assignment, the item's value is mapped through it; without one, the
                // structure value is returned. Any exception also yields null.
                if (assignement != null) return assignement.GetValue(item.Value);
                return item.StructureValue;
            }
            catch { return null; }
        }


		internal bool SetItemValue(	string strItem,
									object newValue,
									MelveLor.DataAccess.ChangeSources source)
		{
			MelveLor.DataAccess.OPCQuality myValue;
			// Convenience overload that drops the quality.
			return SetItemValue(strItem, newValue, source, out myValue);
		}

		internal bool SetItemValue(	string strItem,
									object newValue,
									MelveLor.DataAccess.ChangeSources source,
									out MelveLor.DataAccess.OPCQuality quality)
        {
            DataAccessManager myStatic = DAC.SysConti;
			// The quality stays OPCQuality(0) when no item is found. After a write attempt it is
			// the item's quality, whether or not the write succeeded.
			quality = new MelveLor.DataAccess.OPCQuality(0);

            ItemAssignment myAssignment;
            DataItem myItem = myStatic.GetMuxItem(strItem, out myAssignment);
            if (myItem == null) return false;
			bool test = myItem.WriteItemValue(null, newValue, myAssignment, source, ItemSource.Application);
			quality = myItem.Quality;
            return test;
        }
		
        internal bool SetBitValue(string strItem, int nBit, bool bValue, bool bAvoidCache, MelveLor.DataAccess.ChangeSources source)
        {
            DataAccessManager myStatic = DAC.SysConti;
            ItemAssignment myAssignment;

            DataItem myItem = myStatic.GetMuxItem(strItem, out myAssignment);
            // Reading first goes through GetItemValue, which may refresh the item from the device
            // when bAvoidCache is set. A missing assignment is then replaced by a new one for the
            // item name, so the bit number can be set before the write.
            object value = GetItemValue(myItem, myAssignment, bAvoidCache);
            if (myAssignment == null) myAssignment = new ItemAssignment(strItem);
            myAssignment.BitNo = nBit;
            // The null-item check comes only after the read and the assignment setup; an unknown
            // item returns false here.
            if (myItem == null) return false;
			return myItem.WriteItemValue(null, bValue, myAssignment, source, ItemSource.Application);
        }

        /// <summary>
        /// AddActiveForm, ReleaseActiveForm and SetItemAddress always throw NotSupportedException.
        /// </summary>
        internal int AddActiveForm(string strName)
        {
            throw new NotSupportedException("AddActiveForm not available");
        }
        internal int ReleaseActiveForm(string strName)
        {
            throw new NotSupportedException("RemoveActiveForm not available");
        }

        internal string GetItemAddress(string strItem)
        {
            DataAccessManager myStatic = DAC.SysConti;
            DataItem myItem = myStatic.GetMuxItem(strItem);
 
            // Returns the item's ItemID, or an empty string when the lookup gives null.
            if (myItem != null) return myItem.ItemID;
            else return "";
        }
        internal void SetItemAddress(string strItem, string strAddress)
        {
            throw new NotSupportedException("SetItemAddress not available");
        }
    }
}

namespace MelveLor.Internals.Recipe
{
    /// <summary>
    /// Carries the recipe event and an integer error code to get and set completion handlers.
    /// </summary>
    internal class InternalRecipeGetSetDoneEventArgs : EventArgs
    {
        private RecipeEvent m_Event;
        private int m_nError;

        internal InternalRecipeGetSetDoneEventArgs(RecipeEvent Event, int nError)
        {
            m_Event = Event;
            m_nError = nError;
        }

        internal RecipeEvent Event
        {
            get{ return m_Event;}
        }
        internal int Error
        {
            get { return m_nError; }
        }
    }
    /// <summary>
    /// Adds the location and file name for load and save completion, on top of the event and error
    /// code.
    /// </summary>
    internal class InternalRecipeLoadSaveDoneEventArgs : InternalRecipeGetSetDoneEventArgs
    {
        private string m_strLocation;
        private string m_strFile;

        internal InternalRecipeLoadSaveDoneEventArgs(RecipeEvent Event,
            string strLocation, string strFile, int nError)
            : base(Event, nError)
        {
            m_strLocation = strLocation;
            m_strFile = strFile;
        }
        internal string Location
        {
            get { return m_strLocation; }
        }
        internal string File
        {
            get { return m_strFile; }
        }
    }

    /// <summary>
    /// Describes one recipe job. The short constructor sets only the type, leaving the strings null
    /// and the flags false. The long one fills the file details and sets itemsFromCache to false.
    /// </summary>
    internal class RecipeJob
    {
        internal JobType Type;
        internal bool bNormalized;
        internal string strFile;
        internal string strDescription;
        internal string strPath;
        internal bool itemsFromCache;
        
        internal RecipeJob(JobType job)
        {
            Type = job;
        }
        internal RecipeJob(JobType job, string file, string description, 
            string path, bool normalized)
        {
            Type = job;
            strFile = file;
            strDescription = description;
            strPath = path;
            bNormalized = normalized;
            itemsFromCache = false;
        }

        internal event InternalRecipeGetSetDoneEventHandler RecipeGetSetDoneChain;
        internal event InternalRecipeLoadSaveDoneEventHandler RecipeLoadSaveDoneChain;
        
        /// <summary>
        /// Raises the event only when it has subscribers. Unlike TrendJob.FireJobResult, exceptions
        /// from handlers reach the caller.
        /// </summary>
        internal void FireLoadSaveDone(object sender, InternalRecipeLoadSaveDoneEventArgs args)
        {
            if (RecipeLoadSaveDoneChain != null) RecipeLoadSaveDoneChain(sender, args);
        }
        internal void FireGetSetDone(object sender, InternalRecipeGetSetDoneEventArgs args)
        {
            if (RecipeGetSetDoneChain != null) RecipeGetSetDoneChain(sender, args);
        }
    }
}

namespace MelveLor.Logbook
{
    /// <summary>
    /// Template event arguments passed to IMelveLorForm.OnRequestSuccess function.
    /// </summary>
    public class AsyncRequestSuccessArgs : EventArgs
    {
        private bool m_bSuccess;
        private bool m_bStoppedByTimeLimit;
        private bool m_bStoppedByEntryLimit;
        private bool m_bStoppedByUser;


        /// <summary>
        /// The parameter order is not the field order: bEntries sets the entry-limit flag and bTime
        /// sets the time-limit flag.
        /// </summary>
        internal AsyncRequestSuccessArgs(bool bSuccess, bool bEntries, bool bTime, bool bUser)
        {
            m_bSuccess = bSuccess;
            m_bStoppedByTimeLimit = bTime;
            m_bStoppedByEntryLimit = bEntries;
            m_bStoppedByUser = bUser;
        }

        /// <summary>
        /// Gets a value indicating whether the request was performed successfully.
        /// </summary>
        /// <value><c>true</c> if successful; otherwise, <c>false</c>.</value>
        public bool Success
        {
            get
            {
                return m_bSuccess;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the operation was stopped by the setting of a time limit.
        /// </summary>
        /// <value>
        /// <c>true</c> if the operation was stopped because one time limit was reached; otherwise, <c>false</c>.
        /// </value>
        public bool StoppedByTimeLimit
        {
            get
            {
                return m_bStoppedByTimeLimit;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the operation was stopped by the setting of an entry limit.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the operation was stopped because the entry limit was reached; otherwise, <c>false</c>.
        /// </value>
        public bool StoppedByEntryLimit
        {
            get
            {
                return m_bStoppedByEntryLimit;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the operation was stopped by the user.
        /// </summary>
        /// <value><c>true</c> if the operation was stopped by the user; otherwise, <c>false</c>.</value>
        public bool StoppedByUser
        {
            get
            {
                return m_bStoppedByUser;
            }
        }
    }


    /// <summary>
    /// Template event arguments passed to IMelveLorForm.OnRequestProgress function.
    /// </summary>
    public class AsyncRequestProgressArgs : EventArgs
    {
        private int m_nFiles;
        private long m_lEntries;
        private string m_strCurrentFile;

        /// <summary>
        /// Entries come before files in the parameter list, the reverse of the field order.
        /// </summary>
        internal AsyncRequestProgressArgs(long entries, int files, string currentFile)
        {
            m_nFiles = files;
            m_lEntries = entries;
            m_strCurrentFile = currentFile;
        }

        /// <summary>
        /// Gets the count of files that were already read.
        /// </summary>
        /// <value>The count of files that were already read.</value>
        public int Files
        {
            get
            {
                return m_nFiles;
            }
        }

        /// <summary>
        /// Gets the quantity of entries that were already read.
        /// </summary>
        /// <value>The quantity of entries that were already read.</value>
        public long Entries
        {
            get
            {
                return m_lEntries;
            }
        }

        /// <summary>
        /// Gets the name of the current file which is just read.
        /// </summary>
        /// <value>The name of the current file which is just read.</value>
        public string CurrentFile
        {
            get
            {
                return m_strCurrentFile;
            }
        }
    }

    /// <summary>
    /// Template event arguments passed to IMelveLorForm.OnRequestSuccess function.
    /// </summary>
    public class AsyncFileOperationSuccessArgs : EventArgs
    {
        private FileOperationResults m_result;
        private FileOperationTypes m_opType;
        private string m_file;

        /// <summary>
        /// strInfo is stored and later returned by Info.
        /// </summary>
        internal AsyncFileOperationSuccessArgs(FileOperationResults result, FileOperationTypes opType, string strInfo)
        {
            m_result = result;
            m_file = strInfo;
            m_opType = opType;
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public FileOperationResults Result
        {
            get { return m_result; }
        }

        /// <summary>
        /// Gets the type of the file operation.
        /// </summary>
        /// <value>The type of the file operation.</value>
        public FileOperationTypes FileOperationType
        {
            get { return m_opType; }
        }

        /// <summary>
        /// Gets information..
        /// </summary>
        /// <value>The info.</value>
        public string Info
        {
            get { return m_file; }
        }
    }
}
