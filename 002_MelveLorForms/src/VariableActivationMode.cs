/*
 * Activates a form's variables on load or on show. ActivateOnLoad is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum VariableActivationMode
    {
        ActivateOnLoad,
        ActivateOnShow
    }
}
