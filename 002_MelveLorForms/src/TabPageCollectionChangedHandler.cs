/*
 * Delegate for changes to a tab page collection; it receives the sender and an integer index.
 */
namespace MelveLor.Forms
{
    public delegate void TabPageCollectionChangedHandler(object sender, int index);
}
