/*
 * Carries the time and the per-curve marker points passed with a marker points change. Each
 * MarkerPoint is a read-only record of one curve's value at the marker; a point built from the
 * curve alone is flagged invalid and its numbers stay at zero.
 */
using System;


namespace MelveLor.Forms.Trend
{
	public class TrendMarkerPointsChangedEventArgs
	{

		private DateTime _timeStamp;
		private MarkerPoint[] _markerPoints;


		/// <summary>
		/// The array is stored as given, not copied.
		/// </summary>
		internal TrendMarkerPointsChangedEventArgs(DateTime timeStamp, MarkerPoint[] markerPoints)
		{
			this._timeStamp = timeStamp;
			this._markerPoints = markerPoints;
		}

		public DateTime Time
		{
			get { return _timeStamp; }
		}


		public MarkerPoint[] MarkerPoints
		{
			get { return _markerPoints; }
		}
	}


	public class MarkerPoint
	{
		private double _Value;
		private double _RawValue;
		private double _CalculatedValue;

		private string _FormattedValue = "";
		private TrendCurve _Curve;
		private bool _Valid;


		public MarkerPoint(TrendCurve curve)
		{
			_Curve = curve;
			_Valid = false;
		}

		/// <summary>
		/// Sets only Value; RawValue and CalculatedValue stay 0 and FormattedValue stays empty.
		/// </summary>
		public MarkerPoint(TrendCurve curve, double val)
		{
			_Value = val;
			_Curve = curve;
			_Valid = true;
		}


		public MarkerPoint(TrendCurve curve, double value, double rawValue, double calculatedValue, string formattedValue)
		{
			_Value = value;
			_RawValue = rawValue;
			_CalculatedValue = calculatedValue;
			_FormattedValue = formattedValue;
			_Curve = curve;
			_Valid = true;
		}

		public double Value
		{
			get { return _Value; }
		}

		public double RawValue
		{
			get { return _RawValue; }
		}

		public double CalculatedValue
		{
			get { return _CalculatedValue; }
		}

		public string FormattedValue
		{
			get { return _FormattedValue; }
		}

		public TrendCurve Curve
		{
			get { return _Curve; }
		}


		public bool Valid
		{
			get { return _Valid; }
		}


		/// <summary>
		/// The curve is rendered through its own ToString; an invalid point omits the value.
		/// </summary>
		public override string ToString()
		{
			if (_Valid)
			{
				return "Valid MarkerPoint of Curve " + _Curve + "| Value at " + _Value;
			}
			else
			{
				return "Invalid MarkerPoint of Curve " + _Curve;
			}
		}

	}
}
