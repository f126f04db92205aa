/*
 * DigitalItem exposes one bit, chosen by BitNumber, of a discrete process variable reached through
 * m_item, and reads and writes either the recipe buffer or the live value depending on RecipeEdit.
 * StartEdit copies Value into m_lEditValue. EditableValue and EditableState then work on that
 * copy, and StopEdit runs the VerifyEditValue handlers, writes the copy and leaves the editing
 * state. RequestChangeEvent compares the current value with m_lPreviouslyFired and, for
 * value-change sources, raises Change only when the selected bit flips. The three private fields
 * are shared between these paths.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// The DigitalItem class is used on the server to define a variable of type Discrete.
	/// The receiption of the data is bound to the connection to the process.
	/// </summary>
	[Editor("MelveLor.DataAccess.Design.DigitalItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[MelveLor.Internals.DataAccess.ItemSelectionFilter(ItemDefinitionTypeFilter.All, ItemDataTypeFilter.Integer, ItemComplexityFilter.Simple)]
	public class DigitalItem : MelveLor.Internals.DataAccess.ItemBase
	{
		#region Declaration
		/// <summary>
		/// Holds the whole discrete value while EditState is Editing. CancelEdit resets it to 0.
		/// </summary>
		private long					m_lEditValue		= 0;
		/// <summary>
		/// Zero-based bit index. Once m_item exists, the setter accepts only 0 to NumberOfBits - 1.
		/// </summary>
		private int						m_nBitNumber		= 0;
		/// <summary>
		/// Baseline for change detection: the last value passed to Change handlers, or the value
		/// sampled while no handler was attached.
		/// </summary>
		private long					m_lPreviouslyFired	= 0;
		#endregion

		#region Construction
		/// <overloads>Initializes a new instance of the DigitalItem class</overloads>
		/// <summary>
		/// Initializes a new instance of the DigitalItem class.
		/// </summary>
		public DigitalItem()
		{
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets the value of the Prozessvariable
		/// </summary>
		/// <value>Value</value>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public long			Value
		{
			get
			{
				// Returns 0 both when no item is bound and when reading throws, so callers cannot
				// tell a real 0 from a failure.
				try
				{
					if (m_item == null)
						return 0;
					return Convert.ToInt64(m_item.GetDiscreteValue(Assignement));
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				try
				{
					if (m_item != null)
					{
						// Writes the whole long, going to the recipe buffer when RecipeEdit is set
						// and to the process otherwise. Failures and a missing item are silently
						// ignored.
						if (RecipeEdit)
							m_item.WriteRecipeItemValue(this, value, Assignement, ChangeSources.ValueProperty);
						else
							m_item.WriteItemValue(this, value, Assignement, ChangeSources.ValueProperty, UsedIn);
					}
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Gets or sets the value of the Prozessvariablen while editing
		/// </summary>
		/// <value>EditableValue</value>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public long			EditableValue
		{
			get
			{
				// While editing, callers see the local copy rather than the process value.
				return (EditState == EditStates.Editing ? m_lEditValue : Value);
			}
			set
			{
				if (EditState == EditStates.Editing)
					m_lEditValue = value;
				else
					Value = value;
			}
		}


		/// <summary>
		/// Gets or sets the logic state of the Digital (is equal to the bit of the Value property selected by BitNumber).
		/// </summary>
		/// <value>true or false</value>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)
		]
		public bool			State
		{
			get
			{
				try
				{
					if (m_item == null)
						return false;
					
					bool bState;
					MelveLor.Internals.DataAccess.ItemAssignment assignement = new MelveLor.Internals.DataAccess.ItemAssignment(Assignement);
					m_item.GetBitState(BitNumber, assignement, out bState, RecipeEdit);
					return bState;
				}
				catch
				{
					return false;
				}
			}
			set
			{
				SetState(value, ChangeSources.ValueProperty);
			}
		}

		internal void		SetState(bool bState, ChangeSources source)
		{
			try
			{
				if (m_item != null)
				{
					MelveLor.Internals.DataAccess.ItemAssignment assignement = new MelveLor.Internals.DataAccess.ItemAssignment(Assignement);
					// For assignments that are not a single-bit type, BitNo is pointed at
					// BitNumber so that only that bit is written. Single-bit assignments keep
					// their own bit.
					if (!assignement.SingleBitType)
						assignement.BitNo = BitNumber;
					if (RecipeEdit)
						m_item.WriteRecipeItemValue(this, bState, assignement, source);
					else
						m_item.WriteItemValue(this, bState, assignement, source, UsedIn);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Gets or sets the logic state of the Digital while editing.
		/// </summary>
		/// <value>true or false</value>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool			EditableState
		{
			get
			{
				try
				{
					// While editing, the bit is taken from m_lEditValue by GetBitStateExternal
					// instead of being read from the item.
					if (m_editState == EditStates.Editing)
					{
						bool b;
						m_item.GetBitStateExternal(BitNumber, out b, m_lEditValue);
						return b;
					}
					else
						return State;
				}
				catch
				{
					return false;
				}
			}
			set
			{
				// While editing, only the bit inside m_lEditValue changes, and nothing reaches the
				// item until StopEdit.
				if (m_editState == EditStates.Editing)
					m_item.SetBitStateExternal(BitNumber, value, ref m_lEditValue);
				else
					State = value;
			}
		}
		#endregion

		#region Editing members
        /// <summary>
        /// Returns true even when no item is bound; in that case the edit state is not entered.
        /// </summary>
        public bool     StartEdit()
		{
            if (m_item == null)
                return true;

            m_editState = EditStates.Editing;
            // Snapshot of the current value; all edits until StopEdit apply to this copy.
            m_lEditValue = Value;

            Fire_EditStateChange();
            return true;
		}


		private void	CancelEdit()
		{
			// The state goes back to Changed if this object has written a value before, and to
			// Unchanged otherwise.
			m_editState = (ThisObjectModifiedValue ? EditStates.Changed : EditStates.Unchanged);
			m_lEditValue = 0;
		}


		/// <summary>
		/// Cancels the edit process.
		/// </summary>
		/// <remarks>
		/// This function is called by the watchdog, when the writing of values found a
		/// blockade. This prevent deadlocks.
		/// </remarks>
		internal override void RequestCancelEdit()
		{
			// Only acts while editing. StopEdit(false) discards the copy without writing.
			if (EditState == EditStates.Editing)
				StopEdit(false);
		}


		/// <summary>
		/// Ends the edit process
		/// </summary>
		/// <param name="transmitEditResult">Indicate, if the edit result must be transmitted to the process</param>
		public void StopEdit(bool transmitEditResult)
		{
			// Calling this outside the editing state does nothing, and no EditStateChange is
			// fired.
			if (m_item == null  || EditState != EditStates.Editing)
				return;
			if (transmitEditResult)
			{
				bool			bCancel;
				long			lAssignedValue;
				bool			bState;

				lAssignedValue = EditableValue;
				bState = EditableState;
				bool bOrigState = bState;
				// Handlers receive both the whole value and the bit state and may change either,
				// or set Cancel to drop the edit.
				Fire_VerifyEditValue(out bCancel, ref lAssignedValue, ref bState);
				if (bCancel)
					CancelEdit();
				else
				{
					// The value is applied before the state, so a changed state is written into
					// the bit last.
					if (lAssignedValue != EditableValue)
						EditableValue = lAssignedValue;
					if (bState != bOrigState)
						EditableState = bState;
					if (RecipeEdit)
					{
						// ThisObjectModifiedValue is set only when the write reports success. It
						// decides whether CancelEdit returns to Changed or to Unchanged.
						if (m_item.WriteRecipeItemValue(this, m_lEditValue, Assignement, ChangeSources.StopEdit))
							ThisObjectModifiedValue = true;
					}
					else
					{
						if (m_item.WriteItemValue(this, m_lEditValue, Assignement, ChangeSources.StopEdit, UsedIn))
							ThisObjectModifiedValue = true;
					}
					// Leaves the editing state after the write and clears the copy.
					CancelEdit();
				}
			}
			else
				CancelEdit();
			// Fired after every completed stop, whether the edit was transmitted, cancelled by a
			// handler or discarded.
			Fire_EditStateChange();
		}
		#endregion

		#region Public property members
		/// <summary>
		/// Gets or sets the bit number
		/// </summary>
		/// <value>Bit number</value>
		[
			Description("Legt die Nummer des Bits in der Prozessvariablen fest"), 
			DefaultValue(0)
		]
		public int			BitNumber
		{
			get
			{
				return m_nBitNumber;
			}
			set
			{
				if (m_item == null)
				{
					m_nBitNumber = value;
				}
				else
				{
					// When an item is bound, out-of-range values are ignored silently. Without an
					// item, any value is stored unchecked.
					if (value >= 0 && value < m_item.NumberOfBits)
					{
						if (m_nBitNumber != value)
						{
							// A running edit is dropped before the bit changes, because its copy
							// was edited against the old bit. A Configuration change event
							// follows.
							RequestCancelEdit();
							m_nBitNumber = value;
							RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, MelveLor.Internals.DataAccess.UnitSource.None);
						}
					}
				}
			}
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Compares two objects as Int64 values and returns false when either cannot be converted.
		/// </summary>
		private bool HasEqualValue(object obj1, object obj2)
		{
			try
			{
				long compareValue_1 = Convert.ToInt64(obj1);
				long compareValue_2 = Convert.ToInt64(obj2);
				return (compareValue_1 == compareValue_2);
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region Event Change
		DigitalChangeHandler m_changeHandler;

		/// <summary>
		/// Occurs, when a the data of a Process Variable must be updated.
		/// </summary>
		[Browsable(false)]
		public event MelveLor.DataAccess.DigitalChangeHandler Change
		{
			// Synchronized accessors lock on this instance, so concurrent subscriptions do not
			// lose handlers.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				m_changeHandler += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove 
			{
				m_changeHandler -= value;
			}
		}

        internal override void RequestChangeEvent(ChangeSources source, bool bRecipeMode, MelveLor.Internals.DataAccess.UnitSource unit)
        {
            // With no subscribers, only the baseline is refreshed, so a later subscriber is
            // compared against a recent value.
            if (m_changeHandler == null)
            {
                if (m_item != null)
                {
                    if (RecipeEdit && bRecipeMode)
                    {
                        m_lPreviouslyFired = Convert.ToInt64(m_item.GetDiscreteRecipeValue(Assignement));
                    }
                    else
                    {
                        m_lPreviouslyFired = Convert.ToInt64(m_item.GetDiscreteValue(Assignement));
                    }
                }
            }
            else
            {
                MelveLor.DataAccess.DigitalChangeEventArgs		args;

                // Without an item, only a Configuration change is reported, with zero values,
                // default quality and the current time.
                if (m_item == null)
                {
                    if (source == ChangeSources.Configuration)
                    {
                        args = new MelveLor.DataAccess.DigitalChangeEventArgs(source, bRecipeMode, 0, 0, false, false,
                                                                                new OPCQuality(), System.DateTime.Now);
                        m_changeHandler(this, args);
                    }
                    return;
                }
                else if (source == ChangeSources.UnitConversion)
                {
                    // A digital item has no unit, so a unit conversion request is logged as an
                    // error and no event is raised.
                    MelveLor.Tools.EventLog.Log(MelveLor.EventSource.DataAccess, MelveLor.EventCategory.Error, "DataAccess.NoUnitForDigital", Name);
                    return;
                }
                // Note: Configuration is always sent to the object and UnitConversion only, if there is really a value assigned, so
                //       we can escape here
                if (SourceIsValueChange(source) && Assignement != null)
                {
                    // A quick check against the baseline lets value changes that the item reports
                    // as unchanged return early.
                    if (!m_item.CheckForChanges(m_lPreviouslyFired, Assignement))
                        return;
                }

                long lNewValue, lPrevValue;
                OPCQuality quality;
                System.DateTime timeStamp;
                lPrevValue = m_lPreviouslyFired;

                if (RecipeEdit && bRecipeMode)
                {
                    lNewValue = Convert.ToInt64(m_item.GetDiscreteRecipeValue(Assignement));
                    quality = m_item.RecipeQuality;
                    timeStamp = m_item.RecipeTimeStamp;
                }
                else
                {
                    lNewValue = Convert.ToInt64(m_item.GetDiscreteValue(Assignement));
                    quality = m_item.Quality;
                    timeStamp = m_item.TimeStamp;
                }

                bool bState, bPrevState;
                // Example with BitNumber 3: a new value of 10 (1010b) gives 10 & 8 = 8, so the
                // state is true. A previous value of 2 gives 2 & 8 = 0, so the previous state is
                // false. The states differ, so the event fires. From 10 to 11 the bit stays set,
                // so a value-change source returns without firing.
                bState = ((lNewValue & (((long)1) << m_nBitNumber)) != 0);
                bPrevState = ((m_lPreviouslyFired & (((long)1) << m_nBitNumber)) != 0);
                if (SourceIsValueChange(source))
                {
                    // Non-value sources such as Configuration fire even when the bit has not
                    // changed.
                    if (bState == bPrevState)
                        return;
                }

                try
                {
                    if (source == ChangeSources.UnitConversion)
                        bRecipeMode = RecipeEdit;
                    args = new MelveLor.DataAccess.DigitalChangeEventArgs(source, bRecipeMode, lNewValue, lPrevValue, bState, bPrevState,
                                                                            quality, timeStamp);
                    m_changeHandler(this, args);
                    // The baseline advances only when the handlers return normally. If a handler
                    // throws, the next comparison still uses the older value.
                    m_lPreviouslyFired = lNewValue;
                }
                catch (System.Exception exc)
                {
                    MelveLor.Tools.EventLog.ExceptionLog(MelveLor.EventSource.DataAccess, MelveLor.EventCategory.Error, "DataAccess.Exception",
                                                           exc, string.Format("DigitalItem.RequestChangeEvent({0})", source), exc.Message);
                }
            }
        }
		#endregion

		#region Event VerifyEditValue
		VerifyDigitalEditValueHandler m_verifyEditValueHandler;

		/// <summary>
		/// Occurs after the edit state was stopped and the new value and status are confirmed.
		/// </summary>
		[Browsable(false)]
		public event MelveLor.DataAccess.VerifyDigitalEditValueHandler VerifyEditValue
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				m_verifyEditValueHandler += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove 
			{
				m_verifyEditValueHandler -= value;
			}
		}


		void Fire_VerifyEditValue(out bool bCancel, ref long lValue, ref bool bState)
		{
			// Cancel stays false when there are no handlers. If a handler throws, lValue and
			// bState keep their inputs, because they are assigned only after the call returns.
			bCancel = false;
			if (m_verifyEditValueHandler == null)
				return;
			try
			{
				MelveLor.DataAccess.VerifyDigitalEditValueEventArgs	args;
				args = new MelveLor.DataAccess.VerifyDigitalEditValueEventArgs(lValue, bState);
				m_verifyEditValueHandler(this, args);
				bCancel = args.Cancel;
				lValue = args.EditedValue;
				bState = args.EditedState;
			}
			catch (System.Exception exc)
			{
				MelveLor.Tools.EventLog.ExceptionLog(MelveLor.EventSource.DataAccess, 
													   MelveLor.EventCategory.Error, 
													   "DataAccess.Exception",
													   exc, 
													   "DigitalItem.Fire_VerifyEditValue",
													   exc.Message);
			}
		}
		#endregion

		#region Event EditStateChange
		EditStateChangeHandler m_editStateChangeHandler;

		/// <summary>
		/// Occurs when the Edit-State of Process Variables changes. 
		/// </summary>
		[Browsable(false)]
		public event MelveLor.DataAccess.EditStateChangeHandler EditStateChange
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				m_editStateChangeHandler += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove 
			{
				m_editStateChangeHandler -= value;
			}
		}

		/// <summary>
		/// Reports the current EditState to subscribers and logs any handler exception instead of
		/// passing it on.
		/// </summary>
		void Fire_EditStateChange()
		{
			if (m_editStateChangeHandler == null)
				return;
			try
			{
				MelveLor.DataAccess.EditStateChangeEventArgs	args;
				args = new MelveLor.DataAccess.EditStateChangeEventArgs(EditState);
				m_editStateChangeHandler(this, args);
			}
			catch (System.Exception exc)
			{
				MelveLor.Tools.EventLog.ExceptionLog(MelveLor.EventSource.DataAccess, 
													   MelveLor.EventCategory.Error, 
													   "DataAccess.Exception",
													   exc, 
													   "DigitalItem.Fire_EditStateChange",
													   exc.Message);
			}
		}
		#endregion
	}

}
