/*
 * Ties UI-side data objects to project database items and lets named multiplex groups redirect
 * those bindings at runtime. SystemController switches the language manager's runtime flag on
 * project start and stop. ItemBase resolves its Name through the global Multiplexer, attaches to
 * the resulting DataItem, filters that item's change notifications and hands the ones it keeps to
 * overridable hooks. The Multiplexer reads MultiGroup definitions from XML with Read, then builds
 * its output-to-input table and connects each group's switch item in Run, and clears both in Stop.
 * When a switch value changes, the group rewrites its table entries and raises FireMuxItemChanged,
 * and each subscribed ItemBase re-resolves and rebinds. The alarm ProjectReader passes the
 * "AlarmSystem" project branch to the alarm system singleton.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using MelveLor.DataAccess;

#region Managed COM Wrapper Support
#endregion

namespace MelveLor.Internals.LanguageSwitching
{
    #region SystemController with SyncBase methods as ISystemController interface

    /// <summary>
    /// Plugs the language-switching manager into project start and stop, with start-order priority
    /// 0.
    /// </summary>
    internal class SystemController : MelveLor.Internals.Project.ISystemController
    {
        internal SystemController() { }

        #region MelveLor.Internals.Project.ISystemController members
        public int PriorityInStartOrder { get { return 0; } }
        /// <summary>
        /// Sets the runtime flag before logging and reports success without checking anything.
        /// </summary>
        public bool Start()
        {
            LSC.SysConti.Runtime = true;
            Tools.EventLog.Log(EventSource.LanguageSwitching, EventCategory.Informational, "Project.Started");
            return true;
        }
        /// <summary>
        /// Logs first, then clears the runtime flag before ResetSystem, so the reset runs with
        /// runtime already off.
        /// </summary>
        public bool Stop()
        {
            Tools.EventLog.Log(EventSource.LanguageSwitching, EventCategory.Informational, "Project.Stopped");
            LSC.SysConti.Runtime = false;
            LSC.SysConti.ResetSystem();
            return true;
        }
        /// <summary>
        /// EnterSaveState reports success and ResetSystem reports failure, with no work done. The
        /// reader property builds a new reader on every get.
        /// </summary>
        public bool EnterSaveState() { return true; }
        public MelveLor.Internals.Project.IProjectReader SystemProjectReader { get { return (new ProjectReader()); } }
        public bool ResetSystem() { return false; }
        #endregion
    }

    #endregion
}

namespace MelveLor.Internals.DataAccess
{
    #region SyncBase with ItemBase as CItemBase class for internal purposes only

    /// <summary>
    /// Binds a client object to one DataItem chosen by Name. It tracks attachment state and filters
    /// the item's change notifications for subclasses. ExpandableObjectConverter lets a property
    /// grid expand it.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ItemBase : IDisposable
    {
        #region Member variables

        private ItemAssignment m_itemassignement;
        private ItemSource m_src = ItemSource.Application;
        internal DataItem m_item = null;
        /// <summary>
        /// m_bIsAttached means this object is registered in m_item's list. m_bAttachCalled records
        /// that the client asked to be attached, so a rebind after a name change attaches again.
        /// </summary>
        private bool m_bIsAttached = false;
        private bool m_bAttachCalled = false;
        private Multiplexer m_theMuxer = Multiplexer.GlobalInstance;
        /// <summary>
        /// Handle of the multiplex group whose change event this object listens to. Handles start
        /// at 1, and -1 means no group.
        /// </summary>
        private int m_hMG = -1;

        [DefaultValue("")]
        [Description("Name des Items aus der Projektdatenbank")]
        private string m_strItemID = "";

        /// <summary>
        /// Re-entrancy guard and pending-refresh marker used by ItemValueChanged.
        /// </summary>
        private bool m_bIsBlocking = false;
        private bool m_bIsDirty = false;
        private bool m_bThisObjectModifiedValue = false;
        protected MelveLor.DataAccess.EditStates m_editState = MelveLor.DataAccess.EditStates.Unchanged;
        private bool m_bRecipeMember = false;

        #endregion

        #region Constructors and Destructors

        public ItemBase()
        {
        }

        /// <summary>
        /// Sets the item and assignment directly without going through Name. m_strItemID keeps its
        /// empty default, and no multiplex lookup or attach happens.
        /// </summary>
        internal ItemBase(DataItem di, ItemAssignment ai)
        {
            m_item = di;
            m_itemassignement = ai;
        }

        /// <summary>
        /// Liefert das aktuelle Item als Zeichenkette.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region DataAccess intern

        internal ItemSource UsedIn { get { return m_src; } set { m_src = value; } }
        internal ItemAssignment Assignement { get { return m_itemassignement; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAttached { get { return (m_item != null && m_bIsAttached); } }
        /// <summary>
        /// Returns -1 when there is no assignment or the assignment is not an array element;
        /// otherwise it returns the element index. The setter creates an assignment from
        /// m_item.Name when none exists, so m_item must be bound first.
        /// </summary>
        internal int ArrayIndex
        {
            get
            {
                if (Assignement == null || !Assignement.ArrayElementType) return -1; else return Assignement.ArrayIndex;
            }
            set
            {
                if (m_itemassignement == null) m_itemassignement = new ItemAssignment(m_item.Name);
                Assignement.ArrayIndex = value;
            }
        }

        /// <summary>
        /// Only a different value triggers re-resolution. Assigning the current name again does
        /// nothing.
        /// </summary>
        public string Name
        {
            get { return m_strItemID; }
            set
            {
                if (m_strItemID != value)
                {
                    m_strItemID = value;
                    CheckForNewMuxItem();
                }
            }
        }

        /// <summary>
        /// Resolves m_strItemID through the multiplexer, moves the group subscription if the group
        /// changed, and rebinds when the resolved name differs from the bound item. It is also the
        /// handler for the group's change event, so a switch change runs it again. Example: the
        /// name "Out" resolves to "In1" in group 2. The object leaves its old group's event, joins
        /// group 2's event, and binds "In1". After a switch that maps "Out" to "In2", it rebinds to
        /// "In2".
        /// </summary>
        internal void CheckForNewMuxItem()
        {
            int hMG = -1;

            // The local Name hides the Name property inside this method and holds the resolved
            // target name, not the configured one.
            string Name = m_theMuxer.CheckForMultiplexItem(m_strItemID, out hMG);

            // The subscription is moved only when the group handle changes, so repeated calls do
            // not add the handler twice.
            if (hMG != m_hMG)
            {
                if (m_hMG != -1) m_theMuxer[m_hMG].FireMuxItemChanged -= new PDBMuxItemChangedHandler(CheckForNewMuxItem);
                if (hMG != -1) m_theMuxer[hMG].FireMuxItemChanged += new PDBMuxItemChangedHandler(CheckForNewMuxItem);
                m_hMG = hMG;
            }

            // No bound item, or a new target name after a switch, both lead to a fresh lookup.
            if (m_item == null || Name != m_item.Name)
            {
                DataAccessManager theDAC = DAC.SysConti;

                // Bei neher Validierung, altes Item frei geben, und neues anbinden
                if (IsAttached)
                {
                    // Cancels any pending edit and leaves the old item's list before m_item is
                    // replaced. InternalDetach still needs the old m_item.
                    RequestCancelEdit();
                    InternalDetach();
                }
                // GetItem may yield null for an unknown name. The object is then unbound and
                // IsAttached stays false.
                m_item = theDAC.GetItem(Name, out m_itemassignement);
                // flagge ist noch true, also wieder anbinden
                if (m_bAttachCalled) InternalAttach();

                // An unattached object gets no value notifications from an item, so a
                // Configuration change is raised here to let the subclass refresh its display.
                if (!IsAttached) RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
            }
        }

        /// <summary>
        /// Fails when there is no item or the array index is past the end. For example, index 5 on
        /// an item with ArraySize 5 fails. m_bIsAttached is set before AddItem, so the object
        /// already reports attached while AddItem runs, and the flag is reset if AddItem refuses.
        /// </summary>
        private bool InternalAttach()
        {

            if (m_item == null) return false;
            if (ArrayIndex >= 0 && ArrayIndex >= m_item.ArraySize) return false;

            m_bIsAttached = true;
            if (!m_item.AddItem(this))
            {
                m_bIsAttached = false;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Locks on the instance. Calling it on an attached object returns true at once.
        /// m_bAttachCalled is set even when attaching fails, so a later name change retries the
        /// attach.
        /// </summary>
        public bool Attach()
        {
            lock (this)
            {
                if (IsAttached) return true;
                m_bAttachCalled = true;
                return InternalAttach();
            }
        }

        /// <summary>
        /// Requires a non-null m_item. Both callers check IsAttached first, which implies one.
        /// m_bAttachCalled is left unchanged, so a rebind attaches again.
        /// </summary>
        private void InternalDetach()
        {
            m_item.RemoveItem(this);
            m_bIsAttached = false;
        }

        /// <summary>
        /// Unlike InternalDetach, this clears m_bAttachCalled, so later name changes no longer
        /// re-attach.
        /// </summary>
        public void Detach()
        {
            lock (this)
            {
                if (!IsAttached) return;
                InternalDetach();
                m_bAttachCalled = false;
            }
        }

        internal bool IsBlocking
        {
            get { return (m_bIsBlocking); }
            set { m_bIsBlocking = value; }
        }

        internal bool IsDirty
        {
            get { return (m_bIsDirty); }
            set { m_bIsDirty = value; }
        }

        internal bool IsValid { get { return (m_item != null); } }


        protected bool ThisObjectModifiedValue
        {
            get { return (m_bThisObjectModifiedValue); }
            set { m_bThisObjectModifiedValue = value; }
        }


        /// <summary>
        /// The eight listed sources count as value changes. Any other source, such as
        /// Configuration, View or UnitConversion, returns false.
        /// </summary>
        internal bool SourceIsValueChange(ChangeSources source)
        {
            switch (source)
            {
                case ChangeSources.Application:
                case ChangeSources.StopEdit:
                case ChangeSources.ValueProperty:
                case ChangeSources.Alarm:
                case ChangeSources.System:
                case ChangeSources.Process:
                case ChangeSources.Recipe:
                case ChangeSources.ExternalOPCClient:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only changes made from the application side (Application, StopEdit, ValueProperty)
        /// return true.
        /// </summary>
        internal bool SourceIsApplication(ChangeSources source)
        {
            switch (source)
            {
                case ChangeSources.Application:
                case ChangeSources.StopEdit:
                case ChangeSources.ValueProperty:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when a unit conversion notification should be ignored; other sources return
        /// false. Language and Variable switches are kept only when conversion is enabled and the
        /// display unit is switched by that same kind. Process switches are kept whenever a process
        /// unit exists. None and unlisted unit sources are ignored.
        /// </summary>
        internal bool IgnorUnit(ChangeSources source, UnitSource unit, bool bUnitConversion, UnitClass process, UnitClass display)
        {
            if (source != ChangeSources.UnitConversion) return false;

            switch (unit)
            {
                case UnitSource.None:
                    return true;
                case UnitSource.Language:
                    if (!bUnitConversion) return true;
                    if (display == null) return true;
                    if (display.SwitchedBy != UnitClass.UnitSwitches.Language) return true;
                    return false;
                case UnitSource.Variable:
                    if (!bUnitConversion) return true;
                    if (display == null) return true;
                    if (display.SwitchedBy != UnitClass.UnitSwitches.Variable) return true;
                    return false;
                case UnitSource.Process:
                    if (process == null) return true;
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Base implementation does nothing. Subclasses override it to refresh from the item, and
        /// it is called with the lock-free re-entrancy guard of ItemValueChanged around it.
        /// </summary>
        internal virtual void RequestChangeEvent(ChangeSources source, bool bRecipeMode, UnitSource unit)
        {
        }

        /// <summary>
        /// Base implementation does nothing. It is called before the object leaves an item, so a
        /// subclass can drop unsaved edits.
        /// </summary>
        internal virtual void RequestCancelEdit()
        {
        }

        /// <summary>
        /// Filters a notification from the bound item and then calls RequestChangeEvent under a
        /// re-entrancy guard. Nested calls are collapsed into one extra refresh.
        /// </summary>
        internal void ItemValueChanged(ItemBase writtenBy, ChangeSources source, bool bRecipeMode, UnitSource unit)
        {
            // The object that wrote the value is not notified of its own write.
            if (writtenBy != null && Equals(writtenBy)) return;

            // A unit conversion means nothing when the item has no units. A language unit switch
            // also means nothing when the item has no display unit.
            if (source == ChangeSources.UnitConversion)
            {
                if (unit == UnitSource.Language && m_item.DisplayUnit == null) return;
                if (m_item.ProcessUnit == null && m_item.DisplayUnit == null) return;
            }

            // Objects outside the recipe do not respond to view or recipe changes
            if (!m_bRecipeMember && (source == ChangeSources.View || bRecipeMode)) return;

            // For unit conversions, a recipe member in edit mode reacts only to Language or
            // Variable switches. For other sources, the XOR passes only when the notification's
            // recipe mode equals this object's RecipeEdit state. For example, RecipeEdit true with
            // bRecipeMode false returns.
            if (source == ChangeSources.UnitConversion)
            {
                // Recipe member in edit mode only responds to language or variable unit switches
                if (RecipeEdit && unit != UnitSource.Language && unit != UnitSource.Variable) return;
            }
            else
            {
                // If source is not a UnitConversion then check if item notify us if in recipe mode
                if (RecipeEdit ^ bRecipeMode) return;
            }

            // Copies of the first call's arguments, used for the single replay below.
            ChangeSources s = source;
            bool b = bRecipeMode;
            UnitSource u = unit;

            // Wenn vorher aufgerufen, dann nachher noch einmal refreshen
            if (IsBlocking) { m_bIsDirty = true; return; }
            // A nested call arriving while RequestChangeEvent runs only sets m_bIsDirty and
            // returns.
            IsBlocking = true;
            try
            {
                RequestChangeEvent(source, bRecipeMode, unit);
            }
            catch (System.Exception ex)
            {
                // A failing subclass handler is logged with the source and item name instead of
                // being passed to the notifier.
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", ex, string.Format("ItemBase.RequestChangeEvent({0}) : {1}", source, Name), ex.Message);
            }
            finally
            {
                // Cleared in finally, so an exception cannot leave the object blocked.
                IsBlocking = false;
            }
            // If nested calls arrived, one more refresh runs with the first call's arguments, not
            // the nested ones. This replay runs outside the guard and the try block.
            if (m_bIsDirty)
            {
                m_bIsDirty = false;
                RequestChangeEvent(s, b, u);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime TimeStamp
        {
            get
            {
                // An unbound object reports tick 0. In recipe edit mode it reports the recipe
                // timestamp instead of the live one.
                if (m_item == null) return new DateTime((long)0);
                return RecipeEdit ? m_item.RecipeTimeStamp : m_item.TimeStamp;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MelveLor.DataAccess.OPCQuality Quality
        {
            get
            {
                // Quality 0 when unbound. The recipe quality is used while editing a recipe.
                if (m_item == null) return new MelveLor.DataAccess.OPCQuality(0);
                return (RecipeEdit ? m_item.RecipeQuality : m_item.Quality);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public MelveLor.DataAccess.DataTypes DataType
        {
            get
            {
                if (m_item != null)
                {
                    // A whole array keeps the VT_ARRAY bit in its type. A single element
                    // (ArrayIndex >= 0) has the bit cleared, so it reports the element's scalar
                    // type.
                    if (m_item.IsArray)
                        return (MelveLor.DataAccess.DataTypes)(ArrayIndex < 0 ? (int)m_item.OPCType : (int)m_item.OPCType & ~(int)MelveLor.DataAccess.DataTypes.VT_ARRAY);
                    else
                        return (MelveLor.DataAccess.DataTypes)m_item.OPCType;
                }
                else
                    return MelveLor.DataAccess.DataTypes.VT_EMPTY;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ItemMinValue
        {
            // Without an item, the limits fall back to boxed ints 0 and 100.
            get { return (m_item != null ? m_item.MinValue : (object)0); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object ItemMaxValue
        {
            get { return (m_item != null ? m_item.MaxValue : (object)100); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Text
        {
            get
            {
                if (m_item != null)
                {
                    // Text is localized through the language-switching manager only when the item
                    // has localizable text. Otherwise it is empty.
                    if (m_item.LocalizableText != "")
                    {
                        MelveLor.Internals.LanguageSwitching.LanguageSwitchingManager LSC = MelveLor.Internals.LanguageSwitching.LSC.SysConti;
                        return (LSC.GetText(m_item.LocalizableText, Name, true, false));
                    }
                }
                return "";
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string LocalizableName
        {
            get { return (m_item != null ? m_item.LocalizableText : ""); }
        }

        /// <summary>
        /// "Options" is the only property recognized. The method returns true only when a non-null
        /// value was found.
        /// </summary>
        public bool GetItemProperty(string PropertyName, out object PropertyValue)
        {
            PropertyValue = null;
            if (m_item == null) return false;

            if (PropertyName == "Options") PropertyValue = m_item.Options;

            return (PropertyValue != null);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public MelveLor.DataAccess.EditStates EditState { get { return (m_editState); } }
        /// <summary>
        /// Changing membership raises a Configuration change with the new flag as recipe mode.
        /// Setting the same value raises nothing.
        /// </summary>
        [DefaultValue(false)]
        [Description("Bestimmt, ob das Objekt an der Rezeptverwaltung teilnimmt")]
        public bool RecipeMember { get { return (m_bRecipeMember); } set { if (m_bRecipeMember == value) return; m_bRecipeMember = value; RequestChangeEvent(ChangeSources.Configuration, m_bRecipeMember, UnitSource.None); } }
        /// <summary>
        /// True only for a recipe member bound to an item that is currently editing a recipe.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool RecipeEdit { get { return m_bRecipeMember && m_item != null && m_item.IsEditingRecipe; } }

        #endregion

        #region Ressource-Freigabe

        bool m_bDisposed = false;  // Marker für Daueraufruf Dispose()
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDisposed { get { return (m_bDisposed); } }
        /// <summary>
        /// Runs its cleanup once. It unsubscribes from the multiplex group and detaches, whether
        /// called from Dispose or from the finalizer.
        /// </summary>
        internal virtual void Dispose(bool bDisposing)
        {
            // Unterdrückung von endlosen Rückrufen, die beim Bereinigen der Ressourcen auftreten, die der Klasse zugeordnet sind.
            if (m_bDisposed) return;
            m_bDisposed = true;
            // Bereinigen Sie beliebige von dieser Klasse zugeordnete Ressourcen, nachdem Sie die Klasse verlassen haben
            if (m_hMG != -1) m_theMuxer[m_hMG].FireMuxItemChanged -= new PDBMuxItemChangedHandler(CheckForNewMuxItem);
            Detach();
        }

        /// <summary>
        /// Locks the instance so concurrent Dispose calls clean up once, then suppresses the
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (m_bDisposed) return;
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        ~ItemBase()
        {
            Dispose(false);
        }

        #endregion
    }

    #endregion
}


namespace MelveLor.Internals.DataAccess
{
    #region Multiplexer definitions

    /// <summary>
    /// One output name of a multiplex group. Its States map switch values to input item names, and
    /// strInItem holds the input chosen by Init.
    /// </summary>
    internal class MultiItem
    {
        #region Membervariablen

        internal string strInItem = "";
        internal readonly string strOutItem = "";
        internal readonly List<MultiState> MultiplexStates = new List<MultiState>();

        #endregion

        /// <summary>
        /// Expects the reader on an Item element. It skips to the States child, reads consecutive
        /// State elements and then consumes the closing end tag. An empty Item element has no
        /// states.
        /// </summary>
        internal MultiItem(XmlTextReader reader)
        {
            strOutItem = reader.GetAttribute("Name");

            if (!reader.IsEmptyElement)
            {
                while (reader.Read() && reader.Name != "States") ;

                while (reader.Read() && reader.Name == "State") MultiplexStates.Add(new MultiState(reader));
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Linear search by exact string match that returns the first state with that value, or
        /// null if none matches.
        /// </summary>
        internal MultiState FindMultiState(string strValue)
        {
            foreach (MultiState state in MultiplexStates)
            {
                if (state.Value == strValue) return state;
            }
            return null;
        }
    }

    /// <summary>
    /// One mapping from a switch value (Value attribute) to an input item name (Item attribute).
    /// </summary>
    internal class MultiState
    {
        internal readonly string InItem = null;
        internal readonly string Value = null;

        internal MultiState(XmlTextReader reader)
        {
            InItem = reader.GetAttribute("Item");
            Value = reader.GetAttribute("Value");
        }
    }

    /// <summary>
    /// Entry of the multiplexer's lookup table, keyed by output name. strItemID is the current
    /// target and becomes null when a switch value matches no state.
    /// </summary>
    internal class MultiGroupItem
    {
        internal string strItemID;
        internal MultiGroup MuxGroup;
    }

    /// <summary>
    /// A set of output names whose targets are all chosen by one switch item's value.
    /// </summary>
    internal class MultiGroup
    {
        /// <summary>
        /// One-based handle set by Multiplexer.Read. ItemBase stores it to reach this group's event
        /// through the Multiplexer indexer.
        /// </summary>
        internal int hIndex;

        private Multiplexer m_theMuxer;
        private long m_lSwitchHandle;
        private string strName;
        private string strSwitch;
        private object CurrentSwitchValue;
        private string strDefaultSwitchValue;
        private PDBMuxItemChangedHandler m_muxItemChanged;
        private List<string> AvailableStates = new List<string>();
        internal readonly List<MultiItem> MultiItems = new List<MultiItem>();

        #region Konstruktor

        /// <summary>
        /// Reads the Name, SwitchItem and DefState attributes, the last two defaulting to an empty
        /// string. It then walks child elements until an end element, collecting States values and
        /// building a MultiItem for each Items/Item entry.
        /// </summary>
        internal MultiGroup(Multiplexer theMuxer, XmlTextReader reader)
        {
            m_theMuxer = theMuxer;
            strName = reader.GetAttribute("Name");
            strSwitch = XML.XMLTools.ReadStringAttribute(reader, "SwitchItem", "");
            strDefaultSwitchValue = XML.XMLTools.ReadStringAttribute(reader, "DefState", "");

            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }
                    switch (reader.Name)
                    {
                        case "States":
                            while (reader.Read() && reader.Name == "State")
                            {
                                AvailableStates.Add(reader.GetAttribute("Value"));
                            }
                            break;
                        case "Items":
                            while (reader.Read() && reader.Name == "Item")
                            {
                                MultiItems.Add(new MultiItem(reader));
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads the switch item's current value through the application service and picks each
        /// output's initial input. A null value uses the default state, and a value with no
        /// matching state falls back to it. Example: states "1"-&gt;"X" and "2"-&gt;"Y" with
        /// default "1" give "Y" for value 2 and "X" for value 3. With no match at all, strInItem is
        /// left unchanged.
        /// </summary>
        internal void Init()
        {
            CurrentSwitchValue = MelveLor.Internals.Services.AppServiceSingleton.GetService().GetItemValue(strSwitch, true);

            MultiState s;

            foreach (MultiItem m in MultiItems)
            {
                s = m.FindMultiState((CurrentSwitchValue ?? strDefaultSwitchValue).ToString());
                if (s == null) s = m.FindMultiState(strDefaultSwitchValue);
                if (s != null) m.strInItem = s.InItem;
            }
        }

        /// <summary>
        /// Connects to value changes of the switch item. A returned handle of 0 means no
        /// connection, and a warning with the group name is logged.
        /// </summary>
        internal void Run()
        {
            ItemAssignment ai = null;
            m_lSwitchHandle = CValueItemSink.GlobalInstance.AddConnection(strSwitch, this, new InternalValueChangeEventHandler(switchItem_Change), ItemSource.Project, out ai);
            if (m_lSwitchHandle == 0) Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Warning, "Multiplexer.EmptyMuxVar", strName);
        }

        /// <summary>
        /// Releases the switch connection once, and resetting the handle to 0 makes a second call
        /// do nothing.
        /// </summary>
        internal void Stop()
        {
            if (m_lSwitchHandle != 0)
            {
                CValueItemSink.GlobalInstance.ReleaseConnection(m_lSwitchHandle, this);
                m_lSwitchHandle = 0;
            }
        }

        /// <summary>
        /// Handles a switch value change by recomputing every output's target and writing it into
        /// the multiplexer table. It then raises FireMuxItemChanged so bound ItemBase objects
        /// re-resolve.
        /// </summary>
        private void switchItem_Change(object sender, InternalValueChangeEventArgs e)
        {
            // Repeated notifications with an unchanged value are ignored.
            if (Equals(e.NewValue, CurrentSwitchValue)) return;

            // The new value is stored before any lookup, so it counts as current even when nothing
            // can be updated.
            CurrentSwitchValue = e.NewValue;

            if (MultiItems.Count == 0) return;

            string[] strInItems;
            MultiGroupItem mgi = null;
            int i;

            // strInItems[i] belongs to MultiItems[i], so each table entry is found by that
            // position's output name. Outputs missing from the table are skipped.
            if (AdjustMultiplexGroup(CurrentSwitchValue, out strInItems) && strInItems != null)
            {
                for (i = 0; i < strInItems.Length; i++) if ((mgi = m_theMuxer.MultiItemsCollection[MultiItems[i].strOutItem]) != null) mgi.strItemID = strInItems[i];
            }
            else
            {
                for (i = 0; i < strInItems.Length; i++) if ((mgi = m_theMuxer.MultiItemsCollection[MultiItems[i].strOutItem]) != null) mgi.strItemID = null;
            }

            if (m_muxItemChanged != null) m_muxItemChanged();
        }

        /// <summary>
        /// Uses the same value-then-default lookup as Init, but an output with no matching state
        /// gets null here instead of keeping its old input. It returns false only when an exception
        /// was caught and logged.
        /// </summary>
        private bool AdjustMultiplexGroup(object CurrentSwitchValue, out string[] strInItems)
        {
            strInItems = null;

            try
            {
                strInItems = new string[MultiItems.Count];

                int index = 0;
                MultiState s;
                foreach (MultiItem m in MultiItems)
                {
                    strInItems[index] = null;
                    s = m.FindMultiState((CurrentSwitchValue ?? strDefaultSwitchValue).ToString());
                    if (s == null) s = m.FindMultiState(strDefaultSwitchValue);
                    if (s != null) strInItems[index] = s.InItem;
                    index++;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "Fehler beim Umschalten des Multiplexzustandes, Gruppe: {0}, Meldung: {1}", ex, strName, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The synchronized accessors lock the group instance, so subscriptions from several
        /// threads do not lose handlers.
        /// </summary>
        internal event PDBMuxItemChangedHandler FireMuxItemChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_muxItemChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_muxItemChanged -= value;
            }
        }

    }

    /// <summary>
    /// Holds all multiplex groups and the table from output name to current input. It is created
    /// lazily as a process-wide instance without locking.
    /// </summary>
    internal class Multiplexer
    {
        #region statische Properties
        static Multiplexer m_Muxer;
        internal static Multiplexer GlobalInstance
        {
            get
            {
                if (m_Muxer == null) m_Muxer = new Multiplexer();
                return m_Muxer;
            }
        }
        #endregion

        private List<MultiGroup> MultiGroupsCollection = new List<MultiGroup>();
        internal Dictionary<string, MultiGroupItem> MultiItemsCollection = new Dictionary<string, MultiGroupItem>();
        /// <summary>
        /// Stays true until Read has parsed at least one group, and lets lookups return names
        /// unchanged quickly.
        /// </summary>
        private bool m_bNoMultiplexItems = true;

        /// <summary>
        /// Expects the reader on the container element and reads consecutive Multiplexer children,
        /// numbering them from 1. A parse exception is logged, and groups read before it are kept.
        /// </summary>
        internal void Read(XmlTextReader reader)
        {
            try
            {
                if (reader != null && !reader.IsEmptyElement)
                {
                    int index = 0;
                    while (reader.Read() && reader.Name == "Multiplexer")
                    {
                        MultiGroup m = new MultiGroup(this, reader);
                        MultiGroupsCollection.Add(m);
                        m.hIndex = ++index;

                        m_bNoMultiplexItems = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "Exception beim Einlesen der Multiplexdefinitionen, Meldung: {0}", ex, ex.Message);
            }
        }

        /// <summary>
        /// For each group it runs Init, enters every output name with its initial input into the
        /// table, and connects the switch. Dictionary.Add throws if an output name appears twice
        /// across groups.
        /// </summary>
        internal void Run()
        {
            MultiGroupItem mgi;
            foreach (MultiGroup mg in MultiGroupsCollection)
            {
                mg.Init();
                foreach (MultiItem m in mg.MultiItems)
                {
                    mgi = new MultiGroupItem();
                    mgi.strItemID = m.strInItem;
                    mgi.MuxGroup = mg;
                    MultiItemsCollection.Add(m.strOutItem, mgi);
                }
                mg.Run();
            }
        }

        /// <summary>
        /// After Stop the table is empty, so CheckForMultiplexItem returns names unchanged until
        /// the next Run.
        /// </summary>
        internal void Stop()
        {
            foreach (MultiGroup mg in MultiGroupsCollection)
            {
                mg.Stop();
            }
            MultiItemsCollection.Clear();
        }

        /// <summary>
        /// Shortcut overload that returns the name unchanged when no groups were read, and
        /// otherwise drops the group handle.
        /// </summary>
        internal string CheckForMultiplexItem(string strItemID)
        {
            if (m_bNoMultiplexItems) return strItemID;
            int hMG = -1;
            return CheckForMultiplexItem(strItemID, out hMG);
        }

        /// <summary>
        /// Maps a configured item name to its current multiplex target and reports the owning
        /// group's handle in hMG, or -1. Outside runtime the design-time lookup decides. The lookup
        /// tries an exact name first. It then tries the part before the last '&lt;', then strips a
        /// bit suffix ".d" (and a range ".s..e"), and then an array suffix "[n]". The stripped
        /// suffixes are re-attached to the target.
        /// </summary>
        internal string CheckForMultiplexItem(string strItemID, out int hMG)
        {
            string strIndex = "", strBracketIndex = "", strDIndex = "";
            hMG = -1;

            if (!DAC.SysConti.Runtime) return Project.DSC.TheLink.FindDesignMultiplexItem(strItemID);

            if (m_bNoMultiplexItems) return strItemID;
            if (MultiItemsCollection.Count == 0) return strItemID;

            MultiGroupItem mgi = null;

            // Zuerst Item nehmen und eines der Suffices [xx], <xx>, <xx.d> oder <xx.d..y>, in fixer Reihenfolge abschneiden
            if (MultiItemsCollection.ContainsKey(strItemID)) mgi = MultiItemsCollection[strItemID];
            else
            {
                // suffix <...> mit Künstzeichen davor abschneiden
                int idxOpBr = strItemID.LastIndexOf('<');
                // Requires '<' after the first character, so a name starting with '<' is not
                // split.
                if (idxOpBr > 0)
                {
                    // Takes the text between '<' and the final character, which the name format
                    // expects to be '>'.
                    strIndex = strItemID.Substring(idxOpBr + 1, strItemID.Length - idxOpBr - 2);
                    string strID = strItemID.Substring(0, idxOpBr);
                    if (MultiItemsCollection.ContainsKey(strID)) mgi = MultiItemsCollection[strID];
                    else
                    {
                        // alle Indices einzeln abschneiden
                        int idxD, idx;
                        int indexD = 0;
                        idxD = strIndex.LastIndexOf('.');
                        if (idxD > 0)
                        {
                            try
                            {
                                indexD = int.Parse(strIndex.Substring(idxD + 1));
                                // Only bit numbers 0 to 63 are accepted as a bit suffix.
                                if (indexD >= 0 && indexD < 64)
                                {
                                    strDIndex = strIndex.Substring(idxD);
                                    strIndex = strIndex.Substring(0, idxD);
                                    // A trailing '.' after the split means the name held "..", the
                                    // range form handled below.
                                    if (strIndex.Length > 0 && strIndex.EndsWith("."))
                                    {
                                        string strIndex2 = strIndex.Substring(0, idxD - 1);
                                        int idx2 = strIndex2.LastIndexOf('.');
                                        int index = indexD;
                                        try
                                        {
                                            indexD = int.Parse(strIndex2.Substring(idx2 + 1));
                                            // In a bit section ".s..e" the start ".s" is split off
                                            // too, if it is also from 0 to 63 and not greater than
                                            // the end. For example, "A<x.4..7>" strips ".4..7" and
                                            // looks up "A<x>".
                                            if (indexD >= 0 && indexD < 64 && indexD <= index)
                                            {
                                                strDIndex = strIndex.Substring(idx2) + strDIndex;
                                                strIndex = strIndex.Substring(0, idx2);
                                                idxD = idx2;
                                            }
                                        }
                                        catch { }
                                    }
                                    // Rebuilds the lookup key without the bit part. Example:
                                    // "Out<x.5>" gives strIndex "x", strDIndex ".5" and key
                                    // "Out<x>". If "Out<x>" targets "In<y>", the result is
                                    // "In<y.5>". A non-numeric suffix or an unknown key ends in
                                    // the empty catch with mgi null.
                                    strID = strItemID.Substring(0, idxOpBr + 1 + idxD) + ">";
                                    mgi = MultiItemsCollection[strID];
                                    if (MultiItemsCollection.ContainsKey(strID))
                                    {
                                        mgi = MultiItemsCollection[strID];
                                    }
                                }
                            }
                            catch { }
                        }
                        // Tried only when the bit stage found nothing and the index ends with ']'.
                        // Example: "Out<x[2]>" gives strIndex "x", strBracketIndex "[2]" and key
                        // "Out<x>".
                        if (mgi == null && !string.IsNullOrEmpty(strIndex) && strIndex[strIndex.Length - 1] == ']')
                        {
                            int index = 0;
                            idx = strIndex.LastIndexOf('[');
                            if (idx > 0)
                            {
                                try
                                {
                                    index = int.Parse(strIndex.Substring(idx + 1, strIndex.Length - idx - 2));
                                    strBracketIndex = strIndex.Substring(idx);
                                    strIndex = strIndex.Substring(0, idx);
                                    strID = strItemID.Substring(0, idxOpBr + 1 + idx) + ">";
                                    mgi = MultiItemsCollection[strID];
                                    if (MultiItemsCollection.ContainsKey(strID))
                                    {
                                        mgi = MultiItemsCollection[strID];
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }

            // Names that belong to no group are returned as given, with hMG -1.
            if (mgi == null) return strItemID;

            // hMG is set even when the group has no current target, so the caller still subscribes
            // and is told when the switch changes.
            hMG = mgi.MuxGroup.hIndex;

            if (string.IsNullOrEmpty(mgi.strItemID)) return strItemID;

            // Re-attaches what was stripped. A target already ending in '>' gets the suffix
            // inserted before its closing bracket; otherwise a new "<...>" is appended.
            if (strIndex.Length > 0)
            {
                if (strBracketIndex.Length > 0 || strDIndex.Length > 0)
                {
                    if (mgi.strItemID[mgi.strItemID.Length - 1] == '>') return string.Format("{0}{1}{2}>", mgi.strItemID.TrimEnd('>'), strBracketIndex, strDIndex);
                    else return string.Format("{0}<{1}{2}>", mgi.strItemID, strBracketIndex, strDIndex);
                }
                else
                {
                    if (mgi.strItemID[mgi.strItemID.Length - 1] == '>') return string.Format("{0}{1}>", mgi.strItemID.TrimEnd('>'), strIndex);
                    else return string.Format("{0}<{1}>", mgi.strItemID, strIndex);
                }
            }

            return mgi.strItemID;
        }

        /// <summary>
        /// Handles are 1-based, so handle 1 returns the first group read.
        /// </summary>
        public MultiGroup this[int index]
        {
            get { if (MultiGroupsCollection == null) return null; else return MultiGroupsCollection[index -= 1]; }
        }
    }

    #endregion
}


namespace MelveLor.Internals.Alarm
{
    #region CAlarmSystem readout class

    /// <summary>
    /// Reads the project branch named "AlarmSystem" by passing the reader to the alarm system
    /// singleton's Init and returning its result.
    /// </summary>
    internal class ProjectReader : MelveLor.Internals.Project.IProjectReader
    {
        internal ProjectReader() { }

        #region MelveLor.Internals.Project.IProjectReader members
        public string RootElementName { get { return ("AlarmSystem"); } }
        public bool ReadProjectBranch(XmlTextReader reader)
        {
            CAlarmSystem theAlarmSys = CAlarmSystem.GlobalInstance;
            return (theAlarmSys.Init(reader));
        }
        #endregion
    }

    #endregion


}
