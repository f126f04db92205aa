/*
 * Delegate for project form changes. Unlike the other handlers here, it takes only the event
 * arguments and no sender.
 */
namespace MelveLor.Forms
{
    public delegate void ProjectFormChangedEventHandler(ProjectFormChangedEventArgs e);
}
