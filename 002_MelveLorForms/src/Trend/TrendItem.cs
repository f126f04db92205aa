/*
 * Plain data holder for one trend curve's legend row: its numeric range and marked value, line
 * color, width and dash style, and display texts such as unit and names.
 */
using System;
using System.Drawing;

namespace MelveLor.Forms.Trend
{
	internal class TrendItem
	{
		public double Minimum = 0;
		public double Maximum = 0;
		public double MarkedValue = 0;


		public Color LineColor = Color.Black;
		public int LineWidth = 1;
		public CurveLineStyles LineStyle = CurveLineStyles.Dash;
		public String ArchiveText = "";
		public String TrendText = "";
		public String MinimumText = "0";
		public String MaximumText = "0";
		public String MarkedValueText = "";
		public String Unit = "";
		public String ItemText = "";
		public String ItemName = "";
		public String ArchiveName = "";
		public String TrendName = "";


		public TrendItem()
		{
		
		
		}
		
	}

}
