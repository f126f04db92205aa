/*
 * Chooses a Complete ruler or a Divs ruler. Complete is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum RulerType
    {
        Complete,
        Divs
    }
}
