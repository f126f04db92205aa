using System;

namespace MelveLor.Forms
{
	/// <summary>
	/// Parameterklasse f<34>r das Limit-Ereignis
	/// </summary>
	public class LimitEventArgs : EventArgs
	{
		/// <summary>
		/// Fields are settable after construction, so handlers can change what the raiser reads
		/// back.
		/// </summary>
		private double m_dblValue;
		private int m_iDirection;
		private double m_dblLimit;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="dblValue">Wert der zur <EFBFBD>berschreitung des Limits gef<65>hrt hat</param>
		/// <param name="iDirection">Richtung in die das Limit <EFBFBD>berschritten wurde (-1 = niedriger Wert; 1=hoher Wert)</param>
		/// <param name="dblLimit">betroffenes Limit</param>
		public LimitEventArgs(double dblValue, int iDirection, double dblLimit)
		{
			m_dblValue = dblValue;
			// Direction is -1 for a value under the limit and 1 for one over it; other values are
			// not rejected.
			m_iDirection = iDirection;
			m_dblLimit = dblLimit;
		}

		/// <summary>
		/// Wert der zur <EFBFBD>berschreitung des Limits gef<65>hrt hat
		/// </summary>
		public double Value
		{
			get { return m_dblValue; }
			set { m_dblValue = value; }
		}
		/// <summary>
		/// betroffenes Limit
		/// </summary>
		public double Limit
		{
			get { return m_dblLimit; }
			set { m_dblLimit = value; }
		}
		/// <summary>
		/// Richtung in die das Limit <EFBFBD>berschritten wurde (-1 = niedriger Wert; 1=hoher Wert)
		/// </summary>
		public int Direction
		{
			get { return m_iDirection; }
			set { m_iDirection = value; }
		}
	}
}
