/*
 * German class description for a command opening the operating system's task manager.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowTaskManager_MemberDescriptions
	{
        public const string ClassDescription = "Öffnet den betriebssystemeigenen Taskmanager";
    }
	#pragma warning restore 1591
}
