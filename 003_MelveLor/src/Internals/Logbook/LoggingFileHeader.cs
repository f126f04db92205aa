using System;
using System.IO;
using MelveLor.Internals;
using MelveLor.Internals.PInvokeOPCClient;

namespace MelveLor.Internals.Logbook
{
	#region public data Types
	/// <summary>
	/// Data Type for managing the basic file header informations.
	/// </summary>
	///	<remarks>
	///	Header is placed at the begin of each logging file and 
	///	organized by the following layout.
	///	<para>An error in the header can be overcome by reading schema again.</para>
	///	<para>Integers are placed in IntelFormat.</para>
	///	<table><tr><td>4<td>Integer<td>Data Position
	///	<tr><td>   <td>Integer<td>Version
	///	<tr><td>   <td>Integer<td>Compatible Version
	///	<tr><td>   <td>Integer<td>Extended Version
	///	<tr><td>8<td>Double<td>Maximum Time
	///	<tr><td>8<td>Double<td>Minimum Time
	///	<tr><td>4<td>Integer<td>Entry Count
	///	</table>
	/// <para>
	/// The intention of <see cref="DataPosition"/> is to skip a possibly new introduced
	/// header behind the DataPos.
	///	</para>
	/// </remarks>
	internal class LoggingFileHeader
	{
		#region Constants
		internal const int Version = 1;
		/// <summary>
		/// The times start at byte offset 16, after the four Int32 fields.
		/// </summary>
		internal const int BytesToTimes = 16;
		#endregion

		#region Members
		private DateTime m_dtMinTime;
		private DateTime m_dtMaxTime;
		private int m_nEntryCount;
		private int m_nDataPosition;
		#endregion

		#region Constructor
		internal LoggingFileHeader()
		{
			// 36 is the header size: four Int32 (16), two doubles (16) and the entry count (4).
			m_nDataPosition = 36;
			m_nEntryCount = 0;
			m_dtMinTime = DateTime.MinValue;
			m_dtMaxTime = DateTime.MinValue;
		}
		#endregion

		#region public methods

		#region ClearValues
		internal void ClearValues()
		{
			m_nEntryCount = 0;
			m_dtMinTime = DateTime.MinValue;
			m_dtMaxTime = DateTime.MinValue;
		}
		#endregion

		#endregion

		#region public properties

		#region MinTime
		/// <summary>
		/// Minimum time stamp of all known attached records. 
		/// </summary>
		public DateTime MinTime
		{
			get { return m_dtMinTime; }
			set{m_dtMinTime = value;}

		}
		#endregion

		#region MaxTime
		/// <summary>
		/// Maximum time stamp of all known attached records. 
		/// </summary>
		public DateTime MaxTime
		{
			get { return m_dtMaxTime; }
			set{m_dtMaxTime = value;}
		}
		#endregion

		#region EntryCount
		/// <summary>
		/// Sets the adjusted entry count in header of all known attached records. 
		/// </summary>
		public int EntryCount
		{
			get { return m_nEntryCount; }
			set{m_nEntryCount = value;}
		}
		#endregion

		/// <summary>
		/// No of file if dataset is splitted in several files
		/// </summary>
		private int m_nContinuedNo=0;

		public int ContinuedNo 
		{
			get { return m_nContinuedNo; }
			set { m_nContinuedNo = value;}
		}
		#endregion

		#region public members

		#region DataPosition 
		/// <summary>
		/// Read access to the data position in this artefact
		/// </summary>
		internal int DataPosition
		{
			get { return m_nDataPosition; }
		}
		#endregion
	
