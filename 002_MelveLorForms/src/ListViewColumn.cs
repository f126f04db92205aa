using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using DateTimeFormat = MelveLor.LanguageSwitching.DateTimeFormat;

namespace MelveLor.Forms
{
    #region ListViewImageColumnConverter
    /// <summary>
    /// Lets the form designer write an image column back as a constructor call instead of setting
    /// its properties one by one.
    /// </summary>
    internal class ListViewImageColumnConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Advertising InstanceDescriptor is what makes the designer serializer ask ConvertTo for a
        /// constructor call.
        /// </summary>
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Every other target type goes to ExpandableObjectConverter, so the property grid can
            // still expand the column.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Builds an InstanceDescriptor for the nine-argument ListViewImageColumn constructor that
        /// takes the header text type and visibility.
        /// </summary>
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ListViewImageColumn)
            {
                ListViewImageColumn column = (ListViewImageColumn)value;
                Type type = typeof(ListViewImageColumn);
                // The type list must match a public constructor's parameters exactly, in order. If
                // it doesn't, GetConstructor returns null and the call drops to the base
                // conversion.
                ConstructorInfo info = type.GetConstructor(new Type[] {typeof(String), typeof(String), typeof(TextTypes), typeof(String), typeof(Int32), typeof(HorizontalAlignment), typeof(ColumnTypes), typeof(Boolean),typeof(Boolean)});
                // The value array below must follow the same order as the type array. For example,
                // Sortable is the eighth entry and Visible the ninth. Swapping two Booleans still
                // compiles but writes the values into the wrong parameters.
                if (info != null)
                    return new InstanceDescriptor(info, new Object[] { column.LocalizedHeaderText.Text, column.LocalizedHeaderText.TextGroup, column.LocalizedHeaderText.TextType, column.Name, column.Width, column.Alignment,
                    column.ColumnType, column.Sortable,column.Visible });
            }
            // Reached for non-descriptor targets, for values of another type, or when no matching
            // constructor was found.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    #region ListViewCheckBoxColumnConverter
    /// <summary>
    /// Designer converter for ListViewCheckBoxColumn. It writes the column back as an
    /// eleven-argument constructor call.
    /// </summary>
    internal class ListViewCheckBoxColumnConverter : ExpandableObjectConverter
    {
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ListViewCheckBoxColumn)
            {
                ListViewCheckBoxColumn column = (ListViewCheckBoxColumn)value;
                Type type = typeof(ListViewCheckBoxColumn);
                // Editable and CheckSize sit between Sortable and Visible here. CheckSize is an
                // Int16 and must be boxed as a short to match this parameter.
                ConstructorInfo info = type.GetConstructor(new Type[] {typeof(String), typeof(String), typeof(TextTypes), typeof(String), typeof(Int32), typeof(HorizontalAlignment), typeof(ColumnTypes), typeof(Boolean), typeof(Boolean),typeof(Int16),typeof(Boolean)});
                // The arguments follow the type list order: text, group, text type, name, width,
                // alignment, column type, sortable, editable, check size, visible.
                if (info != null)
                    return new InstanceDescriptor(info, new Object[] { column.LocalizedHeaderText.Text, column.LocalizedHeaderText.TextGroup, column.LocalizedHeaderText.TextType, column.Name, column.Width, column.Alignment,
                    column.ColumnType, column.Sortable,column.Editable,column.CheckSize,column.Visible });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    #region ListViewVWItemColumnConverter
    /// <summary>
    /// Designer converter for ListViewVWItemColumn. It writes the column back as a
    /// thirteen-argument constructor call.
    /// </summary>
    internal class ListViewVWItemColumnConverter : ExpandableObjectConverter
    {
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ListViewVWItemColumn)
            {
                ListViewVWItemColumn column = (ListViewVWItemColumn)value;
                Type type = typeof(ListViewVWItemColumn);
                // The Mode enum comes right after ColumnType, and DecPoint (Int32) follows
                // Sortable. The three trailing Booleans are Visible, RecipeMember and
                // UnitConversion, in that order.
                ConstructorInfo info = type.GetConstructor(new Type[] {typeof(String), typeof(String), typeof(TextTypes), typeof(String), typeof(Int32), typeof(HorizontalAlignment), typeof(ColumnTypes),typeof(ListViewVWItemColumnModes), typeof(Boolean), typeof(Int32),typeof(Boolean),typeof(Boolean), typeof(Boolean)});
                // The argument order must match the type list above, because the three trailing
                // Booleans can be swapped without a compile error.
                if (info != null)
                    return new InstanceDescriptor(info, new Object[] { column.LocalizedHeaderText.Text, column.LocalizedHeaderText.TextGroup, column.LocalizedHeaderText.TextType, column.Name, column.Width, column.Alignment,
                    column.ColumnType,column.Mode, column.Sortable,column.DecPoint,column.Visible,column.RecipeMember, column.UnitConversion });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    #region ListViewDateColumnConverter
    /// <summary>
    /// Designer converter for ListViewDateColumn. It adds the date and time format strings to the
    /// constructor call.
    /// </summary>
    internal class ListViewDateColumnConverter : ExpandableObjectConverter
    {
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ListViewDateColumn)
            {
                ListViewDateColumn column = (ListViewDateColumn)value;
                Type type = typeof(ListViewDateColumn);
                // This signature matches the ListViewDateColumn constructor that takes the text
                // type, the two format strings and visibility. The format strings come after
                // Sortable and before Visible.
                ConstructorInfo info = type.GetConstructor(new Type[] {typeof(String), typeof(String), typeof(TextTypes), typeof(String), typeof(Int32), typeof(HorizontalAlignment), typeof(ColumnTypes), typeof(Boolean), typeof(String), typeof(String),typeof(Boolean) });
                // Only the two format strings of DateTimeFormat go into the call. Its Mode is not
                // passed, so it is not carried through this constructor.
                if (info != null)
                    return new InstanceDescriptor(info, new Object[] { column.LocalizedHeaderText.Text, column.LocalizedHeaderText.TextGroup,column.LocalizedHeaderText.TextType,
                    column.Name, column.Width, column.Alignment,column.ColumnType, column.Sortable,column.DateTimeFormat.FormatDate, column.DateTimeFormat.FormatTime, column.Visible });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    /// <summary>
    /// Basisklasse für RaldeRen Listview-Spalte
    /// </summary>
    public class ListViewColumn : ListViewBaseColumn
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        public ListViewColumn()
        {
            // Columns built by the parameterless constructor start 100 pixels wide. Every other
            // constructor takes the width from its caller.
            Width = 100;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="mode">Ausgabeformat</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="decPoint">Anzahl der Nachkommastellen</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align,
            ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint)
        {
            // The header is stored in the localized text object, not passed to SetHeaderText.
            // HeaderText reads DisplayText from that object.
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            Width = width;
            Alignment = align;
            // The decimal point count and the mode are written straight to the fields. No property
            // setter runs for them.
            m_iDecPoint = decPoint;
            Name = name;
            Sortable = bSortable;
            // The type parameter is not stored by this overload, so m_eColumnType stays at its
            // Text default.
            m_enumVWItemColumnMode = mode;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="mode">Ausgabeformat</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="decPoint">Anzahl der Nachkommastellen</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align,
            ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            Width = width;
            Alignment = align;
            m_iDecPoint = decPoint;
            Name = name;
            Sortable = bSortable;
            m_enumVWItemColumnMode = mode;
            Visible = bVisible;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="mode">Ausgabeformat</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="decPoint">Anzahl der Nachkommastellen</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        /// <param name="recipeMember">Dieses Item soll in Rezepte geschrieben werden</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible, bool recipeMember)
        {
            // Same as the previous overload, plus the recipe-member flag.
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            Width = width;
            Alignment = align;
            m_iDecPoint = decPoint;
            Name = name;
            Sortable = bSortable;
            m_enumVWItemColumnMode = mode;
            Visible = bVisible;
            m_bRecipeMember = recipeMember;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat, String timeFormat)
        {
            // Date and time formats go into the DateTimeFormat object the column already owns.
            // That object is not replaced.
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            // Here the column type is taken from the caller, unlike the subclasses, which force
            // their own type.
            m_eColumnType = type;
            Name = name;
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat,
            String timeFormat, bool bVisible)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = type;
            Name = name;
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
            Visible = bVisible;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            // SetHeaderText does nothing in this class. The call only matters if a subclass
            // overrides it.
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            Name = name;
            m_eColumnType = type;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            Name = name;
            m_eColumnType = type;
            Visible = bVisible;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="editable">Item ist editierbar</param>
        /// <param name="checkSize">Größe der Grafik</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable,
            short checkSize, bool bVisible)
            : this(header, headerTextGroup, name, width, align, type, bSortable, editable, checkSize)
        {
            Visible = bVisible;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="editable">Item ist editierbar</param>
        /// <param name="checkSize">Größe der Grafik</param>
        public ListViewColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable, short checkSize)
        {
            // Editable and checkSize are accepted for signature compatibility. This body stores
            // neither.
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            Name = name;
            m_eColumnType = type;
        }
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        public override void Dispose()
        {
            // Both owned helper objects are disposed before the base. If one of them was replaced
            // through a setter, the replacement is what gets disposed.
            m_dtFormat.Dispose();
            m_LocalizedHeaderText.Dispose();
            base.Dispose();
        }
        /// <summary>
        /// Text des Spaltenkopfs
        /// </summary>
        [Description("Gibt den Text auf dem Spaltenkopf zurück")]
        public override String HeaderText
        {
            get
            {
                // The header always comes from the localized text, so switching the language
                // changes what this getter returns.
                return m_LocalizedHeaderText.DisplayText;
            }
        }
        /// <summary>
        /// Spaltentyp
        /// </summary>
        [Description("Gibt den spezifischen Spaltentyp zurück")]
        public ColumnTypes ColumnType
        {
            get
            {
                return m_eColumnType;
            }
            set
            {
                // Changing this after construction also changes how the subclasses report their
                // type. Their constructors only set the initial value.
                m_eColumnType = value;
            }
        }
        /// <summary>
        /// Text, entweder als  sprachumschaltbarer oder als fester Text
        /// </summary>
        [Description("Legt entweder als sprachumschaltbarer oder als fester Text die Spaltenkopfbeschriftung fest")]
        public LocalizedText LocalizedHeaderText
        {
            get { return m_LocalizedHeaderText; }
            // Replacing the object leaves the old instance undisposed. Dispose only releases
            // whatever is assigned at that time.
            set { m_LocalizedHeaderText = value; }
        }
        /// <summary>
        /// Nicht benötigt!
        /// </summary>
        /// <param name="text"></param>
        internal override void SetHeaderText(String text)
        {
            // do nothing
        }
        /// <summary>
        /// Gibt eine <see cref="System.String" />, die die aktuelle Instanz repräsentiert, zurück.
        /// </summary>
        /// <returns>
        /// Eine <see cref="System.String" />, die die aktuelle Instanz repräsentiert.
        /// </returns>
        public override String ToString()
        {
            // The base column shows its column type in the designer, while the numerical column
            // shows its header text.
            return ColumnType.ToString();
        }
        /// <summary>
        /// The decimal point count defaults to 0, so a column built without it shows whole numbers
        /// unless set later.
        /// </summary>
        internal int m_iDecPoint = 0;
        /// <summary>
        /// Text is the default type, and the subclass constructors overwrite it with their own
        /// type.
        /// </summary>
        internal ColumnTypes m_eColumnType = ColumnTypes.Text;
        /// <summary>
        /// Created per instance and owned by the column. Dispose releases it.
        /// </summary>
        internal DateTimeFormat m_dtFormat = new DateTimeFormat();
        /// <summary>
        /// Created per instance, so each column has its own header text and none is shared.
        /// </summary>
        internal LocalizedText m_LocalizedHeaderText = new LocalizedText();
        internal bool m_bRecipeMember = false;
        internal bool m_bUnitConversion = false;
        /// <summary>
        /// Left at the enum's default value unless a constructor that takes a mode sets it.
        /// </summary>
        internal ListViewVWItemColumnModes m_enumVWItemColumnMode;
    }
    #region ListViewNumericalColumn
    /// <summary>
    /// Numerische ListViewspalte (wird automatisch numerisch sortiert)
    /// </summary>
    [TypeConverter(typeof(ListViewNumericalColumnConverter))]
    public class ListViewNumericalColumn : ListViewColumn
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewNumericalColumn" />.
        /// </summary>
        public ListViewNumericalColumn()
        {
            // Forces the numerical type, so the list sorts this column by number.
            m_eColumnType = ColumnTypes.Numerical;
        }
        /// <summary>
        /// Text, entweder als sprachumschaltbarer oder als fester Text
        /// </summary>
        public new LocalizedText LocalizedHeaderText
        {
            get { return base.LocalizedHeaderText; }
            set { base.LocalizedHeaderText = value; }
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewNumericalColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewNumericalColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            // The type parameter is ignored. A numerical column is always of type Numerical.
            m_eColumnType = ColumnTypes.Numerical;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewNumericalColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewNumericalColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            // Visibility is set first here and in the other bVisible overloads. None of the later
            // assignments touch Visible, so the order does not change the result.
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Numerical;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewNumericalColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewNumericalColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            // The text type has to be set together with text and group before DisplayText is read.
            // Otherwise the header would be resolved with the previous text type.
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Numerical;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewNumericalColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewNumericalColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Numerical;
        }
        /// <summary>
        /// Gibt eine <see cref="System.String" />, die die aktuelle Instanz repräsentiert, zurück.
        /// </summary>
        /// <returns>
        /// Eine <see cref="System.String" />, die die aktuelle Instanz repräsentiert.
        /// </returns>
        public override string ToString()
        {
            // The designer collection editor lists numerical columns by their header text instead
            // of by their type.
            return HeaderText;
        }
    }
    #endregion
    #region ListViewTextColumn
    /// <summary>
    /// Texte ListViewspalte (wird automatisch alphabetisch sortiert)
    /// </summary>
    [TypeConverter(typeof(ListViewTextColumnConverter))]
    public class ListViewTextColumn : ListViewColumn
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewTextColumn" />.
        /// </summary>
        public ListViewTextColumn()
        {
            // Forces the text type, so the column sorts alphabetically.
            m_eColumnType = ColumnTypes.Text;
        }
        /// <summary>
        /// Text, entweder als sprachumschaltbarer oder als fester Text
        /// </summary>
        public new LocalizedText LocalizedHeaderText
        {
            get { return base.LocalizedHeaderText; }
            set { base.LocalizedHeaderText = value; }
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewTextColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewTextColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            // The type parameter is ignored. A text column is always of type Text.
            m_eColumnType = ColumnTypes.Text;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewTextColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewTextColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Text;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewTextColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewTextColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            // The text type is set before DisplayText is read, so the header resolves with the
            // right type.
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Text;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewTextColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewTextColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_eColumnType = ColumnTypes.Text;
        }
    }
    #endregion
    #region ListViewDateColumn
    /// <summary>
    /// Datums-ListViewspalte (wird automatisch chronologisch sortiert)
    /// </summary>
    [TypeConverter(typeof(ListViewDateColumnConverter))]
    public class ListViewDateColumn : ListViewColumn
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        public ListViewDateColumn()
        {
            // Forces the date type, so the column sorts chronologically.
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dtFormat">Datums- und Uhrzeitformat</param>
        public ListViewDateColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, DateTimeFormat dtFormat)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            // Takes over the caller's DateTimeFormat instance instead of copying it. This column's
            // Dispose will later dispose that shared instance.
            m_dtFormat = dtFormat;
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        public ListViewDateColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat, String timeFormat)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            // Copies only the two strings into the column's own DateTimeFormat, which keeps its
            // default Mode.
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
            // The type parameter is ignored. A date column is always of type Date.
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewDateColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat,
            String timeFormat, bool bVisible)
        {
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;
            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        public ListViewDateColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat,
            String timeFormat)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewDateColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="dateFormat">Datumsformat</param>
        /// <param name="timeFormat">Zeitformat</param>
        /// <param name="bVisible">Spaltensichtbarkeit</param>
        public ListViewDateColumn(String header, String headerTextGroup, TextTypes headerTextType, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, String dateFormat,
            String timeFormat, bool bVisible)
        {
            // This is the overload the date converter targets. Its parameter order must stay in
            // line with the type list there.
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = bSortable;
            m_dtFormat.FormatDate = dateFormat;
            m_dtFormat.FormatTime = timeFormat;
            m_eColumnType = ColumnTypes.Date;
        }
        /// <summary>
        /// Datums- und Uhrzeitformat
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DateTimeFormat DateTimeFormat
        {
            get
            {
                return m_dtFormat;
            }
            set
            {
                // Replacing the format leaves the previous object undisposed.
                m_dtFormat = value;
            }
        }
        /// <summary>
        /// Serialisierungfilter
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeDateTimeFormat()
        {
            // Compares against a freshly built default instance, so the designer only writes the
            // format when at least one of its values differs. The temporary instance is disposed
            // by the using block.
            using (DateTimeFormat df = new DateTimeFormat())
            {
                if (m_dtFormat.FormatDate != df.FormatDate)
                    return true;
                if (m_dtFormat.FormatTime != df.FormatTime)
                    return true;
                // Mode counts too, even though the date converter's constructor call does not
                // carry it.
                if (m_dtFormat.Mode != df.Mode)
                    return true;
            }
            // A format equal to the defaults in all three values is left out of the designer code.
            return false;
        }
    }
    #endregion
    #region ListViewImageColumn
    /// <summary>
    /// Grafik-ListViewspalte
    /// </summary>
    [TypeConverter(typeof(ListViewImageColumnConverter))]
    public class ListViewImageColumn : ListViewColumn
    {
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewImageColumn" />.
        /// </summary>
        public ListViewImageColumn()
        {
            // Forces the image type.
            m_eColumnType = ColumnTypes.Image;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewImageColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewImageColumn(String header, String headerTextGroup, String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            // Image columns are never sortable. The bSortable argument is not used.
            Sortable = false;
            // The type parameter is ignored. An image column is always of type Image.
            m_eColumnType = ColumnTypes.Image;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewImageColumn" />.
        /// </summary>
        /// <param name="header">Text, der im Header angezeilt werden soll</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spalte sichtbar</param>
        public ListViewImageColumn(String header,
            String headerTextGroup,
            String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = false;
            m_eColumnType = ColumnTypes.Image;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewImageColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        public ListViewImageColumn(String header, String headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable)
        {
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            Sortable = false;
            m_eColumnType = ColumnTypes.Image;
        }
        /// <summary>
        /// Konstruktor für die Klasse <see cref="MelveLor.Forms.ListViewImageColumn" />.
        /// </summary>
        /// <param name="header">Headertext</param>
        /// <param name="headerTextGroup">Headertext-Textgruppe</param>
        /// <param name="headerTextType">Headertext-Texttyp</param>
        /// <param name="name">Spaltenname</param>
        /// <param name="width">Breite der Spalte in Pixeln</param>
        /// <param name="align">Ausrichtung der Datenzellen/Header</param>
        /// <param name="type">Spaltentyp</param>
        /// <param name="bSortable">Spalte sortierbar</param>
        /// <param name="bVisible">Spalte sichtbar</param>
        public ListViewImageColumn(String header,
            String headerTextGroup,
            TextTypes headerTextType,
            String name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible)
        {
            // This is the overload the image converter targets. Its nine parameters must stay in
            // the order listed there.
            Visible = bVisible;
            LocalizedHeaderText.Text = header;
            LocalizedHeaderText.TextGroup = headerTextGroup;
            LocalizedHeaderText.TextType = headerTextType;
            SetHeaderText(LocalizedHeaderText.DisplayText);
            Name = name;

            Width = width;
            Alignment = align;
            // The designer still writes the Sortable value into the call, but this constructor
            // always sets it back to false.
            Sortable = false;
            m_eColumnType = ColumnTypes.Image;
        }
    }
    #endregion
}
