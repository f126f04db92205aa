/*
 * Defines a list-view column whose cells name data-access items. ListViewItem looks each name up
 * with FindItemInList and shows the item's value, text or unit depending on Mode. DecPoint,
 * RecipeMember and UnitConversion are read at draw time: the last two form part of the lookup key
 * together with the name, and DecPoint sets the decimal places for unconverted numeric values.
 * Every constructor marks the column as ColumnTypes.VWItem and non-sortable, and the longer
 * overloads add visibility, text type, recipe and unit-conversion settings in turn.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;
namespace MelveLor.Forms
{
	[TypeConverter(typeof(ListViewVWItemColumnConverter))] 
	public class ListViewVWItemColumn : ListViewColumn
	{
		#region Properties

		/// <summary>
		/// Sets the decimal places for numeric values shown in ShowVWItemValue mode without unit
		/// conversion. Converted values use the item's CalculatedDecPoint instead, and boolean
		/// values always print as 1 or 0.
		/// </summary>
		public int DecPoint
		{
			get
			{
				return m_iDecPoint;
			}
			set
			{
				m_iDecPoint = value;
			}
		}

		/// <summary>
		/// Legt fest dass ein RecipeMember verwendet werden soll
		/// </summary>
		/// 
		public bool RecipeMember
		{
			// This flag is passed to FindItemInList as part of the match, so changing it makes
			// cells resolve to a different cached item rather than update the existing one.
			get
			{
				return m_bRecipeMember;
			}
			set
			{
				m_bRecipeMember = value;
			}
		}

		/// <summary>
		/// Link Unit conversion value to this item
		/// </summary>
		public bool UnitConversion
		{
			// This flag is also part of the item match; when true, numeric values go through the
			// item's CalculateValue before formatting.
			get
			{
				return m_bUnitConversion;
			}
			set
			{
				m_bUnitConversion = value;
			}
		}

		/// <summary>
		/// Defines the kind of value handling
		/// </summary>
		public ListViewVWItemColumnModes Mode
		{
			// Draw handles ShowVWItemValue, ShowVWItemText and ShowVWItemUnit, and any other mode
			// leaves the cell blank. CalcHeight measures sample digits only for ShowVWItemValue.
			get
			{
				return m_enumVWItemColumnMode;
			}
			set
			{
				m_enumVWItemColumnMode = value;
			}
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// The parameterless form sets only the column type; the other settings keep their existing
		/// values.
		/// </summary>
		public ListViewVWItemColumn()
		{
			this.m_eColumnType = ColumnTypes.VWItem;
		}

		
		public ListViewVWItemColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			// Columns of this type are always created non-sortable.
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			// Mode decides whether the cells show the value, the text or the unit of the looked-up
			// item.
			this.m_enumVWItemColumnMode = mode;
		}

		public ListViewVWItemColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible) 
		{
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			this.m_enumVWItemColumnMode = mode;
		}

		public ListViewVWItemColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			this.m_enumVWItemColumnMode = mode;
		}

		public ListViewVWItemColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible) 
		{
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			this.m_enumVWItemColumnMode = mode;
		}

		public ListViewVWItemColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible, bool recipeMember) 
		{
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			this.m_enumVWItemColumnMode = mode;
			// Only the two longest overloads set RecipeMember, and only the longest sets
			// UnitConversion; the shorter ones leave both as they were.
			this.m_bRecipeMember = recipeMember;
		}

		public ListViewVWItemColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, ListViewVWItemColumnModes mode, bool bSortable, int decPoint, bool bVisible, bool recipeMember, bool unitConversion) 
		{
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = false;
			this.m_iDecPoint = decPoint;
			this.m_eColumnType = ColumnTypes.VWItem;
			this.m_enumVWItemColumnMode = mode;
			this.m_bRecipeMember = recipeMember;
			this.m_bUnitConversion = unitConversion;
		}
		#endregion

		/// <summary>
		/// Returns the mode name without its first four characters, so ShowVWItemValue becomes
		/// VWItemValue.
		/// </summary>
		public override string ToString() 
		{
			return Mode.ToString().Substring(4);
		}
	}
}
