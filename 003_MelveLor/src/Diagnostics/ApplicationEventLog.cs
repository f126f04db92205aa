/*
 * Shows the current log in a modal FLogDisplay dialog. When SysLogFile.LogFileName names an
 * existing file, the whole file is shown. When no file name is set, the in-memory
 * SysLogFile.LogCache is shown instead. When the named file is missing, the cache follows an error
 * line. Any exception's message and stack trace replace the text.
 */
using System;
using System.Windows.Forms;
using System.IO;
using MelveLor.Internals.LanguageSwitching;


namespace MelveLor.Diagnostics
{
    public static class ApplicationEventLog
	{
		/// <summary>
		/// Shows a form with the latest log events
		/// </summary>
		public static void Show()
		{            
			FLogDisplay log = new FLogDisplay();
            
			string sLogFileName = SysLogFile.LogFileName;
            
			try
			{
				if (string.IsNullOrEmpty(sLogFileName))
				{
					log.LogText = SysLogFile.LogCache;                    
				}
				else
				{
					log.LogFileName = sLogFileName;
					if (!File.Exists(sLogFileName))
					{
						log.LogText = string.Format("Error logfile '{0}' does not exist!\n Chache:\n", sLogFileName);
                        log.LogText += SysLogFile.LogCache;
					}
					else
					{
						using (StreamReader sr = new StreamReader(sLogFileName))
						{
							log.LogText = sr.ReadToEnd();
						}
					}
				}                
			}
			catch (Exception ex)
			{
				log.LogText = string.Format("SYSTEMERROR! Exception occured in LogDisplay: {0} \n{1}", ex.Message, ex.StackTrace);
			}
			// The dialog opens even after an exception, so the error text is what the user then
			// sees.
			log.ShowDialog();
		}
	}
}
