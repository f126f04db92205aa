/*
 * Holds the length rules for user names (minimum default 4, maximum 0 meaning no limit). It reads
 * and writes them as a UserPolicies XML element and checks a name against them. Any real change to
 * a limit sets a one-way changed flag, which requests a save and allows the element to be written.
 */
using System;
using System.Xml;

using MelveLor.UserManagement;

using MelveLor.Internals;
using MelveLor.Internals.Const;
using MelveLor.Internals.XML;
using static MelveLor.Tools;

namespace MelveLor.Internals.UserManagement
{
	/// <summary>
	/// Kapselt die Konfigurationsmöglichkeiten einer Benutzerverwaltung (Regeln für Benutzernamen)
	/// </summary>
	internal class UserConfig
	{
		private bool m_bChangedDuringRuntime = false;
		internal bool ChangedDuringRuntime 
		{
			get { return m_bChangedDuringRuntime; }
			private set 
			{
				// The flag can only go from false to true; trying to reset it throws
				// ArgumentException.
				if (m_bChangedDuringRuntime && !value)
					throw new ArgumentException();
				else
				{
					m_bChangedDuringRuntime = value;
					if (value)
						UMC.SysConti.InstallSaveUserRequest();
				}
			}
		}
		internal bool ReadUserPolicies(XmlTextReader reader, bool bReadNew)
		{
			try
			{
				int nStartDepth = reader.Depth;
				if (reader.IsEmptyElement && !reader.HasAttributes)
					return true;

				// Reading old data marks the policies as changed without requesting a save.
				if (!bReadNew)
					m_bChangedDuringRuntime = true;

				m_nMinimumLength = XMLTools.ReadIntAttribute(reader, "MinimumLength", 4);
				m_nMaximumLength = XMLTools.ReadIntAttribute(reader, "MaximumLength", 0);
				return true;
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.ReadProjectExc",
					ex,
					reader.Name,
					reader.NodeType,
					ex.Message);

				return false;
			}
		}
		
		internal bool SaveUserPolicies(XmlTextWriter writer)
		{
			if (Project.SC.StopWriting)
				return false;

			try
			{
				// Unchanged policies are not written, and false is returned.
				if (!m_bChangedDuringRuntime)
					return false;

				writer.WriteStartElement("UserPolicies");
				XMLTools.WriteIntAttribute(writer, "MinimumLength", m_nMinimumLength, 4);
				XMLTools.WriteIntAttribute(writer, "MaximumLength", m_nMaximumLength, 0);

				writer.WriteEndElement();
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal bool CheckPolicies(string strName, string strPassword, ref UserCompliance compliance)
		{
			// A fresh compliance object replaces whatever the caller passed, so earlier results
			// never carry over.
			compliance = new UserCompliance();

			// A null or empty name always fails, and it is reported as a minimum-length violation
			// even when MinimumLength is 0.
			if (strName == null || strName.Length == 0)
			{
				compliance.MinimumLength = PolicyCompliance.Violated;
				return false;
			}

			int nLength = strName.Length;

			// A minimum of 0 or less skips the minimum check.
			if(MinimumLength > 0)
			{
				compliance.MinimumLength = (nLength < MinimumLength) ? PolicyCompliance.Violated : PolicyCompliance.Compliant;
			}

			// The maximum is only checked when it is greater than the minimum; for example,
			// minimum 4 and maximum 3 ignore the maximum.
			if (MaximumLength > 0 && MaximumLength > MinimumLength)
			{
				compliance.MaximumLength = (nLength > MaximumLength) ? PolicyCompliance.Violated : PolicyCompliance.Compliant;
			}



			return compliance.Compliant;
		}

		/// <summary>
		/// Bestimmt die Minimallänge von Benutzernamen
		/// </summary>
		internal int MinimumLength
		{
			get {
				return m_nMinimumLength;
			}
			set {
				// Setting the same value again does not flag a change.
				bool bChanged = (m_nMinimumLength != value);
				m_nMinimumLength = value;
				if (bChanged)
					ChangedDuringRuntime = true;
			}
		}

		/// <summary>
		/// Bestimmt die Maximallänge von Benutzernamen
		/// </summary>
		public int MaximumLength
		{
			get {
				return m_nMaximumLength;
			}
			set {
				bool bChanged = (m_nMaximumLength != value);
				m_nMaximumLength = value;
				if (bChanged)
					ChangedDuringRuntime = true;
			}
		}

		private int m_nMinimumLength = 4;
		private int m_nMaximumLength = 0;
	}
}
