/*
 * Displays a string rotated to run from the bottom of the control upwards. Paint moves the drawing
 * origin to the bottom-left corner, rotates by a fixed angle, and offsets the text along the
 * control's height according to the horizontal part of TextAlign. Changes to the text, alignment
 * or size trigger a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

namespace MelveLor.Forms.Trend.Internals
{
	/// <summary>
	/// Control that displays its text rotated vertically.
	/// </summary>
	public class VerticalLabel : System.Windows.Forms.Control
	{
		/// <summary>
		/// Backing store for Text. The base control's text is not used for painting.
		/// </summary>
		private string labelText;
		/// <summary>
		/// Only the Left/Center/Right part of this value affects painting. Top, Middle and Bottom
		/// variants of the same column give the same result.
		/// </summary>
		private ContentAlignment labelTextAlign;
		/// <summary>
		/// Rotation in degrees. GDI+ rotates clockwise, so 270 points the x axis upward from the
		/// bottom-left origin set in OnPaint.
		/// </summary>
		private int rotateFaktor=270;

		public VerticalLabel()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Size=new System.Drawing.Size(24, 100);
		}
		#endregion

		/// <summary>
		/// Fills the background, then draws the text in a rotated frame. In that frame x runs up
		/// the control's height and y runs right across its width.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Brush aBrush = new SolidBrush(this.BackColor);
			e.Graphics.FillRectangle(aBrush, 0, 0, Width, Height);
			aBrush.Dispose();

			Pen RectPen;
			float RectX;
			float RectY;
			float ZeichenX;
			float ZeichenY;
			Color RectC = this.BackColor;
			RectPen = new Pen(RectC);

			SolidBrush RectSolidB; 
			RectSolidB = new SolidBrush(RectC);

			SolidBrush TextFColor;
			TextFColor = new SolidBrush(this.ForeColor);
			base.OnPaint (e);

			RectX = Size.Width;
			RectY = Size.Height;

			e.Graphics.DrawRectangle(RectPen, 0, 0, RectX, RectY);

			e.Graphics.FillRectangle(RectSolidB, 0, 0, RectX, RectY);

			ZeichenX = 0;
			ZeichenY = RectY;

			// Moving the origin to (0, Height) makes rotated x = 0 the bottom edge, so left
			// alignment starts the text at the bottom.
			e.Graphics.TranslateTransform(ZeichenX, ZeichenY);

			e.Graphics.RotateTransform(rotateFaktor);

			float sStringX=0f;

			// Centered: for Height 100 and a measured text width of 40, the offset is (100 - 40) /
			// 2 = 30 from the bottom.
			if(labelTextAlign == ContentAlignment.BottomCenter || labelTextAlign == ContentAlignment.MiddleCenter || labelTextAlign == ContentAlignment.TopCenter)
			{
			SizeF sStringSize =e.Graphics.MeasureString(labelText,this.Font);
				sStringX = (Size.Height-sStringSize.Width)/2;
			}
			// Right alignment puts the text's end at the top edge. With Height 100 and width 40,
			// it starts at 60.
			if(labelTextAlign == ContentAlignment.BottomRight || labelTextAlign == ContentAlignment.MiddleRight || labelTextAlign == ContentAlignment.TopRight)
			{
				SizeF sStringSize =e.Graphics.MeasureString(labelText,this.Font);
				sStringX = Size.Height-sStringSize.Width;
				
			}

			e.Graphics.DrawString(labelText, this.Font, TextFColor, sStringX, 0f);
			TextFColor.Dispose();
			RectSolidB.Dispose();
			RectPen.Dispose();
		}



		/// <summary>
		/// The alignment offsets depend on Height, so the control is repainted after every resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			Invalidate();
			base.OnResize (e);
		}

		#region EigeneProperties
		[Description("Text is displayed vertiaclly in container")]
		[Category("Verticallabel")]
		public override string Text
		{
			get
			{
				return labelText;
			}
			set
			{
				// Setting the text repaints at once. No layout or autosize is done.
				labelText=value;
				Invalidate();
			}
		}

		[Category("Verticallabel")]
		[Description("Text Alignment")]
		public ContentAlignment TextAlign
		{
			get
			{
				return labelTextAlign;
			}
			set
			{
				labelTextAlign = value;
				Invalidate();
			}
		}
		#endregion
		



	}
}
