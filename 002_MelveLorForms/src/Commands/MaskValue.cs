/*
 * Copies a group of bits out of one process variable into another, shifted so the group starts at
 * bit 0 of the result. Execute requires all four settings. It uses getValue to resolve the source
 * value, the lowest bit number and the group width; the last two may be a fixed number or '@' plus
 * a variable name. It then shifts the value, copies the bits one by one with BitHelper and writes
 * the result through AppService. MaskValueCommandConverter rebuilds the command in designer code
 * through its six-argument constructor.
 */
using System;
using MelveLor.Commands;
using MelveLor.DataAccess;
using MelveLor.Services;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;

namespace MelveLor.Forms.Commands
{
	[TypeConverter(typeof(MaskValueCommandConverter))]
	[Description("Maskiert aus einer Prozessvariable eine Gruppe von Bits in eine andere Prozessvariable. Das Ergebnis beginnt immer ab Bit 0 in der Zielvariablen")]
	public class MaskValue : Command
	{
		#region properties
		private bool _avoidCache = false;
		/// <summary>
		/// Source variable name. It is always read as a variable, because Execute prefixes it with
		/// '@'.
		/// </summary>
		private string _value = "";
		private string _maskedValue = "";
		/// <summary>
		/// Lowest bit of the group, as a number or as '@' plus a variable name.
		/// </summary>
		private string _bitNumber = "";
		/// <summary>
		/// Width of the group in bits, in the same two forms.
		/// </summary>
		private string _range = "";

		private string _systemInfo = "";

		#endregion

		#region constructor/destructor
		public MaskValue()
		{
		}

		public MaskValue(string value, string maskedValue, string bitNumber, string range)
		{
			_value = value;
			_maskedValue = maskedValue;
			_bitNumber = bitNumber;
			_range = range;
		}

		public MaskValue(string value, string maskedValue, string bitNumber, string range, int depth)
		{
			_value = value;
			_maskedValue = maskedValue;
			_bitNumber = bitNumber;
			_range = range;
			_depth = depth;
		}

        /// <summary>
        /// The converter looks up this signature by reflection, so keep the two in step.
        /// </summary>
        public MaskValue(string value, string maskedValue, string bitNumber, string range, bool avoidCache, int depth)
        {
            _value = value;
            _maskedValue = maskedValue;
            _bitNumber = bitNumber;
            _range = range;
			_depth = depth;
			_avoidCache = avoidCache;
        }

		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion

		/// <summary>
		/// Resolves a parameter to a double. Text not starting with '@' is parsed with en-US rules.
		/// Otherwise the rest is a variable name, and the variable must be valid and hold a
		/// non-null value convertible to double. Any exception gives false instead of escaping.
		/// </summary>
		private bool getValue(string parameter, out double value)
		{
			bool success = false;
			value = 0;
			System.Globalization.CultureInfo cultureEn = new System.Globalization.CultureInfo(1033);
			System.Globalization.NumberFormatInfo numberFormatInfo = cultureEn.NumberFormat;
			try
			{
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
			_systemInfo = "MaskValue: ";
			if (_value == "" || _maskedValue == "" || _bitNumber == "" || _range == "")
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not set");
				return;
			}

			double val = 0;
			// Prefixing '@' makes the source a variable read even if its name looks like a number.
			bool success = getValue("@" + _value, out val);
			double bitNo = 0;
			bool success1 = getValue(_bitNumber, out bitNo);
			double range = 0;
			bool success2 = getValue(_range, out range);

			if (!success || !success1 || !success2)
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not valid");
				return;
			}

			try
			{
				// The cast truncates toward zero, so a source of 7.9 is treated as 7.
				int valInt = (int)val;

				int bitNoInt = (int)bitNo;

				// The arithmetic right shift brings the chosen lowest bit to position 0. C# uses
				// only the low five bits of the count, so a bit number of 33 acts like 1. Example:
				// 180 (10110100) with bit number 2 gives 45 (101101).
				int bitMask = valInt >> bitNoInt;

				int valNew = 0; // value to be set

				// Copies bits 0 to range-1 of the shifted value and leaves the higher bits zero,
				// so range 3 on 45 keeps 101 and writes 5. A fractional range of 2.5 still runs i
				// = 0, 1, 2, and a zero or negative range writes 0.
				for (int i = 0; i < range; i++)
				{
					bool bit = BitHelper.GetBit(bitMask, (short)i);
					if (bit)
					{
                        valNew = BitHelper.SetBit(valNew, (short)i, true);
					}
					else
					{
						valNew = BitHelper.SetBit(valNew, (short)i, false);
					}

				}

				// Written as an Int32 to the variable named by MaskedValue.
				AppService.VWSet(_maskedValue, valNew);

			}
			catch
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " one of the parameters is not valid");
				return;
			}
		}

		/// <summary>
		/// Formats all 32 bits, most significant first; 5 gives 29 zeros followed by 101.
		/// </summary>
		private String ToBin(int nNum)
		{
			//Return a formatted binary string
			int i = 0;
			System.Text.StringBuilder strb = new System.Text.StringBuilder();
			for (i = 0; i < 32; i++)
			{
				if (((nNum >> (31 - i)) & 1) == 1)
				{
					strb.Append('1');
				}
				else
				{
					strb.Append('0');
				}
			}

			string retVal = strb.ToString();
			return retVal;
		}


		#region properties

		/// <summary>
		/// Gets or sets the value variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Name der Prozessvariablen, aus der die Bitgruppe ausmaskiert wird")]
		[DefaultValue("")]
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// Gets or sets the maskedValue variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Name der Prozessvariablen, in die das Ergebnis der Operation geschrieben wird.")]
		[DefaultValue("")]
		public string MaskedValue
		{
			get
			{
				return _maskedValue;
			}
			set
			{
				_maskedValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the bitNumber variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Legt das unterste Bit der zu maskierenden Bitgruppe fest  (fester Wert oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		public string BitNumber
		{
			get
			{
				return _bitNumber;
			}
			set
			{
				_bitNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the range variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Legt die Größe der Bitgruppe fest (fester Wert oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		public string Range
		{
			get
			{
				return _range;
			}
			set
			{
				_range = value;
			}
		}

		/// <summary>
		/// Used by getValue for every variable read.
		/// </summary>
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

		/// <summary>
		/// Copies all settings, including the inherited depth, through the constructor the
		/// converter uses.
		/// </summary>
		public override object Clone()
		{
			MaskValue command = new MaskValue(_value, _maskedValue, _bitNumber, _range, _avoidCache, _depth);
			return command;
		}
	}

	class MaskValueCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is MaskValue)
			{
				MaskValue option = (MaskValue)value;
				// Argument order must match the constructor: value, maskedValue, bitNumber, range,
				// avoidCache, depth.
				ConstructorInfo constructor = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int) });
				if (constructor != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,
						new object[] { option.Value, option.MaskedValue, option.BitNumber, option.Range, option.AvoidCache, option.Depth });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
