/*
 * Delegate for invalid-input notifications; it receives the sender and InvalidInputEventArgs.
 */
namespace MelveLor.Forms.Internals
{
    public delegate void InvalidInputEventHandler(object sender, InvalidInputEventArgs e);
}
