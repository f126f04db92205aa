/*
 * Offers a static call that passes a text index and its new text to LSC.SysConti.ChangeText and
 * returns that call's result.
 */
using MelveLor.Internals.LanguageSwitching;
using C = MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Internals.LanguageSwitching
{
    public class LocalizedTextAccess
    {
        public static bool ModifyText(string strTextIndex, string strNew)
        {
            return LSC.SysConti.ChangeText (strTextIndex, strNew);
        }
    }
}
