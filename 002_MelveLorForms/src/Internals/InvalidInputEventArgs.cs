/*
 * Carries a rejected character together with the filter mode that rejected it; both are fixed at
 * construction and handlers can only read them.
 */
using System;

namespace MelveLor.Forms.Internals
{
	public class InvalidInputEventArgs : EventArgs
	{
		#region Member

		private Char _char;
		private CharacterFilterModes _characterFilter;

		#endregion

		#region Constructor
		internal InvalidInputEventArgs(CharacterFilterModes characterFilter, Char nChar)
		{
			this._char = nChar;
			this._characterFilter = characterFilter;
		}

		#endregion

		#region Public Properties

		public Char InvalidCharacter
		{
			get { return this._char; }
		}

		public CharacterFilterModes CharacterFilter
		{
			get { return this._characterFilter; }
		}

		#endregion
	}
}
