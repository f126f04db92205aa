/*
 * Delegate for limit events; it receives the sender and LimitEventArgs.
 */
namespace MelveLor.Forms
{
    public delegate void LimitEventHandler(object sender, LimitEventArgs e);
}
