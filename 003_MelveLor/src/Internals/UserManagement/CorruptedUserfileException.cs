using System;

namespace MelveLor.Internals.UserManagement
{
    /// <summary>
    /// Ist eine Exception die auftritt, wenn die Userdatei beschaedigt ist
    /// </summary>
    class CorruptedUserfileException : Exception
    {
        /// <summary>
        /// Carries only a message and no inner exception, so the cause of the damage has to be
        /// described in the text.
        /// </summary>
        internal CorruptedUserfileException(string strMessage)
            :
            base(strMessage)
        {

        }
    }
}
