/*
 * Mutable event data used to check an edited analog value and state before they take effect.
 * Handlers may replace EditedValue or EditedState, or set Cancel. Cancel starts false, so the edit
 * goes ahead unless some handler sets it.
 */
using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for VerifyAnalogEditValueEventArgs.
	/// </summary>
	public class VerifyAnalogEditValueEventArgs : EventArgs
	{
		bool m_bCancel;
		double m_dftEditedValue;
		double m_dftEditedState;
		internal VerifyAnalogEditValueEventArgs(double dftEditedValue, double dftEditedState)
		{
			m_bCancel = false;
			m_dftEditedValue = dftEditedValue;
			m_dftEditedState = dftEditedState;
		}
		public bool Cancel
		{
			get
			{
				return m_bCancel;
			}
			set
			{
				m_bCancel = value;
			}
		}
		public double EditedValue
		{
			get
			{
				return m_dftEditedValue;
			}
			set
			{
				m_dftEditedValue = value;
			}
		}
		public double EditedState
		{
			get
			{
				return m_dftEditedState;
			}
			set
			{
				m_dftEditedState = value;
			}
		}
	}
}
