using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using MelveLor.Forms.Alarm;

namespace MelveLor.Forms.Alarm
{
	#region AlarmColumn

	/// <summary>
	/// Repräsentiert eine Alarm-Informationsspalte 
	/// in einem Alarmanzeigeobjekt
	/// </summary>
	[TypeConverter(typeof(AlarmColumnConverter))]
	public class AlarmColumn
	{
    /// <summary>
    /// Column settings are kept here; the owning collection is told only when Width changes, so
    /// changes to Alignment or AlarmProperty do not move other columns or raise a collection event.
    /// </summary>
    private AlarmProperties m_eProp;
		private int m_nWidth;
		private int m_nX;

		private AlarmColumnCollection m_collection;
    private string m_strHeader="";
    private ContentAlign m_Align=ContentAlign.TopLeft;

    private string _freeParam="";

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AlarmColumn" />-Klasse.
    /// </summary>
    public AlarmColumn()
    {
      // A column made without arguments shows the alarm text and is 100 wide, with the default
      // TopLeft alignment from the field initializer.
      m_eProp=AlarmProperties.Text;
      m_nWidth=100;
    }

    /// <summary>
		/// Initialisiert eine neue Instanz der <see cref="AlarmColumn" />-Klasse mit dem angegebenen Alarm-Enum-Wert.
		/// </summary>
    /// <param name="alarmProperty">Die Alarm-Information die angezeigt werden soll</param>
    public AlarmColumn(AlarmProperties alarmProperty)
		{
      m_eProp=alarmProperty;
      m_nWidth=100;
		}

