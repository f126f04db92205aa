using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Interface für Steuerelemente, die Variablen enthalten</para>
    /// <para>Interface for controls that include variables</para>
    /// </summary>
    public interface IVariableContainer
    {
        /// <summary>
        /// <para>Verbindet die referrenzierten Variablen</para>
        /// <para>Attache the referrenced variables</para>
        /// </summary>
        void AttachItems();
        /// <summary>
        /// <para>Trennt die referrenzierten Variablen</para>
        /// <para>Detach the referrenced variables</para>
        /// </summary>
        void DetachItems();
    }
}
