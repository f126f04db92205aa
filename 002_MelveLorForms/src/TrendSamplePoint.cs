/*
 * Pairs a TrendSample with its PointDouble so both travel together. ToString joins their texts
 * with a space and throws on a null sample.
 */
using MelveLor.Trend;

namespace MelveLor.Forms
{
	/// <summary>
	/// Kapselt Informationen zu einem Sample
	/// </summary>
	internal class TrendSamplePoint
	{
		private PointDouble _Point;
		private TrendSample _TrendSample;

		internal TrendSamplePoint(TrendSample trendSample, PointDouble point)
		{
			_TrendSample = trendSample;
			_Point = point;
		}

		internal PointDouble Point
		{
			get { return _Point; }
			set { _Point = value; }
		}

		internal TrendSample TrendSample
		{
			get { return _TrendSample; }
			set { _TrendSample = value; }
		}

		public override string ToString()
		{
			return _TrendSample.ToString() + " " + _Point.ToString();
		}
	}
}
