/*
 * Reads, writes and repairs the fixed header at the start of a binary trend file. WriteHeader lays
 * the header out as a data-start offset, Version, TrendType, two reserved ints, the To and From
 * timestamps as doubles, SampleCount, and then the Trend, Archive and YVariable strings; samples
 * follow at the recorded offset. The other readers and writers seek to fixed offsets in that
 * layout, so they only work while it stays unchanged. When the stored To/From/SampleCount disagree
 * with the file length, RetrieveBasicHeaderFromFile rebuilds them from the first and last sample,
 * and AdjustHeaderandFile writes the rebuilt values back.
 */
using System;
using System.IO;
using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Internals.DataAccess;
using Next_Generation_Driver;

namespace MelveLor.Internals.Trend
{
    /// <summary>
    /// Header of a trend file
    /// </summary>
    internal class TrendFileHeader
    {
        /// <summary>
        /// bytes before the time stamps are stored
        /// </summary>
        internal const int BytesToTimes = 20;
        /// <summary>
        /// File name only, without the directory; it is set through Name or by
        /// RetrieveBasicHeaderFromFile.
        /// </summary>
        private string m_strName;
        private bool m_bHistoric;
        private bool m_bHasFile = false;

        /// <summary>
        /// short description with time range, sample count and file name
        /// </summary>
        public override string ToString()
        {
            // Shows both times with the yy-MM-dd_HH-mm-ss pattern, followed by the sample count
            // and the file name.
            return string.Format("{0}->{1} : {2} {3}", From.ToString("yy-MM-dd_HH-mm-ss"), To.ToString("yy-MM-dd_HH-mm-ss"), SampleCount, Name);
        }

        /// <summary>
        /// does the header maintain an existing file name
        /// </summary>
        public bool HasFile
        { get { return m_bHasFile; } }

