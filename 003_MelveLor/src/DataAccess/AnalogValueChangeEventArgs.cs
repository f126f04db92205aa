/*
 * Smaller event data for an analog value change. It holds only the new double value, its change
 * source and the recipe-mode flag. The obsolete Cause is derived from the source and the flag by
 * ChangeSourceTranslator.
 */
using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for AnalogValueChangeEventArgs.
	/// </summary>
	public class AnalogValueChangeEventArgs : EventArgs
	{
		bool m_bRecipeMode;
		ChangeSources m_eSource;
		/// <summary>
		/// The initial zero is always overwritten, because the only constructor assigns this field.
		/// </summary>
		double m_dblValue = 0;
		internal AnalogValueChangeEventArgs(double newVal, ChangeSources source, bool bRecipeMode)
		{
			m_dblValue = newVal;
			m_bRecipeMode = bRecipeMode;
			m_eSource = source;
		}
		public double Value
		{
			get
			{
				return m_dblValue;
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
		[Obsolete("Obsolete property; use Source and RecipeMode instead"), System.ComponentModel.Browsable(false)]
		public ChangedBy Cause
		{
			get
			{
				return ChangeSourceTranslator.Translate(Source, RecipeMode);
			}
		}
		public override string ToString()
		{
			return string.Format("Value = {0} | Source = {1} | RecipeMode = {2}", m_dblValue, m_eSource, m_bRecipeMode);
		}
	}
}
