/*
 * A design surface for one printed page. The control sizes itself to the page's printable area,
 * converted from printer units to pixels using the screen's horizontal DPI, and turns its visible
 * page elements into a PrinterFormDocument. It listens to its PageSettings, so any change of
 * format, orientation, size or margins resizes the form. When the PageSettings object is replaced,
 * the handler moves from the old instance to the new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

using MelveLor.Forms.Printing.Internals;

namespace MelveLor.Forms.Printing
{
    [System.ComponentModel.Designer("MelveLor.Forms.Printing.Design.PrintFormRootDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
                                     typeof(IRootDesigner))]
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Description("Formular zur grafischen Gestaltung eines Ausdruckes")]
    public class PrinterForm : UserControl
    {
        //======================================================================
        #region Constructor
        public PrinterForm() : base()
        {
            BackColor = Color.Transparent;

            // The DPI is read once, at construction; if no Graphics is obtained, the default of 96
            // stays.
            Graphics? graphics = this.CreateGraphics();
            if (graphics != null)
            {
                _dpi = graphics.DpiX;
                graphics.Dispose();
            }

            // The form takes the size of its page now and whenever the page settings change.
            SetSize();
            _pageSettings.PropertyChanged += OnPageSettings_PropertyChanged;
        }
        #endregion

        //======================================================================
        #region Methods
        public PrinterFormDocument CreatePrintDocument()
        {
            PrinterFormDocument document = new PrinterFormDocument();
            // The document's default printer settings receive their margins and orientation from
            // this form's page settings.
            PageSettings.CopyToPrinterPageSettings(document.DefaultPageSettings);
            // Walks backward because index 0 of Controls is the front of the z-order. Back
            // elements are therefore added first, and front elements are drawn over them.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                // Hidden elements are left out, and an element is added only if it is both a
                // PageElement and an IPageElement.
                if (Controls[i] is PageElement element && element.Visible)
                {
                    // Wird nach ZIndex sortiert zurückgegeben.
                    if (Controls[i] is IPageElement pageElement)
                    {
                        document.PageElements.Add(pageElement);
                    }
                }
            }
            return document;
        }
        #endregion


        //======================================================================
        #region Properties
        /// <summary>
        /// Gibt die Größe der zu bedruckenden Fläche an.
        /// </summary>
        [System.ComponentModel.Description("Legt die Größe, Ausrichtung und Rändereinstellungen für das Druckerformular fest")]
        [System.ComponentModel.DesignerSerializationVisibility(
                               System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Category("Page")]
        public PageSettings PageSettings
        {
            get => _pageSettings;
            set
            {
                if (!object.ReferenceEquals(value, _pageSettings))
                {
                    // Unhooking first stops the replaced settings object from resizing this form
                    // later.
                    _pageSettings.PropertyChanged -= OnPageSettings_PropertyChanged;
                    _pageSettings = value;
                    SetSize();
                    _pageSettings.PropertyChanged += OnPageSettings_PropertyChanged;
                }
            }
        }
        #endregion


        //======================================================================
        #region Member

        /// <summary>
        /// Kapselt die Seiteneinstellungen des Dokumentes
        /// </summary>
        private PageSettings _pageSettings= new PageSettings();

#pragma warning disable IDE0032 // Auto-implement property
        /// <summary>
        /// Dpi-Wert, um den anzuzeigenden Inhalt zu skalieren
        /// </summary>
        private float _dpi = 96;
#pragma warning restore IDE0032 // Auto-implement property
        #endregion

        //======================================================================
        #region Event handlers
        private void OnPageSettings_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            SetSize();
        }
        #endregion

        //======================================================================
        #region Private methods
        private void SetSize()
        {
            // Uses GetBounds, so the form covers only the area inside the margins, not the full
            // paper. Width and height are converted by PrinterUnitToPixel using the DPI captured
            // in the constructor.
            if (_pageSettings != null)
            {
                Rectangle bounds = _pageSettings.GetBounds();
                int width = PrinterUnitHelper.PrinterUnitToPixel(bounds.Width, _dpi);
                Width = width;
                int height = PrinterUnitHelper.PrinterUnitToPixel(bounds.Height, _dpi);
                Height = height;
            }
        }
        #endregion
    }
}
