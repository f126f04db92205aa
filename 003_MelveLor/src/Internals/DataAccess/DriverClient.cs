using System;
using System.IO;
using System.Reflection;

using Next_Generation_Driver;

using static MelveLor.Tools;

namespace MelveLor.Internals.DataAccess
{
	internal class DriverClient
	{
		private DataChannel m_theChannel;
		/////////////////////////////////////////////////////////////////////////////
		#region Variableneigenschaften des Treibers

		//Indizes + Strings können alle schreiben
		private bool m_writeArrayElements;
		internal bool WriteArrayElements { get { return m_writeArrayElements; } }
		private bool m_writeStructElements;
		internal bool WriteStructElements { get { return m_writeStructElements; } }
		private bool m_writeStructBranches;
		internal bool WriteStructBranches{ get { return m_writeStructBranches; } }
		private bool m_writeBits;
		internal bool WriteBits { get{ return m_writeBits; } }

		//Indizes + Strings können alle lesen
		private bool m_readArrayElements;
		internal bool ReadArrayElements { get{ return m_readArrayElements; } }
		private bool m_readStructElements;
		internal bool ReadStructElements { get{ return m_readStructElements; } }
		private bool m_readStructBranches;
		internal bool ReadStructBranches { get{ return m_readStructBranches; } }

		//supportStructures: bei false verwendet Ralderen nie+nimmer irgendwelche Struktur-Sachen über
		//CWVar und auch die ITEM-Zugriffe werden aufg. ArrayElements, StructElements und StructBranches reduziert!
		private bool m_supportStructures;
		internal bool SupportStructures { get { return m_supportStructures; } }

		private bool m_supportMultiThreading;
		private string m_interfaceVersion;
		private string m_driverVersion;
		#endregion
		/////////////////////////////////////////////////////////////////////////////

		private IMelveLorDriver m_drv = null;
		private string m_strDriver = null;
		private string m_strDriverFileName = null;

		internal DriverClient(DataChannel channel)
		{
			m_theChannel = channel;
		}

		internal DataChannel TheChannel { get{ return m_theChannel; } }
		internal IMelveLorDriver TheDriver { get{ return m_drv; } }
		internal string Name { get{ return m_strDriver; } }
		internal string FileName { get{ return m_strDriverFileName; } }

		internal void ExitDriver()
		{
			if (m_drv != null )
			{
				m_drv.Exit();
				m_drv = null;
			}
		}

		/// <summary>
		/// Sucht die DLL, bestehend aus Treibername + DrvSuffix:
		/// 1. im Projektverzeichnis
		/// 2. im Unterverzeichnis "Drivers" des Projektverzeichnisses
		/// 3. im Treiberverzeichnis
		/// </summary>
		/// <param name="strDriver">der Name des Treibers ohne Extension</param>
		/// <returns>true, wenn vorhanden</returns>
		private bool FindDriverAssembly(string strDriver)
		{
			try
			{
				//Wurde der Treibername voll qualifiziert angegeben, zuerst auf den eigentlichen Namen
				//zusammenstutzen...
				if ( strDriver.StartsWith("MelveLor") )
				{
					// A fully qualified name such as "MelveLor.X.Drv" is cut down to its middle
					// part "X"; a name with only one dot is kept as given.
					string [] arr = strDriver.Split('.');
					if ( arr.Length > 2 ) strDriver = arr[1];
				}

				m_strDriver = strDriver;
				// The file name is always rebuilt from the short name, so passing "X" or
				// "MelveLor.X.Drv" finds the same DLL.
				string strDrvFile = string.Format("MelveLor.{0}.Drv.dll", m_strDriver);

				// ProjectPath is concatenated without a separator, so it must already end with a
				// backslash.
				string strFile = Project.SC.SysConti.SystemConfig.ProjectPath + strDrvFile;
				if ( File.Exists(strFile) )
				{
						m_strDriverFileName = strFile;
						return true;
				}

				// Search order is project folder, then its "Drivers" subfolder, then the driver
				// folder; the first hit wins.
				if ( Directory.Exists(Project.SC.SysConti.SystemConfig.ProjectPath + @"Drivers") )
				{
						strFile = Project.SC.SysConti.SystemConfig.ProjectPath + @"Drivers\" + strDrvFile;
						if ( File.Exists(strFile) )
						{
								m_strDriverFileName = strFile;
								return true;
						}
				}

				if (Project.SC.SysConti.SystemConfig.DriverPath != null && Project.SC.SysConti.SystemConfig.DriverPath.Length > 0)
				{
					// Example: DriverPath "C:\Drv\" and driver "X" give
					// "C:\Drv\X\2.0\MelveLor.X.Drv.dll".
					strFile = string.Format(@"{0}{1}\2.0\{2}", Project.SC.SysConti.SystemConfig.DriverPath, m_strDriver, strDrvFile);
					if ( File.Exists(strFile) )
					{
						m_strDriverFileName = strFile;
						return true;
					}
				}

				// strFile holds the last path tried, so the log names the deepest location that
				// was checked.
				EventLog.Log(EventSource.DataAccess, EventCategory.Error,
					"DataAccess.DriverNotFound", m_strDriver, strFile);
				return false;
			}
			catch(Exception ex)
			{
				EventLog.Log(EventSource.DataAccess, EventCategory.Error,
					"DataAccess.FindDriverException", ex.Message);

				// Name and file name are reset so a failed search leaves no half-set driver
				// identity behind.
				m_strDriverFileName = "";
				m_strDriver = "";

				return false;
			}
		}

