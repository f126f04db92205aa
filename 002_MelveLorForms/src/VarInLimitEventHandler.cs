/*
 * Delegate for variable-in-limit events; it receives the sender and VarInLimitEventArgs.
 */
namespace MelveLor.Forms
{
    public delegate void VarInLimitEventHandler(object sender, VarInLimitEventArgs e);
}
