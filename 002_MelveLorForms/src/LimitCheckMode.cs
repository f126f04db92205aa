/*
 * Chooses no limit checking, checking during input, or checking on Enter. None is the default.
 */
namespace MelveLor.Forms
{
    public enum LimitCheckMode
    {
        None,
        OnInput,
        OnEnter
    }
}
