/*
 * Holds the German Property Browser texts for a radio button bound to the variable core. It
 * describes state colours for 'True' and 'False', the layout of the check field, group membership
 * and editing. Editing is either direct writes to the variable or an edit copy, checked through a
 * verify event. Each text is a const string named after its member.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the RadioButton class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class RadioButton_MemberDescriptions
    {
        /* Used by RadioButton class. */
        public const string ClassDescription = "Steuerelement, das eine Optionsfeld mit Anbindung an den Variablenkern darstellt";
        /// <summary>
        /// Background for the variable state 'False'. BackColorCheckOn is the same setting for
        /// 'True'.
        /// </summary>
        public const string BackColorCheck = "Legt die Hintergrundfarbe des Bedienfeldes für den Variablenzustand 'False' fest";
        public const string BackColorCheckOn = "Legt die Hintergrundfarbe des Bedienfeldes für den Zustand 'True' fest";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        /// <summary>
        /// Event for the separate variable chosen through 'VWItemMonitor', not for the main bound
        /// variable.
        /// </summary>
        public const string ChangeMonitor = "Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet";
        public const string CheckAlign = "Legt die Ausrichtung des Bedienfeldes im Steuerelement fest";
        public const string CheckSize = "Legt die Abmessungen des Optionenfeldes fest";
        public const string CurrentState = "Gibt den aktuellen Status des Optionsfeldes zurück";
        /// <summary>
        /// Marked as an internally used property, unlike EditControl below, which is the setting
        /// meant for users.
        /// </summary>
        public const string Editable = "Intern verwendete Eigenschaft";
        /// <summary>
        /// Chooses between writing straight to the bound process variable and working on an edit
        /// copy. OptionGroup_MemberDescriptions.Editable has the same sentence.
        /// </summary>
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        public const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";
        /// <summary>
        /// Colour that marks an input that has been started but not finished, between the 'False'
        /// and 'True' states.
        /// </summary>
        public const string ForeColorChecking = "Legt die Farbe des Bedienfeldes fest, die eine begonnene Eingabe kennzeichnet";
        public const string ForeColorCheckOn = "Legt die Vordergrundfarbe des Bedienfeldes für den Variablenzustand 'True' fest";
        /// <summary>
        /// Sets which group of controls the button belongs to.
        /// </summary>
        public const string OptionGroup = "Legt die Zugehörigkeit zu einem Feld von Steuerelementen fest";
        public const string ParentForm = "Gibt den Container des Steuerelementes zurück";
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        /// <summary>
        /// Event for checking the input value.
        /// </summary>
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
    }
}
