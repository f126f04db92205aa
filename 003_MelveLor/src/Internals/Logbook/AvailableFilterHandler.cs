/*
 * Records which users, alarm events and logbook events have appeared in logged entries, keeps that
 * set in a binary file, and turns it back into name lists. Everything is keyed by integer hashes:
 * users by name hash, and alarms and logbook events by category hash mapping to a table of event
 * hashes. ReadFromFile rebuilds the tables from the file. AddEntry records each new combination in
 * memory and appends it to the file, opening it through PrepareSaving and handing the stream and
 * writer back by ref. GetUsers and GetCategories resolve the hashes to names through the user,
 * alarm and logbook systems.
 */
using System;
using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// Summary description for AvailableFilterHandler.
	/// </summary>
	internal class AvailableFilterHandler
	{
		/// <summary>
		/// Each stored user hash is resolved to a name through UMC.SysConti.FindUser.
		/// </summary>
		internal MelveLor.Logbook.EnumerableLoggedUsers GetUsers()
		{
			MelveLor.Logbook.EnumerableLoggedUsers users = new MelveLor.Logbook.EnumerableLoggedUsers();
			string usr;
			foreach(int nKey in m_users.Keys)
			{
				UserManagement.UMC.SysConti.FindUser(nKey, out usr);
				users.Add(usr);
			}
			return users;
		}
		internal MelveLor.Logbook.EnumerableHistoricalCategories GetCategories(MelveLor.Logbook.LoggingEntryTypes entryTypes)
		{
			MelveLor.Logbook.EnumerableHistoricalCategories cats = new MelveLor.Logbook.EnumerableHistoricalCategories();
			// Alarm categories are listed only when Alarm is set in entryTypes. Groups whose hash
			// no longer resolves are left out, as are event hashes that FindAlarm cannot name.
			if((entryTypes & MelveLor.Logbook.LoggingEntryTypes.Alarm) != 0)
			{
				foreach(var obj in m_alarms.Keys)
				{
					int nHash = (int) obj;
					MelveLor.Internals.Alarm.CAlarmGroupDefinition grp = Alarm.CAlarmSystem.GlobalInstance.FindGroup(nHash);
					if(grp != null)
					{
						MelveLor.Logbook.HistoricalCategory cat = new MelveLor.Logbook.HistoricalCategory(grp.GroupTree);
						cat.EntryType = MelveLor.Logbook.LoggingEntryTypes.Alarm;
						var evts = m_alarms[nHash] as System.Collections.Hashtable;
						foreach (var t in evts.Keys)
						{
							int nAlarm = (int)t;
							string strActName;
							if (grp.FindAlarm(nAlarm, out strActName))
								cat.Events.Add(strActName);
						}
						cats.Add(cat);
					}
				}
			}
			// Same pattern for logbook categories, resolved through LGC.SysConti and FindEvent.
			if((entryTypes & MelveLor.Logbook.LoggingEntryTypes.Logbook) != 0)
			{
				foreach(var obj in m_events.Keys)
				{
					int nHash = (int) obj;
					MelveLor.Internals.Logbook.LogCatDef grp = Logbook.LGC.SysConti.FindCategory(nHash);
					if(grp != null)
					{
						MelveLor.Logbook.HistoricalCategory cat = new MelveLor.Logbook.HistoricalCategory(grp.Name);
						cat.EntryType = MelveLor.Logbook.LoggingEntryTypes.Logbook;
						var evts = m_events[nHash] as System.Collections.Hashtable;
						foreach (var t in evts.Keys)
						{
							int nAlarm = (int)t;
							string strActName;
							if (grp.FindEvent(nAlarm, out strActName))
								cat.Events.Add(strActName);
						}
						cats.Add(cat);
					}
				}
			}
			return cats;
		}

		/// <summary>
		/// File layout: a 16-byte header of four Int32 values (the version, then three zeros),
		/// followed by 20-byte records of five Int32 values: type, hash, sub-hash, 1-based index
		/// and checksum.
		/// </summary>
		private const int Version = 1;
		private const int HeaderSize = 16;
		private const int EntrySize = 20;

		/// <summary>
		/// User name hash mapped to null; only the keys are used.
		/// </summary>
		private System.Collections.Hashtable m_users = new System.Collections.Hashtable();
		/// <summary>
		/// Alarm group hash mapped to a Hashtable whose keys are alarm hashes; m_events has the
		/// same shape for logbook categories.
		/// </summary>
		private System.Collections.Hashtable m_alarms = new System.Collections.Hashtable();
		private System.Collections.Hashtable m_events = new System.Collections.Hashtable();
		internal bool PrepareSaving(string strFileName, out System.IO.FileStream fs, out System.IO.BinaryWriter w)
		{
			fs = null;
			w = null;
			try
			{
				// A new file gets the header. An existing file is opened for appending, and its
				// header is not checked.
				if(!System.IO.File.Exists(strFileName))
				{
					fs = new System.IO.FileStream(strFileName, System.IO.FileMode.CreateNew);
					w = new System.IO.BinaryWriter(fs);
					w.Write(Version);
					w.Write(0);
					w.Write(0);
					w.Write(0);
				}
				else
				{
					fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Append);
					w = new System.IO.BinaryWriter(fs);
				}
				return true;
			}
			catch
			{
				// Closes whatever was opened before the failure.
				FileOperationDone(fs, w);
			}
			return false;
		}
		internal bool PrepareReading(string strFileName, out System.IO.FileStream fs, out System.IO.BinaryReader r)
		{
			fs = null;
			r = null;
			try
			{
				if(!System.IO.File.Exists(strFileName))
					return false;
				fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Open);
				r = new System.IO.BinaryReader(fs);
				int nVersion = r.ReadInt32();
				// A version mismatch closes the file and reports failure with both outputs null.
				if(nVersion != Version)
				{
					FileOperationDone(fs, r);
					fs = null;
					r = null;
					return false;
				}
				// Skips the rest of the header: the version has already taken 4 of its 16 bytes.
				r.BaseStream.Seek(HeaderSize-4, System.IO.SeekOrigin.Current);
				return true;
			}
			catch
			{
				FileOperationDone(fs, r);
			}
			return false;
		}

		internal void FileOperationDone(System.IO.FileStream fs, System.IO.BinaryWriter w)
		{
			try
			{
				if(w != null)
					w.Close();
			}
			catch{}
			try
			{
				if(fs != null)
					fs.Close();
			}
			catch{}
		}
		internal void FileOperationDone(System.IO.FileStream fs, System.IO.BinaryReader r)
		{
			try
			{
				if(r != null)
					r.Close();
			}
			catch{}
			try
			{
				if(fs != null)
					fs.Close();
			}
			catch{}
		}
		internal bool ReadFromFile(string strFileName)
		{
			System.IO.FileStream fs = null;
			System.IO.BinaryReader r = null;
			try
			{
				if(!PrepareReading(strFileName, out fs, out r))
					return false;
				int nType, nHash, nSubHash, nCheckIndex;
				long lenFile		= r.BaseStream.Length;
				long lenData		= lenFile - HeaderSize;
				// Counts only whole records; trailing partial bytes are ignored. Example: a
				// 76-byte file gives (76-16)/20 = 3 records.
				int nCheckEntries	= (int)(lenData / EntrySize);
				bool bError			= false;
				for(int i = 0; i < nCheckEntries; i++)
				{
					try
					{
						nType		= r.ReadInt32();
						nHash		= r.ReadInt32();
						nSubHash	= r.ReadInt32();
						nCheckIndex	= r.ReadInt32();
						int nCheckSum = r.ReadInt32();

						int nCheck = MyHash.HashOfInt(nType, 1) +
							MyHash.HashOfInt(nHash, 2)			+
							MyHash.HashOfInt(nSubHash, 3)		+
							MyHash.HashOfInt(nCheckIndex, 4);	//slightly different hash with different seed

						// A record whose index is not its 1-based position, or whose checksum does
						// not match, is reported once per file but is still applied.
						if(nCheckIndex != (i+1) ||
							nCheckSum != nCheck)
						{
							if(!bError)
							{
								bError = true;
								Tools.EventLog.Log(EventSource.Logging, EventCategory.Error,
									"Logging.FilterFileCorrupted", strFileName);
							}
						}

						// Hashtable.Add throws on a duplicate key. The inner catch then drops just
						// that record and reading goes on.
						switch((FilterTypes) nType)
						{
							case FilterTypes.None:
								break;
							case FilterTypes.Alarm:
							{
								System.Collections.Hashtable subtbl = m_alarms[nHash] as System.Collections.Hashtable;
								if(subtbl == null)
								{
									subtbl = new System.Collections.Hashtable();
									m_alarms.Add(nHash, subtbl);
								}
								subtbl.Add(nSubHash, null);
								break;
							}
							case FilterTypes.User:
								m_users.Add(nHash, null);
								break;
							case FilterTypes.Event:
							{
								System.Collections.Hashtable subtbl = m_events[nHash] as System.Collections.Hashtable;
								if(subtbl == null)
								{
									subtbl = new System.Collections.Hashtable();
									m_events.Add(nHash, subtbl);
								}
								subtbl.Add(nSubHash, null);
								break;
							}
							default:
								break;
						}
					}
					catch{}
				}
			}
			catch
			{
				return false;
			}
			finally
			{
				// Closes the file on every path, including the early return.
				FileOperationDone(fs, r);
			}
			return true;
		}
		internal bool AddToFile(System.IO.BinaryWriter w, FilterTypes entryType, int nHash, int nSubHash)
		{
			try
			{
				// The index comes from the current file length. With 3 records already written,
				// the next index is 4, matching what ReadFromFile checks.
				long lenFile		= w.BaseStream.Length - HeaderSize;
				int nCheckIndex		= (int)(lenFile / EntrySize) + 1;
				w.Write((int)entryType);
				w.Write(nHash);
				w.Write(nSubHash);
				w.Write(nCheckIndex);
				// The same seeded hash sum that ReadFromFile uses to verify each record.
				int nCheckSum = MyHash.HashOfInt((int) entryType, 1) +
					MyHash.HashOfInt(nHash, 2)		+
					MyHash.HashOfInt(nSubHash, 3)	+
					MyHash.HashOfInt(nCheckIndex, 4);	//slightly different hash with different seed

				w.Write(nCheckSum);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// The file and writer opened by PrepareSaving are passed back through fs and w; this
		/// method does not close them.
		/// </summary>
		internal void AddEntry(InternalLogEntry entry,
			ref System.IO.FileStream fs,
			ref System.IO.BinaryWriter w, string strFileName)
		{
			bool bFileOpened = false;
			try
			{
				//! name hashes...
				int nHashUser = MyHash.HashOfString(entry.User);
				// A user hash of 0 is skipped, and only users not yet known are written.
				if(nHashUser != 0 && !m_users.ContainsKey(nHashUser))
				{
					m_users.Add(nHashUser, null);
					if(!bFileOpened)
						bFileOpened = PrepareSaving(strFileName, out fs, out w);
					// On the first file failure the method returns, and any later alarm or event
					// part of this entry is not recorded.
					if(!bFileOpened || !AddToFile(w, FilterTypes.User, nHashUser, 0))
						return;
				}

				int nHashCat = MyHash.HashOfString(entry.CatName);
				int nHashEvent = MyHash.HashOfString(entry.EvtName);

				// An entry can count as an alarm and as a logbook entry by its type. Each new
				// category and event pair is written once per table.
				if(HistoricalLoggingFilter.IsAlarmEntry(entry.EntryType))
				{
					System.Collections.Hashtable subtbl = m_alarms[nHashCat] as System.Collections.Hashtable;
					if(subtbl == null)
					{
						subtbl = new System.Collections.Hashtable();
						m_alarms.Add(nHashCat, subtbl);
					}
					if(!subtbl.ContainsKey(nHashEvent))
					{
						subtbl.Add(nHashEvent, null);
						if(!bFileOpened)
							bFileOpened = PrepareSaving(strFileName, out fs, out w);
						if(!bFileOpened || !AddToFile(w, FilterTypes.Alarm, nHashCat, nHashEvent))
							return;
					}
				}

				if(HistoricalLoggingFilter.IsLogbookEntry(entry.EntryType))
				{
					System.Collections.Hashtable subtbl = m_events[nHashCat] as System.Collections.Hashtable;
					if(subtbl == null)
					{
						subtbl = new System.Collections.Hashtable();
						m_events.Add(nHashCat, subtbl);
					}
					if(!subtbl.ContainsKey(nHashEvent))
					{
						subtbl.Add(nHashEvent, null);
						if(!bFileOpened)
							bFileOpened = PrepareSaving(strFileName, out fs, out w);
						if(!bFileOpened || !AddToFile(w, FilterTypes.Event, nHashCat, nHashEvent))
							return;
					}
				}
			}
			catch
			{
			}
		}
	}
}
