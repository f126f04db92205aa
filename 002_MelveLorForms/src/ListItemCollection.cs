/*
 * Holds the ListItem entries of a list control and turns plain objects into items that take the
 * collection's current height and colors. Each change that passes through the CollectionBase hooks
 * raises CollectionChanged with the affected index, or -1 when the whole list is affected.
 * BeginUpdate mutes these notifications until EndUpdate. While InternalMode is true, the public
 * Add and Insert overloads do nothing, and the list is filled through InternalAdd. AddRange sets a
 * flag that silences the per-item insert events, then raises a single -1 change at the end.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

namespace MelveLor.Forms
	{
	[EditorAttribute("MelveLor.Forms.Design.StringCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	public class ListItemCollection: CollectionBase, IComparer
		{
		/// <summary>
		/// Handlers receive the collection and an index; -1 means more than one position may have
		/// changed.
		/// </summary>
		public event ListItemCollectionChangedHandler CollectionChanged;
		public event EventHandler CollectionCleared;
		/// <summary>
		/// When true, the public Add and Insert overloads return without adding anything;
		/// InternalAdd and AddRange(Object[]) still add.
		/// </summary>
		internal bool InternalMode = false;
		/// <summary>
		/// Default height given to items created here and to inserted items whose own height is
		/// still -1.
		/// </summary>
		int m_iItemHeight = 20;
		Color		m_clrBackColor					= SystemColors.Window;
        Color       m_clrForeColor                  = SystemColors.ControlText;
        Color       m_clrBackColorSelected          = SystemColors.Highlight;
        Color       m_clrForeColorSelected          = SystemColors.HighlightText;
		/// <summary>
		/// False between BeginUpdate and EndUpdate; every event raise below checks it first.
		/// </summary>
		private bool m_bUpdate = true;
        
        public ListItemCollection()
			{
			}

		/// <summary>
		/// The item keeps its own colors; OnInsert fills in only a height that is still unset.
		/// </summary>
		public virtual void Add(ListItem listItem) 
			{
			if (this.InternalMode)
				return;
			List.Add(listItem);
			}

		internal void InternalAdd(ListItem listItem) 
			{
			List.Add(listItem);
			}

        /// <summary>
        /// Builds an item from item.ToString() with the collection's height and colors, regardless
        /// of InternalMode. The item must not be null, or the ToString call throws.
        /// </summary>
        internal void InternalAdd(Object item)
            {
            ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
            List.Add(litItem);
            }

        internal void InternalAdd(Object item, Object tag)
            {
            ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.Tag = tag;
            // A tag that converts to an integer becomes the item's State; for example, "7" gives 7
            // and a null tag gives 0. A failing conversion such as "abc" is swallowed and State
            // stays -1. Unlike the public Add(item, tag), this overload sets State.
            try
                {
                litItem.State = Convert.ToInt32(tag);
                }
            catch{}
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
            List.Add(litItem);
            }


        /// <summary>
        /// Colors are copied when the item is created, so later changes to the collection's color
        /// properties do not reach items already in the list.
        /// </summary>
        public virtual void Add(Object item)
            {
            if(this.InternalMode)
                return;
            ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
            List.Add(litItem);
			}

        public virtual void Add(Object item, Object tag)
			{
			if (this.InternalMode)
				return;
			ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.Tag = tag;
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
            List.Add(litItem);
			}

		/// <summary>
		/// Negative indexes are ignored without notice, and indexes at or past Count append
		/// instead; with 3 items, Insert(10, x) places x at index 3.
		/// </summary>
		public virtual void Insert(int index,ListItem listItem)
			{
			if(index<0)
				return;
			if (this.InternalMode)
				return;
			if(index>=this.List.Count)
				{
				List.Add(listItem);
				return;
				}
			List.Insert(index,listItem);
			}

        public virtual void Insert(int index, Object item)
            {
            if(index<0)
                return;
            if (this.InternalMode)
                return;
            ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
			if(index>=this.List.Count)
				{
				List.Add(litItem);
				return;
				}
			List.Insert(index,litItem);
			}

        public virtual void Insert(int index, Object item, Object tag)
			{
			if(index<0)
				return;
			if (this.InternalMode)
				return;
			ListItem litItem = new ListItem();
            litItem.ItemHeight = this.m_iItemHeight;
            litItem.Value = item.ToString();
            litItem.Tag = tag;
            litItem.BackColor = this.m_clrBackColor;
            litItem.ForeColor = this.m_clrForeColor;
            litItem.ForeColorSelected = this.m_clrForeColorSelected;
            litItem.BackColorSelected = this.m_clrBackColorSelected;
            if(index>=this.List.Count)
				{
				List.Add(litItem);
				return;
				}
			List.Insert(index,litItem);
			}

        /// <summary>
        /// Set only while an AddRange runs, so that OnInsertComplete skips its per-item event.
        /// </summary>
        private bool addRange = false;
        /// <summary>
        /// Goes through the virtual Add, so with InternalMode on nothing is added. The closing
        /// CollectionChanged(-1) is still raised whenever updates are on.
        /// </summary>
        public void AddRange(ListItem[] listItems)
            {
            this.addRange = true;
            foreach (ListItem litItem in listItems)
                {
                this.Add(litItem);
                }
            this.addRange = false;
            if (this.m_bUpdate && this.CollectionChanged != null)
                {
                this.CollectionChanged(this, -1);
                }

            }

        /// <summary>
        /// Calls List.Add directly, so items are added even while InternalMode is true. Each object
        /// is wrapped the same way as in Add(Object).
        /// </summary>
        public void AddRange(Object[] items)
            {
            this.addRange = true;
            foreach (Object item in items)
                {
                ListItem litItem = new ListItem();
                litItem.ItemHeight = this.m_iItemHeight;
                litItem.Value = item.ToString();
                litItem.BackColor = this.m_clrBackColor;
                litItem.ForeColor = this.m_clrForeColor;
                litItem.ForeColorSelected = this.m_clrForeColorSelected;
                litItem.BackColorSelected = this.m_clrBackColorSelected;
                List.Add(litItem);
                }
            this.addRange = false;
            if (this.m_bUpdate && this.CollectionChanged != null)
                {
                this.CollectionChanged(this, -1);
                }

            }

        public virtual void Remove(Object item)
            {
            List.Remove(item);
            }

        /// <summary>
        /// An index at or past Count is ignored instead of being passed on.
        /// </summary>
        public virtual void RemoveAt(int index)
            {
            if (this.List.Count > index)
                {
                List.RemoveAt(index);
                }
            }

        public virtual ListItem this[int index]
            {
            // Reads return null for any index out of range, including on an empty list, instead of
            // throwing. The setter has no such check and leaves bounds handling to CollectionBase.
            get
                {
                if (this.List.Count < 1)
                    return null;
                if (index < 0)
                    return null;
                if (index >= this.List.Count)
                    return null;

                return (ListItem)List[index];
                }
            set
                {
                this.List[index] = value;
                }
            }

        [Description("Legt die Hintergrundfarbe für alle Elemente der Auflistung gemeinsam fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color BackColor
            {
            set { this.m_clrBackColor = value; }
            get { return this.m_clrBackColor; }
            }

        [Description("Legt die Textfarbe für alle Elemente der Auflistung gemeinsam fest\n")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color ForeColor
            {
            set { this.m_clrForeColor = value; }
            get { return this.m_clrForeColor; }
            }

        [Description("Legt die Hintergrundfarbe des markierten Listenelementes fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color BackColorSelected
            {
            set { this.m_clrBackColorSelected = value; }
            get { return this.m_clrBackColorSelected; }
            }


        [Description("Legt die Schriftfarbe des markierten Listenelementes fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color ForeColorSelected
            {
            set { this.m_clrForeColorSelected = value; }
            get { return this.m_clrForeColorSelected; }
            }

        protected override void OnValidate(Object value)
            {
            base.OnValidate(value);
            }

        /// <summary>
        /// Runs before the item is stored, and a value that is not a ListItem fails the cast here.
        /// An item with height -1, such as new ListItem("x"), gets the collection's ItemHeight, 20
        /// by default. A null value passes through unchanged.
        /// </summary>
        protected override void OnInsert(int index, Object value)
            {
            ListItem litItem = (ListItem)value;
            if (litItem != null)
                {
                if (litItem.ItemHeight == -1)
                    litItem.ItemHeight = this.ItemHeight;

                }
            base.OnInsert(index, value);
            }

        /// <summary>
        /// Raises the per-item notification, which is skipped during AddRange because AddRange
        /// raises one -1 event afterwards.
        /// </summary>
        protected override void OnInsertComplete(int index, Object value)
            {
            if (this.addRange)
                return;
			if (this.m_bUpdate && this.CollectionChanged != null)
                this.CollectionChanged(this, index);
            base.OnInsertComplete(index, value);
            }

        protected override void OnRemoveComplete(int index, Object value)
            {
            if (this.m_bUpdate && this.CollectionChanged != null)
                this.CollectionChanged(this, index);
            base.OnRemoveComplete(index, value);
            }

        protected override void OnSetComplete(int index, Object oldValue,
               Object newValue)
            {
            if (this.m_bUpdate && this.CollectionChanged != null)
                this.CollectionChanged(this, index);
            base.OnSetComplete(index, oldValue, newValue);
            }

        /// <summary>
        /// After a clear, CollectionChanged(-1) is raised first and CollectionCleared second, each
        /// only while updates are enabled.
        /// </summary>
        protected override void OnClearComplete()
            {
            if (this.m_bUpdate && this.CollectionChanged != null)
                this.CollectionChanged(this, -1);

			if (this.m_bUpdate && this.CollectionCleared != null)
                this.CollectionCleared(this, new EventArgs());
            base.OnClearComplete();
            }


        /// <summary>
        /// Assigning through the indexer fills an unset height the same way as OnInsert and raises
        /// CollectionChanged(-1) here. OnSetComplete then raises it once more with the index.
        /// </summary>
        protected override void OnSet(int index, Object oldValue, Object newValue)
            {
            ListItem litItem = (ListItem)newValue;
            if (litItem != null)
                {
                if (litItem.ItemHeight == -1)
                    litItem.ItemHeight = this.ItemHeight;
                }
            base.OnSet(index, oldValue, newValue);
            if (this.m_bUpdate && this.CollectionChanged != null)
                this.CollectionChanged(this, -1);
			}

		/// <summary>
		/// Setting the height also overwrites the height of every item already in the list,
		/// including items that had their own value.
		/// </summary>
		public int ItemHeight
			{
			set 
				{ 
				this.m_iItemHeight = value; 
				foreach (ListItem litItem in List)
					litItem.ItemHeight = this.m_iItemHeight;
				}
			get { return this.m_iItemHeight; }
			}

        #region IComparer Members
        public int Compare(object x, object y)
            {
            return 0;
            }
        #endregion

		/// <summary>
		/// A plain flag, not a counter: one EndUpdate turns events back on after any number of
		/// BeginUpdate calls. EndUpdate raises nothing for the changes made in between.
		/// </summary>
		internal void BeginUpdate() 
			{
			this.m_bUpdate = false;
			}

		internal void EndUpdate() 
			{
			this.m_bUpdate = true;
			}
		} //End Class
	}