		#region WriteHeader
		/// <summary>
		/// Writes all header informations to the given writer 
		/// and stores the resulting data position at the begin of the file.
		/// <para>Returns <b>true</b> if the header could be written.
		///	For integer values <c>BitConverter</c> methods are applied
		///	<see cref="BitConverter"/>
		///	</para>
		///	<seealso cref="ReadHeader"/>
		/// </summary>
		internal bool WriteHeader(BinaryWriter w)
		{
			try
			{
				// header placed at begin of file and contains
				// Int32		datapos  
				// Int32		version
				// Int32		version compatible
				// Int32		version extended
				// Double		maxtime
				// Double		mintime
				// Int32		EntryCount 

				w.Write(42); // datapos
				// The version written here must be 1, because ReadBasicHeader rejects any other
				// value.
				w.Write(1);// version
				w.Write(42);// version comp	
				w.Write(42);//version ext
				// DateTime.MinValue is stored as 0, which the reader takes to mean the times are
				// not set.
				double dTmp = MaxTime==DateTime.MinValue ? 0 : 
                    OPCClient.DateTimeToDouble(MaxTime);
				w.Write(dTmp);
				dTmp = MinTime==DateTime.MinValue ? 0 :
                    OPCClient.DateTimeToDouble(MinTime);
				w.Write(dTmp);
				w.Write(EntryCount); 

				// The real header end is written back into offset 0, so the data position always
				// matches what was written: 36 when the stream starts at 0.
				long nPos = w.BaseStream.Position;
				w.Seek(0,SeekOrigin.Begin);
				m_nDataPosition = Convert.ToInt32(nPos);
				w.Write(m_nDataPosition);
				// The writer is left at the end of the stream, ready for appending records.
				w.Seek(0,SeekOrigin.End);
				return true;
			}
			catch(Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
					exc, "LoggingFileHeader.WriteHeader", exc.Message);
				return false;
        }
		}
		#endregion

