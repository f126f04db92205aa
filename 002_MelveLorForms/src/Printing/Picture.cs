/*
 * Prints an image inside the element's bounds and then draws the element's border, with the image
 * layout chosen by ImageSizeMode. In AutoSize mode, the element's Width and Height follow the
 * image, both when a new image is assigned and when the mode is switched to AutoSize. Each such
 * change invalidates the element.
 */
using System;
using System.Drawing;


namespace MelveLor.Forms.Printing
{
    [System.ComponentModel.Designer("MelveLor.Forms.Printing.Design.PictureDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
                                     typeof(System.ComponentModel.Design.IDesigner))]
    [System.ComponentModel.Description("Steuerelement, das ein Bild auf einer Druckseite ausgibt")]
    public class Picture : PageElement
    {
        private Image? _image;
        private ImageSizeModes _imageSizeMode;

        public Picture() : base()
        {
        }

        public override void RenderOnPage(Graphics graphics, Rectangle bounds)
        {
            if (Image != null)
            {
                // The image is drawn into bounds using the chosen ImageSizeMode; the border drawn
                // afterwards stays on top of the image.
                MelveLor.Forms.Internals.CtrlPaint.DrawImage(graphics, Image, bounds, ImageSizeMode);
            }

            // Rahmen drucken
            PageElement.DrawBorder(graphics, BorderStyle, bounds, _foreColor);
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Legt die Grafik fest, die im Steuerelement angezeigt werden soll")]
        public Image? Image
        {
            get => _image;
            set
            {
                // It invalidates even when the same image is assigned again. In AutoSize mode it
                // resizes the element to the new image.
                _image = value;
                if (_imageSizeMode == ImageSizeModes.AutoSize)
                    FitToImageSize(value);
                Invalidate();
            }
        }

        [System.ComponentModel.Description("Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen")]
        [System.ComponentModel.Category("Appearance")]
        public ImageSizeModes ImageSizeMode
        {
            get => _imageSizeMode;
            set
            {
                if (value != _imageSizeMode)
                {
                    _imageSizeMode = value;
                    // Switching into AutoSize resizes the element at once to the current image;
                    // switching out of it leaves the size as it is.
                    if (_imageSizeMode == ImageSizeModes.AutoSize)
                        FitToImageSize(Image);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Scales the image's pixel size by the element's ScaleX and ScaleY and truncates the
        /// result. For example, a 200 by 100 image with scales 1.5 and 1 gives 300 by 100. A null
        /// image leaves the size unchanged.
        /// </summary>
        private void FitToImageSize(Image? image)
        {
            if (image != null)
            {
                Width = (int)(image.Size.Width * ScaleX);
                Height = (int)(image.Size.Height * ScaleY);
            }
        }

    }
}
