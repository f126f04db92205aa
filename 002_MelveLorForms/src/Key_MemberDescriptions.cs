/*
 * Holds German description texts for a key (button) control. Its pressed state and its 'On' state
 * have separate colours and images, and the 'On' state is driven by a separate monitor variable.
 * There is one string constant per member plus ClassDescription.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class Key_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das eine Schaltfläche darstellt";
        public const string BackColorDown = "Legt die Hintergrundfarbe des Steuerelementes im gedrückten Zustand fest";
        /// <summary>
        /// The 'On' colours and image apply when the monitor variable named by VWItemMonitor is in
        /// state 1, which is separate from the pressed state described by the Down members.
        /// </summary>
        public const string BackColorOn = "Hintergrundfarbe für den Zustand '1' der Monitorvariable";
        public const string Border = "Umrandung des Steuerelementes";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        /// <summary>
        /// Reports changes of the monitor variable, not of the variable the key writes.
        /// </summary>
        public const string ChangeMonitor = "Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet";
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        public const string ForeColorDown = "Legt die Schriftfarbe des Steuerelementes im gedrückten Zustand fest";
        public const string ForeColorOn = "Vordergrundfarbe für den Zustand '1' der Monitorvariable";
        public const string ImageDown = "Legt die Grafik fest, die angezeigt wird, wenn die Schaltfläche gedrückt wird";
        public const string ImageOn = "Grafik für den Zustand '1' der Monitorvariable";
        /// <summary>
        /// Gives access to an object drawn as a check LED in the upper left corner of the control.
        /// </summary>
        public const string MonitorLED = "Zugriff auf ein Objekt, das als Kontroll-LED in der oberen linken Ecke des Steuerelementes dargestellt wird";
        /// <summary>
        /// Describes how operating the key affects the bound process variable. EditControl decides
        /// whether the write goes directly or through an edit copy.
        /// </summary>
        public const string SetMode = "Legt fest, wie die angebundene Prozessvariable bei Bedienung beeinflusst wird";
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
        public const string VWItemMonitor = "Prozessvariable für die Monitorfunktion";
    }
}
