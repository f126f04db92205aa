using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Base class for a list row: it keeps the geometry and selection that layout sets, plus an
    /// optional list of cell values.
    /// </summary>
    public abstract class ListViewBaseItem : IComparable
    {
        private int m_iIndex;
        private object m_Tag;
        private object m_Key;

        /// <summary>
        /// Defaults to true, so rows use state colours unless the list switches this off.
        /// </summary>
        internal bool m_bStateColoring = true;

        /// <summary>
        /// Vererbte H<EFBFBD>he
        /// </summary>
        protected int m_iHeight = 0;
        /// <summary>
        /// Zellenbreite
        /// </summary>
        protected int m_iWidth = 0;
        /// <summary>
        /// Horizontale Position
        /// </summary>
        protected int m_iLeft = 0;
        /// <summary>
        /// Vertikale Position
        /// </summary>
        protected int m_iTop = 0;
        /// <summary>
        /// selektiert
        /// </summary>
        protected bool m_bSelected = false;
        /// <summary>
        /// ListView-Steuerelement
        /// </summary>
        internal ListViewBase m_listView;

        /// <summary>
        /// Das eigentliche Element f<EFBFBD>r diese Zeile. Es muss sich hier um ein Objekt
        /// des Typs Array handeln, sonst wird es nicht unterst<73>tzt
        /// </summary>
        protected object m_Item;

        /// <summary>
        /// The params constructor always stores an ArrayList here, and GetValues and SetValues cast
        /// it as one.
        /// </summary>
        internal object Item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }

        internal void setSelected(bool selected)
        {
            m_bSelected = selected;
        }

        /// <summary>
        /// Liefert, ob die Zeile im Steuerelement selektiert ist
        /// </summary>
        [Description("Gibt zurück, ob die Zeile im Steuerelement selektiert ist")]
        public bool Selected
        {
            get { return m_bSelected; }
        }

        internal int Left
        {
            get { return this.m_iLeft; }
            set { this.m_iLeft = value; }
        }

        internal int Top
        {
            get { return this.m_iTop; }
            set { this.m_iTop = value; }
        }

        internal int Width
        {
            get { return this.m_iWidth; }
            set { this.m_iWidth = value; }
        }

        internal int Height
        {
            get { return this.m_iHeight; }
            set { this.m_iHeight = value; }
        }

        /// <summary>
        /// Index der Zelle
        /// </summary>
        public int Index
        {
            get { return m_iIndex; }
            internal set { m_iIndex = value; }
        }

        /// <summary>
        /// frei verwendbare Zusatzinformation
        /// </summary>
        [Description("Legt eine frei verwendbare Zusatzinformation zur Zeile fest")]
        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        internal void setKey(object key)
        {
            m_Key = key;
        }

        /// <summary>
        /// eindeutiger Schl<EFBFBD>ssel der Zeile
        /// </summary>
        [Description("Legt den eindeutigen Schlüssel der Zeile fest")]
        public object Key
        {
            get { return m_Key; }
        }

        /// <summary>
        /// Erzeugen der Zeile
        /// </summary>
        public ListViewBaseItem()
        {
        }

        /// <summary>
        /// Erzeugen der Zeile
        /// </summary>
        /// <param name="list">Auflistung mit Zelleninhalt</param>
        public ListViewBaseItem(params object[] list)
        {
            // Copying into an ArrayList gives the row its own list that SetValues can change
            // without affecting the caller's array.
            ArrayList al = new ArrayList();
            al.Clear();

            foreach (object obj in list)
            {
                al.Add(obj);
            }
            Item = al;
        }

        /// <summary>
        /// Liefert die Zelleninformation des Spalten index
        /// </summary>
        /// <param name="Index">Spaltenindex</param>
        /// <returns>enthaltenes Objekt</returns>
        internal object GetValues(int Index)
        {
            if (Item != null)
            {
                ArrayList al = (ArrayList)Item;
                // An index outside 0 to Count-1 returns null instead of throwing.
                if (Index > -1 && al.Count > Index)
                    return al[Index];
            }
            return null;
        }

        /// <summary>
        /// Setzt die Zelleninformation des Spaltenindex
        /// </summary>
        /// <param name="Index">Spaltenindex</param>
        /// <param name="obj">zu setzendes Objekt</param>
        /// <returns>true=wenn erfolgreich gesetzt</returns>
        internal bool SetValues(int Index, object obj)
        {
            if (Item != null)
            {
                ArrayList al = (ArrayList)Item;
                // Writes only within the existing range, so the list is never resized; a false
                // result means that nothing was stored.
                if (Index > -1 && al.Count > Index)
                {
                    al[Index] = obj;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Zeichne mit Grafik, Schriftart, ...
        /// </summary>
        /// <param name="grf">Grafik</param>
        /// <param name="font">Schriftart</param>
        internal virtual void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue)
        {

        }

        /// <summary>
        /// Berechne H<>he der Zelle
        /// </summary>
        /// <param name="grf">Grafik</param>
        /// <param name="font">Schriftart</param>
        /// <param name="minHeight">minimale H<>he der Zelle</param>
        internal virtual void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
        {
            // The base only raises the height to minHeight and never lowers an existing one.
            if (m_iHeight < minHeight)
                m_iHeight = minHeight;
        }

        /// <summary>
        /// teste ob Koordinate in das Objekt f<EFBFBD>llt
        /// </summary>
        /// <param name="pt">Koordinate</param>
        /// <returns>true=wenn Koordinate im Rechteck des Objektes liegt</returns>
        internal bool HitTest(Point pt)
        {
            // The hit rectangle uses the stored layout, so it is only correct after the list has
            // set Left, Top, Width and Height.
            Rectangle rect = new Rectangle(m_iLeft, m_iTop, m_iWidth, m_iHeight);
            return rect.Contains(pt.X, pt.Y);
        }

        #region IComparable Members

        /// <summary>
        /// Compares by length first, then element by element using ToString ordering; for example
        /// ["a","b"] comes before ["a","c"], and any 3-element row comes after any 2-element row.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value == null) return 1;

            // m_Item is used without a null check, so a row created without content throws
            // NullReferenceException here.
            object first = m_Item is ArrayList ? ((ArrayList)m_Item).ToArray() : m_Item;
            Type thisType = first.GetType();
            Object[] _First = null;
            if (thisType.IsArray)
            {
                try
                {
                    _First = (Object[])first;
                }
                catch { }
            }

            object second = value is ListViewBaseItem ? ((ListViewBaseItem)value).m_Item : value;
            if (second is ArrayList) second = ((ArrayList)second).ToArray();
            Type typeValue = second.GetType();
            Object[] _Second = null;
            if (typeValue.IsArray)
            {
                try
                {
                    _Second = (Object[])second;
                }
                catch { }
            }

            // Both sides must be arrays, otherwise an ArgumentException is thrown; an ArrayList,
            // also one held by another row, is compared through its array copy.
            if (!thisType.IsArray || !typeValue.IsArray)
            {
                throw new ArgumentException("Argument must be an array of Objects");
            }

            if (_First.Length > _Second.Length) return 1;
            if (_First.Length < _Second.Length) return -1;

            for (int i = 0; i < _First.Length; i++)
            {
                // Null elements throw NullReferenceException when ToString is called on them.
                if (_First[i].ToString().CompareTo(_Second[i].ToString()) != 0)
                    return _First[i].ToString().CompareTo(_Second[i].ToString());
            }

            return 0;
        }
        #endregion
    }

}
