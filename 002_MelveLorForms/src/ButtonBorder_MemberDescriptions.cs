
/*
 * Holds German description texts for a button border's properties and its view-change event as
 * string constants with no logic.
 */
namespace MelveLor.Forms
{
#pragma warning disable 1591

    internal class ButtonBorder_MemberDescriptions {
        public const string CalculatedWidth = "Gibt die gesamte Breite des Rahmens zurück";

        /// <summary>
        /// Color1, Color2, Color3 and Width share one rule in their texts: what each sets depends
        /// on the Style value, so their effect changes with the chosen style.
        /// </summary>
        public const string Color1 = "Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";

        public const string Color2 = "Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";

        public const string Color3 = "Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt";

        public const string Style = "Festlegung des generellen Aussehens der Umrandung";

        public const string ViewChanged = "Wird ausgelöst, wenn sich die Umrandungsdarstellung durch die Änderung einer Eigenschaft geändert hat";

        public const string Width = "Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt";
    }
#pragma warning restore 1591
}
