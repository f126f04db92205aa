/*
 * German class description for a command that makes the mouse cursor visible again after
 * HideMouseCursor.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowMouseCursor_MemberDescriptions
	{
        public const string ClassDescription = "Zeigt den Mauszeiger wieder an (nachdem er über HideMouseCursor unsichtbar geschaltet wurde)";
    }
	#pragma warning restore 1591
}
