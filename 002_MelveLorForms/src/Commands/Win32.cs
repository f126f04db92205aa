using System;
using System.Runtime.InteropServices;

namespace MelveLor.Forms.Commands
{
    /// <summary>
    /// GDI entry points used for the screen capture. Every handle returned by CreateDC must be
    /// released with DeleteDC.
    /// </summary>
    internal class Win32
    {
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDst, int xDst, int yDst, int cx, int cy,
                                         IntPtr hdcSrc, int xSrc, int ySrc, uint ulRop);

        /// <summary>
        /// Returns false on failure. Because SetLastError is not set, Win32Exception may report an
        /// unrelated error code.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern Boolean StretchBlt(IntPtr hdcDst, int xDst, int yDst, int cx, int cy,
                                                IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, uint ulRop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(IntPtr lpszDriver,
                                             string lpszDevice,
                                             IntPtr lpszOutput,
                                             IntPtr lpInitData);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hdc);

        /// <summary>
        /// Raster-operation codes passed as the last argument of BitBlt and StretchBlt. They are
        /// cast to uint at the call site.
        /// </summary>
        public enum TernaryRasterOperations
        {
            SRCCOPY = 0x00CC0020, /* dest = source                    */
            SRCPAINT = 0x00EE0086, /* dest = source OR dest            */
            SRCAND = 0x008800C6, /* dest = source AND dest           */
            SRCINVERT = 0x00660046, /* dest = source XOR dest           */
            SRCERASE = 0x00440328, /* dest = source AND (NOT dest )    */
            NOTSRCCOPY = 0x00330008, /* dest = (NOT source)              */
            NOTSRCERASE = 0x001100A6, /* dest = (NOT src) AND (NOT dest)  */
            MERGECOPY = 0x00C000CA, /* dest = (source AND pattern)      */
            MERGEPAINT = 0x00BB0226, /* dest = (NOT source) OR dest      */
            PATCOPY = 0x00F00021, /* dest = pattern                   */
            PATPAINT = 0x00FB0A09, /* dest = DPSnoo                    */
            PATINVERT = 0x005A0049, /* dest = pattern XOR dest          */
            DSTINVERT = 0x00550009, /* dest = (NOT dest)                */
            BLACKNESS = 0x00000042, /* dest = BLACK                     */
            WHITENESS = 0x00FF0062, /* dest = WHITE                     */
        }
    }
}
