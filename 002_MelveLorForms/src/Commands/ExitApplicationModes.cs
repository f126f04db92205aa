/*
 * Chooses whether exiting ends only the application or Windows as well.
 */
namespace MelveLor.Forms.Commands
{
    public enum ExitApplicationModes
    {
        ExitApplication,
        ExitApplicationAndWindows
    }
}
