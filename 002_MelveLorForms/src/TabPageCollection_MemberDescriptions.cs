/*
 * Holds German texts for a tab-page collection: indexed element access, plus events for content
 * changes and for property changes that need a redraw.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TabPageCollection_MemberDescriptions
    {
        public const string CollectionChanged = "Wird ausgelöst, wenn sich der Inhalt der Auflistung verändert hat";
        public const string Item = "Zugriff auf ein Element der Auflistung";
        public const string ViewChanged = "Wird ausgelöst, wenn sich Eigenschaften geändert haben, die ein Neuzeichnen erfordern";
    }
}
