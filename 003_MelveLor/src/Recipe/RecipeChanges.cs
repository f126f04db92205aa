/*
 * Lists the diary entries of a recipe for one file, filtered by user and time window, as
 * RecipeChange objects. Results are cached after the first load. Setting any filter drops the
 * cache. GetEnumerator always reloads, while Count and the indexer load only when nothing is
 * cached.
 */
using System;
using System.Collections;
using MelveLor.Internals.Recipe;



namespace MelveLor.Recipe
{
	/// <summary> 
	/// Container class for changes of recipe  
	/// </summary>
	public class RecipeChanges : System.Collections.IEnumerable, IRecipeChanges
	{

		private string			m_strFile;
		private DateTime		m_dtMin;
		private DateTime		m_dtMax;

		private CRecipeDefinition		m_recipe;

		private string m_strUser = "";

		/// <summary>
		/// Null means nothing is loaded, or the last load found no entries.
		/// </summary>
		private RecipeChange[] m_changes = null;

		internal RecipeChanges( CRecipeDefinition recipe, string strFile )
		{ this.m_recipe = recipe; this.m_strFile = strFile; }

		public DateTime MinTime
		{ get{ return( m_dtMin ); } set{ m_dtMin = value; m_changes = null; } }

		public DateTime MaxTime
		{ get{ return( m_dtMax ); } set{ m_dtMax = value; m_changes = null; } }

		/// <summary>
		/// Changing User drops the cached entries so the next access reloads them.
		/// </summary>
		public string User 
		{ get{ return( m_strUser ); } set{ m_strUser = value; m_changes = null; } }

		public IEnumerator GetEnumerator( )
		{ 
			m_changes = GetChanges( );

			return( m_changes != null ? m_changes.GetEnumerator( ) : new EmptyEnumerator( ) );
		}
		/// <summary>
		/// Only the recipe's diary is cleared; the array cached here is kept until a filter setter
		/// or GetEnumerator replaces it.
		/// </summary>
		public void ClearChanges()
		{
			if (m_recipe != null)
				m_recipe.ClearDiary();
		}

		internal RecipeChange[] GetChanges( )
		{
			try { 
      
				if( m_recipe == null )
					return( null );

				string[] ar1; 
				DateTime[] ar2; 
				string[] ar3;
				object[] ar4;
				object[] ar5;

				// The five out arrays are parallel: entry i is built from element i of each.
				int nEntries = this.m_recipe.GetDiaryEntries( null, this.m_strFile, 
                                       this.m_strUser, this.m_dtMin, this.m_dtMax,
                                       out ar1, out ar2, out ar3, out ar4, out ar5 );
      
				// No entries, a missing recipe and any exception all give null, which Count
				// reports as 0.
				if( nEntries <= 0 )
					return( null );
      
				RecipeChange[] changes = new RecipeChange[ nEntries ];

				for( int i = 0; i < nEntries; i++ )
					changes[ i ] = new RecipeChange( ar1[ i ], ar2[ i ], ar3[ i ], ar4[ i ], ar5[ i ] );
      
				return( changes );
			}
			catch( Exception )
			{ return( null ); }
		}	// GetChanges

		public int Count
		{
			get{ if( m_changes == null ) m_changes = GetChanges( ); return( m_changes == null ? 0 : m_changes.GetLength( 0 ) ); }
		}	// Count

		public RecipeChange this[ int index ]
		{
			get
			{
				int nElements = Count;

				if( nElements == 0 )
					throw new IndexOutOfRangeException( "Keine Änderungen verfügbar!" );

				// A negative index is not checked here and fails on the array access itself.
				if( index >= nElements )
					throw new IndexOutOfRangeException( "Index zu gross" );

				return( m_changes[ index ] );
			}
		}	// [ int ]
	}	// RecipeChanges
}
