/*
 * Names one printer form and builds its print document on request. CreatePrintDocument loads the
 * form through PrinterForms.Load using the stored name, asks it for a PrinterFormDocument and
 * gives that document the same name. ToString shows the name in lists and editors when one is set.
 */
using System;
using System.ComponentModel;

using static MelveLor.Tools;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Kapselt ein einzelnes Element aus der PrinterFormsCollection
    /// </summary>
    public class PrinterFormsCollectionItem
    {
        //======================================================================
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PrinterFormsCollectionItem()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="printerForm">Name des PrinterForm-Steuerelementes</param>
        public PrinterFormsCollectionItem(string? printerForm)
        {
            _printerForm = printerForm;
        }
        #endregion

        //======================================================================
        #region Properties
        /// <summary>
        /// Gibt den Namen des PrinterForm-Steuerelementes an
        /// </summary>
        [System.ComponentModel.Editor("MelveLor.Forms.Design.PrinterFormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
                                                   typeof(System.Drawing.Design.UITypeEditor))]
        public string? PrinterForm
        {
            get => _printerForm;
            set => _printerForm = value;
        }
        #endregion

        public override string ToString()
        {
            // Falls back to object.ToString, which gives the type's full name, when the name is
            // null or empty.
            if (!string.IsNullOrEmpty(_printerForm)) return this._printerForm!;
            return base.ToString();
        }


        //======================================================================
        #region Internal methods
        /// <summary>
        /// Erzeugt das PrintDocument auf Basis des PrinterForm-Steuerelementes, das der Eigenschaft PrinterForm zugewiesen wurde.
        /// </summary>
        /// <returns></returns>
        internal PrinterFormDocument? CreatePrintDocument()
        {
            PrinterFormDocument? document = null;
            PrinterForm? printerForm = null;
            // Load runs outside the try block, so its exceptions reach the caller; only failures
            // while building the document are caught.
            printerForm = PrinterForms.Load(_printerForm!);
            // If no form is loaded, the method returns null without logging.
            if (printerForm != null) 
            { 
                try
                {
                    document = printerForm.CreatePrintDocument();
                    document.DocumentName = _printerForm;
                }
                catch (Exception )
                {
                    // The exception is logged with the form name and not rethrown; if
                    // CreatePrintDocument itself threw, null is returned.
                    EventLog.Log(EventSource.System, EventCategory.Exception, string.Format("Creating PrintDocument for PrinterForm failed. PrinterForm: {0}", _printerForm ));
                }
            }
            return document;
        }
        #endregion

        #region Member variables

        /// <summary>
        /// Dateiname der PrinterForm
        /// </summary>
        private string? _printerForm;

        #endregion
    }
}
