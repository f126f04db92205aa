/*
 * Describes one table column: header text, width, alignment, sortability, visibility, name and an
 * internal horizontal position. When the collection field links a column to a
 * TableColumnCollection, changing Width or Visible asks that collection to recompute widths and
 * then column X positions. InternalWidth writes the same width without that recalculation and is
 * hidden from the designer. The header text can only be set from inside the assembly, through
 * SetHeaderText.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MelveLor.Forms.Printing
{
    public class TableColumn
    {
        /// <summary>
        /// Header and name start as empty strings.
        /// </summary>
        private string m_strHeader = "";
        private int m_nWidth;
        private string m_strName = "";
        private bool m_bSortable = true;
        private bool m_bVisible = true;
        /// <summary>
        /// Horizontal position of the column, read and written through the internal X property.
        /// </summary>
        private int m_nX;
        private HorizontalAlignment m_Align;
        /// <summary>
        /// Owning collection; while it is set, Width and Visible changes trigger its layout
        /// recalculation.
        /// </summary>
        internal TableColumnCollection collection = null;
        /// <summary>
        /// Only the width is set; the header stays empty, alignment is Left as the zero value of
        /// the enum, and sortable and visible stay true.
        /// </summary>
        public TableColumn()
        {
            this.m_nWidth = 100;
        }

        /// <summary>
        /// Sortable is always true here; the longer overloads take it as a parameter.
        /// </summary>
        public TableColumn(string header, int width, HorizontalAlignment align)
        {
            this.m_strHeader = header;
            this.m_nWidth = width;
            this.m_Align = align;
            this.m_bSortable = true;
        }

        public TableColumn(string header, int width, HorizontalAlignment align, bool bSortable)
        {
            this.m_strHeader = header;
            this.m_nWidth = width;
            this.m_Align = align;
            this.m_bSortable = bSortable;
            if (this.collection != null)
            {
                this.collection.RecalcWidth(true);
                this.collection.CalculateColumnsXPos();
            }
        }

        public TableColumn(string header, int width, HorizontalAlignment align, bool bSortable, bool visible)
        {
            this.m_strHeader = header;
            this.m_nWidth = width;
            this.m_Align = align;
            this.m_bSortable = bSortable;
            this.m_bVisible = visible;
            if (this.collection != null)
            {
                this.collection.RecalcWidth(true);
                this.collection.CalculateColumnsXPos();
            }
        }

        /// <summary>
        /// Kept out of the property browser.
        /// </summary>
        [Browsable(false)]
        internal int X
        {
            get
            {
                return this.m_nX;
            }
            set
            {
                this.m_nX = value;
            }
        }
        

        /// <summary>
        /// Ruft ab oder legt fest, ob nach dem Inhalt der Spalte sortiert werden kann
        /// </summary>
        [Description("Legt fest, ob der Listeninhalt nach dem Inhalt der Spalte sortiert werden kann")]
        [DefaultValue(true)]
        public bool Sortable
        {
            get
            {
                return this.m_bSortable;
            }
            set
            {
                this.m_bSortable = value;
            }
        }

        /// <summary>
        /// Legt fest, ob die Spalte sichtbar sein soll
        /// </summary>
        [Description("Legt fest, ob die Spalte sichtbar sein soll")]
        [DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return this.m_bVisible;
            }
            // A linked collection recomputes widths and then X positions on every assignment, even
            // when the value is unchanged.
            set
            {
                this.m_bVisible = value;
                if (this.collection != null)
                {
                    this.collection.RecalcWidth(true);
                    this.collection.CalculateColumnsXPos();
                }
            }
        }
        
        /// <summary>
        /// Ruft die Ausrichtung der durch die Spalte repräsentierten Daten innerhalb des Spaltenbereichs ab oder legt sie fest
        /// </summary>
        [Description("Legt die horizontale Ausrichtung der Informationen in der Spalte fest")]
        public HorizontalAlignment Alignment
        {
            get
            {
                return this.m_Align;
            }
            set
            {
                this.m_Align = value;
            }
        }

        /// <summary>
        /// Ruft den Spaltennamen ab oder legt ihn fest
        /// </summary>
        [Description("Legt den Namen der Spalte fest")]
        public string Name
        {
            get
            {
                return this.m_strName;
            }
            set
            {
                this.m_strName = value;
            }
        }

        /// <summary>
        /// Ruft den im Header anzuzeigenden Text ab
        /// </summary>
        [Description("Legt fest, welcher Text als Spaltenbeschreibung im Listenkopf dargestellt wird")]
        public virtual string HeaderText
        {
            get
            {
                return this.m_strHeader;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as AlarmTableColumn, can change the
        /// header; HeaderText itself is read-only.
        /// </summary>
        internal virtual void SetHeaderText(string text)
        {
            this.m_strHeader = text;
        }

        /// <summary>
        /// Subclasses may return something else; AlarmTableColumn returns its property name
        /// instead.
        /// </summary>
        public override string ToString()
        {
            return this.m_strHeader;
        }

        /// <summary>
        /// Ruft die Breite der Spalte ab oder legt sie fest
        /// </summary>
        [Description("Legt die Breite der Spalte fest")]
        public int Width
        {
            get
            {
                return this.m_nWidth;
            }
            set
            {
                // Assigning the current width returns early with no recalculation: 100 to 100 does
                // nothing, while 100 to 120 updates the linked collection.
                if (value == this.m_nWidth)
                {
                    return;
                }
                this.m_nWidth = value;
                if (this.collection != null)
                {
                    this.collection.RecalcWidth(true);
                    this.collection.CalculateColumnsXPos();
                }
            }
        }

        /// <summary>
        /// Shares the width field with Width but skips the equality check and the collection
        /// update; it is neither shown in the property grid nor serialized, so only Width is
        /// persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("")]
        public int InternalWidth
        {
            get
            {
                return this.m_nWidth;
            }
            set
            {
                this.m_nWidth = value;
            }
        }
        
    }
}
