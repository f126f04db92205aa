/*
 * Holds German description texts for one limit: its range colour, its change event and a process
 * variable that acts as a dynamic limit.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class LimitItem_MemberDescriptions
    {
        public const string Color = "Definiert die Farbe für den Wertebereich";
        public const string ViewChanged = "Wird ausgelöst, wenn sich der Wert einer Eigenschaft der Klasse geändert hat";
        public const string VWItem = "Dynamischer Wert als Eingabegrenze";
    }
}
