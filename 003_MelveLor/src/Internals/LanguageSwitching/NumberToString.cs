/*
 * Turns item values into display strings based on their OPC data type, a decimal-point count and a
 * NumberFormat. In design mode it instead returns fixed zero-filled placeholders of typical width.
 * FormatValueString converts the value to the .NET type that matches the OPC tag and passes it to
 * one private per-type formatter. GetDesignDefault calls the same formatters with bDefault true,
 * which makes them build templates instead of formatting a number. Integer formatters treat
 * nDecPoint as a virtual decimal point that divides the raw value by a power of ten, while the
 * float and double formatters use it as a count of fraction digits.
 */
using System;
using System.Text;
using MelveLor.Internals.DataAccess;
using Next_Generation_Driver;

namespace MelveLor.Internals.LanguageSwitching
{
    class NumberToString
    {
        internal NumberToString()
        {
        }

        /// <summary>
        /// Each value is narrowed with Convert before formatting. The one- and two-byte signed
        /// cases go through Convert.ToInt32 first. So VT_I1 with 200 becomes 200, then
        /// Convert.ToSByte throws OverflowException, and the caller gets "FORMAT ERROR". Booleans
        /// render as "1" or "0", and tags without a case return "INVALID ITEM".
        /// </summary>
        internal static string FormatValueString (object val, OPCDataTypes type, int nDecPoint, NumberFormat format)
        {

            try 
            {

                switch (type) 
                {

                    case OPCDataTypes.VT_BOOL :
                        return Convert.ToBoolean (val) ? "1" : "0";

                    case OPCDataTypes.VT_BSTR :
                        return val.ToString ();

                    case OPCDataTypes.VT_DATE :
                        return Convert.ToDateTime (val).ToString ();

                    case OPCDataTypes.VT_I1 :
                        return FormatSByteString (Convert.ToSByte(Convert.ToInt32(val)), format, nDecPoint, false);

                    case OPCDataTypes.VT_UI1 :
                        return FormatByteString (Convert.ToByte(Convert.ToInt32(val)), format, nDecPoint, false);

                    case OPCDataTypes.VT_I2 :
						return FormatShortString (Convert.ToInt16(Convert.ToInt32(val)), format, nDecPoint, false);

                    case OPCDataTypes.VT_UI2 : 
						return FormatUShortString (Convert.ToUInt16(val), format, nDecPoint, false);

                    case OPCDataTypes.VT_I4 :
						return FormatIntString (Convert.ToInt32(val), format, nDecPoint, false);

                    case OPCDataTypes.VT_UI4 :
						// The uint result widens to the ulong parameter of FormatUIntString.
						return FormatUIntString(Convert.ToUInt32(val), format, nDecPoint, false);

                    case OPCDataTypes.VT_R4 :	
						return FormatFloatString (Convert.ToSingle(val), format, nDecPoint, false);

                    case OPCDataTypes.VT_R8 :	
						return FormatDoubleString (Convert.ToDouble(val), format, nDecPoint, false);

                    default :
						return ("INVALID ITEM");

				}
			} 
			catch 
			{
				// Every exception from conversion or formatting ends here, including a null val in
				// the VT_BSTR case.
				return ("FORMAT ERROR");
			}
		}

		/// <summary>
		/// When UnitConversion is set, the value shown is the one CalculateValue writes to val
		/// rather than the raw item value. The data type and DecPoint still come from the item.
		/// </summary>
		internal static string FormatValueString (MelveLor.DataAccess.Item item, NumberFormat format)
		{
			object val = item.Value;
			if (item.UnitConversion)
				item.CalculateValue (item.Value, out val);

            return FormatValueString(val, (OPCDataTypes)item.DataType, item.DecPoint, format);
		}

		/// <summary>
		/// With bDesign true, the item's value is never read; only its type and DecPoint shape the
		/// placeholder.
		/// </summary>
		internal static string FormatValueString (MelveLor.DataAccess.Item item, NumberFormat format, bool bDesign)
		{
			if (bDesign)
                return GetDesignDefault((OPCDataTypes)item.DataType, item.DecPoint, format);
			else
				return FormatValueString (item, format);
		}

