/*
 * Scale division kinds, named by the digit series 1_2_5, 1_2, 1_5 and 1 only.
 */
namespace MelveLor.Forms
{
    public enum ScaleDivisionType
    {
        Div1_2_5,
        Div1_2,
        Div1_5,
        Div1only
    }
}
