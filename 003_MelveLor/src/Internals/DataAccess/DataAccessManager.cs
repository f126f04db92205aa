/*
 * Keeps the process data items, their groups, unit classes, structure definitions and data
 * channels, and moves driver value changes into the items. Items are registered by name, then
 * GenerateItemHandles numbers them from 1 and builds m_items, so handle N is m_items[N - 1]. A
 * Windows Forms timer polls each driver channel for finished jobs. Each batch of results runs
 * StartOfNewData, then OnNewData per value, then EndOfNewData, which fires change events for the
 * collected dirty items. Recipe editing, block activation, unit switching and item tracking use
 * the same item lookups, and EnterSaveState stops all further data delivery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using MelveLor.DataAccess;
using static MelveLor.Tools;
using MelveLor.Internals.Project;
using MelveLor.Internals.XML;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Internals.Recipe;

using Next_Generation_Driver;
using OPCQuality = MelveLor.DataAccess.OPCQuality;

namespace MelveLor.Internals.DataAccess {
  // Interface for OPC Class
  internal class DataAccessManager : ICallback {
    /// <summary>
    /// Set by AddChannel when any channel needs a client certificate; InitClientCertificaton does
    /// nothing while it is false, so every channel must be added before that call.
    /// </summary>
    private bool initClientSecurity = false;

    /// <summary>
    /// Created once by CreateCallBackWindow and disposed by RemoveAllChannels.
    /// </summary>
    CallbackWindow m_wnd = null;
    /// <summary>
    /// Items that became dirty in the current batch of driver results; StartOfNewData creates or
    /// empties it, so it must run before any OnNewData call.
    /// </summary>
    List< DataItem > m_DirtyList = null;

    bool m_bBlockActivation   = false;     // Blockaktivierung
    bool m_bIsStopping        = false;     // Ist im Stoppvorgang

    ArrayList m_channels = new ArrayList();     // The list of channels in the system

    Hashtable m_hashedItems = new Hashtable();  // A list of all items (by name)
    DataItem[] m_items = null;                 // A list of all items (by handle INDEX = Handle - 1)

    // Die bekannten Strukturen
    Dictionary< string, StructDef > m_Structures = new Dictionary< string, StructDef >();

    /// <summary>
    /// Outside runtime, GetItem(string, out ItemAssignment) builds a new DataItem from the name
    /// instead of looking it up.
    /// </summary>
    bool m_bRuntime = false;
    /// <summary>
    /// Groups by name, filled by InitialGetGroup.
    /// </summary>
    Hashtable m_hashedGroups = new Hashtable();

    /// <summary>
    /// Null until StartCommonDriverCycle creates it, and set back to null by
    /// StopInternalDriverQueryCycle.
    /// </summary>
    Timer m_driverQueryTimer = null;
    /// <summary>
    /// Names of recipes whose items are in edit mode; only the keys are read, through
    /// IsEditingRecipeClass.
    /// </summary>
    Hashtable m_editingRecipes = new Hashtable();
    /// <summary>
    /// Unit classes by class name, created on first request by InitialGetDisplayUnit or
    /// InitialGetProcessUnit.
    /// </summary>
    Hashtable m_units = new Hashtable();

    bool m_bTracking = false;       // Aufzeichnung der Itemaenderungen in die .log ?

    /// <summary>
    /// Set only by EnterSaveState; once true, OnNewData and EndOfNewData return at once and fetched
    /// driver jobs are dropped. Nothing in this class clears it again.
    /// </summary>
    volatile bool stopCommunication = false;

    // Constructors
    internal DataAccessManager()
    {
      AddSystemTexts();
    }

    /// <summary>
    /// Creates the window only on the first call and returns true then; later calls return false
    /// and keep the existing window.
    /// </summary>
    internal bool CreateCallBackWindow()
    {
      if( m_wnd == null )
      {
        m_wnd = new CallbackWindow( this );
        // The power failure setting is passed in before CreateMe creates the window.
        m_wnd.InitializePowerFailure( MelveLor.Internals.Project.SC.SysConti.SystemConfig.PowerFailure );
        m_wnd.CreateMe();
        return( true );
      }

      return( false );
    }
    internal CallbackWindow MsgWindow
    {
      get { return(m_wnd); }
    }

    /// <summary>
    /// Resets the dirty list for a new batch, creating it on first use; the count is not used.
    /// </summary>
    public void StartOfNewData( int nCount )
    {
      if( m_DirtyList == null )
        m_DirtyList = new List< DataItem > ();
      else
        m_DirtyList.Clear ();
    }

    /// <summary>
    /// Handles one value for a simple item. nItem is a client handle from GenerateItemHandles, so
    /// handle 5 becomes index 4; handles outside the array are ignored.
    /// </summary>
    public void OnNewData( int nItem, object objData, OPCQuality quality, DateTime dtTime )
    {
      if( stopCommunication)
        return;

      nItem--;

      if( nItem < 0 || nItem >= m_items.Length ) {
      } else {
        // The item takes the value, quality and time stamp; it only goes on the dirty list if that
        // left it dirty, so values that did not change fire no events in EndOfNewData.
        m_items[ nItem ].OnDataFromDriver( null, objData, quality, dtTime );

        if( m_items[ nItem ].IsDirty )
          m_DirtyList.Add( m_items[ nItem ] );
      }
    }

    /// <summary>
    /// Handles member values of a structure item. Each member's ClientMemberHandle is 1-based into
    /// the item's FlatMembers, so member handle 1 updates FlatMembers[0]; unknown members and null
    /// slots are skipped.
    /// </summary>
    public void OnNewData( int nItem, IReadMember[] members, OPCQuality quality, DateTime dtTime )
    {
      if( stopCommunication)
        return;

      nItem--;

      if( nItem < 0 || nItem >= m_items.Length ) {
        return;
      }

      // Member values are ignored for items that are not structures or have no flattened members.
      if ( !m_items[ nItem ].IsStructure || m_items[ nItem ].FlatMembers == null )
        return;

      bool bChanged = false;

      foreach ( IReadMember member in members )
      {
        int index = member.ClientMemberHandle - 1;

        if ( index < 0 || index >= m_items[ nItem ].FlatMembers.Length )
          continue;

        DataItem di = m_items[ nItem ].FlatMembers[ index ];

        if ( di == null )
          continue;

        // The quality handed to the item is the sum of the member's Data and Limit parts as
        // integers.
        OPCQuality q = new OPCQuality( ( int ) member.Quality.Data + ( int ) member.Quality.Limit );
        di.OnDataFromDriver( null, ( object ) member.Value, q, member.TimeStamp );

        if ( di.IsDirty )
        {
          m_DirtyList.Add( di );
          bChanged = true;
        }
      }

      // When at least one member changed, the structure's object value is rebuilt and the parent
      // goes on the dirty list once, after its members, so it fires its events after theirs.
      if ( bChanged )
      {
        m_items[ nItem ].UpdateObjectStruct();
        m_DirtyList.Add( m_items[ nItem ] );
      }
    }

    /// <summary>
    /// Fires the change events for everything collected since StartOfNewData, as process changes;
    /// with nothing dirty no event fires.
    /// </summary>
    public void EndOfNewData()
    {
      if( stopCommunication)
        return;

      if( m_DirtyList.Count == 0 )
        return;

      foreach ( DataItem di in m_DirtyList )
        di.FireChangeEvents( null, ChangeSources.Process, false, UnitSource.None );
    }

    // Interne Routinen

    // Blockactivation : 1. Block aktiv setzen ( true ->StopBlockActivation), 2. Items akt. / deakt. , 3. Block deakt. setzen ( false -> FinishBlockActivation)
    internal void StopBlockActivationSystem()    // Fuer StopBlock
    {
      // Marks the manager as stopping and cancels pending activations of every channel; nothing in
      // this class sets the flag back to false.
      m_bIsStopping = true;

      foreach ( DataChannel channel in Channels )
        channel.CancelActivations();
    }

    /// <summary>
    /// Cancels pending channel activations without touching the block activation or stopping flags.
    /// </summary>
    internal void CancelBlockActivation()
    {
      foreach ( DataChannel channel in Channels )
        channel.CancelActivations();
    }

    /// <summary>
    /// While the flag is set, IsInBlockActivation reports true; FinishBlockActivation clears it.
    /// </summary>
    internal void StartBlockActivation()    // Fuer StartBlock
    {
      m_bBlockActivation = true;
    }

    internal void TrackBlockActivation()
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.StartBlock" );
    }

    internal void TrackBlockActivationFinished()
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.FinishBlock" );
    }

    /// <summary>
    /// Sends the activation blocks of every channel to its driver and only then leaves block
    /// activation mode.
    /// </summary>
    internal void FinishBlockActivation()    // Fuer StopBlock
    {
      foreach ( DataChannel channel in Channels )
        channel.TransmitActivationBlocksToDriver();

      // Blockactivation aus setzen
      m_bBlockActivation = false;
    }

    internal bool IsInBlockActivation
    {
      get { return( m_bBlockActivation ); }
    }

    internal bool IsStopping
    {
      get { return( m_bIsStopping ); }
    }

    /// <summary>
    /// The Track methods write to the event log only while item tracking is active.
    /// </summary>
    internal void TrackBlockActivationStart( string formName )
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.StartFormActivation", formName );
    }

    internal void TrackFormActivationFinished( string formName, bool bSuccess )
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.FinishedFormActivation", formName, bSuccess );
    }

    internal void TrackBlockDeactivationStart( string formName )
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.StartFormDeactivation", formName );
    }

    internal void TrackBlockDeactivationFinished( string formName, bool bSuccess )
    {
      if ( TrackingActive )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.FinishedFormDeactivation", formName, bSuccess );
    }


    // Externe Schnittstellen
    internal void AddChannel( DataChannel channel )
    {
      // Uses OR so that once any channel needs a client certificate the flag stays set for later
      // channels.
      initClientSecurity |= channel.NeedsClientCertificate; // ensure that an initial client certificate will be created
      m_channels.Add( channel );
    }

    /// <summary>
    /// Empties the channel list and disposes the callback window, so CreateCallBackWindow has to
    /// run before this.
    /// </summary>
    internal void RemoveAllChannels()
    {
      if( m_channels.Count > 0 )
        m_channels.Clear();

      m_wnd.Dispose();
    }

    /// <summary>
    /// A null channel is skipped; any exception from the removal is swallowed.
    /// </summary>
    internal void RemoveChannel( DataChannel channel )
    {
      try
      {
        if( channel != null )
          m_channels.Remove( channel );
      }
      catch( Exception )
      { }
    }

    internal ArrayList Channels
    {
      get { return( m_channels ); }
    }

    /// <summary>
    /// Dictionary.Add throws on a second structure with the same name.
    /// </summary>
    internal void AddStructure( string Name, StructDef sd )
    {
      m_Structures.Add( Name, sd );
    }

    /// <summary>
    /// Returns null for an unknown type name; GenerateItemHandles then leaves that structure item
    /// without members.
    /// </summary>
    internal StructDef GetStructure( string TypeName )
    {
      StructDef sd;
      if( m_Structures.TryGetValue( TypeName, out sd ) )
        return sd;

      return( null );
    }

    /// <summary>
    /// Adds up ItemCount of items that are on and linked: internal ones into nInternal, others into
    /// nExternal only when they have a channel. Before GenerateItemHandles both counts are 0.
    /// </summary>
    internal void CountItems( out int nExternal, out int nInternal )
    {
      nExternal = 0;
      nInternal = 0;

      if( m_items == null )
        return;

      foreach( DataItem item in m_items )
      {
        if( !item.On || item.IsUnlinked )
          continue;

        if( item.IsDefinedInternal )
          nInternal += item.ItemCount;
        else
          if( item.Channel != null )
            nExternal += item.ItemCount;
      }
    }

    internal bool Runtime
    {
      get { return( m_bRuntime ); }
      set { m_bRuntime = value; }
    }

    /// <summary>
    /// Hashtable.Add throws on a duplicate name. Items must be added before GenerateItemHandles, or
    /// they get no handle and are missing from m_items.
    /// </summary>
    internal void AddItem( DataItem item )
    {
      m_hashedItems.Add( item.Name, item );
    }

    /// <summary>
    /// Registers the unlinked placeholder items, one per listed data type, plus two read-only VT_I4
    /// counters, in the same name table as real items, so they also get handles.
    /// </summary>
    internal void InitPseudos()
    {
      // Create all pseudo items
      DataItem item;

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_UI1" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_I1" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_UI2" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_I2" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_UI4" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_I4" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_R4" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_R8" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_BSTR" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_BOOL" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem();
      item.InitPseudo( "__UNLINKED_DATE" );
      m_hashedItems.Add( item.Name, item );

      item = new DataItem( "__ACTIVE_ITEMS", OPCDataTypes.VT_I4 , OPCAccessRight.Read );   // Active items
      m_hashedItems.Add( item.Name, item );

      item = new DataItem( "__ACTIVE_ALARMS", OPCDataTypes.VT_I4, OPCAccessRight.Read );   // Active Alarms
      m_hashedItems.Add( item.Name, item );
    }

    /// <summary>
    /// Numbers all registered items from 1 in the table's enumeration order and stores them in
    /// m_items at handle - 1. Returns how many items are neither internal nor unlinked, giving
    /// those an initial quality of 64, and builds member lists for structure items whose definition
    /// is known. Example: three registered items get handles 1, 2 and 3 and fill m_items[0..2].
    /// </summary>
    internal int GenerateItemHandles()
    {
      int cnt = m_hashedItems.Count;

      if (cnt > 0) {
        DataItem[] localArray = new DataItem[cnt];
        int number = 0, extCount = 0;
        foreach (DataItem item in m_hashedItems.Values) {
          localArray[number] = item;
          // The prefix increment gives the first item handle 1 and keeps handle = array index + 1.
          item.ClientHandle = ++number;
          if (!item.IsDefinedInternal && !item.IsUnlinked) {
            ++extCount;
            item.Quality = new OPCQuality(64);
          }
          if (item.IsStructure) {
            StructDef sd = GetStructure(item.Struct);
            if (sd != null)
              item.StructMemberCount = item.CreateItemStructure(sd,0,0);
          }
        }
        // The system time item is flagged as special if an item with that name was registered.
        DataItem dt = m_hashedItems["__SYSTEM.TIME"] as DataItem;
        if (dt != null) dt.IsSpecial = DataItem.SpecialItems.SystemTime;
        m_items = localArray;
        return extCount;
      }
      return 0;
    }

    /// <summary>
    /// Maps a client handle back to its item; 0, negative, too large or called before
    /// GenerateItemHandles gives null.
    /// </summary>
    internal DataItem GetItem( int nClientHandle )
    {
      if( m_items == null )
        return null;

      if( nClientHandle < 1 || nClientHandle > m_items.Length )
        return null;

      DataItem item = m_items[ nClientHandle - 1 ];

      // An unlinked item is never returned itself; the caller gets a new DataItem built from it.
      if ( item.IsUnlinked )
        return new DataItem( item );

      return( item );
    }

    internal DataItem GetMuxItem( string strName )
    {
      return GetItem( Multiplexer.GlobalInstance.CheckForMultiplexItem( strName ));
    }

    /// <summary>
    /// Looks an item up by name after dropping a trailing assignment suffix: "Tank&lt;[3]&gt;" has
    /// its last '&lt;' at 4 and becomes "Tank". A '&lt;' at position 0 keeps the whole name. Null
    /// or empty names throw inside the try and return null.
    /// </summary>
    internal DataItem GetItem( string strName )
    {
      try
      {
        DataItem retval;
        string strRealName;

        if ( strName[ strName.Length - 1 ] != '>' ) {
          strRealName=strName;
        }
        else {
          int aindex = strName.LastIndexOf("<");
          if(aindex > 0) // 'Arrayindex <>' wird ignoriert
            strRealName=strName.Substring(0,aindex);
          else
            strRealName=strName;
        }
        retval = (DataItem)m_hashedItems[strRealName];
        if(retval != null)
          return retval.IsUnlinked ? new DataItem( retval ) : retval;

        return null; // Not found !
      }
      catch
      {
        return null; // Not found !
      }
    }

    internal DataItem GetMuxItem( string strName, out ItemAssignment usingAs )
    {
      return GetItem( Multiplexer.GlobalInstance.CheckForMultiplexItem( strName ), out usingAs );
    }

    /// <summary>
    /// Looks an item up by name and returns the parsed assignment in usingAs when the name ends in
    /// '&gt;'. Default assignments look up the full string, structure elements return the member of
    /// the base item, and array or single assignments return the base item itself.
    /// </summary>
    internal DataItem GetItem(string strName, out ItemAssignment usingAs )
    {
      usingAs = null;

      if( string.IsNullOrEmpty( strName ) )
        return null;

      try
      {
        // Outside runtime every call returns a new DataItem built from the name, without usingAs.
        if ( !Runtime ) {
          return new DataItem( strName );
        }

        if(!strName.EndsWith( ">" ) )
        {
          // Item is not using an assignment string
          DataItem normal = (DataItem)m_hashedItems[ strName ];

          if( normal != null )
            return normal.IsUnlinked ? new DataItem( normal ) : normal;
          else
            return null;
        }
        // Item is using an assignment !
        ItemAssignment assign = new ItemAssignment( strName );
        // For a default assignment the name is looked up with its suffix, unlike the base lookup
        // below, which uses the assignment's BaseItemAlias.
        if ( assign.AccessType == ItemAccessType.Default )
        {
          DataItem normal = (DataItem)m_hashedItems[ strName ];

          if( normal != null )
            return normal.IsUnlinked ? new DataItem( normal ) : normal;
          else
            return null;
        }


        // Ensure the base item exists !
        DataItem retval = (DataItem)m_hashedItems[ assign.BaseItemAlias ];
        if( retval == null )
          return null;

        // A structure element on a base item that is not a structure gives null, and usingAs stays
        // null.
        if( assign.StructureElementType )
        {
          if( !retval.IsStructure )
            return null; // Unknown item type !

          usingAs = assign;
          return retval.GetStructMember( assign );
        }
        // else Array or single item assignment
        usingAs = assign;
        return( retval );
      }
      catch
      {
        // Ignore any error but return NULL to signal error
        return null;
      }
    }

    /// <summary>
    /// Returns the group with this name, creating and registering it on first use; in both cases it
    /// is added to the channel when one is given. A null name or any exception gives null.
    /// </summary>
    internal DataItemGroup InitialGetGroup( DataChannel channel, string strName )
    {
      if ( strName == null )
        return null;

      try
      {
        DataItemGroup group = (DataItemGroup)m_hashedGroups[strName];
        if ( group != null ) {
          if ( channel != null )
            channel.AddGroup( group );
          return group;
        }

        group = new DataItemGroup( strName );
        m_hashedGroups.Add( strName, group );
        if ( channel != null )
          channel.AddGroup( group );

        return( group );
      }
      catch ( Exception )
      {
        return ( null );
      }
    }

    internal DataItemGroup GetGroup ( string strName )
    {
      return ( DataItemGroup ) m_hashedGroups[ strName ];
    }

    /// <summary>
    /// Asks every channel to change the group's state, carrying on after a failure so each channel
    /// is tried. group.Active changes and the change is logged only when all channels succeed.
    /// </summary>
    internal bool SetGroupActive ( DataItemGroup group, bool bActive )
    {
      bool allSucceeded = true;

      foreach ( DataChannel channel in m_channels )
      {
        if ( !channel.SetGroupActive ( group, bActive ) )
          allSucceeded = false;
      }

      if ( allSucceeded )
      {
        group.Active = bActive;

        if ( TrackingActive ) {
          string tid = bActive ? "DataAccess.GroupActivated" : "DataAccess.GroupDeactivated";
          EventLog.Log( EventSource.DataAccess, EventCategory.Informational, tid, group.Name );
        }
      }

      return( allSucceeded );
    }

    /// <summary>
    /// Changes the state on one channel only; group.Active is not changed here.
    /// </summary>
    internal bool SetChannelGroupActive ( DataChannel channel, DataItemGroup group, bool bActive )
    {
      if ( channel.SetGroupActive ( group, bActive ) ) {
        if ( TrackingActive ) {
          string tid = group.Active ? "DataAccess.GroupActivated" : "DataAccess.GroupDeactivated";
          EventLog.Log( EventSource.DataAccess, EventCategory.Informational, tid, group.Name );
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Sends an activation again for every group that is already marked active and has activation
    /// mode Always. Results of SetGroupActive are ignored; only an exception returns false.
    /// </summary>
    internal bool ActivatePermanentGroups()
    {
      try
      {
        foreach ( DataItemGroup group in m_hashedGroups.Values )
        {
          if ( group.Active && group.ActivationMode == GroupActivationMode.Always )
            SetGroupActive ( group, true );
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Starts every channel and reads static values only from channels that started. One started
    /// channel is enough to start the driver query cycle; if none start, the result is false.
    /// </summary>
    internal bool StartCommunication()
    {
      bool bSuccess = false;

      foreach ( DataChannel channel in Channels )
      {
        if ( channel.StartCommunication() )
        {
          bSuccess = true;
          channel.ReadStaticValues();
        }
      }

      if ( bSuccess )
        return StartInternalDriverQueryCycle();

      return false;
    }

    /// <summary>
    /// Starts the polling timer at half the fastest driver rate, capped by MaxDriverUpdateTime.
    /// Example: fastest rate 500 ms gives 250 ms, and a configured maximum of 100 ms lowers that to
    /// 100 ms. With no driver channel it returns true and no timer is started.
    /// </summary>
    internal bool StartInternalDriverQueryCycle()
    {
      bool bHasDrivers = false;
      int rate = GetFastestUpdateRate( out bHasDrivers );

      if ( !bHasDrivers )
        return true;

      // Not more often then configured ...
      if ( SC.SysConti.SystemConfig.MaxDriverUpdateTime < rate )
        rate = SC.SysConti.SystemConfig.MaxDriverUpdateTime;

      bool success = StartCommonDriverCycle( rate );
      if ( success )
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DriverInterface.UpdateCycleStarted", rate );

      return success;
    }
    /// <summary>
    /// Disables, unhooks and disposes the timer and drops the reference, so a later
    /// StartCommonDriverCycle creates a new one; errors are swallowed.
    /// </summary>
    internal void StopInternalDriverQueryCycle()
    {
      try
      {
        if ( m_driverQueryTimer == null )
          return;

        m_driverQueryTimer.Enabled = false;
        // A new delegate for the same target and method removes the handler added in
        // StartCommonDriverCycle.
        m_driverQueryTimer.Tick -= new EventHandler( m_driverQueryTimer_Tick );
        m_driverQueryTimer.Dispose();
        m_driverQueryTimer = null;
      }
      catch { }
    }
    /// <summary>
    /// Takes the smallest rate over driver channels, clamps it to 2..120000 ms and halves it.
    /// Example: a channel reporting 1 ms is raised to 2 and returns 1; with no driver 120000 gives
    /// 60000.
    /// </summary>
    private int GetFastestUpdateRate( out bool bHasDrivers )
    {
      bHasDrivers = false;

      int nFastest = int.MaxValue;

      foreach ( DataChannel channel in Channels )
      {
        if ( channel.IsDriver )
        {
          bHasDrivers = true;
          int nRate = channel.RetrieveFastestUpdateRate();
          if ( nRate < nFastest )
            nFastest = nRate;
        }
      }

      if ( !bHasDrivers )
        nFastest = 120000; // No driver; 2 min should be OK ..

      if ( nFastest < 2 )
        nFastest = 2; // 2ms are minimum ....

      if ( nFastest > 120000 )
        nFastest = 120000; // and 2 mins should be enough ....

      // We query at the double speed as the driver  !
      return nFastest / 2;
    }
    /// <summary>
    /// Reuses an existing timer and only sets its interval again, so the Tick handler is hooked
    /// once; errors such as an invalid interval give false.
    /// </summary>
    private bool StartCommonDriverCycle( int nMilliSeconds )
    {
      try
      {
        if ( m_driverQueryTimer == null )
        {
          m_driverQueryTimer = new Timer();
          m_driverQueryTimer.Tick += new EventHandler( m_driverQueryTimer_Tick );
        }

        m_driverQueryTimer.Interval = nMilliSeconds;
        m_driverQueryTimer.Enabled = true;

        return true;
      }
      catch
      {
        return false;
      }
    }
    /// <summary>
    /// The Windows Forms timer raises Tick on the thread running the message loop, so the driver
    /// results are handled there.
    /// </summary>
    void m_driverQueryTimer_Tick( object sender, EventArgs e )
    {
      GetFinishedDriverJobs();
    }

    /// <summary>
    /// Polls each driver channel for finished jobs. A first pass counts value changes; channels
    /// with none are skipped without touching the dirty list. A second pass feeds the changes
    /// through OnNewData between StartOfNewData and EndOfNewData. An exception ends the polling of
    /// the remaining channels for this tick and is logged with the channel name.
    /// </summary>
    private void GetFinishedDriverJobs()
    {
      String chName = "None";

      try
      {
        foreach( DataChannel channel in Channels )
        {
          IDriverResult[] jobs;

          if( !channel.IsDriver )
            continue;

          int nJobs = channel.GetFinishedJobsFromDriver( out jobs );
          if( nJobs <= 0 || jobs == null || jobs.Length == 0 ) {
            continue;
          }

          // After EnterSaveState the fetched jobs are cleared and dropped instead of processed.
          if( stopCommunication)
          {
            Array.Clear( jobs, 0, jobs.Length );
            continue;
          }

          // Remembered for the exception log, which otherwise reports "None".
          chName = channel.Name;
          int nTotalJobs = 0;
          foreach( IDriverResult item in jobs )
          {
            // Results are read through the driver interfaces only; only value changes are
            // processed, asynchronous completions (none are requested) are skipped in both passes.
            IDriverResult result = item; // Force using interfaces !!
            switch( result.Result )
            {
              case ResultType.AsyncRead:
              case ResultType.AsyncWrite:
                break;
              case ResultType.Change:
                switch( result.Type )
                {
                  case CommandType.Multi:
                    IMultiResult multiResult = result as IMultiResult;
                    // Counts a multi result by its number of values: a multi result with 3 values
                    // and one single change give a total of 4.
                    if( multiResult.Values != null )
                      nTotalJobs += multiResult.Values.Length;
                    break;
                  case CommandType.Single:
                    nTotalJobs += 1;
                    break;
                  case CommandType.Struct:
                    nTotalJobs += 1;
                    break;
                }
                break;
            }
          }

          if( nTotalJobs == 0 )
            continue;

          StartOfNewData( nTotalJobs );
          foreach( IDriverResult item in jobs )
          {
            IDriverResult result = item; // Force using interfaces !!
            // If communication stops mid-batch the loop ends; EndOfNewData then returns without
            // firing events.
            if( stopCommunication )
              break;

            switch( result.Result )
            {
              case ResultType.AsyncRead:
              case ResultType.AsyncWrite:
                break;
              case ResultType.Change:
                switch( result.Type )
                {
                  case CommandType.Multi:
                    IMultiResult multiResult = result as IMultiResult;
                    if( multiResult.Values != null )
                    {
                      foreach( IDriverResult mr in multiResult.Values )
                      {
                        switch( mr.Type )
                        {
                          case CommandType.Single:
                            // Single changes pass ClientHandle.Item as the item handle, while
                            // struct changes below pass ClientHandle directly.
                            IChangeDataSingle dataChange = mr as IChangeDataSingle;
                            OPCQuality quality = new OPCQuality( ( int ) dataChange.Quality.Data
                                                                 + ( int ) dataChange.Quality.Limit );

                            OnNewData( dataChange.ClientHandle.Item,
                                       dataChange.Value, quality,
                                       dataChange.TimeStamp );
                            break;
                          case CommandType.Struct:
                            IChangeDataStruct structChange = mr as IChangeDataStruct;
                            OPCQuality quality2 = new OPCQuality( ( int ) structChange.Quality.Data
                                                                  + ( int ) structChange.Quality.Limit );

                            OnNewData( structChange.ClientHandle, structChange.MemberValues,
                                       quality2, structChange.TimeStamp );
                            break;
                        }
                      }
                    }
                    break;
                  case CommandType.Single:
                    {
                      IChangeDataSingle dataChange = result as IChangeDataSingle;
                      OPCQuality quality = new OPCQuality( ( int ) dataChange.Quality.Data
                                                           + ( int ) dataChange.Quality.Limit );

                      OnNewData( dataChange.ClientHandle.Item,
                                 dataChange.Value, quality,
                                 dataChange.TimeStamp );
                    }
                    break;
                  case CommandType.Struct:
                    {
                      IChangeDataStruct structChange = result as IChangeDataStruct;
                      OPCQuality quality = new OPCQuality( ( int ) structChange.Quality.Data
                                                           + ( int ) structChange.Quality.Limit );

                      OnNewData( structChange.ClientHandle, structChange.MemberValues,
                                 quality, structChange.TimeStamp );
                    }
                    break;
                }
                break;
            }
          }

          EndOfNewData();
        }
      }
      catch( Exception ex )
      {
        EventLog.ExceptionLog( EventSource.Drivers, EventCategory.Error,
          "DriverInterface.Exception", ex,
          chName, "SystemManager.GetFinishedDriverJobs",
          ex.Message );
      }
    }

    /// <summary>
    /// True while StartRecipeEdit has registered the name and StopRecipeEdit has not removed it.
    /// </summary>
    internal bool IsEditingRecipeClass( string strName )
    {
      return m_editingRecipes.ContainsKey( strName );
    }

    /// <summary>
    /// Returns true at once if the recipe is already editing. Fails before registering anything
    /// when the recipe has no members or no values. Then registers the recipe, gives each valid
    /// member's item its value, with the array index from the assignment or -1, and fires view
    /// change events for the items that accepted it.
    /// </summary>
    internal bool StartRecipeEdit( CRecipeDefinition rec ) // Aktiviert das Decodieren der Rezepturvariablen
    {
      if ( rec.IsEditing )
        return true;
      // bereits gesperrt !

      string[] strItems;
      int number = rec.EnumRecipeMembersIncludingSubs( true, out strItems );
      if ( number == 0 || strItems == null ) {
        return false; // Fehler : Nix da
      }

      object[] objValues;
      bool[] bValids;
      if ( !rec.GetRecipeValues( strItems, out objValues, out bValids ) ) {
        // Rezeptur leer !
        return false;
      }

      // Wenn feststeht, dass die Rezeptur gueltig ist, dann
      // Decodierung aktivieren :

      m_editingRecipes.Add( rec.Name, 42 );

      // Werte eintragen :
      ArrayList alToSet = new ArrayList();
      for ( int i=0; i < number; ++i )
      {
        // With a null valid array no item gets a value, yet the method still returns true. Both
        // arrays are indexed up to number, so they must be at least that long.
        if ( bValids != null && bValids[ i ] ) {
          ItemAssignment usingAs;
          DataItem item = GetItem( strItems[ i ], out usingAs );
          if ( item != null ) {
            if ( item.StartRecipeEdit( rec, objValues[ i ], usingAs == null ? -1 : usingAs.ArrayIndex ) )
              alToSet.Add( item );
          }
        }
      }

      foreach ( DataItem item in alToSet )
        item.FireChangeEvents( null, ChangeSources.View, true, UnitSource.None );

      return true;
    }

    /// <summary>
    /// Returns true if the recipe is not editing. Otherwise removes the registration and calls
    /// StopRecipeEdit on every member item regardless of validity, then fires view change events,
    /// with false where StartRecipeEdit passes true, for items that restored a value.
    /// </summary>
    internal bool StopRecipeEdit( CRecipeDefinition rec ) // Deaktiviert das Decodieren der Rezepturvariablen
    {
      if ( !rec.IsEditing )
        return true;
      // bereits gesperrt !

      string[] strItems;
      int number = rec.EnumRecipeMembersIncludingSubs( true, out strItems );
      if ( number == 0 || strItems == null ) {
        return false; // Fehler : Nix geholt
      }

      // Wenn feststeht, dass die Rezeptur gueltig ist, dann
      // Decodierung deaktivieren :
      m_editingRecipes.Remove( rec.Name );

      ArrayList alToRestore = new ArrayList();

      // Werte wiederherstellen :
      for ( int i = 0; i < number; ++i )
      {
        ItemAssignment usingAs;
        DataItem item = GetItem( strItems[ i ], out usingAs );
        if ( item != null ) {
          if ( item.StopRecipeEdit( rec ) )
            alToRestore.Add( item );
        }
      }

      foreach ( object orig in alToRestore )
      {
        DataItem item = ( DataItem ) orig;
        item.FireChangeEvents( null, ChangeSources.View, false, UnitSource.None );
      }

      return true;
    }

    /// <summary>
    /// Only items already in recipe edit mode are updated, all with the current time and quality
    /// 192. objValues and bValids must be at least as long as strRecItems; null or empty input
    /// returns false. Events use the given source.
    /// </summary>
    internal bool RefreshRecipeValues( string[] strRecItems, object[] objValues, bool[] bValids, ChangeSources source )
    { // Aktualisiert Items einer aktuellen Rezeptur im Decodiermodus
      // Nicht diese Routine verwenden, um vollstaendige Rezepturen zu refreshen. Daraus wird ein Event ausgeloest, dass die GUI abhaengigen
      // Daten deaktiviert ! --> MainWin.ProcessTriggeredRecipeException.
      // Verwendet deshalb ausschliesslich unterhalb von StartRecipe / StopRecipe !
      if ( strRecItems == null || objValues == null || bValids == null )
        return false;

      int number = strRecItems.Length;
      if ( number == 0 )
        return false;

      ArrayList alToChange = new ArrayList();

      DateTime dtUpdated = TimeTools.Now;
      OPCQuality qual = new OPCQuality( 192 );

      // Werte eintragen :
      for ( int i = 0; i < number; ++i )
      {
        if ( objValues[ i ] != null && bValids[ i ] )
        {
          ItemAssignment usingAs;
          DataItem item = GetItem( strRecItems[ i ], out usingAs );
          if ( item != null && item.IsEditingRecipe )
          {
            if ( item.RecipeDataChanged( objValues[ i ], dtUpdated, qual, usingAs == null ? -1 : usingAs.ArrayIndex ) )
              alToChange.Add( item );
          }
        }
      }

      foreach ( object change in alToChange )
      {
        DataItem item = ( DataItem ) change;
        item.FireChangeEvents( null, source, true, UnitSource.None );
      }

      return true;
    }

    internal bool RefreshRecipeValues( CRecipeDefinition rec ) // Aktualisiert Items einer Rezeptur im Decodiermodus
    { // Nicht diese Routine verwenden, um vollstaendige Rezepturen zu refreshen. Daraus wird ein Event ausgeloest, dass die GUI abhaengigen
      // Daten deaktiviert ! --> MainWin.ProcessTriggeredRecipeException.
      // Verwendet deshalb ausschliesslich unterhalb von StartRecipe / StopRecipe !
      string[] strRecordItems;
      // Passes false to EnumRecipeMembersIncludingSubs where StartRecipeEdit and StopRecipeEdit
      // pass true, and refreshes with source Recipe.
      int number = rec.EnumRecipeMembersIncludingSubs( false, out strRecordItems );
      if ( number == 0 || strRecordItems == null )
        return false;

      object[] objValues;
      bool[] bValids;
      bool succeed = rec.GetRecipeValues( strRecordItems, out objValues, out bValids );
      if ( !succeed )
        return false;
      return RefreshRecipeValues( strRecordItems, objValues, bValids, ChangeSources.Recipe );
    }

    /// <summary>
    /// Returns the unit class registered under this name whatever its switch type; otherwise
    /// registers a new one as Uncertain. Null or an exception gives null.
    /// </summary>
    internal UnitClass InitialGetDisplayUnit( string strClass )
    {
      if ( strClass == null )
        return null;

      try
      {
        UnitClass unit = ( UnitClass ) m_units[ strClass ];     // Already defined : return
        if ( unit != null )
          return  unit;

        unit = new UnitClass( strClass, UnitClass.UnitSwitches.Uncertain );  // Dont touch ; can be language or variable switch
        m_units.Add( strClass, unit );

        return( unit );
      }
      catch ( Exception )
      {
        return ( null );
      }
    }

    /// <summary>
    /// An existing class is returned only when it is Variable or Uncertain, so a Language class
    /// gives null. A new class is registered as Variable. An Uncertain class keeps that type here.
    /// </summary>
    internal UnitClass InitialGetProcessUnit( string strClass )
    {
      if ( strClass == null )
        return null;

      try
      {
        UnitClass unit = ( UnitClass ) m_units[ strClass ];     // Already defined : return [ must be variable ]
        if ( unit != null) {
          if( unit.SwitchedBy == UnitClass.UnitSwitches.Variable ||      // Non-Required usage AND Proc. usage is possible
              unit.SwitchedBy == UnitClass.UnitSwitches.Uncertain )
            return unit;

          return null;
        }

        unit = new UnitClass( strClass, UnitClass.UnitSwitches.Variable );
        m_units.Add( strClass, unit );

        return( unit );
      }
      catch ( Exception )
      {
        return ( null );
      }
   }

    /// <summary>
    /// Sets language-switched units to the current language. The language change handler is
    /// subscribed only if there is a language-switched unit, and each call can subscribe it again.
    /// </summary>
    internal void InitLanguageUnits() // Sets the current language switching handler value!
    {
      LanguageSwitchingManager lsm = LSC.SysConti;
      int nLangId = lsm.CurrentLanguage;
      bool bLanguageUnits = false;
      foreach ( UnitClass uc in m_units.Values ) {
        if ( uc.SwitchedBy == UnitClass.UnitSwitches.Language ) {
          // Every language-switched unit is set to the current language id before the handler is
          // hooked.
          uc.ChangeUnitLCID( nLangId );
          bLanguageUnits = true;
        }
      }
      if ( bLanguageUnits )
        lsm.InternalLanguageChange += new LanguageSwitchingManager.LanguageChangeHandler( OnInternalLanguageChange );
    }

    /// <summary>
    /// Runs only for Variable units; Uncertain and Language units are left as they are.
    /// </summary>
    internal void InitVariableUnits() // Initializes the values of the variable unit classes
    {
      foreach ( UnitClass uc in m_units.Values )
      {
        if ( uc.SwitchedBy == UnitClass.UnitSwitches.Variable )
          uc.InitVariableUnit();
      }// foreach uc
    }

    /// <summary>
    /// Only Variable units are returned; an Uncertain unit gives null here even though
    /// InitialGetProcessUnit accepts it. A null name throws from the Hashtable indexer.
    /// </summary>
    internal UnitClass GetProcessUnit( string strClass )
    {
      UnitClass unit = ( UnitClass ) m_units[ strClass ];     // Already defined : return [ must be variable ]
      return unit != null && unit.SwitchedBy == UnitClass.UnitSwitches.Variable ? unit : null;
    }

    internal UnitClass GetDisplayUnit( string strClass )
    {
      return ( UnitClass ) m_units[ strClass ]; // must be variable;language or uncertain
    }

    /// <summary>
    /// Moves language units to the new language first, then notifies every item, so items see the
    /// new unit when they update.
    /// </summary>
    private void OnInternalLanguageChange( LanguageSwitchingManager.LanguageChangeEventArgs args )
    {
      foreach ( UnitClass uc in m_units.Values )
        if ( uc.SwitchedBy == UnitClass.UnitSwitches.Language )
          uc.ChangeUnitLCID ( args.NewLCID );

      foreach ( DataItem dit in m_items )
        dit.LanguageChanged();
    }

    internal bool TrackingActive
    {
      get { return( m_bTracking ); }
      set { m_bTracking = value; }
    }

    /// <summary>
    /// Reads ItemTracking.cfg from the project path. Tracking is switched on as soon as the root
    /// element is found, before the item list is read. The loop reads consecutive Item elements and
    /// stops at the first node that is not an Item start element. Returns false when the file or
    /// root element is missing or an exception is logged.
    /// </summary>
    internal bool InitItemTracking()
    {
      try
      {
        string strPrjFile = MelveLor.Internals.Project.SC.SysConti.SystemConfig.ProjectPath + "ItemTracking.cfg";
        if ( !System.IO.File.Exists( strPrjFile ) )
          return( false );

        XmlTextReader reader = new XmlTextReader( strPrjFile );

        reader.WhitespaceHandling = WhitespaceHandling.None;
        // With no resolver, external resources referenced by the file are not loaded.
        reader.XmlResolver = null;

        bool bSuccess = false;
        while( reader.Read() )
        {
          if( reader.NodeType == XmlNodeType.Element && reader.Name == "MelveLorItemTracking" )
          {
            bSuccess = true;
            break;
          }
        }

        if ( !bSuccess )
        {
          reader.Close();
          return ( false );
        }

        TrackingActive = true;
        EventLog.Log( EventSource.DataAccess, EventCategory.Informational, "DataAccess.InitItemTracking" );

        // Jetzt wird der Bereich, mit dem die zu loggenden Items beschrieben werden, geladen.

        while ( reader.Read() )
        {
          if ( reader.NodeType == XmlNodeType.Element && reader.Name == "Items" )
          {
            bSuccess = true;
            break;
          }
        }
        if ( !bSuccess )
        {
          reader.Close();
          return ( false );
        }

        while ( reader.Read() )
        {
          if ( reader.NodeType != XmlNodeType.Element || reader.Name != "Item" )
            break;

          if ( XMLTools.ReadBoolAttribute ( reader, "On", true ) ) {
            string strName = XMLTools.ReadStringAttribute ( reader, "Name", "" );
            int nUnusedArrayIndex = XMLTools.ReadIntAttribute( reader, "Index", -1 );

            // An index is appended as an assignment suffix: Name "Tank" with Index 3 becomes
            // "Tank<[3]>". GetItem(string) strips the suffix again, so the lookup uses "Tank" and
            // the index goes to SetTrackType.
            if ( nUnusedArrayIndex >= 0 ) // May be specified directly ...
              strName = string.Format ( "{0}<[{1}]>", strName, nUnusedArrayIndex );

            DataItem item = GetItem ( strName );
            if ( item != null ) {
              // A missing TrackType attribute defaults to "RWC".
              string strTrackType = XMLTools.ReadStringAttribute( reader, "TrackType", "RWC" );
              item.SetTrackType( strTrackType, nUnusedArrayIndex );

              string strTrackedString = LSC.SysConti.GetSystemText( "DataAccess.TrackedItem" );
              EventLog.WriteLine( string.Format( strTrackedString, strName, strTrackType ) );
            }
            else
            {
              string strInvalidTrackedString = LSC.SysConti.GetSystemText( "DataAccess.InvalidTrackItem" );
              EventLog.WriteLine( string.Format( strInvalidTrackedString, strName ) );
            }
          }
        }
        reader.Close();

        return( true );
      }
      catch( Exception ex )
      {
        EventLog.ExceptionLog( EventSource.DataAccess, EventCategory.Warning,
                               "DataAccess.InitItemTrackingExc",
                               ex, ex.Message );

        return ( false );
      }
    }

    /// <summary>
    /// Registers the system text templates this class and its helpers log with; the {n}
    /// placeholders are filled by EventLog and string.Format. It runs from the constructor, so the
    /// texts exist before any logging.
    /// </summary>
    private void AddSystemTexts()
    {
      LSC.SysConti.AddSystemText( "DataAccess.Caption", "Prozessdatenbank und OPC" );
      LSC.SysConti.AddSystemText( "DataAccess.ExtItemsReaderExc", "Beim Einlesen der externen Items von Channel {0} wurde ein Ausnahmefehler ausgeloest! Meldung : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.OPCExc", "Das Initialisieren der Kommunikation zum OPC Client hat einen Ausnahmefehler ausgelöst! Meldung : {0}" );
      LSC.SysConti.AddSystemText( "DataAccess.ReaderExc", "Beim Einlesen der Projektdatei vom ItemSystem im Zweig {0} wurde ein Ausnahmefehler ausgeloest! Meldung : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.EnterItemListExc", "Anmeldung des Items {0} in der Itemliste hat eine Exception ausgeloest : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.LeaveItemListExc", "Abmelden des Items {0} in der Itemliste hat eine Exception ausgeloest : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.NotifyNewValueExc", "Die Benachrichtigung mit neuem Wert fuer das Item {0} hat eine Exception ausgeloest : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.NoInternalProcUnit", "Interne Items koennen keine Prozess-Einheitenklasse haben! Fehler bei {0}" );
      LSC.SysConti.AddSystemText( "DataAccess.UndefinedGroup", "Die Gruppe fuer Item {0} ist nicht angegeben!" );
      LSC.SysConti.AddSystemText( "DataAccess.ItemReaderExc", "Beim Einlesen der Attribute von Item {0} wurde ein Ausnahmefehler ausgeloest. Meldung : " );
      LSC.SysConti.AddSystemText( "DataAccess.RemoteOPCError", "Das Laden des OPC Servers {0} auf Rechner {1} ist fehlgeschlagen!" );
      LSC.SysConti.AddSystemText( "DataAccess.LocalOPCError", "Das Laden des lokalen OPC Servers {0} ist fehlgeschlagen!" );
      LSC.SysConti.AddSystemText( "DataAccess.LoadOPCExc", "Das Laden des OPC Servers {0} hat einen Ausnahmefehler erzeugt! Meldung : {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.DiscoverUASecurityError", "Das Ermitteln der OPC UA Security Einstellungen mit URI '{0}' ist fehlgeschlagen! Verfügbarkeit des Servers und Sicherheitseinstellungen prüfen!" );
      LSC.SysConti.AddSystemText( "DataAccess.ConnectOPCUAError", "Die Verbindung zu dem OPC UA Servers {0} mit der URI {1} ist fehlgeschlagen!" );
      LSC.SysConti.AddSystemText( "DataAccess.SecureConnectOPCUAError", "Die Verbindung zu dem OPC UA Servers {0} mit der URI {1} ist fehlgeschlagen! Die Verfügbarkeit des Applikationzertifikates '{2}' auf dem Server muss sichergestellt sein." );
      LSC.SysConti.AddSystemText( "DataAccess.CantCreateGroup", "Die Gruppe {0} in Kanal {1} konnte nicht erzeugt werden!" );
      LSC.SysConti.AddSystemText( "DataAccess.CantCreateItem", "Das Item {0} in Gruppe {1} in Kanal {2} konnte nicht erzeugt werden!" );
      LSC.SysConti.AddSystemText( "DataAccess.UnitNotFound", "Einheitenklasse {0}: Keine Einheit gefunden und Default Einheit ungueltig!" );
      LSC.SysConti.AddSystemText( "DataAccess.UnitItemUnknown", "Die Prozess-Unit {0} hat kein gueltiges Item und keine feste SwitchID (= {1})" );
      LSC.SysConti.AddSystemText( "DataAccess.CircularUnit", "Die Prozess-Unit {0} soll ihre eigene Umschaltvariable umrechnen? (= {1})" );
      LSC.SysConti.AddSystemText( "DataAccess.NoUnitInClass", "Einheitenklasse {0}: Keine Einheit mit passender SwitchID (= {1}) für Umschaltung gefunden!" );
      LSC.SysConti.AddSystemText( "DataAccess.Info", "Lizenziert fuer {4}.\r\n{0} interne und {1} externe Items in {2} Kanaelen definiert.\r\nLizenz enthaelt {3} externe und {3} interne Items." );
      LSC.SysConti.AddSystemText( "DataAccess.InfoInfinite", "Lizenziert fuer {4}.\r\n{0} interne und {1} externe Items in {2} Kanaelen definiert." );
      LSC.SysConti.AddSystemText( "DataAccess.TooManyItems", "Zuviele Items ( Extern : {0} Intern : {1} ) fuer die Lizenz ( jeweils {2} )!\r\nDie Applikation wird beendet!" );
      LSC.SysConti.AddSystemText( "DataAccess.Exception", "Im System Prozessdaten ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.InitItemTracking", "Aufzeichnung fuer folgende Prozess-Variablen:" );
      LSC.SysConti.AddSystemText( "DataAccess.InitItemTrackingExc", "Beim Initialisieren der Item - Aufzeichnung ist folgende Ausnahme aufgetreten:\n{0}" );
      LSC.SysConti.AddSystemText( "DataAccess.TrackedItem", "{0}\tOptionen: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.InvalidTrackItem", "Ungueltig: {0}" );
      LSC.SysConti.AddSystemText( "DataAccess.GroupActivated", "Gruppe {0} aktiviert." );
      LSC.SysConti.AddSystemText( "DataAccess.GroupDeactivated", "Gruppe {0} deaktiviert." );
      LSC.SysConti.AddSystemText( "DataAccess.FindDriverException", "Beim Suchen des Treibers {0} ist ein Ausnahmefehler aufgetreten! Beschreibung: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.LoadingDriver", "Der Treiber {0} wird aus {1} geladen." );
      LSC.SysConti.AddSystemText( "DataAccess.DriverNotFound", "Der Treiber {0} konnte nicht gefunden werden! Gesuchte Datei: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.NoDriverClass", "Instanz der Treiberklasse konnte in {0} nicht erstellt werden!" );
      LSC.SysConti.AddSystemText( "DataAccess.NoDriverClassContained", "Die MelveLor Treiberschnittstelle ist in der Datei {0} nicht enthalten." );
      LSC.SysConti.AddSystemText( "DataAccess.LoadDriverException", "Beim Laden des Treibers {0} ist eine Ausnahme aufgetreten. Beschreibung: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.CannotAddGroupsAndVariables", "Das Hinzufügen der Variablen und Gruppen im Treiber {0} an Kanal {1} ist fehlgeschlagen." );
      LSC.SysConti.AddSystemText( "DataAccess.VariableError", "Die Variable {0} konnte im Treiber {1} nicht angelegt werden!" );
      LSC.SysConti.AddSystemText( "DataAccess.NoUnitForDigital", "Keine Einheitenumschaltung fuer Variable {0} , die bitweise im Control oder mit StateItem / DigitalItem ausgewertet wird." );
      LSC.SysConti.AddSystemText( "Drivers.Caption", "Treiber {0} an Kanal {1}" );
      LSC.SysConti.AddSystemText( "DriverInterface.Caption", "MelveLor Treiber Schnittstelle" );
      LSC.SysConti.AddSystemText( "DriverInterface.Exception", "Im Treiber an Kanal {0} ist eine Exception aufgetreten!\r\nFunktion: {1} Beschreibung: {2}" );
      LSC.SysConti.AddSystemText( "DriverInterface.UpdateCycleStarted", "Interne Treiberkommunikation gestartet. Abgearbeitete Auftraege werden alle {0}ms abgeholt!" );
      LSC.SysConti.AddSystemText( "DataAccess.StartFormActivation", "Aktivieren des Variablen-Blocks {0} gestartet." );
      LSC.SysConti.AddSystemText( "DataAccess.FinishedFormActivation", "Aktivieren des Variablen-Blocks {0} beendet. Erfolg: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.StartFormDeactivation", "Deaktivieren des Variablen-Blocks {0} gestartet." );
      LSC.SysConti.AddSystemText( "DataAccess.FinishedFormDeactivation", "Deaktivieren der Variablen-Blocks {0} beendet. Erfolg: {1}" );
      LSC.SysConti.AddSystemText( "DataAccess.StartBlock", "Block-Aktivierung gestartet." );
      LSC.SysConti.AddSystemText( "DataAccess.FinishBlock", "Block-Aktivierung beendet." );
      LSC.SysConti.AddSystemText( "DataAccess.StartBlock", "Block-Aktivierung gestartet." );
      LSC.SysConti.AddSystemText( "DataAccess.FinishBlock", "Block-Aktivierung beendet." );
      LSC.SysConti.AddSystemText( "DataAccess.ShouldActivate", "Aktivierung hinzugefuegt: " );
      LSC.SysConti.AddSystemText( "DataAccess.ShouldDeactivate", "Deaktivierung hinzugefuegt: " );

      LSC.SysConti.AddSystemText( "Multiplexer.EmptyMuxVar", "Keine Umschaltvariable fuer den Multiplexer {0} angegeben!" );
    }

    /// <summary>
    /// Skips setup when no added channel needs a client certificate. Otherwise sets up client
    /// security from the configured certificate and key directories, then sets the certificate info
    /// from the project name and the customer, using a fixed default name when the customer is
    /// empty.
    /// </summary>
    internal void InitClientCertificaton()
    {
      if ( !initClientSecurity ) // If this is false ==> no channel had a security setting ! So we can skip this !
        return;

      SystemsContainer sysSet = MelveLor.Internals.Project.SC.SysConti;
      OPCClient.ChkSetupClientSecurity(
        sysSet.SystemConfig.Certificate,
        sysSet.SystemConfig.CertificateDir,
        sysSet.SystemConfig.PrivateKeyDir );

      OPCClient.ChkSetCertificateInfo(
        sysSet.SystemConfig.ProjectName,
        string.IsNullOrEmpty( sysSet.SystemConfig.Customer ) ? "TORREREL GmbH" : sysSet.SystemConfig.Customer,
        "", "", "", "", "" );
    }

    /// <summary>
    /// Halts the polling timer without disposing it and sets the stop flag, after which no driver
    /// value reaches any item.
    /// </summary>
    internal void EnterSaveState()
    {
      if ( m_driverQueryTimer != null )
        m_driverQueryTimer.Enabled = false;
      stopCommunication= true;
    }

  }
}
