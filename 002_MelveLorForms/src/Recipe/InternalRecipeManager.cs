using System.Collections;
using MelveLor.Recipe;

namespace MelveLor.Forms.Recipe
{
	/// <summary>
	/// Interne Klasse. im Gegensatz zu RecipeManager. Diese muß hier von der Formsklasse geladen werden, weil der RecipeManager nicht von ihr
	/// geladen werden kann. Im Gegensatz wird auf Rechner, wo Forms nicht installiert sind, diese Klasse nicht gebraucht, also wird auch nicht
	/// geladen.
	/// </summary>
	internal class InternalRecipeManager
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse InternalRecipeManager
		/// </summary>
		public InternalRecipeManager()
		{
		}

		/// <summary>
		/// Static, so one cache of RecipeClass instances serves the whole process.
		/// </summary>
		static RecipeClassCollection _classes = new RecipeClassCollection();	//hält alle Rezeptklassen

		public static RecipeClassCollection Classes
		{
			get{ return _classes; }	
		}
	}

	/// <summary>
	/// Managt alle die instanziierten Rezeptklassen
	/// </summary>
	internal class RecipeClassCollection : System.Collections.CollectionBase
	{
        public Hashtable _classes = new Hashtable();

		public RecipeClass this[string name]
		{
			get
			{
				// An empty name returns null without touching the cache.
				if( name == "" )
					return null;

                RecipeClass mClass = (RecipeClass)_classes[name];
				if( mClass == null )
				{
					// Only names known to RecipeManager.Classes get a RecipeClass. Unknown names
					// return null and are not cached, so each lookup checks them again.
					if( RecipeManager.Classes[name] != null )
					{
						mClass = new RecipeClass(name);
						_classes.Add( name, mClass );
					}
				}
				return mClass;
			}
		}
	}
}
