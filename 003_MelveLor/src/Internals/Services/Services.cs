namespace MelveLor.Internals.Services
{
	/// <summary>
	/// Handler of the key manager's OnKeyPress event: nDown greater than zero for pressed, the
	/// key code with its modifier bits.
	/// </summary>
	internal delegate void OnKeyPressHandler(int nDown, int nCode);

	/// <summary>
	/// Lets a design system take the running project over, see <see cref="DesignerService"/>
	/// </summary>
	public interface IDesignerService
	{
		bool EnterDesignProject(string name, object communicator);

		void ExitDesignProject();

		string ProjectName { get; }

		string ProjectFileName { get; }

		string ProjectPath { get; }

		bool DesignModeActive { get; }
	}
}
