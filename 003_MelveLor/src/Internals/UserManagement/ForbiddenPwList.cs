/*
 * Keeps a case-insensitive set of forbidden passwords, loaded from and saved to XML, in which
 * removed entries stay in the table marked as inactive so that a save can record them as deleted.
 * Names are lowercased on every read, add, remove and lookup. Add and Remove record the list
 * before and after the change in the password-policy log when that logging is on. Both also set
 * ChangedDuringRuntime, which requests a user save. SaveForbiddenPasswords writes nothing until
 * that flag is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelveLor.Internals.XML;
using static MelveLor.Tools;
using System.Xml;


namespace MelveLor.Internals.UserManagement
{
  class ForbiddenPwList
  {
    /// <summary>
    /// Once true it stays true: the property setter throws on any attempt to clear it, and the XML
    /// reader sets it directly without going through the setter.
    /// </summary>
    private bool m_bChangedDuringRuntime = false;
    /// <summary>
    /// Maps each lowercased password to a bool: true means it is forbidden, false means it was
    /// removed but is kept so the removal can be saved.
    /// </summary>
    private System.Collections.Hashtable m_forbidden = new System.Collections.Hashtable();

    internal ForbiddenPwList()
    { }

    internal bool ChangedDuringRuntime
    {
      get { return m_bChangedDuringRuntime; }
      // Each assignment of true, even a repeated one, calls InstallSaveUserRequest again.
      private set
      {
        if (m_bChangedDuringRuntime == true && value == false)
          throw new ArgumentException();

        m_bChangedDuringRuntime = value;

        if (value == true)
          UMC.SysConti.InstallSaveUserRequest();
      }
    }

    /// <summary>
    /// Reads the child elements of the current element, using each element's non-empty Name
    /// attribute as a password and skipping elements without one. A later duplicate overwrites an
    /// earlier entry's state. Returns true unless an exception was caught.
    /// </summary>
    internal bool ReadForbiddenPasswords(XmlTextReader reader, bool bReadNew)
    {
      int depth = reader.Depth;

      // An empty element with no attributes has no children, so there is nothing to read.
      if (reader.IsEmptyElement && !reader.HasAttributes)
        return (true);

      try
      {
        bool bFailed = false;
        while (reader.Read() && reader.Depth > depth)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            string pwd = XMLTools.ReadStringAttribute(reader, "Name", "");
            if (pwd != null && pwd.Length > 0)
            {
              bool bAdd = true;
              // When bReadNew is false, the Deleted attribute is honoured and the list is marked
              // as changed. The flag is set directly, so no save request is installed.
              if (bReadNew == false)
              {
                m_bChangedDuringRuntime = true;
                bAdd = !XMLTools.ReadBoolAttribute(reader, "Deleted", false);
              }
              pwd = pwd.ToLower();
              if (!m_forbidden.ContainsKey(pwd))
                m_forbidden.Add(pwd, bAdd);
              else
                m_forbidden[pwd] = bAdd;
            }
          }
        }

        // This value is always true on the normal path. The catch path returns false.
        return (!bFailed);
      }
      catch (Exception e)
      {
        // Moves the reader past the rest of this element so that the caller resumes after it.
        if (reader.Depth > depth)
          while (reader.Read() && reader.Depth > depth);

        EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.ReaderExc", e, e.Message);

        return (false);
      }
    }	// ReadForbiddenPasswords

    internal bool SaveForbiddenPasswords(XmlTextWriter writer)
    {
      try
      {
        // A list that was never changed, or that is empty, writes no element and returns false.
        if (!m_bChangedDuringRuntime)
          return (false);

        if (m_forbidden.Count == 0)
          return (false);

        writer.WriteStartElement("BadPassWords");

        foreach (System.Collections.DictionaryEntry el in m_forbidden)
        {
          writer.WriteStartElement("BadPassWord");

          XMLTools.WriteStringAttribute(writer, "Name", el.Key.ToString());
          // Only inactive entries get the attribute: WriteBoolAttribute omits the default false
          // and writes true as "-1", which ReadBoolAttribute turns back into true because the
          // value is nonzero.
          XMLTools.WriteBoolAttribute(writer, "Deleted", !Convert.ToBoolean(el.Value), false);

          writer.WriteEndElement();
        }

        writer.WriteEndElement();

        return (true);
      }
      catch (Exception)
      { return (false); }
    }	// SaveForbiddenPasswords

    /// <summary>
    /// Joins the active entries, each followed by ';', in hashtable order; for example, active
    /// "abc" and "xyz" give "abc;xyz;" or "xyz;abc;". Returns "" on an exception.
    /// </summary>
    private string GetLogbookString()
    {
      try
      {
        StringBuilder sb = new StringBuilder();

        foreach (string key in m_forbidden.Keys)
          if (Convert.ToBoolean(m_forbidden[key]))
            sb.Append(key + ";");

        return (sb.ToString());
      }
      catch (Exception)
      { return (""); }
    }

    internal bool Add(string strPwd)
    {
      try
      {
        if (strPwd == null || strPwd.Length == 0)
          return (false);

        strPwd = strPwd.ToLower();

        // A new password is logged and added as active. An existing active one returns false. An
        // inactive one is reactivated without a log entry.
        if (m_forbidden.ContainsKey(strPwd) == false)
        {
          bool bLogRequest = UMC.SysConti.IsPasswordPolicyLogging;
          string logString = "";
          if (bLogRequest)
            logString = GetLogbookString();

          m_forbidden.Add(strPwd, true);

          if (bLogRequest)
          {
            string logString2 = GetLogbookString();
            UMC.SysConti.LogChangePwPolForbiddenPasswords(logString, logString2);
          }
          this.ChangedDuringRuntime = true;
          return (true);
        }
        else
        {
          if (Convert.ToBoolean(m_forbidden[strPwd]))
            return (false);

          m_forbidden[strPwd] = true;
          this.ChangedDuringRuntime = true;
          return (true);
        }
      }
      catch (Exception)
      { return (false); }
    }	// Add

    internal bool Remove(string strPwd)
    {
      try
      {
        if (strPwd == null || strPwd.Length == 0)
          return (false);

        strPwd = strPwd.ToLower();

        // An existing entry is marked inactive rather than removed, and this returns true even if
        // it was already inactive. An unknown password returns false.
        if (m_forbidden.ContainsKey(strPwd) == true)
        {
          bool bLogRequest = UMC.SysConti.IsPasswordPolicyLogging;
          string logString = "";
          if (bLogRequest)
            logString = GetLogbookString();

          m_forbidden[strPwd] = false;

          if (bLogRequest)
          {
            string logString2 = GetLogbookString();
            UMC.SysConti.LogChangePwPolForbiddenPasswords(logString, logString2);
          }
          this.ChangedDuringRuntime = true;
          return (true);
        }
        else
          return (false);
      }
      catch (Exception)
      { return (false); }
    }	// Remove

    internal bool IsForbidden(string strPwd)
    {
      try
      {
        if (strPwd == null || strPwd.Length == 0)
          return (false);

        strPwd = strPwd.ToLower();

        if (m_forbidden.ContainsKey(strPwd) == true)
          return (Convert.ToBoolean(m_forbidden[strPwd]));
        else
          return (false);
      }
      catch (Exception)
      { return (false); }
    }	// IsForbidden

    /// <summary>
    /// A new array of the active passwords in hashtable enumeration order, so callers must not rely
    /// on any particular order.
    /// </summary>
    internal string[] PasswordList
    {
      get
      {
        System.Collections.Generic.List<string> passwords = new System.Collections.Generic.List<string>();

        foreach (System.Collections.DictionaryEntry el in m_forbidden)
        {
          if (Convert.ToBoolean(el.Value))
            passwords.Add(el.Key.ToString());
        }

        string[] arPasswords = new string[passwords.Count];
        passwords.CopyTo(arPasswords);

        return (arPasswords);
      }
    }	// PasswordList

  }
}
