using System;
using System.IO;
using MelveLor.Alarm;
using MelveLor.Internals.Project;
using MelveLor.Internals.PInvokeOPCClient;

namespace MelveLor.Internals.Alarm
{
    /// <summary>
    /// Metainformation of historical alarm archive
    /// </summary>
    internal class HistoricalInfoHeader
    {
        uint uiAlarmCounter = 0;
        DateTime dtMinTime = DateTime.MinValue;
        DateTime dtMaxTime = DateTime.MinValue;
        int nMinPriority = 0;
        int nMaxPriority = 0;
        AlarmStates alStates = AlarmStates.None;
        /// <summary>
        /// A fresh header uses -1 as the priority value meaning "no entries yet". The field
        /// initializers of 0 are overwritten.
        /// </summary>
        internal HistoricalInfoHeader()
        {
            ClearValues();
        }

        internal HistoricalInfoHeader(HistoricalInfoHeader info)
        {
            if (info != null)
            {
                AlarmCounter = info.AlarmCounter;
                MinTime = info.MinTime;
                MaxTime = info.MaxTime;
                MinPriority = info.MinPriority;
                MaxPriority = info.MaxPriority;
                States = info.States;
            }
            else
            {
                AlarmCounter = 0;
                MinTime = DateTime.MinValue;
                MaxTime = DateTime.MinValue;
                MinPriority = -1;
                MaxPriority = -1;
                States = AlarmStates.None;
            }
        }
        internal void ClearValues()
        {
            AlarmCounter = 0;
            MinTime = DateTime.MinValue;
            MaxTime = DateTime.MinValue;
            MinPriority = -1;
            MaxPriority = -1;
            States = AlarmStates.None;
        }

        internal uint AlarmCounter
        {
            get { return uiAlarmCounter; }
            set { uiAlarmCounter = value; }
        }       
        internal DateTime MinTime
        {
            get { return dtMinTime; }
            set { dtMinTime = value; }
        }
        internal DateTime MaxTime
        {
            get { return dtMaxTime; }
            set { dtMaxTime = value; }
        }
        internal int MinPriority
        {
            get { return nMinPriority; }
            set { nMinPriority = value; }
        }
        internal int MaxPriority
        {
            get { return nMaxPriority; }
            set { nMaxPriority = value; }
        }
        internal AlarmStates States
        {
            get { return alStates; }
            set { alStates = value; }
        }