        /// <summary>
        /// file name from path (without path) 
        /// </summary>
        internal string Name
        {
            get { return m_strName; }
            set
            {
                // A null or empty value leaves the name, Historic and HasFile as they were.
                try
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // FileInfo strips the directory, so "dir\T1.CTH" is stored as "T1.CTH";
                        // the ".CTH" comparison is case-sensitive, so a file ending in ".cth" is
                        // not flagged Historic.
                        FileInfo fi = new FileInfo(value);
                        m_strName = fi.Name;
                        m_bHistoric = fi.Extension == ".CTH";
                        m_bHasFile = true;
                    }
                }
                catch
                {
                    // A path that FileInfo rejects clears the name but leaves Historic and HasFile
                    // as they were.
                    m_strName = "";
                }
            }
        }

        /// <summary>
        /// Filename without extension
        /// </summary>
        internal string FileTitle
        {
            get
            {
                if (this.m_strName != null && this.m_strName.Length > 0)
                {
                    // Only the text before the first dot is returned: "T1.a.CTH" yields "T1".
                    String[] strTitle = m_strName.Split(new Char[] { '.' });
                    if (strTitle.GetLength(0) > 0)
                        return strTitle[0];
                }
                return m_strName;
            }
        }

        /// <summary>
        /// is it a historic or current trend file
        /// </summary>
        internal bool Historic
        { get { return m_bHistoric; } }

        /// <summary>
        /// ctor
        /// </summary>
        internal TrendFileHeader()
        {
            // With MinValue dates, WriteHeader stores both timestamps as 0, and ReadBasicHeader
            // turns a stored 0 back into MinValue.
            m_bHistoric = false;
            Version = 1;
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            SampleCount = 0;
            YType = OPCDataTypes.VT_EMPTY;
            Trend = "";
            Archive = "";
            YVariable = "";
            TrendType = TrendTypes.YT;
        }

        /// <summary>
        /// Stores the version number
        /// </summary>
        internal int Version;

        /// <summary>
        /// exact time of the last sample
        /// </summary>
        internal DateTime To;

        /// <summary>
        /// exact time of the first sample
        /// </summary>
        internal DateTime From;

        /// <summary>
        /// number of samples stored
        /// </summary>
        internal int SampleCount;

        /// <summary>
        /// Stores the TrendType
        /// </summary>
        internal TrendTypes TrendType;

        /// <summary>
        /// What kind of sample do we store
        /// </summary>
        internal OPCDataTypes YType;

        /// <summary>
        /// the name of the trend
        /// </summary>
        internal string Trend;

        /// <summary>
        /// the name of the archive
        /// </summary>
        internal string Archive;

        /// <summary>
        /// the name of the variable that is used to calculate the Y values
        /// </summary>
        internal string YVariable;

        /// <summary>
        /// Reads the int at offset 0, which holds the start of the sample data, and leaves the
        /// stream there. It returns -1 without moving to the data when fewer than 4 bytes can be
        /// read.
        /// </summary>
        internal static int GoToDataPosition(Stream s)
        {
            s.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[4];
            int nRes = -1;
            if (s.Read(buffer, 0, 4) == 4)
                nRes = BitConverter.ToInt32(buffer, 0);
            else
                return -1;
            s.Seek(nRes, SeekOrigin.Begin);
            return nRes;
        }

        private int m_nDataPosition;

        internal int DataPosition
        {
            get
            {
                return m_nDataPosition;
            }
        }

        /// <summary>
        /// The first int is a placeholder that is overwritten at the end with the real data offset.
        /// That offset depends on the encoded length of the three strings, so it is only known
        /// after they are written. For example, if the strings end at byte 70, the int at offset 0
        /// becomes 70.
        /// </summary>
        internal bool WriteHeader(BinaryWriter w)
        {
            try
            {
                m_bHasFile = true;
                w.Write(42);
                w.Write(Version);
                w.Write((int)this.TrendType);
                w.Write(42);		// reserve memory for modifying dates
                w.Write(42);
                // To is written before From, at BytesToTimes (offset 20), which is directly after
                // the five 4-byte ints. This is the order that ReadBasicHeader, ReadCompareTimes
                // and UpdateHeaderInFile expect.
                double d = To == DateTime.MinValue ? 0d : OPCClient.DateTimeToDouble(To);
                w.Write(d);
                d = From == DateTime.MinValue ? 0d : OPCClient.DateTimeToDouble(From);
                w.Write(d);
                w.Write(SampleCount);
                w.Write(this.Trend);
                w.Write(Archive);
                w.Write(YVariable);
                long l = w.BaseStream.Position;
                w.Seek(0, SeekOrigin.Begin);
                // Convert.ToInt32 throws past int.MaxValue, and the catch below then reports the
                // failure.
                m_nDataPosition = Convert.ToInt32(l);
                // The writer is left at offset 4, not at the data offset, so the caller has to
                // seek before writing samples.
                w.Write(m_nDataPosition);
                return true;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", e, "TrendFileHeader.WriteHeader", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Zeroes To, From and SampleCount in place. The next ReadBasicHeader then fails its count
        /// check for any file that holds samples, so RetrieveBasicHeaderFromFile rebuilds these
        /// values from the data.
        /// </summary>
        internal static bool InvalidateHeader(BinaryWriter w)
        {
            try
            {
                w.Seek(TrendFileHeader.BytesToTimes, SeekOrigin.Begin);		// Should Be Pos Of Timestamps, sampelcount
                double d = 0;
                w.Write(d);
                w.Write(d);
                w.Write(0);
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "TrendFileHeader.InvalidateHeader", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Seeks to the start first, so it also works after the reader has moved past the header.
        /// </summary>
        internal void ReadDataPosition(BinaryReader r)
        {
            r.BaseStream.Seek(0, SeekOrigin.Begin);
            m_nDataPosition = r.ReadInt32();
        }

        /// <summary>
        /// Retrieve the basic file information from an existing file
        /// </summary>
        /// <param name="strFile"></param>
        internal static TrendFileHeader RetrieveBasicHeaderFromFile(string strFile, bool bSkipSavedHeader)
        {
            // Unless bSkipSavedHeader is set, the stored header is used when its SampleCount
            // matches the file length. Otherwise the times come from the first and last sample.
            // Any exception is logged and gives null.
            try
            {
                TrendFileHeader header = new TrendFileHeader();
                // Setting Name also sets Historic from the extension.
                header.Name = strFile;
                header.m_bHasFile = true;
                FileStream fs = new FileStream(strFile, FileMode.Open);
                BinaryReader r = new BinaryReader(fs);
                // first try to read saved header values
                if (!bSkipSavedHeader)
                {
                    if (header.ReadBasicHeader(r))
                    {
                        r.Close();
                        fs.Close();
                        return header;
                    }
                }
                // ReadBasicHeader may have advanced the reader, and ReadDataPosition seeks back to
                // offset 0.
                header.ReadDataPosition(r);
                r.BaseStream.Seek(header.DataPosition, SeekOrigin.Begin);
                double from = 0, to = 0;
                int nCount = 0;
                // Each sample takes 20 bytes here, matching the -20 seek below. For example, data
                // at 70 and a length of 470 gives 20 samples.
                long lCount = r.BaseStream.Length - header.DataPosition;
                lCount /= 20;
                nCount = Convert.ToInt32(lCount);
                byte[] buff = BinaryDataSample.ReadSampleBytes(r);
                from = BinaryDataSample.GetTimeStamp(buff);
                // The last record starts 20 bytes before the end of the file.
                r.BaseStream.Seek(-20, SeekOrigin.End);
                buff = BinaryDataSample.ReadSampleBytes(r);
                to = BinaryDataSample.GetTimeStamp(buff);
                // An empty file or a zero timestamp in the first or last record makes the result
                // null.
                if ((nCount > 0) && (from > 0) && (to > 0))
                {
                    header.SampleCount = nCount;
                    DateTime dt = OPCClient.DoubleToDateTime(from);
                    header.From = dt;
                    dt = OPCClient.DoubleToDateTime(to);
                    header.To = dt;
                }
                else
                    header = null;
                r.Close();
                fs.Close();
                return header;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "TrendFileHeader.RetrieveBasicHeaderFromFile", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the times and the count from the sample data only, ignoring the saved header.
        /// It then writes them back to the file at offset 20 and into this instance. It returns
        /// false if the data gives no usable values.
        /// </summary>
        internal bool AdjustHeaderandFile(string strFullName)
        {
            try
            {
                TrendFileHeader headerCheck = RetrieveBasicHeaderFromFile(strFullName, true);
                if (headerCheck == null)
                    return false;
                FileStream fs = new FileStream(strFullName, FileMode.Open);
                BinaryWriter w = new BinaryWriter(fs);
                w.Seek(TrendFileHeader.BytesToTimes, SeekOrigin.Begin);
                double d = OPCClient.DateTimeToDouble(headerCheck.To);
                w.Write(d);
                d = OPCClient.DateTimeToDouble(headerCheck.From);
                w.Write(d);
                w.Write(headerCheck.SampleCount);
                w.Close();
                fs.Close();
                From = headerCheck.From;
                To = headerCheck.To;
                SampleCount = headerCheck.SampleCount;
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "TrendFileHeader.UpdateBasicHeader", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Returns the raw stored doubles in file order, To first. Both are 0 after
        /// InvalidateHeader, or after a header written with MinValue times.
        /// </summary>
        internal static bool ReadCompareTimes(BinaryReader r, out double dblFrom, out double dblTo)
        {
            dblFrom = dblTo = 0;
            try
            {
                r.BaseStream.Seek(TrendFileHeader.BytesToTimes, SeekOrigin.Begin);
                dblTo = r.ReadDouble();
                dblFrom = r.ReadDouble();
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "TrendFileHeader.ReadCompareTimes", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The reader must be at offset 0, because this method does not seek before its first read.
        /// It returns true only when the stored SampleCount equals (length − data offset) / 20, so
        /// a header left stale by an interrupted write is rejected.
        /// </summary>
        private bool ReadBasicHeader(BinaryReader r)
        {
            try
            {
                m_nDataPosition = r.ReadInt32();
                Version = r.ReadInt32();
                this.TrendType = (TrendTypes)r.ReadInt32();
                // Skips the two reserved ints between TrendType and the timestamps.
                r.BaseStream.Seek(8, SeekOrigin.Current);
                double d = r.ReadDouble();
                if (d == 0)
                    To = DateTime.MinValue;
                else
                    To = OPCClient.DoubleToDateTime(d);
                d = r.ReadDouble();
                if (d == 0)
                    From = DateTime.MinValue;
                else
                    From = OPCClient.DoubleToDateTime(d);
                SampleCount = r.ReadInt32();
                long lCount = r.BaseStream.Length - m_nDataPosition;
                lCount /= 20;
                int nCount = Convert.ToInt32(lCount);
                return (nCount == SampleCount);
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", e, "TrendFileHeader.ReadBasicHeader", e.Message);
                return false;
            }
        }

        /// <summary>
        /// read the memory representation of the file header from the given file
        /// </summary>
        /// <param name="r">BinaryReader to access the file</param>
        /// <returns>true if successful</returns>
        internal bool ReadHeader(BinaryReader r)
        {
            try
            {
                if(!ReadBasicHeader(r))
                    return false;
                // The strings follow SampleCount directly, so this only works after
                // ReadBasicHeader has consumed exactly the fixed part.
                this.Trend = r.ReadString();
                Archive = r.ReadString();
                YVariable = r.ReadString();
                // The check expects the strings to end exactly at the offset that WriteHeader
                // recorded.
                if (m_nDataPosition != r.BaseStream.Position)
                    return false;
                return true;
            }
            catch (Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", e, "TrendFileHeader.ReadHeader", e.Message);
                return false;
            }
        }

        /// <summary>
        /// updates tho To and From information in the file
        /// </summary>
        /// <param name="w">BinaryWriter</param>
        internal bool UpdateHeaderInFile(BinaryWriter w)
        {
            // Overwrites only the fixed-offset fields, so the strings and the data offset stay
            // valid. An exception gives false without logging.
            try
            {
                w.Seek(TrendFileHeader.BytesToTimes, SeekOrigin.Begin);
                double d = OPCClient.DateTimeToDouble(To);
                w.Write(d);
                d = OPCClient.DateTimeToDouble(From);
                w.Write(d);
                w.Write(SampleCount);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
