/*
 * Writes one log entry to a binary stream and reads it back: timestamp, entry type, category and
 * event names with their texts, user, formatted text and typed parameters. Every written field
 * adds a position-weighted hash to a running checksum, and the position counter goes up once per
 * field, so the reader must take fields in exactly the same order to get the same sum. Parameter
 * values carry their TypeCode and an element count, so ReadObjectFromBinFile can rebuild a scalar
 * or a typed array. A separate fixed index block holds hashes of user, category and event plus the
 * LCID. GetIndexedEntries loads these into the hash properties, and IsInFilter compares them
 * without reading the variable part.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using MelveLor.Logbook;
using static MelveLor.Tools;

namespace MelveLor.Internals.Logbook
{
    /// <summary>
    /// Binds the generic base to InternalLogEntry; the base supplies TheEntry, LenInOther, the
    /// validity flags and the index helpers used here, while this class fills in the hooks for the
    /// variable body (ReadTheEntry/WriteTheEntry) and for its share of the index block
    /// (AddIndexedEntries/GetIndexedEntries).
    /// </summary>
    internal class BinaryLoggingEntry : BinaryEntryBase<InternalLogEntry>
    {
        /// <summary>
        /// Static factory that does the same as the cloning constructor, for callers that need a
        /// method rather than new.
        /// </summary>
        internal static BinaryLoggingEntry GenerateEntryObject(InternalLogEntry CloneEntry)
        {
            return new BinaryLoggingEntry(CloneEntry);
        }

        // Hash of the user name, category and event for fast filtering of entries
        private int m_nHashUser = 0;
        /// <summary>
        /// All three hashes stay 0 until GetIndexedEntries or the setters fill them, so before that
        /// IsInFilter only matches filter values of 0 or empty filters.
        /// </summary>
        private int m_nHashCat = 0;
        private int m_nHashEvt = 0;

        /// <summary>
        /// Length given to the base helpers ReadIndexEntryBytes and GetTimeStamp and reported
        /// through IndexDataSize; AddIndexedEntries and GetIndexedEntries write and read this
        /// class's part of that block, so their layout has to fit inside it.
        /// </summary>
        internal const int IndexDataLength = 48;

        internal BinaryLoggingEntry()
        { }
        /// <summary>
        /// Passes the entry to the base constructor, which decides how TheEntry is set from it.
        /// </summary>
        internal BinaryLoggingEntry(InternalLogEntry cloneEntry)
            : base(cloneEntry)
        { }
        /// <summary>
        /// Passes raw index bytes to the base, such as an array returned by ReadIndexEntryBytes;
        /// the decoding is done there.
        /// </summary>
        internal BinaryLoggingEntry(byte[] indexedEntrys)
            : base(indexedEntrys)
        { }

        internal Internals.Alarm.HistoricalEntry ToHistoricalAlarm()
        {
            if (TheEntry.EntryType != LoggingEntryTypes.Alarm)
                return null;

            return null;
        }


        public override string ToString()
        {
            // Falls back to "Empty" when TheEntry is null, so calling ToString never throws for an
            // entry without content.
            return (TheEntry != null) ? TheEntry.ToString() : "Empty";
        }

        /// <summary>
        /// query if the entry fulfills the user and category filter
        /// </summary>
        /// <param name="nUsers">an array of the uses which should be displayed</param>
        /// <param name="cats">an array of the categories to display</param>
        /// <returns>true if nUsers is empty or if  contained in nUsers</returns>
        internal bool IsInFilter(int[] nUsers, CategorySearch[] cats)
        {
            // user filter check
            bool userOk = false;
            // A null or empty user list means no user restriction; otherwise HashUser must equal
            // one of the listed hashes.
            if (nUsers == null || nUsers.Length == 0)
                userOk = true;
            else
                foreach (int x in nUsers)
                    if (x == HashUser)
                    {
                        userOk = true;
                        break;
                    }

            // category filter check
            bool catOk = false;
            // A CategorySearch matches when its nCat equals HashCat and it either lists no events
            // or lists HashEvt; one matching CategorySearch is enough.
            if (cats == null || cats.Length == 0)
                catOk = true;
            else
                foreach (CategorySearch s in cats)
                    if (s.nCat == HashCat)
                    {
                        if (s.nEvts == null || s.nEvts.Length == 0) // all events
                        {
                            catOk = true;
                            break;
                        }
                        foreach (int x in s.nEvts) // event check
                            if (x == HashEvt)
                            {
                                catOk = true;
                                // This break only leaves the event loop; the outer category loop
                                // keeps scanning, which cannot turn a true catOk back to false.
                                break;
                            }
                    }

            // Both checks must pass. Example: users {5, 9} with HashUser 9 gives userOk true; cats
            // [{nCat 3, nEvts {7}}] with HashCat 3 and HashEvt 8 leaves catOk false, so the entry
            // is rejected; with HashEvt 7 it is accepted.
            if (!catOk)
                return false;
            else
                return userOk;
        }

        // Properties of this entry
        internal int HashUser { get { return m_nHashUser; } set { m_nHashUser = value; } }
        internal int HashCat { get { return m_nHashCat; } set { m_nHashCat = value; } }
        internal int HashEvt { get { return m_nHashEvt; } set { m_nHashEvt = value; } }

        /// <summary>
        /// True only when the timestamp, variable part, index part and file position checks of the
        /// base all hold; &amp;&amp; stops at the first one that fails.
        /// </summary>
        internal bool Valid
        {
            get
            {
                return TimeStampCheckOk && VariableEntryValid && IndexEntryValid && PositionLikeSaved;
            }
        }

        /// <summary>
        /// reads the binary entry from disk and checks length and checksum
        /// </summary>
        /// <param name="param">contains the reader and read parameters, return value is set if no error occurs</param>
        /// <returns>true if entry is valid</returns>
        protected override ReadDataFileResult ReadTheEntry(ReadWriteEntryParameter param)
        {
            // The position, checksum and length counters are copied into locals and written back
            // to param only at the end, so any early return leaves param exactly as it came in.
            BinaryReader reader = param.Reader;
            int nPos = param.Pos;
            int nCheckSum = param.CheckSum;
            int nCheckLen = param.CheckLen;

            // The raw double is kept in TimeStampVariable for the base's timestamp check and
            // hashed as that double, so it matches the hash WriteTheEntry made before converting;
            // only the copy in TheEntry is a DateTime.
            TimeStampVariable = reader.ReadDouble();
            nCheckSum += MyHash.HashOfDouble(TimeStampVariable, ++nPos);
            TheEntry.TimeStamp = Internals.PInvokeOPCClient.OPCClient.CheckedDoubleToDateTime(TimeStampVariable);

            // Read all parameters and check length
            TheEntry.EntryType = (LoggingEntryTypes)reader.ReadInt32();
            // The entry type is hashed as the int read from the file, at the position right after
            // the timestamp, as WriteTheEntry did.
            nCheckSum += MyHash.HashOfInt((int)TheEntry.EntryType, ++nPos);

            String sVal;

            // The six strings follow the order WriteTheEntry used: category name, category text,
            // event name, event text, user, formatted text. ReadString gets the checksum, length
            // and position by reference, and a false result ends the read with InvalidEntryLength.
            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            TheEntry.CatName = sVal;

            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            // Receives the CatDef.Text that WriteTheEntry saved, so the text shown later is the
            // one current at write time.
            TheEntry.StoredCatText = sVal;

            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            TheEntry.EvtName = sVal;

            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            // Likewise receives the EvtDef.Text saved at write time.
            TheEntry.StoredEvtText = sVal;

            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            TheEntry.User = sVal;

            if (!ReadString(reader, out sVal, ref nCheckSum, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            TheEntry.FormattedLogText = sVal;

            // Number of logging parameters
            int nParams = reader.ReadInt32();
            // The count is hashed before any parameter so its position matches the writer, which
            // hashed it right after the formatted text.
            nCheckSum += MyHash.HashOfInt(nParams, ++nPos);
            // Check size, read all params and check length
            if (nParams > 0)
            {
                TheEntry.Params = new LoggingParameter[nParams];
                for (int i = 0; i < nParams; i++)
                {
                    int nCheck;
                    // The parameter's hash share is added even when its read fails, but the
                    // failing result returns before param is updated, so that partial sum goes
                    // nowhere.
                    ReadDataFileResult res = ReadParameter(reader, out TheEntry.Params[i], out nCheck, ref nCheckLen, ref nPos);
                    nCheckSum += nCheck;
                    if (res != ReadDataFileResult.Succeeded)
                        return res;
                    // Each parameter is linked to TheEntry.EvtDef only after its own read
                    // succeeded.
                    TheEntry.Params[i].InternalEvent = TheEntry.EvtDef;
                }
            }

            // Publishing the counters here lets the caller carry on with the next section at the
            // right position and with the running sums.
            param.Pos = nPos;
            param.CheckSum = nCheckSum;
            param.CheckLen = nCheckLen;

            return ReadDataFileResult.Succeeded;
        }

        /// <summary>
        /// writes the TheEntry to binary file
        /// </summary>
        /// <param name="wv"> the writer to write to</param>
        /// <returns>int for check sum</returns>
        protected override int WriteTheEntry(BinaryWriter wv)
        {
            // Both counters start at 0, so positions run 1 for the timestamp, 2 for the entry
            // type, 3 to 8 for the six strings and 9 for the parameter count, with parameters
            // going on from 10; ReadTheEntry must hash the same fields in this order to reproduce
            // the sum.
            int nCheckSum = 0;
            int nPos = 0;

            // The timestamp is stored as the converter's double; ReadTheEntry turns it back with
            // CheckedDoubleToDateTime and hashes the same double.
            double timeStamp = Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(TheEntry.TimeStamp);
            wv.Write(timeStamp);
            nCheckSum += MyHash.HashOfDouble(timeStamp, ++nPos);

            // Write EntryType and Name of Category
            wv.Write((int)TheEntry.EntryType);
            nCheckSum += MyHash.HashOfInt((int)TheEntry.EntryType, ++nPos);
            // WriteString gets the already incremented position by value, so each string uses
            // exactly one position and returns its hash.
            nCheckSum += WriteString(wv, TheEntry.CatName, ++nPos);

            // write the stored text for the category
            nCheckSum += WriteString(wv, TheEntry.CatDef.Text, ++nPos);

            // Write Name of Event
            nCheckSum += WriteString(wv, TheEntry.EvtName, ++nPos);
            // write the stored text for the event
            nCheckSum += WriteString(wv, TheEntry.EvtDef.Text, ++nPos);

            // write the user name
            nCheckSum += WriteString(wv, TheEntry.User, ++nPos);
            // write all already processed text to be displayed (for performance reasons while displaying)
            nCheckSum += WriteString(wv, TheEntry.FormattedLogText, ++nPos);

            // write number of logging parameters
            wv.Write(TheEntry.Params.Length);
            // The written length is what ReadTheEntry uses to size its Params array, so it must
            // equal the number of WriteParameter calls that follow.
            nCheckSum += MyHash.HashOfInt(TheEntry.Params.Length, ++nPos);

            // write all parameters
            foreach (LoggingParameter p in TheEntry.Params)
                nCheckSum += WriteParameter(wv, p, ref nPos);

            return nCheckSum;
        }

        #region Read and write logging params ---------------------------------------
        /// <summary>
        /// Writes a four-field header (type, index, name, text) and then a value whose form depends
        /// on the type, returning the sum of their positional hashes. The header bytes are written
        /// before they are hashed, but the hash positions follow the same field order ReadParameter
        /// reads them in.
        /// </summary>
        private int WriteParameter(BinaryWriter wv, LoggingParameter param, ref int nPos)
        {
            // 1.) Write ParamType  2.) Write ParamIndex  3.) Write the name of the parameter 
            // 4.) Write the already calculated text to be displayed
            wv.Write((int)param.ParamType);
            wv.Write(param.Index);
            wv.Write(param.Name);
            wv.Write(param.Text);

            int nHash = 0;
            nHash += MyHash.HashOfInt((int)param.ParamType, ++nPos);
            nHash += MyHash.HashOfInt(param.Index, ++nPos);
            nHash += MyHash.HashOfString(param.Name, ++nPos);
            nHash += MyHash.HashOfString(param.Text, ++nPos);

            // for user defined parameter simply write
            switch (param.ParamType)
            {
                // UserDefined and ItemValue share the tagged encoding from WriteObjectToBinFile,
                // which ReadParameter decodes with ReadObjectFromBinFile.
                case ParamTypes.UserDefined:
                    nHash += WriteObjectToBinFile(wv, param.Value, ref nPos);
                    break;

                // item value: simply write the value and check the length
                case ParamTypes.ItemValue:
                    nHash += WriteObjectToBinFile(wv, param.Value, ref nPos);
                    break;

                // item text and global text -> save just item id or global text
                case ParamTypes.ItemText:
                case ParamTypes.LocalizedText:
                    // Only the text form of Source is saved; ReadParameter puts that string into
                    // Value, so after loading Value holds this text and not the Source object.
                    string Name = param.Source.ToString();
                    wv.Write(Name);
                    nHash += MyHash.HashOfString(Name, ++nPos);
                    break;
            }

            // A ParamType other than these four writes nothing after the header; ReadParameter
            // answers such a type with InvalidEntryLength.
            return nHash;
        }

        /// <summary>
        /// handles all basic list, array and simple types to write into binary file
        /// </summary>
        /// <param name="wf">binaryWriter</param>
        /// <param name="objValueToWrite">object to write</param>
        /// <returns>check sum of the written data</returns>
        private int WriteObjectToBinFile(BinaryWriter wf, object objValueToWrite, ref int nPos)
        {
            // write <null> if value is null
            if (objValueToWrite == null)
                objValueToWrite = "<null>";

            // A null value is stored as the string "<null>" and comes back as that string. Arrays
            // have TypeCode.Object, which together with the Array check sends them to WriteArray;
            // everything else, including non-array objects, goes to WriteValue.
            TypeCode objTC = Type.GetTypeCode(objValueToWrite.GetType());

            // write an array or a simple value
            if (objTC == TypeCode.Object && objValueToWrite is Array)
                return WriteArray(wf, objValueToWrite, ref nPos);
            else
                return WriteValue(wf, objValueToWrite, ref nPos);
        }


        /// <summary>
        /// write the simple value of the object into the binary file
        /// </summary>
        /// <param name="bw"> the binary writer to write into</param>
        /// <param name="objValueToWrite">the object which should be written</param>
        /// <returns>check sum of the written data</returns>
        private int WriteValue(BinaryWriter bw, object objValueToWrite, ref int nPos)
        {
            // Layout is the TypeCode as int, an element count of 1, then the value. Example: the
            // int 42 writes 9 (TypeCode.Int32), 1 and 42, three 4-byte fields hashed at three
            // consecutive positions.
            TypeCode objTC = Type.GetTypeCode(objValueToWrite.GetType());
            int nHash = 0;
            bw.Write((int)objTC);
            nHash += MyHash.HashOfInt((int)objTC, ++nPos);
            bw.Write(1);
            nHash += MyHash.HashOfInt(1, ++nPos);
            switch (objTC)
            {
                case TypeCode.Boolean:
                    bw.Write((bool)objValueToWrite);
                    nHash += MyHash.HashOfBool((bool)objValueToWrite, ++nPos);
                    break;

                case TypeCode.SByte:
                case TypeCode.Char:
                    // SByte and Char are both stored as a char; a negative sbyte is cast through
                    // char, so -1 becomes U+FFFF, and ReadValue hands it back as a char, not an
                    // sbyte.
                    char chValue = (objValueToWrite is sbyte) ? (char)(sbyte)objValueToWrite : (char)objValueToWrite;
                    bw.Write(chValue);
                    nHash += MyHash.HashOfChar(chValue, ++nPos);
                    break;

                case TypeCode.Byte:
                    bw.Write((byte)objValueToWrite);
                    nHash += MyHash.HashOfByte((byte)objValueToWrite, ++nPos);
                    break;

                case TypeCode.DateTime:
                    // Stored and hashed as the converter's double, the same form ReadValue reads
                    // and hashes before turning it back into a DateTime.
                    double date = PInvokeOPCClient.OPCClient.DateTimeToDouble((DateTime)objValueToWrite);
                    bw.Write(date);
                    nHash += MyHash.HashOfDouble(date, ++nPos);
                    break;

                case TypeCode.Double:
                    bw.Write((double)objValueToWrite);
                    nHash += MyHash.HashOfDouble((double)objValueToWrite, ++nPos);
                    break;

                case TypeCode.Int16:
                    bw.Write((Int16)objValueToWrite);
                    nHash += MyHash.HashOfShort((Int16)objValueToWrite, ++nPos);
                    break;

                case TypeCode.Int32:
                    bw.Write((Int32)objValueToWrite);
                    nHash += MyHash.HashOfInt((Int32)objValueToWrite, ++nPos);
                    break;

                case TypeCode.Int64:
                    bw.Write((Int64)objValueToWrite);
                    nHash += MyHash.HashOfLong((Int64)objValueToWrite, ++nPos);
                    break;

                case TypeCode.Single:
                    bw.Write((float)objValueToWrite);
                    nHash += MyHash.HashOfFloat((float)objValueToWrite, ++nPos);
                    break;

                case TypeCode.String:
                    bw.Write((string)objValueToWrite);
                    nHash += MyHash.HashOfString((string)objValueToWrite, ++nPos);
                    break;

                case TypeCode.UInt16:
                    bw.Write((UInt16)objValueToWrite);
                    nHash += MyHash.HashOfUShort((UInt16)objValueToWrite, ++nPos);
                    break;

                case TypeCode.UInt32:
                    bw.Write((UInt32)objValueToWrite);
                    nHash += MyHash.HashOfUInt((UInt32)objValueToWrite, ++nPos);
                    break;

                case TypeCode.UInt64:
                    bw.Write((UInt64)objValueToWrite);
                    nHash += MyHash.HashOfULong((UInt64)objValueToWrite, ++nPos);
                    break;

                default:
                    // Types without a case, such as Decimal or a non-array object, keep their real
                    // TypeCode in the header but store the int 0 in place of the value;
                    // ReadValue's default reads that int back.
                    bw.Write(0);
                    nHash += MyHash.HashOfInt(0, ++nPos);
                    break;
            }
            return nHash;
        }

        /// <summary>
        /// write all data values into the binary file
        /// </summary>
        /// <param name="bw">binary writer</param>
        /// <param name="objValueToWrite"></param>
        /// <returns>check sum of the written data or 0, if not written</returns>
        private int WriteArray(BinaryWriter bw, object objValueToWrite, ref int nPos)
        {
            try
            {
                int nHash = 0;
                // The element type comes from element 0, so an empty array throws here; the catch
                // logs it and writes the default shape instead.
                object objRef = (objValueToWrite as Array).GetValue(0);
                // For an object[] holding 1 and 2, element 0 gives Int32, both elements pass
                // IsWritableArrayElement, and the array is written like an int[] and read back as
                // Int32[].
                TypeCode objTC = Type.GetTypeCode(objRef.GetType());
                int nArrayLength = (objValueToWrite as Array).Length;

                // All elements are checked before anything is written.
                foreach (object objElement in (objValueToWrite as Array))
                    if (!IsWritableArrayElement(objElement, objTC))
                        throw new InvalidCastException("Array elements do not match the type of the first element.");

                // Each branch writes the TypeCode, the length and then every element in index
                // order; ReadObjectFromBinFile picks ReadArray only for a length above 1, so a
                // one-element array comes back as a single value.
                switch (objTC)
                {
                    // simple types
                    case TypeCode.Boolean:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            bool objValue = (bool)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfBool(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Byte:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            byte objValue = (byte)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfByte(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.SByte:
                    // As in WriteValue, sbyte and char elements are both written as char, so the
                    // array loads as char[].
                    case TypeCode.Char:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            object objElem = (objValueToWrite as Array).GetValue(i);
                            char objValue = (objElem is sbyte) ? (char)(sbyte)objElem : (char)objElem;
                            bw.Write(objValue);
                            nHash += MyHash.HashOfChar(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.DateTime:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            DateTime dtTemp = (DateTime)(objValueToWrite as Array).GetValue(i);
                            double objValue = PInvokeOPCClient.OPCClient.DateTimeToDouble(dtTemp);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfDouble(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Double:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            double objValue = (double)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfDouble(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Int16:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            Int16 objValue = (Int16)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfShort(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Int32:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            Int32 objValue = (Int32)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfInt(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Int64:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            Int64 objValue = (Int64)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfLong(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.Single:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            float objValue = (float)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfFloat(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.String:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            // Elements are written through ToString; IsWritableArrayElement has
                            // already turned away null elements for this type.
                            string objValue = (objValueToWrite as Array).GetValue(i).ToString();
                            bw.Write(objValue);
                            nHash += MyHash.HashOfString(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.UInt16:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            UInt16 objValue = (UInt16)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfUShort(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.UInt32:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            UInt32 objValue = (UInt32)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfUInt(objValue, ++nPos);
                        }
                        break;

                    case TypeCode.UInt64:
                        bw.Write((int)objTC);
                        bw.Write(nArrayLength);
                        nHash += MyHash.HashOfInt((int)objTC, ++nPos);
                        nHash += MyHash.HashOfInt(nArrayLength, ++nPos);
                        for (int i = 0; i < nArrayLength; i++)
                        {
                            UInt64 objValue = (UInt64)(objValueToWrite as Array).GetValue(i);
                            bw.Write(objValue);
                            nHash += MyHash.HashOfULong(objValue, ++nPos);
                        }
                        break;

                    default:
                        // Element types without a case (Object, DBNull, Decimal, which
                        // IsWritableArrayElement lets through) write the same type 0, count 1, int
                        // 0 shape as the catch block, which the reader loads as the int 0.
                        bw.Write(0);
                        bw.Write(1);
                        bw.Write(0);
                        nHash += MyHash.HashOfInt(0, ++nPos);
                        nHash += MyHash.HashOfInt(1, ++nPos);
                        nHash += MyHash.HashOfInt(0, ++nPos);
                        break;
                }
                return nHash;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the default shape (type 0, count 1, int 0) is
                // written, so the reader stays in step.
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                    "Logging.SaveExtBinaryProblem", ex, ex.Message);

                int nHashDefault = 0;
                bw.Write(0);
                bw.Write(1);
                bw.Write(0);
                nHashDefault += MyHash.HashOfInt(0, ++nPos);
                nHashDefault += MyHash.HashOfInt(1, ++nPos);
                nHashDefault += MyHash.HashOfInt(0, ++nPos);
                return nHashDefault;
            }
        }

        /// <summary>
        /// tells whether an array element can be written with the element type of the array
        /// </summary>
        private static bool IsWritableArrayElement(object objElem, TypeCode objTC)
        {
            // Checks one element against the type taken from element 0. Object, DBNull and Decimal
            // accept anything because WriteArray's default branch writes no elements; String only
            // needs a non-null element since it is written through ToString; SByte and Char accept
            // either type because both are written as char; every other type needs exactly the
            // same TypeCode.
            switch (objTC)
            {
                case TypeCode.Object:
                case TypeCode.DBNull:
                case TypeCode.Decimal:
                    return true;
                case TypeCode.String:
                    return objElem != null;
                case TypeCode.SByte:
                case TypeCode.Char:
                    return objElem is sbyte || objElem is char;
                default:
                    return objElem != null && Type.GetTypeCode(objElem.GetType()) == objTC;
            }
        }



        /// <summary>
        /// read logging parameter from file
        /// </summary>
        /// <param name="rv">the binary reader</param>
        /// <param name="param">logging parameter to read into</param>
        /// <param name="nCheck">the check sum value</param>
        /// <returns>success or failure</returns>
        private ReadDataFileResult ReadParameter(BinaryReader rv, out LoggingParameter param, out int nCheck, ref int nCheckLen, ref int nPos)
        {
            // nCheck collects only this parameter's hashes, while nCheckLen and nPos are shared
            // with the caller by reference.
            nCheck = 0;
            // The parameter is created before anything is read, so the out value is never null,
            // even when the method returns a failure.
            param = new LoggingParameter(true);

            int readValue = rv.ReadInt32();
            param.ParamType = (ParamTypes)readValue;
            nCheck += MyHash.HashOfInt((int)param.ParamType, ++nPos);

            param.Index = rv.ReadInt32();
            nCheck += MyHash.HashOfInt(param.Index, ++nPos);

            string Name;

            // Name and text are the two header strings WriteParameter wrote after type and index;
            // the text goes into StoredText.
            if (!ReadString(rv, out Name, ref nCheck, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            param.Name = Name;

            if (!ReadString(rv, out Name, ref nCheck, ref nCheckLen, ref nPos))
                return ReadDataFileResult.InvalidEntryLength;
            param.StoredText = Name;

            switch (param.ParamType)
            {
                // UserDefined parameter -> simple object
                case ParamTypes.UserDefined:
                // Fixed item value -> simple object
                case ParamTypes.ItemValue:
                    object objValueToRead;
                    // Value is set only on success, so a failed read leaves Value as the
                    // constructor made it.
                    ReadDataFileResult res = ReadObjectFromBinFile(rv, out objValueToRead, ref nCheck, ref nCheckLen, ref nPos);
                    // activate as late as possible
                    if (res == ReadDataFileResult.Succeeded)
                        param.Value = objValueToRead;
                    return res;

                case ParamTypes.ItemText:
                case ParamTypes.LocalizedText:
                    // These two types were written as Source's text; that string becomes Value.
                    if (!ReadString(rv, out Name, ref nCheck, ref nCheckLen, ref nPos))
                        return ReadDataFileResult.InvalidEntryLength;
                    param.Value = Name;
                    return ReadDataFileResult.Succeeded;
            }

            // Any other ParamType read from the file is treated as a broken entry.
            return ReadDataFileResult.InvalidEntryLength;
        }


        /// <summary>
        /// handles all basic list, array and simple types to read from binary file
        /// </summary>
        /// <param name="br">binaryReader</param>
        /// <param name="objValueToRead">object read</param>
        /// <returns>success or invalid entry length</returns>
        private ReadDataFileResult ReadObjectFromBinFile(BinaryReader br, out object objValueToRead, ref int nCheck, ref int nCheckLen, ref int nPos)
        {
            // The stream position before and after the value gives the bytes it took, which are
            // added to nCheckLen and compared with LenInOther, so BaseStream must support
            // Position. The check comes after the read, so an oversized value is already consumed
            // when it is rejected.
            long x1 = br.BaseStream.Position;

            int ValueType = br.ReadInt32();
            nCheck += MyHash.HashOfInt(ValueType, ++nPos);

            TypeCode objTC = (TypeCode)ValueType;

            int nArrayLength = br.ReadInt32();
            nCheck += MyHash.HashOfInt(nArrayLength, ++nPos);

            // A count above 1 means an array; a count of 1 or less reads a single value of the
            // given type.
            if (nArrayLength > 1)
                nCheck += ReadArray(br, objTC, nArrayLength, out objValueToRead, ref nPos);
            else
                nCheck += ReadValue(br, objTC, nArrayLength, out objValueToRead, ref nPos);


            long x2 = br.BaseStream.Position;

            // Example: an Int32 value takes 4 + 4 + 4 = 12 bytes for type code, count and value,
            // so nCheckLen grows by 12.
            nCheckLen += (int)(x2 - x1);
            if (nCheckLen > LenInOther)
                return ReadDataFileResult.InvalidEntryLength;

            return ReadDataFileResult.Succeeded;
        }

        /// <summary>
        /// reads a value from binary file depending on the tc
        /// </summary>
        /// <param name="br">binary reader</param>
        /// <param name="tc">TypeCode for reading the value with continue operator on it</param>
        /// <param name="objValueToRead">value of read object</param>
        /// <returns>check sum of the value which was read</returns>
        private int ReadValue(BinaryReader br, TypeCode tc, int nLen, out object objValueToRead, ref int nPos)
        {
            objValueToRead = null;
            try
            {
                // Each case mirrors WriteValue and hashes the stored form at the next position,
                // such as the raw double for a DateTime before conversion.
                switch (tc)
                {
                    // simple type
                    case TypeCode.Boolean:
                        bool objValueTemp1 = br.ReadBoolean();
                        objValueToRead = objValueTemp1;
                        return MyHash.HashOfBool(objValueTemp1, ++nPos);

                    case TypeCode.Char:
                    case TypeCode.SByte:
                        // SByte values were written as char, so both codes read a char.
                        char objValueTemp2 = br.ReadChar();
                        objValueToRead = objValueTemp2;
                        return MyHash.HashOfChar(objValueTemp2, ++nPos);

                    case TypeCode.Byte:
                        byte objValueTemp3 = br.ReadByte();
                        objValueToRead = objValueTemp3;
                        return MyHash.HashOfByte(objValueTemp3, ++nPos);

                    case TypeCode.DateTime:
                        double objValueTemp4a = br.ReadDouble();
                        objValueToRead = PInvokeOPCClient.OPCClient.CheckedDoubleToDateTime(objValueTemp4a);
                        return MyHash.HashOfDouble(objValueTemp4a, ++nPos);

                    case TypeCode.Double:
                        double objValueTemp4 = br.ReadDouble();
                        objValueToRead = objValueTemp4;
                        return MyHash.HashOfDouble(objValueTemp4, ++nPos);

                    case TypeCode.Int16:
                        Int16 objValueTemp5 = br.ReadInt16();
                        objValueToRead = objValueTemp5;
                        return MyHash.HashOfShort(objValueTemp5, ++nPos);

                    case TypeCode.Int32:
                        Int32 objValueTemp6 = br.ReadInt32();
                        objValueToRead = objValueTemp6;
                        return MyHash.HashOfInt(objValueTemp6, ++nPos);

                    case TypeCode.Int64:
                        Int64 objValueTemp7 = br.ReadInt64();
                        objValueToRead = objValueTemp7;
                        return MyHash.HashOfLong(objValueTemp7, ++nPos);

                    case TypeCode.Single:
                        Single objValueTemp8 = br.ReadSingle();
                        objValueToRead = objValueTemp8;
                        return MyHash.HashOfFloat(objValueTemp8, ++nPos);


                    case TypeCode.String:
                        string objValueTemp9 = br.ReadString();
                        objValueToRead = objValueTemp9;
                        return MyHash.HashOfString(objValueTemp9, ++nPos);

                    case TypeCode.UInt16:
                        UInt16 objValueTemp10 = br.ReadUInt16();
                        objValueToRead = objValueTemp10;
                        return MyHash.HashOfUShort(objValueTemp10, ++nPos);

                    case TypeCode.UInt32:
                        UInt32 objValueTemp11 = br.ReadUInt32();
                        objValueToRead = objValueTemp11;
                        return MyHash.HashOfUInt(objValueTemp11, ++nPos);

                    case TypeCode.UInt64:
                        UInt64 objValueTemp12 = br.ReadUInt64();
                        objValueToRead = objValueTemp12;
                        return MyHash.HashOfULong(objValueTemp12, ++nPos);

                    default:
                        // Reads the int placeholder that WriteValue and WriteArray write for
                        // unsupported types and hashes 0, the value the writer hashed for it.
                        int objValueTemp0 = br.ReadInt32();
                        objValueToRead = objValueTemp0;
                        return MyHash.HashOfInt(0, ++nPos);
                }
            }
            catch (Exception ex)
            {
                // Read errors, such as the end of the stream, are logged; the method then returns
                // 0 as its hash share and leaves the value null, and ReadObjectFromBinFile still
                // reports success if the length fits.
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                    "Logging.LoadExtBinaryProblem", ex, ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// reads an list of all arrays with different types
        /// </summary>
        /// <param name="br">binary reader</param>
        /// <param name="tc">type of object to read</param>
        /// <param name="nLen">length of array</param>
        /// <param name="objValueToRead">value of object</param>
        /// <returns>check sum of the read object</returns>
        private int ReadArray(BinaryReader br, TypeCode tc, int nLen, out object objValueToRead, ref int nPos)
        {
            // Allocates a typed array of nLen elements and fills it in the order WriteArray wrote
            // them, hashing each element at the next position; Char and SByte both load as char[].
            objValueToRead = null;
            try
            {
                // read in a big list depending on the type of array
                switch (tc)
                {
                    // simple types
                    case TypeCode.Boolean:
                        int nHash1 = 0;
                        bool[] boolArray = new bool[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            boolArray[i] = br.ReadBoolean();
                            nHash1 += MyHash.HashOfBool(boolArray[i], ++nPos);
                        }
                        objValueToRead = boolArray;
                        return nHash1;

                    case TypeCode.Byte:
                        int nHash2 = 0;
                        byte[] byteArray = new byte[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            byteArray[i] = br.ReadByte();
                            nHash2 += MyHash.HashOfByte(byteArray[i], ++nPos);
                        }
                        objValueToRead = byteArray;
                        return nHash2;

                    case TypeCode.SByte:
                    case TypeCode.Char:
                        int nHash3 = 0;
                        char[] charArray = new char[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            charArray[i] = br.ReadChar();
                            nHash3 += MyHash.HashOfChar(charArray[i], ++nPos);
                        }
                        objValueToRead = charArray;
                        return nHash3;

                    case TypeCode.DateTime:
                        int nHash4 = 0;
                        DateTime[] DateArray = new DateTime[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            double dbRead = br.ReadDouble();
                            DateArray[i] = PInvokeOPCClient.OPCClient.CheckedDoubleToDateTime(dbRead);
                            nHash4 += MyHash.HashOfDouble(dbRead, ++nPos);
                        }
                        objValueToRead = DateArray;
                        return nHash4;

                    case TypeCode.Double:
                        int nHash5 = 0;
                        double[] doubleArray = new double[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            doubleArray[i] = br.ReadDouble();
                            nHash5 += MyHash.HashOfDouble(doubleArray[i], ++nPos);
                        }
                        objValueToRead = doubleArray;
                        return nHash5;

                    case TypeCode.Int16:
                        int nHash6 = 0;
                        Int16[] Int16Array = new Int16[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            Int16Array[i] = br.ReadInt16();
                            nHash6 += MyHash.HashOfShort(Int16Array[i], ++nPos);
                        }
                        objValueToRead = Int16Array;
                        return nHash6;

                    case TypeCode.Int32:
                        int nHash7 = 0;
                        Int32[] Int32Array = new Int32[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            Int32Array[i] = br.ReadInt32();
                            nHash7 += MyHash.HashOfInt(Int32Array[i], ++nPos);
                        }
                        objValueToRead = Int32Array;
                        return nHash7;

                    case TypeCode.Int64:
                        int nHash8 = 0;
                        Int64[] Int64Array = new Int64[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            Int64Array[i] = br.ReadInt64();
                            nHash8 += MyHash.HashOfLong(Int64Array[i], ++nPos);
                        }
                        objValueToRead = Int64Array;
                        return nHash8;

                    case TypeCode.Single:
                        int nHash9 = 0;
                        float[] SingleArray = new float[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            SingleArray[i] = br.ReadSingle();
                            nHash9 += MyHash.HashOfFloat(SingleArray[i], ++nPos);
                        }
                        objValueToRead = SingleArray;
                        return nHash9;

                    case TypeCode.String:
                        int nHash10 = 0;
                        string[] StringArray = new string[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            StringArray[i] = br.ReadString();
                            nHash10 += MyHash.HashOfString(StringArray[i], ++nPos);
                        }
                        objValueToRead = StringArray;
                        return nHash10;

                    case TypeCode.UInt16:
                        int nHash11 = 0;
                        UInt16[] UInt16Array = new UInt16[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            UInt16Array[i] = br.ReadUInt16();
                            nHash11 += MyHash.HashOfUShort(UInt16Array[i], ++nPos);
                        }
                        objValueToRead = UInt16Array;
                        return nHash11;

                    case TypeCode.UInt32:
                        int nHash12 = 0;
                        UInt32[] UInt32Array = new UInt32[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            UInt32Array[i] = br.ReadUInt32();
                            nHash12 += MyHash.HashOfUInt(UInt32Array[i], ++nPos);
                        }
                        objValueToRead = UInt32Array;
                        return nHash12;

                    case TypeCode.UInt64:
                        int nHash13 = 0;
                        UInt64[] UInt64Array = new UInt64[nLen];
                        for (int i = 0; i < nLen; i++)
                        {
                            UInt64Array[i] = br.ReadUInt64();
                            nHash13 += MyHash.HashOfULong(UInt64Array[i], ++nPos);
                        }
                        objValueToRead = UInt64Array;
                        return nHash13;

                    default:    // don't read it into an object!
                        // Reads nothing for an unknown element code; WriteArray only writes a
                        // count above 1 together with a supported code, so it never produces this
                        // case.
                        return MyHash.HashOfInt(0, ++nPos);
                }
            }
            catch (Exception ex)
            {
                // On failure any partly filled array is dropped, the value is null and 0 is
                // returned as the hash share.
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                    "Logging.LoadExtBinaryProblem", ex, ex.Message);

                objValueToRead = null;
                return 0;
            }
        }


        #endregion Read and write logging params ---------------------------------------

        #region BinaryEntryBase

        internal override DateTime TheEntryTimestamp { get { return TheEntry.TimeStamp; } }
        internal override int IndexDataSize { get { return IndexDataLength; } }

        /// <summary>
        /// Maps the base's int entry type to LoggingEntryTypes in both directions; the enum cast
        /// keeps an int that has no named value as it is.
        /// </summary>
        internal override int EntryType
        {
            get { return (int)TheEntry.EntryType; }
            set { TheEntry.EntryType = (LoggingEntryTypes)value; }
        }

        /// <summary>
        /// Appends this class's index fields at nStartAt, after what the base packed before: hashes
        /// of the user, the category name and the event name, then the LCID bytes.
        /// GetIndexedEntries reads them back as four ints in this order, so the two methods must
        /// change together.
        /// </summary>
        protected override int AddIndexedEntries(byte[] byFixed, int nStartAt)
        {
            // Write UserName partially
            byte[] byUser = MyHash.ByteHashOfString(TheEntry.User);
            nStartAt = BinaryEntry.PackToArray(byFixed, byUser, nStartAt);
            // Write Category
            byte[] byCat = MyHash.ByteHashOfString(TheEntry.CatDef.Name);
            nStartAt = BinaryEntry.PackToArray(byFixed, byCat, nStartAt);
            // Write Event
            byte[] byEvt = MyHash.ByteHashOfString(TheEntry.EvtDef.Name);
            nStartAt = BinaryEntry.PackToArray(byFixed, byEvt, nStartAt);
            // Write the LCID
            byte[] byLcid = BitConverter.GetBytes(TheEntry.LCID);
            nStartAt = BinaryEntry.PackToArray(byFixed, byLcid, nStartAt);

            return nStartAt;
        }

        /// <summary>
        /// Reads the four ints in the order AddIndexedEntries packed them; ExtractIntFromArray
        /// advances nStartAt, and the final offset goes back to the base.
        /// </summary>
        protected override int GetIndexedEntries(byte[] byEntry, int nStartAt)
        {
            // Hash of three user name strings (will be faster than compare the string itself)
            HashUser = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            HashCat = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            HashEvt = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);
            TheEntry.LCID = BinaryEntry.ExtractIntFromArray(byEntry, ref nStartAt);

            return nStartAt;
        }

        /// <summary>
        /// This helper and GetTimeStamp work on raw bytes with this class's IndexDataLength, so an
        /// index record can be read and its timestamp taken without building an entry object.
        /// </summary>
        internal static byte[] ReadIndexEntryBytes(BinaryReader r)
        {
            return BinaryEntry.ReadIndexEntryBytes(r, IndexDataLength);
        }

        internal static double GetTimeStamp(byte[] byFirst)
        {
            return BinaryEntry.GetTimeStamp(byFirst, IndexDataLength);
        }
        #endregion
        

    }
}
