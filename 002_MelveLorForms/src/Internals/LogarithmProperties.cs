/*
 * Holds the three settings of a logarithmic scale (on/off, base, helper lines) as one expandable
 * object for the property grid. Each setter raises PropertyChanged only when the value really
 * changes, so an owner can react and redraw. The ShouldSerialize/Reset pair for ShowLines tells
 * the designer when to write that value and how to restore it, and ToString supplies the collapsed
 * summary text.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Sammelkasten für die Eigenschaften, die mit der Logarithmischen Skaleneinteilung zusammwenhängen,
	/// um sie in der Eigenschaftsliste zu gruppieren.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LogarithmProperties : INotifyPropertyChanged
	{
		/// <summary>
		/// Leaves the field initialisers in effect: disabled, base 10, lines shown.
		/// </summary>
		public LogarithmProperties()
		{
		}

		public LogarithmProperties(bool enabled, int logBase, bool showLines)
		{
			_Enabled = enabled;
			_LogBase = logBase;
			_ShowLines = showLines;
		}

		bool _Enabled = false;
		[
		Description("Legt fest, ob die logarithmische Darstellung angezeigt werden soll"),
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
				// Setting the same value again notifies nobody; the null check covers the case of
				// no subscribers.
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

		int _LogBase = 10;
		/// <summary>
		/// Browsable(false) hides the base from the property grid, but it still takes part in
		/// Equals and GetHashCode.
		/// </summary>
		[
		Browsable(false),
		DefaultValue(10),
		Description("Legt die Basis des Logarithmus fest")
		]
		public int LogBase
		{
			get
			{
				return _LogBase;
			}
			set
			{
				if (_LogBase != value)
				{
					_LogBase = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("LogBase"));
					}
				}
			}
		}

		bool _ShowLines = true;
		[Description("Legt fest, ob die im logarithmischen Raster liegenden Linien zwischen den Werten angezeigt werden")
		]
		public bool ShowLines
		{
			get
			{
				return _ShowLines;
			}
			set
			{
				if (_ShowLines != value)
				{
					_ShowLines = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("ShowLines"));
					}
				}
			}
		}

		/// <summary>
		/// serialize ShowLines if Enabled==true and showLines==false (not default)
		/// </summary>
		private bool ShouldSerializeShowLines()
		{
			// Example: Enabled true and ShowLines false gives true, so the designer writes
			// ShowLines; any other combination leaves it out.
			return _Enabled && !_ShowLines;
		}

		/// <summary>
		/// restore default value for ShowLines.
		/// </summary>
		private void ResetShowLines()
		{
			// Goes through the property rather than the field so subscribers also see the reset.
			ShowLines = true;
		}

		public override string ToString()
		{
			string str = (_Enabled ? "Enabled; " : "") + (_ShowLines ? "ShowLines; " : "; ");

			// Cuts off the trailing "; " separator: both flags true gives "Enabled; ShowLines",
			// only ShowLines gives "ShowLines", and both false gives "" because "; " is cut to
			// nothing.
			return str.Substring(0, str.Length - 2);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is LogarithmProperties))
			{
				return false;
			}
			LogarithmProperties lp = (LogarithmProperties)obj;
			return _Enabled == lp._Enabled && _LogBase == lp._LogBase && _ShowLines == lp._ShowLines;
		}

		public override int GetHashCode()
		{
			// Combines the same three fields that Equals compares, so equal objects hash alike.
			return _Enabled.GetHashCode() ^ _LogBase.GetHashCode() ^ _ShowLines.GetHashCode();

		}


		public event PropertyChangedEventHandler PropertyChanged;

	}
}