		/// <summary>
		/// Relies on FindDriverAssembly having set the file name; the driver type name inside the
		/// assembly is fixed.
		/// </summary>
		internal bool CreateDriverClass(out IMelveLorDriver drv)
		{
			drv = null;

			try
			{
				EventLog.Log(EventSource.DataAccess, EventCategory.Informational,
					"DataAccess.LoadingDriver",
					m_strDriver, m_strDriverFileName);

				// Assemblies laden:
				Assembly file = Assembly.LoadFrom(m_strDriverFileName);

				// Assemblies wählen:
				drv = file.CreateInstance("Next_Generation_Driver.MelveLorDriver") as IMelveLorDriver;
				// A type that exists but does not implement IMelveLorDriver ends up here as
				// null, not as an exception.
				if ( drv == null )
				{
					EventLog.Log(EventSource.DataAccess, EventCategory.Error,
						"DataAccess.NoDriverClass",
						m_strDriverFileName);

					return false;
				}
				return true;
			}
			catch(MissingMethodException)
			{
				EventLog.Log(EventSource.DataAccess, EventCategory.Error,
					"DataAccess.NoDriverClassContained",
					m_strDriverFileName);

				return false;
			}
			catch(Exception ex)
			{
				EventLog.Log(EventSource.DataAccess, EventCategory.Error,
					"DataAccess.LoadDriverException",
					m_strDriverFileName, ex.Message);
				return false;
			}
		}


		/// <summary>
		/// Any missing or non-bool answer from the driver counts as false, so unknown capabilities
		/// are treated as unsupported.
		/// </summary>
		private bool GetDriverProperty(string propertyName)
		{
			object o = m_drv.GetDriverProperty(propertyName);

			if ( o != null && o is bool )
				return (bool)o;
			else
				return false;
		}

		private string GetDriverInfo(string propertyName)
		{
			object o = m_drv.GetDriverProperty(propertyName);

			if ( o != null && o is string )
				return o as string;
			else
				return "";
		}

		/// <summary>
		/// Capabilities are only read after a successful init; if init fails they keep their
		/// previous values.
		/// </summary>
		private bool InitDriver(string strConfig)
		{
			
			try
			{
				DriverEventLog applicationEventLog = new DriverEventLog(this);
				bool bOK = m_drv.InitNextGenerationDriver(applicationEventLog, RunTimeType.Standard);

				if ( bOK )
				{
					//die Treibereigenschaften ermitteln
					m_writeArrayElements = GetDriverProperty("WriteArrayElements");
					m_writeStructElements = GetDriverProperty("WriteStructElements");
					m_writeStructBranches = GetDriverProperty("WriteStructBranches");
					m_writeBits = GetDriverProperty("WriteBits");

					m_readArrayElements = GetDriverProperty("ReadArrayElements");
					m_readStructElements = GetDriverProperty("ReadStructElements");
					m_readStructBranches = GetDriverProperty("ReadStructBranches");

					m_supportMultiThreading = GetDriverProperty("SupportMultiThreading");
					m_supportStructures = GetDriverProperty("SupportStructures");

					m_interfaceVersion = GetDriverInfo("InterfaceVersion");
					m_driverVersion = GetDriverInfo("DriverVersion");


					// An empty or null configuration string is not sent to the driver and counts
					// as success.
					if (strConfig != null && strConfig.Length > 0)
						return m_drv.PutConfig(strConfig);
					else
						return true;
				}
				return false;
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(
					EventSource.Drivers,
					EventCategory.Error,
					m_theChannel.Name,
					ex,
					"DriverClient.InitDriver",
					ex.Message);
				return false;
			}
		}

		/// <summary>
		/// The three steps must run in this order; each depends on state set by the one before and
		/// the first failure stops the chain.
		/// </summary>
		internal bool LoadDriver(string strDriver, string strConfig)
		{
			//1. Assembly ermitteln
			if (!FindDriverAssembly(strDriver))
				return false;

			//2. Treiberklasse im Assembly initiieren
			if ( !CreateDriverClass(out m_drv) )
				return false;

			//3. übermittelte Zusatz-Parameter laden
			if (!InitDriver(strConfig))
				return false;
			return true;
		}
	}
}
