/*
 * Defines a table column bound to one alarm property, plus a type converter that lets the designer
 * write such a column as a constructor call. Unless given other values, the constructors use width
 * 100, centered alignment, sortable, and the enum name of the property as the header.
 * AlarmTableColumnConverter turns a column into an InstanceDescriptor for the six-argument
 * constructor. As a result the property, header text, width, alignment, sortability and visibility
 * all round-trip through generated code.
 */
using System;
using System.ComponentModel;
using MelveLor.Forms.Alarm;
using MelveLor.Forms.Printing;
using System.Windows.Forms;

namespace MelveLor.Forms.Printing.Alarm
{
    /// <summary>
    /// The converter makes designer-generated code recreate each column with the six-argument
    /// constructor.
    /// </summary>
    [TypeConverter(typeof(AlarmTableColumnConverter))]
    public class AlarmTableColumn : TableColumn
    {
        /// <summary>
        /// Defaults to AlarmProperties.Text in the parameterless constructor.
        /// </summary>
        private AlarmProperties m_eProp;
        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse MelveLor.Forms.Printing.Alarm.AlarmTableColumn
        /// </summary>
        public AlarmTableColumn()
        {
            // Parameterless form: the Text property, width 100, centered, sortable, and a header
            // equal to the enum name "Text".
            this.m_eProp = AlarmProperties.Text;
            this.Width = 100;
            this.SetHeaderText(this.m_eProp.ToString());
            this.Alignment = HorizontalAlignment.Center;
            this.Sortable = true;
        }

        public AlarmTableColumn(AlarmProperties alarmProperty)
        {
            this.m_eProp = alarmProperty;
            this.Width = 100;
            // The header is taken from the name of the enum member.
            this.SetHeaderText(this.m_eProp.ToString());
            this.Alignment = HorizontalAlignment.Center;
            this.Sortable = true;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse MelveLor.Forms.Printing.Alarm.AlarmTableColumn
        /// </summary>
        public AlarmTableColumn(AlarmProperties alarmProperty, int width)
        {
            this.m_eProp = alarmProperty;
            this.Width = width;
            this.SetHeaderText(this.m_eProp.ToString());
            this.Alignment = HorizontalAlignment.Center;
            this.Sortable = true;
        }

        public AlarmTableColumn(AlarmProperties alarmProperty, int width, HorizontalAlignment alignment)
        {
            this.m_eProp = alarmProperty;
            this.Width = width;
            this.Alignment = alignment;
            this.SetHeaderText(this.m_eProp.ToString());
            this.Sortable = true;
        }

        /// <summary>
        /// From this overload on, the caller supplies the header text, independent of the bound
        /// property.
        /// </summary>
        public AlarmTableColumn(AlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment)
        {
            this.m_eProp = alarmProperty;
            this.Width = width;
            this.Alignment = alignment;
            this.SetHeaderText(header);
            this.Sortable = true;
        }

        public AlarmTableColumn(AlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable)
        {
            this.m_eProp = alarmProperty;
            this.Width = width;
            this.Alignment = alignment;
            this.SetHeaderText(header);
            this.Sortable = sortable;
        }

        public AlarmTableColumn(AlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible)
        {
            // Visible goes through its setter, but the collection link is still null during
            // construction, so no width recalculation happens.
            this.Visible = bVisible;
            this.m_eProp = alarmProperty;
            this.Width = width;
            this.Alignment = alignment;
            this.SetHeaderText(header);
            this.Sortable = sortable;
        }

        /// <summary>
        /// Ruft die als Tabellen-Header anzuzeigende alarmspezifische Information ab
        /// </summary>
        [Description("Gibt den Typ der Alarminformation zurück")]
        public AlarmProperties AlarmProperty
        {
            get
            {
                return this.m_eProp;
            }
            // Only the bound property changes; the header text set at construction stays as it
            // was.
            set
            {
                this.m_eProp = value;
            }
        }

        /// <summary>
        /// Returns the property name rather than the header text that TableColumn.ToString returns.
        /// </summary>
        public override string ToString()
        {
            return this.m_eProp.ToString();
        }
    }
    
    internal class AlarmTableColumnConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor support is what leads the designer to call ConvertTo
            // below.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is TableColumn))
            {
                AlarmTableColumn col = ((AlarmTableColumn)(value));
                // The type array must match the six-argument constructor exactly; the argument
                // array below follows the same order.
                System.Reflection.ConstructorInfo ctor = typeof(AlarmTableColumn).GetConstructor(new Type[] { typeof(AlarmProperties), typeof(string), typeof(int), typeof(HorizontalAlignment), typeof(bool), typeof(bool) });
                if (ctor != null)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { col.AlarmProperty, col.HeaderText, col.Width, col.Alignment, col.Sortable, col.Visible });
                }
            }
            // Other target types, and values that are not a TableColumn, go to the standard
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
