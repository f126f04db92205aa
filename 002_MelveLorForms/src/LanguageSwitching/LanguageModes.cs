/*
 * Nine ways to name a language. Most members match CultureInfo property names, and
 * ProjectLanguageName does not.
 */
namespace MelveLor.Forms.LanguageSwitching
{
    public enum LanguageModes
    {
        NativeName,
        EnglishName,
        DisplayName,
        ParentNativeName,
        LCID,
        ThreeLetterISOLanguageName,
        ThreeLetterWindowsLanguageName,
        TwoLetterISOLanguageName,
        ProjectLanguageName
    }
}
