/*
 * Chooses when the slider writes its value: on mouse Move or on LButtonUp. Move is the default.
 */
namespace MelveLor.Forms
{
    public enum SliderMouseWriteMode
    {
        Move,
        LButtonUp
    }
}