    /// <summary>
		/// Initialisiert eine neue Instanz der <see cref="AlarmColumn" />-Klasse mit dem angegebenen Alarm-Enum-Wert
    /// und der angegeben Breite.
		/// </summary>
    /// <param name="alarmProperty">Die Alarm-Information die angezeigt werden soll</param>
    /// <param name="width">Die Breite der Spalte</param>
    public AlarmColumn(AlarmProperties alarmProperty,int width)
    {
      m_eProp=alarmProperty;
      m_nWidth=width;
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AlarmColumn" />-Klasse mit dem angegebenen Alarm-Enum-Wert,
    /// der angegeben Breite und Ausrichtung.
    /// </summary>
    /// <param name="alarmProperty">Die Alarm-Information die angezeigt werden soll</param>
    /// <param name="width">Die Breite der Spalte</param>
    /// <param name="alignment">Die Ausrichtung des Feldes</param>
    public AlarmColumn(AlarmProperties alarmProperty,int width,System.Windows.Forms.HorizontalAlignment alignment)
    {
      m_eProp=alarmProperty;
      m_nWidth=width;
      // Only Left, Center and Right are handled; any other HorizontalAlignment value keeps the
      // TopLeft default.
      switch (alignment)
      {
        case System.Windows.Forms.HorizontalAlignment.Left:
          this.m_Align=ContentAlign.TopLeft;
          break;
        case System.Windows.Forms.HorizontalAlignment.Center:
          this.m_Align=ContentAlign.TopCenter;
          break;
        case System.Windows.Forms.HorizontalAlignment.Right:
          this.m_Align=ContentAlign.TopRight;
          break;
      }
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AlarmColumn" />-Klasse mit dem angegebenen Alarm-Enum-Wert,
    /// der angegeben Breite und Ausrichtung.
    /// </summary>
    /// <param name="alarmProperty">Die Alarm-Information die angezeigt werden soll</param>
    /// <param name="width">Die Breite der Spalte</param>
    /// <param name="alignment">Die Ausrichtung des Feldes</param>
    public AlarmColumn(AlarmProperties alarmProperty,int width,ContentAlign alignment)
    {
      m_eProp=alarmProperty;
      m_nWidth=width;
      m_Align=alignment;
    }

    /// <summary>
    /// Gibt den Namen der Alarm-Information zurück.
    /// </summary>
    /// <returns>Typname der Alarm-Information</returns>
    public override string ToString() 
    {
      // Returns the enum name, which is also the last part of the header text key built by the
      // collection.
      return m_eProp.ToString();
    }
    /// <summary>
    /// Gibt die linke Position der Spalte innerhalb der Gesamtbreite der Spalten zurück oder legt diese fest.
    /// </summary>
    [ Browsable( false ) ]
		public int Left
		{
			// Left is written by AlarmColumnCollection.CalculateColumnsXPos as the sum of the
			// widths of all earlier columns, so values set by hand are overwritten on the next
			// recalculation.
			get{  return m_nX; }
			set{  m_nX=value;  }
		}

    /// <summary>
    /// Ruft die Ausrichtung der Spalte ab oder legt diese fest.
    /// </summary>
    [ Description( "Legt die Ausrichtung des Textes im Feld fest" ) ]
    public ContentAlign Alignment
    {
      get{  return m_Align;  }
      set{  m_Align=value;  }
    }

    /// <summary>
    /// Ruft die Breite der Spalte ab oder legt diese fest.
    /// </summary>
    [ Description( "Legt die Breite der Spalte fest" ) ]
    public int Width
    {
      get{  return m_nWidth;  }
      set
      {
        // The new width is stored before the collection is told, because RecalcWidth and
        // CalculateColumnsXPos read it back from this column.
        m_nWidth=value;
        // A column that is not yet in a collection only stores its width; the total width and the
        // positions are updated once it is inserted.
        if ( m_collection != null )
        {
          // Rebuilds the total from all columns, not by a difference, so it stays correct whatever
          // the old width was. Example: widths 100, 80 and 120 with the middle one set to 50 give
          // a total of 270 and a Left of 150 for the third column.
          m_collection.RecalcWidth( true );
          m_collection.CalculateColumnsXPos();
        }
      }
    }

    /// <summary>
    /// Ruft die Alarm-Information ab oder legt diese fest.
    /// </summary>
    [ Description( "Gibt den Typ der Alarminformation zurück" ) ]
    public AlarmProperties AlarmProperty
    {
      get{  return m_eProp;  }
      // Changing the alarm property does not refresh HeaderText; the header is looked up again
      // only on insert, replace or a language change.
      set{  m_eProp=value;  }
    }

    /// <summary>
    /// Ruft den Text des Spaltenkopfes ab.
    /// </summary>
    [ Description( "Gibt den Text des Spaltenkopfes zurück" ) ]
    public string HeaderText
    {
      // Stays empty until the column is added to a collection, which fills it from the localized
      // text.
      get{  return m_strHeader;  }
    }

    /// <summary>
    /// The owning collection is set by Add and AddRange and is needed for Width changes to update
    /// the layout; removing the column does not clear it.
    /// </summary>
    internal AlarmColumnCollection Collection
		{
			get{  return m_collection;  }
			set{  m_collection=value;  }
		}

    internal void SetHeaderText( string text )
		{
			m_strHeader=text;
		}

    #region Static properties

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den Quittierungszeitpunkt zum aktuellen Alarm
    /// anzeigt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Quittierungszeit\"" ) ]
    static public AlarmColumn AcknowledgeTime
    {
      // Each access creates a new column, so two reads never return the same instance and can be
      // added independently.
      get{  return new AlarmColumn( AlarmProperties.AcknowledgeTime );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die die Anzahl der Reaktivierungen vom
    /// letzten letzen Status zurück.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Reaktiviert\"" ) ]
    static public AlarmColumn ActivationCounter
    {
      get{  return new AlarmColumn( AlarmProperties.ActivationCounter );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den Aktivierungszeitpunkt vom
    /// letzen Status angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Zeit\"" ) ]
    static public AlarmColumn ActivationTime
    {
      get{  return new AlarmColumn( AlarmProperties.ActivationTime );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die die Alarmklasse
    /// des Alarms angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Alarmklasse\"" ) ]
    static public AlarmColumn Class
    {
      get{  return new AlarmColumn( AlarmProperties.Class );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den Deaktivierungszeitpunkt 
    /// des aktuellen Alarms anzeigt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Deaktivierungszeit\"" ) ]
    static public AlarmColumn DeactivationTime
    {
      get{  return new AlarmColumn( AlarmProperties.DeactivationTime );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die die Alarmgruppe des aktuellen Alarms
    /// angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Alarmgruppe\"" ) ]
    static public AlarmColumn Group
    {
      get{  return new AlarmColumn( AlarmProperties.Group );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den evtl. vorhanden Parameter 1
    /// des aktuellen Alarms angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Parameter1\"" ) ]
    static public AlarmColumn Param1
    {
      get{  return new AlarmColumn( AlarmProperties.Param1 );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den evtl. vorhanden Parameter 2
    /// des aktuellen Alarms angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Parameter2\"" ) ]
    static public AlarmColumn Param2
    {
      get{  return new AlarmColumn( AlarmProperties.Param2 );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die die Priorität des Alarms angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Priorität\"" ) ]
    static public AlarmColumn Priority
    {
      get{  return new AlarmColumn( AlarmProperties.Priority );  }
    }


    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den letzen Status des Alarms angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Status\"" ) ]
    static public AlarmColumn State
    {
      get{  return new AlarmColumn( AlarmProperties.State );  }
    }

    /// <summary>
    /// Gibt eine neue Instanz einer AlarmColumn - Klasse zurück, die den aktuellen Meldetext des Alarms
    /// angibt.
    /// </summary>
    [ Description( "Statische Eigenschaft zum Erzeugen der Alarminformation \"Status\"" ) ]
    static public AlarmColumn Text
    {
      get{  return new AlarmColumn( AlarmProperties.Text );  }
    }

    #endregion
  }

  #endregion

  #region AlarmColumnConverter

  /// <summary>
  /// TypeConverter für die <B>AlarmColumn</B> Klasse.
  /// </summary>
  internal class AlarmColumnConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Gibt true zurück, wenn dieses Objekt in den angegebenen Typ konvertiert wird.
    /// </summary>
    /// <param name="context">
    /// Ein ITypeDescriptorContext, der einen Kontext zum Format bereitstellt.
    /// Optional kann dieser Parameter NULL sein.
    /// </param>
    /// <param name="destinationType">Der Typ in den konvertiert werden soll.</param>
    /// <returns>
    /// true wenn dieses Objekt in den angegebenen Typ konvertiert wird.
    /// ansonsten false.
    /// </returns>
    public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType)
    {
      // InstanceDescriptor support lets the Forms designer write a column as a constructor call in
      // generated code.
      if (destinationType == typeof(InstanceDescriptor))
      {
        return true;
      }
      return base.CanConvertTo(context,destinationType);
    }

    /// <summary>
    /// Konvertiert den unter value angegebenen Wert in ein Objekt 
    /// des hier beschriebenen Typs.
    /// </summary>
    /// <param name="context">
    /// Ein ITypeDescriptorContext, das Verweise auf zusätzliche Kontextinformationen,
    /// falls vorhanden, enthält.
    /// </param>
    /// <param name="culture">
    /// Das CultureInfo für das Gebietsschema, das von der Konvertierung verwendet werden soll.
    /// </param>
    /// <param name="value">Das zu konvertierende Objekt</param>
    /// <param name="destinationType">Der Typ in den konvertiert werden soll.</param>
    /// <returns>
    /// das konvertierte Objekt.
    /// </returns>
    public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture,object value,Type destinationType)
    {
      // Only AlarmProperty, Width and Alignment are written to designer code; Left and HeaderText
      // are rebuilt at run time.
      if (destinationType == typeof(InstanceDescriptor) && value is AlarmColumn )
      {
        AlarmColumn alarmColumn=(AlarmColumn)value;

        // Use ConstructorInfo to tell the serializer to use the contructor
        System.Reflection.ConstructorInfo ci=typeof(AlarmColumn).GetConstructor(new Type[]{typeof (AlarmProperties) , typeof (int), typeof (ContentAlign) } );
        // The constructor is looked up by its exact signature (AlarmProperties, int,
        // ContentAlign); if that signature changes, the lookup returns null and the base
        // conversion is used instead.
        if ( ci != null )
          return new InstanceDescriptor(ci,new object[]{alarmColumn.AlarmProperty,alarmColumn.Width,alarmColumn.Alignment});
      }
      return base.ConvertTo(context,culture,value,destinationType);
    }
  }

  #endregion
}
