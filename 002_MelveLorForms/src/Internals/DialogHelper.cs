/*
 * Sizes dialog controls from their measured text, using a shared set of configured font classes
 * and minimum heights, and offers small helpers for laying dialogs out. ResizeControl picks a
 * branch by the control's runtime type. It assigns the font classes first, measures label text or
 * a fixed sample string, and then writes height, width and split ratios back onto the control. The
 * two column-stretching methods work from the list's width at the time they are called and hand
 * any leftover space to the last visible column. A separate static class reports the primary
 * screen's bounds and whether it measures 320 by 240 in either orientation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
using MelveLor.UserManagement;
using MelveLor.Forms.Recipe;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Contains only static methods, which work on their arguments alone and keep no state between
    /// calls.
    /// </summary>
    internal class DialogsHelper
    {
        /// <summary>
        /// The type tests run in order and only the first match is resized, so a control that
        /// passes more than one test gets only the earlier branch. A control of any type not listed
        /// is left unchanged. Font classes are assigned before measuring, so the sizes come from
        /// the configured fonts.
        /// </summary>
        internal static void ResizeControl(Control ctr, ConfigDialogs config)
        {
            Graphics g = ctr.CreateGraphics();
            Size sizeLabel = new Size();
            Size sizeItem = new Size();
            Size sizeSuffix = new Size();
            int iHeight;
            int iWidth;
            int iStart;
            int iEnd;

            if (ctr is VarIn)
            {
                VarIn input = (VarIn)ctr;
                input.FontClass = config.m_sFontClassInputs;
                input.Label.FontClass = config.m_sFontClassLabels;
                input.Unit.FontClass = config.m_sFontClassLabels;

                // The label's text size decides how much room the label part needs, either above
                // the value or to its left.
                sizeLabel = g.MeasureString(input.Label.Text.DisplayText, input.Label.Font).ToSize();

                //get max literal or value length
                input.VWItem.Attach();
                // Attach runs before DataType and ItemMaxValue are read. For string items, a fixed
                // 30-digit sample sets the field width. Otherwise the item's maximum value with
                // four extra digits is measured; a maximum of 100, for example, is measured as
                // 1000000.
                if (input.VWItem.DataType == MelveLor.DataAccess.DataTypes.VT_BSTR)
                {
                    sizeItem = g.MeasureString("000000000000000000000000000000", input.Font).ToSize();
                }
                else
                {
                    sizeItem = g.MeasureString(input.VWItem.ItemMaxValue + "0000", input.Font).ToSize();
                }
                //measure item and suffix texts

                sizeSuffix = g.MeasureString(input.Unit.Text.DisplayText, input.Unit.Font).ToSize();

                // The value row is the text height plus 7 and never less than the configured
                // minimum; for example, a text height of 15 with a minimum of 24 gives 24.
                iHeight = Math.Max(sizeItem.Height + 7, config.m_iMinHeightInputs);

                switch (input.RegionLayout)
                {
                    case VarInRegionLayouts.LabelTop:
                        // LabelTop stacks the label above the input, so the label's ratio is a
                        // share of the height, e.g. 18 / (18 + 30) = 0.375.
                        input.Height = sizeLabel.Height + iHeight;
                        input.Label.SizeRatio = (double)sizeLabel.Height / (double)input.Height;
                        input.Width = Math.Max(sizeLabel.Width + 4, sizeItem.Width);
                        break;
                    // For every other layout, the label sits left and the unit right. With a label
                    // width of 60, a unit width of 20 and an item width of 100, the parts are 64,
                    // 24 and 100, the width is 188, and the ratios come out as 64/188 ≈ 0.34 and
                    // 24/188 ≈ 0.13.
                    default:
                        input.Height = iHeight;
                        iStart = sizeLabel.Width + 4;
                        iEnd = sizeSuffix.Width + 4;
                        input.Width = iStart + iEnd + sizeItem.Width;
                        input.Label.SizeRatio = (double)iStart / (double)input.Width;
                        input.Unit.SizeRatio = (double)iEnd / (double)input.Width;
                        break;
                }
            }

            else if (ctr is VarOut)
            {
                VarOut output = (VarOut)ctr;
                output.FontClass = config.m_sFontClassInputs;
                output.Label.FontClass = config.m_sFontClassLabels;
                output.Unit.FontClass = config.m_sFontClassLabels;

                sizeLabel = g.MeasureString(output.Label.Text.DisplayText, output.Label.Font).ToSize();
                // An output has no value to measure, so the letter M in the output font serves as
                // the unit: the value row is that letter's height plus 7, but at least the
                // minimum, and the control is at least ten of those letters wide. The label always
                // sits on top.
                sizeSuffix = g.MeasureString("M", output.Font).ToSize();

                iHeight = Math.Max(sizeSuffix.Height + 7, config.m_iMinHeightInputs);
                output.Height = sizeLabel.Height + iHeight;
                output.Label.SizeRatio = (double)sizeLabel.Height / (double)output.Height;

                output.Width = Math.Max(sizeLabel.Width + 4, 10 * sizeSuffix.Width);
            }

            else if (ctr is CommandButton)
            {
                CommandButton button = (CommandButton)ctr;

                // A button whose text is exactly "x" gets a drawn cross icon in place of its text,
                // and its size is left unchanged.
                if (button.Text == "x")
                {
                    //resize to specific requirements

                    //Find appropriate size for cross symbol
                    if (config.m_iMinHeightButtons <= 28)
                    {
                        iHeight = 8;
                    }
                    else if (config.m_iMinHeightButtons <= 32)
                    {
                        iHeight = 12;
                    }
                    else if (config.m_iMinHeightButtons <= 36)
                    {
                        iHeight = 16;
                    }
                    else if (config.m_iMinHeightButtons <= 40)
                    {
                        iHeight = 20;
                    }
                    else if (config.m_iMinHeightButtons <= 44)
                    {
                        iHeight = 24;
                    }
                    else if (config.m_iMinHeightButtons <= 48)
                    {
                        iHeight = 28;
                    }
                    else
                    {
                        iHeight = 32;
                    }

                    Bitmap image = new Bitmap(iHeight, iHeight);
                    Icon iCross = null;

                    // From here on, g draws on the new bitmap rather than on the button. Nothing
                    // is measured after this in this branch.
                    g = Graphics.FromImage(image);

                    //clear background
                    g.Clear(button.BackColor);

                    // The resource name is built from the chosen side, so a side of 16 loads
                    // "MelveLor.Forms.Dialogs.Cross16.ico". A file must exist for each of the
                    // seven sizes.
                    iCross = new Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("MelveLor.Forms.Dialogs.Cross" + iHeight.ToString() + ".ico"));

                    //paint image on graphics
                    g.DrawIcon(iCross, 0, 0);

                    //copy bitmap to button
                    button.Image = image;

                    //remove text
                    button.Text = "";
                }
                else
                {
                    button.FontClass = config.m_sFontClassButtons;

                    //get size of text
                    sizeLabel = g.MeasureString(button.Text, button.Font).ToSize();

                    //set new size
                    iHeight = Math.Max(sizeLabel.Height + button.Border.Width + 6, config.m_iMinHeightButtons);
                    // The height is the text height plus the border width plus 6, and at least the
                    // minimum. The width is at least 2.5 times the height; with a height of 30 and
                    // text 50 wide, the width is max(75, 60) = 75.
                    button.Height = iHeight;
                    button.Width = Math.Max((int)(2.5 * button.Height), sizeLabel.Width + 10);
                }
            }

            else if (ctr is CheckBox)
            {
                CheckBox control = (CheckBox)ctr;
                control.FontClass = config.m_sFontClassLabels;

                sizeLabel = g.MeasureString(control.Text, control.Font).ToSize();

                // The check square is set to the minimum input height rather than the text height.
                // The width adds the text width, the check size and 6 pixels of spacing.
                iHeight = Math.Max(sizeLabel.Height + 4, config.m_iMinHeightInputs);
                control.CheckSize = config.m_iMinHeightInputs;
                control.Height = iHeight;
                control.Width = sizeLabel.Width + control.CheckSize + 6;
            }

            else if (ctr is RadioButton)
            {
                // Sized by the same rule as the check box: label font, check square equal to the
                // minimum input height, and the text width plus the check size plus 6.
                RadioButton control = (RadioButton)ctr;

                control.FontClass = config.m_sFontClassLabels;

                sizeLabel = g.MeasureString(control.Text, control.Font).ToSize();


                iHeight = Math.Max(sizeLabel.Height + 4, config.m_iMinHeightInputs);
                control.CheckSize = config.m_iMinHeightInputs;
                control.Height = iHeight;
                control.Width = sizeLabel.Width + control.CheckSize + 6;
            }

            else if (ctr is Label)
            {
                Label txt = (Label)ctr;

                // A label with the ActiveCaption back color is treated as a caption: it gets the
                // caption font and the button minimum height. All other labels get the label font
                // and the input minimum height.
                if (txt.BackColor == SystemColors.ActiveCaption)
                {
                    //adjust height due to font sizes
                    txt.FontClass = config.m_sFontClassCaptions;
                    sizeLabel = g.MeasureString(txt.Text, txt.Font).ToSize();
                    iHeight = Math.Max(sizeLabel.Height + 4, config.m_iMinHeightButtons);
                    txt.Height = iHeight;
                }
                else
                {
                    //adjust height due to font sizes
                    txt.FontClass = config.m_sFontClassLabels;
                    sizeLabel = g.MeasureString(txt.Text, txt.Font).ToSize();
                    iHeight = Math.Max(sizeLabel.Height + 4, config.m_iMinHeightInputs);
                    txt.Height = iHeight;
                }

                //adjust width due to string length and font size
                txt.Width = sizeLabel.Width;

            }

            else if (ctr is ComboBox)
            {
                ComboBox control = (ComboBox)ctr;
                control.FontClass = config.m_sFontClassInputs;

                // The width is a 30-digit sample plus a square the height of the row, so with a
                // sample 200 wide and a height of 24 the box is 224 wide.
                sizeItem = g.MeasureString("000000000000000000000000000000", control.Font).ToSize();
                iHeight = Math.Max(sizeItem.Height + 4, config.m_iMinHeightInputs);

                control.Height = iHeight;
                control.Width = sizeItem.Width + iHeight;
            }
            else if (ctr is DateTimeIn)
            {
                DateTimeIn control = (DateTimeIn)ctr;
                control.FontClass = config.m_sFontClassInputs;
                // The width adds 4 plus four times the minimum input height to the date sample;
                // with a sample 150 wide and a minimum of 24, the width is 250.
                sizeItem = g.MeasureString("000/00/0000 00:00:00 am0", control.Font).ToSize();
                iHeight = Math.Max(sizeItem.Height + 4, config.m_iMinHeightInputs);

                control.Height = iHeight;
                control.Width = sizeItem.Width + 4 + (4 * config.m_iMinHeightInputs);
            }

            else if (ctr is Recipe.RecipeList)
            {
                //dont add values of invisible columns
                RecipeList control = (RecipeList)ctr;
                // The scroll bar width follows the button minimum height, and the row height
                // follows the input minimum height.
                control.FontClass = config.m_sFontClassInputs;
                control.Header.FontClass = config.m_sFontClassLabels;
                control.ScrollBarWidth = config.m_iMinHeightButtons;
                control.ItemHeight = config.m_iMinHeightInputs;

                iHeight = 0;
                iWidth = 0;

                // Every column gets a width, including hidden ones, so showing a column later
                // needs no new measuring. Only visible widths count towards the list width, while
                // the header height takes the tallest header text of all columns.
                foreach (RecipeListColumn colLoop in control.Columns)
                {
                    SizeF tmpSizeHeader;
                    SizeF tmpSizeColumn;
                    tmpSizeHeader = g.MeasureString(colLoop.HeaderText, control.Header.Font);
                    sizeLabel = tmpSizeHeader.ToSize();

                    switch (colLoop.RecipeListProperty)
                    {
                        case RecipeListProperties.FileName:
                        case RecipeListProperties.FileDescription:
                        case RecipeListProperties.FileChangedBy:
                            tmpSizeColumn = g.MeasureString("0000000000000", control.Font);
                            sizeItem = tmpSizeColumn.ToSize();
                            break;
                        case RecipeListProperties.FileChangedAt:
                            tmpSizeColumn = g.MeasureString("000/00/0000 00:00:00 am0", control.Font);
                            sizeItem = tmpSizeColumn.ToSize();
                            break;
                        // Any other column is sized by its header text alone.
                        default:
                            sizeItem = new Size(0, 0);
                            break;
                    }

                    iHeight = Math.Max(iHeight, sizeLabel.Height);
                    colLoop.Width = Math.Max(sizeLabel.Width, sizeItem.Width) + 4;

                    if (colLoop.Visible)
                    {
                        iWidth += colLoop.Width;
                    }
                }

                // The header is the tallest header text plus 4, but never lower than the button
                // minimum height.
                control.Header.Height = Math.Max(iHeight + 4, config.m_iMinHeightButtons);

                //add width, scrollbar, border width
                control.Width = iWidth + 2 * control.Border.CalculatedWidth + control.ScrollBarWidth;
            }
            else if (ctr is ListView)
            {
                //dont add values of invisible columns
                ListView control = (ListView)ctr;
                control.FontClass = config.m_sFontClassInputs;
                control.Header.FontClass = config.m_sFontClassLabels;
                control.ScrollBarWidth = config.m_iMinHeightButtons;
                // ItemHeight is set before the loop because check box columns take their check
                // size from it.
                control.ItemHeight = config.m_iMinHeightInputs;

                iHeight = 0;
                iWidth = 0;

                foreach (ListViewColumn colLoop in control.Columns)
                {
                    //get string length and font height needs
                    SizeF tmpSizeHeader;
                    SizeF tmpSizeColumn;

                    tmpSizeHeader = g.MeasureString(colLoop.HeaderText, control.Header.Font);
                    sizeLabel = tmpSizeHeader.ToSize();

                    // Each column type measures a sample of its content; the check box case also
                    // sets the check size.
                    switch (colLoop.ColumnType)
                    {
                        case ColumnTypes.Text:
                            tmpSizeColumn = g.MeasureString("00000000000000000000", control.Font);
                            sizeItem = tmpSizeColumn.ToSize();
                            break;
                        case ColumnTypes.Numerical:
                            tmpSizeColumn = g.MeasureString("-00000", control.Font);
                            sizeItem = tmpSizeColumn.ToSize();
                            break;
                        case ColumnTypes.Date:
                            tmpSizeColumn = g.MeasureString("000/00/0000 00:00:00 am0", control.Font);
                            sizeItem = tmpSizeColumn.ToSize();
                            break;
                        // A check box column's check is the row height minus 4, and its content is
                        // one row-height square. With a row height of 24, the check is 20 and the
                        // column is max(header width, 24) + 4 wide.
                        case ColumnTypes.CheckBox:
                            ((ListViewCheckBoxColumn)colLoop).CheckSize = (short)(control.ItemHeight - 4);
                            sizeItem = new Size(control.ItemHeight, control.ItemHeight);
                            break;
                        // Column types not handled above are sized by their header text only.
                        default:
                            sizeItem = new Size(0, 0);
                            break;
                    }

                    iHeight = Math.Max(iHeight, sizeLabel.Height);
                    colLoop.Width = Math.Max(sizeLabel.Width, sizeItem.Width) + 4;

                    if (colLoop.Visible)
                    {
                        iWidth += colLoop.Width;
                    }
                }

                // The width passed to MaximizeRightMostColumn depends on this sum, on both borders
                // and on the scroll bar width set above.
                control.Header.Height = Math.Max(iHeight + 4, config.m_iMinHeightButtons);

                //add width, scrollbar, border width
                control.Width = iWidth + 2 * control.Border.CalculatedWidth + control.ScrollBarWidth;
            }

            else if (ctr is TabControl)
            {
                TabControl tc = (TabControl)ctr;

                // Tab minimums start from the button height: a minimum of 30 gives 75 wide by 32
                // high. Each tab's text can raise either value, and the result is the largest
                // across tabs, not their sum.
                iHeight = config.m_iMinHeightButtons + 2;
                iWidth = (int)(2.5 * config.m_iMinHeightButtons);

                //iterate through tabs
                //find needed height and width
                foreach (TabPage tpLoop in tc.TabPages)
                {
                    tpLoop.Tab.FontClass = config.m_sFontClassLabels;
                    sizeLabel = g.MeasureString(tpLoop.Text, tpLoop.Tab.Font).ToSize();
                    iHeight = Math.Max(iHeight, sizeLabel.Height);
                    iWidth = Math.Max(iWidth, sizeLabel.Width);
                }

                //set new min sizes
                tc.TabMinSize = new Size(iWidth, iHeight);
            }
        }

        /// <summary>
        /// Starts at 0, so an empty list or a list of only negative values returns 0. For example,
        /// Maximum(-3, -5) gives 0 and Maximum(4, 9, 2) gives 9.
        /// </summary>
        internal static int Maximum(params int[] values)
        {
            int iMax = 0;
            foreach (int iLoop in values)
            {
                iMax = Math.Max(iMax, iLoop);
            }
            return iMax;
        }

        /// <summary>
        /// Same rule for doubles: the floor is 0, so an empty or all-negative input returns 0.0.
        /// </summary>
        internal static double Maximum(params double[] values)
        {
            double dMax = 0d;
            foreach (double dLoop in values)
            {
                dMax = Math.Max(dMax, dLoop);
            }
            return dMax;
        }

        /// <summary>
        /// Copies four settings onto the destination object rather than replacing it, so anything
        /// already holding the destination sees the new values. The source is only read.
        /// </summary>
        internal static void SetAuthorization(AuthorizationObject AuthDest, AuthorizationObject AuthSource)
        {
            AuthDest.Enabled = AuthSource.Enabled;
            AuthDest.Mode = AuthSource.Mode;
            AuthDest.Right = AuthSource.Right;
            AuthDest.Visible = AuthSource.Visible;
        }

        /// <summary>
        /// Adds up the visible column widths and remembers the last visible column, then gives that
        /// column whatever width is left inside the borders and scroll bar. With a list 400 wide,
        /// borders of 2, a scroll bar of 30 and visible columns of 100 and 120, the last column
        /// gets 400 − 4 − 30 − 220 + 120 = 266.
        /// </summary>
        internal static void MaximizeRightMostColumn(ListView lvw)
        {
            int iWidth = 0;
            ListViewColumn lastColumn = null;
            foreach (ListViewColumn colLoop in lvw.Columns)
            {
                if (colLoop.Visible)
                {
                    iWidth += colLoop.Width;
                    lastColumn = colLoop;
                }
            }
            // If no column is visible, there is no column to stretch.
            if (lastColumn == null)
            {
                return;
            }
            iWidth = lvw.Width - 2 * lvw.Border.CalculatedWidth - lvw.ScrollBarWidth - iWidth + lastColumn.Width;
            // This only widens the column. If the columns already fill or overflow the list, the
            // last column keeps its width.
            if (iWidth > lastColumn.Width)
            {
                lastColumn.Width = iWidth;
            }
        }

        /// <summary>
        /// Uses the same arithmetic as MaximizeRightMostColumn, applied to recipe list columns;
        /// hidden columns are skipped and the last visible one only ever grows.
        /// </summary>
        internal static void RecipeListMaximizeRightMostColumn(RecipeList lvw)
        {
            int iWidth = 0;
            RecipeListColumn lastColumn = null;
            foreach (RecipeListColumn colLoop in lvw.Columns)
            {
                if (colLoop.Visible)
                {
                    iWidth += colLoop.Width;
                    lastColumn = colLoop;
                }
            }
            if (lastColumn == null)
            {
                return;
            }
            iWidth = lvw.Width - 2 * lvw.Border.CalculatedWidth - lvw.ScrollBarWidth - iWidth + lastColumn.Width;
            if (iWidth > lastColumn.Width)
            {
                lastColumn.Width = iWidth;
            }
        }
    }

    internal static class DialogScreenHelper
    {
        /// <summary>
        /// Static state shared by every caller. Until the first refresh, bounds read 640 by 480 and
        /// all flags are false. Because the fields are internal, code that reads them directly sees
        /// the values from the last refresh.
        /// </summary>
        internal static bool _landscape = false;
        internal static bool _portrait = false;
        internal static Rectangle _bounds = new Rectangle(0, 0, 640, 480);
        internal static bool _use320 = false;
        internal static void GetScreenSize()
        {
            // Every flag is cleared before the tests, so after a display change no flag from an
            // earlier size stays set.
            _bounds = Screen.PrimaryScreen.Bounds;
            _portrait = false;
            _use320 = false;
            _landscape = false;
            // Only exact sizes count: 320×240 sets landscape and Use320, 240×320 sets portrait and
            // Use320, and any other size, such as 480×640, leaves all three false.
            if (Screen.PrimaryScreen.Bounds.Width == 320)
            {
                // PPC Landscape
                if (Screen.PrimaryScreen.Bounds.Height == 240)
                {
                    _landscape = true;
                    _use320 = true;
                }
            }
            if (Screen.PrimaryScreen.Bounds.Width == 240)
                if (Screen.PrimaryScreen.Bounds.Height == 320)
                {
                    _portrait = true;
                    _use320 = true;
                }
        }
        /// <summary>
        /// Each getter refreshes from the primary screen before it returns, so every read reflects
        /// the current display.
        /// </summary>
        public static bool Landscape
        {
            get { GetScreenSize(); return _landscape; }
        }
        public static bool Portait
        {
            get { GetScreenSize(); return _portrait; }
        }
        public static bool Use320
        {
            get { GetScreenSize(); return _use320; }
        }
        public static Rectangle Bounds
        {
            get { GetScreenSize(); return _bounds; }
        }

    }
}
