/*
 * Records one tick of a scale: its position, value, label text and flags for major tick,
 * visibility, end value and logarithmic mode. Identity rests on Value alone, and Clone gives a
 * separate instance that can be changed without touching the source point.
 */
namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Wertepunkt auf einer Skaleneinrichtung
	/// </summary>
	public class ScalePoint : System.ICloneable
	{

		public ScalePoint()
		{
		}

		int _Pos;
		public int Pos
		{
			set
			{
				_Pos = value;
			}
			get
			{
				return _Pos;
			}
		}

		bool _Major;
		public bool Major
		{
			set
			{
				_Major = value;
			}
			get
			{
				return _Major;
			}
		}

		double _Value;
		public double Value
		{
			set
			{
				_Value = value;
			}
			get
			{
				return _Value;
			}
		}

		bool _Visible;
		public bool Visible
		{
			set
			{
				_Visible = value;
			}
			get
			{
				return _Visible;
			}
		}


		bool _IsMinMaxValue;
		public bool IsMinMaxValue
		{
			set
			{
				_IsMinMaxValue = value;
			}
			get
			{
				return _IsMinMaxValue;
			}
		}

		bool _Logarithmic;
		public bool Logarithmic
		{
			set
			{
				_Logarithmic = value;
			}
			get
			{
				return _Logarithmic;
			}
		}

		string _Text;
		public string Text
		{
			set
			{
				_Text = value;
			}
			get
			{
				return _Text;
			}
		}

		/// <summary>
		/// Only Value is compared, so two points with the same value but a different Pos or Text
		/// count as equal, for example in Contains or as dictionary keys.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is ScalePoint))
				return false;
			ScalePoint s = (ScalePoint)obj;
			return _Value == s.Value;
		}

		public override int GetHashCode()
		{
			return _Value.GetHashCode();
		}

		#region ICloneable Member

		/// <summary>
		/// Builds a new point and copies the fields across one by one instead of returning this
		/// instance.
		/// </summary>
		public object Clone()
		{
			ScalePoint sp = new ScalePoint();
			sp._IsMinMaxValue = _IsMinMaxValue;
			sp._Major = _Major;
			sp._Pos = _Pos;
			sp._Text = _Text;
			sp._Value = _Value;
			sp._Visible = _Visible;
			return sp;
		}

		#endregion
	}
}
