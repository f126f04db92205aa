using System;
using System.Xml;

using MelveLor.Internals.DataAccess;
using MelveLor.Services;

namespace MelveLor.Internals.Recipe
{
	/// <summary>The class that wraps references to a subrecipe in a main recipe.</summary>
	internal class CSubRecipe
	{
		private string m_strNameItem;
		private string m_strSubRecipeName;
		private CRecipeDefinition	m_SubRecipe;
		private RecipeSystemManager m_RecipeSystem;

		/// <summary>The .ctor build the reference</summary>
		/// <param name="xmlReader">XmlTextReader instance cut at a position where a Recipe has a nested subrecipe</param>
		internal CSubRecipe(XmlTextReader xmlReader)
		{
			try
			{
				m_strNameItem = xmlReader.GetAttribute("Item");
				m_strSubRecipeName = xmlReader.GetAttribute("Type");
				// The recipe system is captured here, but the sub-recipe definition is only
				// resolved later in Connect, once all recipes are known.
				m_RecipeSystem = RSC.SysConti;
			}
			catch (Exception ex)
			{
				// On failure the fields may stay null, and Name can itself be null in this log
				// entry.
				Tools.EventLog.ExceptionLog(EventSource.Recipe, 
					EventCategory.Fatal, "Recipe.SubRecExc", ex, Name, ex.Message);
			}
		}

		/// <summary>Gets the name of the item that contains the name of the file currently loaded to the subrecipe</summary>
		internal string FileNameItem
		{
			get {return m_strNameItem;}
		}

		/// <summary>Gets the name of the file curently loaded to the subrecipe</summary>
		internal string FileTitle
		{
			get 
			{
				// The data item holds the file title; a missing or empty value falls back to a
				// default name of the form "<Name>_Default" and logs an error.
				object o = AppService.VWGet(m_strNameItem, false);
				string strTitle = o == null ? "" : o.ToString();
				if (strTitle == null || strTitle.Length == 0)
				{					
					Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, 
						"Recipe.NoFileName", Name);
					return Name + "_Default";
				}
				return strTitle;
			}
		}

		/// <summary>Gets the name of the subrecipe used</summary>
		internal string Name
		{
			get {return m_strSubRecipeName;}
		}

		/// <summary>Gets the instance of the CRecipeDefinition that is used as subrecipe</summary>
		internal CRecipeDefinition SubRecipe
		{
			get {return m_SubRecipe; }
		}

		internal void Connect()
		{
			// SubRecipe may remain null when no recipe of this name exists; callers must check it
			// before use.
			m_SubRecipe = m_RecipeSystem.FindRecipe(m_strSubRecipeName);
			// The name item is optional; only a non-empty one is checked against the data items,
			// and an unknown one is logged without being treated as fatal.
			if (m_strNameItem != null && m_strNameItem.Length != 0)
			{
				DataItem dt = DAC.SysConti.GetItem(m_strNameItem);
				if (dt == null)
				{
					Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error,
						"Recipe.UnknownSubNameItem", m_strNameItem, Name);
				}
			}
		}

		internal void Disconnect()
		{
			// Only drops the sub-recipe reference; the names read from XML are kept so Connect can
			// resolve it again.
			m_SubRecipe = null;
		}
	}
}
