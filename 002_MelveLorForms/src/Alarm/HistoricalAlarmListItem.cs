/*
 * Paints one row of the historical alarm list and works out its height from the alarm item the row
 * is bound to. Draw picks the row colours in this order: selection, then the alarm state's own
 * colours, then even and odd striping. It fills the background and, for each visible column, turns
 * the column's alarm property into text or a state symbol and draws it, with optional grid lines.
 * CalcHeight measures the same values with word wrapping when automatic height is on and raises
 * the row to its tallest cell. Both cast the owning list to HistoricalAlarmList and each column to
 * HistoricalAlarmListColumn, and both skip the cells of a row that has no alarm item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.Alarm;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Alarm
{
    internal class HistoricalAlarmListItem : ListViewBaseItem
    {
        /// <summary>
        /// Alarm record whose fields fill the cells; while it is null, Draw paints only the
        /// background and CalcHeight leaves the row at the minimum height.
        /// </summary>
        MelveLor.Alarm.HistoricalAlarmItem m_hAlarmItem;
        /// <summary>
        /// Cached note count, filled by GetNotesCount the first time the item has any notes.
        /// </summary>
        int m_iNoteCounts = 0;
        /// <summary>
        /// Stays true until a non-empty note list has been seen; after that the cached count is
        /// used.
        /// </summary>
        bool m_bFirstUse = true;

        public HistoricalAlarmListItem(HistoricalAlarmList listView) : base(listView) 
        {
        }

        public HistoricalAlarmItem HistoricalAlarmItem
        {
            get { return m_hAlarmItem; }
            set { m_hAlarmItem = value; }
        }
    
        /// <summary>
        /// Paints the row at m_iTop, from x = 1 to m_iWidth - 1, and places each cell at its
        /// column's X shifted left by hScrollValue. Left, Top, Width and Height must already be set
        /// before this is called.
        /// </summary>
        internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue)
        {
            Rectangle rectTemp;
            Color cFore, cBack;
            ListViewColumnCollection listCol = m_listView.Columns;
            
            // A selected row always uses the list's selection colours, overriding both state
            // colouring and striping.
            if (m_bSelected)
            {
                cFore = ((HistoricalAlarmList)m_listView).ForeColorSelected;
                cBack = ((HistoricalAlarmList)m_listView).BackColorSelected;
            }
            else if (m_bStateColoring && m_hAlarmItem != null)
            {
                // State colouring needs the item; a row without one falls back to the even and
                // odd striping below.
                cFore = m_hAlarmItem.StateInfo.ForeColor;
                cBack = m_hAlarmItem.StateInfo.BackColor;
            }
            else
            {
                // Striping by row index: Index 0, 2 and 4 take the even colours, and Index 1 and 3
                // the odd ones.
                if ((Index % 2) == 0)
                {
                    cBack = ((HistoricalAlarmList)m_listView).BackColorItemEven;
                    cFore = ((HistoricalAlarmList)m_listView).ForeColorItemEven;
                }
                else
                {
                    cBack = ((HistoricalAlarmList)m_listView).BackColorItemOdd;
                    cFore = ((HistoricalAlarmList)m_listView).ForeColorItemOdd;
                }
            }

            //Ausfüllen des Hintergrundes der Spalte
            Brush b = new SolidBrush(cBack);
            // Fills the row one pixel in from each side edge over its full height; the brush is
            // disposed at once, since a new one is made on each call.
            grf.FillRectangle(b, 1, m_iTop, m_iWidth - 2, m_iHeight);
            b.Dispose();

            // Counts every column, hidden ones included, and is 1 for the first column once
            // incremented.
            int iIndex = 0;

            StringFormat strForm = new StringFormat();
            strForm.Alignment = StringAlignment.Center;
            strForm.LineAlignment = StringAlignment.Center;
            // Without automatic height the row may be too short for the text, so the text is cut
            // at whole lines and ends in an ellipsis at a word. With automatic height the row has
            // been sized by CalcHeight, so the text may wrap at words without clipping.
            if (autoHeight == false)
            {
                strForm.FormatFlags = StringFormatFlags.LineLimit;
                strForm.Trimming = StringTrimming.EllipsisWord;
            }
            else
            {
                strForm.FormatFlags = StringFormatFlags.NoClip;
                strForm.Trimming = StringTrimming.Word;
            }


            string tmpString = "";
            bool bShowString = true;

            #region "Item Spalten ausfüllen"
            // Cells are filled only when an alarm item is bound; the foreach also casts each
            // column to HistoricalAlarmListColumn, so any other column type here raises an
            // InvalidCastException.
            if (m_hAlarmItem != null)
            {
                foreach (HistoricalAlarmListColumn hAlarmListItem in listCol)
                {
                    iIndex++;

                    // Only visible columns are painted. The cell rectangle starts one pixel right
                    // of the column edge and is shifted by the scroll value: Left 0, X 200 and
                    // hScrollValue 50 give x = 151. Its width and height are one less than those
                    // of the column and the row.
                    if (hAlarmListItem.Visible)
                    {

                        //Ausrichtung des Textes in der Zelle
                        strForm.Alignment = CtrlPaint.TranslateAlignment(hAlarmListItem.Alignment);
                        //Zellengröße 
                        rectTemp = new Rectangle(Left + hAlarmListItem.X + 1 - hScrollValue, m_iTop + 1, hAlarmListItem.Width - 1, Height - 1);

                        // Reset for each cell, so neither the value nor the image flag of the
                        // previous column carries over.
                        tmpString = "";
                        bShowString = true;

                        switch (hAlarmListItem.HistoricalAlarmProperty)
                        {
                            case HistoricalAlarmProperties.User:
                                tmpString = m_hAlarmItem.User;
                                break;
                            case HistoricalAlarmProperties.Machine:
                                tmpString = m_hAlarmItem.Machine;
                                break;
                            case HistoricalAlarmProperties.Text:

                                tmpString = m_hAlarmItem.Text;
                                break;
                            case HistoricalAlarmProperties.ActivationTime:
                                // An OLE Automation date of 0 is midnight on 30 December 1899;
                                // here it means no time was recorded and gives an empty cell. Any
                                // other time goes through the list's date format.
                                if (m_hAlarmItem.ActivationTime.ToOADate() == 0)
                                    tmpString = "";
                                else
                                    tmpString = ((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime);

                                break;
                            // Deactivation and acknowledge times follow the same zero-means-empty
                            // rule.
                            case HistoricalAlarmProperties.DeactivationTime:
                                if (m_hAlarmItem.DeactivationTime.ToOADate() == 0)
                                    tmpString = "";
                                else
                                    tmpString = ((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime);
                                break;
                            case HistoricalAlarmProperties.AcknowledgeTime:
                                if (m_hAlarmItem.AcknowledgeTime.ToOADate() == 0)
                                    tmpString = "";
                                else
                                    tmpString = ((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime);
                                break;
                            case HistoricalAlarmProperties.Priority:
                                tmpString = m_hAlarmItem.Priority.ToString();
                                break;
                            case HistoricalAlarmProperties.Param1:
                                tmpString = m_hAlarmItem.Param1;
                                break;
                            case HistoricalAlarmProperties.Param2:
                                int param2 = m_hAlarmItem.Param2;
                                tmpString = param2.ToString();
                                break;
                            case HistoricalAlarmProperties.Group:
                                // Any exception while reading the group text, for example when
                                // Group is null, is caught, and the cell shows " - unknown - ";
                                // State and Class below follow the same rule.
                                try
                                {
                                    tmpString = m_hAlarmItem.Group.Text;
                                }
                                catch
                                {
                                    tmpString = " - unknown - ";
                                }
                                break;
                            case HistoricalAlarmProperties.State:
                                try
                                {
                                    tmpString = m_hAlarmItem.StateInfo.Text;
                                }
                                catch
                                {
                                    tmpString = " - unknown - ";
                                }
                                break;
                            case HistoricalAlarmProperties.ActivationCounter:
                                int iTemp = m_hAlarmItem.ActivationCounter;
                                tmpString = iTemp.ToString();
                                break;
                            case HistoricalAlarmProperties.Class:
                                try
                                {
                                    tmpString = m_hAlarmItem.Class.Text;
                                }
                                catch
                                {
                                    tmpString = " - unknown - ";
                                }
                                break;
                            case HistoricalAlarmProperties.NotesCount:
                                // Uses the cached count, so notes added after the first non-empty
                                // read do not change the figure.
                                tmpString = GetNotesCount().ToString();
                                break;
                            case HistoricalAlarmProperties.Symbol:
                                // The dash is shown only when the state has no image. With an
                                // image the text is suppressed, and the image is drawn vertically
                                // centred and aligned left, centre or right like the column.
                                tmpString = "-";
                                Image img = m_hAlarmItem.StateInfo.Image;
                                if (img != null)
                                {
                                    bShowString = false;
                                    ContentAlign ca = ContentAlign.MiddleCenter;
                                    // Any alignment other than these three keeps the centred
                                    // default.
                                    switch (hAlarmListItem.Alignment)
                                    {
                                        case HorizontalAlignment.Center:
                                            ca = ContentAlign.MiddleCenter;
                                            break;
                                        case HorizontalAlignment.Left:
                                            ca = ContentAlign.MiddleLeft;
                                            break;
                                        case HorizontalAlignment.Right:
                                            ca = ContentAlign.MiddleRight;
                                            break;
                                    }

                                    CtrlPaint.DrawImage(grf, img, rectTemp, ca, false, Color.Black);
                                }
                                break;

                            case HistoricalAlarmProperties.FileName:
                                tmpString = m_hAlarmItem.FileName;
                                break;
                        }

                        //Ausrichtung des Textes in der Zelle
                        strForm.Alignment = CtrlPaint.TranslateAlignment(hAlarmListItem.Alignment);

                        // Text is drawn in the row's foreground colour, with a new brush made and
                        // disposed for each cell.
                        if (bShowString == true)
                        {
                            Brush brush = new SolidBrush(cFore);
                            //Text in Zelle ausgeben
                            grf.DrawString(tmpString, font, brush, rectTemp, strForm);
                            brush.Dispose();
                        }

                        //Grid für einzelne Zelle zeichnen, falls gewünscht
                        if (grid == true && iIndex <= listCol.Count)
                        {
                            // Vertical grid line at the cell's right edge: with Left 0, X 100,
                            // Width 80 and no scroll it lies at x = 179, the last pixel of the
                            // column.
                            int i = m_iLeft + hAlarmListItem.X + hAlarmListItem.Width - hScrollValue - 1;
                            grf.DrawLine(Pens.Black, i, m_iTop, i, m_iTop + m_iHeight - 1);
                        }
                        
                        //Grid für einzelne Zeile zeichnen
                        if (grid == true)
                            grf.DrawLine(Pens.Black, m_iLeft, m_iTop + m_iHeight - 1, m_iWidth, m_iTop + m_iHeight - 1);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Unlike the base version, which only raises the height, this first resets it to
        /// minHeight, so a row can also shrink; without automatic height it stays at minHeight.
        /// </summary>
        internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
        {
            m_iHeight = minHeight;

            SizeF size = new SizeF(0.0f, 0.0f);
            int iCalcHeight;

            if (autoHeight == true)
            {
                // Only word trimming is set; the measuring width, column width minus 2, makes long
                // values wrap so that their height grows.
                StringFormat strForm = new StringFormat();
                strForm.Trimming = StringTrimming.Word;

                if (m_hAlarmItem != null)
                {
                    // Every column is measured, visible or not, so the value of any column can
                    // raise the row height.
                    foreach (HistoricalAlarmListColumn hAlarmListItem in m_listView.Columns)
                    {
                        //Ausrichtung des Textes in der Zelle
                        strForm.Alignment = CtrlPaint.TranslateAlignment(hAlarmListItem.Alignment);
                        
                        switch (hAlarmListItem.HistoricalAlarmProperty)
                        {
                            case HistoricalAlarmProperties.User:
                                size = grf.MeasureString(m_hAlarmItem.User, font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Machine:
                                size = grf.MeasureString(m_hAlarmItem.Machine, font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Text:

                                size = grf.MeasureString(m_hAlarmItem.Text, font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.ActivationTime:
                                // Dates are measured through the list's format even when they are
                                // zero, although Draw leaves such cells blank.
                                size = grf.MeasureString(((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime), font,
                                    hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.DeactivationTime:
                                size = grf.MeasureString(((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime), font,
                                    hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.AcknowledgeTime:
                                size = grf.MeasureString(((HistoricalAlarmList)m_listView).DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime), font,
                                    hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Priority:
                                size = grf.MeasureString(m_hAlarmItem.Priority.ToString(), font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Param1:
                                size = grf.MeasureString(m_hAlarmItem.Param1, font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Param2:
                                int param2 = m_hAlarmItem.Param2;
                                size = grf.MeasureString(m_hAlarmItem.Param2.ToString(), font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Group:
                                try
                                {
                                    size = grf.MeasureString(m_hAlarmItem.Group.Text, font, hAlarmListItem.Width - 2, strForm);
                                }
                                catch
                                {
                                    size = grf.MeasureString(" - unknown - ", font, hAlarmListItem.Width - 2, strForm);
                                }
                                break;
                            case HistoricalAlarmProperties.State:
                                try
                                {
                                    size = grf.MeasureString(m_hAlarmItem.StateInfo.Text, font, hAlarmListItem.Width - 2, strForm);
                                }
                                catch
                                {
                                    size = grf.MeasureString(" - unknown - ", font, hAlarmListItem.Width - 2, strForm);
                                }
                                break;
                            case HistoricalAlarmProperties.ActivationCounter:
                                size = grf.MeasureString(m_hAlarmItem.ActivationCounter.ToString(), font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Class:
                                try
                                {
                                    size = grf.MeasureString(m_hAlarmItem.Class.Text, font, hAlarmListItem.Width - 2, strForm);
                                }
                                catch
                                {
                                    size = grf.MeasureString(" - unknown - ", font, hAlarmListItem.Width - 2, strForm);
                                }
                                break;
                            case HistoricalAlarmProperties.NotesCount:
                                size = grf.MeasureString(GetNotesCount().ToString(), font, hAlarmListItem.Width - 2, strForm);
                                break;
                            case HistoricalAlarmProperties.Symbol:
                                // With a state image, the image's pixel size stands for the cell
                                // size; otherwise a short text is measured.
                                if (m_hAlarmItem.StateInfo.Image != null)
                                {
                                    Image img = m_hAlarmItem.StateInfo.Image;
                                    if (img != null)
                                        size = (SizeF)img.Size;
                                    else
                                        size = (SizeF)new Size(15, 15);
                                }
                                else
                                {
                                    size = grf.MeasureString(" - ", font, hAlarmListItem.Width - 2, strForm);
                                }
                                break;
                            case HistoricalAlarmProperties.FileName:
                                size = grf.MeasureString(m_hAlarmItem.FileName, font, hAlarmListItem.Width - 2, strForm);
                                break;
                        }

                        //Cell height autofit
                        iCalcHeight = (int)size.Height + 3;

                        // Keeps the tallest cell: with minHeight 18 and a cell measuring 30.4
                        // high, (int)30.4 + 3 = 33 becomes the row height.
                        if (iCalcHeight > m_iHeight)
                            m_iHeight = iCalcHeight;
                    }
                }
            }
        }
        /// <summary>
        /// Reads Notes.Count until it is first non-zero, then stores it and returns the stored
        /// value from then on; while the item has no notes it returns 0 and keeps checking. The
        /// alarm item must be set, because Notes is read without a null check.
        /// </summary>
        public int GetNotesCount()
        {
            if (m_bFirstUse && m_hAlarmItem.Notes.Count > 0)
            {
                m_iNoteCounts = m_hAlarmItem.Notes.Count;
                m_bFirstUse = false;
            }
            return m_iNoteCounts;
        }

    }
}
