using System;
using System.Collections;
using MelveLor.Internals.Recipe;

namespace MelveLor.Recipe
{
	/// <summary>
	/// Zu einer Rezeptklasse gehöriger Bereich von definierten Rezeptoren
	/// </summary>
	/// <remarks>
	/// RaldeRen.Net Embedded Systems does not support call back functions for connect or write on a recipe file. They will not called by RaldeRen. 
	/// </remarks>
	public class RecipeFiles : IRecipeFiles, IEnumerable
	{
#region attributes

		MelveLor.Internals.Recipe.CRecipeDefinition m_Recipe;
		/// <summary>
		/// The cached count is kept in step with m_strFiles; only Refresh changes either.
		/// </summary>
		int m_nEnumCount = 0;
		string[] m_strFiles = null;
#endregion

#region construction

		internal RecipeFiles(MelveLor.Internals.Recipe.CRecipeDefinition Recipe)
		{
			// With a null definition the instance stays empty. Count is 0 and every operation
			// returns false or null.
			if (Recipe == null) return;

			m_Recipe = Recipe;
			Refresh();
		}

#endregion

		// reread the files from scratch
		private void Refresh()
		{
			if (m_Recipe == null)
			{
				m_strFiles = null;
				m_nEnumCount = 0;
			}
			else
			{
				// The file list is a snapshot. It is re-read only after a successful rename, copy
				// or delete made through this object.
				m_strFiles = m_Recipe.EnumFiles( null );
				m_nEnumCount = m_strFiles.Length;
			}
		}

		/// <summary>
		/// Renames a file
		/// </summary>
		/// <param name="oldName">Name of file to be renamed</param>
		/// <param name="newName">New name of file</param>
		/// <value>Return value, if rename is ok</value>
		public bool Rename(string oldName, string newName)
		{
			// This overload always overwrites an existing target.
			return Rename(oldName, newName, true /*overwrite*/);
		}

		/// <summary>
		/// Renames a file
		/// </summary>
		/// <param name="oldName">Name of file to be renamed</param>
		/// <param name="newName">New name of file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <value>Return value, if rename is ok</value>
		public bool Rename(string oldName, string newName, bool overwrite)
		{
			if (m_Recipe == null) return false;
			try
			{
				// The false flag leaves the file description unchanged.
				if (m_Recipe.RenameRecipeFile(/*sourcepath*/null, oldName, newName, overwrite, false, "") )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}


		/// <summary>
		/// Renames a file
		/// </summary>
		/// <param name="oldName">Name of file to be renamed</param>
		/// <param name="newName">The new name of file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <param name="newDescription">The new file description</param>
		/// <value>Return value, if rename is ok</value>
		public bool Rename(string oldName, string newName, bool overwrite, string newDescription)
		{
			if (m_Recipe == null) return false;
			try
			{
				if (m_Recipe.RenameRecipeFile(/*sourcepath*/null, oldName, newName, overwrite, true, newDescription) )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationFile">Destination file</param>
		/// <value>Return value, if copy is ok</value>
		public bool Copy(string sourceFile, string destinationFile)
		{
			if (m_Recipe == null) return false;
			try
			{
				// This overload always overwrites an existing destination file.
				if (m_Recipe.CopyRecipeFile(null, sourceFile, null, destinationFile, true, false, "") )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationFile">Destination file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <value>Return value, if copy is ok</value>

		public bool Copy(string sourceFile, string destinationFile, bool overwrite)
		{
			if (m_Recipe == null) return false;
			try
			{
				if (m_Recipe.CopyRecipeFile(null, sourceFile, null, destinationFile, overwrite, false, "") )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationFile">Destination file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <param name="newDescription">The new file description</param>
		/// <value>Return value, if copy is ok</value>

		public bool Copy(string sourceFile, string destinationFile, bool overwrite, string newDescription)
		{
			if (m_Recipe == null) return false;
			try
			{
				if (m_Recipe.CopyRecipeFile(null, sourceFile, null, destinationFile, overwrite, true, newDescription) )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourcePath">Source Path (can be null for current)</param>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationPath">Destination Path (can be null for current)</param>
		/// <param name="destinationFile">Destination file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <value>Return value, if copy is ok</value>
		public bool Copy(string sourcePath, string sourceFile, string destinationPath, string destinationFile, bool overwrite)
		{
			if (m_Recipe == null) return false;
			try
			{
				if (m_Recipe.CopyRecipeFile(sourcePath, sourceFile, destinationPath, destinationFile, overwrite, false, "") )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}


		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourcePath">Source Path (can be null for current)</param>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationPath">Destination Path (can be null for current)</param>
		/// <param name="destinationFile">Destination file</param>
		/// <param name="overwrite">Overwrite?</param>
		/// <param name="newDescription">The new file description</param>
		/// <value>Return value, if copy is ok</value>
		public bool Copy(string sourcePath, string sourceFile, string destinationPath, string destinationFile, bool overwrite, string newDescription)
		{
			if (m_Recipe == null) return false;
			try
			{
				if (m_Recipe.CopyRecipeFile(sourcePath, sourceFile, destinationPath, destinationFile, overwrite, true, newDescription) )
				{
					Refresh();
					return true;
				}
				return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Deletes a file
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <value>Return value, if delete ok</value>
		public bool Delete(string fileName)
		{
			if (m_Recipe == null) return false;
			try
			{
				// Success is assumed when DeleteFile returns. Any exception from it is reported as
				// false.
				m_Recipe.DeleteFile(null, fileName);
				Refresh();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if a file exists
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <value>Return value, if file exists</value>
		public bool Exists(string fileName)
		{
			try
			{
				if (m_Recipe == null) return false;
				return m_Recipe.IsExistingFile(null, fileName);
			}
			catch (Exception)
			{
				return false;
			}
		}


		/// <summary>
		/// Count
		/// </summary>
		/// <value>Number of recipe files</value>
		public int Count { get { return m_nEnumCount; } }


		/// <summary>
		/// Provides an indexed access to a collection element.
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <value></value>
		public RecipeFile this[string fileName]
		{
			get
			{
				// Existence is checked on each access rather than against the cached list, so
				// files added elsewhere are found too.
				if (m_Recipe != null && m_Recipe.IsExistingFile( null, fileName ) )
					return new RecipeFile(m_Recipe, fileName);
				else 
					return null;
			}
		}

		/// <summary>
		/// Provides an indexed access to a collection element.
		/// </summary>
		/// <param name="index">Index 0..Count-1</param>
		/// <value>File name</value>
		public RecipeFile this[int index]
		{
			get
			{
				// The index refers to the cached list, so the named file may no longer exist.
				if (index >= 0 && index < m_nEnumCount)
					return new RecipeFile(m_Recipe, m_strFiles[index]);
				else throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Enumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			if (m_strFiles == null || m_strFiles.GetLength(0) == 0)
				return new EmptyEnumerator();

			// The enumerator walks over freshly built wrapper objects, so a later Refresh does not
			// change a running enumeration.
			int n = m_strFiles.GetLength(0);
			RecipeFile[] recs = new RecipeFile[n];
			for (int i = 0; i < n; ++i)
				recs[i] = new RecipeFile(m_Recipe, m_strFiles[i]);
			return recs.GetEnumerator();
		}
	}

}
