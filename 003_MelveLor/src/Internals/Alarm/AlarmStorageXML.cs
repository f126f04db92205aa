/*
 * Stores historical alarm entries as an XML archive: MSG_n elements inside Alarms, followed by an
 * Info summary, all under a MelveLorAlarmarchive root. Writing follows a fixed order.
 * StartWritingEntries loads the file's existing Info and, where it can, places one shared
 * XmlTextWriter over the old closing tags so that new entries append. WriteEntries writes entries
 * and closes Alarms, creating a new file if there is no writer. UpdateInfoHeader merges the old
 * summary, writes Info, closes the root and releases the writer. ReadEntries parses a file and
 * keeps only the entries that pass Filter.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;
using System.IO;
using MelveLor.Alarm;
using MelveLor.Internals.Project;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.Alarm
{
    /// <summary>
    /// FileHeader is null until StartWritingEntries runs, so that call must come before
    /// WriteEntries and UpdateInfoHeader.
    /// </summary>
    internal class AlarmStorageXML : AlarmStorageFile
    {
        /// <summary>
        /// Shared across the three write calls. It is null before StartWritingEntries positions it,
        /// after UpdateInfoHeader closes it, and when appending failed; in that last case
        /// WriteEntries starts a new file.
        /// </summary>
        XmlTextWriter writer;
        XmlTextReader reader;
        /// <summary>
        /// Summary read from the existing file; its counters seed the MSG_n numbering and are
        /// merged into the new Info.
        /// </summary>
        HistoricalInfoHeader  fileHeader;

        /// <summary>
        /// Returns false only when the file is missing or can't be opened for read/write. Every
        /// other path returns true, including exceptions caught below, and writer is set only when
        /// append positioning succeeded.
        /// </summary>
        internal override bool StartWritingEntries(string currentFilePath)
        {
            FileStream fs = null;
            StreamReader sr = null;
            fileHeader = new HistoricalInfoHeader();
            writer = null;
            reader = null;
            CurrentFilePath  = currentFilePath;
            try
            {
                if (!System.IO.File.Exists(CurrentFilePath))
                    return false;
                try
                {
                    fs = File.Open(CurrentFilePath, FileMode.Open, FileAccess.ReadWrite);
                }
                catch
                {
                    return false;
                }
                sr = new StreamReader(fs);
                reader = new XmlTextReader(sr);
                // Scans forward to the Info element, which follows all entries, so this reads
                // through the whole archive.
                LoadHistoricalInfo(reader, FileHeader);
                // With no recorded alarms the file is closed and WriteEntries recreates it from
                // scratch.
                if (FileHeader.AlarmCounter != 0)
                {
                    // Searches only the last 200 bytes for the closing Alarms tag. In a file
                    // shorter than that the seek throws, and the catch leaves writer null so the
                    // file gets rewritten.
                    sr.BaseStream.Seek(-200,SeekOrigin.End);
                    string strEnd = sr.ReadToEnd();
                    int endLen = strEnd.Length;
                    int posClosingAlObj = strEnd.IndexOf("</Alarms>");
                    // Without the tag in the tail the file can't be appended to; writer stays null
                    // and WriteEntries overwrites it.
                    if (posClosingAlObj < 0)
                    {
                        reader.Close();
                        reader = null;
                        sr.Close();
                        fs.Close();
                    }
                    else
                    {
                        // Moves to the first byte of "</Alarms>". For example, a 200-character
                        // tail with the tag at index 150 gives a seek of -50 from the end;
                        // character indexes are used as byte offsets.
                        sr.BaseStream.Seek(-endLen + posClosingAlObj, SeekOrigin.End);
                        writer  = new XmlTextWriter(sr.BaseStream, System.Text.Encoding.UTF8);
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 1;
                        writer.IndentChar  = '\t';
                        // Opening the root and Alarms puts the writer in the state it would be in
                        // inside the existing archive. Later entries therefore nest under Alarms,
                        // and the end-element calls produce the matching closing tags.
                        writer.WriteStartElement("MelveLorAlarmarchive");
                        writer.WriteStartElement("Alarms");
                        writer.Flush();
                        // Length of the bytes just emitted: "<MelveLorAlarmarchive>", newline,
                        // tab and "<Alarms" (its '>' is still pending), plus the "/>", newline and
                        // tab before the closing tag. Seeking back by this sum leaves the stream on
                        // the '>' that ends the last entry, which the pending '>' overwrites. It
                        // depends on Indentation 1, tab indent and the platform's newline.
                        posClosingAlObj = writer.Indentation + "MelveLorAlarmarchive".Length + 2 + Environment.NewLine.Length + "Alarms".Length + 2 + Environment.NewLine.Length + writer.Indentation;
                        // After this rewind, the next output overwrites the old closing tags and
                        // Info instead of following them.
                        sr.BaseStream.Seek(-posClosingAlObj, SeekOrigin.Current);
                    }
                }
                else
                {
                    reader.Close();
                    reader = null;
                    sr.Close();
                    fs.Close();
                }
            }
            catch
            {
                if (reader != null)
                    reader.Close();
                reader = null;
                if( writer != null)
                    writer.Close();
                writer = null;
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Call once per writer session: it closes Alarms at the end, so a second call would close
        /// the root instead. Names continue from the file's AlarmCounter; for example, a file
        /// holding 5 alarms gets MSG_5, MSG_6 and so on. FileHeader itself is not advanced.
        /// </summary>
        internal override void WriteEntries(HistoricalEntry[] historicalCache)
        {
            if(writer == null)
            {
                // Without a positioned writer this constructor creates or overwrites the file,
                // then writes the root, a version comment and Alarms.
                writer = new XmlTextWriter(CurrentFilePath, System.Text.Encoding.UTF8);
                if (writer == null)
                    return;               
                writer.Formatting  = Formatting.Indented;
                writer.Indentation = 1;
                writer.IndentChar  = '\t';
                writer.WriteStartElement("MelveLorAlarmarchive");
                writer.WriteComment("1.0");
                writer.WriteStartElement("Alarms");
            }
            uint uiAlarmCounter = this.FileHeader.AlarmCounter;
            foreach (HistoricalEntry entry in historicalCache)
            {
                if( SC.StopWriting)
                {
                    break;
                }
                writer.WriteStartElement("MSG_" + uiAlarmCounter);
                writer.WriteAttributeString("Name",         entry.strAlarmName);
                XMLTools.WriteUIntAttribute(writer, "ID",   entry.uiHistoricalID);
                XMLTools.WriteUIntAttribute(writer, "AlarmID",   entry.uiAlarmID);
                XMLTools.WriteIntAttribute( writer, "LCID", entry.nLCID);
                // Stored as the numeric value, a dash and the enum name; ReadEntries parses only
                // the part before the dash.
                writer.WriteAttributeString("State",       (((uint)entry.State)).ToString() +  "-" + entry.State);

                writer.WriteAttributeString("StateText",    entry.strStateText);
                writer.WriteAttributeString("StateTextID",  entry.strStateTextID);
                XMLTools.WriteDTAttribute(writer, "TimeIn", entry.dtInTime);
                XMLTools.WriteDTAttribute(writer, "TimeAck", entry.dtAckTime);
                XMLTools.WriteDTAttribute(writer, "TimeOut", entry.dtOutTime);
                writer.WriteAttributeString("Param1",       entry.strParam1);
                XMLTools.WriteIntAttribute(writer,   "Param2", entry.nParam2);
                writer.WriteAttributeString("MsgText",      entry.strMsgText);
                writer.WriteAttributeString("MsgTextID",    entry.strMsgTextSkeleton);
                XMLTools.WriteIntAttribute(writer,   "Priority", entry.nPriority);
                XMLTools.WriteIntAttribute(writer,   "Counter", entry.nActivationCounter);
                writer.WriteAttributeString("GroupName",    entry.strGroupName);
                writer.WriteAttributeString("GroupText",    entry.strGroupText);
                writer.WriteAttributeString("GroupTextID",  entry.strGroupTextID);
                writer.WriteAttributeString("ClassName",    entry.strClassName); 
                writer.WriteEndElement();
                uiAlarmCounter++;
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Does nothing without an open writer. Otherwise it merges the existing file's summary
        /// into the caller's object, modifying it, and writes Info after Alarms. In every case it
        /// then flushes, closes and drops the writer.
        /// </summary>
        internal override void UpdateInfoHeader(HistoricalInfoHeader historicalInfoHeader)
        {
            if( writer == null )
            {
                return ;
            }            
            try
            {
                // Keeps the earliest and latest times and the widest priority range, sums the
                // counters and ORs the states; for example, 5 stored plus 3 new alarms gives
                // AlarmCounter 8.
                if (FileHeader.AlarmCounter != 0)
                {
                    if (FileHeader.MinTime < historicalInfoHeader.MinTime)
                        historicalInfoHeader.MinTime = FileHeader.MinTime;

                    if (FileHeader.MaxTime > historicalInfoHeader.MaxTime)
                        historicalInfoHeader.MaxTime = FileHeader.MaxTime;

                    historicalInfoHeader.AlarmCounter += FileHeader.AlarmCounter;

                    if (FileHeader.MinPriority < historicalInfoHeader.MinPriority)
                        historicalInfoHeader.MinPriority = FileHeader.MinPriority;

                    if (FileHeader.MaxPriority > historicalInfoHeader.MaxPriority)
                        historicalInfoHeader.MaxPriority = FileHeader.MaxPriority;
                    historicalInfoHeader.States |= FileHeader.States;
                }
                writer.WriteStartElement("Info");
                XMLTools.WriteDTAttribute(writer, "FirstEntry", historicalInfoHeader.MinTime);
                XMLTools.WriteDTAttribute(writer, "LastEntry", historicalInfoHeader.MaxTime);
                XMLTools.WriteUIntAttribute(writer, "AlarmCounter", historicalInfoHeader.AlarmCounter);
                XMLTools.WriteIntAttribute(writer, "MinPriority", historicalInfoHeader.MinPriority);
                XMLTools.WriteIntAttribute(writer, "MaxPriority", historicalInfoHeader.MaxPriority);
                XMLTools.WriteIntAttribute(writer, "States", (int)historicalInfoHeader.States);
                writer.WriteEndElement();

                // Closes the root. Info lands as a sibling of Alarms because WriteEntries has
                // already closed Alarms.
                writer.WriteEndElement();
            }
            finally
            {
                writer.Flush();
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// Returns one file's entries that pass every Filter check, in file order. Any exception,
        /// such as a missing State attribute or a non-numeric state, ends the scan and returns the
        /// items gathered so far. A file without Alarms yields an empty list.
        /// </summary>
        internal override Collection<HistoricalAlarmItem> ReadEntries( string strNextFile)
        {
            Collection<HistoricalAlarmItem> list = new Collection<HistoricalAlarmItem>();
            XmlTextReader reader = new XmlTextReader(strNextFile);
            try
            {
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read())
                {
                    if (reader.Name == "Alarms")
                    {
                        break;
                    }
                }
                if (reader.Name != "Alarms")
                    throw new ArgumentException();
                int d = reader.Depth;

                // Children of Alarms sit one level deeper than d, so the loop ends at the closing
                // Alarms tag.
                while (reader.Read() && (reader.Depth > d) && (reader.Name != "Info" || reader.NodeType != XmlNodeType.EndElement))
                {
                    if (SC.StopReading)
                    {
                        break;
                    }
                    // Skips nodes that are not MSG_ elements with attributes; a node name shorter
                    // than four characters throws here and ends the scan.
                    if (reader.Name.Substring(0, 4) != "MSG_" || !reader.HasAttributes)
                    {
                        continue;
                    }
                    string state = reader.GetAttribute("State");
                    if (state.Length < 1)
                    {
                        continue;
                    }
                    HistoricalEntry entry = new HistoricalEntry();
                    entry.strFileName = Path.GetFileNameWithoutExtension(strNextFile); 
                    string[] strParts = state.Split(new char[] { '-' });
                    entry.State = AlarmStates.None;
                    if (strParts != null && strParts.Length >= 1)
                        entry.State = (AlarmStates)Convert.ToUInt32(strParts[0]);

                    AlarmStates state1 = AlarmStates.None;
                    // Maps the stored state to the value checked by the filter: Reactivated is
                    // checked as Active and any unlisted state as None. entry.State keeps the
                    // stored value.
                    switch (entry.State)
                    {
                        case AlarmStates.Cleared:
                            state1 = AlarmStates.Cleared;
                            break;
                        case AlarmStates.Inactive:
                            state1 = AlarmStates.Inactive;
                            break;
                        case AlarmStates.InactiveAck:
                            state1 = AlarmStates.InactiveAck;
                            break;
                        case AlarmStates.ActiveAck:
                            state1 = AlarmStates.ActiveAck;
                            break;
                        case AlarmStates.Active:
                        case AlarmStates.Reactivated:
                            state1 = AlarmStates.Active;
                            break;
                    }
                    // Checks run in the order state, time, priority, group, class, and each
                    // rejection skips the remaining attribute reads.
                    if (!Filter.CheckSate(state1))
                    {
                        continue;
                    }

                    entry.dtInTime = XMLTools.ReadDTAttribute(reader, "TimeIn");
                    if (!Filter.CheckTime(entry.dtInTime))
                    {
                        continue;
                    }

                    entry.nPriority = XMLTools.ReadIntAttribute(reader, "Priority", 0);
                    if (!Filter.CheckPriority(entry.nPriority))
                    {
                        continue;
                    }

                    entry.strGroupName = reader.GetAttribute("GroupName");
                    if (!Filter.CheckGroupName(entry.strGroupName))
                    {
                        continue;
                    }

                    entry.strClassName = reader.GetAttribute("ClassName");
                    if (!Filter.CheckClassName(entry.strClassName))
                    {
                        continue;
                    }


                    entry.strAlarmName = reader.GetAttribute("Name");
                    entry.uiHistoricalID = XMLTools.ReadUIntAttribute(reader, "ID",0);
                    entry.uiAlarmID = XMLTools.ReadUIntAttribute(reader, "AlarmID",0);

                    entry.nLCID = XMLTools.ReadIntAttribute(reader, "LCID",0);
                    entry.strStateTextID = reader.GetAttribute("StateTextID");
                    entry.dtAckTime = XMLTools.ReadDTAttribute(reader, "TimeAck");
                    entry.dtOutTime = XMLTools.ReadDTAttribute(reader, "TimeOut");
                    entry.strParam1 = reader.GetAttribute("Param1");
                    entry.nParam2 = XMLTools.ReadIntAttribute(reader, "Param2", 0);
                    entry.strMsgTextSkeleton = reader.GetAttribute("MsgTextID");
                    entry.nActivationCounter = XMLTools.ReadIntAttribute(reader, "Counter",0);
                    entry.strGroupTextID = reader.GetAttribute("GroupTextID");

                    // Texts are read only when the entry was written in the current language;
                    // otherwise they stay null and only the ID attributes are filled.
                    if (CurrentLanguage == entry.nLCID)
                    {
                        entry.strMsgText = reader.GetAttribute("MsgText");
                        entry.strGroupText = reader.GetAttribute("GroupText");
                        entry.strStateText = reader.GetAttribute("StateText");
                    }
                    list.Add(new HistoricalAlarmItem(entry));
                }
             }
            catch     
            {
               // ignore any error
            }
            reader.Close();
            return list;
        }

        internal override void LoadHistoricalInfo(string strInfoFile, HistoricalInfoHeader info)
        {
            XmlTextReader reader = new XmlTextReader(strInfoFile);
            LoadHistoricalInfo(reader, info);
            reader.Close();
        }

        /// <summary>
        /// Scans forward to the first node named Info and, if found, fills info from its
        /// attributes, with defaults such as MaxPriority 999 for missing ones. Without an Info
        /// node, info is left unchanged. The reader stays on Info.
        /// </summary>
        static void LoadHistoricalInfo(XmlTextReader reader, HistoricalInfoHeader info)
        {
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.None;
            while (reader.Read())
            {
                if (reader.Name == "Info")
                {
                    break;
                }
            }
            if (reader.Name == "Info")
            {
                info.MinTime = XMLTools.ReadDTAttribute(reader, "FirstEntry");
                info.MaxTime = XMLTools.ReadDTAttribute(reader, "LastEntry");
                info.AlarmCounter = XMLTools.ReadUIntAttribute(reader, "AlarmCounter", 0);
                info.MinPriority = XMLTools.ReadIntAttribute(reader, "MinPriority", 0);
                info.MaxPriority = XMLTools.ReadIntAttribute(reader, "MaxPriority", 999);
                info.States = (AlarmStates)XMLTools.ReadIntAttribute(reader, "States", 0);
            }
        }

        internal override HistoricalInfoHeader FileHeader
        {
             get
            {
                return fileHeader;
            }
        }

        internal override void DeleteHistoricalData(string fileName)
        {
            File.Delete(fileName);
        }
    }
}
