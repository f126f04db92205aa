/*
 * Holds the four colours for the major and minor grid lines on the X and Y axes of a trend chart,
 * shown as an expandable property in the designer. Each setter raises PropertyChanged with its
 * property name only when the colour actually changes, so listeners can react to real edits.
 * ToString builds the one-line summary shown next to the collapsed property.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Summary description for TrendGrid.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class TrendGrid : INotifyPropertyChanged
	{
		/// <summary>
		/// These starting values must match the DefaultValue attributes on the properties,
		/// otherwise the designer treats an untouched grid as changed and serializes the colours.
		/// </summary>
		private Color colorXMajor = Color.Black;
		private Color colorXMinor = Color.Gray;
		private Color colorYMajor = Color.Black;
		private Color colorYMinor = Color.Gray;

		public TrendGrid()
		{
		}

		#region Public Properties

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "Black")]
		[Description("Legt die Farbe der Hauptgitternetzlinien auf der Zeitachse fest")]
		public Color ColorXMajor
		{
			get { return colorXMajor;}
			set
			{
				// Comparing first means assigning the colour already set raises no event.
				if (colorXMajor != value)
				{
					colorXMajor = value;
					// The property name is passed as a literal string, so it has to be kept in
					// step if the property is renamed.
					if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ColorXMajor"));
				}
			}
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Legt die Farbe der Nebengitternetzlinien auf der Zeitachse fest")]
		[DefaultValue(typeof(Color), "Gray")]
		public Color ColorXMinor
		{
			get { return colorXMinor; }
			set
			{
				if (colorXMinor != value)
				{
					colorXMinor = value;
					if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ColorXMinor"));
				}
			}
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Legt die Farbe der Hauptgitternetzlinien auf der Werteachse fest")]
		[DefaultValue(typeof(Color), "Black")]
		public Color ColorYMajor
		{
			get { return colorYMajor; }
			set
			{
				if (colorYMajor != value)
				{
					colorYMajor = value;
					if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ColorYMajor"));
				}
			}
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Legt die Farbe der Nebengitternetzlinien auf der Werteachse fest")]
		[DefaultValue(typeof(Color), "Gray")]
		public Color ColorYMinor
		{
			get { return colorYMinor; }
			set
			{
				if (colorYMinor != value)
				{
					colorYMinor = value;
					if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ColorYMinor"));
				}
			}
		}

		#endregion Public Properties

		/// <summary>
		/// Raised by each colour setter with that property's name, for example "ColorYMinor".
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;	// interface INotifyPropertyChanged

		/// <summary>
		/// Produces "X: major, minor; Y: major, minor"; with the initial colours this is "X: Black,
		/// Gray; Y: Black, Gray".
		/// </summary>
		public override string ToString()
		{
			ColorConverter tc = new ColorConverter();
			string s = "X: ";
			// Named colours appear by name. Other colours appear as ColorConverter's component
			// text wrapped in parentheses, which keeps their inner separators apart from the ", "
			// and "; " used here.
			if (colorXMajor.IsNamedColor)	s += tc.ConvertToString(colorXMajor);
			else							s += string.Format("({0})", tc.ConvertToString(colorXMajor));
			s += ", ";
			if (colorXMinor.IsNamedColor)	s += tc.ConvertToString(colorXMinor);
			else							s += string.Format("({0})", tc.ConvertToString(colorXMinor));
			s += "; Y: ";
			if (colorYMajor.IsNamedColor)	s += tc.ConvertToString(colorYMajor);
			else							s += string.Format("({0})", tc.ConvertToString(colorYMajor));
			s += ", ";
			if (colorYMinor.IsNamedColor)	s += tc.ConvertToString(colorYMinor);
			else							s += string.Format("({0})", tc.ConvertToString(colorYMinor));
			return s;
		}
	}
}
