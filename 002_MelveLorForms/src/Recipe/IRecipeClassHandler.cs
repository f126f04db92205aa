using System;

namespace MelveLor.Forms.Recipe
{
    /// <summary>
    /// <para>Interface für Zuordnung des eigenschaftstypes RecipeClass</para>
    /// <para>Interface for assigning a property to a Recipeclass</para>
    /// </summary>
    public interface IRecipeClassHandler
    {
        /// <summary>
        /// <para>Gibt die RecipeFileEigenschaften zurück</para>
        /// <para>Returns list of Recipefileproperties</para>
        /// </summary>
        RecipeFileProperties RecipeFile
        {
            // Read-only; a handler exposes the recipe file and class but cannot change them.
            get;
        }

        /// <summary>
        /// <para>Klasse des Rezepts</para>
        /// <para>Class of Recipe</para>
        /// </summary>
        string RecipeClass
        {
            // Class of the recipe the handler is bound to.
            get;
        }

        /// <summary>
        /// <para>Tritt auf, wenn die Datei gelöscht wurde</para>
        /// <para>Occurs when file is deleted</para>
        /// </summary>
        event EventHandler FileDeleted;

        /// <summary>
        /// <para>Tritt auf, wenn Datei gespeichert wurde</para>
        /// <para>Occurs when file is saved</para>
        /// </summary>
        event EventHandler SaveDoneSucceeded;
        
    }
}
