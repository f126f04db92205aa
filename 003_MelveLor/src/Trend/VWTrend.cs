/*
 * Wraps trend definitions from the trend system. ParameterConfig copies a definition's range,
 * hysteresis and item into its own fields. Trend binds a trend name to its archive and definition,
 * and it creates its display and parameter objects lazily and caches them.
 */
using System.Windows.Forms;

using MelveLor.Internals.Trend;


namespace MelveLor.Trend 
{
	//////////////////////////////////////////////////////////////////////////////////////
	// class:		ParameterConfig
	// purpose:		abstract interface to Trend Parameters
	//////////////////////////////////////////////////////////////////////////////////////
	public class ParameterConfig : IParameterConfig
	{
		private		CTrendDefinition	m_TrendDef			= null;

		private		double				m_dftMaximum		= 0;
		private		double				m_dftMinimum		= 0;
		private		double				m_dftHysteresis		= 0;
		private		string				m_strItem			= null;


		internal ParameterConfig(CTrendDefinition TrendDef)
		{
			m_TrendDef = TrendDef;
			if (m_TrendDef != null)
			{
				// Values are copied once, so the setters below change only this copy and not the
				// definition.
				m_dftMaximum	= m_TrendDef.Maximum;
				m_dftMinimum	= m_TrendDef.Minimum;
				m_dftHysteresis	= m_TrendDef.Hysteresis;
				m_strItem		= m_TrendDef.TrendItem;
			}
			else
			{
				// Without a definition the range defaults to 0 to 100, with no hysteresis and an
				// empty item.
				m_dftMaximum	= 100;
				m_dftMinimum	= 0;
				m_dftHysteresis	= 0;
				m_strItem		= "";
			}
		}

		public double Maximum
		{
			get {return m_dftMaximum;}
			set {m_dftMaximum = value;}
		}

		public double Minimum
		{
			get {return m_dftMinimum;}
			set {m_dftMinimum = value;}
		}

		public double Hysteresis
		{
			get {return m_dftHysteresis;}
			set {m_dftHysteresis = value;}
		}
		
		public string VWItem
		{
			get {return m_strItem;}
			set {m_strItem = value;}
		}
	}


	//////////////////////////////////////////////////////////////////////////////////////
	// class:		Trend
	// purpose:		abstract interface to trend systems and its files
	//////////////////////////////////////////////////////////////////////////////////////
	public class Trend : ITrend
	{
		private CTrendDefinition	m_InternalTrend = null;
		private string				m_strName = null;
		private CArchiveDefinition	m_InternalArchive = null;
		private string				m_strLocalizedName = "";

		private DisplayParameters	m_disp = null;
		private ParameterConfig		m_params = null;


		public Trend()
		{ }

		public Trend(string archive, string name)
		{
			// If the archive is not found the definition stays null, but the name is still kept.
			m_InternalArchive = CTrendSystem.GlobalInstance.FindArchive(archive);
			if (m_InternalArchive != null) m_InternalTrend = m_InternalArchive.FindTrend(name);
			m_strName = name;
		}

		internal Trend(CArchiveDefinition InternalArchive, string name)
		{
			m_InternalArchive = InternalArchive;
			if (m_InternalArchive != null) m_InternalTrend = m_InternalArchive.FindTrend(name);
			m_strName = name;
		}

		internal Trend(CArchiveDefinition InternalArchive, CTrendDefinition InternalTrend)
		{
			m_InternalArchive = InternalArchive;
			m_InternalTrend = InternalTrend;
			if (InternalTrend != null) m_strName = InternalTrend.Name;
		}

		#region ITrend Members
		public override string ToString()
		{
			// For archive A1 and trend T this gives "A1.T"; without an archive it gives ".T".
			return string.Format("{0}.{1}", this.Archive, this.Name);
		}
		
		public string Name
		{
			get { return m_strName; }
			// Changing the name does not look up the definition again.
			set { m_strName = value; }
		}
	
		public string Archive
		{
			get { return (m_InternalArchive != null) ? m_InternalArchive.Name : ""; }
		}

		public string Text
		{
			// With a definition, the localized text is read again on each get and overwrites any
			// value set earlier; without one, the value that was set is returned.
			get { if (m_InternalTrend != null) m_strLocalizedName = m_InternalTrend.Text; return m_strLocalizedName; }
			set { m_strLocalizedName = value; }
		}

		public DisplayParameters DisplayParameters
		{
			get 
			{
				// Needs an archive definition because its Name is read here; the object is created
				// once and then reused.
				if (m_disp == null) m_disp = new DisplayParameters(m_InternalArchive.Name, m_strName, false); 
				return m_disp;
			}
		}

		public ParameterConfig Parameters
		{
			get 
			{
				// Created once from the definition, so changes made through it persist for this
				// Trend.
				if (m_params == null) m_params = new ParameterConfig(m_InternalTrend); 
				return m_params;
			}

		}
		#endregion
	}
}
