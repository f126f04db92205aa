using System.Windows.Forms;

namespace MelveLor.Recipe {
	/// <summary>
	/// handler fpr the load recipe event
	/// </summary>
	public delegate void LoadRecipeEventHandler(object sender, LoadRecipeEventArgs e);

	/// <summary>
	/// code signalizing the result of reading a recipe
	/// </summary>
	/// <see cref="LoadRecipe"/>
	public enum LoadRecipeResults {
		/// <summary>
		/// Values are implicit from 0. Inserting a member renumbers every later code, and any
		/// stored numbers would then change meaning.
		/// </summary>
		Succeeded,
		FileNotFound,
		FileCorrupted,
		LoadedWithErrors
	}
}
