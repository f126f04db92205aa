using System;
namespace MelveLor.Recipe
{
	#region Recipe-Typen
	/// <summary>
	/// Diese Struktur hält einen Datensatz zu einer Änderung in einem Rezept
	/// fest, wenn die Protokollierung aktiviert ist
	/// </summary>
	public struct RecipeChange
	{
		private string m_strUser;
		private DateTime m_dtTime;
		private string m_strItem;
		private object m_objOld;
		private object m_objNew;

		internal RecipeChange(string userName, DateTime timeStamp, string VWItem, object oldValue, object newValue)
		{
			m_strUser = userName;
			m_dtTime = timeStamp;
			m_strItem = VWItem;
			m_objOld = oldValue;
			m_objNew = newValue;
		}

		/// <summary>
		/// Gibt den aktuellen (eindeutigen) Ralderen-Namen des Benutzers, der das Item geändert hat.
		/// Wurde zum zeiptunkt der Änderung kein Benutzer angemeldet, ist der String leer.
		/// </summary>
		public string UserName { get { return m_strUser; } }

		/// <summary>
		/// Zeitpunkt der Änderung in einem DateTime-Objekt
		/// </summary>
		public DateTime TimeStamp { get { return m_dtTime; } }

		/// <summary>
		/// Der fully-qualified Ralderenitem-Namen
		/// </summary>
		public string VWItem { get { return m_strItem; } }

		/// <summary>
		/// Der alte Wert des VWItems
		/// </summary>
		public object OldValue { get { return m_objOld; } }

		/// <summary>
		/// Der neue Wert des VWItems
		/// </summary>
		public object NewValue { get { return m_objNew; } }
	}

	/// <summary>
	/// Diese Struktur enthält einen Bemerkungsdatensatz zu einer Rezeptdatei. Bemerkungen
	/// können von Benutzern hinterlassen werden, nachdem die Rezeptdatei gesichert wurde.
	/// </summary>
	public struct RecipeNote
	{
		private string m_strNoteID;
		private string m_strUser;
		private DateTime m_dtTime;
		private string m_strNote;

		internal RecipeNote(string noteID, string userName, DateTime timeStamp, string note)
		{
			m_strNoteID = noteID;
			m_strUser = userName;
			m_dtTime = timeStamp;
			m_strNote = note;
		}

		/// <summary>
		/// Der (eindeutige) Bezeichner der Anmerkung.
		/// </summary>
		public string ID
		{
			get { return m_strNoteID; }
			set { m_strNoteID = value; }
		}

		/// <summary>
		/// Der Name des letzten Benutzers, der die Bemerkung geändert hat.
		/// </summary>
		public string UserName { get { return m_strUser; } }

		/// <summary>
		/// Zeitpunkt der letzten Änderung in einem Date-Time Objekt.
		/// </summary>
		public DateTime TimeStamp { get { return m_dtTime; } }

		/// <summary>
		/// Der Text der Bemerkung/Anmerkung. 
		/// </summary>
		public string Note { get { return m_strNote; } }
	}

	/// <summary>
	/// Enthält den Elementbezeichner sowie den Fehlercode, wenn beim Laden einer Rezeptdatei
	/// ein Element nicht geladen werden konnte.
	/// </summary>
	public class RecipeErrorParam
	{
		private string m_strMember;
		private RecipeErrorCode m_Error;

		internal RecipeErrorParam(string strMember, RecipeErrorCode errorCode)
		{
			m_strMember = strMember;
			m_Error = errorCode;
		}

