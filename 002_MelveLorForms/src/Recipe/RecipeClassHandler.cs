/*
 * Wraps one recipe class looked up by name in RecipeManager and exposes its get, set, load, save,
 * edit and delete operations to forms, the command infrastructure and the designer. Setting
 * RecipeClass resolves the object at runtime and subscribes to its four completion events. Those
 * events are then re-raised as separate succeeded and failed events, plus an exceeded-max-files
 * event for saves. Parameterless overloads take the file name, description and confirmation flags
 * from RecipeFile. All dialog appearance properties read and write one ConfigDialogs instance,
 * which is handed to the general file dialog and to the confirmation boxes. Event agents and
 * property bindings are wired in EndInit and released in Dispose.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using MelveLor.Recipe;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Recipe
{
	/// <summary>
	/// Get, Set, Load, Save, StartEdit, StopEdit and Delete do nothing while no recipe class object
	/// is resolved. That is the case before RecipeClass is set, in design mode, or when the name is
	/// not found.
	/// </summary>
	[Description("Komponente, die die Steuerung von Rezepten in der Applikation erlaubt")]
	public class RecipeClassHandler : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize, 
		MelveLor.Commands.ICommandProvider, IRecipeClassHandler, IEventAgentProvider
	{
		#region Events 

		[Description("Signalisiert den erfolgreichen Abschluss der 'Get'-Operation")]
		public event EventHandler GetDoneSucceeded;

		/// <summary>
		/// Handlers receive the GetRecipeEventArgs from the recipe class as their EventArgs and can
		/// cast it to read the result.
		/// </summary>
		[Description("Signalisiert einen Fehler in der 'Get'-Operation")]
		public event EventHandler GetDoneFailed;

		[Description("Signalisiert den erfolgreichen Abschluss der 'Set'-Operation")]
		public event EventHandler SetDoneSucceeded;

		/// <summary>
		/// Handlers receive the SetRecipeEventArgs from the recipe class as their EventArgs.
		/// </summary>
		[Description("Signalisiert einen Fehler in der 'Set'-Operation")]
		public event EventHandler SetDoneFailed;

		[Description("Signalisiert den erfolgreichen Abschluss der 'Load'-Operation")]
		public event EventHandler LoadDoneSucceeded;

		/// <summary>
		/// Handlers receive the LoadRecipeEventArgs from the recipe class as their EventArgs.
		/// </summary>
		[Description("Signalisiert einen Fehler in der 'Load'-Operation")]
		public event EventHandler LoadDoneFailed;

		[Description("Signalisiert den erfolgreichen Abschluss der 'Save'-Operation")]
		public event EventHandler SaveDoneSucceeded;

		/// <summary>
		/// Handlers receive the SaveRecipeEventArgs for every save result except Succeeded and
		/// ExceededMaxFiles.
		/// </summary>
		[Description("Signalisiert einen Fehler in der 'Save'-Operation")]
		public event EventHandler SaveDoneFailed;

		[Description("Wird ausgelöst, nachdem eine Rezeptdatei gelöscht wurde")]
		public event EventHandler FileDeleted;

		/// <summary>
		/// Raised instead of SaveDoneFailed when the save result is ExceededMaxFiles; handlers
		/// receive the SaveRecipeEventArgs.
		/// </summary>
		[Description("")]
		public event EventHandler SaveExceededMaxFiles;

		#endregion

		/// <summary>
		/// Key into RecipeManager.Classes; a change made through the RecipeClass property triggers
		/// a new lookup.
		/// </summary>
		private string _recipeClassName = "";
		/// <summary>
		/// Resolved recipe class object; it stays null at design time or when the name is not
		/// found.
		/// </summary>
		private MelveLor.Recipe.RecipeClass _recipeClass = null;

		/// <summary>
		/// Dialog settings behind the appearance properties; the same instance is passed to the
		/// general file dialog and to FMessageBox as the first argument.
		/// </summary>
		private Internals.ConfigDialogs m_ConfigDialogs = new Internals.ConfigDialogs();

		/// <summary>
		/// Supplies file name, description and the Normalized, ConfirmOverwrite and ConfirmDelete
		/// flags to the parameterless Load, Save and Delete overloads.
		/// </summary>
		private RecipeFileProperties _recipeFile = null;

		private EventAgentCollection _eventAgents = new EventAgentCollection();
		private PropertyBindingCollection _propertyBindings;

		/// <summary>
		/// Adding itself to the container lets the designer-generated container dispose this
		/// component along with its owner.
		/// </summary>
		public RecipeClassHandler(System.ComponentModel.IContainer container)
		{
			///
			/// Erforderlich für die Windows.Forms-Klassenstruktur
			///
			container.Add(this);

			this._propertyBindings = new PropertyBindingCollection();
			this._recipeFile = new RecipeFileProperties();
		}

		public RecipeClassHandler()
		{
			this._propertyBindings = new PropertyBindingCollection();
			this._recipeFile = new RecipeFileProperties();
		}

		/// <summary>
		/// Event agents are detached only at runtime, matching EndInit, which attaches them only
		/// outside design mode.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if(!this.DesignMode)
				this._eventAgents.DetachEvents();

			//Event-Agenten dispose
			this._eventAgents.Dispose();

			this._propertyBindings.Dispose();

			// Unsubscribes from the recipe class so the object held by RecipeManager no longer
			// references this disposed component through its event handlers.
			this.DetachRecipeClass();
		}

		/// <summary>
		/// The four font class properties and the two minimum heights only forward to fields of
		/// m_ConfigDialogs. Values are stored as given, without validation.
		/// </summary>
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("Buttons")]
		[Description("Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest")]
		public string FontClassButtons
		{
			get
			{
				return this.m_ConfigDialogs.m_sFontClassButtons;
			}
			set
			{
				this.m_ConfigDialogs.m_sFontClassButtons = value;
			}
		}

		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("Captions")]
		[Description("Legt die Fontklassendefinition für die Titelzeile der Dialoge fest")]
		public string FontClassCaptions
		{
			get
			{
				return this.m_ConfigDialogs.m_sFontClassCaptions;
			}
			set
			{
				this.m_ConfigDialogs.m_sFontClassCaptions = value;
			}
		}

		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("Inputs")]
		[Description("Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest")]
		public string FontClassInputs
		{
			get
			{
				return this.m_ConfigDialogs.m_sFontClassInputs;
			}
			set
			{
				this.m_ConfigDialogs.m_sFontClassInputs = value;
			}
		}

		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("Labels")]
		[Description("Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest")]
		public string FontClassLabels
		{
			get
			{
				return this.m_ConfigDialogs.m_sFontClassLabels;
			}
			set
			{
				this.m_ConfigDialogs.m_sFontClassLabels = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(28)]
		[Description("Legt die minimale Höhe der Schaltflächen auf den Dialogen fest")]
		public int MinHeightButtons
		{
			get
			{
				return this.m_ConfigDialogs.m_iMinHeightButtons;
			}
			set
			{
				this.m_ConfigDialogs.m_iMinHeightButtons = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(24)]
		[Description("Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest")]
		public int MinHeightInputs
		{
			get
			{
				return this.m_ConfigDialogs.m_iMinHeightInputs;
			}
			set
			{
				this.m_ConfigDialogs.m_iMinHeightInputs = value;
			}
		}

		/// <summary>
		/// Content serialization makes the designer write the sub-properties of this object; the
		/// setter swaps the load dialog settings inside m_ConfigDialogs.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt Einstellungen für den Dialog \"Rezept laden\" fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigRecipeLoadDialog RecipeLoadDialog
		{
			get
			{
				return this.m_ConfigDialogs.m_ConfigRecipeLoad;
			}
			set
			{
				this.m_ConfigDialogs.m_ConfigRecipeLoad = value;
			}
		}

		[Category("Appearance")]
		[Description("Legt Einstellungen für den Dialog \"Rezept speichern\" fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConfigRecipeSaveDialog RecipeSaveDialog
		{
			get
			{
				return this.m_ConfigDialogs.m_ConfigRecipeSave;
			}
			set
			{
				this.m_ConfigDialogs.m_ConfigRecipeSave = value;
			}
		}

		/// <summary>
		/// Read-only: the designer edits the instance created in the constructor, and its values
		/// drive the parameterless Load, Save and Delete.
		/// </summary>
		[Category("MelveLor")]
		[Description("Legt Eigenschaften für die Rezeptdateien fest, die über die Komponente gelesen oder geschrieben werden sollen")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RecipeFileProperties RecipeFile
		{
			get
			{
				return this._recipeFile;
			}
		}

		[Editor("MelveLor.Forms.Recipe.Design.RecipeClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("MelveLor")]
		[Description("Legt den Namen der Rezeptdefinition fest, das durch die Komponente angesteuert werden soll")]
		[DefaultValue("")]
		public string RecipeClass
		{
			get
			{
				return this._recipeClassName;
			}
			// Assigning the same name again does nothing, so the lookup runs only on a real
			// change. For example, going from "" to a class name during designer initialization
			// resolves the class and subscribes at once.
			set
			{
				if(this._recipeClassName != value)
				{
					this._recipeClassName = value;
					this.SetupRecipeClass();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Verknüpft Steuerelementeereignisse mit Funktionen")]
		[Category("MelveLor")]
		public EventAgentCollection Events
		{
			get
			{
				return this._eventAgents;
			}
			// Dispose, BeginInit and EndInit act on whichever collection this field holds when
			// they run.
			set
			{
				this._eventAgents = value;
			}
		}

		[Category("MelveLor")]
		[Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PropertyBindingCollection PropertyBindings
		{
			get
			{
				return this._propertyBindings;
			}
		}

		/// <summary>
		/// The outcome arrives later through the recipe class's GetDone event and is relayed as
		/// GetDoneSucceeded or GetDoneFailed. With no resolved class, neither event is raised.
		/// </summary>
		public void Get()
		{
			if(this._recipeClass != null)
				this._recipeClass.Get();
		}

		public void Set()
		{
			if(this._recipeClass != null)
				this._recipeClass.Set();
		}

		/// <summary>
		/// The normalized flag is passed through unchanged; completion is reported as
		/// LoadDoneSucceeded or LoadDoneFailed.
		/// </summary>
		public void Load(string fileName, bool normalized )
		{
			if(this._recipeClass != null)
			{
				this._recipeClass.Load( fileName, normalized);
			}
		}
		public void Load()
		{
			if(this._recipeClass != null)
			{
				this._recipeClass.Load(this._recipeFile.FileName, this._recipeFile.Normalized);
			}
		}

		/// <summary>
		/// Asks only when confirmOverwrite is set and the file already exists. Answering No returns
		/// before saving, so no save event follows. Example: confirmOverwrite true, existing file,
		/// answer Yes saves with overwrite true; a new file skips the question.
		/// </summary>
		public void Save(string fileName, string description, bool confirmOverwrite, bool normalized)
		{
			if(this._recipeClass != null)
			{
				// Stays true on every path that reaches the save, because either the user agreed
				// or no question was needed.
				bool bOverwrite = true;
				if(confirmOverwrite && this._recipeClass.Files.Exists(fileName))
				{
					// The localized text is a format string whose placeholder receives the file
					// name.
					string message = string.Format(Localization.GetText(TextTypes.Project, "@Dialogs.Recipe.ConfirmOverwrite"), fileName);
					if(FMessageBox.Show(this.m_ConfigDialogs,
						message, "", 
						System.Windows.Forms.MessageBoxButtons.YesNo, 
						System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
				}
				this._recipeClass.Save(fileName, description, bOverwrite, normalized);
			}
		}

		/// <summary>
		/// Has no null check of its own, because the overload it calls checks for a resolved class.
		/// </summary>
		public void Save()
		{
			this.Save(this._recipeFile.FileName, this._recipeFile.FileDescription, this._recipeFile.ConfirmOverwrite, this._recipeFile.Normalized);
		}

		public void StartEdit()
		{
			if(this._recipeClass != null)
			{
				this._recipeClass.StartEdit();
			}
		}

		/// <summary>
		/// A missing file or an unresolved class ends the call with no question and no event.
		/// </summary>
		public void Delete(string fileName, bool confirmDelete)
		{
			if(this._recipeClass != null && this._recipeClass.Files.Exists(fileName))
			{
				if(confirmDelete)
				{
					string message = string.Format(Localization.GetText(TextTypes.Project, "@Dialogs.Recipe.ConfirmDelete"), fileName);
					if(FMessageBox.Show(this.m_ConfigDialogs,
						message, "", 
						System.Windows.Forms.MessageBoxButtons.YesNo, 
						System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
				}

				// FileDeleted is raised only when Files.Delete reports success; a false result
				// passes silently.
				if(this._recipeClass.Files.Delete(fileName))
					if(this.FileDeleted != null)
						this.FileDeleted(this, EventArgs.Empty);
			}
		}

		public void Delete()
		{
			this.Delete(this._recipeFile.FileName, this._recipeFile.ConfirmDelete);
		}

		public void StopEdit()
		{
			if(this._recipeClass != null)
			{
				this._recipeClass.StopEdit();
			}
		}

		/// <summary>
		/// When DialogScreenHelper.Use320 is set, a fixed-size dialog is chosen by orientation
		/// (320x240 in landscape, 240x320 otherwise) and receives only this component. Other
		/// screens get the general dialog, which also receives m_ConfigDialogs.
		/// </summary>
		public void ShowLoadRecipeDialog()
		{
			if(DialogScreenHelper.Use320)
			{
				if(DialogScreenHelper.Landscape)
				{
					FLoadRecipeDialog320x240.ShowLoadRecipeDialog(this);
				}
				else
				{
					FLoadRecipeDialog240x320.ShowLoadRecipeDialog(this);
				}
			}
			else
			{		
				FRecipeFileDialog.ShowLoadRecipeDialog(this.m_ConfigDialogs, this);
			}
		}

		/// <summary>
		/// Uses the same screen selection as ShowLoadRecipeDialog, with the save dialogs.
		/// </summary>
		public void ShowSaveRecipeDialog()
		{
			if(DialogScreenHelper.Use320)
			{
				if(DialogScreenHelper.Landscape)
				{
					FSaveRecipeDialog320x240.ShowSaveRecipeDialog(this);
				}
				else
				{
					FSaveRecipeDialog240x320.ShowSaveRecipeDialog(this);
				}
			}
			else
			{
				FRecipeFileDialog.ShowSaveRecipeDialog(this.m_ConfigDialogs, this);
			}
		}

		/// <summary>
		/// Returns null when no class is resolved; callers can use the object for operations this
		/// wrapper does not expose.
		/// </summary>
		public MelveLor.Recipe.RecipeClass GetRecipeClassObject()
		{
			return this._recipeClass;
		}

		/// <summary>
		/// Lists the nine command types this component answers. GetCommand and ExecuteCommand each
		/// handle these same nine, so all three lists must change together.
		/// </summary>
		[Browsable (false)]
		[Description("Unterstützt die MelveLor Infrastruktur")]
		public System.Type[] SupportedCommands
		{
			get
			{
				return new System.Type[] {	typeof(MelveLor.Recipe.Commands.GetRecipe),
											typeof(MelveLor.Recipe.Commands.SetRecipe),
											typeof(MelveLor.Recipe.Commands.LoadRecipe),
											typeof(MelveLor.Recipe.Commands.SaveRecipe),
											typeof(MelveLor.Recipe.Commands.StartRecipeEdit),
											typeof(MelveLor.Recipe.Commands.StopRecipeEdit),
											typeof(MelveLor.Recipe.Commands.DeleteRecipe),
											typeof(MelveLor.Recipe.Commands.ShowLoadRecipeDialog),
											typeof(MelveLor.Recipe.Commands.ShowSaveRecipeDialog)};
			}
		}

		/// <summary>
		/// Each command object is constructed with this component. A type outside SupportedCommands
		/// yields null.
		/// </summary>
		public MelveLor.Commands.ICommand GetCommand(System.Type commandType)
		{
			if(commandType.Equals(typeof(MelveLor.Recipe.Commands.GetRecipe)))
			{
				return new MelveLor.Recipe.Commands.GetRecipe(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.SetRecipe)))
			{
				return new MelveLor.Recipe.Commands.SetRecipe(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.LoadRecipe)))
			{
				return new MelveLor.Recipe.Commands.LoadRecipe(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.SaveRecipe)))
			{
				return new MelveLor.Recipe.Commands.SaveRecipe(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.StartRecipeEdit)))
			{
				return new MelveLor.Recipe.Commands.StartRecipeEdit(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.StopRecipeEdit)))
			{
				return new MelveLor.Recipe.Commands.StopRecipeEdit(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.DeleteRecipe)))
			{
				return new MelveLor.Recipe.Commands.DeleteRecipe(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.ShowLoadRecipeDialog)))
			{
				return new MelveLor.Recipe.Commands.ShowLoadRecipeDialog(this);
			}
			else if(commandType.Equals(typeof(MelveLor.Recipe.Commands.ShowSaveRecipeDialog)))
			{
				return new MelveLor.Recipe.Commands.ShowSaveRecipeDialog(this);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Dispatches on the simple type name rather than the full type, so any type with a
		/// matching name runs the method; unknown names are ignored. Example:
		/// typeof(MelveLor.Recipe.Commands.SaveRecipe).Name is "SaveRecipe", which calls Save()
		/// with the RecipeFile settings.
		/// </summary>
		public void ExecuteCommand(System.Type commandType)
		{
			string s = commandType.Name;
			switch (s)
			{
				case "GetRecipe":
					this.Get();
					break;
				case "SetRecipe":
					this.Set();
					break;
				case "LoadRecipe":
					this.Load();
					break;
				case "SaveRecipe":
					this.Save();
					break;
				case "StartRecipeEdit":
					this.StartEdit();
					break;
				case "StopRecipeEdit":
					this.StopEdit();
					break;
				case "DeleteRecipe":
					this.Delete();
					break;
				case "ShowLoadRecipeDialog":
					this.ShowLoadRecipeDialog();
					break;
				case "ShowSaveRecipeDialog":
					this.ShowSaveRecipeDialog();
					break;
			}
		}

		/// <summary>
		/// Paired with EndInit through ISupportInitialize: agents are detached before the designer
		/// assigns properties and attached again once all are set. Both steps are skipped in design
		/// mode.
		/// </summary>
		public void BeginInit()
		{
			if(!this.DesignMode)
				//Event-Agenten detachen
				this._eventAgents.DetachEvents();
		}

		/// <summary>
		/// Agents are attached before bindings are initialized, and only at runtime, after
		/// RecipeClass and the other properties have been assigned.
		/// </summary>
		public void EndInit()
		{
			if(!this.DesignMode)
			{
				//Event-Agenten attachen
				this._eventAgents.AttachEvents(this);

				//PropertyBindings initialisieren
				this._propertyBindings.Initialize(this);
			}
		}

		/// <summary>
		/// The previous object is detached before the lookup. The remove-then-add pairs prevent a
		/// second subscription when the lookup returns an object that already carries these
		/// handlers.
		/// </summary>
		private void SetupRecipeClass()
		{
			this.DetachRecipeClass();

			// The lookup and subscriptions happen only at runtime; an unknown name leaves
			// _recipeClass null and hooks nothing.
			if(!MelveLor.Project.ProjectInfo.IsInDesignMode)
			{
				this._recipeClass = RecipeManager.Classes[this._recipeClassName];
				if(this._recipeClass != null)
				{
					this._recipeClass.GetDone -= new GetRecipeEventHandler(this.OnRecipeClass_GetDone);
					this._recipeClass.LoadDone -= new LoadRecipeEventHandler(this.OnRecipeClass_LoadDone);
					this._recipeClass.SaveDone -= new SaveRecipeEventHandler(this.OnRecipeClass_SaveDone);
					this._recipeClass.SetDone -= new SetRecipeEventHandler(this.OnRecipeClass_SetDone);

					this._recipeClass.GetDone += new GetRecipeEventHandler(this.OnRecipeClass_GetDone);
					this._recipeClass.LoadDone += new LoadRecipeEventHandler(this.OnRecipeClass_LoadDone);
					this._recipeClass.SaveDone += new SaveRecipeEventHandler(this.OnRecipeClass_SaveDone);
					this._recipeClass.SetDone += new SetRecipeEventHandler(this.OnRecipeClass_SetDone);
				}
			}
		}
		private void DetachRecipeClass()
		{
			if(this._recipeClass != null)
			{
				this._recipeClass.GetDone -= new GetRecipeEventHandler(this.OnRecipeClass_GetDone);
				this._recipeClass.LoadDone -= new LoadRecipeEventHandler(this.OnRecipeClass_LoadDone);
				this._recipeClass.SaveDone -= new SaveRecipeEventHandler(this.OnRecipeClass_SaveDone);
				this._recipeClass.SetDone -= new SetRecipeEventHandler(this.OnRecipeClass_SetDone);
			}
		}

		/// <summary>
		/// Any result other than Succeeded counts as failure and forwards the original arguments.
		/// </summary>
		private void OnRecipeClass_GetDone(object sender, GetRecipeEventArgs e)
		{
			if(e.Result == MelveLor.Recipe.GetRecipeResults.Succeeded)
			{
				this.OnGetDoneSucceeded();
			}
			else
			{
				this.OnGetDoneFailed(e);
			}
		}

		private void OnRecipeClass_LoadDone(object sender, LoadRecipeEventArgs e)
		{
			if(e.Result == MelveLor.Recipe.LoadRecipeResults.Succeeded)
			{
				this.OnLoadDoneSucceeded();
			}
			else
			{
				this.OnLoadDoneFailed(e);
			}
		}

		/// <summary>
		/// Three-way split: ExceededMaxFiles goes only to SaveExceededMaxFiles, so SaveDoneFailed
		/// handlers never see that result.
		/// </summary>
		private void OnRecipeClass_SaveDone(object sender, SaveRecipeEventArgs e)
		{
			if(e.Result == MelveLor.Recipe.SaveRecipeResults.Succeeded)
			{
				this.OnSaveDoneSucceeded();
			}
			else if (e.Result == MelveLor.Recipe.SaveRecipeResults.ExceededMaxFiles)
			{
				this.OnSaveExceededMaxFiles(e);
			}
			else
			{
				this.OnSaveDoneFailed(e);
			}
		}

		/// <summary>
		/// Any result other than Succeeded is routed to SetDoneFailed along with its arguments.
		/// </summary>
		private void OnRecipeClass_SetDone(object sender, SetRecipeEventArgs e)
		{
			if(e.Result == MelveLor.Recipe.SetRecipeResults.Succeeded)
				this.OnSetDoneSucceeded();
			else
				this.OnSetDoneFailed(e);
		}

		/// <summary>
		/// Success events carry EventArgs.Empty; only the failure and exceeded-max-files paths pass
		/// the recipe event arguments on.
		/// </summary>
		private void OnGetDoneSucceeded()
		{
			if(this.GetDoneSucceeded != null)
				this.GetDoneSucceeded(this, EventArgs.Empty);
		}

		private void OnGetDoneFailed(GetRecipeEventArgs e)
		{
			if(this.GetDoneFailed != null)
				this.GetDoneFailed(this, e);
		}

		private void OnSetDoneSucceeded()
		{
			if(this.SetDoneSucceeded != null)
				this.SetDoneSucceeded(this, EventArgs.Empty);
		}

		private void OnSetDoneFailed(SetRecipeEventArgs e)
		{
			if(this.SetDoneFailed != null)
				this.SetDoneFailed(this, e);
		}

		private void OnLoadDoneSucceeded()
		{
			if(this.LoadDoneSucceeded != null)
				this.LoadDoneSucceeded(this, EventArgs.Empty);
		}

		private void OnLoadDoneFailed(LoadRecipeEventArgs e)
		{
			if(this.LoadDoneFailed != null)
				this.LoadDoneFailed(this, e);
		}

		private void OnSaveDoneSucceeded()
		{
			if(this.SaveDoneSucceeded != null)
				this.SaveDoneSucceeded(this, EventArgs.Empty);
		}

		private void OnSaveDoneFailed(SaveRecipeEventArgs e)
		{
			if(this.SaveDoneFailed != null)
				this.SaveDoneFailed(this, e);
		}

		private void OnSaveExceededMaxFiles(SaveRecipeEventArgs e)
		{
			if(this.SaveExceededMaxFiles != null)
				this.SaveExceededMaxFiles(this, e);
		}

		/// <summary>
		/// Tells the event-agent infrastructure, through IEventAgentProvider, which agent type can
		/// attach to this component.
		/// </summary>
		public virtual Type[] GetSupportedEventAgents()
		{
			return new Type[] { typeof(RecipeClassHandlerlEventAgent) };
		}

		/// <summary>
		/// Names GetDoneSucceeded as the event offered by default.
		/// </summary>
		public virtual string GetDefaultEvent()
		{
			return "GetDoneSucceeded";
		}
	}
}
