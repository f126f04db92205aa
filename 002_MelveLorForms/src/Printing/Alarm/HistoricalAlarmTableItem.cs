/*
 * Draws and measures one row of a printed historical alarm table. Draw picks the row colors, fills
 * the background, then walks the table's columns and renders each visible column's alarm field as
 * text. For the symbol column it draws the state image instead, and it adds grid lines as
 * requested. CalcHeight walks the same columns and field cases to grow the row to its tallest
 * wrapped text when auto height is on. In run mode both read every value from m_hAlarmItem; in
 * design mode they use fixed sample values instead. GetNotesCount supplies a cached note count to
 * both.
 */
namespace MelveLor.Forms.Printing.Alarm
{
   using System;
   using System.Drawing;
   using System.Drawing.Imaging;
   using MelveLor.Alarm;
   using MelveLor.Forms.Internals;
   using MelveLor.Project;

    internal class HistoricalAlarmTableItem : TableItem
    {
        #region private member

        /// <summary>
        /// Alarm record whose fields fill the cells. In run mode, when it is null, Draw paints only
        /// the background and the outer vertical grid lines, and CalcHeight keeps the minimum
        /// height.
        /// </summary>
        private HistoricalAlarmItem m_hAlarmItem = null;

        /// <summary>
        /// Note count captured by GetNotesCount; it stays 0 until the item is first seen with at
        /// least one note.
        /// </summary>
        private int m_iNoteCounts = 0;

        /// <summary>
        /// Stays true until GetNotesCount first finds a non-empty notes list; from then on the
        /// cached count is returned and the list is not read again.
        /// </summary>
        private bool m_bFirstUse = true;

        #endregion private member

        #region ctor

        /// <summary>
        /// Hands the owning table to the base row; Draw and CalcHeight later read columns, colors,
        /// the date format and the width through m_table.
        /// </summary>
        public HistoricalAlarmTableItem(HistoricalAlarmTable TableView)
            : base(TableView)
        {
        }

        #endregion ctor

        #region public properties

        /// <summary>
        /// The setter only swaps the item; it does not reset m_iNoteCounts or m_bFirstUse, so a
        /// count already cached for an earlier item is still returned.
        /// </summary>
        public HistoricalAlarmItem HistoricalAlarmItem
        {
            get
            {
                return m_hAlarmItem;
            }
            set
            {
                m_hAlarmItem = value;
            }
        }

        #endregion public properties

        #region internal methods

