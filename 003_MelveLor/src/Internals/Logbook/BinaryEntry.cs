using System;
using System.Diagnostics;
using System.IO;
using MelveLor.Internals.PInvokeOPCClient;
using Debug = System.Diagnostics.Debug;

namespace MelveLor.Internals.Logbook
{
    /// <summary>
    /// BinaryEntry class
    /// </summary>
    internal static class BinaryEntry
{
    /// <summary>
    /// Stores some bytes in a byte array.
    /// </summary>
    /// <param name="byFixed">array</param>
    /// <param name="by2Copy">data we have to add</param>
    /// <param name="nStartAt">index of the first position in byFixed we can write to</param>
    /// <returns>number of valid bytes in byFixed</returns>
    internal static int PackToArray(byte [] byFixed, byte[] by2Copy, int nStartAt)
    {
        // byFixed must have room for by2Copy.Length bytes from nStartAt onward, otherwise
        // Array.Copy throws.
        System.Array.Copy(by2Copy, 0, byFixed, nStartAt, by2Copy.Length);
        nStartAt += by2Copy.Length;
        Debug.WriteLine(string.Format("IndexEntry {0} added {1} Bytes", nStartAt, 
            by2Copy.Length));
        // Returns the next free index. For example, packing 8 bytes at index 12 returns 20.
        return nStartAt;
    }
    
    /// <summary>
    /// Stores an int value to a byte array array
    /// </summary>
    /// <param name="byFixed">array</param>
    /// <param name="value">value to be packed</param>
    /// <param name="nStartAt">index of the first position in byFixed we can write to</param>
    /// <returns>number of valid bytes in byFixed</returns>
    internal static int PackToArray(byte [] byFixed, int value, int nStartAt)
    {
        // Uses the machine byte order of BitConverter, so files are only read back correctly on a
        // platform with the same endianness.
        return PackToArray(byFixed, BitConverter.GetBytes(value), nStartAt);
    }

    /// <summary>
    /// Gets the time stamp of an index entry
    /// </summary>
    /// <param name="byFrom">index entry raw data</param>
    /// <param name="indexDataLength">lenth of index entries</param>
    /// <returns>time stamp of the data</returns>
    internal static double GetTimeStamp(byte[] byFrom, int indexDataLength)
    {
        try
        {
            // Returns 0 both for a wrong-sized entry and for a conversion failure, so a stored
            // time of 0 cannot be told apart from an error.
            if(byFrom.Length != indexDataLength) return 0;
            double result = BitConverter.ToDouble(byFrom, 0);
            return result;                
        }
        catch
        {
            return 0;
        }
    }


    /// <summary>
    /// Reads an index bytes from a specific position in the specified 
    /// BinaryReader instance.
    /// </summary>
    /// <param name="r">BinaryReader instance</param>
    /// <returns>The read entry</returns>
    /// <param name="indexDataLength">length of an index entry raw data</param>
    internal static byte [] ReadIndexEntryBytes(BinaryReader r, int indexDataLength)
    {
        try
        {
            byte [] data = r.ReadBytes(indexDataLength);
            // A short read at the end of the file returns null instead of a partial entry.
            if(data == null || data.Length != indexDataLength) return null;
            return data;
        }
        catch(EndOfStreamException)
        {
        }
        catch (Exception ex)
        {
            Tools.EventLog.ExceptionLog(EventSource.Logging,  EventCategory.Error, 
                "Logging.BinStorageException", ex, "BinaryLoggingEntry.ReadIndexEntryBytes", 
                ex.Message);
        }
        return null;
    }


    /// <summary>
    /// Extracts an int from a position in an array that is a logging file 
    /// entry in binary format.
    /// </summary>
    /// <param name="byEntry">byte array</param>
    /// <param name="nStartAt">position to extract the value from (and to add four) on 
    /// return</param>
    /// <returns>the extracted length</returns>
    internal static int ExtractIntFromArray(byte [] byEntry, ref int nStartAt)
    {
        // Reads four bytes at nStartAt and advances the cursor past them, so successive calls walk
        // through the record in order.
        int result = System.BitConverter.ToInt32(byEntry, nStartAt);
        nStartAt += 4;
        return result;
    }
    
    /// <summary>
    /// Extracts a long value from a position in an array that is a logging 
    /// file entry in binary format.
    /// </summary>
    /// <param name="byEntry">byte array</param>
    /// <param name="nStartAt">position to extract the value from (and to add eight) 
    /// on return</param>
    /// <returns>the extracted length</returns>
    internal static long ExtractLongFromArray(byte [] byEntry, ref int nStartAt)
    {
        long result = System.BitConverter.ToInt64(byEntry, nStartAt);
        nStartAt += 8;
        return result;
    }

