/*
 * Holds the settings for a power failure: which caches to save, whether to write a system log, how
 * the runtime behaves and which message to show. The values come either from fixed defaults or
 * from the attributes of the current XML element. Private setters keep every value fixed once the
 * constructor has run.
 */
using System.Xml;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.Project
{
    internal class PowerFailureConfig
    {
        internal bool SaveAlarmCache { get; private set; }
        internal bool SaveArchiveCache { get; private set; }
        internal bool SaveLoggingCache { get; private set; }
        internal bool CreateSystemLog { get; private set; }
        internal PowerFailureRuntimeBehavior RuntimeBehavior { get; private set; }
        internal string MessageName { get; private set; }
        internal PowerFailureMessageType MessageType { get; private set; }

        /// <summary>
        /// Fills every setting with a fixed value and needs no XML input.
        /// </summary>
        internal PowerFailureConfig()
        {
            SaveAlarmCache = true;
            SaveArchiveCache = true;
            SaveLoggingCache = true;
            CreateSystemLog = true;
            RuntimeBehavior = PowerFailureRuntimeBehavior.Stop;
            MessageName = @"SystemPowerFailure";
            MessageType = PowerFailureMessageType.WindowMessage;
        }

        /// <summary>
        /// Reads each setting from an attribute of the reader's current element, using the fallback
        /// passed to XMLTools; the integer attributes are cast straight to the enum types, which C#
        /// does without a range check.
        /// </summary>
        internal PowerFailureConfig(XmlTextReader reader)
        {
            SaveAlarmCache = XMLTools.ReadBoolAttribute(reader, "SaveAlarmCache", true);
            SaveArchiveCache = XMLTools.ReadBoolAttribute(reader, "SaveArchiveCache", true);
            SaveLoggingCache = XMLTools.ReadBoolAttribute(reader, "SaveLoggingCache", true);
            CreateSystemLog = XMLTools.ReadBoolAttribute(reader, "CreateSystemLog", true);
            RuntimeBehavior = (PowerFailureRuntimeBehavior) XMLTools.ReadIntAttribute(reader, "RuntimeBehavior", 1);
            MessageName = XMLTools.ReadStringAttribute(reader, "MessageName", @"SystemPowerFailure");
            MessageType = (PowerFailureMessageType) XMLTools.ReadIntAttribute(reader, "MessageType", 1);
        }
    }
}
