/*
 * Wraps a LogCatDef, either passed in directly or looked up by name in LGC.SysConti.Categories,
 * and forwards its name, texts and enabled state. If the name has no matching definition, the
 * wrapper is empty: strings read as "", Enabled reads as false, and setting Enabled does nothing.
 */
using MelveLor.Internals.Logbook;
using MelveLor.LanguageSwitching;

namespace MelveLor.Logbook
{
	/// <summary>
	/// Runtime instance of LoggingCategories defined in project (thread-secure)
	/// </summary>
	public class LoggingCategory
	{
		private LogCatDef m_cat = null;

		#region ***, public functions   ***
		internal LoggingCategory(LogCatDef cat)
		{
			m_cat = cat;
		}

		internal LoggingCategory(string name)
		{
			m_cat = LGC.SysConti.Categories[name] as LogCatDef;
		}
		#endregion

		#region ***   exported functions   ***
		public string Name
		{
			get
			{
				return m_cat == null ? "" : m_cat.Name;
			}
		}

		public string LocalizableText
		{
			get
			{
				return m_cat == null ? "" : m_cat.LocalizableText;
			}
		}

		public string Text
		{
			get
			{
				return m_cat == null ? "" : m_cat.Text;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_cat == null ? false : m_cat.Enabled;
			}
			set
			{
				if (m_cat != null)
					m_cat.Enabled = value;
			}
		}

		public LoggingEvents Events
		{
			get
			{
				// Builds a new LoggingEvents by category name on every read.
				return new LoggingEvents(m_cat.Name);
			}
		}
		#endregion
	}
}
