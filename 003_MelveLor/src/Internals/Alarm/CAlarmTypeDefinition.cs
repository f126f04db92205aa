/*
 * Builds one alarm type definition from an XML element: the constructor reads the name, comment
 * and mode attributes from the current reader position, then walks the element's children. Each
 * Values or Bits child goes to ReadValues, which adds a CAlarmTypeValueDefinition for every
 * enabled Value or Bit entry. The constructor catches any exception during reading and logs it as
 * fatal, leaving the object only partly filled. The rest is read-only properties over the parsed
 * fields.
 */
using System;
using System.Collections.Generic;
using MelveLor;
using MelveLor.Alarm;
using MelveLor.Internals.XML;
using MelveLor.Internals.Services;
using System.Xml;

namespace MelveLor.Internals.Alarm
{
    internal class CAlarmTypeDefinition
    {
        #region Private Felder
        private string m_strName;
        private string m_strComment;
        private AlarmTypes m_AlarmType;
        private MelveLor.Alarm.ResetMode m_ResetMode;
        private ParamMode m_PriorityMode;
        private TextMode m_Param1Mode;
        private ParamMode m_Param2Mode;
        private TextMode m_AckVarMode;
        private TextMode m_StateVarMode;
        private TextMode m_TextMode;
        private List<CAlarmTypeValueDefinition> m_ValueDefs;

        private CAlarmSystem m_AlarmSystem;
        private MelveLor.Internals.Services.AppServiceSingleton m_AppService;
        #endregion

        #region Konstruktor(en)
        /// <summary>
        /// Expects the reader on the type's start element; the value list is created before the
        /// try, so Values is never null even when parsing fails.
        /// </summary>
        internal CAlarmTypeDefinition(AlarmTypes type, XmlTextReader xmlReader)
        {
            m_ValueDefs = new List<CAlarmTypeValueDefinition>();
            try
            {
                this.m_strName = XMLTools.ReadStringAttribute(xmlReader, "Name", "");
                this.m_strComment = XMLTools.ReadStringAttribute(xmlReader, "Cmt", "");
                this.m_AlarmType = type;
                // ResetMode is read only for numerical types; other types keep the enum's default
                // value.
                if (type == AlarmTypes.Numerical)
                    this.m_ResetMode = (MelveLor.Alarm.ResetMode)XMLTools.ReadIntAttribute(xmlReader, "ResetMode", 0);
                // Missing attributes fall back to the given defaults: 2 for the priority and
                // second parameter modes, 0 for the others.
                this.m_PriorityMode = (MelveLor.Alarm.ParamMode)XMLTools.ReadIntAttribute(xmlReader, "PrioMode", 2);
                this.m_Param1Mode = (MelveLor.Alarm.TextMode)XMLTools.ReadIntAttribute(xmlReader, "P1Mode", 0);
                this.m_Param2Mode = (MelveLor.Alarm.ParamMode)XMLTools.ReadIntAttribute(xmlReader, "P2Mode", 2);
                this.m_AckVarMode = (MelveLor.Alarm.TextMode)XMLTools.ReadIntAttribute(xmlReader, "ItmAckMode", 0);
                this.m_StateVarMode = (MelveLor.Alarm.TextMode)XMLTools.ReadIntAttribute(xmlReader, "ItmStMode", 0);
                this.m_TextMode = (MelveLor.Alarm.TextMode)XMLTools.ReadIntAttribute(xmlReader, "TxtMode", 0);
                this.m_AlarmSystem = CAlarmSystem.GlobalInstance;
				this.m_AppService = AppServiceSingleton.GetService();

                if (xmlReader.IsEmptyElement == false)
                {
                    int elDepth = xmlReader.Depth;
                    // Reading stops when the reader leaves the element's depth, at end of input,
                    // or at a closing Type element.
                    while (xmlReader.Read() == true && xmlReader.Depth > elDepth)
                    {
                        if (xmlReader.Name == "Type" && xmlReader.NodeType == XmlNodeType.EndElement)
                            break;
                        if (xmlReader.Name == "Values" || xmlReader.Name == "Bits")
                        {
                            ReadValues(xmlReader);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MelveLor.Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Fatal,
                    "Alarm.TypeException", exc, m_strName, exc.Message);
            }
        }
        #endregion

        #region Eigenschaften
        internal string Name { get { return m_strName; } }
        internal string Comment { get { return m_strComment; } }
        internal MelveLor.Alarm.AlarmTypes AlarmType { get { return m_AlarmType; } }
        internal MelveLor.Alarm.ResetMode ResetMode { get { return m_ResetMode; } }
        internal MelveLor.Alarm.ParamMode PriorityMode { get { return m_PriorityMode; } }
        internal MelveLor.Alarm.TextMode Param1Mode { get { return m_Param1Mode; } }
        internal MelveLor.Alarm.ParamMode Param2Mode { get { return m_Param2Mode; } }
        internal MelveLor.Alarm.TextMode AckVarMode { get { return m_AckVarMode; } }
        internal MelveLor.Alarm.TextMode StateVarMode { get { return m_StateVarMode; } }
        internal MelveLor.Alarm.TextMode TextMode { get { return m_TextMode; } }
        internal List<CAlarmTypeValueDefinition> Values { get { return m_ValueDefs; } }
        #endregion

        #region Funktionen
        /// <summary>
        /// Reads entries up to the closing Values or Bits element; each one becomes a value
        /// definition with this type as its parent.
        /// </summary>
        internal void ReadValues(XmlTextReader xmlReader)
        {
            // An empty element with no attributes has no entries, so reading further would step
            // past it into the parent's content.
            if (xmlReader.IsEmptyElement == true && xmlReader.HasAttributes == false)
                return;

            int bitDepth = xmlReader.Depth;
            while (xmlReader.Read() == true && xmlReader.Depth > bitDepth)
            {
                if ((xmlReader.Name == "Values" || xmlReader.Name == "Bits") &&
                    xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if ((xmlReader.Name == "Value" || xmlReader.Name == "Bit") && xmlReader.HasAttributes == true)
                {
                    // A missing On attribute counts as enabled; "0" skips the entry. A non-numeric
                    // value makes Convert.ToInt16 throw, which the constructor's handler catches
                    // when called from there.
                    string sAttr = xmlReader.GetAttribute("On");
                    if (sAttr != null && Convert.ToInt16(sAttr) == 0)
                        continue;
                    CAlarmTypeValueDefinition valueDef = new CAlarmTypeValueDefinition(xmlReader, this);
                    m_ValueDefs.Add(valueDef);
                }
            }
        }
        #endregion
    }
}
