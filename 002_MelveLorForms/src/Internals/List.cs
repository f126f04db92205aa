using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
    internal class List
    {
        /// <summary>
        /// Raised if the item collection changed
        /// </summary>
        public event ListItemCollectionChangedHandler ItemCollectionChanged;

        /// <summary>
        /// Raised if the item collection was cleared
        /// </summary>
        public event EventHandler ItemCollectionCleared;

        /// <summary>
        /// Area, where the List will be drawn
        /// </summary>
        Rectangle m_rcList;

        /// <summary>
        /// Items-Collection
        /// </summary>
        ListItemCollection m_ListItems = new ListItemCollection();

        /// <summary>
        /// the Font in which the Listitems are drawn
        /// </summary>
        Font m_ftFont;

        /// <summary>
        /// Localized Font
        /// </summary>
        protected LocalizedFont m_LocalizedFont = new LocalizedFont();

        /// <summary>
        /// TextAlignment
        /// </summary>
        HorizontalAlignment m_TextAlignment;

        /// <summary>
        /// Standard SelectionMode
        /// </summary>
        SelectionModes m_SelectionMode = SelectionModes.One;

        /// <summary>
        /// ist die Liste angeordnet
        /// </summary>
        bool m_bSorted;

        /// <summary>
        /// Sortierrichtung war absteigend?
        /// </summary>
        bool m_bSortDirDown;

        /// <summary>
        /// darf die Liste upgedated werden
        /// </summary>
        bool m_bUpdate = true;

        /// <summary>
        /// False if do not wrap text to multi lines is allowed (For TextBoxDropDown)
        /// </summary>
        bool _multiLine = true;
        /// <summary>
        /// Constructor
        /// </summary>
        public List()
        {
            m_ListItems.CollectionChanged +=
              new ListItemCollectionChangedHandler(CollectionChanged);
            m_ListItems.CollectionCleared +=
                new EventHandler(ListItemCollectionCleared);

            m_TextAlignment = HorizontalAlignment.Left;
            //Check if font is in empty state
            if (Font == null)
                Font = CtrlPaint.DefaultFont;

        }

        /// <summary>
        /// Get or sets the area of the list
        /// </summary>
        public Rectangle ListRect
        {
            get 
            {
                return m_rcList;
            }
            set
            {
                m_rcList = value;
            }
        }

        /// <summary>
        /// Gets the Item-Collection
        /// </summary>
        public ListItemCollection Items
        {
            get 
            {
                return m_ListItems;
            }
        }

        /// <summary>
        /// Get or sets the font in which the list will be drawn 
        /// </summary>
        public Font Font
        {
            get 
            {
                return m_ftFont;
            }
            set
            {
                m_ftFont = value;
            }
        }

        /// <summary>
        /// TextAligment in the draw-Area
        /// </summary>
        public HorizontalAlignment TextAlignment
        {
            get 
            {
                return m_TextAlignment;
            }
            set
            {
                m_TextAlignment = value;
            }
        }

        /// <summary>
        /// Selectionmode
        /// </summary>
        public SelectionModes SelectionMode
        {
            get 
            {
                return m_SelectionMode;
            }
            set 
            {
                m_SelectionMode = value;
            }
        }

        /// <summary>
        /// Draws all items into the draw-area
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ftFont"></param>
        public void DrawList(Graphics g, Font ftFont)
        {
            m_ftFont = ftFont;
            DrawList(g);
        }

        /// <summary>
        /// Draws all items into the draw-area
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ftFont"></param>
        /// <param name="aliTextAlignment"></param>
        public void DrawList(Graphics g, Font ftFont, HorizontalAlignment aliTextAlignment)
        {
            m_ftFont = ftFont;
            m_TextAlignment = aliTextAlignment;
            DrawList(g);
        }
        /// <summary>
        /// Draws all items into the draw-area
        /// </summary>
        /// <param name="g"></param>
        /// <param name="multiLine"></param>
        public void DrawList(Graphics g, bool multiLine)
        {
            _multiLine = multiLine;
            DrawList(g);
        }

        /// <summary>
        /// Draws all items into the draw-area
        /// </summary>
        /// <param name="g"></param>
        public void DrawList(Graphics g)
        {
            // The height starts at zero; each visible item's DrawItem receives the rectangle by
            // reference and is expected to move it down for the next item.
            Rectangle rcItem = new Rectangle(m_rcList.X,
                                             m_rcList.Y,
                                             m_rcList.Width,
                                             0);
            if (m_ftFont == null)
                m_ftFont = Font;
            foreach (ListItem itm in m_ListItems)
            {
                if (itm.Visible)
                    itm.DrawItem(g, ref rcItem, m_ftFont, m_TextAlignment, _multiLine);
            }
        }

        /// <summary>
        /// Hides item that are bevore the FirstItem. Returns the number of displayed items
        /// </summary>
        /// <param name="iFirstItem"></param>
        /// <returns></returns>
        public int SetFirstShownItemIndex(int iFirstItem)
        {
            // Items before iFirstItem, and any item that no longer fits in the remaining height,
            // are hidden; after the first item that does not fit, a shorter later item can still
            // be shown.
            int Index = 0,NumDisplayedItems=0;
            // With a height of zero, only items of zero height can become visible.
            int HeigthToFill = ListRect.Height; //if height of container is empty, nothing can be drawn
            foreach (ListItem lstItm in m_ListItems)
            {
                lstItm.Visible = false;
                if (Index >= iFirstItem &&
                    HeigthToFill >= lstItm.ItemHeight)
                {
                    lstItm.Visible = true;
                    HeigthToFill -= lstItm.ItemHeight;
                    NumDisplayedItems++;
                }
                Index++;
            }
            return NumDisplayedItems;
        }

        /// <summary>
        /// Deselect all items
        /// </summary>
        public void ClearSelected()
        {
            foreach (ListItem li in m_ListItems)
            {
                li.Selected = false;
            }
        }

        /// <summary>
        /// Sets Item, that belongs to the Item that was clicked by a MousePosition, selected 
        /// unselects all other items - single selection
        /// returns the index of the item that was selected/deselected
        /// </summary>
        /// <param name="MousePosition"></param>
        /// <param name="m_bAutomatic"></param>
        /// <returns></returns>
        public int SelectSingleItemByPosition(Point MousePosition, 
            bool m_bAutomatic)
        {
            if (m_SelectionMode == SelectionModes.None)
                return -1;


            // The loop returns -1 when the click lies below the last visible item or the list has
            // no items.
            int iItemPos = -1;     //absolute position of Item
            int Index=0;        //Position in the array
            int iUpperPos = 0;    //holds the Position of the (Upper)Border of the current Item

            
            //loop through all items
            foreach(ListItem lstItm in m_ListItems)
            {
                if (lstItm.Visible)
                {
                    // The running total is the item's lower edge measured from the top of the
                    // list, so y is taken as relative to the list area; with heights 20 and 20, y
                    // = 25 hits index 1.
                    iUpperPos += lstItm.ItemHeight;

                    //was his item clicked?
                    if (iUpperPos >= MousePosition.Y)
                    {
                        //get absolute position
                        iItemPos = Index;
                        // A click on an item that is already selected leaves the selection
                        // unchanged and just reports its index.
                        if (lstItm.Selected)
                        {
                            break;
                        }
                        else
                        {
                            if (m_SelectionMode == SelectionModes.One)
                                this.ClearSelected();
                            lstItm.Selected = true;
                        }
                        break;

                    }
                }
                // Index counts hidden items too, so the result is an index into Items, not a row
                // on screen.
                Index++;
            }
            return iItemPos;
        }

        /// <summary>
        /// Returns the Index of the item that was shown in a specific point
        /// </summary>
        /// <param name="MousePosition"></param>
        /// <returns></returns>
        public int IndexFromPoint(Point MousePosition)
        {
            return IndexFromPoint(MousePosition.X, MousePosition.Y);
        }

        public int IndexFromPoint(int x, int y)
        {
            //Position in the Array
            int Index = 0;
            //holds the position of the (Upper) border of the item
            int iUpperPos = 0;
            foreach (ListItem lstItm in m_ListItems)
            {
                if (lstItm.Visible)
                {
                    iUpperPos += lstItm.ItemHeight;

                        //was his item clicked?
                    if (iUpperPos >= y)
                        break;
                }
                Index++;
            }
            return Index;
        }

        /// <summary>
        /// removes all selected items
        /// </summary>
        public void RemoveAllSelected()
        {
            // Removing from the end keeps the indices of items not yet checked unchanged.
            for (int i = m_ListItems.Count-1; i >= 0; i--)
            {
                if (m_ListItems[i].Selected)
                {
                    m_ListItems.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes all items
        /// </summary>
        public void RemoveAll()
        {
            m_ListItems.Clear();
        }

        /// <summary>
        /// Removes all items - necessary for ListProperty Editor in Design of Forms
        /// </summary>
        public void Clear()
        {
            m_ListItems.Clear();
        }

        /// <summary>
        /// Returns the width in Pixels of the longest element needed to handle constant size autoscrollbars
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public int GetLongestTextElement(Graphics g)
        {
            int returnWert = 0;

            foreach(ListItem lstItm in m_ListItems)
            {
                SizeF size = 
                    g.MeasureString(lstItm.Text,Font);
                // Adding one pixel makes up for the fraction that the int cast drops; 42.3 becomes
                // 43.
                if (returnWert < size.Width)
                    returnWert = (int)size.Width+1;
            }
            return returnWert;
        }

        /// <summary>
        /// Selects Items by position recursivly - Multiselection
        /// </summary>
        /// <param name="MouseStartPosition"></param>
        /// <param name="MouseEndPosition"></param>
        /// <returns></returns>
        public int SelectMultiItemsByPosition(Point MouseStartPosition, 
            Point MouseEndPosition)
        {
            int iItemPos = -1;     //absolute position of Item
            int iUpperPos = 0;    //holds the Position of the (Upper)Border of the current Item

            if (m_SelectionMode == SelectionModes.None ||
                m_SelectionMode == SelectionModes.One)
                return iItemPos;

            // Each visible item whose lower edge lies between the two Y values has its selection
            // toggled; the start position must lie above the end position or nothing is changed.
            foreach (ListItem lstItm in m_ListItems)
            {
                if (lstItm.Visible)
                {
                    iUpperPos += lstItm.ItemHeight;
                    //was his item clicked?
                    if (iUpperPos >= MouseStartPosition.Y &&
                        iUpperPos <= MouseEndPosition.Y)
                    {
                        //get absolute position
                        if (!lstItm.Selected)
                        {
                            lstItm.Selected = true;
                            // The return value is 1 when at least one item was toggled and -1
                            // otherwise; it is not an index.
                            iItemPos = 1;
                        }
                        else
                        {
                            lstItm.Selected = false;
                            iItemPos = 1;
                        }
                    }
                    if (iUpperPos > MouseEndPosition.Y)
                    {
                        break;
                    }
                }
            }
            return iItemPos;
        }

        /// <summary>
        /// Returns true if not all items are displayed
        /// </summary>
        /// <returns></returns>
        public bool ListBoxHasInvisibleItems()
        {
            bool bReturn = false;
            int iNeededHeight = 0;

            foreach(ListItem lstItm in m_ListItems)
            {
                iNeededHeight += lstItm.ItemHeight;
                // Hidden items are counted as well, so this compares the height of the whole list
                // against the area.
                if (iNeededHeight > m_rcList.Height)
                {
                    bReturn = true;
                    break;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Returns the heigth of all items that belong to the list
        /// </summary>
        /// <returns></returns>
        public int GetFullItemListHeigth()
        {
            int retWert = 0;
            foreach (ListItem lstItm in m_ListItems)
            {
                retWert += lstItm.ItemHeight;
            }
            return retWert;
        }

        /// <summary>
        /// Gets the number of items 
        /// </summary>
        /// <returns></returns>
        public int GetListSize()
        {
            return m_ListItems.Count;
        }

        public int GetItemHeigth(int Index)
        {
            if (Index < 0)
                return -1;
            if (Index >= m_ListItems.Count)
                return -1;
            return m_ListItems[Index].ItemHeight;
        }

        public void SetSelected(int Index,bool value)
        {
            // Passing -1 always clears the whole selection; in single mode any call clears it
            // before the target item is set.
            if (Index == -1 || m_SelectionMode == SelectionModes.One)
                ClearSelected();
            if (Index < 0)
                return;
            if (Index > m_ListItems.Count-1)
                return;
            m_ListItems[Index].Selected = value;
        }

        public bool GetSelected(int Index)
        {
            if (Index < 0)
                return false;
            if (Index >= m_ListItems.Count)
                return false;
            return m_ListItems[Index].Selected;
        }

        private void CollectionChanged(Object sender, int index)
        {
            // Notifications are suppressed between BeginUpdate and EndUpdate.
            if (m_bUpdate && ItemCollectionChanged != null)
                ItemCollectionChanged(sender, index);
        }

        /// <summary>
        /// Sortiert die Liste
        /// </summary>
        /// <param name="bDirection">false = aufsteigend
        ///                          true = absteigend</param>
        public void Sort(bool bDirection)
        {
            m_bSorted = true;
            //simples Verfahren
            //Buble-Sort
            int i;
            int j = 0;
            //loop bis zur letzten Stelle und
            //gleich wieder einen Vergleich machen
            for (i = 0; i < m_ListItems.Count - 1; i++)
            {
                j = 0;

                //groeßten Wert rausfinden
                for (; j < m_ListItems.Count - 1 - i; j++)
                {
                    //Vergleich..wenn größer..dann Tausch
                    if ((m_ListItems[j + 1].Value.CompareTo(m_ListItems[j].Value) < 0 && !bDirection)
                        || (m_ListItems[j + 1].Value.CompareTo(m_ListItems[j].Value) > 0 && bDirection == true))
                    {
                        ListItem temp = new ListItem();
                        //j-tes Element nach Temp
                        temp = m_ListItems[j];
                        //j+1-tes ELement nach j
                        m_ListItems[j] = m_ListItems[j + 1];
                        //Temp nach j+1
                        m_ListItems[j + 1] = temp;
                    }
                }
            }
        }



        /// <summary>
        /// Property Sortiert
        /// </summary>
        public bool Sorted
        {
            get { return m_bSorted; }
            set 
            { 
                m_bSorted = value;
                // Setting Sorted to true re-sorts right away using the direction stored in
                // SortDirDown; set SortDirDown first.
                if (m_bSorted == true)
                    Sort(m_bSortDirDown);
            }
        }

        public int SelectedIndex
        {
            get
            {
                int iSelection = -1;

                if (m_SelectionMode == SelectionModes.None)
                    return -1;
                if (Items.Count == 0)
                    return -1;

                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                    {
                        iSelection = i;
                        break;
                    }
                }
                return iSelection;
            }
            set
            {
                int iPosition = value;
                if (m_ListItems.Count <= 0)
                    return;
                // -1 clears the selection even when SelectionMode is None.
                if (iPosition == -1)
                {
                    ClearSelected();
                    return;
                }
                if (m_SelectionMode == SelectionModes.None)
                    return;
                // In multi-select modes the value is added to the existing selection instead of
                // replacing it.
                if (m_SelectionMode == SelectionModes.One)
                    ClearSelected();
                if (iPosition >= m_ListItems.Count || iPosition < 0)
                    return;
                m_ListItems[iPosition].Selected = true;
            }
        }

        public ListItem SelectedItem
        {
            get
            {
                int iSelection = -1;

                if (m_SelectionMode == SelectionModes.None)
                    return null;
                if (Items.Count == 0)
                    return null;

                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                    {
                        iSelection = i;
                        break;
                    }
                }
                if (iSelection == -1)
                    return null;
                return m_ListItems[iSelection];
            }
        }

        public int[] SelectedIndices
        {
            get
            {
                int itemcounter = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                        itemcounter++;
                }

                int[] ia = new int[itemcounter];
                itemcounter = 0;

                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                    {
                        ia[itemcounter] = i;
                        itemcounter++;
                    }
                }
                return ia;
            }
            set
            {
                int[] SelectedItemArray = value;
                // Indices out of range are skipped, and items that are already selected are not
                // deselected.
                foreach (int iPosition in SelectedItemArray)
                {
                    if (iPosition < Items.Count && iPosition >= 0)
                        m_ListItems[iPosition].Selected = true;
                }
            }
        }

        public ListItem[] SelectedItems
        {
            get
            {
                int ItemCounter = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                        ItemCounter++;
                }

                ListItem[] ia = new ListItem[ItemCounter];
                ItemCounter = 0;

                for (int i = 0; i < Items.Count; i++)
                {
                    if (m_ListItems[i].Selected)
                    {
                        ia[ItemCounter] = m_ListItems[i];
                        ItemCounter++;
                    }
                }
                return ia;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the list was sorted
        /// Absteigend wurde sortiert = true
        /// </summary>
        public bool SortDirDown
        {
            get
            {
                return m_bSortDirDown;
            }
            set
            {
                m_bSortDirDown = value;
            }
        }

        /// <summary>
        /// Set the ForeColor of all Items
        /// </summary>
        /// <param name="foreColor"></param>
        public void SetItemForeColor(Color foreColor)
        {
            foreach(ListItem li in m_ListItems)
            {
                li.ForeColor = foreColor;
            }

        }

        public void SetItemBackColor(Color backColor)
        {
            foreach (ListItem li in m_ListItems)
            {
                li.BackColor = backColor;
            }
        }

        public void SetItemForeColorSelected(Color foreColorSelected)
        {
            foreach (ListItem li in m_ListItems)
            {
                li.ForeColorSelected = foreColorSelected;
            }
        }

        public void SetItemBackColorSelected(Color backColorSelected)
        {
            foreach (ListItem li in m_ListItems)
            {
                li.BackColorSelected = backColorSelected;
            }
        }



        private void UpdateFont()
        {
            // An empty FontClass keeps the current font, and so does a class that yields no font.
            if (m_LocalizedFont.FontClass != null && m_LocalizedFont.FontClass.Length != 0)
            {
                Font customFont = m_LocalizedFont.GetFont();
                if (customFont != null)
                {
                    m_ftFont = customFont;
                    Font = m_ftFont;
                }
            }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        [Editor(
           "MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
           typeof(UITypeEditor))]
        public String FontClass
        {
            get { return m_LocalizedFont.FontClass; }
            set
            {
                m_LocalizedFont.FontClass = value;
                UpdateFont();
            }
        }

        private bool ShouldSerializeFont()
        {
            // Once a font class is set, the font is derived from it and is not stored by the
            // designer.
            if (!String.IsNullOrEmpty(FontClass))
                return false;
            return true;
        }


        private void ListItemCollectionCleared(Object sender, EventArgs e)
        {
            if (m_bUpdate && ItemCollectionCleared != null)
                ItemCollectionCleared(this, new EventArgs());
        }

        /// <summary>
        /// BeginUpdate and EndUpdate do not nest: the first EndUpdate turns notifications back on.
        /// </summary>
        internal void BeginUpdate()
        {
            m_bUpdate = false;
            m_ListItems.BeginUpdate();
        }

        internal void EndUpdate()
        {
            m_bUpdate = true;
            m_ListItems.EndUpdate();
        }
    }

}
