/*
 * Carries an attempted numeric input, a lower and upper limit and an integer direction. Every
 * property is writable, so a handler can change them on the shared instance.
 */
using System;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
	public class NumEditLimitEventArgs : EventArgs
	{
		#region Member

		private Double m_dblValue = 0;
		private Double m_dblMin = 0;
		private Double m_dblMax = 0;
		private Int32 m_nDir = 0;

		#endregion

		#region Constructor
		internal NumEditLimitEventArgs(Double inputValue, Double limitMin, Double limitMax, Int32 nDir)
		{
			this.m_dblValue = inputValue;
			this.m_dblMin = limitMin;
			this.m_dblMax = limitMax;
			this.m_nDir = nDir;
		}

		#endregion

		#region Public Properties

		public Double InputValue // value the user want to set
		{
			get { return this.m_dblValue; }
			set { this.m_dblValue = value; }
		}

		public Double LimitMin
		{
			get { return this.m_dblMin; }
			set { this.m_dblMin = value; }
		}

		public Double LimitMax
		{
			get { return this.m_dblMax; }
			set { this.m_dblMax = value; }
		}

		/// <summary>
		/// Holds the integer passed to the constructor unchanged; this class gives its values no
		/// meaning.
		/// </summary>
		public Int32 Direction
		{
			get { return this.m_nDir; }
			set { this.m_nDir = value; }
		}

		#endregion
	}
}
