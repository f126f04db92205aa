/*
 * Notes for one archive and file, enumerable, countable and indexable, with a time range that
 * callers set through MinTime and MaxTime. The note array is fetched lazily through GetNotes on
 * the first enumeration, Count or index access and cached in m_noteEnum. GetNotes yields a null
 * array and a count of 0, so the collection reads as empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelveLor.Trend
{
	public class ArchiveNotes : Internals.Trend.IArchiveNotes, IEnumerable
	{
        private DateTime m_dtMin;
        private DateTime m_dtMax;
        string m_strArchive = ""; 
        ArchiveNote[] m_noteEnum = null;
        string m_strFile = "";
        internal ArchiveNotes(string archive, string strFile)
        {
            m_strArchive = archive;
            m_strFile = strFile;
        }
        public bool Add(DateTime timeStamp, string noteText)
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Forwards the note's time stamp and text to the other overload.
        /// </summary>
        public bool Add(ArchiveNote note)
        {
            return Add(note.TimeStamp, note.NoteText);
        }

   

        public DateTime MinTime
        {
            get { return m_dtMin; }
            set { m_dtMin = value; }
        }

        public DateTime MaxTime
        {
            get { return m_dtMax; }
            set { m_dtMax = value; }
        }
        internal int GetNotes(out ArchiveNote[] notes)
        {
            notes = null;
			return 0;
		}
        // Support do enumerate and count it - Notes must be sorted by time!
        public IEnumerator GetEnumerator()
        {
            // A null result is not cached, so every call fetches again and falls back to an
            // EmptyEnumerator.
            if( m_noteEnum == null)
                GetNotes(out m_noteEnum);
            if (m_noteEnum == null)
                return new EmptyEnumerator();
            return m_noteEnum.GetEnumerator();
        }
        public int Count
        {
            get
            {
                // With no cached array, the count comes from GetNotes, which also fills the cache;
                // otherwise it is the array length.
                if (m_noteEnum == null)
                    return GetNotes(out m_noteEnum);
                else
                    return m_noteEnum.GetLength(0);
            }
        }
        public ArchiveNote this[int index]
        {
            get 
            {
                // The range is checked against Count, which also triggers the lazy fetch before
                // the array is read.
                if (index < 0 || index >= Count)
                    throw new IndexOutOfRangeException();
                return m_noteEnum[index];
            }
        }
	}
}
