/*
 * Carries one integer index for a selection-change event; the constructor sets it, and handlers
 * may overwrite it through Index.
 */
using System;

namespace MelveLor.Forms.Internals
{
	public class SelectedIndexChangedEventArgs : EventArgs
	{
		#region Member

		private Int32 m_iIndex = 0;

		#endregion

		#region Constructor

		public SelectedIndexChangedEventArgs(Int32 iIndex)
		{
			this.m_iIndex = iIndex;
		}

		#endregion

		#region Public Properties

		public Int32 Index
		{
			get { return this.m_iIndex; }
			set { this.m_iIndex = value; }
		}

		#endregion
	}
}
