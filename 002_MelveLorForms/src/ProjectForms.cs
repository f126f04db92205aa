/*
 * Keeps a static registry of the application's forms, keyed by name, and drives showing, hiding,
 * closing and history navigation between them. Entries come from reflection over assemblies, one
 * per type deriving from Form, and from SmartForms entries in the project's Gui.config file, which
 * can replace a compiled form with one loaded from a content file. Initialize or
 * AddFormsFromProjectAssembly must run first, because until then the navigation methods return
 * false, null or DialogResult.Ignore. Show, ShowChildForm, Back and Forward show the target,
 * optionally close or hide the previous active form, update the history and the active entry, and
 * raise FormChanged, with a sandglass window during loading when configured. ShowDialog locks the
 * history while the dialog runs and restores the previous active entry afterwards.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelveLor.Forms
{
	/// <summary>
	/// Summary description for ProjectForms.
	/// </summary>
	public class ProjectForms
	{
        /// <summary>
        /// Initializes the ProjectForms manager
        /// </summary>
        [Obsolete("Use MelveLor.Forms.GuiConfiguration.Initialize instead.")]
        public static void Initialize()
        {
            // Both overloads return at once after the first initialization, so later calls neither
            // rescan nor reread the config.
            if (m_bInitialized == true)
            {
                return;
            }

            // The executing program file is loaded as an assembly so that its form types can be
            // scanned.
            Initialize(Assembly.LoadFrom(Application.ExecutablePath));
        }

		/// <summary>
		/// Initializes the ProjectForms manager
		/// </summary>
		/// <param name="assembly"></param>
        [Obsolete("Use MelveLor.Forms.GuiConfiguration.Initialize instead.")]
		public static void Initialize(Assembly assembly)
		{
	        if(m_bInitialized == true)
	        {
	            return;
	        }
						
			// A null assembly skips the scan, but smart forms from the config are still set up.
			if(assembly != null)
			{
                System.Type[] types = null;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, the loader messages are listed in a message
                    // box and the project is shut down; types stays null, so no compiled forms are
                    // registered.
                    string message = ex.Message + Environment.NewLine + Environment.NewLine;
                    foreach (Exception e in ex.LoaderExceptions)
                    {
                        message = message + e.Message + Environment.NewLine;
                    }

                    MessageBox.Show(null, message, "ProjectForms");

                    StartForm.ShutdownProject();
                }
				if(types != null)
				{
					foreach(System.Type type in types)
					{
						if(IsForm(type) == true)
						{
							// Keys are simple type names, so two form classes with the same name
							// in different namespaces make Hashtable.Add throw ArgumentException.
							m_Forms.Add(type.Name, new ProjectForm(type));
						}
					}
				}
			}
					
			// Reading the config can replace entries just added under the same name, so it runs
			// after the scan.
			SetupSmartForms();

	        // The flag is set before preloading because Load returns null while it is false. The
	        // Load calls made while reading the config therefore did nothing, and this loop
	        // performs the actual preloads.
	        m_bInitialized = true;
            foreach (string s in _preLoadForms)
            {
                Load(s);
            }
		}

        /// <summary>
        /// Registers compiled forms like Initialize, but without shutting down on load errors and
        /// without reading the config; setting the flag makes any later Initialize return
        /// immediately.
        /// </summary>
        internal static void AddFormsFromProjectAssembly(System.Reflection.Assembly assembly)
        {
            if (m_bInitialized)
            {
                return;
            }

            if (assembly != null)
            {
                System.Type[] types = null;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    string message = ex.Message + Environment.NewLine + Environment.NewLine;
                    foreach (Exception e in ex.LoaderExceptions)
                    {
                        message = message + e.Message + Environment.NewLine;
                    }

                    MessageBox.Show(null, message, "ProjectForms");
                }
                if (types != null)
                {
                    foreach (System.Type type in types)
                    {
                        if (IsForm(type) == true)
                        {
                            m_Forms.Add(type.Name, new ProjectForm(type));
                        }
                    }
                }
            }

            m_bInitialized = true;
        }

		/// <summary>
		/// Rescans an assembly and replaces the entries whose type names are already registered. It
		/// does not check the initialized flag, and exceptions from GetTypes propagate to the
		/// caller.
		/// </summary>
		public static void AddFormsFromAssembly(System.Reflection.Assembly assembly)
		{
            bool bIsFormActive = false;
            bool bIsFormModal = false;
						
			if(assembly != null)
			{
				System.Type[] types = assembly.GetTypes();
				if(types != null)
				{
					foreach(System.Type type in types)
					{
                        if (IsForm(type) == true)
						{
                            if (m_Forms.ContainsKey(type.Name))
							{
                                ProjectForm projectForm = (ProjectForm)m_Forms[type.Name];

								bIsFormActive = false;
                                // IsLoaded is tested first, so the comparison is made only for an
                                // entry that already has an instance.
                                if (projectForm.IsLoaded && ActiveForm != null && ActiveForm.Equals(projectForm.Form) == true)
                                {
                                    bIsFormActive = true;
                                    bIsFormModal  = projectForm.Modal;
                                }

                                // UnLoad unpins the old entry so that its window is really closed,
                                // not just hidden, before the replacement is registered.
                                projectForm.UnLoad();
                                m_Forms.Remove(type.Name);
							}

                            m_Forms.Add(type.Name, new ProjectForm(type));

                            // A replaced form that was active is shown again from the new type,
                            // modally if the old one was modal; in that case ShowDialog blocks
                            // this loop until the new dialog closes.
                            if (bIsFormActive == true && bIsFormModal != false)
                            {
                                ShowDialog(type.Name);
                            }
                            else if (bIsFormActive == true && bIsFormModal == false)
                            {
                                Show(type.Name);
                            }

						}
					}
				}
			}
		}
		
		[Description("Gibt eine Auflistung von geladenen Formularen zurück")]
		public static EnumerableForms LoadedForms
		{ 
			// A new snapshot is made on each read, holding only the entries loaded at that moment.
			get { return new EnumerableForms(m_Forms);	} 
		}

		[Description("Gibt einen Verweis auf das Startformular der Applikation zurück")]
		public static StartForm StartForm
		{
			get	{ return MelveLor.Forms.StartForm.DefInstance; } 
		}

		[Description("Legt die Größe des Puffers fest, der Verweise auf Formulare enthält, zu denen zurückgeblättert werden kann")]
		public static int HistorySize
		{ 
			get { return m_History.Size; } 
			set { m_History.Size = value; }
		}

		[Description("Gibt zurück, ob über die 'Forward'-Methode zu einem anderen Formular vorgeblättert werden kann")]
		public static bool CanForward
		{
			get { return m_History.CanForward; }
		}

		[Description("Gibt zurück, ob über die 'Back'-Methode zu einem anderen Formular zurückgeblättert werden kann")]
		public static bool CanBack
		{
			get { return m_History.CanBack; }
		}

		[Description("Gibt die Namen aller in der Applikation definierter Formulare zurück")]
		public static string[] DefinedForms
		{ 
			get 
			{
				string[]   Names = new string[m_Forms.Count];
				int        i     = 0;
				// Hashtable order is unspecified, so the names come back in no particular order.
				foreach(DictionaryEntry de in m_Forms)
				{
					Names[i++] = ((ProjectForm) de.Value).Name;
				}
				return Names;
			} 
		}

		[Description("Gibt die Namen der Formulare zurück, zu denen vor-/zurückgeblättert werden kann")]
		public static string[] FormsInHistory
		{ 
			get { return m_History.Forms; } 
		}

		[Description("Gibt einen Verweis auf das aktive Formular zurück")]
		public static Form ActiveForm
		{ 
			get 
			{ 
				// Reading Form on the active entry recreates its instance if it was disposed, so
				// this getter can load a form.
				return m_ActiveProjectForm == null ? null : m_ActiveProjectForm.Form ;
			} 
		}

		/// <summary>
		/// Creates the instance if needed and pins it, so that Close only hides it until Unload is
		/// called.
		/// </summary>
		public static Form Load(string name)
		{
			if(m_bInitialized == false)
			{
				return null;
			}

			// A null name makes the Hashtable indexer throw ArgumentNullException, while an
			// unknown name yields null and is logged.
			ProjectForm projectForm = (ProjectForm) m_Forms[name];
			if(projectForm != null)
			{
				return projectForm.Load();
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.Load failed. Error: Form \"{0}\" is unknnown.", name) );
				return null;
			}
		}

		public static bool Unload(string name)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			ProjectForm projectForm = null;

			// A null or empty name targets the active form.
			if(name != null && name.Length > 0)
			{
				projectForm = (ProjectForm) m_Forms[name];
			}
			else
			{
				projectForm = m_ActiveProjectForm;
			}

			if(projectForm != null)
			{
				// A modal form is ended by setting its DialogResult, which closes the running
				// ShowDialog; true is returned at once, and history and the active entry are left
				// to ShowDialog.
				if(projectForm.Modal == true)
				{
					projectForm.Form.DialogResult = DialogResult.Cancel;
					return true;
				}
				else
				{
					// UnLoad unpins first, so a form pinned by Load is really closed here.
					if(projectForm.UnLoad() == true)
					{
						if(projectForm == m_ActiveProjectForm)
						{
							// Leaving the active form steps the history back, and the entry
							// returned, possibly null, becomes active without being shown.
							// Listeners get its name, or an empty string, with the closed form as
							// previous.
							m_ActiveProjectForm = m_History.Back();
							OnFormChanged(m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "", projectForm.Name);
						}
						return true;
					}
				}	
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.Unload failed. Error: Form \"{0}\" is unknnown.", name) );
			}

			return false;
		}

		public static bool Close(string name)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			ProjectForm projectForm = null;

			if(name != null && name.Length > 0)
			{
				// As in Unload, an empty name targets the active form.
				projectForm = (ProjectForm) m_Forms[name];
			}
			else
			{
				projectForm = m_ActiveProjectForm;
			}

			if(projectForm != null)
			{
				if(projectForm.Modal == true)
				{
					projectForm.Form.DialogResult = DialogResult.Cancel;
					return true;
				}
				else
				{
					// ProjectForm.Close returns false for a pinned form after only hiding it, so
					// the active entry and history stay unchanged in that case.
					if(projectForm.Close() == true)
					{
						if(projectForm == m_ActiveProjectForm)
						{
							m_ActiveProjectForm = m_History.Back();
						    OnFormChanged(m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "", projectForm.Name);
						}
						return true;
					}
				}	
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.Close failed. Error: Form \"{0}\" is unknnown.", name) );
			}

			return false;
		}

		public static bool Hide(string name)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			ProjectForm projectForm = null;
			if(name != null && name.Length > 0)
			{
				projectForm = (ProjectForm) m_Forms[name];
			}
			else
			{
				projectForm = m_ActiveProjectForm;
			}

			if(projectForm != null)
			{
				if(projectForm.Modal == true)
				{
					projectForm.Form.DialogResult = DialogResult.Cancel;
					return true;
				}
				else
				{
					// Hide returns true whenever an instance exists or could be created, so the
					// active entry then steps back in history exactly as for Close.
					if(projectForm.Hide() == true)
					{
						if(projectForm == m_ActiveProjectForm)
						{
							m_ActiveProjectForm = m_History.Back();
						    OnFormChanged(m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "", projectForm.Name);
						}
						return true;
					}			
				}
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.Close failed. Error: Form \"{0}\" is unknnown.", name) );
			}
			return false;
		}

		public static bool Show(string name)
		{
			return Show(name, FormChangeModes.ShowNew);
		}

        public static bool Show(string name, bool closeActiveForm)
        {
            // closeActiveForm true maps to ShowNewCloseActive, while false shows the form without
            // touching the previous one.
            return Show(name, closeActiveForm ? FormChangeModes.ShowNewCloseActive : FormChangeModes.ShowNew);
        }


        public static bool Show(string name, FormChangeModes changeMode)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			// An unknown name yields null and leads to the logged error below instead of an
			// exception.
			ProjectForm projectForm = (ProjectForm) m_Forms[name];
			if(projectForm != null)
			{
                if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                {
                    // The sandglass appears when its behavior is Always, or when it is
                    // ShowOnLoadOnly and the form has no instance yet; IsLoaded is read before
                    // Show creates one.
                    if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && projectForm.IsLoaded == false))
                    {
                        Sandglass.Show();
                    }
                }

                // The new form is shown before the previous one is closed or hidden, so a window
                // stays on screen throughout.
                projectForm.Show();

                if (changeMode == FormChangeModes.ShowNewCloseActive)
				{
                    if (m_ActiveProjectForm != null && m_ActiveProjectForm != projectForm)
                    {
                        m_ActiveProjectForm.Close();
                    }
				}
                if (changeMode == FormChangeModes.ShowNewHideActive)
				{
                    if (m_ActiveProjectForm != null && m_ActiveProjectForm != projectForm)
                    {
                        m_ActiveProjectForm.Hide();
                    }
				}
				
                // Re-showing the already active form adds no history entry.
                if(m_ActiveProjectForm != projectForm)
				{
					m_History.Navigate(projectForm);
				}
				// The previous name is captured before the active entry is replaced, for use in
				// the FormChanged arguments.
				string sPrevform = m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "";

                m_ActiveProjectForm = projectForm;    

                if (Sandglass.IsAvailable == true)
                {
                    if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                    {
                        Sandglass.Close();
                    }
                }

                OnFormChanged(projectForm.Name, sPrevform);
    			
				return true;
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.Show failed. Error: Form \"{0}\" is unknnown.", name) );
			}

			return false;
		}

		/// <summary>
		/// Resolves the owner by its registered name and then delegates to the overload taking an
		/// owner Form, without adding a history entry.
		/// </summary>
		public static bool ShowChildForm(string name, string owner)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			ProjectForm ownerForm = (ProjectForm) m_Forms[owner];
			if(ownerForm == null)
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("ShowChildForm failed. Owner form {0} is unknown.", owner) );
				return false;
			}

			// IsLoaded is checked first because IsDisposed needs an instance, and a disposed owner
			// is rejected instead of being recreated by reading Form.
			if((ownerForm.IsLoaded == false) || (ownerForm.IsDisposed == true))
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("{0} is not a loaded ProjectForm. Only loaded  ProjectForms can act as owner forms",owner) );
				return false;
			}

            return ShowChildForm(name, ownerForm.Form);
		}

		public static bool ShowChildForm(string name, string owner, bool addToHistory, bool closeActiveForm)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			ProjectForm ownerForm = (ProjectForm) m_Forms[owner];
			if(ownerForm == null)
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("ShowChildForm failed. Owner form {0} is unknown.", owner) );
				return false;
			}

			if((ownerForm.IsLoaded == false) || (ownerForm.IsDisposed == true))
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("{0} is not a loaded ProjectForm. Only loaded  ProjectForms can act as owner forms",owner) );
				return false;
			}



            return ShowChildForm(name, ownerForm.Form, addToHistory, closeActiveForm);
 		}

        public static bool ShowChildForm(string name, string owner, bool addToHistory, FormChangeModes changeMode)
        {
            if (m_bInitialized == false)
            {
                return false;
            }

            ProjectForm ownerForm = (ProjectForm)m_Forms[owner];
            if (ownerForm == null)
            {
                Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error,
                    String.Format("ShowChildForm failed. Owner form {0} is unknown.", owner));
                return false;
            }

            if ((ownerForm.IsLoaded == false) || (ownerForm.IsDisposed == true))
            {
                Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error,
                    String.Format("{0} is not a loaded ProjectForm. Only loaded  ProjectForms can act as owner forms", owner));
                return false;
            }

            return ShowChildForm(name, ownerForm.Form, addToHistory, changeMode);
        }

		public static bool ShowChildForm(string name, Form owner)
		{
			// Child forms are added to the history only when a caller asks for it.
			return ShowChildForm(name, owner, false, FormChangeModes.ShowNew);
		}

        public static bool ShowChildForm(string name, Form owner, bool addToHistory, bool closeActiveForm)
        {
            return ShowChildForm(name, owner, addToHistory, closeActiveForm ? FormChangeModes.ShowNewCloseActive : FormChangeModes.ShowNew);
        }

        public static bool ShowChildForm(string name, Form owner, bool addToHistory, FormChangeModes changeMode)
        {
            // A null owner returns false without logging.
            if (m_bInitialized == false || owner == null)
            {
                return false;
            }

            ProjectForm projectForm = (ProjectForm)m_Forms[name];
            string sPrevform = "";

            if (projectForm != null)
            {
                if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                {
                    if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && projectForm.IsLoaded == false))
                    {
                        Sandglass.Show();
                    }
                }

                // The owner is stored on the entry so that Back and Forward can show it again as a
                // child of the same owner.
                projectForm.Owner = owner;
                projectForm.ShowChildForm();

                if (changeMode == FormChangeModes.ShowNewCloseActive)
				{
                    if (m_ActiveProjectForm != null && m_ActiveProjectForm != projectForm)
                    {
                        m_ActiveProjectForm.Close();
                    }
				}
                if (changeMode == FormChangeModes.ShowNewHideActive)
				{
                    if (m_ActiveProjectForm != null && m_ActiveProjectForm != projectForm)
                    {
                        m_ActiveProjectForm.Hide();
                    }
				}
                
                // Even without a history entry the child becomes the active form, so Close or Hide
                // with an empty name then target it.
                if (m_ActiveProjectForm != projectForm)
				{
                	if(addToHistory == true)
					{
					    m_History.Navigate(projectForm);
					}
				}
                
                sPrevform = m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "";

                m_ActiveProjectForm = projectForm;    

                if (Sandglass.IsAvailable == true)
                {
                    if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                    {
                        Sandglass.Close();
                    }
                }

                OnFormChanged(projectForm.Name, sPrevform);

                return true;
            }
            else
            {
                Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error,
                    String.Format("Function ProjectForms.ShowChildForm failed. Error: Form \"{0}\" is unknnown.", name));
            }

            return false;
        }

 		/// <summary>
 		/// Shows a registered form modally and returns its result, or DialogResult.Ignore when the
 		/// manager is not initialized or the name is unknown.
 		/// </summary>
 		public static DialogResult ShowDialog(string name)
		{
			if(m_bInitialized == false)
			{
				return DialogResult.Ignore;
			}

			ProjectForm projectForm = (ProjectForm) m_Forms[name];
			if(projectForm != null)
			{
                if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                {
                    if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && projectForm.IsLoaded == false))
                    {
                        Sandglass.Show();
                    }
                }
				
				// The history is locked while the dialog runs, and listeners see the dialog as the
				// new form before it opens.
				m_History.Locked = true;
                OnFormChanged(projectForm.Name, m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "");
                ProjectForm prevProjectForm = m_ActiveProjectForm;

                m_ActiveProjectForm = projectForm;
            
                // ShowDialog blocks until the dialog closes, so the sandglass is closed from the
                // dialog's Activated event instead of after the call; a handler is added on each
                // call.
                m_ActiveProjectForm.Form.Activated += new EventHandler(Form_Activated);

                DialogResult retVal = projectForm.ShowDialog();
                // Dispose affects only unpinned entries, so an entry pinned by Load keeps its
                // instance after the dialog.
                projectForm.Dispose();

                if (Sandglass.IsAvailable == true)
                {
                    if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                    {
                        Sandglass.Close();
                    }
                }

                m_History.Locked = false;
                // After the dialog, FormChanged reports the previous form as new and the dialog as
                // previous, and the previous entry becomes active again.
                OnFormChanged(prevProjectForm != null ? prevProjectForm.Name : "", name);

                m_ActiveProjectForm = prevProjectForm;
			        
				return retVal;
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.ShowDialog failed. Error: Form \"{0}\" is unknnown.", name) );
			}

			return DialogResult.Ignore;
		}

        /// <summary>
        /// Closes the sandglass as soon as a dialog is activated, but only when the sandglass is
        /// available and enabled.
        /// </summary>
        static void Form_Activated(object sender, EventArgs e)
        {
            if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
            {
                Sandglass.Close();
            }
        }

		/// <summary>
		/// With false no owner is passed; with true the application's currently active window
		/// becomes the owner.
		/// </summary>
		public static DialogResult ShowDialog(string name, bool activeFormAsOwner)
		{
			if(activeFormAsOwner == false)
			{
				return ShowDialog(name);
			}
			else
			{
				// Form.ActiveForm here is the Windows Forms property for the application's active
				// window, not this class's ActiveForm.
				return ShowDialog(name, Form.ActiveForm);
			}
		}

		public static DialogResult ShowDialog(string name, IWin32Window owner)
		{
			if(m_bInitialized == false)
			{
				return DialogResult.Ignore;
			}

			ProjectForm projectForm = (ProjectForm) m_Forms[name];
			if(projectForm != null)
			{
				// Follows the same sequence as ShowDialog(string), except that the active entry
				// changes before the sandglass check, the owner is passed to the dialog, and the
				// entry is disposed after the sandglass closes.
				m_History.Locked = true;
			    OnFormChanged(projectForm.Name, m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "");
                ProjectForm prevProjectForm = m_ActiveProjectForm;
                				
                m_ActiveProjectForm = projectForm;

                if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                {
                    if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && projectForm.IsLoaded == false))
                    {
                        Sandglass.Show();
                    }
                }
				
                projectForm.Form.Activated += new EventHandler(Form_Activated);

				DialogResult retVal = projectForm.ShowDialog(owner);

                if (Sandglass.IsAvailable == true)
                {
                    if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                    {
                        Sandglass.Close();
                    }
                }

                projectForm.Dispose();
                m_History.Locked = false;
				OnFormChanged(prevProjectForm != null ? prevProjectForm.Name : "", name);

                m_ActiveProjectForm = prevProjectForm;
			
				return retVal;
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("Function ProjectForms.ShowDialog failed. Error: Form \"{0}\" is unknnown.", name) );
			}

			return DialogResult.Ignore;
		}

		public static bool Back()
		{
			// Defaults to ShowNew, which leaves the previous form open.
			return Back(FormChangeModes.ShowNew);
		}

        public static bool Back(bool closeActiveForm)
        {
            return Back(closeActiveForm ? FormChangeModes.ShowNewCloseActive : FormChangeModes.ShowNew);
        }


        /// <summary>
        /// Moves the history one step back and shows that entry, as a child of its stored owner
        /// when it has one.
        /// </summary>
        public static bool Back(FormChangeModes changeMode)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

			// With nothing to go back to, the call is logged and returns false.
			if(m_History.CanBack == true)
			{
				ProjectForm nextForm = m_History.Back();
				if(nextForm != null)
				{
                    if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                    {
                        if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && nextForm.IsLoaded == false))
                        {
                            Sandglass.Show();
                        }
                    }

					if(nextForm.IsChildForm == true)
					{
						nextForm.ShowChildForm();
					}
					else
					{
					    nextForm.Show();
					}
					
                    // Here the sandglass is closed before the previous form is closed or hidden,
                    // unlike in Show.
                    if (Sandglass.IsAvailable == true)
                    {
                        if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                        {
                            Sandglass.Close();
                        }
                    }

                    if (changeMode == FormChangeModes.ShowNewCloseActive)
                    {
                        if (m_ActiveProjectForm != null && m_ActiveProjectForm != nextForm)
                        {
                            m_ActiveProjectForm.Close();
                        }
                    }
                    if (changeMode == FormChangeModes.ShowNewHideActive)
                    {
                        if (m_ActiveProjectForm != null && m_ActiveProjectForm != nextForm)
                        {
                            m_ActiveProjectForm.Hide();
                        }
                    }
    
                    
                    // The previous name is captured before the active entry changes, and
                    // FormChanged then reports the history flags after the move.
                    string sPrevform = m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "";
					m_ActiveProjectForm = nextForm;
			        OnFormChanged(nextForm.Name, sPrevform);
					return true;
				}
				else
				{
					Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
						String.Format("ProjectForms: The form is unavailable") );
					return false;
				}
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("ProjectForms: no 'Back' possible - History is empty") );
				return false;
			}
		}

		public static bool Forward()
		{
            return Forward(FormChangeModes.ShowNew);
		}

        public static bool Forward(bool closeActiveForm)
        {
            return Forward(closeActiveForm ? FormChangeModes.ShowNewCloseActive : FormChangeModes.ShowNew);
        }


        /// <summary>
        /// Works like Back but in the history's forward direction, with the same order of showing,
        /// sandglass closing and closing or hiding the previous form.
        /// </summary>
        public static bool Forward(FormChangeModes changeMode)
		{
			if(m_bInitialized == false)
			{
				return false;
			}

            if (m_History.CanForward == true)
			{
				ProjectForm nextForm = m_History.Forward();
				if(nextForm != null)
				{
                    if (Sandglass.IsAvailable == true && Sandglass.UseSandglass == true)
                    {
                        if (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.Always || (Sandglass.Instance.ShowBehavior == SandglassShowBehavior.ShowOnLoadOnly && nextForm.IsLoaded == false))
                        {
                            Sandglass.Show();
                        }
                    }

					if(nextForm.IsChildForm == true)
					{
						nextForm.ShowChildForm();
					}
					else
					{
					    nextForm.Show();
					}

                    if (Sandglass.IsAvailable == true)
                    {
                        if (Sandglass.IsVisible == true && Sandglass.UseSandglass == true)
                        {
                            Sandglass.Close();
                        }
                    }

                    if (changeMode == FormChangeModes.ShowNewCloseActive)
                    {
                        if (m_ActiveProjectForm != null && m_ActiveProjectForm != nextForm)
                        {
                            m_ActiveProjectForm.Close();
                        }
                    }
                    if (changeMode == FormChangeModes.ShowNewHideActive)
                    {
                        if (m_ActiveProjectForm != null && m_ActiveProjectForm != nextForm)
                        {
                            m_ActiveProjectForm.Hide();
                        }
                    }
    
                    string sPrevform = m_ActiveProjectForm != null ? m_ActiveProjectForm.Name : "";
					m_ActiveProjectForm = nextForm;
			        OnFormChanged(nextForm.Name, sPrevform);
					return true;
				}
				else
				{
					Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
						String.Format("ProjectForms: The form is unavailable") );
					return false;
				}
			}
			else
			{
				Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error, 
					String.Format("ProjectForms: no 'forward' possible - History is empty") );
				return false;
			}
		}

        /// <summary>
        /// Walks the base-type chain, so a type counts when any ancestor is exactly
        /// System.Windows.Forms.Form; Form itself does not count, and a class derived from a form
        /// subclass does.
        /// </summary>
        private static bool IsForm(System.Type type)
		{
			if(type.BaseType != null)
			{
                if (type.BaseType.Equals(typeof(System.Windows.Forms.Form)))
				{
					return true;
				}
				else
				{
					return IsForm(type.BaseType);
				}
            }

            return false;
		}

        private static void SetupSmartForms()
        {
            // The config path is the project directory joined with the project name and
            // ".Gui.config"; without that file no smart forms or references are read.
            string _configFilePath = String.Format("{0}\\{1}.Gui.config", Internals.SystemInfo.ProjectPath, Internals.SystemInfo.ProjectName);
            if (System.IO.File.Exists(_configFilePath) == false)
            {
                return;
            }
    
            using (XmlTextReader reader = new XmlTextReader(_configFilePath))
            {
                // With XmlResolver set to null, no external DTDs or entities are fetched while
                // reading.
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.MoveToContent();

                while (reader.Read())
                {
                    // References and SmartForms are handled wherever they appear; each helper
                    // reads up to its own end tag, and the outer loop skips over other elements.
                    if (reader.IsStartElement())
                    {
                        // Get element name and switch on it.
                        switch (reader.LocalName)
                        {
                            case "References":
                                ReadReferences(reader);
                                break;
                            case "SmartForms":
                                ReadGuiConfiguration(reader);
                                break;
                        } 
                    }
                }
            }//using
        }

        private static void ReadReferences(XmlTextReader reader)
        {
            // An empty References element has no end tag, so reading on would consume the rest of
            // the document; the method returns at once instead.
            if (reader.IsEmptyElement == true)
            {
                return;
            }
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Every child element of References is taken as one assembly reference,
                        // named by its assembly attribute.
                        LoadReference(reader.GetAttribute("assembly"));
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.LocalName == "References")
                        {
                            return;
                        }
                        break;
                }
            }//while

        }

        private static void LoadReference(string assemblyName)
        {
            // Load Reference assemblies
            try
            {
                // A name containing PublicKeyToken after its first character is loaded as a
                // display name with Assembly.Load, and anything else is treated as a file path for
                // LoadFrom. The loaded assembly is neither kept nor scanned for forms.
                if (assemblyName.IndexOf("PublicKeyToken") > 0)
                {
                    //if fully qualified name was set load from gac
                    System.Reflection.Assembly myAssembly = System.Reflection.Assembly.Load(assemblyName);
                }
                else
                {
                    //load from path
                    System.Reflection.Assembly myAssembly = System.Reflection.Assembly.LoadFrom(assemblyName);
                }                
            }
            catch
            {
                // Any failure, including a missing assembly attribute, is logged with the name,
                // and reading continues.
                Tools.EventLog.Log(EventSource.FormManagement, EventCategory.Error,
                    String.Format("ProjectForms.Initialize. Error: Could not load assembly \"{0}\" ", assemblyName));
            }
        }

        /// <summary>
        /// Reads one SmartForms section and registers a smart form entry for each child element
        /// whose file exists. It returns at the section's end tag.
        /// </summary>
        internal static void ReadGuiConfiguration(XmlTextReader reader)
        {
            if (reader.IsEmptyElement == true)
            {
                return;
            }
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        string formName  = reader.GetAttribute("name");
                        string preLoad = reader.GetAttribute("loadOnStartup");
                        bool bPreLoad = false;
                        try
                        {
                            // bool.Parse accepts only True or False in any case, so a missing
                            // attribute or a value such as yes or 1 throws here and leaves the
                            // flag false.
                            bPreLoad = bool.Parse(preLoad);
                        }
                        catch { }

                        string execute = reader.GetAttribute("executeCode");
                        bool bExecute = false;
                        try
                        {
                            bExecute = bool.Parse(execute);
                        }
                        catch { }

                        // The file attribute is relative to the project path, and entries whose
                        // file does not exist are ignored entirely, including their preload flag.
                        string sFile = Path.Combine(Internals.SystemInfo.ProjectPath, reader.GetAttribute("file"));

                        if (File.Exists(sFile) == true)
                        {
                            // With executeCode false, a compiled form registered under the same
                            // name is replaced by a smart form loaded from the file. With
                            // executeCode true, the compiled entry stays and only the preload flag
                            // is used.
                            if (bExecute == false && m_Forms.Contains(formName))
                            {
                                m_Forms.Remove(formName);
                            }

                            if (bExecute == false)
                            {
                                m_Forms.Add(formName, new ProjectForm(formName, sFile));
                            }

                            if (bPreLoad == true)
                            {
                                // Names are collected so they can be loaded at the end of this
                                // section and again after Initialize sets its flag.
                                _preLoadForms.Add(formName);
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.LocalName == "SmartForms")
                        {
                            // Load returns null while the manager is not initialized, so during
                            // Initialize these calls have no effect and the loop there does the
                            // loading.
                            foreach (string s in _preLoadForms)
                            {
                                Load(s);
                            }
                            return;
                        }
                        break;
                }
            }//while
        }


		//----------------events---------------------
        public	static event ProjectFormChangedEventHandler FormChanged
        {
            // Synchronized accessors on a static event lock on the ProjectForms type while
            // subscribing or unsubscribing.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { es += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { es -= value; }
        }

        private static void OnFormChanged(string newForm, string previousForm)
        {
            try
            {
                // The delegate is read without that lock. Exceptions from handlers are swallowed,
                // and because a multicast call stops at the first exception, handlers after a
                // failing one are not called.
                if (es != null)
                {
                    // The forward and back flags are read from the history when the event is
                    // raised, so they reflect the navigation just made.
                    es(new ProjectFormChangedEventArgs(newForm, previousForm, m_History.CanForward, m_History.CanBack));
                }
            }
            catch
            {
            }
        }

        private static ProjectFormChangedEventHandler es;
        /// <summary>
        /// Set by Initialize or AddFormsFromProjectAssembly, and tested by every public navigation
        /// method before it acts.
        /// </summary>
        private static bool m_bInitialized = false;
        /// <summary>
        /// Maps form names, either simple type names or configured smart form names, to their
        /// ProjectForm entries.
        /// </summary>
        private static Hashtable m_Forms = new Hashtable();
        /// <summary>
        /// The entry that navigation treats as current. It can be null, and ShowDialog replaces it
        /// only while the dialog runs.
        /// </summary>
        private static ProjectForm m_ActiveProjectForm = null;
        private static ProjectFormHistory m_History = new ProjectFormHistory();
        /// <summary>
        /// Names marked loadOnStartup; entries are only ever added to this list.
        /// </summary>
        private static List<string> _preLoadForms = new List<string>();
	}
}