		internal RecipeErrorParam(string strMember, uint uiErrorCode)
		{
			m_strMember = strMember;
			switch (uiErrorCode)
			{
				// Driver error codes arrive as unsigned values: uint.MaxValue-10 is the bit
				// pattern of -11, and so on.
				case 0 :
					m_Error = RecipeErrorCode.Succeeded;
					break;
				case uint.MaxValue-10 :		//-11
					m_Error = RecipeErrorCode.MemberNotFound;
					break;
				case uint.MaxValue-11 :		//-12
					m_Error = RecipeErrorCode.NoMember;
					break;
				case uint.MaxValue-12 :		//-13 
					m_Error = RecipeErrorCode.DatatypeConversionError;
					break;
				default :
					m_Error = RecipeErrorCode.Unknown;
					break;
			}
		}
		/// <summary>
		/// Der in RaldeRen konfigurierte Name des Rezeptmember. Unter diesem Namen kann sowohl
		/// mit dem Ralderen-RecipeAPI als auch mit den RecipeFunktionen eines Treibers, in dem der
		/// Member angelegt wurde, auf den Rezept-Member zugegriffen werden.
		/// </summary>
		public string Member { get { return m_strMember; } }

		/// <summary>
		/// Der Fehlercode, der in der SPS beim Laden des Rezeptes gemeldet wurde.
		/// Unterstützt die Steuerung keine Fehlercodes, ist der Fehlercode immer RecipeErrorCode.Succeeded.
		/// </summary>
		public RecipeErrorCode Error { get { return m_Error; } }
	}

	/// <summary>
	/// Diese Eventargument-Struktur meldet das Ergebnis des Versuches ein oder mehrere Rezepteingent 
	/// zu setzen
	/// </summary>
	public class SetRecipeEventArgs : EventArgs
	{
		private SetRecipeResults m_eCode;

		/// <summary>
		/// Any nonzero code, positive or negative, is reported as OPCError.
		/// </summary>
		internal SetRecipeEventArgs(int nErrorCode)
		{
			if (nErrorCode == 0)
				m_eCode = SetRecipeResults.Succeeded;
			else
				m_eCode = SetRecipeResults.OPCError;
		}

		internal SetRecipeEventArgs(SetRecipeResults eResult)
		{
			m_eCode = eResult;
		}

		/// <summary>
		/// Gibt zurück, ob das Setzen der Werte Erfolg hatte oder nicht.
		/// Mit der Methode <c>GetLastRecipeError()</c> kann anschließend der genaue Fehler abgerufen werden.
		/// </summary>
		public SetRecipeResults Result { get { return m_eCode; } }
	}

	/// <summary>
	/// Diese Eventargument-Struktur meldet das Ergebnis des Versuches ein oder mehrere Rezepteingent 
	/// auszulesen.
	/// </summary>
	public class GetRecipeEventArgs : EventArgs
	{
		private GetRecipeResults m_eCode;

		/// <summary>
		/// Any nonzero code, positive or negative, is reported as OPCError.
		/// </summary>
		internal GetRecipeEventArgs(int nErrorCode)
		{
			if (nErrorCode == 0)
				m_eCode = GetRecipeResults.Succeeded;
			else
				m_eCode = GetRecipeResults.OPCError;
		}

		internal GetRecipeEventArgs(GetRecipeResults eErrorCode)
		{
			m_eCode = eErrorCode;
		}

		/// <summary>
		/// Gibt zurück, ob das Auslesen der Werte Erfolg hatte oder nicht.
		/// Mit der Methode <c>GetLastRecipeError()</c> kann anschließend der genaue Fehler abgerufen werden.
		/// </summary>
		public GetRecipeResults Result { get { return m_eCode; } }
	}

	/// <summary>
	/// Diese Eventargument-Struktur beschreibt das Ergebnis des Versuches eine Rezeptdatei 
	/// zu laden.
	/// </summary>
	public class LoadRecipeEventArgs : EventArgs
	{
		private LoadRecipeResults m_eCode;
		private string m_strPath;
		private string m_strFile;
		private RecipeErrorParam[] m_ErrorParams = null;

