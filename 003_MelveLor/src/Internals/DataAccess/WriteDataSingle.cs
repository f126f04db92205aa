using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Writing one bit in the data, which will be sent to the driver.
	/// </summary>
	internal class WriteDataSingle : IWriteDataSingle
	{
		/// <summary>
		/// Stays -1 until a caller assigns a bit number.
		/// </summary>
		private int m_nBitNumber = -1;
		private OPCQuality m_q = new OPCQuality(0);
		private IItemHandle m_clientHandle = null;
        private IItemHandle m_serverHandle = null;
		private object m_value = null;

		/// <summary>
		/// Gets or set the bit number.
		/// </summary>
		public int BitNumber
		{
			get { return this.m_nBitNumber; }
			set { this.m_nBitNumber = value; }
		}

		/// <summary>
		/// Gets or set the quality.
		/// </summary>
		public OPCQuality Quality
		{
			get { return this.m_q; }
			set { this.m_q = value; }
		}

		/// <summary>
		/// Gets or set the client handle.
		/// </summary>
		public IItemHandle ClientHandle
		{
			get { return this.m_clientHandle; }
			set { this.m_clientHandle = value; }
		}
		
		/// <summary>
		/// Gets or set the server handle.
		/// </summary>
		public IItemHandle ServerHandle
		{
			get { return this.m_serverHandle; }
			set { this.m_serverHandle = value; }
		}
		
		/// <summary>
		/// Gets or set the value.
		/// </summary>
		public object Value
		{
			get { return this.m_value; }
			set { this.m_value = value; }
		}

		/// <summary>
		/// Gets the command type.
		/// </summary>
		public CommandType Type
		{
			// Fixed. Every instance reports a single-bit write.
			get { return CommandType.Single; }
		}
	}
}
