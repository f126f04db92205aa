using System;
using System.Collections;

namespace MelveLor.Recipe
{
	public class RecipeNotes : IEnumerable, Internals.Recipe.IRecipeNotes
    {
		private Internals.Recipe.CRecipeDefinition    m_recipe = null;
		private string	m_strFile;
		private string	m_strUser = "";

		/// <summary>
		/// MinTime and MaxTime bound the time range passed to the note query.
		/// </summary>
		private DateTime		m_dtMin;
        private DateTime		m_dtMax;

		private RecipeNote[]	m_notes = null;

		internal RecipeNotes (Internals.Recipe.CRecipeDefinition recipe, string strFile)
		{
			m_recipe = recipe;
			m_strFile = strFile;
		}

		public DateTime MinTime
		{
			get 
			{
				return m_dtMin;
			}
			set 
			{
				m_dtMin = value;
				// Changing the range drops the cached notes so Count and the indexer reload with
				// the new range.
				m_notes = null;
			}
		}

		public DateTime MaxTime
		{
			get 
			{
				return m_dtMax;
			}
			set 
			{
				m_dtMax = value;
				m_notes = null;
			}
		}

		public string User
		{
			get 
			{
				return m_strUser;
			}
			set 
			{
				// Like the time range, changing the user drops the cached notes so Count and the
				// indexer reload with the new user.
				m_strUser = value; 
				m_notes = null;
			}
		}

		/// <summary>
		/// Returns null rather than an empty array when there is no recipe, no matching note or any
		/// exception, so callers must treat null as empty.
		/// </summary>
		private RecipeNote[] GetNotes ()
        {
            try
            {
                if (m_recipe == null) return null;

                uint[] l_ids;
                string[] l_users, l_notes;
                DateTime[] l_stamps;
                // Results come back as parallel arrays indexed alike; the file name and user act
                // as filters with the time range.
                int l_nCount = m_recipe.GetNotes (null, m_strFile, m_strUser, 
                                                  m_dtMin, m_dtMax, out l_ids, out l_users,  
                                                  out l_stamps, out l_notes);
                if (l_nCount <= 0) return null;

                RecipeNote[] l_rcNotes = new RecipeNote[l_nCount];
                for (int i = 0; i < l_nCount; i++)
                    l_rcNotes[i] = new RecipeNote (l_ids[i].ToString(), l_users[i], l_stamps[i], l_notes[i]);

                return l_rcNotes;
            }
            catch (Exception)
            {
                return null;
            }
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator ()
		{
			// Every enumeration queries again and replaces the cache, whatever Count loaded
			// before.
			m_notes = GetNotes();
			if (m_notes == null) return new EmptyEnumerator();

			return m_notes.GetEnumerator ();
		}

		#endregion

        public int Count
        {
            get
            {
                if (m_notes == null)
                    m_notes = GetNotes();

                if (m_notes == null)
                    return 0;

                return m_notes.GetLength(0);
            }
        }

        public RecipeNote this[int index]
        {
            get
            {
                // Count loads the notes if needed, so m_notes is filled before it is indexed.
                int l_nCount = Count;

                if (l_nCount == 0)
                    throw new IndexOutOfRangeException("Keine Notizen verfügbar!");

                // Only the upper bound is checked here; a negative index gets its exception from
                // the array access.
                if (index >= l_nCount)
                    throw new IndexOutOfRangeException("Index zu gross");

                return m_notes[index];
            }
        }

        /// <summary>
        /// <para>This method can only delete notes which are assigned to the job that is currently loaded.
        /// If the recipe notes are handled from within the client project, the recipe to which the notes
        /// belong must have been loaded previously by using the Recipe.Job.Load method.
        /// If the notes are removed from within the server project, the recipe to which the notes belong
        /// must also have been loaded before, otherwise the method will fail. If the recipe notes are used
        /// and the recipe is loaded the only exception is, when the client tries to remove recipe notes from
        /// the server by using the Recipe.Job4.RemoveNote method. This method can also be used if the designated
        /// recipe is not loaded.</para>
        /// </summary>
        public void ClearNotes ()
        {
            if (m_recipe != null)
                m_recipe.ClearNotes ();
        }

        public string AddNote (DateTime timeStamp, string note)
        {
            // The cache is dropped before the add so the next Count or enumeration shows the new
            // note.
            m_notes = null;

            if (m_recipe != null)
                return m_recipe.AddNote (timeStamp, note).ToString(); 
            
            return "";
        }
        /// <summary>
        /// <para>This method can only delete notes which are assigned to the job that is currently loaded.
        /// If the recipe notes are handled from within the client project, the recipe to which the notes
        /// belong must have been loaded previously by using the Recipe.Job.Load method.
        /// If the notes are removed from within the server project, the recipe to which the notes belong
        /// must also have been loaded before, otherwise the method will fail. If the recipe notes are used
        /// and the recipe is loaded the only exception is, when the client tries to remove recipe notes from
        /// the server by using the Recipe.Job4.RemoveNote method. This method can also be used if the designated
        /// recipe is not loaded.</para>
        /// </summary>
        public void RemoveNote (RecipeNote note)
        {
            m_notes = null;
            
            if (m_recipe != null)
                m_recipe.RemoveNote (Convert.ToUInt32 (note.ID));
        }
        /// <summary>
        /// <para>This method can only delete notes which are assigned to the job that is currently loaded.
        /// If the recipe notes are handled from within the client project, the recipe to which the notes
        /// belong must have been loaded previously by using the Recipe.Job.Load method.
        /// If the notes are removed from within the server project, the recipe to which the notes belong
        /// must also have been loaded before, otherwise the method will fail. If the recipe notes are used
        /// and the recipe is loaded the only exception is, when the client tries to remove recipe notes from
        /// the server by using the Recipe.Job4.RemoveNote method. This method can also be used if the designated
        /// recipe is not loaded.</para>
        /// </summary>
        public void RemoveNote (string noteID)
        {
            m_notes = null;
            
            if (m_recipe != null)
                m_recipe.RemoveNote (Convert.ToUInt32 (noteID));
        }
    }
}
