/*
 * Shows a touch keyboard of 32 switches for editing the value of a VarIn control bit by bit, with
 * binary, decimal and hex readouts of the same value. Show or ShowDialog records the modal style,
 * then calls Initialize, which stores the edit control, picks the caption, enables as many
 * switches as the item's data type has bits, loads the current value into the switches and
 * readouts, and places the window. Each switch edit copies the new whole value to the enabled
 * switches and the three readouts and puts the VarIn into edit state. Enter writes the binary
 * readout's value back and calls StopEdit(true). Esc only closes the window, and losing activation
 * closes it and calls StopEdit(false) on a VarIn that has WriteOnReturn set and is still editing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// RaldeRen.NET touch keyboard for editing values bit by bit.
    /// </summary>
    public class BinaryPad : Form, IInputPad
    {
        #region "Private Fields"

        /// <summary>
        /// Set by Show (false) or ShowDialog (true) before Initialize runs; every close path reads
        /// it to choose between setting DialogResult, which ends a modal loop, and Hide for the
        /// non-modal window.
        /// </summary>
        private bool _bModal;
        /// <summary>
        /// The control the pad was opened for; set by Initialize and cleared on deactivation and
        /// dispose, so handlers that run afterwards find no VarIn and skip their write-back.
        /// </summary>
        private Control _Control;
        /// <summary>
        /// Number of switches in use for the current data type (0, 1, 8, 16 or 32); switches at or
        /// above this index stay disabled and are not updated on edits.
        /// </summary>
        private int _iBitCount;
        /// <summary>
        /// Indexed by bit number, filled in the constructor; all 32 slots must be filled before
        /// Initialize runs, because Initialize touches every slot.
        /// </summary>
        private Switch[] _switches = new Switch[32];
        #endregion

        #region "Constructor"

        /// <summary> 
        /// Initializes a new instance of the <see cref="BinaryPad"/> class.
        /// </summary>
        public BinaryPad()
        {
            // Must run first, because the loop below walks the child controls that
            // InitializeComponent creates.
            InitializeComponent();
            Switch swt;
            Int32 i;

            //Put all the Bit switches into an array for quick referencing.
            foreach (Control c in this.Controls)
            {
                // Only Switch children are indexed; the buttons and readouts fail the cast and are
                // skipped.
                swt = c as Switch;
                if (swt != null)
                {
                    // The slot comes from the switch's displayed text parsed as an integer, so
                    // switch "5" lands in slot 5; the text must be 0 to 31 to fit the array, and a
                    // switch whose text is not a number is left out.
                    if (Int32.TryParse(swt.Text, out i))
                    {
                        _switches[i] = swt;
                    }
                }
            }
        }
        #endregion

        #region "Overrides"

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the <see cref="BinaryPad"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">True if the object to be disposed is managed.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Only on an explicit Dispose are the designer components released and the edit
            // control reference dropped; the finalizer path goes straight to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                _Control = null;
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Raises the <see cref="Form.Deactivate"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Deactivation, for example a touch outside the pad, counts as cancel: a modal pad
            // ends with Cancel, a non-modal one is only hidden and can be shown again.
            if (_bModal)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                Hide();
            }

            VarIn VarIn = _Control as VarIn;
            // Only a VarIn that writes on return and is still in the editing state has its edit
            // ended, with false; other controls are left as they are.
            if (VarIn != null && VarIn.WriteOnReturn && VarIn.VWItem.EditState == EditStates.Editing)
            {
                VarIn.StopEdit(false);
            }

            // Cleared last, after the edit has been ended, so the check above can still reach the
            // control.
            _Control = null;
        }

        /// <summary>
        /// Overwritten in base class to customize actions when the size of this Window is changed.
        /// </summary>
        /// <param name="dx">Scaling factor for width.</param>
        /// <param name="dy">Scaling factor for height.</param>
        protected override void ScaleCore(Single dx, Single dy)
        {
            // The base call resizes and moves the children first; the loop then sets each direct
            // child's font, which the base scaling does not change here.
            base.ScaleCore(dx, dy);
            foreach (Control c in this.Controls)
            {
                // Example: dx = 2 turns the 14.25 pt switch font into 14.25 × 1.5 = 21.375 pt, as
                // computed in ScaleFont.
                c.Font = ScaleFont(c.Font, dx);
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Shows this window for the specified control in non-modal style.
        /// </summary>
        /// <param name="editControl">The <see cref="VarIn"/> control this window is show for.</param>
        /// <param name="position">The position to locate this window related to the parameter editControl.</param>
        public void Show(Control editControl, TouchKeyboardPosition position)
        {
            _bModal = false;
            // Initialize has to run before the window is shown, so the caption, switches, readouts
            // and location are set before it appears.
            Initialize(editControl, position);
            // Non-modal: returns at once and the pad stays open until Enter, Esc or deactivation
            // hides it.
            Show();
        }

        /// <summary>
        /// Shows this window for the specified control in modal style.
        /// </summary>
        /// <param name="editControl">The <see cref="VarIn"/> control this window is show for.</param>
        /// <param name="position">The position to locate this window related to the parameter editControl.</param>
        public void ShowDialog(Control editControl, TouchKeyboardPosition position)
        {
            _bModal = true;
            Initialize(editControl, position);
            // Blocks until a handler sets DialogResult, which the modal close paths do.
            ShowDialog();
        }

        /// <summary>
        /// Occurs when the enter symbol of this BinaryPad is clicked to finish the edit state of a <see cref="VarIn"/>.
        /// </summary>
        /// <param name="sender">The event source. It is <see cref="CommandButton"/>.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        private void cmdEnter_Click(Object sender, EventArgs e)
        {
            // Without a VarIn, Enter writes nothing and only closes the pad; Initialize disables
            // Enter whenever the data type yields no bits.
            VarIn _VarIn = _Control as VarIn;

            if (_VarIn != null)
            {
                // The binary readout is the source of the result, because every switch edit copies
                // the new value into it as well.
                _VarIn.VWItem.EditableState = vouBinary.VWItem.Value;
                // Ending the edit with true is the only path in this class that commits the value
                // to the VarIn.
                _VarIn.StopEdit(true);
            }

            if (_bModal)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Occurs when the close symbol of this BinaryPad is clicked to escape the edit state of a <see cref="VarIn"/>.
        /// </summary>
        /// <param name="sender">The event source. It is <see cref="CommandButton"/>.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        private void cmdEsc_Click(Object sender, EventArgs e)
        {
            // Esc writes nothing back and does not end the edit itself; the deactivation that
            // follows closing is where a WriteOnReturn VarIn gets StopEdit(false).
            if (_bModal)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Handler for <see cref="Switch.ChangedByEditing" />.
        /// Gets called when the state of the bit on this keyboard is changed.
        /// </summary>
        /// <param name="sender">The event source. It is <see cref="Switch"/>.</param>
        /// <param name="e">A <see cref="DigitalChangeEventArgs"/> that contains the event data.</param>
        private void swtBit_ChangedByEditing(Object sender, DigitalChangeEventArgs e)
        {
            // The sender's item holds the whole value after the toggle, not a single bit, so the
            // value is read from it and shared with the others.
            Switch _Bit = sender as Switch;

            //Update all the Bit switches.
            Int64 iValue = _Bit.VWItem.Value;
            // Only the enabled switches are brought in line; with a 16-bit type, switches 16 to 31
            // keep the value Initialize gave them.
            for (Int32 i = 0; i < _iBitCount; i++)
            {
                _switches[i].VWItem.Value = iValue;
            }

            //Update the Var Outs.
            vouBinary.VWItem.Value = iValue;
            // All three readouts take the same number and differ only in their Format (default,
            // Hex and Binary, set in InitializeComponent).
            vouDecimal.VWItem.Value = iValue;
            vouHex.VWItem.Value = iValue;

            //Change the caller edit control to edit state if not done so yet.
            VarIn _VarIn = _Control as VarIn;
            // Starting the edit is done once: later toggles find the item already editing and skip
            // StartEdit.
            if (_VarIn != null && _VarIn.VWItem.EditState != EditStates.Editing)
            {
                _VarIn.VWItem.StartEdit();
            }
        }
        #endregion

        #region "Helper Methods"

        /// <summary>
        /// Initializes this window for the specified control.
        /// </summary>
        /// <param name="editControl">The <see cref="VarIn"/> control this window is show for.</param>
        /// <param name="position">The position to locate this window related to the parameter editControl.</param>
        private void Initialize(Control editControl, TouchKeyboardPosition position)
        {
            // Stored first, because the handlers and OnDeactivate read the control from this field
            // rather than from the parameters.
            _Control = editControl;

            //Get the corresponding information of the VarIn control to initialize this window. 
            VarIn _VarIn = _Control as VarIn;
            String _sText;
            Object _oState;
            DataTypes _DataType;

            //Set default values if no VarIn control is selected.
            if (_VarIn != null)
            {
                // Caption order: the label's display text, then the item's own text, then the
                // localized fallback caption.
                if (!String.IsNullOrEmpty(_VarIn.Label.Text.DisplayText))
                {
                    _sText = _VarIn.Label.Text.DisplayText;
                }
                else if (!String.IsNullOrEmpty(_VarIn.VWItem.Text))
                {
                    _sText = _VarIn.VWItem.Text;
                }
                else
                {
                    _sText = Localization.GetText(TextTypes.HardCoded, "Dialogs.TouchKeyboards.NumPad.Caption");
                }
                _DataType = _VarIn.VWItem.DataType;
                // The current editable value is read here, so the pad opens on the value being
                // edited rather than on the last value written.
                _oState = _VarIn.VWItem.EditableState;
            }
            else
            {
                _sText = Localization.GetText(TextTypes.HardCoded, "Dialogs.TouchKeyboards.NumPad.Caption");
                _DataType = DataTypes.VT_NULL;
                // Without a VarIn the pad opens with value 0 and type VT_NULL. That gives 0
                // bits, so every switch is disabled and Enter is off.
                _oState = 0;
            }

            //Assign the Text Property to the caption of this window.
            this.Text = _sText;

            //Initialize the Bit switches for the specified type.
            _iBitCount = GetBitCount(_DataType);
            // Enabled switches and the readouts get a name chosen by data type; disabled switches
            // get an empty name.
            String sPvar = GetPseudoVariable(_DataType);
            // Runs over all 32 slots, not just _iBitCount, so switches left over from a wider type
            // are disabled again when a narrower one opens.
            for (Int32 i = 0; i < _switches.Length; i++)
            {
                _switches[i].Enabled = i < _iBitCount;
                _switches[i].VWItem.Name = i < _iBitCount ? sPvar : "";
                // Convert.ToInt64 turns a null state into 0 and throws on a value it cannot
                // convert to a number.
                _switches[i].VWItem.Value = Convert.ToInt64(_oState);
            }

            //Initialize the Var Outs for the specified type.
            vouBinary.VWItem.Name = sPvar;
            vouDecimal.VWItem.Name = sPvar;
            vouHex.VWItem.Name = sPvar;
            vouBinary.VWItem.Value = _oState;
            vouDecimal.VWItem.Value = _oState;
            vouHex.VWItem.Value = _oState;

            //Don't allow enter if no bits.
            cmdEnter.Enabled = _iBitCount > 0;

            //Adjust the dimension of this window to fit its contents.
            ClientSize = ClientSize;

            //Set the position of this keyboard window.
            Location = CalcLocation(position, editControl);
        }

        /// <summary>
        /// Returns the number of bits of this dialog based on the data type passed in.
        /// </summary>
        /// <param name="dataType">The data type of the edited item.</param>
        private Int32 GetBitCount(DataTypes dataType)
        {
            // Types not listed here get 0 bits, which disables every switch and the Enter button.
            switch (dataType)
            {
                case DataTypes.VT_BOOL:
                    // A boolean uses only switch 0.
                    return 1;
                case DataTypes.VT_I1:
                case DataTypes.VT_UI1:
                    return 8;
                case DataTypes.VT_I2:
                case DataTypes.VT_UI2:
                    return 16;
                case DataTypes.VT_I4:
                case DataTypes.VT_UI4:
                    return 32;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the pseudo variable of this dialog based on the data type passed in.
        /// </summary>
        /// <param name="dataType">The data type of the edited item.</param>
        private String GetPseudoVariable(DataTypes dataType)
        {
            // The name follows the same type list as GetBitCount, so a type with no bits also gets
            // an empty name.
            switch (dataType)
            {
                case DataTypes.VT_BOOL:
                    return "__UNLINKED_BOOL";
                case DataTypes.VT_I1:
                    return "__UNLINKED_I1";
                case DataTypes.VT_UI1:
                    return "__UNLINKED_UI1";
                case DataTypes.VT_I2:
                    return "__UNLINKED_I2";
                case DataTypes.VT_UI2:
                    return "__UNLINKED_UI2";
                case DataTypes.VT_I4:
                    return "__UNLINKED_I4";
                case DataTypes.VT_UI4:
                    return "__UNLINKED_UI4";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Scales a font by the specified ratio.
        /// </summary>
        /// <param name="font">The <see cref="Font"/> to scale.</param>
        /// <param name="ratio">The ratio to scale the font by.</param>
        private Font ScaleFont(Font font, Single ratio)
        {
            //Font size depends on the ratio of the width of form to width of companion on which keyboard is displayed. If form is twice as wide, then font is 50% greater in size.
            Single fontSize = font.Size * (ratio * .5f + .5f);

            //Return the new scaled in a new Font.
            Font newFont = new Font(font.FontFamily, fontSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            return newFont != null ? newFont : font;
        }

        /// <summary>
        /// Calculates the Point for the keyBoard Window Position, I.E. in the center of the screen, at the bottom left, and so on.
        /// </summary>
        /// <param name="position">The position to locate this window related to the parameter editControl.</param>
        /// <param name="editControl">The <see cref="VarIn"/> control this window is show for.</param>
        private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
        {
            // All clamping uses the screen that holds the edit control.
            Screen screen = Screen.FromControl(editControl);
            switch (position)
            {
                // Worked example: control at screen (100, 500), height 30, pad 372×220 on a
                // 1920×1080 screen: 100+372 < 1920 keeps X = 100; 500+30+220 = 750 < 1080 places Y
                // = 530, just below the control.
                case TouchKeyboardPosition.AtControl:
                    //Try a number of locations attached to it.
                    Point point = new Point();

                    //Parent Container
                    Control parent = editControl.Parent;

                    //Client coordinates of editcontrol to Parent Containerform.
                    Point point1 = parent.PointToScreen(editControl.Location);

                    //Out to the right, completely attached to the window.
                    if (point1.X + this.Width < screen.Bounds.Right)
                    {
                        point.X = point1.X;
                    }
                    else
                    {
                        // Too little room on the right: the pad is aligned to the right screen
                        // edge instead of the control's left edge.
                        point.X = screen.Bounds.Right - this.Width;
                    }

                    //Out to the bottom, completely attached to the window.
                    if (point1.Y + editControl.Height + this.Height < screen.Bounds.Bottom)
                    {
                        point.Y = point1.Y + editControl.Height;
                    }
                    else if (point1.Y - this.Height > screen.Bounds.Top)
                    { //Out to the top, completely attached to the window.
                        point.Y = point1.Y - this.Height;
                    }
                    else //Display at the window top.
                    {
                        point.Y = screen.Bounds.Top;
                    }
                    return point;
                case TouchKeyboardPosition.CenterParent:
                    //Center on the parent form, kept inside the screen.
                    Form form = editControl.FindForm();
                    // Worked example: form at (0, 0) sized 800×600 with the pad at 372×220 gives
                    // (214, 190); the checks below then move any edge that sits past the screen
                    // bounds back inside.
                    Point point2 = new Point(form.Left + ((form.Width - Width) / 2), form.Top + ((form.Height - Height) / 2));
                    // Left and top are clamped against 0, right and bottom against the screen
                    // bounds.
                    if (point2.X < 0)
                    {
                        point2.X = 0;
                    }
                    if (point2.X + Width > screen.Bounds.Right)
                    {
                        point2.X = screen.Bounds.Right - Width;
                    }
                    if (point2.Y < 0)
                    {
                        point2.Y = 0;
                    }
                    if (point2.Y + Height > screen.Bounds.Bottom)
                    {
                        point2.Y = screen.Bounds.Bottom - Height;
                    }
                    return point2;
                case TouchKeyboardPosition.CenterScreen:
                    // Centers using the screen's width and height only.
                    return new Point((screen.Bounds.Width - Width) / 2, (screen.Bounds.Height - Height) / 2);
                case TouchKeyboardPosition.Manual:
                default:
                    //No change in location based on EditControl.
                    return Location;
            }
        }
        #endregion

        #region "Windows Form Designer Generated Code"

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BinaryPad));
            this.cmdEnter = new MelveLor.Forms.CommandButton();
            this.cmdBit0 = new MelveLor.Forms.Switch();
            this.cmdBit1 = new MelveLor.Forms.Switch();
            this.cmdBit2 = new MelveLor.Forms.Switch();
            this.cmdBit3 = new MelveLor.Forms.Switch();
            this.cmdBit7 = new MelveLor.Forms.Switch();
            this.cmdBit6 = new MelveLor.Forms.Switch();
            this.cmdBit5 = new MelveLor.Forms.Switch();
            this.cmdBit4 = new MelveLor.Forms.Switch();
            this.cmdBit8 = new MelveLor.Forms.Switch();
            this.cmdBit9 = new MelveLor.Forms.Switch();
            this.cmdBit10 = new MelveLor.Forms.Switch();
            this.cmdBit11 = new MelveLor.Forms.Switch();
            this.cmdBit12 = new MelveLor.Forms.Switch();
            this.cmdBit13 = new MelveLor.Forms.Switch();
            this.cmdBit14 = new MelveLor.Forms.Switch();
            this.cmdBit15 = new MelveLor.Forms.Switch();
            this.cmdBit16 = new MelveLor.Forms.Switch();
            this.cmdBit17 = new MelveLor.Forms.Switch();
            this.cmdBit18 = new MelveLor.Forms.Switch();
            this.cmdBit19 = new MelveLor.Forms.Switch();
            this.cmdBit20 = new MelveLor.Forms.Switch();
            this.cmdBit21 = new MelveLor.Forms.Switch();
            this.cmdBit22 = new MelveLor.Forms.Switch();
            this.cmdBit23 = new MelveLor.Forms.Switch();
            this.cmdBit24 = new MelveLor.Forms.Switch();
            this.cmdBit25 = new MelveLor.Forms.Switch();
            this.cmdBit26 = new MelveLor.Forms.Switch();
            this.cmdBit27 = new MelveLor.Forms.Switch();
            this.cmdBit28 = new MelveLor.Forms.Switch();
            this.cmdBit29 = new MelveLor.Forms.Switch();
            this.cmdBit30 = new MelveLor.Forms.Switch();
            this.cmdBit31 = new MelveLor.Forms.Switch();
            this.vouDecimal = new MelveLor.Forms.VarOut();
            this.vouHex = new MelveLor.Forms.VarOut();
            this.vouBinary = new MelveLor.Forms.VarOut();
            this.cmdEsc = new MelveLor.Forms.CommandButton();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouDecimal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouHex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouBinary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdEnter
            // 
            this.cmdEnter.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEnter.Blink.FinalBlinkState = false;
            this.cmdEnter.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdEnter.FocusOnClick = false;
            this.cmdEnter.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnter.Image")));
            this.cmdEnter.Location = new System.Drawing.Point(330, 98);
            this.cmdEnter.Margin = new System.Windows.Forms.Padding(2);
            this.cmdEnter.Name = "cmdEnter";
            this.cmdEnter.Size = new System.Drawing.Size(40, 120);
            this.cmdEnter.TabIndex = 1;
            this.cmdEnter.TabStop = false;
            this.cmdEnter.TransparentColor = System.Drawing.Color.White;
            this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
            // 
            // cmdBit0
            // 
            this.cmdBit0.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit0.Blink.FinalBlinkState = false;
            this.cmdBit0.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit0.LocalizedText.Text = "0";
            this.cmdBit0.Location = new System.Drawing.Point(286, 178);
            this.cmdBit0.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit0.Name = "cmdBit0";
            this.cmdBit0.Size = new System.Drawing.Size(40, 40);
            this.cmdBit0.TabIndex = 0;
            this.cmdBit0.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit1
            // 
            this.cmdBit1.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit1.Blink.FinalBlinkState = false;
            this.cmdBit1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit1.LocalizedText.Text = "1";
            this.cmdBit1.Location = new System.Drawing.Point(246, 178);
            this.cmdBit1.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit1.Name = "cmdBit1";
            this.cmdBit1.Size = new System.Drawing.Size(40, 40);
            this.cmdBit1.TabIndex = 0;
            this.cmdBit1.VWItem.BitNumber = 1;
            this.cmdBit1.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit2
            // 
            this.cmdBit2.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit2.Blink.FinalBlinkState = false;
            this.cmdBit2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit2.LocalizedText.Text = "2";
            this.cmdBit2.Location = new System.Drawing.Point(206, 178);
            this.cmdBit2.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit2.Name = "cmdBit2";
            this.cmdBit2.Size = new System.Drawing.Size(40, 40);
            this.cmdBit2.TabIndex = 0;
            this.cmdBit2.VWItem.BitNumber = 2;
            this.cmdBit2.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit3
            // 
            this.cmdBit3.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit3.Blink.FinalBlinkState = false;
            this.cmdBit3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit3.LocalizedText.Text = "3";
            this.cmdBit3.Location = new System.Drawing.Point(166, 178);
            this.cmdBit3.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit3.Name = "cmdBit3";
            this.cmdBit3.Size = new System.Drawing.Size(40, 40);
            this.cmdBit3.TabIndex = 0;
            this.cmdBit3.VWItem.BitNumber = 3;
            this.cmdBit3.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit7
            // 
            this.cmdBit7.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit7.Blink.FinalBlinkState = false;
            this.cmdBit7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit7.LocalizedText.Text = "7";
            this.cmdBit7.Location = new System.Drawing.Point(2, 178);
            this.cmdBit7.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit7.Name = "cmdBit7";
            this.cmdBit7.Size = new System.Drawing.Size(40, 40);
            this.cmdBit7.TabIndex = 0;
            this.cmdBit7.VWItem.BitNumber = 7;
            this.cmdBit7.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit6
            // 
            this.cmdBit6.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit6.Blink.FinalBlinkState = false;
            this.cmdBit6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit6.LocalizedText.Text = "6";
            this.cmdBit6.Location = new System.Drawing.Point(42, 178);
            this.cmdBit6.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit6.Name = "cmdBit6";
            this.cmdBit6.Size = new System.Drawing.Size(40, 40);
            this.cmdBit6.TabIndex = 0;
            this.cmdBit6.VWItem.BitNumber = 6;
            this.cmdBit6.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit5
            // 
            this.cmdBit5.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit5.Blink.FinalBlinkState = false;
            this.cmdBit5.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit5.LocalizedText.Text = "5";
            this.cmdBit5.Location = new System.Drawing.Point(82, 178);
            this.cmdBit5.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit5.Name = "cmdBit5";
            this.cmdBit5.Size = new System.Drawing.Size(40, 40);
            this.cmdBit5.TabIndex = 0;
            this.cmdBit5.VWItem.BitNumber = 5;
            this.cmdBit5.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit4
            // 
            this.cmdBit4.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit4.Blink.FinalBlinkState = false;
            this.cmdBit4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit4.LocalizedText.Text = "4";
            this.cmdBit4.Location = new System.Drawing.Point(122, 178);
            this.cmdBit4.Margin = new System.Windows.Forms.Padding(2, 2, 6, 2);
            this.cmdBit4.Name = "cmdBit4";
            this.cmdBit4.Size = new System.Drawing.Size(40, 40);
            this.cmdBit4.TabIndex = 0;
            this.cmdBit4.VWItem.BitNumber = 4;
            this.cmdBit4.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit8
            // 
            this.cmdBit8.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit8.Blink.FinalBlinkState = false;
            this.cmdBit8.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit8.LocalizedText.Text = "8";
            this.cmdBit8.Location = new System.Drawing.Point(286, 138);
            this.cmdBit8.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit8.Name = "cmdBit8";
            this.cmdBit8.Size = new System.Drawing.Size(40, 40);
            this.cmdBit8.TabIndex = 0;
            this.cmdBit8.VWItem.BitNumber = 8;
            this.cmdBit8.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit9
            // 
            this.cmdBit9.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit9.Blink.FinalBlinkState = false;
            this.cmdBit9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit9.LocalizedText.Text = "9";
            this.cmdBit9.Location = new System.Drawing.Point(246, 138);
            this.cmdBit9.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit9.Name = "cmdBit9";
            this.cmdBit9.Size = new System.Drawing.Size(40, 40);
            this.cmdBit9.TabIndex = 0;
            this.cmdBit9.VWItem.BitNumber = 9;
            this.cmdBit9.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit10
            // 
            this.cmdBit10.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit10.Blink.FinalBlinkState = false;
            this.cmdBit10.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit10.LocalizedText.Text = "10";
            this.cmdBit10.Location = new System.Drawing.Point(206, 138);
            this.cmdBit10.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit10.Name = "cmdBit10";
            this.cmdBit10.Size = new System.Drawing.Size(40, 40);
            this.cmdBit10.TabIndex = 0;
            this.cmdBit10.VWItem.BitNumber = 10;
            this.cmdBit10.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit11
            // 
            this.cmdBit11.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit11.Blink.FinalBlinkState = false;
            this.cmdBit11.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit11.LocalizedText.Text = "11";
            this.cmdBit11.Location = new System.Drawing.Point(166, 138);
            this.cmdBit11.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit11.Name = "cmdBit11";
            this.cmdBit11.Size = new System.Drawing.Size(40, 40);
            this.cmdBit11.TabIndex = 0;
            this.cmdBit11.VWItem.BitNumber = 11;
            this.cmdBit11.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit12
            // 
            this.cmdBit12.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit12.Blink.FinalBlinkState = false;
            this.cmdBit12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit12.LocalizedText.Text = "12";
            this.cmdBit12.Location = new System.Drawing.Point(122, 138);
            this.cmdBit12.Margin = new System.Windows.Forms.Padding(2, 2, 6, 2);
            this.cmdBit12.Name = "cmdBit12";
            this.cmdBit12.Size = new System.Drawing.Size(40, 40);
            this.cmdBit12.TabIndex = 0;
            this.cmdBit12.VWItem.BitNumber = 12;
            this.cmdBit12.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit13
            // 
            this.cmdBit13.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit13.Blink.FinalBlinkState = false;
            this.cmdBit13.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit13.LocalizedText.Text = "13";
            this.cmdBit13.Location = new System.Drawing.Point(82, 138);
            this.cmdBit13.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit13.Name = "cmdBit13";
            this.cmdBit13.Size = new System.Drawing.Size(40, 40);
            this.cmdBit13.TabIndex = 0;
            this.cmdBit13.VWItem.BitNumber = 13;
            this.cmdBit13.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit14
            // 
            this.cmdBit14.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit14.Blink.FinalBlinkState = false;
            this.cmdBit14.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit14.LocalizedText.Text = "14";
            this.cmdBit14.Location = new System.Drawing.Point(42, 138);
            this.cmdBit14.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit14.Name = "cmdBit14";
            this.cmdBit14.Size = new System.Drawing.Size(40, 40);
            this.cmdBit14.TabIndex = 0;
            this.cmdBit14.VWItem.BitNumber = 14;
            this.cmdBit14.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit15
            // 
            this.cmdBit15.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit15.Blink.FinalBlinkState = false;
            this.cmdBit15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit15.LocalizedText.Text = "15";
            this.cmdBit15.Location = new System.Drawing.Point(2, 138);
            this.cmdBit15.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit15.Name = "cmdBit15";
            this.cmdBit15.Size = new System.Drawing.Size(40, 40);
            this.cmdBit15.TabIndex = 0;
            this.cmdBit15.VWItem.BitNumber = 15;
            this.cmdBit15.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit16
            // 
            this.cmdBit16.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit16.Blink.FinalBlinkState = false;
            this.cmdBit16.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit16.LocalizedText.Text = "16";
            this.cmdBit16.Location = new System.Drawing.Point(286, 98);
            this.cmdBit16.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit16.Name = "cmdBit16";
            this.cmdBit16.Size = new System.Drawing.Size(40, 40);
            this.cmdBit16.TabIndex = 0;
            this.cmdBit16.VWItem.BitNumber = 16;
            this.cmdBit16.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit17
            // 
            this.cmdBit17.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit17.Blink.FinalBlinkState = false;
            this.cmdBit17.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit17.LocalizedText.Text = "17";
            this.cmdBit17.Location = new System.Drawing.Point(246, 98);
            this.cmdBit17.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit17.Name = "cmdBit17";
            this.cmdBit17.Size = new System.Drawing.Size(40, 40);
            this.cmdBit17.TabIndex = 0;
            this.cmdBit17.VWItem.BitNumber = 17;
            this.cmdBit17.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit18
            // 
            this.cmdBit18.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit18.Blink.FinalBlinkState = false;
            this.cmdBit18.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit18.LocalizedText.Text = "18";
            this.cmdBit18.Location = new System.Drawing.Point(206, 98);
            this.cmdBit18.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit18.Name = "cmdBit18";
            this.cmdBit18.Size = new System.Drawing.Size(40, 40);
            this.cmdBit18.TabIndex = 0;
            this.cmdBit18.VWItem.BitNumber = 18;
            this.cmdBit18.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit19
            // 
            this.cmdBit19.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit19.Blink.FinalBlinkState = false;
            this.cmdBit19.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit19.LocalizedText.Text = "19";
            this.cmdBit19.Location = new System.Drawing.Point(166, 98);
            this.cmdBit19.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit19.Name = "cmdBit19";
            this.cmdBit19.Size = new System.Drawing.Size(40, 40);
            this.cmdBit19.TabIndex = 0;
            this.cmdBit19.VWItem.BitNumber = 19;
            this.cmdBit19.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit20
            // 
            this.cmdBit20.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit20.Blink.FinalBlinkState = false;
            this.cmdBit20.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit20.LocalizedText.Text = "20";
            this.cmdBit20.Location = new System.Drawing.Point(122, 98);
            this.cmdBit20.Margin = new System.Windows.Forms.Padding(2, 2, 6, 2);
            this.cmdBit20.Name = "cmdBit20";
            this.cmdBit20.Size = new System.Drawing.Size(40, 40);
            this.cmdBit20.TabIndex = 0;
            this.cmdBit20.VWItem.BitNumber = 20;
            this.cmdBit20.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit21
            // 
            this.cmdBit21.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit21.Blink.FinalBlinkState = false;
            this.cmdBit21.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit21.LocalizedText.Text = "21";
            this.cmdBit21.Location = new System.Drawing.Point(82, 98);
            this.cmdBit21.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit21.Name = "cmdBit21";
            this.cmdBit21.Size = new System.Drawing.Size(40, 40);
            this.cmdBit21.TabIndex = 0;
            this.cmdBit21.VWItem.BitNumber = 21;
            this.cmdBit21.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit22
            // 
            this.cmdBit22.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit22.Blink.FinalBlinkState = false;
            this.cmdBit22.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit22.LocalizedText.Text = "22";
            this.cmdBit22.Location = new System.Drawing.Point(42, 98);
            this.cmdBit22.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit22.Name = "cmdBit22";
            this.cmdBit22.Size = new System.Drawing.Size(40, 40);
            this.cmdBit22.TabIndex = 0;
            this.cmdBit22.VWItem.BitNumber = 22;
            this.cmdBit22.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit23
            // 
            this.cmdBit23.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit23.Blink.FinalBlinkState = false;
            this.cmdBit23.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit23.LocalizedText.Text = "23";
            this.cmdBit23.Location = new System.Drawing.Point(2, 98);
            this.cmdBit23.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit23.Name = "cmdBit23";
            this.cmdBit23.Size = new System.Drawing.Size(40, 40);
            this.cmdBit23.TabIndex = 0;
            this.cmdBit23.VWItem.BitNumber = 23;
            this.cmdBit23.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit24
            // 
            this.cmdBit24.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit24.Blink.FinalBlinkState = false;
            this.cmdBit24.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit24.LocalizedText.Text = "24";
            this.cmdBit24.Location = new System.Drawing.Point(286, 58);
            this.cmdBit24.Margin = new System.Windows.Forms.Padding(2, 2, 5, 2);
            this.cmdBit24.Name = "cmdBit24";
            this.cmdBit24.Size = new System.Drawing.Size(40, 40);
            this.cmdBit24.TabIndex = 0;
            this.cmdBit24.VWItem.BitNumber = 24;
            this.cmdBit24.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit25
            // 
            this.cmdBit25.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit25.Blink.FinalBlinkState = false;
            this.cmdBit25.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit25.LocalizedText.Text = "25";
            this.cmdBit25.Location = new System.Drawing.Point(246, 58);
            this.cmdBit25.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit25.Name = "cmdBit25";
            this.cmdBit25.Size = new System.Drawing.Size(40, 40);
            this.cmdBit25.TabIndex = 0;
            this.cmdBit25.VWItem.BitNumber = 25;
            this.cmdBit25.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit26
            // 
            this.cmdBit26.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit26.Blink.FinalBlinkState = false;
            this.cmdBit26.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit26.LocalizedText.Text = "26";
            this.cmdBit26.Location = new System.Drawing.Point(206, 58);
            this.cmdBit26.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit26.Name = "cmdBit26";
            this.cmdBit26.Size = new System.Drawing.Size(40, 40);
            this.cmdBit26.TabIndex = 0;
            this.cmdBit26.VWItem.BitNumber = 26;
            this.cmdBit26.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit27
            // 
            this.cmdBit27.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit27.Blink.FinalBlinkState = false;
            this.cmdBit27.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit27.LocalizedText.Text = "27";
            this.cmdBit27.Location = new System.Drawing.Point(166, 58);
            this.cmdBit27.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit27.Name = "cmdBit27";
            this.cmdBit27.Size = new System.Drawing.Size(40, 40);
            this.cmdBit27.TabIndex = 0;
            this.cmdBit27.VWItem.BitNumber = 27;
            this.cmdBit27.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit28
            // 
            this.cmdBit28.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit28.Blink.FinalBlinkState = false;
            this.cmdBit28.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit28.LocalizedText.Text = "28";
            this.cmdBit28.Location = new System.Drawing.Point(122, 58);
            this.cmdBit28.Margin = new System.Windows.Forms.Padding(2, 2, 5, 2);
            this.cmdBit28.Name = "cmdBit28";
            this.cmdBit28.Size = new System.Drawing.Size(40, 40);
            this.cmdBit28.TabIndex = 0;
            this.cmdBit28.VWItem.BitNumber = 28;
            this.cmdBit28.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit29
            // 
            this.cmdBit29.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit29.Blink.FinalBlinkState = false;
            this.cmdBit29.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit29.LocalizedText.Text = "29";
            this.cmdBit29.Location = new System.Drawing.Point(82, 58);
            this.cmdBit29.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit29.Name = "cmdBit29";
            this.cmdBit29.Size = new System.Drawing.Size(40, 40);
            this.cmdBit29.TabIndex = 0;
            this.cmdBit29.VWItem.BitNumber = 29;
            this.cmdBit29.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit30
            // 
            this.cmdBit30.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit30.Blink.FinalBlinkState = false;
            this.cmdBit30.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit30.LocalizedText.Text = "30";
            this.cmdBit30.Location = new System.Drawing.Point(42, 58);
            this.cmdBit30.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBit30.Name = "cmdBit30";
            this.cmdBit30.Size = new System.Drawing.Size(40, 40);
            this.cmdBit30.TabIndex = 0;
            this.cmdBit30.VWItem.BitNumber = 30;
            this.cmdBit30.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // cmdBit31
            // 
            this.cmdBit31.BackColorOn = System.Drawing.SystemColors.ControlLightLight;
            this.cmdBit31.Blink.FinalBlinkState = false;
            this.cmdBit31.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBit31.LocalizedText.Text = "31";
            this.cmdBit31.Location = new System.Drawing.Point(2, 58);
            this.cmdBit31.Margin = new System.Windows.Forms.Padding(2, 5, 2, 2);
            this.cmdBit31.Name = "cmdBit31";
            this.cmdBit31.Size = new System.Drawing.Size(40, 40);
            this.cmdBit31.TabIndex = 0;
            this.cmdBit31.VWItem.BitNumber = 31;
            this.cmdBit31.ChangedByEditing += new MelveLor.DataAccess.DigitalChangeHandler(this.swtBit_ChangedByEditing);
            // 
            // vouDecimal
            // 
            this.vouDecimal.DataBorder.Style = BorderStyle.None;
            this.vouDecimal.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouDecimal.Label.Border.Style = BorderStyle.None;
            this.vouDecimal.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouDecimal.Location = new System.Drawing.Point(2, 30);
            this.vouDecimal.Name = "vouDecimal";
            this.vouDecimal.RegionLayout = MelveLor.Forms.VarOutRegionLayouts.LabelLeft;
            this.vouDecimal.Size = new System.Drawing.Size(160, 24);
            this.vouDecimal.Unit.Border.Style = BorderStyle.None;
            this.vouDecimal.Unit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouDecimal.Unit.SizeRatio = 0.1D;
            this.vouDecimal.Unit.Text.Text = "D";
            this.vouDecimal.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // vouHex
            // 
            this.vouHex.DataBorder.Style = BorderStyle.None;
            this.vouHex.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouHex.Format = Format.Hex;
            this.vouHex.Label.Border.Style = BorderStyle.None;
            this.vouHex.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouHex.Location = new System.Drawing.Point(166, 30);
            this.vouHex.Name = "vouHex";
            this.vouHex.RegionLayout = MelveLor.Forms.VarOutRegionLayouts.LabelLeft;
            this.vouHex.Size = new System.Drawing.Size(160, 24);
            this.vouHex.Unit.Border.Style = BorderStyle.None;
            this.vouHex.Unit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouHex.Unit.SizeRatio = 0.1D;
            this.vouHex.Unit.Text.Text = "H";
            this.vouHex.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // vouBinary
            // 
            this.vouBinary.DataBorder.Style = BorderStyle.None;
            this.vouBinary.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouBinary.Format = Format.Binary;
            this.vouBinary.Label.Border.Style = BorderStyle.None;
            this.vouBinary.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouBinary.Label.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.vouBinary.Location = new System.Drawing.Point(2, 2);
            this.vouBinary.Name = "vouBinary";
            this.vouBinary.Size = new System.Drawing.Size(324, 24);
            this.vouBinary.Unit.Border.Style = BorderStyle.None;
            this.vouBinary.Unit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vouBinary.Unit.SizeRatio = 0.05D;
            this.vouBinary.Unit.Text.Text = "B";
            this.vouBinary.Unit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // cmdEsc
            // 
            this.cmdEsc.Blink.FinalBlinkState = false;
            this.cmdEsc.FocusOnClick = false;
            this.cmdEsc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.cmdEsc.LocalizedText.Text = "keyEsc";
            this.cmdEsc.LocalizedText.TextGroup = "Dialogs.TouchKeyboards.NumPad";
            this.cmdEsc.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.HardCoded;
            this.cmdEsc.Location = new System.Drawing.Point(330, 58);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(40, 40);
            this.cmdEsc.TabIndex = 33;
            this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
            // 
            // BinaryPad
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(372, 220);
            this.ControlBox = false;
            this.Controls.Add(this.cmdEsc);
            this.Controls.Add(this.vouBinary);
            this.Controls.Add(this.vouHex);
            this.Controls.Add(this.vouDecimal);
            this.Controls.Add(this.cmdBit31);
            this.Controls.Add(this.cmdBit23);
            this.Controls.Add(this.cmdBit15);
            this.Controls.Add(this.cmdBit7);
            this.Controls.Add(this.cmdBit30);
            this.Controls.Add(this.cmdBit22);
            this.Controls.Add(this.cmdBit14);
            this.Controls.Add(this.cmdBit6);
            this.Controls.Add(this.cmdBit29);
            this.Controls.Add(this.cmdBit21);
            this.Controls.Add(this.cmdBit13);
            this.Controls.Add(this.cmdBit5);
            this.Controls.Add(this.cmdBit28);
            this.Controls.Add(this.cmdBit20);
            this.Controls.Add(this.cmdBit12);
            this.Controls.Add(this.cmdBit4);
            this.Controls.Add(this.cmdBit27);
            this.Controls.Add(this.cmdBit19);
            this.Controls.Add(this.cmdBit11);
            this.Controls.Add(this.cmdBit3);
            this.Controls.Add(this.cmdBit26);
            this.Controls.Add(this.cmdBit18);
            this.Controls.Add(this.cmdBit10);
            this.Controls.Add(this.cmdBit2);
            this.Controls.Add(this.cmdBit25);
            this.Controls.Add(this.cmdBit17);
            this.Controls.Add(this.cmdBit9);
            this.Controls.Add(this.cmdBit1);
            this.Controls.Add(this.cmdBit24);
            this.Controls.Add(this.cmdBit16);
            this.Controls.Add(this.cmdBit8);
            this.Controls.Add(this.cmdBit0);
            this.Controls.Add(this.cmdEnter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BinaryPad";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBit31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouDecimal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouHex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vouBinary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region "Private Class Fields"

        /// <summary>
        /// Container for designer components; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MelveLor.Forms.CommandButton cmdEnter;
        /// <summary>
        /// The 32 bit switches are declared one by one for the designer; at runtime they are
        /// reached by bit number through _switches.
        /// </summary>
        private MelveLor.Forms.Switch cmdBit0;
        private MelveLor.Forms.Switch cmdBit1;
        private MelveLor.Forms.Switch cmdBit2;
        private MelveLor.Forms.Switch cmdBit3;
        private MelveLor.Forms.Switch cmdBit7;
        private MelveLor.Forms.Switch cmdBit6;
        private MelveLor.Forms.Switch cmdBit5;
        private MelveLor.Forms.Switch cmdBit4;
        private MelveLor.Forms.Switch cmdBit8;
        private MelveLor.Forms.Switch cmdBit9;
        private MelveLor.Forms.Switch cmdBit10;
        private MelveLor.Forms.Switch cmdBit11;
        private MelveLor.Forms.Switch cmdBit12;
        private MelveLor.Forms.Switch cmdBit13;
        private MelveLor.Forms.Switch cmdBit14;
        private MelveLor.Forms.Switch cmdBit15;
        private MelveLor.Forms.Switch cmdBit16;
        private MelveLor.Forms.Switch cmdBit17;
        private MelveLor.Forms.Switch cmdBit18;
        private MelveLor.Forms.Switch cmdBit19;
        private MelveLor.Forms.Switch cmdBit20;
        private MelveLor.Forms.Switch cmdBit21;
        private MelveLor.Forms.Switch cmdBit22;
        private MelveLor.Forms.Switch cmdBit23;
        private MelveLor.Forms.Switch cmdBit24;
        private MelveLor.Forms.Switch cmdBit25;
        private MelveLor.Forms.Switch cmdBit26;
        private MelveLor.Forms.Switch cmdBit27;
        private MelveLor.Forms.Switch cmdBit28;
        private MelveLor.Forms.Switch cmdBit29;
        private MelveLor.Forms.Switch cmdBit30;
        private MelveLor.Forms.Switch cmdBit31;
        /// <summary>
        /// The three readouts share the same name and value in Initialize and the edit handler, and
        /// show it in their different formats.
        /// </summary>
        private MelveLor.Forms.VarOut vouDecimal;
        private MelveLor.Forms.VarOut vouHex;
        private MelveLor.Forms.VarOut vouBinary;
        private MelveLor.Forms.CommandButton cmdEsc;
        #endregion

        #region IInputPad Member

        /// <summary>
        /// Explicit interface member that passes straight through to the form's Location, so a
        /// caller can place the pad before showing it with the Manual position.
        /// </summary>
        Point IInputPad.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        /// <summary>
        /// Passes the factor to the form's Scale, which leads to the ScaleCore override above and
        /// so also to the font scaling.
        /// </summary>
        void IInputPad.Scale(float factor)
        {
            Scale(factor);
        }
        #endregion
    }
}
