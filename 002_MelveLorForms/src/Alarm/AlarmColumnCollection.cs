using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Alarm
{
  #region AlarmColumnCollection

  /// <summary>
	/// Stellt eine Auflistung von <see cref="AlarmColumn" />-Elementen bereit, die auf die Spalten innerhalb eines Steuerelements des MelveLor-Alarm-Typs verweisen.
	/// </summary>
	[ Editor( "MelveLor.Forms.Alarm.Design.AlarmColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof( System.Drawing.Design.UITypeEditor ) ) ]
	[ TypeConverter( typeof( AlarmColumnCollectionConverter ) ) ]
	public class AlarmColumnCollection : CollectionBase
	{
    #region Class - event

    /// <summary>
    /// Wird ausgelöst, wenn sich die Auflistung ändert.
    /// </summary>
    public event AlarmColumnCollectionChangedHandler CollectionChanged;

    /// <summary>
    /// Tritt ein, wenn sich die Spracheinstellung ändert.
    /// </summary>
    public event LanguageChangeHandler LanguageChange;

    #endregion

    #region Members

    /// <summary>
    /// Each collection holds its own Localization instance, which Dispose must release.
    /// </summary>
    private MelveLor.LanguageSwitching.Localization m_Localization=new MelveLor.LanguageSwitching.Localization();
    private string m_ComponentTextType="";

    private int m_nWidth;

    private AlarmList alarmList;

    #endregion

    #region Construction

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AlarmColumnCollection" />-Klasse.
    /// </summary>
    public AlarmColumnCollection(Control control)
		{
      // The text type chooses the prefix of the header text keys; AlarmList and AlarmLine use
      // fixed names, and any other control uses its own type name.
      m_ComponentTextType=control.GetType().Name;
      if (control is AlarmList)
      {
        // Only an AlarmList is kept, so that its item height can be updated after the column
        // positions change.
        alarmList=(AlarmList)control;
        m_ComponentTextType="AlarmList";
      }
      if (control is AlarmLine)
        m_ComponentTextType="AlarmLine";
      // Header texts are read again on every language change until Dispose removes this handler.
      m_Localization.LanguageChange+=new LanguageChangeHandler(OnLanguageChange);
    }

    /// <summary>
    /// Gibt die von der Localize-Instanz verwendeten Resoucen frei.
    /// </summary>
    public virtual void Dispose()
    {
      m_Localization.LanguageChange-=new LanguageChangeHandler(OnLanguageChange);
      m_Localization.Dispose();
    }

    #endregion

    #region Methods
    /// <summary>
    /// Fügt am Ende der AlarmColumnCollection die angegebene <see cref="AlarmColumn" />
    /// hinzu.
    /// </summary>
    /// <param name="alarmColumn">Die <see cref="AlarmColumn" />, die am Ende der Collection hinzugefügt werden soll.</param>
    public virtual void Add(AlarmColumn alarmColumn) 
    {
      // The owner is set before insertion because OnInsertComplete runs during List.Add, and later
      // width changes need to reach this collection.
      alarmColumn.Collection=this;
      List.Add(alarmColumn);
    }

    /// <summary>
    /// Fügt am Ende der AlarmColumnCollection die angegebenen <see cref="AlarmColumn"/>-Elemente hinzu.
    /// </summary>
    /// <param name="alarmColumns">Eine Array von <see cref="AlarmColumn" /> Elementen, die am Ende der Collection hinzugefügt werden soll.</param>
    public void AddRange(AlarmColumn[] alarmColumns) 
    {
      // A null array throws here; each column raises its own insert event and recalculation.
      foreach(AlarmColumn alarmColumn in alarmColumns) 
      {
        alarmColumn.Collection=this;
        this.Add(alarmColumn);
      }
    }

    /// <summary>
    /// Entfernt die angegebene <see cref="AlarmColumn" /> aus der AlarmColumnCollection.
    /// </summary>
    /// <param name="alarmColumn">Die <see cref="AlarmColumn" />, die entfernt werden soll.</param>
    public virtual void Remove(AlarmColumn alarmColumn) 
    {
      // Removes only the first occurrence; OnRemoveComplete subtracts that column's width from the
      // total.
      List.Remove(alarmColumn);
    }

    /// <summary>
    /// Entfernt alle Vorkommen der angegebenen <see cref="AlarmColumn" /> aus der AlarmColumnCollection.
    /// </summary>
    /// <param name="alarmColumn">Die <see cref="AlarmColumn" />, die entfernt werden soll.</param>
    public virtual void RemoveAll(AlarmColumn alarmColumn) 
    {
      int index=0;
      // The same instance can be added more than once, so this loop removes every occurrence, one
      // at a time, each with its own width update and event.
      while ((index=List.IndexOf(alarmColumn))!=-1)
        List.RemoveAt(index);
    }
		
    #endregion

    #region Properties

    /// <summary>
    /// Ruft die <see cref="AlarmColumn" /> am angegebenen Index ab oder legt diese fest.
    /// </summary>
    /// <param name="index">Der Index der <see cref="AlarmColumn" /> in der Collection.</param>
    public virtual AlarmColumn this[int index]
    {
      get{  return (AlarmColumn)List[index];  }
      set{  List[index]=value;  }
    }

    /// <summary>
    /// Gibt die Gesamtbreite aller Spalten der Collection zurück. 
    /// </summary>
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    [ Browsable( false ) ]
		public int Width
		{
			// This total is kept up to date step by step by the insert, replace, remove and clear
			// overrides below; RecalcWidth rebuilds it from scratch.
			get{  return m_nWidth;  }
		}
    #endregion

    internal void RecalcWidth(bool fireChange)
    {
      // With an empty collection the total is left unchanged and no event is raised;
      // OnClearComplete sets it to zero.
      if (Count > 0)
      {
        m_nWidth=0;
        foreach (AlarmColumn alarmColumn in List)
          m_nWidth +=  alarmColumn.Width;
        if (CollectionChanged != null ) 
        {
          // The change event is raised only if the caller asks for it; -1 as the index means the
          // whole collection changed.
          if (fireChange)
            CollectionChanged(this, -1);
        }
      }
    }

    /// <summary>Berechnen der linke Position aller Spalten in der AlarmColumnCollection</summary>
    internal void CalculateColumnsXPos()
    {
      AlarmColumn alarmColumn;
      if (List.Count > 0)
      {
        // The first column starts at 0 and each later column starts where the previous one ends.
        // Example: widths 100, 80 and 120 give Left values 0, 100 and 180.
        alarmColumn=(AlarmColumn)List[0];
		    alarmColumn.Left=0;
      }
		  for (int i=1;i<List.Count;i++)
		  {
			  alarmColumn=(AlarmColumn)List[i];
			  AlarmColumn preColumn=(AlarmColumn)List[i-1];
			  alarmColumn.Left=preColumn.Left+preColumn.Width;
		  }
      // Errors from the AlarmList item height update are ignored so that the layout change still
      // completes and the event below is still raised.
      try
      {
        if (alarmList != null)
          alarmList.UpdateItemHeight();
      }
      catch
      {
      }
      if (CollectionChanged != null)
        CollectionChanged(this,-1);
    }

    private void GetColumnCaptions()
    {
      if (Count>0)
      {
        foreach (AlarmColumn item in List)
        {
          // The key has the form Components.<text type>.<alarm property>, for example
          // Components.AlarmList.Priority.
          item.SetHeaderText(Localization.GetText(TextTypes.Application ,
            String.Format("Components.{0}.{1}",m_ComponentTextType,item.AlarmProperty.ToString())));
        }
      }
    }

    private void OnLanguageChange(object sender,LanguageChangeEventArgs e) 
    {
      // Headers are updated before the event is passed on, so listeners already see the new texts.
      GetColumnCaptions();
      if (LanguageChange != null)
        LanguageChange(sender,e);
    }

    #region Overrides

    //
    //  Nachfolgend die Overrides sind für die Berechnung und Sonstiges notwendig.
    //
    protected override void OnInsertComplete(int index,object value) 
    {
      // The header is set when the column is inserted, so a newly inserted column has localized
      // text.
      AlarmColumn column=(AlarmColumn)List[index];
      column.SetHeaderText(Localization.GetText(TextTypes.Application ,
        String.Format("Components.{0}.{1}",m_ComponentTextType,column.AlarmProperty.ToString())));
      // The width is added before the positions are calculated; the collection raises two events,
      // the one from CalculateColumnsXPos with -1 and then one with the inserted index.
      m_nWidth +=      column.Width;
      CalculateColumnsXPos();

      if (CollectionChanged != null)
        CollectionChanged(this,index);
    }

    protected override void OnSetComplete(int index, object oldValue, object newValue) 
    {
      AlarmColumn column=(AlarmColumn)List[index];
      column.SetHeaderText(Localization.GetText(TextTypes.Application ,
        String.Format("Components.{0}.{1}",m_ComponentTextType,column.AlarmProperty.ToString())));
      // The old column's width is replaced by the new one. Example: a total of 300 with a 100-wide
      // column replaced by a 60-wide one gives 260.
      m_nWidth -= ((AlarmColumn)oldValue).Width;
      m_nWidth +=      column.Width;
      CalculateColumnsXPos();
      if (CollectionChanged != null)
        CollectionChanged(this, index);
    }

    protected override void OnRemoveComplete(int index,object value) 
    {
      // The column passed in has already been removed from the list, so its width is taken from
      // the removed value.
      m_nWidth -= ((AlarmColumn)value).Width;
      CalculateColumnsXPos();
      if (CollectionChanged != null)
        CollectionChanged(this,index);
    }

    protected override void OnClearComplete()
    {
      // Clearing does not recalculate positions, because no columns are left to place.
      m_nWidth=0;
      if ( CollectionChanged != null ) 
        CollectionChanged(this,-1);
    }

    public AlarmColumn[] ToArray()
    {
      // Copies the items, so changing the array does not change the collection.
      ArrayList list=new ArrayList(List);
      return (AlarmColumn[])list.ToArray( typeof( AlarmColumn ) );
    }
    #endregion

    public override string ToString()
    {
      string text="";
      foreach (AlarmColumn column in List)
      {
        // Each entry is prefixed with "; " and the first prefix is cut off afterwards, so an empty
        // collection gives an empty string.
        text+="; "+column.AlarmProperty;
      }
      if (text.Length > 0)
        text=text.Substring(2);
      return text;
    }
  }

  #endregion

  #region AlarmColumnCollectionConverter

  /// <summary>
  /// TypeConverter für die <B>AlarmColumnCollection</B> Klasse.
  /// </summary>
  internal class AlarmColumnCollectionConverter : TypeConverter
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
      // The constructor is looked up on the run-time type of the value, so a derived collection
      // type needs a constructor that takes an AlarmColumn[] for this path to be used.
      if (destinationType == typeof(InstanceDescriptor) && value is AlarmColumnCollection )
      {
        AlarmColumnCollection alarmColumns=(AlarmColumnCollection)value;

        // Use ConstructorInfo to tell the serializer to use the contructor
        System.Reflection.ConstructorInfo ci=value.GetType().GetConstructor(new Type[]{typeof (AlarmColumn[]) } );
        if ( ci != null )
          return new InstanceDescriptor(ci,new object[]{alarmColumns.ToArray()});
      }
      return base.ConvertTo(context,culture,value,destinationType);
    }
  }

  #endregion
}
