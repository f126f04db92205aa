/*
 * Converts between pixels at a given dpi and printer units of one hundredth of an inch.
 */
namespace MelveLor.Forms.Printing.Internals
{
    class PrinterUnitHelper
    {
        public PrinterUnitHelper()
        {

        }

        /// <summary>
        /// 1 Pixel = 1 Inch / PixelPerInch
        /// 1 Inch = 2,54 cm = 1.000 mil
        /// </summary>
        public static int PixelToPrinterUnit(int pixel, float dpi)
        {
            // For example, 150 px at 300 dpi gives 50; the result is truncated.
            return (int)(pixel / dpi * 100);
        }

        public static int PrinterUnitToPixel(int val, float dpi)
        {
            return (int)(val * dpi / 100);
        }
    }
}
