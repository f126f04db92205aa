/*
 * Decodes an OPC quality word into limit bits, data quality and main quality, each exposed
 * read-only. Value recombines the limit and data parts into the original low byte.
 */
namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for OPCQuality.
	/// </summary>
	public struct OPCQuality
	{
		LimitQualities m_eLimit;
		DataQualities m_eData;
		MainQualities m_eMain;
		/// <summary>
		/// Quality and substatus bits of an OPC quality word, combined with '|'.
		/// </summary>
		public enum QualityType
		{
			Bad = 0x00,
			/// <summary>
			/// Nonspecific shares the value 0 with Bad, so the two cannot be told apart.
			/// </summary>
			Nonspecific = 0x00,
			Good = 0xc0,
		}
		internal OPCQuality(QualityType eQuality) : this((int)eQuality)
		{
		}
		internal OPCQuality(int nQuality)
		{
			// The low two bits give the limit. Mask 0xfc keeps the upper six bits as data quality,
			// including the two main bits. Shifting 0xc0 down by 6 gives main as 0 to 3. Example:
			// 0xc1 gives limit 1, data 0xc0 and main 3.
			m_eLimit = (LimitQualities) (nQuality & 0x03);
			m_eData = (DataQualities) (nQuality & 0xfc);
			m_eMain = (MainQualities) ((nQuality & 0xc0) >> 6);
		}
		public LimitQualities Limit
		{
			get
			{
				return m_eLimit;
			}
		}
		public DataQualities Data
		{
			get
			{
				return m_eData;
			}
		}
		public MainQualities Main
		{
			get
			{
				return m_eMain;
			}
		}
		public int Value
		{
			get
			{
				// Data already holds the main bits, so limit OR data restores nQuality & 0xff.
				// Bits above the low byte are not kept.
				return (int)m_eLimit | (int)m_eData;
			}
		}
		public override string ToString()
		{
			return string.Format("Data = {0}  Limit = {1}", Data, Limit);
		}
	}
}
