/*
 * Holds a printer form's paper format, orientation, margins and paper size. For every format
 * except Custom, the size is derived from the format and orientation, and SetSize reruns whenever
 * Format or Orientation changes; Size may be set directly only in Custom mode. Changes to the
 * owned PageMargins are passed on as a "Margins" property change, so one PropertyChanged
 * subscription on this object sees every edit. GetBounds subtracts the margins from the size to
 * give the printable area. CopyToPrinterPageSettings passes the margins and orientation to a
 * System.Drawing.Printing.PageSettings.
 */
using System;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Kapselt die Seiteneinstellungen eines Druckerformularsteuerelements.
    /// </summary>
    [System.ComponentModel.Editor("MelveLor.Forms.Printing.Design.PageSettingsEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PageSettings
    {
        /// <summary>
        /// Raised with the changed property's name after Format, Orientation or Size takes a new
        /// value, and with "Margins" when any single margin changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gibt die Papiergröße an
        /// </summary>
        private PageFormat _format;

        /// <summary>
        /// Gibt die Papierausrichtung an
        /// </summary>
        private PageOrientation _oriantation;

        /// <summary>
        /// Kapselt die Seitenränder
        /// </summary>
        private PageMargins? _margins;

        /// <summary>
        /// Gibt die Größe für das Format "Custom" an.
        /// </summary>
        private System.Drawing.Size _size = new System.Drawing.Size(10, 10);

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PageSettings()
        {
            // Subscribing here passes every margin change on as a "Margins" change of this object.
            _margins = new PageMargins();
            _margins.PropertyChanged += _margins_PropertyChanged;
            // Fills _size from the current format and orientation; for Custom it keeps the
            // existing value.
            SetSize();
        }

        /// <summary>
        /// Kopierkonstruktor
        /// </summary>
        /// <param name="settings"></param>
        public PageSettings(PageSettings settings)
        {
            // The fields are written directly, so no change events fire while copying. _format
            // must be set before Size, because the Size setter throws unless the format is already
            // Custom.
            _format = settings.Format;
            _oriantation = settings.Orientation;
            // Only a Custom size is copied; for the other formats, the SetSize call below derives
            // the size from format and orientation.
            if (settings.Format == PageFormat.Custom) Size = settings.Size;
            // A new margins object receives the four values, so editing the copy leaves the
            // source's margins untouched.
            _margins = new PageMargins();
            _margins.Left = settings.Margins!.Left;
            _margins.Top = settings.Margins.Top;
            _margins.Right = settings.Margins.Right;
            _margins.Bottom = settings.Margins.Bottom;
            _margins.PropertyChanged += _margins_PropertyChanged;
            SetSize();
        }

        private void _margins_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Margins");
        }

        //======================================================================
        #region Properties

        /// <summary>
        /// Gibt die Papiergröße an
        /// </summary>
        [System.ComponentModel.DefaultValue(PageFormat.A4)]
        [System.ComponentModel.Description("Legt das Papierformat fest")]
        public PageFormat Format
        {
            get => _format;
            set
            {
                if (value != _format)
                {
                    _format = value;
                    // The size is recomputed before the event is raised, so handlers, such as a
                    // form resizing itself, read the new size.
                    SetSize();
                    OnPropertyChanged("Format");
                }
            }
        }

        /// <summary>
        /// Gibt an, wie das Dokument orientiert ist
        /// </summary>
        [System.ComponentModel.Description("Legt die Ausrichtung des Papiers fest")]
        [System.ComponentModel.DefaultValue(PageOrientation.Portrait)]
        public PageOrientation Orientation
        {
            get => _oriantation;
            set
            {
                if (value != _oriantation)
                {
                    _oriantation = value;
                    SetSize();
                    OnPropertyChanged("Orientation");
                }
            }
        }

        /// <summary>
        /// Gibt die Seitenränder an
        /// </summary>
        [System.ComponentModel.Description("Legt die Seitenränder fest")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PageMargins? Margins
        {
            get => _margins;
            set => _margins = value;
        }

        /// <summary>
        /// Gibt die Größe des Papiers zurück
        /// </summary>
        [System.ComponentModel.Description("Gibt die Größe des Papiers zurück")]
        public System.Drawing.Size Size
        {
            get => _size;
            set
            {
                // The sizes of the named formats always come from SetSize, so setting one by hand
                // is rejected with ArgumentException.
                if (Format != PageFormat.Custom)
                {
                    throw new ArgumentException("The Size property can only be set if Format is set to PageFormat.Custom.", "Size");
                }
                if( value != _size)
                {
                    _size = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        /// <summary>
        /// Found by the designer through its name. Size is written only for Custom, since writing
        /// it for other formats would make the generated code hit the exception in the setter.
        /// </summary>
        private bool ShouldSerializeSize() => Format == PageFormat.Custom;
        #endregion

        //======================================================================
        #region Methods
        public System.Drawing.Rectangle GetBounds()
        {
            // Example: A4 portrait is 826 by 1169, so with the default margins of 80 this gives a
            // rectangle at (80, 80) of 666 by 1009. Margins that add up to more than the size give
            // a negative width or height.
            return new System.Drawing.Rectangle(
                Margins!.Left,
                Margins!.Top,
                Size.Width - (Margins!.Left + Margins!.Right),
                Size.Height - (Margins!.Top + Margins!.Bottom));
        }

        /// <summary>
        /// Gibt die Papierart zurück
        /// </summary>
        public System.Drawing.Printing.PaperKind PaperKind
        {
            get
            {
                // Any format not matched below falls back to A4.
                System.Drawing.Printing.PaperKind kind = System.Drawing.Printing.PaperKind.A4;
                switch (Format)
                {
                    case PageFormat.A4:
                        kind = System.Drawing.Printing.PaperKind.A4;
                        break;
                    case PageFormat.A5:
                        kind = System.Drawing.Printing.PaperKind.A5;
                        break;
                    case PageFormat.Legal:
                        kind = System.Drawing.Printing.PaperKind.Legal;
                        break;
                    case PageFormat.Letter:
                        kind = System.Drawing.Printing.PaperKind.Letter;
                        break;
                    case PageFormat.Custom:
                        kind = System.Drawing.Printing.PaperKind.Custom;
                        break;
                }
                return kind;
            }
        }

        /// <summary>
        /// Kopiert die Druckereinstellungen in die übergebene PageSettings-Instanz
        /// </summary>
        /// <param name="printerPageSettings"></param>
        public void CopyToPrinterPageSettings(System.Drawing.Printing.PageSettings printerPageSettings)
        {
            // Only the margins and the landscape flag are copied; paper kind and size are not
            // written into the printer settings here.
            printerPageSettings.Margins!.Left = Margins!.Left;
            printerPageSettings.Margins.Top = Margins.Top;
            printerPageSettings.Margins.Right = Margins.Right;
            printerPageSettings.Margins.Bottom = Margins.Bottom;
            printerPageSettings.Landscape = (Orientation == PageOrientation.Landscape);
        }
        #endregion

        //======================================================================
        #region Protected methods
        protected virtual void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        private void SetSize()
        {
            // Sizes are width by height, swapped for Landscape. Custom has no case, so a size set
            // by the user survives later changes of orientation. Switching to Custom keeps the
            // last derived size as its starting value.
            switch (_format)
            {
                case PageFormat.A4:
                    _size = (Orientation == PageOrientation.Portrait) ? new System.Drawing.Size(826, 1169) : new System.Drawing.Size(1169, 826);
                    break;
                case PageFormat.A5:
                    _size = (Orientation == PageOrientation.Portrait) ? new System.Drawing.Size(582, 826) : new System.Drawing.Size(826, 582);
                    break;
                case PageFormat.Legal:
                    _size = (Orientation == PageOrientation.Portrait) ? new System.Drawing.Size(850, 1400) : new System.Drawing.Size(1400, 850);
                    break;
                case PageFormat.Letter:
                    _size = (Orientation == PageOrientation.Portrait) ? new System.Drawing.Size(850, 1100) : new System.Drawing.Size(1100, 850);
                    break;
            }
        }
        #endregion
    }
}
