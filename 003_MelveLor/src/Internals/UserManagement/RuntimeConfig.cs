/*
 * Keeps the name of the user to suggest at the next logon, reads and writes it as a RuntimeConfig
 * XML element, and tracks whether it changed so that a save is requested. The getter can drop the
 * stored name once the suggestion period of the user's group has passed.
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
	internal class RuntimeConfig
	{ 
		private bool m_bChangedDuringRuntime = false;
		internal bool ChangedDuringRuntime 
		{
			get { return m_bChangedDuringRuntime; }
			// Once set, the changed flag cannot be cleared: setting false after true throws
			// ArgumentException, and each true assignment requests a save again.
			private set 
			{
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
		internal bool ReadRuntimeConfig(XmlTextReader reader, bool bReadNew)
		{
			try
			{
				int nStartDepth = reader.Depth;
				// An empty element without attributes leaves the current value as it is.
				if (reader.IsEmptyElement && !reader.HasAttributes)
					return true;

				// Writes the field directly, so reading old data marks it as changed without
				// asking for a save.
				if (!bReadNew)
					m_bChangedDuringRuntime = true;

				m_strProposedLastUser = XMLTools.ReadStringAttribute(reader, "ProposedLastUser", "");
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

		internal bool SaveRuntimeConfig(XmlTextWriter writer)
		{
			if (Project.SC.StopWriting)
				return false;

			try
			{
				// Nothing is written unless the value changed during runtime.
				if (!m_bChangedDuringRuntime)
					return false;

				writer.WriteStartElement("RuntimeConfig");
				XMLTools.WriteStringAttribute(writer, "ProposedLastUser", m_strProposedLastUser);

				writer.WriteEndElement();
				return true;
			}
			catch
			{
				return false;
			}
		}

		private string m_strProposedLastUser = "";
		internal string ProposedLastUser 
		{
			get 
			{ 
				UserDefinition user = UMC.SysConti.GetUserDef(m_strProposedLastUser);
				// Unknown, deleted or invalidated users are never suggested.
				if (user == null || user.Deleted || user.State == UserStates.Unknown || user.State == UserStates.Invalidated)
				{
					return "";
				}
				else if (UMC.SysConti.CurrentUserDef == user)
				{
					return user.Name;
				}
				else if (user.Group.ProposeLastUserTime > 0)
				{
					TimeSpan ts = TimeTools.Now - user.LastLogon;
					TimeSpan tsTimeToPropose = new TimeSpan(0, user.Group.ProposeLastUserTime, 0);
					// Example: with ProposeLastUserTime 30 and a last logon 45 minutes ago, the
					// name is cleared here and "" is returned, without setting the changed flag.
					if (ts > tsTimeToPropose)
					{
						m_strProposedLastUser = "";
					}
					return m_strProposedLastUser;
				}
				return "";
			}

			set 
			{ 
				if (value == null || value.Length == 0)
				{
					if (m_strProposedLastUser.Length > 0)
						ChangedDuringRuntime = true;

					m_strProposedLastUser = "";
				}
				else if (m_strProposedLastUser.CompareTo(value) != 0)
				{
					UserDefinition user = UMC.SysConti.GetUserDef(value);
					if (user == null)
						m_strProposedLastUser = "";
					else
					{
						// A user whose group does not allow suggestions is stored as "", yet the
						// change is still flagged.
						if (user.Group.ProposeLastUserTime > 0)
							m_strProposedLastUser = value;
						else
							m_strProposedLastUser = "";
					}

					ChangedDuringRuntime = true;
				}			
			}
		}
	}
}
