/*
 * Presents one integer process item as a discrete state or as a set of bits, with an optional edit
 * buffer and change notifications. Reads and writes go through the inherited m_item and
 * Assignement, and RecipeEdit picks the recipe value or the live value. Mode, BitNumber, Offset
 * and Range feed m_item's conversions between raw value and state. StartEdit copies the value into
 * m_lEditValue, the Editable* members then work on that buffer, and StopEdit can verify and write
 * it back. RequestChangeEvent compares each new value with m_lPreviouslyFired to raise Change and
 * BitChange, then keeps the new value as the next baseline.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.Services;

namespace MelveLor.DataAccess
{
	[ItemSelectionFilter(ItemDefinitionTypeFilter.All, ItemDataTypeFilter.Integer, ItemComplexityFilter.Simple)]
	[Editor("MelveLor.DataAccess.Design.StateItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StateItem : ItemBase, IItemBase
	{
		/// <summary>
		/// Edit buffer holding the raw value while EditState is Editing; outside an edit it is not
		/// read by the Editable* members.
		/// </summary>
		private long m_lEditValue = 0;

        [Browsable(false)]
        public event StateChangeHandler Change;
		[Browsable(false)]
		public event BitChangeHandler BitChange;
		[Browsable(false)]
		public event VerifyStateEditValueHandler VerifyEditValue;
		[Browsable(false)]
		public event EditStateChangeHandler EditStateChange;
		

		private int m_nBitNumber = 0;
		
		private ItemMode m_eItemMode = ItemMode.Bits;

		private long m_lOffset = 0;
		
		private long m_lRange = 1;

		private bool m_bBitEvents;

		/// <summary>
		/// -1 selects bit events for every bit up to m_item.NumberOfBits; any other value selects
		/// that one bit.
		/// </summary>
		private int m_nWatchedBitNo = -1;

		/// <summary>
		/// Raw value last reported to handlers; it supplies the old value and old state in the
		/// event args and the XOR mask that finds changed bits.
		/// </summary>
		private long m_lPreviouslyFired = 0;
		/// <summary>
		/// Stays true until the first BitChange pass, which then reports the current state of the
		/// watched bits whether or not they changed.
		/// </summary>
		private bool m_bInitBitEvents = true;


		public StateItem() : base()
		{
		}
		
		internal StateItem(DataItem di, ItemAssignment ai) : base(di, ai)
		{
		}
		
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public long Value
		{
			// Returns 0 when no item is bound and also when reading or converting throws, so a
			// caller cannot tell a real 0 from a failure.
			get
			{
				long result;
				try
				{
					if (this.m_item == null)
					{
						result = 0L;
					}
					else
					{
						result = Convert.ToInt64(base.RecipeEdit? this.m_item.GetDiscreteRecipeValue(base.Assignement) : this.m_item.GetDiscreteValue(base.Assignement));
					}
				}
				catch
				{
					result = 0L;
				}
				return result;
			}
			set
			{
				// With no bound item the write is silently dropped; a live write also passes
				// UsedIn, a recipe write does not.
				if (this.m_item != null)
				{
					if (RecipeEdit) {
						m_item.WriteRecipeItemValue(this, value, Assignement, ChangeSources.ValueProperty);
					} else {
						m_item.WriteItemValue(this, value, Assignement, ChangeSources.ValueProperty, base.UsedIn);
					}
				}
			}
		}

		
		/// <summary>
		/// Always writes the live value, whatever RecipeEdit is, and passes no sender object.
		/// </summary>
		internal bool WriteValue(long newValue, ChangeSources source)
		{
			return m_item.WriteItemValue(null, newValue, Assignement, source, base.UsedIn);
		}

		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public long EditableValue
		{
			get
			{
				// While editing, the buffer is returned instead of the stored value, so callers
				// see their uncommitted edit.
				return (long)(this.EditState == EditStates.Editing ? this.m_lEditValue : this.Value);
			}
			set
			{
				if (this.EditState == EditStates.Editing)
				{
					this.m_lEditValue = value;
				}
				else
				{
					this.Value = value;
				}
			}
		}
		
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public long State
		{
			// The state is computed from Value, so in recipe edit it reflects the recipe value;
			// any conversion exception yields 0.
			get
			{

                if (m_item == null) return 0;

                try {
                    return m_item.CalculateStateFromValue(Value, Mode, BitNumber, Offset, Range);
                }
                catch (Exception) {
                    return 0;
                }
			}
			set
			{

                if (m_item == null) return;

				long lValue;
				// The write happens only when the conversion reports success; otherwise the
				// assignment is ignored without notice.
				if (this.m_item.CalculateValueFromState(value, 0, this.Mode, this.BitNumber, this.Offset, this.Range, out lValue, base.Assignement))
				{

                    if (RecipeEdit)
                        m_item.WriteRecipeItemValue(this, lValue, Assignement, ChangeSources.ValueProperty);
                    else
                        m_item.WriteItemValue(this, lValue, Assignement, ChangeSources.ValueProperty, UsedIn);
				}
			}
		}

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long EditableState {
			get
			{
				// During an edit the state is computed from the buffer rather than from the stored
				// value.
				if (this.m_item != null && base.m_editState == EditStates.Editing)
				{
					return (long)this.m_item.CalculateStateFromValue(this.m_lEditValue, this.Mode, this.BitNumber, this.Offset, this.Range);
				}
				return this.State;
			}
			set
			{
                if (this.m_item != null && base.m_editState == EditStates.Editing)
                {
                    // The converted value goes straight into the buffer through the out parameter;
                    // nothing is written to the item.
                    this.m_item.CalculateValueFromState(value, 0, this.Mode, this.BitNumber, this.Offset, this.Range, out this.m_lEditValue, base.Assignement);
                }
                else
                {
                    this.State = value;
                }
                return;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SetBitState(int bitNumber, bool newState)
		{
			return this.SetBitState(bitNumber, newState, ChangeSources.ValueProperty);
		}

		internal bool SetBitState(int bitNumber, bool newState,  ChangeSources source )
		{

            if (m_item == null) {
                return false;
            }

            // The assignment is copied into a new ItemAssignment before being handed to m_item.
            ItemAssignment assignment = new ItemAssignment(Assignement);
            bool ok = m_item.SetBitState(this, bitNumber, newState, RecipeEdit, assignment, source, UsedIn);
            return ok;
		}
		
		
		/// <summary>
		/// Returns false with bitState false when no item is bound; otherwise the result and
		/// bitState come from m_item.
		/// </summary>
		public bool GetBitState(int bitNumber, out bool bitState)
		{

            if (m_item == null) {
                bitState = false;
                return false;
            }

			ItemAssignment assignment = new ItemAssignment(base.Assignement);
			return this.m_item.GetBitState(bitNumber, assignment, out bitState, base.RecipeEdit);
		}
		
		
		public bool GetBitState(int bitNumber)
		{

            if (m_item == null) {
                return false;
            }

			bool bitState = false;
			ItemAssignment assignment = new ItemAssignment(base.Assignement);
			this.m_item.GetBitState(bitNumber, base.Assignement, out bitState, base.RecipeEdit);
			return bitState;
		}




		/// <summary>
		/// Changes one bit of the edit buffer only; for example bitNumber 3 on a buffer of 1 gives
		/// 9. Outside an edit nothing changes and false is returned. The shift uses only the low
		/// six bits of bitNumber.
		/// </summary>
		public bool SetEditableBitState(int bitNumber, bool newState)
		{
			if (EditState == EditStates.Editing) {
				if (newState) {
					m_lEditValue |= ( 1L << bitNumber);
				}
				else {
					m_lEditValue &= ~(1L << bitNumber);
				}
				return true;

			}
			else{
				return false;
			}
		}
		
		public bool GetEditableBitState(int bitNumber, out bool bitState)
		{
			if (EditState == EditStates.Editing)
			{
				// The bit is set when masking the buffer with 1 shifted left by bitNumber leaves a
				// nonzero result.
				bitState = !((this.m_lEditValue & 1L << bitNumber) == 0L);
				return true;
			}
			else
			{
				bitState = false;
				return false;
			}
		}
		
		
		public bool GetEditableBitState(int bitNumber)
		{
			return this.EditState == EditStates.Editing && (this.m_lEditValue & (1L << bitNumber)) != 0L;
		}
		
		
		
		[DefaultValue(0)]
		[Description("Angabe des niederwertigsten auszuwertenden Bits in der Prozessvariable")]
		public int BitNumber
		{
			get
			{
				
				return (int)this.m_nBitNumber;
			}
			set
			{

				// A real change first ends any open edit without writing it, then reports a
				// Configuration change so subscribers recompute states.
				if (this.m_nBitNumber != value)
				{
					this.RequestCancelEdit();
                    this.m_nBitNumber = value;
                    RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
				}
			}
		}
		
		
		[Description("Legt die Interpretationsweise der Prozessvariablen fest")]
		[DefaultValue(ItemMode.Bits)]
		public ItemMode Mode
		{
			get
			{

				return (ItemMode)this.m_eItemMode;
			}
			set
			{

                // Unlike the other configuration setters, this runs the cancel and the change
                // event even when the mode is unchanged.
                RequestCancelEdit();
				this.m_eItemMode = value;
                RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
			}
		}
		
		
		[Description("Offset auf Prozessvariable für Zustand '0'\n")]
		[DefaultValue(0L)]
		public long Offset
		{
			get
			{

				return (long)this.m_lOffset;
			}
			set
			{

				if (this.m_lOffset != value)
				{
					this.RequestCancelEdit();
                    this.m_lOffset = value;
                    RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
				}
			}
		}
		
		
		[DefaultValue(1L)]
		[Description("Gibt die Anzahl der Zustände an")]
		public long Range
		{
			get
			{

				return (long)this.m_lRange;
			}
			set
			{
				// Values of zero or below are ignored, so Range stays at least 1.
				if (this.m_lRange != value && value > 0L)
				{
					this.RequestCancelEdit();
                    this.m_lRange = value;
                    RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
				}
			}
		}
		
		
		[DefaultValue(false)]
		[Description("Gibt an, ob das Ereignis 'BitChange' verwendet werden soll")]
		public bool BitEvents
		{
			get
			{

				return (bool)this.m_bBitEvents;
			}
			set {

				this.m_bBitEvents = value;
            }
		}
		
		
		[DefaultValue(-1)]
		[Description("Legt das Bit/die Bits fest, deren Änderung ein 'BitChange' Ereignis auslösen")]
		public int WatchedBitNo
		{
			get
			{

				return (int)this.m_nWatchedBitNo;
			}
			set
			{

				this.m_nWatchedBitNo = value;
			}
		}
		
		private bool HasEqualValue(object obj1, object obj2)
		{
			try
			{
				long a = Convert.ToInt64(obj1);
				long b = Convert.ToInt64(obj2);
                return (a == b);
			}
			catch
			{
				return false;
			}
		}
		
		
		public bool StartEdit()
		{
			// Fails without a bound item; a second call during an edit reloads the buffer and
			// drops the earlier edit.
			if (this.m_item == null)
			{
				return false;
			}

            // The edit buffer starts from Value, that is through the assignment and, in recipe
            // edit, from the recipe value.
            m_lEditValue = this.Value;
            m_editState = EditStates.Editing;
            Fire_EditStateChange();
			return true;
		}
		
		/// <summary>
		/// Ends an open edit without writing the buffer; a configuration change uses this so an
		/// edit made under the old settings is discarded.
		/// </summary>
		internal override void RequestCancelEdit()
		{
			if (this.EditState == EditStates.Editing)
			{
				this.StopEdit(false);
			}
		}
		
		
		public void StopEdit(bool transmitEditResult)
		{
            // Does nothing unless an item is bound and an edit is open.
            if (m_item == null || EditState != EditStates.Editing) return;

			if (transmitEditResult)
			{
                bool cancel;
                long lValue, lState;
				lValue = EditableValue;
                lState = EditableState;
                long lOrigState = lState;
                // A VerifyEditValue handler may cancel, or replace the value, the state, or both.
                Fire_VerifyEditValue(out cancel, ref lValue, ref lState);

                if (!cancel) {
                    if (lValue != this.EditableValue) {
                        this.EditableValue = lValue;
                    }
                    // A changed state is converted back into the buffer and the value re-read, so
                    // when a handler changes both, the state wins.
                    if (lState != lOrigState) {
                        this.EditableState = lState;
                        lValue = this.EditableValue;
                    }
                    if (RecipeEdit) {
                        // The write uses ChangeSources.StopEdit; success marks that this object
                        // changed the value.
                        if (m_item.WriteRecipeItemValue(this, lValue, Assignement, ChangeSources.StopEdit))
                            ThisObjectModifiedValue = true;
                    }
                    else  {
                        if (m_item.WriteItemValue(this, lValue, Assignement, ChangeSources.StopEdit, UsedIn))
                            ThisObjectModifiedValue = true;
                    }
                }
			}
			
            // After a successful write the item goes to Changed instead of returning straight
            // to Unchanged.
            m_editState = ThisObjectModifiedValue? EditStates.Changed : EditStates.Unchanged;
            Fire_EditStateChange();
		}
		
		/// <summary>
		/// Raises Change with new and old value and state, then BitChange for changed bits, and
		/// finally stores the new value as the baseline for the next call.
		/// </summary>
		internal override void RequestChangeEvent(ChangeSources source, bool bRecipeMode, UnitSource unit)
		{


			// With no Change or BitChange subscriber, only the last-fired value is kept current, so a later
			// subscriber sees a correct old value.
			if (this.Change == null && !(this.m_bBitEvents && this.BitChange != null))
			{
				if (this.m_item != null)
				{

                    if (bRecipeMode && this.RecipeEdit)
						this.m_lPreviouslyFired = Convert.ToInt64(this.m_item.GetDiscreteRecipeValue(base.Assignement));
					else
						this.m_lPreviouslyFired = Convert.ToInt64(this.m_item.GetDiscreteValue(base.Assignement));
				}
				return;
			}

            if (this.m_item == null)
            {
                // With no item bound, only a Configuration change with a Change subscriber is
                // reported, with zeroed values and the current time.
                if (source == ChangeSources.Configuration && this.Change != null)
                {
                    StateChangeEventArgs sceaRequestEmpty 
                        = new StateChangeEventArgs(source, bRecipeMode,
                        0, 0, 0, 0, default(OPCQuality), DateTime.Now);
                    this.Change(this, sceaRequestEmpty);
                }
                return;
            }

            // A unit conversion has no meaning for this integer item, so it is logged as an error
            // and no event is raised.
            if (source == ChangeSources.UnitConversion) {
                Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Error, "DataAccess.NoUnitForDigital", Name);
                return;
            }

			try
			{
				long lValue;
				OPCQuality quality;
				DateTime timeStamp;
				
				// For value changes, m_item decides whether the value differs from the last fired
				// one; if not, no event is raised and the baseline stays.
				if (this.SourceIsValueChange(source) && Assignement != null && !m_item.CheckForChanges(m_lPreviouslyFired, Assignement))
					return;

				// The recipe value is used only when the request is for recipe mode and this
				// object is in recipe edit as well.
				if (bRecipeMode && this.RecipeEdit)
				{
					
					lValue = Convert.ToInt64(this.m_item.GetDiscreteRecipeValue(base.Assignement));
					quality = this.m_item.RecipeQuality;
					timeStamp = this.m_item.RecipeTimeStamp;
				}
				else
				{
					
					lValue = Convert.ToInt64(this.m_item.GetDiscreteValue(base.Assignement));
					quality = this.m_item.Quality;
					timeStamp = this.m_item.TimeStamp;
				}
				// New and old states both go through the same settings, so the event args compare
				// like with like.
				long num = this.m_item.CalculateStateFromValue(lValue, this.Mode, this.BitNumber, this.Offset, this.Range);
				long num2 = this.m_item.CalculateStateFromValue(this.m_lPreviouslyFired, this.Mode, this.BitNumber, this.Offset, this.Range);
				
				if (source == ChangeSources.UnitConversion)
					bRecipeMode = this.RecipeEdit;
				
				try
				{
                    StateChangeEventArgs sce 
						= new StateChangeEventArgs(source, bRecipeMode, lValue, this.m_lPreviouslyFired, num, num2, quality, timeStamp);

					if (this.Change != null)
						this.Change(this, sce);
				}
				catch (Exception exc)
				{
					// A failing Change handler is logged so BitChange handlers still run and the
					// baseline is still updated.
					Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", exc, string.Format("StateItem.RequestChangeEvent({0}) : Change", source), exc.Message);
				}
				
				if (this.m_bBitEvents && this.BitChange != null)
				{
					try
					{
						// A quality change gives a mask of -1, reporting every bit as changed. For
						// example old 0b0101 and new 0b0110 give 0b0011: bit 0 reports false and
						// bit 1 reports true.
						long lXorVal = (this.m_item.QualityChanged? -1 : lValue ^ this.m_lPreviouslyFired);

						int bitNo, nofBits;
						bool newState;
						BitChangeEventArgs bitChange;
						if (this.WatchedBitNo == -1)
						{
							nofBits = m_item.NumberOfBits;
							if (!m_bInitBitEvents)
							{
								for (bitNo = 0; bitNo < nofBits; bitNo++)
								{
									
									if ((lXorVal & (1L << bitNo)) != 0L)
									{
										newState = ((lValue & (1L << bitNo)) != 0L);
										bitChange = new BitChangeEventArgs(source, bRecipeMode, lValue, m_lPreviouslyFired, newState, bitNo, quality, timeStamp);
										BitChange(this, bitChange);
									}
								}
							}
							else {
								m_bInitBitEvents = false;
								// First pass: every bit up to NumberOfBits is reported with its
								// current state, changed or not.
								for (bitNo = 0; bitNo < nofBits; bitNo++)
								{
									newState = ((lValue & (1L << bitNo)) != 0L);
									bitChange = new BitChangeEventArgs(source, bRecipeMode, lValue, m_lPreviouslyFired, newState, bitNo, quality, timeStamp);
									BitChange(this, bitChange);
								}
							}
						}
						else
						{
							// The watched bit is reported when it changed or on the first pass,
							// and only then is the first-pass flag cleared.
							if ( (lXorVal & (1L << this.m_nWatchedBitNo)) != 0L || m_bInitBitEvents)
							{
								int result2 = ((lValue & (1L << this.m_nWatchedBitNo)) == 0L) ? 0 : 1;
								newState = (result2 != 0);
								bitChange = new BitChangeEventArgs(source, bRecipeMode, lValue, m_lPreviouslyFired, newState, m_nWatchedBitNo, quality, timeStamp);
								BitChange(this, bitChange);

								m_bInitBitEvents = false;
							}
						}
					}
					catch (Exception exc)
					{
						Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", exc, string.Format("StateItem.RequestChangeEvent({0}) : BitChange", source), exc.Message);
					}
				}
				// Reached only when reading and converting the value succeeded; an earlier
				// exception keeps the old baseline.
				m_lPreviouslyFired = lValue;
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", exc, string.Format("StateItem.RequestChangeEvent({0})", source), exc.Message);
			}
		}


		/// <summary>
		/// Without a handler, cancel is false and the value and state pass through unchanged. If
		/// the handler throws, the exception is logged and the original values, not cancelled, are
		/// returned.
		/// </summary>
		private void Fire_VerifyEditValue(out bool bCancel, ref long lValue, ref long lState)
		{
			bCancel = false;
			if (this.VerifyEditValue == null)
			{
				return;
			}
			try
			{
                VerifyStateEditValueEventArgs izevea = new VerifyStateEditValueEventArgs(lValue, lState);

                this.VerifyEditValue(this, izevea);
				bCancel = izevea.Cancel;
				lValue = izevea.EditedValue;
				lState = izevea.EditedState;
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", exc, "StateItem.Fire_VerifyEditValue", exc.Message);
			}
		}
		
		/// <summary>
		/// Handlers get the EditState as it is at the time of the call, so callers set the state
		/// first.
		/// </summary>
		private void Fire_EditStateChange()
		{
			if (this.EditStateChange == null)
			{
				return;
			}
			try
			{
				EditStateChangeEventArgs esceaNew = new EditStateChangeEventArgs(EditState);
				this.EditStateChange(this, esceaNew);
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", exc, "StateItem.Fire_EditStateChange", exc.Message);
			}
		}
	}
}
