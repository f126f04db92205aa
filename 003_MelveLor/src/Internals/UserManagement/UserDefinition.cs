/*
 * Holds one user's account data in memory (name, password as an int, state, lockout counter, group
 * and password history) and copies it to and from the public User type and a User XML element.
 * Setting ChangedDuringRuntime to true, directly or through Deleted, LastLogon, SetNewPassword and
 * the copy methods, flags the user and its group and asks the user system manager to save.
 * ReadUserAttributes and WriteUserAttributes each build one concatenated string from the same
 * fields and compare or store its CryptString result as a checksum, so both must keep the same
 * field order. SetNewPassword accepts a password only after CheckPasswordHistory applies the
 * configured aging count and aging time.
 */
using System;
using System.Collections.Generic;
using MelveLor.UserManagement;
using static MelveLor.Tools;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.UserManagement
{
	/// <summary>
	/// This class represents a user.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	internal class UserDefinition
	{
		/// <summary>
		/// Former passwords with the oldest at index 0: new entries are appended and pruning
		/// removes from the front. The list is created on demand.
		/// </summary>
		private List<FormerPassword> m_pwdHistory = null;
		private bool m_bChangedDuringRuntime = false;
		private bool m_bDeleted = false;
		private UserGroupDefinition m_group = null;
		private string m_strName = "";
		private int m_nHash = 0;
		private string m_strFullname = "";
		private int m_nPassword = 0;
		private string m_strComment = "";
		/// <summary>
		/// A user starts as PasswordExpired until a State is assigned.
		/// </summary>
		private UserStates m_eState = UserStates.PasswordExpired;
		/// <summary>
		/// DateTime.MinValue means no invalidation end; the checksum string then uses an empty
		/// string for this date.
		/// </summary>
		private DateTime m_dtInvalidatedUntil = DateTime.MinValue;
		private DateTime m_dtPasswordUsedSince = TimeTools.Now;
		private DateTime m_dtLastLogon = DateTime.MinValue;
		private string m_strCode = "";
		private int m_nRemainingLogOns = 0;

		internal bool ChangedDuringRuntime
		{
			get
			{
				return m_bChangedDuringRuntime;
			}
			set
			{
				// Setting true also marks the group as saved during runtime and requests a save;
				// setting false only clears the flag.
				m_bChangedDuringRuntime = value;
				if (value && Group != null)
					Group.SavedDuringRuntime = true;
				if (value)
					UMC.SysConti.InstallSaveUserRequest();
			}
		}
		internal bool Deleted
		{
			get
			{
				return m_bDeleted;
			}
			set
			{
				// Only a real change marks the user changed. ReadUserAttributes assigns this from
				// the file, so loading a user stored as deleted also marks it changed and requests
				// a save.
				if (m_bDeleted != value)
				{
					m_bDeleted = value;
					ChangedDuringRuntime = true;
					if (Group != null)
						Group.SavedDuringRuntime = true;
				}
			}
		}
        internal List<FormerPassword> HistoricalPasswords
        {
            get
            {
                if (m_pwdHistory == null)
                    m_pwdHistory = new List<FormerPassword>();
                return m_pwdHistory;
            }
        }

		/// <summary>
		/// Returns false when nPass must be rejected or when anything throws. On acceptance it
		/// moves the current Password into the history and prunes the history.
		/// </summary>
		private bool CheckPasswordHistory(int nPass)
		{
			try
			{
				UserSystemManager usm = UMC.SysConti;
				int nMaxAgingTime = usm.PasswordConfig.AgingTime;
				int nMaxAgingCount = usm.PasswordConfig.AgingCount;
				// With neither limit configured, any password is accepted, even the current one,
				// and the history is left untouched.
				if (nMaxAgingTime <= 0 && nMaxAgingCount <= 0)
					return true;
				if (m_pwdHistory == null)
					m_pwdHistory = new List<FormerPassword>();
				DateTime dtNow = TimeTools.Now;
				// Once a limit is set, reusing the current password is always rejected.
				if (nPass == Password)
					return false;
				int nPosInHistory = 0;
				// Walks from newest to oldest, so nPosInHistory is 1 for the newest entry. A match
				// is rejected if it lies within the last nMaxAgingCount entries or is not older
				// than nMaxAgingTime days. A match outside both limits is allowed.
				for (int i =  m_pwdHistory.Count - 1; i >= 0; i--)
				{
					nPosInHistory++;
					FormerPassword pw = m_pwdHistory[i];
					if (pw.Password == nPass)
					{
						if (nMaxAgingCount > 0 && nPosInHistory <= nMaxAgingCount)
							return false;
						if (nMaxAgingTime > 0 && pw.TimeInDays(dtNow) <= nMaxAgingTime)
							return false;
					}
				}
				// Example with count 3 and time 0: history [A,B], current C, new D. D passes, C is
				// appended giving [A,B,C], and A is dropped because 3 >= 3. This leaves [B,C], so
				// after the change D, C and B are blocked. Pruning stops at the first oldest entry
				// that is kept.
				m_pwdHistory.Add(new FormerPassword(Password));
				while (m_pwdHistory.Count > 0)
				{
					if (m_pwdHistory.Count >= nMaxAgingCount)
					{
						FormerPassword pw = m_pwdHistory[0];
						if (nMaxAgingTime == 0 || pw.TimeInDays(dtNow) > nMaxAgingTime)
						{
							m_pwdHistory.RemoveAt(0);
							continue;
						}
					}
					break;
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The check must run while Password still holds the old value, because
		/// CheckPasswordHistory archives that value.
		/// </summary>
		internal ChangePasswordSuccess SetNewPassword(int nPass)
		{
			if (!CheckPasswordHistory(nPass))
				return ChangePasswordSuccess.NewPasswordInvalid;
			Password = nPass;
			PasswordUsedSince = TimeTools.Now;
			ChangedDuringRuntime = true;
			return ChangePasswordSuccess.Succeeded;
		}

		internal MelveLor.UserManagement.User CopyToExternalUser()
		{
			UserSystemManager usm = UMC.SysConti;
			MelveLor.Internals.LanguageSwitching.LanguageSwitchingManager lsm = MelveLor.Internals.LanguageSwitching.LSC.SysConti;
			MelveLor.UserManagement.User u = new MelveLor.UserManagement.User();
			// The exported name comes from usm.GetConfusingUserName, not from the stored Name.
			u.Name = usm.GetConfusingUserName(this);
			u.Comment = Comment;
			u.Code = Code;
			u.DeactivationTime = DeactivationTime;
			u.FullName = Fullname;
			if (Group != null)
			{
				u.GroupName = Group.Name;
				u.RenewPassword = Group.RenewPasswordInterval;
			}

			// An invalidation whose end time has passed is lifted here, before copying. This
			// reactivates the user, resets RemainingLogOns to the group maximum and requests a
			// save, so the returned User already shows the new state.
			if (State == UserStates.Invalidated && InvalidatedUntil != DateTime.MinValue)
			{
				if (TimeTools.Now > InvalidatedUntil)
				{
					InvalidatedUntil = DateTime.MinValue;
					State = (UserStates)UserStates.Active;
					RemainingLogOns = Group.MaxFailedLogOns;
					ChangedDuringRuntime = true;
				}
			}

			u.RemainingLogOns = RemainingLogOns;
			u.State = State;
			u.PasswordUsedSince = PasswordUsedSince;
			u.LastLogon = LastLogon;
			u.InvalidatedUntil = InvalidatedUntil;
			return u;
		}

		internal void CopyFromExternalUser(MelveLor.UserManagement.User usr)
		{
			this.Name = usr.Name;
			this.Comment = usr.Comment;
			this.Code = usr.Code;
			this.DeactivationTime = usr.DeactivationTime;
			this.Fullname = usr.FullName;
			// The Group setter resets RemainingLogOns only when the group changes; the line after
			// AddUser resets it in every case.
			this.Group = UMC.SysConti.GetGroupDef(usr.GroupName);
			this.Group.AddUser(this);
			this.RemainingLogOns = this.Group.MaxFailedLogOns;
			this.State = usr.State;
			this.ChangedDuringRuntime = true;
		}

		/// <summary>
		/// Returns false if the Name attribute is missing or empty, or if the checksum does not
		/// match. A mismatch also sets State to Invalidated and logs the user as corrupt.
		/// </summary>
		internal bool ReadUserAttributes(System.Xml.XmlTextReader reader, string strGroup, out bool bSkipNextRead)
		{
			bSkipNextRead = false;
			this.Name = reader.GetAttribute("Name");

			if (this.Name == null || this.Name.Length == 0)
				return false;

			this.m_strFullname = XMLTools.ReadStringAttribute(reader, "Fullname", "");
			string w1 = XMLTools.ReadStringAttribute(reader, "Password", "");
			this.Password = XMLTools.IntFromAttributeString(w1);
			this.Comment = XMLTools.ReadStringAttribute(reader, "Cmt", "");
			this.LastLogon = XMLTools.ReadDTAttribute(reader, "LastLogon");
			this.State = (UserStates)XMLTools.ReadIntAttribute(reader, "State", (int)UserStates.Active);
			this.InvalidatedUntil = XMLTools.ReadDTAttribute(reader, "InvalidatedUntil");
			this.Code = XMLTools.ReadStringAttribute(reader, "Code", "");
			this.RemainingLogOns = XMLTools.ReadIntAttribute(reader, "RemainingLogOns", this.RemainingLogOns);
			int nChkSumFromFile = XMLTools.ReadIntAttribute(reader, "Checksum", 0);
			Deleted = XMLTools.ReadBoolAttribute(reader, "Deleted", false);
			// WriteUserAttributes adds 42 to the checksum of a deleted user, so 42 is taken off
			// here before comparing.
			if (Deleted)
				nChkSumFromFile -= 42;
			UserSystemManager usm = UMC.SysConti;
			string w2;
            // The checksum string is built in the writer's order: group, name, raw password text,
            // code, last logon, invalidated until, then remaining logons only when the group limit
            // is positive and differs from them, then PasswordUsedSince and each history
            // password/date pair. A MinValue date adds an empty string.
            string wLL = this.LastLogon != DateTime.MinValue ? XMLTools.DTToAttributeString(this.LastLogon) : "";
            string wIU = this.InvalidatedUntil != DateTime.MinValue ? XMLTools.DTToAttributeString(this.InvalidatedUntil) : "";
			string wRLO = XMLTools.IntToAttributeString(this.RemainingLogOns);
			if (this.Group != null && this.Group.MaxFailedLogOns > 0 && this.Group.MaxFailedLogOns != this.RemainingLogOns)
				w2 = strGroup + this.Name + w1 + this.Code + wLL + wIU + wRLO;
			else
				w2 = strGroup + this.Name + w1 + this.Code + wLL + wIU;
			// Reading advances past the User start. If the next node is deeper, it is the
			// PwdHistory child. Otherwise the reader already rests on the following node, and
			// bSkipNextRead tells the caller not to read again.
			int nPos = reader.Depth;
			reader.Read();
			if (reader.Depth > nPos)
			{
				string pwd = XMLTools.ReadStringAttribute(reader, "PasswordUsedSince", "");
				if (pwd.Length > 0)
				{
					PasswordUsedSince = XMLTools.DTFromAttributeString(pwd);
					w2 += pwd;
					int n = reader.Depth;
					// Loops until the depth falls below the first child's depth. Nodes without
					// both attributes, such as end tags, are skipped and add nothing to the
					// checksum.
					while (reader.Read())
					{
						if (reader.Depth < n)
							break;
						string w_pwd = XMLTools.ReadStringAttribute(reader, "Password", "");
						string w_chg = XMLTools.ReadStringAttribute(reader, "Changed", "");
						if (w_pwd.Length == 0 || w_chg.Length == 0)
							continue;
						w2 += w_pwd;
						w2 += w_chg;
						FormerPassword pw = new FormerPassword(XMLTools.IntFromAttributeString(w_pwd), XMLTools.DTFromAttributeString(w_chg));
						this.HistoricalPasswords.Add(pw);
					}
				}
			}
            else
                bSkipNextRead = true;
			int nChk = usm.CryptString(w2);
			if (nChk == nChkSumFromFile)
				return true;
			
			State = UserStates.Invalidated;
			// log wrong checksum
			MelveLor.Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Error, "UserManagement.CorruptUser", this.Name, strGroup);
			return false;
		}

		internal bool WriteUserAttributes(System.Xml.XmlTextWriter writer, string strGroup)
		{
			try
			{
				UserSystemManager usm = UMC.SysConti;
				writer.WriteStartElement("User");
				writer.WriteAttributeString("Name", this.Name);
				string wpwd = XMLTools.IntToAttributeString(this.Password);
				string w2;//serialization for checksum
                string wLL = this.LastLogon != DateTime.MinValue ? XMLTools.DTToAttributeString(this.LastLogon) : "";
                string wIU = this.InvalidatedUntil != DateTime.MinValue ? XMLTools.DTToAttributeString(this.InvalidatedUntil) : "";
				string wstt = XMLTools.IntToAttributeString((int)this.State);
				string wRLO = XMLTools.IntToAttributeString(this.RemainingLogOns);
				// Unlike the read side, Group is not tested for null here, so a group must be
				// assigned before writing.
				if (Group.MaxFailedLogOns > 0  && Group.MaxFailedLogOns != this.RemainingLogOns)
					w2 = strGroup + this.Name + wpwd + this.Code + wLL + wIU + wRLO;
				else
					w2 = strGroup + this.Name + wpwd + this.Code + wLL + wIU;
				// PasswordUsedSince counts only when its year is after 1900. The PwdHistory
				// element is written under the same condition as this checksum part, which keeps
				// the read and write strings alike.
				if (m_pwdHistory != null || this.PasswordUsedSince.Year > 1900)
				{
					if (this.PasswordUsedSince.Year > 1900)
						w2 += XMLTools.DTToAttributeString(this.PasswordUsedSince);
					if (m_pwdHistory != null)
					{
						foreach (FormerPassword _pwd in m_pwdHistory)
						{
							FormerPassword pwd = _pwd;
							string w21 = XMLTools.IntToAttributeString(pwd.Password);
							string w22 = XMLTools.DTToAttributeString(pwd.TimeChanged);
							w2 += (w21 + w22);
						}
					}
				}
				int nChk = usm.CryptString(w2);
				// ReadUserAttributes undoes this by subtracting 42 when Deleted is read as true.
				if (Deleted)
					nChk += 42;
				XMLTools.WriteIntAttribute(writer, "Checksum", nChk, nChk + 1);//different from its own checksum
				XMLTools.WriteStringAttribute(writer, "Fullname", this.Fullname, "");
				XMLTools.WriteIntAttribute(writer, "Password", this.Password, this.Password + 1);//different from checksum
				XMLTools.WriteIntAttribute(writer, "State", (int)this.State, (int)UserStates.Active);
				XMLTools.WriteDTAttribute(writer, "InvalidatedUntil", this.InvalidatedUntil, DateTime.MinValue);
                XMLTools.WriteStringAttribute(writer, "Cmt", this.Comment, "");
				XMLTools.WriteDTAttribute(writer, "LastLogon", this.LastLogon, DateTime.MinValue);
				XMLTools.WriteStringAttribute(writer, "Code", this.Code, "");
				XMLTools.WriteBoolAttribute(writer, "Deleted", Deleted, false);
				XMLTools.WriteIntAttribute(writer, "RemainingLogOns", this.RemainingLogOns, Group.MaxFailedLogOns);
				if (m_pwdHistory != null || this.PasswordUsedSince.Year > 1900)
				{
					writer.WriteStartElement("PwdHistory");
					if (this.PasswordUsedSince.Year > 1900)
						XMLTools.WriteDTAttribute(writer, "PasswordUsedSince", this.PasswordUsedSince);
					if (m_pwdHistory != null)
					{
						foreach (FormerPassword _pwd in m_pwdHistory)
						{
							FormerPassword pwd = _pwd;
							string w21 = XMLTools.IntToAttributeString(pwd.Password);
							string w22 = XMLTools.DTToAttributeString(pwd.TimeChanged);
							w2 += (w21 + w22);
							writer.WriteStartElement("HistoricalPwd");
							XMLTools.WriteStringAttribute(writer, "Password", w21, "");
							XMLTools.WriteStringAttribute(writer, "Changed", w22, "");
							writer.WriteEndElement();
						}
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		internal UserGroupDefinition Group
		{
			get
			{
				return this.m_group;
			}
			set
			{
				// Assigning the same group or null keeps the current counter.
				if (value != null && value != m_group)
					this.RemainingLogOns = value.MaxFailedLogOns;
				this.m_group = value;
			}
		}
		internal string Name
		{
			get
			{
				return this.m_strName;
			}
			set
			{
				this.m_strName = value;
				// NameHash is recomputed on every assignment, so it always matches Name.
				this.m_nHash = MyHash.HashOfString(value);
			}
		}
		internal int NameHash
		{
			get
			{
				return this.m_nHash;
			}
		}
		internal string Fullname
		{
			get
			{
				return this.m_strFullname;
			}
			set
			{
				this.m_strFullname = value;
			}
		}
		internal int Password
		{
			get
			{
				return this.m_nPassword;
			}
			set 
			{
				this.m_nPassword = value;
			}
		}
		internal string Comment
		{
			get
			{
				return this.m_strComment;
			}
			set
			{
				this.m_strComment = value;
			}
		}
		internal UserStates State
		{
			get
			{
				return this.m_eState;
			}
			set 
			{
				this.m_eState = value;
			}
		}
		internal DateTime InvalidatedUntil
		{
			get
			{
				return m_dtInvalidatedUntil;
			}
			set 
			{
				m_dtInvalidatedUntil = value;
			}
		}
		internal DateTime PasswordUsedSince
		{
			get
			{
				return m_dtPasswordUsedSince;
			}
			// Only the date is stored, so the time of day is dropped before it reaches the XML and
			// the checksum.
			set { m_dtPasswordUsedSince = value.Date; }
		}
		internal DateTime LastLogon
		{
			get
			{
				return m_dtLastLogon;
			}
			set
			{
				// Only an actual change marks the user changed and requests a save.
				if (m_dtLastLogon != value)
				{
					m_dtLastLogon = value;
					ChangedDuringRuntime = true;
				}
			}
		}
		internal string Code
		{
			get
			{
				return m_strCode;
			}
			set
			{
				m_strCode = value;
			}
		}
		DateTime m_DeactivationTime;
		internal DateTime DeactivationTime
		{
			get
			{
				return m_DeactivationTime;
			}
			set
			{
				m_DeactivationTime = value;
			}
		}
		internal int RemainingLogOns
		{
			get
			{
				return m_nRemainingLogOns;
			}
			set
			{
				m_nRemainingLogOns = value;
			}
		}
	}
}
