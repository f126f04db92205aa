/*
 * Defines a list-view column that records which recipe property its cells show, plus a type
 * converter that lets the Windows Forms designer write such a column as a call to its
 * seven-argument constructor. The constructors all fill the same base state (header text,
 * alignment, width, sortable, name and, in one overload, visibility). The converter reads those
 * values back from an existing column and packs them, in parameter order, into an
 * InstanceDescriptor from which generated code can rebuild the column.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Recipe
{
  /// <summary>
  /// The attribute routes designer serialization and property-grid expansion of columns through
  /// RecipeListColumnConverter below.
  /// </summary>
  [TypeConverter(typeof(RecipeListColumnConverter))]
  public class RecipeListColumn : ListViewBaseColumn
  {
    /// <summary>
    /// Which recipe property the column's cells display; the row classes switch on it both to
    /// produce cell text and to pick the sort key.
    /// </summary>
    RecipeListProperties m_RecipeListProperty;
    /// <summary>
    /// Read by RecipeListItemItem through UnitConverison to decide whether default, minimum,
    /// maximum and current values go through the item's unit calculation; on by default.
    /// </summary>
    private bool _unitConversion = true;
    /// <summary>
    /// Starts with property None, so the header shows the enum name "None" until a property is
    /// assigned; Name is left unset.
    /// </summary>
    public RecipeListColumn() : base()
    {
      m_RecipeListProperty=RecipeListProperties.None;
      this.SetHeaderText(m_RecipeListProperty.ToString());
      this.Alignment=HorizontalAlignment.Center;
      this.Width=100;
      this.Sortable=true;
    }
    /// <summary>
    /// Header text and Name both come from the enum member's name; for example, FileName gives
    /// header and name "FileName".
    /// </summary>
    public RecipeListColumn(RecipeListProperties property) : base()
    {
      m_RecipeListProperty=property;
      this.SetHeaderText(m_RecipeListProperty.ToString());
      this.Alignment=HorizontalAlignment.Center;
      this.Width=100;
      this.Sortable=true;
      this.Name=property.ToString();
    }
    public RecipeListColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment) : base()
    {
      m_RecipeListProperty=property;
      this.SetHeaderText(header);
      this.Alignment=alignment;
      this.Width=width;
      this.Name=name;
      this.Sortable=true;
    }
    public RecipeListColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment, bool sortable) : base()
    {
      m_RecipeListProperty=property;
      this.SetHeaderText(header);
      this.Alignment=alignment;
      this.Width=width;
      this.Name=name;
      this.Sortable=sortable;
    }
    /// <summary>
    /// Only overload that sets Visible; the converter targets this signature so a serialized column
    /// carries all seven values.
    /// </summary>
    public RecipeListColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible) : base()
    {
      this.Visible=bVisible;
      m_RecipeListProperty=property;
      this.SetHeaderText(header);
      this.Alignment=alignment;
      this.Width=width;
      this.Name=name;
      this.Sortable=sortable;
    }

    /// <summary>
    /// Returns the enum name of the displayed property, not the header text or Name.
    /// </summary>
    public override string ToString()
    {
      return m_RecipeListProperty.ToString();
    }
    #region public properties

    /// <summary>
    /// Hides the base Name only to attach a designer description; the value is still stored by the
    /// base class.
    /// </summary>
    [Description("Gibt den Namen der Spalte zurück")]
    public string Name
    {
      get{return base.Name;}
      set{base.Name = value;}
    }
    [Description("Gibt zurück, welche Information in der Spalte dargestellt wird")]
    public RecipeListProperties RecipeListProperty
    {
      get { return m_RecipeListProperty; }
      set { m_RecipeListProperty = value; }
    }

    #endregion

    #region internal properties
    internal bool UnitConverison
    {
     get { return _unitConversion; }
     set { _unitConversion = value; }
    }
    #endregion
  }

  class RecipeListColumnConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Announcing InstanceDescriptor support makes the designer call ConvertTo below when it writes
    /// code for a column.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor))
      {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// For InstanceDescriptor requests, the column is described by its seven-argument constructor
    /// with its current values in parameter order. If reflection finds no such constructor, or
    /// another target type is requested, the base converter handles it.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor) && value is ListViewBaseColumn)
      {
        RecipeListColumn obj = (RecipeListColumn)value; 
        ConstructorInfo ctor = typeof (RecipeListColumn).GetConstructor(new Type[] {typeof (RecipeListProperties), typeof (string), typeof (string), typeof (int), typeof (HorizontalAlignment), typeof (bool), typeof (bool)});
        if (ctor != null)
        {
          return new InstanceDescriptor(ctor, new Object[] { obj.RecipeListProperty, obj.Name, obj.HeaderText, obj.Width, obj.Alignment, obj.Sortable, obj.Visible });
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);

    }

  }
}
