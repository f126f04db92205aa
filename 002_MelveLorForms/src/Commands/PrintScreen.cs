/*
 * Prints a capture of the whole desktop on the default printer, plus a designer converter that
 * serializes the command through its four-argument constructor. Execute first grabs every screen
 * into one bitmap in GetDesktopWindowCaptureAsBitmap. It then starts a PrintDocument whose
 * PrintPage handler draws the optional caption and the scaled image. The captured bitmap is kept
 * in a field because the handler reads it during printing. Failures before or during Print are
 * logged and raise PrintingFailed, while PrintingSucceeded is raised from inside the page handler
 * after the image is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
    internal class PrintScreenCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType
        )
        {
            if (destinationType == typeof (InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType
        )
        {
            if (
                (destinationType == typeof (InstanceDescriptor))
                && (value is PrintScreen)
            )
            {
                var p = (PrintScreen) value;
                ConstructorInfo constr;

                // Parameter order here is caption visibility, caption text, timestamp flag, depth.
                // It must stay the same as the constructor and the value array below.
                constr = value.GetType().GetConstructor(new Type[]
                                                            {
                                                                typeof (bool),
                                                                typeof (string),
                                                                typeof (bool),
                                                                typeof (int)
                                                            });
                if (constr != null)
                {
                    return new InstanceDescriptor(
                        constr,
                        new object[] {p.CaptionVisible, p.CaptionText, p.CaptionTimeStamp, p.Depth}
                    );
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [
        TypeConverterAttribute(typeof (PrintScreenCommandConverter)),
        Description("Löst den Ausdruck des aktuellen Bildschirminhaltes auf dem Standarddrucker aus")
    ]
    public class PrintScreen : MelveLor.Commands.Command
    {
        private EventHandler _onPrintingSucceeded;
        private EventHandler _onPrintingFailed;
        private bool _captionVisible;
        private string _captionText = "";
        private bool _captionTimeStamp;
        /// <summary>
        /// Holds the capture between Execute and doc_PrintPage. Each run clears it first, so a
        /// failed capture cannot print an earlier image.
        /// </summary>
        private Bitmap _screenImg;
        private string _systemInfo = "";


        [Description("")]
        public event EventHandler PrintingSucceeded
        {
            // Synchronized accessors lock on this instance, so handlers added or removed from
            // several threads do not overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onPrintingSucceeded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onPrintingSucceeded -= value; }
        }

        [Description("")]
        public event EventHandler PrintingFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onPrintingFailed += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onPrintingFailed -= value; }
        }

        public PrintScreen()
        {
        }

        public PrintScreen(int depth)
        {
            _depth = depth;
        }

        public PrintScreen(bool captionVisible, string captionText, bool captionTimeStamp, int depth)
        {
            _depth = depth;
            _captionVisible = captionVisible;
            _captionText = captionText;
            _captionTimeStamp = captionTimeStamp;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        [DefaultValue(false), Description("")]
        public bool CaptionVisible
        {
            get { return _captionVisible; }
            set { _captionVisible = value; }
        }


        [DefaultValue(""), Description("")]
        public string CaptionText
        {
            get { return _captionText; }
            set { _captionText = value; }
        }

        [DefaultValue(false), Description("")]
        public bool CaptionTimeStamp
        {
            get { return _captionTimeStamp; }
            set { _captionTimeStamp = value; }
        }

        public override void Execute()
        {
            _systemInfo = "PrintScreen: ";
            _screenImg = null;
            try
            {
                _screenImg = GetDesktopWindowCaptureAsBitmap();
                var doc = new PrintDocument();
                doc.PrintPage += doc_PrintPage;
                // Print does not take a printer name, so the document goes to the default printer.
                // Any exception it throws ends up in the catch below.
                doc.Print();
            }
            catch
            {
                Tools.EventLog.Log(
                    EventSource.Warning,
                    EventCategory.NoEvent,
                    _systemInfo + "Error"
                );
                // Only failures that surface in Execute raise this event; a missing image inside
                // the page handler raises neither event.
                OnPrintingFailed();
            }
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (_screenImg != null)
            {
                // Shrinking by 25 on every side takes 50 off both width and height, and a further
                // 5 comes off the height. A 850 by 1100 page therefore leaves 800 by 1045.
                Rectangle paddedBounds = e.PageBounds;
                paddedBounds.Inflate(-25, -25);
                paddedBounds.Height = paddedBounds.Height - 5;

                if (_captionVisible)
                {
                    string captionWithTimestamp = _captionText;

                    if (_captionTimeStamp)
                    {
                        // DateTime.Now is formatted with the current culture and appended after "
                        // - ".
                        captionWithTimestamp += string.Format(" - {0}", DateTime.Now);
                    }
                    e.Graphics.DrawString(captionWithTimestamp, SystemFonts.DefaultFont, Brushes.Black, paddedBounds.Left,
                                          paddedBounds.Top);

                    // Moves the image area down below the caption and shrinks it by the same 25
                    // units, so the picture never covers the text.
                    paddedBounds.Y += 25;
                    paddedBounds.Height = paddedBounds.Height - 25;
                }

                var sourceRect = new Rectangle(0, 0, _screenImg.Width, _screenImg.Height);
                var targetRect = new Rectangle(paddedBounds.Location, _screenImg.Size);
                // Fits the height first, then the width, and keeps the aspect ratio each time. For
                // example, a 1600 by 900 capture in an 800 by 1020 area passes the height test,
                // then width 1600 exceeds 800, so both sides are halved to 800 by 450.
                if ((targetRect.Height > paddedBounds.Height) && (targetRect.Height > 0))
                {
                    double ratio = (double) paddedBounds.Height/targetRect.Height;
                    targetRect.Height = (int) (targetRect.Height*ratio);
                    targetRect.Width = (int) (targetRect.Width*ratio);
                }

                if ((targetRect.Width > paddedBounds.Width) && (sourceRect.Width > 0))
                {
                    double ratio = ((double) paddedBounds.Width)/targetRect.Width;
                    targetRect.Height = (int) (targetRect.Height*ratio);
                    targetRect.Width = (int) (targetRect.Width*ratio);
                }


                // The source rectangle is given in pixels and the target in the page's own units,
                // so the image is scaled to the size worked out above.
                e.Graphics.DrawImage(_screenImg, targetRect, sourceRect, GraphicsUnit.Pixel);
                OnPrintingSucceeded();
            }
        }

        private void OnPrintingSucceeded()
        {
            if (_onPrintingSucceeded != null)
            {
                _onPrintingSucceeded(this, EventArgs.Empty);
            }
        }

        private void OnPrintingFailed()
        {
            if (_onPrintingFailed != null)
            {
                _onPrintingFailed(this, EventArgs.Empty);
            }
        }

        public override object Clone()
        {
            return new PrintScreen(_captionVisible, _captionText, _captionTimeStamp, _depth);
        }

        public Bitmap GetDesktopWindowCaptureAsBitmap()
        {
            // get the size of the entire virtual desktop (encompassing all monitors)
            Rectangle desktopSize = Rectangle.Empty;
            // Starts from Rectangle.Empty, so the union always includes the point (0,0). Screens
            // at negative positions widen the box to the left or upward. For example, 1920 by 1080
            // at (0,0) together with 1280 by 1024 at (-1280,0) gives a box from -1280 that is 3200
            // wide and 1080 high.
            Screen[] screen = Screen.AllScreens;
            foreach (Screen s in screen)
            {
                desktopSize = Rectangle.Union(desktopSize, s.Bounds);
            }

            // create a managed .NET bitmap for the desktop window
            var result = new Bitmap(desktopSize.Width, desktopSize.Height);

            // create a managed .NET graphics object for the desktop window
            Graphics gfx = Graphics.FromImage(result);
            // The background is painted with the desktop brush first, so any part of the box that
            // no screen covers is not left transparent.
            gfx.CompositingQuality = CompositingQuality.HighSpeed;
            // render a full screenshot of the virtual desktop into the the offscreen destination context
            gfx.FillRectangle(SystemBrushes.Desktop, 0, 0, (desktopSize.Width - desktopSize.X), (desktopSize.Height - desktopSize.Y));
            // While the HDC is held, the Graphics object is locked. ReleaseHdc has to run before
            // gfx is disposed.
            IntPtr destDest = gfx.GetHdc();

            foreach (Screen s in screen)
            {
                IntPtr srcDC = Win32.CreateDC(IntPtr.Zero, s.DeviceName, IntPtr.Zero, IntPtr.Zero);
                // Subtracting the box origin turns screen coordinates into bitmap coordinates. In
                // the example above, the left screen lands at x 0 and the primary screen at x
                // 1280.
                int destX = s.Bounds.X - desktopSize.X;
                int destY = s.Bounds.Y - desktopSize.Y;
                // Source and target sizes are the same, so StretchBlt copies pixels one to one
                // with SRCCOPY.
                bool success = Win32.StretchBlt(
                  destDest,
                  destX,
                  destY,
                  s.Bounds.Width,
                  s.Bounds.Height,
                  srcDC,
                  0,
                  0,
                  s.Bounds.Width,
                  s.Bounds.Height,
                  (uint) Win32.TernaryRasterOperations.SRCCOPY);

                // A failed copy is only traced, and the loop moves on. That screen's area keeps
                // the background fill.
                if (!success)
                {
                    var win32Exeption = new Win32Exception();
                    System.Diagnostics.Trace.WriteLine(win32Exeption);
                }

                // Each device context created for a screen is deleted inside the loop, before the
                // next one is opened.
                Win32.DeleteDC(srcDC);
            }

            gfx.ReleaseHdc(destDest);
            gfx.Dispose();

            // The caller receives the bitmap and is responsible for it.
            return result;
        }
    }
}