		internal LoadRecipeEventArgs(string strPath, string strFile, int nErrorCode,
			string[] strItems, RecipeErrorCode[] errors)
		{
			// -3 and -4 both mean the file was not found; 10 means loaded with errors; every other
			// nonzero code is treated as a corrupted file.
			if (nErrorCode == 0)
				m_eCode = LoadRecipeResults.Succeeded;
			else if (nErrorCode == -4 || nErrorCode == -3)
				m_eCode = LoadRecipeResults.FileNotFound;
			else if (nErrorCode == 10)
				m_eCode = LoadRecipeResults.LoadedWithErrors;
			else
				m_eCode = LoadRecipeResults.FileCorrupted;

			m_strFile = strFile;
			m_strPath = strPath;

			// strItems must be at least as long as errors, otherwise indexing throws.
			if ( errors != null )
			{
				m_ErrorParams = new RecipeErrorParam[errors.Length];
				for(int i=0; i<errors.Length; i++)
				m_ErrorParams[i] = new RecipeErrorParam(strItems[i], errors[i]);
			}
		}

		internal LoadRecipeEventArgs(string strPath, string strFile, int nErrorCode,
			string[] strItems, uint[] uiErrors)
		{
			if (nErrorCode == 0)
				m_eCode = LoadRecipeResults.Succeeded;
			else if (nErrorCode == -4 || nErrorCode == -3)
				m_eCode = LoadRecipeResults.FileNotFound;
			else if (nErrorCode == 10)
				m_eCode = LoadRecipeResults.LoadedWithErrors;
			else
				m_eCode = LoadRecipeResults.FileCorrupted;

			m_strFile = strFile;
			m_strPath = strPath;

			if ( uiErrors != null )
			{
				m_ErrorParams = new RecipeErrorParam[uiErrors.Length];
				for(int i=0; i<uiErrors.Length; i++)
				m_ErrorParams[i] = new RecipeErrorParam(strItems[i], uiErrors[i]);
			}
		}

		/// <summary>
		/// objErrorParams is expected as a two-element array: element 0 the member names, element 1
		/// the matching uint error codes.
		/// </summary>
		internal LoadRecipeEventArgs(string strPath, string strFile, int nErrorCode, object objErrorParams)
		{
			if (nErrorCode == 0)
				m_eCode = LoadRecipeResults.Succeeded;
			else if (nErrorCode == -4 || nErrorCode == -3)
				m_eCode = LoadRecipeResults.FileNotFound;
			else if (nErrorCode == 10)
				m_eCode = LoadRecipeResults.LoadedWithErrors;
			else
				m_eCode = LoadRecipeResults.FileCorrupted;

			m_strFile = strFile;
			m_strPath = strPath;

			if (objErrorParams is Array)
			{
				int l = (objErrorParams as Array).Length;

				if (l == 2)
				{
					// Any malformed error array (wrong types, null, names shorter than codes) is
					// swallowed, leaving ErrorParams null or partly filled.
					try
					{
						string[] arrStrItems = (objErrorParams as Array).GetValue(0) as string[];

						uint[] arrErrNo = (objErrorParams as Array).GetValue(1) as uint[];

						m_ErrorParams = new RecipeErrorParam[arrErrNo.Length];
						for(int i=0; i<arrErrNo.Length; i++)
							m_ErrorParams[i] = new RecipeErrorParam(arrStrItems[i], arrErrNo[i]);
					}
					catch(Exception)
					{
					}
				}
			}
		}

		internal LoadRecipeEventArgs(string strPath, string strFile, LoadRecipeResults eResult)
		{
			m_eCode = eResult;
			m_strFile = strFile;
			m_strPath = strPath;
		}

		/// <summary>
		/// Gibt zurück, ob das Laden des Rezeptes erfolgreich war. Bei Fehlern wir auch angegeben, worin
		/// der Fehler genau bestand.
		/// </summary>
		public LoadRecipeResults Result { get { return m_eCode; } }

		/// <summary>
		/// Der vollständige Pfad der Rezeptdatei
		/// </summary>
		public string FilePath { get { return m_strPath; } }

