using System.Windows.Forms;

namespace MelveLor.Recipe {
	/// <summary>
	/// event handler for <see cref="SetRecipeEventArgs"/> event
	/// </summary>
	public delegate void SetRecipeEventHandler(object sender, SetRecipeEventArgs e);

	/// <summary>
	/// result signalizing the successful completion or error of reading a recipe from current values
	/// </summary>
	/// <see cref="GetRecipeValues(string)"/>
	public enum SetRecipeResults {
		/// <summary>
		/// Succeeded is implicitly 0, so a default SetRecipeResults reads as success. Add new codes
		/// only after OPCError.
		/// </summary>
		Succeeded,
		OPCError
	}
}
