/*
 * Holds a tab's position and size as public mutable fields; Width and Heigth read and write
 * straight through to the Size field.
 */
using System.Drawing;

namespace MelveLor.Forms
{
  internal class Tab
  {
        public Point Location = new Point(0, 0);
        public Size Size = new Size(0, 0);
        /// <summary>
        /// Kept on its own; nothing here keeps it in step with Location or Size.
        /// </summary>
        public Rectangle m_rcRect = new Rectangle(0, 0, 0, 0);

        public int Width
        {
            get
            {
                return Size.Width;
            }
            set
            {
                // This compiles and takes effect because Size is a field, not a property, so the
                // struct is changed in place.
                Size.Width = value;
            }
        }

        public int Heigth
        {
            get
            {
                return Size.Height;
            }
            set
            {
                Size.Height = value;
            }
        }
  }
}
