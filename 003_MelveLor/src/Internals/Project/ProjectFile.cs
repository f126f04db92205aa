/*
 * Locates a project's .vwn file and records the project name and folder in the shared system
 * configuration. The folder comes from a machine-wide registry entry or, if that entry is absent,
 * from the test directory or the entry assembly's folder. It then opens an XML reader on the file.
 * OpenProjectFile leaves the reader on the root MelveLorProjectFile element. GotoConfiguration
 * then moves the same forward-only reader on to the next Configuration element, so it must follow
 * a successful open. CloseProjectFile releases the reader and also runs when the file is not a
 * valid project or opening throws.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using MelveLor.Internals.Project;
using System.IO;
using System.Windows.Forms;
using MelveLor.Project;
using MelveLor.Diagnostics;

namespace MelveLor.Internals.Project
{
    /// <summary>
    /// Project File Informations
    /// </summary>
    /// <example>vwn file</example>
	internal class ProjectFile
	{
		/// <summary>
		/// Null until OpenProjectFile creates it and null again after CloseProjectFile, so Reader
		/// also returns null in those states.
		/// </summary>
		private XmlTextReader m_xml = null;
		internal ProjectFile()
		{
		}
		internal XmlTextReader Reader
		{
			get{ return m_xml;}
		}
        /// <summary>
        /// Öffnen der vorgegebenen Datei anhand des angegebenen Projektnamen.
        /// </summary>
        /// <param name="strProjectName">string name of Projekt</param>
        /// <returns>bool - wurde erfolgreich geöffnet.</returns>
		internal bool OpenProjectFile(string strProjectName)
		{
			string vwdb = "";
			try
			{
				SystemsContainer prj = SC.SysConti;
				prj.SystemConfig.ProjectName = strProjectName;
				string compName = "TORREREL GmbH";
                string strSubKey = string.Format("Software\\{0}\\RaldeRen\\6.4\\Compact\\Projects\\{1}", compName, strProjectName);
				RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(strSubKey);
				// With no registry entry, the folder is TestProjectDir if set, otherwise the entry
				// assembly's directory. The open fails early if the .vwn file is not there.
				if (mainKey == null)
				{
					if (!string.IsNullOrEmpty(ProjectManager.TestProjectDir))
					{
						vwdb = ProjectManager.TestProjectDir;
					}
					else
					{
						vwdb = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName);
					}
					string vwnFile = string.Format("{0}\\{1}.vwn", vwdb, strProjectName);
					if (!File.Exists(vwnFile))
					{
						Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal, "Project.ProjectFileNotFound", vwnFile, "");
						return false;
					}
				}
				else
				{
					object pathValue = mainKey.GetValue("Path");
					// A missing Path value is logged as fatal and ends the open.
					vwdb = pathValue != null ? pathValue.ToString() : null;
					if (vwdb == null)
					{
						Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal, "Project.PathNotInRegistered", strProjectName);
						return false;
					}
				}
				// RaldeRen ordner
				if (!vwdb.EndsWith(FileTools.DirSep))
					vwdb += FileTools.DirSep;
				prj.SystemConfig.ProjectPath = vwdb;
				// Projektdatei ermitteln
				vwdb = vwdb + strProjectName + ".vwn";
				// Treiber-Verzeichnis ermitteln
				try
				{
					// The driver folder is optional. Any exception in this block is swallowed, so
					// loading continues without setting DriverPath.
					string strSubKey2 = string.Format("Software\\{0}\\RaldeRen\\6.0", compName);
					RegistryKey tcKey = Registry.LocalMachine.OpenSubKey(strSubKey2);
					if (mainKey != null)
					{
						string tcvwdb = tcKey.GetValue("Path").ToString();
						if (tcvwdb != null && tcvwdb.Length > 0)
						{
							string driverPath = tcvwdb + "\\Drivers\\MelveLor";
							if (Directory.Exists(driverPath))
							{
								if (!driverPath.EndsWith(FileTools.DirSep))
									driverPath += FileTools.DirSep;
								prj.SystemConfig.DriverPath = driverPath;
							}
						}
					}
				}
				catch { }
				// Ende Treiber-Verzeichnis
				Tools.EventLog.Log(EventSource.Project, EventCategory.Informational, "Project.InitProject", strProjectName, vwdb);
				m_xml = new XmlTextReader(vwdb);
				m_xml.WhitespaceHandling = WhitespaceHandling.None;
				// Scans forward to the first MelveLorProjectFile element. Returning here leaves
				// the reader positioned on that element for GotoConfiguration.
				while (m_xml.Read())
				{
					if (m_xml.NodeType == XmlNodeType.Element && m_xml.Name == "MelveLorProjectFile")
						return true;
				}
                // Reaching the end of the document without the root element counts as an invalid
                // project file.
                Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal, "Project.InvalidProjectFile", strProjectName);
				CloseProjectFile();
				return false;
			}
			catch(System.IO.FileNotFoundException)
            { 
                Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal, "Project.ProjectFileNotFound", vwdb);
				CloseProjectFile();
				return false;
            }
			catch(Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Project, EventCategory.Fatal, "Project.ProjectFileException", exc, strProjectName, exc.Message);
				CloseProjectFile();
				return false;
			}
		}

		internal bool GotoConfiguration()
		{
			// Continues from the reader's current position and returns false once the document
			// ends. It needs a reader left open by OpenProjectFile.
			while (m_xml.Read())
			{
				if (m_xml.NodeType == XmlNodeType.Element && m_xml.Name == "Configuration")
					return true;
			}
			return false;
		}
        /// <summary>
        /// Schließen des zuvor geöffneten Projektdatei
        /// </summary>
        /// <remarks>Gleich bei der Ausführung NULL setzen</remarks>
		internal void CloseProjectFile()
		{
			try
			{
				// Errors from Close are ignored. After a successful close the field is null, so a
				// second call does nothing.
				if (m_xml != null)
				{
					m_xml.Close();
					m_xml = null;
				}
			}
			catch (Exception) { }
		}


	}
}