		#region InvalidateHeader
        /// <summary>
		/// Invalidates header for archiving. This method resets all header information 
		/// so that file could be recalculated afterwards during retrieving the date from 
		/// file. The file time of the last change will not be overwritten. This method 
		/// could possibly take inefficient time because it has to read the complete 
		/// storage into memory for checking the header information.
        /// </summary>
        internal static bool InvalidateHeader(BinaryWriter w)
        {
            try
            {
                // Zeroing the times makes ReadBasicHeader reject the header, so the values are
                // recalculated from the records.
                w.Seek(BytesToTimes, SeekOrigin.Begin);
                double zero = 0.0;
                w.Write(zero);
                w.Write(zero);
                w.Write(0);	//EntryCount
                return true;
            }
            catch (Exception exc)
            {
                Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
                    exc, "LoggingFileHeader.InvalidateHeader", exc.Message);
                return false;
            }
        }
		#endregion
		#region ReadDataPosition
		/// <summary>
		/// read the data position of this level of header
		/// </summary>
		internal bool ReadDataPosition(BinaryReader r)
		{
			try
			{
				r.BaseStream.Seek(0,SeekOrigin.Begin);
				m_nDataPosition = r.ReadInt32();
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region GoToDataPosition
		/// <summary>
		/// Reads the data position from the binary stream
		/// and moves the stream to it.
		/// </summary>
		internal bool GoToDataPosition(BinaryReader r)
		{
			if ( !ReadDataPosition(r) )
				return false;
			try
			{
				// A position of 0 or less is treated as a broken header.
				if ( m_nDataPosition > 0 )
				{
					r.BaseStream.Seek(m_nDataPosition,SeekOrigin.Begin);
					return true;
				}
				else
					return false;
			}
			catch
			{
				return false;
			}
		}
		#endregion

        #region RetrieveBasicHeaderFromFile
		/// <summary>
		/// Reads a the header information from the given stream.
		/// </summary>
		/// <param name="strFile"></param>
		/// <param name="bSkipSavedHeader">If this parameter is true 
		/// the calulation has not to read the saved values of entry count,
		/// MinTime and MaxTime. </param>
        /// <param name="nNo">External file count</param>
		internal static LoggingFileHeader RetrieveBasicHeaderFromFile(
            string strFile, bool bSkipSavedHeader, int nNo)
		{
			try
			{
				LoggingFileHeader lfh = new LoggingFileHeader();
                lfh.ContinuedNo = nNo;
				if ( !File.Exists(strFile) )
					return null;
				// If an exception occurs before the Close calls, the stream stays open.
				FileStream fs = new FileStream(strFile, FileMode.Open);
				BinaryReader r = new BinaryReader(fs);
				if  ( !bSkipSavedHeader )
				{
					// read specific header informations
					if ( lfh.ReadBasicHeader(r) ) 
					{
						r.Close();
						fs.Close();
						return lfh;
					}
				}
				// else calulate values from records
				// find out the data position of the file header
				lfh.ReadDataPosition(r);
				// The position is read without checking it; if the read fails, the last value is
				// used.
				r.BaseStream.Seek(lfh.DataPosition, SeekOrigin.Begin);
				// read max and minimum times from the first and last index entries.
				double dMax = 0.0;
				double dMin = 0.0;
				int nTempCount = 0;
				// The record count comes from the file size. For example, 36 header bytes plus 480
				// bytes of records gives 480 / 48 = 10 entries, and any partial trailing record is
				// ignored.
				long nTempCount2 = r.BaseStream.Length - lfh.DataPosition;
				// an index entry has 48 bytes
				nTempCount2 /= 48;
				// as an integer 
				nTempCount = Convert.ToInt32(nTempCount2);
				if (  nTempCount > 0 )
				{
					byte[] tempBuffer = BinaryLoggingEntry.ReadIndexEntryBytes(r);
					dMin = BinaryLoggingEntry.GetTimeStamp(tempBuffer);
					// end of file, one index entry backwards.
					r.BaseStream.Seek(-48, SeekOrigin.End);
					tempBuffer = BinaryLoggingEntry.ReadIndexEntryBytes(r);
					dMax = BinaryLoggingEntry.GetTimeStamp(tempBuffer);
				}
				// check basic informations
				bool bDiff = ( lfh.EntryCount != nTempCount);
				// The counted values always replace the stored ones; the Diff flags do not change
				// the result.
				lfh.EntryCount = nTempCount;
				DateTime dtTemp = OPCClient.CheckedDoubleToDateTime(dMin);
				bool bMinDiff = ( lfh.MinTime != dtTemp );
				lfh.MinTime = dtTemp;
				dtTemp = OPCClient.CheckedDoubleToDateTime(dMax);
				bool bMaxDiff = ( lfh.MaxTime != dtTemp );
				lfh.MaxTime = dtTemp;
				r.Close();
				fs.Close();
				return lfh;
			}
			catch(Exception TheException)
			{
				Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
					TheException, "LoggingFileHeader.RetrieveBasicHeaderFromFile", 
                    TheException.Message);
				return null;
			}
		}
		#endregion

        #region AdjustHeaderandFile
		/// <summary>
		/// Reads full broken files and adjusts informations in 
		/// given LoggingFileHeader. 
		/// </summary>
		/// <param name="strFullName">the file to scan</param>
		internal bool AdjustHeaderandFile(string strFullName)
		{
			try
			{
				LoggingFileHeader lfh = RetrieveBasicHeaderFromFile(
                    strFullName, true, ContinuedNo);
				if ( lfh == null )
					return false;
				FileStream fscmp = new FileStream(strFullName, FileMode.Open);
				BinaryWriter cmpWriter = new BinaryWriter(fscmp);
				// Only the times and count at offset 16 are rewritten; the data position and
				// version fields stay as they are.
				cmpWriter.Seek(BytesToTimes, SeekOrigin.Begin);
				double temp = OPCClient.DateTimeToDouble(lfh.MaxTime);
				cmpWriter.Write(temp);
				temp = OPCClient.DateTimeToDouble(lfh.MinTime);
				cmpWriter.Write(temp);
				cmpWriter.Write(lfh.EntryCount);
				cmpWriter.Close();
				fscmp.Close();	
				MinTime = lfh.MinTime;
				MaxTime = lfh.MaxTime;
				EntryCount = lfh.EntryCount;
				return true;
			}
			catch(Exception TheException)
			{
				Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
					TheException, "LoggingFileHeader.UpdateBasicHeader", TheException.Message);
				return false;
			}
		}
        #endregion

        #region ReadCompareTimes
        /// <summary>
        /// Read modify times for
        /// file comparison.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="dblMin"></param>
        /// <param name="dblMax"></param>
        /// <returns></returns>
        internal static bool ReadCompareTimes(BinaryReader r, out double dblMin, out double dblMax)
        {
            dblMin = dblMax = 0.0;
            try
            {
                // At offset 16 the header stores the max time first and then the min time.
                r.BaseStream.Seek(BytesToTimes, SeekOrigin.Begin);
                dblMax = r.ReadDouble();
                dblMin = r.ReadDouble();
                return true;
            }
            catch(Exception TheException)
            {
                Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
                    TheException, "LoggingFileHeader.ReadCompareTimes", TheException.Message);
                return false;
            }
        }
        #endregion

        #region ReadBasicHeader
		/// <summary>
		/// Reads the count and the values of the header informations.
		/// </summary>
		private bool ReadBasicHeader(BinaryReader r)
		{
			try
			{
				// find out the data position of the file header
				m_nDataPosition = r.ReadInt32();
				int nVersion = r.ReadInt32();
				// The version is checked before anything else, so an unknown layout is never
				// interpreted.
				if ( 1 != nVersion )
					return false;
				// The two compatibility version fields are skipped.
				r.BaseStream.Seek(8, SeekOrigin.Current);
				// read max and minimum times from the header informations.
				double dMax = r.ReadDouble();
				// A zero time means the header is not set or was invalidated, so the caller must
				// recalculate.
				if ( dMax == 0)
					return false;
				else
					MaxTime = OPCClient.DoubleToDateTime(dMax);
				double dMin = r.ReadDouble();
				if ( dMin == 0)
					return false;
				else
					MinTime = OPCClient.DoubleToDateTime(dMin);
				EntryCount = r.ReadInt32();
				long nTempCount = r.BaseStream.Length - m_nDataPosition;
				// an index entry has 48 bytes
				nTempCount /= 48;
				// as an integer 
				int nTempCountInt = Convert.ToInt32(nTempCount);
				// check if the header information might be consistent 
				// with index informations
				if ( nTempCountInt != EntryCount )
					return false;
				return true;
			}
			catch ( Exception TheException )
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
					TheException, "LoggingFileHeader.ReadBasicHeader", TheException.Message);
				return false;
			}
		}
		#endregion

		#region ReadHeader

		/// <summary>
		/// Reads all header informations from the given reader.
		/// Header only is interesting if it returns with <b>true</b>.
		/// In this case all fields are filled with new information.
		/// Gives <b>false</b> back if either
		/// the header is not valid in its context (wrong version)
		/// or user has to redo the file (content defined in header).
		/// <seealso cref="GoToDataPosition"/>
		/// </summary>
		internal bool ReadHeader(BinaryReader r)
		{
			try
			{
				if ( !ReadBasicHeader(r) )
					return false;
				// The check expects the stream to stand exactly at the stored data position
				// after the basic header has been read.
				return ( m_nDataPosition == r.BaseStream.Position );
			}
			catch ( Exception TheException )
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException",
					TheException, "LoggingFileHeader.ReadHeader", TheException.Message);
				return false;
			}
		}
		#endregion

		#region Update Header data
		#region AdjustHeader for one entry
		/// <summary>
		/// Cares for adjusting the informations in the header.
		/// </summary>
		internal void AdjustHeader(BinaryLoggingEntry entry)
		{
			// The min time is only filled in when unset; the max time is also extended by newer
			// entries.
			if ( MinTime == DateTime.MinValue )
				MinTime = entry.TheEntry.TimeStamp;
			if ( MaxTime == DateTime.MinValue || entry.TheEntry.TimeStamp > MaxTime )
				MaxTime = entry.TheEntry.TimeStamp;
			EntryCount ++;
		}
		#endregion

		#region AdjustHeader
		/// <summary>
		/// Cares for adjusting the informations in the header.
		/// </summary>
		internal void AdjustHeader(BinaryLoggingEntry[] entries)
		{
			// The array must not be empty, because index 0 is read; the first and last entries are
			// taken as the oldest and newest.
			if ( MinTime == DateTime.MinValue )
				MinTime = entries[0].TheEntry.TimeStamp;
			if ( MaxTime == DateTime.MinValue || entries[entries.Length - 1].TheEntry.TimeStamp > MaxTime )
				MaxTime = entries[entries.Length - 1].TheEntry.TimeStamp;
			EntryCount += entries.Length;
		}
		#endregion

		#region HasEntriesInInterval
		/// <summary>
		/// Checks if the range max min time overlapps in the 
		/// wanted range.
		/// </summary>
		internal bool HasEntriesInInterval(DateTime dtFrom, DateTime dtTo)
		{
			bool bMin1 = dtFrom >= MinTime;
			bool bMax1 = dtFrom <= MaxTime;
			bool bMin2 = dtTo >= MinTime;
			bool bMax2 = dtTo <= MaxTime;
			// The third term covers a requested range that fully encloses the stored range. For
			// example, 1–10 against stored 3–5: bMax1 is 1 ≤ 5 and bMin2 is 10 ≥ 3, so the result
			// is true.
			return ( (bMin1 && bMax1) || (bMin2 && bMax2) || (bMax1 && bMin2) );
		}
		#endregion

		#endregion

		#endregion
	}
	#endregion
}
