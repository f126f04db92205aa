/*
 * Draws a small triangular status marker and decides its colour from an on/off flag and an
 * optional blink state supplied by a BlinkService. Every setter that changes how the marker looks
 * raises ViewChanged, and so does each blink tick while the marker is visible and blinking is
 * enabled; the owner is expected to redraw and call OnDraw. DoBlink subscribes to the service when
 * blinking starts and unsubscribes when it stops. BlinkCycle decides whether the blink state is
 * used for the colour at all.
 */
namespace MelveLor.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using MelveLor.Services;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StateLED
    {
        public StateLED()
        {
        }

        /// <summary>
        /// Only the blink service is released here; the owner has to call this, because the class
        /// does not implement IDisposable.
        /// </summary>
        public void Dispose()
        {
            m_Blink.Dispose();
        }

        /// <summary>
        /// An empty string keeps the collapsed entry in the property grid free of summary text next
        /// to the expandable properties.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        public void OnDraw(Graphics g, Rectangle rcBounds)
        {
            if (Visible)
            {
                // The triangle's legs are one third of the bounds height, at the top-left corner:
                // with Top 10 and Bottom 40 the offset is 10 and the points are (Left,10),
                // (Left+10,10), (Left,20).
                int nOffset = (rcBounds.Bottom - rcBounds.Top) / 3;
                Point[] pointArray = new Point[3] {
                                        new Point(rcBounds.Left, rcBounds.Top),
                                        new Point(rcBounds.Left + nOffset, rcBounds.Top),
                                        new Point(rcBounds.Left, rcBounds.Top + nOffset)};

                Color clFactor = CurrentLEDColor;
                // Pen and brush are created on each draw and disposed right after filling.
                Pen pen = new Pen(clFactor);
                SolidBrush brush = new SolidBrush(clFactor);
                g.DrawPolygon(pen, pointArray);
                g.FillPolygon(brush, pointArray);
                pen.Dispose();
                brush.Dispose();
            }
        }

        [Description("Ereignis, das einen Anzeigewechsel meldet")]
        public event EventHandler ViewChanged;

        private bool m_bOn;
        private bool m_bBlinkOn;
        private bool m_bDoBlink;
        private bool m_bVisible;

        private BlinkService m_Blink = new BlinkService();
        private int m_nBlinkCycle = 1;
        private Color m_ColorOff = Color.White;
        private Color m_ColorOn = SystemColors.ControlDark;
        private bool m_bBlinkActive = true;

        [Description("Legt fest, ob die LED sichtbar sein soll")]
        [DefaultValue(false)]
        public bool Visible
        {
            get { return m_bVisible; }
            // ViewChanged is raised even when the new value equals the old one.
            set
            {
                m_bVisible = value;
                FireViewChanged();
            }
        }

        [Description("Angabe des Blinkzyklus")]
        [DefaultValue(1)]
        public int BlinkCycle
        {
            get { return m_nBlinkCycle; }
            // A cycle of zero or less turns off blink colouring in CurrentLEDColor, but the value
            // is passed to the service only when blinking starts, so a change made while the
            // marker is blinking does not reach the running service.
            set
            {
                m_nBlinkCycle = value;
                if (m_nBlinkCycle > 0)
                {
                    m_bBlinkActive = true;
                }
                else
                {
                    m_bBlinkActive = false;
                }
            }
        }

        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "White")]
        [Description("Farbe der LED bei zurückgesetztem Prozessvariablenwert und Monitorbit")]
        public Color ColorOff
        {
            get { return m_ColorOff; }
            set
            {
                m_ColorOff = value;
                FireViewChanged();
            }
        }

        [DefaultValue(typeof(Color), "ControlDark")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Farbe der LED bei gesetztem Prozessvariablenwert und Monitorbit")]
        public Color ColorOn
        {
            get { return m_ColorOn; }
            set
            {
                m_ColorOn = value;
                FireViewChanged();
            }
        }

        [DefaultValue(false)]
        [Browsable(false)]
        [Description("Legt fest, ob die LED die in der Eigenschaft 'ColorOn' angegebene Farbe anzeigen soll")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool On
        {
            get { return m_bOn; }
            set
            {
                m_bOn = value;
                FireViewChanged();
            }
        }

        private bool m_bIsBlinking;

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Legt fest, ob die LED blinken soll")]
        public bool DoBlink
        {
            get { return m_bDoBlink; }
            set
            {
                // The old value is kept so that only real transitions act: false to true
                // subscribes and enables the service with the current cycle, true to false
                // unsubscribes, disables it and sets its cycle to 0; setting the same value again
                // changes nothing.
                m_bIsBlinking = m_bDoBlink;
                m_bDoBlink = value;
                if (m_bDoBlink == true && m_bIsBlinking == false)
                {
                    m_Blink.BlinkCycle = m_nBlinkCycle;
                    m_Blink.DoBlink += new BlinkHandler(OnDoBlink);
                    m_Blink.Enabled = true;
                }
                else if (m_bDoBlink == false && m_bIsBlinking == true)
                {
                    m_Blink.DoBlink -= new BlinkHandler(OnDoBlink);
                    m_Blink.Enabled = false;
                    m_Blink.BlinkCycle = 0;
                }
            }
        }

        private void OnDoBlink(object sender, BlinkEventArgs e)
        {
            // The blink phase is always stored, but a redraw is requested only while the service
            // runs and the marker is visible.
            m_bBlinkOn = e.BlinkState;
            if (m_Blink.Enabled == true)
            {
                if (m_bVisible)
                {
                    FireViewChanged();
                }
            }
        }

        private Color CurrentLEDColor
        {
            get
            {
                Color clCurrentColor;
                // The blink phase picks the colour only when blinking is both active and
                // requested; for example, with BlinkCycle 0 and DoBlink true the colour still
                // follows On.
                if (m_bBlinkActive == true)
                {
                    if (m_bDoBlink == true)
                    {
                        clCurrentColor = m_bBlinkOn ? ColorOn : ColorOff;
                    }
                    else
                    {
                        clCurrentColor = m_bOn ? ColorOn : ColorOff;
                    }
                }
                else
                {
                    clCurrentColor = m_bOn ? ColorOn : ColorOff;
                }
                return clCurrentColor;
            }
        }

        /// <summary>
        /// Handlers are called in the same thread, with empty EventArgs.
        /// </summary>
        private void FireViewChanged()
        {
            if (ViewChanged != null)
            {
                ViewChanged(this, new EventArgs());
            }
        }
    }
}
