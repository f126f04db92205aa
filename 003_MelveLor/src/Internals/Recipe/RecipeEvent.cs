namespace MelveLor.Internals.Recipe
{
	/// <summary>
	/// The recipe operation a finished job reports
	/// </summary>
	internal enum RecipeEvent
	{
		/// <summary>
		/// a recipe file was loaded
		/// </summary>
		Load,
		/// <summary>
		/// a recipe file was saved
		/// </summary>
		Save,
		/// <summary>
		/// the recipe was read from the current values
		/// </summary>
		Get,
		/// <summary>
		/// the recipe was written to the current values
		/// </summary>
		Set
	}

	/// <summary>
	/// handler for the end of a get or set job
	/// </summary>
	internal delegate void InternalRecipeGetSetDoneEventHandler(object sender, InternalRecipeGetSetDoneEventArgs e);

	/// <summary>
	/// handler for the end of a load or save job
	/// </summary>
	internal delegate void InternalRecipeLoadSaveDoneEventHandler(object sender, InternalRecipeLoadSaveDoneEventArgs e);
}
