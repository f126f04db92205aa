/*
 * Delegate for numeric edit limit notifications; it receives the sender and NumEditLimitEventArgs.
 */
namespace MelveLor.Forms.Internals
{
    public delegate void NumEditLimitEventHandler(object sender, NumEditLimitEventArgs e);
}
