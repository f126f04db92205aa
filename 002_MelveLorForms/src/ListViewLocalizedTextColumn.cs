/*
 * Defines a list-view column whose cell strings are passed through Localization.GetText when drawn
 * and measured, instead of being shown as stored. Its constructors set only the localized header,
 * layout, sort and visibility settings. They also tag the column as ColumnTypes.LocalizedText, the
 * value that ListViewItem switches on.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
	[TypeConverter(typeof(ListViewLocalizedTextColumnConverter))] 
	public class ListViewLocalizedTextColumn : ListViewColumn, IDisposable
	{
		/// <summary>
		/// The parameterless form sets only the column type; header, width and alignment keep the
		/// base class values.
		/// </summary>
		public ListViewLocalizedTextColumn()
		{
			this.m_eColumnType = ColumnTypes.LocalizedText;
		}

		public ListViewLocalizedTextColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			// The header is taken from DisplayText after Text and TextGroup are assigned, so it
			// shows the text resolved from both.
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_eColumnType = ColumnTypes.LocalizedText;
		}

		public ListViewLocalizedTextColumn(string header, string headerTextGroup, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible) 
		{
			// Apart from setting Visible first, this overload is the same as the shorter one.
			this.Visible = bVisible;
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_eColumnType = ColumnTypes.LocalizedText;
		}

		public ListViewLocalizedTextColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable) 
		{
			this.LocalizedHeaderText.Text = header;
			this.LocalizedHeaderText.TextGroup = headerTextGroup;
			this.LocalizedHeaderText.TextType = headerTextType;
			// TextType is assigned before DisplayText is read, so the header text is resolved with
			// it.
			this.SetHeaderText(this.LocalizedHeaderText.DisplayText);
			this.Name = name;
			this.Width = width;
			this.Alignment = align;
			this.Sortable = bSortable;
			this.m_eColumnType = ColumnTypes.LocalizedText;
		}

		public ListViewLocalizedTextColumn(string header, string headerTextGroup, TextTypes headerTextType, string name, int width, HorizontalAlignment align, ColumnTypes type, bool bSortable, bool bVisible) 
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
			this.m_eColumnType = ColumnTypes.LocalizedText;
		}	
	}
}
