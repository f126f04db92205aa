/*
 * Holds the description constant for the Events member of an event agent provider.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class IEventAgentProvider_MemberDescriptions
    {
        public const string Events = "";
    }
}
