/*
 * Holds the description constant for the Item member of an event agent collection.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class EventAgentCollection_MemberDescriptions
    {
        public const string Item = "";
    }
}
