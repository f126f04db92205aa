/*
 * Delegate for slider scrolling; it receives the sender and SliderScrollEventArgs.
 */
namespace MelveLor.Forms
{
    public delegate void SliderScrollEventHandler(object sender, SliderScrollEventArgs e);
}
