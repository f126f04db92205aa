/*
 * Models one recipe class read from the project configuration: a table of recipe member items,
 * optional nested sub-recipes, and four switch items (save, load, write, read) that start work
 * when set. The XML constructor and its readers fill the tables. Connect subscribes members,
 * sub-recipes and switches and starts a timer. Switch changes and callers queue RecipeJob entries,
 * which the timer runs one per tick against members and recipe files. Files are named
 * "<name>.R<ext>" under the recipe path and hold an element named after the recipe, with values,
 * notes, a change diary and, when enabled, sub-recipes inline. Values can be scaled by a ratio of
 * a live set item to a configured standard value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Diagnostics;

using MelveLor;
using MelveLor.Recipe;
using MelveLor.DataAccess;
using MelveLor.Internals.XML;
using MelveLor.Internals.Services;
using MelveLor.Internals.Project;
using MelveLor.Internals.Recipe;
using MelveLor.Internals.DataAccess;
using MelveLor.UserManagement;

namespace MelveLor.Internals.Recipe
{
  //
  //	One single recipe class
  //
  internal class CRecipeDefinition
  {
    /// <summary>
    /// Taken from the static counter in the constructor, so each instance created in this process
    /// gets a different, increasing number starting at 1.
    /// </summary>
    private uint					m_uiClassID;
    private string				m_strName;
    private string				m_strPath;
    /// <summary>
    /// Extension without the ".R" prefix; file names are built as name + ".R" + this value, for
    /// example "xyz" gives "A.Rxyz".
    /// </summary>
    private string				m_strExt;
    private string				m_strRecipeNameItem;
    private string				m_strDescriptionItem;
    private string				m_strSaveItem;
    private string				m_strLoadItem;
    private string				m_strWriteItem;
    /// <summary>
    /// Upper bound on recipe files in the folder, checked by ExceedMaxFiles; 0 or below means no
    /// limit.
    /// </summary>
    private int						m_maxFiles;
    private string				m_strReadItem;
    /// <summary>
    /// Set from the WriteThru bit of the "Options" attribute.
    /// </summary>
    private bool					m_bWriteThru;
    /// <summary>
    /// Set from the SaveThru bit; with SaveSPS it decides whether the last loaded or saved file is
    /// remembered for AddLastSaveOrder.
    /// </summary>
    private bool					m_bSaveThru;
    /// <summary>
    /// Set from the SaveSPS bit and also passed to each member's Connect.
    /// </summary>
    private bool					m_bSaveSPS;
    private string        m_strProjectName;
    /// <summary>
    /// Shared by all instances; the constructor pre-increments it, so the first recipe gets ID 1.
    /// </summary>
    private static uint		m_uiNextUniqueRecipeID;
    /// <summary>
    /// Item whose live value is divided by m_dftNormValue to get the normalization ratio used on
    /// load and save.
    /// </summary>
    private string				m_strSetItem;
    /// <summary>
    /// Connection handles for the four switches; 0 means not configured or not found, and such
    /// handles are neither released nor matched.
    /// </summary>
    private long					m_lReadItemHandle;
    private long					m_lWriteItemHandle;
    private long					m_lLoadItemHandle;
    private long					m_lSaveItemHandle;
    /// <summary>
    /// When true, sub-recipe values are written inside this recipe's file; when false, each
    /// sub-recipe lives in its own file and its file name is stored here as an extra member.
    /// </summary>
    private bool					m_bSaveSubRecipes;
    /// <summary>
    /// FIFO queue of pending RecipeJob objects, appended by InstallRecipeJob and drained one per
    /// timer tick.
    /// </summary>
    private ArrayList			m_RecipeJobList = new ArrayList();
    /// <summary>
    /// Sub-recipes keyed by their Name; LoadRecipe and GetFileValues also match XML element names
    /// against these keys.
    /// </summary>
    private Hashtable			m_SubRecipes = new Hashtable();
    /// <summary>
    /// Members keyed by Name; Connect removes members that fail to connect and adds the supporting
    /// members of structs.
    /// </summary>
    private Hashtable			m_RecipeItems = new Hashtable();
    /// <summary>
    /// Running counter handed to each member as SortID while reading, so the configured order
    /// survives the unordered Hashtable.
    /// </summary>
    private int						nSortID = 0;
    /// <summary>
    /// Standard value for normalization; 0 turns scaling off so the ratio stays 1.0.
    /// </summary>
    private double 				m_dftNormValue;
    /// <summary>
    /// Reentrance guard for AsyncRecipeTimer; true while a job is being processed.
    /// </summary>
    private bool					m_bActive = false;
    /// <summary>
    /// Notes keyed by their boxed uint ID.
    /// </summary>
    private Hashtable			m_Notes = new Hashtable();
    /// <summary>
    /// Change diary of ChangeDef entries, filled by AddDiaryEntry and LoadRecipe and written by
    /// SaveRecipe.
    /// </summary>
    private ArrayList			m_Diary = new ArrayList();
    /// <summary>
    /// Last note ID handed out; AddNote pre-increments it, ClearNotes and a "Notes" element in
    /// LoadRecipe reset it to 0.
    /// </summary>
    private uint					m_uiNextUniqueNoteID;
    /// <summary>
    /// From the "SaveChanges" attribute; AddDiaryEntry records nothing while it is false.
    /// </summary>
    private bool					m_bSaveChanges;
    /// <summary>
    /// Written into the "LastChange" attribute on save; set by loads, Get orders and SaveRecipe.
    /// </summary>
    private DateTime			m_dtLastChanged;
    private RecipeSystemManager			m_RecipeSystem;
    private CValueItemSink		m_ValueConnection;
    private CStateItemSink		m_StateConnection;
    private AppServiceSingleton m_AppService;

    /// <summary>
    /// Created in Connect and disposed in Disconnect; InstallRecipeJob needs it to exist.
    /// </summary>
    private Timer					m_RecipeTimer;
    /// <summary>
    /// The last four fields remember the last successful load or save, only while SaveThru or
    /// SaveSPS is set, so AddLastSaveOrder can replay it.
    /// </summary>
    private string				m_strLastLocation;
    private string				m_strLastFile;
    private string				m_strLastDescription;
    private bool					m_bLastNormalized;
    /// <summary>
    /// Path as configured, before FileTools.EnsurePath; RecipePath falls back to it when set to
    /// null or empty.
    /// </summary>
    private	string 				m_strOrgPath;
    /// <summary>
    /// Item IDs found in the last loaded file that are not members; reported by GetFailedItems as
    /// NoMember.
    /// </summary>
    private List<string> _itemsRemovedFromRecipe = new List<string>();
    /// <summary>
    /// Members that received no value from the last loaded file; reported by GetFailedItems as
    /// MemberNotFound.
    /// </summary>
    private List<string> _itemsNotInRecipeFile = new List<string>();

    //	Constructor for persistence of the first recipe definition from XML
    //
    internal CRecipeDefinition(XmlTextReader xmlReader)
    {
      // Any exception while reading is logged as fatal and ends construction, so the instance can
      // be left with only part of its members and sub-recipes.
      try
      {
        m_strProjectName = SC.SysConti.SystemConfig.ProjectName;

        //	get unique identifier...
        m_uiClassID = ++m_uiNextUniqueRecipeID;

        //	read attributes...
        m_strName						= xmlReader.GetAttribute("Name");
        // Falls back to "#ProjectDir#\Recipes\" when the attribute is missing; the resolved form
        // is kept in m_strPath.
        m_strOrgPath				= XMLTools.ReadStringAttribute(xmlReader, "Path", "#ProjectDir#\\Recipes\\");
        m_strExt						= xmlReader.GetAttribute("Extension");
        m_strPath						= FileTools.EnsurePath(m_strOrgPath);
        m_strRecipeNameItem = xmlReader.GetAttribute("ItmRecipeName");
        m_strDescriptionItem= xmlReader.GetAttribute("ItmDescription");
        m_strSaveItem				= xmlReader.GetAttribute("ItmSave");
        m_strLoadItem				= xmlReader.GetAttribute("ItmLoad");
        m_strWriteItem			= xmlReader.GetAttribute("ItmWrite");
        m_strReadItem				= xmlReader.GetAttribute("ItmRead");
        // A missing MaxFiles means 0, which ExceedMaxFiles treats as unlimited.
        m_maxFiles					= XMLTools.ReadIntAttribute(xmlReader, "MaxFiles", 0);
        m_dftNormValue			= XMLTools.ReadFloatAttribute(xmlReader, "StandardValue", 0);
				m_strSetItem				= xmlReader.GetAttribute("ItmSetValue");
				// Convert.ToInt16 returns 0 for a null string, so a missing attribute means false;
				// a non-numeric value throws and lands in the catch below.
				m_bSaveSubRecipes		= (Convert.ToInt16(xmlReader.GetAttribute("SaveSubRecipes")) == 0) ? false:true;
        m_bSaveChanges      = (Convert.ToInt16(xmlReader.GetAttribute("SaveChanges")) == 0) ? false : true;
        // A missing "Options" attribute converts to 0, leaving all three flags false.
        RecipeOptions		  opt					= (RecipeOptions)(Convert.ToUInt32(xmlReader.GetAttribute("Options")));
        m_bWriteThru				= (opt & RecipeOptions.WriteThru) == 0 ? false:true;
        m_bSaveThru					= (opt & RecipeOptions.SaveThru) == 0 ? false:true;
        m_bSaveSPS					= (opt & RecipeOptions.SaveSPS) == 0 ? false:true;

        // Service references are cached here; Connect, Disconnect and the value accessors rely on
        // them.
        m_RecipeSystem				= RSC.SysConti;
        m_StateConnection			= CStateItemSink.GlobalInstance;
        m_ValueConnection			= CValueItemSink.GlobalInstance;
        m_AppService				= AppServiceSingleton.GetService();

	      //	read subnodes...
	      int nStartDepth = xmlReader.Depth;
        // A self-closing recipe element has no Items or SubRecipes, so reading stops with only the
        // attributes.
        if (xmlReader.IsEmptyElement) return;

        // Reads until the reader leaves the recipe element's subtree; the depth test stops it at
        // the closing tag or beyond.
        while (xmlReader.Read() && xmlReader.Depth > nStartDepth)
        {
          // The closing "Recipe" tag ends construction directly.
          if (xmlReader.Name == "Recipe" && xmlReader.NodeType == XmlNodeType.EndElement) return;		        
          // SubRecipes are dispatched first; if they come before Items, their file-name members
          // get the lower SortIDs.
          if (xmlReader.Name == "SubRecipes")
          {
            ReadSubRecipes(xmlReader);
          }
          else if (xmlReader.Name == "Items")
            ReadRecipeItems(xmlReader);
        }
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Fatal, "Recipe.RecipeException", m_strName, ex.Message);
      }
    } // ctor


    //	ReadSubRecipes
    //
    private void ReadSubRecipes(XmlTextReader xmlReader)
    {
      // Self-closing or empty SubRecipes elements are skipped.
      if (XMLTools.IsVoid(xmlReader)) return;

      // read subnodes...
      int nStartDepth = xmlReader.Depth;
      CSubRecipe		cSubRecipe;
      CRecipeMember		cKeyItem;

      // Stops at the closing "SubRecipes" tag or when the reader leaves the subtree.
      while (xmlReader.Read() && xmlReader.Depth > nStartDepth && (!(xmlReader.Name == "SubRecipes" && xmlReader.NodeType == XmlNodeType.EndElement)))
      {
        if (xmlReader.Name == "SubRecipe" && !XMLTools.IsVoid(xmlReader))
        {
          // Entries with On="0" are disabled and skipped; a missing attribute counts as 1.
          if (XMLTools.ReadIntAttribute(xmlReader, "On", 1) == 0) continue;
          
          cSubRecipe = new CSubRecipe(xmlReader);
          // Hashtable.Add throws on a duplicate sub-recipe name; that ends the constructor through
          // its catch block.
          m_SubRecipes.Add(cSubRecipe.Name, cSubRecipe);
				
          // Without inline saving, the sub-recipe's file-name item becomes an ordinary member; its
          // value is saved with this recipe and later names the sub-recipe file to load.
          if (!m_bSaveSubRecipes)
          {
            // The false argument selects the constructor used for this generated member, as
            // opposed to the XML-reading one used in ReadRecipeItems.
            cKeyItem = new CRecipeMember(cSubRecipe.FileNameItem, this, false);
            cKeyItem.SortID = nSortID++;
            m_RecipeItems.Add(cKeyItem.Name, cKeyItem);
          }
        }
      } // while; subnodes from subrecipes
    } // ReadSubRecipes


    //	ReadRecipeItems
    //
    internal void ReadRecipeItems(XmlTextReader xmlReader)
    {
      // Self-closing or empty Items elements are skipped.
      if (XMLTools.IsVoid(xmlReader)) return;

      // read subnodes...
      int nStartDepth = xmlReader.Depth;
      CRecipeMember		cKeyItem;

      // Stops at the closing "Items" tag or when the reader leaves the subtree.
      while (xmlReader.Read() && xmlReader.Depth > nStartDepth && (!(xmlReader.Name == "Items" && xmlReader.NodeType == XmlNodeType.EndElement)))
      {
        if (xmlReader.Name == "Item" && !XMLTools.IsVoid(xmlReader))
        {
          // Items with On="0" are disabled and skipped.
          if (XMLTools.ReadIntAttribute(xmlReader, "On", 1) == 0) continue;

          cKeyItem = new CRecipeMember(xmlReader, this);  // let recipe member read its stuff
          // The SortID is taken before the duplicate test, so a skipped duplicate still uses up
          // one number; only relative order matters to sorting.
          cKeyItem.SortID = nSortID++;															// preserve order of items
          // The first definition of a name wins and later duplicates are dropped without a log
          // entry.
          if (m_RecipeItems.ContainsKey(cKeyItem.Name))
            continue;
          m_RecipeItems.Add(cKeyItem.Name, cKeyItem);
        }
      } // while; subnodes from items
    } // ReadRecipeItems

    //////////////////////////////////////////////////////////////////////////
    //
    //	Property section
    //

    //	ClassID
    //
    internal uint ClassID
    {
      get	{return(m_uiClassID);}
    }

    //	Name
    //
    internal string Name
    {
      get {return(m_strName);}
    }

    //	Path
    //
    internal string RecipePath
    {
      get {return(m_strPath);}
      // Null or empty restores the configured path; anything else is resolved through
      // FileTools.EnsurePath.
      set
      {
        if ( (value != null) && (value.Length > 0) )
          m_strPath = FileTools.EnsurePath(value);
        else
          m_strPath = FileTools.EnsurePath(m_strOrgPath);
      }
    }

    //	Extension
    //
    internal string Extension
    {
      get {return(m_strExt);}
    }

    //	RecipeNameItem
    //
    internal string RecipeNameItem
    {
      get {return(m_strRecipeNameItem);}
    }

    //	DescriptionItem
    //
    internal string DescriptionItem
    {
      get {return(m_strDescriptionItem);}
    }

    //	SaveItem
    //
    internal string SaveItem
    {
      get {return(m_strSaveItem);}
    }

    //	LoadItem
    //
    internal string LoadItem
    {
      get {return(m_strLoadItem);}
    }

    //	WriteItem
    //
    internal string WriteItem
    {
      get {return(m_strWriteItem);}
    }

    //	MaxFiles
    //
    internal int MaxFiles
    {
      get {return(m_maxFiles);}
    }

    //	ReadItem
    //
    internal string ReadItem
    {
      get {return(m_strReadItem);}
    }

    //	WriteThru
    //
    internal bool WriteThru
    {
      get {return(m_bWriteThru);}
    }

    //	SaveThru
    //
    internal bool SaveThru
    {
      get {return(m_bSaveThru);}
    }

    //	SaveSPS
    //
    internal bool SaveSPS
    {
      get {return(m_bSaveSPS);}
    }

    //
    //	Property section
    //
    //////////////////////////////////////////////////////////////////////////

    //	Connect
    //
    internal void Connect()
    {
      // Receives each AddConnection result; 0 means the item was not found.
      long		lItemHandle;

      //////////////////////////////////////////////////////////////////////////
      //	control items recipe system in runtime mode
      //
      if (m_strSaveItem != null && m_strSaveItem.Length > 0)
      {
        // The handle is stored even when it is 0, so Disconnect skips it and OnInternalStateChange
        // cannot match it against a real handle.
        m_lSaveItemHandle = lItemHandle = m_StateConnection.AddConnection(m_strSaveItem, // identifier of item
          this,																	// reference to your object
          new InternalStateChangeEventHandler(OnInternalStateChange),					// interface for event notification
          ItemSource.Recipe);																				// source of item
        // An unknown switch item is logged but Connect carries on; that switch just never triggers
        // a job.
        if (lItemHandle == 0) 
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UnknownSaveItem", m_strSaveItem, m_strName);
      }

      if (m_strLoadItem != null && m_strLoadItem.Length > 0) 
      { 
        m_lLoadItemHandle = lItemHandle = m_StateConnection.AddConnection(m_strLoadItem, // identifier of item
          this,																	// reference to your object
          new InternalStateChangeEventHandler(OnInternalStateChange),					// interface for event notification
          ItemSource.Recipe);																				// source of item
        if (lItemHandle == 0) 
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UnknownLoadItem", m_strLoadItem, m_strName);
      }

      if (m_strWriteItem != null && m_strWriteItem.Length > 0) 
      { 
        m_lWriteItemHandle = lItemHandle = m_StateConnection.AddConnection(m_strWriteItem, // identifier of item
          this,																	// reference to your object
          new InternalStateChangeEventHandler(OnInternalStateChange),					// interface for event notification
          ItemSource.Recipe);																				// source of item
        if (lItemHandle == 0)
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UnknownWriteItem", m_strWriteItem, m_strName);
      }

      if (m_strReadItem != null && m_strReadItem.Length > 0) 
      { 
        m_lReadItemHandle = lItemHandle = m_StateConnection.AddConnection(m_strReadItem, // identifier of item
          this,																	// reference to your object
          new InternalStateChangeEventHandler(OnInternalStateChange),					// interface for event notification
          ItemSource.Recipe);																				// source of item
        if (lItemHandle == 0) 
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UnknownReadItem", m_strReadItem, m_strName);
      }

      //////////////////////////////////////////////////////////////////////////
      //	subscribe to all recipe member items
      //		
      /*	Supporting Members of Structs:
          When I detect a structure, I suppress it. Now I have to add the 
          supporting members of a struct.
          -> Every recipe member which is a struct returns a list with all supporting members.
          This list will be added to the list of recipe members.
      */
			List<CRecipeMember> listMembersWithProblems = new List<CRecipeMember>();
			// Struct members are collected whether or not their own Connect succeeded, because the
			// struct entry itself only serves to produce supporting members.
			List<CRecipeMember> listStructMembers = new List<CRecipeMember>();
			// Failed members are collected first and removed after the loop, since a Hashtable
			// cannot be changed while it is enumerated.
			foreach (CRecipeMember rcp in m_RecipeItems.Values)
      {
				if (!rcp.Connect(m_bSaveSPS))
					listMembersWithProblems.Add(rcp);
				if (rcp.IsStruct) // if struct read supporting members
					listStructMembers.Add(rcp);
      } // foreach
      // A removed member is no longer read, written, saved or found by name.
      foreach (CRecipeMember rcp_del in listMembersWithProblems)
        m_RecipeItems.Remove(rcp_del.Name);	// remove items with problem from list
			// Supporting members are added only when their Connect succeeds; Hashtable.Add throws
			// if a supporting member has the same name as an existing entry.
			foreach (CRecipeMember structrcp in listStructMembers)
			{
				foreach (CRecipeMember memberrcp in structrcp.StructMembers)
				{
					if (memberrcp.Connect(m_bSaveSPS)) // insert supporting member into list
						m_RecipeItems.Add(memberrcp.Name, memberrcp);
				}
			}

      //////////////////////////////////////////////////////////////////////////
      //	subscribe to all subrecipe item
      //		
      foreach (CSubRecipe srcp in m_SubRecipes.Values)
        srcp.Connect();

      //////////////////////////////////////////////////////////////////////////
      //	start recipe timer
      //
      m_RecipeTimer = new Timer();
      // With 1 ms the timer ticks as fast as the WinForms timer allows; Tick runs on the UI
      // thread, so jobs run one after another with UI work.
      m_RecipeTimer.Interval = 1; // 1 msec
      m_RecipeTimer.Tick += new EventHandler(this.AsyncRecipeTimer);
      // Started at once; the first tick with an empty queue turns it off again until
      // InstallRecipeJob enables it.
      m_RecipeTimer.Enabled = true;
    } // Connect

    //	Disconnect
    //
    internal void Disconnect()
    {
      //////////////////////////////////////////////////////////////////////////
      //	stop recipe timer
      //
      if (m_RecipeTimer != null)
      {
        // The timer is stopped first so no job runs while members and switches are being released.
        m_RecipeTimer.Enabled = false;
        // Removing with a new delegate works because delegates with the same target and method
        // compare equal.
        m_RecipeTimer.Tick -= new EventHandler(this.AsyncRecipeTimer);
        m_RecipeTimer.Dispose();
        m_RecipeTimer = null;
      }

      //////////////////////////////////////////////////////////////////////////
      //	disconnect all subrecipes
      //		
      foreach (CSubRecipe srcp in m_SubRecipes.Values)
        srcp.Disconnect();

      //////////////////////////////////////////////////////////////////////////
      //	disconnect all recipe member items
      //		
      foreach (CRecipeMember rcp in m_RecipeItems.Values)
        rcp.Disconnect();

			//////////////////////////////////////////////////////////////////////////
			//	disconnect all of my own items
			//		
			if (m_lReadItemHandle != 0) 
				m_StateConnection.ReleaseConnection(m_lReadItemHandle, // identifier of item
					this,															// reference to your object
					new InternalStateChangeEventHandler(OnInternalStateChange));				// interface for event notification

			if (m_lWriteItemHandle != 0) 
				m_StateConnection.ReleaseConnection(m_lWriteItemHandle, // identifier of item
					this,																	// reference to your object
					new InternalStateChangeEventHandler(OnInternalStateChange));					// interface for event notification

			if (m_lLoadItemHandle != 0) 
				m_StateConnection.ReleaseConnection(m_lLoadItemHandle, // identifier of item
					this,																	// reference to your object
					new InternalStateChangeEventHandler(OnInternalStateChange));					// interface for event notification

			if (m_lSaveItemHandle != 0) 
				m_StateConnection.ReleaseConnection(m_lSaveItemHandle, // identifier of item
					this,																	// reference to your object
					new InternalStateChangeEventHandler(OnInternalStateChange));					// interface for event notification
    } // Disconnect

    //	InstallRecipeJob
    //
    internal void InstallRecipeJob(RecipeJob job)
    {
      // Requires Connect to have run, because the timer is created there; the job waits in the
      // queue until a tick takes it.
      m_RecipeJobList.Add(job);
      m_RecipeTimer.Enabled = true;
    } // InstallRecipeJob

    //	AddLastSaveOrder
    //
    internal int AddLastSaveOrder(DateTime dtLastChanged)
    {
      // Returns -1 when no load or save has been remembered, which is the case unless SaveThru or
      // SaveSPS is set.
      if ( (m_strLastFile == null) || (m_strLastFile.Length <= 0) )
        return(-1); // nothing to do

      // check if recipe already exists... this is required for restrore from SPS
      if (IsExistingFile(m_strLastLocation, m_strLastFile))
        return(-1);

      // Stored before queuing; the job runs later on a timer tick through SaveFile.
      m_dtLastChanged = dtLastChanged;
      // Replays the remembered location, name, description and normalization flag as a Save job.
      RecipeJob job = new RecipeJob(JobType.Save, m_strLastFile, m_strLastDescription, m_strLastLocation, m_bLastNormalized);
      InstallRecipeJob(job);
      return(0);
    } // AddLastSaveOrder

    //	AsyncRecipeTimer	
    //
    private void AsyncRecipeTimer(object myObject, EventArgs myEventArgs)
    {
      // disable timer if no orders are open...
      if (m_RecipeJobList.Count == 0)
      {
        // Turned off when idle; InstallRecipeJob turns it on again.
        m_RecipeTimer.Enabled = false;
        return;
      }

      // check for reentrance...
      if (m_bActive) return;
      m_bActive = true;

      // take one order from list...
      RecipeJob job = (RecipeJob)m_RecipeJobList[0];
      // Removed before processing, so a job that fails is not retried.
      m_RecipeJobList.RemoveAt(0);

      // Process Order...
      int		res = 0;
      string	path = null;
      bool		bSuccessFlag;
      Exception ex;

      // Each branch runs the order, resets its switch where there is one, notifies the job's
      // listener, and logs the outcome; listener exceptions only mark the outcome as failed.
      switch (job.Type)
      {
        case JobType.Get:
          // Depth 1 marks the top-level recipe; res is 0 on success, -1 if any member or
          // sub-recipe failed, -10 if the depth limit hit.
          res = ExecuteGetOrder(1, job.itemsFromCache);
          bSuccessFlag = (res == 0);
          try
          {
            // Resetting the switch to 0 lets the next set to non-zero start a new job;
            // OnInternalStateChange ignores the 0 written here.
            if (m_lReadItemHandle != 0)
              m_StateConnection.SetValue(m_lReadItemHandle, 0ul, ChangeSources.System);	// reset Read switch
            // Pushes the freshly read values to whatever is showing this recipe class.
            DAC.SysConti.RefreshRecipeValues(this);
            job.FireGetSetDone(this, new InternalRecipeGetSetDoneEventArgs(RecipeEvent.Get, res));
          }
          catch (Exception exc)
          {
            ex = exc;
            bSuccessFlag = false;
            Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", ex, "RecipeDefinition.RecipeRWDoneChain : Get", ex.Message);
          }
          RSC.SysConti.LogRecipeGet(Name, bSuccessFlag);
          break;

        case JobType.Set:
          // bForce true writes every member; the user-interface Change job below passes false.
          res = ExecuteSetOrder(true,1);
          bSuccessFlag = (res == 0);
          try
          {
            if (m_lWriteItemHandle != 0)
              m_StateConnection.SetValue(m_lWriteItemHandle, 0ul, ChangeSources.System);	// reset Write switch
            job.FireGetSetDone(this, new InternalRecipeGetSetDoneEventArgs(RecipeEvent.Set, res));
          }
          catch (Exception exc)
          {
            ex = exc;
            bSuccessFlag = false;
            Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", ex, "RecipeDefinition.RecipeRWDoneChain : Set", ex.Message);
          }
          RSC.SysConti.LogRecipeSet(Name, bSuccessFlag);
          break;

        case JobType.Change: // for user interface
          // A Change job has no switch to reset and writes no Set log entry.
          res = ExecuteSetOrder(false,1);
          try
          {
            job.FireGetSetDone(this, new InternalRecipeGetSetDoneEventArgs(RecipeEvent.Set, res));
          }
          catch (Exception exc)
          {
            ex = exc;
            Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", ex, "RecipeDefinition.RecipeRWDoneChain : Set Change", ex.Message);
          }
          break;

        case JobType.Load:
					// The LoadRecipeResults value is cast to int and 0 is taken as success.
					res = (int)LoadFile(job.strPath, job.strFile, job.bNormalized);
					bSuccessFlag = (res == 0);
					// Separately stored sub-recipes load their own files, using the file name just
					// loaded into the parent's file-name member; their results do not change res.
					if (!m_bSaveSubRecipes && SubRecipes != null && SubRecipes.Count > 0)
					{
						CRecipeMember recp;
						string strSubmemberName;
						foreach (CSubRecipe sr in SubRecipes.Values)
						{
							recp = (CRecipeMember)m_RecipeItems[sr.FileNameItem];
							// A sub-recipe whose file-name member was dropped in Connect is
							// skipped.
							if (recp == null)
								continue;
							// A non-string value gives a null file name here.
							strSubmemberName = recp.Value as string;
							sr.SubRecipe.LoadFile(job.strPath, strSubmemberName, job.bNormalized);
						}
					}
          if (res == 0)
          {
            if (m_bSaveThru || m_bSaveSPS)
            {
              m_strLastLocation = job.strPath;
              m_strLastFile = job.strFile;
              // The description is read back from the file just loaded so a later AddLastSaveOrder
              // can write it again.
              m_strLastDescription = GetRecipeFileDescription(job.strPath, job.strFile);
              m_bLastNormalized = job.bNormalized;
            }
            // The path reported to listeners is the job path, or the default recipe path when the
            // job gave none; it stays null on failure.
            path = (job.strPath != null && job.strPath.Length > 0) ? job.strPath : m_strPath;
          }

          try
          {
            if (m_lLoadItemHandle != 0)
              m_StateConnection.SetValue(m_lLoadItemHandle, 0ul, ChangeSources.System);	// reset Load switch
            DAC.SysConti.RefreshRecipeValues(this);
            job.FireLoadSaveDone(this, new InternalRecipeLoadSaveDoneEventArgs(RecipeEvent.Load, path, job.strFile, res));
          }
          catch (Exception exc)
          {
            ex = exc;
            bSuccessFlag = false;
            Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", ex, "RecipeDefinition.RecipeIODoneChain : Load", ex.Message);
          }
          RSC.SysConti.LogRecipeLoad(Name, job.strPath, job.strFile, bSuccessFlag);
          break;

        case JobType.Save:
          // The SaveRecipeResults value is cast to int, with 0 taken as success as for Load.
          res = (int)SaveFile(job.strPath, job.strFile, job.strDescription, job.bNormalized);
          bSuccessFlag = (res == 0);
          if (res == 0)
          {
            if (m_bSaveThru || m_bSaveSPS)
            {
              m_strLastLocation = job.strPath;
              m_strLastFile = job.strFile;
              // For saves the description comes from the job rather than from the file.
              m_strLastDescription = job.strDescription;
              m_bLastNormalized = job.bNormalized;
            }
            path = (job.strPath != null && job.strPath.Length > 0) ? job.strPath : m_strPath;
          }

          try
          {
            if (m_lSaveItemHandle != 0)
              m_StateConnection.SetValue(m_lSaveItemHandle, 0ul, ChangeSources.System);	// reset Save switch
            job.FireLoadSaveDone(this, new InternalRecipeLoadSaveDoneEventArgs(RecipeEvent.Save, path, job.strFile, res));
          }
          catch (Exception exc)
          {
            ex = exc;
            bSuccessFlag = false;
            Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", ex, "RecipeDefinition.RecipeIODoneChain : Save", ex.Message);
          }
          RSC.SysConti.LogRecipeSave(Name, job.strPath, job.strFile, job.strDescription, bSuccessFlag);
          break;
      }

      // Cleared so the next tick can take the next job.
      m_bActive = false;
    } // AsyncRecipeTimer

    //	ExecuteGetOrder
    //
    internal int ExecuteGetOrder(int nDeep, bool useItemCache)
    {
      // Starts at success and drops to -1 on the first failure, but every member and sub-recipe is
      // still read.
      int		res = 0;

      // check if nDeep is in valid range...
      if (nDeep > 2) // limit of nested recipes
        return(-10); // takes too long...

      foreach (CRecipeMember recp in m_RecipeItems.Values)
      {
        // Struct entries are skipped because their supporting members are in the table themselves
        // and are read individually.
        if (recp.IsStruct) 
          continue;
        if (!recp.ReadValue(useItemCache)) res = -1;
      }

      foreach (CSubRecipe rcp in m_SubRecipes.Values)
      {
        // Each sub-recipe reads its own members and nested sub-recipes one level deeper.
        if (rcp.SubRecipe.ExecuteGetOrder(nDeep+1,useItemCache) != 0) res = -1;
      }

      // The timestamp is updated even when some reads failed.
      m_dtLastChanged = TimeTools.Now;
      return(res);
    } // ExecuteGetOrder

    //	ExecuteSetOrder
    //
    internal int ExecuteSetOrder(bool bForce, int nDeep)
    {
      // If neither this recipe nor any direct sub-recipe holds a value, nothing is written; this
      // is logged and 0 is returned, so the caller sees success.
      if (CountRecipeValues() <= 0 && CountSubRecipeValues() <= 0)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UninitializedRecipeBuffer", Name);
        return(0);
      }

      int		res = 0;

      // check if nDeep is in valid range...
      if (nDeep > 10) // limit of nested recipes
        return(-10); // takes too long...

      foreach (CRecipeMember recp in m_RecipeItems.Values)
      {
        // Unlike ExecuteGetOrder, struct entries are not skipped here; each member's WriteValue
        // decides what to do with bForce.
        if (!recp.WriteValue(bForce)) res = -1;
      }

      foreach (CSubRecipe rcp in m_SubRecipes.Values)
      {
        if (rcp.SubRecipe.ExecuteSetOrder(bForce,nDeep+1) != 0) res = -1;
      }

      return(res);
    } // ExecuteSetOrder


		/// <summary>
		/// Builds "&lt;path&gt;\&lt;name&gt;.R&lt;ext&gt;" from strDefaultPath; for example
		/// "C:\Rec\", "A", "xyz" gives "C:\Rec\A.Rxyz". An empty string comes back when
		/// SC.StopReading is set or the name escapes the folder.
		/// </summary>
		internal string AssembleRecipeFilename(string strDefaultPath, string strLocation, string strName, string strExt)
    {
			if(SC.StopReading)	// project status
        return string.Empty;

      string strFile;
      string strPath = strDefaultPath;
      // The base path goes through FileTools.EnsurePath before it is joined.
      strPath = FileTools.EnsurePath(strPath);
      // With an empty path the bare name "A.Rxyz" is returned and later resolved against the
      // current directory.
      if (strPath.Length > 0)
      {
        // Avoids a doubled separator when the path already ends in a backslash.
        if (strPath.EndsWith(@"\"))
          strFile = string.Format(@"{0}{1}.R{2}", strPath, strName, strExt);
        else
          strFile = string.Format(@"{0}\{1}.R{2}", strPath, strName, strExt);
      }
      else
        strFile = string.Format("{0}.R{1}", strName, strExt);
      // Names like "..\Other\A" resolve outside the folder and are refused; callers then work with
      // an empty file name.
      if (!IsInsideFolder(strPath, strFile))
        return string.Empty;
      return strFile;
    } // AssembleRecipeFilename

    /// <summary>
    /// Resolves both paths with Path.GetFullPath and checks that the file lies under the folder.
    /// </summary>
    private static bool IsInsideFolder(string strFolder, string strFile)
    {
      try
      {
        // An empty folder means the current directory.
        string strBase = Path.GetFullPath(strFolder.Length > 0 ? strFolder : ".");
        // The trailing separator keeps "C:\Rec" from matching "C:\Recipes\A.Rxyz".
        if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
          strBase += Path.DirectorySeparatorChar;
        string strFull = Path.GetFullPath(strFile);
        // Comparison ignores case, matching Windows file name behavior.
        return strFull.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception)
      {
        // Paths that GetFullPath rejects, such as names with invalid characters, count as outside.
        return false;
      }
    } // IsInsideFolder

    /// <summary>
    /// Returns member names in the order the SortRecipeMembers comparer gives, leaving out struct
    /// entries unless includingStruct is true.
    /// </summary>
    internal string[] EnumRecipeMembers(bool includingStruct)
    {
      List<string> membersList = new List<string>();

      // The values are copied first, so sorting leaves the Hashtable untouched.
      ArrayList sortedItems = new ArrayList(m_RecipeItems.Values);
      sortedItems.Sort(new SortRecipeMembers());

      foreach (CRecipeMember item in sortedItems)
      {
        // if item is struct, ignore it, because only supporting members shall be accessed
        if (!item.IsStruct || includingStruct)
          membersList.Add(item.Name);
      }

      return membersList.ToArray();
    } // EnumRecipeMembers

    /// <summary>
    /// Uses the Hashtable as a set of names, ignoring names already present.
    /// </summary>
    private void CopyItemsToHashtable(string[] strItems, Hashtable htItems)
    {
      string strItem;
      foreach (string item in strItems)
      {
        strItem = item as string;
        if(!htItems.ContainsKey(strItem))
          htItems.Add(strItem, null);
      }
    }

    /// <summary>
    /// Merges this recipe's member names with those of its direct sub-recipes without duplicates
    /// and returns the count; recipeItems stays null when the count is 0.
    /// </summary>
    internal int EnumRecipeMembersIncludingSubs(bool includingStruct, out string[] recipeItems)
    {
      recipeItems = null;
      Hashtable itemHashTable = new Hashtable();
      string[] items = EnumRecipeMembers(includingStruct);
      CopyItemsToHashtable(items, itemHashTable);

      // Sub-recipe names are included only when sub-recipes are saved inline; otherwise only this
      // recipe's own members, including the file-name members, are listed.
      if (m_bSaveSubRecipes && SubRecipes != null && SubRecipes.Count > 0)
      {
        foreach (CSubRecipe subrecipe in SubRecipes.Values)
        {
          items = subrecipe.SubRecipe.EnumRecipeMembers(includingStruct);
          CopyItemsToHashtable(items, itemHashTable);
        }
      }
      if (itemHashTable.Count > 0)
      {
        recipeItems = new string[itemHashTable.Count];
        // The result follows Hashtable key order, so the sorted order from EnumRecipeMembers is
        // not kept.
        itemHashTable.Keys.CopyTo(recipeItems, 0);
      }
      return recipeItems != null ? recipeItems.Length : 0;
    } // EnumRecipeMembersIncludingSubs

    /// <summary>
    /// Checks this recipe's members, then asks each sub-recipe, which checks its own sub-recipes in
    /// turn, so any nesting depth is searched.
    /// </summary>
    internal bool IsMember(string strItemToTest)
    {
      if(m_RecipeItems != null && m_RecipeItems.Count > 0)
      {
        if(m_RecipeItems.ContainsKey(strItemToTest))
          return true;
      }

      foreach(CSubRecipe subRecipe in SubRecipes.Values)
      {
        if(subRecipe.SubRecipe.IsMember(strItemToTest))
          return true;
      }

      return false;
    } // IsMember

    /// <summary>
    /// Fills Values and bResults in step with strItemIDs and returns true if at least one value was
    /// found.
    /// </summary>
    internal bool GetRecipeValues(string[] strItemIDs, out object[] Values, out bool[] bResults)
    {
      int		nItems = strItemIDs.Length;
      Values = new object[nItems];
      bResults = new bool[nItems];

      bool		bFlag = false;  // true if any data is read
      bool		bError = false; // did the system really wrote the data yet ???

      for (int i=0; i<nItems; i++)
      {
        // Looks in this recipe first, then in the member tables of the direct sub-recipes, taking
        // the first match; deeper levels are not searched.
        CRecipeMember	recp = (CRecipeMember)m_RecipeItems[strItemIDs[i]];
        if(recp == null)
        {
          if(m_SubRecipes!=null && m_SubRecipes.Count>0)
          {
            foreach(CSubRecipe subrecipe in m_SubRecipes.Values)
            {
              recp = (CRecipeMember)subrecipe.SubRecipe.m_RecipeItems[strItemIDs[i]];
              if(recp != null)
                break;
            }
          }
        }
        // Struct entries and unknown names give false with a null value.
        if (recp != null && !recp.IsStruct)
        {
          Values[i] = recp.Value;
          // A known member without a value yet is reported false, and one log entry is written
          // after the loop for all of them.
          if (Values[i] != null)
          {
            bResults[i] = true;
            bFlag = true;
          }
          else
            bError = true;
        }
        else
        {
          bResults[i] = false;
        }
      }
      
      if (bError) Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UninitializedRecipeBuffer", Name);
      return(bFlag);
    } // GetRecipeValues

    /// <summary>
    /// Finds the member the same way as GetRecipeValues, logs the old and new value, then assigns;
    /// returns false when the name is unknown.
    /// </summary>
    private bool SendChangesToRecipeMembers(string itemID, object newValue)
    {
      CRecipeMember recp = (CRecipeMember)m_RecipeItems[itemID];
      if (recp == null)
      {
        if(m_SubRecipes != null && m_SubRecipes.Count > 0)
        {
          foreach(CSubRecipe subrecipe in m_SubRecipes.Values)
          {
            recp = (CRecipeMember)subrecipe.SubRecipe.m_RecipeItems[itemID];
            if(recp != null)
              break;
          }
        }
      }
      if (recp != null)
      {
        RSC.SysConti.LogRecipeValueChange(itemID, recp.Value, newValue);
        recp.Value = newValue;
        return (true);
      }
      return (false);
    } // SendChangesToRecipeMembers
    
    /// <summary>
    /// Expects Values to be at least as long as strItemIDs; the method returns true regardless, and
    /// bResults tells which items matched.
    /// </summary>
    internal bool SetRecipeValues(string[] strItemIDs, object[] Values, out bool[] bResults)
    {
      int		nItems = strItemIDs.Length;
      bResults = new bool[nItems];

      for (int i=0; i<nItems; i++)
      {
        bResults[i] = false;
        if (SendChangesToRecipeMembers(strItemIDs[i], Values[i])) bResults[i] = true;

        // An array value is also sent element by element to indexed member names, so a match on
        // either the whole array or any element makes the result true.
        if (Values[i] is System.Array)
        {
          for (int j=0; j<(Values[i] as System.Array).Length; j++)
          {
            string strItem = (string)strItemIDs[i];
            // The index is placed inside an existing "<...>" suffix or appended as a new one;
            // "Arr" with index 2 gives "Arr<[2]>", "Arr<x>" gives "Arr<x[2]>".
            if (strItem.EndsWith(">"))
              strItem = strItem.Insert(strItem.Length-1, string.Format(@"[{0}]", j));
            else
              strItem = strItem + string.Format(@"<[{0}]>", j);

            object val = (Values[i] as System.Array).GetValue(j);
            if (SendChangesToRecipeMembers(strItem, val)) bResults[i] = true;
          }
        }
      }
      return(true);
    } // SetRecipeValues

    /// <summary>
    /// Same as the overload above, then optionally pushes the new values to data access.
    /// </summary>
    internal bool SetRecipeValues(bool bUpdateItems, string[] strItemIDs, object[] Values, out bool[] bResults)
    {
      bool		bFlag;

      bFlag = SetRecipeValues(strItemIDs, Values, out bResults);

      if (bUpdateItems == false)
        return(bFlag);

      // The first overload returns true, so the refresh runs whenever bUpdateItems is true.
      if (bFlag)
      {
				DataAccessManager	SysConti = DAC.SysConti;
				// The change is tagged as coming from the application.
				SysConti.RefreshRecipeValues(strItemIDs, Values, bResults,  ChangeSources.Application);
      }

      return(bFlag);
    } // SetRecipeValues

    internal bool IsEditing
    {
      // Asks data access whether this recipe class is being edited, by Name.
      get {return(DAC.SysConti.IsEditingRecipeClass(Name));}
    }

    /// <summary>
    /// decode and sets recipe values from file
    /// </summary>
    /// <param name="strPath">absolute path to file directoy; may left empty</param>
    /// <param name="strFile">file name (without path and extension)</param>
    /// <param name="bNormalized">determines if values shall be normalized</param>
    /// <returns>determines success or error code</returns>
    internal LoadRecipeResults LoadFile(string strPath, string strFile, bool bNormalized) 
    {
      // When SC.StopReading is set the load is reported as FileNotFound.
      if(SC.StopReading)	// project status
        return LoadRecipeResults.FileNotFound;

      System.Xml.XmlTextReader	reader;
      // The full name is built from m_strPath, strFile and m_strExt by AssembleRecipeFilename.
      string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);

      try
      {
        reader = new XmlTextReader(strFileName);
        // With no resolver, external DTDs and entities are not fetched while parsing.
        reader.XmlResolver = null;
        // MoveToContent makes the reader touch the file, so a missing file or a bad prolog shows
        // up in these catch blocks.
        reader.MoveToContent();
      }
      catch (FileNotFoundException exfnf)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
        // Missing files are logged as informational, since asking for a file that does not exist
        // is an expected case.
        return LoadRecipeResults.FileNotFound;
      }
      catch (XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.LoadError", strFileName, exc.Message);
        return LoadRecipeResults.FileCorrupted;
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.LoadError", strFileName, ex.Message);
        return LoadRecipeResults.FileCorrupted;
      }
      reader.WhitespaceHandling = WhitespaceHandling.None;

      // The file must contain an element named after this recipe; FindXMLNode leaves the reader on
      // it for LoadRecipe.
      if (!XMLTools.FindXMLNode(reader, m_strName))
      {
        return LoadRecipeResults.FileCorrupted;
      }
      // LoadRecipe's own result is not checked; Succeeded is returned once the recipe element was
      // found.
      LoadRecipe(reader, bNormalized);
      reader.Close();
      return LoadRecipeResults.Succeeded;
    } // LoadFile

    /// <summary>
    /// Reads the requested values from a recipe file without touching the members; results and
    /// recipeValues line up with strItemIDs.
    /// </summary>
    internal LoadRecipeResults GetValuesFromFile(string strPath, string strFile, string[] strItemIDs, bool bNormalized, out object[] recipeValues, out bool[] results)
    {
      results = null;
      recipeValues = null;
      // An empty request succeeds with both out arrays null.
      if(strItemIDs.Length <= 0)
        return LoadRecipeResults.Succeeded;

      System.Xml.XmlTextReader	reader;
      string	strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);

      int itemCount = strItemIDs.Length;
      // These arrays are what the caller gets on an early failure return; on success GetFileValues
      // replaces them.
      results = new bool[itemCount];
      recipeValues = new object[itemCount];
      for(int i=0; i<itemCount; ++i)
      {
        results[i] = false;
        recipeValues[i] = null;
      }

      try
      {
        reader = new XmlTextReader(strFileName);
        reader.XmlResolver = null;
        reader.MoveToContent();
      }
      catch (FileNotFoundException exfnf)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
        return LoadRecipeResults.FileNotFound;
      }
      catch (XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.LoadError", strFileName, exc.Message);
        return LoadRecipeResults.FileCorrupted;
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Recipe.LoadError", strFileName, ex.Message);
        return LoadRecipeResults.FileCorrupted;
      }
      reader.WhitespaceHandling = WhitespaceHandling.None;

      // As in LoadFile, a file without this recipe's element counts as corrupted.
      if (!XMLTools.FindXMLNode(reader, m_strName))
      {
        return LoadRecipeResults.FileCorrupted;
      }
      GetFileValues(reader, strItemIDs, bNormalized, out recipeValues, out results);
      reader.Close();
      return LoadRecipeResults.Succeeded;
    }

    /// <summary>
    /// Reports the problems found by the last LoadRecipe as parallel arrays of item names and error
    /// codes, including those of sub-recipes, whose lists are appended after this recipe's.
    /// </summary>
    internal void GetFailedItems(out string[] items, out RecipeErrorCode[] errors)
    {
      List<RecipeErrorCode> errorList = new List<RecipeErrorCode>();
      List<string> itemList = new List<string>();

      {
        RecipeErrorCode[] itemErrors = null;

        // Names in the file that are not members get NoMember.
        itemList.AddRange(_itemsRemovedFromRecipe);
        itemErrors = new RecipeErrorCode[_itemsRemovedFromRecipe.Count];
        for(int i=0; i<itemErrors.Length; ++i)
          itemErrors[i] = RecipeErrorCode.NoMember;
        errorList.AddRange(itemErrors);

        // Members that got no value from the file get MemberNotFound.
        itemList.AddRange(_itemsNotInRecipeFile);
        itemErrors = new RecipeErrorCode[_itemsNotInRecipeFile.Count];
        for (int i = 0; i < itemErrors.Length; ++i)
          itemErrors[i] = RecipeErrorCode.MemberNotFound;
        errorList.AddRange(itemErrors);

        foreach (CSubRecipe subRecipes in SubRecipes.Values)
        {
          string[] _items;
          RecipeErrorCode[] _errors;
          subRecipes.SubRecipe.GetFailedItems(out _items, out _errors);
          itemList.AddRange(_items);
          errorList.AddRange(_errors);
        }
      }
      errors = errorList.ToArray();
      items = itemList.ToArray();
    }

    /// <summary>
    /// Reads one recipe element (the reader stands on it) into the members, notes and diary,
    /// recursing into inline sub-recipes; returns 0, or -1 when reading is stopped.
    /// </summary>
    internal int LoadRecipe(XmlTextReader reader, bool bNormalized)
    {
			if(SC.StopReading)	// project status
        return 0;

      double			dRatio = 1.0;
      
      if(SC.StopReading)	// project status
        return -1;

      // Calculate standard value from actual value...
      double d;
      if (bNormalized && m_dftNormValue != 0 && m_strSetItem != null && m_strSetItem.Length > 0)
      {
        d = Convert.ToDouble(m_AppService.GetItemValue(m_strSetItem, false));
        dRatio = d / m_dftNormValue;
      }
      
      // Notes and diary in memory are replaced by the file's content; a file without those
      // sections leaves them empty.
      m_Diary.Clear();
      m_Notes.Clear();
      m_dtLastChanged = XMLTools.ReadDTAttribute(reader, "LastChange");

      int							nStartDepth;
      CRecipeMember		cKeyItem;
      CRecipeDefinition.ChangeDef	cChange;
      CRecipeDefinition.NoteDef		cNote;
      CSubRecipe					cSubr;
      string						strItemID;

      //	read subnodes...
      nStartDepth = reader.Depth;

      // Walks the direct children of the recipe element; each section has its own inner loop.
      while (reader.Read() && reader.Depth > nStartDepth)
      {
        if(SC.StopReading)	// project status
          return -1;

        // Values...
        if (reader.Name == "Values" && !reader.IsEmptyElement)
        {
          // The failure lists are reset only when a Values section is present, so GetFailedItems
          // keeps old results for files without one.
          _itemsRemovedFromRecipe.Clear();
          _itemsNotInRecipeFile.Clear();

          int saveDepth = reader.Depth;
          // The EndElement test stops the inner loop at the closing "Values" tag.
          while (reader.Read() && reader.Depth > saveDepth && reader.NodeType != XmlNodeType.EndElement)
          {
            if (SC.StopReading)	// project status
            {
              break;
            }

            if (reader.Name == "Value")
            {
              strItemID = reader.GetAttribute("Item");
              cKeyItem = (CRecipeMember)m_RecipeItems[strItemID];
              if (cKeyItem != null) 
                cKeyItem.SetValueFromFile(XMLTools.GetAttributeObject(reader, "Rec", dRatio));
              else
                _itemsRemovedFromRecipe.Add(strItemID);
            }
          }
					// GetAndResetChangedFromFile reports whether SetValueFromFile ran since the
					// last check and clears the flag, which finds members the file did not
					// mention.
					foreach (CRecipeMember recpMember in m_RecipeItems.Values)
					{
						if(!recpMember.GetAndResetChangedFromFile())
							_itemsNotInRecipeFile.Add(recpMember.Name);
					}
        }
        // Notes...
        else if (reader.Name == "Notes" && !reader.IsEmptyElement)
        {
          int saveDepth = reader.Depth;
          // Note IDs restart at 1 in file order.
          m_uiNextUniqueNoteID = 0;

          while (reader.Read() && reader.Depth > saveDepth && reader.NodeType != XmlNodeType.EndElement)
          {
            if (SC.StopReading)	// project status
            {
              break;
            }

            if (reader.Name == "Note")
            {
              cNote = new CRecipeDefinition.NoteDef();
              cNote.uiNoteID = ++m_uiNextUniqueNoteID;
              cNote.strUser = XMLTools.ReadStringAttribute(reader, "User", "");
              cNote.dtTimeStamp = XMLTools.ReadDTAttribute(reader, "Time");
              cNote.strNote = XMLTools.ReadStringAttribute(reader, "Text", "");
              m_Notes.Add(cNote.uiNoteID, cNote);
            }
          }
        }
        // Changes...
        else if (reader.Name == "Changes" && !reader.IsEmptyElement)
        {
          int saveDepth = reader.Depth;
          while (reader.Read() && reader.Depth > saveDepth && reader.NodeType != XmlNodeType.EndElement)
          {
            if (SC.StopReading)	// project status
            {
              break;
            }

            if (reader.Name == "Change")
            {
              cChange = new ChangeDef();
              cChange.strItemID = XMLTools.ReadStringAttribute(reader, "ItemID", "");
              cChange.strUser = XMLTools.ReadStringAttribute(reader, "User", "");
              cChange.dtTimeStamp = XMLTools.ReadDTAttribute(reader, "Time");
              // Diary old and new values use ratio 1, so they are never normalized.
              cChange.OldValue = XMLTools.GetAttributeObject(reader, "Old", 1);
              cChange.NewValue = XMLTools.GetAttributeObject(reader, "New", 1);
              m_Diary.Add(cChange);
            }
          }
        }
        // Subrecipes...
        else if (reader.Name == "SubRecipes" && !reader.IsEmptyElement)
        {
          int saveDepth = reader.Depth;
          while (reader.Read() && reader.Depth > saveDepth)
          {
            if (SC.StopReading)	// project status
              break;

            // A child element named like a sub-recipe is loaded by that sub-recipe with the same
            // reader; it computes its own ratio from its own standard value.
            cSubr = (CSubRecipe)m_SubRecipes[reader.Name];
            if (cSubr != null)
              cSubr.SubRecipe.LoadRecipe(reader, bNormalized);
            else
              XMLTools.SkipXMLTree(reader);
          }
        }
      }

      return (0);
    } // LoadRecipe

    /// <summary>
    /// Works like LoadRecipe but copies matching values into arrays aligned with strItemIDs instead
    /// of into members.
    /// </summary>
    internal void GetFileValues(XmlTextReader reader, string[] strItemIDs, bool bNormalized, out object[] recipeValues, out bool[] results)
    {
      double			dRatio = 1.0;
      // A list copy gives IndexOf; with duplicate IDs in the request only the first position is
      // filled.
      List<string>  requestItems = new List<string>(strItemIDs);
      int itemCount = strItemIDs.Length;
      results = new bool[itemCount];
      recipeValues = new object[itemCount];
      for (int i = 0; i < itemCount; ++i)
      {
        results[i] = false;
        recipeValues[i] = null;
      }

      // Calculate standard value from actual value...
      double d;
      // Same ratio as LoadRecipe: set item value divided by the standard value.
      if (bNormalized && m_dftNormValue != 0 && m_strSetItem != null && m_strSetItem.Length > 0)
      {
        d = Convert.ToDouble(m_AppService.GetItemValue(m_strSetItem, false));
        dRatio = d / m_dftNormValue;
      }

      //	read subnodes...
      int nStartDepth = reader.Depth;

      while (reader.Read() && reader.Depth > nStartDepth)
      {
        if (SC.StopReading)	// project status
          return;

        // Values...
        if (reader.Name == "Values" && !reader.IsEmptyElement)
        {
          int saveDepth = reader.Depth;
          while (reader.Read() && reader.Depth > saveDepth && reader.NodeType != XmlNodeType.EndElement)
          {
            if (SC.StopReading)	// project status
            {
              break;
            }

            if (reader.Name == "Value")
            {
              string itemID = reader.GetAttribute("Item");
              int idx = requestItems.IndexOf(itemID);
              if (idx >= 0) 
              {
                recipeValues[idx]=XMLTools.GetAttributeObject(reader, "Rec", dRatio);
                results[idx] = true;
              }
            }
          }
        }
        else if (reader.Name == "SubRecipes" && !reader.IsEmptyElement)
        {
          int saveDepth = reader.Depth;
          while (reader.Read() && reader.Depth > saveDepth)
          {
            if (SC.StopReading)	// project status
              break;

            CSubRecipe cSubr = (CSubRecipe)m_SubRecipes[reader.Name];
            if (cSubr != null)
            {
              object[] subValues;
              bool[] subResults;
              // The sub-recipe receives the same ID list, so its result indices line up with this
              // recipe's.
              cSubr.SubRecipe.GetFileValues(reader, strItemIDs, bNormalized, out subValues, out subResults);
              for (int i = 0; i < itemCount; ++i)
              {
                // A value found in a sub-recipe overwrites one found earlier for the same ID.
                if (subResults[i])
                {
                  recipeValues[i] = subValues[i];
                  results[i] = true;
                }
              }
            }
            else
              XMLTools.SkipXMLTree(reader);
          }
        }
      }
    }

    /// <summary>
    /// Sums the non-null member values of the direct sub-recipes only; deeper levels are not
    /// counted.
    /// </summary>
    internal int CountSubRecipeValues()
    {
      if (m_SubRecipes == null || m_SubRecipes.Count == 0)
        return 0;

      int nCount = 0;
      foreach (CSubRecipe subr in m_SubRecipes.Values)
        nCount = nCount + subr.SubRecipe.CountRecipeValues();

      return (nCount);
    } // CountSubRecipeValues

    /// <summary>
    /// Counts members whose Value is not null, struct entries included; 0 means nothing has been
    /// read or loaded yet.
    /// </summary>
    internal int CountRecipeValues()
    {
      if (m_RecipeItems == null || m_RecipeItems.Count == 0)
        return 0;

      int nCount = 0;
      foreach (CRecipeMember rcp in m_RecipeItems.Values)
      {
        if (rcp.Value != null)
          nCount++;
      }
      return (nCount);
    } // CountRecipeValues


    /// <summary>
    /// True when MaxFiles is positive and the folder already holds that many "*.R&lt;ext&gt;"
    /// files; with MaxFiles 5 and 5 files the limit is reached.
    /// </summary>
    private bool ExceedMaxFiles()
    {
      if (MaxFiles <= 0)
        return false;

      DirectoryInfo		dirinfo = new DirectoryInfo(m_strPath);
      FileInfo[]			filenames = dirinfo.GetFiles("*.R"+m_strExt);
      return (filenames.Length >= MaxFiles);
    }

    /// <summary>
    /// Saves recipe to file
    /// </summary>
    /// <param name="strPath">absolute path to file directoy; may left empty</param>
    /// <param name="strFile">file name (without path and extension)</param>
    /// <param name="strDescription">some descriptive text</param>
    /// <param name="bNormalized">determines if values shall be normalized</param>
    /// <returns>determines success or error code</returns>
    internal SaveRecipeResults SaveFile(string strPath, string strFile, string strDescription, bool bNormalized) 
    {
			// When SC.StopWriting is set the save reports InternalError.
			if(SC.StopWriting)	// project status
        return SaveRecipeResults.InternalError;

      int			members = CountRecipeValues();
      int			subrecipes = CountSubRecipeValues();
      // Saving an empty buffer would write a file without values, so it is refused and logged.
      if ( (members == 0) && (subrecipes == 0) )
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.UninitializedRecipeBuffer", Name);
        return(SaveRecipeResults.InternalError);
      }

      SaveRecipeResults	nResult = SaveRecipeResults.Succeeded;

      string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      // The file limit applies only to new files; overwriting an existing recipe is allowed even
      // at the limit.
      if (!File.Exists(strFileName))
      {
        if (ExceedMaxFiles())
        {
          return SaveRecipeResults.ExceededMaxFiles;
        }
      }

      // Create new file, open for writing...
      System.Xml.XmlTextWriter	writer;
      try
      {
        // XmlTextWriter creates the file, replacing an existing one.
        writer = new System.Xml.XmlTextWriter(strFileName, Encoding.UTF8);
      }
      catch (System.Xml.XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.SaveError", strFileName, exc.Message);
        return SaveRecipeResults.FileNotCreated;
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.SaveError", strFileName, ex.Message);
        return SaveRecipeResults.FileNotCreated;		  
      }
      
      if (writer == null)
        return SaveRecipeResults.FileNotCreated;			

      writer.Formatting = Formatting.Indented;
      writer.Indentation = 1;
      writer.IndentChar = '\t';

      // Root element of every recipe file; LoadFile and the readers find the recipe element below
      // it by name.
      writer.WriteStartElement("MelveLorRecipefile");
      writer.WriteComment("1.0");

      // The writer is closed after SaveRecipe returns, whatever result it gives.
      nResult = SaveRecipe(writer, strDescription, bNormalized, 1);

      writer.WriteEndElement();

      writer.Flush();
      writer.Close();
      return(nResult);
    } // SaveFile

    /// <summary>
    /// Writes this recipe's element with values, notes, diary and, if enabled, sub-recipes; nDeep
    /// limits nesting to ten levels.
    /// </summary>
    internal SaveRecipeResults SaveRecipe(System.Xml.XmlTextWriter writer, string strDescription, bool bNormalized, int nDeep)
    {
      double			dRatio = 1.0;

      // have a moment of savety...
      m_dtLastChanged = TimeTools.Now;

      // check if nDeep is in valid range...
      if (nDeep > 10) // limit of nested recipes
        return(SaveRecipeResults.InternalError); // takes too long...

      // Calculate standard value from actual value...
      double d;
      // Same ratio as on load, so values are stored relative to the current set item.
      if (bNormalized && m_dftNormValue != 0 && m_strSetItem != null && m_strSetItem.Length > 0)
      {
        d = Convert.ToDouble(m_AppService.GetItemValue(m_strSetItem, false));
        dRatio = d / m_dftNormValue;
      }

			if(SC.StopWriting)	// project status
        return SaveRecipeResults.InternalError;

      // The element name must match the recipe name, because loading finds the section with
      // FindXMLNode on m_strName.
      writer.WriteStartElement(m_strName);
      string	strUser = "";
			// Without a logged-in user the User attribute is empty.
			if(UserManager.CurrentUser != null)
	      strUser = UserManager.CurrentUser.Name;
      XMLTools.WriteStringAttribute(writer, "User", strUser, "");
      XMLTools.WriteStringAttribute(writer, "Description", strDescription);
      XMLTools.WriteDTAttribute(writer, "LastChange", m_dtLastChanged, DateTime.MinValue);

      // Values...
      int members = CountRecipeValues();
      if (members > 0)
      {
        writer.WriteStartElement("Values");
        XMLTools.WriteIntAttribute(writer, "Count", members, 0);
        foreach (CRecipeMember recp in m_RecipeItems.Values)
        {
          if(SC.StopWriting)
            break;
          // Struct entries and members without a value are not written; their supporting members
          // carry the data.
          if (recp.IsStruct || recp.Value == null)
            continue;	// no structures or dynamic array

          writer.WriteStartElement("Value");
          XMLTools.WriteStringAttribute(writer, "Item", recp.Name, "");
          XMLTools.WriteAttributeObject(writer, "Rec", recp.Value, dRatio);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }

      if(SC.StopWriting)	// project status
        return SaveRecipeResults.InternalError;

      // Notes...
      if (m_Notes.Count > 0)
      {
        writer.WriteStartElement("Notes");
        XMLTools.WriteIntAttribute(writer, "Count", m_Notes.Count, m_Notes.Count+1);
        // Note IDs are not written; LoadRecipe numbers the notes again from 1.
        foreach (NoteDef note in m_Notes.Values)
        {
          if(SC.StopWriting)
            break;
          writer.WriteStartElement("Note");
          XMLTools.WriteStringAttribute(writer, "User", note.strUser, "");
          XMLTools.WriteDTAttribute(writer, "Time", note.dtTimeStamp, DateTime.MinValue);
          XMLTools.WriteStringAttribute(writer, "Text", note.strNote, "");
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
			if(SC.StopWriting)	// project status
        return SaveRecipeResults.InternalError;

      // Changes...
      if (m_Diary.Count > 0)
      {
        writer.WriteStartElement("Changes");
        XMLTools.WriteIntAttribute(writer, "Count", m_Diary.Count, m_Diary.Count+1);
        foreach (ChangeDef change in m_Diary)
        {
          if(SC.StopWriting)
            break;
          writer.WriteStartElement("Change");
          XMLTools.WriteStringAttribute(writer, "ItemID", change.strItemID, "");
          XMLTools.WriteStringAttribute(writer, "User", change.strUser, "");
          XMLTools.WriteDTAttribute(writer, "Time", change.dtTimeStamp, DateTime.MinValue);
          // Diary values are written with ratio 1, matching how LoadRecipe reads them back.
          XMLTools.WriteAttributeObject(writer, "Old", change.OldValue, 1);
          XMLTools.WriteAttributeObject(writer, "New", change.NewValue, 1);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }

      // Subrecipes...
      if (m_bSaveSubRecipes)
      {
        if (m_SubRecipes.Count > 0)
        {
          writer.WriteStartElement("SubRecipes");
          XMLTools.WriteIntAttribute(writer, "Count", m_SubRecipes.Count, 0);
          foreach (CSubRecipe subr in m_SubRecipes.Values)
          {
            if(SC.StopWriting)
              break;
            string strSubDescription = null;
            // Each inline sub-recipe gets the current value of the description item as its
            // description.
            if (m_strDescriptionItem != null && m_strDescriptionItem.Length > 0)
              strSubDescription = m_AppService.GetItemValue(m_strDescriptionItem, false) as string;

            // The sub-recipe's result is not checked; it writes its own element into the same
            // writer one level deeper.
            subr.SubRecipe.SaveRecipe(writer, strSubDescription, bNormalized, nDeep + 1);
          }
          writer.WriteEndElement();
        }
      }
			if(SC.StopWriting)	// project status
        return SaveRecipeResults.InternalError;

      // Closes the recipe element opened above.
      writer.WriteEndElement();
      return SaveRecipeResults.Succeeded;
    } // SaveRecipe

    /// <summary>
    /// Does nothing when SC.StopWriting is set; otherwise File.Delete ignores a missing file but
    /// throws for other problems.
    /// </summary>
    internal void DeleteFile(string strPath, string strFile) 
    {
			if(SC.StopWriting)	// project status
        return ;

      string	strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      File.Delete(strFileName);
    } // DeleteFile

    /// <summary>
    /// Builds the name from m_strPath like LoadFile and checks whether the file exists; false while
    /// SC.StopReading is set.
    /// </summary>
    internal bool IsExistingFile(string strPath, string strFile) 
    {
			if(SC.StopReading)	// project status
        return false;

      string	strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      return(File.Exists(strFileName));
    } // IsExistingFile
    /// <summary>
    /// Accepts a full or partial file name; for example "C:\R\A.Rxyz" with Extension "xyz" splits
    /// into "C:\R", "A" and "xyz", while a bare "A" uses RecipePath and Extension.
    /// </summary>
    internal bool IsExistingFile(string strFile) 
    {
			if(SC.StopReading)	// project status
        return false;

      string	strPath = "";
      string strName = "";
      string strExt = "";
      // If Path rejects the name, the empty defaults stay and the fallbacks below fill them.
      try
      {
        strPath = Path.GetDirectoryName(strFile);
        strName= Path.GetFileNameWithoutExtension(strFile);
        strExt= Path.GetExtension(strFile);
      }
      catch (Exception)
      {
      }
      
      if (strPath == null || strPath.Length == 0) strPath = RecipePath;
      if (strPath == null) strPath = "";
      // ".R<ext>" maps back to the bare extension; any other extension loses only its dot, so
      // "A.foo" is tested as "A.Rfoo".
      if (strExt == null || strExt.Length == 0) strExt = Extension;
      else if (string.Equals(strExt, ".R" + Extension, StringComparison.OrdinalIgnoreCase)) strExt = Extension;
      else strExt = strExt.Substring(1);
      // With no name part, the whole input is used as the name.
      if (strName == null || strName.Length == 0) strName = strFile;

      // The split-off directory, or RecipePath, is used as the base folder.
      string strFileName = AssembleRecipeFilename(strPath, strPath, strName, strExt);
      return(File.Exists(strFileName));
    } // IsExistingFile
		/// <summary>
		/// Returns the User attribute of this recipe's element in the file, or "" when the file or
		/// element is missing.
		/// </summary>
		internal string WhoSavedFile(string strPath, string strFile) 
    {
			if(SC.StopReading)	// project status
        return string.Empty;

      string	strUser = "";

      string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      System.Xml.XmlTextReader	reader;
      try
      {
        reader = new XmlTextReader(strFileName);
        reader.XmlResolver = null;
        reader.MoveToContent();
      }
      catch (FileNotFoundException exfnf)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
        return("");
      }
      catch (XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecUserError", strFileName, exc.Message);
        return("");
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecUserError", strFileName, ex.Message);
        return("");
      }
      reader.WhitespaceHandling = WhitespaceHandling.None;

      if (XMLTools.FindXMLNode(reader, m_strName))
        strUser = XMLTools.ReadStringAttribute(reader, "User", "");

      reader.Close();
      return(strUser);
    } // WhoSavedFile

    /// <summary>
    /// Returns the "LastChange" attribute of this recipe's element, or DateTime.MinValue when the
    /// file cannot be read.
    /// </summary>
    internal DateTime GetTimeOfLastChange(string strPath, string strFile)
    {
			if(SC.StopReading)	// project status
        return DateTime.MinValue;

      DateTime	dtTimeOfLastChange = DateTime.MinValue;

      string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      System.Xml.XmlTextReader	reader;
      try
      {
        reader = new XmlTextReader(strFileName);
        reader.XmlResolver = null;
        reader.MoveToContent();
      }
      catch (FileNotFoundException exfnf)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
        return dtTimeOfLastChange;
      }
      catch (XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecUserError", strFileName, exc.Message);
        return dtTimeOfLastChange;
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecUserError", strFileName, ex.Message);
        return dtTimeOfLastChange;
      }
      reader.WhitespaceHandling = WhitespaceHandling.None;

      if (XMLTools.FindXMLNode(reader, m_strName))
        dtTimeOfLastChange = XMLTools.ReadDTAttribute(reader, "LastChange");

      reader.Close();
      return(dtTimeOfLastChange);
    } // GetTimeOfLastChange

    /// <summary>
    /// Returns the "Description" attribute of this recipe's element, or "" on failure; the Load job
    /// uses it to remember the last description.
    /// </summary>
    internal string GetRecipeFileDescription(string strPath, string strFile)
    {
			if(SC.StopReading)	// project status
        return string.Empty;

      string	strDescr = "";

      string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      System.Xml.XmlTextReader	reader;
      try
      {
        reader = new XmlTextReader(strFileName);
        reader.XmlResolver = null;
        reader.MoveToContent();
      }
      catch (FileNotFoundException exfnf)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
        return("");
      }
      catch (XmlException exc)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecDescrError", strFileName, exc.Message);
        return("");
      }
      catch (Exception ex)
      {
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecDescrError", strFileName, ex.Message);
        return("");
      }
      reader.WhitespaceHandling = WhitespaceHandling.None;

      if (XMLTools.FindXMLNode(reader, m_strName))
      {
        strDescr = XMLTools.ReadStringAttribute(reader, "Description", "");
      }

      reader.Close();
      return(strDescr);
    } // GetRecipeFileDescription

    // rename recipe file
    /*
     * 
     * creates a new file from sourcefile
     * 
     * To do this it:
     * copies the file and rename it.
     * optionally sets a new description
     * then if alldone it deletes the source file.
     */
    internal bool RenameRecipeFile(string strPath, string strSourceFile, string strTargetFile, bool bOverWriteTarget, bool bSetDescription, string strNewDescr)
    {
			// Copies the source to the target in the same folder, then deletes the source only
			// after the copy succeeded.
			if(SC.StopWriting)	// project status
        return false;

      if( CopyRecipeFile(strPath,strSourceFile,strPath,strTargetFile,bOverWriteTarget,bSetDescription,strNewDescr)== false )
		    return false;

  	  string	SourceFileName = AssembleRecipeFilename(m_strPath, strPath, strSourceFile, m_strExt);
        File.Delete(SourceFileName);
      return true;
    } // RenameRecipeFile

    /// <summary>
    /// Copies a recipe
    /// </summary>
    /// <param name="strSourcePath">path to source file</param>
    /// <param name="strSourceFile">name of source file</param>
    /// <param name="strTargetPath">path to target file</param>
    /// <param name="strTargetFile">name of target file</param>
    /// <param name="bOverwriteTarget">overwrite target if allready exists</param>
    /// <param name="bSetDescription">change the description in the recipe</param>
    /// <param name="strNewDescr">the new description</param>
    /// <returns>success or not</returns>
		internal bool CopyRecipeFile(string strSourcePath, string strSourceFile, string strTargetPath, string strTargetFile, bool bOverwriteTarget, bool bSetDescription, string strNewDescr)
		{
			// Copies through XMLTools.ChangeXMLContent so the description can be replaced on the
			// way.
			if(SC.StopWriting)	// project status
        return false;

			// Both names are built under m_strPath.
			string strSourceFileName = AssembleRecipeFilename(m_strPath, strSourcePath, strSourceFile, m_strExt);
			string strTargetFileName = AssembleRecipeFilename(m_strPath, strTargetPath, strTargetFile, m_strExt);

			// check if destination file exists...
			if (File.Exists(strTargetFileName))
			{
				// An existing target is deleted before copying when overwriting is allowed;
				// otherwise the copy is refused.
				if (bOverwriteTarget)
					File.Delete(strTargetFileName);
				else
					return (false);
			}

			string strSrc = strSourceFileName,
				strDest = strTargetFileName;

			// Without bSetDescription the default handler is used; with it,
			// DescriptionAttributeHandler receives the new description.
			bool bDescrIsEmpty = !bSetDescription;

			ChangeContentErrors res;
			DefaultElementHandler elementHandler = new DefaultElementHandler();
			IAttributeHandler attributeHandler;
			if (bDescrIsEmpty)
				attributeHandler = new DefaultAttributeHandler();
			else
				attributeHandler = new DescriptionAttributeHandler(strNewDescr);

			res = XMLTools.ChangeXMLContent(strSrc, strDest, elementHandler, attributeHandler);

			switch (res)
			{
				case ChangeContentErrors.Succeeded:
				return true;
				// A target left behind by a failed copy is deleted so no partial file remains.
				case ChangeContentErrors.SourceFileNotFound:
				Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strSourceFileName, res.ToString());
				if (File.Exists(strTargetFileName))
					File.Delete(strTargetFileName);
				return false;
				case ChangeContentErrors.TargetNotCreated:
				case ChangeContentErrors.WriteError:
				Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.SaveError", strTargetFileName, res.ToString());
				if (File.Exists(strTargetFileName))
					File.Delete(strTargetFileName);
				return false;
			}
			// Any other result counts as failure.
			return false;
		} // CopyRecipeFile
		

    // set recipe file description
    internal bool SetRecipeFileDescription(string strPath, string strFile, string strDescription) 
    {
      if(SC.StopWriting)	// project status
        return false;

      string strSrc = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
      string strDest = strSrc + ".temp";

      ChangeContentErrors res;
      DefaultElementHandler elementHandler = new DefaultElementHandler();
      IAttributeHandler attributeHandler = new DescriptionAttributeHandler(strDescription);

      res = XMLTools.ChangeXMLContent(strSrc, strDest, elementHandler, attributeHandler);

      switch (res)
      {
        case ChangeContentErrors.Succeeded:
          // The original is deleted first because File.Move does not overwrite an existing target.
          File.Delete(strSrc);
          File.Move(strDest, strSrc);
          return true;
        case ChangeContentErrors.SourceFileNotFound:
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strSrc, res.ToString());
          return false;
        case ChangeContentErrors.TargetNotCreated:
        case ChangeContentErrors.WriteError:
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.SaveError", strDest, res.ToString());
          return false;
      }

      return false;
    } // SetRecipeFileDescription

    /// <summary>
    /// Lists recipe names in strPath, or the default path when strPath is empty, with the
    /// ".R&lt;ext&gt;" suffix removed; null while SC.StopReading is set.
    /// </summary>
    internal string[] EnumFiles(string strPath)
    {
			if(SC.StopReading)	// project status
        return null;

      DirectoryInfo info = new DirectoryInfo( (strPath != null && strPath.Length > 0) ? strPath : m_strPath );
      FileInfo[] names = info.GetFiles("*.R"+m_strExt);
      string[] res = new string[names.Length];
      int	n = 0;
      foreach (FileInfo name in names)
        res[n++] = System.IO.Path.GetFileNameWithoutExtension(name.Name); 
      return (res);
    } // EnumFiles

    /// <summary>
    /// Adds an in-memory diary entry only when SaveChanges is configured; it reaches the file on
    /// the next save.
    /// </summary>
    internal void AddDiaryEntry(string strItemID, string strUser, object OldValue, object NewValue, DateTime dtTimeStamp)
    {
      if (m_bSaveChanges == false) return;
      ChangeDef newChange = new ChangeDef();
      newChange.strItemID = strItemID;
      newChange.strUser = strUser;
      newChange.OldValue = OldValue;
      newChange.NewValue = NewValue;
      newChange.dtTimeStamp = dtTimeStamp;
      m_Diary.Add(newChange);
    } // AddDiaryEntry

    /// <summary>
    /// Returns matching diary entries as parallel arrays and their count; from the file when
    /// strFile is given, otherwise from memory. All out arrays stay null when nothing matches.
    /// </summary>
    internal int GetDiaryEntries(string strPath, string strFile, string strByUser, DateTime dtFrom, DateTime dtTo, out string[] strUsers, out DateTime[] dtTimeStamps, out string[] strItemIDs, out object[] OldValues, out object[] NewValues)
    {
      strUsers = null;
      dtTimeStamps = null;
      strItemIDs = null;
      OldValues = null;
      NewValues = null;

      ArrayList	cList = new ArrayList();
      ChangeDef cChange;
      
      if (strFile != null && strFile.Length > 0)
      {
        System.Xml.XmlTextReader	reader;
        string strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);

        try
        {
          reader = new XmlTextReader(strFileName);
          reader.XmlResolver = null;
          reader.MoveToContent();
        }
        catch (FileNotFoundException exfnf)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
          return 0;
        }
        catch (XmlException exc)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecChangesError", strFileName, exc.Message);
          return 0;
        }
        catch (Exception ex)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecChangesError", strFileName, ex.Message);
          return 0;
        }
        reader.WhitespaceHandling = WhitespaceHandling.None;

        // Finds this recipe's element, then its Changes section, then each Change element in turn.
        if (XMLTools.FindXMLNode(reader, m_strName))
        {
          if (XMLTools.FindXMLNode(reader, "Changes"))
          {
            while (XMLTools.FindXMLNode(reader, "Change"))
            {
              cChange = new ChangeDef();
              cChange.strUser = reader.GetAttribute("User");
              // An empty user filter matches every user; otherwise the match is exact and
              // case-sensitive.
              if (strByUser != null && strByUser.Length > 0)
              {
                if (strByUser != cChange.strUser) continue;
              }
              cChange.dtTimeStamp = XMLTools.ReadDTAttribute(reader, "Time");
              // DateTime.MinValue on either bound means no bound; both bounds are inclusive.
              if (dtFrom != DateTime.MinValue)
                if (cChange.dtTimeStamp < dtFrom)
                  continue;

              if (dtTo != DateTime.MinValue)
                if (cChange.dtTimeStamp > dtTo)
                  continue;

              cChange.strItemID = reader.GetAttribute("ItemID");
              cChange.OldValue = XMLTools.GetAttributeObject(reader, "Old", 1);
              cChange.NewValue = XMLTools.GetAttributeObject(reader, "New", 1);

              cList.Add(cChange);
            }
          }
        }
        reader.Close();
      }
      else
      {
        // The in-memory diary is filtered the same way as the file entries.
        foreach (object obj in m_Diary)
        {
          cChange = (ChangeDef)obj;
          if (strByUser != null && strByUser.Length > 0)
          {
            if (strByUser != cChange.strUser) continue;
          }
          if (dtFrom != DateTime.MinValue)
            if (cChange.dtTimeStamp < dtFrom)
              continue;

          if (dtTo != DateTime.MinValue)
            if (cChange.dtTimeStamp > dtTo)
              continue;

          cList.Add(cChange);
        }
      }
      // cList is filled...

      int count = cList.Count;
      // With no matches the out arrays keep their null values.
      if (count <= 0) return (0);

      strUsers = new string[count];
      dtTimeStamps = new DateTime[count];
      strItemIDs = new string[count];
      OldValues = new object[count];
      NewValues = new object[count];
      int	n = 0;
      foreach (object obj in cList)
      {
        cChange = (ChangeDef) obj;
        strUsers[n] = cChange.strUser;
        dtTimeStamps[n] = cChange.dtTimeStamp;
        strItemIDs[n] = cChange.strItemID;
        OldValues[n] = cChange.OldValue;
        NewValues[n] = cChange.NewValue;
        n++;
      }

      cList.Clear();

      return (count);
    } // GetDiaryEntries

    internal void ClearDiary()
    {
      // Empties only the in-memory diary; files keep their Changes until the next save.
      m_Diary.Clear();
    } // ClearDiary

    /// <summary>
    /// Adds a note for the current user and returns its new ID, one above the last ID handed out.
    /// </summary>
    internal uint AddNote(DateTime dtTimeStamp, string strNote)
    {
      NoteDef		cNote = new NoteDef();
      cNote.uiNoteID = ++m_uiNextUniqueNoteID;
			if (UserManager.CurrentUser != null)
        cNote.strUser = UserManager.CurrentUser.Name;
      else
        cNote.strUser = "";
      cNote.strNote = strNote;
      cNote.dtTimeStamp = dtTimeStamp;

      m_Notes.Add(cNote.uiNoteID, cNote);
      return (cNote.uiNoteID);
    } // AddNote

    /// <summary>
    /// Returns matching notes as parallel arrays and their count, from the file when strFile is
    /// given, otherwise from memory.
    /// </summary>
    internal int GetNotes(string strPath, string strFile, string strByUser, DateTime dtFrom, DateTime dtTo, out uint[] uiNoteIDs, out string[] strUsers, out DateTime[] dtTimeStamps, out string[] strNotes)
    {
      // check if project was stopped...
			if(SC.StopReading)
      {
        uiNoteIDs = null;
        strUsers = null;
        dtTimeStamps = null;
        strNotes = null;
        return 0;
      }

      uiNoteIDs = null;
      strUsers = null;
      dtTimeStamps = null;
      strNotes = null;

      ArrayList		cList = new ArrayList();

      if (strFile != null && strFile.Length > 0)
      {
        System.Xml.XmlTextReader	reader;
        string	strFileName = AssembleRecipeFilename(m_strPath, strPath, strFile, m_strExt);
        try
        {
          reader = new XmlTextReader(strFileName);
          reader.XmlResolver = null;
          reader.MoveToContent();
        }
        catch (FileNotFoundException exfnf)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecFileNotFound", strFileName, exfnf.Message);
          return 0;
        }
        catch (XmlException exc)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecNotesError", strFileName, exc.Message);
          return 0;
        }
        catch (Exception ex)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Warning, "Recipe.RecNotesError", strFileName, ex.Message);
          return 0;
        }
        reader.WhitespaceHandling = WhitespaceHandling.None;

        if (XMLTools.FindXMLNode(reader, m_strName))
        {
          if (XMLTools.FindXMLNode(reader, "Notes"))
          {
            // IDs for file notes count only notes that pass the filters; with three notes and the
            // second filtered out, the results get IDs 1 and 2.
            uint		id = 0;
            while (XMLTools.FindXMLNode(reader, "Note"))
            {
              // check if project was stopped...
              if(SC.StopReading)
              {
                break;
              }

              NoteDef note = new NoteDef();
              note.strUser = reader.GetAttribute("User");
              // filter by user...
              if (strByUser != null && strByUser.Length > 0)
											{
												if (strByUser != note.strUser)
													continue;
											}
              note.dtTimeStamp = XMLTools.ReadDTAttribute(reader, "Time");
              if (dtFrom != DateTime.MinValue)
              {
                if (note.dtTimeStamp < dtFrom)
                  continue;
              }
              if (dtTo != DateTime.MinValue)
              {
                if (note.dtTimeStamp > dtTo)
                  continue;
              }
              note.uiNoteID = ++id;
              note.strNote = reader.GetAttribute("Text");
              cList.Add(note);
            }
          }
        }
        reader.Close();
      }
      else
      {
        // In-memory notes keep the IDs they were stored with.
        foreach (object obj in m_Notes.Values)
        {
          NoteDef note = (NoteDef)obj;
          if (strByUser != null && strByUser.Length > 0)
          {
            if (strByUser != note.strUser)
              continue;
          }
          if (dtFrom != DateTime.MinValue)
          {
            if (note.dtTimeStamp < dtFrom)
              continue;
          }
          if (dtTo != DateTime.MinValue)
          {
            if (note.dtTimeStamp > dtTo)
              continue;
          }
          cList.Add(note);
        }
      }
      // cList is filled...

      int count = cList.Count;
      if (count <= 0) return (0);

      uiNoteIDs = new uint[count];
      strUsers = new string[count];
      dtTimeStamps = new DateTime[count];
      strNotes = new string[count];
      int	n = 0;
      foreach (object obj in cList)
      {
        NoteDef note = (NoteDef)obj;
        uiNoteIDs[n] = note.uiNoteID;
        strUsers[n] = note.strUser;
        dtTimeStamps[n] = note.dtTimeStamp;
        strNotes[n] = note.strNote;
        n++;
      }

      cList.Clear();

      return (count);
    } // GetNotes

    internal void RemoveNote(uint uiNoteID)
    {
      // The key is a uint, matching the boxed keys used by AddNote and LoadRecipe; an unknown ID
      // is ignored.
      m_Notes.Remove(uiNoteID);
    } // RemoveNote

    internal void ClearNotes()
    {
      m_Notes.Clear();
      // IDs restart so the next AddNote returns 1.
      m_uiNextUniqueNoteID = 0;
    } // ClearNotes

    internal Hashtable SubRecipes
    {
      get {return(m_SubRecipes); }
    }

    ////////////////////////////////////////////////////////////////////////////
    //	helpers...
  
    //	OnInternalStateChange
    //
    internal void OnInternalStateChange(object sender, InternalStateChangeEventArgs e)
    {
      // react only when a switch was set...
      if (e.NewValue == 0)
      return;

      JobType		jobType = JobType.Empty;

      // The sender is identified by its handle, so each switch maps to one job type.
      if (e.ItemHandle == m_lLoadItemHandle)
        jobType = JobType.Load;
      else if (e.ItemHandle == m_lWriteItemHandle)
      {
        jobType = JobType.Set;
      }
      else if (e.ItemHandle == m_lReadItemHandle)
      {
        jobType = JobType.Get;
      }
      else if (e.ItemHandle == m_lSaveItemHandle)
      {
        jobType = JobType.Save;
      }

			if (jobType == JobType.Empty)
				return;

      string	strName = "";
      string	strDescr = "";

      // Load and Save need a file name from the recipe name item; without one the request is
      // logged and no job is queued.
      if (jobType == JobType.Save || jobType == JobType.Load)
      {
				if (!string.IsNullOrEmpty(m_strRecipeNameItem))
					strName = m_AppService.GetItemValue(m_strRecipeNameItem, false) as string;

        if (string.IsNullOrEmpty(strName))
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Recipe.NoFileName", Name);
          return;
        }
      }
			if (jobType == JobType.Save)
			{
				// Save also takes the description from the description item when one is
				// configured.
				if (!string.IsNullOrEmpty(m_strDescriptionItem))
				{
					strDescr = m_AppService.GetItemValue(m_strDescriptionItem, false) as string;
				}
			}

			// install new job...
			RecipeJob job = null;
      switch (jobType)
      {
        case JobType.Get:
        case JobType.Set:
          job = new RecipeJob(jobType);
          break;
        case JobType.Load:
          // Jobs from switches use the current RecipePath and no normalization.
          job = new RecipeJob(JobType.Load, strName, "", RecipePath, false);
          break;
        case JobType.Save:
          job = new RecipeJob(JobType.Save, strName, strDescr, RecipePath, false);
          break;
      }
      if (job != null)
        InstallRecipeJob(job);
      return;
    } // OnInternalStateChange

    //////////////////////////////////////////////////////////////////////////
    //
    internal class NoteDef
    {
      /// <summary>
      /// Note ID, unique in m_Notes while it lives there.
      /// </summary>
      internal uint			uiNoteID;
      internal DateTime dtTimeStamp;
      internal string		strUser;
      internal string		strNote;
    } // NoteDef

    internal class ChangeDef
    {
      /// <summary>
      /// One diary entry: which item changed, who changed it, when, and the old and new value.
      /// </summary>
      internal string		strItemID;
      internal DateTime	dtTimeStamp;
      internal string		strUser;
      internal object		OldValue, NewValue;
    } // ChangeDef

    /// <summary>
    /// Orders recipe members by Name with string.CompareTo; if either object is not a member, the
    /// pair compares as equal.
    /// </summary>
    internal class SortArrayItems : System.Collections.IComparer
    {
      public int Compare(object x, object y)
      {
        if (x is CRecipeMember && y is CRecipeMember)
        {
          return ((CRecipeMember)x).Name.CompareTo(((CRecipeMember)y).Name);
        }
        else
          return 0;
      }
    }
  } // CRecipeDefinition
} // namespace MelveLor.Internals.Recipe