        /// <summary>
        /// Numeric types pass 0 with bDefault true, so each formatter returns its template rather
        /// than a formatted 0.
        /// </summary>
        internal static string GetDesignDefault (OPCDataTypes type, int nDecPoint, NumberFormat format)
		{

			switch (type) 
			{

				case OPCDataTypes.VT_BOOL :
					return "0";

				case OPCDataTypes.VT_BSTR :
					return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

				case OPCDataTypes.VT_DATE :
					// This placeholder is the current time, so unlike the others it differs from
					// call to call.
					return TimeTools.Now.ToString();

				case OPCDataTypes.VT_I1 :
					return FormatSByteString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_UI1 :
					return FormatByteString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_I2 :
					return FormatShortString (0, format, nDecPoint, true);

                case OPCDataTypes.VT_UI2 :
					return FormatUShortString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_I4 :
					return FormatIntString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_UI4 :
					return FormatUIntString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_R4 :
					return FormatFloatString (0, format, nDecPoint, true);

				case OPCDataTypes.VT_R8 :
					return FormatDoubleString (0, format, nDecPoint, true);

				default :
					return ("INVALID ITEM");

			}
		}

		internal static string GetDesignDefault (MelveLor.DataAccess.Item item, NumberFormat format)
		{
			return GetDesignDefault((OPCDataTypes)item.DataType, item.DecPoint, format);
		}

		/// <summary>
		/// Builds 10^nDecPoint by repeated multiplication, divides by it, and prints exactly
		/// nDecPoint fraction digits. For example, 1234 with nDecPoint 2 gives a factor of 100,
		/// then 12.34, then "12.34". A negative nDecPoint returns "FORMAT_ERROR", spelled with an
		/// underscore.
		/// </summary>
		private static string VirtualDecPointString (double dblNum, int nDecPoint)
		{
			// virtual decimal point
			string strFormat;
			int i;
			int nFactor = 1;

			if (nDecPoint >= 0) 
			{
				for (i=0; i<nDecPoint; i++)
					nFactor *= 10;

				strFormat = string.Format ("{{0:F{0}}}", nDecPoint);
				return string.Format (strFormat, dblNum / nFactor);
			}
			else return "FORMAT_ERROR";
		}

