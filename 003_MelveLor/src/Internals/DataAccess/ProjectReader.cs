/*
 * Reads the ItemSystem branch of a project XML file with a forward-only XmlTextReader and fills
 * the shared DataAccessManager obtained from DAC.SysConti. ReadProjectBranch walks the branch's
 * children and hands the Intern, Extern, Groups, UnitClasses, Structures and Multiplexers sections
 * to matching readers. Each reader consumes its own section by noting the reader Depth on entry
 * and stopping at the matching end element or at a shallower node. Pseudos are initialised and
 * item handles generated only once the branch's closing tag is reached. ReadProjectBranch logs any
 * exception that reaches it and returns false.
 */
using System;
using System.Xml;
using MelveLor.DataAccess;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Summary description for ProjectReader.
	/// </summary>
	internal class ProjectReader: Project.IProjectReader
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal ProjectReader()
		{
		}

		#region IProjectReader Members

		/// <summary>
		/// Element name of the project branch handled by this reader.
		/// </summary>
		public string RootElementName
		{
			get
			{
				return "ItemSystem";
			}
		}
		public bool ReadProjectBranch(XmlTextReader reader)
		{
			try
			{
				// Depth of the branch element; an end element at this depth closes the branch.
				int nDepth = reader.Depth;
				DataAccessManager ds = null;
				// A failure to get the manager here is only logged. The manager is fetched again
				// when the branch ends.
				try
				{
					ds = DAC.SysConti;
				}
				catch (Exception e)
				{
					Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.OPCExc", e, e.Message);
				}
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == nDepth)
					{
						// Fetched again because the first attempt may have left ds null. Pseudo
						// setup and handle generation need every section to be read first.
						ds = DAC.SysConti;
						ds.InitPseudos();
						ds.GenerateItemHandles();
						return true;
					}
					// Unknown element names are passed over; the loop simply reads the next node.
					switch (reader.Name)
					{
						case "Intern":
							ReadInternalItems(reader);
							break;
						case "Extern":
							ReadChannels(reader);
							break;
						case "Groups":
							ReadGroups(reader);
							break;
						case "UnitClasses":
							ReadUnitClasses(reader);
							break;
						case "Structures":
							ReadStructures(reader);
							break;
						case "Multiplexers":
							Multiplexer.GlobalInstance.Read(reader);
							break;
					}
				}
				// The input ended before the branch's closing tag, so the branch counts as not
				// read.
				return false;
			}
			catch (Exception e)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ReaderExc", e, reader.Name, e.Message);
				return false;
			}
		}

		#endregion

		public bool ReadInternalItems(XmlTextReader reader)
		{
			// An empty element without attributes has no content to read.
			if (reader.IsEmptyElement && !reader.HasAttributes)
				return true;
			int nDepth = reader.Depth;
			if (!reader.Read())
				return false;
			// The first child must be Items. An end element here means an empty Intern section.
			// Anything else is logged and skipped down to the section depth.
			if (reader.Name != "Items")
			{
				if (reader.NodeType == XmlNodeType.EndElement)
					return true;
				Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal, "XML - Struktur bei internen Items nicht korrekt!");
				// Reads past every node nested deeper than Intern so the caller resumes after it.
				while (reader.Depth > nDepth && reader.Read())
				{
				}
				return false;
			}
			if (reader.IsEmptyElement && !reader.HasAttributes)
			{
				reader.Read();
				return true;
			}
			DataAccessManager ds = DAC.SysConti;
			bool bItemsRead = false;
			// Depth of the Items element; its end element closes the list and is stepped over.
			nDepth = reader.Depth;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == nDepth)
				{
					reader.Read();
					return true;
				}
				// Each node inside Items is offered to a fresh DataItem. Only those whose
				// attributes read successfully are added, with no channel because these are
				// internal items.
				DataItem item = new DataItem();
				if (item.ReadItemAttributes(reader, null))
				{
					ds.AddItem(item);
					bItemsRead = true;
				}
			}
			// Reached only if the input ends inside Items. Returns true if at least one item was
			// added.
			return bItemsRead;
		}

		internal bool ReadChannels(XmlTextReader reader)
		{
			if (reader.IsEmptyElement && !reader.HasAttributes)
				return true;
			// The callback window is created before any channel is added.
			DataAccessManager ds = DAC.SysConti;
			ds.CreateCallBackWindow();
			int nDepth = reader.Depth;
			// Steps onto the first child of Extern, the element that holds the channels.
			reader.Read();
			if (reader.IsEmptyElement && !reader.HasAttributes)
			{
				reader.Read();
				return true;
			}
			int nChannelsDepth = reader.Depth;
			// Each element directly below the channels element is one channel. The loop ends at an
			// end element or when the depth returns to the channels level.
			while (reader.Read() && reader.NodeType != XmlNodeType.EndElement && reader.Depth > nChannelsDepth)
			{
				DataChannel channel = new DataChannel();
				channel.ReadDataChannelAttributes(reader);
				ds.AddChannel(channel);
				int nChannelDepth = reader.Depth;
				bool bDone = false;
				// Configuration and Items may come in either order. bDone stops the loop once a
				// sub-reader has left the reader at or above the channel depth.
				while (!bDone && reader.Read() && reader.Depth > nChannelDepth)
				{
					switch (reader.Name)
					{
						case "Configuration":
							channel.ReadOPCConfig(reader);
							// ReadOPCConfig can leave the reader on the next Items element.
							// Reading it here keeps the following Read from stepping past it.
							if (reader.NodeType == XmlNodeType.Element && reader.Name == "Items")
								ReadExternalItems(reader, channel);
							if (reader.Depth <= nChannelDepth)
								bDone = true;
							break;
						case "Items":
							ReadExternalItems(reader, channel);
							if (reader.Depth <= nChannelDepth)
								bDone = true;
							if (reader.NodeType == XmlNodeType.Element && reader.Name == "Configuration")
								channel.ReadOPCConfig(reader);
							if (reader.Depth <= nChannelDepth)
								bDone = true;
							break;
					}
				}
			}
			// Skips whatever is left of the Extern section so the caller continues after it.
			while (reader.Depth > nDepth && reader.Read())
			{
			}
			return true;
		}

		internal bool ReadExternalItems(XmlTextReader reader, DataChannel channel)
		{
			try
			{
				if (reader.IsEmptyElement && !reader.HasAttributes)
					return true;
				// An Items element already at its end element holds no items.
				if (reader.NodeType == XmlNodeType.EndElement)
					return true;
				DataAccessManager ds = DAC.SysConti;
				bool bItemsRead = false;
				int nDepth = reader.Depth;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == nDepth)
					{
						reader.Read();
						return true;
					}
					DataItem item = new DataItem();
					if (item.ReadItemAttributes(reader, channel))
					{
						ds.AddItem(item);
						bItemsRead = true;
					}
				}
				return bItemsRead;
			}
			catch (Exception e)
			{
				// The channel name goes into the log entry to show which channel failed.
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ExtItemsReaderExc", e, channel.Name, e.Message);
				return false;
			}
		}

		public bool ReadGroups(XmlTextReader reader)
		{
			if (reader.IsEmptyElement && !reader.HasAttributes)
				return true;
			int nDepth = reader.Depth;
			DataAccessManager ds = DAC.SysConti;
			// Each node below Groups names a group, defaulting to "Standard". InitialGetGroup
			// supplies the group object, whose attributes are then read.
			while (reader.Read() && reader.Depth > nDepth)
			{
				string strName = XMLTools.ReadStringAttribute(reader, "Name", "Standard");
				DataItemGroup grp = ds.InitialGetGroup(null, strName);
				grp.ReadGroupAttributes(reader);
			}
			return true;
		}

		public bool ReadUnitClasses(XmlTextReader reader)
		{
			try
			{
				if (reader.IsEmptyElement && !reader.HasAttributes)
					return true;
				int nDepth = reader.Depth;
				while (reader.Read() && reader.Depth > nDepth)
				{
					// Process units are switched by variable and Display units by language; other
					// names are skipped.
					switch (reader.Name)
					{
						case "Process":
							ReadSpecificUnitClasses(reader, UnitClass.UnitSwitches.Variable);
							break;
						case "Display":
							ReadSpecificUnitClasses(reader, UnitClass.UnitSwitches.Language);
							break;
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool ReadSpecificUnitClasses(XmlTextReader reader, UnitClass.UnitSwitches switchedBy)
		{
			try
			{
				if (reader.IsEmptyElement && !reader.HasAttributes)
					return true;
				DataAccessManager ds = DAC.SysConti;
				int nDepth = reader.Depth;
				// Stops at the section's end element as well as at a shallower depth.
				while (reader.Read() && reader.Depth > nDepth && reader.NodeType != XmlNodeType.EndElement)
				{
					string strName = reader.GetAttribute("Name");
					// Process and Display units both come from InitialGetProcessUnit by name. The
					// switch mode is set before the unit's content is read.
					UnitClass unit = ds.InitialGetProcessUnit(strName);
					unit.SwitchedBy = switchedBy;
					unit.ReadUnitClass(reader);
				}
				return true;
			}
			catch (Exception e)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ReaderExc", e, reader.Name, e.Message);
				return false;
			}
		}

		public bool ReadStructures(XmlTextReader reader)
		{
			try
			{
				// Unlike the other readers, any empty Structures element returns at once, whether
				// or not it has attributes.
				if (reader == null || reader.IsEmptyElement)
					return true;
				DataAccessManager ds = DAC.SysConti;
				int nDepth = reader.Depth;
				while (reader.Read() && reader.Depth > nDepth)
				{
					string strName = reader.GetAttribute("Name");
					// Nodes without a Name, such as end elements, are skipped. StructDef reads the
					// definition from the current reader position.
					if (!string.IsNullOrEmpty(strName))
					{
						StructDef def = new StructDef(reader);
						ds.AddStructure(strName, def);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.ReaderExc", e, reader.Name, e.Message);
				return false;
			}
		}
	}
}
