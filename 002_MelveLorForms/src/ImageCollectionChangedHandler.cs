/*
 * Delegate for changes to an image collection; it receives the sender and an integer index.
 */
namespace MelveLor.Forms
{
    public delegate void ImageCollectionChangedHandler(object sender, int index);
}
