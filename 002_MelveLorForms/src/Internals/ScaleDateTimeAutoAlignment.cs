/*
 * Holds the settings for automatic division of a DateTime axis: an on/off switch, whether weeks
 * may be used as a grid step, the minimum label spacing relative to the current font, and the
 * minimum grid line spacing in pixels. Each setter raises PropertyChanged only when the value
 * really changes. The private ShouldSerialize and Reset methods let a designer persist or restore
 * each setting; except for Enabled, they persist a setting only while Enabled is true. The
 * ExpandableObjectConverter lets the object expand in a property grid. Equals, GetHashCode and
 * Clone all work on the same four fields.
 */
using System;
using System.ComponentModel;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Enthält die Einstellungen für die automatische Einteilung einer DateTime Achse
  /// </summary>  
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ScaleDateTimeAutoAlignment : INotifyPropertyChanged, ICloneable
  {
    #region Data
    private bool _Enabled;
    private bool _UseWeek;
    /// <summary>
    /// These defaults must match the literals in ShouldSerializeScaleSpacing, ResetScaleSpacing,
    /// ShouldSerializeRulerSpacing and ResetRulerSpacing.
    /// </summary>
    private double _ScaleSpacing = 1.5;
    private int _RulerSpacing = 4;
    #endregion

    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public ScaleDateTimeAutoAlignment()
    {
    }

    /// <summary>
    /// Konstruktor mit einigen Parametern
    /// </summary>
    /// <param name="enabled">Automatische Einteilung?</param>
    /// <param name="scaleSpacing">Skalenbeschriftungsabstand</param>
    /// <param name="rulerSpacing">Minimaler Rasterabstand</param>
    public ScaleDateTimeAutoAlignment(bool enabled, double scaleSpacing, int rulerSpacing)
    {
      // Assigns the fields directly, so no PropertyChanged is raised, and UseWeek keeps its
      // default of false.
      _Enabled = enabled;
      _ScaleSpacing = scaleSpacing;
      _RulerSpacing = rulerSpacing;
    }

    #region Properties
    
    /// <summary>
    /// True, wenn die automatische Skaleneinteilung aktiv ist
    /// </summary>
    [Description("Aktiviert die automatische Skaleneinteilung")]
    [DefaultValue (false)]
    public bool Enabled
    {
      get { return _Enabled; }
      set
      {
        // Assigning the current value again does nothing, so listeners see only real changes.
        if (_Enabled != value)
        {
          _Enabled = value;
          // The event is null while nothing is subscribed.
          if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
        }
      }
    }

    /// <summary>
    /// True, wenn Wochen als Skalenraster verwendet werden
    /// </summary>
    [Description("Legt fest, ob bei der Skalenaufteilung auch Wochen als Raster verwendet werden sollen")]
    public bool UseWeek
    {
      get { return _UseWeek; }
      set
      {
        if (_UseWeek != value)
        {
          _UseWeek = value;
          if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("UseWeek"));
        }
      }
    }
    private bool ShouldSerializeUseWeek()
    {
      // While Enabled is false, UseWeek is not persisted even if it is true, so reloading the
      // settings brings it back as false.
      return _Enabled && _UseWeek;
    }

    private void ResetUseWeek()
    {
      // Goes through the property so that listeners are told about the reset.
      UseWeek = false;
    }

    /// <summary>
    /// Minimaler Abstand zwischen zwei Skalenbeschriftungswerten bezogen auf die aktuell verwendete Schriftart
    /// </summary>
    [Description("Gibt den minimalen Abstand zwischen zwei Skalenbeschriftungswerten bezogen auf die aktuell verwendete Schriftart an.")]
    public double ScaleSpacing
    {
      get { return _ScaleSpacing; }
      set
      {
        // Compares the doubles exactly, so any difference, however small, counts as a change.
        if (_ScaleSpacing != value)
        {
          _ScaleSpacing = value;
          if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("ScaleSpacing"));
        }
      }
    }
    private bool ShouldSerializeScaleSpacing()
    {
      return _Enabled && _ScaleSpacing != 1.5;
    }
    private void ResetScaleSpacing()
    {
      ScaleSpacing = 1.5;
    }

    /// <summary>
    /// Minimaler Abstand zwischen zwei Skalenlinien in Pixeln
    /// </summary>
    [Description("Gibt den minimalen Abstand (in Pixeln) zwischen zwei Rasterlinien an.\n")]
    public int RulerSpacing
    {
      get { return _RulerSpacing; }
      set
      {
        if (_RulerSpacing != value)
        {
          _RulerSpacing = value;
          if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("RulerSpacing"));
        }
      }
    }
    private bool ShouldSerializeRulerSpacing()
    {
      return _Enabled && _RulerSpacing != 4;
    }
    private void ResetRulerSpacing()
    {
      RulerSpacing = 4;
    }


    #endregion

    #region Methods

    public override string ToString()
    {
      // With Enabled true, RulerSpacing 4, ScaleSpacing 1.5 and UseWeek false, this gives
      // "Enabled; 4; 1.5". The double is formatted in the current culture, so the decimal
      // separator can differ.
      string returnValue = (Enabled ? "Enabled; " : "") + RulerSpacing + "; " + ScaleSpacing + (UseWeek ? "; UseWeek" : "");
      return returnValue;
    }

    public override bool Equals(object obj)
    {
      // The type check also returns false for null.
      if (!(obj is ScaleDateTimeAutoAlignment))
        return false;
      ScaleDateTimeAutoAlignment a = (ScaleDateTimeAutoAlignment)obj;
      return _Enabled == a._Enabled &&
        _RulerSpacing == a._RulerSpacing &&
        _ScaleSpacing == a._ScaleSpacing &&
        _UseWeek == a._UseWeek;
    }

    public override int GetHashCode()
    {
      // Combines the same four fields that Equals compares, so equal objects give equal hashes.
      return _Enabled.GetHashCode() ^ _RulerSpacing.GetHashCode() ^ _ScaleSpacing.GetHashCode() ^ _UseWeek.GetHashCode();
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ICloneable Members

    public object Clone()
    {
      // The constructor has no UseWeek parameter, so the copy gets it by direct assignment
      // afterwards; the new object raises no event and has no subscribers.
      ScaleDateTimeAutoAlignment newAlignment = new ScaleDateTimeAutoAlignment(_Enabled, _ScaleSpacing, _RulerSpacing);
      newAlignment._UseWeek = _UseWeek;
      return newAlignment;
    }

    #endregion
  }
}
