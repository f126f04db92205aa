/*
 * Reads the logging section of a project XML file from a forward-only XmlTextReader and stores its
 * settings and enabled categories in the logging system reached through LGC.SysConti.
 * ReadProjectBranch is the entry point: it walks the children of the current element, hands a
 * Settings element to ReadConfig, which copies attributes with defaults, and hands a Categories
 * element to ReadLoggingSystem. That method calls ReadLoggingCats to build one LogCatDef per
 * enabled child. Each method records the depth of its start element and reads until the depth
 * falls back to it, and ReadConfig and ReadLoggingSystem log exceptions and return false.
 */
using System;
using System.Xml;
using MelveLor.Internals.Project;
using static MelveLor.Internals.Project.SC;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.Logbook
{
    /// <summary>
    /// Konfigurations- Einlesung
    /// </summary>
    class ProjectReader : IProjectReader
    {
        internal ProjectReader()
        {
        }

        /// <summary>
        /// Element name this reader reports through IProjectReader as the root of its branch.
        /// </summary>
        public String RootElementName
        {
            get { return "LoggingSystem"; }
        }


        public bool  ReadProjectBranch(XmlTextReader reader)
        {
            // Every child of the start element is deeper than this, so the loop below stops at the
            // matching end tag or at the end of input.
            int docDepth = reader.Depth;
            // Becomes true once either the Settings or the Categories section reads successfully;
            // a branch with neither returns false.
            bool success = false;

            // skip empty loggings element w/o attributes
            if (reader.IsEmptyElement && !reader.HasAttributes)
            {
                // An empty element without attributes has no children, so one Read moves past it
                // and the branch counts as read.
                reader.Read();
                return true;
            }

            // Read nodes from Xml file
            while (reader.Read() && reader.Depth > docDepth)
            {
                string sName = reader.Name;
                if (sName == null) continue;
                switch (sName)
                {
                    case "Settings":
                        // Only the start tag carries the attributes that ReadConfig reads.
                        if (reader.NodeType == XmlNodeType.Element && ReadConfig(reader))
                            success = true;
                        break;
                    case "Categories":
                        if (ReadLoggingSystem(reader))
                            success = true;
                        break;
                    default:
                        break;
                }
            }
            return success;
        }

        private bool ReadConfig(XmlTextReader reader)
        {
            try
            {
                string logPath = XMLTools.ReadStringAttribute(reader, "LogPath", "#ProjectDir#\\Logbook");
                // A non-empty StartLogbookPath from the system configuration replaces the LogPath
                // attribute, which defaults to #ProjectDir#\\Logbook. The FileName assignment runs
                // on both branches, because only the Filepath line belongs to the else.
                if (String.IsNullOrEmpty(SysConti.SystemConfig.StartLogbookPath))
                    LGC.SysConti.Filepath = logPath;    // normal
                else
                    LGC.SysConti.Filepath = SysConti.SystemConfig.StartLogbookPath; // special case: silent mode
                    LGC.SysConti.FileName = XMLTools.ReadStringAttribute(reader, "FileName", "");
                // PageEvent is read as an unsigned number and cast to FileChangeModes, with 0 when
                // absent; MaxFiles defaults to 10, and the size, flush and entry limits default to
                // 0.
                LGC.SysConti.Storage.FileChangeMode = (FileChangeModes)XMLTools.ReadUIntAttribute(reader, "PageEvent", 0u);
                LGC.SysConti.FileParams = XMLTools.ReadStringAttribute(reader, "ParamNames", "");
                LGC.SysConti.Storage.Pamela.MaxFiles = XMLTools.ReadIntAttribute(reader, "MaxFiles", 10);
                LGC.SysConti.Storage.Pamela.MaxTotalFileSizeKB = XMLTools.ReadIntAttribute(reader, "MaxSizeKb", 0);
                LGC.SysConti.Storage.Pamela.CacheEntries = XMLTools.ReadIntAttribute(reader, "FlushMaxEntries", 0);
                LGC.SysConti.Storage.Pamela.CacheMinutes = XMLTools.ReadIntAttribute(reader, "FlushTime", 0);
                LGC.SysConti.NewFileTrigger = XMLTools.ReadStringAttribute(reader, "NewFileTrigger", "");
                LGC.SysConti.MaxEntriesPerFile = XMLTools.ReadIntAttribute(reader, "MaxEntries", 0);
                return true;
            }
            catch (Exception exc)
            {
                // Values assigned before the exception stay in place; the name and type of the
                // current node are logged with the message.
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.ReaderExc", exc,
                    reader.Name, reader.NodeType, exc.Message);
                return false;
            }
        }

        internal bool ReadLoggingSystem(XmlTextReader reader)
        {
            try
            {
                // skip empty settings element w/o attributes
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;

                int docDepth = reader.Depth;
                bool success = false;
                // ReadLoggingCats only returns false for an empty element without attributes,
                // which was already handled above, so success is true unless an exception is
                // thrown.
                success = ReadLoggingCats(reader);

                // skip unknown sections below LoggingSystem
                if (reader.Depth > docDepth)
                {
                    // Consumes any nodes still below the start element, so the caller continues
                    // after this branch.
                    int skipNodeCount = 0;
                    while (reader.Read() && reader.Depth > docDepth)
                        skipNodeCount++;
                }
                return success;
            }
            catch (Exception exc)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.ReaderExc", exc,
                  reader.Name, reader.NodeType, exc.Message);
                return false;
            }
        }

        internal bool ReadLoggingCats(XmlTextReader reader)
        {
            if (reader.IsEmptyElement && !reader.HasAttributes) return false; // skip empty loggingCategories element w/o attributes

            int docDepth = reader.Depth;
            LoggingSystem lgs = LGC.SysConti;
            while (reader.Read() && reader.Depth > docDepth)
            {
                if (reader.IsEmptyElement && !reader.HasAttributes) continue; // skip empty loggingCategories element w/o attributes
                // skip this category if its not enabled
                if (!XMLTools.ReadBoolAttribute(reader, "On", true))
                {
                    // A category with On="false" is skipped together with all its descendants, and
                    // a missing On counts as enabled; an empty element has no descendants, so no
                    // extra Read is made.
                    int skipDepth = reader.Depth;
                    if (!reader.IsEmptyElement)
                        while (reader.Read() && reader.Depth > skipDepth) ;
                    continue;
                }
                LogCatDef lgsCat = new LogCatDef();
                // Only categories whose ReadCat succeeds are added, keyed by their Name.
                if (lgsCat.ReadCat(reader))
                    lgs.Categories.Add(lgsCat.Name, lgsCat);
            }
            // Returns true even when no category was added.
            return true;
        }

    }
}
