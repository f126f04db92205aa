/*
 * Places tabs at the top, bottom, left or right. Top is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum TabPositions
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
