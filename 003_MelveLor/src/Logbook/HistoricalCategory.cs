namespace MelveLor.Logbook
{
	/// <summary>
	/// Definition of a logging or alarm category. <br/>
	/// This category can be used to separate events from different source <br/>
	/// or with different kind of importance.
	/// </summary>
	public class HistoricalCategory
	{
		private EnumerableHistoricalEvents	m_events;
		private string						m_strName = "";
		private LoggingEntryTypes			m_type = LoggingEntryTypes.Logbook;


		/// <overloads>Initializes a new instance of the HistoricalCategory class. </overloads>
		/// <summary>
		/// Creates an empty event category.
		/// </summary>
		/// <param name="categoryName">The name of the category.</param>
		public HistoricalCategory(string categoryName)
		{
			// The events collection is created before anything else so Events is never null for a
			// category built from a name.
			m_events = new EnumerableHistoricalEvents(this);				
			m_strName = categoryName;
		}


		/// <summary>
		/// Creates an event category and adds the specified events
		/// </summary>
		/// <param name="categoryName">The name of the category.</param>
		/// <param name="eventNames">An array with all event names.</param>
		public HistoricalCategory(string categoryName, string[] eventNames)
		{
			m_events = new EnumerableHistoricalEvents(this);
			Name = categoryName;
			Events.AddRange(eventNames);
		}


		/// <summary>
		/// Copies the setting from another category
		/// </summary>
		public HistoricalCategory(HistoricalCategory copyFrom)
		{
			// A null source leaves every field at its default, including a null Events collection,
			// since the collection is only created further down.
			if (copyFrom == null)
				return;

			m_events	= new EnumerableHistoricalEvents(this);
			Name		= copyFrom.Name;
			EntryType	= copyFrom.EntryType;
			// Only the event names are copied, so the new category gets fresh events owned by
			// itself rather than the source's event objects.
			foreach (MelveLor.Logbook.HistoricalEvent evt in copyFrom.Events)
				Events.Add(evt.Name);
		}


		/// <summary>
		/// Gets or sets the name of the event category
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
			set
			{
				m_strName = value;
			}
		}


		/// <summary>
		/// Gets the displayed name of the event category
		/// </summary>
		public string Text
		{
			get
			{
				// Without a name there is nothing to look up, so the empty string comes back for
				// both null and empty names.
				if (string.IsNullOrEmpty(m_strName))
					return "";

				string txt;
				// Alarm groups are looked up with an "@" prefix, while logging categories use the
				// bare name.
				if (HistoricalLoggingFilter.IsAlarmEntry(m_type))
					txt = MelveLor.Internals.LanguageSwitching.LSC.SysConti.GetAlarmGroupText("@" + m_strName);
				else
					txt = MelveLor.Internals.LanguageSwitching.LSC.SysConti.GetLoggingCategoryText(m_strName);

				// An empty result, or one still starting with "@", is treated as a missing
				// translation, and the raw name is shown instead.
				if (string.IsNullOrEmpty(txt) || txt.StartsWith("@"))
					return m_strName;
				
				return txt;
			}
		}


		/// <summary>
		/// Gets or Sets the entry type for which this category applies
		/// </summary>
		public LoggingEntryTypes EntryType
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}


		/// <summary>
		/// Gets the collection of events of the category.
		/// </summary>
		public EnumerableHistoricalEvents Events
		{
			get
			{
				return m_events;
			}
		}
	}
}
