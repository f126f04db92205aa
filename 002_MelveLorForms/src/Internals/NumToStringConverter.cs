/*
 * Turns a typed value into display text for a form field, given a data-type tag, a count of
 * implied decimal places and a display format. The public FormatValueString overloads take either
 * a raw value or an Item, which has unit conversion applied first. They switch on the data type
 * and hand off to one private formatter per numeric width. GetDesignDefault takes the same route
 * with bDefault set to true, so it returns placeholder text sized to the type instead of a real
 * value. For integer types nDecPoint works as a scaling: the stored value is divided by
 * 10^nDecPoint before printing. Float and double values are printed unscaled, with nDecPoint used
 * as the precision.
 */
using System;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using System.Text;

namespace MelveLor.Forms.Internals
{
	public class NumToStringConverter
	{
		/// <summary>
		/// Returns marker strings instead of throwing: one for null, one for an unknown type and
		/// one for any exception raised while converting.
		/// </summary>
		public static string FormatValueString(Object val, DataTypes type, int nDecPoint, Format format)
		{
			// Null is caught before any Convert call, so it never reaches the catch below.
			if (val == null)
			{
				return "unassigned value";
			}

			// Exceptions from the Convert calls land in the catch below. For example, 300 tagged
			// VT_I1 in Binary format overflows Convert.ToSByte and yields "FORMAT ERROR".
			try
			{
				switch (type)
				{
					case DataTypes.VT_BOOL:
						// Booleans are shown as the digits 1 and 0, not as True and False.
						return (Convert.ToBoolean(val) ? "1" : "0");
					case DataTypes.VT_BSTR:
						return val.ToString();
					case DataTypes.VT_DATE:
						// The no-argument ToString uses the current culture's date and time
						// pattern.
						return Convert.ToDateTime(val).ToString();
					case DataTypes.VT_I1:
						return FormatSByteString(val, format, nDecPoint, false);
					case DataTypes.VT_UI1:
						return FormatByteString(val, format, nDecPoint, false);
					case DataTypes.VT_I2:
						return FormatShortString(val, format, nDecPoint, false);
					case DataTypes.VT_UI2:
						return FormatUShortString(val, format, nDecPoint, false);
					case DataTypes.VT_I4:
					// VT_I4 and VT_INT share one formatter, as do VT_UI4 and VT_UINT below.
					case DataTypes.VT_INT:
						return FormatIntString(val, format, nDecPoint, false);
					case DataTypes.VT_UI4:
					case DataTypes.VT_UINT:
						return FormatUIntString(val, format, nDecPoint, false);
					case DataTypes.VT_R4:
						return FormatFloatString(val, format, nDecPoint, false);
					case DataTypes.VT_R8:
						return FormatDoubleString(val, format, nDecPoint, false);
					// Any tag not listed, including every type without a case here, gives this
					// marker text.
					default:
						return "INVALID ITEM";
				}				
			}
			catch
			{
				return "FORMAT ERROR";
			}
		}

		/// <summary>
		/// Formats what the item currently holds. When UnitConversion is set, the out parameter of
		/// CalculateValue replaces val before formatting. The decimal count always comes from
		/// CalculatedDecPoint.
		/// </summary>
		public static string FormatValueString(Item item, Format format)
		{			
			object val = item.EditableValue;
			if (item.UnitConversion)
			{
				item.CalculateValue(item.EditableValue, out val);
			}
		
			return FormatValueString(val, item.DataType, item.CalculatedDecPoint, format);
		}

		/// <summary>
		/// bDesign selects placeholder text instead of the item's value.
		/// </summary>
		public static string FormatValueString(Item item, Format format, bool bDesign)
		{
			if (bDesign)
				return GetDesignDefault(item.DataType, item.CalculatedDecPoint, format);
			else
				return FormatValueString(item, format);
		}

