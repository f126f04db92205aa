/*
 * Prints the page elements of a printer form and lets a table run over as many pages as its rows
 * need. On a normal page, every element is shifted by the page margins and rendered, while a Table
 * is handed to PrintTable. PrintTable prints rows until the data area is full and then sets
 * HasMorePages. The fields _tableIsPrinting, _tableCurrentIndex, _table and _tableBounds carry
 * that state between PrintPage calls; follow-up pages print only the table, at the saved bounds.
 * OnBeginPrint clears the continuation flag, so each print run starts with the full page layout.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace MelveLor.Forms.Printing
{
    public class PrinterFormDocument : PrintDocument
    {
        #region Member variables

        /// <summary>
        /// True while a table has rows left for the next page; OnPrintPage then skips all other
        /// elements.
        /// </summary>
        private bool _tableIsPrinting;
        private int _tableCurrentIndex;
        private Table? _table;
        private Rectangle _tableBounds = new(0, 0, 0, 0);

        #endregion


        //======================================================================
        #region Constructor
        public PrinterFormDocument()
        {
        }

        #endregion

        #region Event handlers

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            _tableIsPrinting = false;
            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
        }


        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            if (_tableIsPrinting)
            {
                // Soll der Inhalt einer Tabelle ausgegeben werden?
                PrintTable(e, _tableBounds, _table!);
                base.OnPrintPage(e);
                return;
            }

            foreach (IPageElement element in _pageElements)
            {
                Rectangle rcBounds = element.PageBounds;

                // Position um Rand korrigieren
                Rectangle margin = e.MarginBounds;
                // With the default origin, the page Graphics starts at the printer's hard margin,
                // so the hard margin is subtracted. For example, a MarginBounds.Left of 80 and a
                // HardMarginX of 25 move the element 55 to the right.
                rcBounds.Offset((int)(margin.Left - e.PageSettings.HardMarginX),
                                (int)(e.MarginBounds.Top - e.PageSettings.HardMarginY));

                // Ist es eine Tabelle?
                if (element is Table)
                {
                    // Tabelle benötigt die gesamte Breite.
                    _tableBounds = e.PageBounds;
                    // These bounds are kept for follow-up pages. They start from the whole page
                    // with the same shift and take the table element's width.
                    _tableBounds.Offset((int)(e.MarginBounds.Left - e.PageSettings.HardMarginX),
                                        (int)(e.MarginBounds.Top - e.PageSettings.HardMarginY));
                    _tableBounds.Width = rcBounds.Width;
                    PrintTable(e, rcBounds, (Table)element);
                }
                else
                {
                    // Ausgabe für normales PageElement
                    element.RenderOnPage(e.Graphics, rcBounds);
                }
            }

            base.OnPrintPage(e);
        }

        private void PrintTable(PrintPageEventArgs e, Rectangle rcBounds, Table table)
        {
            // A new table starts at row 0; during a continuation, the stored table and row index
            // are kept.
            if (!_tableIsPrinting)
            {
                _table = table;
                _tableCurrentIndex = 0;
            }

            if (_table == null) return;

            _table.RenderOnPage(e.Graphics, rcBounds);
            // Runs after RenderOnPage and works on the graphics and rectangles held in the table's
            // fields.
            InternalPrintTable();

            if (_tableCurrentIndex < _table.Count)
            {
                _tableIsPrinting = true;
                e.HasMorePages = true;
            }
            else
            {
                _tableIsPrinting = false;
                e.HasMorePages = false;
            }
        }

        private void InternalPrintTable()
        {
            // The header is printed on a table's first page; on later pages it is repeated only if
            // Header.Repeat is set.
            if (_table!._printHeader)
            {
                if (!_tableIsPrinting)
                {
                    _table.PrintHeader(_table._graphics!, _table._headerRect);
                }
                else if (_tableIsPrinting && _table.Header.Repeat)
                {
                    _table.PrintHeader(_table._graphics!, _table._headerRect);
                }
            }

            // bChange starts false on every page, so the first row of each page uses
            // BackColorItemOdd and the colours alternate from there. Example: with a data height
            // of 100 and rows of height 40, rows 0 and 1 are printed, leaving 20, and row 2 moves
            // to the next page.
            bool bChange = false;
            int itemHeight = _table.GetCurrentItemHeight(_tableCurrentIndex);
            int firstIndexOnPage = _tableCurrentIndex;
            while (_tableCurrentIndex < _table.Count)
            {
                // A row is printed only while it fits into the remaining data height, and each
                // printed row reduces that height. The first row of a follow-up page is always
                // printed, since a row taller than a whole page would fit on no page.
                if (_table._dataRect.Height < itemHeight && (_tableCurrentIndex > firstIndexOnPage || !_tableIsPrinting))
                    break;

                if (bChange)
                {
                    _table.PrintRow(_table._graphics!, _tableCurrentIndex, _table._rowRect, _table.BackColorItemEven);
                }
                else
                {
                    _table.PrintRow(_table._graphics!, _tableCurrentIndex, _table._rowRect, _table.BackColorItemOdd);
                }
                _tableCurrentIndex++;
                bChange = !bChange;
                _table._rowRect.Y += itemHeight;
                _table._dataRect.Height -= itemHeight;
                itemHeight = _table.GetCurrentItemHeight(_tableCurrentIndex);
            }

            if (_tableCurrentIndex - 1 < _table.Count)
            {
                // Footer muss unterhalb des letzten Datensatzes gedruckt werden
                _table._footerRect.Y = _table._rowRect.Y + 1;
            }
            // When enabled, the footer appears on every page the table spans, not only after the
            // final row.
            if (_table._printFooter)
            {
                _table.PrintFooter(_table._graphics!, _table._footerRect);
            }
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }
        #endregion

        #region Properties

        [System.ComponentModel.Browsable(false)]
        public PageElementCollection PageElements { 
            get => _pageElements; 
            set=> _pageElements = value; 
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Kapselt die Collection aller Elemente, die auf der Druckseite geschrieben werden sollen.
        /// </summary>
        private PageElementCollection _pageElements = new PageElementCollection();

        #endregion

        /// <summary>
        /// Calls Initialize on each element in collection order.
        /// </summary>
        public void Initialize()
        {
            foreach (IPageElement element in _pageElements)
            {
                element.Initialize();
            }
        }
    }
}
