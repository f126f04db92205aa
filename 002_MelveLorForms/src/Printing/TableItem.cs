/*
 * Provides the common base for table rows: layout bounds, selection state, key, tag, a link to the
 * owning table and an untyped payload. Rows built with the params constructor keep their values in
 * an ArrayList, which GetValues and SetValues index into. The table places a row by setting Left,
 * Top and Width, measures it with CalcHeight and lets subclasses paint it in Draw, and HitTest
 * checks a point against those bounds. CompareTo orders rows by their payloads taken as object
 * arrays, first by length and then element by element by string form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace MelveLor.Forms.Printing
{
    public abstract class TableItem : IComparable
	{
        private int m_iIndex;
        private object m_Tag;
        private object m_Key;
        /// <summary>
        /// Bounds in drawing coordinates; set by the owning table before Draw and used by HitTest.
        /// </summary>
        protected int m_iHeight;
        protected int m_iWidth;
        protected int m_iLeft;
        protected int m_iTop;
        protected bool m_bSelected = false;
        /// <summary>
        /// Owning table, assigned by the table code that creates the row.
        /// </summary>
        internal Table m_table = null;
        /// <summary>
        /// Row payload: an ArrayList when the row is created through the params constructor,
        /// otherwise whatever is assigned through Item.
        /// </summary>
        protected object m_Item;
        /// <summary>
        /// Copied from the state-coloring setting of the table.
        /// </summary>
        internal bool m_bStateColoring;
        internal object Item
        {
            get
            {
                return this.m_Item;
            }
            set
            {
                this.m_Item = value;
            }
        }

        /// <summary>
        /// Selection can only be changed from inside the assembly; Selected is read-only to other
        /// code.
        /// </summary>
        internal void setSelected(bool selected)
        {
            this.m_bSelected = selected;
        }

        /// <summary>
        /// Ruft den Ausgewähltstatus des Zeileneintrags ab
        /// </summary>
        [Description("")]
        public bool Selected
        {
            get
            {
                return this.m_bSelected;
            }
        }

        internal int Left
        {
            get
            {
                return this.m_iLeft;
            }
            set
            {
                this.m_iLeft = value;
            }
        }

        internal int Top
        {
            get
            {
                return this.m_iTop;
            }
            set
            {
                this.m_iTop = value;
            }
        }

        internal int Width
        {
            get
            {
                return this.m_iWidth;
            }
            set
            {
                this.m_iWidth = value;
            }
        }

        internal int Height
        {
            get
            {
                return this.m_iHeight;
            }
            set
            {
                this.m_iHeight = value;
            }
        }

        internal int Index
        {
            get
            {
                return this.m_iIndex;
            }
            set
            {
                this.m_iIndex = value;
            }
        }

        /// <summary>
        /// Ruft eine frei zu beliebigen Zwecken verwendbare Information ab oder legt diese fest
        /// </summary>
        [Description("Legt eine frei verwendbare Zusatzinformation zur Zeile fest")]
        public object Tag
        {
            get
            {
                return this.m_Tag;
            }
            set
            {
                this.m_Tag = value;
            }
        }

        /// <summary>
        /// Key is likewise read-only outside the assembly and is set only through setKey.
        /// </summary>
        internal void setKey(object key)
        {
            this.m_Key = key;
        }

        /// <summary>
        /// Ruft den eindeutigen Schlüssel der Tabellenzeile ab
        /// </summary>
        [Description("Legt den eindeutigen Schlüssel der Zeile fest")]
        public object Key
        {
            get
            {
                return this.m_Key;
            }
        }
	    /// <summary>
	    /// Initialisiert eine neue Instanz der Klasse MelveLor.Forms.Printing.TableItem
	    /// </summary>
 	    public TableItem()
        {
        }

        /// <summary>
        /// Copies each argument into a new ArrayList, so the arguments ("A", 5) are stored as ["A",
        /// 5].
        /// </summary>
        public TableItem(params object[] list)
        {
            ArrayList coll = new ArrayList();
            coll.Clear();
            foreach (object obj in list)
            {
                coll.Add(obj);
            }
            this.Item = coll;
        }

        /// <summary>
        /// Returns null when there is no payload or the index is outside the list; with values
        /// ["A", 5], GetValues(1) is 5 and GetValues(2) is null.
        /// </summary>
        internal object GetValues(int Index)
        {
            if (Item != null)
            {
                ArrayList coll = (ArrayList)Item;
                if ((Index > -1) && (coll.Count > Index))
                {
                    return coll[Index];
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces an existing slot only; an out-of-range index or a missing payload returns false
        /// instead of growing the list.
        /// </summary>
        internal bool SetValues(int Index, object obj)
        {
            if (Item != null)
            {
                ArrayList coll = (ArrayList)Item;
                if ((Index > -1) && (coll.Count > Index))
                {
                    coll[Index] = obj;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws nothing; row types that render themselves override it.
        /// </summary>
        internal virtual void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue)
        {
        }

        internal virtual void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
        {
            // Only raises the height to minHeight and never lowers it: 12 with a minimum of 20
            // becomes 20, while 30 stays 30.
            if (m_iHeight < minHeight) {m_iHeight = minHeight;}
        }

        internal bool HitTest(Point pt)
        {
            // Rectangle.Contains excludes the right and bottom edges, so with Left 0 and Width
            // 100, X 99 hits and X 100 misses.
            Rectangle rect = new Rectangle(this.m_iLeft, this.m_iTop, this.m_iWidth, this.m_iHeight);
            return rect.Contains(pt.X, pt.Y);
        }

        public int CompareTo(object value)
        {
            // Both sides are normalized the same way: a row is replaced by its payload, and an
            // ArrayList by an array.
            if (value is TableItem)
            {
                value = ((TableItem)value).m_Item;
            }
            if (value is ArrayList)
            {
                value = ((ArrayList)value).ToArray();
            }
            // A null value, or another row without a payload, ranks this row higher.
            if (value == null)
            {
                return 1;
            }
            
            object myItem = (this.m_Item is ArrayList) ? ((ArrayList)this.m_Item).ToArray() : this.m_Item;
            Type myType = myItem.GetType();
            object[] myArray1 = null;
            // The cast to object[] fails for arrays of value types such as int[], which leaves the
            // variable null.
            if (myType.IsArray == true)
            {
                try
                {
                    myArray1 = (object[])myItem;
                }
                catch
                {
                }
            }
            Type valueType = value.GetType();
            object[] otherArray = null;
            if (valueType.IsArray == true)
            {
                try
                {
                    otherArray = (object[])value;
                }
                catch
                {
                }
            }

            // A non-array on either side, such as a plain string payload, raises
            // ArgumentException.
            if ((myType.IsArray == false) || (valueType.IsArray == false))
            {
                throw new ArgumentException("Argument must be an array of Objects");
            }
            
            // Arrays that could not be cast to object[] compare as equal.
            if ((myArray1 == null) || (otherArray == null))
            {
                return 0;
            }

            // A row with more values ranks higher, whatever its contents.
            if (myArray1.Length > otherArray.Length)
            {
                return 1;
            }
            if (myArray1.Length < otherArray.Length)
            {
                return -1;
            }
            // At equal length, the first element whose string forms differ decides by string
            // comparison, so "10" sorts before "9".
            for (int i = 0; i < myArray1.Length; i++)
            {
                if (myArray1[i].ToString().CompareTo(otherArray[i].ToString()) != 0)
                {
                    return myArray1[i].ToString().CompareTo(otherArray[i].ToString());
                }
            }
            return 0;
        }

	}
}
