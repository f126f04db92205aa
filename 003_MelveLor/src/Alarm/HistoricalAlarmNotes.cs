using System;
using System.Collections;
using MelveLor.Internals.Alarm;

namespace MelveLor.Alarm 
{
	/// <summary>
	/// Plain data holder for a note. User and FileName are set only by their respective
	/// constructors and otherwise stay null.
	/// </summary>
	public class HistoricalAlarmNote : IHistoricalAlarmNote
	{
		private string m_strHistoricalAlarmID;
		private DateTime m_dtStamp;
		private string m_strFileName;
		private string m_strNote;
		private string m_strUser;
		private string m_strNoteID;

		/// <summary>
		/// <para>Constructor.</para>
		/// </summary>
		public HistoricalAlarmNote(string noteText, DateTime timeStamp, string historicalAlarmID)
		{
			m_strHistoricalAlarmID = historicalAlarmID;
			m_dtStamp = timeStamp;
			m_strNote = noteText;
		}

		/// <summary>
		/// <para>Constructor.</para>
		/// </summary>
		public HistoricalAlarmNote(string fileName, string noteText, DateTime timeStamp, string historicalAlarmID)
		{
			m_strHistoricalAlarmID = historicalAlarmID;
			m_dtStamp = timeStamp;
			m_strNote = noteText;
			m_strFileName = fileName;
		}

		/// <summary>
		/// <para>Internal constructor.</para>
		/// </summary>
		internal HistoricalAlarmNote(string note, DateTime timeStamp, string historicalAlarmID, string user, string noteID)
		{
			m_strHistoricalAlarmID = historicalAlarmID;
			m_dtStamp = timeStamp;
			m_strNote = note;
			m_strUser = user;
			m_strNoteID = noteID;
		}

		/// <summary>
		/// <para>Gets or sets the id of the historical alarm.</para>
		/// </summary>
		public string HistoricalAlarmID
		{
			get
			{
				return m_strHistoricalAlarmID;
			}
			set
			{
				m_strHistoricalAlarmID = value;
			}
		}

		/// <summary>
		/// <para>Gets the path and the file name of the alarm notes database.</para>
		/// </summary>
		public string FileName
		{
			get 
			{ 
				return m_strFileName; 
			}
		}
		
		/// <summary>
		/// <para>Gets or sets the time stamp for the alarm note.</para>
		/// </summary>
		public DateTime TimeStamp
		{
			get
			{
				return m_dtStamp;
			}
			set
			{
				m_dtStamp = value;
			}
		}

		/// <summary>
		/// <para>Gets or sets the text of the alarm note.</para>
		/// </summary>
		public string Text
		{
			get
			{
				return m_strNote;
			}
			set
			{
				m_strNote = value;
			}
		}
		
		/// <summary>
		/// <para>Gets the User name that created the note.</para>
		/// </summary>
		public string User
		{
			get
			{
				return m_strUser;
			}
		}

		/// <summary>
		/// <para>Gets or sets the ID of the note.</para>
		/// </summary>
		public string ID
		{
			get
			{
				return m_strNoteID;
			}
			set
			{
				m_strNoteID = value;
			}
		}
	}

	/// <summary>
	/// <para>Represents a collection of all alarm notes.</para>
	/// </summary>
	public class  HistoricalAlarmNotes : IHistoricalAlarmNotes, IEnumerable, IDisposable
	{
		/// <summary>
		/// The query parameters are kept but not used by any member.
		/// </summary>
		private DateTime m_dtFrom;
		private DateTime m_dtTo;
		private int m_nAlarmID;
		private string m_strFile = "";
		private string m_strUser = "";

		/// <summary>
		/// Creates a new alarm notes collection for all notes belonging to a
		/// certain alarm specified by id.
		/// </summary>
		internal HistoricalAlarmNotes(int nHistoricalAlarmID, string strFileName)
		{
			m_strFile = strFileName;
			m_nAlarmID = nHistoricalAlarmID;
		}


		/// <summary>
		/// Creates a new alarm notes collection for all notes belonging to a
		/// certain user and / or a certain time period.
		/// </summary>
		internal HistoricalAlarmNotes(string strFileName, string strUser, DateTime dtFrom, DateTime dtTo)
		{
			m_strFile = strFileName;
			m_strUser = strUser;
			m_dtFrom = dtFrom;
			m_dtTo = dtTo;
		}
		
		public void Dispose() {}
		
		/// <summary>
		/// Gets the enumerator for the alarm notes collection.
		/// </summary>
		public IEnumerator GetEnumerator() 
		{
			// This always returns an empty enumerator, consistent with Count being 0.
			return new EmptyEnumerator();
		}

		/// <summary>
		/// Gets the count of all notes in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return 0;
			}
		}
		
		/// <summary>
		/// <para>Method to access a note via its note id.</para>
		/// </summary>
		public HistoricalAlarmNote this[string noteID]
		{
			get
			{
				return null;				
			}			
		}

		/// <summary>
		/// Method to access a note via its index in the collection.
		/// </summary>
		public HistoricalAlarmNote this[int index]
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// <para>Method to add a note to the collection.</para>
		/// </summary>
		public string Add(HistoricalAlarmNote note)
		{
			return "";
		}

		/// <summary>
		/// <para>Method to remove a note from the collection.</para>
		/// </summary>
		public bool Remove(string noteID)
		{
			return false;
		}
		
		/// <summary>
		/// <para>Method to remove a note from the collection.</para>
		/// </summary>
		public bool Remove(HistoricalAlarmNote note)
		{
			return false;
		}

		/// <summary>
		/// <para>Method to change the text of a note in the collection.</para>
		/// </summary>
		public bool Change(string noteID, string newText)
		{
			return false;			
		}
		
		/// <summary>
		/// <para>Method to change the text of a note in the collection.</para>
		/// </summary>
		public bool Change(HistoricalAlarmNote note)
		{
			return false;			
		}
	}
}