    /// <summary>
    /// Extracts a double value from a position in an array that is a logging 
    /// file entry in binary format.
    /// </summary>
    /// <param name="byEntry">byte array</param>
    /// <param name="nStartAt">position to extract the value from (and to add eight) 
    /// on return</param>
    /// <returns>the extracted value</returns>
    internal static double ExtractDoubleFromArray(byte [] byEntry, ref int nStartAt)
    {
        double result = System.BitConverter.ToDouble(byEntry, nStartAt);
        nStartAt += 8;
        return result;
    }
}

    /// <summary>
    /// The parameter class used at byte array to data record conversions
    /// </summary>
    internal class ReadWriteEntryParameter
    {
        private BinaryReader m_Reader;
        private int m_nCheckSum;
        private int m_nCheckLen;
        private int m_nPos;

        internal BinaryReader Reader
        {
            get { return m_Reader; }
            set { m_Reader = value; }
        }

        internal int CheckSum
        {
            get { return m_nCheckSum; }
            set { m_nCheckSum = value; }
        }

        internal int CheckLen
        {
            get { return m_nCheckLen; }
            set { m_nCheckLen = value; }
        }

        internal int Pos
        {
            get { return m_nPos; }
            set { m_nPos = value; }
        }

    }



    /// <summary>
    /// abstract base class of objects. It is used to pack items for logging in 
    /// entry records in binary files, to unpack, retain and restore them.
    /// <remarks>
    /// Following methods have to be implemented by derivates as an public interface,
    /// They have semantic extensions: use WriteString(), ReadString(),
    /// and extend the index record in AddIndexedEntries() and GetIndexedEntries(). 
    /// 
    /// ReadTheEntry(ReadWriteEntryParameter param)
    /// 
    /// WriteTheEntry(BinaryWriter param)
    /// 
    /// Those methods are protected and have to be called through the WriteEntry() and ReadDataEntry() wrappers.
    /// </remarks>
    /// </summary>
    internal abstract class BinaryEntryBase<T> where T : class,new ()
    {
                /// <summary>
                /// Offset and length of this entry's record in the variable-length data file,
                /// stored together with the index record.
                /// </summary>
                private long m_OffsetInV;
                private int m_LenInV;
        private T m_TheEntry;

        /// <summary>
        /// condition index record
        /// </summary>
        private bool m_bIndEntryValid;

        /// <summary>
        /// condition variable record
        /// </summary>
         private bool m_bVarEntryValid;

    /// <summary>
    /// Time stamp of the entry
    /// </summary>
    private double m_dTimeStampFromIndex, m_dTimeStampVariable;

    /// <summary>
    /// The position of at the backup file (loaded and archived data)
    /// </summary>
    private int m_iPosition;

    /// <summary>
    /// Indicates that the record was just read and saved, therefore we know
    /// we do not have to increment it.
    /// </summary>
    private bool m_bPositionLikeSaved;

        #region Access to public data

        internal abstract int IndexDataSize {get;}


        internal long OffsetInOther
        {
            get { return m_OffsetInV; }
            set { m_OffsetInV = value; }
        }

        internal int LenInOther
        {
            get { return m_LenInV; }
            set { m_LenInV = value; }
        }

        internal T TheEntry
        {
            get { return m_TheEntry; }
            private set { m_TheEntry = value; }
        }


        internal bool IndexEntryValid
        {
            get { return m_bIndEntryValid; }
            set { m_bIndEntryValid = value; }
        }

        internal bool VariableEntryValid
        {
            get { return m_bVarEntryValid; }
            set { m_bVarEntryValid = value; }
        }

                
        internal double TimeStampFromIndex
        {
            get { return m_dTimeStampFromIndex; }
            set { m_dTimeStampFromIndex = value; }
        }

        internal double TimeStampVariable
        {
            get { return m_dTimeStampVariable; }
            set { m_dTimeStampVariable = value; }
        }


        internal int Position
        {
            get { return m_iPosition; }
            set { m_iPosition = value; }
        }

        public bool PositionLikeSaved
        {
            get { return m_bPositionLikeSaved; }
            set { m_bPositionLikeSaved = value; }
        }

        internal bool TimeStampCheckOk
        {
            // Exact double comparison; the two time stamps must be bit-identical to count as
            // consistent.
            get {return m_dTimeStampVariable == m_dTimeStampFromIndex;}
        }

        #endregion

        #region virtual methods implementations

        internal abstract System.DateTime TheEntryTimestamp {get;}

        internal abstract int EntryType{ get; set;}


        protected abstract ReadDataFileResult ReadTheEntry(ReadWriteEntryParameter param);

        protected abstract int WriteTheEntry(BinaryWriter param);

        protected abstract int AddIndexedEntries(byte[] byFixed, int nStartAt);

        protected abstract int GetIndexedEntries(byte [] byEntry, int nStartAt);

        #endregion

        #region .ctors and implementations

