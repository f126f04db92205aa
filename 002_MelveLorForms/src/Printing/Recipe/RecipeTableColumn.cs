/*
 * Describes one column of a recipe table: which RecipeListProperties value it shows, plus the
 * inherited header, width, alignment, sortability and visibility. RecipeTableColumnConverter lets
 * designer code serialization rebuild each column through the seven-argument constructor. Every
 * constructor turns sorting on unless a sortable flag is given.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using MelveLor.Forms.Recipe;
using System.Reflection;

namespace MelveLor.Forms.Printing.Recipe
{
    [Description("")]
    [TypeConverterAttribute(typeof(RecipeTableColumnConverter))]
    public class RecipeTableColumn : TableColumn
    {
        #region constructors / fields

        /// <summary>
        /// Defaults to property None, with "None" as header text, centered, 100 wide and sortable;
        /// Name is not set.
        /// </summary>
        public RecipeTableColumn()
        {
            m_RecipeListProperty = RecipeListProperties.None;

            this.SetHeaderText(m_RecipeListProperty.ToString());
            Alignment = HorizontalAlignment.Center;

            Width = 100;
            Sortable = true;
        }

        /// <summary>
        /// Header text and Name are both the property's name, for example "None" for
        /// RecipeListProperties.None.
        /// </summary>
        public RecipeTableColumn(RecipeListProperties property)
        {
            m_RecipeListProperty = property;
            
            this.SetHeaderText(m_RecipeListProperty.ToString());
            Alignment = HorizontalAlignment.Center;
            Width = 100;
            Sortable = true;

			this.Name = property.ToString();
        }

        /// <summary>
        /// The name argument is not read; Name always comes from property.ToString().
        /// </summary>
        public RecipeTableColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment)
        {
            m_RecipeListProperty = property;
            this.SetHeaderText(header);
            Alignment = alignment;
            Width = width;
            this.Name = property.ToString();
            Sortable = true;
        }

		public RecipeTableColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment, bool sortable)
		{
			m_RecipeListProperty = property;
			this.SetHeaderText(header);
			Alignment = alignment;
			Width = width;
			this.Name = property.ToString();
			Sortable = sortable;
		}

		/// <summary>
		/// Same as the six-argument form, except that visibility is applied first. The designer's
		/// InstanceDescriptor calls this constructor.
		/// </summary>
		public RecipeTableColumn(RecipeListProperties property, string name, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible)
        {
			this.Visible = bVisible;
            m_RecipeListProperty = property;
            this.SetHeaderText(header);
            Alignment = alignment;
            Width = width;
            this.Name = property.ToString();
			Sortable = sortable;
		}

		#endregion

		#region properties & methods

        [Description("Gibt den Namen der Spalte zurück")]
        public string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [Description("Gibt zurück, welche Information in der Spalte dargestellt wird")]
        public RecipeListProperties RecipeListProperty
        {
            get
            {
                return m_RecipeListProperty; 
            }
            set
            {
                m_RecipeListProperty = value; 
            }
        }

        /// <summary>
        /// Returns the property's name, regardless of the header text.
        /// </summary>
        public override string ToString()
        {
            return m_RecipeListProperty.ToString();
        }
        
        #endregion
 
        #region fields
       
        private RecipeListProperties m_RecipeListProperty; 

        #endregion

        #region MyRegion

        /// <summary>
        /// Defaults to true; only code in this assembly can change it.
        /// </summary>
        private bool _unitConversion = true;

        internal bool UnitConverison
        {
            get
            {
                return _unitConversion;
            }
            set
            {
                _unitConversion = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Tells the designer's code serializer how to write a column as a constructor call instead of
    /// assigning its properties one by one.
    /// </summary>
    internal class RecipeTableColumnConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Builds a call to the seven-argument constructor from the column's current values.
            // Because that constructor derives Name from the property, the passed Name has no
            // effect when the column is rebuilt. Other types and targets fall through to
            // ExpandableObjectConverter.
            if (destinationType == typeof(InstanceDescriptor) && value is TableColumn)
            {
                RecipeTableColumn column = (RecipeTableColumn)value;
                
                // Looks up the constructor by its exact parameter types. If it is not found, the
                // base conversion is used instead.
                ConstructorInfo ctor = typeof(RecipeTableColumn).GetConstructor(new Type[] { 
                    typeof(RecipeListProperties), typeof(string), typeof(string),
                    typeof(int), typeof(HorizontalAlignment), typeof(bool), typeof(bool) });

                if (ctor != null)
                {
                    return new InstanceDescriptor(ctor, new object[] {   
                        column.RecipeListProperty, 
                        column.Name, 
                        column.HeaderText, 
                        column.Width, 
                        column.Alignment, 
                        column.Sortable,
                        column.Visible });
                }

            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
