/*
 * Carries one read result through the IReadDataSingle interface, with each property backed by a
 * private field that a producer fills and a consumer reads back as stored.
 */
using System;
using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
    /// <summary>
    /// Holds the result of one single read; every field is settable and Type is always Single.
    /// </summary>
    class ReadDataSingle : IReadDataSingle
    {
        /// <summary>
        /// Starts as an OPCQuality built from 0 until a producer assigns the actual quality.
        /// </summary>
        OPCQuality m_q = new OPCQuality(0);
        public OPCQuality Quality
        {
            get { return m_q; }
            set { m_q = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue until TimeStamp is assigned.
        /// </summary>
        DateTime m_dt = DateTime.MinValue;
        public DateTime TimeStamp
        {
            get { return m_dt; }
            set { m_dt = value; }
        }

        /// <summary>
        /// Both handles start null, so a consumer must check them if the producer may leave one
        /// unset.
        /// </summary>
        IItemHandle m_clientHandle = null;
        public IItemHandle ClientHandle
        {
            get
            {
                return m_clientHandle;
            }
            set
            {
                m_clientHandle = value;
            }
        }

        IItemHandle m_serverHandle = null;
        public IItemHandle ServerHandle
        {
            get
            {
                return m_serverHandle;
            }
            set
            {
                m_serverHandle = value;
            }
        }

        /// <summary>
        /// Stays null until assigned; the getter returns the stored reference itself.
        /// </summary>
        object m_value = null;

        public object Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        /// <summary>
        /// Has no backing field and no setter, so no caller can change the command type.
        /// </summary>
        public CommandType Type
        {
            get { return CommandType.Single; }
        }
    }


}