        /// <summary>
        /// Standard .ctor is required if T is to be instantiated using the new operator
        /// </summary>
        protected BinaryEntryBase()
        {
            // The parameterless constructor fills TheEntry with a fresh T so readers always have
            // an object to fill in.
            TheEntry = new T();
        }

        /// <summary>
        /// Initializes the object and records the entry which is just pushed on the stack
        /// </summary>
        /// <param name="entry">object that is to be archived</param>
        internal BinaryEntryBase(T entry)
        {
            TheEntry = entry;
        }

        /// <summary>
        /// Initializes the object. The time stamp;the length of extension records; the position; the starting address of the variable record; the length of the entire record are found in the array byEntry.
        /// </summary>
        /// <param name="byEntry">index record loaded from file</param>
        internal BinaryEntryBase(byte[] byEntry)
        {
            // Fields are read in the same order IndexEntryToBytes writes them: time stamp,
            // position, subclass fields, offset, length, type and checksum. Changing either side
            // breaks every stored file.
            int nIndex = 0;
            TheEntry = new T();
            //Index record
                        double d = BinaryEntry.ExtractDoubleFromArray(byEntry, ref nIndex);
            TimeStampFromIndex = d;
            Position = BinaryEntry.ExtractIntFromArray(byEntry, ref nIndex);

            //let the subclass read its own values from the index record
            nIndex = GetIndexedEntries(byEntry, nIndex);

            OffsetInOther = BinaryEntry.ExtractLongFromArray(byEntry, ref nIndex);
            LenInOther = BinaryEntry.ExtractIntFromArray(byEntry, ref nIndex);
            EntryType = BinaryEntry.ExtractIntFromArray(byEntry, ref nIndex);

            int nChecksum = BinaryEntry.ExtractIntFromArray(byEntry, ref nIndex);
            // The hash covers every byte except the final four bytes, which hold the checksum
            // itself; byEntry must be at least IndexDataSize bytes long.
            int nHResult = MyHash.HashOfByteArray(byEntry, IndexDataSize - 4);
            IndexEntryValid = nChecksum == nHResult;
        }

        #endregion

    /// <summary>
    /// Write an entry to the specified BinaryWriter instance.
    /// </summary>
    /// <param name="binaryIndex">BinaryWriter instance for the index file</param>
    /// <param name="binaryData">BinaryWriter instance for the variable length 
    /// file</param>
    /// <returns>success indication</returns>
    internal bool WriteEntry(BinaryWriter binaryIndex, BinaryWriter binaryData)
        {
            try
            {
                // The offset is taken before anything is written so the index can seek straight to
                // the start marker.
                OffsetInOther = binaryData.BaseStream.Position;
                // A fixed start marker that ReadDataEntry checks before parsing, to detect a wrong
                // offset.
                binaryData.Write(13303296);
                // The checksum returned by the subclass is written after the payload;
                // ReadDataEntry reads it back in the same position.
                int nHashCode = WriteTheEntry(binaryData);
                binaryData.Write(nHashCode);

                long lEndPos = binaryData.BaseStream.Position;
                long lVarEntryLen = lEndPos - OffsetInOther;
                // The length covers marker, payload and checksum. Convert.ToInt32 throws on a
                // record over int.MaxValue, which lands in the catch and returns false.
                LenInOther = Convert.ToInt32(lVarEntryLen);

                byte[] byFixed;
                int nIndexLen = IndexEntryToBytes(out byFixed, 
                    OffsetInOther, LenInOther);
                // The data record is written first and the index last, because the index needs the
                // data record's offset and length.
                binaryIndex.Write(byFixed);
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging,  EventCategory.Error, 
                    "Logging.BinStorageException", ex, "BinaryLoggingEntry.WriteEntry", 
                    ex.Message);
            }
            return false;

        }

        /// <summary>
        /// Handles loading and reads of the package based on index records
        /// </summary>
        /// <param name="rv">Binary reader for the variable length records</param>
        /// <returns>enum DATAFILE_RESULT contaning the result of the operation</returns>
        internal ReadDataFileResult ReadDataEntry(BinaryReader rv)
        {
            // With no entry object there is nothing to fill, and this counts as success.
            if(TheEntry == null) return ReadDataFileResult.Succeeded;
            try
            {
                ReadWriteEntryParameter param = new ReadWriteEntryParameter();
                param.Reader = rv;
                ((FileStream)rv.BaseStream).Seek(OffsetInOther, SeekOrigin.Begin);
                                
                int nReadPattern = rv.ReadInt32();
                if (nReadPattern != 13303296)
                {
                    VariableEntryValid = false;
                    return ReadDataFileResult.StartMarkerNotFound;
                }
                // The subclass must accumulate its checksum in param.CheckSum while reading, and
                // leave the stream right before the trailing checksum.
                ReadTheEntry(param);
                int nChecksum = rv.ReadInt32();
                VariableEntryValid = param.CheckSum == nChecksum;
                return VariableEntryValid ? 
                    ReadDataFileResult.Succeeded : ReadDataFileResult.CheckSumWrong;
                                
                
            }
            catch (Exception ex)
            {
            Tools.EventLog.ExceptionLog(EventSource.Logging,  EventCategory.Error, 
                "Logging.LoadExtBinaryProblem", ex, ex.Message);
            }
            return ReadDataFileResult.Error;
        }

