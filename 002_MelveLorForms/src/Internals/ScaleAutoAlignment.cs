using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Gruppe von für die Skaleneinteilung verwendete Eigenschaften
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ScaleAutoAlignment :  INotifyPropertyChanged 
	{
		public ScaleAutoAlignment()
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="enabled">
		/// true: automatische Einteilung verwenden, 
		/// false: keine Einteilung statt dessen die Eigenschaften ScaleAlign,
		/// RulerMajorAlign, RulerMinorAlign
		///  verwenden.
		/// </param>
		/// <param name="divisionType">
		/// Definiert die Schrittweiten, nach denen die Skaleneinteilung erfolgt.
		/// </param>
		/// <param name="scaleSpacing">
		/// minimaler Abstand zwischen zwei Skalenstrichen bezogen auf aktuelle Schriftart
		/// </param>
		/// <param name="rulerSpacing">
		/// Abstand zwischen Länglinien (in Pixeln)
		/// </param>
		public ScaleAutoAlignment(bool enabled, ScaleDivisionType divisionType, 
			double scaleSpacing, int rulerSpacing)
		{
			_Enabled = enabled;
			_DivisionType = divisionType;
			_ScaleSpacing = scaleSpacing;
			_RulerSpacing = rulerSpacing;
		}

		bool _Enabled = false;
		[
		Description("Aktiviert die automatische Skaleneinteilung"),
		DefaultValue(false)
		]
		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				// Setters raise PropertyChanged only on a real change, so assigning the current
				// value raises no event.
				if (_Enabled != value)
				{
					_Enabled = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
					}
				}
			}
		}

		ScaleDivisionType _DivisionType = ScaleDivisionType.Div1_2_5;
		[
		Description("Gibt die Schrittweiten an, die bei der automatischen Neueinteilung der Skala verwendet " +
		"werden können. \n")
		]
		public ScaleDivisionType DivisionType
		{
			get
			{
				return _DivisionType;
			}
			set
			{
				if (_DivisionType != value)
				{
					_DivisionType = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("DivisionType"));
					}

				}
			}
		}

		/// <summary>
		/// serialize DivisionType if Enabled==true and divisionType != Div1_2_5 (Default)
		/// </summary>
		private bool ShouldSerializeDivisionType()
		{
			// Division settings are written by the designer only while automatic division is
			// enabled; while disabled, a non-default value is not serialized.
			return _Enabled && _DivisionType != ScaleDivisionType.Div1_2_5;
		}

		/// <summary>
		/// restore default value for DivisionType.
		/// </summary>
		private void ResetDivisionType()
		{
			DivisionType = ScaleDivisionType.Div1_2_5;
		}

		private double _ScaleSpacing = 1.5;
		[
		Description("Gibt den minimalen Abstand zwischen zwei Skalenbeschriftungswerten bezogen auf " +
		"die aktuell verwendete Schriftart an.")
		]
		public double ScaleSpacing
		{
			get
			{
				return _ScaleSpacing;
			}
			set
			{
				if (_ScaleSpacing != value)
				{
					_ScaleSpacing = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("ScaleSpacing"));
					}
				}
			}
		}

		/// <summary>
		/// serialize ScaleSpacing if Enabled==true and scaleSpacing != 1.5 (Default)
		/// </summary>
		private bool ShouldSerializeScaleSpacing()
		{
			// Compares the double exactly against 1.5; any other value, however close, counts as
			// non-default.
			return _Enabled && _ScaleSpacing != 1.5;
		}

		/// <summary>
		/// restore default value for ScaleSpacing.
		/// </summary>
		private void ResetScaleSpacing()
		{
			ScaleSpacing = 1.5;
		}

		private int _RulerSpacing = 4;
		[
		Description("Gibt den minimalen Abstand (in Pixeln) zwischen zwei Skalenlinien an.\n")
		]
		public int RulerSpacing
		{
			get
			{
				return _RulerSpacing;
			}
			set
			{
				if (_RulerSpacing != value)
				{
					_RulerSpacing = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("RulerSpacing"));
					}
				}
			}
		}

		/// <summary>
		/// serialize RulerSpacing if Enabled==true and rulerSpacing != 4 (Default)
		/// </summary>
		private bool ShouldSerializeRulerSpacing()
		{
			return _Enabled && _RulerSpacing != 4;
		}

		/// <summary>
		/// restore default value for RulerSpacing.
		/// </summary>
		private void ResetRulerSpacing()
		{
			RulerSpacing = 4;
		}

		public override string ToString()
		{
			string str;

			// Example: enabled, Div1_2_5, ruler 4, scale 1.5 gives "Enabled; Div1_2_5; 4; 1.5";
			// when disabled the "Enabled; " prefix is left out.
			str = (_Enabled ? "Enabled; " : "") + _DivisionType.ToString() + "; "
				+ _RulerSpacing .ToString() + "; " + _ScaleSpacing .ToString();
			return str;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ScaleAutoAlignment))
			{
				return false;
			}
			ScaleAutoAlignment sa = (ScaleAutoAlignment)obj;
			// Equality compares all four settings, and GetHashCode combines the same four so equal
			// objects hash alike.
			return _DivisionType == sa._DivisionType && _Enabled == sa._Enabled && _RulerSpacing == sa._RulerSpacing
				&& _ScaleSpacing == sa._ScaleSpacing;
		}

		public override int GetHashCode()
		{
			// XOR of the member hashes; two bool fields that differ cancel in no way here because
			// only one bool is used.
			return _DivisionType.GetHashCode() ^ _Enabled.GetHashCode() ^ _RulerSpacing.GetHashCode() ^ _ScaleSpacing.GetHashCode();

		}

		public event PropertyChangedEventHandler PropertyChanged;

	}
}
