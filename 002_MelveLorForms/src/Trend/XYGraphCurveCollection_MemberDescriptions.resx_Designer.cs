#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Zugriff auf ein Element der Auflistung.
    /// </summary>
    internal class XYGraphCurveCollection_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Zugriff auf ein Element der Auflistung.
        /// </summary>
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}

#pragma warning restore 1591
