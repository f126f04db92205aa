namespace MelveLor.Internals.Recipe
{
	/// <summary>
	/// interface of a recipe class (MelveLor.Recipe.RecipeClass)
	/// </summary>
	internal interface IRecipeClass
	{
	}

	/// <summary>
	/// interface of the collection of recipe classes (MelveLor.Recipe.RecipeClasses)
	/// </summary>
	internal interface IRecipeClasses
	{
	}

	/// <summary>
	/// interface of a recipe file (MelveLor.Recipe.RecipeFile)
	/// </summary>
	internal interface IRecipeFile
	{
	}

	/// <summary>
	/// interface of the collection of recipe files (MelveLor.Recipe.RecipeFiles)
	/// </summary>
	internal interface IRecipeFiles
	{
	}

	/// <summary>
	/// interface of the changes of a recipe (MelveLor.Recipe.RecipeChanges)
	/// </summary>
	internal interface IRecipeChanges
	{
	}

	/// <summary>
	/// interface of the notes of a recipe (MelveLor.Recipe.RecipeNotes)
	/// </summary>
	internal interface IRecipeNotes
	{
	}
}
