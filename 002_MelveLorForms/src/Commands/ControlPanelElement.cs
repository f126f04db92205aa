/*
 * Names eighteen control panel sections. All comes first at value zero, followed by single areas
 * such as Display, Network, Printer and Keyboard.
 */
namespace MelveLor.Forms.Commands
{
    public enum ControlPanelElement
    {
        All,
        AccessibilityOptions,
        AddRemove_Programs,
        Display,
        Internet,
        RegionalSettings,
        Joystick,
        Mail,
        Mouse,
        Multimedia,
        Modem,
        Network,
        Server,
        System,
        TimeDate,
        Printer,
        Fonts,
        Keyboard
    }
}
