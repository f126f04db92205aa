using System;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Kapselt einen zumeist beschrifteten Punkt auf einer Date-/Time-Achse, die auch ein Min/Max-Value sein kann.
  /// </summary>
  public class ScaleDateTimePoint : ICloneable
  {
    #region Data
    /// <summary>
    /// Pixel position on the axis, filled in by the layout, not derived from Value here.
    /// </summary>
    private int _Pos;       // Position in User-Einheiten
    private bool _Major;    // True, wenn Haupteinteilung
    private bool _Minor;    // True, wenn Nebeneinteilung
    private System.DateTime _Value;   // Intern verwendeter Wert
    private bool _Visible;  // True, wenn sichtbar
    private bool _IsMinMaxValue;  // True, wenn ein MinValue oder MaxValue
    private string _Text;   // BeschriftungsText
    #endregion

    public ScaleDateTimePoint()
    {
    }

    #region Properties

    /// <summary>
    /// Position auf der Achse in RaldeRen-Einheiten (Pixeln)
    /// </summary>
    public int Pos
    {
      get { return _Pos; }
      set { _Pos = value; }
    }

    /// <summary>
    /// True, wenn Haupteinteilung
    /// </summary>
    public bool Major
    {
      get { return _Major; }
      set { _Major = value; }
    }

    /// <summary>
    /// True, wenn Nebeneinteilung
    /// </summary>
    public bool Minor
    {
      get { return _Minor; }
      set { _Minor = value; }
    }

    /// <summary>
    /// Intern verwendeter Wert
    /// </summary>
    public System.DateTime Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    /// <summary>
    /// True, wenn der Skalenpunkt sichtbar ist
    /// </summary>
    public bool Visible
    {
      get { return _Visible; }
      set { _Visible = value; }
    }

    public bool IsMinMaxValue
    {
      get { return _IsMinMaxValue; }
      set { _IsMinMaxValue = value; }
    }

    public string Text
    {
      get { return _Text; }
      set { _Text = value; }
    }

    #endregion


    #region Methods

    /// <summary>
    /// Equality and hash use only Value, so two points at the same time count as equal even when
    /// Pos, Text or the tick flags differ; collections holding points deduplicate by time alone.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is ScaleDateTimePoint))
        return false;
      ScaleDateTimePoint otherPoint = (ScaleDateTimePoint)obj;
      return (_Value == otherPoint.Value);
    }

    public override int GetHashCode()
    {
      return _Value.GetHashCode ();
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Copies every field, including the min/max marker; Text is a string and so is shared, not
    /// duplicated.
    /// </summary>
    public object Clone()
    {
      ScaleDateTimePoint newPoint = new ScaleDateTimePoint();
      newPoint._IsMinMaxValue = _IsMinMaxValue;
      newPoint._Major = _Major;
      newPoint._Minor = _Minor;
      newPoint._Pos = _Pos;
      newPoint._Text = _Text;
      newPoint._Value = _Value;
      newPoint._Visible = _Visible;
      return newPoint;
    }

    #endregion
  }
}
