using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Interface für Formulare, die den Aktivierungsmodus/Deaktivierungsmodus für Variablen haben</para>
    /// <para>Interface for Forms with activation mode/deactivation mode for variables</para>
    /// </summary>
    /// <seealso cref="VariableActivationMode"/>
    /// <seealso cref="VariableDeactivationModes"/>
    public interface IVariableActivator
    {
        /// <summary>
        /// <para>Gibt den Aktivierungsmodus, für alle Variablen innerhalb des Formulars an</para>
        /// <para>Returns the activation mode for all variables within for the form</para>
        /// </summary>
        VariableActivationMode VariableActivationMode
        {
            // Read-only, so the form fixes when its variables are activated; controls only query
            // it.
            get;
        }

        /// <summary>
        /// <para>Gibt den Deaktivierungsmodus, für alle Variablen innerhalb des Formulars an</para>
        /// <para>Returns the deactivation mode for all variables within for the form</para>
        /// </summary>
        VariableDeactivationModes VariableDeactivationMode
        {
            // Auto lets the form deactivate variables itself, Never keeps them active after the
            // form closes.
            get;
        }
    }
}
