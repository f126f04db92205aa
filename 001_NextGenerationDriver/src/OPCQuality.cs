using System;

namespace Next_Generation_Driver
{
	#region Struct

	/// <summary>
	/// OPCQuality as is defined by OPC DA v1.0 and v2.0.
	/// State of Limit with State of Data
	/// </summary>
	public struct OPCQuality
	{
		/// <summary>
		/// These three fields are all set by the one constructor and never change afterwards. A
		/// default instance has every field zero, which reads as Bad data with Limit Ok.
		/// </summary>
		private LimitQualities	m_eLimit;		// Limit state
		private DataQualities	m_eData;		// Quality states
		/// <summary>
		/// The constructor casts the int to UInt16 unchecked, so bits above 16 are dropped from
		/// Value. The Limit and Data fields only ever look at the low byte.
		/// </summary>
		private UInt16			m_eValue;		// Complete quality value

		/// <summary>
		/// Constructor with MelveLor Quality
		/// </summary>
		/// <param name="nQuality">Quality attribute of the value.</param>
		public OPCQuality(int nQuality)
		{
			// redundant, but convenient
			m_eValue = (UInt16)nQuality;
			// The low two bits hold the limit state, so a quality of 0xC1 gives Limit = Low and
			// 0xC3 gives Limit = Const.
			m_eLimit = (LimitQualities)(nQuality & 0x0003);
			// Mask 0xFC keeps the quality and substatus bits together, so 0xD9 gives Data =
			// LocalOverride (0xD8) with the limit bits dropped. A combination not named in
			// DataQualities still casts and prints as its number.
			m_eData = (DataQualities)(nQuality & 0x00FC);
		}

		/// <summary>
		/// Returns the State of Limit attribute of the MelveLor Quality
		/// </summary>
		/// <value>Limit attribute of the MelveLor Quality</value>
		public LimitQualities Limit
		{
			get
			{
				return (m_eLimit);
			}
		}

		/// <summary>
		/// Returns the State of Data attribute of the MelveLor Quality
		/// </summary>
		/// <value>Data attribute of the MelveLor Quality</value>
		public DataQualities Data
		{
			get
			{
				return (m_eData);
			}
		}

		/// <summary>
		/// Returns the State of Quality attribute of the MelveLor Quality
		/// </summary>
		/// <value>Quality attribute of the MelveLor Quality</value>
		public QualityState State
		{
			get
			{
				// Only the top two bits of the low byte decide the primary state, so any value
				// from 0xC0 to 0xFF reads as Good. The result 0x80 has no named QualityState
				// member and would print as a number.
				return ((QualityState)(m_eValue & 0x00C0));
			}
		}

		/// <summary>
		/// Returns the internal Data value attribute of the MelveLor Quality
		/// </summary>
		/// <value>Data attribute of the MelveLor Quality</value>
		public UInt16 Value
		{
			get
			{
				return (m_eValue);
			}
		}

		/// <summary>
		/// To String Overload
		/// </summary>
		/// <returns>
		/// Formates pertenent information of the MelveLor Quality.
		/// </returns>
		public override string ToString()
		{
			// Value and State are left out of the text, so two qualities that differ only above
			// the low byte print the same.
			return (String.Format("Data = {0}  Limit = {1}", this.Data, this.Limit));
		}
	}

	#endregion
}
