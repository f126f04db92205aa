/*
 * Holds German texts for the two slider values carried by a scroll event: the current value and
 * the one before it.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class SliderScrollEventArgs_MemberDescriptions
    {
        public const string newValue = "Gibt den aktuellen Schiebereglerwert zurück";
        public const string previousValue = "Gibt den vorhergehenden Schiebereglerwert zurück";
    }
}
