/*
 * Solves the line y = a·x + b for x and writes the result to a process variable. Execute resolves
 * all four operands through getValue: X and Y always as variable names, a and b as numbers or
 * '@'-prefixed variable names. If any operand fails to resolve or a is zero, it logs and returns
 * without writing. Otherwise it writes (Y − b) / a to the variable named by X.
 */
using System;
using System.ComponentModel;
using MelveLor.Commands;
using MelveLor.DataAccess;
using static MelveLor.Tools;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
	[TypeConverter(typeof(ScaleReverseLinearCommandConverter))]
	[Description("Führt die über \'ScaleLinear\' beschriebene Umrechnung anhand einer Geradengleichung rückwärts aus")]
	public class ScaleReverseLinear : Command
	{
		private bool _avoidCache = false;
		/// <summary>
		/// Operands are kept as the text entered; an empty string counts as unset and makes Execute
		/// stop before reading anything.
		/// </summary>
		private string _x = "", _y = "", _a = "", _b = "", _systemInfo = "";

		public ScaleReverseLinear()
		{
		}

		public ScaleReverseLinear(string X, string Y, string a, string b)
		{
			this._x = X;
			this._y = Y;
			this._a = a;
			this._b = b;
		}

		public ScaleReverseLinear(string X, string Y, string a, string b, int depth)
		{
			this._x = X;
			this._y = Y;
			this._a = a;
			this._b = b;
			this._depth = depth;
		}

		/// <summary>
		/// ScaleReverseLinearCommandConverter looks up a constructor with exactly this parameter
		/// list, so changing the signature makes designer serialization fall back to the base
		/// converter.
		/// </summary>
		public ScaleReverseLinear(string X, string Y, string a, string b, bool avoidCache, int depth)
		{
			this._x = X;
			this._y = Y;
			this._a = a;
			this._b = b;
			this._depth = depth;
			this._avoidCache = avoidCache;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Holt den Wert für X bzw. Y aus RaldeRen
		///</summary>		
		private bool getValue(string parameter, out double value)
		{
			bool flag = false;
			value = 0.0;
			// The en-US culture (LCID 1033) makes the period the decimal separator, so "1.5"
			// parses as one and a half on any machine culture.
			CultureInfo usa = new CultureInfo(1033);
			NumberFormatInfo nfi = usa.NumberFormat;
			try
			{
				if (parameter[0] != '@') flag = double.TryParse(parameter, System.Globalization.NumberStyles.Any, usa, out value);
				else
				{
					// TrimStart drops every leading '@', so "@@name" is read as "name".
					string item = parameter.TrimStart('@');
					ItemInfo info = new ItemInfo(item);
					if (!info.IsValid)
					{
						EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": item " + item + " is invalid");
						return false;
					}
					object values = MelveLor.Services.AppService.VWGet(item, _avoidCache);
					if (values == null)
					{
						EventLog.Log(EventSource.MelveLor, EventCategory.UndefinedObject, _systemInfo + "Item: " + item + " itemvalue is null");
						return false;
					}
					value = Convert.ToDouble(values);
					flag = true;
				}
			}
			catch
			{
				flag = false;
			}
			return flag;
		}

		public override void Execute()
		{
			// Set first because getValue prefixes its log messages with it.
			_systemInfo = "ScaleReverseLinear: ";
			if (_x == "" || _y == "" || _a == "" || _b == "")
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " one of the parameters is not set");
				return;
			}
			double dblX = 0.0;
			// The '@' prefix forces X and Y to be read as variable names, never as numbers; X is
			// read only so that an invalid or null target stops the command before the write.
			bool checkX = getValue("@" + _x, out dblX);
			double dblY = 0.0;
			bool checkY = getValue("@" + _y, out dblY);
			double dblA = 0.0;
			bool checkA = getValue(_a, out dblA);
			double dblB = 0.0;
			bool checkB = getValue(_b, out dblB);
			if (!checkX || !checkY || !checkA || !checkB)
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " one of the parameters is not valid");
				return;
			}
			// Doubles do not throw on division by zero, so without this check a = 0 would write
			// Infinity or NaN into X.
			if (dblA == 0.0)
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " parameter A is 0 and not valid for this operation");
				return;
			}
			try
			{
				// Example: a = 2, b = 10, Y = 30 gives X = (30 − 10) / 2 = 10.
				dblX = (dblY - dblB) / dblA;
				MelveLor.Services.AppService.VWSet(_x, dblX);
			}
			catch
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " one of the parameters is not valid");
			}
		}

		[Description("Name der Prozessvariablen, auf die der umgerechnete Wert geschrieben werden soll")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string X
		{
			set { _x = value; }
			get { return _x; }
		}

		[Description("Name der Prozessvariablen, deren Wert umgerechnet werden soll")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Y
		{
			set { _y = value; }
			get { return _y; }
		}

		[Description("Wert für die Geradensteigung. \nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string a
		{
			set { _a = value; }
			get { return _a; }
		}

		[Description("Wert für den Geradenoffset.\nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string b
		{
			set { _b = value; }
			get { return _b; }
		}

		[DefaultValue(false)]
		[Description("")]
		public bool AvoidCache
		{
			get { return _avoidCache; }
			set { _avoidCache = value; }
		}

		/// <summary>
		/// Copies every setting through the full constructor; _systemInfo is not carried over since
		/// Execute sets it again.
		/// </summary>
		public override object Clone()
		{
			return (object)new ScaleReverseLinear(_x, _y, _a, _b,
													  _avoidCache, _depth);
		}
	}
}
