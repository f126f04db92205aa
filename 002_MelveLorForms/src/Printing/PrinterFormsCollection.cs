/*
 * A typed wrapper around CollectionBase for PrinterFormsCollectionItem entries. Its Add, AddRange,
 * Remove and indexer pass through to the untyped inner List.
 */
using System.Collections.Generic;
using System.Collections;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Auflistung von PrinterForms (Dateinamen von Steuerelementen).
    /// </summary>
    public class PrinterFormsCollection : CollectionBase
    {
        //======================================================================
        #region Public methods
        public void Add(PrinterFormsCollectionItem item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Add several entries to collection
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(PrinterFormsCollectionItem[] items)
        {
            // Items are appended in array order.
            foreach (PrinterFormsCollectionItem item in items)
                List.Add(item);
        }

        public void Remove(PrinterFormsCollectionItem item)
        {
            List.Remove(item);
        }
        #endregion

        //======================================================================
        #region Public Properties
        public PrinterFormsCollectionItem this[int index]
        {
            // The stored object is cast back to PrinterFormsCollectionItem; an index outside 0 to
            // Count-1 throws ArgumentOutOfRangeException.
            get => (PrinterFormsCollectionItem)List[index]!;
            set => List[index] = value;
        }
        #endregion
    }
}
