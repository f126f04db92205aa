using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.LanguageSwitching
{
	/// <summary>
    /// The LocalizedFont class provides a access to the fonts assigned to
    /// certain font classes.
	/// </summary>
	public class LocalizedFont : ILocalizedFont
    {
		/// <summary>
		/// The empty class name is passed on to the manager unchanged.
		/// </summary>
		private string m_strFontClass = "";

		public LocalizedFont ()
		{
		}

        /// <summary>
        /// Get or set the font class of this localized font object.
        /// </summary>
		public string FontClass
        {
			set
            {
				m_strFontClass = value;
			}
			get 
            {
				return m_strFontClass;
			}
		}

        /// <summary>
        /// Returns the settings for the selected font class.
        /// </summary>
		public System.Drawing.Font GetFont ()
		{
			LanguageSwitchingManager lsm = LSC.SysConti;
			return lsm.GetFont (m_strFontClass);
		}

        /// <summary>
        /// Returns the settings for the selected font class.
        /// </summary>
		public static System.Drawing.Font GetFont (string fontClass)
		{
			LanguageSwitchingManager  lsm = LSC.SysConti;
			return lsm.GetFont (fontClass);
		}
	}
}
