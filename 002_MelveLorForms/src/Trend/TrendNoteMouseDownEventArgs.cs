/*
 * Bundles what a mouse press on a trend note reports: the archive name, the note text, its time
 * stamp and the original mouse event, all read-only after construction.
 */
using System;
using System.Windows.Forms;


namespace MelveLor.Forms.Trend
{
	public class TrendNoteMouseDownEventArgs
	{

		private string m_ArchiveName;
		private string m_Text;
		private MouseEventArgs m_MouseEA;
		private DateTime m_TimeStamp;

		public TrendNoteMouseDownEventArgs(string archiveName, string text, DateTime timeStamp, MouseEventArgs e)
		{
			this.m_ArchiveName = archiveName;
			this.m_Text = text;
			this.m_TimeStamp = timeStamp;
			this.m_MouseEA = e;
		}


		public string Archive
		{
			get { return m_ArchiveName; }
		}


		public string Text
		{
			get { return m_Text; }
		}


		public DateTime Time
		{
			get { return m_TimeStamp; }
		}


		public MouseEventArgs Mouse
		{
			get { return m_MouseEA; }
		}
	}
}
