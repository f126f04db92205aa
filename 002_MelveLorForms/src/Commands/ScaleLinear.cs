/*
 * Computes a·x + b from process variables and writes the result into another variable. Execute
 * requires all four settings. It resolves X and Y as variable names, and a and b through getValue
 * as either fixed numbers or '@' plus a variable name. It then writes a * x + b to Y through
 * AppService. A failed lookup ends in a log entry before anything is written.
 */
using System;
using MelveLor.Commands;
using MelveLor.DataAccess;
using MelveLor.Services;
using System.ComponentModel;
using System.Drawing.Design;

namespace MelveLor.Forms.Commands

{
	[TypeConverter(typeof(ScaleLinearCommandConverter))]
	[Description("Rechnet den Wert einer Prozessvariablen anhand einer Geradengleichung um. Das Ergebnis wird auf eine andere Prozessvariable geschrieben")]
	public class ScaleLinear : Command
	{
		#region properties

		private bool _avoidCache = false;
		/// <summary>
		/// Source variable name; Execute always reads it as a variable.
		/// </summary>
		private string _x = "";
		/// <summary>
		/// Target variable name. It is also read before the write, so it must be a valid item that
		/// currently holds a value.
		/// </summary>
		private string _y = "";

		/// <summary>
		/// Factor applied to x: a fixed number or '@' plus a variable name.
		/// </summary>
		private string _a = "";
		/// <summary>
		/// Offset added after the multiplication, in the same two forms.
		/// </summary>
		private string _b = "";

		private string _systemInfo = "";

		#endregion

		#region constructor/destructor
		public ScaleLinear()
		{
		}

		public ScaleLinear(string X, string Y, string a, string b)
		{
			_x = X;
			_y = Y;
			_a = a;
			_b = b;
		}

		public ScaleLinear(string X, string Y, string a, string b, int depth)
		{
			_x = X;
			_y = Y;
			_a = a;
			_b = b;
			_depth = depth;
		}

        public ScaleLinear(string X, string Y, string a, string b, bool avoidCache, int depth)
        {
            _x = X;
            _y = Y;
            _a = a;
            _b = b;
            _depth = depth;
			_avoidCache = avoidCache;
        }

		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion

		/// <summary>
		/// Text not starting with '@' is parsed as a double with en-US rules. A leading '@' names a
		/// variable that must be valid and hold a non-null value convertible to double. Any
		/// exception gives false.
		/// </summary>
		private bool getValue(string parameter, out double value)
		{
			bool success = false;
			value = 0;
			System.Globalization.CultureInfo cultureEn = new System.Globalization.CultureInfo(1033);
			System.Globalization.NumberFormatInfo numberFormatInfo = cultureEn.NumberFormat;
			try
			{
				// Indexing an empty parameter throws, and the catch returns false; Execute rules
				// this out by checking for empty settings first.
				if (parameter[0] != '@')
				{
					// parameter is a value
					success = Double.TryParse(parameter, System.Globalization.NumberStyles.Any, cultureEn as IFormatProvider, out value);
				}
				else
				{
					// parameter ist a variable
					string itemName = parameter.TrimStart('@');


					DataAccess.ItemInfo itemInfo = new DataAccess.ItemInfo(itemName);
					if (!(itemInfo.IsValid))
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": item " + itemName + " is invalid");
						return false;
					}

					object val = AppService.VWGet(itemName, _avoidCache);
					if (val == null)
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.DataAccess, _systemInfo + "Item: " + itemName + " itemvalue is null");
						return false;
					}

					value = Convert.ToDouble(val);
					success = true;
				}
			}
			catch
			{
				success = false;
			}

			return success;
		}

		public override void Execute()
		{
			_systemInfo = "ScaleLinear: ";

			if (_x == "" || _y == "" || _a == "" || _b == "")
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not set");
				return;
			}

			double valX = 0;
			// The '@' prefix turns X and Y into variable reads even if their names look like
			// numbers.
			bool success = getValue("@" + _x, out valX);
			double valY = 0;
			// Y's current value serves only as a check. A missing or null target stops the command
			// here, and the value is replaced below.
			bool success1 = getValue("@" + _y, out valY);
			double a = 0;
			bool success2 = getValue(_a, out a);
			double b = 0;
			bool success3 = getValue(_b, out b);

			if (!success || !success1 || !success2 || !success3)
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not valid");
				return;
			}

			try
			{
				// Example: x = 20, a = 0.5, b = -4 gives y = 6. The arithmetic is plain double
				// math, so an x of NaN or infinity passes straight through.
				valY = a * valX + b;
				// Written as a double.
				AppService.VWSet(_y, valY);
			}
			catch
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not valid");
				return;
			}
		}


		#region properties

		/// <summary>
		/// Gets or sets the x variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Description("Name der Prozessvariablen, deren Wert umgerechnet werden soll\n")]
		public string X
		{
			get
			{
				return _x;
			}
			set
			{
				_x = value;
			}
		}

		/// <summary>
		/// Gets or sets the y variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Name der Prozessvariablen, auf die der umgerechnete Wert geschrieben werden soll.\n")]
		[DefaultValue("")]
		public string Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y = value;
			}
		}

		/// <summary>
		/// Gets or sets the a variable.
		/// </summary>
		[DefaultValue("")]
		[Description("Wert für die Geradensteigung. \nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string a
		{
			get
			{
				return _a;
			}
			set
			{
				_a = value;
			}
		}

		/// <summary>
		/// Gets or sets the b variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Wert für den Geradenoffset.\nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden")]
		[DefaultValue("")]
		public string b
		{
			get
			{
				return _b;
			}
			set
			{
				_b = value;
			}
		}

		[Description("")]
		[DefaultValue(false)]
		public bool AvoidCache
		{
			set
			{
				_avoidCache = value;
			}
			get
			{
				return _avoidCache;
			}
		}

		#endregion

		public override object Clone()
		{
			// Copies all four names and values, the cache flag and the inherited depth into a new
			// command.
			ScaleLinear command = new ScaleLinear(_x, _y, _a, _b, _avoidCache, _depth);
			return command;
		}

	}
}
