/*
 * Holds German description texts for the Count and Item members of an enumerable collection.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class EnumerableForms_MemberDescriptions
    {
        public const string Count = "Anzahl der Elemente in der Auflistung";
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
