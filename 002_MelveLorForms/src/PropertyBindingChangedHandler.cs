/*
 * Delegate for property binding changes; it receives the sender and
 * PropertyBindingChangedEventArgs.
 */
namespace MelveLor.Forms
{
    public delegate void PropertyBindingChangedHandler(object sender, PropertyBindingChangedEventArgs e);
}
