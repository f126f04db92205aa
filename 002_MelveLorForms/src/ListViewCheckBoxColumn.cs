/*
 * Defines a list-view column whose cells are drawn as check boxes instead of text. Each
 * constructor fills in the localized header, layout and sort settings and tags the column as
 * ColumnTypes.CheckBox. That tag is what makes ListViewItem.Draw cast the cell value to bool and
 * paint a box. CheckSize and Editable are read only there: CheckSize can shrink the box below its
 * default square, and Editable chooses between the row background and the system control color
 * behind the box.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	[TypeConverter(typeof(ListViewCheckBoxColumnConverter))] 
	public class ListViewCheckBoxColumn : ListViewColumn
	{
		#region Members
		//-> design variables
		private short m_bCheckSize;
		//-> runtime used properties
		private bool m_bEditable;
		#endregion

		#region Constructors

		/// <summary>
		/// The parameterless form sets only the column type, so CheckSize keeps 0, which Draw
		/// treats as the full default box size, and Editable stays false.
		/// </summary>
		public ListViewCheckBoxColumn() 
		{
			this.m_eColumnType = ColumnTypes.CheckBox;
		}

		public ListViewCheckBoxColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable, short checkSize) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			// The header is set from DisplayText only after Text and TextGroup are assigned, so it
			// shows the text resolved from both.
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_bEditable = editable;
			this.m_bCheckSize = checkSize;
			this.m_eColumnType = ColumnTypes.CheckBox;
		}

		public ListViewCheckBoxColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable, short checkSize, bool bVisible) 
		{
			// Apart from setting Visible first, this overload is the same as the previous one.
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_bEditable = editable;
			this.m_bCheckSize = checkSize;
			this.m_eColumnType = ColumnTypes.CheckBox;
		}

		public ListViewCheckBoxColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable, short checkSize) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			// TextType is assigned before DisplayText is read, so the header text is resolved with
			// it as well.
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_bEditable = editable;
			this.m_bCheckSize = checkSize;
			this.m_eColumnType = ColumnTypes.CheckBox;
		}

		public ListViewCheckBoxColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool editable, short checkSize, bool bVisible) 
		{
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_bEditable = editable;
			this.m_bCheckSize = checkSize;
			this.m_eColumnType = ColumnTypes.CheckBox;
		}	
		#endregion

		#region Properties

		/// <summary>
		/// With 0 the box keeps the full square that Draw derives from row height and column width.
		/// A positive value smaller than that square replaces its side and is centred vertically,
		/// while a value equal or larger is ignored.
		/// </summary>
		[DefaultValue(false)]
		[Description("Legt die Größe der Kontrollkästchen fest")]
		public short CheckSize
		{
			get
			{
				return m_bCheckSize;
			}
			set
			{
				m_bCheckSize = value;
			}
		}

		/// <summary>
		/// When false, Draw paints the box on SystemColors.Control instead of the row's current
		/// background color.
		/// </summary>
		[DefaultValue(false)]
		[Description("Legt fest, ob die Werte in der als Kontrollkästchen dargestellten Spalte bearbeitet werden können")]
		public bool Editable
		{
			get
			{
				return m_bEditable;
			}
			set
			{
				m_bEditable = value;
			}
		}
		#endregion
	}
}
