/*
 * Serializes one historical alarm record to and from a binary logbook file, split between a
 * fixed-size index part and a variable data part. On write, WriteTheEntry emits fifteen data
 * fields, and AddIndexedEntries packs hash codes of the class and group names plus the priority
 * into the index bytes. On read, GetIndexedEntries restores the activation time from the index
 * timestamp and unpacks the three ints, and ReadTheEntry reads the data fields back in the same
 * order. The activation time is not a data field, and the alarm state moves through EntryType.
 */
using System;
using System.IO;
using MelveLor.Alarm;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.PInvokeOPCClient;

namespace MelveLor.Internals.Alarm
{
    internal class BinaryHistoricalAlarmEntry : BinaryEntryBase<HistoricalEntry>
    {
        /// <summary>
        /// Byte length of this entry's index part, passed to the shared BinaryEntry index helpers;
        /// it must stay in step with what AddIndexedEntries packs.
        /// </summary>
        internal const int IndexDataLength = 44;
        internal BinaryHistoricalAlarmEntry()
            : base()
        { 
        }
        internal BinaryHistoricalAlarmEntry(byte[] byEntry)
            : base(byEntry)
        { 
        }
        internal BinaryHistoricalAlarmEntry(HistoricalEntry historicalEntry)
            : base(historicalEntry)
        { 
        }

        int m_iHashClass;
        int m_iHashGroup;

        internal int HashClass
        {
            get { return m_iHashClass; }
            set { m_iHashClass = value; }
        }

        internal int HashGroup
        {
            get { return m_iHashGroup; }
            set { m_iHashGroup = value; }
        }

        internal override int IndexDataSize
        {
            get
            {
                return BinaryHistoricalAlarmEntry.IndexDataLength;
            }
        }

        internal override DateTime TheEntryTimestamp
        {
            get { return TheEntry.dtInTime; }
        }

        /// <summary>
        /// Maps the alarm state to and from the plain int the base class works with; the enum cast
        /// accepts any int, defined in AlarmStates or not.
        /// </summary>
        internal override int EntryType
        {
            get
            {
                return (int)TheEntry.State;
            }

            set
            {
                TheEntry.State = (AlarmStates)value;
            }
        }

        /// <summary>
        /// Reads the data fields in exactly the order WriteTheEntry writes them, converting the two
        /// time doubles with the checked conversion. Each field advances the position by one, so a
        /// start Pos of 10 ends at 25, and CheckSum 15 records how many fields were read.
        /// </summary>
        protected override ReadDataFileResult ReadTheEntry(ReadWriteEntryParameter param)
        {
            int iAt = param.Pos;
            TheEntry.strAlarmName = param.Reader.ReadString();
            iAt++;
            TheEntry.dtAckTime = OPCClient.CheckedDoubleToDateTime(param.Reader.ReadDouble());
            iAt++;
            TheEntry.dtOutTime = OPCClient.CheckedDoubleToDateTime(param.Reader.ReadDouble());
            iAt++;
            TheEntry.uiHistoricalID = param.Reader.ReadUInt32();
            iAt++;
            TheEntry.uiAlarmID = param.Reader.ReadUInt32();
            iAt++;
            TheEntry.nLCID = param.Reader.ReadInt32();
            iAt++;
            TheEntry.nParam2 = param.Reader.ReadInt32();
            iAt++;
            TheEntry.nActivationCounter = param.Reader.ReadInt32();
            iAt++;
            TheEntry.strGroupName = param.Reader.ReadString();
            iAt++;
            TheEntry.strClassName = param.Reader.ReadString();
            iAt++;
            TheEntry.strGroupTextID = param.Reader.ReadString();
            iAt++;
            TheEntry.strStateTextID = param.Reader.ReadString();
            iAt++;
            TheEntry.strMsgText = param.Reader.ReadString();
            iAt++;
            TheEntry.strMsgTextSkeleton = param.Reader.ReadString();
            iAt++;
            TheEntry.strParam1 = param.Reader.ReadString();
            iAt++;
            param.Pos = iAt;
            param.CheckSum = 15;
            param.CheckLen = 0;
            return ReadDataFileResult.Succeeded;
        }

        /// <summary>
        /// Writes fifteen fields and returns that count, which matches the CheckSum ReadTheEntry
        /// reports, so adding, dropping or reordering a field needs the same change there.
        /// BinaryWriter writes strings length-prefixed and throws on a null string.
        /// </summary>
        protected override int WriteTheEntry(BinaryWriter binaryWriter)
        {
            int iAt = 0;
            binaryWriter.Write(TheEntry.strAlarmName);
            iAt++;
            binaryWriter.Write(OPCClient.DateTimeToDouble(TheEntry.dtAckTime));
            iAt++;
            binaryWriter.Write(OPCClient.DateTimeToDouble(TheEntry.dtOutTime));
            iAt++;
            binaryWriter.Write(TheEntry.uiHistoricalID);
            iAt++;
            binaryWriter.Write(TheEntry.uiAlarmID);
            iAt++;
            binaryWriter.Write(TheEntry.nLCID);
            iAt++;
            binaryWriter.Write(TheEntry.nParam2);
            iAt++;
            binaryWriter.Write(TheEntry.nActivationCounter);
            iAt++;
            binaryWriter.Write(TheEntry.strGroupName);
            iAt++;
            binaryWriter.Write(TheEntry.strClassName);
            iAt++;
            binaryWriter.Write(TheEntry.strGroupTextID);
            iAt++;
            binaryWriter.Write(TheEntry.strStateTextID);
            iAt++;
            binaryWriter.Write(TheEntry.strMsgText);
            iAt++;
            binaryWriter.Write(TheEntry.strMsgTextSkeleton);
            iAt++;
            binaryWriter.Write(TheEntry.strParam1);
            iAt++;

            return iAt;
        }

        /// <summary>
        /// Appends three ints to the fixed index bytes from nStartAt and returns the offset after
        /// them; class and group names are kept only as string hash codes, so the index cannot give
        /// the names back.
        /// </summary>
        protected override int AddIndexedEntries(byte[] byFixed, int nStartAt)
        {
            nStartAt = BinaryEntry.PackToArray(byFixed, TheEntry.strClassName.GetHashCode(), nStartAt);
            nStartAt = BinaryEntry.PackToArray(byFixed, TheEntry.strGroupName.GetHashCode(), nStartAt);
            nStartAt = BinaryEntry.PackToArray(byFixed, TheEntry.nPriority, nStartAt);
            return nStartAt;
        }

        /// <summary>
        /// Unpacks in the same order AddIndexedEntries packs (class hash, group hash, priority),
        /// each extract moving nStartAt forward.
        /// </summary>
        protected override int GetIndexedEntries(byte[] byEntry, int nStartAt)
        {
            TheEntry.dtInTime = OPCClient.CheckedDoubleToDateTime(TimeStampFromIndex);
            TimeStampVariable = TimeStampFromIndex;
            HashClass = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            HashGroup = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            TheEntry.nPriority = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            return nStartAt;
        }

        /// <summary>
        /// Reads one index record of this entry type's fixed length; GetTimeStamp takes the
        /// timestamp out of such a record.
        /// </summary>
        internal static byte[] ReadIndexEntryBytes(System.IO.BinaryReader r)
        {
            return BinaryEntry.ReadIndexEntryBytes(r, BinaryHistoricalAlarmEntry.IndexDataLength);
        }

        internal static double GetTimeStamp(byte[] byFirst)
        {
            return BinaryEntry.GetTimeStamp(byFirst, BinaryHistoricalAlarmEntry.IndexDataLength);
        }
    }
}