        /// <summary>
        /// Reads only the Info time range of an XML archive. Returns false if no Info element
        /// exists, leaving dtFrom and dtTo unchanged.
        /// </summary>
        internal static bool TimeSpan(string strFileName, ref DateTime dtFrom, ref DateTime dtTo)
        {
            bool bRet = false;
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(strFileName);
                reader.XmlResolver = null;
                reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                while (reader.Read())
                {
                    if (reader.Name == "Info")
                    {
                        break;
                    }
                }
                if (reader.Name == "Info")
                {
                    dtFrom = MelveLor.Internals.XML.XMLTools.ReadDTAttribute(reader, "FirstEntry");
                    dtTo = MelveLor.Internals.XML.XMLTools.ReadDTAttribute(reader, "LastEntry");
                    bRet = true;
                }
                reader.Close();
            }
            return bRet;
        }
    }

    /// <summary>
    ///     Header of the binary index file(s)
    /// </summary>
    /// <remarks>
    ///     The base class stores all the meta info that needs to be stored in the head of an index file,
    ///     while the derived class holds all the info for writing (remains of RaldeRen Logging Implementation).
    /// </remarks>
    internal class AlarmStorageBinaryIndex : HistoricalInfoHeader
    {
        internal const int Version = 2; // Next version
        /// <summary>
        /// Bytes before the two time doubles: the data-position int and the version int.
        /// ReadMinMaxTime seeks this far.
        /// </summary>
        internal const int BytesToTimes = 2 * sizeof(int); // Version incl. reserved
        #region Attributes - Public
        #region Writing
        /// <summary>
        ///     Safes all the valuable information to the current file.
        /// </summary>
        /// <remarks>
        ///     First the head data will be written in specific format to file:
        ///     <list type="bullet">
        ///         <item>
        ///             <term>int: first version, second version</term>
        ///             <description>for backward compatibility</description>
        ///         </item>
        ///         <item>
        ///             <term>2x double: max time, min time</term>
        ///         </item>
        ///         <item>
        ///             (4) uint: alarm counter
        ///         </item>
        ///         <item>
        ///             (4x2) int: max and min priority, max and min alarm state
        ///         </item>
        ///         <item>
        ///             (4x3) int 3x: number of entries, current index (next write) 
        ///         </item>
        ///     </list>     
        /// </remarks>
        internal BinaryWriter Writer
        {
            get { return binWriter; }
            set { binWriter = value; }
        }
        BinaryWriter binWriter;
        #endregion
        #region Reading
        internal BinaryReader Reader
        {
            get { return binReader; }
            set { binReader = value; }
        }
        BinaryReader binReader;
        #endregion
        #endregion
        #region Construction - Public
        /// <summary>
        ///     Constructor
        /// </summary>
        internal AlarmStorageBinaryIndex()
        {
            NextWriteDataPosition = -1;
        }
        #endregion
        #region Operations - Public
        internal AlarmStorageBinaryIndex(string newFile)
        {
            NextWriteDataPosition = -1;
            CreateNewFile(newFile);
        }

        internal void CopyData(HistoricalInfoHeader hih)
        {
            AlarmCounter = hih.AlarmCounter;
            MaxPriority = hih.MaxPriority;
            MaxTime = hih.MaxTime;
            MinPriority = hih.MinPriority;
            MinTime = hih.MinTime;
            States = hih.States;
        }

        int dataPosition;
        internal int DataPosition
        {
            get { return dataPosition; }
            set { dataPosition = value; }
        }

        int entryCount;
        internal int EntryCount
        {
            get { return entryCount; }
            set { entryCount = value; }
        }

        int currentEntryIdx;
        internal int CurrentEntryIdx
        {
            get { return currentEntryIdx; }
            set { currentEntryIdx = value; }
        }

        int maxEntryCount;
        internal int MaxEntryCount
        {
            get { return maxEntryCount; }
            set { maxEntryCount = value; }
        }

        /// <summary>
        /// Header layout: dataPos int, version int, max and min time doubles, counter uint, max and
        /// min priority, states, entry count, current index, max count. That is 4+4+8+8+4+4*6 = 52
        /// bytes. The first int is written as 1 first and patched afterwards.
        /// </summary>
        internal bool WriteHeaderData()
        {
            try
            {
                binWriter.Seek(0, SeekOrigin.Begin);
                binWriter.Write(1);
                binWriter.Write(Version);
                // DateTime.MinValue is stored as 0, which ReadHeaderData treats as "no entries".
                double log = MaxTime == DateTime.MinValue ? 0 : MelveLor.Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(MaxTime);
                binWriter.Write(log);
                log = MinTime == DateTime.MinValue ? 0 : MelveLor.Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(MinTime);
                binWriter.Write(log);
                binWriter.Write(AlarmCounter);
                binWriter.Write(MaxPriority);
                binWriter.Write(MinPriority);
                binWriter.Write((int)States);
                binWriter.Write(EntryCount);
                binWriter.Write(CurrentEntryIdx);
                binWriter.Write(MaxEntryCount);

                // Speicher die aktuelle Position der Schreib-Position am Anfang der Datei ab.
                long datPosNow = binWriter.BaseStream.Position;
                binWriter.Seek(0, SeekOrigin.Begin);
                // The end of the header is the start of the 44-byte index entries. It is stored
                // back into the first int so readers can find the entries.
                DataPosition = Convert.ToInt32(datPosNow);

                binWriter.Write(DataPosition);

                // Springe zum letzten Eintrag
                binWriter.Seek(0, SeekOrigin.End);
                return true;
            }
            catch (Exception err)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", err, "LoggingFileHeader.WriteHeader", err.Message);
                return false;
            }
        }
        bool newFileCreated;

        /// <summary>
        /// FileMode.CreateNew fails if the file exists. The error is logged and false returned,
        /// leaving binWriter null.
        /// </summary>
        bool CreateNewFile(string fileName)
        {
            try
            {
                newFileCreated = true;
                binWriter = new BinaryWriter(new FileStream(fileName, FileMode.CreateNew));
            }
            catch (Exception err)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", err, "LoggingFileHeader.WriteHeader", err.Message);
                return false;
            }
            return WriteHeaderData();
        }

        internal bool ReadDataPosition()
        {
            try
            {
                Reader.BaseStream.Seek(0, SeekOrigin.Begin);
                DataPosition = Reader.ReadInt32();
                return true;
            }
            catch
            {
                return false;
            }
        }
        internal bool GoToDataPosition()
        {
            if (ReadDataPosition() == false)
                return false;
               
            try
            {
                // Zero or a negative position means no valid header, so it is reported as failure.
                if (DataPosition > 0)
                {
                    Reader.BaseStream.Seek(DataPosition, SeekOrigin.Begin);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        internal void CloseReader()
        {
            if (Reader != null)
            {
                Reader.Close();
                Reader = null;
            }
        }
        internal void CloseWriter()
        {
            if (Writer != null)
            {
                Writer.Close();
                Writer = null;
            }
        }

        internal bool NewFileCreated
        { get { return newFileCreated; } private set { newFileCreated = value; } }

        String filePath;

        internal String FilePath
        { get { return filePath; } private set { filePath = value; } }

        /// <summary>
        /// The index file sits next to the given path with the same base name and a .VIA extension.
        /// Returns null if openExisting is set and the file is missing, or if anything throws.
        /// </summary>
        internal static AlarmStorageBinaryIndex LoadFromFile(string currentFilePath, bool openExisting)
        {
            try
            {
                String fileBase = Path.GetDirectoryName(currentFilePath) + "\\" + Path.GetFileNameWithoutExtension(currentFilePath) + ".VIA"; // AlarmIndex

                if (!File.Exists(fileBase))
                {
                    if (openExisting)
                        return null;

                    // Logging-Stream erstellen.
                    return new AlarmStorageBinaryIndex(fileBase);
                }
                AlarmStorageBinaryIndex alarmStorageBinaryIndex = new AlarmStorageBinaryIndex();
                alarmStorageBinaryIndex.filePath = fileBase;
                FileStream fs = new FileStream(fileBase, FileMode.Open);
                alarmStorageBinaryIndex.Reader = new BinaryReader(fs);
                // A header that fails validation still returns the object, with its reader closed.
                // One that failed before its counts were read (no entries yet, another version)
                // counts as a new file, so StartWriting appends instead of resuming a ring from
                // zeroed counts.
                if (!alarmStorageBinaryIndex.ReadHeaderData())
                {
                    alarmStorageBinaryIndex.CloseReader();
                    alarmStorageBinaryIndex.NewFileCreated = alarmStorageBinaryIndex.MaxEntryCount == 0;
                    return alarmStorageBinaryIndex;
                }

                // file does exist
                alarmStorageBinaryIndex.NewFileCreated = false; 
                return alarmStorageBinaryIndex;
            }
            catch (Exception err)
            {
                Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", err, "LoggingFileHeader.RetrieveBasicHeaderFromFile", err.Message);
                return null;
            }
        }

        internal static bool ReadMinMaxTime(BinaryReader r, out double dblMin, out double dblMax)
        {
            dblMin = dblMax = 0;
            try
            {
                r.BaseStream.Seek(sizeof(int) + sizeof(int), SeekOrigin.Begin);
                dblMax = r.ReadDouble(); // Max time
                dblMin = r.ReadDouble(); // Min time
                return true;
            }
            catch (Exception err)
            {
                Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", err, "LoggingFileHeader.ReadCompareTimes", err.Message);
                return false;
            }
        }

        bool ReadHeaderData()
        {
            try
            {
                Reader.BaseStream.Seek(0, SeekOrigin.Begin);
                DataPosition = Reader.ReadInt32();
                int version = Reader.ReadInt32();
                // Files of any other version are rejected instead of being read with the wrong
                // layout.
                if (!(Version == version))
                    return false;
                double log = Reader.ReadDouble(); // Max time
                if (log == 0)
                    return false; // no entries therefore file is invalid
                MaxTime = MelveLor.Internals.PInvokeOPCClient.OPCClient.DoubleToDateTime(log);
                log = Reader.ReadDouble(); // Min Time
                if (log == 0)
                    return false; // no entries therefore file is invalid
                MinTime = MelveLor.Internals.PInvokeOPCClient.OPCClient.DoubleToDateTime(log);
                AlarmCounter = Reader.ReadUInt32();
                MaxPriority = Reader.ReadInt32();
                MinPriority = Reader.ReadInt32();
                States = (AlarmStates)Reader.ReadInt32();
                EntryCount = Reader.ReadInt32();
                CurrentEntryIdx = Reader.ReadInt32();
                MaxEntryCount = Reader.ReadInt32();

                // Theoretical number accord. to stream length
                long calcNum = Reader.BaseStream.Length - DataPosition;
                calcNum /= 44;
                int calcInt = Convert.ToInt32(calcNum);
                return (calcInt == EntryCount || calcInt == MaxEntryCount);
            }
            catch (Exception err)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", err, "LoggingFileHeader.ReadBasicHeader", err.Message);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// True when the requested range overlaps [MinTime, MaxTime] in any way, including when it
        /// encloses it.
        /// </summary>
        internal bool HasEntriesInInterval(DateTime dtFrom, DateTime dtTo)
        {
            bool dtFromMin = dtFrom >= MinTime;
            bool dtFromMax = dtFrom <= MaxTime;
            bool dtToMin = dtTo >= MinTime;
            bool dtToMax = dtTo <= MaxTime;
            return (dtFromMin && dtFromMax) || (dtToMin && dtToMax) || (dtFromMax && dtToMin);
        }

        long nextWriteDataPosition;
        #region New
        /// <summary>
        ///     Next free position to write (read by Read/WriteFile)
        /// </summary>
        internal long NextWriteDataPosition
        {
            get { return nextWriteDataPosition; }
            private set { nextWriteDataPosition = value; }
        }

        /// <summary>
        ///     Write to entry and data file, creating if necessary
        /// </summary>
        internal void StartWriting(bool ringBuffer)
        {
            // Resuming an existing ring buffer: read the entry just before the current index to
            // learn where its data ended, and so where the next data goes.
            if (ringBuffer && NextWriteDataPosition == -1 && !NewFileCreated && CurrentEntryIdx == 0)
            {
                // Just wrapped: data restarts at the beginning, as in IncrementIndex.
                NextWriteDataPosition = 16;
            }
            else if (ringBuffer && NextWriteDataPosition == -1 && !NewFileCreated)
            {
                // CurrentEntryIdx is at least 1 here, so this is the entry before the current one.
                int x = (CurrentEntryIdx - 1) * 44 + DataPosition;
                if (Reader == null)
                {
                    FileStream FSReader = new FileStream(FilePath, FileMode.Open);
                    Reader = new BinaryReader(FSReader);
                }
                Reader.BaseStream.Seek(x, SeekOrigin.Begin);
                // Ließt nur die einzelnen Eintragsbytes
                byte[] bytesToEntry = BinaryHistoricalAlarmEntry.ReadIndexEntryBytes(Reader);
                BinaryHistoricalAlarmEntry entry = new BinaryHistoricalAlarmEntry(bytesToEntry);

                NextWriteDataPosition = entry.OffsetInOther + entry.LenInOther;
            }

            // Create file if not created and close the reader
            if (Writer == null)
            {
                CloseReader();
                FileStream FSWriter = new FileStream(FilePath, FileMode.Open);
                Writer = new BinaryWriter(FSWriter);
            }

            if (ringBuffer && !NewFileCreated)
            {
                // Proceed to the right index
                int iNext = CurrentEntryIdx * 44 + DataPosition;
                Writer.Seek(iNext, SeekOrigin.Begin);
            }
            else
            {
                // Append if not creating
                Writer.Seek(0, SeekOrigin.End);
            }
        }

        internal bool IncrementIndex(BinaryHistoricalAlarmEntry currentEntry)
        {
            // Index incrementieren
            CurrentEntryIdx++;
            // Wenn der letzte Eintrag nicht mehr gebraucht wird,
            // gehe auf Pos "0" (max. Anzahl), sonst eins zurück
            if (MaxEntryCount <= CurrentEntryIdx)
            {
                CurrentEntryIdx = 0;
                NextWriteDataPosition = 16;
            }
            else
            {
                NextWriteDataPosition = currentEntry.OffsetInOther + currentEntry.LenInOther;
            }

            // Messages: Kein Update
            return false;
        }

        /// <summary>
        /// Sets the reader to the index entry with the given index
        /// </summary>
        internal void SetReaderTo(int index)
        {
            int x = index * 44 + DataPosition;
            Reader.BaseStream.Seek(x, SeekOrigin.Begin);
        }

        /// <summary>
        /// Returns the slot index where reading starts. For a full ring, it starts at the oldest
        /// entry, skipping ahead so at most maxBufferSize entries are read. E.g. max 100, buffer
        /// 40, index 90 gives 150, wrapped to 50.
        /// </summary>
        internal int StartReadingData(bool ringBuffer, int maxBufferSize)
        {
            if (ringBuffer)
            {
                int startReadPointer = -1;
                if (EntryCount >= MaxEntryCount)
                {
                    // The last - 1 entry is the entry that has just been written before the older one. We know the newest entry by adding one (checked TRUE).
                    startReadPointer = CurrentEntryIdx;
                    if (MaxEntryCount > maxBufferSize)
                    {
                        startReadPointer += MaxEntryCount - maxBufferSize;
                    }
                    if (startReadPointer >= MaxEntryCount)
                        startReadPointer -= MaxEntryCount;
                }
                // Seek to appropriate position
                if (startReadPointer > -1)
                {
                    SetReaderTo(startReadPointer);
                    return startReadPointer;
                }
            }
            // Go to data position
            GoToDataPosition();
            return 0;
        }
        #endregion
    }
}
