using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Result of ColorOptions.Calculate. Every colour has already been mapped to the nearest colour
	/// of the options' graphics.
	/// </summary>
	public class ColorData
	{
		public ColorData (ColorOptions options)
		{
			this.options = options;
		}

		/// <summary> Color values</summary>
		public Color buttonFace;
		public Color buttonShadow;
		public Color buttonShadowDark;
		public Color contrastButonShadow;
		public Color highlight;
		public Color lowButtonFace;
		public Color lowHighlight;
		public Color windowFrame;
		public Color windowText;
		public ColorOptions options;
	}

	/// <summary>
	/// Input for Calculate. The constructor does not set enabled or disabledTextDim, so both stay
	/// false until assigned. With only disabledTextDim set, text is drawn dimmed.
	/// </summary>
	public class ColorOptions
	{
		/// <summary> Fore- and backcolor of the control</summary>
		public Color backColor;
		public Color foreColor;

		/// <summary> Grey out on disable</summary>
		public bool disabledTextDim;

		/// <summary> Is the control enabled</summary>
		public bool enabled;

		/// <summary> Graphics to retrieve nearest color from. Need for drawBorder 
		/// </summary>
		public Graphics graphics;

		/// <summary> Is system set to high contrast mode </summary>
		public bool highContrast;

		public ColorOptions (Graphics graphics, Color foreColor, Color backColor)
		{
			this.graphics = graphics;
			this.backColor = backColor;
			this.foreColor = foreColor;
			// High contrast is read once here, so a later system switch is not seen by this
			// instance.
			this.highContrast = SystemInformation.HighContrast;
		}

		/// <summary>
		/// Calculates percentage of the value and makes simple error checking
		/// before returning the adjusted value.
		/// </summary>
		/// <param name="percentage">
		/// Percentage by which the value is to be calculated.
		/// </param>
		/// <param name="value">
		/// Value that is to be calculated by the percentage.
		/// </param>
		/// <returns>
		/// Integer value that is the adjusted (calculated) value of the percentage
		/// and value.
		/// </returns>
		public int Adjust255(float percentage, int value)
		{
			int i;
			// Only the upper bound is capped, and the fraction is dropped: 1.2 × 230 = 276 becomes
			// 255, and 1.2 × 101 = 121.2 becomes 121.
			i = (int)(percentage * value);
			if (i > 255)
			{
				return 255;
			}
			else
			{
				return i;
			}
		}

		/// <summary>
		/// Calcualtes colors for the ColorData structure
		/// </summary>
		/// <returns>Data structure with the control colors</returns>
		public ColorData Calculate()
		{
			float pct;
			ColorData d = new ColorData (this);
			d.buttonFace = backColor;

			// If backcolor is the same as a SystemColor we do a little optimization 
			// here and return the SystemColor object values
			if (backColor == SystemColors.Control)
			{
				// Color equality also compares known-colour identity, so only SystemColors.Control
				// itself takes this path, not a colour with equal ARGB.
				d.buttonShadow = SystemColors.ControlDark;
				d.buttonShadowDark = SystemColors.ControlDarkDark;
				d.highlight = SystemColors.ControlLightLight;
			}
			else if (!highContrast)
			{
				d.buttonShadow = ControlPaint.Dark (backColor);
				d.buttonShadowDark = ControlPaint.DarkDark (backColor);
				d.highlight = ControlPaint.LightLight (backColor);
			}
			else
			{
				d.buttonShadow = ControlPaint.Dark (backColor);
				d.buttonShadowDark = ControlPaint.LightLight (backColor);
				d.highlight = ControlPaint.LightLight (backColor);
			}

			// Light faces are darkened by 10 % and dark ones brightened by 20 %: (200,200,200)
			// gives (180,180,180), and (50,50,50) gives (60,60,60). The result is always opaque.
			pct = .90f;
			if (d.buttonFace.GetBrightness () < .5)
			{
				pct = 1.2f;
			}
			d.lowButtonFace = Color.FromArgb (Adjust255 (pct, d.buttonFace.R), Adjust255 (pct, d.buttonFace.G), Adjust255 (pct, d.buttonFace.B));

			pct = .90f;
			if (d.highlight.GetBrightness () < .5)
			{
				pct = 1.2f;
			}
			d.lowHighlight = Color.FromArgb (Adjust255 (pct, d.highlight.R), Adjust255 (pct, d.highlight.G), Adjust255 (pct, d.highlight.B));

			// This must follow the lowHighlight step, which is derived from the unreplaced
			// highlight.
			if (highContrast && (backColor != SystemColors.Control))
			{
				d.highlight = d.lowHighlight;
			}

			d.windowFrame = foreColor;


			// On a dark face the contrast shadow uses the lighter lowHighlight instead of
			// buttonShadow.
			if (d.buttonFace.GetBrightness () < .5)
			{
				d.contrastButonShadow = d.lowHighlight;
			}
			else
			{
				d.contrastButonShadow = d.buttonShadow;
			}

			if ((!enabled) && disabledTextDim)
			{
				d.windowText = d.buttonShadow;
			}
			else
			{
				d.windowText = d.windowFrame;
			}

			// Snapping comes last, so every derivation above works on exact colours. graphics must
			// be non-null by this point.
			d.buttonFace = Nearest (d.buttonFace);
			d.buttonShadow = Nearest (d.buttonShadow);
			d.buttonShadowDark = Nearest (d.buttonShadowDark);
			d.contrastButonShadow = Nearest (d.contrastButonShadow);
			d.windowText = Nearest (d.windowText);
			d.highlight = Nearest (d.highlight);
			d.lowHighlight = Nearest (d.lowHighlight);
			d.lowButtonFace = Nearest (d.lowButtonFace);
			d.windowFrame = Nearest (d.windowFrame);

			return d;
		}

		/// <summary>
		/// The nearest colour of the graphics. Where the graphics gives none (Mono's answer is an
		/// empty colour), the colour itself is the nearest.
		/// </summary>
		private Color Nearest (Color color)
		{
			Color nearest = graphics.GetNearestColor (color);
			return nearest.A == 0 && color.A != 0 ? color : nearest;
		}
	}
}
