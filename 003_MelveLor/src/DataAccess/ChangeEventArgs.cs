/*
 * Untyped counterpart of AnalogChangeEventArgs. Value, previous value, state and previous state
 * are held as object, so one class serves items of any data type. The quality is either decoded
 * from a raw int word or passed in already decoded, depending on the constructor. The obsolete
 * Cause maps Source and RecipeMode to ChangedBy through ChangeSourceTranslator.
 */
using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for ChangeEventArgs.
	/// </summary>
	public class ChangeEventArgs : EventArgs
	{
		private bool m_bRecipeMode;
		private ChangeSources m_eSource;
		/// <summary>
		/// The four object fields are stored exactly as passed; no conversion or type check is done
		/// here, so callers must cast them to the item's actual type.
		/// </summary>
		private object m_Value;
		private object m_PreviousValue;
		private object m_State;
		private object m_PreviousState;
		private OPCQuality m_quality;
		private System.DateTime m_dtTimeStamp;

		internal ChangeEventArgs(ChangeSources source, bool bRecipeMode,
			object objValue, object objPrevValue, object objState, object objPrevState, int nQuality, System.DateTime dtTimeStamp)
		{
			m_bRecipeMode = bRecipeMode;
			m_eSource = source;
			m_Value = objValue;
			m_PreviousValue = objPrevValue;
			// Same decoding as in AnalogChangeEventArgs: limit, data and main quality come from
			// bit masks on the word.
			m_quality = new OPCQuality(nQuality);
			m_dtTimeStamp = dtTimeStamp;
			m_State = objState;
			m_PreviousState = objPrevState;
		}
		internal ChangeEventArgs(ChangeSources source, bool bRecipeMode,
			object objValue, object objPrevValue, object objState, object objPrevState, OPCQuality quality, System.DateTime dtTimeStamp)
		{
			m_bRecipeMode = bRecipeMode;
			m_eSource = source;
			m_Value = objValue;
			m_PreviousValue = objPrevValue;
			m_quality = quality;
			m_dtTimeStamp = dtTimeStamp;
			m_State = objState;
			m_PreviousState = objPrevState;
		}

		public object State
		{
			get
			{
				return m_State;
			}
		}
		public object PreviousState
		{
			get
			{
				return m_PreviousState;
			}
		}
		public object Value
		{
			get
			{
				return m_Value;
			}
		}
		public object PreviousValue
		{
			get
			{
				return m_PreviousValue;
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
		[System.ComponentModel.Browsable(false), Obsolete("Obsolete property; use Source and RecipeMode instead")]
		public ChangedBy Cause
		{
			get
			{
				// The result depends only on Source and RecipeMode, not on the values carried.
				return ChangeSourceTranslator.Translate(Source, RecipeMode);
			}
		}
		public override string ToString()
		{
			// string.Format prints a null Value as empty text. For other values, the object's own
			// ToString decides the text.
			return string.Format("Value = {0} | TimeStamp = {1} | Quality = {2} | Source = {3} | RecipeMode = {4}",
				m_Value, m_dtTimeStamp, m_quality, m_eSource, m_bRecipeMode);
		}
	}
}
