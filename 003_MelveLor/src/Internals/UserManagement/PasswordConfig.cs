/*
 * Holds the user management password policy, loads it from project XML in either of two attribute
 * layouts, writes it back only after it has changed at runtime, and grades a candidate password
 * rule by rule. Any property setter that really changes a value sets ChangedDuringRuntime, which
 * asks UMC.SysConti for a user save; SavePasswordPolicies writes nothing until that flag is set.
 * CheckPolicies runs the length, forbidden-list, character-class, repetition, prior-password,
 * aging and user-name checks and stores each result in the caller's PasswordCompliance, with the
 * private helpers returning NotChecked when their rule is off.
 */
using System;
using MelveLor.Internals;
using MelveLor.Internals.Project;
using static MelveLor.Tools;
using MelveLor.Internals.XML;
using MelveLor.UserManagement;
using System.Xml;

namespace MelveLor.Internals.UserManagement
{
    /// <summary>
    /// Summary description for PasswordsConfig.
    /// </summary>
    internal class PasswordConfig
    {
        /// <summary>
        /// Set by a real change through a property setter or by ReadPasswordPolicies with bReadNew
        /// false; once true, the property cannot clear it.
        /// </summary>
        bool m_bChangedDuringRuntime = false;
        int m_nAgingCount = 0;
        int m_nAgingTime = 0;
        /// <summary>
        /// A minimum length of 4 is also the fallback used when reading and writing XML; the other
        /// numeric limits fall back to 0, which their checks treat as off.
        /// </summary>
        int m_nMinimumLength = 4;
        int m_nMaximumLength = 0;
        bool m_bMustContainLetters = false;
        bool m_bMustContainDigits = false;
        bool m_bMustContainSpecialCharacters = false;
        bool m_bUpperandLowerCase = false;
        int m_nMaximumSubsequentEqualChars = 0;
        int m_nMinimumDifferentChars = 0;
        int m_nMinimumDiffCharsToPriorPW;
        ForbiddenPwList m_forbidden = new ForbiddenPwList();
        bool m_bUserNameUnequalPassword = false;
        #region Internals
        /// <summary>
        /// Decodes the old bit mask: bit value 1 sets letters, 2 digits and 4 special characters,
        /// so a mask of 5 requires letters and special characters and clears digits. A mask of 0
        /// leaves all three flags as they were instead of clearing them.
        /// </summary>
        internal void SetPasswordOptions( int nOptions )
        {
            if( 0 != nOptions )
            {
                m_bMustContainLetters = (nOptions & 1) != 0;
                m_bMustContainDigits = (nOptions & 2) != 0;
                m_bMustContainSpecialCharacters = (nOptions & 4) != 0;
            }
        }
        internal bool ChangedDuringRuntime
        {
            get
            {
                return m_bChangedDuringRuntime;
            }
            // Assigning false after true throws ArgumentException, so the flag only moves from
            // false to true. Each assignment of true requests a user save, even when the flag was
            // already true; the setters below assign it only on a real change.
            private set
            {
                if (m_bChangedDuringRuntime && !value)
                    throw new ArgumentException();
                m_bChangedDuringRuntime = value;
                if (value)
                    UMC.SysConti.InstallSaveUserRequest();
            }
        }
        /// <summary>
        /// Reads the legacy layout, which covers only aging, minimum length and the option mask and
        /// leaves the remaining rules and ChangedDuringRuntime untouched. It returns false only
        /// when reading throws, after the exception has been logged with the node name and type.
        /// </summary>
        internal bool ReadOldPasswordPolicies(XmlTextReader reader)
        {
            try
            {
                int nDepth = reader.Depth;
                // An empty element with no attributes carries no settings, so the current values
                // stay and the read counts as successful.
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;

                m_nAgingCount = XMLTools.ReadIntAttribute(reader, "PasswordAgingEntries", 0);
                m_nAgingTime = XMLTools.ReadIntAttribute(reader, "PasswordAgingDays", 0);
                m_nMinimumLength = XMLTools.ReadIntAttribute(reader, "MinimumPasswordLength", 4);
                // A missing or zero mask leaves the three character-class flags unchanged.
                int iPasswordOptions = XMLTools.ReadIntAttribute(reader, "PasswordOptions", 0);
                if (iPasswordOptions != 0)
                    SetPasswordOptions(iPasswordOptions);
                return true;
            }
            catch (Exception e)
            {
                EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.ReadProjectExc", e, reader.Name, reader.NodeType, e.Message);
            }
            return false;
        }
        /// <summary>
        /// Replaces every rule with its attribute value or the fallback, so a partly filled element
        /// resets the absent rules to off, and the minimum length to 4.
        /// </summary>
        internal bool ReadPasswordPolicies(XmlTextReader reader, bool bReadNew)
        {
            try
            {

                int nDepth = reader.Depth;
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;
                // The field is set directly, bypassing the property, so SavePasswordPolicies will
                // write these values again but no user save is requested while reading.
                if (!bReadNew)
                    m_bChangedDuringRuntime = true;

                m_nAgingCount = XMLTools.ReadIntAttribute(reader, "AgingCount", 0);
                m_nAgingTime = XMLTools.ReadIntAttribute(reader, "AgingTime", 0);
                m_nMinimumLength = XMLTools.ReadIntAttribute(reader, "MinimumLength", 4);
                m_nMaximumLength = XMLTools.ReadIntAttribute(reader, "MaximumLength", 0);
                m_nMaximumSubsequentEqualChars = XMLTools.ReadIntAttribute(reader, "MaximumSubsequentEqualChars", 0);
                m_nMinimumDifferentChars = XMLTools.ReadIntAttribute(reader, "MinimumDifferentChars", 0);
                m_nMinimumDiffCharsToPriorPW = XMLTools.ReadIntAttribute(reader, "MinimumDiffCharsToPriorPW", 0);
                m_bMustContainDigits = XMLTools.ReadBoolAttribute(reader, "MustContainDigits", false);
                m_bMustContainLetters = XMLTools.ReadBoolAttribute(reader, "MustContainLetters", false);
                m_bMustContainSpecialCharacters = XMLTools.ReadBoolAttribute(reader, "MustContainSpecialCharacters", false);
                m_bUpperandLowerCase = XMLTools.ReadBoolAttribute(reader, "MustContainUpperandLowerCase", false);
                m_bUserNameUnequalPassword = XMLTools.ReadBoolAttribute(reader, "UserNameUnequalPassword", false);
                return true;
            }
            catch( Exception e )
            {
                EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.ReadProjectExc", e, reader.Name, reader.NodeType, e.Message);
            }
            return false;
        }
        /// <summary>
        /// Returns false and writes nothing when SC.StopWriting is set or nothing changed at
        /// runtime. Each attribute is passed with the same fallback the reader uses, and any
        /// exception from the writer is swallowed and reported as false.
        /// </summary>
        internal bool SavePasswordPolicies(XmlTextWriter writer)
        {
            if (MelveLor.Internals.Project.SC.StopWriting)
                return false;
            try
            {
                if (!m_bChangedDuringRuntime)
                    return false;
                writer.WriteStartElement("PasswordPolicies");
                XMLTools.WriteIntAttribute(writer, "AgingCount", m_nAgingCount, 0);
                XMLTools.WriteIntAttribute(writer, "AgingTime", m_nAgingTime, 0);
                XMLTools.WriteIntAttribute(writer, "MinimumLength", m_nMinimumLength, 4);
                XMLTools.WriteIntAttribute(writer, "MaximumLength", m_nMaximumLength, 0);
                XMLTools.WriteIntAttribute(writer, "MaximumSubsequentEqualChars", m_nMaximumSubsequentEqualChars, 0);
                XMLTools.WriteIntAttribute(writer, "MinimumDifferentChars", m_nMinimumDifferentChars, 0);
                XMLTools.WriteIntAttribute(writer, "MinimumDiffCharsToPriorPW", m_nMinimumDiffCharsToPriorPW, 0);
                XMLTools.WriteBoolAttribute(writer, "MustContainDigits", m_bMustContainDigits, false);
                XMLTools.WriteBoolAttribute(writer, "MustContainLetters", m_bMustContainLetters, false);
                XMLTools.WriteBoolAttribute(writer, "MustContainSpecialCharacters", m_bMustContainSpecialCharacters, false);
                XMLTools.WriteBoolAttribute(writer, "MustContainUpperandLowerCase", m_bUpperandLowerCase, false);
                XMLTools.WriteBoolAttribute(writer, "UserNameUnequalPassword", m_bUserNameUnequalPassword, false);
                writer.WriteEndElement();
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion //Internals
        #region Properties
        /// <summary>
        /// All setters below follow one pattern: store the value and set ChangedDuringRuntime only
        /// when it differs from the old one, so assigning the same value again triggers no save
        /// request.
        /// </summary>
        internal int AgingCount
        {
            get
            {
                return m_nAgingCount;
            }
            set
            {
                bool bChange = (m_nAgingCount != value);
                m_nAgingCount = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int AgingTime
        {
            get
            {
                return m_nAgingTime;
            }
            set
            {
                bool bChange = (m_nAgingTime != value);
                m_nAgingTime = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int MinimumLength
        {
            get
            {
                return m_nMinimumLength;
            }
            set
            {
                bool bChange = (m_nMinimumLength != value);
                m_nMinimumLength = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int MaximumLength
        {
            get
            {
                return m_nMaximumLength;
            }
            set
            {
                bool bChange = (m_nMaximumLength != value);
                m_nMaximumLength = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        public bool MustContainLetters
        {
            get
            {
                return m_bMustContainLetters;
            }
            set
            {
                bool bChange = (m_bMustContainLetters != value);
                m_bMustContainLetters = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal bool MustContainDigits
        {
            get
            {
                return m_bMustContainDigits;
            }
            set
            {
                bool bChange = (m_bMustContainDigits != value);
                m_bMustContainDigits = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal bool MustContainSpecialCharacters
        {
            get
            {
                return m_bMustContainSpecialCharacters;
            }
            set
            {
                bool bChange = (m_bMustContainSpecialCharacters != value);
                m_bMustContainSpecialCharacters = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal bool MustContainUpperandLowerCase
        {
            get
            {
                return m_bUpperandLowerCase;
            }
            set
            {
                bool bChange = (m_bUpperandLowerCase != value);
                m_bUpperandLowerCase = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int MaximumSubsequentEqualChars
        {
            get
            {
                return m_nMaximumSubsequentEqualChars;
            }
            set
            {
                bool bChange = (m_nMaximumSubsequentEqualChars != value);
                m_nMaximumSubsequentEqualChars = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int MinimumDifferentChars
        {
            get
            {
                return m_nMinimumDifferentChars;
            }
            set
            {
                bool bChange = (m_nMinimumDifferentChars != value);
                m_nMinimumDifferentChars = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal int MinimumDiffCharsToPriorPW
        {
            get
            {
                return m_nMinimumDiffCharsToPriorPW;
            }
            set
            {
                bool bChange = (m_nMinimumDiffCharsToPriorPW != value);
                m_nMinimumDiffCharsToPriorPW = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        internal ForbiddenPwList ForbiddenPasswords
        {
            get
            {
                return m_forbidden;
            }
        }
        public bool UserNameUnequalPassword
        {
            get
            {
                return m_bUserNameUnequalPassword;
            }
            set
            {
                bool bChange = (m_bUserNameUnequalPassword != value);
                m_bUserNameUnequalPassword = value;
                if (bChange)
                    ChangedDuringRuntime = true;
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Looks up the user definition by name and passes an empty user name, so the user-name
        /// rule applies only when the lookup returns a definition.
        /// </summary>
        internal bool CheckPolicies(string strPassword, string strPriorPassword, string strUser, ref PasswordCompliance compliance)
        {
            UserDefinition ud = UMC.SysConti.GetUserDef(strUser);
            return CheckPolicies(strPassword, strPriorPassword, "", ud, ref compliance);
        }
        /// <summary>
        /// Fields for disabled helper-checked rules get NotChecked, while the minimum length,
        /// maximum length, forbidden list, aging and user-name fields keep whatever the caller
        /// passed in when their check is skipped.
        /// </summary>
        internal bool CheckPolicies(string strPassword, string strPriorPassword, string strUser, UserDefinition ud, ref PasswordCompliance compliance)
        {
            // A null or empty password is judged only on minimum length: with a minimum above 0 it
            // fails, otherwise it passes at once without any other rule being checked.
            if ((strPassword == null) || (strPassword.Length == 0))
            {
                if (MinimumLength > 0)
                {
                    compliance.MinimumLength = PolicyCompliance.Violated;
                    return false;
                }
                return true;
            }
            int nPasswordLen = strPassword.Length;
            if (MinimumLength > 0)
            {
                compliance.MinimumLength = (nPasswordLen < MinimumLength) ? PolicyCompliance.Violated : PolicyCompliance.Compliant;
            }
            // The maximum is checked only when it lies above the minimum; minimum 8 with maximum
            // 6, for example, skips it.
            if ((MaximumLength > 0) && (MaximumLength > MinimumLength))
            {
                compliance.MaximumLength = (nPasswordLen > MaximumLength) ? PolicyCompliance.Violated : PolicyCompliance.Compliant;
            }
            if ((ForbiddenPasswords.PasswordList != null) && (ForbiddenPasswords.PasswordList.Length > 0))
            {
                compliance.ForbiddenPasswords = (ForbiddenPasswords.IsForbidden(strPassword)) ? PolicyCompliance.Violated : PolicyCompliance.Compliant;
            }
            compliance.MaximumSubsequentEqualChars = CheckMaximumSubsequentEqualChars(strPassword);
            compliance.MinimumDifferentChars = CheckMinimumDifferentChars(strPassword);

            compliance.MustContainLetters = CheckMustContainLetters(strPassword);
            compliance.MustContainDigits = CheckMustContainDigits(strPassword);
            compliance.MustContainSpecialCharacters = CheckMustContainSpecialCharacters(strPassword);
            compliance.MustContainUpperandLowerCase = CheckMustContainUpperandLowerCase(strPassword);
            compliance.MinimumDiffCharsToPriorPW = CheckMinimumDiffCharsToPriorPW(strPassword, strPriorPassword);
            PolicyCompliance eCountViolated, eDaysViolated;
            // Aging results are copied only when the aging check fails, and that also happens when
            // just one of the two aging rules is active.
            if (!CheckPasswordAging(ud, strPassword, out eDaysViolated, out eCountViolated))
            {
                compliance.PasswordAgingCount = eCountViolated;
                compliance.PasswordAgingTime = eDaysViolated;
            }
            // Runs when the rule is on and either a non-empty name or a user definition is known,
            // and the definition's name takes precedence over strUser. Both strings are
            // lower-cased and only an exact match fails, so user Admin with password aDMIN fails,
            // while password Admin1 passes.
            if (UserNameUnequalPassword && (((strUser != null) && (strUser.Length > 0)) || (ud != null)))
            {
                string strU = (ud != null) ? ud.Name : strUser;
                compliance.UserNameUnequalPassword = PolicyCompliance.Compliant;
                if ((strPassword != null) && (strPassword.Length > 0))
                {
                    string strPw = strPassword.ToLower();
                    string strUsr = strU.ToLower();
                    if (strUsr.CompareTo(strPw) == 0)
                        compliance.UserNameUnequalPassword = PolicyCompliance.Violated;
                }
            }
            return compliance.Compliant;
        }

        /// <summary>
        /// Compares the password encoded by UMC.SysConti.CryptString with the user's current stored
        /// password and with each historical entry. Reusing the current password fails every active
        /// aging rule. For a historical match at index i, the count rule fails when i + 1 is below
        /// AgingCount and the time rule fails when the entry is younger than AgingTime days; with
        /// AgingCount 3, matches at index 0 and 1 fail and index 2 passes. Every entry is scanned,
        /// and a failure is never reset.
        /// </summary>
        private bool CheckPasswordAging(UserDefinition ud, string strPassword, out PolicyCompliance eDaysViolated, out PolicyCompliance eCountViolated)
        {
            eCountViolated = eDaysViolated = PolicyCompliance.NotChecked;
            // With both rules off or no user definition there is nothing to compare, so both
            // results stay NotChecked and the check passes.
            if ((AgingCount == 0) && (AgingTime == 0))
                return true;
            if (ud == null)
                return true;
            if (AgingCount > 0) eCountViolated = PolicyCompliance.Compliant;
            if (AgingTime > 0) eDaysViolated = PolicyCompliance.Compliant;
            int nCodedPw = UMC.SysConti.CryptString(strPassword);
            if (ud.Password == nCodedPw)
            {
                if (AgingCount > 0) eCountViolated = PolicyCompliance.Violated;
                if (AgingTime > 0) eDaysViolated = PolicyCompliance.Violated;
                return false;
            }
            for (int i = 0; i < ud.HistoricalPasswords.Count; i++)
            {
                FormerPassword pw  = ud.HistoricalPasswords[i];
                if (pw.Password == nCodedPw)
                {
                    if (AgingCount > 0)
                    {
                        if ((i + 1) < AgingCount)
                            eCountViolated = PolicyCompliance.Violated;
                    }
                    if (AgingTime > 0)
                    {
                        if (pw.TimeInDays(TimeTools.Now) < AgingTime)
                            eDaysViolated = PolicyCompliance.Violated;
                    }
                }
            }
            // True only when both results are Compliant, so with one aging rule off this returns
            // false and the caller copies both results, NotChecked included.
            return ((eDaysViolated == PolicyCompliance.Compliant) && (eCountViolated == PolicyCompliance.Compliant));
        }
        /// <summary>
        /// Tracks the length of the current run of identical characters and fails as soon as a run
        /// exceeds the limit; with a limit of 2, aaab fails at the third a, while aabba passes.
        /// </summary>
        private PolicyCompliance CheckMaximumSubsequentEqualChars(string strPassword)
        {
            if (MaximumSubsequentEqualChars <= 0)// Not controlled
                return PolicyCompliance.NotChecked;
            int nPasswordLen = strPassword.Length;
            int nSubsequentEqualCharCount = 1;
            char chOld = '\0';
            for (int i = 0; i < nPasswordLen; i++)
            {
                if (chOld == strPassword[i])
                {
                    nSubsequentEqualCharCount++;
                }
                else
                {
                    nSubsequentEqualCharCount = 1;
                    chOld = strPassword[i];
                }
                if (nSubsequentEqualCharCount > MaximumSubsequentEqualChars)
                {
                    return PolicyCompliance.Violated;
                }
            }
            return PolicyCompliance.Compliant;
        }
        /// <summary>
        /// Counts distinct characters case-sensitively; with a minimum of 3, aab has 2 distinct
        /// characters and fails, while aAb has 3 and passes.
        /// </summary>
        private PolicyCompliance CheckMinimumDifferentChars(string strPassword)
        {
            if (MinimumDifferentChars <= 0)// Not controlled
                return PolicyCompliance.NotChecked;
            System.Collections.Hashtable differentChars = new System.Collections.Hashtable();
            int nPasswordLen = strPassword.Length;
            for (int i = 0; i < nPasswordLen; i++)
            {
                char ch = strPassword[i];
                if (!differentChars.ContainsKey(ch))
                    differentChars.Add(ch, 1);
            }
            return ((differentChars.Count < MinimumDifferentChars) ? PolicyCompliance.Violated : PolicyCompliance.Compliant);
        }
        private PolicyCompliance CheckMustContainLetters(string strPassword)
        {
            if (!MustContainLetters)// Not controlled
                return PolicyCompliance.NotChecked;
            int nPasswordLen = strPassword.Length;
            for (int i = 0; i < nPasswordLen; i++)
            {
                char ch = strPassword[i];
                if (Char.IsLetter(ch))
                    return PolicyCompliance.Compliant;
            }
            return PolicyCompliance.Violated;
        }
        private PolicyCompliance CheckMustContainDigits(string strPassword)
        {
            if (!MustContainDigits)// Not controlled
                return PolicyCompliance.NotChecked;
            int nPasswordLen = strPassword.Length;
            for (int i = 0; i < nPasswordLen; i++)
            {
                char ch = strPassword[i];
                if (Char.IsDigit(ch))
                    return PolicyCompliance.Compliant;
            }
            return PolicyCompliance.Violated;
        }
        /// <summary>
        /// Any character that is neither a letter nor a digit counts as special, including spaces
        /// and punctuation.
        /// </summary>
        private PolicyCompliance CheckMustContainSpecialCharacters(string strPassword)
        {
            if (!MustContainSpecialCharacters)// Not controlled
                return PolicyCompliance.NotChecked;
            int nPasswordLen = strPassword.Length;
            for (int i = 0; i < nPasswordLen; i++)
            {
                char ch = strPassword[i];
                if (!Char.IsDigit(ch) && !Char.IsLetter(ch))
                    return PolicyCompliance.Compliant;
            }
            return PolicyCompliance.Violated;
        }
        /// <summary>
        /// Needs at least one lower-case and one upper-case character; digits and letters without
        /// case count for neither.
        /// </summary>
        private PolicyCompliance CheckMustContainUpperandLowerCase(string strPassword)
        {
            if (!MustContainUpperandLowerCase)// Not controlled
                return PolicyCompliance.NotChecked;
            bool bUppercase = false;
            bool bLowercase = false;
            int nPasswordLen = strPassword.Length;
            for (int i = 0; i < nPasswordLen; i++)
            {
                char ch = strPassword[i];
                if (Char.IsLower(ch))
                    bLowercase= true;
                if (Char.IsUpper(ch))
                    bUppercase= true;
                if( bLowercase & bUppercase )
                    return PolicyCompliance.Compliant;
            }
            return PolicyCompliance.Violated;
        }
        /// <summary>
        /// Passes at once when the lengths differ by at least the limit N. Otherwise it fails when
        /// fewer than N positions differ over the shorter length. Finally it fails when any
        /// substring of the longer password that drops N - 1 characters in total from its two ends
        /// occurs in the shorter one, which catches shifted copies.
        /// </summary>
        private PolicyCompliance CheckMinimumDiffCharsToPriorPW(string strPassword, string strPriorPW)
        {
            // Two empty passwords fail; when only one is empty, the length of the other must reach
            // the limit.
            if ((MinimumDiffCharsToPriorPW <= 0) || (strPriorPW == null)) // Not controlled
                return PolicyCompliance.NotChecked;
            int nPasswordLen = strPassword.Length;
            int nPriorPwLen = strPriorPW.Length;
            if( (nPasswordLen == 0) && (nPriorPwLen == 0) )
                return PolicyCompliance.Violated;
            int nMaxLenDif = nPasswordLen - nPriorPwLen;
            int nLenDif = System.Math.Abs( nMaxLenDif );
            if( (nPasswordLen == 0) || (nPriorPwLen == 0) )
                return ((nLenDif < MinimumDiffCharsToPriorPW) ? PolicyCompliance.Violated : PolicyCompliance.Compliant);
            if( nLenDif >= MinimumDiffCharsToPriorPW )
                return PolicyCompliance.Compliant;
            int nMinLen = System.Math.Min(nPasswordLen, nPriorPwLen);
            // Counts differing positions and stops once the limit is reached; with limit 2, prior
            // abcd and new abce differ only at the last position, so a count of 1 fails.
            int nDifCount = 0;
            for (int i = 0; i < nMinLen; i++)
            {
                if (strPassword[i] != strPriorPW[i])
                {
                    nDifCount++;
                    if (nDifCount >= MinimumDiffCharsToPriorPW)
                    {
                        break;
                    }
                }
            }
            if( nDifCount < MinimumDiffCharsToPriorPW )
                return PolicyCompliance.Violated;
            // With limit 2, prior xabcd and new abcdy differ at all 5 positions. On a length tie
            // the new password is taken as the longer one, so nSubLen is 4, and its first window
            // abcd occurs in xabcd, so the check fails.
            string strBig, strSmall;
            if (nPasswordLen >= nPriorPwLen)
            {
                strBig = strPassword;
                strSmall = strPriorPW;
            }
            else
            {
                strBig = strPriorPW;
                strSmall = strPassword;
            }
            // nSubLen is at least 1 here, because reaching this point needs a shorter length of at
            // least N; the last window, starting at N - 1, ends exactly at the end of the longer
            // string.
            int nSubLen = strBig.Length - MinimumDiffCharsToPriorPW + 1;
            for (int i = 0; i < MinimumDiffCharsToPriorPW; i++)
            {
                string strSub = strBig.Substring(i, nSubLen);
                if (strSmall.IndexOf(strSub) >= 0)
                    return PolicyCompliance.Violated;
            }
            return PolicyCompliance.Compliant;
        }
        #endregion
    }
}
