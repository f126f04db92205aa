/*
 * Holds German description texts for an image collection: its item accessor and an event raised
 * after its elements change.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ImageCollection_MemberDescriptions
    {
        public const string CollectionChanged = "Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde";
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
