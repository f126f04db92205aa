using System;
using MelveLor.Diagnostics;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.DataAccess;
using MelveLor.Services;

namespace MelveLor.Logbook
{
	/// <summary>
	/// Logging parameter (can be user defined or assigned to a measuring point)
	/// </summary>
	public class LoggingParameter
	{
		internal bool ReadFromFile
		{
			get { return m_bReadFromFile; }
			set { m_bReadFromFile = value; }
		}
		internal LogEventDef InternalEvent
		{
			get { return m_evt; }
			set { m_evt = value; }
		}
		bool m_bReadFromFile = false;
		LogEventDef m_evt = null;
		string m_strName = "";
		string m_strText = "";
		string m_strStoredText = "";
		object m_objValue = null;
		ParamTypes m_eType = ParamTypes.UserDefined;
		int m_nIndex = -1;
		string m_strSource = "";

		internal LoggingParameter(bool bReadFromFile)
		{
			ReadFromFile = bReadFromFile;
		}

		internal LoggingParameter(bool bReadFromFile, LogEventDef evt)
		{
			ReadFromFile = bReadFromFile;
			m_evt = evt;
		}

		/// <summary>
		/// Creates a logging parameter with a certain index and value
		/// </summary>
		/// <param name="index">Index of this parameter</param>
		/// <param name="paramValue">Value of this parameter</param>
		public LoggingParameter(int index, object paramValue)
		{
			ReadFromFile = false;
			m_nIndex = index;
			m_objValue = paramValue;
		}

		/// <summary>
		/// Converts a parameter to a string
		/// </summary>
		/// <returns>Some useful information</returns>
		public override string ToString()
		{
			if ( m_objValue != null )
				return m_nIndex.ToString() + " : " + m_strName + " = " + m_objValue.ToString();
			else
				return m_nIndex.ToString() + " : " + m_strName + " = null";
		}

		internal  LoggingParameter(int index, string name, object paramValue)
		{
			ReadFromFile = false;
			m_nIndex = index;
			m_strName = name;
			m_objValue = paramValue;
		}

		/// <summary>
		/// Creates a logging parameter with a certain name and value
		/// </summary>
		/// <param name="name">Name of this parameter</param>
		/// <param name="paramValue">Value of this parameter</param>
		public LoggingParameter(string name, object paramValue)
		{
			ReadFromFile = false;
			m_strName = name;
			m_objValue = paramValue;
		}

		/// <summary>
		/// Gets or sets the name of the parameter.
		/// </summary>
		public string Name
		{
			get { return m_strName; }
			internal set { m_strName = value; }
		}

		/// <summary>
		/// The name of the localizable description as it can be used in a string table definition
		/// BuilderKey::ParameterName
		/// </summary>
		public string LocalizableText
		{
			get 
			{
				if ( m_evt != null )
					return LSC.SysConti.GetLoggingParamKey(m_evt.ContainingCategory.Name, m_evt.Name, Name);
				else
					return "";
			}
		}

		/// <summary>
		/// The localized description of this parameter
		/// </summary>
		public string Text
		{
			get 
			{ 
				if ( m_evt != null )
					return LSC.SysConti.GetLoggingParamText(m_evt.ContainingCategory.Name, m_evt.Name, Name);
				else
					return m_strText;
			}
			internal set { m_strText = value; }
		}

		public string StoredText
		{
			get { return m_strStoredText; }
			internal set { m_strStoredText = value; }
		}

		/// <summary>
		/// For ItemValue and ItemText the value is read live unless the parameter was read from
		/// file, in which case the stored value is returned; LocalizedText is always looked up.
		/// </summary>
		public object Value
		{
			get 
			{ 
				switch ( ParamType )
				{
				case ParamTypes.UserDefined:
					break;
				case ParamTypes.ItemValue:
					if ( ReadFromFile )
						break;
					else
					{
						ItemAssignment ia;
						DataItem item = DAC.SysConti.GetItem(Source, out ia);
						if ( item != null )
							return item.GetDiscreteValue(ia);
						else
							return null ;
					}
				case ParamTypes.ItemText:
					if ( ReadFromFile )
						break;
					else
					{
						DataItem item = DAC.SysConti.GetItem(Source);
						if ( item != null )
							return LSC.SysConti.GetText(item.LocalizableText, item.Name);
						else
							return "???" + Source + "???";
					}
				case ParamTypes.LocalizedText:
					return LSC.SysConti.GetUserText(Source, null);
				}
				return m_objValue; 
			}
			set { m_objValue = value; }
		}

		/// <summary>
		/// Gets or sets the type of the parameter.
		/// </summary>
		public ParamTypes ParamType
		{
			get { return m_eType; }
			internal set { m_eType = value; }
		}

		/// <summary>
		/// Gets or sets the index of the parameter.
		/// </summary>
		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		/// <summary>
		/// Gets or sets the source of the parameter.
		/// </summary>
		public string Source
		{
			// While no source is set, a string value also serves as the source; an empty string
			// value falls back to the stored source.
			get 
			{ 
				string strText = null;
				if ( m_objValue != null && string.IsNullOrEmpty(m_strSource) )
					strText = m_objValue as string;
				return string.IsNullOrEmpty(strText) ? m_strSource : strText;
			}
			internal set { m_strSource = value; }
		}
	}
}
