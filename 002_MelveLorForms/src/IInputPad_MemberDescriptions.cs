/*
 * Holds the description text for Location, which applies only when 'Manual' is passed as the
 * positioning mode.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class IInputPad_MemberDescriptions
    {
        public const string Location = "Legt die Position des Formulars fest, wenn als Positionierungsmodus 'Manual' übergeben wird";
    }
}
