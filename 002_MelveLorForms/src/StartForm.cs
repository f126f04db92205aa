/*
 * A borderless start screen that drives a ProjectManager. Loading the form starts the project. The
 * manager's InitReady sets up localization and GUI configuration, opens the first project form and
 * hides this screen. Shutdown shows the screen again before the manager stops the project. When
 * the manager reports that shutdown has finished, the application exits unless Windows shutdown
 * was requested. The screen paints an image taken from a property or the assembly's default
 * resource, or a text line when no image is available.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.Project;

namespace MelveLor.Forms
{
    /// <summary>
    /// Start screen that runs the project and shows the first project form.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StartForm : Form
    {
        private Container components;
        /// <summary>
        /// Default instance: set by the first StartForm constructed, or through DefInstance.
        /// </summary>
        private static StartForm m_DefInstance;
        private Image m_Image;
        private bool m_bAutoSize;
        /// <summary>
        /// Set by ShutdownProjectAndWindows so that the finished shutdown does not call
        /// Application.Exit.
        /// </summary>
        private bool m_bShutdownWin;
        /// <summary>
        /// Created on a successful InitReady; its LanguageChange event keeps the culture in step.
        /// </summary>
        private Localization m_Localization;
        private ProjectManager m_ProjectManager = new ProjectManager();
        /// <summary>
        /// Project name passed to RunProject when the form loads.
        /// </summary>
        private string m_strProject = "";
        private bool m_bHideOnInitReady = true;
        private bool m_bShowOnShutdown = true;
        private bool m_bUpdateCulture = true;
        private string _firstProjectForm = "";

        /// <summary>
        /// Only the first instance claims the default slot. The manager's events are wired before
        /// the form can load, and ResizeRedraw repaints the whole client area on every resize.
        /// </summary>
        public StartForm()
        {
            if (m_DefInstance == null)
            {
                m_DefInstance = this;
            }
            m_ProjectManager.InitReady += OnInitReady;
            m_ProjectManager.ProjectShutdownFinished += OnProjectShutdownFinished;
            m_ProjectManager.PreProjectShutdown += m_ProjectManager_PreProjectShutdown;
            SetStyle(ControlStyles.ResizeRedraw, true);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Text = "StartForm";
            ClientSize = new Size(584, 352);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            AutoScaleBaseSize = new Size(5, 13);
            Name = "StartForm";
        }

        /// <summary>
        /// Draws the image into the full client rectangle, or a fixed centred text line when there
        /// is no image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image != null)
            {
                CtrlPaint.DrawImage(e.Graphics, Image, ClientRectangle);
                return;
            }
            CtrlPaint.DrawText(e.Graphics, "MelveLor V1.0 StartForm (No image found!)", Font, ForeColor, ClientRectangle, ContentAlign.MiddleCenter);
        }

        /// <summary>
        /// A missing image is filled from resources before the project starts, so the first paint
        /// can show it. The project runs only outside design mode, before base.OnLoad raises Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (Image == null)
            {
                LoadResImage();
            }
            if (!DesignMode)
            {
                m_ProjectManager.RunProject(m_strProject);
            }
            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        [Description("Legt den Namen des Formulares fest, das nach der Anzeige des Startformulares aufgerufen werden soll")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string FirstProjectForm
        {
            get { return _firstProjectForm; }
            set { _firstProjectForm = value; }
        }

        /// <summary>
        /// Forwarded to the project manager; the form keeps no copy.
        /// </summary>
        [Description("Legt fest, ob die Windowstasten, wie z.B. die Tastenkombination \"Steuerung + Alt + Entfernen\", während der Laufzeit der Applikation deaktiviert sind.\n\n")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool DisableWindowsKeys
        {
            get { return m_ProjectManager.DisableWindowsKeys; }
            set { m_ProjectManager.DisableWindowsKeys = value; }
        }

        /// <summary>
        /// Also forwarded to the project manager.
        /// </summary>
        [Description("Legt eine einstellbare minimale Verzögerungszeit beim Start der Applikation fest")]
        [Category("Behavior")]
        [DefaultValue(0)]
        public int StartDelay
        {
            get { return m_ProjectManager.StartDelay; }
            set { m_ProjectManager.StartDelay = value; }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Legt fest, ob nach dem 'InitReady'-Ereignis das Startformular automatisch ausgeblendet werden soll")]
        public bool HideOnInitReady
        {
            get { return m_bHideOnInitReady; }
            set { m_bHideOnInitReady = value; }
        }

        [Category("Behavior")]
        [Description("Legt fest oder gibt zurück, ob das Startformular beim Beenden der Applikation angezeigt werden soll")]
        [DefaultValue(true)]
        public bool ShowOnShutDown
        {
            get { return m_bShowOnShutdown; }
            set { m_bShowOnShutdown = value; }
        }

        [Description("Legt fest, ob beim Laden einer Grafik das Formular entsprechend verkleinert/vergrößert wird")]
        [Category("Behavior")]
        public bool ImageSizesForm
        {
            get { return m_bAutoSize; }
            // Turning this on resizes the form to the current image at once; turning it off keeps
            // the current size.
            set
            {
                m_bAutoSize = value;
                if (m_bAutoSize)
                {
                    FitToImageSize();
                }
                Invalidate();
            }
        }

        [Description("Legt fest, ob bei einer Sprachumschaltung dem 'Application'-Objekt die jeweilige Kulturinformation mitgeteilt wird")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool UpdateApplicationCulture
        {
            get { return m_bUpdateCulture; }
            // At runtime, setting this to true applies the current language culture at once;
            // setting it to false leaves the culture already applied.
            set
            {
                m_bUpdateCulture = value;
                if (!DesignMode)
                {
                    UpdateCulture();
                }
            }
        }

        /// <summary>
        /// Returns the stored instance, creating a new StartForm when none exists or the stored one
        /// is disposed. The new instance's constructor does not replace a disposed instance, so the
        /// getter assigns it itself.
        /// </summary>
        public static StartForm DefInstance
        {
            get
            {
                if (m_DefInstance == null || m_DefInstance.IsDisposed)
                {
                    m_DefInstance = new StartForm();
                }
                return m_DefInstance;
            }
            set { m_DefInstance = value; }
        }

        [Category("MelveLor")]
        [Description("Gibt den Namen des MelveLor-Projektes zurück oder legt ihn fest")]
        public string Project
        {
            get { return m_strProject; }
            set { m_strProject = value; }
        }

        [Category("Appearance")]
        [Description("Legt die anzuzeigende Grafik fest")]
        public Image Image
        {
            get { return m_Image; }
            // A null image triggers the resource fallback, which sets this property again with the
            // default bitmap. If that bitmap cannot be loaded, the image stays null and OnPaint
            // shows the text. Auto sizing applies to whichever image ends up set.
            set
            {
                m_Image = value;
                if (m_Image == null)
                {
                    LoadResImage();
                }
                if (m_bAutoSize)
                {
                    FitToImageSize();
                }
                Invalidate();
            }
        }

        public event EventHandler ProjectShutdownStarted;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null reference.
        /// </summary>
        protected virtual void OnProjectShutdownStarted()
        {
            EventHandler handler = ProjectShutdownStarted;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows the screen first when ShowOnShutDown is set, then asks the manager to shut the
        /// project down.
        /// </summary>
        public void ShutdownProject()
        {
            if (m_bShowOnShutdown)
            {
                base.Show();
            }
            m_ProjectManager.ShutdownProject();
        }

        /// <summary>
        /// Marks that Windows shutdown is requested, so OnProjectShutdownFinished does not exit the
        /// application itself.
        /// </summary>
        public void ShutdownProjectAndWindows(bool reboot, bool forceShutdown)
        {
            m_bShutdownWin = true;
            if (m_bShowOnShutdown)
            {
                base.Show();
            }
            m_ProjectManager.ShutdownProjectAndWindows(reboot, forceShutdown);
        }

        [Category("MelveLor")]
        [Description("Meldet das Ende der Initialisierungsphase der Datenanbindungen und der anderen Systemserver")]
        public event InitReadyHandler InitReady;

        [Description("Meldet das Ende der Terminierungsphase")]
        [Category("MelveLor")]
        public event ProjectShutdownFinishedHandler ProjectShutdownFinished;

        /// <summary>
        /// Localization and GUI configuration are set up only on success, before InitReady
        /// subscribers run, so those subscribers see the updated culture. A named first project
        /// form is opened on success, and a missing form or a failed start shows a message and
        /// begins shutdown. With no first form named, a failed start shows no message. When
        /// HideOnInitReady is set, the screen hides afterwards in every case.
        /// </summary>
        protected virtual void OnInitReady(object sender, ProjectManagerEventArgs e)
        {
            if (e.Success)
            {
                m_Localization = new Localization();
                m_Localization.LanguageChange += OnLanguageChange;
                UpdateCulture();
            }
            if (e.Success)
            {
                GuiConfiguration.Initialize();
            }

            InitReadyHandler handler = InitReady;
            if (handler != null)
            {
                handler(this, e);
            }

            if (!string.IsNullOrEmpty(_firstProjectForm))
            {
                if (e.Success)
                {
                    if (!ProjectForms.Show(_firstProjectForm))
                    {
                        MessageBox.Show(string.Format("The Project can not be started. The first project form {0} is missing. Check FirstProjectForm property of FStart.", _firstProjectForm), "MelveLor Standard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ShutdownProject();
                    }
                }
                else
                {
                    MessageBox.Show("Project startup failed", "MelveLor Standard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ShutdownProject();
                }
            }
            if (m_bHideOnInitReady)
            {
                Hide();
            }
        }

        /// <summary>
        /// Passes the manager's pre-shutdown notice on as ProjectShutdownStarted.
        /// </summary>
        private void m_ProjectManager_PreProjectShutdown(object sender, EventArgs e)
        {
            OnProjectShutdownStarted();
        }

        /// <summary>
        /// Raises ProjectShutdownFinished first, then exits the application unless
        /// ShutdownProjectAndWindows set the Windows shutdown flag.
        /// </summary>
        protected virtual void OnProjectShutdownFinished(object sender, EventArgs e)
        {
            ProjectShutdownFinishedHandler handler = ProjectShutdownFinished;
            if (handler != null)
            {
                handler(this, e);
            }
            if (!m_bShutdownWin)
            {
                Application.Exit();
            }
        }

        private void OnViewChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Copies the current language's culture to the application and its thread only while
        /// UpdateApplicationCulture is true.
        /// </summary>
        private void UpdateCulture()
        {
            // All three take the same culture, so formatting and UI resource lookup on this thread
            // match the application.
            if (m_bUpdateCulture)
            {
                Application.CurrentCulture = LanguageManager.CurrentLanguage.Culture;
                Thread.CurrentThread.CurrentCulture = LanguageManager.CurrentLanguage.Culture;
                Thread.CurrentThread.CurrentUICulture = LanguageManager.CurrentLanguage.Culture;
            }
        }

        /// <summary>
        /// Reads the DefaultImage bitmap from the assembly's resources and assigns it through the
        /// Image setter; a missing resource or any error leaves the image unchanged.
        /// </summary>
        private void LoadResImage()
        {
            try
            {
                ResourceManager resources = new ResourceManager("MelveLor.Forms.Properties.Resources", typeof(Properties.Resources).Assembly);
                Bitmap bmp = (Bitmap)resources.GetObject("DefaultImage");
                if (bmp != null)
                {
                    Image = bmp;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sizes the whole form, not only the client area, to the image; with no image it does
        /// nothing.
        /// </summary>
        private void FitToImageSize()
        {
            if (Image != null)
            {
                Size = Image.Size;
            }
        }

        /// <summary>
        /// Reapplies the culture on each language switch, subject to UpdateApplicationCulture.
        /// </summary>
        private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
        {
            UpdateCulture();
        }
    }
}
