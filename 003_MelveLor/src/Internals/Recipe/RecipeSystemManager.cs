/*
 * Holds the recipe definitions read from the project XML, keyed by name, and drives their runtime
 * connection. Init reads the element the reader is on and dispatches its Settings and Recipes
 * children; each enabled Recipe becomes a CRecipeDefinition. Start marks runtime, connects every
 * definition and, if any exist, subscribes to internal language changes; Stop unsubscribes,
 * disconnects and clears runtime. FindRecipe, RecipeCount and RecipeClasses expose the stored set,
 * and ResetSystem empties it. The constructor registers the default message texts of the recipe
 * system.
 */
using System;
using System.Xml;
using System.Collections;

using MelveLor.Internals.Logbook;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Project;
using MelveLor.Recipe;



namespace MelveLor.Internals.Recipe
{
	internal class RecipeSystemManager
	{
		/// <summary>
		/// Element name at which ReadDefinitions stops reading.
		/// </summary>
		private const string LOGGING_RECIPE = "RecipeSystem";

		#region ***   private members   ***
		private string m_strProjectName;

		private LanguageSwitchingManager m_LanguageSwitch;

		private bool m_bRuntime = false;		

		/// <summary>
		/// Keys are CRecipeDefinition.Name values; Hashtable enumeration order is unspecified, so
		/// Start, Stop and RecipeClasses visit recipes in no defined order.
		/// </summary>
		private Hashtable m_RecipeSet = new Hashtable();   // [string] -> [CRecipeDefinition]
		#endregion

		#region ***   construction   ***
		/// <summary>
		/// Texts are registered on every construction, so each separate instance adds them again.
		/// </summary>
		internal RecipeSystemManager()
		{
			AddSystemTexts();
		}
		#endregion

		#region ***   static access   ***
		/// <summary>
		/// Created on first read; m_bHasInstance, not a null check, records whether it exists. This
		/// instance is separate from the one RSC.SysConti creates.
		/// </summary>
		internal static RecipeSystemManager GlobalInstance
		{
			get
			{
				if (!m_bHasInstance)
				{
					m_RecipeController = new RecipeSystemManager();
					m_bHasInstance = true;
				}
				return m_RecipeController;
			}
		}

		private static RecipeSystemManager m_RecipeController = null;
		private static bool m_bHasInstance = false;
		#endregion

		#region ***   construction/destruction all   ***
		/// <summary>
		/// reads defined recipes
		/// </summary>
		/// <param name="xmlReader"></param>
		internal bool Init(XmlTextReader xmlReader)
		{
			// Returns false without reading when XMLTools.IsVoid reports the reader void;
			// otherwise returns true whatever the definitions contain.
			if (XML.XMLTools.IsVoid(xmlReader))
				return false;

			// ---- defaults & settings ----
			ReadDefinitions(xmlReader);
			return true;
		}

		/// <summary>
		/// reads system settings
		/// </summary>
		/// <param name="xmlReader"></param>
		private void ReadDefinitions(XmlTextReader xmlReader)
		{
			// Stops when Read moves back to the starting depth or above, which is past the end of
			// the element Init was called on, or at end of input.
			int iStartDepth = xmlReader.Depth;
			while (xmlReader.Read() && xmlReader.Depth > iStartDepth)
			{  // until end of settings element
				// Elements with other names are passed over, and later Read calls visit their
				// children.
				switch (xmlReader.Name)
				{
					case "Settings":
						ReadConfig(xmlReader);
						break;
					case "Recipes":
						ReadRecipes(xmlReader);
						break;
					case LOGGING_RECIPE:	 // overridden in logbook section; should not appear here
						return;
				}
			}
		}

		// ---------------         Settings Section        ---------------

		/// <summary>
		/// Recipe settings
		/// </summary>
		/// <param name="xmlReader"></param>
		private void ReadConfig(XmlTextReader xmlReader)
		{		
			// The project name comes from SC.SysConti's system configuration, not from the XML.
			// The reader is not advanced, so the children of Settings are walked by the caller's
			// loop.
			m_strProjectName = SC.SysConti.SystemConfig.ProjectName;
		}

		// ---------------         Recipes Section        ---------------

