/*
 * German text: buffers the current view parameters so a view can be restored.
 */
namespace MelveLor.Forms.Trend
{
    class CaptureResolution_MemberDescriptions
    {
        public const string ClassDescription = "Puffert die aktuellen Ansichtenparameter zur Wiederherstellung einer Ansicht";
    }
}
