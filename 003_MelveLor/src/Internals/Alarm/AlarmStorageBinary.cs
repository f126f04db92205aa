/*
 * Stores historical alarm entries as a data file written through BinaryWriter plus an index that
 * AlarmStorageBinaryIndex loads from the same path. A write session runs StartWritingEntries, then
 * WriteEntries any number of times, then UpdateInfoHeader, which writes the summary and closes the
 * streams. In ring-buffer mode the index picks where the next data record goes, and reading wraps
 * around a fixed number of index records. Otherwise data is appended at the end. ReadEntries
 * checks each index record against the shared filter and reads data only for candidates.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using MelveLor.Alarm;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.Project;
using static MelveLor.Tools;

namespace MelveLor.Internals.Alarm
{
  internal class AlarmStorageBinary : AlarmStorageFile
  {
    /// <summary>
    /// Created by StartWritingEntries or ReadEntries; ReadEntries sets it to null again, so
    /// FileHeader returns null after a read.
    /// </summary>
    private AlarmStorageBinaryIndex indexFileHeader;
    /// <summary>
    /// Matches WriteDataFileHeader's four 32-bit ints: 4 × 4 = 16 bytes.
    /// </summary>
    internal const int DataFileHeaderSize = 0x10;
    private const int CurrentVarVersion = 2;
    private bool m_bRingBuffer;
    private int m_nRingBufferEntries;
    private BinaryWriter binaryData = null;

    internal bool RingBuffer
    {
      get
      {
        return this.m_bRingBuffer;
      }
      set
      {
        this.m_bRingBuffer = value;
      }
    }

    internal int RingBufferEntries
    {
      get
      {
        return this.m_nRingBufferEntries;
      }
      set
      {
        this.m_nRingBufferEntries = value;
      }
    }

    internal override HistoricalInfoHeader FileHeader
    {
      get
      {
        return (HistoricalInfoHeader) this.indexFileHeader;
      }
    }

    internal AlarmStorageBinary(uint bufferSize, bool ringBuffer)
    {
      this.RingBuffer = ringBuffer;
      this.RingBufferEntries = (int) bufferSize;
    }

    /// <summary>
    /// Only a new file gets the header here; an existing file is reopened as it is and positioned
    /// by SetWriterToCurrentPostion.
    /// </summary>
    internal override bool StartWritingEntries(string currentFilePath)
    {
      if (File.Exists(currentFilePath))
      {
        this.binaryData = new BinaryWriter((Stream) new FileStream(currentFilePath, FileMode.Open));
      }
      else
      {
        this.binaryData = new BinaryWriter((Stream) new FileStream(currentFilePath, FileMode.CreateNew));
        AlarmStorageBinary.WriteDataFileHeader(this.binaryData);
      }
      this.indexFileHeader = AlarmStorageBinaryIndex.LoadFromFile(currentFilePath, false);
      if (this.RingBuffer)
      {
        // Index capacity gets 10% headroom plus one: 100 ring entries give (int)(100 × 1.1) + 1 =
        // 111.
        int maxEntries = (int) ((double) this.RingBufferEntries * 1.1) + 1;
        if (this.indexFileHeader.MaxEntryCount < maxEntries || this.indexFileHeader.EntryCount < maxEntries)
          this.indexFileHeader.MaxEntryCount = maxEntries;
      }
      this.indexFileHeader.StartWriting(this.RingBuffer);
      this.SetWriterToCurrentPostion();
      return true;
    }

    /// <summary>
    /// In ring mode the writer seeks to the next ring slot when one is known (-1 means none);
    /// otherwise writing resumes at the end of the data file.
    /// </summary>
    private void SetWriterToCurrentPostion()
    {
      if (this.RingBuffer)
      {
        int position = (int) this.indexFileHeader.NextWriteDataPosition;
        if (position != -1)
        {
          this.binaryData.Seek(position, SeekOrigin.Begin);
          return;
        }
      }
      this.binaryData.Seek(0, SeekOrigin.End);
    }

    internal override void WriteEntries(HistoricalEntry[] entries)
    {
      // If an exception ends the batch, nothing is added to EntryCount, so entries written before
      // the failure stay uncounted.
      try
      {
        // A stop request ends the loop early; the count added then is index, the number of
        // entries written so far.
        for (int index = 0; index < entries.Length; ++index)
        {
          if (SC.StopWriting)
          {
            this.indexFileHeader.EntryCount += index;
            return;
          }
          else
          {
            BinaryHistoricalAlarmEntry binaryHistoricalAlarmEntry = new BinaryHistoricalAlarmEntry(entries[index]);
            // The record number counts 44-byte steps in the index stream after DataPosition: a
            // stream of DataPosition + 88 bytes gives 1 + 88 / 44 = 3.
            binaryHistoricalAlarmEntry.Position = 1 + ((int) this.indexFileHeader.Writer.BaseStream.Length - this.indexFileHeader.DataPosition) / 44;
            binaryHistoricalAlarmEntry.WriteEntry(this.indexFileHeader.Writer, this.binaryData);
            // When IncrementIndex returns true, the index restarts writing and the data writer
            // seeks again before the next entry.
            if (this.RingBuffer && this.indexFileHeader.IncrementIndex(binaryHistoricalAlarmEntry))
            {
              this.indexFileHeader.StartWriting(this.RingBuffer);
              this.SetWriterToCurrentPostion();
            }
          }
        }
        this.indexFileHeader.EntryCount += entries.Length;
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, (object) "BinaryAlarmStorage.WriteEntries", (object) ex.Message);
      }
    }

    /// <summary>
    /// The header is copied and written before the index streams close, and the data writer closes
    /// last; the null check lets that last step run safely again.
    /// </summary>
    internal override void UpdateInfoHeader(HistoricalInfoHeader historicalInfoHeader)
    {
      this.indexFileHeader.CopyData(historicalInfoHeader);
      this.indexFileHeader.WriteHeaderData();
      this.indexFileHeader.CloseReader();
      this.indexFileHeader.CloseWriter();
      if (this.binaryData == null)
        return;
      this.binaryData.Close();
      this.binaryData = (BinaryWriter) null;
    }

    internal override void LoadHistoricalInfo(string strInfoFile, HistoricalInfoHeader info)
    {
      // Uses its own index object rather than indexFileHeader, so it works outside a write session
      // and leaves that field unchanged.
      AlarmStorageBinaryIndex storageBinaryIndex = AlarmStorageBinaryIndex.LoadFromFile(strInfoFile, true);
      info.AlarmCounter = storageBinaryIndex.AlarmCounter;
      info.MaxPriority = storageBinaryIndex.MaxPriority;
      info.MinPriority = storageBinaryIndex.MinPriority;
      info.MaxTime = storageBinaryIndex.MaxTime;
      info.MinTime = storageBinaryIndex.MinTime;
      info.States = storageBinaryIndex.States;
      storageBinaryIndex.CloseReader();
    }

    private static bool WriteDataFileHeader(BinaryWriter wv)
    {
      try
      {
        wv.Seek(0, SeekOrigin.Begin);
        wv.Write(2);
        int zero = 0;
        wv.Write(zero);
        wv.Write(zero);
        wv.Write(zero);
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Accepts only version 2 with three zero ints after it; a file too short to hold them makes
    /// ReadInt32 throw, and that is reported as false.
    /// </summary>
    private static bool ReadDataFileHeader(BinaryReader br)
    {
      try
      {
        br.BaseStream.Seek(0L, SeekOrigin.Begin);
        int version = br.ReadInt32();
        int reserved1 = br.ReadInt32();
        int reserved2 = br.ReadInt32();
        int reserved3 = br.ReadInt32();
        return version == 2 && reserved1 == 0 && reserved2 == 0 && reserved3 == 0;
      }
      catch
      {
        return false;
      }
    }

    internal override Collection<HistoricalAlarmItem> ReadEntries(string strNextFile)
    {
      Collection<HistoricalAlarmItem> items = new Collection<HistoricalAlarmItem>();
      try
      {
        try
        {
          this.indexFileHeader = AlarmStorageBinaryIndex.LoadFromFile(strNextFile, true);
          BinaryReader binaryReader = new BinaryReader((Stream) new FileStream(strNextFile, FileMode.Open));
          // A bad header gives null, which is distinct from the empty collection returned when no
          // entry passes the filter.
          if (!AlarmStorageBinary.ReadDataFileHeader(binaryReader))
          {
            binaryReader.Close();
            return (Collection<HistoricalAlarmItem>) null;
          }
          // Trace with 4 slots starting at 2: the counter goes to 3, then to 4, which resets it to
          // 0 and calls GoToDataPosition, then to 1 and 2. After four records nothing more is
          // taken, but reading goes on until null.
          int indexPosition = this.indexFileHeader.StartReadingData(this.RingBuffer, this.RingBufferEntries);
          int readCount = 0;
          byte[] indexBytes;
          do
          {
            indexBytes = BinaryHistoricalAlarmEntry.ReadIndexEntryBytes(this.indexFileHeader.Reader);
            if (indexBytes != null && (!this.RingBuffer || readCount < this.RingBufferEntries))
            {
              if (this.RingBuffer)
              {
                ++readCount;
                ++indexPosition;
                if (indexPosition >= this.RingBufferEntries)
                {
                  indexPosition = 0;
                  this.indexFileHeader.GoToDataPosition();
                }
              }
              BinaryHistoricalAlarmEntry historicalAlarmEntry = new BinaryHistoricalAlarmEntry(indexBytes);
              // The && chain stops at the first failure, so the data record is read only after the
              // state, time, priority and hash checks pass. The name checks apply only when
              // Filter.MultipleClassHashIDs is set.
              if (Filter.CheckSate(historicalAlarmEntry.TheEntry.State) && Filter.CheckTime(historicalAlarmEntry.TheEntryTimestamp) && (Filter.CheckPriority(historicalAlarmEntry.TheEntry.nPriority) && Filter.CheckGroupHash(historicalAlarmEntry.HashGroup)) && (Filter.CheckClassHash(historicalAlarmEntry.HashClass) && historicalAlarmEntry.ReadDataEntry(binaryReader) == ReadDataFileResult.Succeeded && (!Filter.MultipleClassHashIDs || Filter.CheckClassName(historicalAlarmEntry.TheEntry.strClassName))) && (!Filter.MultipleClassHashIDs || Filter.CheckGroupName(historicalAlarmEntry.TheEntry.strGroupName)))
                items.Add(new HistoricalAlarmItem(historicalAlarmEntry.TheEntry));
            }
          }
          while (indexBytes != null);
          binaryReader.Close();
          this.indexFileHeader.CloseReader();
        }
        catch (Exception ex)
        {
          EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, (object) "BinaryAlarmStorage.ReadEntries", (object) ex.Message);
          return (Collection<HistoricalAlarmItem>) null;
        }
      }
      finally
      {
        // Runs on every exit, including the null returns, so the index reader is closed and the
        // field cleared each time.
        if (this.indexFileHeader != null)
        {
          this.indexFileHeader.CloseReader();
          this.indexFileHeader = (AlarmStorageBinaryIndex) null;
        }
      }
      return items;
    }

    internal override void DeleteHistoricalData(string fileName)
    {
      try
      {
        File.Delete(fileName);
        // The companion file has the same directory and base name with a .VIA extension, e.g.
        // log.bin gives log.VIA. If the first delete throws, the second is skipped.
        string str = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".VIA";
        File.Delete(str);
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, (object) "BinaryAlarmStorage.DeleteHistoricalData", (object) ex.Message);
      }
    }
  }
}
