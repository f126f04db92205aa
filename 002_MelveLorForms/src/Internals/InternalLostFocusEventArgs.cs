using System;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Event arguments for an internal lost focus notification
    /// </summary>
    internal class InternalLostFocusEventArgs : EventArgs
    {
        /// <summary>
        /// This carries no data; the event itself is the whole signal.
        /// </summary>
        internal InternalLostFocusEventArgs()
        {
        }
    }
}
