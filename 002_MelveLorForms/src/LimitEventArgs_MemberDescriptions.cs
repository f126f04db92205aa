/*
 * Holds German description texts for a limit event: the direction of the crossing, the limit
 * crossed and the value that crossed it.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class LimitEventArgs_MemberDescriptions
    {
        public const string Direction = "Gibt die Richtung an, in der die angegebene Wertebereichsgrenze überschritten wurde";
        public const string Limit = "Gibt den Wert der Grenze an, die über-/unterschritten wurde";
        public const string Value = "Gibt den Wert der Prozessvariable an, der die Über-/Unterschreitung des Grenzwertes verursachte";
    }
}
