/*
 * Manages one registered form for the form manager, as an entry built from a form type, an
 * existing form, or a name plus a content file that a SmartForm is loaded from. The instance is
 * created lazily on first access through Form, Load or Show, and it is dropped again once the form
 * closes. Creation, showing, hiding, closing and disposal are bracketed by MultiItemActivator
 * block calls keyed on the entry name, and forms implementing IVariableContainer attach or detach
 * their items inside the bracket. Load pins an entry so that Close only hides it until UnLoad
 * releases it. The file also holds the event data for form changes and an enumerable snapshot of
 * loaded entries.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms {
  #region class ProjectForm

  internal class ProjectForm
  {
    // members
    private Type          m_Type;
    /// <summary>
    /// Null until first created and reset to null after a completed close, so IsLoaded follows it.
    /// </summary>
    private Form          m_Instance;
    /// <summary>
    /// A non-null owner marks the entry as a child form, which Back and Forward use to reshow it
    /// under the same owner.
    /// </summary>
    private Form          m_Owner;
    /// <summary>
    /// Used only by smart form entries, as the file passed to SFCLoader.
    /// </summary>
    private string        m_FormContentFile       = "";

    private string        m_Name                  = "";
    /// <summary>
    /// True only while Close is inside m_Instance.Close, telling the Closed handler that Close
    /// itself will finish the cleanup.
    /// </summary>
    private bool          m_bClosing              = false;
    /// <summary>
    /// False after Load pins the entry, so that Close only hides the form and Dispose does nothing;
    /// UnLoad sets it back to true.
    /// </summary>
    private bool          m_bCanClose             = true;
    /// <summary>
    /// Set by the Closed handler so that Close can tell whether the form really closed.
    /// </summary>
    private bool          m_bClosed               = false;

    // constructors/destructors
    public              ProjectForm( Form form )
    {
      m_Instance    = form;
      m_Type        = form.GetType();
      m_Name        = m_Type.Name;
    }
    public              ProjectForm( Type type )
    {
      m_Type        = type;
      m_Name        = m_Type.Name;

      // special treatment for start form
      if( type.Equals( typeof( StartForm ) ) )
      {
        // The start form is taken from its existing default instance instead of being created, so
        // this entry counts as loaded from the start.
        m_Instance  = StartForm.DefInstance;
      }
    }

		/// <summary>
		/// Creates an entry for a smart form whose content is loaded from a content file
		/// </summary>
		/// <param name="name">Name of Form</param>
		/// <param name="formContentFile">Name to the Contenfile to be opened</param>
		public ProjectForm( string name, string formContentFile )
    {
      m_FormContentFile = formContentFile;
			m_Name						= name;
			// Every smart form entry shares the SmartForm type; only the name and the content file
			// tell them apart.
			m_Type						= typeof( SmartForm );
    }
		public string	Name
		{
			get { return m_Name; }
		}
    public override string ToString()
    {
      // Smart form entries all return the SmartForm type name here, not their own entry name.
      return m_Type == null ? base.ToString() : m_Type.FullName;
    }

    public bool IsLoaded
    {
      get { return m_Instance != null; }
    }

    public bool IsSmartForm
    {
      get { return m_Type == typeof( MelveLor.Forms.SmartForm ); }
    }

    public Form Form
    {
      get
      {
        // if no instance or form is disposed, create instance
        if( m_Instance == null || IsDisposed )
        {
          CreateInstance();
        }

        // Can return null when loading a smart form failed.
        return m_Instance;
      }
    }

    /// <summary>
    /// The start form is never reported as closable, whatever the pin flag says.
    /// </summary>
    public bool CanClose
    {
      get { return m_Instance is StartForm ? false : m_bCanClose; }
    }


    public bool IsDisposed
    {
      // Requires an instance, so callers test m_Instance or IsLoaded before reading this.
      get { return m_Instance.IsDisposed; }
    }

    public Form Owner
    {
      get { return m_Owner; }
      set { m_Owner = value; }
    }

    public bool IsChildForm
    {
      get { return m_Owner != null; }
    }

    public bool Modal
    {
      // Answers false without creating a form when none exists.
      get { return m_Instance == null ? false : Form.Modal; }
    }

    // methods
    public void Show()
    {
			// Reading Form first creates the instance, inside its own activation block, if none
			// exists or the old one was disposed.
			Form form = this.Form;
      MultiItemActivator.ActivationBlockStart( m_Name );

      // for smart forms, recheck after loading
      IVariableContainer container = form as IVariableContainer;
      // Only forms implementing IVariableContainer get their items attached, and the block is
      // finished as successful either way.
      if( container != null )
      {
        container.AttachItems();
      }

      MultiItemActivator.ActivationBlockFinished( m_Name, true );

      Form.Show();
			// A minimized form is restored so that Activate brings it into view.
			if( Form.WindowState == FormWindowState.Minimized ) {
				Form.WindowState = FormWindowState.Normal;
			}
			Form.Activate();
    }

    /// <summary>
    /// Sets the stored owner on the form before showing it, so a form reshown from history keeps
    /// the same owner.
    /// </summary>
    public void ShowChildForm()
    {
      // assign owner
      Form.Owner = m_Owner;

      // make owner visible
      if( m_Owner != null && !m_Owner.Visible )
      {
        m_Owner.Visible = true;
      }

      Show();
    }

    public DialogResult ShowDialog()
    {
			Form form = this.Form;
			MultiItemActivator.ActivationBlockStart( m_Name );

			// for smart forms, recheck after loading
			IVariableContainer container = form as IVariableContainer;
			if( container != null )
			{
				container.AttachItems();
			}

			MultiItemActivator.ActivationBlockFinished( m_Name, true );

			return Form.ShowDialog();
    }

    public DialogResult ShowDialog( IWin32Window owner )
    {
			Form form = this.Form;

			MultiItemActivator.ActivationBlockStart( m_Name );

			// for smart forms, recheck after loading
			IVariableContainer container = form as IVariableContainer;
			if( container != null )
			{
				container.AttachItems();
			}

			MultiItemActivator.ActivationBlockFinished( m_Name, true );

			// When the owner passed is this same object, the dialog is shown without an explicit
			// owner.
			if( owner != this )
			{
				return Form.ShowDialog( owner );
			}
			else
			{
				return Form.ShowDialog();
			}
    }

    public bool Hide()
    {
			// Reading Form creates an instance if none exists, so hiding an unloaded entry first
			// loads it; the result is false only when creation failed.
			Form form = this.Form;
			if(form != null) {
				form.Hide();
				// add new item for form unloading
				MultiItemActivator.DeactivationBlockStart( m_Name );

				IVariableContainer container = form as IVariableContainer;
				// Items are detached after the form is hidden, inside a deactivation block that
				// always finishes as successful.
				if( container != null ) {
					container.DetachItems();
				}

				MultiItemActivator.DeactivationBlockFinished( m_Name, true );
				return true;
			}
			return false;
    }

    public bool Close()
    {
      if( m_Instance != null )
      {
        // A pinned entry is only hidden and the method returns false, which leaves the instance
        // alive.
        if( m_bCanClose )
        {
          // add new item for form unloading
          MultiItemActivator.DeactivationBlockStart( m_Name );

          // indicate deliberate closing
          m_bClosing = true;
          // For a form that really closes, Form.Close raises Closed synchronously, so m_bClosed is
          // already set when the next lines test it.
          m_Instance.Close();
          m_bClosing = false;

          // if not closed, form was only hidden
          if( m_bClosed )
          {
            // remove event handler
            m_Instance.Closed -=  new System.EventHandler( this.m_Instance_Closed );

            // Dropping the reference makes the next access to Form create a fresh instance.
            m_Instance = null;
            m_bClosed = false;
            MultiItemActivator.DeactivationBlockFinished( m_Name, true );
            return true;
          }
          else
          {
            // The deactivation block finishes as unsuccessful, the instance stays referenced, and
            // false is returned.
            MultiItemActivator.DeactivationBlockFinished( m_Name, false );
          }
        }
        else
        {
          m_Instance.Hide();
        }
      }

      return false;
    }

    /// <summary>
    /// Only an unpinned instance is disposed; one pinned by Load survives this call.
    /// </summary>
    public void Dispose()
    {
      // dispose instance
      if( m_Instance != null && m_bCanClose )
      {
        // add new item for form unloading
        MultiItemActivator.DeactivationBlockStart( m_Name );

        m_Instance.Dispose();
        MultiItemActivator.DeactivationBlockFinished( m_Name, true );

        m_Instance = null;
      }
    }

    public Form Load()
    {
      // if no instance or form is disposed, create instance
      if( m_Instance == null || IsDisposed )
      {
        CreateInstance();
      }

      // The entry is pinned even when creation failed and the returned instance is null.
      m_bCanClose = false;

      return m_Instance;
    }

    public bool UnLoad()
    {
      m_bCanClose = true;
      // Unpinning first lets Close really close the form instead of only hiding it.
      return Close();
    }

    /// <summary>
    /// Form and Load test the same condition before calling; the repeated test stops a direct call
    /// from replacing a live instance.
    /// </summary>
    private void CreateInstance()
    {
      // if no instance or form is disposed, create instance
      if( m_Instance == null || IsDisposed )
      {
        MultiItemActivator.ActivationBlockStart( m_Name );

				if( IsSmartForm ) {
          SFCLoader loader = new SFCLoader( );
          try {
            // The loader builds the form from the content file, and any failure is logged and
            // leaves m_Instance null, so the block below finishes as failed.
            m_Instance = (SmartForm)loader.Load( m_FormContentFile );
          }
          catch( Exception e ) {
            // The inner exception's message is preferred, because a wrapping exception such as a
            // TargetInvocationException carries the useful text there.
            string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
            Tools.EventLog.Log( EventSource.Project, EventCategory.Error,"Function ProjectForm.CreateInstance failed. Error: " + errMsg);
          }
				}
				else {
					// Compiled forms need a public parameterless constructor for
					// Activator.CreateInstance, and exceptions here are not caught.
					m_Instance = (Form) Activator.CreateInstance( m_Type );
				}

        if( m_Instance != null ) {
          // The form's Name becomes the entry name, which for smart forms is the configured name
          // rather than SmartForm.
          m_Instance.Name	= m_Name;
          m_Instance.Closed += new System.EventHandler( this.m_Instance_Closed );
        }

        MultiItemActivator.ActivationBlockFinished( m_Name, m_Instance != null );
      }
    }

    // event handlers
    private void m_Instance_Closed(object sender, System.EventArgs e)
    {
      // A close not started through Close, such as the user closing the window, is cleaned up
      // here: the handler is removed and the instance is dropped unless the form is modal. The
      // flag is reset because no Close call will read it.
      m_bClosed = true;
      if( !m_bClosing )
      {
        // remove event handler
        m_Instance.Closed -=  new System.EventHandler( this.m_Instance_Closed );

        // for modal windows, form is deleted in Form.ShowDialog
        if( !Modal )
        {
          m_Instance = null;
        }
        m_bClosed = false;
      }
    }
  }


  /// <summary>
  /// Carries the new and previous form names and the history's forward and back flags as they stood
  /// when the event was raised.
  /// </summary>
  public class ProjectFormChangedEventArgs: EventArgs
  {
    // members
    private bool        m_bCanForward   = false;
    private bool        m_bCanBack      = false;
    private string      m_newForm       = "";
    private string      m_previousForm  = "";


    #region constructors/destructors
    public ProjectFormChangedEventArgs( string newForm, 
                                        string previousForm, 
                                        bool canForward, 
                                        bool canBack
                                      )
    {
      m_newForm       = newForm;
      m_previousForm  = previousForm;
      m_bCanForward   = canForward;
      m_bCanBack      = canBack;
    }
    #endregion constructors/destructors

    public string   NewForm
    {
      get { return m_newForm; }
    }
    public string   PreviousForm
    {
      get { return m_previousForm; }
    }
    public bool     CanForward
    {
      get { return m_bCanForward; }
    }
    public bool     CanBack
    {
      get { return m_bCanBack; }
    }
  }




  #endregion class ProjectForm


  #region class EnumerableForms
  /// <summary>
  /// Built from the registry table, it keeps only entries that had an instance at that moment, so
  /// later loads or closes are not reflected.
  /// </summary>
  public class EnumerableForms: System.Collections.IEnumerable
  {
    // members
    private ArrayList   m_Forms = new ArrayList();

    //constructors/destructors
    internal            EnumerableForms( Hashtable forms )
    {
      // create effective forms array
      foreach( ProjectForm form in forms.Values )
      {
        if( form.IsLoaded )
        {
          m_Forms.Add( form );
        }
      }
    }

    // IEnumerable members
    public System.Collections.IEnumerator GetEnumerator()
    {
      return new FormsEnumerator( m_Forms );
    }

    public int      Count
    {
      get { return m_Forms.Count; }
    }

    /// <summary>
    /// Searches linearly by entry name and returns null when no loaded entry matches; reading Form
    /// recreates the instance if it was disposed after the snapshot was taken.
    /// </summary>
    public Form     this[ string name ]
    {
      get
      {
        Form    form        = null;
        foreach( ProjectForm projectForm in m_Forms )
        {
          if( projectForm.Name == name )
          {
            form = projectForm.Form;
            break;
          }
        }

        return form;
      }
    }
  }
  #endregion class EnumerableForms


  #region class FormsEnumerator
  internal class FormsEnumerator: System.Collections.IEnumerator
  {
    // members
    private ArrayList   _forms;
    /// <summary>
    /// Starts before the first element, so Current throws until MoveNext has returned true.
    /// </summary>
    private int         _nCurrent = -1;

    // constructor
    internal            FormsEnumerator( ArrayList forms )
    {
      _forms      = forms;
    }

    // IEnumerator members
    #region IEnumerator members

    public void         Reset()
    {
      _nCurrent = -1;
    }

    public object       Current
    {
      get
      {
        if( _nCurrent < 0 )
        {
          throw new InvalidOperationException();
        }

        if( _nCurrent >= _forms.Count )
        {
          throw new InvalidOperationException();
        }

        // Yields the entry's Form, which creates a new instance if the stored one was disposed.
        ProjectForm		projForm = _forms[ _nCurrent ] as ProjectForm;
				if( projForm != null)
					return projForm.Form;

				return null;
      }
    }

    /// <summary>
    /// For a one-entry list, the first call moves to index 0 and returns true, and the second moves
    /// to 1 and returns false.
    /// </summary>
    public bool         MoveNext()
    {
      // go to next element
      _nCurrent++;

      // check end
      if( _nCurrent >= _forms.Count )
      {
        // enumeration finished
        return false;
      }

      return true;
    }
    #endregion IEnumerator members
  }
  #endregion class FormsEnumerator
}
