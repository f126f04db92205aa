/*
 * Holds the German Property Browser texts for a component that shows a waiting indicator while
 * forms are being switched. It covers switching the display on, when it appears, a replacement
 * form and its position on screen. The texts are const strings named after their members.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Sandglass class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Sandglass_MemberDescriptions
    {
        /* Used by Sandglass class. */
        public const string ClassDescription = "Komponente zur Darstellung des Ladevorganges beim Formularwechsel";
        public const string Enabled = "Legt fest, ob die Anzeige beim Formularwechsel aktiv ist";
        /// <summary>
        /// Names a form to show instead of the built-in indicator.
        /// </summary>
        public const string FormName = "Gibt den Namen eines Formulars an, das statt der vorgegebenen Anzeige dargestellt wird";
        public const string IsAvailable = "";
        public const string IsVisible = "Gibt zurück, ob die Anzeige aktuell sichtbar ist";
        /// <summary>
        /// Used only when SandglassPosition is set to 'Manual'. Otherwise the position text says
        /// the display is centred on the screen.
        /// </summary>
        public const string SandglassLocation = "Gibt die Position der Anzeige an, wenn SandglassPosition auf 'Manual' eingestellt ist";
        public const string SandglassPosition = "Gibt an, ob die Anzeige in der Mitte des Bildschirmes oder an den angegebenen Bildschirmkoordinaten angezeigt werden soll";
        public const string ShowBehavior = "Legt fest, wann die Warteanzeige erscheinen soll";
        public const string UseSandglass = "Unterstützt die MelveLor Infrastruktur";
    }
}
