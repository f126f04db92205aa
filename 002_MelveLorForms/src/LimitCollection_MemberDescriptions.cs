/*
 * Holds German description texts for a limit collection, with two change events.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class LimitCollection_MemberDescriptions
    {
        public const string CollectionChanged = "Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde";
        public const string Item = "Zugriff auf ein Element der Auflistung";
        /// <summary>
        /// Narrower than CollectionChanged: raised only for changes that cause a control to be
        /// redrawn.
        /// </summary>
        public const string ViewChanged = "Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde, die ein Neuzeichnen eines Steuerelementes bewirkt";
    }
}
