/*
 * Extends the base form with event agents, a list of non-control components and optional scaling
 * to the screen. Content comes from an SFC file through SFCLoader, either from the file-name
 * constructor or from a direct LoadSFC call. Within a BeginInit/EndInit pair, the event agents are
 * detached first and attached to the form again at EndInit, after which a running form may be
 * scaled to the primary screen. Variable attaching and detaching are forwarded to each component
 * in the list that is an IVariableContainer. In a designer backed by the SFC host loader, the list
 * follows components added to and removed from the design surface.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
using MelveLor.Project;

namespace MelveLor.Forms
{
    /// <summary>
    /// Form that can load its content from an SFC file and binds form events to functions.
    /// </summary>
    public class SmartForm : BaseForm, ISupportInitialize, IEventAgentProvider
    {
        /// <summary>
        /// Container created in InitializeComponent and disposed with the form.
        /// </summary>
        private Container components;
        /// <summary>
        /// Cleared by BeginInit and set at the end of EndInit; EndInit calls LoadDefaultSFC only
        /// while it is false.
        /// </summary>
        protected bool m_bInitialized;
        /// <summary>
        /// Kept so the Site setter can unsubscribe from the same service when the form leaves its
        /// site.
        /// </summary>
        private IComponentChangeService _componentChangeService;
        private bool _scaleToScreenSize;
        /// <summary>
        /// Non-control components of the form; controls are not kept here because they are reached
        /// through Controls.
        /// </summary>
        private ComponentList componentsList = new ComponentList();
        /// <summary>
        /// Cleared by the file-name constructor, since that constructor loads its own SFC file.
        /// </summary>
        private bool m_bLoadDefaultContent = true;
        private string m_ContentPath = "";
        /// <summary>
        /// Event agents that tie form events to functions; at runtime they are detached around
        /// BeginInit/EndInit and on Dispose.
        /// </summary>
        protected EventAgentCollection _eventAgents = new EventAgentCollection();

        public SmartForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the given SFC file right after the base setup; a null or empty name leaves the
        /// form without content because LoadSFC skips it.
        /// </summary>
        public SmartForm(string fileName)
        {
            InitializeComponent();
            m_bLoadDefaultContent = false;
            LoadSFC(fileName);
        }

        /// <summary>
        /// Listed components are disposed only at runtime and only when disposing, so at design
        /// time they stay alive for the designer. At runtime the event agents are detached from the
        /// form's events, and they are disposed whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                if (!DesignMode)
                {
                    componentsList.Dispose();
                }
            }
            if (!DesignMode)
            {
                _eventAgents.DetachEvents();
            }
            _eventAgents.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs the base attach first, then asks each IVariableContainer in Components to attach
        /// its own items; other components are skipped.
        /// </summary>
        public override void AttachItems()
        {
            base.AttachItems();
            foreach (IComponent component in Components)
            {
                IVariableContainer container = component as IVariableContainer;
                if (container != null)
                {
                    container.AttachItems();
                }
            }
        }

        public override void DetachItems()
        {
            base.DetachItems();
            // In any mode other than Auto only the base detach runs, and the listed components
            // keep their items attached.
            if (VariableDeactivationMode == VariableDeactivationModes.Auto)
            {
                foreach (IComponent component in Components)
                {
                    IVariableContainer container = component as IVariableContainer;
                    if (container != null)
                    {
                        container.DetachItems();
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            Size = new Size(300, 300);
        }

        /// <summary>
        /// Hands the file to a new SFCLoader bound to this form; a null or empty name does nothing,
        /// and an exception from the loader ends the call without reaching the caller.
        /// </summary>
        public void LoadSFC(string sfcFileName)
        {
            if (!string.IsNullOrEmpty(sfcFileName))
            {
                try
                {
                    SFCLoader loader = new SFCLoader(this);
                    loader.Load(sfcFileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as the one-argument overload, but also passes the designer host on to the loader.
        /// </summary>
        public void LoadSFC(string sfcFileName, IDesignerHost host)
        {
            if (!string.IsNullOrEmpty(sfcFileName))
            {
                try
                {
                    SFCLoader loader = new SFCLoader(this);
                    loader.Load(sfcFileName, host);
                }
                catch
                {
                }
            }
        }

        public void LoadDefaultSFC()
        {
        }

        /// <summary>
        /// Serialized as content, so the designer writes out the agents inside the collection
        /// rather than the collection object itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Verknüpft Formularereignisse mit Funktionen")]
        [Category("MelveLor")]
        public EventAgentCollection Events
        {
            get { return _eventAgents; }
            set { _eventAgents = value; }
        }

        [DefaultValue(true)]
        [Description("Legt fest, ob das Laden der SFC-Datei über die Methode 'LoadDefaultSFC' erfolgt")]
        [Category("SmartForm")]
        public bool LoadDefaultContent
        {
            get { return m_bLoadDefaultContent; }
            set { m_bLoadDefaultContent = value; }
        }

        [DefaultValue("")]
        [Category("SmartForm")]
        [Description("Gibt den Standardpfad für die SFC-Datei zurück")]
        public string ContentPath
        {
            get { return m_ContentPath; }
            set { m_ContentPath = value; }
        }

        /// <summary>
        /// Hidden from the property grid but serialized as content, so the designer writes out the
        /// listed components.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gibt als Auflistung die auf dem Formular platzierten Komponenten zurück")]
        public ComponentList Components
        {
            get { return componentsList; }
        }

        public override ISite Site
        {
            get { return base.Site; }
            // Unhooks from the stored change service when the site is removed. When a site
            // arrives, it hooks up only if the site's loader service is the SFC host loader,
            // matched by full type name as a string so that no reference to that type is needed
            // here. Under any other designer the component list is not tracked.
            set
            {
                base.Site = value;
                if (Site == null)
                {
                    if (_componentChangeService != null)
                    {
                        _componentChangeService.ComponentAdded -= OnComponentAdded;
                        _componentChangeService.ComponentRemoved -= OnComponentRemoved;
                    }
                }
                else
                {
                    object loaderService = Site.GetService(typeof(IDesignerLoaderService));
                    if (loaderService != null && loaderService.GetType().FullName == "MelveLor.Smart.Design.SFCHostLoader")
                    {
                        _componentChangeService = (IComponentChangeService)Site.GetService(typeof(IComponentChangeService));
                        _componentChangeService.ComponentAdded += OnComponentAdded;
                        _componentChangeService.ComponentRemoved += OnComponentRemoved;
                    }
                }
            }
        }

        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Legt die Hintergrundfarbe des Formulars fest")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Legt die Textfarbe des Formulars fest")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Starts initialization; at runtime the event agents stay detached until EndInit attaches
        /// them again.
        /// </summary>
        public void BeginInit()
        {
            m_bInitialized = false;
            if (!DesignMode)
            {
                _eventAgents.DetachEvents();
            }
        }

        /// <summary>
        /// Loads default content when the initialized flag is clear, reattaches the event agents at
        /// runtime and marks the form initialized. It then scales to the screen only outside any
        /// design mode and only when ScaleToScreenSize is set.
        /// </summary>
        public void EndInit()
        {
            if (!m_bInitialized)
            {
                LoadDefaultSFC();
            }
            if (!DesignMode)
            {
                _eventAgents.AttachEvents(this);
            }
            m_bInitialized = true;
            // Either the form's own DesignMode or the project-wide design flag stops scaling, so
            // the designer shows unscaled sizes.
            if (DesignMode || ProjectInfo.IsInDesignMode)
            {
                return;
            }
            if (_scaleToScreenSize)
            {
                ResizeForm();
            }
        }

        /// <summary>
        /// Returns false without change when the form already matches the primary screen size. When
        /// the form has borders or a caption, the factors come from the client area and only the
        /// child controls are scaled; otherwise the whole form is scaled, which also scales its
        /// font through ScaleControl. Example: with a 1024x768 screen, a borderless 800x600 form
        /// gives factors 1.28 by 1.28 and is scaled as a whole. An 816x639 form with an 800x600
        /// client area also gives 1.28 by 1.28, but each child control is scaled instead.
        /// </summary>
        private bool ResizeForm()
        {
            SizeF factor = new SizeF(1f, 1f);
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            if (screen.Width == Size.Width && screen.Height == Size.Height)
            {
                return false;
            }

            Rectangle client = ClientRectangle;
            bool scaleWholeForm = true;
            float heightFactor;
            float widthFactor;

            if (Height != client.Height)
            {
                heightFactor = screen.Height / (float)client.Height;
                scaleWholeForm = false;
            }
            else
            {
                heightFactor = screen.Height / (float)Height;
            }

            if (Width != client.Width)
            {
                widthFactor = screen.Width / (float)client.Width;
                scaleWholeForm = false;
            }
            else
            {
                widthFactor = screen.Width / (float)Width;
            }

            factor.Height = heightFactor;
            factor.Width = widthFactor;

            if (scaleWholeForm)
            {
                Scale(factor);
            }
            else
            {
                foreach (Control control in Controls)
                {
                    control.Scale(factor);
                }
            }
            return true;
        }

        /// <summary>
        /// Controls are skipped because the form's Controls collection already holds them; the
        /// list's Add ignores duplicates.
        /// </summary>
        private void OnComponentAdded(object sender, ComponentEventArgs e)
        {
            if (!(e.Component is Control))
            {
                componentsList.Add(e.Component);
            }
        }

        private void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            componentsList.Remove(e.Component);
        }

        /// <summary>
        /// Virtual so derived forms can offer more agent types; this form offers only
        /// FormEventAgent, and its default event name is Load.
        /// </summary>
        public virtual Type[] GetSupportedEventAgents()
        {
            return new Type[] { typeof(FormEventAgent) };
        }

        public virtual string GetDefaultEvent()
        {
            return "Load";
        }

        /// <summary>
        /// After the base scales the bounds, the font is scaled by the width factor only; a factor
        /// of 1.28 by 0.9 turns an 8.25-point font into about 10.56 points.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            Font = ScaleFont(Font, factor.Width);
        }

        /// <summary>
        /// Builds a new font with the same family, style, unit, GDI charset and vertical flag,
        /// changing only the size.
        /// </summary>
        private Font ScaleFont(Font font, float ratio)
        {
            float size = font.Size * ratio;
            return new Font(font.FontFamily, size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        /// <summary>
        /// Read by EndInit, which scales a running form to the primary screen only when this is
        /// true.
        /// </summary>
        [Description("Legt fest, ob das Formular auf die aktuelle Bildschirmgröße skaliert werden soll")]
        [DefaultValue(false)]
        public bool ScaleToScreenSize
        {
            get { return _scaleToScreenSize; }
            set { _scaleToScreenSize = value; }
        }

        /// <summary>
        /// Components placed on the form that are not controls.
        /// </summary>
        public class ComponentList : CollectionBase
        {
            /// <summary>
            /// Adds a component only if it is not already listed, so repeated added events keep a
            /// single entry.
            /// </summary>
            public void Add(IComponent component)
            {
                if (!List.Contains(component))
                {
                    List.Add(component);
                }
            }

            /// <summary>
            /// Removing a component that is not listed does nothing.
            /// </summary>
            public void Remove(IComponent component)
            {
                if (List.Contains(component))
                {
                    List.Remove(component);
                }
            }

            public IComponent this[int index]
            {
                get { return (IComponent)List[index]; }
                set { List[index] = value; }
            }

            /// <summary>
            /// Disposes each listed component in list order.
            /// </summary>
            public void Dispose()
            {
                foreach (IComponent component in List)
                {
                    component.Dispose();
                }
            }
        }
    }
}
