/*
 * Chooses an on/off/fault symbol or a multi-state symbol. OnOffAndFault is the default.
 */
namespace MelveLor.Forms
{
    public enum SymbolMode
    {
        OnOffAndFault,
        MultiState
    }
}
