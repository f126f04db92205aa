namespace MelveLor.DataAccess
{
    /// <exclude/>
    class OPCQuality_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Statusinformation zum übertragenen Prozesswert
        /// </summary>
        internal const string Data = "Statusinformation zum übertragenen Prozesswert";
        /// <summary>
        /// Zusatzinformation zum übertragenen Prozesswert bezogen auf angegebene Wertebereichseinschränkungen
        /// </summary>
        internal const string Limit = "Zusatzinformation zum übertragenen Prozesswert bezogen auf angegebene Wertebereichseinschränkungen";
    }
}
