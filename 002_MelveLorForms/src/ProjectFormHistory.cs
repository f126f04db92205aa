using System.Collections;


namespace MelveLor.Forms
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// Speichert die zuletzt besuchten Formulare in einem Puffer
	/// </summary>
	//--------------------------------------------------------------------------
	internal class ProjectFormHistory
	{
		/// <summary>
		/// Index of the current entry. 0 is the newest, and higher values are older.
		/// </summary>
		private int m_nHistoryPointer;
		private bool m_bLocked;
		private int m_nSize = 20;
		private ArrayList m_List = new ArrayList();
		
		//----------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		//----------------------------------------------------------------------
		public ProjectFormHistory()
		{
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Fügt die übergeben Formular in den Puffer ein
		/// </summary>
		/// <param name="projectForm">Verweis auf das Projektformular</param>
		//----------------------------------------------------------------------
		public virtual void Navigate(ProjectForm projectForm)
		{
			
			if(m_bLocked == true)
			{
				return;
			}
		
			// Navigating after a Back discards the entries ahead of the pointer. Example: list
			// [C,B,A] with pointer 1 loses C, then D is inserted, giving [D,B,A].
			if(m_nHistoryPointer != 0)
			{
				for(int i=0; i < m_nHistoryPointer; i++)
				{
					m_List.RemoveAt(0);
				}
					
			}
			
			m_List.Insert(0, projectForm);
			// Only one entry is trimmed per call, so lowering Size later leaves extra entries
			// until the list shrinks on its own. A Size of 0 or less makes RemoveAt throw here.
			if(m_List.Count > m_nSize)
			{
				m_List.RemoveAt(m_nSize);
			}

			m_nHistoryPointer = 0;
		}
		//----------------------------------------------------------------------
		/// <summary>
		/// Zurückblättern
		/// </summary>
		/// <returns>Verweis auf das Projektformular</returns>
		//----------------------------------------------------------------------
		public ProjectForm Back()
		{
			if(CanBack == true)
			{
				// Back moves the pointer towards older entries, which sit at higher indexes.
				m_nHistoryPointer++;
				return (ProjectForm) m_List[m_nHistoryPointer];
			}
			return null;
		}
		//----------------------------------------------------------------------
		/// <summary>
		/// Vorblättern
		/// </summary>
		/// <returns>Verweis auf das Projektformular</returns>
		//----------------------------------------------------------------------
		public ProjectForm Forward()
		{
			if(CanForward == true)
			{
				m_nHistoryPointer--;
				return (ProjectForm) m_List[m_nHistoryPointer];
			}
			return null;
		}

		
		//----------------------------------------------------------------------
		/// <summary>
		/// Gibt zurück, ob eine Rückblätterung möglich ist (Anzahl der Einträge > aktueller Posssition + 1)
		/// </summary>
		//----------------------------------------------------------------------
		public bool CanBack
		{
			// With 3 entries and the pointer at 2, 2 < 2 is false, so the oldest entry is the end
			// of Back.
			get { return (m_bLocked == true) ? false : m_nHistoryPointer < (m_List.Count - 1); }
		}
		//----------------------------------------------------------------------
		/// <summary>
		/// Gibt zurück, ob eine Vorblätterung möglich ist (aktuelle Posssition > 0)
		/// </summary>
		//----------------------------------------------------------------------
		public bool CanForward
		{
			get { return (m_bLocked == true) ? false : m_nHistoryPointer > 0; }
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Sperrt alle Bewegungen im Puffer (für ShowDialog)
		/// </summary>
		//----------------------------------------------------------------------
		public bool Locked
		{
			get { return m_bLocked; }
			set { m_bLocked = value; }
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Setzt bzw. liefert die Puffergröße
		/// </summary>
		//----------------------------------------------------------------------
		public int Size
		{
			get { return m_nSize; }
			set { m_nSize = value; }
		}

        public string[] Forms
        {
            get 
            {
                string[] sFormNames = new string[m_List.Count];

                for (int i = 0; i < m_List.Count;i++)
                {
                    sFormNames[i] = ((ProjectForm)m_List[i]).Name;
                }

                return sFormNames;
            }
        }
	}
}
