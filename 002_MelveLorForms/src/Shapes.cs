/*
 * Thirteen shape choices: rectangle, rounded rectangle, square, ellipse, circle, and eight
 * triangle variants numbered one to eight.
 */
namespace MelveLor.Forms
{
    public enum Shapes
    {
        Rect,
        RoundedRect,
        Square,
        Ellipse,
        Circle,
        Triangle1,
        Triangle2,
        Triangle3,
        Triangle4,
        Triangle5,
        Triangle6,
        Triangle7,
        Triangle8
    }
}