        /// <summary>
        /// Helper function to be called by an overridden function 
        /// WriteTheEntry()to write a string to the file, taking
        /// care of computing the and adding th econtribution to the hash code
        /// in the same pass.
        /// </summary>
        /// <param name="wv">BinaryWriter instance that is used to store the data in file 
        /// container,previously setup until its EOF pointer is at the correct 
        /// position.</param>
        /// <param name="strToWrite">string that is to be added to checksum and stored</param>
        /// <param name="nPos">1..n (index position where to write to) used for the 
        /// checksum computation</param>
        protected int WriteString(BinaryWriter wv, string strToWrite,int nPos)
        {
            // The returned value is only this string's contribution; callers add the results
            // together themselves.
            int nCheckSum = 0;
            // Null is stored as an empty string, so it reads back as "" rather than null.
            if (strToWrite == null) strToWrite = "";
            nCheckSum += MyHash.HashOfString(strToWrite, nPos);
            wv.Write(strToWrite);
            return nCheckSum;
        }

        /// <summary>
        /// Helper function to be used within function ReadTheEntry() to read
        /// a string from the file, taking care of computing the contribution
        /// to the checksum in the same pass.
        /// </summary>
        /// <param name="rv">BinaryReader instance that is used to read the contents of 
        /// entry</param>
        /// <param name="strResult">result of the reading operation</param>
        /// <param name="nCheckSum">sum of read string hash codes, to be used by the caller for
        /// a final compare</param>
        /// <param name="nCheckLen">sum of read string lengths needed to check 
        /// validity of contents</param>
        /// <param name="nPos">1..n (index position where to read from) used for the 
        /// checksum computation</param>
        /// <returns>success of operation</returns>
        protected bool ReadString(BinaryReader rv, out string strResult, 
            ref int nCheckSum, ref int nCheckLen, ref int nPos)
        {
            long lStart = rv.BaseStream.Position;
            strResult = rv.ReadString();
            long lEnd = rv.BaseStream.Position;
            // The byte count includes the length prefix that BinaryWriter writes before each
            // string.
            nCheckLen += (int)(lEnd - lStart);
            // nPos is incremented before hashing, so the first string read is hashed with position
            // 1, matching the 1-based positions used by WriteString.
            nCheckSum += MyHash.HashOfString(strResult, ++nPos);
            // Reading past the recorded length means the record is corrupt; the stream is moved to
            // the end of the record so the next read starts cleanly.
            if (nCheckLen > this.LenInOther)
            {
                rv.BaseStream.Seek(OffsetInOther + LenInOther, SeekOrigin.Begin);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Constructs a byte array (a logging main record) from the stored 
        /// values.
        /// </summary>
        /// <param name="byFixed">array to be initialized heresubclasses may use a different 
        /// Index Data length</param>
        /// <param name="lVarOffset">Offset of the variable length record in its 
        /// file</param>
        /// <param name="nVarLen">length of the variable length record</param>
        /// <returns>Fixed length length record length</returns>
        internal int IndexEntryToBytes(out byte[] byFixed, long lVarOffset, int nVarLen)
        {
            byFixed = null;
            if(TheEntry == null) return 0;

            // IndexDataSize must equal the total of all packed fields, with the subclass fields
            // plus 36 bytes: 8 for the time, 4 for the position, 8 for the offset, 4 for the
            // length, 4 for the type and 4 for the checksum.
            byFixed = new byte[IndexDataSize];
            int nIndex = 0;
            
            //prepare format: time stamp, position, Extensions..., reference, length, type, checksum 
                        double time = MelveLor.Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(TheEntryTimestamp);
                        byte[] byInd = BitConverter.GetBytes(time);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);
            
            byInd = BitConverter.GetBytes(Position);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);

            nIndex = AddIndexedEntries(byFixed, nIndex);

            byInd = BitConverter.GetBytes(lVarOffset);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);
            
            byInd = BitConverter.GetBytes(nVarLen);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);

            byInd = BitConverter.GetBytes(EntryType);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);

                        // The checksum is computed after every other field is packed, and it
                        // covers all bytes before the final four.
                        byInd = MyHash.ByteHashOfByteArray(byFixed, IndexDataSize - 4);
            nIndex = BinaryEntry.PackToArray(byFixed, byInd, nIndex);

            return IndexDataSize;
        }
    }

}
