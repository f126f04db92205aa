/*
 * Delegate for changes to an alarm column collection; it receives the sender and an integer index.
 */
namespace MelveLor.Forms.Alarm
{
    public delegate void AlarmColumnCollectionChangedHandler(object sender, int index);
}
