/*
 * Wraps one recipe definition from the recipe system manager and offers value access, edit control
 * and queued recipe operations. Get, Set, Load and Save only build a RecipeJob and install it on
 * the definition. When the job finishes, it calls OnGetSetDoneHandler or OnLoadSaveDoneHandler,
 * which turn the internal result into the public GetDone, SetDone, LoadDone or SaveDone event.
 * When m_Recipe is null, most members answer false, 0, null or an empty path instead of throwing.
 * Editing state lives in DAController.SysConti and is looked up by recipe name.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.Recipe;
using AppService = MelveLor.Internals.Services;
using DAController = MelveLor.Internals.DataAccess.DAC;
using RecipeSystemController = MelveLor.Internals.Recipe.RSC;

namespace MelveLor.Recipe
{
    public class RecipeClass : IRecipeClass, IDisposable
    {
		private CRecipeDefinition m_Recipe;
		private RecipeSystemManager m_RecipeSystem;

        /// <summary>
        /// Turns any exception thrown while building the wrapper into a null result.
        /// </summary>
        internal static RecipeClass GetRecipeClass(string name)
        {
            try
            {
                return new RecipeClass(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal RecipeClass(CRecipeDefinition recipe)
        {
            m_RecipeSystem = RecipeSystemController.SysConti;
            m_Recipe = recipe;
        }

        public RecipeClass(string name)
        {
            m_RecipeSystem = RecipeSystemController.SysConti;
            // Whatever FindRecipe returns is kept; the null checks in the other members cover a
            // lookup that found nothing.
            m_Recipe = m_RecipeSystem.FindRecipe(name);
        }

		public string Name
		{
			// Shows ??? when no definition is held. Setting a name replaces the wrapped definition
			// with a fresh lookup instead of renaming it.
			get { return m_Recipe != null ? m_Recipe.Name : "???"; }
			set { m_Recipe = m_RecipeSystem.FindRecipe(value); }
		}

		/// <summary>
		/// Files, Changes and Notes each build a new wrapper object on every read.
		/// </summary>
		public RecipeFiles Files
		{
			get { return new RecipeFiles(m_Recipe); }
		}

		public RecipeChanges Changes
		{
			get { return new RecipeChanges(m_Recipe, ""); }
		}
		public RecipeNotes Notes
		{
			get { return new RecipeNotes(m_Recipe, ""); }
		}
		public int MaxFiles
		{
			get 
			{
				if (m_Recipe != null)
					return m_Recipe.MaxFiles;
				return 0;
			}
		}
		
		
        /// <summary>
        /// True only means the job was installed; the outcome arrives through SetDone.
        /// </summary>
        public bool Set()
        {
			if (m_Recipe == null)
				return false;

			RecipeJob job = new RecipeJob(JobType.Set);
            job.RecipeGetSetDoneChain += new InternalRecipeGetSetDoneEventHandler(OnGetSetDoneHandler);
            m_Recipe.InstallRecipeJob(job);
			return true;           
        }

		/// <summary>
		/// The add and remove accessors are marked Synchronized, so subscribing and unsubscribing
		/// lock on this instance.
		/// </summary>
		private event SetRecipeEventHandler m_SetDone;
		public event SetRecipeEventHandler SetDone
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_SetDone += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_SetDone -= value;
			}
		}

		public bool Get()
		{
			return Get(false);
		}
		/// <summary>
		/// itemsFromCache is passed to the job unchanged. As with Set, true only means the job was
		/// installed, and GetDone carries the outcome.
		/// </summary>
		public bool Get(bool itemsFromCache)
		{
			if (m_Recipe == null)
				return false;

			RecipeJob job = new RecipeJob(JobType.Get);
			job.itemsFromCache = itemsFromCache;
			job.RecipeGetSetDoneChain += new InternalRecipeGetSetDoneEventHandler(OnGetSetDoneHandler);
			m_Recipe.InstallRecipeJob(job);
			return true;
		}

		private event GetRecipeEventHandler m_GetDone;
		public event GetRecipeEventHandler GetDone
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_GetDone += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_GetDone -= value;
			}
		}

        public bool Load(string fileName, bool normalized)
        {
			if (m_Recipe == null)
				return false;

            // An empty file name is replaced by the current value of the recipe's name item, if
            // one is configured; a value that is not a string becomes null.
            if (string.IsNullOrEmpty(fileName))
            {
                if (!string.IsNullOrEmpty(m_Recipe.RecipeNameItem))
                    fileName = AppService.AppServiceSingleton.GetService().GetItemValue(m_Recipe.RecipeNameItem, false) as string;
            }

            // The job receives the current RecipePath and an empty description.
            RecipeJob job = new RecipeJob(JobType.Load, fileName, "", m_Recipe.RecipePath, normalized);
            job.RecipeLoadSaveDoneChain += new InternalRecipeLoadSaveDoneEventHandler(OnLoadSaveDoneHandler);
            m_Recipe.InstallRecipeJob(job);
			return true;
        }

        public bool Load(string fileName)
        {
            return Load(fileName, false);
        }

		private event LoadRecipeEventHandler m_LoadDone;
		public event LoadRecipeEventHandler LoadDone
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_LoadDone += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_LoadDone -= value;
			}
		}

		public bool Save(string fileName, string description, bool forceOverwrite)
		{
			return Save(fileName, description, forceOverwrite, false);
		}
        public bool Save(string fileName, string description, bool forceOverwrite, bool normalized)
        {
			if (m_Recipe == null)
				return false;

            if (string.IsNullOrEmpty(fileName))
            {
                if (!string.IsNullOrEmpty(m_Recipe.RecipeNameItem))
                    fileName = AppService.AppServiceSingleton.GetService().GetItemValue(m_Recipe.RecipeNameItem, false) as string;
            }

			// The overwrite check runs after the name fallback, so it tests the resolved name.
			// With forceOverwrite false, an existing file makes Save return false, no job is
			// queued and SaveDone is not raised.
			if (!forceOverwrite && m_Recipe.IsExistingFile(m_Recipe.RecipePath, fileName))
				return false;

            // An empty description falls back to the recipe's description item in the same way as
            // the file name.
            if (string.IsNullOrEmpty(description))
            {
                if (!string.IsNullOrEmpty(m_Recipe.DescriptionItem))
                    description = AppService.AppServiceSingleton.GetService().GetItemValue(m_Recipe.DescriptionItem, false) as string;
            }

			RecipeJob job = new RecipeJob(JobType.Save, fileName, description, m_Recipe.RecipePath, normalized);
            job.RecipeLoadSaveDoneChain += new InternalRecipeLoadSaveDoneEventHandler(OnLoadSaveDoneHandler);
            m_Recipe.InstallRecipeJob(job);
			return true;
        }

        private event SaveRecipeEventHandler m_SaveDone;
        public event SaveRecipeEventHandler SaveDone
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_SaveDone += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_SaveDone -= value;
            }
        }
		

        public string CurrentPath
        {
            get { return m_Recipe != null ? m_Recipe.RecipePath : ""; }
			// Setting the path is ignored when no definition is held.
			set { if (m_Recipe != null) m_Recipe.RecipePath = value; }
        }

		public bool IsExistingRecipeFile(string strFile)
		{
			// False when no recipe was found.
			if (m_Recipe == null)
				return false;
			return m_Recipe.IsExistingFile(strFile);
		}

		public void StartEdit()
        {
			DAController.SysConti.StartRecipeEdit(m_Recipe);
        }

		public void StopEdit()
		{
			DAController.SysConti.StopRecipeEdit(m_Recipe);
		}

		public bool IsEditing
		{
			// The lookup is by name, so with no definition it asks about the name ???.
			get { return DAController.SysConti.IsEditingRecipeClass(Name); }
		}

		public int GetItems(out string [] recipeItems)
		{
			recipeItems = null;

			if (m_Recipe == null)
				return 0;

			// The count comes from the definition. recipeItems is set to null first, so it stays
			// null whenever no definition is held.
			return m_Recipe.EnumRecipeMembersIncludingSubs(false, out recipeItems);
		}

		public bool IsMember(string itemToTest)
		{
			if (m_Recipe == null)
				return false;

			return m_Recipe.IsMember(itemToTest);
		}

		public bool SetValues(string [] VWItems, object [] recipeValues, out bool [] results)
		{
			results = null;

			if (m_Recipe == null)
				return false;

			// The current IsEditing state is passed to the definition along with the values;
			// results stays null when no definition is held.
			return m_Recipe.SetRecipeValues(IsEditing, VWItems, recipeValues, out results);
		}
		public bool SetValues(string[] VWItems, object[] recipeValues)
		{
			bool [] results;
			return SetValues(VWItems, recipeValues, out results);
		}
		/// <summary>
		/// Wraps one item and one value in one-element arrays and discards the results array.
		/// </summary>
		public bool SetValue(string VWItem, object recipeValue)
		{
			bool[] results;
			string[] vwItems = new string[1];
			object[] recipeValues = new object[1];
			vwItems[0] = VWItem;
			recipeValues[0] = recipeValue;
			return SetValues(vwItems, recipeValues, out results);
		}

		public bool GetValues(string [] VWItems, out object [] recipeValues, out bool [] results)
		{
			if (m_Recipe == null)
			{
				recipeValues = null;
				results = null;
				return false;
			}

			return m_Recipe.GetRecipeValues(VWItems, out recipeValues, out results);
		}
		public bool GetValues(string[] VWItems, out object[] recipeValues)
		{
			bool[] results;
			return GetValues(VWItems, out recipeValues, out results);
		}
		public bool GetValue(string VWItem, out object recipeValue)
		{
			bool[] results;
			string[] vwItems = new string[1];
			vwItems[0] = VWItem;
			object[] recipeValues;
			bool ret = GetValues(vwItems, out recipeValues, out results);
			// Takes the first returned value, or null when the value array is null or empty; the
			// return value still comes from GetValues.
			recipeValue = (recipeValues != null && recipeValues.Length > 0) ? recipeValues.GetValue(0) : null;
			return ret;
		}

        #region #### Event Handlers ####

        /// <summary>
        /// Dispatches on the event kind and ignores other kinds. Subscriber exceptions are caught
        /// and written to the event log, so they do not propagate to the caller of this handler.
        /// </summary>
        private void OnLoadSaveDoneHandler(object sender, InternalRecipeLoadSaveDoneEventArgs e)
		{
            if (e.Event == RecipeEvent.Load)
            {
                try
                {
                    if (m_LoadDone != null)
                    {
                        // A sender that is not a CRecipeDefinition makes the cast throw, and that
                        // is logged like a subscriber exception. A null sender uses the shorter
                        // constructor, with null in place of the failed items.
                        CRecipeDefinition rec = (CRecipeDefinition)sender;
                        LoadRecipeEventArgs ea = null;
                        if (rec != null)
                        {
                            string[] failedNames;
                            RecipeErrorCode[] failedReasons;
                            rec.GetFailedItems(out failedNames, out failedReasons);
                            ea = new LoadRecipeEventArgs(e.Location, e.File, e.Error, failedNames, failedReasons);
                        }
                        else
                        {
                            ea = new LoadRecipeEventArgs(e.Location, e.File, e.Error, null);
                        }
                        m_LoadDone(this, ea);
                    }
                }
                catch(Exception exception)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", exception, "RecipeClass.OnIODoneHandler : LoadDone", exception.Message);
                }
            }
            else if (e.Event == RecipeEvent.Save)
            {
                try
                {
                    if (m_SaveDone != null)
                    {
                        SaveRecipeEventArgs ea = new SaveRecipeEventArgs(e.Location, e.File, e.Error);
                        m_SaveDone(this, ea);
                    }
                }
                catch (Exception exception)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", exception, "RecipeClass.OnIODoneHandler : SaveDone", exception.Message);
                }
            }
        }

        /// <summary>
        /// Get and Set completions carry only the error value into GetDone and SetDone; other event
        /// kinds are ignored.
        /// </summary>
        private void OnGetSetDoneHandler(object sender, InternalRecipeGetSetDoneEventArgs e)
        {
            if (e.Event == RecipeEvent.Get)
            {
                try
                {
                    if (m_GetDone != null)
                    {
                        GetRecipeEventArgs ea = new GetRecipeEventArgs(e.Error);
                        m_GetDone(this, ea);
                    }
                }
                catch (Exception exception)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", exception, "RecipeClass.OnRWDoneHandler : GetDone", exception.Message);
                }
            }
            else if (e.Event == RecipeEvent.Set)
            {
                try
                {
                    if (m_SetDone != null)
                    {
                        SetRecipeEventArgs ea = new SetRecipeEventArgs(e.Error);
                        m_SetDone(this, ea);
                    }
                }
                catch (Exception exception)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Recipe.Exception", exception, "RecipeClass.OnRWDoneHandler : SetDone", exception.Message);
                }
            }
        }
        #endregion
		#region IDisposable Member
		public void Dispose()
		{
		}
		#endregion
    }
}
