/*
 * Delegate for changes to a list view column collection; it receives the sender and an index.
 */
namespace MelveLor.Forms.Internals
{
    public delegate void ListViewColumnCollectionChangedHandler(object sender, int index);
}
