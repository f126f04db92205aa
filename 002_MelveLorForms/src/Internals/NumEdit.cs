/*
 * Lets a Windows Forms text box edit the value of a bound process item, either as a number in one
 * of several formats or as a string. Keystrokes, deletions and pastes each build a candidate text.
 * OnInputVal parses that text by data type and Format, scales it to the item's raw value, checks
 * it against limits, and reports the result through the ValidInput, InvalidInput and Limit events;
 * accepted values are written to the item after StartEdit. StopEdit commits or discards the edit
 * and re-checks limits on the way. ArrangeInputFormat must run whenever the item or the Format
 * changes, because it sets the parse style and sign rule that the input paths use. The limit
 * outcome is shared between CheckLimits, OnInputVal and StopEdit through m_nMinMax and
 * m_bRecheckLimits, and the item is only attached once the control first gets a parent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;
using MelveLor.Project;


namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Eingabefeld für Prozesswerte mit Format- und Limitprüfung.
	/// </summary>
	public class NumEdit : TextBox
	{
		#pragma warning disable 67

		/// <summary>
		/// Re-raised by OnChange with this control as sender, after the display has been refreshed.
		/// </summary>
		public event ChangeHandler Change;

		/// <summary>
		/// Re-raised unchanged by OnEditStateChange whenever the bound item changes its edit state.
		/// </summary>
		public event EditStateChangeHandler EditStateChange;

		/// <summary>
		/// Re-raised by OnVerifyEditValue so that a form can check the edit value before the item
		/// finishes the edit.
		/// </summary>
		public event VerifyEditValueHandler VerifyEditValue;

		#pragma warning restore 67

		private NumberFormatInfo      m_FormatInfo = new NumberFormatInfo();
		/// <summary>
		/// Starts as an empty Item, so VWItem has a value before the designer assigns one; most
		/// members dereference it without a null check.
		/// </summary>
		private Item                  m_Item       = new Item();

		/// <summary>
		/// Together with the item's data type, this decides the parse style that ArrangeInputFormat
		/// derives.
		/// </summary>
		private Format                m_eFormat;
		/// <summary>
		/// Used by every Parse call in OnInputVal; only ArrangeInputFormat sets it, and it always
		/// clears AllowThousands.
		/// </summary>
		private NumberStyles          m_NumberStyle;

		/// <summary>
		/// When false, InsertNum refuses '-'; when true, OnInputVal accepts a lone "-" as input
		/// still in progress.
		/// </summary>
		private bool                  m_bSigned;

		//Format passt nicht zum Datentyp des Items
		private bool                  m_bFormatError;

		//--------Limit-Logik
		private bool                  m_bLimitCheck;
		/// <summary>
		/// Kept in step with m_bLimitCheck only by the LimitCheck setter, so set the property and
		/// not this field.
		/// </summary>
		private LimitCheckMode        m_eLimitCheckMode;
		/// <summary>
		/// Direction of the last limit result: -1 below the minimum, 1 above the maximum, 0 inside.
		/// CheckLimits writes it; OnInputVal and StopEdit read it and reset it to 0.
		/// </summary>
		private int                   m_nMinMax;

		/// <summary>
		/// Both limit values are disposed in Dispose and attached or detached by AttachItems and
		/// DetachItems.
		/// </summary>
		private AnalogValue           m_LimitMin = new AnalogValue();
		private AnalogValue           m_LimitMax = new AnalogValue();
		/// <summary>
		/// When true, the item's own minimum and maximum replace LimitMin and LimitMax, both in the
		/// copies made by the setter and OnChange and in CurrentMinLimit/CurrentMaxLimit.
		/// </summary>
		private bool                  m_bUseItemLimits;

		//----
		private bool                  m_bFocusNext;
		/// <summary>
		/// Defaults to true, so moving focus away discards an uncommitted edit.
		/// </summary>
		private bool                  m_bRestoreOnLostFocus = true;

		/// <summary>
		/// Set from outside through SetDesignMode; Invalidate then shows a placeholder in place of
		/// the live value.
		/// </summary>
		private bool                  m_bDesignMode;

		/// <summary>
		/// Stays true until OnEndInit; until then the FontClass and UseItemLimits setters store
		/// their value without acting on it.
		/// </summary>
		private bool                  m_bLoading = true;

		/// <summary>
		/// Read by the Return branch of OnKeyDown to decide whether Return commits the edit.
		/// </summary>
		private bool                  m_bWriteOnReturn = true;

		/// <summary>
		/// Null until a parent has been seen; OnParentChanged runs OnEndInit whenever the previous
		/// parent was null.
		/// </summary>
		private Control               m_LastParent;
		/// <summary>
		/// Set by CheckLimits when a value leaves the range again while a violation was already
		/// recorded; it makes StopEdit repeat the check even outside OnEnter mode.
		/// </summary>
		private bool                  m_bRecheckLimits;

		//----
		private string                m_strFontClass   = "";
		/// <summary>
		/// Applied on focus, mouse down, after StopEdit, and on item changes while focused.
		/// </summary>
		private TextSelectionModes    _selectionMode = TextSelectionModes.Always;
		/// <summary>
		/// Only filters characters for VT_BSTR items; it is also passed along in every
		/// InvalidInputEventArgs.
		/// </summary>
		private CharacterFilterModes  m_CharFilter;

		/// <summary>
		/// Initialisierung
		/// </summary>
		public NumEdit()
		{
			// An empty menu takes the place of the native edit menu, so pasting only reaches the
			// control through the keys that ProcessCmdKey intercepts.
			ContextMenu = new ContextMenu();
		}

		/// <summary>
		/// Speicher wird wieder freigegeben
		/// </summary>
		/// <param name="disposing">ja/ nein</param>
		protected override void Dispose( bool disposing )
		{
			if (m_LastParent != null)
				m_LastParent = null;

			// DisposeItem removes this control's handlers from the item before it disposes the
			// item.
			m_LimitMin.Dispose();
			m_LimitMax.Dispose();
			DisposeItem();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Behandlung des gelesenen Items
		/// </summary>
		protected virtual void OnEndInit()
		{
			// Cleared first, so that later FontClass and UseItemLimits assignments take effect at
			// once.
			m_bLoading = false;

			//if font class is assigned
			if (FontClass != null && FontClass.Length > 0)
			{
				// Localization is created only when a font class is set; its LanguageChange
				// subscription then reapplies the font after each language switch.
				m_Localization = new Localization();
				m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
				UpdateFont();
			}
			
			// Item attachment waits until here because it depends on the form, which FindForm can
			// only find once a parent exists.
			AttachItemLogic();
		}
		
		private void AttachItemLogic()
		{
			// On a form implementing IVariableActivator, the item is attached only in
			// ActivateOnLoad mode or when the form is already visible; otherwise it stays detached
			// until AttachItems is called. Without such a form the item is attached immediately.
			Form form = FindForm();
			if (form != null && form is IVariableActivator)
			{
				if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad	||
					form.Visible)
					AttachItem();
			}
			else
				AttachItem();
		}

		/// <summary>
		/// Modes other than Always and Never leave the selection as it is.
		/// </summary>
		[DefaultValue(TextSelectionModes.Always)]
		[Category("Behavior")]
		[Description("Legt fest, ob der Wert im Steuerelement beim Erhalt des Fokus selektiert werden soll")]
		public TextSelectionModes SelectTextOnGotFocus
		{
			get
			{
				return _selectionMode;
			}

			set
			{
				_selectionMode = value;
			}
		}

		/// <summary>
		/// While loading, only the name is stored and OnEndInit applies the font; afterwards each
		/// assignment reapplies it at once.
		/// </summary>
		[DefaultValue("")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[Description("Legt einen Satz von unterschiedlichen Schriftarten fest")]
		public string FontClass
		{
			get
			{
				return m_strFontClass;
			}
			set
			{
				m_strFontClass = value;
				
				if (!m_bLoading)
					UpdateFont();
				
				Invalidate();
			}
		}

		/// <summary>
		/// When false, Return leaves the edit open; an edit then ends only through focus loss,
		/// Escape or StopEdit.
		/// </summary>
		public bool WriteOnReturn
		{
			get
			{
				return m_bWriteOnReturn;
			}
			set
			{
				m_bWriteOnReturn = value;
			}
		}
		
		/// <summary>
		/// When true, Return also sends a Tab keystroke, which moves focus to the next control.
		/// </summary>
		public bool FocusNext
		{
			get
			{
				return m_bFocusNext;
			}
			set
			{
				m_bFocusNext = value;
			}
		}

		/// <summary>
		/// When true, OnLostFocus calls StopEdit(false) and the unconfirmed value is dropped.
		/// </summary>
		public bool RestoreOnLostFocus
		{
			get
			{
				return m_bRestoreOnLostFocus;
			}
			set
			{
				m_bRestoreOnLostFocus = value;
			}
		}

		public bool UseItemLimits
		{
			get
			{
				return m_bUseItemLimits;
			}
			set
			{
				// At design time or while loading, the item limits are copied later by OnChange
				// when a configuration change arrives. The maximum is set before the minimum, so
				// if converting the maximum throws, neither limit changes.
				m_bUseItemLimits = value;
				
				if (!DesignMode && !m_bLoading && m_bUseItemLimits)
				{
					try
					{
						this.LimitMax.Value = Convert.ToDouble(m_Item.ItemMaxValue);
						this.LimitMin.Value = Convert.ToDouble(m_Item.ItemMinValue);
					}
					catch
					{
					}
				}
			}
		}
		
		/// <summary>
		/// AnalogWert Minimum für die Eingabebegrenzung.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue LimitMin
		{
			get
			{
				return m_LimitMin;
			}
		}

		/// <summary>
		/// AnalogWert Maximum für die Eingabebegrenzung.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue LimitMax
		{
			get
			{
				return m_LimitMax;
			}
		}

		/// <summary>
		/// CurrentMinLimit bestimmt den aktuellen Wert des unteren Limits.
		/// Umrechnung des Items wird berücksichtigt.
		/// </summary>
		public double CurrentMinLimit
		{
			// With limit checking on, the limit comes from the item or from LimitMin; with it off,
			// from the data type range. Either way it is passed through unit conversion, and a
			// failed conversion returns the value unchanged. For example, VT_UI1 without limit
			// checking or unit conversion gives 0.
			get
			{
				double dblLimit;

				if (m_bLimitCheck)
				{
					if (m_bUseItemLimits)
						dblLimit = Convert.ToDouble(VWItem.ItemMinValue);

					else
						dblLimit = LimitMin.Value;

					double dblUnitMinLimit = 0;
					try
					{
						// CalculateUnitValue returns its input when the item has no unit
						// conversion or its CalculateValue reports false; the catch only covers
						// exceptions.
						CalculateUnitValue(dblLimit, out dblUnitMinLimit);
					}

					catch
					{
						return dblLimit;
					}

					return dblUnitMinLimit;
				}

				// Without limit checking, the data type range is the bound; DataTypeMinValue gives
				// 0 for strings and dates.
				double dblUnitDataTypeMinLimit = 0;
				try
				{
					CalculateUnitValue(DataTypeMinValue, out dblUnitDataTypeMinLimit);
				}

				catch
				{
					return DataTypeMinValue;
				}

				return dblUnitDataTypeMinLimit;
			}
		}

		/// <summary>
		/// CurrentMaxLimit bestimmt den aktuellen Wert des oberen Limits.
		/// Umrechnung des Items wird berücksichtigt.
		/// </summary>
		public double CurrentMaxLimit
		{
			// Mirrors CurrentMinLimit for the upper bound; for example, VT_I2 with limit checking
			// off and no unit conversion gives 32767.
			get
			{
				double dblLimit;

				if (m_bLimitCheck)
				{
					if (m_bUseItemLimits)
						dblLimit = Convert.ToDouble(VWItem.ItemMaxValue);

					else
						dblLimit = LimitMax.Value;

					double dblUnitMaxLimit = 0;
					try
					{
						CalculateUnitValue(dblLimit, out dblUnitMaxLimit);
					}

					catch
					{
						return dblLimit;
					}

					return dblUnitMaxLimit;
				}

				double dblUnitDataTypeMaxLimit = 0;

				try
				{
					CalculateUnitValue(DataTypeMaxValue, out dblUnitDataTypeMaxLimit);
				}
				catch
				{
					return DataTypeMaxValue;
				}

				return dblUnitDataTypeMaxLimit;
			}
		}

		/// <summary>
		/// Legt fest, wann die Eingabe gegen die Limits geprüft wird:
		/// OnInput - bei jeder Eingabe eines Zeichens
		/// OnEnter - beim Verlassen des Edit-Modus
		/// None    - keine Prüfung gegen LimitMin/LimitMax
		/// </summary>
		public LimitCheckMode LimitCheck
		{
			get
			{
				return m_eLimitCheckMode;
			}

			set
			{
				m_eLimitCheckMode = value;
				// Any mode other than None sets m_bLimitCheck. With None, CheckLimits does nothing
				// and so never throws, even on the extended-limit-event path that calls it.
				m_bLimitCheck = (m_eLimitCheckMode == LimitCheckMode.None) ? false : true;
			}
		}

		/// <summary>
		/// Anbindung an eine Prozessvariable.
		/// </summary>
		[Category("MelveLor")]
		[Description("Anbindung an eine Prozessvariable")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Item VWItem
		{
			get
			{
				return m_Item;
			}

			set
			{
				// The old item's handlers are removed first, so the replaced item no longer
				// reaches this control. AttachItem then subscribes to the new item and recomputes
				// the input format, without the IVariableActivator rule of AttachItemLogic.
				DetachItem();

				m_Item     = value;
				
				AttachItem();
				Invalidate();
			}
		}

		/// <summary>
		/// Format
		/// </summary>
		[Category("Appearance")]
		[Description("Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest")]
		public Format Format
		{
			get
			{
				return m_eFormat;
			}

			set
			{
				m_eFormat = value;
	
				// Skipped while an edit is running, so a format change mid-edit takes effect only
				// when ArrangeInputFormat runs again, for example from OnChange after StopEdit.
				ArrangeInputFormat();
				Invalidate();
			}
		}

		protected override void OnParentChanged( EventArgs e )
		{
			// The first parent triggers OnEndInit; this is skipped while disposing, so tearing the
			// control down does not attach the item again.
			if (m_LastParent == null)
				if (!Disposing)
					OnEndInit();

			m_LastParent = Parent;
			base.OnParentChanged(e);
		}

		
		/// <summary>
		/// Aktualisierung der Anzeige.
		/// </summary>
		public new void Invalidate()
		{
			// While editing, the typed text is kept and item updates do not overwrite it.
			if (!IsEditing())
			{
				// In design mode an unnamed item shows the parent's site name, so the field can be
				// told apart on the design surface.
				if (m_bDesignMode && VWItem.Name.Length == 0)
				{
					Text    = "";
					if (Parent.Site != null)
						Text = Parent.Site.Name;
				}

				else
					Text = NumToStringConverter.FormatValueString(VWItem, Format, m_bDesignMode);
			}

			base.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			SelectionAllSelection();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Shared by focus, mouse, StopEdit and OnChange, so that every path applies the same
		/// selection rule.
		/// </summary>
		private void SelectionAllSelection()
		{
			switch (_selectionMode)
			{
				case TextSelectionModes.Always:
					SelectAll();
					break;

				case TextSelectionModes.Never:
					SelectionLength = 0;
					break;
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// StopEdit(false) ends the edit without transmitting it and shows the item's value
			// again.
			if (m_bRestoreOnLostFocus)
			{
				StopEdit(false);
			}

			base.OnLostFocus (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Runs after the base handler, so a click into the field ends up with the same
			// selection that gaining focus gives.
			SelectionAllSelection();
		}

		/// <summary>
		/// Scans from the end, so the reported character is the rightmost invalid one; for example,
		/// "a*b?" with the Filename filter reports '?'. For non-string items, and for an empty
		/// string, the result is true.
		/// </summary>
		internal bool CorrectText(string text, out char invalidChar)
		{
			invalidChar = ' ';
			for (int i = (text.Length - 1); i >= 0; i--)
			{
				if ((IsValidCharakter(text[i]) == false))
				{
					invalidChar = text[i];
					return false;
				}
			}
			return true;
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// Item is out of Range
			if ( m_bFormatError )
				return true;

			bool  bInput    = false;
			string  newText   = String.Empty;

			object objValue;

			// this code detects ctrl-v or shift-insert key events before the control is 
			// able process it
			//
			switch (keyData)
			{
				case Keys.V | Keys.Control:  // called when key = STRG + V
				case Keys.Insert | Keys.Shift: // called when key = SHIFT + INSERT
				{
					// get all data from the clipboard
					System.Windows.Forms.IDataObject clipBoardData = new System.Windows.Forms.DataObject();
					clipBoardData = Clipboard.GetDataObject();
						
					// retrieve the text from the clipboard
					string insertText = (string)clipBoardData.GetData(DataFormats.Text);
					if (insertText == null)
						insertText = string.Empty;

					char invalidChar = 'a';
					// One invalid character rejects the whole paste; this can only happen for
					// string items.
					if (!CorrectText(insertText, out invalidChar))
					{
						OnInvalidInput(new InvalidInputEventArgs(m_CharFilter, invalidChar));
						return true;
					}

					// no text for eraining used
					string erasingText = string.Empty;

					// get all the other text in the textbox
					newText = base.Text.Substring(0, SelectionStart) + erasingText + insertText + base.Text.Substring(SelectionStart + SelectionLength );
				
					// newText is the current text with the selection replaced: "1234" with "23"
					// selected and "9" pasted gives "194".
					bInput  = true;
					break;
				}
			}

			// text inserted
			if (bInput)
			{
				objValue = 0;
				// Only a candidate that passes OnInputVal starts the edit and is written; the base
				// call below then inserts the text into the box. On rejection the paste is
				// swallowed.
				if (OnInputVal(newText, ref objValue))
				{
					StartEdit();
					ItemValue = objValue;
				}
				else
				{
					return true;
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Item is out of Range
			if (m_bFormatError)
			{
				// Every key is marked handled while the format does not fit the item's data type.
				e.Handled = true;
				base.OnKeyDown(e);
				return;
			}

			bool  bInvalid  = false;
			string  newText = string.Empty;

			//newText - die Eingabetext-Zeichenkette
			switch (e.KeyData)
			{
				case Keys.Back:
				case Keys.Delete:
		
					// OnDelChar fails when nothing can be removed, for example Backspace at
					// position 0 (Remove(-1, 1)) or Delete at the end; the method then returns
					// without calling base.OnKeyDown.
					if (!OnDelChar(out newText, e.KeyData == Keys.Back))
						return;
					bInvalid = true;
					break;

				case Keys.Return:
					// StopEdit(true) transmits the value only when no limit violation is pending.
					if (m_bWriteOnReturn)
						StopEdit(true);

					// If WriteOnReturn is false and RestoreOnLostFocus is true, the focus loss
					// caused by this Tab discards the edit.
					if (m_bFocusNext)
						SendKeys.Send("{TAB}");

					break;

				case Keys.Escape:
					// Discards the edit and restores the displayed item value.
					StopEdit(false);
					break;
				
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					// Cursor keys open an edit without changing the value, so the next keystroke
					// works in an edit that is already running.
					StartEdit();
					break;
			}

			//Text geändert
			if (bInvalid)
			{
				object objValue = 0;
				// For non-string items an empty result is accepted without writing a value; on
				// rejection the key is marked handled and the character stays.
				if (OnInputVal(newText, ref objValue))
				{
					StartEdit();
					ItemValue = objValue;
				}
				else
				{
					e.Handled = true;
				}
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Item out of Range
			if (m_bFormatError)
			{
				e.Handled = true;
				base.OnKeyPress(e);
				return;
			}

			char cEntry = e.KeyChar;

			// Only string items can fail here; the key is swallowed and InvalidInput reports the
			// character.
			if (!IsValidCharakter(cEntry))
			{
				// no invalid chars allowed 
				e.Handled = true;
				base.OnKeyPress(e);
				OnInvalidInput(new InvalidInputEventArgs(m_CharFilter, cEntry));
				return;
			}

			// Control characters such as Backspace skip validation here; deletions are checked in
			// OnKeyDown.
			if (!Char.IsControl(cEntry))
			{
				bool  bInput = false;
				string  newText = string.Empty;

				switch(VWItem.DataType)
				{
					case DataTypes.VT_R4:
					case DataTypes.VT_R8:
					case DataTypes.VT_UINT:
					{
						// AutoFloat and Scientific allow exponents through InsertFloat; Binary
						// accepts only '0' and '1'; every other format goes through InsertNum.
						if (Format == Forms.Format.AutoFloat || Format == Forms.Format.Scientific)
						{
							bInput  = InsertFloat(cEntry, ref newText);
						}

						else
						{
							if(this.Format == Forms.Format.Binary)
							{
								if (cEntry.Equals('0')	|| cEntry.Equals('1'))
								{
									bInput  = InsertNum(cEntry, ref newText);
								}
								else
									bInput = false;
							}
							else
								bInput  = InsertNum(cEntry, ref newText);
						}
						break;
					}
					case DataTypes.VT_UI2:
					case DataTypes.VT_UI4:
					case DataTypes.VT_UI1:
					case DataTypes.VT_I1:
					case DataTypes.VT_I4:
					case DataTypes.VT_I2:
					// VT_BOOL and any unlisted type also land here and follow the integer rules.
					default:
						if (Format == Forms.Format.AutoFloat || Format == Forms.Format.Scientific)
							bInput  = InsertFloat(cEntry, ref newText);

						else
						{
							if(this.Format == Forms.Format.Binary)
							{
								if (cEntry.Equals('0')	|| cEntry.Equals('1'))
									bInput  = InsertNum(cEntry, ref newText);

								else
									bInput = false;
							}
								
							else
								bInput  = InsertNum(cEntry, ref newText);
						}

						break;

					// Strings accept any character that IsValidCharakter let through.
					case DataTypes.VT_BSTR:
						
						bInput  = InsertText(cEntry, ref newText);
						
						break;

					case DataTypes.VT_DATE:
						
						// Date items cannot be typed into.
						bInput = false;
						
						break;
				}

				//valid input
				if (bInput)
				{
					object val = 0;
					if (OnInputVal(newText, ref val))
					{
						// The parsed value is written to the item, while the keystroke still
						// reaches the text box unless the next check marks it handled. For
						// example, with "-12", the caret unselected and '-' pressed, InsertNum
						// sets Text to "12" and newText to "12", so Handled is true and no '-' is
						// inserted.
						StartEdit();
						ItemValue = val;
						// a sign key that took the sign off has set the text itself
						e.Handled = (SelectionLength == 0 && newText.Length > 0 && newText == base.Text);
					}
					else
					{
						// A candidate that fails parsing or the limit check is swallowed and
						// reported with the typed character.
						e.Handled = true;
						OnInvalidInput(new InvalidInputEventArgs(m_CharFilter, cEntry));
					}
				}

				else
				{
					e.Handled = true;
					OnInvalidInput(new InvalidInputEventArgs(m_CharFilter, cEntry));
				}
			}

			base.OnKeyPress(e);
		}

		private bool IsValidCharakter(char c)
		{
			// Only string items are filtered here; numeric input is restricted by the Insert
			// methods and OnInputVal. Back, Return and Escape match their control characters 8, 13
			// and 27.
			if (VWItem.DataType == DataTypes.VT_BSTR)
			{
				switch ((Keys)c)
				{
					case Keys.Back:
					case Keys.Return:
					case Keys.Escape:
					case Keys.Add:
						return true;
					default:
					{
						// The Ctrl+V character is refused here, so a paste only goes through the
						// ProcessCmdKey path and its full-text check.
						if (Convert.ToInt32(c) == 22)	//STRG+V
							return false;

						switch (m_CharFilter)
						{
							case CharacterFilterModes.None:		return true;

							// Besides the platform's invalid file name characters, '*' and '?' are
							// refused explicitly.
							case CharacterFilterModes.Filename:
								if (c.Equals('*') || c.Equals('?'))
									return false;
								
								char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
								for (int i = 0; i < invalidFileNameChars.Length; i++)
									if (invalidFileNameChars[i].Equals(c))					
										return false;
								
								return true;
							
							// Same scheme with the invalid path characters, again refusing '*' and
							// '?' explicitly.
							case CharacterFilterModes.Pathname:
							{
								if (c.Equals('*') || c.Equals('?'))
									return false;

								char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
								for (int i = 0; i < invalidPathChars.Length; i++)
									if (invalidPathChars[i].Equals(c))					
										return false;
								
								return true;
							}
							default:
								return true;
						}
					}
				}
			}
			return true;
		}

		public CharacterFilterModes CharacterFilter
		{
			get
			{
				return m_CharFilter;
			}

			set
			{
				m_CharFilter = value;
			}
		}
		#region Methods

		/// <summary>
		/// UpdateFont updates the font, which is defined by FontClass
		/// </summary>
		private void UpdateFont()
		{
			// Without a font class, the current Font is kept.
			if (m_strFontClass == null || m_strFontClass.Length == 0)
				return;

			// A font class that Localization cannot resolve returns null and leaves the font
			// unchanged.
			Font font = Localization.GetFont(m_strFontClass);
		
			if (font != null)
				this.Font = font;
		}

		internal void SetDesignMode(bool bDesignMode)
		{
			m_bDesignMode = bDesignMode;
		}

		/// <summary>
		/// Builds the text after inserting c and limits the number of fractional digits. For
		/// example, with CalculatedDecPoint 2, typing '4' at the end of "1.23" gives "1.234", which
		/// has three digits after the separator and is refused. A separator in the first position
		/// is not checked.
		/// </summary>
		private bool InsertNum(char c, ref string newText)
		{
			// no space char is valid
			if (c.ToString() == " ")
				return false;

			// minus char is invalid
			if (!m_bSigned)
			{
				if (c == '-')
					return false;
			}

			if (m_bSigned)
			{
				// A sign key toggles an existing '-': with a selection the text is cleared,
				// otherwise the first character is removed and the method returns with that text.
				// An existing '+' is removed by '+', which then returns false, or replaced by '-'.
				if (c == '-' || c == '+')
				{
					int x = this.Text.IndexOf('-');
				
					if (x >= 0)
					{
						if (c == '-')
						{
							if (this.SelectionLength > 0)
								Text = String.Empty;

							else
							{
								Text = Text.Substring(1);
								newText = Text;
							}

							return true;
						}
						else
						{
							if (this.SelectionLength > 0)
								Text = String.Empty;

							else
							{
								Text = Text.Substring(1);
								newText = Text;
							}
							return true;
						}
					}
					else
					{
						x = this.Text.IndexOf('+');
						if (x >= 0)
						{
							if (c == '+')
							{
								Text = Text.Substring(1);
								newText = Text;
								return false;
							}
							else
							{
								Text = Text.Substring(1);
								newText = Text;
							}

						}
						// Moves the selection start to 0, so that a typed '-' lands in front: "12"
						// with the caret at the end and '-' pressed becomes "-12".
						this.Select(0, this.SelectionLength);
					}
				}
			}

			// check the new value after inserting the new character for validitiy
			newText = base.Text.Substring(0, SelectionStart) + c.ToString() + base.Text.Substring(SelectionStart + SelectionLength );

			// The decimal separator follows the current culture, the same one Double.Parse uses by
			// default in OnInputVal.
			int iIndex = newText.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

			if ((iIndex > 0) && (newText.Substring(iIndex + 1).Length > m_Item.CalculatedDecPoint))
				return false;

			return true;
		}


		/// <summary>
		/// In Scientific format, only the mantissa digits after the separator count toward
		/// CalculatedDecPoint. For example, with 2 places, "1.23e5" passes and "1.234e5" is
		/// refused; AutoFloat has no such limit.
		/// </summary>
		private bool InsertFloat(char c, ref string newText)
		{
			// no space char is valid
			if (c.ToString() == " ")
				return false;

			// check the new value after inserting the new character for validitiy
			newText = base.Text.Substring(0, SelectionStart) + c.ToString() + base.Text.Substring(SelectionStart + SelectionLength );

			if (this.m_eFormat == Format.Scientific)
			{
				int iIndexDecSeparator = newText.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

				if (iIndexDecSeparator > 0)
				{
					string valueWithoutExpWert = newText;
					int iIndexExp = valueWithoutExpWert.IndexOfAny(new char[] {'e', 'E'});
					if (iIndexExp > 0 )
					{
						valueWithoutExpWert = valueWithoutExpWert.Substring(0,iIndexExp);
					}
					
					int lenOfLeftNum = valueWithoutExpWert.Substring(iIndexDecSeparator + 1).Length;

					if (lenOfLeftNum > m_Item.CalculatedDecPoint)
					{
						return false;
					}
				}
			}
			// The candidate is completed so that a partly typed exponent still parses.
			CorrectExponentForInput(ref newText);
			
			return true;
		}

		private bool InsertText(char c, ref string newText)
		{
			newText = base.Text.Substring(0, SelectionStart) + c.ToString() + base.Text.Substring(SelectionStart + SelectionLength );

			return true;
		}

		/// <summary>
		/// Lowercases the exponent mark and completes a trailing exponent with a zero: "1.5E"
		/// becomes "1.5e0" and "2e-" becomes "2e-0", so Double.Parse accepts the text while it is
		/// still being typed.
		/// </summary>
		private void CorrectExponentForInput(ref string strInput)
		{
			//einige Voruntersuchungen zum Handling von Exponenten
			if (this.Format == Format.AutoFloat || this.Format == Format.Scientific)
			{
				//englische Schreibweise des Zahlenumfelds		: E
				//deutsche Schreibweise des Zahlenumfelds		: Exp
				//damit nur der eine Standardfall behandelt wird : e
				strInput = strInput.Replace("E", "e");

				//Anfang des Exponentenwertes:
				if (strInput.EndsWith("e"))
				{
					strInput = strInput.Replace("e", "e0");
				}

				else if (strInput.EndsWith("e-"))
				{
					strInput = strInput.Replace("e-", "e-0");
				}

				else if (strInput.EndsWith("e+"))
				{
					strInput = strInput.Replace("e+", "e+0");
				}
			}
		}

		/// <summary>
		/// Works out the text after the deletion without touching the box: for "123" with the caret
		/// at 3, Backspace removes index 2 and gives "12". An out-of-range position makes Remove
		/// throw, and the method returns false.
		/// </summary>
		private bool OnDelChar(out string newText, bool bBack)
		{
			int iStart  = SelectionStart;
			int iLength = SelectionLength;

			// nothing marked
			if (iLength <= 0)
			{
				// space on left side
				if (bBack)
					--iStart;

				// one char in mind
				iLength = 1;
			}

			try
			{
				// try to remove a character
				newText = Text.Remove(iStart, iLength);
			}

			catch
			{
				newText = String.Empty;
				return false;
			}
					
			//analog Behandlung bei OnKeyPress
			if (this.Format == Format.AutoFloat || this.Format == Format.Scientific)
				CorrectExponentForInput(ref newText);

			return true;
		}

		//output validation of the item in conversion to the data type
		private bool OnInputVal(string strVal, ref object objVal)
		{
			// Checks a candidate text and places the value for the item in objVal. For integer
			// types in Number, AutoFloat and Scientific, the parsed value is multiplied by
			// 10^CalculatedDecPoint: VT_I2 with 2 places turns "12.34" into 1234. "400" would
			// become 40000, so Convert.ToInt16 throws OverflowException, which is reported as a
			// Limit event.
			DataTypes eDataType = VWItem.DataType;
			bool      bValid    = true;

			// check empty strings and concatenated minus character
			if (eDataType != DataTypes.VT_BSTR)
			{
				// A lone minus is accepted without writing anything, because the next key may
				// complete it.
				if( m_bSigned && strVal.Equals("-"))
				{
					// don't write chars, but return true
					// a new char will follow or the actual char was deleted
					return bValid;
				}

				{
					if (strVal.Equals("") || strVal.Equals(string.Empty))
					{
						// Only with extended limit events does an empty input raise a limit event,
						// with NaN as the value and -1 as direction, so the panel can show the
						// allowed range.
						if ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == ConfigurationFlags.ExtendedLimitEvents)
						{
							if (LimitCheck != LimitCheckMode.None)
							{
								double dblL1 = LimitMin.Value;
								double dblL2 = LimitMax.Value;
								// The reported limits are rounded to the displayed number of
								// decimal places.
								dblL1 = Math.Round(dblL1, VWItem.CalculatedDecPoint);
								dblL2 = Math.Round(dblL2, VWItem.CalculatedDecPoint);

								OnLimit(new NumEditLimitEventArgs(double.NaN, dblL1, dblL2, -1));
							}
						}

						return bValid;
					}
				}
			}

			// dValue is the number compared with the limits: the scaled raw value, the parsed
			// float, the hex value, or a string's length.
			double dValue = 0;
			bool  bNum  = true;	// Zahl im ValueFormat
			int   decp  = VWItem.CalculatedDecPoint;

			try
			{
				switch (eDataType)
				{
					case DataTypes.VT_I1:
						
						switch (m_eFormat)
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								sbyte sbValue = Convert.ToSByte(dValue);
								objVal = sbValue;
								break;

							case Format.Hex:
								// Hex input is not scaled; the type's own Parse throws
								// OverflowException when the value does not fit. For example,
								// "100" for VT_UI1 is 256.
								objVal = SByte.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								sbyte sValue2 = Convert.ToSByte(dValue);
								objVal = sValue2;
								break;

							case Format.Binary:
							
								// The binary conversion result is stored as a double, and no range
								// conversion is done at this point.
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
							break;

							default:
								bValid = false;
								break;
						}

						break;

					case DataTypes.VT_I2:

						switch (m_eFormat)
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								short val = Convert.ToInt16(dValue);
								objVal = val;
								break;

							case Format.Hex:
								objVal = Int16.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								Int16 val2 = Convert.ToInt16(dValue);
								objVal = val2;
								break;

							case Format.Binary:
							
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
							break;

							default:
								bValid = false;
								break;
						}

						break;

					case DataTypes.VT_I4:
					case DataTypes.VT_INT:

						switch (m_eFormat)
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								int val = Convert.ToInt32(dValue);
								objVal = val;
								break;

							case Format.Hex:
								objVal = Int32.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								Int32 val2 = Convert.ToInt32(dValue);
								objVal = val2;
								break;

							case Format.Binary:
							
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
							break;

							default:
								bValid = false;
								break;

						}

						break;

						case DataTypes.VT_UI1:

						switch (m_eFormat)
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								byte val = Convert.ToByte(dValue);
								objVal = val;
								break;

							case Format.Hex:
								// "FF" gives 255, while "100" (256) throws OverflowException and
								// ends up as a Limit event.
								objVal = Byte.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								byte val2 = Convert.ToByte(dValue);
								objVal = val2;
								break;

							case Format.Binary:
							
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
								break;

							default:
								bValid = false;
								break;

						}

						break;

					case DataTypes.VT_UI2:

						switch (m_eFormat)
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								ushort val = Convert.ToUInt16(dValue);
								objVal = val;
								break;

							case Format.Hex:
								objVal = UInt16.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								UInt16 val2 = Convert.ToUInt16(dValue);
								objVal = val2;
								break;

							case Format.Binary:
							
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
								break;

							default:
								bValid = false;
								break;
						}

						break;

					case DataTypes.VT_UI4:
					case DataTypes.VT_UINT:

						switch( m_eFormat )
						{
							case Format.Number:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								uint val = Convert.ToUInt32(dValue);
								objVal = val;
								break;

							case Format.Hex:
								objVal = UInt32.Parse(strVal, m_NumberStyle);
								dValue = Convert.ToDouble(objVal);
								break;

							case Format.AutoFloat:
							case Format.Scientific:
								dValue = Double.Parse(strVal, m_NumberStyle) * Math.Pow(10, decp);
								UInt32 val2 = Convert.ToUInt32(dValue);
								objVal = val2;
								break;

							case Format.Binary:
							
								dValue = BinaryHelper.BaseToDecimal(strVal, 2);
								objVal = dValue;
								break;

							default:
								bValid = false;
								break;
						}
						break;

					case DataTypes.VT_R4:
						// Floating types are not scaled by decimal places.
						dValue = Double.Parse(strVal, m_NumberStyle);
						float f = Convert.ToSingle(dValue);
						objVal = f;
						break;

					case DataTypes.VT_R8:
						dValue = Double.Parse(strVal, m_NumberStyle);
						objVal = dValue;
						break;

					case DataTypes.VT_DATE:

						// Dates skip unit conversion and the limit check; text that DateTime.Parse
						// rejects lands in the general catch.
						bNum = false;
						DateTime dt = DateTime.Parse(strVal);
						objVal = dt;
						break;

					case DataTypes.VT_BSTR:
						// A string's length is what gets checked against the limits; with LimitMax
						// 8, a ninth character raises a Limit event.
						dValue = strVal.Length;
						objVal = strVal;
						break;

					case DataTypes.VT_BOOL:
						bNum = false;
						// Only "0" and "1" are accepted; anything else returns false directly,
						// without any event.
						if ((strVal.Equals("0")) || (strVal.Equals("1")))
							objVal = strVal;
						else
							return false;

						break;

					default:
						// Unlisted types end in the general catch and count as invalid.
						throw new ApplicationException();
				}

				// If the item's reverse unit conversion throws, the input is marked invalid; the
				// limit check below still runs.
				if (bNum && VWItem.UnitConversion)
				{
					object objectValue;

					try
					{
						// Real-World-Value-Calculator is used
						VWItem.ReverseCalculateValue(dValue, out objectValue);
					}

					catch
					{
						bValid = false;
					}
				}

				// With extended limit events, limits are checked on every input whatever LimitCheck says;
				// other configurations only do so in OnInput mode.
				if ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == ConfigurationFlags.ExtendedLimitEvents)
				{
					// check bounds
					if (bNum)
						CheckLimits(dValue); //throw exception
				}

				else
				{
					if (bNum && m_eLimitCheckMode == LimitCheckMode.OnInput)
						CheckLimits(dValue);
				}
			}

			catch( OverflowException )
			{
				// Reached from CheckLimits and from the Parse/Convert calls above. When m_nMinMax
				// is 0, as after a conversion overflow that CheckLimits did not see, the direction
				// comes from the data type range. For example, -5 for VT_UI1 gives -1, and with
				// limit checking off the reported limits become 0 and 255.
				double dblLimit1 = LimitMin.Value;
				double dblLimit2 = LimitMax.Value;
				
				int nMinMaxParam = m_nMinMax;
				if (m_nMinMax == 0)
				{
					nMinMaxParam = dValue < DataTypeMinValue ? -1 : 1;

					// ohne Limitprüfung gelten die Grenzen des Datentyps
					if (m_eLimitCheckMode == LimitCheckMode.None)
					{
						dblLimit1 = DataTypeMinValue;
						dblLimit2 = DataTypeMaxValue;
					}

				}
			
				if (eDataType  != DataTypes.VT_BSTR)
				{
					// For numeric types with unit conversion, the reported value is passed through
					// the item's reverse conversion first.
					if (VWItem.UnitConversion)
					{
						object objTempValue;
						VWItem.ReverseCalculateValue(dValue, out objTempValue);
						dValue = Convert.ToDouble(objTempValue);
					}
				}
			
				OnLimit(new NumEditLimitEventArgs(dValue, dblLimit1, dblLimit2, nMinMaxParam));

				if ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == ConfigurationFlags.ExtendedLimitEvents)
				{
					// With extended events in OnEnter mode, the out-of-range value is accepted and
					// m_nMinMax is kept, so StopEdit can report it and refuse to transmit it.
					if (m_eLimitCheckMode == LimitCheckMode.OnEnter)
						return true;
				}

				// In every other case the violation is cleared and the input is rejected.
				m_nMinMax = 0;
				
				bValid = false;
			}

			catch
			{
				bValid = false;
			}

			if (bValid )
			{
				if ((ProjectInfo.Configuration & ConfigurationFlags.ExtendedLimitEvents) == ConfigurationFlags.ExtendedLimitEvents)
				{
					// value always inside limits
					if (m_nMinMax == 0)
						OnValidInput();

					// set control inactive - limit processing
					else
						OnLimit(new NumEditLimitEventArgs(dValue, LimitMin.Value, LimitMax.Value, m_nMinMax));
				}
					
				else
					OnValidInput();
			}

			return bValid;
		}


		/// <summary>
		/// Throws OverflowException when the value lies outside the rounded current limits and sets
		/// m_nMinMax to the direction. It does nothing while limit checking is off.
		/// </summary>
		private void CheckLimits(double dblValue)
		{
			// The previous result is kept only to decide whether a repeated violation needs a
			// recheck at StopEdit.
			int nMinMax = m_nMinMax;
			m_nMinMax = 0;

			double dblMinLimit;
			double dblMaxLimit;

			if (m_bLimitCheck)
			{
				// current min Limit
				dblMinLimit = CurrentMinLimit;

				// current max Limit
				dblMaxLimit = CurrentMaxLimit;

				// Rounding to the displayed decimal places keeps a limit like 9.999 from rejecting
				// the value 10.00 that the user sees.
				dblMinLimit = Math.Round(dblMinLimit, VWItem.CalculatedDecPoint);
				dblMaxLimit = Math.Round(dblMaxLimit, VWItem.CalculatedDecPoint);

				if (dblValue < dblMinLimit  || dblValue > dblMaxLimit)
				{	
					// Reversed limits (minimum above maximum) reject every value outside the range
					// with direction -1.
					if (dblMinLimit > dblMaxLimit)
					{
						m_nMinMax = -1;
						throw new OverflowException("LimitMin > LimitMax");
					}
				
					else if (dblMinLimit < 0 && dblMaxLimit < 0)
					{
						// With both limits negative, a value between the minimum and 0 counts as a
						// partial entry: limits -100..-20 and "-5" set direction 1 without
						// throwing.
						if (dblValue > dblMinLimit && dblValue <= 0)
						{
							m_nMinMax = 1;
							return;
						}
					} 

					else if (dblMinLimit > 0 && dblMaxLimit > 0)
					{
						// With both limits positive, a value from 0 up to the maximum is a partial
						// entry: limits 10..100 and "5" set direction -1 without throwing.
						if (dblValue < dblMaxLimit && dblValue >= 0)
						{		
							m_nMinMax = -1;
							return;
						}
					}
					
					if (nMinMax != 0)
						m_bRecheckLimits = true;

					// Values below the minimum get -1 and all others 1; for example, 150 with
					// limits 10..100 gives 1.
					m_nMinMax = dblValue < dblMinLimit ? -1 : 1;
					throw new OverflowException("InputValue out of range");

				}
				else
					m_bRecheckLimits = false;
			}
		}

		// calculate the ItemValue by UnitConversion if there is a range given
		private void CalculateUnitValue(double dblNormValue, out double dblUnitValue)
		{
			// Converts a raw value to display units through the item; exceptions from
			// CalculateValue reach the caller, which in CurrentMinLimit and CurrentMaxLimit falls
			// back to the raw value.
			Item MelveLorItem = VWItem;

			if (MelveLorItem.UnitConversion)
			{
				object objTemp = dblNormValue, objVal;
				if (MelveLorItem.CalculateValue(objTemp, out objVal))
				{
					dblUnitValue = Convert.ToDouble(objVal);
					return;
				}
			}

			dblUnitValue = dblNormValue;
		}

		/// <summary>
		/// Exchanges values in display units: the getter converts the item's EditableValue forward,
		/// and the setter converts back before writing. A failed write during an edit ends that
		/// edit without transmitting it.
		/// </summary>
		private object ItemValue
		{
			get
			{
				Item item = VWItem;

				object objValue = item.EditableValue;

				if (item.UnitConversion)
					item.CalculateValue(item.EditableValue, out objValue);

				return objValue;
			}

			set
			{
				try
				{
					Item item = VWItem;

					object objValue = value;
					if (item.UnitConversion)
						item.ReverseCalculateValue(value, out objValue);

					item.EditableValue = objValue;
				}
				// Lowlevel was wrong, program set ItemValue (ProgLayer)
				catch
				{
					if (IsEditing())
						StopEdit(false);
				}
			}
		}

		public void StartEdit()
		{
			// The guard keeps each keystroke from restarting an edit that is already running.
			if (!IsEditing())
				VWItem.StartEdit();
		}

		#endregion

		private double DataTypeMinValue
		{
			get
			{
				// Strings and dates fall through to 0. float.MinValue and Double.MinValue are the
				// most negative finite values, not the smallest positive ones.
				switch (VWItem.DataType)
				{
					case DataTypes.VT_I1: return sbyte.MinValue;
					case DataTypes.VT_I2: return Int16.MinValue;

					case DataTypes.VT_I4:
					case DataTypes.VT_INT: return Int32.MinValue;

					case DataTypes.VT_R4:	return float.MinValue;
					case DataTypes.VT_R8:	return Double.MinValue;

					case DataTypes.VT_UI1:	return byte.MinValue;
					case DataTypes.VT_UI2:	return ushort.MinValue;

					case DataTypes.VT_UI4:
					case DataTypes.VT_UINT:		return uint.MinValue;

					case DataTypes.VT_BOOL:	return 0;
				}

				return 0;
			}
		}

		private double DataTypeMaxValue
		{
			get
			{
				// VT_BOOL tops out at 1; strings and dates give 0.
				switch (VWItem.DataType)
				{
					case DataTypes.VT_I1: return SByte.MaxValue;
					case DataTypes.VT_I2: return Int16.MaxValue;

					case DataTypes.VT_I4:
					case DataTypes.VT_INT: return Int32.MaxValue;

					case DataTypes.VT_R4:	return float.MaxValue;
					case DataTypes.VT_R8:	return Double.MaxValue;

					case DataTypes.VT_UI1:	return Byte.MaxValue;
					case DataTypes.VT_UI2:	return UInt16.MaxValue;

					case DataTypes.VT_UI4:
					case DataTypes.VT_UINT:		return uint.MaxValue;

					case DataTypes.VT_BOOL:	return 1;
				}

				return 0;
			}
		}

		public void SendKey(char key)
		{
			// The character is posted only after focus has been gained, so it passes through
			// OnKeyPress like a typed key, but asynchronously.
			Focus();

			if (Focused)
				WinAPI.PostMessage(Handle, WinAPI.WM_CHAR, key, 0);
		}

		public void SendKey(Keys key)
		{
			Focus();

			// Return is sent synchronously so the edit is committed before SendKey returns; other
			// keys are posted.
			if (Focused)
				if (key == Keys.Return)
					WinAPI.SendMessage(Handle, WinAPI.WM_KEYDOWN, Convert.ToUInt32(key), 0);

				else
					WinAPI.PostMessage(Handle, WinAPI.WM_KEYDOWN, Convert.ToUInt32(key), 0);
		}

		/// <summary>
		/// Anpassung des Eingabeformats
		/// </summary>
		public void ArrangeInputFormat()
		{
			//liegt im EditMode - keine Änderungen - kommt selten vor!
			if (IsEditing())
				return;

			// The reset comes first, so any combination not listed ends up with NumberStyles.None
			// and no sign; AllowThousands is cleared for every case at the end. For example, VT_I2
			// in Number with 0 decimal places drops AllowDecimalPoint, so "12.5" fails to parse.
			m_bSigned = false;
			m_NumberStyle = NumberStyles.None;
			//Nachkommastellen
			int decp = m_Item.CalculatedDecPoint;

			// Cleared here and set again only for combinations that cannot be edited.
			m_bFormatError = false;

			switch( VWItem.DataType )
			{
				case DataTypes.VT_I1:
				case DataTypes.VT_I2:
				case DataTypes.VT_I4:
				case DataTypes.VT_INT:
				{
					switch (m_eFormat)
					{
						case Format.AutoFloat:
							m_NumberStyle = NumberStyles.Float;
							m_bSigned = true;
							break;

						case Format.Binary:
							// Binary text is parsed by BinaryHelper, so this style only rules out
							// a decimal point.
							m_NumberStyle = NumberStyles.Number;
							m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;
							m_bSigned = false;
							break;

						case Format.Number:
							m_NumberStyle = NumberStyles.Number;

							//no decimal point without decimal places
							if (decp <= 0)
								m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;

							m_bSigned = true;
							break;

						case Format.Hex:
							// HexNumber allows no sign, so the sign is switched off too.
							m_NumberStyle = NumberStyles.HexNumber;
							m_bSigned = false;
							break;
						
						case Format.Scientific:
							// Exponent - Notation with +/- Sign
							m_NumberStyle = NumberStyles.Float;
							m_bSigned = true;
							break;
					}

					break;
				}

				case DataTypes.VT_UI1:
				case DataTypes.VT_UI2:
				case DataTypes.VT_UI4:
				case DataTypes.VT_UINT:
				{
					// Unsigned types never accept a minus, whatever the format.
					m_bSigned = false;

					switch (m_eFormat)
					{
						case Format.AutoFloat:
							m_NumberStyle = NumberStyles.Float;
							m_bSigned = false;
							break;

						case Format.Binary:
							m_NumberStyle = NumberStyles.Number;
							m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;
							break;

						case Format.Number:
							m_NumberStyle = NumberStyles.Number;

							//no decimal point without decimal places
							if (decp <= 0)
								m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;
							break;

						case Format.Hex:
							m_NumberStyle = NumberStyles.HexNumber;
							break;

						case Format.Scientific:
							// Exponent - Notation with +/- Sign
							m_NumberStyle = NumberStyles.Float;
							break;
					}

					break;
				}

				case DataTypes.VT_R4:
				case DataTypes.VT_R8:
				{
					switch (m_eFormat)
					{
						// Format.AutoFloat sometimes Exponetial-Notation depended from given numeric value
						case Format.AutoFloat:
						case Format.Scientific:
							// Exponent - Notation with +/- Sign
							m_NumberStyle = NumberStyles.Float;
							m_bSigned = true;
							break;

						case Format.Binary:
						case Format.Hex:
							// Floating types cannot be shown in binary or hex; the format error
							// makes the key handlers refuse all typing and pasting.
							m_bFormatError = true;
							break;

						case Format.Number:
							// Float style still applies in Number format, with the decimal point
							// removed when there are no decimal places.
							m_NumberStyle = NumberStyles.Float;
							m_bSigned = true;

							//no decimal point without decimal places
							if (decp <= 0)
								m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;
							
							break;
					}

					break;
				}

				//for Conversions allowed because of this BOOL is managed as 1|0 and not as true | false
				case DataTypes.VT_BOOL:

					// VT_BOOL is parsed as a plain unsigned integer without a decimal point.
					m_NumberStyle = NumberStyles.Number;
					m_bSigned = false;
					m_NumberStyle &= ~NumberStyles.AllowDecimalPoint;
					break;

				case DataTypes.VT_BSTR:
					m_NumberStyle = NumberStyles.Number;
					m_bSigned = true;
					break;

				case DataTypes.VT_DATE:

					// Date items are flagged as a format error, which blocks keyboard input
					// completely.
					m_bFormatError = true;

					break;
			}

			//thousand characters has to be eliminated
			m_NumberStyle &= ~NumberStyles.AllowThousands;
		}

		public bool IsEditing()
		{
			// The item's EditState is the only edit flag; this control keeps no state of its own.
			return VWItem.EditState == EditStates.Editing;
		}

		/// <summary>
		/// Verlasse den Modus der Eingabe - verwden wenn Eingabe nicht mehr aktiv
		/// </summary>
		public void StopEdit(bool transmitEditResult)
		{
			// A numeric value is re-checked when a recheck is pending or the edit is committed in
			// OnEnter mode; the OverflowException is ignored because only m_nMinMax is needed. For
			// example, in OnEnter mode with limits 0..100, typing 150 and pressing Return raises
			// Limit, and the item's edit is not transmitted.
			if (IsEditing())
			{
				if (m_Item.DataType != DataTypes.VT_BSTR)
				{
					double dblValue = Convert.ToDouble(ItemValue);

					// last edit attempt kept out of the limits
					if (m_bRecheckLimits || (transmitEditResult && m_eLimitCheckMode == LimitCheckMode.OnEnter))
					{
						try
						{
							CheckLimits(dblValue);
						}
						catch( OverflowException )
						{
						}
					}

					// outside the limits
					if (transmitEditResult && m_nMinMax != 0)
					{
						// The value reported here is the item's raw EditableValue, not the
						// converted display value.
						OnLimit(new NumEditLimitEventArgs(Convert.ToDouble(VWItem.EditableValue), LimitMin.Value, LimitMax.Value, m_nMinMax));
					}
				}

				else
				{
					// bei Zeichenketten wird die Länge gegen die Limits geprüft
					double dblValue = ItemValue.ToString().Length;

					// last edit attempt kept out of the limits
					if (m_bRecheckLimits || (transmitEditResult && m_eLimitCheckMode == LimitCheckMode.OnEnter))
					{
						try
						{
							CheckLimits(dblValue);
						}
						catch( OverflowException )
						{
						}
					}

					// outside the limits
					if (transmitEditResult && m_nMinMax != 0)
					{
						// An out-of-range string length reports the unit-converted current limits,
						// and the text is not written to the item.
						OnLimit(new NumEditLimitEventArgs(dblValue, CurrentMinLimit, CurrentMaxLimit, m_nMinMax));
					}
					else
					{
						// Only a string within its limits is copied into the item before the edit
						// stops.
						VWItem.EditableValue = Text;
					}
				}
	
				// The edit result is transmitted only when committing with no violation pending.
				VWItem.StopEdit( transmitEditResult && m_nMinMax == 0);

				// Reset after every finished edit, so the next edit starts without an old
				// violation.
				m_nMinMax = 0;
				m_bRecheckLimits = false;
			}
			
			// Refreshes the text from the item, now that editing is over.
			Invalidate();
			
			SelectionAllSelection();
		}
	
		public void AttachItem()
		{
			// Subscribes first, then attaches, so notifications that arrive during Attach are
			// already handled. AttachItems calls this only when the item is not yet attached.
			m_Item.Change += new ChangeHandler(OnChange);
			m_Item.EditStateChange += new EditStateChangeHandler(OnEditStateChange);
			m_Item.VerifyEditValue += new VerifyEditValueHandler(OnVerifyEditValue);

			m_Item.Attach();
			ArrangeInputFormat();
		}

		public void DetachItem()
		{
			if (m_Item == null)
				return;

			// Removing works with new delegate instances, because delegates compare equal by
			// target and method.
			m_Item.Change -= new ChangeHandler(OnChange);
			m_Item.EditStateChange -= new EditStateChangeHandler(OnEditStateChange);
			m_Item.VerifyEditValue -= new VerifyEditValueHandler(OnVerifyEditValue);

			m_Item.Detach();
		}

		public void DisposeItem()
		{
			if (m_Item == null)
				return;

			// Handlers are removed before disposal, so the disposed item holds no reference to
			// this control.
			DetachItem();
			m_Item.Dispose();
		}

		/// <summary>
		/// Inkrementierung des numerischen Editwertes
		/// </summary>
		public void Increment(double value)
		{
			// Works on the item's raw EditableValue, with LimitMax or the data type maximum as the
			// ceiling. With maximum 100, 99.5 plus 1 is clamped to 100, while 100 plus 1 raises
			// Limit with 101 and direction 1 and leaves the value unchanged.
			if (IsNumericDataType(m_Item.DataType))
			{
				double oldVal = Convert.ToDouble(m_Item.EditableValue);
				double val = oldVal + value;
				double maxVal = (m_eLimitCheckMode == LimitCheckMode.None) ? DataTypeMaxValue: LimitMax.Value;

				if (val > maxVal)
				{
					if ((oldVal - maxVal) < value && oldVal != maxVal)
					{
						// rounding error (DataType 1byte, Scaling 0,5) - nearness limits
						m_Item.EditableValue = maxVal;
						Text = NumToStringConverter.FormatValueString(maxVal, m_Item.DataType, m_Item.CalculatedDecPoint, Format);
						return;
					}
					double minVal = (m_eLimitCheckMode == LimitCheckMode.None) ? DataTypeMinValue : LimitMin.Value;
					OnLimit(new NumEditLimitEventArgs(val, minVal, maxVal, 1));
					return;
				}
				m_Item.EditableValue = val;
				Text = NumToStringConverter.FormatValueString(val, m_Item.DataType, m_Item.CalculatedDecPoint, Format);
			}
		}

		/// <summary>
		/// Dekrementierung des numerischen Editwertes
		/// </summary>
		public void Decrement(double value)
		{
			// Mirrors Increment downward: with minimum 0, 0.5 minus 1 is clamped to 0, while 0
			// minus 1 raises Limit with -1 and direction -1.
			if (IsNumericDataType(m_Item.DataType))
			{
				double oldVal = Convert.ToDouble(m_Item.EditableValue);
				double val = oldVal - value;
				double minVal = (m_eLimitCheckMode == LimitCheckMode.None) ? DataTypeMinValue : LimitMin.Value;
				if (val < minVal)
				{
					if ((oldVal - minVal) < value && oldVal != minVal)
					{
						// rounding error (DataType 1byte, Scaling 0,5) - nearness limits
						m_Item.EditableValue = minVal;
						Text = NumToStringConverter.FormatValueString(minVal, m_Item.DataType, m_Item.CalculatedDecPoint, Format);
						return;
					}
					double maxVal = (m_eLimitCheckMode == LimitCheckMode.None) ? DataTypeMaxValue : LimitMax.Value;
					OnLimit(new NumEditLimitEventArgs(val, minVal, maxVal, -1));
					return;
				}
				m_Item.EditableValue = val;
				Text = NumToStringConverter.FormatValueString(val, m_Item.DataType, m_Item.CalculatedDecPoint, Format);
			}
		}

		public bool IsNumericDataType(DataTypes dataType)
		{
			// VT_BOOL counts as numeric; strings and dates do not, so Increment and Decrement
			// ignore them.
			switch (dataType)
			{
				case DataTypes.VT_I4:
				case DataTypes.VT_I2:
				case DataTypes.VT_R4:
				case DataTypes.VT_R8:
				case DataTypes.VT_BOOL:
				case DataTypes.VT_UI1:
				case DataTypes.VT_I1:
				case DataTypes.VT_UI4:
				case DataTypes.VT_UI2:
				case DataTypes.VT_INT:
				case DataTypes.VT_UINT:
					return true;
				default:
					return false;
			}
		}


		/// <summary>
		/// Änderung des Prozesswerts am angebundenen Item.
		/// </summary>
		protected virtual void OnChange(object sender, ChangeEventArgs e)
		{
			// A configuration change may bring new item limits and a new data type, so the limits
			// are copied again and the input format is rebuilt.
			if (e.Source == ChangeSources.Configuration)
			{
				//set new Limits by Item
				if (UseItemLimits)
				{
					try
					{
						LimitMax.Value = Convert.ToDouble(m_Item.ItemMaxValue);
						LimitMin.Value = Convert.ToDouble(m_Item.ItemMinValue);
					}
					catch
					{
					}
				}

				//set new Format with new Item
				ArrangeInputFormat();
			}

			if (e.Source == ChangeSources.StopEdit)
			{
				// A format change made during an edit was skipped by ArrangeInputFormat, so it is
				// applied here once the edit has ended.
				ArrangeInputFormat();
			}
			
			// While editing, the typed text is left alone; otherwise the new value is shown and
			// reselected if the control has focus.
			if (!IsEditing())
			{
				Invalidate();
			
				if (Focused)
					SelectionAllSelection();
			}

			if( Change != null )
				Change(this, e);
		}

		/// <summary>
		/// Änderung des EditStates am angebundenen Item.
		/// </summary>
		protected virtual void OnEditStateChange(object sender, EditStateChangeEventArgs e)
		{
			if ( EditStateChange != null )
				EditStateChange( this, e );
		}


		
		/// <summary>
		/// Verifikation des Editwertes vor dem Edit-Abschluss.
		/// </summary>
		protected virtual void OnVerifyEditValue(object sender, VerifyEditValueEventArgs e)
		{
			if ( VerifyEditValue != null )
				VerifyEditValue( this, e );
		}
		
		#region Definition der Event's

		/// <summary>
		/// Zugabe an ungueltiger Eingabe.
		/// </summary>
		public event InvalidInputEventHandler InvalidInput;

		/// <summary>
		/// Zugabe von gueltiger Eingabe.
		/// </summary>
		public event EventHandler ValidInput;

		/// <summary>
		/// Verletzung der Eingabelimits.
		/// </summary>
		public event NumEditLimitEventHandler Limit;

		//Informationsübergabe des Verlassen des InvalidInput-Events
		//		 - Überabe der fehlerhaften, unkorrekten Zeichen
		protected virtual void OnInvalidInput(InvalidInputEventArgs e)
		{
			// Receives the offending character and the active character filter.
			if (InvalidInput != null)
				InvalidInput(this, e);
		}

		protected virtual void OnLimit(NumEditLimitEventArgs e)
		{
			// Carries the value, both limits, and the direction: -1 below, 1 above, or -1 with NaN
			// for an empty input.
			if (Limit != null)
				Limit(this, e);
		}

		
		protected virtual void OnValidInput()
		{
			// Raised by OnInputVal for every accepted candidate, unless a Limit event is raised in
			// its place.
			if ( ValidInput != null )
				ValidInput(this, new EventArgs());
		}

		#endregion

		#region Language

		/// <summary>
		/// Kept in a field so that the LanguageChange subscription made in OnEndInit stays alive.
		/// </summary>
		private Localization m_Localization;

		private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
		{
			UpdateFont();
		}

		#endregion

		internal void DetachItems()
		{
			// Each part is checked before detaching, so repeated calls do not detach twice;
			// AttachItems is the matching reverse.
			if (VWItem.IsAttached)
				DetachItem();

			if (m_LimitMin.IsAttached)
				m_LimitMin.Detach();

			if (m_LimitMax.IsAttached)
				m_LimitMax.Detach();
		}

		internal void AttachItems()
		{
			// Attaches only what is detached, so calling this again adds no duplicate handlers to
			// the item.
			if (!VWItem.IsAttached)
				AttachItem();

			if (!m_LimitMin.IsAttached)
				m_LimitMin.Attach();

			if (!m_LimitMax.IsAttached)
				m_LimitMax.Attach();
		}
	}
}