		/// <summary>
		/// Formats a signed byte. The placeholder templates start with '-' to leave room for a
		/// sign.
		/// </summary>
		private static string FormatSByteString (sbyte sbNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{
				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", sbNum);
						else return VirtualDecPointString (sbNum, nDecPoint);
					}
					else 
					{
						// Only one or two decimals get a point in the template; any other count
						// gives the plain "-000".
						if (nDecPoint <= 0 || nDecPoint >= 3)
							return "-000";
						buf = new StringBuilder ("-");
						// For nDecPoint 1 the point lands at position 3, giving "-00.0"; for 2 it
						// lands at position 2, giving "-0.00".
						for (i=1; i<=4; i++)
						{
							if (i == 4-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", sbNum);
					else return "BB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X2}", sbNum);
					else return "BB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						for (i=0; i<8; i++)
							cat.Append (((sbNum >> (7-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "00000000";

				case NumberFormat.Binary :
					// Binary drops leading zeros. The value widens to short before conversion, so
					// a negative value prints as 16-bit two's complement.
					if (!bDefault) return Convert.ToString ((short) sbNum, 2);
					else return "00000000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						// Builds a format like "{0:E2}", so 5 with nDecPoint 2 prints "5.00E+000".
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, sbNum);
					}
					else 
					{
						buf = new StringBuilder ("-0");
						// The template adds a fraction only for one or two decimals; nDecPoint 2
						// gives "-0.00E+000".
						if (nDecPoint > 0 && nDecPoint < 3)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

				default : 
					return "FORMAT ERROR";
			}
		}

		/// <summary>
		/// Unsigned counterpart of FormatSByteString. The templates have no '-', and the
		/// placeholder loop counts from 0.
		/// </summary>
		private static string FormatByteString (byte bNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", bNum);
						else return VirtualDecPointString (bNum, nDecPoint);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 3)
							return "000";
						buf = new StringBuilder ();
						// Four positions with the point at 3-nDecPoint: nDecPoint 1 gives "00.0",
						// and nDecPoint 2 gives "0.00".
						for (i=0; i<=3; i++)
						{
							if (i == 3-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", bNum);
					else return "BB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X2}", bNum);
					else return "BB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						for (i=0; i<8; i++)
							cat.Append (((bNum >> (7-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "00000000";

				case NumberFormat.Binary :
					if (!bDefault) return Convert.ToString (bNum, 2);
					else return "00000000";

				case NumberFormat.Scientific : 
					if(!bDefault)
					{
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, bNum);
					}
					else 
					{
						buf = new StringBuilder ("0");
						if (nDecPoint > 0 && nDecPoint < 3)
						{
							buf.Append ('.'); 
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

				default : 
					return "FORMAT ERROR";
			}
		}

		/// <summary>
		/// Formats a short. Templates allow one to four decimals, against one to two for the byte
		/// types.
		/// </summary>
		private static string FormatShortString (short sNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", sNum);
						else return VirtualDecPointString (sNum, nDecPoint);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 5)
							return "-00000";
						buf = new StringBuilder ("-");
						// Six positions after the '-', with the point at 6-nDecPoint. So nDecPoint
						// 2 gives "-000.00", and counts outside 1 to 4 give "-00000".
						for (i=1; i<=6; i++)
						{
							if (i == 6-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", sNum);
					else return "BBBB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X4}", sNum);
					else return "BBBB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						for (i=0; i<16; i++)
							cat.Append (((sNum >> (15-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "0000000000000000";

				case NumberFormat.Binary :
					if (!bDefault) return Convert.ToString (sNum, 2);
					else return "00000000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, sNum);
					}
					else 
					{
						buf = new StringBuilder ("-0");
						if (nDecPoint > 0 && nDecPoint < 5)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

				default : 
					return "FORMAT ERROR";

			}
		}

		/// <summary>
		/// Unsigned counterpart of FormatShortString, with the same one-to-four-decimal limit and
		/// no sign in the templates.
		/// </summary>
		private static string FormatUShortString (ushort usNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", usNum);
						else return VirtualDecPointString (usNum, nDecPoint);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 5)
							return "00000";
						buf = new StringBuilder ();
						// Six positions with the point at 5-nDecPoint: nDecPoint 1 gives "0000.0".
						for (i=0; i<=5; i++)
						{
							if (i == 5-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", usNum);
					else return "BBBB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X4}", usNum);
					else return "BBBB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						for (i=0; i<16; i++)
							cat.Append (((usNum >> (15-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "0000000000000000";

				case NumberFormat.Binary :
					if (!bDefault) return Convert.ToString (usNum, 2);
					else return "00000000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, usNum);
					}
					else 
					{
						buf = new StringBuilder ("0");
						if (nDecPoint > 0 && nDecPoint < 5)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

				default : 
					return "FORMAT ERROR";

			}
		}

		/// <summary>
		/// Formats an int. Templates allow one to nine decimals.
		/// </summary>
		private static string FormatIntString (int nNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", nNum);
						else return VirtualDecPointString (nNum, nDecPoint);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 10)
							return "-0000000000";
						buf = new StringBuilder ("-");
						// Eleven positions after the '-', with the point at 11-nDecPoint. So
						// nDecPoint 3 gives "-0000000.000".
						for (i=1; i<=11; i++)
						{
							if (i == 11-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", nNum);
					else return "BBBBBBBB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X8}", nNum);
					else return "BBBBBBBB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						// An arithmetic right shift of the int moves bit 31-i to the bottom, so
						// all 32 bits print most significant first.
						for (i=0; i<32; i++)
							cat.Append (((nNum >> (31-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "00000000000000000000000000000000";

				case NumberFormat.Binary :
					if (!bDefault) return Convert.ToString (nNum, 2);
					else return "00000000000000000000000000000000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, nNum);
					}
					else 
					{
						buf = new StringBuilder ("-0");
						if (nDecPoint > 0 && nDecPoint < 10)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}
				
				default :
					return "FORMAT ERROR";
			}
		}

		/// <summary>
		/// Takes a ulong, so the uint values passed for VT_UI4 arrive widened. Number, Hex and
		/// Scientific format that widened value.
		/// </summary>
		private static string FormatUIntString (ulong uiNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						if (nDecPoint <= 0)
							return string.Format ("{0:F0}", uiNum);
						else return VirtualDecPointString (uiNum, nDecPoint);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 10)
							return "0000000000";
						buf = new StringBuilder ();
						// Eleven positions from index 0, with the point at 10-nDecPoint. So
						// nDecPoint 3 gives "0000000.000".
						for (i=0; i<=10; i++)
						{
							if (i == 10-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.Hex : 
					if (!bDefault) return string.Format ("{0:X}", uiNum);
					else return "BBBBBBBB";

				case NumberFormat.FullHex : 
					if (!bDefault) return string.Format ("{0:X8}", uiNum);
					else return "BBBBBBBB";

				case NumberFormat.FullBinary : 
					if (!bDefault) 
					{
						i = 0;
						StringBuilder cat = new StringBuilder ();
						// Shifting the ulong and masking keeps only the low 32 bits, printed most
						// significant first.
						for (i=0; i<32; i++)
							cat.Append (((uiNum >> (31-i)) & 1) == 1 ? '1' : '0');

						return cat.ToString ();
					}
					else return "00000000000000000000000000000000";

				case NumberFormat.Binary :
					// The value is cast to int before Convert.ToString, because the base-2
					// overloads used here take signed types.
					if (!bDefault) return Convert.ToString ((int) uiNum, 2);
					else return "00000000000000000000000000000000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						string strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, uiNum);
					}
					else 
					{
						buf = new StringBuilder ("0");
						if (nDecPoint > 0 && nDecPoint < 10)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

				default : 
					return "FORMAT ERROR";

			}
		}

		/// <summary>
		/// Formats a float. Here nDecPoint counts real fraction digits with no virtual division, so
		/// 3.14159 with 2 prints "3.14". AutoFloat uses the general "g" format.
		/// </summary>
		private static string FormatFloatString (float fNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			string strFormat;
			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						strFormat = string.Format ("{{0:F{0}}}", nDecPoint);
						return string.Format (strFormat, fNum);
					}
					else 
					{
						// The template allows one to five decimals. Seven positions after the '-',
						// with the point at 7-nDecPoint, so nDecPoint 2 gives "-0000.00".
						if (nDecPoint <= 0 || nDecPoint >= 6)
							return "-000000";
						buf = new StringBuilder ("-");
						for (i=1; i<=7; i++)
						{
							if (i == 7-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.AutoFloat :
					if (!bDefault)
						return string.Format ("{0:g}", fNum);
					else return "-0.00000e+000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, fNum);
					}
					else 
					{
						buf = new StringBuilder ("-0");
						// The Scientific template accepts up to six decimals, one more than the
						// Number template.
						if (nDecPoint > 0 && nDecPoint < 7)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

			} // end of switch format

			// Formats without a case in the switch above, such as Hex, FullHex, Binary and
			// FullBinary, reach this return.
			return "FORMAT ERROR";
		}
		
		/// <summary>
		/// Double counterpart of FormatFloatString, with wider templates.
		/// </summary>
		private static string FormatDoubleString (double dblNum, NumberFormat format, int nDecPoint, bool bDefault)
		{

			string strFormat;
			int i;
			StringBuilder buf;

			switch (format) 
			{

				case NumberFormat.Number :
					if (!bDefault)
					{
						strFormat = string.Format ("{{0:F{0}}}", nDecPoint);
						return string.Format (strFormat, dblNum);
					}
					else 
					{
						if (nDecPoint <= 0 || nDecPoint >= 14)
							return "-00000000000000";
						buf = new StringBuilder ("-");
						// Fourteen positions after the '-', with the point at 14-nDecPoint for one
						// to thirteen decimals. So nDecPoint 4 gives "-000000000.0000".
						for (i=1; i<=14; i++)
						{
							if (i == 14-nDecPoint)
								buf.Append ('.');
							else buf.Append('0');
						}
						return buf.ToString ();
					}

				case NumberFormat.AutoFloat :
					if (!bDefault)
						return string.Format ("{0:g}", dblNum);
					else return "-0.0000000000000e+000";

				case NumberFormat.Scientific : 
					if (!bDefault)
					{
						strFormat = string.Format ("{{0:E{0}}}", nDecPoint);
						return string.Format (strFormat, dblNum);
					}
					else 
					{
						buf = new StringBuilder ("-0");
						// The Scientific template accepts up to seventeen decimals.
						if (nDecPoint > 0 && nDecPoint < 18)
						{
							buf.Append ('.');
							for (i=0; i<nDecPoint; i++)
								buf.Append ('0');
						}
						buf.Append ("E+000");
						return buf.ToString ();
					}

			} // end of switch format

			// As with float, the hexadecimal and binary formats have no case and fall through to
			// this return.
			return "FORMAT ERROR";
		}
    }
}
