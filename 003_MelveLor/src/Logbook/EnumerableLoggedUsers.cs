/*
 * Keeps a set of user names as Hashtable keys with null values. Duplicates are rejected, and
 * enumeration returns the names in the table's unspecified order.
 */
using System;
using System.Collections;

namespace MelveLor.Logbook
{
	/// <summary>
	/// Summary description for EnumerableLoggedUsers.
	/// </summary>
	public class EnumerableLoggedUsers: IEnumerable
	{
		private Hashtable m_users;
		
		internal EnumerableLoggedUsers()
		{
			m_users = new Hashtable();
		}
		
		public IEnumerator GetEnumerator()
		{
			return m_users.Keys.GetEnumerator();
		}
		
		public int Count
		{
			get{ return m_users != null ? m_users.Count : 0;}
		}
		
		/// <summary>
		/// Returns false without changing anything when the name is already present.
		/// </summary>
		public bool Add(string name)
		{
			if (m_users.ContainsKey(name)) return false;
			m_users.Add(name, null);
			return true;
		}
		
		/// <summary>
		/// Returns true if at least one name was new. For example, adding a and a to an empty set
		/// stores a once and returns true. A null or empty array returns false.
		/// </summary>
		public bool AddRange(string[] names)
		{
			if (names == null || names.Length == 0) return false;
			bool bAdded = false;
			foreach (string name in names)
			{
				if (Add(name))
					bAdded = true;
			}
			return bAdded;
		}

		public bool Remove(string name)
		{
			if (!m_users.ContainsKey(name)) return false;
			m_users.Remove(name);
			return true;
		}
		
		public void Clear()
		{
			m_users.Clear();
		}
		
		public bool Find(string name)
		{
			return m_users.ContainsKey(name);
		}
		
		internal string[] UserNamesArray
		{
			get
			{
				// Returns a fresh array copy, so changing it does not affect the set.
				string[] strNames = new string[m_users.Keys.Count];
				m_users.Keys.CopyTo(strNames, 0);
				return strNames;
			}
		}
	}
}
