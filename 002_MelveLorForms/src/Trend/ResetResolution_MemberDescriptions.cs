/*
 * German text: resets the view parameters to the buffered values.
 */
namespace MelveLor.Forms.Trend
{
    class ResetResolution_MemberDescriptions
    {
        public const string ClassDescription = "Setzt die Ansichtenparameter auf die gepufferten Werte zurück";
    }
}
