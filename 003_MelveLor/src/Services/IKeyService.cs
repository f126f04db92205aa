using System.Windows.Forms;

namespace MelveLor.Services
{
	/// <summary>
	/// A key or key combination of the application, see <see cref="KeyService"/>
	/// </summary>
	public interface IKeyService
	{
		/// <summary>
		/// Numeric code of the virtual key and its modifiers
		/// </summary>
		int KeyCode { get; set; }

		/// <summary>
		/// Occurs when the key is pressed
		/// </summary>
		event KeyEventHandler KeyDown;

		/// <summary>
		/// Occurs when the key is released
		/// </summary>
		event KeyEventHandler KeyUp;
	}
}
