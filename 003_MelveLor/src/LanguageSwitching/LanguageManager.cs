/*
 * Static access to the language held by LSC.SysConti; the internal constructor keeps outside code
 * from creating instances.
 */
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.LanguageSwitching
{
  public class LanguageManager
  {
    internal LanguageManager()
    {
    }

    public static int CurrentLCID
    {
      get
      {
        return LSC.SysConti.Language;
      }
      set
      {
        LSC.SysConti.Language = value;
      }
    }

    public static ProjectLanguage CurrentLanguage
    {
      get
      {
        // The language is read once, so the LCID and its name come from the same value; the setter
        // uses only value.LCID.
        int language = LSC.SysConti.Language;
        return new ProjectLanguage(language, LSC.SysConti.GetLCIDName(language));
      }
      set
      {
        LanguageManager.CurrentLCID = value.LCID;
      }
    }

    public static ProjectLanguages ProjectLanguages
    {
      get
      {
        return new ProjectLanguages();
      }
    }
  }
}