		/// <summary>
		/// Builds sample text for a type, for use when no real value is shown. Numeric types pass a
		/// zero value with bDefault true, so each formatter returns a fixed-width pattern shaped by
		/// nDecPoint. Unlike FormatValueString, there is no try/catch here.
		/// </summary>
		public static string GetDesignDefault(DataTypes type, int nDecPoint, Format format)
		{
			switch (type)
			{
				case DataTypes.VT_BOOL:
					return "0";
				case DataTypes.VT_BSTR:
					return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				case DataTypes.VT_DATE:
					// Uses the current time, so this sample changes on every call.
					return DateTime.Now.ToString();
				case DataTypes.VT_I1:
					return FormatSByteString(0, format, nDecPoint, true);
				case DataTypes.VT_UI1:
					return FormatByteString(0, format, nDecPoint, true);
				case DataTypes.VT_I2:
					return FormatShortString(0, format, nDecPoint, true);
				case DataTypes.VT_UI2:
					return FormatUShortString(0, format, nDecPoint, true);
				case DataTypes.VT_I4:
				case DataTypes.VT_INT:
					return FormatIntString(0, format, nDecPoint, true);
				case DataTypes.VT_UI4:
				case DataTypes.VT_UINT:
					return FormatUIntString(0, format, nDecPoint, true);
				case DataTypes.VT_R4:
					return FormatFloatString(0, format, nDecPoint, true);
				case DataTypes.VT_R8:
					return FormatDoubleString(0, format, nDecPoint, true);
				default:
					return "INVALID ITEM";
			}
		}

		public static string GetDesignDefault(Item item, Format format)
		{
			return GetDesignDefault(item.DataType, item.CalculatedDecPoint, format);
		}

		/// <summary>
		/// Computes 10^nDecPoint by repeated integer multiplication and prints the quotient with
		/// exactly nDecPoint fixed decimals. For example, 1234 with nDecPoint 2 gives a magnitude
		/// of 100 and the format "{0:F2}", which prints "12.34".
		/// </summary>
		private static string VirtualDecPointString(double dblNum, int nDecPoint)
		{
			if (nDecPoint >= 0)
			{
				string strFormat;
				int i;
				int nMagnitude = 1;
				for (i = 0; i < nDecPoint; i++)
				{
					nMagnitude *= 10;
				}

				// The doubled braces are escapes, so the next String.Format produces a format such
				// as "{0:F2}".
				strFormat = "{{0:F{0}}}";
				strFormat = String.Format(strFormat, nDecPoint);

				return String.Format(strFormat, dblNum / nMagnitude);
			}
			else
			{
				// This marker uses an underscore, unlike the "FORMAT ERROR" text returned
				// elsewhere.
				return "FORMAT_ERROR";
			}
		}