		private void ReadRecipes(XmlTextReader xmlReader)
		{
			if (XML.XMLTools.IsVoid(xmlReader))
				return;

			// Reads until the depth returns to that of the Recipes element or its end tag is
			// reached.
			int iStartDepth = xmlReader.Depth;
			while (xmlReader.Read() && xmlReader.Depth > iStartDepth &&
					!(xmlReader.Name == "Recipes" && xmlReader.NodeType == XmlNodeType.EndElement))
			{
				// End tags named Recipe and void Recipe elements are passed over.
				if (xmlReader.Name == "Recipe" && !XML.XMLTools.IsVoid(xmlReader) && xmlReader.NodeType != XmlNodeType.EndElement)
				{		// until end of Recipe element
					// A missing On attribute counts as enabled. On="0" skips the element, and any
					// other number loads it. Non-numeric text makes Convert.ToInt16 throw out of
					// Init.
					string strRecipeOn = xmlReader.GetAttribute("On");
					if (strRecipeOn != null && Convert.ToInt16(strRecipeOn) == 0)
					{
						// Moves past the disabled element, so its children are not read as
						// recipes.
						XML.XMLTools.SkipXMLTree(xmlReader);
						continue;
					}
					
					// The definition is built from the reader at this Recipe element.
					// Hashtable.Add throws ArgumentException when two enabled recipes share a
					// Name.
					CRecipeDefinition rd = new CRecipeDefinition(xmlReader);
					m_RecipeSet.Add(rd.Name, rd);					
				}
			}
		}
		#endregion

		#region ***   properties   ***
		internal bool Runtime
		{
			get
			{
				return m_bRuntime;
			}
			set
			{
				m_bRuntime = value;
			}
		}
		#endregion

		#region ***   exported functions   ***
		internal void ResetSystem()
		{
			if (m_RecipeSet != null)
				m_RecipeSet.Clear();
		}
		#endregion

		#region ***   exported functions rumtime   ***
		internal bool Start()
		{
			// connect DataAccess
			CValueItemSink vis = CValueItemSink.GlobalInstance;
			// Runtime is already true before any definition connects.
			Runtime = true;
			bool bFound = false;
			foreach (CRecipeDefinition rd in m_RecipeSet.Values)
			{
				bFound = true;
				rd.Connect();

			}

			// The subscription is made only when at least one recipe exists; with none,
			// m_LanguageSwitch keeps its previous value. Each such Start adds one subscription.
			if (bFound)
			{
				m_LanguageSwitch = LanguageSwitching.LSC.SysConti;

				m_LanguageSwitch.InternalLanguageChange +=
					new LanguageSwitchingManager.LanguageChangeHandler(this.LanguageChangeHandler);
			}

			return true;
		}

		internal bool Stop()
		{
			// diconnect DataAccess
			CValueItemSink vis = CValueItemSink.GlobalInstance;

			// Unsubscribes only if a Start with recipes has assigned m_LanguageSwitch.
			if (m_LanguageSwitch != null)
				m_LanguageSwitch.InternalLanguageChange -= new LanguageSwitchingManager.LanguageChangeHandler(this.LanguageChangeHandler);

			foreach (CRecipeDefinition rd in m_RecipeSet.Values)
				rd.Disconnect();

			// Runtime turns false only after every definition is disconnected.
			Runtime = false;
			return true;
		}

		internal CRecipeDefinition FindRecipe(string strRecipeName)
		{
			// An unknown name gives null, because the Hashtable indexer yields null and the cast
			// passes it through. A null name throws ArgumentNullException.
			return (CRecipeDefinition)m_RecipeSet[strRecipeName];
		}
		#endregion

		#region ***   exported properties   ***
		/// <summary>
		/// Returns the number of Recipes in this instance.
		/// </summary>
		internal int RecipeCount
		{
			get
			{
				return m_RecipeSet.Count;
			}
		}

		internal RecipeClass[] RecipeClasses
		{
			get
			{
				// Sized from the current count and filled in enumeration order; an empty set gives
				// an empty array. Each read builds new RecipeClass wrappers.
				RecipeClass[] rca = new RecipeClass[RecipeCount];
				int i = 0;
				foreach (CRecipeDefinition rd in m_RecipeSet.Values)
				{
					rca[i++] = new RecipeClass(rd);
				}
				return rca;
			}
		}
		#endregion

		#region ***   private functions   ***
		private void LanguageChangeHandler(LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			return;
		}

