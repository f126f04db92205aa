/*
 * Exposes one integer process variable, wrapped in a StateItem, as a designer component whose
 * Change and BitChange events re-raise the item's events with this component as sender. Setup
 * happens in EndInit, which hooks the event agents, the property bindings and the item's handlers,
 * and attaches the item once. BeginInit clears that state so a later EndInit repeats it; in run
 * mode it also detaches agents and bindings first. Dispose removes the item's handlers, detaches
 * and disposes the item, then releases both binding collections. AttachItems and DetachItems let
 * an outside container switch the item's connection on and off.
 */
namespace MelveLor.Forms
{
    using System;
    using System.ComponentModel;
    using MelveLor.DataAccess;
    using MelveLor.Project;

    [Description("Komponente zum Zugriff auf einen Bereich einer ganzzahligen Prozessvariablen")]
    [DefaultEvent("Change")]
    public class StateItemServer : Component, ISupportInitialize, IEventAgentProvider, IVariableContainer
    {
        /// <summary>
        /// Adding the component to the container lets the container dispose it together with the
        /// form.
        /// </summary>
        public StateItemServer(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        public StateItemServer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clearing m_bInitialized here is what lets the next EndInit run its setup again;
        /// detaching first keeps agents and bindings from being hooked twice.
        /// </summary>
        public void BeginInit()
        {
            this.m_bInitialized = false;
            if (ProjectInfo.IsInRunMode)
            {
                _eventAgents.DetachEvents();
                _propertyBindings.DetachItems();
            }
        }

        /// <summary>
        /// The flag makes repeated EndInit calls without a BeginInit in between do nothing, and
        /// nothing is attached in design mode.
        /// </summary>
        public void EndInit()
        {
            if (!ProjectInfo.IsInDesignMode && !m_bInitialized)
            {
                _eventAgents.AttachEvents(this);
                _propertyBindings.Initialize(this);
                AttachItemLogic();
                m_bInitialized = true;
            }
        }

        private bool m_bInitialized;

        private void AttachItemLogic()
        {
            AttachItem();
        }

        /// <summary>
        /// The item is released before the agents and bindings, so none of its events reach a
        /// collection that is already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeItem();
            if (!DesignMode)
            {
                _eventAgents.DetachEvents();
            }
            _eventAgents.Dispose();
            _propertyBindings.Dispose();
            base.Dispose(disposing);
        }

        private StateItem m_Item = new StateItem();

        /// <summary>
        /// The property has no setter, so designer code fills the existing StateItem's properties
        /// instead of replacing the object.
        /// </summary>
        [Category("MelveLor")]
        [Description("Anbindung an die Prozessdatenbank")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StateItem VWItem
        {
            get { return m_Item; }
        }

        // Schlüssel in der Ereignisliste der Komponente
        private static readonly object ChangeEvent = new object();

        [Category("MelveLor")]
        [Description("Wird ausgelöst, wenn der Wert im Variablenkern geändert wurde")]
        public event StateChangeHandler Change
        {
            // The class's own Events property returns the agent collection, so base.Events is
            // needed to reach Component's handler list, which holds subscribers under the static
            // key.
            add { base.Events.AddHandler(ChangeEvent, value); }
            remove { base.Events.RemoveHandler(ChangeEvent, value); }
        }

        /// <summary>
        /// The sender passed in is the StateItem, but subscribers receive this component as sender
        /// with the item's unchanged event data.
        /// </summary>
        protected virtual void OnChange(object sender, StateChangeEventArgs e)
        {
            StateChangeHandler eh = (StateChangeHandler)base.Events[ChangeEvent];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        // Schlüssel in der Ereignisliste der Komponente
        private static readonly object BitChangeEvent = new object();

        [Description("Wird ausgelöst, wenn sich das über WatchedBitNo festgelegte Bit in der Prozessvariablen ändert")]
        [Category("MelveLor")]
        public event BitChangeHandler BitChange
        {
            add { base.Events.AddHandler(BitChangeEvent, value); }
            remove { base.Events.RemoveHandler(BitChangeEvent, value); }
        }
        
        protected virtual void OnBitChange(object sender, BitChangeEventArgs e)
        {
            BitChangeHandler eh = (BitChangeHandler)base.Events[BitChangeEvent];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Removing the handlers before adding them keeps them subscribed only once, even when
        /// AttachItem runs more than once; Attach is called only when the item isn't connected yet.
        /// </summary>
        private void AttachItem()
        {
            if (m_Item == null)
            {
                return;
            }
            // Event Detachen falls bereits vorher ein Eventhandler angehängt wurde
            m_Item.Change -= new StateChangeHandler(OnChange);
            m_Item.BitChange -= new BitChangeHandler(OnBitChange);
            // Beide Ereignisse immer behandeln, auch wenn der Eventhandler keine Implementierung hat
            // Die Verarbeitung übernimmt OnChange bzw. OnBitChange
            m_Item.Change += new StateChangeHandler(OnChange);
            m_Item.BitChange += new BitChangeHandler(OnBitChange);
            if (!m_Item.IsAttached)
            {
                m_Item.Attach();
            }
        }

        private void DisposeItem()
        {
            if (m_Item == null)
            {
                return;
            }
            DetachItem();
            m_Item.Dispose();
        }

        /// <summary>
        /// Handlers are removed before Detach, so no Change or BitChange forwarded from this item
        /// reaches subscribers after the detach.
        /// </summary>
        private void DetachItem()
        {
            if (m_Item == null)
            {
                return;
            }
            m_Item.Change -= new StateChangeHandler(OnChange);
            m_Item.BitChange -= new BitChangeHandler(OnBitChange);
            m_Item.Detach();
        }

        private void InitializeComponent()
        {
        }

        #region Delegate Functions

        /// <summary>
        /// Event agents can only be set up for these three types, in this order.
        /// </summary>
        public virtual Type[] GetSupportedEventAgents()
        {
            // A new array is built on each call, so changing the returned array has no effect on
            // later calls.
            Type[] types = new Type[3];
            types[0] = typeof(ItemEventAgent);
            types[1] = typeof(BitChangeEventAgent);
            types[2] = typeof(StateItemEventAgent);
            return types;
        }

        public virtual string GetDefaultEvent()
        {
            return "BitChange";
        }

        #endregion

        #region Binding Members
        private EventAgentCollection _eventAgents = new EventAgentCollection();
        private PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Verknüpft die Ereignisse der Komponente mit Funktionen")]
        [Category("MelveLor")]
        public EventAgentCollection Events
        {
            get { return _eventAgents; }
            set { _eventAgents = value; }
        }

        [Category("MelveLor")]
        [Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PropertyBindingCollection PropertyBindings
        {
            get { return this._propertyBindings; }
        }

        #endregion

        #region IVariableContainer Members

        /// <summary>
        /// The IsAttached checks make repeated calls in the same direction do nothing.
        /// </summary>
        public void AttachItems()
        {
            if (m_Item.IsAttached == false)
            {
                AttachItem();
            }
        }

        public void DetachItems()
        {
            if (m_Item.IsAttached == true)
            {
                DetachItem();
            }
        }

        #endregion
    }
}
