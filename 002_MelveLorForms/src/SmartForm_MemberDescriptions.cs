/*
 * Each constant is the German text for one SmartForm member, keyed by the member's name. The texts
 * cover colours, the placed components, form events and the SFC file: its default path, how it is
 * loaded, and scaling the form to the screen.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Help texts for SmartForm, the form that loads a structure file made in MelveLor SMART.
    /// </summary>
    internal class SmartForm_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe des Formulars fest";
        public const string ClassDescription = "Klasse, die zum Laden und Anzeigen einer in MelveLor SMART erstellten Formularstrukturdatei verwendet wird";
        public const string Components = "Gibt als Auflistung die auf dem Formular platzierten Komponenten zurück";
        public const string ContentPath = "Gibt den Standardpfad für die SFC-Datei zurück";
        public const string Events = "Verknüpft Formularereignisse mit Funktionen";
        public const string ForeColor = "Legt die Textfarbe des Formulars fest";
        /// <summary>
        /// Names the method 'LoadDefaultSFC' in quotes, tying the LoadDefaultContent text to that
        /// method's name.
        /// </summary>
        public const string LoadDefaultContent = "Legt fest, ob das Laden der SFC-Datei über die Methode 'LoadDefaultSFC' erfolgt";
        public const string ScaleToScreenSize = "Legt fest, ob das Formular auf die aktuelle Bildschirmgröße skaliert werden soll";
        /// <summary>
        /// Among these constants, only Site ends with a line break, and the break is part of the
        /// value.
        /// </summary>
        public const string Site = "Ruft die Site des Formulars ab oder legt diese fest.\n";
    }
}
