using System;
using System.Collections;
using System.Collections.Generic;
using MelveLor.Internals.Recipe;
using static MelveLor.Internals.Recipe.RSC;

namespace MelveLor.Recipe
{
	/// <summary>
	/// A collection to hold recipe parameters.
	/// </summary>
	public class RecipeClasses : IEnumerable, IRecipeClasses
	{
		private RecipeClass[] m_Classes;

		internal RecipeClasses()
        {
            // The class array is read once, when this object is built. RecipeManager builds it on
            // first access.
            m_Classes = SysConti.RecipeClasses;
        }

		/// <summary>
		/// Enumerator
		/// </summary>
		/// <returns>Enumerator</returns>
		public IEnumerator GetEnumerator()
		{
			// When no classes are loaded, the collection enumerates as empty and Count is 0.
			if (m_Classes != null)
				return m_Classes.GetEnumerator();
			
			return new EmptyEnumerator();
		}

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		/// <value>Number of elements in collection</value>
		public int Count
		{
			get { return m_Classes == null ? 0 : m_Classes.Length; }
		}

		/// <summary>
		/// Provides an indexed access to a collection element.
		/// RecipeClasses can return null if the class isn't loaded.
		/// </summary>
		/// <param name="index">Index</param>
		/// <value>Recipe Class</value>
		public RecipeClass this[int index]
		{
			get
			{
				// Returns null instead of throwing while classes are not loaded. The index is
				// checked only once they are loaded.
				if (m_Classes == null) return null;
				if (index < 0 || index >= m_Classes.Length) throw new IndexOutOfRangeException();
				return m_Classes[index];
			}
		}

		/// <summary>
		/// Gibt den Zugriff auf ein Element der Auflistung
		/// </summary>
		/// <param name="name">Name of recipe class. Case sensitive</param>
		/// <value>Recipe Class</value>
		public RecipeClass this[string name]
		{
			get
			{
				if (m_Classes == null) return null;
				for (int i = 0; i < m_Classes.Length; i++)
				{
					// The name comparison is case-sensitive and the first match wins. Null is
					// returned when no class matches.
					if (m_Classes[i].Name == name) return m_Classes[i];
				}
				return null;
			}
		}
	}

	/// <summary>
	/// The RecipeManager gives access to the parameters of the current recipe.
	/// </summary>
	public class RecipeManager
	{
		static RecipeClasses m_Classes = null;

		/// <summary>
		/// Returns all recipe classes and their parameters.
		/// </summary>
		/// <value>RecipeClasses</value>
		public static RecipeClasses Classes
		{
			get 
			{
				// Created lazily. The underlying class array is captured at the first access of
				// this property.
				if (m_Classes == null) 
					m_Classes = new RecipeClasses();
				return m_Classes;
			}
		}
	}
}
