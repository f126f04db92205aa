using System.Windows.Forms;

namespace MelveLor.Recipe {
	/// <summary>
	/// handler for the <see cref="GetRecipeEventArgs"/> event
	/// </summary>
	public delegate void GetRecipeEventHandler(object sender, GetRecipeEventArgs e);

	/// <summary>
	/// result signalizing the successful completion or error of reading a recipe from current values
	/// </summary>
	/// <see cref="SetRecipeValues(string)"/>
	public enum GetRecipeResults {
		/// <summary>
		/// Succeeded is implicitly 0, so a default GetRecipeResults value reads as success. Add new
		/// codes only after OPCError.
		/// </summary>
		Succeeded,
		OPCError
	}
}