		#endregion

//----------------------------------------------
#region ***   locals   ***
		// all local initializing of system parameters should be done here!
		private void AddSystemTexts()
		{
			// Registers default texts in LSC.SysConti under keys beginning with "Recipe."; their
			// positional placeholders {0}, {1} and {2} are filled when the texts are formatted.
			LSC.SysConti.AddSystemText("Recipe.Caption", "Rezeptsystem");

			LSC.SysConti.AddSystemText("Recipe.SubRecExc", "Exception bei Unterrezept {0}! Meldung: {1}");
			LSC.SysConti.AddSystemText("Recipe.UnknownSubNameItem", "Namensvariable {0} von Unterrezept {1} unbekannt!");

			LSC.SysConti.AddSystemText("Recipe.ItemException", "Exception bei Variable {0} in Rezept {1}! Meldung: {2}");
			LSC.SysConti.AddSystemText("Recipe.UnknownNameItem", "Namensvariable {0} von Rezept {1} unbekannt!");
			LSC.SysConti.AddSystemText("Recipe.UnknownMemberItem", "Rezeptvariable {0} von Rezept {1} unbekannt!");

			LSC.SysConti.AddSystemText("Recipe.RecipeException", "Exception bei Rezept {0}! Meldung: {1}");

			LSC.SysConti.AddSystemText("Recipe.UnknownSaveItem", "Speichervariable {0} von Rezept {1} unbekannt!");
			LSC.SysConti.AddSystemText("Recipe.UnknownLoadItem", "Ladevariable {0} von Rezept {1} unbekannt!");

			LSC.SysConti.AddSystemText("Recipe.UnknownWriteItem", "Schreibvariable {0} von Rezept {1} unbekannt!");
			LSC.SysConti.AddSystemText("Recipe.UnknownReadItem", "Lesevariable {0} von Rezept {1} unbekannt!");

			LSC.SysConti.AddSystemText("Recipe.RecFileNotFound", "Die Rezeptdatei {0} wurde nicht gefunden! Meldung : {1}");
			LSC.SysConti.AddSystemText("Recipe.LoadError", "Beim Laden der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");
			LSC.SysConti.AddSystemText("Recipe.SaveError", "Beim Speichern der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");

			LSC.SysConti.AddSystemText("Recipe.RecUserError", "Beim Ermitteln des Benutzers der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");
			LSC.SysConti.AddSystemText("Recipe.RecDescrError", "Beim Ermitteln der Beschreibung der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");
			LSC.SysConti.AddSystemText("Recipe.RecChangesError", "Beim Ermitteln der Änderungen aus der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");
			LSC.SysConti.AddSystemText("Recipe.RecNotesError", "Beim Ermitteln der Notizen aus der Rezeptdatei {0} ist ein Fehler aufgetreten! Meldung : {1}");

			LSC.SysConti.AddSystemText("Recipe.Exception", "Im System Rezeptverwaltung ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");

		   LSC.SysConti.AddSystemText("Recipe.NoFileName", "Fehler in Rezept {0} bei Dateioperation: Kein Dateiname angegeben!");


			LSC.SysConti.AddSystemText("Recipe.UninitializedRecipeBuffer", "Zugriff auf nicht initialisierten Rezeptwertepuffer von \"{0}\" verweigert! RecipeClass.Get oder RecipeClass.Load aufrufen!");

			LSC.SysConti.AddSystemText("Recipe.GetItemRead", "Fehler beim Lesen der Rezeptvariablen \"{0}\" in Rezept \"{1}\"!");
			LSC.SysConti.AddSystemText("Recipe.SetItemWrite", "Fehler beim Schreiben der Rezeptvariablen \"{0}\" in Rezept \"{1}\"!");
		}

	 

		internal void LogRecipeLoad(string strRecipeClass, string strPath, string strFile, bool bSuccess)
		{
		}

		internal void LogRecipeGet(string strRecipeClass, bool bSuccess)
		{
		}

		internal void LogRecipeSet(string strRecipeClass, bool bSuccess)
		{
		}

		internal void LogRecipeValueChange(string strVariable, object objPrevValue, object objCurrentValue)
		{
		}

		internal void LogRecipeSave(string strRecipeClass, string strRecipePath, string strFile, string strDescription, bool bSuccess)
		{
		}

#endregion

	}

}
