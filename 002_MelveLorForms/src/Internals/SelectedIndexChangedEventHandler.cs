/*
 * Delegate for selected-index changes; it receives the sender and SelectedIndexChangedEventArgs.
 */
namespace MelveLor.Forms.Internals
{
    public delegate void SelectedIndexChangedEventHandler(object sender, SelectedIndexChangedEventArgs e);
}
