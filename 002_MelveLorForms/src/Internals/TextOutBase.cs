/*
 * Abstract base for controls that draw a border, a filled background and one aligned text. Text
 * and colours come from the virtual CurrentText, CurrentForeColor and CurrentBackColor, so
 * subclasses can substitute them. The owned ControlBorder raises ViewChanged, which leads to a
 * repaint unless the control is still loading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
   public abstract class TextOutBase : ControlBase
   {
      protected ControlBorder m_Border = new ControlBorder();
      protected ContentAlign m_eTextAlign = ContentAlign.MiddleCenter;

      public TextOutBase()
      {
         // User painting, with all painting in WM_PAINT and double buffering, lets OnPaint draw
         // everything in one flicker-free pass. ResizeRedraw repaints on every size change, and
         // the control cannot take focus.
         SetStyle(ControlStyles.UserPaint, true);
         SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         SetStyle(ControlStyles.DoubleBuffer, true);
         SetStyle(ControlStyles.ResizeRedraw, true);
         SetStyle(ControlStyles.Selectable, false);
         m_Border.ViewChanged += new EventHandler(OnViewChanged);
      }


      protected override void Dispose(bool disposing)
      {
         m_Border.ViewChanged -= new EventHandler(OnViewChanged);
         base.Dispose(disposing);
      }

      protected override void OnBeginInit()
      {
         base.OnBeginInit();
      }



      protected override void OnEndInit()
      {
         base.OnEndInit();
      }

      protected override void OnPaint(PaintEventArgs pe)
      {
         Graphics grfx = null;
         grfx = pe.Graphics;
         // rect is passed to DrawBorder by ref, so the fill and the text use whatever area
         // DrawBorder leaves in it.
         Rectangle rect = new Rectangle(0, 0, Width, Height);
         // Rahmen ziehen
         m_Border.DrawBorder(grfx, ref rect, true);
         Color color = CurrentBackColor;
         SolidBrush brush = new SolidBrush(color);
         grfx.FillRectangle(brush, rect);
         brush.Dispose();
         // Text zeichnen
         CtrlPaint.DrawText(grfx, CurrentText, Font, CurrentForeColor, rect, TextAlign);
      }

      [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
      [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Umrandung des Steuerelementes")]
      public ControlBorder Border
      {
         get
         {
            return m_Border;
         }
      }

      /// <summary>
      /// The border is written only when a colour, the style or the width differs from a new
      /// ControlBorder.
      /// </summary>
      private bool ShouldSerializeBorder()
      {
         ControlBorder defaultBorder = new ControlBorder();
         if (m_Border.Color1 == defaultBorder.Color1 &&
            m_Border.Color2 == defaultBorder.Color2 &&
            m_Border.Color3 == defaultBorder.Color3 &&
            m_Border.Style == defaultBorder.Style &&
            m_Border.Width == defaultBorder.Width)
         {
            return false;
         }
         return true;
      }

      [System.ComponentModel.Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
      [System.ComponentModel.DefaultValue(ContentAlign.MiddleCenter)]
      [System.ComponentModel.Category("Appearance")]
      public virtual ContentAlign TextAlign
      {
         get
         {
            return m_eTextAlign;
         }
         set
         {
            m_eTextAlign = value;
            Invalidate();
         }
      }


      /// <summary>
      /// Read on every paint; the defaults are Text, ForeColor and BackColor.
      /// </summary>
      protected virtual string CurrentText
      {
         get
         {
            return Text;
         }
      }

      protected virtual Color CurrentForeColor
      {
         get
         {
            return ForeColor;
         }
      }

      protected virtual Color CurrentBackColor
      {
         get
         {
            return BackColor;
         }
      }

      protected virtual void OnViewChanged(object sender, EventArgs e)
      {
         // Repaints are skipped while the control is loading.
         if (!m_bLoading)
         {
            Invalidate();
         }
      }
   }
}
