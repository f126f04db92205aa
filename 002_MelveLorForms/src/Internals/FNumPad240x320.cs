/*
 * Implements a borderless, topmost 240x320 numeric touch pad that edits a value for another
 * control and writes the result back to it. A Show or ShowDialog call records the target control
 * and works out caption, unit, format, decimal places and limits from it. When the target is a
 * VarIn these come from its item; otherwise they come from its Text. They are loaded into the
 * inner NumEdit and the two limit displays. The on-screen buttons only feed characters or keys
 * into NumEdit, whose KeyDown, Limit, ValidInput and EditStateChange events drive write-back,
 * limit highlighting and closing. m_bModal and m_Control are shared by the show calls, the key
 * handler and deactivation, so Return writes nothing unless a show call has set a target that
 * deactivation has not yet cleared.
 */
namespace MelveLor.Forms.Internals
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using System;
    using System.Drawing;
    using System.Globalization;
    using MelveLor.DataAccess;
    using MelveLor.LanguageSwitching;
    using MelveLor.Project;
    using MelveLor.Internals.DataAccess;

    /// <summary>
    /// Designed at 240x320 pixels; ScaleCore and IInputPad.Scale adapt it to other sizes, including
    /// the fonts, which base scaling leaves alone.
    /// </summary>
    public class FNumPad240x320 : Form, IInputPad
    {
        #region Private Fields
        /// <summary>
        /// True only for a pad opened by ShowDialog. It decides whether Return and Escape set
        /// DialogResult or call Hide, and whether losing activation hides the pad.
        /// </summary>
        private bool m_bModal = false;
        /// <summary>
        /// The control that receives the entered value. It is set by every show call and cleared on
        /// deactivation and disposal, so it must not be cached elsewhere.
        /// </summary>
        private Control m_Control = null;

        private Font _lbMaxValueFont = null;
        private Font _lbMinValueFont = null;

        /// <summary>
        /// Mouse position inside the caption at the last button press. The caption drag code uses
        /// it as the grab offset.
        /// </summary>
        private int mX = 0;
        private int mY = 0;

        private System.ComponentModel.IContainer components = null;
        private Forms.CommandButton cmd0;
        private Forms.CommandButton cmd1;
        private Forms.CommandButton cmd2;
        private Forms.CommandButton cmd3;
        private Forms.CommandButton cmd4;
        private Forms.CommandButton cmd5;
        private Forms.CommandButton cmd6;
        private Forms.CommandButton cmd7;
        private Forms.CommandButton cmd8;
        private Forms.CommandButton cmd9;
        private Forms.CommandButton cmdDecSep;
        private Forms.CommandButton cmdSign;
        private Forms.CommandButton cmdEsc;
        private Forms.CommandButton cmdEnter;
        private Forms.CommandButton cmdExponent;
        private Forms.Label lblCaption;
        private Forms.VarOut vouMinValue;
        private Forms.VarOut vouMaxValue;
        private MelveLor.Forms.Internals.NumEdit numEdit;
        private Forms.Label lbInputBack;
        private Forms.Label lbUnit;
        private Forms.CommandButton cmdClear;
        private System.Windows.Forms.Panel pnlPicLimitMin;
        private System.Windows.Forms.Panel pnlPicLimitMax;
        #endregion

        #region Constructors and Finalizers
        public FNumPad240x320()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
        }
        #endregion Constructors and Finalizers

        #region overrides
        /// <summary>
        /// Releases the designer container and drops the target reference, so a disposed pad holds
        /// on to no edit control.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                this.m_Control = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A non-modal pad hides as soon as another window is activated. In both modes the target
        /// is forgotten afterwards, so a later Return has no control to write into until the next
        /// show call.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            if ((this.m_bModal == false) && (this.Visible == true)) this.Hide();
            this.m_Control = null;
        }

        /// <summary>
        /// Base scaling moves and resizes controls but does not change fonts, so each direct
        /// child's font is scaled by the horizontal factor here. For example, with dx 1.5 an 18 pt
        /// button font becomes 27 pt.
        /// </summary>
        protected override void ScaleCore(float dx, float dy)
        {
            base.ScaleCore(dx, dy);

            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                control.Font = this.ScaleFont(control.Font, dx);
            }

            // The VarOut label fonts are scaled separately because only direct children are
            // visited by the loop above.
            this.vouMaxValue.Label.Font = this.ScaleFont(this.vouMaxValue.Label.Font, dx);
            this.vouMinValue.Label.Font = this.ScaleFont(this.vouMinValue.Label.Font, dx);
        }
        #endregion

        #region IInputPad Members
        /// <summary>
        /// Lightweight entry point that takes its settings from the arguments instead of from the
        /// control. The value always starts at 0, the position is left as it is, and limitCheck
        /// only chooses between OnInput and None before InitializeNumPad applies its own raise
        /// rule.
        /// </summary>
        public void Show(System.Windows.Forms.Control editControl, DataAccess.DataTypes dataType, int decPoint, bool limitCheck, double limitMin, double limitMax, string unit)
        {
            this.m_bModal = false;
            this.m_Control = editControl;

            string caption = Localization.GetText(TextTypes.Dialogs, "Dialogs.TouchKeyboards.NumPad.Caption");
			object value = 0; 
            this.InitializeNumPad(caption, value, dataType, Format.Number, decPoint, 
                (limitCheck?LimitCheckMode.OnInput:LimitCheckMode.None), limitMin, limitMax, unit);

            // Calls Form.Show without arguments, not this overload, so there is no recursion.
            this.Show();
        }

        /// <summary>
        /// Non-modal show: settings come from the control, then the pad is placed next to or around
        /// it according to position.
        /// </summary>
        public void Show(Control editControl, TouchKeyboardPosition position)
        {
            this.m_bModal = false;
            this.AdoptControlSettings(editControl);

            this.Location = CalcLocation(position, editControl);
            this.Show();
        }

        /// <summary>
        /// Same as the non-modal show, but blocks until a Return or Escape in numEdit_KeyDown sets
        /// DialogResult.
        /// </summary>
        public void ShowDialog(Control editControl, TouchKeyboardPosition position)
        {
            this.m_bModal = true;
            this.AdoptControlSettings(editControl);

            this.Location = this.CalcLocation(position, editControl);
            this.ShowDialog();
        }
        #endregion

        #region event handler
        /// <summary>
        /// A negative Direction means the entry crossed the lower limit, so the minimum display
        /// turns yellow. Any other direction marks the maximum. The opposite display is reset to
        /// the form colour so at most one is highlighted.
        /// </summary>
        private void numEdit_Limit(object sender, NumEditLimitEventArgs e)
        {            
            if (e.Direction < 0)
            {
                this.vouMaxValue.DataBackColor = this.BackColor;
                this.vouMinValue.DataBackColor = System.Drawing.Color.Yellow;
            }
            else
            {
                this.vouMinValue.DataBackColor = this.BackColor;
                this.vouMaxValue.DataBackColor = System.Drawing.Color.Yellow;
            }
        }

        /// <summary>
        /// Input is back inside the limits, so both highlights are cleared.
        /// </summary>
        private void numEdit_ValidInput(object sender, System.EventArgs e)
        {            
            this.vouMinValue.DataBackColor = this.BackColor;
            this.vouMaxValue.DataBackColor = this.BackColor;
        }

        /// <summary>
        /// Runs for Return and Escape from numEdit, whether typed or sent by the Enter and Escape
        /// buttons. Other keys pass through unchanged.
        /// </summary>
        private void numEdit_KeyDown(object sender, KeyEventArgs e)
        {
            Forms.VarIn varIn = this.m_Control as Forms.VarIn;

            #region key return
            if (e.KeyData == Keys.Return)
            {
                if (this.m_Control != null)
                {
                    if (varIn != null)
                    {
                        // Boolean items are written as text: any nonzero numeric value gives true,
                        // and zero or a value that cannot be converted gives false. For example, 2
                        // gives true and 0 gives false.
                        if (((ItemBase)varIn.VWItem).DataType == DataAccess.DataTypes.VT_BOOL)
                        {
                            double val = 0.0;
                            try
                            {
                                val = Convert.ToDouble(this.numEdit.VWItem.Value);
                            }
                            catch
                            {
                                val = 0.0;
                            }

                            varIn.Text = (val != 0.0) ? "true" : "false";
                        }
                        else
                        {
                            varIn.Text = this.numEdit.VWItem.Value.ToString();
                        }

                        // The VarIn commits its edit only when its WriteOnReturn is set; otherwise
                        // only its text has changed.
                        if (varIn.WriteOnReturn == true)
                        {
                            varIn.StopEdit(true);
                        }
                    }
                    else
                    {
                        // A plain control only gets the formatted value as its Text.
                        this.m_Control.Text = this.numEdit.VWItem.Value.ToString();
                    }
                }

                // Setting DialogResult ends the ShowDialog call, while the non-modal pad just
                // hides and stays alive for reuse.
                if (this.m_bModal == true)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    this.Hide();
                }
            }
            #endregion

            #region keys escape
            if (e.KeyData == Keys.Escape)
            {
                // Ends the VarIn edit without writing. The target's text is not touched.
                if (varIn != null) varIn.StopEdit(false);

                if (this.m_bModal == true)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    this.Hide();
                }
            }
            #endregion
        }

        /// <summary>
        /// Once NumEdit reports that it is editing, the target VarIn's item is put into its editing
        /// state too, if it is not already. This keeps both in step until Return or Escape ends the
        /// edit.
        /// </summary>
        private void numEdit_EditStateChange(object sender, DataAccess.EditStateChangeEventArgs e)
        {
            Forms.VarIn varIn = this.m_Control as Forms.VarIn;

            if ((varIn != null) && (this.numEdit.IsEditing() == true))
            {
                if (((ItemBase)varIn.VWItem).EditState != DataAccess.EditStates.Editing)
                {
                    varIn.VWItem.StartEdit();
                }
            }
        }
        #endregion

        #region button event handler
        /// <summary>
        /// Shared by all ten digit buttons. The character comes from the button's text, which
        /// Convert.ToChar requires to be exactly one character.
        /// </summary>
        private void cmdNumber_Click(object sender, System.EventArgs e)
        {
            numEdit.SendKey(Convert.ToChar(((Forms.CommandButton)sender).Text));
        }

        private void cmdSign_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey('-');
        }
        
        private void cmdDecSep_Click(object sender, System.EventArgs e)
        {
            // Only the first character of the culture's decimal separator is sent, matching the
            // text placed on this button by InitializeNumPad.
            this.numEdit.SendKey(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
        }

        /// <summary>
        /// Enter is passed to numEdit as a key rather than handled here, so the Return logic stays
        /// in numEdit_KeyDown.
        /// </summary>
        private void cmdEnter_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(Keys.Return);
        }

        private void cmdEsc_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(Keys.Escape);
        }

        private void cmdExponent_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey('E');
        }

        /// <summary>
        /// Sends Backspace, so this button removes one character rather than the whole entry.
        /// </summary>
        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            this.numEdit.SendKey(Keys.Back);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Builds every pad setting from editControl and hands them to InitializeNumPad. For a
        /// control that is not a VarIn, the defaults below are used: Number format, 2 decimals,
        /// VT_R8, the control's Text as the value and the full double range as limits.
        /// </summary>
        private void AdoptControlSettings(Control editControl)
        {
            if (this._lbMaxValueFont == null)
            {
                this._lbMaxValueFont = this.vouMaxValue.Font;
            }

            if (this._lbMinValueFont == null)
            {
                this._lbMinValueFont = this.vouMinValue.Font;
            }

            this.m_Control = editControl;

            #region default settings
            VarIn i_varIn = this.m_Control as VarIn;

            Format format = Format.Number;
            int decPoint = 2;
            LimitCheckMode limitCheck = LimitCheckMode.None;
            double limitMin = 0;
            double limitMax = 0;
            object value = 0;
            DataAccess.DataTypes dataType = DataAccess.DataTypes.VT_R8;
            string caption = Localization.GetText(TextTypes.Dialogs, "Dialogs.TouchKeyboards.NumPad.Caption");
            string unit = "";
            #endregion

            #region adopt VarIn properties            
            // For a VarIn, format, decimals and limit mode come from the control, and data type
            // and current value come from its item.
            if (i_varIn != null)
            {
                format = i_varIn.Format;
                decPoint = i_varIn.VWItem.CalculatedDecPoint;
                limitCheck = i_varIn.LimitCheck;

                #region caption
                // Caption priority: the VarIn label text, then the item's text, then the localized
                // default set above.
                if (!string.IsNullOrEmpty(i_varIn.Label.Text.DisplayText))
                {
                    caption = i_varIn.Label.Text.DisplayText;
                }
                else if (!string.IsNullOrEmpty(((ItemBase)i_varIn.VWItem).Text))
                {
                    caption = ((ItemBase)i_varIn.VWItem).Text;
                }
                #endregion

                #region unit
                // An empty unit text falls back to the unit text of the item's information entry,
                // but only when the item uses unit conversion. That entry is disposed right after
                // reading.
                unit = i_varIn.Unit.DisplayText;
                if (string.IsNullOrEmpty(i_varIn.Unit.DisplayText) && i_varIn.VWItem.UnitConversion)
                {
                    ItemInfo item = new ItemInfo(((ItemBase)i_varIn.VWItem).Name);

                    if (item != null)
                    {
                        unit = item.UnitText;
                        item.Dispose();
                    }
                }
                #endregion

                dataType = ((ItemBase)i_varIn.VWItem).DataType;
                
                value = i_varIn.VWItem.EditableState;
                // Without limit checking, the whole range of the data type is shown and enforced
                // instead of the VarIn limits.
                if (i_varIn.LimitCheck == LimitCheckMode.None)
                {
                    limitMin = this.GetDataTypeMinValue(dataType);
                    limitMax = this.GetDataTypeMaxValue(dataType);
                }
                else
                {
                    limitMin = i_varIn.LimitMin.Value;
                    limitMax = i_varIn.LimitMax.Value;
                }

                #region unit conversion
                // With unit conversion, both limits are converted through the item's
                // CalculateValue. If a conversion throws, the data type bound is used instead. An
                // infinite result is replaced by the largest finite double so it can still be
                // displayed.
                if (i_varIn.VWItem.UnitConversion)
                {
                    object unitMin = 0;
                    try
                    {
                        i_varIn.VWItem.CalculateValue(limitMin, out unitMin);
                    }
                    catch
                    {
                        unitMin = this.GetDataTypeMinValue(dataType);
                    }

                    limitMin = Convert.ToDouble(unitMin);
                    if (Double.IsInfinity(limitMin) == true) limitMin = Double.MinValue;
                    
                    object unitMax = 0;
                    try
                    {
                        i_varIn.VWItem.CalculateValue(limitMax, out unitMax);
                    }
                    catch
                    {
                        unitMax = this.GetDataTypeMaxValue(dataType);
                    }

                    limitMax = Convert.ToDouble(unitMax);
                    if (Double.IsInfinity(limitMax) == true) limitMax = Double.MaxValue;
                }
                #endregion

                #region check decimal point
                // no decpoint scaling for floating point values
                if((decPoint > 0) && (dataType != DataAccess.DataTypes.VT_R4) && (dataType != DataAccess.DataTypes.VT_R8))
                {
                    // Integer types with decimal places store scaled raw values, so the limits are
                    // divided by 10 to the power decPoint. For example, VT_I4 limits 0 and 10000
                    // with decPoint 2 become 0 and 100.
                    limitMin = limitMin * Math.Pow(10, -decPoint);
                    limitMax = limitMax * Math.Pow(10, -decPoint);
                }
                #endregion
            }
            #endregion
            #region else use control values
            else
            {
                // A plain control's text becomes the starting value, and the VT_R8 default gives
                // limits of Double.MinValue and Double.MaxValue.
                value = this.m_Control.Text;
                limitMin = this.GetDataTypeMinValue(dataType);
                limitMax = this.GetDataTypeMaxValue(dataType);
            }
            #endregion

            this.InitializeNumPad(caption, value, dataType, format, decPoint, limitCheck, limitMin, limitMax, unit);
        }

        /// <summary>
        /// Applies one full set of settings to NumEdit, the buttons and the limit displays. It runs
        /// on every show call, so nothing from a previous use may be left unchanged here.
        /// </summary>
        private void InitializeNumPad(string caption, object value, DataAccess.DataTypes dataType, Format format, int decPoint, LimitCheckMode limitCheck, double limitMin, double limitMax, string unit)
        {
            // Read again on every call because the current culture can differ between uses.
            this.cmdDecSep.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            this.vouMaxValue.DataBackColor = this.BackColor;
            this.vouMinValue.DataBackColor = this.BackColor;

            // An edit still running from a previous target is ended without writing before the new
            // value is loaded.
            if (this.numEdit.IsEditing() == true)
            {
                this.numEdit.StopEdit(false);
            }

            this.lblCaption.Text = caption;

            #region modify limit mode
            // A mode of None, or a project without extended limit events, is raised to
            // OnInput. The entry is then still checked against limitMin and limitMax, which for a
            // VarIn without limit checking are the data type range set in AdoptControlSettings.
            if ((limitCheck == LimitCheckMode.None) || ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == 0))
            {
                limitCheck = LimitCheckMode.OnInput;
            }
            #endregion

            #region valid data type
            if (this.IsValidDataType(dataType) == true)
            {
                this.numEdit.Enabled = true;
                this.cmdEnter.Enabled = true;

                #region attach edit field
                // NumEdit works on an item named for VT_R4 only when the data type is VT_R4. Every
                // other supported type, integers and booleans included, is edited through the
                // VT_R8 name.
                if (dataType == DataTypes.VT_R4)
                {
                    ((ItemBase)this.numEdit.VWItem).Name = "__UNLINKED_R4";
                }
                else
                {
                    ((ItemBase)this.numEdit.VWItem).Name = "__UNLINKED_R8";
                }

                this.numEdit.VWItem.Value = value;
                this.numEdit.Format = format;
                this.numEdit.VWItem.DecPoint = decPoint;
                this.numEdit.LimitCheck = limitCheck;
                this.numEdit.LimitMin.Value = limitMin;
                this.numEdit.LimitMax.Value = limitMax;
                #endregion

                #region attach numpad buttons
                // Sign is offered only for signed types. The decimal separator is offered when
                // decimals are allowed or a floating format is used, and the exponent only for the
                // floating formats.
                this.cmdSign.Enabled = this.IsSignedDataType(dataType);
                this.cmdDecSep.Enabled = ((decPoint > 0) || (format == Format.AutoFloat) || (format == Format.Scientific));
                this.cmdExponent.Enabled = ((format == Format.AutoFloat) || (format == Format.Scientific));
                #endregion

                #region show min max limit values
                ((ItemBase)this.vouMaxValue.VWItem).Name = ((ItemBase)this.numEdit.VWItem).Name;
                ((ItemBase)this.vouMinValue.VWItem).Name = ((ItemBase)this.numEdit.VWItem).Name;
                this.vouMaxValue.Format = format;
                this.vouMinValue.Format = format;
                this.vouMaxValue.VWItem.DecPoint = decPoint;
                this.vouMinValue.VWItem.DecPoint = decPoint;
                this.vouMaxValue.VWItem.Value = limitMax;
                this.vouMinValue.VWItem.Value = limitMin;

                //Check label width                               
                using (Graphics g = this.vouMaxValue.CreateGraphics())
                {
                    // The maximum text is measured because it is taken as the wider of the two
                    // limit texts. Its width is compared with the label width less both borders
                    // and 4 pixels; for example, a 128-pixel label with a 1-pixel border leaves
                    // 122 pixels.
                    SizeF sf = g.MeasureString(this.vouMaxValue.Text, this.vouMaxValue.Font);
                    
                    if (Math.Max(sf.Width, g.MeasureString(this.vouMaxValue.Text, this.vouMaxValue.Font).Width) >
                        this.vouMaxValue.Width - 2*this.vouMaxValue.Border.CalculatedWidth - 4)
                    {
                        // Too-wide limits switch both displays to Scientific with 6 decimals, then
                        // their fonts are shrunk until the text fits.
                        format = Format.Scientific;
                        decPoint = 6;
                        this.vouMaxValue.Format = format;
                        this.vouMinValue.Format = format;
                        this.vouMaxValue.VWItem.DecPoint = decPoint;
                        this.vouMinValue.VWItem.DecPoint = decPoint;
                        ResizeFont(this.vouMaxValue);
                        ResizeFont(this.vouMinValue);
                    }                    
                }
                #endregion

                #region show unit
                this.lbUnit.Text = unit;
                #endregion

                this.numEdit.Focus();
            }
            #endregion
            #region invalid data type
            else
            {
                #region detach
                // Unsupported types leave the pad unable to edit: input and Enter are disabled, so
                // Return cannot write back, and both limits show 0.
                this.numEdit.Text = "INVALID ITEM";
                this.numEdit.VWItem.Value = 0;
                this.numEdit.Enabled = false;
                this.cmdEnter.Enabled = false;

                this.vouMaxValue.VWItem.Value = 0;
                this.vouMinValue.VWItem.Value = 0;

                this.lbUnit.Text = "";
                #endregion
            }
			#endregion	

			this.ClientSize = this.ClientSize;
		}
        
        /// <summary>
        /// Shrinks the font one point per pass while the text plus 2 pixels is wider than the
        /// control. It stops at 2 pt even if the text still does not fit; for example, 8.25 pt text
        /// can step down through 7.25 and 6.25 pt.
        /// </summary>
        private void ResizeFont(VarOut limitLabel)
        {                        
            using (Graphics g = limitLabel.CreateGraphics())
            {
                while ((g.MeasureString(limitLabel.Text, limitLabel.Font).Width + 2 > limitLabel.Width) && (limitLabel.Font.Size > 2.0f))
                {
                    limitLabel.Font = new Font(limitLabel.Font.Name, limitLabel.Font.Size - 1.0f, limitLabel.Font.Style);
                }                        
            }
        }

        /// <summary>
        /// The eleven types accepted by the pad. Any other type makes InitializeNumPad switch to
        /// the invalid state.
        /// </summary>
        private bool IsValidDataType(DataAccess.DataTypes dataType)
        {
            switch (dataType)
            {
                case DataAccess.DataTypes.VT_I1:
                case DataAccess.DataTypes.VT_I2:
                case DataAccess.DataTypes.VT_I4:
                case DataAccess.DataTypes.VT_R4:
                case DataAccess.DataTypes.VT_R8:
                case DataAccess.DataTypes.VT_BOOL:
                case DataAccess.DataTypes.VT_UI1:
                case DataAccess.DataTypes.VT_UI2:
                case DataAccess.DataTypes.VT_UI4:
                case DataAccess.DataTypes.VT_INT:
                case DataAccess.DataTypes.VT_UINT:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned integers and booleans are the exceptions. Every other type, including the
        /// floating types and unsupported ones, counts as signed.
        /// </summary>
        private bool IsSignedDataType(DataAccess.DataTypes dataType)
        {
            switch (dataType)
            {
                case DataAccess.DataTypes.VT_BOOL:
                case DataAccess.DataTypes.VT_UI1:
                case DataAccess.DataTypes.VT_UI2:
                case DataAccess.DataTypes.VT_UI4:
                case DataAccess.DataTypes.VT_UINT:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Lowest value of each supported type. VT_BOOL, the unsigned types and unsupported types
        /// all give 0.
        /// </summary>
        private double GetDataTypeMinValue(DataAccess.DataTypes dataType)
        {
            switch (dataType)
            {
                case DataAccess.DataTypes.VT_I1:
                    return -128;
                case DataAccess.DataTypes.VT_I2:
                    return -32768;
                case DataAccess.DataTypes.VT_I4:
                case DataAccess.DataTypes.VT_INT:
                    return -2147483648;
                case DataAccess.DataTypes.VT_R4:
                    return -3.40282346638528859E38;
                case DataAccess.DataTypes.VT_R8:
                    return Double.MinValue;
                case DataAccess.DataTypes.VT_UI1:
                    return 0;
                case DataAccess.DataTypes.VT_UI2:
                    return 0;
                case DataAccess.DataTypes.VT_UI4:
                case DataAccess.DataTypes.VT_UINT:
                    return 0;
                case DataAccess.DataTypes.VT_BOOL:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Highest value of each supported type, with VT_BOOL capped at 1. An unsupported type
        /// gives 0, so its range collapses to 0 to 0.
        /// </summary>
        private double GetDataTypeMaxValue(DataAccess.DataTypes dataType)
        {
            switch (dataType)
            {
                case DataAccess.DataTypes.VT_I1:
                    return 127;
                case DataAccess.DataTypes.VT_I2:
                    return 32767;
                case DataAccess.DataTypes.VT_I4:
                case DataAccess.DataTypes.VT_INT:
                    return 2147483647;
                case DataAccess.DataTypes.VT_R4:
                    return 3.40282346638528859E38;
                case DataAccess.DataTypes.VT_R8:
                    return Double.MaxValue;
                case DataAccess.DataTypes.VT_UI1:
                    return 255;
                case DataAccess.DataTypes.VT_UI2:
                    return 65535;
                case DataAccess.DataTypes.VT_UI4:
                case DataAccess.DataTypes.VT_UINT:
                    return 4294967295;
                case DataAccess.DataTypes.VT_BOOL:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds a new font with the same family, style, unit and character set at font.Size times
        /// ratio. For example, 11.25 pt at ratio 2 gives 22.5 pt.
        /// </summary>
        private Font ScaleFont(Font font, float ratio)
        {
            float fontSize = font.Size * ratio;
            Font scaledFont = new Font(font.FontFamily, fontSize, font.Style, font.Unit, System.Convert.ToByte(font.GdiCharSet), font.GdiVerticalFont);
            
            if (scaledFont == null)
            {
                return font;
            }
            else
            {
                return scaledFont;
            }
        }

        /// <summary>
        /// Returns the top-left screen position for the pad on the screen that holds editControl.
        /// Manual and unknown positions keep the current location.
        /// </summary>
        private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
        {
            Point loc;
            Screen screen = Screen.FromControl(editControl);

            switch (position)
            {
                case TouchKeyboardPosition.AtControl:
                    loc = new Point(0, 0);
                    Control parent = editControl.Parent;

                    // The edit control's location is relative to its parent, so it is converted to
                    // screen coordinates through the parent.
                    Point editLocation = parent.PointToScreen(editControl.Location);

                    if (editLocation.X < screen.WorkingArea.X)
                    {
                        editLocation.X = screen.WorkingArea.X + 2;
                    }
                    
                    if (editLocation.X + this.Width < screen.Bounds.Right)
                    {
                        loc.X = editLocation.X;
                    }
                    else
                    {
                        loc.X = screen.Bounds.Right - this.Width;
                    }
                    
                    // The pad opens below the control when it fits, otherwise above it, otherwise
                    // at the screen top. For example, a control at Y 250 and 20 pixels high with a
                    // 320-pixel pad on a 480-pixel screen fits neither below (590) nor above
                    // (-70), so Y becomes 0.
                    if (editLocation.Y + editControl.Height + this.Height < screen.Bounds.Bottom)
                    {
                        loc.Y = editLocation.Y + editControl.Height;
                    }
                    else if (editLocation.Y - this.Height > screen.Bounds.Top)
                    {
                        loc.Y = editLocation.Y - this.Height;
                    }
                    else
                    {
                        loc.Y = screen.Bounds.Top;
                    }

                    return loc;
                case TouchKeyboardPosition.CenterParent:
                    Form parentForm = editControl.FindForm();
                    // Centres the pad on the owning form, then clamps it into the screen. For
                    // example, a form 320x240 at the origin gives X 40 and Y -40, and Y is clamped
                    // to 0.
                    Point parentLocation = new Point(parentForm.Left + (parentForm.Width - this.Width) / 2, parentForm.Top + (parentForm.Height - this.Height) / 2);

                    if (parentLocation.X < 0)
                    {
                        parentLocation.X = 0;
                    }

                    if (parentLocation.X + this.Width > screen.Bounds.Right)
                    {
                        parentLocation.X = screen.Bounds.Right - this.Width;
                    }

                    if (parentLocation.Y < 0)
                    {
                        parentLocation.Y = 0;
                    }

                    if (parentLocation.Y + this.Height > screen.Bounds.Bottom)
                    {
                        parentLocation.Y = screen.Bounds.Bottom - this.Height;
                    }

                    return parentLocation;

                case TouchKeyboardPosition.CenterScreen:
                    // Centre of the screen bounds measured from 0,0, without the screen's own
                    // offset.
                    return new Point((screen.Bounds.Width - this.Width) / 2, (screen.Bounds.Height - this.Height) / 2);                    
                case TouchKeyboardPosition.Manual:
                default:
                    return this.Location;
            }
        }

        /// <summary>
        /// The press position inside the caption is stored as the grab point for dragging the
        /// borderless form.
        /// </summary>
        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            this.mX = e.X;
            this.mY = e.Y;
        }

        private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The form moves by how far the pointer has moved from the grab point. For
                // example, a press at 30,10 followed by a move to 35,12 shifts the form 5 pixels
                // right and 2 pixels down.
                this.Location = new Point((this.Location.X - this.mX) + e.X, (this.Location.Y - this.mY) + e.Y);
            }
        }
        #endregion

        #region  Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager appResources = new System.ComponentModel.ComponentResourceManager(typeof(FNumPad240x320));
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
            this.cmdEsc = new MelveLor.Forms.CommandButton();
            this.cmdEnter = new MelveLor.Forms.CommandButton();
            this.cmdExponent = new MelveLor.Forms.CommandButton();
            this.lblCaption = new MelveLor.Forms.Label();
            this.vouMinValue = new MelveLor.Forms.VarOut();
            this.vouMaxValue = new MelveLor.Forms.VarOut();
            this.numEdit = new MelveLor.Forms.Internals.NumEdit();
            this.lbInputBack = new MelveLor.Forms.Label();
            this.lbUnit = new MelveLor.Forms.Label();
            this.cmdClear = new MelveLor.Forms.CommandButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMinValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMaxValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).BeginInit();
            this.SuspendLayout();
            // 
            // cmd0
            // 
            this.cmd0.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmd0.Blink.FinalBlinkState = false;
            this.cmd0.FocusOnClick = false;
            this.cmd0.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd0.LocalizedText.Text = "0";
            this.cmd0.Location = new System.Drawing.Point(66, 270);
            this.cmd0.Name = "cmd0";
            this.cmd0.Size = new System.Drawing.Size(52, 44);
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
            this.cmdDecSep.Location = new System.Drawing.Point(122, 270);
            this.cmdDecSep.Name = "cmdDecSep";
            this.cmdDecSep.Size = new System.Drawing.Size(52, 44);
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
            this.cmd1.Location = new System.Drawing.Point(10, 222);
            this.cmd1.Name = "cmd1";
            this.cmd1.Size = new System.Drawing.Size(52, 44);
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
            this.cmd2.Location = new System.Drawing.Point(66, 222);
            this.cmd2.Name = "cmd2";
            this.cmd2.Size = new System.Drawing.Size(52, 44);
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
            this.cmd4.Location = new System.Drawing.Point(10, 174);
            this.cmd4.Name = "cmd4";
            this.cmd4.Size = new System.Drawing.Size(52, 44);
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
            this.cmd7.Location = new System.Drawing.Point(10, 126);
            this.cmd7.Name = "cmd7";
            this.cmd7.Size = new System.Drawing.Size(52, 44);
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
            this.cmd5.Location = new System.Drawing.Point(66, 174);
            this.cmd5.Name = "cmd5";
            this.cmd5.Size = new System.Drawing.Size(52, 44);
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
            this.cmd8.Location = new System.Drawing.Point(66, 126);
            this.cmd8.Name = "cmd8";
            this.cmd8.Size = new System.Drawing.Size(52, 44);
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
            this.cmd9.Location = new System.Drawing.Point(122, 126);
            this.cmd9.Name = "cmd9";
            this.cmd9.Size = new System.Drawing.Size(52, 44);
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
            this.cmd6.Location = new System.Drawing.Point(122, 174);
            this.cmd6.Name = "cmd6";
            this.cmd6.Size = new System.Drawing.Size(52, 44);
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
            this.cmd3.Location = new System.Drawing.Point(122, 222);
            this.cmd3.Name = "cmd3";
            this.cmd3.Size = new System.Drawing.Size(52, 44);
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
            this.cmdSign.Location = new System.Drawing.Point(10, 270);
            this.cmdSign.Name = "cmdSign";
            this.cmdSign.Size = new System.Drawing.Size(52, 44);
            this.cmdSign.TabIndex = 1;
            this.cmdSign.TabStop = false;
            this.cmdSign.Click += new System.EventHandler(this.cmdSign_Click);
            // 
            // cmdEsc
            // 
            this.cmdEsc.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdEsc.Blink.FinalBlinkState = false;
            this.cmdEsc.FocusOnClick = false;
            this.cmdEsc.Image = ((System.Drawing.Image)(appResources.GetObject("cmdEsc.Image")));
            this.cmdEsc.Location = new System.Drawing.Point(198, 2);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(40, 40);
            this.cmdEsc.TabIndex = 1;
            this.cmdEsc.TabStop = false;
            this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
            // 
            // cmdEnter
            // 
            this.cmdEnter.Blink.FinalBlinkState = false;
            this.cmdEnter.FocusOnClick = false;
            this.cmdEnter.Image = ((System.Drawing.Image)(appResources.GetObject("cmdEnter.Image")));
            this.cmdEnter.Location = new System.Drawing.Point(178, 222);
            this.cmdEnter.Name = "cmdEnter";
            this.cmdEnter.Size = new System.Drawing.Size(52, 92);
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
            this.cmdExponent.Location = new System.Drawing.Point(178, 174);
            this.cmdExponent.Name = "cmdExponent";
            this.cmdExponent.Size = new System.Drawing.Size(52, 44);
            this.cmdExponent.TabIndex = 1;
            this.cmdExponent.TabStop = false;
            this.cmdExponent.Click += new System.EventHandler(this.cmdExponent_Click);
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Blink.FinalBlinkState = false;
            this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.Text = "Eingabe";
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(240, 44);
            this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCaption_MouseMove);
            // 
            // vouMinValue
            // 
            this.vouMinValue.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMinValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMinValue.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMinValue.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMinValue.Location = new System.Drawing.Point(22, 98);
            this.vouMinValue.Name = "vouMinValue";
            this.vouMinValue.Size = new System.Drawing.Size(128, 24);
            this.vouMinValue.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMinValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vouMinValue.Unit.SizeRatio = 0.25;
            this.vouMinValue.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ((MelveLor.Internals.DataAccess.ItemBase)(this.vouMinValue.VWItem)).Name = "__UNLINKED_R8";
            // 
            // vouMaxValue
            // 
            this.vouMaxValue.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMaxValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMaxValue.Label.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMaxValue.Label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouMaxValue.Location = new System.Drawing.Point(22, 74);
            this.vouMaxValue.Name = "vouMaxValue";
            this.vouMaxValue.Size = new System.Drawing.Size(128, 24);
            this.vouMaxValue.Unit.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.vouMaxValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vouMaxValue.Unit.SizeRatio = 0.25;
            this.vouMaxValue.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ((MelveLor.Internals.DataAccess.ItemBase)(this.vouMaxValue.VWItem)).Name = "__UNLINKED_R8";
            // 
            // numEdit
            // 
            this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numEdit.FocusNext = false;
            this.numEdit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numEdit.Format = MelveLor.Forms.Format.Number;
            this.numEdit.LimitCheck = MelveLor.Forms.LimitCheckMode.None;
            this.numEdit.Location = new System.Drawing.Point(4, 51);
            this.numEdit.Name = "numEdit";
            this.numEdit.RestoreOnLostFocus = false;
            this.numEdit.Size = new System.Drawing.Size(144, 19);
            this.numEdit.TabIndex = 0;
            this.numEdit.Text = "INVALID ITEM";
            this.numEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numEdit.UseItemLimits = false;
            ((MelveLor.Internals.DataAccess.ItemBase)(this.numEdit.VWItem)).Name = "__UNLINKED_R8";
            this.numEdit.WriteOnReturn = true;
            this.numEdit.EditStateChange += new MelveLor.DataAccess.EditStateChangeHandler(this.numEdit_EditStateChange);
            this.numEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numEdit_KeyDown);
            this.numEdit.Limit += new MelveLor.Forms.Internals.NumEditLimitEventHandler(this.numEdit_Limit);
            this.numEdit.ValidInput += new System.EventHandler(this.numEdit_ValidInput);
            // 
            // lbInputBack
            // 
            this.lbInputBack.BackColor = System.Drawing.SystemColors.Window;
            this.lbInputBack.Location = new System.Drawing.Point(2, 48);
            this.lbInputBack.Name = "lbInputBack";
            this.lbInputBack.Size = new System.Drawing.Size(148, 24);
            // 
            // lbUnit
            // 
            this.lbUnit.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lbUnit.Blink.FinalBlinkState = false;
            this.lbUnit.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lbUnit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUnit.LocalizedText.Text = "Einheit";
            this.lbUnit.Location = new System.Drawing.Point(152, 51);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(86, 71);
            this.lbUnit.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
            // 
            // cmdClear
            // 
            this.cmdClear.Blink.FinalBlinkState = false;
            this.cmdClear.FocusOnClick = false;
            this.cmdClear.Image = ((System.Drawing.Image)(appResources.GetObject("cmdClear.Image")));
            this.cmdClear.Location = new System.Drawing.Point(178, 126);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(52, 44);
            this.cmdClear.TabIndex = 1;
            this.cmdClear.TabStop = false;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // pnlPicLimitMin
            // 
            this.pnlPicLimitMin.BackgroundImage = ((System.Drawing.Image)(appResources.GetObject("pnlPicLimitMin.BackgroundImage")));
            this.pnlPicLimitMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlPicLimitMin.Location = new System.Drawing.Point(10, 100);
            this.pnlPicLimitMin.Name = "pnlPicLimitMin";
            this.pnlPicLimitMin.Size = new System.Drawing.Size(13, 20);
            this.pnlPicLimitMin.TabIndex = 13;
            // 
            // pnlPicLimitMax
            // 
            this.pnlPicLimitMax.BackgroundImage = ((System.Drawing.Image)(appResources.GetObject("pnlPicLimitMax.BackgroundImage")));
            this.pnlPicLimitMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlPicLimitMax.Location = new System.Drawing.Point(10, 76);
            this.pnlPicLimitMax.Name = "pnlPicLimitMax";
            this.pnlPicLimitMax.Size = new System.Drawing.Size(13, 20);
            this.pnlPicLimitMax.TabIndex = 12;
            // 
            // FNumPad240x320
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(240, 320);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNumPad240x320";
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
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMinValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouMaxValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdClear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region IInputPad Members

        /// <summary>
        /// Explicit interface property that reads and writes the form's own Location.
        /// </summary>
        Point IInputPad.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        /// <summary>
        /// Forwards the ratio to Control.Scale, which scales both dimensions by the same factor.
        /// </summary>
        void IInputPad.Scale(float ratio)
        {
            this.Scale(ratio);
        }

        #endregion
    }
}
