/*
 * Converts one trend sample between its in-memory fields and a fixed 20-byte record for binary
 * data files, and reads or writes such records on BinaryReader and BinaryWriter streams. ToBytes
 * and FromBytes mirror each other: the time stamp passes through OPCClient's DateTime/double
 * conversion, and all three fields go through BitConverter, so byte order follows the machine.
 * Failures are logged and turned into null, 0 or false, not thrown.
 */
using System;
using System.Text;

using System.IO;

using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Internals;
using MelveLor.Trend;

namespace MelveLor.Internals.Trend
{
    /// <summary>
    /// A class accessing the sample data which is fix in length.
    /// Each sample consists of time stamp, value and state 
    /// </summary>
    class BinaryDataSample
    {
        internal BinaryDataSample()
        {
            m_bDontWrite = false;
        }

        /// <summary>
        /// Copies only time, value and state; DontWrite keeps its default of false.
        /// </summary>
        internal BinaryDataSample(DataSample CloneSample)
        {
            dTimeStamp = CloneSample.dTimeStamp;
            dblValue = CloneSample.dblValue;
            State = CloneSample.State;
        }

        internal System.DateTime dTimeStamp;
        internal double dblValue;
        internal SampleStates State;

        /// <summary>
        /// Have a length of 20 bytes:
        /// 8bytes for TimeStamp(double)
        /// 8bytes for Value(double)
        /// 4bytes for State (int)
        /// </summary>
        internal const int DataLength = 20;

        private bool m_bDontWrite;
        /// <summary>
        /// When true, WriteSample writes nothing and returns false.
        /// </summary>
        internal bool DontWrite
        {
            get { return m_bDontWrite; }
            set { m_bDontWrite = value; }
        }

        internal byte[] ToBytes()
        {
            // Layout by offset: bytes 0–7 hold the time stamp double, 8–15 the value, 16–19 the
            // state as Int32. FromBytes and GetTimeStamp read the same offsets.
            double dbl = OPCClient.DateTimeToDouble(dTimeStamp);

            byte[] dt = BitConverter.GetBytes(dbl);
            byte[] dblVal = BitConverter.GetBytes(dblValue);
            byte[] stat = BitConverter.GetBytes((Int32)State);
            byte[] all = new byte[DataLength];

            int nIndex = 0;
            Array.Copy(dt, 0, all, nIndex, dt.Length);
            nIndex += dt.Length;
            Array.Copy(dblVal, 0, all, nIndex, dblVal.Length);
            nIndex += dblVal.Length;
            Array.Copy(stat, 0, all, nIndex, stat.Length);

            return all;
        }

        /// <summary>
        /// Parse the byte array into a sample
        /// </summary>
        internal static BinaryDataSample FromBytes(byte[] byFrom)
        {
            try
            {
                // Any other length, such as a short read at the end of a file, gives null instead
                // of a partial sample.
                if (byFrom.Length != DataLength)
                    return null;

                int nIndex = 0;
                BinaryDataSample bds = new BinaryDataSample();

                double dbl = BitConverter.ToDouble(byFrom, nIndex);
                nIndex += 8;
                bds.dTimeStamp = OPCClient.DoubleToDateTime(dbl);

                bds.dblValue = BitConverter.ToDouble(byFrom, nIndex);
                nIndex += 8;
                bds.State = (SampleStates)BitConverter.ToInt32(byFrom, nIndex);

                return bds;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "BinaryDataSample.FromBytes", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Write the sample to the binary stream
        /// </summary>
        internal bool WriteSample(System.IO.BinaryWriter w)
        {
            if (m_bDontWrite)
                return false;

            try
            {
                byte[] by = ToBytes();
                w.Write(by);
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "BinaryDataSample.WriteSample", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Write the timestamp in double [OPC-like] format into the binary stream
        /// </summary>
        internal static bool UpdateTimeStamp(System.IO.BinaryWriter w, System.DateTime dt)
        {
            try
            {
                double dbl = OPCClient.DateTimeToDouble(dt);
                // Writes only the 8-byte time field at the writer's current position; placed at
                // the start of a record, it replaces that record's stamp and leaves value and
                // state alone.
                w.Write(BitConverter.GetBytes(dbl));
                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "BinaryDataSample.UpdateTimeStamp", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Read the sample time stamp out of the sample array
        /// </summary>
        /// <returns>The double time stamp</returns>
        internal static double GetTimeStamp(byte[] byFrom)
        {
            try
            {
                if (byFrom.Length != DataLength)
                    return 0;

                // Returns the raw OPC-style double without converting it to a DateTime; 0 signals
                // a wrong length or a failure.
                return BitConverter.ToDouble(byFrom, 0);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Return the DataLength Bytes from the reader
        /// </summary>
        internal static byte[] ReadSampleBytes(BinaryReader r)
        {
            try
            {
                // BinaryReader.ReadBytes returns a shorter array at the end of the stream instead
                // of throwing, so the result can have fewer than 20 bytes; FromBytes rejects such
                // arrays.
                byte[] by = r.ReadBytes(DataLength);
                return by;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", ex, "BinaryDataSample.ReadSampleBytes", ex.Message);
                return null;
            }
        }
    } // BinaryDataSample
}
