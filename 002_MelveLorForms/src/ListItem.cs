/*
 * Defines a single list entry that stores its text, colors, selection flag, height and a free tag,
 * and paints itself into a rectangle supplied by the caller. A drawing caller can pass the same
 * rectangle by reference to each item in turn. DrawItem sets the rectangle's height, fills the
 * background and writes the text, then moves the rectangle down by the item height so the next
 * item lands below. Text that begins with '@' is looked up through Localization before drawing.
 * ListItemConverter lets the designer persist an item as a call to the string constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;
using System.Windows.Forms;

namespace MelveLor.Forms
    {
    /// <summary>
    /// Tells the designer it can turn a ListItem into an InstanceDescriptor; every other conversion
    /// falls back to the expandable-object behaviour.
    /// </summary>
    internal class ListItemConverter : ExpandableObjectConverter
        {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { 

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                return true;
                }

            return base.CanConvertTo(context, destinationType);
            }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
                  object value, Type destinationType) { 

            // Only the Text value goes into the descriptor, so code generated from it recreates
            // the item through ListItem(string). If that constructor cannot be found, the base
            // conversion is used instead.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ListItem) { 

                ListItem tb = (ListItem) value;

                System.Reflection.ConstructorInfo member = 
                          typeof(ListItem).GetConstructor(new Type[] { typeof(string)});
    	        if (member != null) {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(member, new object[] {tb.Text});
                    }
                }

            return base.ConvertTo(context, culture, value, destinationType);
            }
        } //End Class

	[
    TypeConverter(typeof(ListItemConverter)),
	Description("")
	]
	public class ListItem
		{
		private Rectangle			m_rcItem;
		private string				m_strValue;
		private bool				m_bSelected;
		private object				m_Tag;
		/// <summary>
		/// -1 marks a height that was never set; ListItemCollection replaces it with its own
		/// ItemHeight when the item is inserted or set into it.
		/// </summary>
		private int					m_nItemHeight = -1;
		private Color				m_BackColor						= SystemColors.Window;
		private Color				m_ForeColor						= SystemColors.ControlText;
		private Color				m_BackColorSelected				= SystemColors.Highlight;
		private Color				m_ForeColorSelected				= SystemColors.HighlightText;
        private bool                m_bVisible = true;
        private int                 m_iState = -1;
        /// <summary>
        /// The five-argument DrawItem remembers the last value here, so it also governs later calls
        /// to the four-argument overload; it starts as true.
        /// </summary>
        private bool _multiLine = true;

		public ListItem()
			{
			}

		public ListItem(string text)
			{
			m_strValue = text;
			}

        /// <summary>
        /// Stores the multiLine choice before drawing, so the setting stays with the item after
        /// this call returns.
        /// </summary>
        internal virtual void DrawItem(Graphics g, ref Rectangle rcBounds, Font ftFont,
                        HorizontalAlignment aliTextAlignment, bool multiLine)
            {
            _multiLine = multiLine;
            DrawItem(g, ref rcBounds, ftFont, aliTextAlignment);
            }

		internal virtual void DrawItem(Graphics g, ref Rectangle rcBounds, Font ftFont,
							HorizontalAlignment aliTextAlignment)
			{
			// The rectangle keeps the caller's position and width, but its height always comes
			// from the item and overrides whatever the caller passed.
			rcBounds.Height = m_nItemHeight;

			SolidBrush sbBrush = new SolidBrush(m_BackColor);
			g.FillRectangle(sbBrush, rcBounds);

            string strDisplayText = m_strValue;

            // A leading '@' marks a key, and the whole string, '@' included, goes to
            // Localization.GetText. A null string, an empty string or any other string is drawn as
            // stored.
            if (m_strValue != null && m_strValue.Length > 0 && m_strValue[0] == '@')
                {
                strDisplayText = Localization.GetText(m_strValue);
                }

			if (m_bSelected == false)
				{
                CtrlPaint.DrawText(g, strDisplayText, ftFont, m_ForeColor, rcBounds, aliTextAlignment, !_multiLine);
				}
			else
				{
				// Selected items are painted twice: first the normal background, then the selected
				// background over it, and the text is drawn in the selected color.
				sbBrush.Color = m_BackColorSelected;
				g.FillRectangle(sbBrush, rcBounds);
                CtrlPaint.DrawText(g, strDisplayText, ftFont, m_ForeColorSelected, rcBounds, aliTextAlignment, !_multiLine);
				}

			sbBrush.Dispose();

			// Advances the shared rectangle for the next item; for example, Y = 40 with a height
			// of 20 leaves Y = 60.
			rcBounds.Y = rcBounds.Y + m_nItemHeight;
			}

		[Description("Legt eine frei wählbare Zusatzinformation zum Listenelement fest")]
		public object Tag
			{
			set { m_Tag = value; }
			get { return m_Tag; }
			}

		internal Rectangle ItemRect
			{
			set { m_rcItem = value; }
			get { return m_rcItem; }
			}

		[Description("Legt die Höhe des Listenelementes fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public int ItemHeight
			{
			set { m_nItemHeight = value; }
			get { return m_nItemHeight; }
			}

		[Description("legt die Hintergrundfarbe des Listenelementes fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackColor
			{
			set { m_BackColor = value; }
			get { return m_BackColor; }
			}

		[Description("Legt die Schriftfarbe des Listenelementes")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color ForeColor
			{
			set { m_ForeColor = value; }
			get { return m_ForeColor; }
			}

		[Description("Legt die Hintergrundfarbe für Selected= 'True' fest")]
		public Color BackColorSelected
			{
			set { m_BackColorSelected = value; }
			get { return m_BackColorSelected; }
			}

		[Description("Legt die Schriftfarbe des markierten Listenelementes fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color ForeColorSelected
			{
			set { m_ForeColorSelected = value; }
			get { return m_ForeColorSelected; }
			}


		/// <summary>
		/// Value, Text and DisplayText all read and write the same field, so setting any one of
		/// them changes what the others return.
		/// </summary>
		internal string Value
			{
			set { m_strValue = value; }
			get { return m_strValue; }
            }

        internal bool Visible
            {
            set { m_bVisible = value; }
            get { return m_bVisible; }
            }

        /// <summary>
        /// Defaults to -1; ListItemCollection.InternalAdd(item, tag) fills it from the tag when the
        /// tag converts to an integer.
        /// </summary>
        internal int State
            {
            set { m_iState = value; }
            get { return m_iState; }
            }

		[Description("Legt den Selektionszustand des Listenelementes fest")]
		public bool Selected
			{
			set { m_bSelected = value; }
			get { return m_bSelected; }
			}

        [Description("Legt den Text des Listenelementes fest")]
		public string Text
			{
			set { m_strValue = value; }
			get { return m_strValue; }
			}


		protected virtual string DisplayText
			{
			set { m_strValue = value; }
			get { return m_strValue; }
			}
		} //End Class
	}
