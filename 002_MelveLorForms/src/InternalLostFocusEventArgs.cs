using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Klasse mit Daten für den Aufruf der synchronen Methode InternalLostFocus
    /// </summary>
    internal class InternalLostFocusEventArgs : EventArgs
    {
        #region constructor
        /// <summary>
        /// Carries no data; the type alone identifies the call.
        /// </summary>
        internal InternalLostFocusEventArgs()
            : base()
        {
        }
        #endregion
    }
}
