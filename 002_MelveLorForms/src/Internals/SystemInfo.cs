/*
 * Supplies the current project's name and path, taking the path once from ProjectInfo and caching
 * it in a static field shared by all callers.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Zusammenfassung für SystemInfo.
	/// </summary>
	internal class SystemInfo
	{
		static string m_ProjectPath;

		public SystemInfo()
		{
		}

		public static string ProjectName { get { return ProjectForms.StartForm.Project; } }

		public static string ProjectPath

		{

			get

			{

				// Only the first read fetches the path; later reads reuse the cached value.
				if( m_ProjectPath == null )

				{

					m_ProjectPath = MelveLor.Project.ProjectInfo.Path;

				}

				// Strips one trailing slash or backslash, so "C:\Proj\" becomes "C:\Proj".
				if( m_ProjectPath.EndsWith( "/" ) || m_ProjectPath.EndsWith( "\\" ) )

					m_ProjectPath = m_ProjectPath.Remove( m_ProjectPath.Length - 1, 1 );

				return m_ProjectPath;

			}

		}

		/// <summary>
		/// Ermittelt den Projektpfad aus der Registry
		/// </summary>
		private static void GetProjectPath()
		{
			string strKeyPath = @"";
			// Cleared first so a missing key or value leaves an empty path rather than an earlier
			// one.
			m_ProjectPath = "";
			RegistryKey rkRoot = Registry.LocalMachine.OpenSubKey( strKeyPath );
			if( rkRoot != null )

			{

				RegistryKey rkRaldeRenApp = rkRoot.OpenSubKey( ProjectName );

				if( rkRaldeRenApp != null )

				{

					object o = rkRaldeRenApp.GetValue( "Path" );

					if( o != null )

						m_ProjectPath = o.ToString();

					rkRaldeRenApp.Close();

				}

				rkRoot.Close();

			}

		}
	}
}