        /// <summary>
        /// Zeichnet die Zeile
        /// </summary>
        /// <param name="grf">Das Grafik-Objekt, auf dem gezeichnet wird</param>
        /// <param name="grid">Gibt an, ob Gitterlinien gezeichnet werden sollen</param>
        /// <param name="autoHeight">Gibt an, ob die Zeilenhöhe bei Änderung der Zeilendaten automatisch neu berechnet werden soll</param>
        internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue)
        {
            // Rectangle und Brushes
            Rectangle rec;

            // Declared but not used; the loop below works with its own Column variable.
            HistoricalAlarmTableColumn tableColumn;

            Color foreColor;

            Color backColor;

            // Read once so Draw iterates the columns and compares col against the same
            // collection's Count.
            TableColumnCollection columns = m_table.Columns;

            // Colors are chosen in a fixed order. State coloring with an item uses the alarm
            // state's colors. State coloring in design mode alternates turquoise and red rows as a
            // preview. Otherwise the table's even and odd colors apply by Index, so Index 4 gets
            // the even pair and Index 5 the odd pair.
            if (m_bStateColoring && m_hAlarmItem != null)
            {
                foreColor = this.m_hAlarmItem.StateInfo.ForeColor; ;

                backColor = this.m_hAlarmItem.StateInfo.BackColor; ;
            }
            else if (m_bStateColoring && ProjectInfo.IsInDesignMode)
            {
                // The design-mode preview keeps black text on both row colors so the sample text
                // stays readable.
                if (this.Index % 2 == 0)
                {
                    backColor = Color.Turquoise;

                    foreColor = Color.Black;
                }
                else
                {
                    backColor = Color.Red;

                    foreColor = Color.Black;
                }
            }
            else if (this.Index % 2 == 0)
            {
                backColor = this.m_table.BackColorItemEven;

                foreColor = this.m_table.ForeColorItemEven;
            }
            else
            {
                backColor = this.m_table.BackColorItemOdd;

                foreColor = this.m_table.ForeColorItemOdd;
            }

            // The brush is used only for the background fill and is disposed right after it; each
            // text cell gets its own brush later.
            Brush bg = new SolidBrush(backColor);
            // Hintergrund zeichnen

            if (ProjectInfo.IsInRunMode)
            {
                // The fill runs from Left with width m_iWidth - Left, so with Left 10 and m_iWidth
                // 500 it covers x 10 to 509.
                grf.FillRectangle(bg, this.Left, this.m_iTop, this.m_iWidth - this.Left, this.m_iHeight);
            }
            else
            {
                // Im Designmodus soll der letzte Buchstabe abgeschnitten werden.
                grf.FillRectangle(bg, this.Left, this.m_iTop, this.m_iWidth - this.Left + 1, this.m_iHeight);
            }

            bg.Dispose();

            // Counts every column the loop passes, visible or not; it is compared with
            // columns.Count before each column's right grid line.
            int col = 0;

            // StringFormat
            StringFormat stf = new StringFormat();
            // Alignment is overwritten for each column inside the loop; LineAlignment stays
            // centered for all cells.
            stf.Alignment = StringAlignment.Center;
            stf.LineAlignment = StringAlignment.Center;
            // A fixed-height row may not fit its text, so drawing stops at whole lines and ends
            // with an ellipsis at a word break. With auto height, CalcHeight has already sized the
            // row, so text wraps at words without clipping.
            if (autoHeight == false)
            {
                stf.FormatFlags = StringFormatFlags.LineLimit;
                stf.Trimming = StringTrimming.EllipsisWord;
            }
            else
            {
                stf.FormatFlags = StringFormatFlags.NoClip;
                stf.Trimming = StringTrimming.Word;
            }

            // String
            string text = "";

            // figt an, ob nur normaler Text gezeichnet werden soll (StringFormat.DrawString) oder ob auch ein Bild erlaubt ist (VisWin.CtrlPaint.DrawString)
            bool bTextOnly = true;

            // Linke vertikale Gitterlinie zeichnen
            if (grid == true)
            {
                // Left border at x = Left. The right border sits at Width in design mode and at
                // Left plus the table width in run mode.
                grf.DrawLine(Pens.Black, this.Left, this.m_iTop, this.Left, this.m_iTop + this.m_iHeight - 1);

                if (ProjectInfo.IsInDesignMode)
                {
                    grf.DrawLine(Pens.Black, this.Width, this.m_iTop, this.Width, this.m_iTop + this.m_iHeight - 1);
                }
                else
                {
                    grf.DrawLine(Pens.Black, this.Left + this.m_table.Width, this.m_iTop, this.Left + this.m_table.Width, this.m_iTop + this.m_iHeight - 1);
                }
            }

            // Every run-mode case below dereferences m_hAlarmItem, so the column loop runs only
            // when an item is present or in design mode.
            if (m_hAlarmItem != null || ProjectInfo.IsInDesignMode)
            {
                // Spalten abarbeiten
                foreach (HistoricalAlarmTableColumn Column in columns)
                {
                    col++;

                    if (Column.Visible == true)
                    {
                        // Maps the column's horizontal alignment to a StringFormat alignment for
                        // this cell.
                        stf.Alignment = CtrlPaint.TranslateAlignment(Column.Alignment);
                        // The cell rectangle is inset one pixel from the left and top grid lines
                        // and shifted left by the scroll offset. For example, Left 10, Column.X 50
                        // and hScrollValue 20 give x = 41; with Column.Width 80 the width is 79.
                        rec = new Rectangle(this.Left + Column.X + 1 - hScrollValue, this.m_iTop + 1, Column.Width - 1, this.Height - 1);

                        // Reset for each column so text from the previous cell cannot leak into a
                        // column whose case leaves it unchanged.
                        text = "";

                        // Reset so that only a symbol column that actually drew an image
                        // suppresses its text.
                        bTextOnly = true;

                        // Each case writes a fixed sample in design mode and reads the matching
                        // alarm field in run mode.
                        switch (Column.HistoricalAlarmProperty)
                        {
                            // Datenfeld "Benutzer"
                            case Forms.Alarm.HistoricalAlarmProperties.User:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "User";
                                }
                                else
                                {
                                    text = m_hAlarmItem.User;
                                }

                                break;

                            // Datenfeld "Computer"
                            case Forms.Alarm.HistoricalAlarmProperties.Machine:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Machine";
                                }
                                else
                                {
                                    text = m_hAlarmItem.Machine;
                                }

                                break;

                            // Datenfeld "Meldungstext"
                            case Forms.Alarm.HistoricalAlarmProperties.Text:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Alarmtext";
                                }
                                else
                                {
                                    text = m_hAlarmItem.Text;
                                }

                                break;

                            // Datenfeld "Anstehzeit"
                            case Forms.Alarm.HistoricalAlarmProperties.ActivationTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    // Design-mode date columns show the current time in the
                                    // table's format, so the preview reflects the chosen format.
                                    text = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
                                }
                                else
                                {
                                    // falls "default-Wert" ausgegeben wird leeren String ausgeben
                                    if (m_hAlarmItem.ActivationTime.ToOADate() == 0)
                                    {
                                        text = "";
                                    }
                                    else
                                    {
                                        text = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime);
                                    }
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.DeactivationTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
                                }
                                else
                                {
                                    // ToOADate returns 0 for an unset DateTime (MinValue), so an
                                    // alarm never deactivated prints an empty cell instead of a
                                    // meaningless date.
                                    if (m_hAlarmItem.DeactivationTime.ToOADate() == 0)
                                    {
                                        text = "";
                                    }
                                    else
                                    {
                                        text = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime);
                                    }
                                }

                                break;

                            // Datenfeld "Quittierzeit"
                            case Forms.Alarm.HistoricalAlarmProperties.AcknowledgeTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
                                }
                                else
                                {
                                    // falls "default-Wert" ausgegeben wird leeren String ausgeben
                                    if (m_hAlarmItem.AcknowledgeTime.ToOADate() == 0)
                                    {
                                        text = "";
                                    }
                                    else
                                    {
                                        text = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime);
                                    }
                                }

                                break;

                            // Datenfeld "Priorität"
                            case Forms.Alarm.HistoricalAlarmProperties.Priority:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "0";
                                }
                                else
                                {
                                    // Numeric fields are turned into text with ToString, so they
                                    // follow the current culture's number formatting.
                                    text = m_hAlarmItem.Priority.ToString();
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Param1:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Param1";
                                }
                                else
                                {
                                    text = m_hAlarmItem.Param1;
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Param2:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Param2";
                                }
                                else
                                {
                                    text = m_hAlarmItem.Param2.ToString();
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Group:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Group";
                                }
                                else
                                {
                                    // Group and Class are shown by their Text, while State uses
                                    // StateInfo.Text.
                                    text = m_hAlarmItem.Group.Text;
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.State:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "State";
                                }
                                else
                                {
                                    text = m_hAlarmItem.StateInfo.Text;
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.ActivationCounter:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "1";
                                }
                                else
                                {
                                    text = m_hAlarmItem.ActivationCounter.ToString();
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Class:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "Class";
                                }
                                else
                                {
                                    text = m_hAlarmItem.Class.Text;
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.NotesCount:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "0";
                                }
                                else
                                {
                                    // Goes through the cache, so the shown count is the one
                                    // captured the first time notes were found.
                                    text = this.GetNotesCount().ToString();
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Symbol:

                                // Design mode and states without an image show "-". When the state
                                // has an image, the image is drawn and bTextOnly is cleared, so no
                                // text is painted over it.
                                text = "-";

                                if (!ProjectInfo.IsInDesignMode)
                                {
                                    System.Drawing.Image image = m_hAlarmItem.StateInfo.Image;
                                    if (image != null)
                                    {
                                        bTextOnly = false;

                                        // MiddleCenter is the fallback for any alignment value the
                                        // switch does not list; every mapping keeps the image
                                        // vertically centered.
                                        ContentAlign align = ContentAlign.MiddleCenter;
                                        switch (Column.Alignment)
                                        {
                                            case System.Windows.Forms.HorizontalAlignment.Center:
                                                align = ContentAlign.MiddleCenter;
                                                break;

                                            case System.Windows.Forms.HorizontalAlignment.Left:
                                                align = ContentAlign.MiddleLeft;
                                                break;

                                            case System.Windows.Forms.HorizontalAlignment.Right:
                                                align = ContentAlign.MiddleRight;
                                                break;
                                        }

                                        // The image is placed inside the same inset cell rectangle
                                        // used for text.
                                        CtrlPaint.DrawImage(grf, image, rec, align, false, Color.Black);
                                    }
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.FileName:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    text = "FileName";
                                }
                                else
                                {
                                    text = m_hAlarmItem.FileName;
                                }

                                break;
                        }

                        stf.Alignment = CtrlPaint.TranslateAlignment(Column.Alignment);

                        // Runs for every visible column except a symbol cell that drew an image; a
                        // new foreground brush is created and disposed for each cell.
                        if (bTextOnly)
                        {
                            Brush b = new SolidBrush(foreColor);
                            grf.DrawString(text, font, b, rec, stf);
                            b.Dispose();
                        }

                        // Vertikale Gitterlinien zeichnen
                        if (grid == true && col <= columns.Count)
                        {
                            // Right edge of each visible column: Left + X + Width - scroll. For
                            // example, 10 + 50 + 80 - 20 = 120.
                            int iX = this.m_iLeft + Column.X + Column.Width - hScrollValue;
                            grf.DrawLine(Pens.Black, iX, this.m_iTop, iX, this.m_iTop + this.m_iHeight - 1);
                        }

                        // Horizontale Gitterlinie zeichnen
                        if (grid == true)
                        {
                            // The bottom line spans the whole row and is drawn once for each
                            // visible column at the same position. It ends at m_iWidth in design
                            // mode and at Left plus the table width in run mode.
                            if (ProjectInfo.IsInDesignMode)
                            {
                                grf.DrawLine(Pens.Black, this.m_iLeft, this.m_iTop + this.m_iHeight - 1, this.m_iWidth, this.m_iTop + this.m_iHeight - 1);
                            }
                            else
                            {
                                grf.DrawLine(Pens.Black, this.m_iLeft, this.m_iTop + this.m_iHeight - 1, this.Left + this.m_table.Width, this.m_iTop + this.m_iHeight - 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Berechnet die Höhe der Zeile
        /// </summary>
        /// <param name="grf">Das Grafik-Objekt, auf dem gezeichnet wird</param>
        /// <param name="minHeight">Die minimale Zeilenhöhe</param>
        internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
        {
            // Zeilenhöhe auf das Minimum setzen
            m_iHeight = minHeight;

            // Each column's candidate height is its measured text height plus 3; m_iHeight only
            // ever grows from minHeight.
            float finalHeight = 0;

            // Starts at zero size, so any column whose property no case handles keeps the size of
            // the previous column.
            SizeF textSize = new SizeF(0, 0);

            // Nur ausführen, wenn AutoHeight gesetzt ist
            if (autoHeight)
            {
                // Word trimming together with the width limit of Column.Width - 2 makes
                // MeasureString wrap, so longer text measures taller.
                StringFormat stf = new StringFormat();
                stf.Trimming = StringTrimming.Word;

                // Same guard as in Draw, because every run-mode case reads m_hAlarmItem.
                if (m_hAlarmItem != null || ProjectInfo.IsInDesignMode)
                {
                    // Spalten abarbeiten
                    foreach (HistoricalAlarmTableColumn Column in m_table.Columns)
                    {
                        // Measurement uses the column's alignment, matching how the text is later
                        // drawn.
                        stf.Alignment = CtrlPaint.TranslateAlignment(Column.Alignment);

                        // The cases mirror Draw's switch: a design-mode sample or the item's
                        // field, measured in the column's wrap width.
                        switch (Column.HistoricalAlarmProperty)
                        {
                            // Datenfeld "Benutzer"
                            case Forms.Alarm.HistoricalAlarmProperties.User:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("User", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.User, font, Column.Width - 2, stf);
                                }

                                break;

                            // Datenfeld "Computer"
                            case Forms.Alarm.HistoricalAlarmProperties.Machine:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Machine", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Machine, font, Column.Width - 2, stf);
                                }

                                break;

                            // Datenfeld "Meldungstext"
                            case Forms.Alarm.HistoricalAlarmProperties.Text:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Text", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Text, font, Column.Width - 2, stf);
                                }

                                break;

                            // Datenfeld "Anstehzeit"
                            case Forms.Alarm.HistoricalAlarmProperties.ActivationTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    // The date is formatted here without Draw's check for an unset
                                    // value, so the measured text can differ from the empty cell
                                    // Draw prints.
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime), font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.DeactivationTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime), font, Column.Width - 2, stf);
                                }

                                break;

                            // Datenfeld "Quittierzeit"
                            case Forms.Alarm.HistoricalAlarmProperties.AcknowledgeTime:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime), font, Column.Width - 2, stf);
                                }

                                break;

                            // Datenfeld "Priorität"
                            case Forms.Alarm.HistoricalAlarmProperties.Priority:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("1", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Priority.ToString(), font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Param1:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Param1", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Param1, font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Param2:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Param2", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Param2.ToString(), font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Group:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Group", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Group.Text, font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.State:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("State", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.StateInfo.Text, font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.ActivationCounter:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("!", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.ActivationCounter.ToString(), font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Class:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("Class", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.Class.Text, font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.NotesCount:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("NotesCount", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(this.GetNotesCount().ToString(), font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.Symbol:

                                // nur sinngemäß aus Kompatibilitätsgründen
                                if (ProjectInfo.IsInRunMode)
                                {
                                    // In run mode a state image's own size decides the height;
                                    // without an image the "-" placeholder is measured, padded
                                    // with spaces.
                                    if (m_hAlarmItem.StateInfo.Image != null)
                                    {
                                        System.Drawing.Image image = m_hAlarmItem.StateInfo.Image;
                                        if (image != null)
                                        {
                                            // For an image, the height is its size in pixels, not
                                            // font metrics.
                                            textSize = image.Size;
                                        }
                                        else
                                        {
                                            textSize = new Size(15, 15);
                                        }
                                    }
                                    else
                                    {
                                        textSize = grf.MeasureString(" - ", font, Column.Width - 2, stf);
                                    }
                                }
                                else
                                {
                                    // Outside run mode the symbol column always measures the
                                    // padded dash.
                                    textSize = grf.MeasureString(" - ", font, Column.Width - 2, stf);
                                }

                                break;

                            case Forms.Alarm.HistoricalAlarmProperties.FileName:

                                if (ProjectInfo.IsInDesignMode)
                                {
                                    textSize = grf.MeasureString("FileName", font, Column.Width - 2, stf);
                                }
                                else
                                {
                                    textSize = grf.MeasureString(m_hAlarmItem.FileName, font, Column.Width - 2, stf);
                                }

                                break;
                        }

                        // For example, minHeight 18 and a measured height of 30.5 give 33.5, so
                        // m_iHeight becomes 33 because the cast truncates. A later column
                        // measuring 20 leaves it at 33.
                        finalHeight = textSize.Height + 3;
                        if (finalHeight > m_iHeight)
                        {
                            m_iHeight = (int)finalHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the note count captured the first time the item has at least one note and 0
        /// before that. Later changes to the notes list are not reflected. m_hAlarmItem must be
        /// set, so callers use it only in run mode.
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

        #endregion internal methods
    }
}
