using System;

namespace MelveLor.Internals.Recipe
{
	/// <summary>
	/// Options of a recipe definition (attribute Options, bit coded)
	/// </summary>
	[Flags]
	internal enum RecipeOptions : uint
	{
		/// <summary>
		/// loaded values are written to the variables at once
		/// </summary>
		WriteThru = 0x1,
		/// <summary>
		/// changed values are saved to the file at once
		/// </summary>
		SaveThru = 0x2,
		/// <summary>
		/// the values are saved from the controller
		/// </summary>
		SaveSPS = 0x4
	}
}
