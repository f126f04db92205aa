/*
 * Keeps a text log per logger instance. The constructor moves any existing file to path plus
 * ".old" and writes a timestamp header. Each WriteIntoLogFile call appends one line and reopens
 * the file to do so.
 */
using System;
using System.IO;

namespace MelveLor.Forms.Trend
{
	internal class TrendLogger
	{
		private string path;

		public TrendLogger(string _path)
		{
			path = _path;
			if (File.Exists(path))
			{
				if (File.Exists(path + ".old")) File.Delete(path + ".old");
				File.Move(path, path + ".old");
				File.Delete(path);
			}
			WriteHeader();
		}


		private void WriteHeader()
		{
			using (StreamWriter sw = File.AppendText(path))
			{
				sw.WriteLine("### DateTime: " + DateTime.Now);
			}
		}

		public void WriteIntoLogFile(string log)
		{
			using (StreamWriter sw = File.AppendText(path))
			{
				sw.WriteLine(log);
			}
		}
	}
}
