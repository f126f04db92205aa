/*
 * Holds one parameter definition of a logbook event, filled from an XML element by ReadLogParam
 * and tied to the LogEventDef that owns it. Its localized Text is looked up through the
 * language-switching controller using the category, event and parameter names, and CopyToExternal
 * turns it into a public LoggingParameter.
 */
using System;
using MelveLor.Internals.XML;
using MelveLor.Logbook;
using MelveLor.Internals.LanguageSwitching;
using LSController = MelveLor.Internals.LanguageSwitching.LSC;


namespace MelveLor.Internals.Logbook
{
	class LogParamDef
	{
		string m_strName = "";
		ParamTypes m_eType = ParamTypes.UserDefined;
		string m_strSource = "";
		int m_nIndex = -1;
        LogEventDef m_evt;

        internal LogParamDef(LogEventDef evt)
        {
            m_evt = evt;
        }
        internal LogEventDef ContainingEvent
        {
            get { return m_evt; }
        }
		internal int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

        internal bool ReadLogParam(System.Xml.XmlTextReader reader)
        {
            // An empty element with no attributes yields false and leaves every field at its
            // initial value. Otherwise a missing attribute falls back to an empty name or source,
            // type 0 or index 1.
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return false;

            m_strName = XMLTools.ReadStringAttribute(reader, "Name", "");
            m_eType = (ParamTypes)XMLTools.ReadIntAttribute(reader, "Type", 0);
            m_strSource = XMLTools.ReadStringAttribute(reader, "Source", "");
            m_nIndex = XMLTools.ReadIntAttribute(reader, "Idx", 1);
            return true;
        }
		internal string Name
		{
			get { return m_strName; }
		}
		internal ParamTypes ParamType
		{
			get { return m_eType; }
		}
		internal string Source
		{
			get { return m_strSource; }
		}
		internal string Text
		{
            // Needs a containing event that has a containing category, because both of their names
            // are part of the lookup key.
            get { return LSController.SysConti.GetLoggingParamText(ContainingEvent.ContainingCategory.Name, ContainingEvent.Name, Name); }
		}

		internal LoggingParameter CopyToExternal()
		{
			return new LoggingParameter(false) { Index = this.Index, Name = this.Name, ParamType = this.ParamType, Source = this.Source, Text = this.Text, InternalEvent = this.ContainingEvent };
		}
	}
}
