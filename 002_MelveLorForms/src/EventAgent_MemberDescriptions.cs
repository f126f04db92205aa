/*
 * Holds the description constants for the Commands and Event members of an event agent.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class EventAgent_MemberDescriptions
    {
        public const string Commands = "";
        public const string Event = "";
    }
}
