/*
 * A modal or modeless touch dialog for typing integer values in hexadecimal. Show or ShowDialog
 * records the mode in _bModal, then Initialize copies the value, limits, caption and unit of the
 * calling control into the internal numEdit, which is bound to a pseudo variable picked by data
 * type. Every pad button forwards a character or key to numEdit through SendKey, and numEdit's
 * Limit and ValidInput events colour the min/max displays and switch the Enter button. A Return
 * key in numEdit writes the value back to the caller's Text and closes; Esc or losing activation
 * closes without writing. The caller reference in _Control is kept from Initialize until
 * deactivation or Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.DataAccess;


namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// numeric pad (computer science: HEXADECIMAL digits set) with additional buttons to ener an input value.
	/// </summary>
	public class HexPad : System.Windows.Forms.Form, IInputPad
	{
		/// <summary>
		/// Set before Initialize by Show (false) and ShowDialog (true); every closing path reads it
		/// to choose between setting DialogResult, which ends a modal ShowDialog loop, and simply
		/// hiding a modeless pad.
		/// </summary>
		bool _bModal = false;

		//memory for the control which was the caller
		private System.Windows.Forms.Control _Control = null;

		#region auto genereated
		private System.ComponentModel.IContainer components;
		private MelveLor.Forms.CommandButton cmd0;
		private MelveLor.Forms.CommandButton cmd1;
		private MelveLor.Forms.CommandButton cmd2;
		private MelveLor.Forms.CommandButton cmd3;
		private MelveLor.Forms.CommandButton cmd4;
		private MelveLor.Forms.CommandButton cmd5;
		private MelveLor.Forms.CommandButton cmd6;
		private MelveLor.Forms.CommandButton cmd7;
		private MelveLor.Forms.CommandButton cmd8;
		private MelveLor.Forms.CommandButton cmd9;
		private MelveLor.Forms.CommandButton cmdDel;
		private MelveLor.Forms.CommandButton cmdEnd;
		private MelveLor.Forms.CommandButton cmdHome;
		private MelveLor.Forms.CommandButton cmdBack;
		private MelveLor.Forms.CommandButton cmdEnter;
		private MelveLor.Forms.CommandButton cmdLeft;
		private MelveLor.Forms.CommandButton cmdRight;
		private MelveLor.Forms.VarOut vouMinValue;
		private MelveLor.Forms.VarOut vouMaxValue;
		/// <summary>
		/// The editor that receives all button input and holds the value and limits loaded by
		/// Initialize; its KeyDown, EditStateChange, Limit and ValidInput events drive the rest of
		/// the dialog.
		/// </summary>
		private MelveLor.Forms.Internals.NumEdit numEdit;
		private MelveLor.Forms.Label lblUnit;
		private MelveLor.Forms.CommandButton cmdB;
		private MelveLor.Forms.CommandButton cmdA;
		private MelveLor.Forms.CommandButton cmdD;
		private MelveLor.Forms.CommandButton cmdC;
		private MelveLor.Forms.CommandButton cmdF;
		private MelveLor.Forms.CommandButton cmdE;
		private MelveLor.Forms.CommandButton cmdEsc;
		private System.Windows.Forms.Label lbMin;
		private System.Windows.Forms.Label lbMax;
		#endregion

		/// <summary>
		/// initialization of a HexPad
		/// </summary>
		public HexPad()
		{
			// Only builds the controls and wires their handlers; the pad has no value or limits
			// until Show or ShowDialog runs Initialize.
			InitializeComponent();
		}

		/// <summary>
		/// remove all memory
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Drops the reference to the caller so the disposed pad does not hold it.
				_Control = null;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// hide the dialog if deactivated and modal the dialog returns cancel.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDeactivate(EventArgs e)
		{
			// Losing activation counts as a cancel: a modal pad closes with Cancel, a modeless one
			// hides, and nothing is written back to the caller.
			base.OnDeactivate (e);
			if(_bModal)
				this.DialogResult = DialogResult.Cancel;
			else
				this.Hide();
			MelveLor.Forms.VarIn IIValue = this._Control as MelveLor.Forms.VarIn;
			if(IIValue != null)
			{
				// Ends the caller's edit with false, whereas a Return in numEdit_KeyDown passes
				// true; it runs only if the caller's item is still Editing, which
				// numEdit_EditStateChange arranges.
				if(IIValue.WriteOnReturn && IIValue.VWItem.EditState == EditStates.Editing)
					IIValue.StopEdit(false);
			}
			// Cleared so later events no longer reach the previous caller; the next Show or
			// ShowDialog sets it again.
			_Control = null;
		}

		/// <summary>
		/// scaling of the dialog
		/// </summary>
		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			foreach(Control c in Controls)
			{
				// Only the horizontal factor is used, and only for top-level controls; ScaleFont
				// applies half of it, e.g. dx = 2 gives 1.5 times the font size.
				c.Font = ScaleFont(c.Font, dx);
			}
		}

		#region show a TouchKeyboard
		/// <summary>
		/// show the HexPad as modeless dialog
		/// </summary>
		/// <param name="editControl">the Control to set the value to</param>
		/// <param name="position">where to place the dialog?</param>
		public void Show(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
		{
			// The mode must be set before Initialize and before showing, because the close
			// handlers read it.
			_bModal = false;
			Initialize(editControl, position);
			base.Show();
		}

		/// <summary>
		/// show the HexPad as modal dialog
		/// </summary>
		/// <param name="editControl">the Control to set the value to</param>
		/// <param name="position">where to place the dialog?</param>
		public void ShowDialog(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
		{
			_bModal = true;
			Initialize(editControl, position);
			// Blocks until a handler sets DialogResult; the result goes nowhere from here, so the
			// caller sees the outcome only in its own control.
			base.ShowDialog();
		}
		#endregion

		#region event handling for the numEdit
		/// <summary>
		/// shows the exceeded value limit with yellow background and disable the enter command
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numEdit_Limit(object sender, NumEditLimitEventArgs e)
		{
			// Enter stays disabled while the typed value is out of range. A negative Direction
			// means the value fell below the minimum, so only the min display turns yellow;
			// otherwise only the max display does.
			cmdEnter.Enabled = false;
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
		/// remove the yellow background and enable the enter command
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numEdit_ValidInput(object sender, EventArgs e)
		{
			// Undoes numEdit_Limit: both displays go back to the form colour and Enter is enabled
			// again.
			this.vouMinValue.DataBackColor = this.BackColor; 
			this.vouMaxValue.DataBackColor = this.BackColor; 
			cmdEnter.Enabled = true;
		}

		/// <summary>
		/// handle the PC key return when the editieng control has the focus instead of this dialog itself.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			MelveLor.Forms.VarIn IIValue = this._Control as MelveLor.Forms.VarIn;
			if(e.KeyData == System.Windows.Forms.Keys.Return)
			{
				// The item value of numEdit is turned into a string with ToString and written to
				// the caller's Text before any edit is ended.
				this._Control.Text = numEdit.VWItem.Value.ToString();
				if(IIValue != null && IIValue.WriteOnReturn)
				{												 
					// For a VarIn that writes on Return, ends its edit with true after its Text
					// has been set.
					IIValue.StopEdit(true);
				}
				if(_bModal)
					this.DialogResult = DialogResult.OK;
				else
					this.Hide();
			}
			else if(e.KeyData == System.Windows.Forms.Keys.Escape)
			{
				// Escape closes the same way as the Esc button, without touching the caller's
				// Text.
				if(_bModal)
					this.DialogResult = DialogResult.Cancel;
				else
					this.Hide();
			}
		}

		/// <summary>
		/// keyboard input as Click or Enter or Esc on PC keyboard?
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numEdit_EditStateChange(object sender, MelveLor.DataAccess.EditStateChangeEventArgs e)
		{
			MelveLor.Forms.VarIn IIValue = this._Control as MelveLor.Forms.VarIn;
			if(IIValue != null)
			{
				// When numEdit starts editing, the caller's item is put into editing as well, so
				// that the StopEdit calls in OnDeactivate and on Return find it in the Editing
				// state.
				if(numEdit.IsEditing() && IIValue.VWItem.EditState != EditStates.Editing)
				{
					IIValue.VWItem.StartEdit();
				}
			}
		}

		/// <summary>
		/// a number button is pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdNumber_Click(object sender, System.EventArgs e)
		{
			// Shared by the sixteen digit buttons 0 to 9 and A to F; the button's one-character
			// Text becomes the key, e.g. "A" sends 'A'. Convert.ToChar throws if the text is not
			// exactly one character long.
			numEdit.SendKey(Convert.ToChar(((CommandButton)sender).Text));
		}

		/// <summary>
		/// keyboar command backspace
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Back);
		}

		/// <summary>
		/// keyboar command cursor key left
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdLeft_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Left);
		}

		/// <summary>
		/// keyboar command cursok key right
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdRight_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Right);
		}

		/// <summary>
		/// keyboar command enter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdEnter_Click(object sender, System.EventArgs e)
		{					 
			// The Enter button feeds Return into numEdit just like a physical key press.
			numEdit.SendKey(Keys.Return);
		}

		/// <summary>
		/// keyboard command del
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Delete);
		}

		/// <summary>
		/// keyboard command end
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdEnd_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.End);
		}

		/// <summary>
		/// keyboard command home
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdHome_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(Keys.Home);
		}

		/// <summary>
		/// keyboard command esc
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdEsc_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything back, the same as Escape in numEdit_KeyDown.
			if(_bModal)
				this.DialogResult = DialogResult.Cancel;
			else
				this.Hide();
		}
		
		/// <summary>
		/// clear the edited value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdClear_Click(object sender, System.EventArgs e)
		{
            // Empties only the editor; the caller's control changes only on Return.
            numEdit.Text = "";
		}
		#endregion

		/// <summary>
		/// Initialize the data before the show.
		/// </summary>
		/// <param name="editControl">the control with the parameters to edit in this dialog</param>
		/// <param name="position">where to place the dialog?</param>
		private void Initialize(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
		{
			//save the control let it work and give the value back to it
			this._Control = editControl;
			// Null for a plain control, which then supplies only its Text and gets data type
			// limits.
			MelveLor.Forms.VarIn IIValue = this._Control as MelveLor.Forms.VarIn;

			//set the limits according to the data type
			LimitCheckMode limCheck = LimitCheckMode.None;
			double minValue = 0;
			double maxValue = 0;
			object editValue = 0;
			// A plain control is treated as VT_I4, so its limits become -2147483648 to 2147483647.
			DataTypes type = DataTypes.VT_I4;
			// Default caption, replaced by the VarIn's label text, or by its item text when the
			// label is empty.
			string text = MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Message, "Dialogs.TouchKeyboards.NumPad.Caption");
			string unit = "";

			//use the VarIn sub interface ony if the control really has it
			if(IIValue != null)
			{
				// Kept so that numEdit uses the same check mode as the caller.
				limCheck = IIValue.LimitCheck;

				//set the caption to the controls Label- or Text-property
				if(!String.IsNullOrEmpty(IIValue.Label.DisplayText))
					text = IIValue.Label.DisplayText;
				else if(!String.IsNullOrEmpty(IIValue.VWItem.Text))
					text = IIValue.VWItem.Text;

				//set the unit text, too
				unit = IIValue.Unit.DisplayText;
		
				//take the variable type to calculate the min and max values
				type = IIValue.VWItem.DataType;

				//take the value to edit
				editValue = IIValue.VWItem.EditableState;

				//set the limit as inplemented at the control to edit
				if(IIValue.LimitCheck == LimitCheckMode.None)
				{
					//no limit check, so set the limits to the Data Type
					minValue = this.GetDataTypeMinValue(type);
					// With no limit check on the caller, the full range of its type is used, e.g.
					// VT_UI2 gives 0 to 65535.
					maxValue = this.GetDataTypeMaxValue(type);
				}
				else
				{
					//min and max values are set at the control the use it as limit
					minValue = IIValue.LimitMin.Value;
					maxValue = IIValue.LimitMax.Value;
				}
			}
			else
			{
				// The Text of a plain control becomes the value to edit.
				editValue = this._Control.Text;
				minValue = this.GetDataTypeMinValue(type);
				maxValue = this.GetDataTypeMaxValue(type);
			}

			// Clears any yellow highlight left from an earlier showing.
			vouMaxValue.DataBackColor = this.BackColor;
			vouMinValue.DataBackColor = this.BackColor;

            // Ends an edit left over from an earlier showing before the new value is loaded.
            if (numEdit.IsEditing())
            {
                //numEdit is a NumEdit control so it may be editing
                numEdit.StopEdit(false);
            }
			this.Text = text;
			//avoid that limit check is set to none
			if(limCheck == LimitCheckMode.None)
				limCheck = LimitCheckMode.OnInput;
			// Only the eight integer types pass; VT_R4 and VT_R8 have limits in the helpers but
			// take the invalid branch here.
			if(IsValidDataType(type))
			{
				//valid type
				numEdit.Enabled = true;
				cmdEnter.Enabled = true;

				//first set the name without the Getter because the getter may start the item
				numEdit.VWItem.Name = GetPseudoVariable(type);
				numEdit.VWItem.Value = editValue;
				numEdit.LimitCheck = limCheck;
				numEdit.LimitMin.Value = minValue;
				numEdit.LimitMax.Value = maxValue;
				// The min/max displays get the same pseudo variable as numEdit so they show the
				// limits with the same data type in hex.
				vouMaxValue.VWItem.Name = numEdit.VWItem.Name;
				vouMinValue.VWItem.Name = numEdit.VWItem.Name;

				//at last mapping to item because the getter of the pseudo variable may OVERWRITE the parameter at the control
				vouMaxValue.VWItem.Value = maxValue;
				vouMinValue.VWItem.Value = minValue;
				lblUnit.Text = unit;
				// Focus puts physical Return and Escape keys into numEdit_KeyDown.
				this.numEdit.Focus();
			}
			else
			{
				//uninitialized or invalid type
				numEdit.Text = "INVALID ITEM";
				numEdit.VWItem.Value = 0;
				numEdit.Enabled = false;
				cmdEnter.Enabled = false;
				vouMaxValue.Text = "";
				vouMinValue.Text = "";
				lblUnit.Text = "";
			}

			//force to resize the dialog according to its font
			this.ClientSize = this.ClientSize; 

			//calculate position
			this.Location = CalcLocation(editControl, position);
	
		}

		/// <summary>
		/// test if the data type can be edited in this dialog
		/// </summary>
		private bool IsValidDataType(MelveLor.DataAccess.DataTypes dataType)
		{
			// Accepts signed and unsigned 1, 2 and 4 byte integers plus VT_INT and VT_UINT; any
			// other type returns false.
			switch (dataType)
			{
				case MelveLor.DataAccess.DataTypes.VT_I2:
				case MelveLor.DataAccess.DataTypes.VT_I4:
				case MelveLor.DataAccess.DataTypes.VT_I1:
				case MelveLor.DataAccess.DataTypes.VT_UI1:
				case MelveLor.DataAccess.DataTypes.VT_UI2:
				case MelveLor.DataAccess.DataTypes.VT_UI4:
				case MelveLor.DataAccess.DataTypes.VT_INT:
				case MelveLor.DataAccess.DataTypes.VT_UINT:
					return true;
				default:
					return false;
			}
		}
   
		/// <summary>
		/// the limit values for the Data Type
		/// </summary>
		/// <param name="dataType"></param>
		/// <returns></returns>
		private double GetDataTypeMinValue(MelveLor.DataAccess.DataTypes dataType)
		{
			// Unsigned types start at 0, and types not listed also return 0.
			switch (dataType)
			{
				case MelveLor.DataAccess.DataTypes.VT_I1:	return sbyte.MinValue;
				case MelveLor.DataAccess.DataTypes.VT_I2:	return Int16.MinValue;
				case MelveLor.DataAccess.DataTypes.VT_I4:    
				case MelveLor.DataAccess.DataTypes.VT_INT:	return Int32.MinValue;
				case MelveLor.DataAccess.DataTypes.VT_R4:	return Single.MinValue;
				case MelveLor.DataAccess.DataTypes.VT_R8:    return double.MinValue;
				case MelveLor.DataAccess.DataTypes.VT_UI1:	return 0;
				case MelveLor.DataAccess.DataTypes.VT_UI2:   return 0;
				case MelveLor.DataAccess.DataTypes.VT_UI4:
				case MelveLor.DataAccess.DataTypes.VT_UINT:    return 0;
			}
			return 0;
		}

		/// <summary>
		/// the limit values for the Data Type
		/// </summary>
		/// <param name="dataType"></param>
		/// <returns></returns>
		private double GetDataTypeMaxValue(MelveLor.DataAccess.DataTypes dataType)
		{
			// Types not listed return 0, so together with GetDataTypeMinValue they give an empty 0
			// to 0 range.
			switch (dataType)
			{
				case MelveLor.DataAccess.DataTypes.VT_I1: return sbyte.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_I2:	return Int16.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_INT:
				case MelveLor.DataAccess.DataTypes.VT_I4:
					return Int32.MaxValue;	//it's 2147483647
				case MelveLor.DataAccess.DataTypes.VT_R4:	return Single.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_R8:    return double.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_UI1:	return byte.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_UI2:   return UInt16.MaxValue;
				case MelveLor.DataAccess.DataTypes.VT_UI4:
				case MelveLor.DataAccess.DataTypes.VT_UINT:    return UInt32.MaxValue;	//it's 4294967295
			}
			return 0;
		}

		/// <summary>
		/// creates the name of the pseudo variable according to the data type
		/// </summary>
		private string GetPseudoVariable(MelveLor.DataAccess.DataTypes dataType)
		{
			// VT_INT shares the I4 name and VT_UINT the UI4 name; Initialize calls this only for
			// valid types, and each of them has a name here, so "" is never used there.
			switch (dataType)
			{
				case MelveLor.DataAccess.DataTypes.VT_I1:	return "__UNLINKED_I1";
				case MelveLor.DataAccess.DataTypes.VT_UI1:	return "__UNLINKED_UI1";
				case MelveLor.DataAccess.DataTypes.VT_I2:	
					return "__UNLINKED_I2";
				case MelveLor.DataAccess.DataTypes.VT_UI2:	
					return "__UNLINKED_UI2";
				case MelveLor.DataAccess.DataTypes.VT_I4:
				case MelveLor.DataAccess.DataTypes.VT_INT:
					return "__UNLINKED_I4";
				case MelveLor.DataAccess.DataTypes.VT_UI4:	
				case MelveLor.DataAccess.DataTypes.VT_UINT:
					return "__UNLINKED_UI4";
			}
			return "";
		}

		/// <summary>
		/// load a font for scaling
		/// </summary>
		private Font ScaleFont(Font font, float ratio)
		{
			//separate ratio to change the Size only by the half to make it readable in high and low resoltion as well
			float nSize = font.Size * ((ratio - 1) * (float)0.5 + 1);
			// The size moves by half the ratio's distance from 1, e.g. ratio 1.5 gives 10pt × 1.25
			// = 12.5pt, and ratio 0.5 gives 10pt × 0.75 = 7.5pt; family, style, unit and charset
			// are kept.
			Font ret = new Font(font.FontFamily, nSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			if(ret != null)
				return ret;
			return font;
		}

		/// <summary>
		/// calculat the position of the dialog depending on the relative position
		/// </summary>
		/// <param name="editControl">the Control to set the value to</param>
		/// <param name="position">where to place the dialog?</param>
		private System.Drawing.Point CalcLocation(System.Windows.Forms.Control editControl, TouchKeyboardPosition position)
		{
			// All bounds below refer to the screen that shows the edited control.
			Screen screen = Screen.FromControl(editControl);
			switch(position)
			{
				case TouchKeyboardPosition.AtControl:
					System.Drawing.Point ret = new Point();
					Control parent = editControl.Parent;
					// Location is in the parent's client coordinates, so the parent converts it to
					// screen coordinates; the control must therefore have a parent.
					System.Drawing.Point editLocation = parent.PointToScreen(editControl.Location);

					//try to place the dialog right beside the control
					//but below if there is no space at right
					//and above if there is no space at bottom
					if(editLocation.X + this.Width < screen.Bounds.Right)
						ret.X = editLocation.X;
					else
						ret.X = screen.Bounds.Right - this.Width;

					// Below the control if the pad fits, else above, else at the screen top. E.g.
					// screen bottom 768, control at Y 700 with height 20, pad height 250: 970 does
					// not fit, 700 - 250 = 450 does, so Y is 450.
					if(editLocation.Y + editControl.Height + this.Height < screen.Bounds.Bottom)
						ret.Y = editLocation.Y + editControl.Height;
					else if(editLocation.Y - this.Height > screen.Bounds.Top)
						ret.Y = editLocation.Y - this.Height;
					else
						//this will be overlap the control, so it is down located
						ret.Y = screen.Bounds.Top;

					return ret;

				case TouchKeyboardPosition.CenterParent:
					// Centres on the form that holds the control, e.g. form Left 100 and Width 800
					// with a 290-wide pad gives X = 100 + 255 = 355.
					Form pareForm = editControl.FindForm();

					//start at parent's center
					System.Drawing.Point retp = new System.Drawing.Point(pareForm.Left + (pareForm.Width - this.Width)/2, pareForm.Top + (pareForm.Height - this.Height)/2);

					//stay in screen if the parentform is off screen
					if(retp.X < 0)
						retp.X = 0;
					// Left and top are clamped to 0; right and bottom are clamped to the screen
					// bounds.
					if(retp.X + this.Width > screen.Bounds.Right)
						retp.X = screen.Bounds.Right - this.Width;

					if(retp.Y < 0)
						retp.Y = 0;
					if(retp.Y + this.Height > screen.Bounds.Bottom)
						retp.Y = screen.Bounds.Bottom - this.Height;

					return retp;

				case TouchKeyboardPosition.CenterScreen:
					// Integer halving of the screen size, e.g. a 1024-wide screen and a 290-wide
					// pad give X = 367.
					return new Point((screen.Bounds.Width - this.Width)/2, (screen.Bounds.Height - this.Height)/2);

				case TouchKeyboardPosition.Manual:
				default:
					// Manual and any unknown position keep the pad's current Location.
					return this.Location; 
			}
		}              

		/// <summary>
		/// define GUI components
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(HexPad));
            cmd0 = new CommandButton();
            cmd1 = new CommandButton();
            cmd2 = new CommandButton();
            cmd4 = new CommandButton();
            cmd7 = new CommandButton();
            cmd5 = new CommandButton();
            cmd8 = new CommandButton();
            cmd9 = new CommandButton();
            cmd6 = new CommandButton();
            cmd3 = new CommandButton();
            cmdDel = new CommandButton();
            cmdEnd = new CommandButton();
            cmdHome = new CommandButton();
            cmdBack = new CommandButton();
            cmdEnter = new CommandButton();
            cmdLeft = new CommandButton();
            cmdRight = new CommandButton();
            vouMinValue = new VarOut();
            vouMaxValue = new VarOut();
            numEdit = new NumEdit();
            lblUnit = new Label();
            cmdB = new CommandButton();
            cmdA = new CommandButton();
            cmdD = new CommandButton();
            cmdC = new CommandButton();
            cmdF = new CommandButton();
            cmdE = new CommandButton();
            cmdEsc = new CommandButton();
            lbMin = new System.Windows.Forms.Label();
            lbMax = new System.Windows.Forms.Label();
            ((ISupportInitialize)cmd0).BeginInit();
            ((ISupportInitialize)cmd1).BeginInit();
            ((ISupportInitialize)cmd2).BeginInit();
            ((ISupportInitialize)cmd4).BeginInit();
            ((ISupportInitialize)cmd7).BeginInit();
            ((ISupportInitialize)cmd5).BeginInit();
            ((ISupportInitialize)cmd8).BeginInit();
            ((ISupportInitialize)cmd9).BeginInit();
            ((ISupportInitialize)cmd6).BeginInit();
            ((ISupportInitialize)cmd3).BeginInit();
            ((ISupportInitialize)cmdDel).BeginInit();
            ((ISupportInitialize)cmdEnd).BeginInit();
            ((ISupportInitialize)cmdHome).BeginInit();
            ((ISupportInitialize)cmdBack).BeginInit();
            ((ISupportInitialize)cmdEnter).BeginInit();
            ((ISupportInitialize)cmdLeft).BeginInit();
            ((ISupportInitialize)cmdRight).BeginInit();
            ((ISupportInitialize)vouMinValue).BeginInit();
            ((ISupportInitialize)vouMaxValue).BeginInit();
            ((ISupportInitialize)lblUnit).BeginInit();
            ((ISupportInitialize)cmdB).BeginInit();
            ((ISupportInitialize)cmdA).BeginInit();
            ((ISupportInitialize)cmdD).BeginInit();
            ((ISupportInitialize)cmdC).BeginInit();
            ((ISupportInitialize)cmdF).BeginInit();
            ((ISupportInitialize)cmdE).BeginInit();
            ((ISupportInitialize)cmdEsc).BeginInit();
            SuspendLayout();
            // 
            // cmd0
            // 
            cmd0.BackColor = System.Drawing.SystemColors.Window;
            cmd0.Blink.FinalBlinkState = false;
            cmd0.FocusOnClick = false;
            cmd0.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd0.LocalizedText.Text = "0";
            cmd0.Location = new System.Drawing.Point(82, 180);
            cmd0.Name = "cmd0";
            cmd0.Size = new System.Drawing.Size(40, 40);
            cmd0.TabIndex = 1;
            cmd0.TabStop = false;
            cmd0.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd1
            // 
            cmd1.BackColor = System.Drawing.SystemColors.Window;
            cmd1.Blink.FinalBlinkState = false;
            cmd1.FocusOnClick = false;
            cmd1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd1.LocalizedText.Text = "1";
            cmd1.Location = new System.Drawing.Point(122, 180);
            cmd1.Name = "cmd1";
            cmd1.Size = new System.Drawing.Size(40, 40);
            cmd1.TabIndex = 1;
            cmd1.TabStop = false;
            cmd1.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd2
            // 
            cmd2.BackColor = System.Drawing.SystemColors.Window;
            cmd2.Blink.FinalBlinkState = false;
            cmd2.FocusOnClick = false;
            cmd2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd2.LocalizedText.Text = "2";
            cmd2.Location = new System.Drawing.Point(162, 180);
            cmd2.Name = "cmd2";
            cmd2.Size = new System.Drawing.Size(40, 40);
            cmd2.TabIndex = 1;
            cmd2.TabStop = false;
            cmd2.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd4
            // 
            cmd4.BackColor = System.Drawing.SystemColors.Window;
            cmd4.Blink.FinalBlinkState = false;
            cmd4.FocusOnClick = false;
            cmd4.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd4.LocalizedText.Text = "4";
            cmd4.Location = new System.Drawing.Point(82, 140);
            cmd4.Name = "cmd4";
            cmd4.Size = new System.Drawing.Size(40, 40);
            cmd4.TabIndex = 1;
            cmd4.TabStop = false;
            cmd4.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd7
            // 
            cmd7.BackColor = System.Drawing.SystemColors.Window;
            cmd7.Blink.FinalBlinkState = false;
            cmd7.FocusOnClick = false;
            cmd7.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd7.LocalizedText.Text = "7";
            cmd7.Location = new System.Drawing.Point(202, 140);
            cmd7.Name = "cmd7";
            cmd7.Size = new System.Drawing.Size(40, 40);
            cmd7.TabIndex = 1;
            cmd7.TabStop = false;
            cmd7.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd5
            // 
            cmd5.BackColor = System.Drawing.SystemColors.Window;
            cmd5.Blink.FinalBlinkState = false;
            cmd5.FocusOnClick = false;
            cmd5.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd5.LocalizedText.Text = "5";
            cmd5.Location = new System.Drawing.Point(122, 140);
            cmd5.Name = "cmd5";
            cmd5.Size = new System.Drawing.Size(40, 40);
            cmd5.TabIndex = 1;
            cmd5.TabStop = false;
            cmd5.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd8
            // 
            cmd8.BackColor = System.Drawing.SystemColors.Window;
            cmd8.Blink.FinalBlinkState = false;
            cmd8.FocusOnClick = false;
            cmd8.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd8.LocalizedText.Text = "8";
            cmd8.Location = new System.Drawing.Point(82, 100);
            cmd8.Name = "cmd8";
            cmd8.Size = new System.Drawing.Size(40, 40);
            cmd8.TabIndex = 1;
            cmd8.TabStop = false;
            cmd8.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd9
            // 
            cmd9.BackColor = System.Drawing.SystemColors.Window;
            cmd9.Blink.FinalBlinkState = false;
            cmd9.FocusOnClick = false;
            cmd9.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd9.LocalizedText.Text = "9";
            cmd9.Location = new System.Drawing.Point(122, 100);
            cmd9.Name = "cmd9";
            cmd9.Size = new System.Drawing.Size(40, 40);
            cmd9.TabIndex = 1;
            cmd9.TabStop = false;
            cmd9.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd6
            // 
            cmd6.BackColor = System.Drawing.SystemColors.Window;
            cmd6.Blink.FinalBlinkState = false;
            cmd6.FocusOnClick = false;
            cmd6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd6.LocalizedText.Text = "6";
            cmd6.Location = new System.Drawing.Point(162, 140);
            cmd6.Name = "cmd6";
            cmd6.Size = new System.Drawing.Size(40, 40);
            cmd6.TabIndex = 1;
            cmd6.TabStop = false;
            cmd6.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmd3
            // 
            cmd3.BackColor = System.Drawing.SystemColors.Window;
            cmd3.Blink.FinalBlinkState = false;
            cmd3.FocusOnClick = false;
            cmd3.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmd3.LocalizedText.Text = "3";
            cmd3.Location = new System.Drawing.Point(202, 180);
            cmd3.Name = "cmd3";
            cmd3.Size = new System.Drawing.Size(40, 40);
            cmd3.TabIndex = 1;
            cmd3.TabStop = false;
            cmd3.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdDel
            // 
            cmdDel.Blink.FinalBlinkState = false;
            cmdDel.FocusOnClick = false;
            cmdDel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdDel.LocalizedText.Text = "keyDel";
            cmdDel.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
            cmdDel.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Message;
            cmdDel.Location = new System.Drawing.Point(2, 140);
            cmdDel.Name = "cmdDel";
            cmdDel.Size = new System.Drawing.Size(40, 40);
            cmdDel.TabIndex = 1;
            cmdDel.TabStop = false;
            cmdDel.Click += new EventHandler(cmdDel_Click);
            // 
            // cmdEnd
            // 
            cmdEnd.Blink.FinalBlinkState = false;
            cmdEnd.FocusOnClick = false;
            cmdEnd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdEnd.LocalizedText.Text = "keyEnd";
            cmdEnd.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
            cmdEnd.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Message;
            cmdEnd.Location = new System.Drawing.Point(42, 140);
            cmdEnd.Name = "cmdEnd";
            cmdEnd.Size = new System.Drawing.Size(40, 40);
            cmdEnd.TabIndex = 1;
            cmdEnd.TabStop = false;
            cmdEnd.TransparentColor = System.Drawing.Color.White;
            cmdEnd.Click += new EventHandler(cmdEnd_Click);
            // 
            // cmdHome
            // 
            cmdHome.Blink.FinalBlinkState = false;
            cmdHome.FocusOnClick = false;
            cmdHome.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdHome.LocalizedText.Text = "keyHome";
            cmdHome.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
            cmdHome.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Message;
            cmdHome.Location = new System.Drawing.Point(42, 100);
            cmdHome.Name = "cmdHome";
            cmdHome.Size = new System.Drawing.Size(40, 40);
            cmdHome.TabIndex = 1;
            cmdHome.TabStop = false;
            cmdHome.TransparentColor = System.Drawing.Color.White;
            cmdHome.Click += new EventHandler(cmdHome_Click);
            // 
            // cmdBack
            // 
            cmdBack.Blink.FinalBlinkState = false;
            cmdBack.FocusOnClick = false;
            cmdBack.Image = (Image)resources.GetObject("cmdBack.Image");
            cmdBack.Location = new System.Drawing.Point(242, 100);
            cmdBack.Name = "cmdBack";
            cmdBack.Size = new System.Drawing.Size(40, 40);
            cmdBack.TabIndex = 1;
            cmdBack.TabStop = false;
            cmdBack.TransparentColor = System.Drawing.Color.White;
            cmdBack.Click += new EventHandler(cmdBack_Click);
            // 
            // cmdEnter
            // 
            cmdEnter.BackColor = System.Drawing.SystemColors.Control;
            cmdEnter.Blink.FinalBlinkState = false;
            cmdEnter.FocusOnClick = false;
            cmdEnter.Image = (Image)resources.GetObject("cmdEnter.Image");
            cmdEnter.Location = new System.Drawing.Point(242, 140);
            cmdEnter.Name = "cmdEnter";
            cmdEnter.Size = new System.Drawing.Size(40, 80);
            cmdEnter.TabIndex = 1;
            cmdEnter.TabStop = false;
            cmdEnter.TransparentColor = System.Drawing.Color.White;
            cmdEnter.Click += new EventHandler(cmdEnter_Click);
            // 
            // cmdLeft
            // 
            cmdLeft.Blink.FinalBlinkState = false;
            cmdLeft.FocusOnClick = false;
            cmdLeft.Image = (Image)resources.GetObject("cmdLeft.Image");
            cmdLeft.Location = new System.Drawing.Point(2, 180);
            cmdLeft.Name = "cmdLeft";
            cmdLeft.Size = new System.Drawing.Size(40, 40);
            cmdLeft.TabIndex = 1;
            cmdLeft.TabStop = false;
            cmdLeft.TransparentColor = System.Drawing.Color.White;
            cmdLeft.Click += new EventHandler(cmdLeft_Click);
            // 
            // cmdRight
            // 
            cmdRight.Blink.FinalBlinkState = false;
            cmdRight.FocusOnClick = false;
            cmdRight.Image = (Image)resources.GetObject("cmdRight.Image");
            cmdRight.Location = new System.Drawing.Point(42, 180);
            cmdRight.Name = "cmdRight";
            cmdRight.Size = new System.Drawing.Size(40, 40);
            cmdRight.TabIndex = 1;
            cmdRight.TabStop = false;
            cmdRight.TransparentColor = System.Drawing.Color.White;
            cmdRight.Click += new EventHandler(cmdRight_Click);
            // 
            // vouMinValue
            // 
            vouMinValue.Border.Style = BorderStyle.None;
            vouMinValue.Format = Format.Hex;
            vouMinValue.Label.Border.Style = BorderStyle.None;
            vouMinValue.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vouMinValue.Location = new System.Drawing.Point(176, 32);
            vouMinValue.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            vouMinValue.Name = "vouMinValue";
            vouMinValue.RegionLayout = MelveLor.Forms.VarOutRegionLayouts.LabelLeft;
            vouMinValue.Size = new System.Drawing.Size(104, 21);
            vouMinValue.Unit.Border.Style = BorderStyle.None;
            vouMinValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            vouMinValue.Unit.SizeRatio = 0.25D;
            vouMinValue.Unit.TextAlign = HorizontalAlignment.Left;
            vouMinValue.VWItem.Name = "__UNLINKED_UI4";
            // 
            // vouMaxValue
            // 
            vouMaxValue.Border.Style = BorderStyle.None;
            vouMaxValue.Format = Format.Hex;
            vouMaxValue.Label.Border.Style = BorderStyle.None;
            vouMaxValue.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            vouMaxValue.Location = new System.Drawing.Point(176, 4);
            vouMaxValue.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            vouMaxValue.Name = "vouMaxValue";
            vouMaxValue.RegionLayout = MelveLor.Forms.VarOutRegionLayouts.LabelLeft;
            vouMaxValue.Size = new System.Drawing.Size(104, 21);
            vouMaxValue.Unit.Border.Style = BorderStyle.None;
            vouMaxValue.Unit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            vouMaxValue.Unit.SizeRatio = 0.25D;
            vouMaxValue.Unit.TextAlign = HorizontalAlignment.Left;
            vouMaxValue.VWItem.Name = "__UNLINKED_UI4";
            // 
            // numEdit
            // 
            numEdit.FocusNext = false;
            numEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            numEdit.Format = Format.Hex;
            numEdit.LimitCheck = LimitCheckMode.None;
            numEdit.Location = new System.Drawing.Point(2, 2);
            numEdit.Name = "numEdit";
            numEdit.RestoreOnLostFocus = false;
            numEdit.Size = new System.Drawing.Size(142, 26);
            numEdit.TabIndex = 0;
            numEdit.Text = "0";
            numEdit.TextAlign = HorizontalAlignment.Right;
            numEdit.UseItemLimits = false;
            numEdit.VWItem.Name = "__UNLINKED_UI4";
            numEdit.WriteOnReturn = true;
            numEdit.KeyDown += new KeyEventHandler(numEdit_KeyDown);
            numEdit.EditStateChange += new EditStateChangeHandler(numEdit_EditStateChange);
            numEdit.Limit += new NumEditLimitEventHandler(numEdit_Limit);
            numEdit.ValidInput += new EventHandler(numEdit_ValidInput);
            // 
            // lblUnit
            // 
            lblUnit.Blink.FinalBlinkState = false;
            lblUnit.Border.Style = BorderStyle.None;
            lblUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblUnit.LocalizedText.Text = "Einheit";
            lblUnit.Location = new System.Drawing.Point(2, 32);
            lblUnit.Name = "lblUnit";
            lblUnit.Size = new System.Drawing.Size(142, 23);
            lblUnit.TextAlign = ContentAlign.MiddleRight;
            // 
            // cmdB
            // 
            cmdB.BackColor = System.Drawing.SystemColors.Window;
            cmdB.Blink.FinalBlinkState = false;
            cmdB.FocusOnClick = false;
            cmdB.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdB.LocalizedText.Text = "B";
            cmdB.Location = new System.Drawing.Point(202, 100);
            cmdB.Name = "cmdB";
            cmdB.Size = new System.Drawing.Size(40, 40);
            cmdB.TabIndex = 1;
            cmdB.TabStop = false;
            cmdB.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdA
            // 
            cmdA.BackColor = System.Drawing.SystemColors.Window;
            cmdA.Blink.FinalBlinkState = false;
            cmdA.FocusOnClick = false;
            cmdA.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdA.LocalizedText.Text = "A";
            cmdA.Location = new System.Drawing.Point(162, 100);
            cmdA.Name = "cmdA";
            cmdA.Size = new System.Drawing.Size(40, 40);
            cmdA.TabIndex = 1;
            cmdA.TabStop = false;
            cmdA.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdD
            // 
            cmdD.BackColor = System.Drawing.SystemColors.Window;
            cmdD.Blink.FinalBlinkState = false;
            cmdD.FocusOnClick = false;
            cmdD.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdD.LocalizedText.Text = "D";
            cmdD.Location = new System.Drawing.Point(122, 60);
            cmdD.Name = "cmdD";
            cmdD.Size = new System.Drawing.Size(40, 40);
            cmdD.TabIndex = 1;
            cmdD.TabStop = false;
            cmdD.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdC
            // 
            cmdC.BackColor = System.Drawing.SystemColors.Window;
            cmdC.Blink.FinalBlinkState = false;
            cmdC.FocusOnClick = false;
            cmdC.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdC.LocalizedText.Text = "C";
            cmdC.Location = new System.Drawing.Point(82, 60);
            cmdC.Name = "cmdC";
            cmdC.Size = new System.Drawing.Size(40, 40);
            cmdC.TabIndex = 1;
            cmdC.TabStop = false;
            cmdC.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdF
            // 
            cmdF.BackColor = System.Drawing.SystemColors.Window;
            cmdF.Blink.FinalBlinkState = false;
            cmdF.FocusOnClick = false;
            cmdF.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdF.LocalizedText.Text = "F";
            cmdF.Location = new System.Drawing.Point(202, 60);
            cmdF.Name = "cmdF";
            cmdF.Size = new System.Drawing.Size(40, 40);
            cmdF.TabIndex = 1;
            cmdF.TabStop = false;
            cmdF.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdE
            // 
            cmdE.BackColor = System.Drawing.SystemColors.Window;
            cmdE.Blink.FinalBlinkState = false;
            cmdE.FocusOnClick = false;
            cmdE.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdE.LocalizedText.Text = "E";
            cmdE.Location = new System.Drawing.Point(162, 60);
            cmdE.Name = "cmdE";
            cmdE.Size = new System.Drawing.Size(40, 40);
            cmdE.TabIndex = 1;
            cmdE.TabStop = false;
            cmdE.Click += new EventHandler(cmdNumber_Click);
            // 
            // cmdEsc
            // 
            cmdEsc.Blink.FinalBlinkState = false;
            cmdEsc.FocusOnClick = false;
            cmdEsc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            cmdEsc.LocalizedText.Text = "keyEsc";
            cmdEsc.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
            cmdEsc.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Message;
            cmdEsc.Location = new System.Drawing.Point(2, 100);
            cmdEsc.Name = "cmdEsc";
            cmdEsc.Size = new System.Drawing.Size(40, 40);
            cmdEsc.TabIndex = 32;
            cmdEsc.Click += new EventHandler(cmdEsc_Click);
            // 
            // lbMin
            // 
            lbMin.Font = new System.Drawing.Font("Wingdings", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            lbMin.Location = new System.Drawing.Point(146, 32);
            lbMin.Name = "lbMin";
            lbMin.Size = new System.Drawing.Size(30, 21);
            lbMin.TabIndex = 42;
            lbMin.Text = "ò";
            lbMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbMax
            // 
            lbMax.Font = new System.Drawing.Font("Wingdings", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            lbMax.Location = new System.Drawing.Point(146, 4);
            lbMax.Name = "lbMax";
            lbMax.Size = new System.Drawing.Size(30, 21);
            lbMax.TabIndex = 43;
            lbMax.Text = "ñ";
            lbMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HexPad
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(284, 222);
            ControlBox = false;
            Controls.Add(lbMin);
            Controls.Add(lbMax);
            Controls.Add(cmdEsc);
            Controls.Add(lblUnit);
            Controls.Add(numEdit);
            Controls.Add(vouMinValue);
            Controls.Add(vouMaxValue);
            Controls.Add(cmdLeft);
            Controls.Add(cmdRight);
            Controls.Add(cmdBack);
            Controls.Add(cmdEnter);
            Controls.Add(cmdDel);
            Controls.Add(cmdEnd);
            Controls.Add(cmdHome);
            Controls.Add(cmd0);
            Controls.Add(cmd1);
            Controls.Add(cmd2);
            Controls.Add(cmd4);
            Controls.Add(cmd7);
            Controls.Add(cmd5);
            Controls.Add(cmdE);
            Controls.Add(cmdA);
            Controls.Add(cmdF);
            Controls.Add(cmdB);
            Controls.Add(cmdC);
            Controls.Add(cmdD);
            Controls.Add(cmd8);
            Controls.Add(cmd9);
            Controls.Add(cmd6);
            Controls.Add(cmd3);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HexPad";
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ((ISupportInitialize)cmd0).EndInit();
            ((ISupportInitialize)cmd1).EndInit();
            ((ISupportInitialize)cmd2).EndInit();
            ((ISupportInitialize)cmd4).EndInit();
            ((ISupportInitialize)cmd7).EndInit();
            ((ISupportInitialize)cmd5).EndInit();
            ((ISupportInitialize)cmd8).EndInit();
            ((ISupportInitialize)cmd9).EndInit();
            ((ISupportInitialize)cmd6).EndInit();
            ((ISupportInitialize)cmd3).EndInit();
            ((ISupportInitialize)cmdDel).EndInit();
            ((ISupportInitialize)cmdEnd).EndInit();
            ((ISupportInitialize)cmdHome).EndInit();
            ((ISupportInitialize)cmdBack).EndInit();
            ((ISupportInitialize)cmdEnter).EndInit();
            ((ISupportInitialize)cmdLeft).EndInit();
            ((ISupportInitialize)cmdRight).EndInit();
            ((ISupportInitialize)vouMinValue).EndInit();
            ((ISupportInitialize)vouMaxValue).EndInit();
            ((ISupportInitialize)lblUnit).EndInit();
            ((ISupportInitialize)cmdB).EndInit();
            ((ISupportInitialize)cmdA).EndInit();
            ((ISupportInitialize)cmdD).EndInit();
            ((ISupportInitialize)cmdC).EndInit();
            ((ISupportInitialize)cmdF).EndInit();
            ((ISupportInitialize)cmdE).EndInit();
            ((ISupportInitialize)cmdEsc).EndInit();
            ResumeLayout(false);
            PerformLayout();
		}
		#region interface

		/// <summary>
		/// Exposes the form's own Location through the pad interface.
		/// </summary>
		System.Drawing.Point IInputPad.Location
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
		/// Forwards to the form's own Scale(float).
		/// </summary>
		void IInputPad.Scale(float scaling)
		{
			Scale(scaling);
		}
		#endregion
	}
}
