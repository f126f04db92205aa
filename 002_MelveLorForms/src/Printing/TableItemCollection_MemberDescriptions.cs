/*
 * German text for the indexer: access to one element of the collection.
 */
namespace MelveLor.Forms.Printing
{
    class TableItemCollection_MemberDescriptions
    {
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
