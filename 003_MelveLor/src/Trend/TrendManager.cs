/*
 * Keeps one shared Archives collection in a static field and creates it on the first read of
 * Archives. DestroyInternalArchives calls Destroy on each non-null archive and drops the
 * collection, so the next read builds a new one.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using MelveLor.Internals;
using MelveLor.Internals.Project;


namespace MelveLor.Trend
{
	/// <summary>
	/// Verwaltet die Archive und bindet diese in das RaldeRen-Projekt ein
	/// </summary>
	public class TrendManager
	{
		internal TrendManager()
		{
		}

		#region Readable Properties

		/// <summary>
		/// Liefert die Archive
		/// </summary>
		public static Archives Archives
		{
			get
			{
				if ( m_Archives == null )
					m_Archives = new Archives();
				return m_Archives;
			}
		}
		#endregion // Readable Properties

		#region Public methods

		internal static void DestroyInternalArchives()
		{
			if ( m_Archives == null )
				return;
			foreach ( Archive arc in m_Archives )
			{
				if ( arc != null )
					arc.Destroy();
			}
			m_Archives = null;
		}
		#endregion // Public methods

		#region Private fields und Konstanten

		private static Archives m_Archives = null;
		#endregion // Private fields und Konstanten
	}
}
