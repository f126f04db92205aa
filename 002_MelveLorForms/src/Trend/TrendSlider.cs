/*
 * Wraps the Slider control that drags a TrendMarker and exposes its style, image, size and
 * visibility as designer properties. Each change is reported through PropertyChanged with a
 * Properties value. While AutoSize is on, CalcSize keeps the slider at its image's size, or 40 x
 * 40 without an image, and Size cannot be set by hand. The owning TrendMarker positions the inner
 * slider through VWSlider and relays BeginInit and EndInit to it.
 */
using MelveLor;
using System;
using System.Drawing;
using System.ComponentModel;



namespace MelveLor.Forms.Trend
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class TrendSlider
	{
		private bool visible;

		private TrendChart parentTrend;
		
		#region Konstruktoren

		/// <summary>
		/// The slider starts at 50 x 50 and keeps that size until AutoSize, Image or Style triggers
		/// CalcSize.
		/// </summary>
		public TrendSlider(TrendChart pTrend, TrendMarker pMarker)
		{
            parentTrend = pTrend;
			vwSlider.Size = new Size(50, 50);
			vwSlider.VWItem.Name = "__UNLINKED_I4";
			vwSlider.VWItem.Attach();
		}


        internal void BeginInit()
        {
            vwSlider.BeginInit();            
        }

        internal void EndInit()
        {
            vwSlider.EndInit();
        }

		#endregion // Konstruktoren

        #region Properties

        internal Slider VWSlider
        {
            get { return vwSlider; }
        }

        [
        Description("Legt die grafische Oberfläche des Schiebereglerknopfes fest")
        ]
        public SliderStyles Style
        {
            get { return vwSlider.SliderStyle; }
            // Raises Style even when the value is unchanged, after CalcSize may already have
            // raised Size.
            set
            {
                vwSlider.SliderStyle = value;
                this.CalcSize();
                FirePropertyChanged(Properties.Style);
            }
        }
        /// <summary>
        /// The designer writes Style to code only when it differs from Graphical.
        /// </summary>
        private bool ShouldSerializeStyle()
		{
			return !(vwSlider.SliderStyle == SliderStyles.Graphical);
		}

		private void ResetStyle()
		{
			this.Style = SliderStyles.Graphical;
		}

        [
        Description("Legt fest, ob der Schieberegler sichtbar sein soll"),
        DefaultValue(false)
        ]
        public bool Visible
        {
            get { return visible; }
            set
            {
                // Mirrors visibility onto the inner slider. TrendMarker listens for this change to
                // switch itself on.
                if (visible != value)
                {
                    visible = value;
                    vwSlider.Visible = value;
                    FirePropertyChanged(Properties.Visible);
                }
            }
        }

		[
		DefaultValue(5),
		Description("Legt einen zusätzlichen Abstand zwischen Diagrammfläche und Schieberegler fest")
		]
		public int PlotAreaPitch
		{
			get { return plotAreaPitch; }
			set
			{
				plotAreaPitch = value;
				FirePropertyChanged(Properties.PlotAreaPitch);
			}
		}
		private int plotAreaPitch = 5;

		
        [
        DefaultValue(null),
        Description("Legt die Grafik fest, die den Schieberegler darstellt")
        ]
        public Image Image
        {
            get { return vwSlider.Image; }
            set
            {
                vwSlider.Image = value;
                this.CalcSize();
                FirePropertyChanged(Properties.Image);
            }
        }

        [
        DefaultValue(typeof(Size), "40, 40"),
        Description("Legt die Größe des Schieberegler fest")
        ]
		public Size Size
		{
			get { return vwSlider.Size; }
			set
			{
				// Has no effect while AutoSize is on: assigning 60 x 60 keeps the size CalcSize
				// chose. An unchanged value raises nothing either.
				if (vwSlider.Size != value && !this.autoSize)
				{
					vwSlider.Size = value;
					FirePropertyChanged(Properties.Size);
				}
			}
		}

		[
		Description("Legt fest, ob der Schieberegler beim Laden einer Grafik entsprechend verkleinert/vergrößert wird"),
		DefaultValue(true)
		]
		public bool AutoSize
		{
			get { return autoSize; }
			set
			{
				if(autoSize != value)
				{
					autoSize = value;
					this.CalcSize();
					FirePropertyChanged(Properties.AutoSize);
				}
			}
		}
		private bool autoSize = true;

        #endregion //Properties

		#region Interne Properties zur Übergabe an die Datenbank
		internal enum Properties
		{
			AutoSize,
			Image,
			PlotAreaPitch,
			Size,
			Style,
			Visible
		}

		#region Event-Deklarationen
		internal delegate void PropertyChangedHandler(object sender, Properties p);
		#endregion //Event-Deklarationen

		internal event PropertyChangedHandler PropertyChanged;

		private void FirePropertyChanged(Properties p)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, p);
			}
		}
		private Slider vwSlider = new Slider();
		#endregion //Interne Properties zur Übergabe an die Datenbank

		#region Internal methods
		/// <summary>
		/// Does nothing while AutoSize is off, so switching AutoSize off keeps the current size.
		/// Otherwise a 32 x 48 image gives 32 x 48, and no image gives 40 x 40. Size is raised only
		/// on an actual change.
		/// </summary>
		internal void CalcSize()
		{
			if (this.autoSize)
			{
				Size newsize;
				if (vwSlider.Image != null)
				{
					newsize = vwSlider.Image.Size;
				}
				else
				{
					newsize = new Size(40, 40);
				}
				if (vwSlider.Size != newsize)
				{
					vwSlider.Size = newsize;
					FirePropertyChanged(Properties.Size);
				}
			}
		}
		#endregion //Internal methods
		#region Private Methods
		/// <summary>
		/// Empty while the slider is hidden. Otherwise the text is the style, "AutoSize; " when
		/// that is on, and the size in parentheses, such as "Graphical; AutoSize; (40, 40)".
		/// </summary>
		public override String ToString()
		{
			SizeConverter sizeCon = new SizeConverter();

			string slider = "";
			if (visible)
			{
				string onStyle =  autoSize ? "AutoSize; ": "";
				slider = String.Format("{0}; {1}({2})",
					this.Style, onStyle, sizeCon.ConvertToString(this.Size));
			}
			return slider;
		}
		#endregion //Private Methods
	}
}
