/*
 * Implements a touch number pad form that edits a numeric value on behalf of another control. A
 * caller opens it through one of the Show overloads or ShowDialog. These record the target control
 * and whether the pad is modal, work out the data type, format, decimal places, limits, caption
 * and unit (read from a VarIn when the control is one), and pass them to InitializeNumPad, which
 * configures the embedded NumEdit and the limit labels. Button clicks forward characters or keys
 * to the NumEdit through SendKey. Its Return and Escape key events either write the value back to
 * the target control or cancel, then close the pad: they set DialogResult when it is modal and
 * hide it otherwise. Deactivating the form also closes it and clears the target reference, so
 * m_Control only points at a control between a show call and the next close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.Project;

namespace MelveLor.Forms.Internals
{
   /// <summary>
   /// The IInputPad members at the end forward Location and Scale to the form's own members.
   /// </summary>
   internal class NumPad : System.Windows.Forms.Form, IInputPad
   {
      #region Private declarations
      /// <summary>
      /// Set to true only by ShowDialog and to false by both Show overloads; every close path
      /// checks it to choose between setting DialogResult, which ends a modal ShowDialog, and
      /// calling Hide.
      /// </summary>
      private bool m_bModal;
      /// <summary>
      /// The control that receives the edited text on Return; assigned by the show paths and reset
      /// to null in OnDeactivate, so the key handler must tolerate null.
      /// </summary>
      private Control m_Control;

      /// <summary>
      /// Captured the first time AdoptControlSettings runs; the null checks keep that first font
      /// even after ResizeFont later shrinks the label fonts.
      /// </summary>
      private System.Drawing.Font _lbMaxValueFont;
      private System.Drawing.Font _lbMinValueFont;

      /// <summary>
      /// Holds the value being edited; every button feeds it through SendKey, and its KeyDown,
      /// EditStateChange, Limit and ValidInput events drive the rest of the form.
      /// </summary>
      private NumEdit numEdit;
      private Label lbUnit;
      private CommandButton cmdLeft;
      private CommandButton cmdRight;
      private CommandButton cmd0;
      private CommandButton cmdDecSep;
      private CommandButton cmd1;
      private CommandButton cmd2;
      private CommandButton cmd4;
      private CommandButton cmd7;
      private CommandButton cmd5;
      private CommandButton cmd8;
      private CommandButton cmd9;
      private CommandButton cmd6;
      private CommandButton cmd3;
      private CommandButton cmdSign;
      private CommandButton cmdBack;
      /// <summary>
      /// Shows the upper limit; OnLimit paints it yellow while input runs into that bound.
      /// </summary>
      private Label lbMaxValue;
      private System.Windows.Forms.Label lbMin;
      private System.Windows.Forms.Label lbMax;
      private CommandButton cmdDel;
      private CommandButton cmdEnd;
      private CommandButton cmdEsc;
      private CommandButton cmdHome;
      private CommandButton cmdEnter;
      private CommandButton cmdExponent;
      private Label lbMinValue;
      /// <summary>
      /// Shares the right-hand column with cmdEnter and cmdExponent: the 80-pixel-tall cmdEnter
      /// shows in Number mode, while cmdExponent plus this half-height Enter button show in
      /// AutoFloat or Scientific mode.
      /// </summary>
      private CommandButton cmdEnterE;
      #endregion

      #region Constructor
      public NumPad()
      {
         // Creates and wires all controls; the pad shows no usable value until a show path runs
         // InitializeNumPad.
         InitializeComponent();
      }
      #endregion

      #region Events
      #region Form
      protected override void Dispose(bool disposing)
      {
         base.Dispose(disposing);
      }

      protected override void OnDeactivate(EventArgs e)
      {
         base.OnDeactivate(e);

         // A visible non-modal pad just hides; in every other case DialogResult is set to Cancel,
         // which ends the message loop when the pad was opened with ShowDialog.
         if (!m_bModal && Visible)
         {
            Hide();
         }
         else
         {
            DialogResult = DialogResult.Cancel;
         }

         // Dropping the target here means a later Return cannot write into a control the pad was
         // opened for earlier.
         m_Control = null;
      }

      protected override void ScaleCore(float dx, float dy)
      {
         // The base call scales positions and sizes first; the loop then handles fonts.
         base.ScaleCore(dx, dy);

         // Fonts are not being scaled by parent
         foreach (Control control in Controls)
         {
            // Uses the horizontal factor only and reaches only direct children; for example dx 1.5
            // turns a 12-point font into 18 points.
            control.Font = ScaleFont(control.Font, dx);
         }
      }
      #endregion

      #region NumPad
      /// <summary>
      /// Event receiver of the NumEdit limit event.
      /// </summary>
      private void OnLimit(object sender, NumEditLimitEventArgs e)
      {
         // A negative direction marks the lower bound and any other value, zero included, marks
         // the upper one; the other label is reset so at most one label is yellow at a time.
         if (e.Direction < 0)
         {
            lbMaxValue.BackColor = BackColor;
            lbMinValue.BackColor = Color.Yellow;
         }
         else
         {
            lbMinValue.BackColor = BackColor;
            lbMaxValue.BackColor = Color.Yellow;
         }
      }

      /// <summary>
      /// Event receiver of the NumEdit valid input event.
      /// </summary>
      private void OnValidInput(object sender, EventArgs e)
      {
         // Valid input clears both highlights by returning them to the form's background color.
         lbMinValue.BackColor = BackColor;
         lbMaxValue.BackColor = BackColor;
      }
      #endregion

      #region NumEdit
      /// <summary>
      /// Event receiver of the NumEdit key down events (OnKeyDown).
      /// </summary>
      private void OnNumEdit_KeyDown(object sender, KeyEventArgs e)
      {
         // Null when the target is a plain control or when no target is set.
         VarIn varIn = m_Control as VarIn;

         if (e.KeyData == Keys.Return)
         {
            if (m_Control != null)
            {
               if (varIn != null)
               {
                  // Boolean items get the text "true" or "false": the value is converted to
                  // double, a failed conversion counts as 0, and any nonzero result such as 1
                  // gives "true".
                  if (varIn.VWItem.DataType == MelveLor.DataAccess.DataTypes.VT_BOOL)
                  {
                     double value = 0.0f;
                     try
                     {
                        value = Convert.ToDouble(numEdit.VWItem.Value);
                     }
                     catch
                     {
                        value = 0.0f;
                     }

                     varIn.Text = value != 0 ? "true" : "false";
                  }
                  else
                  {
                     // Other types take the value's ToString text, so the current culture decides
                     // the decimal separator.
                     varIn.Text = numEdit.VWItem.Value.ToString();
                  }

                  // The VarIn only commits its edit here when it is configured to write on Return;
                  // otherwise only its text changes.
                  if (varIn.WriteOnReturn)
                  {
                     varIn.StopEdit(true);
                  }
               }
               else
               {
                  m_Control.Text = numEdit.VWItem.Value.ToString();
               }
            }

            // The pad closes on Return even when there was no target to write to.
            if (m_bModal)
            {
               DialogResult = DialogResult.Cancel;
            }
            else
            {
               Hide();
            }
         }

         // Escape writes nothing back; a VarIn target ends its edit with false before the pad
         // closes the same way as on Return.
         if (e.KeyData == Keys.Escape)
         {
            if (varIn != null)
            {
               varIn.StopEdit(false);
            }

            if (m_bModal)
            {
               DialogResult = DialogResult.Cancel;
            }
            else
            {
               Hide();
            }
         }
      }

      /// <summary>
      /// Event receiver of the NumEdit edit state change events.
      /// </summary>
      private void OnNumEdit_EditStateChange(object sender, EditStateChangeEventArgs e)
      {
         VarIn varIn = m_Control as VarIn;

         // When the NumEdit starts editing, the target VarIn's item is put into edit state as
         // well; the EditState check avoids restarting an edit that is already running.
         if (varIn != null && numEdit.IsEditing() && varIn.VWItem.EditState != EditStates.Editing)
         {
            varIn.VWItem.StartEdit();
         }
      }
      #endregion

      #region CommandButton
      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdNumber_Click(object sender, EventArgs e)
      {
         // All ten digit buttons share this handler; Convert.ToChar needs the button text to be
         // exactly one character, such as "7".
         numEdit.SendKey(Convert.ToChar((sender as CommandButton).Text));
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdSign_Click(object sender, EventArgs e)
      {
         // In Number format the sign toggles: with "12" a '-' is sent, with "-12" a '+' is sent,
         // and a '+' in the text or any selection also sends '-'. With the exponent button
         // visible, a '-' is always sent.
         if (!cmdExponent.Visible)
         {
            if (numEdit.Text.IndexOf('+') >= 0 || numEdit.SelectionLength > 0)
            {
               numEdit.SendKey('-');
               return;
            }
            if (numEdit.Text.IndexOf('-') >= 0)
            {
               numEdit.SendKey('+');
               return;
            }
         }
         numEdit.SendKey('-');
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdDecSep_Click(object sender, EventArgs e)
      {
         // Uses the first character of the current culture's separator, for example ',' under a
         // culture that writes 1,5; InitializeNumPad puts the same string on the button.
         numEdit.SendKey(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdEnter_Click(object sender, EventArgs e)
      {
         // Both cmdEnter and cmdEnterE use this handler.
         numEdit.SendKey(Keys.Return);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdEsc_Click(object sender, EventArgs e)
      {
         // When the NumEdit is disabled, as after an unsupported data type, the pad closes here
         // directly.
         numEdit.SendKey(Keys.Escape);
         if (!numEdit.Enabled)
         {
            if (m_bModal)
            {
               DialogResult = DialogResult.Cancel;
            }
            else
            {
               Hide();
            }
         }
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdExponent_Click(object sender, EventArgs e)
      {
         // The exponent button is only visible in AutoFloat or Scientific format.
         numEdit.SendKey('E');
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdDel_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.Delete);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdEnd_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.End);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdHome_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.Home);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdBack_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.Back);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdLeft_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.Left);
      }

      /// <summary>
      /// Event receiver of the command button click.
      /// </summary>
      private void cmdRight_Click(object sender, EventArgs e)
      {
         numEdit.SendKey(Keys.Right);
      }
      #endregion
      #endregion

      #region Public methods
      /// <summary>
      /// Shows the NumPad with the specified numeric settings.
      /// </summary>
      /// <param name="editControl">The control the NumPad has been called from.</param>
      /// <param name="dataType">The data type.</param>
      /// <param name="decPoint">The decimal point.</param>
      /// <param name="limitCheck">Whether or not to check the limits.</param>
      /// <param name="limitMin">The minimal limit.</param>
      /// <param name="limitMax">The maximal limit.</param>
      /// <param name="unit">The physical unit.</param>
      public void Show(Control editControl, MelveLor.DataAccess.DataTypes dataType, int decPoint, bool limitCheck, double limitMin, double limitMax, string unit)
      {
         // This overload does not compute a position, so the pad opens at its current Location.
         m_bModal = false;
         m_Control = editControl;
         string sCaption = Localization.GetText(TextTypes.System, "Dialogs.TouchKeyboards.NumPad.Caption");
         object value = 0;
         // This overload always uses Number format and starts from 0, not from the control's
         // value.
         InitializeNumPad(sCaption, value, dataType, Format.Number, decPoint, limitCheck ? LimitCheckMode.OnInput : LimitCheckMode.None, limitMin, limitMax, unit);
         base.Show();
      }

      /// <summary>
      /// Shows the NumPad non-modal for the specified edit control.
      /// </summary>
      /// <param name="editControl">The control the NumPad has been called from.</param>
      /// <param name="position">The NumPads position.</param>
      public void Show(Control editControl, TouchKeyboardPosition position)
      {
         // Settings are adopted before the position is computed, so CalcLocation uses the form
         // size that exists at that point.
         m_bModal = false;
         AdoptControlSettings(editControl);
         Location = CalcLocation(position, editControl);
         base.Show();
      }

      /// <summary>
      /// Shows the NumPad modal for the specified edit control.
      /// </summary>
      /// <param name="editControl">The control the NumPad has been called from.</param>
      /// <param name="position">The NumPads position.</param>
      public void ShowDialog(Control editControl, TouchKeyboardPosition position)
      {
         // ShowDialog blocks until one of the close paths sets DialogResult.
         m_bModal = true;
         AdoptControlSettings(editControl);
         Location = CalcLocation(position, editControl);
         base.ShowDialog();
      }
      #endregion

      #region Private methods
      /// <summary>
      /// Adopts the properties of the NumEdit to the editing control.
      /// </summary>
      private void AdoptControlSettings(Control editControl)
      {
         // The null checks make these captures happen only once per form instance.
         if (_lbMaxValueFont == null)
         {
            _lbMaxValueFont = lbMaxValue.Font;
         }
         if (_lbMinValueFont == null)
         {
            _lbMinValueFont = lbMinValue.Font;
         }

         object value = 0;
         double limitMin = 0.0f;
         double limitMax = 0.0f;
         Format format = Format.Number;
         // These are the defaults for a plain control that is not a VarIn: an R8 value with 2
         // decimals and no limit check.
         int decPoint = 2;
         LimitCheckMode limitCheck = LimitCheckMode.None;
         MelveLor.DataAccess.DataTypes dataType = MelveLor.DataAccess.DataTypes.VT_R8;
         string sCaption = Localization.GetText(TextTypes.System, "Dialogs.TouchKeyboards.NumPad.Caption");
         string sUnit = "";

         // "Cast" the specified control into the Visual Inputs and Outputs view suited control classes
         m_Control = editControl;
         // Null for any control that is not a VarIn, which sends the method to the plain-control
         // branch below.
         VarIn editVarIn = m_Control as VarIn;

         if (editVarIn != null)
         {
            // Retrieve the numeric information of the editing control
            format = editVarIn.Format;
            // The item's calculated decimal places are used rather than a fixed count.
            decPoint = editVarIn.VWItem.CalculatedDecPoint;
            limitCheck = editVarIn.LimitCheck;

            // The caption comes from the VarIn's label text first, then the item's Text, and
            // otherwise stays the localized default.
            if (!String.IsNullOrEmpty(editVarIn.Label.Text.DisplayText)) // IvLabel
            {
               sCaption = editVarIn.Label.Text.DisplayText;
            }
            else if (!String.IsNullOrEmpty(editVarIn.VWItem.Text))       // Alternative text property
            {
               sCaption = editVarIn.VWItem.Text;
            }

            sUnit = editVarIn.Unit.DisplayText;
            // When no unit text is set and the item converts units, the unit text is looked up by
            // item name through ItemInfo, which is disposed when the using block ends.
            if (String.IsNullOrEmpty(editVarIn.Unit.DisplayText) && editVarIn.VWItem.UnitConversion)
            {
               using (ItemInfo itemInfo = new ItemInfo(editVarIn.VWItem.Name))
               {
                  if (itemInfo != null)
                  {
                     sUnit = itemInfo.UnitText;
                  }
               }
            }

            dataType = editVarIn.VWItem.DataType;
            // The starting value is the item's EditableState.
            value = editVarIn.VWItem.EditableState;

            // Numeric limits
            if (editVarIn.LimitCheck == LimitCheckMode.None)
            {
               // Without a limit check the native bounds of the data type are shown; otherwise the
               // VarIn's configured limits are used.
               limitMin = GetDataTypeMinValue(dataType);
               limitMax = GetDataTypeMaxValue(dataType);
            }
            else
            {
               limitMin = editVarIn.LimitMin.Value;
               limitMax = editVarIn.LimitMax.Value;
            }

            // Each limit is passed through the item's unit conversion. A failed conversion falls
            // back to the data type bound, and an infinite result is clamped to double.MinValue or
            // double.MaxValue.
            if (editVarIn.VWItem.UnitConversion)
            {
               object calculatedMin = 0;
               try
               {
                  editVarIn.VWItem.CalculateValue(limitMin, out calculatedMin);
               }
               catch { calculatedMin = GetDataTypeMinValue(dataType); }
               limitMin = Convert.ToDouble(calculatedMin);
               if (Double.IsInfinity(limitMin))
               {
                  limitMin = double.MinValue;
               }

               object calculatedMax = 0;
               try
               {
                  editVarIn.VWItem.CalculateValue(limitMax, out calculatedMax);
               }
               catch { calculatedMax = GetDataTypeMaxValue(dataType); }
               limitMax = Convert.ToDouble(calculatedMax);
               if (Double.IsInfinity(limitMax))
               {
                  limitMax = double.MaxValue;
               }
            }

            // Integer types with decimal places have their limits scaled down: an I2 with decPoint
            // 2 turns 32767 into 327.67 and -32768 into -327.68. R4 and R8 limits are never
            // scaled.
            if (decPoint > 0 && dataType != MelveLor.DataAccess.DataTypes.VT_R4 && dataType != MelveLor.DataAccess.DataTypes.VT_R8)
            {
               limitMin = limitMin * System.Math.Pow(10.0, -decPoint);
               limitMax = limitMax * System.Math.Pow(10.0, -decPoint);
            }
         }
         else
         {
            // For a plain control, its text is passed on as the value. Its data type stays R8,
            // and its limits are the bounds of that data type.
            value = m_Control.Text;
            // The plain-control branch keeps the defaults above, so the range is the full R8
            // range.
            limitMin = GetDataTypeMinValue(dataType);
            limitMax = GetDataTypeMaxValue(dataType);
         }

         InitializeNumPad(sCaption, value, dataType, format, decPoint, limitCheck, limitMin, limitMax, sUnit);
      }

      /// <summary>
      /// Public entry point for all "Show" methods.
      /// </summary>
      /// <param name="caption">The editing control's caption text.</param>
      /// <param name="value">The value of the editing control.</param>
      /// <param name="dataType">The data type.</param>
      /// <param name="format">The format.</param>
      /// <param name="decPoint">The decimal point.</param>
      /// <param name="limitCheck">Whether or not to check the limits.</param>
      /// <param name="limitMin">The minimal limit.</param>
      /// <param name="limitMax">The maximal limit.</param>
      /// <param name="unit">The physical unit.</param>
      private void InitializeNumPad(string caption, object value, MelveLor.DataAccess.DataTypes dataType, Format format, int decPoint, LimitCheckMode limitCheck, double limitMin, double limitMax, string unit)
      {
         // Refreshed on every show so the button matches the separator that cmdDecSep_Click sends.
         cmdDecSep.Text = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

         lbMaxValue.BackColor = BackColor;
         lbMinValue.BackColor = BackColor;

         // An edit left open from an earlier use is ended with false before the new value is
         // loaded.
         if (numEdit.IsEditing())
         {
            numEdit.StopEdit(false);
         }

         Text = caption;
         // The pad never runs without a limit check. A mode of None, or any project without the
         // extended limit events, is forced to OnInput, so the limit check mode taken
         // from the control only survives with extended limit events.
         if (limitCheck == LimitCheckMode.None || (ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == 0x00)
         {
            limitCheck = LimitCheckMode.OnInput;
         }

         // Unsupported types leave the pad showing INVALID ITEM, with editing and Enter disabled.
         if (IsValidDataType(dataType))
         {
            numEdit.Enabled = true;
            cmdEnter.Enabled = true;

            if (dataType == MelveLor.DataAccess.DataTypes.VT_R4)
            {
               // Only VT_R4 gets an R4 item; every other accepted type, including integers, bool
               // and date, is edited in an R8 item.
               numEdit.VWItem.Name = "__UNLINKED_R4";
            }
            else
            {
               numEdit.VWItem.Name = "__UNLINKED_R8";
            }

            // The value is assigned before format, decimal places and limits are applied.
            numEdit.VWItem.Value = value;
            numEdit.Format = (Format)format;
            numEdit.VWItem.DecPoint = decPoint;
            numEdit.LimitCheck = limitCheck;
            numEdit.LimitMin.Value = limitMin;
            numEdit.LimitMax.Value = limitMax;

            // The sign key is disabled for bool and the unsigned types.
            cmdSign.Enabled = IsSignedDataType(dataType);
            // The separator key stays enabled for the float formats even at 0 decimals, but is
            // disabled for a Number format with 0 decimals.
            cmdDecSep.Enabled = ((decPoint > 0) || format == Format.AutoFloat || format == Format.Scientific);
            // The float formats swap the tall Enter button for the exponent key plus the
            // half-height Enter button.
            if (format == Format.AutoFloat || format == Format.Scientific)
            {
               cmdExponent.Visible = true;
               cmdEnterE.Visible = true;
               cmdEnter.Visible = false;
            }
            else
            {
               cmdExponent.Visible = false;
               cmdEnterE.Visible = false;
               cmdEnter.Visible = true;
            }

            // The labels are formatted with the NumEdit item's R4 or R8 type, not with the
            // caller's data type.
            lbMaxValue.Text = NumToStringConverter.FormatValueString(limitMax, numEdit.VWItem.DataType, decPoint, format);
            lbMinValue.Text = NumToStringConverter.FormatValueString(limitMin, numEdit.VWItem.DataType, decPoint, format);

            Graphics g = lbMaxValue.CreateGraphics();
            SizeF maxSize = g.MeasureString(lbMaxValue.Text, lbMaxValue.Font);
            SizeF minSize = g.MeasureString(lbMinValue.Text, lbMinValue.Font);

            // Text wider than the label minus both borders and 4 pixels switches both labels to
            // Scientific with 6 decimals and shrinks their fonts. A full R8 range in Number format
            // is one such case. These local changes only affect the labels, because the NumEdit
            // was already configured.
            if (Math.Max(maxSize.Width, minSize.Width) > lbMaxValue.Width - (2 * lbMaxValue.Border.CalculatedWidth) - 4)
            {
               format = Format.Scientific;
               decPoint = 6;

               lbMaxValue.Text = NumToStringConverter.FormatValueString(limitMax, numEdit.VWItem.DataType, decPoint, format);
               lbMinValue.Text = NumToStringConverter.FormatValueString(limitMin, numEdit.VWItem.DataType, decPoint, format);
               ResizeFont(lbMaxValue);
               ResizeFont(lbMinValue);
            }

            g.Dispose();

            lbUnit.Text = unit;
            // Put focus to NumEdit to remove caret in NumPad title bar
            numEdit.Focus();
         }
         else
         {
            // With Enter disabled, the Esc button is the only way out, through its
            // disabled-NumEdit branch.
            numEdit.Text = "INVALID ITEM";
            numEdit.VWItem.Value = 0;
            numEdit.Enabled = false;
            cmdEnter.Enabled = false;
            lbMaxValue.Text = "";
            lbMinValue.Text = "";
            lbUnit.Text = "";
         }
         ClientSize = ClientSize;
      }

      private void ResizeFont(Label limitLabel)
      {
         // Get a Graphics object.
         Graphics g = limitLabel.CreateGraphics();

         // Shrinks the font one point at a time until the text plus 2 pixels fits, stopping at 2
         // points; for example 8.25 goes to 7.25, then 6.25, and so on.
         while (g.MeasureString(limitLabel.Text, limitLabel.Font).Width + 2 > limitLabel.Width)
         {
            if (limitLabel.Font.Size <= 2)
            {
               break;
            }
            // Each step builds a new font with the same name and style.
            limitLabel.Font = new Font(limitLabel.Font.Name, limitLabel.Font.Size - 1, limitLabel.Font.Style);
         }

         g.Dispose();  // free Graphics object
      }

      /// <summary>
      /// Determines if the specified data type is valid for editing.
      /// </summary>
      /// <param name="dataType"></param>
      /// <returns>True if valid, otherwise false.</returns>
      private bool IsValidDataType(MelveLor.DataAccess.DataTypes dataType)
      {
         // VT_DATE is accepted and uses the same limits as VT_I4; any type not listed is rejected.
         switch (dataType)
         {
            case MelveLor.DataAccess.DataTypes.VT_UI2:
            case MelveLor.DataAccess.DataTypes.VT_UI4:
            case MelveLor.DataAccess.DataTypes.VT_R4:
            case MelveLor.DataAccess.DataTypes.VT_R8:
            case MelveLor.DataAccess.DataTypes.VT_BOOL:
            case MelveLor.DataAccess.DataTypes.VT_I1:
            case MelveLor.DataAccess.DataTypes.VT_I2:
            case MelveLor.DataAccess.DataTypes.VT_I4:
            case MelveLor.DataAccess.DataTypes.VT_UI1:
            case MelveLor.DataAccess.DataTypes.VT_DATE:
               return true;
            default:
               return false;
         }
      }

      /// <summary>
      /// Determines if the specified data type can be signed or not.
      /// </summary>
      /// <param name="dataType"></param>
      /// <returns>True if the specified data type might be signed, otherwise false.</returns>
      private bool IsSignedDataType(MelveLor.DataAccess.DataTypes dataType)
      {
         // Every type not listed counts as signed, including types that IsValidDataType rejects.
         switch (dataType)
         {
            case MelveLor.DataAccess.DataTypes.VT_BOOL:
            case MelveLor.DataAccess.DataTypes.VT_UI1:
            case MelveLor.DataAccess.DataTypes.VT_UI2:
            case MelveLor.DataAccess.DataTypes.VT_UI4:
               return false;
            default:
               return true;
         }
      }


      /// <summary>
      /// Calculates the minimal value for the specified data type.
      /// </summary>
      /// <param name="dataType"></param>
      /// <returns>the minimal native value of the given data type.</returns>
      private double GetDataTypeMinValue(MelveLor.DataAccess.DataTypes dataType)
      {
         // Minimum value
         switch (dataType)
         {
            case MelveLor.DataAccess.DataTypes.VT_I1:
               return SByte.MinValue;
            case MelveLor.DataAccess.DataTypes.VT_I2:
               return Int16.MinValue;
            case MelveLor.DataAccess.DataTypes.VT_I4:
            case MelveLor.DataAccess.DataTypes.VT_DATE:
               // Dates share the Int32 bounds.
               return Int32.MinValue;
            case MelveLor.DataAccess.DataTypes.VT_R4:
               return Single.MinValue;
            case MelveLor.DataAccess.DataTypes.VT_R8:
               return double.MinValue;
            case MelveLor.DataAccess.DataTypes.VT_UI1:
            case MelveLor.DataAccess.DataTypes.VT_UI2:
            case MelveLor.DataAccess.DataTypes.VT_UI4:
            case MelveLor.DataAccess.DataTypes.VT_BOOL:
            default:
               // Unsigned types, bool and any unlisted type start at 0.
               return 0;
         }
      }

      /// <summary>
      /// Calculates the maximal value for the specified data type.
      /// </summary>
      /// <param name="dataType"></param>
      /// <returns>the maximal native value of the given data type.</returns>
      private double GetDataTypeMaxValue(MelveLor.DataAccess.DataTypes dataType)
      {
         // Maximum value
         switch (dataType)
         {
            case MelveLor.DataAccess.DataTypes.VT_I1:
               return SByte.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_I2:
               return Int16.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_I4:
            case MelveLor.DataAccess.DataTypes.VT_DATE:
               return Int32.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_R4:
               return Single.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_R8:
               return double.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_UI1:
               return Byte.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_UI2:
               return UInt16.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_UI4:
               return UInt32.MaxValue;
            case MelveLor.DataAccess.DataTypes.VT_BOOL:
               // Bool allows 0 to 1, and an unlisted type gets the range 0 to 0.
               return 1;
            default:
               return 0;
         }
      }

      /// <summary>
      /// Scale the specified font to the specified ratio.
      /// </summary>
      /// <param name="font"></param>
      /// <param name="ratio"></param>
      /// <returns>The new font.</returns>
      private System.Drawing.Font ScaleFont(System.Drawing.Font font, float ratio)
      {
         // Keeps family, style, unit, character set and vertical flag, and multiplies only the
         // size: 15.75 points times 1.2 gives 18.9.
         float newSize = font.Size * ratio;
         System.Drawing.Font newFont = new System.Drawing.Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
         return (newFont == null ? font : newFont);
      }

      /// <summary>
      /// Calculates the window position depending on the given touch keyboard position and the given edit control.
      /// </summary>
      /// <param name="position">The NumPads position, use Manual for user defined keyboard position.</param>
      /// <param name="editControl">The control the NumPad has been called from.</param>
      /// <returns>The coordinates of the NumPads upper left corner.</returns>
      private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
      {
         // The screen that holds the edit control bounds every placement below.
         Screen screen = Screen.FromControl(editControl);
         switch (position)
         {
            case TouchKeyboardPosition.AtControl:
               Point newLocationInternal = new Point();
               Control parent = editControl.Parent;
               // Converts the control's top-left corner from its parent's client coordinates to
               // screen coordinates, so the control must have a parent.
               Point parentScreenLocation = parent.PointToScreen(editControl.Location);
               // A control left of the working area is treated as starting 2 pixels inside it.
               if (parentScreenLocation.X < screen.WorkingArea.X)
               {
                  parentScreenLocation.X = screen.WorkingArea.X + 2;
               }

               // Dynamically calculate the window position by evaluating the available space
               if (parentScreenLocation.X + Width < screen.Bounds.Right)
               {
                  newLocationInternal.X = parentScreenLocation.X;
               }
               else
               {
                  newLocationInternal.X = screen.Bounds.Right - Width;
               }

               // Below the control is tried first: with the control at Y 500, height 30, a pad
               // height of 210 and a screen bottom of 768, 740 is less than 768, so Y is 530.
               if (parentScreenLocation.Y + editControl.Height + Height < screen.Bounds.Bottom)
               {
                  newLocationInternal.Y = parentScreenLocation.Y + editControl.Height;
               }
               else
               {
                  // Above the control comes next, and the top of the screen is used when neither
                  // side fits.
                  if (parentScreenLocation.Y - Height > screen.Bounds.Top)
                  {
                     newLocationInternal.Y = parentScreenLocation.Y - Height;
                  }
                  else
                  {
                     newLocationInternal.Y = screen.Bounds.Top;
                  }
               }
               return newLocationInternal;

            case TouchKeyboardPosition.CenterParent:
               Form parentForm = editControl.FindForm();
               // Centers the pad on the control's form, then clamps it at 0 and at the screen's
               // right and bottom edges.
               Point newLocationParent = new Point(parentForm.Left + ((parentForm.Width - Width) / 2), parentForm.Top + ((parentForm.Height - Height) / 2));
               if (newLocationParent.X < 0)
               {
                  newLocationParent.X = 0;
               }
               if (newLocationParent.X + Width > screen.Bounds.Right)
               {
                  newLocationParent.X = screen.Bounds.Right - Width;
               }
               if (newLocationParent.Y < 0)
               {
                  newLocationParent.Y = 0;
               }
               if (newLocationParent.Y + Height > screen.Bounds.Bottom)
               {
                  newLocationParent.Y = screen.Bounds.Bottom - Height;
               }
               return newLocationParent;

            case TouchKeyboardPosition.CenterScreen:
               // The point is computed from the screen's width and height only; the screen's own
               // origin is not added.
               return new Point((screen.Bounds.Width - Width) / 2, (screen.Bounds.Height - Height) / 2);

            case TouchKeyboardPosition.Manual:
            default:
               // Manual and any other value keep the current Location.
               return this.Location;
         }
      }
      #endregion

      #region Windows Form Designer generated code
      /// <summary>
      /// Builds every control and wires the handlers: the digits share cmdNumber_Click, both Enter
      /// buttons share cmdEnter_Click, and cmdEnter starts hidden until InitializeNumPad chooses a
      /// layout. The form is topmost with a fixed border and manual start position, so the Location
      /// set by CalcLocation is kept.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumPad));
         this.numEdit = new NumEdit();
         this.lbUnit = new Label();
         this.cmdLeft = new CommandButton();
         this.cmdRight = new CommandButton();
         this.cmd0 = new CommandButton();
         this.cmdDecSep = new CommandButton();
         this.cmd1 = new CommandButton();
         this.cmd2 = new CommandButton();
         this.cmd4 = new CommandButton();
         this.cmd7 = new CommandButton();
         this.cmd5 = new CommandButton();
         this.cmd8 = new CommandButton();
         this.cmd9 = new CommandButton();
         this.cmd6 = new CommandButton();
         this.cmd3 = new CommandButton();
         this.cmdSign = new CommandButton();
         this.cmdEsc = new CommandButton();
         this.cmdBack = new CommandButton();
         this.cmdEnter = new CommandButton();
         this.cmdDel = new CommandButton();
         this.cmdEnd = new CommandButton();
         this.cmdHome = new CommandButton();
         this.lbMaxValue = new Label();
         this.lbMin = new System.Windows.Forms.Label();
         this.lbMax = new System.Windows.Forms.Label();
         this.lbMinValue = new Label();
         this.cmdExponent = new CommandButton();
         this.cmdEnterE = new CommandButton();
         ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdLeft)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdRight)).BeginInit();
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
         ((System.ComponentModel.ISupportInitialize)(this.cmdBack)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdDel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnd)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdHome)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lbMaxValue)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lbMinValue)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnterE)).BeginInit();
         this.SuspendLayout();
         // 
         // numEdit
         // 
         this.numEdit.FocusNext = false;
         this.numEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
         this.numEdit.Format = Format.Number;
         this.numEdit.LimitCheck = LimitCheckMode.None;
         this.numEdit.Location = new System.Drawing.Point(2, 2);
         this.numEdit.Name = "numEdit";
         this.numEdit.RestoreOnLostFocus = false;
         this.numEdit.Size = new System.Drawing.Size(142, 26);
         this.numEdit.TabIndex = 0;
         this.numEdit.Text = "INVALID ITEM";
         this.numEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.numEdit.UseItemLimits = false;
         this.numEdit.VWItem.Name = "__UNLINKED_R8";
         this.numEdit.WriteOnReturn = true;
         this.numEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNumEdit_KeyDown);
         this.numEdit.EditStateChange += new MelveLor.DataAccess.EditStateChangeHandler(this.OnNumEdit_EditStateChange);
         this.numEdit.Limit += new NumEditLimitEventHandler(this.OnLimit);
         this.numEdit.ValidInput += new System.EventHandler(this.OnValidInput);
         // 
         // lbUnit
         // 
         this.lbUnit.Blink.FinalBlinkState = false;
         this.lbUnit.Border.Style = BorderStyle.None;
         this.lbUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
         this.lbUnit.Location = new System.Drawing.Point(2, 32);
         this.lbUnit.Name = "lbUnit";
         this.lbUnit.Size = new System.Drawing.Size(142, 23);
         this.lbUnit.TextAlign = ContentAlign.MiddleRight;
         // 
         // cmdLeft
         // 
         this.cmdLeft.Blink.FinalBlinkState = false;
         this.cmdLeft.FocusOnClick = false;
         this.cmdLeft.Image = ((System.Drawing.Image)(resources.GetObject("cmdLeft.Image")));
         this.cmdLeft.Location = new System.Drawing.Point(2, 140);
         this.cmdLeft.Name = "cmdLeft";
         this.cmdLeft.Size = new System.Drawing.Size(40, 40);
         this.cmdLeft.TabIndex = 17;
         this.cmdLeft.TransparentColor = System.Drawing.Color.White;
         this.cmdLeft.Click += new System.EventHandler(this.cmdLeft_Click);
         // 
         // cmdRight
         // 
         this.cmdRight.Blink.FinalBlinkState = false;
         this.cmdRight.FocusOnClick = false;
         this.cmdRight.Image = ((System.Drawing.Image)(resources.GetObject("cmdRight.Image")));
         this.cmdRight.Location = new System.Drawing.Point(42, 140);
         this.cmdRight.Name = "cmdRight";
         this.cmdRight.Size = new System.Drawing.Size(40, 40);
         this.cmdRight.TabIndex = 18;
         this.cmdRight.TransparentColor = System.Drawing.Color.White;
         this.cmdRight.Click += new System.EventHandler(this.cmdRight_Click);
         // 
         // cmd0
         // 
         this.cmd0.BackColor = System.Drawing.SystemColors.Window;
         this.cmd0.Blink.FinalBlinkState = false;
         this.cmd0.FocusOnClick = false;
         this.cmd0.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd0.LocalizedText.Text = "0";
         this.cmd0.Location = new System.Drawing.Point(82, 140);
         this.cmd0.Name = "cmd0";
         this.cmd0.Size = new System.Drawing.Size(40, 40);
         this.cmd0.TabIndex = 19;
         this.cmd0.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmdDecSep
         // 
         this.cmdDecSep.BackColor = System.Drawing.SystemColors.Window;
         this.cmdDecSep.Blink.FinalBlinkState = false;
         this.cmdDecSep.FocusOnClick = false;
         this.cmdDecSep.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdDecSep.LocalizedText.Text = ".";
         this.cmdDecSep.Location = new System.Drawing.Point(82, 100);
         this.cmdDecSep.Name = "cmdDecSep";
         this.cmdDecSep.Size = new System.Drawing.Size(40, 40);
         this.cmdDecSep.TabIndex = 20;
         this.cmdDecSep.Click += new System.EventHandler(this.cmdDecSep_Click);
         // 
         // cmd1
         // 
         this.cmd1.BackColor = System.Drawing.SystemColors.Window;
         this.cmd1.Blink.FinalBlinkState = false;
         this.cmd1.FocusOnClick = false;
         this.cmd1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd1.LocalizedText.Text = "1";
         this.cmd1.Location = new System.Drawing.Point(122, 140);
         this.cmd1.Name = "cmd1";
         this.cmd1.Size = new System.Drawing.Size(40, 40);
         this.cmd1.TabIndex = 21;
         this.cmd1.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd2
         // 
         this.cmd2.BackColor = System.Drawing.SystemColors.Window;
         this.cmd2.Blink.FinalBlinkState = false;
         this.cmd2.FocusOnClick = false;
         this.cmd2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd2.LocalizedText.Text = "2";
         this.cmd2.Location = new System.Drawing.Point(162, 140);
         this.cmd2.Name = "cmd2";
         this.cmd2.Size = new System.Drawing.Size(40, 40);
         this.cmd2.TabIndex = 22;
         this.cmd2.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd4
         // 
         this.cmd4.BackColor = System.Drawing.SystemColors.Window;
         this.cmd4.Blink.FinalBlinkState = false;
         this.cmd4.FocusOnClick = false;
         this.cmd4.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd4.LocalizedText.Text = "4";
         this.cmd4.Location = new System.Drawing.Point(122, 100);
         this.cmd4.Name = "cmd4";
         this.cmd4.Size = new System.Drawing.Size(40, 40);
         this.cmd4.TabIndex = 23;
         this.cmd4.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd7
         // 
         this.cmd7.BackColor = System.Drawing.SystemColors.Window;
         this.cmd7.Blink.FinalBlinkState = false;
         this.cmd7.FocusOnClick = false;
         this.cmd7.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd7.LocalizedText.Text = "7";
         this.cmd7.Location = new System.Drawing.Point(122, 60);
         this.cmd7.Name = "cmd7";
         this.cmd7.Size = new System.Drawing.Size(40, 40);
         this.cmd7.TabIndex = 24;
         this.cmd7.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd5
         // 
         this.cmd5.BackColor = System.Drawing.SystemColors.Window;
         this.cmd5.Blink.FinalBlinkState = false;
         this.cmd5.FocusOnClick = false;
         this.cmd5.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd5.LocalizedText.Text = "5";
         this.cmd5.Location = new System.Drawing.Point(162, 100);
         this.cmd5.Name = "cmd5";
         this.cmd5.Size = new System.Drawing.Size(40, 40);
         this.cmd5.TabIndex = 25;
         this.cmd5.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd8
         // 
         this.cmd8.BackColor = System.Drawing.SystemColors.Window;
         this.cmd8.Blink.FinalBlinkState = false;
         this.cmd8.FocusOnClick = false;
         this.cmd8.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd8.LocalizedText.Text = "8";
         this.cmd8.Location = new System.Drawing.Point(162, 60);
         this.cmd8.Name = "cmd8";
         this.cmd8.Size = new System.Drawing.Size(40, 40);
         this.cmd8.TabIndex = 26;
         this.cmd8.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd9
         // 
         this.cmd9.BackColor = System.Drawing.SystemColors.Window;
         this.cmd9.Blink.FinalBlinkState = false;
         this.cmd9.FocusOnClick = false;
         this.cmd9.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd9.LocalizedText.Text = "9";
         this.cmd9.Location = new System.Drawing.Point(202, 60);
         this.cmd9.Name = "cmd9";
         this.cmd9.Size = new System.Drawing.Size(40, 40);
         this.cmd9.TabIndex = 27;
         this.cmd9.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd6
         // 
         this.cmd6.BackColor = System.Drawing.SystemColors.Window;
         this.cmd6.Blink.FinalBlinkState = false;
         this.cmd6.FocusOnClick = false;
         this.cmd6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd6.LocalizedText.Text = "6";
         this.cmd6.Location = new System.Drawing.Point(202, 100);
         this.cmd6.Name = "cmd6";
         this.cmd6.Size = new System.Drawing.Size(40, 40);
         this.cmd6.TabIndex = 28;
         this.cmd6.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmd3
         // 
         this.cmd3.BackColor = System.Drawing.SystemColors.Window;
         this.cmd3.Blink.FinalBlinkState = false;
         this.cmd3.FocusOnClick = false;
         this.cmd3.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmd3.LocalizedText.Text = "3";
         this.cmd3.Location = new System.Drawing.Point(202, 140);
         this.cmd3.Name = "cmd3";
         this.cmd3.Size = new System.Drawing.Size(40, 40);
         this.cmd3.TabIndex = 29;
         this.cmd3.Click += new System.EventHandler(this.cmdNumber_Click);
         // 
         // cmdSign
         // 
         this.cmdSign.BackColor = System.Drawing.SystemColors.Window;
         this.cmdSign.Blink.FinalBlinkState = false;
         this.cmdSign.FocusOnClick = false;
         this.cmdSign.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdSign.LocalizedText.Text = "+/-";
         this.cmdSign.Location = new System.Drawing.Point(82, 60);
         this.cmdSign.Name = "cmdSign";
         this.cmdSign.Size = new System.Drawing.Size(40, 40);
         this.cmdSign.TabIndex = 30;
         this.cmdSign.Click += new System.EventHandler(this.cmdSign_Click);
         // 
         // cmdEsc
         // 
         this.cmdEsc.Blink.FinalBlinkState = false;
         this.cmdEsc.FocusOnClick = false;
         this.cmdEsc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
         this.cmdEsc.LocalizedText.Text = "keyEsc";
         this.cmdEsc.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
         this.cmdEsc.LocalizedText.TextType = TextTypes.System;
         this.cmdEsc.Location = new System.Drawing.Point(2, 60);
         this.cmdEsc.Name = "cmdEsc";
         this.cmdEsc.Size = new System.Drawing.Size(40, 40);
         this.cmdEsc.TabIndex = 31;
         this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
         // 
         // cmdBack
         // 
         this.cmdBack.Blink.FinalBlinkState = false;
         this.cmdBack.FocusOnClick = false;
         this.cmdBack.Image = ((System.Drawing.Image)(resources.GetObject("cmdBack.Image")));
         this.cmdBack.Location = new System.Drawing.Point(242, 60);
         this.cmdBack.Name = "cmdBack";
         this.cmdBack.Size = new System.Drawing.Size(40, 40);
         this.cmdBack.TabIndex = 32;
         this.cmdBack.TransparentColor = System.Drawing.Color.White;
         this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
         // 
         // cmdEnter
         // 
         this.cmdEnter.Blink.FinalBlinkState = false;
         this.cmdEnter.FocusOnClick = false;
         this.cmdEnter.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnter.Image")));
         this.cmdEnter.Location = new System.Drawing.Point(242, 100);
         this.cmdEnter.Name = "cmdEnter";
         this.cmdEnter.Size = new System.Drawing.Size(40, 80);
         this.cmdEnter.TabIndex = 33;
         this.cmdEnter.TransparentColor = System.Drawing.Color.White;
         this.cmdEnter.Visible = false;
         this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
         // 
         // cmdDel
         // 
         this.cmdDel.Blink.FinalBlinkState = false;
         this.cmdDel.FocusOnClick = false;
         this.cmdDel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdDel.LocalizedText.Text = "keyDel";
         this.cmdDel.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
         this.cmdDel.LocalizedText.TextType = TextTypes.System;
         this.cmdDel.Location = new System.Drawing.Point(2, 100);
         this.cmdDel.Name = "cmdDel";
         this.cmdDel.Size = new System.Drawing.Size(40, 40);
         this.cmdDel.TabIndex = 34;
         this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
         // 
         // cmdEnd
         // 
         this.cmdEnd.Blink.FinalBlinkState = false;
         this.cmdEnd.FocusOnClick = false;
         this.cmdEnd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdEnd.LocalizedText.Text = "keyEnd";
         this.cmdEnd.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
         this.cmdEnd.LocalizedText.TextType = TextTypes.System;
         this.cmdEnd.Location = new System.Drawing.Point(42, 100);
         this.cmdEnd.Name = "cmdEnd";
         this.cmdEnd.Size = new System.Drawing.Size(40, 40);
         this.cmdEnd.TabIndex = 35;
         this.cmdEnd.Click += new System.EventHandler(this.cmdEnd_Click);
         // 
         // cmdHome
         // 
         this.cmdHome.Blink.FinalBlinkState = false;
         this.cmdHome.FocusOnClick = false;
         this.cmdHome.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdHome.LocalizedText.Text = "keyHome";
         this.cmdHome.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
         this.cmdHome.LocalizedText.TextType = TextTypes.System;
         this.cmdHome.Location = new System.Drawing.Point(42, 60);
         this.cmdHome.Name = "cmdHome";
         this.cmdHome.Size = new System.Drawing.Size(40, 40);
         this.cmdHome.TabIndex = 36;
         this.cmdHome.Click += new System.EventHandler(this.cmdHome_Click);
         // 
         // lbMaxValue
         // 
         this.lbMaxValue.Blink.FinalBlinkState = false;
         this.lbMaxValue.Location = new System.Drawing.Point(176, 4);
         this.lbMaxValue.Name = "lbMaxValue";
         this.lbMaxValue.Size = new System.Drawing.Size(104, 21);
         this.lbMaxValue.TextAlign = ContentAlign.MiddleRight;
         // 
         // lbMin
         // 
         this.lbMin.Font = new System.Drawing.Font("Wingdings", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
         this.lbMin.Location = new System.Drawing.Point(146, 32);
         this.lbMin.Name = "lbMin";
         this.lbMin.Size = new System.Drawing.Size(30, 21);
         this.lbMin.TabIndex = 40;
         this.lbMin.Text = "ò";
         this.lbMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // lbMax
         // 
         this.lbMax.Font = new System.Drawing.Font("Wingdings", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
         this.lbMax.Location = new System.Drawing.Point(146, 4);
         this.lbMax.Name = "lbMax";
         this.lbMax.Size = new System.Drawing.Size(30, 21);
         this.lbMax.TabIndex = 41;
         this.lbMax.Text = "ñ";
         this.lbMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // lbMinValue
         // 
         this.lbMinValue.Blink.FinalBlinkState = false;
         this.lbMinValue.Location = new System.Drawing.Point(176, 32);
         this.lbMinValue.Name = "lbMinValue";
         this.lbMinValue.Size = new System.Drawing.Size(104, 21);
         this.lbMinValue.TextAlign = ContentAlign.MiddleRight;
         // 
         // cmdExponent
         // 
         this.cmdExponent.BackColor = System.Drawing.SystemColors.Window;
         this.cmdExponent.Blink.FinalBlinkState = false;
         this.cmdExponent.FocusOnClick = false;
         this.cmdExponent.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cmdExponent.LocalizedText.Text = "E";
         this.cmdExponent.Location = new System.Drawing.Point(242, 100);
         this.cmdExponent.Name = "cmdExponent";
         this.cmdExponent.Size = new System.Drawing.Size(40, 40);
         this.cmdExponent.TabIndex = 44;
         this.cmdExponent.Click += new System.EventHandler(this.cmdExponent_Click);
         // 
         // cmdEnterE
         // 
         this.cmdEnterE.Blink.FinalBlinkState = false;
         this.cmdEnterE.FocusOnClick = false;
         this.cmdEnterE.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnterE.Image")));
         this.cmdEnterE.Location = new System.Drawing.Point(242, 140);
         this.cmdEnterE.Name = "cmdEnterE";
         this.cmdEnterE.Size = new System.Drawing.Size(40, 40);
         this.cmdEnterE.TabIndex = 48;
         this.cmdEnterE.TransparentColor = System.Drawing.Color.White;
         this.cmdEnterE.Click += new System.EventHandler(this.cmdEnter_Click);
         // 
         // NumPad
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(284, 182);
         this.ControlBox = false;
         this.Controls.Add(this.cmdEnterE);
         this.Controls.Add(this.cmdBack);
         this.Controls.Add(this.cmdExponent);
         this.Controls.Add(this.lbMaxValue);
         this.Controls.Add(this.lbMin);
         this.Controls.Add(this.lbMax);
         this.Controls.Add(this.lbMinValue);
         this.Controls.Add(this.cmdDel);
         this.Controls.Add(this.cmdEnd);
         this.Controls.Add(this.cmdHome);
         this.Controls.Add(this.cmdLeft);
         this.Controls.Add(this.cmdRight);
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
         this.Controls.Add(this.cmdEsc);
         this.Controls.Add(this.lbUnit);
         this.Controls.Add(this.numEdit);
         this.Controls.Add(this.cmdEnter);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "NumPad";
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.TopMost = true;
         ((System.ComponentModel.ISupportInitialize)(this.lbUnit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdLeft)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdRight)).EndInit();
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
         ((System.ComponentModel.ISupportInitialize)(this.cmdBack)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdDel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnd)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdHome)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lbMaxValue)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lbMinValue)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdExponent)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.cmdEnterE)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion

      #region IInputPad Members
      /// <summary>
      /// Exposes the form's Location to IInputPad callers without changing it.
      /// </summary>
      Point IInputPad.Location
      {
         get
         {
            return Location;
         }
         set
         {
            this.Location = value;
         }
      }

      /// <summary>
      /// Forwards to the form's Scale, which reaches the ScaleCore override above, so sizes,
      /// positions and fonts all change by the same factor.
      /// </summary>
      void IInputPad.Scale (float scaleFactor)
      {
         this.Scale(scaleFactor);
      }

      #endregion
   }
}
