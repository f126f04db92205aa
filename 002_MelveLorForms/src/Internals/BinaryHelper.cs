using System;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Converts number strings of another base, such as the binary input of NumEdit.
	/// </summary>
	internal static class BinaryHelper
	{
		/// <summary>
		/// Reads the digits of the given base from left to right, e.g. "101" in base 2 gives 5. An
		/// empty string gives 0; a character that is no digit of the base throws a FormatException.
		/// </summary>
		internal static double BaseToDecimal(string value, int numberBase)
		{
			double result = 0;
			foreach (char c in value.Trim())
			{
				int digit = Convert.ToInt32(c.ToString(), 16);
				if (digit >= numberBase)
				{
					throw new FormatException(value);
				}
				result = result * numberBase + digit;
			}
			return result;
		}
	}
}
