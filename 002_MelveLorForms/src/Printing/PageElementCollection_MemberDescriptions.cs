/*
 * German text for the indexer: returns the collection element addressed by index.
 */
namespace MelveLor.Forms.Printing
{
    class PageElementCollection_MemberDescriptions
    {
        public const string Item = "Gibt das über den Index angesprochene Element der Auflistung zurück";
    }
}
