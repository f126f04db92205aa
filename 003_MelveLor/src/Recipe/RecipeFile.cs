using System;
using MelveLor.Internals.Recipe;
using MelveLor.Internals.Project;

namespace MelveLor.Recipe
{
    /// <summary>Objektmodell einer Rezeptdatei</summary>
    public class RecipeFile : IRecipeFile
    {
        /// <summary>
        /// Only stores the references; a null recipe is allowed and makes the informational members
        /// return empty defaults.
        /// </summary>
        internal RecipeFile(CRecipeDefinition Recipe, String strFile)
        {
            try
            {
                m_Recipe = Recipe;
                m_strFile = strFile;
            }
            catch(Exception)
            {
            }
        }

        /// <summary>Eigenschaft: Lesezugriff auf die Rezeptdatei</summary>
        public string FileName
        {
            get
            {
                return m_strFile;
            }
            set
            {
                m_strFile = value;
            }
        }
		
		# region IRecipeFile Members

		/// <summary>
		/// Eigenschaft: Lesezugriff auf die Beschreibung der Rezeptdatei
		/// </summary>
		public string Description
		{
			get
			{
				// With no recipe definition, an empty string is returned instead of throwing.
				return (m_Recipe != null) ? m_Recipe.GetRecipeFileDescription (null, m_strFile) : "";
			}
			set
			{
				if (m_Recipe != null)
					m_Recipe.SetRecipeFileDescription (null, m_strFile, value);
			}
		}

		/// <summary>
		/// Methode: Lesezugriff auf den Author des letzten Datei-Schreibzugriffs
		/// </summary>
		public string WhoSavedRecipe ()
		{
			return (m_Recipe != null) ? m_Recipe.WhoSavedFile (null, m_strFile) : "";
		}

		/// <summary>
		/// Methode: Lesezugriff auf das Zeitdatum letzten Datei-Schreibzugriffs
		/// </summary>
		public DateTime GetTimeOfLastChange ()
		{
			// With no recipe definition, tick 0 (the DateTime minimum) is returned as the
			// "unknown" time.
			return (m_Recipe != null) ? m_Recipe.GetTimeOfLastChange (null, m_strFile) : new DateTime (0);
		}

		/// <summary>
		/// Eigenschaft: Zugriff auf die Änderungsverwaltung des Rezeptes
		/// </summary>
		public RecipeChanges Changes
		{
			get
			{
				// A new wrapper is made on every access; keep the result if it is used repeatedly.
				return new RecipeChanges (m_Recipe, m_strFile);
			}
		}

		/// <summary>
		/// Eigenschaft: Zugriff auf die Notizverwaltung des Rezeptes
		/// </summary>
		public RecipeNotes Notes
		{
			get
			{
				return new RecipeNotes (m_Recipe, m_strFile);
			}
		}			

		/// <summary>
		/// Methode: Direktes Lesen mehrerer Rezeptelementwerte aus einer Rezeptdatei, unabhängig davon, ob ein
		/// Rezept-Set geladen ist oder nicht.
		/// </summary>
		/// <param name="VWItems">Adressen1...n aller Rezeptelemente, deren Werte gelesen werden sollen.</param>
		/// <param name="recipeValues">Die gelesenen Werte1...n als object-Wert. Bei Datentyp-Abweichungen wird der
		/// in der Rezeptdatei vereinbarte Datentyp verwendet.</param>
		/// <param name="results">Einzelergebnis-Array für jeden Zugriff.</param>
		/// <param name="normalized">true=ungescalte Werte, false=gescalte Werte</param>
		/// <returns>true, wenn Lesen uneingeschränkt erfolgreich. false heißt, daß mindestens (!) dieser Zugriff
		/// fehlschlug (UnknownSystem, UnknownRecipe, UnknownRecipeFile, UnknownRecipeElement).</returns>
		public bool GetValues (string[] VWItems, out object[] recipeValues, out bool[] results, bool normalized)
		{
			// Unlike the other members, this does not check m_Recipe for null and throws when
			// there is no recipe definition. Any result other than Succeeded gives false, while
			// the out arrays still hold whatever was returned for each element.
			if (m_Recipe.GetValuesFromFile (null, m_strFile, VWItems, normalized, out recipeValues, out results) != LoadRecipeResults.Succeeded)
				return false;			
			return true;
		}

		/// <summary>
		/// Methode: Direktes Lesen mehrerer Rezeptelementwerte aus einer Rezeptdatei, unabhängig davon, ob ein
		/// Rezept-Set geladen ist oder nicht. Übergeordneter Wrapper ohne Einzelergebnisausweis.
		/// </summary>
		/// <param name="VWItems">Adressen1...n aller Rezeptelemente, deren Werte gelesen werden sollen.</param>
		/// <param name="recipeValues">Die gelesenen Werte1...n als object-Wert. Bei Datentyp-Abweichungen wird der
		/// in der Rezeptdatei vereinbarte Datentyp verwendet.</param>
		/// <param name="normalized">true=ungescalte Werte, false=gescalte Werte</param>
		/// <returns>true, wenn Lesen uneingeschränkt erfolgreich. false heißt, daß mindestens (!) dieser Zugriff
		/// fehlschlug (UnknownSystem, UnknownRecipe, UnknownRecipeFile, UnknownRecipeElement).</returns>
		public bool GetValues (string[] VWItems, out object[] recipeValues, bool normalized)
		{
			bool[] retVals;
			return GetValues (VWItems, out recipeValues, out retVals, normalized);
		}

		/// <summary>
		/// Methode: Direktes Lesen eines Rezeptelementwertes aus einer Rezeptdatei, unabhängig davon, ob ein
		/// Rezept-Set geladen ist oder nicht. Übergeordneter Wrapper für 1-Element.
		/// </summary>
		/// <param name="VWItem">Adresse des Rezeptelements, dessen Wert gelesen werden soll.</param>
		/// <param name="recipeValue">Der gelesene Wert als object-Wert. Bei Datentyp-Abweichungen wird der
		/// in der Rezeptdatei vereinbarte Datentyp verwendet.</param>
		/// <param name="normalized">true=ungescalte Werte, false=gescalte Werte</param>
		/// <returns>true, wenn Lesen uneingeschränkt erfolgreich. false heißt, daß mindestens (!) dieser Zugriff
		/// fehlschlug (UnknownSystem, UnknownRecipe, UnknownRecipeFile, UnknownRecipeElement).</returns>
		public bool GetValue (string VWItem, out object recipeValue, bool normalized)
		{
			bool[] retVals;
			string[] items = new string[] { VWItem };
			object[] recVal;
			bool ret = GetValues (items, out recVal, out retVals, normalized);
			// Assumes the lower layer always fills recVal; if it leaves it null, this line throws
			// instead of returning false.
			recipeValue = recVal.GetValue (0);
			return ret;
		}

		#endregion

        private String m_strFile;
        private CRecipeDefinition m_Recipe;
    }
}
