/*
 * Holds German description texts for the members of a control border, one string constant per
 * member, with no methods or state.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ControlBorder_MemberDescriptions
    {
        /// <summary>
        /// Describes the total border width, as opposed to Width, whose meaning depends on Style.
        /// </summary>
        public const string CalculatedWidth = "Gibt die gesamte Breite des Rahmens zurück";
        /// <summary>
        /// Color1 through Color3 have no fixed role; their texts state that Style decides which
        /// part of the border each colour paints.
        /// </summary>
        public const string Color1 = "Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";
        public const string Color2 = "Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";
        public const string Color3 = "Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";
        public const string Style = "Festlegung des generellen Aussehens der Umrandung";
        public const string ViewChanged = "Wird ausgelöst, wenn sich die Umrandungsdarstellung durch die Änderung einer Eigenschaft geändert hat";
        public const string Width = "Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt";
    }
}
