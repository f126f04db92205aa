/*
 * Delegate for scroll events; it receives the sender and ScrollEventArgs.
 */
namespace MelveLor.Forms
{
    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
}
