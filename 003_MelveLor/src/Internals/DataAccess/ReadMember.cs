/*
 * Holds the read result for one member of a structure: its value, its quality and its timestamp,
 * together with a client handle and a server handle. Instances are collected in
 * ReadDataStruct.MemberValues.
 */
using System;
using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
    internal class ReadMember : IReadMember
    {
        private int m_clientMemberHandle;
        private int m_serverMemberHandle;
        private OPCQuality m_q = new OPCQuality(0);
        private DateTime m_dt = DateTime.MinValue;
        private object m_value = null;

        /// <summary>
        /// The server member handle is fixed here and has no setter afterwards. The client handle
        /// starts at 0 until it is assigned.
        /// </summary>
        internal ReadMember(int ServerHandle)
        {
            m_serverMemberHandle = ServerHandle;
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

        public int ClientMemberHandle
        {
            get
            {
                return m_clientMemberHandle;
            }
            set
            {
                m_clientMemberHandle = value;
            }
        }

        public int ServerMemberHandle
        {
            get
            {
                return m_serverMemberHandle;
            }
        }
        #region IMemberValue Member

        /// <summary>
        /// Untyped and null until set. Its .NET type is whatever the code filling it supplies.
        /// </summary>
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

        #endregion
    }
}
