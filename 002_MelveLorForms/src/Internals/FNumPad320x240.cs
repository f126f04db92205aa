/*
 * Provides a borderless, topmost 320x240 number pad that edits a value for another control. Show
 * and ShowDialog store the target in m_Control and the mode in m_bModal, then AdoptControlSettings
 * collects caption, format, decimals, limits and unit from the target and passes them to
 * InitializeNumPad, which configures numEdit and the two limit displays. Button clicks become keys
 * sent to numEdit. numEdit's KeyDown handler writes the value back on Return or ends editing on
 * Escape, then closes a modal pad through DialogResult or hides a non-modal one. Losing activation
 * hides a non-modal pad and clears m_Control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using MelveLor.DataAccess;
using MelveLor.Project;
using MelveLor.LanguageSwitching;
using System.Globalization;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Implements IInputPad, whose Location and Scale members are mapped explicitly near the end of
	/// the class.
	/// </summary>
	public class FNumPad320x240 : System.Windows.Forms.Form, IInputPad
	{
        #region Constructor & Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public FNumPad320x240()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed cleanup runs on disposing; the reference to the target control is
			// dropped as well so the pad no longer points at it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
                m_Control = null;

            }
			base.Dispose( disposing );
		}

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            // A non-modal pad hides itself as soon as another window is activated; a modal pad is
            // left to close through DialogResult. The target is cleared in both cases, so a Return
            // handled afterwards writes nothing until a Show call sets a new target.
            if (!m_bModal && this.Visible)
            {
                Hide();
            }
            m_Control = null;
        }
        #endregion

        /// <summary>
        /// Scales the screen resources by ratio.
        /// </summary>
        /// <param name="dx">The ratio for dx.</param>
        /// <param name="dy">The ratio for dy.</param>
        protected override void ScaleCore(float dx, float dy)
        {
            // The base call rescales sizes and positions, then every direct child font is rebuilt
            // with the horizontal ratio only, e.g. dx = 1.5 turns the 18 pt keys into 27 pt. The
            // limit displays' inner label fonts are not reached by the loop over Controls, so they
            // are scaled on their own.
            base.ScaleCore(dx, dy);

            //Controls
            foreach (Control control in Controls)
                control.Font = ScaleFont(control.Font, dx);

            //Minimum and Maximum
            vouMaxValue.Label.Font = ScaleFont(vouMaxValue.Label.Font, dx);
            vouMinValue.Label.Font = ScaleFont(vouMinValue.Label.Font, dx);
        }

        /// <summary>
        /// Shows the InputPad at a given Control and with a small set of values.
        /// </summary>
        /// <param name="editControl">The Control to what the InputPad belongs.</param>
        /// <param name="dataType">The dataType of editControl.</param>
        /// <param name="decPoint">The DecPoint of editControl.</param>
        /// <param name="limitCheck">The LimitCheckMode of editControl.</param>
        /// <param name="limitMin">The LimitMin of editControl.</param>
        /// <param name="limitMax">The LimitMax of editControl.</param>
        /// <param name="unit">The Unit of editControl.</param>
        public void Show(
            System.Windows.Forms.Control editControl,
            DataAccess.DataTypes dataType,
            int decPoint,
            bool limitCheck,
            double limitMin,
            double limitMax,
            string unit)
        {
            // This overload does not read the control: the pad starts at 0 with the caption from
            // localization. Location is not changed, so the pad appears where it last was. A false
            // limitCheck maps to None, which InitializeNumPad turns into OnInput anyway.
            m_bModal = false;
            m_Control = editControl;

            string caption = Localization.GetText(TextTypes.RaldeRenElementText, "Dialogs.TouchKeyboards.NumPad.Caption");
            object inputValue = 0;

            InitializeNumPad(
                caption,
                inputValue,
                dataType,
                Format.Number,
                decPoint,
                limitCheck ? LimitCheckMode.OnInput : LimitCheckMode.None,
                limitMin,
                limitMax,
                unit);

            Show();
        }

        /// <summary>
        /// Shows the InputPad at a given Control with get all values out of it.
        /// </summary>
        /// <param name="editControl">The Control to what the InputPad belongs.</param>
        /// <param name="position">The Position of the InputPad depending on ediControl.</param>
        public void Show(Control editControl, TouchKeyboardPosition position)
        {
            // Unlike the overload above, settings and start value come from the control itself,
            // and the pad is placed relative to it.
            m_bModal = false;

            AdoptControlSettings(editControl);
            Location = CalcLocation(position, editControl);
            Show();
        }

        /// <summary>
        /// Shows the InputPad as Modal Dialog at a given Control with get all values out of it.
        /// </summary>
        /// <param name="editControl">The Control to what the InputPad belongs.</param>
        /// <param name="position">The Position of the InputPad depending on ediControl.</param>
        public void ShowDialog(Control editControl, TouchKeyboardPosition position)
        {
            // Same setup as the non-modal Show, but ShowDialog blocks until numEdit_KeyDown sets
            // DialogResult on Return or Escape.
            m_bModal = true;

            AdoptControlSettings(editControl);
            Location = CalcLocation(position, editControl);
            ShowDialog();
        }

        //Reacts on changes of the NumEdit Min/Max Limit and INPOUT  Correct and switches the layout
        private void numEdit_Limit(object sender, NumEditLimitEventArgs e)
        {
            // A negative Direction means the entry fell below the minimum, so the min display
            // turns yellow; any other direction marks the max display. The opposite display is
            // reset each time so only one is highlighted.
            if (e.Direction < 0)
            {
                vouMaxValue.DataBackColor = this.BackColor;
                vouMinValue.DataBackColor = Color.Yellow;
            }
            else
            {
                vouMinValue.DataBackColor = this.BackColor;
                vouMaxValue.DataBackColor = Color.Yellow;
            }
        }

        private void numEdit_ValidInput(object sender, EventArgs e)
        {
            // Raised once the entry is back within the limits; both highlights return to the
            // form's back colour.
            vouMinValue.DataBackColor = this.BackColor;
            vouMaxValue.DataBackColor = this.BackColor;
        }

        //Intercepts Return to sync the ditcontrol value with the NumEdit
        private void numEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Null when the target is not a VarIn or when no target is set; the Escape branch
            // relies on this to skip StopEdit.
            VarIn editControl = m_Control as VarIn;

            if (e.KeyData == Keys.Return)
            {
                if (m_Control != null)
                {
                    if (editControl != null)
                    {
                        // A boolean target receives the text "true" or "false" instead of a
                        // number: the entry is converted to double and any nonzero value counts as
                        // true, e.g. 5 gives "true". A value that cannot be converted is treated
                        // as 0 and gives "false".
                        if (editControl.VWItem.DataType == DataTypes.VT_BOOL)
                        {
                            double val = 0;
                            
                            try
                            {
                                val = Convert.ToDouble(numEdit.VWItem.Value);
                            }
                            catch
                            {
                                val = 0;
                            }

                            editControl.Text = (val != 0) ? "true" : "false";
                        }
                        else
                        {
                            // Other types take the value's ToString, which follows the current
                            // culture's number format.
                            editControl.Text = numEdit.VWItem.Value.ToString(); 
                        }

                        //Write Value on editControl, when editControl's WriteOnReturn Property is TRUE
                        if (editControl.WriteOnReturn)
                            editControl.StopEdit(true);
                    }
                    else
                    {
                        // A plain control just receives the text of the entered value.
                        m_Control.Text = numEdit.VWItem.Value.ToString();
                    }
                }

                // Return ends a modal pad with DialogResult.Cancel as well, so the dialog result
                // is the same for Return and Escape; the value has already been pushed to the
                // target above.
                if (m_bModal)
                    DialogResult = DialogResult.Cancel;
                else
                    Hide();
            }
            
            // Escape leaves the target's text untouched and ends editing on a VarIn with false,
            // unlike the true passed on Return when WriteOnReturn is set.
            if (e.KeyData == Keys.Escape)
            {
                if (editControl != null)
                    editControl.StopEdit(false);

                if (m_bModal)
                    DialogResult = DialogResult.Cancel;
                else
                    Hide();
            }
        }

        //Intercepts EditStateChange to start editing on the m_Control
        private void numEdit_EditStateChange(object sender, EditStateChangeEventArgs e)
        {
            // When numEdit enters editing, the target VarIn's item is put into editing too, unless
            // it already is, so both start and stop editing together.
            VarIn editControl = m_Control as VarIn;
            if ((editControl != null) && (numEdit.IsEditing()))
            {
                if (editControl.VWItem.EditState != EditStates.Editing)
                    editControl.VWItem.StartEdit();
            }
        }

        private void cmdNumber_Click(object sender, System.EventArgs e)
        {
            // All ten digit buttons share this handler and send their own caption. Convert.ToChar
            // on a string needs exactly one character, so a button caption of any other length
            // throws.
            numEdit.SendKey(Convert.ToChar(((CommandButton)sender).Text));
        }

        private void cmdSign_Click(object sender, System.EventArgs e)
        {
            numEdit.SendKey('-');
        }

        private void cmdDecSep_Click(object sender, System.EventArgs e)
        {
            // Uses the first character of the current culture's separator, the same string
            // InitializeNumPad puts on this button, so the designer's "," is replaced at run time.
            numEdit.SendKey(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
        }

        private void cmdEnter_Click(object sender, System.EventArgs e)
        {
            // Enter and Escape are fed to numEdit as keys, like the digits, rather than acting on
            // the target here.
            numEdit.SendKey(Keys.Return);
        }

        private void cmdEsc_Click(object sender, System.EventArgs e)
        {
            numEdit.SendKey(Keys.Escape);
        }

        private void cmdExponent_Click(object sender, System.EventArgs e)
        {
            numEdit.SendKey('E');
        }

        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            // The clear button sends Backspace to numEdit rather than emptying the field.
            numEdit.SendKey(Keys.Back);
        }

        //Gets all Settings to the Pad
        private void AdoptControlSettings(System.Windows.Forms.Control editControl)
        {
            // The limit displays' fonts are captured only on the first call; later calls keep the
            // first values even after ResizeFont has replaced the fonts.
            if (_lbMaxValueFont == null)
                _lbMaxValueFont = vouMaxValue.Font;
            if (_lbMinValueFont == null)
                _lbMinValueFont = vouMinValue.Font;

            m_Control = editControl;            

            VarIn textBoxNumeric = m_Control as VarIn;

            // Defaults used for a target that is not a VarIn: Number format, 2 decimals, no limit
            // check, REAL8, localized caption, no unit.
            Format format = Format.Number;
            int decPoint = 2;
            LimitCheckMode limitCheck = LimitCheckMode.None;
            double limitMin = 0;
            double limitMax = 0;
            object inputValue = 0;
            DataTypes dataType = DataTypes.VT_R8;
            string caption = Localization.GetText(TextTypes.RaldeRenElementText, "Dialogs.TouchKeyboards.NumPad.Caption");
            string unit = "";

            if (textBoxNumeric != null)
            {
                format = textBoxNumeric.Format;
                decPoint = textBoxNumeric.VWItem.CalculatedDecPoint;
                limitCheck = textBoxNumeric.LimitCheck;
                
                // Caption precedence is the VarIn's label text, then its item's text, then the
                // localized default.
                if (!string.IsNullOrEmpty(textBoxNumeric.Label.Text.DisplayText))
                    caption = textBoxNumeric.Label.Text.DisplayText;
                else if (!string.IsNullOrEmpty(textBoxNumeric.VWItem.Text))
                    caption = textBoxNumeric.VWItem.Text;

                unit = textBoxNumeric.Unit.DisplayText;
                // An empty unit is looked up through ItemInfo only when the item has unit
                // conversion on; the ItemInfo is disposed right after reading its unit.
                if(string.IsNullOrEmpty(unit) && textBoxNumeric.VWItem.UnitConversion)
                {
                    ItemInfo item = new ItemInfo(textBoxNumeric.VWItem.Name);
                    if(item != null)
                    {
                        unit = item.UnitText;
                        item.Dispose();
                    }
                }
                    

                dataType = textBoxNumeric.VWItem.DataType;
                // The pad starts from the item's EditableState rather than the control's displayed
                // text.
                inputValue = textBoxNumeric.VWItem.EditableState;

                // Without a limit check the bounds are the full range of the item's data type,
                // e.g. VT_UI1 gives 0 to 255; otherwise the VarIn's own limits are used.
                if (textBoxNumeric.LimitCheck == LimitCheckMode.None)
                {
                    limitMin = GetDataTypeMinValue(dataType);
                    limitMax = GetDataTypeMaxValue(dataType);
                }
                else
                {
                    limitMin = textBoxNumeric.LimitMin.Value;
                    limitMax = textBoxNumeric.LimitMax.Value;
                }

                // With unit conversion the limits are passed through CalculateValue. If that
                // throws, the data type bound is used instead, and an infinite result is clamped
                // to the largest finite double of the same sign.
                if (textBoxNumeric.VWItem.UnitConversion)
                {
                    object min;
                    try
                    {
                        textBoxNumeric.VWItem.CalculateValue(limitMin, out min);
                    }
                    catch
                    {
                        min = GetDataTypeMinValue(dataType);
                    }
                    limitMin = Convert.ToDouble(min);
                    if (double.IsInfinity(limitMin))
                        limitMin = double.MinValue;

                    object max;
                    try
                    {
                        textBoxNumeric.VWItem.CalculateValue(limitMax, out max);
                    }
                    catch
                    {
                        max = GetDataTypeMaxValue(dataType);
                    }
                    limitMax = Convert.ToDouble(max);
                    if (double.IsInfinity(limitMax))
                        limitMax = double.MaxValue;
                }

                // Integer types with decimals hold scaled values, so the limits are shifted down
                // by decPoint, e.g. VT_I2 with decPoint 1 turns -32768 to 32767 into -3276.8 to
                // 3276.7. REAL types are not scaled. The shift runs after any unit conversion.
                if (decPoint > 0 && dataType != DataTypes.VT_R4 && dataType != DataTypes.VT_R8)
                {
                    limitMin = (double)(limitMin * System.Math.Pow(10, -decPoint));
                    limitMax = (double)(limitMax * System.Math.Pow(10, -decPoint));
                }
            }
            else
            {
                // A plain control provides only its text. It keeps the REAL8 defaults, and its
                // limits are the bounds of that data type.
                inputValue = m_Control.Text;                
                limitMin = GetDataTypeMinValue(dataType);
                limitMax = GetDataTypeMaxValue(dataType);
            }
        
            // Both branches end here, so a plain control and a VarIn are set up the same way.
            InitializeNumPad(caption, inputValue, dataType, format, decPoint, limitCheck, limitMin, limitMax, unit);
        }
        
        //Setup NumPad with given Settings
        private void InitializeNumPad(
                string caption,
                object value,
                DataTypes dataType,
                Format format,
                int decPoint,
                LimitCheckMode limitCheck,
                double limitMin,
                double limitMax,
                string unit)
        {
            // The separator key shows the current culture's decimal separator.
            cmdDecSep.Text = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

            // Clears any highlight left from a previous show.
            vouMaxValue.DataBackColor = this.BackColor;
            vouMinValue.DataBackColor = this.BackColor;

            // An edit still open from a previous use is ended with false before the new value is
            // loaded.
            if (numEdit.IsEditing())
                numEdit.StopEdit(false);

            lblCaption.Text = caption;
            
            //Check for limits, but only for RaldeRen Projects
            if ((limitCheck == LimitCheckMode.None) || ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == 0))
                limitCheck = LimitCheckMode.OnInput;

            // By this point a None limit check has become OnInput, and any other mode also becomes
            // OnInput unless the project configuration has the ExtendedLimitEvents flag. Only the
            // data types accepted by IsValidDataType enable input; any other type shows "INVALID
            // ITEM".
            if (IsValidDataType(dataType))
            {
                numEdit.Enabled = true;
                cmdEnter.Enabled = true;
                // REAL4 edits use an R4 item; every other valid type, including integers, bool and
                // date, is edited through the R8 item.
                if (dataType == DataTypes.VT_R4)
                    numEdit.VWItem.Name = "__UNLINKED_R4";
                else
                    numEdit.VWItem.Name = "__UNLINKED_R8";

                numEdit.VWItem.Value = value;

                numEdit.Format = format;
                numEdit.VWItem.DecPoint = decPoint;
                numEdit.LimitCheck = limitCheck;
                numEdit.LimitMin.Value = limitMin;
                numEdit.LimitMax.Value = limitMax;

                // VT_DATE counts as signed here, so the sign key stays enabled for it.
                cmdSign.Enabled = IsSignedDataType(dataType);
                // The separator key is usable for fixed decimals or for float formats, and the
                // exponent key only for AutoFloat and Scientific.
                cmdDecSep.Enabled = (decPoint > 0 || format == Format.AutoFloat || format == Format.Scientific);
                cmdExponent.Enabled = (format == Format.AutoFloat || format == Format.Scientific);

                // The limit displays use the same item name, format and decimals as numEdit, so
                // the bounds are shown exactly like the entry.
                vouMaxValue.VWItem.Name = numEdit.VWItem.Name;
                vouMinValue.VWItem.Name = numEdit.VWItem.Name;
                vouMaxValue.Format = format;
                vouMinValue.Format = format;
                vouMaxValue.VWItem.DecPoint = decPoint;
                vouMinValue.VWItem.DecPoint = decPoint;
                vouMaxValue.VWItem.Value = limitMax;
                vouMinValue.VWItem.Value = limitMin;

                //Fit the Font on Label size, Hard Coded, because AutoSize doesn't reduce it self
                System.Drawing.Graphics g = vouMaxValue.CreateGraphics();
                // If either limit text is wider than the display's inner width (width minus border
                // on both sides minus 4 px, e.g. 136 - 2 - 4 = 130 with a 1 px border), both
                // displays switch to Scientific with 6 decimals and their fonts are shrunk. Full
                // REAL8 bounds such as double.MaxValue in Number format take this path.
                SizeF sz = g.MeasureString(vouMaxValue.Text, vouMaxValue.Font);
                float w = Math.Max(sz.Width, g.MeasureString(vouMinValue.Text, vouMinValue.Font).Width);
                if (w > (vouMaxValue.Width - 2 * vouMaxValue.Border.CalculatedWidth - 4))
                {
                    format = Format.Scientific;
                    decPoint = 6;

                    vouMaxValue.Format = format;
                    vouMinValue.Format = format;
                    vouMaxValue.VWItem.DecPoint = decPoint;
                    vouMinValue.VWItem.DecPoint = decPoint;

                    ResizeFont(vouMaxValue);
                    ResizeFont(vouMinValue);
                }
                // The Graphics from CreateGraphics is released here on the valid-type path; the
                // invalid path never creates one.
                g.Dispose();

                lbUnit.Text = unit;

                numEdit.Focus();
            }
            else
            {
                // An unusable type disables the entry and the Enter key so nothing can be written
                // back, and zeroes both limit displays.
                numEdit.Text = "INVALID ITEM";
                numEdit.VWItem.Value = 0;
                numEdit.Enabled = false;
                cmdEnter.Enabled = false;

                vouMaxValue.VWItem.Value = 0;
                vouMinValue.VWItem.Value = 0;

                lbUnit.Text = "";
            }
            //Invalidation of the Controls
            ClientSize = ClientSize;
        }

        //Fit the Font on Label size, difference to AutoSize is the Down direction
        private void ResizeFont(VarOut limitLabel)
        {
            // Shrinks the font 1 pt at a time until the text plus 2 px fits the display's width or
            // the size reaches 2 pt, e.g. 8.25 pt goes to 7.25, 6.25 and so on. It never enlarges
            // a font.
            System.Drawing.Graphics g = limitLabel.CreateGraphics();
            //Start with current size, lowest size is 2 pt
            while (g.MeasureString(limitLabel.Text, limitLabel.Font).Width + 2 > limitLabel.Width && limitLabel.Font.Size > 2)
            {
                limitLabel.Font = new System.Drawing.Font(limitLabel.Font.Name, limitLabel.Font.Size - 1, limitLabel.Font.Style);
            }
            g.Dispose();
        }

        //Returns TRUE if the member of valid datatypes
        private bool IsValidDataType(DataTypes dataType)
        {
            // Eleven types are accepted; any other type makes InitializeNumPad show the invalid
            // state.
            switch (dataType)
            {
                case DataTypes.VT_I2:
                case DataTypes.VT_I4:
                case DataTypes.VT_R4:
                case DataTypes.VT_R8:
                case DataTypes.VT_I1:
                case DataTypes.VT_UI1:
                case DataTypes.VT_UI2:
                case DataTypes.VT_UI4:
                case DataTypes.VT_BOOL:
                case DataTypes.VT_DATE:
                case DataTypes.VT_UINT:

                    return true;
            }
            return false;
        }

        //Returns TRUE if the member of signed datatypes
        private bool IsSignedDataType(DataTypes dataType)
        {
            // Only the unsigned integers and bool disable the sign key; every other value,
            // including types not listed here, counts as signed.
            switch (dataType)
            {
                case DataTypes.VT_BOOL:
                case DataTypes.VT_UI1:
                case DataTypes.VT_UI2:
                case DataTypes.VT_UI4:
                case DataTypes.VT_UINT:

                    return false;
            }

            return true;
        }

        //Gets the MinValue of the datatype
        private double GetDataTypeMinValue(DataTypes dataType)
        {
            // VT_DATE uses the Int32 range. The unsigned types and bool start at 0, and unknown
            // types return 0.
            switch (dataType)
            {
                case DataTypes.VT_I1:
                    return (double)System.SByte.MinValue;

                case DataTypes.VT_I2:
                    return (double)System.Int16.MinValue;

                case DataTypes.VT_I4:
                case DataTypes.VT_DATE:
                    return (double)System.Int32.MinValue;

                case DataTypes.VT_R4:
                    return (double)System.Single.MinValue;

                case DataTypes.VT_R8:
                    return (double)System.Double.MinValue;

                case DataTypes.VT_UI1:
                    return 0.0;

                case DataTypes.VT_UI2:
                    return 0.0;

                case DataTypes.VT_UI4:
                case DataTypes.VT_UINT:
                    return 0.0;

                case DataTypes.VT_BOOL:
                    return 0.0;
                default:
                    return 0;

            }
        }

        //Gets the MaxValue of the datatype
        private double GetDataTypeMaxValue(DataTypes dataType)
        {
            // Bool tops out at 1 and VT_DATE at Int32.MaxValue; a type not listed falls through to
            // 0, so its range collapses to 0 to 0.
            switch (dataType)
            {
                case DataTypes.VT_I1:
                    return (double)System.SByte.MaxValue;

                case DataTypes.VT_I2:
                    return (double)System.Int16.MaxValue;

                case DataTypes.VT_I4:
                case DataTypes.VT_DATE:
                    return (double)System.Int32.MaxValue;

                case DataTypes.VT_R4:
                    return (double)System.Single.MaxValue;

                case DataTypes.VT_R8:
                    return (double)System.Double.MaxValue;

                case DataTypes.VT_UI1:
                    return (double)System.Byte.MaxValue;

                case DataTypes.VT_UI2:
                    return (double)System.UInt16.MaxValue;

                case DataTypes.VT_UI4:
                case DataTypes.VT_UINT:
                    return (double)System.UInt32.MaxValue;

                case DataTypes.VT_BOOL:
                    return 1;
            }

            return 0;
        }

        //Scales the Font with factor
        private Font ScaleFont(Font font, float ratio)
        {
            // The point size is multiplied by the ratio, e.g. 11.25 pt at 1.6 becomes 18 pt.
            // Family, style, unit and GDI settings are copied from the old font.
            float newFontHeight = (float)font.Size * ratio;
            Font newFont = new Font(font.FontFamily, newFontHeight, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            if (newFont != null)
                return newFont;
            return font;
        }

        //Calculates the Location of the the NumPad with given position and editcontrol mode
        private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
        {
            // All placements are computed against the screen that shows the edit control, not the
            // primary screen.
            Screen thisScreen = Screen.FromControl(editControl);
            Point location;
            switch (position)
            {
                // AtControl: the control's top-left is converted to screen coordinates. X is
                // pulled inside the working area with a 2 px margin, and the pad is right-aligned
                // to the screen if it would overflow. The pad goes below the control if it fits,
                // otherwise above, otherwise at the screen top. Example: control at y 200, 30
                // high, pad 240, screen bottom 480: 200 + 30 + 240 = 470 < 480, so y = 230.
                case TouchKeyboardPosition.AtControl:
                    location = new Point(0, 0);
                    Control container = editControl.Parent;
                    Point ctlpos = container.PointToScreen(editControl.Location);

                    //Left/Right
                    if (ctlpos.X < thisScreen.WorkingArea.X)
                    {
                        Rectangle wa1 = thisScreen.WorkingArea;
                        ctlpos.X = wa1.X + 2;
                    }
                    if (ctlpos.X + this.Width < thisScreen.Bounds.Right)
                        location.X = ctlpos.X;
                    else
                    {
                        Rectangle b = thisScreen.Bounds;
                        location.X = b.Right - this.Width;
                    }

                    //Top/Bottom					
                    if (ctlpos.Y + editControl.Height + this.Height < thisScreen.Bounds.Bottom)
                        location.Y = ctlpos.Y + editControl.Height;
                    else if (ctlpos.Y - this.Height > thisScreen.Bounds.Top)
                        location.Y = ctlpos.Y - this.Height;
                    else
                    {
                        Rectangle b = thisScreen.Bounds;
                        location.Y = b.Top;
                    }

                    break;

                // CenterParent centres on the owning form, e.g. a form 640 wide at left 0 and a
                // 320 wide pad give x = 160, then clamps to 0 on the left and top and to the
                // screen bounds on the right and bottom.
                case TouchKeyboardPosition.CenterParent:
                    Form parent = editControl.FindForm();
                    location = new Point(
                        parent.Left + (parent.Width - this.Width) / 2,
                        parent.Top + (parent.Height - this.Height) / 2);

                    //Sanity
                    if (location.X < 0)
                        location.X = 0;
                    if (location.X + this.Width > thisScreen.Bounds.Right)
                    {
                        Rectangle b = thisScreen.Bounds;
                        location.X = b.Right - this.Width;
                    }

                    if (location.Y < 0)
                        location.Y = 0;
                    if (location.Y + this.Height > thisScreen.Bounds.Bottom)
                    {
                        Rectangle b = thisScreen.Bounds;
                        location.Y = b.Bottom - this.Height;
                    }
                    break;

                // CenterScreen centres using only the screen's width and height, so the result is
                // measured from (0, 0), e.g. 640x480 gives (160, 120).
                case TouchKeyboardPosition.CenterScreen:
                    Rectangle r = thisScreen.Bounds;
                    return new Point((r.Width - this.Width) / 2, (thisScreen.Bounds.Height - this.Height) / 2);

                // Manual and unknown positions keep the pad's current location.
                case TouchKeyboardPosition.Manual:
                default:
                    return Location;
            }

            return location;
        }

        //Gets data for mooving of the Form
        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores where the caption was grabbed, relative to the caption.
            this.mX = e.X;
            this.mY = e.Y;
        }

        //Moves the Pad
        private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the form moves by the pointer's offset from the grab
            // point. The caption sits at (0, 0) and moves with the form, so e.X and e.Y stay
            // relative to that grab point.
            if (e.Button == MouseButtons.Left)
                Location = new Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the 48 px key grid, the caption bar used for dragging, the entry field and the
		/// two limit displays. All ten digit keys are wired to cmdNumber_Click, and numEdit's
		/// Limit, ValidInput, KeyDown and EditStateChange events go to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNumPad320x240));
            this.cmd0 = new MelveLor.Forms.CommandButton();
            this.cmdDecSep = new MelveLor.Forms.CommandButton();
            this.cmd1 = new MelveLor.Forms.CommandButton();
            this.cmd2 = new MelveLor.Forms.CommandButton();
            this.cmd4 = new MelveLor.Forms.CommandButton();
            this.cmd7 = new MelveLor.Forms.CommandButton();
            this.cmd5 = new MelveLor.Forms.CommandButton();
            this.cmd8 = new MelveLor.Forms.CommandButton();
            this.cmd9 = new MelveLor.Forms.CommandButton();
            this.cmd6 = new MelveLor.Forms.CommandButton();
            this.cmd3 = new MelveLor.Forms.CommandButton();
            this.cmdSign = new MelveLor.Forms.CommandButton();
            this.cmdEnter = new MelveLor.Forms.CommandButton();
            this.cmdExponent = new MelveLor.Forms.CommandButton();
            this.lblCaption = new MelveLor.Forms.Label();
            this.vouMinValue = new MelveLor.Forms.VarOut();
            this.vouMaxValue = new MelveLor.Forms.VarOut();
            this.numEdit = new MelveLor.Forms.Internals.NumEdit();
            this.lbInputBack = new MelveLor.Forms.Label();
            this.lbUnit = new MelveLor.Forms.Label();
            this.cmdClear = new MelveLor.Forms.CommandButton();
            this.cmdEsc = new MelveLor.Forms.CommandButton();
            this.pnlPicLimitMin = new System.Windows.Forms.Panel();
            this.pnlPicLimitMax = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.cmd0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDecSep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMinValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMaxValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).BeginInit();
            this.SuspendLayout();
            // 
            // cmd0
            // 
            this.cmd0.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd0.Blink.FinalBlinkState = false;
            this.cmd0.FocusOnClick = false;
            this.cmd0.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd0.LocalizedText.Text = "0";
            this.cmd0.Location = new System.Drawing.Point(162, 186);
            this.cmd0.Name = "cmd0";
            this.cmd0.Size = new System.Drawing.Size(48, 48);
            this.cmd0.TabIndex = 1;
            this.cmd0.TabStop = false;
            this.cmd0.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmdDecSep
            // 
            this.cmdDecSep.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmdDecSep.Blink.FinalBlinkState = false;
            this.cmdDecSep.FocusOnClick = false;
            this.cmdDecSep.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDecSep.LocalizedText.Text = ",";
            this.cmdDecSep.Location = new System.Drawing.Point(214, 186);
            this.cmdDecSep.Name = "cmdDecSep";
            this.cmdDecSep.Size = new System.Drawing.Size(48, 48);
            this.cmdDecSep.TabIndex = 1;
            this.cmdDecSep.TabStop = false;
            this.cmdDecSep.Click += new System.EventHandler(this.cmdDecSep_Click);
            // 
            // cmd1
            // 
            this.cmd1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd1.Blink.FinalBlinkState = false;
            this.cmd1.FocusOnClick = false;
            this.cmd1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd1.LocalizedText.Text = "1";
            this.cmd1.Location = new System.Drawing.Point(6, 186);
            this.cmd1.Name = "cmd1";
            this.cmd1.Size = new System.Drawing.Size(48, 48);
            this.cmd1.TabIndex = 1;
            this.cmd1.TabStop = false;
            this.cmd1.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd2
            // 
            this.cmd2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd2.Blink.FinalBlinkState = false;
            this.cmd2.FocusOnClick = false;
            this.cmd2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd2.LocalizedText.Text = "2";
            this.cmd2.Location = new System.Drawing.Point(58, 186);
            this.cmd2.Name = "cmd2";
            this.cmd2.Size = new System.Drawing.Size(48, 48);
            this.cmd2.TabIndex = 1;
            this.cmd2.TabStop = false;
            this.cmd2.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd4
            // 
            this.cmd4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd4.Blink.FinalBlinkState = false;
            this.cmd4.FocusOnClick = false;
            this.cmd4.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd4.LocalizedText.Text = "4";
            this.cmd4.Location = new System.Drawing.Point(6, 134);
            this.cmd4.Name = "cmd4";
            this.cmd4.Size = new System.Drawing.Size(48, 48);
            this.cmd4.TabIndex = 1;
            this.cmd4.TabStop = false;
            this.cmd4.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd7
            // 
            this.cmd7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd7.Blink.FinalBlinkState = false;
            this.cmd7.FocusOnClick = false;
            this.cmd7.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd7.LocalizedText.Text = "7";
            this.cmd7.Location = new System.Drawing.Point(6, 82);
            this.cmd7.Name = "cmd7";
            this.cmd7.Size = new System.Drawing.Size(48, 48);
            this.cmd7.TabIndex = 1;
            this.cmd7.TabStop = false;
            this.cmd7.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd5
            // 
            this.cmd5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd5.Blink.FinalBlinkState = false;
            this.cmd5.FocusOnClick = false;
            this.cmd5.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd5.LocalizedText.Text = "5";
            this.cmd5.Location = new System.Drawing.Point(58, 134);
            this.cmd5.Name = "cmd5";
            this.cmd5.Size = new System.Drawing.Size(48, 48);
            this.cmd5.TabIndex = 1;
            this.cmd5.TabStop = false;
            this.cmd5.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd8
            // 
            this.cmd8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd8.Blink.FinalBlinkState = false;
            this.cmd8.FocusOnClick = false;
            this.cmd8.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd8.LocalizedText.Text = "8";
            this.cmd8.Location = new System.Drawing.Point(58, 82);
            this.cmd8.Name = "cmd8";
            this.cmd8.Size = new System.Drawing.Size(48, 48);
            this.cmd8.TabIndex = 1;
            this.cmd8.TabStop = false;
            this.cmd8.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd9
            // 
            this.cmd9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd9.Blink.FinalBlinkState = false;
            this.cmd9.FocusOnClick = false;
            this.cmd9.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd9.LocalizedText.Text = "9";
            this.cmd9.Location = new System.Drawing.Point(110, 82);
            this.cmd9.Name = "cmd9";
            this.cmd9.Size = new System.Drawing.Size(48, 48);
            this.cmd9.TabIndex = 1;
            this.cmd9.TabStop = false;
            this.cmd9.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd6
            // 
            this.cmd6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd6.Blink.FinalBlinkState = false;
            this.cmd6.FocusOnClick = false;
            this.cmd6.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd6.LocalizedText.Text = "6";
            this.cmd6.Location = new System.Drawing.Point(110, 134);
            this.cmd6.Name = "cmd6";
            this.cmd6.Size = new System.Drawing.Size(48, 48);
            this.cmd6.TabIndex = 1;
            this.cmd6.TabStop = false;
            this.cmd6.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmd3
            // 
            this.cmd3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd3.Blink.FinalBlinkState = false;
            this.cmd3.FocusOnClick = false;
            this.cmd3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd3.LocalizedText.Text = "3";
            this.cmd3.Location = new System.Drawing.Point(110, 186);
            this.cmd3.Name = "cmd3";
            this.cmd3.Size = new System.Drawing.Size(48, 48);
            this.cmd3.TabIndex = 1;
            this.cmd3.TabStop = false;
            this.cmd3.Click += new System.EventHandler(this.cmdNumber_Click);
            // 
            // cmdSign
            // 
            this.cmdSign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmdSign.Blink.FinalBlinkState = false;
            this.cmdSign.FocusOnClick = false;
            this.cmdSign.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSign.LocalizedText.Text = "-";
            this.cmdSign.Location = new System.Drawing.Point(214, 134);
            this.cmdSign.Name = "cmdSign";
            this.cmdSign.Size = new System.Drawing.Size(48, 48);
            this.cmdSign.TabIndex = 1;
            this.cmdSign.TabStop = false;
            this.cmdSign.Click += new System.EventHandler(this.cmdSign_Click);
            // 
            // cmdEnter
            // 
            this.cmdEnter.Blink.FinalBlinkState = false;
            this.cmdEnter.FocusOnClick = false;
            this.cmdEnter.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnter.Image")));
            this.cmdEnter.Location = new System.Drawing.Point(266, 186);
            this.cmdEnter.Name = "cmdEnter";
            this.cmdEnter.Size = new System.Drawing.Size(48, 48);
            this.cmdEnter.TabIndex = 1;
            this.cmdEnter.TabStop = false;
            this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
            // 
            // cmdExponent
            // 
            this.cmdExponent.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmdExponent.Blink.FinalBlinkState = false;
            this.cmdExponent.FocusOnClick = false;
            this.cmdExponent.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdExponent.LocalizedText.Text = "E";
            this.cmdExponent.Location = new System.Drawing.Point(162, 134);
            this.cmdExponent.Name = "cmdExponent";
            this.cmdExponent.Size = new System.Drawing.Size(48, 48);
            this.cmdExponent.TabIndex = 1;
            this.cmdExponent.TabStop = false;
            this.cmdExponent.Click += new System.EventHandler(this.cmdExponent_Click);
            // 
            // lblCaption
            // 
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Blink.FinalBlinkState = false;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "Eingabe";
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(320, 44);
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
            // 
            // vouMinValue
            // 
            this.vouMinValue.Border.Style = BorderStyle.None;
            this.vouMinValue.Label.Border.Style = BorderStyle.None;
            this.vouMinValue.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMinValue.Location = new System.Drawing.Point(178, 106);
            this.vouMinValue.Name = "vouMinValue";
            this.vouMinValue.Size = new System.Drawing.Size(136, 24);
            this.vouMinValue.Unit.Border.Style = BorderStyle.None;
            this.vouMinValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vouMinValue.Unit.SizeRatio = 0.25D;
            this.vouMinValue.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vouMinValue.VWItem.Name = "__UNLINKED_R8";
            // 
            // vouMaxValue
            // 
            this.vouMaxValue.Border.Style = BorderStyle.None;
            this.vouMaxValue.Label.Border.Style = BorderStyle.None;
            this.vouMaxValue.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMaxValue.Location = new System.Drawing.Point(178, 82);
            this.vouMaxValue.Name = "vouMaxValue";
            this.vouMaxValue.Size = new System.Drawing.Size(136, 24);
            this.vouMaxValue.Unit.Border.Style = BorderStyle.None;
            this.vouMaxValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vouMaxValue.Unit.SizeRatio = 0.25D;
            this.vouMaxValue.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vouMaxValue.VWItem.Name = "__UNLINKED_R8";
            // 
            // numEdit
            // 
            this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numEdit.FocusNext = false;
            this.numEdit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numEdit.Format = Format.Number;
            this.numEdit.LimitCheck = LimitCheckMode.None;
            this.numEdit.Location = new System.Drawing.Point(6, 53);
            this.numEdit.Name = "numEdit";
            this.numEdit.RestoreOnLostFocus = false;
            this.numEdit.Size = new System.Drawing.Size(174, 19);
            this.numEdit.TabIndex = 0;
            this.numEdit.Text = "INVALID ITEM";
            this.numEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numEdit.UseItemLimits = false;
            this.numEdit.VWItem.Name = "__UNLINKED_R8";
            this.numEdit.WriteOnReturn = true;
            this.numEdit.EditStateChange += new MelveLor.DataAccess.EditStateChangeHandler(this.numEdit_EditStateChange);
            this.numEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numEdit_KeyDown);
            this.numEdit.Limit += new MelveLor.Forms.Internals.NumEditLimitEventHandler(this.numEdit_Limit);
            this.numEdit.ValidInput += new System.EventHandler(this.numEdit_ValidInput);
            // 
            // lbInputBack
            // 
            this.lbInputBack.BackColor = System.Drawing.SystemColors.Window;
            this.lbInputBack.Location = new System.Drawing.Point(4, 50);
            this.lbInputBack.Name = "lbInputBack";
            this.lbInputBack.Size = new System.Drawing.Size(178, 24);
            // 
            // lbUnit
            // 
            this.lbUnit.Blink.FinalBlinkState = false;
            this.lbUnit.Border.Style = BorderStyle.None;
            this.lbUnit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUnit.LocalizedText.Text = "Einheit";
            this.lbUnit.Location = new System.Drawing.Point(184, 52);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(130, 22);
            this.lbUnit.TextAlign = ContentAlign.MiddleLeft;
            // 
            // cmdClear
            // 
            this.cmdClear.Blink.FinalBlinkState = false;
            this.cmdClear.FocusOnClick = false;
            this.cmdClear.Image = ((System.Drawing.Image)(resources.GetObject("cmdClear.Image")));
            this.cmdClear.Location = new System.Drawing.Point(266, 134);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(48, 48);
            this.cmdClear.TabIndex = 1;
            this.cmdClear.TabStop = false;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdEsc
            // 
            this.cmdEsc.Blink.FinalBlinkState = false;
            this.cmdEsc.FocusOnClick = false;
            this.cmdEsc.Image = ((System.Drawing.Image)(resources.GetObject("cmdEsc.Image")));
            this.cmdEsc.Location = new System.Drawing.Point(278, 2);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(40, 40);
            this.cmdEsc.TabIndex = 1;
            this.cmdEsc.TabStop = false;
            this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
            // 
            // pnlPicLimitMin
            // 
            this.pnlPicLimitMin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPicLimitMin.BackgroundImage")));
            this.pnlPicLimitMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlPicLimitMin.Location = new System.Drawing.Point(164, 108);
            this.pnlPicLimitMin.Name = "pnlPicLimitMin";
            this.pnlPicLimitMin.Size = new System.Drawing.Size(13, 20);
            this.pnlPicLimitMin.TabIndex = 11;
            // 
            // pnlPicLimitMax
            // 
            this.pnlPicLimitMax.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPicLimitMax.BackgroundImage")));
            this.pnlPicLimitMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlPicLimitMax.Location = new System.Drawing.Point(164, 84);
            this.pnlPicLimitMax.Name = "pnlPicLimitMax";
            this.pnlPicLimitMax.Size = new System.Drawing.Size(13, 20);
            this.pnlPicLimitMax.TabIndex = 10;
            // 
            // FNumPad320x240
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.ControlBox = false;
            this.Controls.Add(this.pnlPicLimitMin);
            this.Controls.Add(this.pnlPicLimitMax);
            this.Controls.Add(this.cmdEsc);
            this.Controls.Add(this.lbUnit);
            this.Controls.Add(this.numEdit);
            this.Controls.Add(this.lbInputBack);
            this.Controls.Add(this.vouMinValue);
            this.Controls.Add(this.vouMaxValue);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.cmdEnter);
            this.Controls.Add(this.cmd0);
            this.Controls.Add(this.cmdDecSep);
            this.Controls.Add(this.cmd1);
            this.Controls.Add(this.cmd2);
            this.Controls.Add(this.cmd4);
            this.Controls.Add(this.cmd7);
            this.Controls.Add(this.cmd5);
            this.Controls.Add(this.cmd8);
            this.Controls.Add(this.cmd9);
            this.Controls.Add(this.cmd6);
            this.Controls.Add(this.cmd3);
            this.Controls.Add(this.cmdSign);
            this.Controls.Add(this.cmdExponent);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNumPad320x240";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.cmd0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDecSep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdSign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMinValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMaxValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Exposes the form's own Location through the interface, so CalcLocation's result and any
        /// placement by the caller share one value.
        /// </summary>
        Point IInputPad.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        void IInputPad.Scale(float value)
        {
            // Forwards to the form's single-ratio Scale, which rescales the layout.
            this.Scale(value);
        }

        #region Variables
        /// <summary>
        /// Chooses how Return and Escape close the pad: DialogResult when shown with ShowDialog,
        /// Hide otherwise.
        /// </summary>
        private bool m_bModal = false;

        /// <summary>
        /// The control that receives the entered value; it is null after deactivation or disposal
        /// until the next Show call.
        /// </summary>
        private Control m_Control = null;

        /// <summary>
        /// Original fonts of the limit displays, captured on the first AdoptControlSettings call.
        /// </summary>
        private Font _lbMaxValueFont;
        private Font _lbMinValueFont;
        /// <summary>
        /// Grab point within the caption, set on MouseDown and used by MouseMove while dragging.
        /// </summary>
        private int mX;
        private int mY;


        private System.ComponentModel.IContainer components;
        private CommandButton cmd0;
        private CommandButton cmd1;
        private CommandButton cmd2;
        private CommandButton cmd3;
        private CommandButton cmd4;
        private CommandButton cmd5;
        private CommandButton cmd6;
        private CommandButton cmd7;
        private CommandButton cmd8;
        private CommandButton cmd9;
        private CommandButton cmdDecSep;
        private CommandButton cmdSign;
        private CommandButton cmdEsc;
        private CommandButton cmdEnter;
        private CommandButton cmdExponent;
        private Label lblCaption;
        private NumEdit numEdit;
        private Label lbInputBack;
        private CommandButton cmdClear;
        private VarOut vouMinValue;
        private VarOut vouMaxValue;
        private Label lbUnit;
        private System.Windows.Forms.Panel pnlPicLimitMin;
        private System.Windows.Forms.Panel pnlPicLimitMax;

        #endregion
    }
}
