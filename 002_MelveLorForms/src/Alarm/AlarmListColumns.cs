/*
 * Defines a list column that binds one HistoricalAlarmProperties value to a column of the
 * historical alarm list, and a type converter that lets the forms designer serialize such columns.
 * Each constructor fills in the inherited width, alignment, sortability and header. The defaults
 * are width 100, centred text, sortable, and the property name as header. The converter turns a
 * column into an InstanceDescriptor that points at the six-argument constructor, so
 * designer-generated code rebuilds every column through that constructor with all six settings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using MelveLor.Alarm;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Alarm
{
    /// <summary>
    /// The converter attribute makes property grids show the column as an expandable object and
    /// sends designer serialization through the converter below.
    /// </summary>
    [TypeConverter(typeof(HistoricalAlarmListColumnConverter))]
    public class HistoricalAlarmListColumn : ListViewBaseColumn
    {
        /// <summary>
        /// The chosen alarm property; row drawing and height measuring switch on it to pick the
        /// value shown in each cell of this column.
        /// </summary>
        private HistoricalAlarmProperties m_eProp;

        /// <summary>
        /// The parameterless form shows the alarm text with the header "Text", since an enum's
        /// ToString gives the member name.
        /// </summary>
        public HistoricalAlarmListColumn() : base()
        {
            m_eProp = HistoricalAlarmProperties.Text;
            Width = 100;
            SetHeaderText(m_eProp.ToString());
            Alignment = HorizontalAlignment.Center;
            Sortable = true;
        }
        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty) : base()
        {
            m_eProp = alarmProperty;
            Width = 100;
            SetHeaderText(m_eProp.ToString());
            Alignment = HorizontalAlignment.Center;
            Sortable = true;
        }
        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty, int width) : base()
        {
            m_eProp = alarmProperty;
            Width = width;
            SetHeaderText(m_eProp.ToString());
            Alignment = HorizontalAlignment.Center;
            Sortable = true;
        }

        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty, int width, HorizontalAlignment alignment) : base()
        {
            m_eProp = alarmProperty;
            Width = width;
            Alignment = alignment;
            SetHeaderText(m_eProp.ToString());
            Sortable = true;
        }

        /// <summary>
        /// From this overload on, the header is the given string instead of the property name.
        /// </summary>
        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment) : base()
        {
            m_eProp = alarmProperty;
            Width = width;
            Alignment = alignment;
            SetHeaderText(header);
            Sortable = true;
        }
        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable) : base()
        {
            m_eProp = alarmProperty;
            Width = width;
            Alignment = alignment;
            SetHeaderText(header);
            Sortable = sortable;
        }
        /// <summary>
        /// Target of the converter's InstanceDescriptor; its parameter order must match the
        /// argument array built there.
        /// </summary>
        public HistoricalAlarmListColumn(HistoricalAlarmProperties alarmProperty, string header, int width, HorizontalAlignment alignment, bool sortable,
            bool bVisible) : base()
        {
            Visible = bVisible;
            m_eProp = alarmProperty;
            Width = width;
            Alignment = alignment;
            SetHeaderText(header);
            Sortable = sortable;
        }
        
        /// <summary>
        /// Returns the property name, while the base column returns the header text.
        /// </summary>
        public override string ToString()
        {
            return m_eProp.ToString();
        }

        /// <summary>
        /// Setting the property later leaves the header text as it was.
        /// </summary>
        [Description("Bestimmt die anzuzeigende Alarminformation")]
        public HistoricalAlarmProperties HistoricalAlarmProperty
        {
            get { return m_eProp; }
            set { m_eProp = value; }
        }
    }


    internal class HistoricalAlarmListColumnConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(InstanceDescriptor)) && (value is ListViewBaseColumn))
            {
                HistoricalAlarmListColumn column = (HistoricalAlarmListColumn)value;
                // Looks up the constructor by its exact parameter types; if none matches, the
                // request falls through to the base converter.
                System.Reflection.ConstructorInfo ctor = typeof(HistoricalAlarmListColumn).GetConstructor(new Type[] { typeof(HistoricalAlarmProperties), typeof(string), typeof(int), typeof(HorizontalAlignment), typeof(bool), typeof(bool) });
                if (ctor != null)
                {
                    return new InstanceDescriptor(ctor, new object[] { column.HistoricalAlarmProperty, column.HeaderText, column.Width, column.Alignment, column.Sortable, column.Visible });
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
