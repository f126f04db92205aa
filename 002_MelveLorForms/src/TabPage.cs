/*
 * Provides a panel used as one page of a tab control, plus the collection that holds such pages. A
 * page keeps its tab appearance in TabProperties, and changes there come back out as the page's
 * ViewChanged. The collection subscribes to each inserted page and re-raises that event with the
 * page as sender. Visibility and enabled state come from plain flags unless a named authorization
 * right applies, and each change asks the parent TabControl to re-evaluate. Pages added or swapped
 * in while the owner is not loading get Initialize, which in run mode applies authorization and
 * sets up property bindings.
 */
namespace MelveLor.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using MelveLor.Project;
    using MelveLor.UserManagement;
    using MelveLor.LanguageSwitching;

    /// <summary>
    /// A Panel acting as one tab page; ToolboxItem(false) keeps it out of the toolbox.
    /// </summary>
    [Designer("MelveLor.Forms.Design.TabPageDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    [ToolboxItem(false)]
    public class TabPage : Panel, IVariableContainer
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// Both flags are set from outside through IsSelectedPage and IsAddedOnTabControl.
        /// IsSelectedPage chooses between the selected and normal image and fore color.
        /// </summary>
        private bool m_bIsSelectedPage = false;
        private bool m_bIsAddedOnTabControl = false;

        private TabProperties m_TabProperties;
        
        private PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();

        private Color col = Color.Red;

        private AuthorizationObject m_Authorization = new AuthorizationObject();

        /// <summary>
        /// Holds the requested visibility. The new Visible property reads and writes this flag,
        /// while the Panel's own Visible is reached through baseVisible.
        /// </summary>
        private bool m_bVisible = true;

        public TabPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Authorization events are wired only outside design mode, and Dispose unhooks them
            // under the same condition.
            if (!DesignMode)
            {
                this.m_Authorization.ChangeEnabled += new ChangeEnabledHandler(Authorization_ChangeEnabled);
                this.m_Authorization.ChangeVisible += new ChangeVisibleHandler(Authorization_ChangeVisible);
            }

            // TabProperties gets this page as its owner, and its PropertyChanged is passed on as
            // this page's ViewChanged.
            this.m_TabProperties = new TabProperties(this);
            this.m_TabProperties.PropertyChanged +=new EventHandler(TabProperties_PropertyChanged);

        }

        /// <summary>
        /// Releases the property bindings, the tab properties and the authorization object,
        /// unhooking events before disposing, and calls Panel's Dispose last. The bindings are
        /// disposed whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _propertyBindings.Dispose();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            this.m_TabProperties.PropertyChanged -= new EventHandler(TabProperties_PropertyChanged);

            this.Tab.Dispose();

            if (!DesignMode)
            {
                this.m_Authorization.ChangeEnabled -= new ChangeEnabledHandler(Authorization_ChangeEnabled);
                this.m_Authorization.ChangeVisible -= new ChangeVisibleHandler(Authorization_ChangeVisible);
            }
            this.m_Authorization.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        public void Initialize()
        {
            // Outside run mode nothing is applied, not even the property bindings.
            if (ProjectInfo.IsInRunMode == false) return;

            // Authorization acts only when a right is named. In Disabled mode the page is enabled
            // only if the authorization is both enabled and authorized. In Invisible mode the same
            // rule sets the stored Visible flag, not the Panel's visibility. Any other mode
            // changes nothing.
            if (!String.IsNullOrEmpty(m_Authorization.Right))
            {
                switch (m_Authorization.Mode)
                {
                    case AuthorizationModes.Disabled:
                        this.Enabled = m_Authorization.Enabled && m_Authorization.IsAuthorized;
                        break;
                    case AuthorizationModes.Invisible:
                        this.Visible = m_Authorization.Visible && m_Authorization.IsAuthorized;
                        break;
                }
            }
            // Bindings are set up with this page as target, after the authorization state has been
            // applied.
            this._propertyBindings.Initialize(this);
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
        [Category("MelveLor")]
        public PropertyBindingCollection PropertyBindings
        {
            get { return this._propertyBindings; }
        }

        /// <summary>
        /// Follows the designer's ShouldSerialize convention, so PropertyBindings is written to
        /// generated code only when it holds at least one binding.
        /// </summary>
        private bool ShouldSerializePropertyBindings()
        {
            return (this._propertyBindings.Count > 0);        
        }

        internal virtual Image CurrentImage 
        {
            get 
            {
                // On the selected page, ImageSelected is used when set; otherwise, and on any
                // other page, Image is used.
                if (IsSelectedPage && this.Tab.ImageSelected != null)
                    return this.Tab.ImageSelected;
                else 
                    return this.Tab.Image;
                    
            }

        }

        internal Color CurrentForeColor 
        {
            get 
            {
                if(IsSelectedPage)
                    return this.Tab.ForeColorSelected;
                else 
                    return this.Tab.ForeColor;
            }
        }

        internal Color CurrentBackColor
        {
            get
            {
                    return this.Tab.BackColor;
            }
        }
        

        internal Font CurrentFont 
        {
            get 
                { return this.Tab.Font; }

        }

        internal string CurrentText 
        {
            get
            {
                // A null display text becomes an empty string, so callers can measure and draw
                // without a null check.
                if (this.Tab.LocalizedText.DisplayText != null)
                    return this.Tab.LocalizedText.DisplayText;
                else
                    return "";
            }
        }

        internal bool IsSelectedPage
        {
            get { return this.m_bIsSelectedPage; }
            set { this.m_bIsSelectedPage = value; }
        }

        internal bool IsAddedOnTabControl
        {
            get {return this.m_bIsAddedOnTabControl; }
            set {this.m_bIsAddedOnTabControl = value; }
        }

        [Category("MelveLor")]
        [Description("Legt das Verhalten der Karteikarte bezüglich der Anbindung an die Benutzerverwaltung fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AuthorizationObject Authorization 
		{
			get 
            {
                return this.m_Authorization;
			}
		}

		[Description("Legt fest, ob die Karteikarte aktiviert werden kann")]
		[DefaultValue(true)]
		new public bool Enabled{
			get{
				return base.Enabled;
			}
			// Writes the Panel's Enabled and then asks the parent TabControl to re-evaluate.
			set{
                base.Enabled = value;
                HandleAuthorizationChanged();
			}
		}

        internal bool baseVisible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                HandleAuthorizationChanged();
            }
        }

        [Description("Legt fest oder gibt zurück, ob das Objekt sichtbar ist")]
		[DefaultValue(true)]
		new public bool Visible
		{
			get 
			{
                return m_bVisible;
			}
			// Only stores the flag and notifies the parent TabControl; the Panel's own visibility
			// is not changed here.
			set 
			{
                m_bVisible = value;
                HandleAuthorizationChanged();
			}
		}

        internal bool internalVisible
        {
            get
            {
                // In design mode every page counts as visible, whatever its flags say.
                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                    return true;

                // With a right named and Invisible mode, the authorization decides; for example,
                // authorized but with Authorization.Visible false gives false. In any other case
                // the stored Visible flag is returned.
                if (!String.IsNullOrEmpty(this.m_Authorization.Right) &&
                    this.m_Authorization.Mode == AuthorizationModes.Invisible)
                {
                    return this.m_Authorization.IsAuthorized
                        && this.m_Authorization.Visible;
                }
                else
                {
                    return this.Visible;
                }
            }
        }

        internal bool internalEnable
        {
            get
            {
                // Same rule as internalVisible, but for Disabled mode; otherwise the Panel's
                // Enabled is returned.
                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                    return true;

                if (!String.IsNullOrEmpty(this.m_Authorization.Right) &&
                    this.m_Authorization.Mode == AuthorizationModes.Disabled)
                {
                    return this.m_Authorization.IsAuthorized
                    && this.m_Authorization.Enabled;
                }
                else
                {
                    return this.Enabled;
                }
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt die Eigenschaften für den Karteireiter fest")]
        [Category("Appearance")]
        public TabProperties Tab
        {
            get { return this.m_TabProperties; }
            set { this.m_TabProperties = value; }
        }

        private Tab m_tabButton = new Tab();
        internal Tab TabButton
        {
            get { return this.m_tabButton; }
            set { this.m_tabButton = value; }
        }       

        #region EventHandling

        private void LocalizedText_TextChange(object sender, TextChangeEventArgs e)
        {
            this.Invalidate();
        }

        internal bool m_bAuthorisationVisible = true;
        internal bool m_bAuthorisationEnabled = true;

        /// <summary>
        /// Maps the authorization result onto Enabled and notifies the parent TabControl.
        /// </summary>
        private void Authorization_ChangeEnabled(object sender, AuthorizationEventArgs e)
        {
            Enabled = e.IsAuthorized;
            HandleAuthorizationChanged();
        }

        private void Authorization_ChangeVisible(object sender, AuthorizationEventArgs e)
        {
            // Sets the stored Visible flag from the authorization result; the Panel's own
            // visibility is not touched.
            Visible = e.IsAuthorized;
            HandleAuthorizationChanged();
        }

        private void HandleAuthorizationChanged()
        {
            // Only a parent of type TabControl is notified. A page with no parent, or with another
            // kind of parent, triggers nothing further.
            var ctrl = Parent as TabControl;
            if (null != ctrl) 
            {
                ctrl.HandleAuthorizationChanged();
            }
        }
        #endregion //EventHandling

        [Description("Wird ausgelöst, wenn sich Eigenschaften geändert haben, die ein Neuzeichnen erfordern")]
        public event EventHandler ViewChanged;

        #region Tastatureingabe

        private void Key_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void Key_KeyUp(object sender, KeyEventArgs e)
        {
        }

        #endregion
        /// <summary>
        /// Raises ViewChanged only when handlers are attached.
        /// </summary>
        private void FireViewChanged()
        {
            if (ViewChanged != null)
                ViewChanged(this, new EventArgs());
        }

        private void TabProperties_PropertyChanged(object sender, EventArgs e)
        {
            FireViewChanged();
        }

        #region IVariableContainer Members

        public void AttachItems()
        {
            // Only direct children are visited. Deeper controls are reached only if a child
            // container passes the call on itself.
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                if (control is IVariableContainer)
                {
                    ((IVariableContainer)control).AttachItems();
                }
            }
        }

        public void DetachItems()
        {
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                if (control is IVariableContainer)
                {
                    ((IVariableContainer)control).DetachItems();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Keeps the pages of one TabControl and funnels their ViewChanged events into its own
    /// ViewChanged, with the page kept as sender. CollectionChanged reports the index of each
    /// insert, removal and replacement.
    /// </summary>
    public class TabPageCollection : CollectionBase
    {
        public event TabPageCollectionChangedHandler CollectionChanged;
        public event EventHandler ViewChanged;

        /// <summary>
        /// Set only by the constructor that takes an owner. Remove, RemoveAt and the insert and set
        /// hooks all read it.
        /// </summary>
        internal TabControl m_owner;

        public TabPageCollection()
        {
        }

        public TabPageCollection(TabControl owner)
        {
            this.m_owner = owner;
        }

        public virtual void Add(TabPage page)
        {
            // A page already in the list is ignored, so adding it twice neither duplicates it nor
            // subscribes to it twice.
            if (List.Contains(page) == false) 
            {
                List.Add(page);
            }
        }
        
        public void AddRange(TabPage[] pages)
        {
            // Goes through Add, so duplicates within the array, or pages already in the list, are
            // skipped.
            foreach (TabPage tabPage in pages)
            {
                this.Add(tabPage);
            }
        }

        public virtual void Remove(TabPage page)
        {
            if (List.Contains(page)) 
            {
                // The page is also taken off the owner's Controls, but only when the owner
                // contains it.
                if (this.m_owner.Contains(page))
                {
                    this.m_owner.Controls.Remove(page);                    
                }
                
                // Unhooked before removal from the list, so the page no longer feeds ViewChanged
                // once CollectionChanged fires.
                page.ViewChanged -= new EventHandler(TabPage_ViewChanged);
                List.Remove(page);
            }
        }

        public virtual void RemoveAt(int Index)
        {
            // Out-of-range indices return silently; for example, with 3 pages, index 3 or -1 does
            // nothing.
            if (Index >= List.Count) return;
            if (Index < 0) return;

            TabPage page = (TabPage)List[Index];

            if (List.Contains(page))
            {
                if (this.m_owner.Contains(page))
                {
                    this.m_owner.Controls.Remove(page);                    
                }                
                page.ViewChanged -= new EventHandler(TabPage_ViewChanged);
                List.RemoveAt(Index);
            }

        }

        public virtual TabPage this[int index]
        {
            get 
            {
                // Reading is lenient: an empty list gives null, and an index past the end gives
                // the last page. For example, index 7 with 3 pages returns the page at 2. A
                // negative index is passed to the list unchanged.
                if (List.Count == 0)
                    return null;
                else if (index >= List.Count)
                    return (TabPage)List[List.Count - 1];
                else
                    return (TabPage)List[index];
            }
            set 
            {
                // Assignment goes through List, which runs OnSetComplete, so the old page is
                // unhooked and disposed.
                List[index] = value;
                if (this.CollectionChanged != null)
                    this.CollectionChanged(this, index);
            }
        }

        public virtual void Dispose() 
        {
            // Unhooks and disposes each page, while the list itself keeps its entries.
            foreach (TabPage tabPage in this.List)
            {
                tabPage.ViewChanged -= new EventHandler(TabPage_ViewChanged);
                tabPage.Dispose();
            }
        }
        
        /// <summary>
        /// Runs after each insert through List. The page is hooked up first. Initialize is skipped
        /// while the owner is loading, so pages added during loading are not initialized here.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            ((TabPage)value).ViewChanged += new EventHandler(TabPage_ViewChanged);

            if (!this.m_owner.Loading)
                ((TabPage)value).Initialize();

            if (this.CollectionChanged != null) 
                this.CollectionChanged(this, index);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, index);
        }

        /// <summary>
        /// Replacing a page disposes the old one, so a caller must not keep using a page after
        /// assigning over it.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            ((TabPage)oldValue).ViewChanged -= new EventHandler(TabPage_ViewChanged);
            ((TabPage)oldValue).Dispose();

            ((TabPage)newValue).ViewChanged +=new EventHandler(TabPage_ViewChanged);

            if(!this.m_owner.Loading)
                ((TabPage)newValue).Initialize();

            if (this.CollectionChanged != null)
                this.CollectionChanged(this, index);
        }

        /// <summary>
        /// Passes the page on as sender so listeners know which page changed its appearance.
        /// </summary>
        private void TabPage_ViewChanged(object sender, EventArgs e)
        {
            if (ViewChanged != null)
                ViewChanged(sender, new EventArgs());
        }
    }
}