		/// <summary>
		/// Der reine Dateiname der Rezeptdatei (ohne Extension)
		/// </summary>
		public string FileName { get { return m_strFile; } }

		/// <summary>
		/// Enthält die Bezeichner der Rezeptmember, die mit einem Fehler geladen wurden.
		/// Der Fehlercode gibt an welcher Art der Lesefehler ist. Sind alle Rezeptmember ohne Fehler
		/// übertragen worden, ist dieses Attribut null.
		/// Der Fehler -11 <c>(MemberNotFound)</c> tritt auf wenn kein Member mit diesem Namen existiert.
		/// Der Fehler -12 <c>(NoMember)</c> tritt auf, wenn der konfigurierte Member nicht als solcher
		/// in der SPS angelegt wurde oder die Struktur des Rezept-Datensatz in der SPS nicht kompatibel
		/// ist. Als letzten der möglichen Fehler gibt es den Datatped-Conversion-Error <c>DatatypeConversionError()</c>.
		/// Dies ist der Fall, wenn der entsprechende Wert nicht in den Datentype gewandelt werden kann, der
		/// mit diesem Member verknüpft wurde.
		/// </summary>
		public RecipeErrorParam[] ErrorParams { get { return m_ErrorParams; } }
	}

	/// <summary>
	/// Diese Eventargument-Struktur beschreibt das Ergebnis des Versuchs eine Rezeptdatei 
	/// zu speichern.
	/// </summary>
	public class SaveRecipeEventArgs : EventArgs
	{
		private SaveRecipeResults m_eCode;
		private string m_strPath;
		private string m_strFile;

		internal SaveRecipeEventArgs(string strPath, string strFile, int nErrorCode)
		{
			// -3 to -6 inclusive are internal errors, -1000 means the file could not be
			// overwritten, 4 means the file limit was reached; all other nonzero codes mean the
			// file was not created.
			if (nErrorCode == 0)
				m_eCode = SaveRecipeResults.Succeeded;
			else if (-6 <= nErrorCode && nErrorCode <= -3)
				m_eCode = SaveRecipeResults.InternalError;
			else if (nErrorCode == -1000)
				m_eCode = SaveRecipeResults.UnableToOverwrite;
			else if (nErrorCode == 4)
				m_eCode = SaveRecipeResults.ExceededMaxFiles;
			else
				m_eCode = SaveRecipeResults.FileNotCreated;

			m_strFile = strFile;
			m_strPath = strPath;
		}

		internal SaveRecipeEventArgs(string strPath, string strFile, SaveRecipeResults eResult)
		{
			m_eCode = eResult;
			m_strFile = strFile;
			m_strPath = strPath;
		}

		/// <summary>
		/// Gibt zurück, ob das Speichern des Rezeptes erfolgreich war oder nicht.
		/// </summary>
		public SaveRecipeResults Result { get { return m_eCode; } }

		/// <summary>
		/// Der vollständige Pfad der Rezeptdatei
		/// </summary>
		public string FilePath { get { return m_strPath; } }

		/// <summary>
		/// Der reine Dateiname der Rezeptdatei (ohne Extension)
		/// </summary>
		public string FileName { get { return m_strFile; } }
	}

	/// <summary>
	/// Diese Eventargument-Struktur beschreibt das Ergebnis des Versuches eine Rezeptdatei 
	/// zu übertragen.
	/// </summary>
	public class SendRecipeEventArgs : EventArgs
	{
		private SendRecipeResults m_eCode;
		private string m_strPath;
		private string m_strFile;
		private RecipeErrorParam[] m_ErrorParams = null;

