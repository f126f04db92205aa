using System.Windows.Forms;

namespace MelveLor.Recipe {
	/// <summary>
	/// handler for the save recipe event
	/// </summary>
	public delegate void SaveRecipeEventHandler(object sender, SaveRecipeEventArgs e);

	/// <summary>
	/// code signalizing the result of writing a recipe
	/// </summary>
	/// <see cref="SaveRecipe(string)"/>
	public enum SaveRecipeResults {
		/// <summary>
		/// Succeeded is 0 by position, so a default SaveRecipeResults reads as success. Append new
		/// codes after ExceededMaxFiles.
		/// </summary>
		Succeeded,
		FileNotCreated,
		UnableToOverwrite,
		InternalError,
		ExceededMaxFiles
	}
}
