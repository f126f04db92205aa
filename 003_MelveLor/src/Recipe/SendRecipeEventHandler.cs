using System.Windows.Forms;

namespace MelveLor.Recipe {
	/// <summary>
	/// event handler for <see cref="SendRecipeEventArgs"/> event
	/// </summary>
	public delegate void SendRecipeEventHandler(object sender, SendRecipeEventArgs e);

	/// <summary>
	/// code signalizing the result of sending a recipe
	/// </summary>
	public enum SendRecipeResults {
		/// <summary>
		/// Values are implicit from 0. Inserting a member shifts every later code, so any persisted
		/// numbers would change meaning.
		/// </summary>
		Succeeded,
		FileNotFound,
		FileCorrupted,
		SentWithErrors
	}
}
