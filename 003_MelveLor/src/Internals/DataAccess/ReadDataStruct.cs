/*
 * Holds the result of reading one structure: a client handle, a server handle, a quality, a
 * timestamp and the values of its members. It is handed out as an IReadDataStruct, and the Type
 * property always reports CommandType.Struct.
 */
using Next_Generation_Driver;
using System;

namespace MelveLor.Internals.DataAccess
{
    internal class ReadDataStruct : IReadDataStruct
    {
        private int m_clientHandle = 0;
        private int m_serverHandle = 0;
        /// <summary>
        /// Until a read fills them in, the quality is OPCQuality(0) and the timestamp is
        /// DateTime.MinValue.
        /// </summary>
        private OPCQuality m_q = new OPCQuality(0);
        private DateTime m_dt = DateTime.MinValue;
        /// <summary>
        /// Protected, so derived classes can fill it directly. It stays null until a caller or
        /// subclass sets it.
        /// </summary>
        protected IReadMember[] m_MemberValues;

        public int ClientHandle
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

        public int ServerHandle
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

        public OPCQuality Quality
        {
            get
            {
                return m_q;
            }
            set
            {
                m_q = value;
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                return m_dt;
            }
            set
            {
                m_dt = value;
            }
        }

        public IReadMember[] MemberValues
        {
            get
            {
                return m_MemberValues;
            }
            set
            {
                m_MemberValues = value;
            }
        }

        public CommandType Type
        {
            get
            {
                // Fixed for this class, so a consumer can tell a structure result from other
                // command results without a type check.
                return CommandType.Struct;
            }
        }
    }
}
