/*
 * Holds German description texts for a colour collection's change event and its element access
 * member.
 */
namespace MelveLor.Forms
{
#pragma warning disable 1591

    internal class ColorCollection_MemberDescriptions
    {
        public const string CollectionChanged = "Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde";

        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
#pragma warning restore 1591
}
