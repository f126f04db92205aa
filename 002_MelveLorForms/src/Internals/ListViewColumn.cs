using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Base class f<>r die Spalten im RaldeRen.NET ListView-Steuerelement
    /// </summary>
    public class ListViewBaseColumn : IDisposable
    {
        /// <summary>
        /// Breite der Spalte
        /// </summary>
        private Int32 m_nWidth = 100;
        /// <summary>
        /// horizontale Position
        /// </summary>
        private Int32 m_nX;
        string m_strHeader = "";
        string m_strName = "";
        /// <summary>
        /// Columns start out sortable and visible unless a constructor says otherwise.
        /// </summary>
        private bool m_bSortable = true;
        private bool m_bVisible = true;

        /// <summary>
        /// Ausrichtung des Textes im Spaltenkopf
        /// </summary>
        private HorizontalAlignment m_Align;

        /// <summary>
        /// Sammlung der Spalten
        /// </summary>
        internal ListViewColumnCollection collection;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ListViewBaseColumn()
        {
            m_nWidth = 100;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ListViewBaseColumn(string header, Int32 width, HorizontalAlignment align)
        {
            m_strHeader = header;
            m_nWidth = width;
            m_Align = align;
            m_bSortable = true;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ListViewBaseColumn(string header, Int32 width, HorizontalAlignment align, bool bSortable)
        {
            m_strHeader = header;
            m_nWidth = width;
            m_Align = align;
            m_bSortable = bSortable;

            // During construction collection is always null, so this block never runs; layout
            // happens only after the column is attached.
            if (collection != null)
            {
                collection.RecalcWidth(true);
                collection.CalculateColumnsXPos();
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ListViewBaseColumn(string header, Int32 width, HorizontalAlignment align, bool bSortable, bool visible)
        {
            m_strHeader = header;
            m_nWidth = width;
            m_Align = align;
            m_bSortable = bSortable;
            m_bVisible = visible;

            if (collection != null)
            {
                collection.RecalcWidth(true);
                collection.CalculateColumnsXPos();
            }
        }

        /// <summary>
        /// IDisposable Member
        /// </summary>
        public virtual void Dispose()
        {

        }

        /// <summary>
        /// Horizontale Position
        /// </summary>
        [Browsable(false)]
        internal Int32 X
        {
            get { return m_nX; }
            set { m_nX = value; }
        }

        /// <summary>
        /// Sortierbarkeit
        /// </summary>
        [DefaultValue((bool)true)]
        [Description("Legt fest, ob der Listeninhalt nach dem Inhalt der Spalte sortiert werden kann")]
        public bool Sortable
        {
            get { return this.m_bSortable; }
            set { this.m_bSortable = value; }
        }

        /// <summary>
        /// Sichtbarkeit
        /// </summary>
        [DefaultValue((bool)true)]
        [Description("Legt fest, ob die Spalte sichtbar sein soll")]
        public bool Visible
        {
            get { return this.m_bVisible; }
            set
            {
                // Hiding a column triggers the full width recalculation followed by the X
                // recalculation, in that order, so the remaining columns close up.
                this.m_bVisible = value;

                if (collection != null)
                {
                    collection.RecalcWidth(true);
                    collection.CalculateColumnsXPos();
                }
            }
        }

        /// <summary>
        /// Ausrichtung des Textes im Listenkopf
        /// </summary>
        [Description("Legt die horizontale Ausrichtung der Informationen in der Spalte fest")]
        public HorizontalAlignment Alignment
        {
            get { return m_Align; }
            // Changing alignment forces no relayout; the new value shows at the next paint.
            set { m_Align = value; }
        }

        /// <summary>
        /// Spaltenname
        /// </summary>
        [Description("Legt den Namen der Spalte fest")]
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Allgemeingültiger "Spaltenkoph-Text" unabhängig vom Typ der Spalte
        /// (Um eine browsbare Property zu haben habe ich diese nur Lese-Property angelegt)
        /// </summary>
        [Description("Legt fest, welcher Text als Spaltenbeschreibung im Listenkopf dargestellt wird")]
        public virtual string HeaderText
        {
            get { return m_strHeader; }
        }
        /// <summary>
        /// Set the text at the header
        /// </summary>                                                                                              
        /// <param name="text">text</param>
        internal virtual void SetHeaderText(string text)
        {
            m_strHeader = text;
        }
        /// <summary>
        /// Liefert die Zelleninformation. War notwendig für das .NET drop-down Zeugs
        /// </summary>
        public override string ToString()
        {
            return m_strHeader;
        }

        /// <summary>
        /// Breite der Spalte
        /// </summary>
        [Description("Legt die Breite der Spalte fest")]
        public Int32 Width
        {
            get { return m_nWidth; }
            set
            {
                // Returns early on an unchanged value so that no relayout is triggered for
                // nothing.
                if (value == m_nWidth)
                    return;

                m_nWidth = value;

                if (collection != null)
                {
                    // Widths are recalculated before the X positions, because each X is derived
                    // from the widths of the columns to its left.
                    collection.RecalcWidth(true);
                    collection.CalculateColumnsXPos();
                }
            }
        }
    }
}
