using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals {
public class CtrlPaint
{
    /// <summary>
    /// Bit masks tested against the integer value of ContentAlign by the translation methods. The
    /// horizontal pair and the vertical pair must agree with the ContentAlign values.
    /// </summary>
    private static int anyBottom = 1792;           
    private static int anyCenter = 546;            
    private static int anyMiddle = 112;            
    private static int anyRight = 1092;      
    private static ImageAttributes imgAttrDisabled = null;
    private static ImageAttributes imgAttrDefault = null;

    /// <summary>
    /// Creates a new color that is a lighter version of this Color structure.
    /// </summary>
    static public Color Light(Color color)
    {
      return ControlPaint.Light(color);
    }

    /// <summary>
    /// Builds the shared image attributes once. Every call uses the same instances, so they must
    /// never be altered or disposed by a caller.
    /// </summary>
    static CtrlPaint()
    {
      imgAttrDisabled = new ImageAttributes();
      // Carries no adjustments and is used where an image should be drawn unchanged.
      imgAttrDefault = new ImageAttributes();

      // take red, green and blue values from 30 / 59 / 5 percent
      // of the original value and take all the values from 0 / 50 / 0
      // percent of the original value for alpha.
      float[][] disabledMatrix = { 
                    new float[] {.3f, .3f, .3f, 0, 0},
                    new float[] {.59f, .59f, .59f, 0, 0},
                    new float[] {.05f, .05f, .05f, 0, 0},
                    new float[] {0f, 0f, 0f, 0.5f, 0},
                    new float[] {0, 0, 0, 0, 0}
                };

      // The matrix maps each color channel to the same weighted sum and halves alpha. For example,
      // a pixel with components 200, 100, 50 and alpha 255 becomes gray 0.3*200 + 0.59*100 +
      // 0.05*50 = 121.5 with alpha 127.5. The weights sum to 0.94, so pure white ends up slightly
      // gray.
      ColorMatrix matrix = new ColorMatrix(disabledMatrix);
      imgAttrDisabled.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
    }

    /// <summary>
    /// Gets a default font for controls.
    /// </summary>
    static public Font DefaultFont
    {
      get 
      {
        // Every read creates a new Font, and the caller owns it and must dispose it.
        return new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
      }
    }

    /// <summary>
    /// Paints a button background in up position.
    /// </summary>
    static public void DrawButtonUp(Graphics g, Rectangle rcBounds, Color colorBack)
    {
      DrawButtonUpBorder(g, ref rcBounds, true);
      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds);
      br.Dispose();
    }

    /// <summary>
    /// Paints a button background in up position with focus border.
    /// </summary>
    static public void DrawSelButtonUp(Graphics g, Rectangle rcBounds, Color colorBack)
    {
      // First step: draw focus border
      g.DrawRectangle(Pens.Black, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);        
      // The black focus frame takes 1 pixel, so the raised border and the fill start inside it.
      rcBounds.Inflate(-1, -1);

      DrawButtonUpBorder(g, ref rcBounds, true);
      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds);
      br.Dispose();
    }

    /// <summary>
    /// Paints a button background in down position.
    /// </summary>
    static public void DrawButtonDown(Graphics g, Rectangle rcBounds, Color colorBack)
    {
      DrawButtonDownBorder(g, ref rcBounds, true);
      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds);	  
      br.Dispose();
    }

    /// <summary>
    /// Paints a lowered switch in down position.
    /// </summary>
    static public void DrawSwitchDown(Graphics g, Rectangle rcBounds, Color colorBack)
    {
      DrawLoweredBorder(g, ref rcBounds, true);
      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds);	  
      br.Dispose();
    }

    /// <summary>
    /// Paints a button.
    /// </summary>
    static public void DrawButton(Graphics g, Rectangle rcBounds, Color colorBack, bool bDown, bool bSelected)
    {
      // The pressed state takes priority over selection, so a pressed button never shows the focus
      // frame.
      if (bDown)
      {
        DrawButtonDown(g, rcBounds, colorBack);
        return;
      }
      if (bSelected)
      {
        DrawSelButtonUp(g, rcBounds, colorBack);
        return;
      }
      DrawButtonUp(g, rcBounds, colorBack);
    }

    /// <summary>
    /// Paints a flat button.
    /// </summary>
    static public void DrawFlatButton(Graphics g, Rectangle rcBounds, Color colorBack, Color colorFore, bool bDown, bool bSelected)
    {
      // First step: draw border
      Pen pn = new Pen(colorFore);
      g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
      if (bSelected)
      {
        rcBounds.Inflate(-1, -1);
        g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
      }
      pn.Dispose();
    
      // Second step: draw background
      rcBounds.Inflate(-1, -1);
      if (bDown)
      {
        // The pressed state is shown only by a lighter fill.
        colorBack = Light(colorBack);
      }

      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds);	  
      br.Dispose();
    }

    /// <summary>
    /// Paints a lowered switch.
    /// </summary>
    static public void DrawSwitch(Graphics g, Rectangle rcBounds, Color colorBack, bool bDown, bool bSelected)
    {
      // Same priority as DrawButton, but the pressed switch is drawn with a lowered border instead
      // of the button-down frame.
      if (bDown)
      {
        DrawSwitchDown(g, rcBounds, colorBack);
        return;
      }
      if (bSelected)
      {
        DrawSelButtonUp(g, rcBounds, colorBack);
        return;
      }
      DrawButtonUp(g, rcBounds, colorBack);
    }

    /// <summary>
    /// Paints a lowered border.
    /// </summary>
    static public void DrawLoweredBorder(Graphics g, ref Rectangle rcBounds, bool bInflate)
    {
      // A lowered look comes from dark lines on the top and left edges and light lines on the
      // bottom and right, repeated on a 1-pixel inset ring. Together the two rings take 2 pixels
      // on each side.
      Rectangle rc = rcBounds;
      Point[] pt = new Point[3];
      int i = 0;

      pt[0].X = rc.Left;
      pt[0].Y = rc.Bottom - 2;
      pt[1].X = rc.Left;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 2;
      pt[2].Y = rc.Top;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlDark, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);
      pt[0].X = rc.Right - 1;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Bottom - 1;
      pt[2].X = rc.Left;
      pt[2].Y = rc.Bottom - 1;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlLightLight, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);

      rc.Inflate(-1, -1);
      pt[0].X = rc.Left;
      pt[0].Y = rc.Bottom - 2;
      pt[1].X = rc.Left;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 2;
      pt[2].Y = rc.Top;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlDarkDark, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);
      pt[0].X = rc.Right - 1;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Bottom - 1;
      pt[2].X = rc.Left;
      pt[2].Y = rc.Bottom - 1;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlLight, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);

      // With bInflate the caller's rectangle shrinks by the 2-pixel border, so a following fill
      // does not paint over it.
      if (bInflate)
        rcBounds.Inflate(-2, -2);
    }

    /// <summary>
    /// Paints a button border in up position.
    /// </summary>
    static public void DrawButtonUpBorder(Graphics g, ref Rectangle rcBounds, bool bInflate)
    {
      // The raised look reverses the lowered one: light on the top and left, dark on the bottom
      // and right, outer ring stronger than the inner ring.
      Rectangle rc = rcBounds;
      Point[] pt = new Point[3];
      int i = 0;

      pt[0].X = rc.Left;
      pt[0].Y = rc.Bottom - 2;
      pt[1].X = rc.Left;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 2;
      pt[2].Y = rc.Top;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlLightLight, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);
      pt[0].X = rc.Right - 1;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Bottom - 1;
      pt[2].X = rc.Left;
      pt[2].Y = rc.Bottom - 1;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlDarkDark, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);

      rc.Inflate(-1, -1);
      pt[0].X = rc.Left;
      pt[0].Y = rc.Bottom - 2;
      pt[1].X = rc.Left;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 2;
      pt[2].Y = rc.Top;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlLight, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);
      pt[0].X = rc.Right - 1;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Bottom - 1;
      pt[2].X = rc.Left;
      pt[2].Y = rc.Bottom - 1;
      for (i = 0; i < 2; i++)
        g.DrawLine(SystemPens.ControlDark, pt[i].X, pt[i].Y, pt[i+1].X, pt[i+1].Y);

      if (bInflate)
        rcBounds.Inflate(-2, -2);
    }

    /// <summary>
    /// Paints a button border in down position.
    /// </summary>
    static public void DrawButtonDownBorder(Graphics g, ref Rectangle rcBounds, bool bInflate)
    {
      // The pressed look is a black outer frame plus a dark inner frame, each 1 pixel wide.
      Rectangle rc = rcBounds;
      Point[] pt = new Point[4];

      pt[0].X = rc.Left;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 1;
      pt[2].Y = rc.Bottom - 1;
      pt[3].X = rc.Left;
      pt[3].Y = rc.Bottom - 1;
      g.DrawPolygon(Pens.Black, pt);

      rc.Inflate(-1, -1);
      pt[0].X = rc.Left;
      pt[0].Y = rc.Top;
      pt[1].X = rc.Right - 1;
      pt[1].Y = rc.Top;
      pt[2].X = rc.Right - 1;
      pt[2].Y = rc.Bottom - 1;
      pt[3].X = rc.Left;
      pt[3].Y = rc.Bottom - 1;
      g.DrawPolygon(SystemPens.ControlDark, pt);

      if (bInflate)
        rcBounds.Inflate(-2, -2);
    }

    /// <summary>
    /// Draws a focus rectangle.
    /// </summary>
    static public void DrawFocusRectangle(Graphics g, Rectangle rcBounds)
    {
      // A 2x2 checkered texture makes the 1-pixel pen draw alternating black and transparent
      // pixels, which gives a dotted frame.
      Bitmap img = new Bitmap(2, 2);
      Color colorLight = Color.Transparent;
      Color colorDark = Color.Black;
      img.SetPixel(1, 0, colorDark);
      img.SetPixel(0, 1, colorDark);
      img.SetPixel(0, 0, colorLight);
      img.SetPixel(1, 1, colorLight);
      TextureBrush tbr = new TextureBrush(img);
      Pen pn = new Pen(tbr, 1.0f);
      tbr.Dispose();
      img.Dispose();
      // Width and height are reduced by 1 because DrawRectangle covers Width+1 by Height+1 pixels.
      // The frame then stays inside rcBounds.
      g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
      pn.Dispose();
    }

    /// <summary>
    /// Paints a hook symbol for Excel like checkboxes or an x.
    /// </summary>
    static public void DrawHook(Graphics g, Rectangle rcBounds, Color color, CheckBoxStyles style)
    {
      Brush brush = new SolidBrush(color);
      if (style == CheckBoxStyles.Check)
      {
        // 4.242 is 3 * 1.414, so d * 1.414 is about a third of the inner width. Example: width 14
        // gives 12 / 4.242 = 2.83 and a stroke of (int)(2.83 * 1.414) = 4 pixels. The minimum d of
        // 2 keeps the stroke visible in tiny boxes.
        float d = (float)((rcBounds.Width - 2) / 4.242);
        if (d < 2.0f)
          d = 2.0f;

        // Six points form the check outline: left edge down to the bottom vertex, up to the
        // top-right corner, then back along the inner edge. Points 1, 2 and 4 are the outer
        // corners.
        Point[] pt = new Point[6];
        pt[1].X = rcBounds.Left + 1;
        pt[1].Y = rcBounds.Top + (rcBounds.Height - 1) - ((rcBounds.Height - 2) / 3);
        pt[0].X = rcBounds.Left + 1;
        pt[0].Y = pt[1].Y - (int)(d * 1.414);
        pt[2].X = rcBounds.Left + 1 + ((rcBounds.Width - 2) / 3);
        pt[2].Y = rcBounds.Top + (rcBounds.Height - 1);
        pt[4].X = rcBounds.Left + rcBounds.Width - 1;
        pt[4].Y = rcBounds.Top + 1;
        pt[3].X = rcBounds.Left + rcBounds.Width - 1;
        pt[3].Y = pt[4].Y + (int)(d * 1.414);
        pt[5].X = rcBounds.Left + 1 + ((rcBounds.Width - 2) / 3);
        pt[5].Y = rcBounds.Top + (rcBounds.Height - 1) - (int)(d * 1.414);
        g.FillPolygon(brush, pt);
      }
      else
      {
        // The x is drawn as two filled bars whose thickness comes from a third of the height.
        // Example: height 12 gives d = 4 and a 2-pixel offset at each end.
        int d = (rcBounds.Height / 3);
        Point[] pt = new Point[4];
      
        pt[0].X = rcBounds.Left;
        pt[0].Y = rcBounds.Bottom - d / 2;
        pt[1].X = rcBounds.Left + d / 2;
        pt[1].Y = rcBounds.Bottom;
        pt[2].X = rcBounds.Right;
        pt[2].Y = rcBounds.Top + d / 2;
        pt[3].X = rcBounds.Right - d / 2;
        pt[3].Y = rcBounds.Top;
        g.FillPolygon(brush, pt);
        pt[0].X = rcBounds.Left + d / 2;
        pt[0].Y = rcBounds.Top;
        pt[1].X = rcBounds.Left;
        pt[1].Y = rcBounds.Top + d / 2;
        pt[2].X = rcBounds.Right - d / 2;
        pt[2].Y = rcBounds.Bottom;
        pt[3].X = rcBounds.Right;
        pt[3].Y = rcBounds.Bottom - d / 2;  
        g.FillPolygon(brush, pt);
      }
      brush.Dispose();
    }

    /// <summary>
    /// Paints a checkbox.
    /// </summary>
    static public void DrawCheckBox(Graphics g, Rectangle rcBounds, Color colorBack, Color colorFore, bool bChecked, ButtonStyle buttonStyle, CheckBoxStyles checkStyle)
    {
      // First step: draw border
      switch (buttonStyle)
      {
        case ButtonStyle.Flat:
          Pen pn = new Pen(colorFore);
          g.DrawRectangle(pn, rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
          rcBounds.Inflate(-1, -1);
          pn.Dispose();
          break;
        case ButtonStyle.Standard:
          DrawLoweredBorder(g, ref rcBounds, true);
          break;
        // Graphical draws no border and does not inset, so the fill and the check use the whole
        // rectangle.
        case ButtonStyle.Graphical:
          break;
      }

      // Second step: draw background
      SolidBrush br = new SolidBrush(colorBack);
      g.FillRectangle(br, rcBounds); 
      br.Dispose();

      // Third step: draw check
      if (bChecked)
        DrawHook(g, rcBounds, colorFore, checkStyle);
    }
    #region DrawText

    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color color, Rectangle rcOut, HorizontalAlignment align)
    {
      DrawText(g, s, font, color, rcOut, align, false);
    }
    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color color, Rectangle rcOut, HorizontalAlignment align, bool singleLine)
    {
      StringFormat sf = StringFormatForAlignment(align);
      // The horizontal-only StringFormat leaves vertical alignment at near, so the text is
      // centered vertically here.
      sf.LineAlignment = TranslateLineAlignment(ContentAlign.MiddleCenter);
      // Assigning the flags replaces any set before. LineLimit hides a partly visible last line
      // instead of clipping it. NoClip here and below: on Mono's printer page the text lands off
      // its rectangle, whose clip would hide it.
      sf.FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
      // A rectangle lower than two lines holds one line, which LineLimit must not hide: Mono's
      // lines are higher than the font's height, Windows' are not.
      if (singleLine || rcOut.Height < 2 * font.Height)
        sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
      sf.Trimming = StringTrimming.EllipsisWord;
      SolidBrush br = new SolidBrush(color);
      g.DrawString(s, font, br, rcOut, sf);
      br.Dispose();
    }

    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color color, Rectangle rcOut, ContentAlign align)
    {
      DrawText(g, s, font, color, rcOut, align, false);
    }

    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color color, Rectangle rcOut, ContentAlign align, bool singleLine)
    {
      StringFormat sf = StringFormatForAlignment(align);
      // Assignment replaces the flags, and NoWrap keeps the text on one line within rcOut.
      if (singleLine)
        sf.FormatFlags = StringFormatFlags.NoWrap;
      sf.FormatFlags |= StringFormatFlags.NoClip;
      SolidBrush br = new SolidBrush(color);
      g.DrawString(s, font, br, rcOut, sf);
      br.Dispose();
    }

    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color clrFore, Color clrBack, Rectangle rcOut, ContentAlign align, bool bDisabled, bool bPrefix)
    {
      DrawText(g, s, font, clrFore, clrBack, rcOut, align, bDisabled, bPrefix, false);
    }

    /// <summary>
    /// Paints text.
    /// </summary>
    static public void DrawText(Graphics g, string s, Font font, Color clrFore, Color clrBack, Rectangle rcOut, ContentAlign align, bool bDisabled, bool bPrefix, bool singleLine)
    {
      StringFormat sf = StringFormatForAlignment(align);
      if (singleLine)
        sf.FormatFlags = StringFormatFlags.NoWrap;
      sf.FormatFlags |= StringFormatFlags.NoClip;
      if (bPrefix)
        sf.HotkeyPrefix = HotkeyPrefix.Show;

      SolidBrush br;
      if (bDisabled)
      {
        ColorOptions opt = new ColorOptions(g, clrFore, clrBack);
        ColorData cd = opt.Calculate();
        Color highlight = cd.highlight;
        Color btnShadow = cd.buttonShadow;
        br = new SolidBrush(highlight);
        // The highlight copy is drawn 1 pixel down and right, then the shadow color is drawn at
        // the original place on top. The result is the engraved disabled look. The offset must be
        // undone before the second draw.
        rcOut.Offset(1,1);
        g.DrawString(s, font, br, rcOut, sf);
        br.Color = btnShadow;
        rcOut.Offset(-1,-1);
      }
      else
        br = new SolidBrush(clrFore);

      g.DrawString(s, font, br, rcOut, sf);
      br.Dispose();
    }
    #endregion
    #region DrawImage

    /// <summary>
    /// Paints an image stretching to the size of the output rectangle.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut)
    {
      DrawImage(g, image, rcOut, ImageSizeModes.StretchImage);
    }

    /// <summary>
    /// Paints an image aligned within the output rectangle.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut, ContentAlign align, bool bDisabled)
    {
      if (null == image) return;
      DrawImage(g, image, rcOut, align, bDisabled, Color.Black);
    }

    /// <summary>
    /// Paints an image aligned within the output rectangle.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut, ContentAlign align, bool bDisabled, Color colorTransparent)
    {
      if (null == image) return;
      GraphicsUnit gu = GraphicsUnit.Pixel;
      // Bounds are read in pixels and truncated to whole pixels, so a fractional origin or size
      // loses its fraction before it is used as the source rectangle.
      RectangleF rcInF = image.GetBounds(ref gu);
      Rectangle rcIn = new Rectangle((int)rcInF.Left, (int)rcInF.Top, (int)rcInF.Width, (int)rcInF.Height);

      // Apply alignment to output rectangle
      Rectangle rcOutAligned = rcOut;
      Point pt = TranslateContentAlignment(align, image.Size, rcOut);
      // TranslateContentAlignment already clamps to the top-left corner. Repeating the clamp here
      // keeps the image inside rcOut even if that method changes.
      if (pt.X < rcOut.Left) pt.X = rcOut.Left;
      if (pt.Y < rcOut.Top) pt.Y = rcOut.Top;
      rcOutAligned.Location = pt;
      // The size is capped at rcOut, but the full source rectangle is still drawn into it. An
      // oversized image is scaled to fit, while a smaller one keeps its natural size at the
      // aligned position.
      Size sizNew = new Size(image.Width, image.Height);
      if (sizNew.Width > rcOutAligned.Width) sizNew.Width = rcOutAligned.Width;
      if (sizNew.Height > rcOutAligned.Height) sizNew.Height = rcOutAligned.Height;
      rcOutAligned.Size = sizNew;

      ImageAttributes imgAttr = new ImageAttributes();
      // Black is the value meaning "no transparent color", so pure black can never be keyed out
      // through this parameter.
      if (colorTransparent != Color.Black)
      {
        imgAttr.SetColorKey(colorTransparent, colorTransparent);
      }

      // The image is first drawn into a temporary bitmap with the color key applied, and only then
      // drawn through the grayscale attributes. imgAttrDisabled has no color key, so doing both in
      // one call would lose the transparency.
      if (bDisabled)
      {
        // Create an image from the sub-rect of the image to draw so we can copy it to the display area for disabled items.
        Bitmap bmp = new Bitmap(rcOutAligned.Width, rcOutAligned.Height);
        Rectangle rc = new Rectangle(0, 0, rcOutAligned.Width, rcOutAligned.Height);
        Graphics gg = Graphics.FromImage(bmp);
        gg.DrawImage(image, rc, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, imgAttr);

        // Draw the image in the output rectangle with transparency and a grayscale.
        g.DrawImage(bmp, rcOutAligned, 0, 0, bmp.Width, bmp.Height, gu, imgAttrDisabled);
        gg.Dispose();
        bmp.Dispose();
      }
      else
      {
        g.DrawImage(image, rcOutAligned, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, imgAttr);
      }
    }

    /// <summary>
    /// Paints an image according to a size mode.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut, ImageSizeModes sizeMode)
    {
      DrawImage(g, image, rcOut, sizeMode, imgAttrDefault);
    }

    /// <summary>
    /// Paints an image according to a size mode.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut, ImageSizeModes sizeMode, bool bDisabled)
    {
      DrawImage(g, image, rcOut, sizeMode, bDisabled ? imgAttrDisabled : imgAttrDefault);
    }

    /// <summary>
    /// Paints an image according to a size mode, through the given attributes.
    /// </summary>
    static private void DrawImage(Graphics g, Image image, Rectangle rcOut, ImageSizeModes sizeMode, ImageAttributes attr)
    {
      if (null == image) return;
      GraphicsUnit gu = GraphicsUnit.Pixel;
      RectangleF rcInF = image.GetBounds(ref gu);
      Rectangle rcIn = new Rectangle((int)rcInF.Left, (int)rcInF.Top, (int)rcInF.Width, (int)rcInF.Height);

      switch (sizeMode)
      {
        case ImageSizeModes.StretchImage:
          g.DrawImage(image, rcOut, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, attr);
          break;
        // Normal and center modes draw the image at its natural size, without clipping to rcOut.
        // AutoSize is treated like CenterImage.
        case ImageSizeModes.Normal:
          Rectangle rcDrawDefault = rcIn;
          rcDrawDefault.Location = TranslateContentAlignment(ContentAlign.TopLeft, rcIn.Size, rcOut);
          g.DrawImage(image, rcDrawDefault, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, attr);
          break;
        case ImageSizeModes.AutoSize:
        case ImageSizeModes.CenterImage:
          Rectangle rcDrawCenter = rcIn;
          rcDrawCenter.Location = TranslateContentAlignment(ContentAlign.MiddleCenter, rcIn.Size, rcOut);
          g.DrawImage(image, rcDrawCenter, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, attr);
          break;
      }
    }

    /// <summary>
    /// Paints an image according to a size mode.
    /// </summary>
    static public void DrawImage(Graphics g, Image image, Rectangle rcOut, ImageSizeModes sizeMode, Color colorTransparent)
    {
      if (null == image) return;
      GraphicsUnit gu = GraphicsUnit.Pixel;
      RectangleF rcInF = image.GetBounds(ref gu);
      Rectangle rcIn = new Rectangle((int)rcInF.Left, (int)rcInF.Top, (int)rcInF.Width, (int)rcInF.Height);

      ImageAttributes imgAttr = new ImageAttributes();
      if (colorTransparent != Color.Black)
      {
        imgAttr.SetColorKey(colorTransparent, colorTransparent);
      }

      switch (sizeMode)
      {
        case ImageSizeModes.StretchImage:
          g.DrawImage(image, rcOut, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, imgAttr);        
          break;
        case ImageSizeModes.Normal:
          Rectangle rcDrawDefault = rcIn;
          rcDrawDefault.Location = TranslateContentAlignment(ContentAlign.TopLeft, rcIn.Size, rcOut);
          g.DrawImage(image, rcDrawDefault, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, imgAttr);        
          break;
        case ImageSizeModes.AutoSize:
        case ImageSizeModes.CenterImage:
          Rectangle rcDrawCenter = rcIn;
          rcDrawCenter.Location = TranslateContentAlignment(ContentAlign.MiddleCenter, rcIn.Size, rcOut);
          g.DrawImage(image, rcDrawCenter, rcIn.Left, rcIn.Top, rcIn.Width, rcIn.Height, gu, imgAttr);        
          break;
      }
    }
    #endregion

    #region Translations

    /// <summary>
    /// Translates a horizontal alignment to an alignment value used by the <see cref="StringFormat"/> class.
    /// </summary>
    static public StringAlignment TranslateAlignment(HorizontalAlignment align)
    {
      switch (align)
      {
        case HorizontalAlignment.Left:
          return StringAlignment.Near;
        case HorizontalAlignment.Right:
          return StringAlignment.Far;
        default:
          return StringAlignment.Center;
      }
    }

    /// <summary>
    /// Translates an alignment value to an alignment value used by the <see cref="StringFormat"/> class.
    /// </summary>
    static public StringAlignment TranslateAlignment(ContentAlign align)
    {
      int iAlignment = Convert.ToInt32(align);
      // Right is tested before center, so a value matching both masks aligns far. Anything
      // matching neither mask is near.
      if ((iAlignment & anyRight) != 0)  
        return StringAlignment.Far;
      else if ((iAlignment & anyCenter) != 0) 
        return StringAlignment.Center;

      return StringAlignment.Near;
    }

    /// <summary>
    /// Translates an alignment value to a vertical alignment value used by the <see cref="StringFormat"/> class.
    /// </summary>
    static public StringAlignment TranslateLineAlignment(ContentAlign align)
    {
      int iAlignment = Convert.ToInt32(align);
      // Bottom wins over middle when both masks match. Any other value is top (near).
      if ((iAlignment & anyBottom) != 0)  
        return StringAlignment.Far;
      else if ((iAlignment & anyMiddle) != 0) 
        return StringAlignment.Center;

      return StringAlignment.Near;
    }

    /// <summary>
    /// Translates an alignment value to an object of type <see cref="StringFormat"/>.
    /// </summary>
    static public StringFormat StringFormatForAlignment(ContentAlign align)
    {
      StringFormat sf = new StringFormat();
      sf.Alignment = TranslateAlignment(align);
      sf.LineAlignment = TranslateLineAlignment(align);
      return sf;
    }

    /// <summary>
    /// Translates an alignment value to an object of type <see cref="StringFormat"/>.
    /// </summary>
    static public StringFormat StringFormatForAlignment(HorizontalAlignment align)
    {
      StringFormat sf = new StringFormat();
      sf.Alignment = TranslateAlignment(align);
      return sf;
    }

    /// <summary>
    /// Translates a content alignment value to a start coordinate.
    /// </summary>
    static public Point TranslateContentAlignment(ContentAlign contentAlign, Size contentSize, Rectangle rcBounds)
    {
      // TopLeft and any value not listed keep the bounds origin.
      Point rcResult = new Point(rcBounds.Left, rcBounds.Top);
      switch(contentAlign)
      {
        case ContentAlign.TopCenter:
          // Example: bounds at X 10 with width 100 and content width 30 give 10 + 50 - 15 = 45.
          rcResult.X = rcBounds.Left + rcBounds.Width / 2 - contentSize.Width / 2;
          break;
        case ContentAlign.TopRight:
          rcResult.X = rcBounds.Left + rcBounds.Width - contentSize.Width;
          break;
        case ContentAlign.MiddleLeft:
          rcResult.Y = rcBounds.Top + rcBounds.Height / 2 - contentSize.Height / 2; 
          break;
        case ContentAlign.MiddleCenter:
          rcResult.X = rcBounds.Left + rcBounds.Width / 2 - contentSize.Width / 2;
          rcResult.Y = rcBounds.Top + rcBounds.Height / 2 - contentSize.Height / 2; 
          break;
        case ContentAlign.MiddleRight:
          rcResult.X = rcBounds.Left + rcBounds.Width - contentSize.Width;
          rcResult.Y = rcBounds.Top + rcBounds.Height / 2 - contentSize.Height / 2; 
          break;
        case ContentAlign.BottomLeft:
          rcResult.Y = rcBounds.Top + rcBounds.Height - contentSize.Height; 
          break;
        case ContentAlign.BottomCenter:
          rcResult.X = rcBounds.Left + rcBounds.Width / 2 - contentSize.Width / 2;
          rcResult.Y = rcBounds.Top + rcBounds.Height - contentSize.Height; 
          break;
        case ContentAlign.BottomRight:
          rcResult.X = rcBounds.Left + rcBounds.Width - contentSize.Width;
          rcResult.Y = rcBounds.Top + rcBounds.Height - contentSize.Height; 
          break;
      }
      // Do not go outside the rectangle...
      if (rcResult.X < rcBounds.X) rcResult.X = rcBounds.X; 
      if (rcResult.Y < rcBounds.Y) rcResult.Y = rcBounds.Y;
      return rcResult; 
    }

    /// <summary>
    /// Translates a content alignment value to a start coordinate.
    /// </summary>
    static public RectangleF TranslateContentAlignment(ContentAlign contentAlign, SizeF contentSize, Rectangle rcBounds)
    {
      Size s = new Size();
      // The size is rounded up so fractional text sizes are never under-measured when aligning.
      s.Width = (int) Math.Ceiling(contentSize.Width);
      s.Height = (int) Math.Ceiling(contentSize.Height);
      Point p = TranslateContentAlignment(contentAlign, s, rcBounds);
      // The result runs from the aligned point to the right and bottom edges of the bounds, not
      // only over the content size.
      return new RectangleF(p.X, p.Y, rcBounds.Right - p.X, rcBounds.Bottom - p.Y);
    }
    #endregion

    #region BackgroundImage

    /// <summary>
    /// Paints the background image of a Control into a graphics object.
    /// </summary>
    /// <param name="g">The graphics object to draw into.</param>
    /// <param name="backgroundImage">The background image to draw.</param>
    /// <param name="backColor">The backcolor to draw.</param>
    /// <param name="backgroundImageLayout">The layout for the background image.</param>
    /// <param name="bounds">The bounds of the control.</param>
    /// <param name="clipRect">The clipping rectangle of this control.</param>
    internal static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect) 
    {
      DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, Point.Empty, RightToLeft.No);
    }

    /// <summary>
    /// Paints the background image of a Control into a graphics object.
    /// </summary>
    /// <param name="g">The graphics object to draw into.</param>
    /// <param name="backgroundImage">The background image to draw.</param>
    /// <param name="backColor">The backcolor to draw.</param>
    /// <param name="backgroundImageLayout">The layout for the background image.</param>
    /// <param name="bounds">The bounds of the control.</param>
    /// <param name="clipRect">The clipping rectangle of this control.</param>
    /// <param name="scrollOffset">The scroll offset for the background image.</param>
    internal static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset) 
    {
      DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, scrollOffset, RightToLeft.No);
    }

    /// <summary>
    /// Paints the background image of a Control into a graphics object.
    /// </summary>
    /// <param name="g">The graphics object to draw into.</param>
    /// <param name="backgroundImage">The background image to draw.</param>
    /// <param name="backColor">The backcolor to draw.</param>
    /// <param name="backgroundImageLayout">The layout for the background image.</param>
    /// <param name="bounds">The bounds of the control.</param>
    /// <param name="clipRect">The clipping rectangle of this control.</param>
    /// <param name="scrollOffset">The scroll offset for the background image.</param>
    /// <param name="rightToLeft">The RightToLeft style for the background image.</param>
    internal static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft) {
      if (g == null)
      {
        throw new ArgumentNullException("g");
      }

      // Tiling fills only clipRect with the texture brush and skips the back color fill.
      if (backgroundImageLayout == ImageLayout.Tile)
      {
        using (TextureBrush textureBrush = new TextureBrush(backgroundImage, WrapMode.Tile))
        {
          if (scrollOffset != Point.Empty)
          {
            Matrix transform = textureBrush.Transform;
            // The scroll offset shifts the tile origin so the pattern moves with the scrolled
            // content.
            transform.Translate(scrollOffset.X, scrollOffset.Y);
            textureBrush.Transform = transform;
          }
          g.FillRectangle(textureBrush, clipRect);
        }
        return;
      }

      Rectangle imageRectangle = CalculateBackgroundImageRectangle(bounds, backgroundImage, backgroundImageLayout);
      // In right-to-left layout an unscaled image is moved to the right edge of clipRect.
      if (rightToLeft == RightToLeft.Yes && backgroundImageLayout == ImageLayout.None)
      {
        // Compensate image location for RTL.
        imageRectangle.X += (clipRect.Width - imageRectangle.Width);
      }

      // The back color is painted first so areas the image does not cover show it.
      using (SolidBrush backBrush = new SolidBrush(backColor))
      {
        g.FillRectangle(backBrush, clipRect);
      }

      if (!clipRect.Contains(imageRectangle))
      {
        if (backgroundImageLayout == ImageLayout.Stretch || backgroundImageLayout == ImageLayout.Zoom)
        {
          imageRectangle.Intersect(clipRect);
          g.DrawImage(backgroundImage, imageRectangle);
        }
        else if (backgroundImageLayout == ImageLayout.None)
        {
          // For None the image rectangle is relative to clipRect, so it is moved to clipRect's
          // location. The visible part is then drawn from the image origin at its unscaled size.
          imageRectangle.Offset(clipRect.Location);
          Rectangle imageRect = imageRectangle;
          imageRect.Intersect(clipRect);
          Rectangle intersectRect = new Rectangle(Point.Empty, imageRect.Size);
          g.DrawImage(backgroundImage, imageRect, intersectRect.X, intersectRect.Y, intersectRect.Width, intersectRect.Height, GraphicsUnit.Pixel);
        }
        else
        {
          Rectangle imageRect = imageRectangle;
          imageRect.Intersect(clipRect);
          // The source offset is the distance from the image's corner to the visible part, so only
          // the part inside clipRect is copied, unscaled.
          Rectangle intersectRect = new Rectangle(new Point(imageRect.X - imageRectangle.X, imageRect.Y - imageRectangle.Y), imageRect.Size);
          g.DrawImage(backgroundImage, imageRect, intersectRect.X, intersectRect.Y, intersectRect.Width, intersectRect.Height, GraphicsUnit.Pixel);
        }
      }
      else
      {
        ImageAttributes imageAttr = new ImageAttributes();
        // We need to explicitly tile here...
        imageAttr.SetWrapMode(WrapMode.TileFlipXY);
        g.DrawImage(backgroundImage, imageRectangle, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, imageAttr);
        imageAttr.Dispose();
      }
    }

    /// <summary>
    /// Calculates the rectangle that the background image will cover on the control.
    /// </summary>
    /// <param name="bounds">The bounds of the control.</param>
    /// <param name="backgroundImage">The background image to match layout.</param>
    /// <param name="imageLayout">The layout for the background image.</param>
    /// <returns>The rectangle covered by the background image.</returns>
    internal static Rectangle CalculateBackgroundImageRectangle(Rectangle bounds, Image backgroundImage, ImageLayout imageLayout)
    {
      Rectangle result = bounds;
      // With no image the control bounds are returned unchanged. Tile also keeps the bounds.
      if (backgroundImage != null)
      {
        switch (imageLayout)
        {
          case ImageLayout.None:
            result.Size = backgroundImage.Size;
            break;

          case ImageLayout.Tile:
            break;

          case ImageLayout.Center:
            {
              result.Size = backgroundImage.Size;
              Size boundsSize = bounds.Size;
              if (boundsSize.Width > result.Width)
              {
                // Centering uses only the bounds size, so the position is relative to the
                // control's own origin rather than bounds.X. An image larger than the bounds stays
                // at X or Y of the bounds.
                result.X = (boundsSize.Width - result.Width) / 2;
              }
              if (boundsSize.Height > result.Height)
              {
                result.Y = (boundsSize.Height - result.Height) / 2;
              }
              break;
            }
          case ImageLayout.Stretch:
            result.Size = bounds.Size;
            break;
          case ImageLayout.Zoom:
            Size imageSize = backgroundImage.Size;
            float horRatio = (float)bounds.Width / ((float)imageSize.Width);
            float verRatio = (float)bounds.Height / ((float)imageSize.Height);

            // Zoom scales by the smaller ratio so the whole image fits. Example: bounds 200x100
            // and image 50x50 give ratios 4 and 2, so the size becomes 100x100 and X = (200 - 100)
            // / 2 = 50.
            if (horRatio >= verRatio)
            {
              result.Height = bounds.Height;
              result.Width = (int)((imageSize.Width * verRatio) + 0.5);
              if (bounds.X >= 0)
              {
                result.X = (bounds.Width - result.Width) / 2;
              }
            }
            else
            {
              result.Width = bounds.Width;
              result.Height = (int)((imageSize.Height * horRatio) + 0.5);
              if (bounds.Y >= 0)
              {
                result.Y = (bounds.Height - result.Height) / 2;
              }
            }
            break;
        }
      }
      return result;
    }
    #endregion

  }
}
