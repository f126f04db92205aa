/*
 * Paints the Symbol. The border is drawn first and narrows the content rectangle, then the
 * background image goes into what remains, then the symbol image is drawn with one color remapped.
 * DrawImage rewrites the single ColorMap entry on each paint, so ColorReplace pixels take the
 * blink or state color. It then places the image according to the size mode.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MelveLor.Forms.Internals;


namespace MelveLor.Forms
{
	public partial class Symbol 
	{
		protected override void OnPaint(PaintEventArgs pe)
		{
			System.Drawing.Graphics g = null;
		
			g = pe.Graphics;
			
			// rcContent starts as the full control area and is passed by ref to DrawBorder, so
			// everything drawn afterwards uses the rectangle that call leaves.
			System.Drawing.Rectangle rcContent = new Rectangle(0,0, Width, Height);
			// draw the border
			m_Border.DrawBorder(g, ref rcContent, true);

			if( BackgroundImage != null )
			{
				Rectangle rcImage = CtrlPaint.CalculateBackgroundImageRectangle(rcContent,BackgroundImage, BackgroundImageLayout);	
				CtrlPaint.DrawBackgroundImage(g, BackgroundImage, BackColor, BackgroundImageLayout, rcContent, rcImage);
			}
			
      DrawImage(g, rcContent);
		}


		private void DrawImage(Graphics g,Rectangle rcBounds)
		{
			if( m_Image == null )
				return;
			m_ColorMap[0].OldColor = m_ColorReplace;
			m_ColorMap[0].NewColor = m_bUseBlinkColor ? m_Blink.BlinkColor : CurrentStateColor;
			// The table is applied again because the attributes keep their own copy of the map;
			// editing the ColorMap entry alone would not change the output.
			m_ImageAttributes.ClearRemapTable();
			m_ImageAttributes.SetRemapTable(m_ColorMap);
			
			System.Drawing.GraphicsUnit ut = System.Drawing.GraphicsUnit.Pixel;
			// The source rectangle is the whole image in pixels, truncated to integers.
			System.Drawing.RectangleF  rcSrcImg = m_Image.GetBounds(ref ut);
			System.Drawing.Rectangle rcSource = new Rectangle((int)rcSrcImg.Left, (int)rcSrcImg.Top,(int)rcSrcImg.Width, (int)rcSrcImg.Height);
			switch( m_eSizeMode )
			{				
				case ImageSizeModes.StretchImage:
					g.DrawImage(m_Image, rcBounds, rcSource.Left, rcSource.Top, rcSource.Width, rcSource.Height, ut, m_ImageAttributes);
					break;
				case ImageSizeModes.CenterImage:
				// AutoSize shares centering because, after FitToImageSize, the content area is the
				// image size.
				case ImageSizeModes.AutoSize:
				{
					Rectangle rcDest = rcSource;
					rcDest.Location = CtrlPaint.TranslateContentAlignment(ContentAlign.MiddleCenter,rcSource.Size ,rcBounds);
					g.DrawImage( m_Image, rcDest, rcSource.Left, rcSource.Top, rcSource.Width, rcSource.Height, ut, m_ImageAttributes);
				}
					break;
				// Normal draws the image at its natural size, anchored top-left. A size mode not
				// listed here draws no image.
				case ImageSizeModes.Normal:
				{
					Rectangle rcDest = rcSource;
					rcDest.Location = CtrlPaint.TranslateContentAlignment(ContentAlign.TopLeft,rcSource.Size ,rcBounds);
					g.DrawImage( m_Image, rcDest, rcSource.Left, rcSource.Top, rcSource.Width, rcSource.Height, ut, m_ImageAttributes);
				}
					break;
			}
		}
	}
}
