/*
 * Performs one-time startup of the forms layer: forms are registered from a given assembly, by
 * default the running executable, and then an optional XML file named after the project in the
 * project folder is read. Its References section loads extra assemblies, and its SmartForms and
 * PrinterForms sections are handed to ProjectForms and PrinterForms. The static flag is set only
 * after both steps finish, so later calls return at once.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Resources;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	public class GuiConfiguration
	{
		public static void Initialize()
		{
			if (_bInitialized)
				return;

			Initialize(Assembly.LoadFrom(Application.ExecutablePath));
		}
		
		public static void Initialize(Assembly assembly)
		{
			if (_bInitialized)
				return;

			ProjectForms.AddFormsFromProjectAssembly(assembly);
			
			ReadConfiguration();	

			_bInitialized = true;
		}

		private static void ReadConfiguration()
		{
			string fileName = string.Format(@"{0}\{1}.Gui.config", SystemInfo.ProjectPath, SystemInfo.ProjectName);
			
			if (!File.Exists(fileName))
				return;

			// read
			using (XmlTextReader reader = new XmlTextReader(fileName))
			{
				// No external entities or DTDs are resolved while reading.
				reader.XmlResolver = null;
				reader.WhitespaceHandling = WhitespaceHandling.Significant;

				reader.MoveToContent();

				while (reader.Read())
				{
					if (reader.IsStartElement())
					{
						switch (reader.LocalName)
						{
							case "References":
							ReadReferences(reader);
							break;
							case "SmartForms":
							ProjectForms.ReadGuiConfiguration(reader);
							break;
							case "PrinterForms":
								PrinterForms.ReadGuiConfiguration(reader);
								break;
						}
					}
				}		
			}
		}

		private static void ReadReferences(XmlTextReader reader)
		{
			if (reader.IsEmptyElement)
				return;

			// Each child element supplies an assembly attribute, and reading stops at the closing
			// References tag.
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						LoadReference(reader.GetAttribute("assembly"));
						break;

					case XmlNodeType.EndElement:
						if (reader.LocalName == "References")
							return;
						break;
				}
			}
		}

		private static void LoadReference(string assemblyName)
		{
			try
			{
				// A name containing PublicKeyToken is treated as a full assembly name and anything
				// else as a file path. Load errors, including a missing assembly attribute, are
				// logged as a warning and reading continues.
				if (assemblyName.IndexOf("PublicKeyToken") > 0)
					Assembly.Load(assemblyName);
				else
					Assembly.LoadFrom(assemblyName);
			}
			catch
			{
				MelveLor.Tools.EventLog.Log(EventSource.MelveLor, EventCategory.OperationalWarning,
					string.Format("ProjectForms.Initialize. Error: Could not load assembly \"{0}\" ", assemblyName));
			}
		}

	
		private static bool _bInitialized;
	}
}
