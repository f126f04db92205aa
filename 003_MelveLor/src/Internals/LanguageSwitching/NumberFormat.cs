namespace MelveLor.Internals.LanguageSwitching
{
	/// <summary>
	/// Output format of <see cref="NumberToString"/>. The text formatter's names are other names
	/// of the same formats.
	/// </summary>
	internal enum NumberFormat
	{
		Number,
		Hex,
		FullHex,
		Binary,
		FullBinary,
		Scientific,
		AutoFloat,
		Normal			= Number,
		Huge			= Number,
		HexaDecimal		= Hex,
		HexaDecimal_2	= FullHex,
	}
}