		/// <summary>
		/// Each format case first checks bDefault: false formats the real value, true returns a
		/// placeholder fitted to a signed 8-bit number. Formats without a case fall through to the
		/// final return.
		/// </summary>
		private static string FormatSByteString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						// AutoFloat scales before printing. For example, -125 with nDecPoint 1
						// becomes -12.5 under the general format.
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						// A zero or negative nDecPoint prints the integer unscaled. A positive one
						// goes through VirtualDecPointString.
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{
						// The placeholder is a sign plus at most three digits. For nDecPoint 1 or
						// 2, four characters follow the "-", with the point at position 4 -
						// nDecPoint. nDecPoint 1 gives "-00.0" and nDecPoint 2 gives "-0.00".
						if (nDecPoint <= 0 || nDecPoint >= 3)
							return "-000";
						else
						{							
							StringBuilder sb = new StringBuilder("-");
							for (int i = 1; i <= 1 + 3; i++)
							{
								if (i == 3 + 1 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}
							
							return sb.ToString();
						}
					}
				// The X format on an sbyte prints its own width in two's complement, so -1 gives
				// "FF". The placeholder is likewise two characters wide.
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BB";
				case Format.Binary:
					// This conversion runs before the bDefault check, so placeholders also pass
					// through it, with zero. A value outside -128..127 throws OverflowException.
					sbyte num2 = Convert.ToSByte(Convert.ToInt32(val));

					if (!bDefault)
					{
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 8; i++)
							sb.Append(((num2 >> (7 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "00000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						// The scaled value is printed with nDecPoint mantissa decimals. For
						// example, 12 with nDecPoint 1 becomes 1.2, which prints as "1.2E+000".
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);

						return String.Format(strFormat, num / div);
					}
					else
					{
						// nDecPoint 1 or 2 adds a point and that many zeros. nDecPoint 2 gives
						// "-0.00E+000", and any other value gives "-0E+000".
						StringBuilder sb = new StringBuilder("-0");
						if (nDecPoint > 0 && nDecPoint < 3)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		/// <summary>
		/// Same layout as the sbyte formatter, but the placeholders carry no sign because the type
		/// is unsigned.
		/// </summary>
		private static string FormatByteString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{
						// The loop writes four characters with the point at index 3 - nDecPoint.
						// nDecPoint 1 gives "00.0" and nDecPoint 2 gives "0.00".
						if (nDecPoint <= 0 || nDecPoint >= 3)
							return "000";
						else
						{
							StringBuilder sb = new StringBuilder();
							for (int i = 0; i <= 3; i++)
							{
								if (i == 3 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BB";
				case Format.Binary:
					// Negative values and values above 255 make Convert.ToByte throw
					// OverflowException.
					byte num2 = Convert.ToByte(Convert.ToInt32(val));

					if (!bDefault)
					{
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 8; i++)                         
							sb.Append(((num2 >> (7 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "00000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);

						return String.Format(strFormat, num / div);
					}
					else
					{
						// Unsigned, so the pattern starts at "0" with no minus sign. For example,
						// nDecPoint 1 gives "0.0E+000".
						StringBuilder sb = new StringBuilder("0");
						if (nDecPoint > 0 && nDecPoint < 3)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		/// <summary>
		/// Sixteen-bit signed variant, with placeholders allowing five digits and a sign.
		/// </summary>
		private static string FormatShortString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			short num2 = 0;

			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{
						// Six characters follow the "-", with the point at position 6 - nDecPoint.
						// For example, nDecPoint 2 gives "-000.00".
						if (nDecPoint <= 0 || nDecPoint >= 5)
							return "-00000";
						else
						{
							StringBuilder sb = new StringBuilder("-");
							for (int i = 1; i <= 1 + 5; i++)
							{
								if (i == 5 + 1 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BBBB";
				case Format.Binary:					
					// Convert.ToInt16 throws outside -32768..32767. The shift sign-extends through
					// int, and the loop reads bits 15 down to 0.
					num2 = Convert.ToInt16(val);	

					if (!bDefault)
					{											
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 16; i++)
							sb.Append(((num2 >> (15 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "0000000000000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						string s = String.Format(strFormat, num / div);
						return s;
					}
					else
					{
						StringBuilder sb = new StringBuilder("-0");
						// A point and zeros are added only for nDecPoint 1 through 4.
						if (nDecPoint > 0 && nDecPoint < 5)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		/// <summary>
		/// Sixteen-bit unsigned variant, with unsigned placeholders of up to five digits.
		/// </summary>
		private static string FormatUShortString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{						
						if (nDecPoint <= 0 || nDecPoint >= 5)
							return "00000";
						else
						{
							StringBuilder sb = new StringBuilder();
							// Six characters are written with the point at index 5 - nDecPoint.
							// For example, nDecPoint 2 gives "000.00".
							for (int i = 0; i <= 5; i++)
							{								
								if (i == 5 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();	
						}
					}
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BBBB";
				case Format.Binary:					
					// Convert.ToUInt16 throws for negative values and for values above 65535.
					ushort num2 = Convert.ToUInt16(val);

					if (!bDefault)
					{
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 16; i++)
							sb.Append(((num2 >> (15 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "0000000000000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);

						return String.Format(strFormat, num / div);
					}
					else
					{
						StringBuilder sb = new StringBuilder("0");
						if (nDecPoint > 0 && nDecPoint < 5)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}

		/// <summary>
		/// Thirty-two-bit signed variant, whose placeholders allow ten digits and a sign.
		/// </summary>
		private static string FormatIntString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{
						// Eleven characters follow the "-", with the point at position 11 -
						// nDecPoint. For example, nDecPoint 3 gives "-0000000.000".
						if (nDecPoint <= 0 || nDecPoint >= 10)
							return "-0000000000";
						else
						{
							StringBuilder sb = new StringBuilder("-");
							for (int i = 1; i <= 1 + 10; i++)
							{
								if (i == 10 + 1 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BBBBBBBB";
				case Format.Binary:
					// The mask reads all 32 bits from bit 31 down, so negative numbers print in
					// two's complement with a leading 1.
					int num2 = Convert.ToInt32(val);

					if (!bDefault)
					{
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 32; i++)
							sb.Append(((num2 >> (31 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "00000000000000000000000000000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);

						return String.Format(strFormat, num / div);
					}
					else
					{
						StringBuilder sb = new StringBuilder("-0");
						if (nDecPoint > 0 && nDecPoint < 10)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		/// <summary>
		/// Thirty-two-bit unsigned variant, with unsigned placeholders of up to ten digits.
		/// </summary>
		private static string FormatUIntString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.AutoFloat:
					if (!bDefault)
					{
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);
						return String.Format("{0:G}", num / div);
					}
					else
					{
						return "-0.00000000000000E+000";
					}
				case Format.Number:
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return String.Format("{0:F0}", val);
						else
							return VirtualDecPointString(Convert.ToDouble(val), nDecPoint);
					}
					else
					{					
						if (nDecPoint <= 0 || nDecPoint >= 10)
							return "0000000000";
						else
						{
							StringBuilder sb = new StringBuilder();
							// Eleven characters are written with the point at index 10 -
							// nDecPoint. For example, nDecPoint 3 gives "0000000.000".
							for (int i = 0; i <= 10; i++)
							{						
								if (i == 10 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.Hex:
					if (!bDefault)
						return String.Format("{0:X}", val);
					else
						return "BBBBBBBB";
				case Format.Binary:
					// Convert.ToUInt32 throws for negative input, which FormatValueString turns
					// into "FORMAT ERROR".
					uint num2 = Convert.ToUInt32(val);

					if (!bDefault)
					{
						int i = 0;
						StringBuilder sb = new StringBuilder();
						for (i = 0; i < 32; i++)
							sb.Append(((num2 >> (31 - i)) & 1) == 1 ? '1' : '0');
						return sb.ToString();
					}
					else
					{
						return "00000000000000000000000000000000";
					}
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						double num = Convert.ToDouble(val);
						double div = Math.Pow(10, nDecPoint);

						return String.Format(strFormat, num / div);
					}
					else
					{
						StringBuilder sb = new StringBuilder("0");
						if (nDecPoint > 0 && nDecPoint < 10)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		/// <summary>
		/// Float values are not scaled: nDecPoint is only the precision for F and E. There are no
		/// Hex or Binary cases, so those formats return "FORMAT ERROR".
		/// </summary>
		private static string FormatFloatString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.Number:
					if (!bDefault)
					{
						string strFormat = "{{0:F{0}}}";
						strFormat = String.Format(strFormat, nDecPoint);

						// For example, 3.14159 with nDecPoint 2 prints "3.14".
						return String.Format(strFormat, val);
					}
					else
					{
						// Seven characters follow the "-", with the point at position 7 -
						// nDecPoint. For example, nDecPoint 2 gives "-0000.00".
						if (nDecPoint <= 0 || nDecPoint >= 6)
							return "-000000";
						else
						{
							StringBuilder sb = new StringBuilder("-");
							for (int i = 1; i <= 1 + 6; i++)
							{
								if (i == 6 + 1 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.AutoFloat:
					if (!bDefault)
						return String.Format("{0:G}", val);
					else
						return "-0.00000000000000E+000";
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						return String.Format(strFormat, val);
					}
					else
					{
						StringBuilder sb = new StringBuilder("-0");
						// nDecPoint 1 through 6 adds a point and that many zeros to the mantissa.
						if (nDecPoint > 0 && nDecPoint < 7)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
		private static string FormatDoubleString(Object val, Format format, int nDecPoint, bool bDefault)
		{
			switch (format)
			{
				case Format.Number:
					if (!bDefault)
					{
						string strFormat = "{{0:F{0}}}";
						strFormat = String.Format(strFormat, nDecPoint);

						return String.Format(strFormat, val);
					}
					else
					{
						// Fourteen characters follow the "-", with the point at position 14 -
						// nDecPoint. For example, nDecPoint 2 gives "-00000000000.00".
						if (nDecPoint <= 0 || nDecPoint >= 14)
							return "-00000000000000";
						else
						{
							StringBuilder sb = new StringBuilder("-");
							for (int i = 1; i <= 14; i++)
							{
								if (i == 14 - nDecPoint)
									sb.Append('.');
								else
									sb.Append('0');
							}

							return sb.ToString();
						}
					}
				case Format.AutoFloat:
					if (!bDefault)
						return String.Format("{0:G}", val);
					else
						return "-0.00000000000000E+000";
				case Format.Scientific:
					if (!bDefault)
					{
						string strFormat = String.Format("{{0:E{0}}}", nDecPoint);
						return String.Format(strFormat, val);
					}
					else
					{
						StringBuilder sb = new StringBuilder("-0");
						// nDecPoint 1 through 17 adds a point and that many zeros to the mantissa.
						if (nDecPoint > 0 && nDecPoint < 18)
						{
							sb.Append('.');
							for (int i = 0; i < nDecPoint; i++)
							{
								sb.Append('0');
							}
						}
						sb.Append("E+000");

						return sb.ToString();
					}
			}
			return "FORMAT ERROR";
		}
	}
}
