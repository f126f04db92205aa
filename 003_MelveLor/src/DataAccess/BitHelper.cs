namespace MelveLor.DataAccess
{
  /// <summary>
  /// Helper Class for extendet Bit Operations
  /// </summary>
  public sealed class BitHelper
  {
    #region ***   shift   ***

    #region === int32 ===
    /// <summary>
    /// Performs a left shift by a specified number of bits on an 32-bit signed integer.
    /// </summary>
    /// <param name="shiftValue">The value to shift</param>
    /// <param name="shiftBy">The number of bits to shift by (32 max)</param>
    /// <returns>The shifted value</returns>
    public static int LeftShift(int shiftValue, short shiftBy)
    {
      // C# masks the shift count to 5 bits, so shiftBy 32 gives the original value and 33 acts as
      // 1.
      return (shiftValue << shiftBy);
    }

    /// <summary>
    /// Performs a right shift by a specified number of bits on an 32-bit signed integer.
    /// </summary>
    /// <param name="sourceValue">The value to shift</param>
    /// <param name="shiftBy">The number of bits to shift by (32 max)</param>
    /// <returns>The shifted value</returns>
    public static int RightShift(int sourceValue, short shiftBy)
    {
      // Arithmetic shift: the sign bit is copied in, e.g. -8 >> 1 = -4.
      return (sourceValue >> shiftBy);
    }

    /// <summary>
    /// Returns a bit at a particular position in a specified 32-bit integer.
    /// </summary>
    /// <param name="sourceValue">The 32-bit integer source</param>
    /// <param name="bitNumber">The bit number to return (31 max)</param>
    /// <returns>
    /// True if the specified bit is 1. False if it is 0.
    /// </returns>
    public static bool GetBit(int sourceValue, short bitNumber)
    {
      // Bit 31 is the sign bit; numbers above 31 wrap, e.g. 32 reads bit 0.
      return ((sourceValue & (1 << bitNumber)) != 0);
    }

    /// <summary>
    /// Sets a bit at a particular position in a specified 32-bit integer to 1 or 0.
    /// </summary>
    /// <param name="sourceValue">The 32-bit integer source</param>
    /// <param name="bitNumber">The bit number to set (31 max)</param>
    /// <param name="bitValue">True sets the specified bit to 1. False sets it to 0.</param>
    /// <returns>The modified 32-bit integer</returns>		
    public static int SetBit(int sourceValue, short bitNumber, bool bitValue)
    {
      if (bitValue) sourceValue |= (1 << bitNumber);
      else sourceValue &= ~(1 << bitNumber);
      return sourceValue;
    }

    /// <summary>
    /// Returns the high-order word from a 32-bit integer.
    /// </summary>
    /// <param name="sourceValue">The 32-bit integer source</param>
    /// <returns>The high-order word of the specified 32-bit integer</returns>	
    public static short HiWord(int sourceValue)
    {
      // The shift keeps the sign, but the cast keeps only 16 bits, e.g. 0x12345678 gives 0x1234.
      return (short)(sourceValue >> 0x10);
    }

    /// <summary>
    /// Returns the low-order word from a 32-bit integer.
    /// </summary>
    /// <param name="sourceValue">The 32-bit Integer source.</param>
    /// <returns>The low-order word of the specified 32-bit integer.</returns>
    public static short LoWord(int sourceValue)
    {
      // The cast drops the upper 16 bits, e.g. 0x0001FFFF gives -1.
      return (short)sourceValue;
    }
    #endregion

    #region === int16 ===
    /// <summary>
    /// Returns the high-order byte from a 16-bit integer.
    /// </summary>
    /// <param name="sourceValue">The 16-bit integer source</param>
    /// <returns>The high-order byte of the specified 16-bit integer</returns>	
    public byte HiByte(short sourceValue)
    {
      // The cast keeps the low 8 bits of the shifted value, e.g. 0x1234 gives 0x12, and -1 gives
      // 0xFF.
      return (byte)(sourceValue >> 0x8);
    }

    /// <summary>
    /// Returns the low-order byte from a 16-bit integer.
    /// </summary>
    /// <param name="sourceValue">The 16-bit Integer source.</param>
    /// <returns>The low-order byte of the specified 16-bit integer.</returns>
    public byte LoByte(short sourceValue)
    {
      return (byte)sourceValue;
    }  

    #endregion
    #endregion
  }
}
