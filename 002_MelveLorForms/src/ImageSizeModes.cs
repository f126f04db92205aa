/*
 * Four choices for sizing an image. Normal is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum ImageSizeModes
    {
        Normal,
        StretchImage,
        AutoSize,
        CenterImage
    }
}
