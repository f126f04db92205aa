/*
 * Immutable snapshot of one item change as sent by CValueItemConnection: handle, new value, OPC
 * quality and time stamp, all fixed at construction and exposed read-only, together with the
 * delegate type that connection handlers must match.
 */
using System;
using System.Windows.Forms;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess {
    /// <summary>
    /// Item ValueChangeEvent Args
    /// </summary>
    internal class InternalValueChangeEventArgs : System.EventArgs 
    {
        /// <summary>
        /// Equals the ItemHandle of the connection that raised the event, which lets a handler
        /// registered for several items tell them apart.
        /// </summary>
        private long            m_lItemHandle; 
        private Object          m_NewValue;
        private OPCQuality      m_Quality;
        private DateTime        m_dtTimeStamp;

        internal InternalValueChangeEventArgs(long lItemHandle, Object NewValue, OPCQuality Quality, DateTime dtTimeStamp)
        {
            m_lItemHandle = lItemHandle;
            m_NewValue = NewValue;
            m_Quality = Quality;
            m_dtTimeStamp = dtTimeStamp;
        }
        internal long ItemHandle
        {
            get{return m_lItemHandle;}
        }
        internal Object NewValue
        {
            get{return m_NewValue;}
        }
        internal OPCQuality Quality
        {
            get{return m_Quality;}
        }
        internal DateTime TimeStamp
        {
            get{return m_dtTimeStamp;}
        }
    }

    /// <summary>
    /// Handles the value change of an item connection of the value item sink.
    /// </summary>
    internal delegate void InternalValueChangeEventHandler(object sender, InternalValueChangeEventArgs e);
}