		internal SendRecipeEventArgs(string strPath, string strFile, int nErrorCode, string[] strItems, uint[] uiErrors)
		{
			// -3 and -4 mean file not found, 12 means sent with errors; every other nonzero code
			// counts as a corrupted file.
			if (nErrorCode == 0)
				m_eCode = SendRecipeResults.Succeeded;
			else if (nErrorCode == -4 || nErrorCode == -3)
				m_eCode = SendRecipeResults.FileNotFound;
			else if (nErrorCode == 12)
				m_eCode = SendRecipeResults.SentWithErrors;
			else
				m_eCode = SendRecipeResults.FileCorrupted;

			m_strFile = strFile;
			m_strPath = strPath;

			if ( uiErrors != null )
			{
				m_ErrorParams = new RecipeErrorParam[uiErrors.Length];
				for(int i=0; i<uiErrors.Length; i++)
					m_ErrorParams[i] = new RecipeErrorParam(strItems[i], uiErrors[i]);
			}
		}

		internal SendRecipeEventArgs(string strPath, string strFile, int nErrorCode, object objErrorParams)
		{
			if (nErrorCode == 0)
				m_eCode = SendRecipeResults.Succeeded;
			else if (nErrorCode == -4 || nErrorCode == -3)
				m_eCode = SendRecipeResults.FileNotFound;
			else if (nErrorCode == 12)
				m_eCode = SendRecipeResults.SentWithErrors;
			else
				m_eCode = SendRecipeResults.FileCorrupted;

			m_strFile = strFile;
			m_strPath = strPath;

			// Same two-element layout as the load variant; malformed input is swallowed and
			// ErrorParams may stay null.
			if (objErrorParams is Array)
			{
				int l = (objErrorParams as Array).Length;

				if (l == 2)
				{
					try
					{
						string[] arrStrItems = (objErrorParams as Array).GetValue(0) as string[];

						uint[] arrErrNo = (objErrorParams as Array).GetValue(1) as uint[];

						m_ErrorParams = new RecipeErrorParam[arrErrNo.Length];

						for(int i=0; i<arrErrNo.Length; i++)
							m_ErrorParams[i] = new RecipeErrorParam(arrStrItems[i], arrErrNo[i]);
					}
					catch(Exception)
					{
					}
				}
			}
		}

		internal SendRecipeEventArgs(string strPath, string strFile, SendRecipeResults eResult)
		{
			m_eCode = eResult;
			m_strFile = strFile;
			m_strPath = strPath;
		}

		/// <summary>
		/// Gibt zurück, ob das Übertragen der Rezepteingenschaften erfolgreich war oder nicht.
		/// </summary>
		public SendRecipeResults Result { get { return m_eCode; } }

		/// <summary>
		/// Der vollständige Pfad der Rezeptdatei
		/// </summary>
		public string FilePath { get { return m_strPath; } }

		/// <summary>
		/// Der reine Dateiname der Rezeptdatei (ohne Extension)
		/// </summary>
		public string FileName { get { return m_strFile; } }

		/// <summary>
		/// Enthält die Bezeichner der Rezeptmember, die mit einem Fehler geladen wurden.
		/// Der Fehlercode gibt an welcher Artder Lesefehler ist. Sind alle Rezeptmember ohne Fehler
		/// übertragen worden, ist dieses Attribut null.
		/// Der Fehler -11 <c>(MemberNotFound)</c> tritt auf wenn kein Member mit diesem Namen existiert.
		/// Der Fehler -12 <c>(NoMember)</c> tritt auf, wenn der konfigurierte Member nicht als solcher
		/// in der SPS angelegt wurde oder die Struktur des Rezept-Datensatz in der SPS nicht kompatibel
		/// ist. Als letzten der möglichen Fehler gibt es den Datatped-Conversion-Error <c>DatatypeConversionError()</c>.
		/// Dies ist der Fall, wenn der entsprechende Wert nicht in den Datentype gewandelt werden kann, der
		/// mit diesem Member verknüpft wurde.
		/// </summary>
		public RecipeErrorParam[] ErrorParams { get { return m_ErrorParams; } }
	}
	#endregion
}
