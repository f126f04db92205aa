/*
 * Immutable event data for a change of an analog (double) value. It carries the new and previous
 * value and state, an OPC quality, a timestamp, the change source and a recipe-mode flag. Both
 * internal constructors fill the same fields: one decodes a raw int quality word through
 * OPCQuality, the other takes a quality that is already decoded. The obsolete Cause property
 * derives the older ChangedBy value from Source and RecipeMode through ChangeSourceTranslator.
 */
using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for AnalogChangeEventArgs.
	/// </summary>
	public class AnalogChangeEventArgs : EventArgs
	{
		double m_dftValue;
		double m_dftPreviousValue;
		double m_dftState;
		double m_dftPreviousState;
		OPCQuality m_quality;
		System.DateTime m_dtTimeStamp;
		bool m_bRecipeMode;
		ChangeSources m_eSource;

		internal AnalogChangeEventArgs(ChangeSources source, bool bRecipeMode,
			double dftValue, double dftPrevValue, double dftState, double dftPrevState, int nQuality, System.DateTime dtTimeStamp)
		{
			m_bRecipeMode = bRecipeMode;
			m_eSource = source;
			m_dftValue = dftValue;
			m_dftPreviousValue = dftPrevValue;
			// The raw quality word is split into limit, data and main parts by the OPCQuality
			// constructor.
			m_quality = new OPCQuality(nQuality);
			m_dtTimeStamp = dtTimeStamp;
			m_dftState = dftState;
			m_dftPreviousState = dftPrevState;
		}
		internal AnalogChangeEventArgs(ChangeSources source, bool bRecipeMode,
			double dftValue, double dftPrevValue, double dftState, double dftPrevState, OPCQuality quality, System.DateTime dtTimeStamp)
		{
			m_bRecipeMode = bRecipeMode;
			m_eSource = source;
			m_dftValue = dftValue;
			m_dftPreviousValue = dftPrevValue;
			m_quality = quality;
			m_dtTimeStamp = dtTimeStamp;
			m_dftState = dftState;
			m_dftPreviousState = dftPrevState;
		}

		public double State
		{
			get
			{
				return m_dftState;
			}
		}
		public double PreviousState
		{
			get
			{
				return m_dftPreviousState;
			}
		}
		public double Value
		{
			get
			{
				return m_dftValue;
			}
		}
		public double PreviousValue
		{
			get
			{
				return m_dftPreviousValue;
			}
		}
		public OPCQuality Quality
		{
			get
			{
				return m_quality;
			}
		}
		public System.DateTime TimeStamp
		{
			get
			{
				return m_dtTimeStamp;
			}
		}
		public bool RecipeMode
		{
			get
			{
				return m_bRecipeMode;
			}
		}
		public ChangeSources Source
		{
			get
			{
				return m_eSource;
			}
		}
		[System.ComponentModel.Browsable(false),Obsolete("Obsolete property; use Source and RecipeMode instead")]
		public ChangedBy Cause
		{
			get
			{
				// StopEdit is the case that depends on RecipeMode. It yields Recipe when
				// RecipeMode is true and StopEdit when it is false.
				return ChangeSourceTranslator.Translate(Source, RecipeMode);
			}
		}
		public override string ToString()
		{
			// State, PreviousState and PreviousValue are not part of the text.
			return string.Format("Value = {0} | TimeStamp = {1} | Quality = {2} | Source = {3} | RecipeMode = {4}",
				m_dftValue, m_dtTimeStamp, m_quality, m_eSource, m_bRecipeMode);
		}
	}
}
