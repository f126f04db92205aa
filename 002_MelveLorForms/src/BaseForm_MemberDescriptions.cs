
/*
 * Keeps German description texts for a base form's variable activation and deactivation modes as
 * string constants.
 */
namespace MelveLor.Forms
{
#pragma warning disable 1591

    internal class BaseForm_MemberDescriptions
    {
        public const string VariableActivationMode = "Legt fest, ob die Anmeldung der Variablen auf dem Formular beim Laden oder beim Anzeigen erfolgen soll";
        public const string VariableDeactivationMode = "Legt fest, wann und wie die auf dem Formular verwendeten Prozessvariablen beim Variablenkern angemeldet werden";
    }
#pragma warning restore 1591
}
