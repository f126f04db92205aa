/*
 * A user control counterpart of the smart form: it holds event agents and a list of non-control
 * components. It forwards variable attaching and detaching to each IVariableContainer among both
 * its child controls and that list, and detaching runs only in Auto deactivation mode. In a
 * designer backed by the SFC host loader, the Site setter hooks the component change service so
 * the list follows components added to and removed from the design surface. Scaling the control
 * also scales its font by the width factor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MelveLor.Forms
{
    /// <summary>
    /// User control that binds events to functions and attaches the variables of its children.
    /// </summary>
    public class SmartUserControl : UserControl, IVariableContainer, IEventAgentProvider
    {
        /// <summary>
        /// Checked only by DetachItems, where only Auto lets the detach run.
        /// </summary>
        private VariableDeactivationModes _variableDeactivationMode;
        protected bool m_bInitialized;
        /// <summary>
        /// Kept so the Site setter can unsubscribe from the same service when the site is removed.
        /// </summary>
        private IComponentChangeService _componentChangeService;
        private bool _scaleToScreenSize;
        /// <summary>
        /// Non-control components; controls are reached through Controls instead.
        /// </summary>
        private ComponentList componentsList = new ComponentList();
        protected EventAgentCollection _eventAgents = new EventAgentCollection();

        public SmartUserControl()
        {
        }

        /// <summary>
        /// Listed components are disposed only at runtime and only when disposing. At runtime the
        /// event agents are detached, and they are disposed in every case before the base disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && componentsList != null)
            {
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

        [Description("")]
        [DefaultValue(VariableDeactivationModes.Auto)]
        [Category("MelveLor")]
        public VariableDeactivationModes VariableDeactivationMode
        {
            get { return _variableDeactivationMode; }
            set { _variableDeactivationMode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("")]
        [Browsable(false)]
        public ComponentList Components
        {
            get { return componentsList; }
        }

        public override ISite Site
        {
            get { return base.Site; }
            // Unhooks on site removal. On a new site, it tracks components only when the loader
            // service's full type name is the SFC host loader, compared as a string.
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

        [Description("")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Skips controls, since they are already in Controls; the list ignores duplicates.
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
        /// Attaches child controls first, then the listed components; anything that is not an
        /// IVariableContainer is skipped. Only direct children are visited, and a nested
        /// IVariableContainer reaches its own children through its own AttachItems.
        /// </summary>
        public void AttachItems()
        {
            foreach (Control control in Controls)
            {
                IVariableContainer container = control as IVariableContainer;
                if (container != null)
                {
                    container.AttachItems();
                }
            }
            foreach (IComponent component in Components)
            {
                IVariableContainer container = component as IVariableContainer;
                if (container != null)
                {
                    container.AttachItems();
                }
            }
        }

        /// <summary>
        /// Runs only in Auto mode, in the same order as AttachItems: controls first, then
        /// components.
        /// </summary>
        public void DetachItems()
        {
            if (_variableDeactivationMode == VariableDeactivationModes.Auto)
            {
                foreach (Control control in Controls)
                {
                    IVariableContainer container = control as IVariableContainer;
                    if (container != null)
                    {
                        container.DetachItems();
                    }
                }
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

        /// <summary>
        /// Offers only ControlEventAgent; unlike the form's version, this method is not virtual.
        /// </summary>
        public Type[] GetSupportedEventAgents()
        {
            return new Type[] { typeof(ControlEventAgent) };
        }

        /// <summary>
        /// Click is the default event name reported for this control.
        /// </summary>
        public string GetDefaultEvent()
        {
            return "Click";
        }

        /// <summary>
        /// Serialized as content so the designer writes out the agents; replacing the collection
        /// changes which agents Dispose later detaches and disposes.
        /// </summary>
        [Description("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("MelveLor")]
        public EventAgentCollection Events
        {
            get { return _eventAgents; }
            set { _eventAgents = value; }
        }

        /// <summary>
        /// After the base scales the bounds, the font size is multiplied by the width factor only;
        /// for example, a factor of 1.5 turns 10 points into 15.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            Font = ScaleFont(Font, factor.Width);
        }

        /// <summary>
        /// The new font keeps every listed property of the old one except the size.
        /// </summary>
        private Font ScaleFont(Font font, float ratio)
        {
            float size = font.Size * ratio;
            return new Font(font.FontFamily, size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        [DefaultValue(false)]
        [Description("Legt fest, ob das Formular auf die aktuelle Bildschirmgröße skaliert werden soll")]
        public bool ScaleToScreenSize
        {
            get { return _scaleToScreenSize; }
            set { _scaleToScreenSize = value; }
        }

        /// <summary>
        /// Components placed on the control that are not controls.
        /// </summary>
        public class ComponentList : CollectionBase
        {
            /// <summary>
            /// Keeps each component once: Add ignores a component that is already listed, and
            /// Remove ignores one that is not.
            /// </summary>
            public void Add(IComponent component)
            {
                if (!List.Contains(component))
                {
                    List.Add(component);
                }
            }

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
