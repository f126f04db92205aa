/*
 * Gathers German description texts for the extended check box control: one class text, then its
 * properties and its events. The #region blocks only group the texts for code folding. Every field
 * is a compile-time string constant, and there is no state or logic.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MelveLor.Forms {
#pragma warning disable 1591

    internal class CheckBox_MemberDescriptions {

        public const string ClassDescription = "Steuerelement, das ein Kontrollkästchen mit erweiterten Funktionen darstellt";

        #region Properties

        /// <summary>
        /// The three BackColorCheck texts split the box background by state: '0', 'Grayed' and '1'.
        /// The ForeColor texts do the same for the check mark, and add a colour that marks an input
        /// in progress.
        /// </summary>
        public const string BackColorCheck = "Legt die Hintergrundfarbe im Kontrollkästchen für den '0'-Zustand fest";

        public const string BackColorCheckGrayed = "Legt die Hintergrundfarbe im Kontrollkästchen für den 'Grayed'-Zustand fest";

        public const string BackColorCheckOn = "Legt die Hintergrundfarbe im Kontrollkästchen für den '1'-Zustand fest";

        public const string CheckAlign = "Legt die Position des Kontrollkästchens im Steuerelement fest";

        public const string CheckSize = "Legt die Abmessungen des Kontrollkästchens fest";

        public const string CheckStyle = "Legt die Form des Kontrollhakens fest";

        /// <summary>
        /// The text names two ways of writing: straight to the bound process variable, or through
        /// an editing copy.
        /// </summary>
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder " +
					"ob eine Editierkopie angelegt wird";

        public const string ForeColorCheckGrayed = "Legt die Farbe des Kontrollhäkchens fest, wenn die 'Grayed' Eigenschaft gesetzt ist";

        public const string ForeColorChecking = "Legt die Farbe des Kontrollhäkchens fest, die eine begonnene Eingabe kennzeichnet";

        public const string ForeColorCheckOn = "Legt die Farbe des Kontrollhäkchens für den Zustand '1' fest";

        public const string Grayed = "Ermöglicht die Anzeige eines 'teilweise selektierten Zustandes'";

        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        #endregion

        #region Events

        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  "+
				"Steuerelementes verändert wird";

        /// <summary>
        /// VerifyEditValue's text describes an event for checking an entered value, and
        /// ChangedByEditing's describes changes made through the control's own functions.
        /// </summary>
        public const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";

        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
        #endregion
    }

#pragma warning restore 1591
}
