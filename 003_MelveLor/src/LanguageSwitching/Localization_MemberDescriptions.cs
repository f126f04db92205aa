namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class Localization_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Signalisiert einen Wechsel der darzustellenden Sprache
        /// </summary>
        internal const string LanguageChange = "Signalisiert einen Wechsel der darzustellenden Sprache";
    }
}
