namespace MelveLor.DataAccess
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Resources;

	using MelveLor.Internals;
	using MelveLor.Internals.DataAccess;
	
	/// <summary>
	/// Zugriffsklasse zu PV72-Daten vom Typ PV-Analog.
	/// </summary>
	[ItemSelectionFilter(ItemDefinitionTypeFilter.All,
		ItemDataTypeFilter.Numeric,
		ItemComplexityFilter.Simple),
	TypeConverter(typeof(ExpandableObjectConverter)),
	Editor("MelveLor.DataAccess.Design.AnalogItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	public class AnalogItem : ItemBase, IItemBase
	{
		#region - internal Definitions -

		private enum CalculatedDirection
		{
			ReadFromKernel = 0,
			SendToKernel = 1
		}

		#endregion

		#region - Events -

		/// <summary>
		/// Tritt bei Änderung des Wertes der Variablen auf.
		/// </summary>
		[Browsable(false)]
		public event AnalogChangeHandler Change;

		/// <summary>
		/// Occurs when a user has edited a value
		/// when called this event must return the value with which should be edited continued
		/// </summary>
		[Browsable(false)]
		public event VerifyAnalogEditValueHandler VerifyEditValue;
		
		/// <summary>
		/// Occurs when the EditState of the item changes.
		/// </summary>
		[Browsable(false)]
		public event EditStateChangeHandler EditStateChange;

		#endregion

		#region - Fields (private) 

		/// <summary>
		/// Wert des PV-Analog-Datentyps
		/// </summary>
		private double m_dftEditValue = 0;
		
		/// <summary>
		/// ermöglicht die automatische Vergabe/Berechnung der Einheiten
		/// </summary>
		protected internal bool m_bUnitConversion = false;
		
		/// <summary>
		/// Dezimalpunktverschiebung oder spezifische Stellenzahl nach dem Komma
		/// </summary>
		private int m_nDecPoint = 0;

		/// <summary>
		/// Der letzte, an das Item übergebene Wert
		/// </summary>
		private double m_dftPreviouslyFired = 0;

		#endregion

		#region - Constructor / Destructor -

		/// <summary>
		/// Standard Konstruktor
		/// </summary>
		public AnalogItem()
		{}

		#endregion

		#region - Overrides -

		/// <summary>
		/// Gibt den Namen der Variable als <see cref="System.String"/>.
		/// </summary>
		/// <returns>Ein <see cref="System.String"/>, der den Namen der Variable 
		/// darstellt.</returns>
		/// <remarks>
		/// Dies ist die im Bildeditor angezeigt Bezeichnung
		/// </remarks>
		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region - Properties -

		#region - Value -

		/// <summary>
		/// Raw value of the referenced item.
		/// The physical unit of this value is the process unit (if the item has one.)
		/// </summary>
		/// <seealso cref="UnitConversion"/>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Value
		{
			get
			{
				if (m_item == null) return 0;
				return Convert.ToDouble(RecipeEdit ? m_item.GetDiscreteRecipeValue(Assignement) : m_item.GetDiscreteValue(Assignement));
			}
			set
			{
				if (m_item != null)
				{
					if (RecipeEdit) m_item.WriteRecipeItemValue(this, value, Assignement, ChangeSources.ValueProperty);
					else m_item.WriteItemValue(this, value, Assignement, ChangeSources.ValueProperty, UsedIn);
				}
			}
		}

		/// <summary>
		/// Raw value while the item is edited.
		/// The physical unit of this value is the process unit (if the item has one.)
		/// </summary>
		/// <remarks>
		/// This property allows the user to edit a value without changing the referenced item.
		/// For implementing a new value use the StopEdit method.
		/// </remarks>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double EditableValue
		{
			get
			{
				return (EditState == EditStates.Editing ? m_dftEditValue : Value);
			}
			set
			{
				if (EditState == EditStates.Editing) m_dftEditValue = value;
				else Value = value;
			}
		}
		#endregion

		#region - State -

		internal bool CanConvertUnit
		{
			get
			{
				return (UnitConversion && m_item != null && m_item.DisplayUnit != null);
			}
		}
		private bool HasEqualValue(object obj1, object obj2)
		{
			// Values that cannot be converted count as unequal rather than throwing.
			try
			{
				double dftOldValue = Convert.ToDouble(obj1);
				double dftNewValue = Convert.ToDouble(obj2);
				return (dftOldValue == dftNewValue); 
			}
			catch
			{
				return false;
			}
		}

		private double GetCalculatedState(bool bReal)
		{
			double dftValue = (bReal ? Value : EditableValue);
			if (CanConvertUnit)
				dftValue = m_item.DisplayUnit.CalculateValue(dftValue);
			if (CalculatedDecPoint == 0)
				return dftValue;
			else
				return CalculateDecPointValue(dftValue,CalculatedDirection.ReadFromKernel);
		}
		
		private double CalculateDecPointValue(double dftValue, CalculatedDirection dir)
		{
			switch(DataType)
			{
				case DataTypes.VT_I1:
				case DataTypes.VT_I2:
				case DataTypes.VT_I4:
				case DataTypes.VT_INT:
				case DataTypes.VT_UI1:
				case DataTypes.VT_UI2:
				case DataTypes.VT_UI4:
				case DataTypes.VT_UINT:
				{
					int nCnt = CalculatedDecPoint;
					if (nCnt > 0) 
					{
						// Integer types store display values scaled by ten to the decimal count:
						// sending multiplies, reading divides. With 2 places, a display value of
						// 12.34 is sent as 1234 and read back from 1234 as 12.34.
						double dftDec = (dir == CalculatedDirection.SendToKernel ? (double)nCnt : (double)-nCnt);
						return dftValue * Math.Pow(10,dftDec);
					}
					return dftValue;
				}
				// Floating point types carry their fractions themselves, so the decimal count only
				// affects formatting and the value passes through unchanged.
				case DataTypes.VT_R4:
				case DataTypes.VT_R8:
					return dftValue;
			}
			// Any data type not listed maps to 0 in both directions, so a non-numeric type shows
			// and writes zero.
			return 0;
		}
		
		private bool SetCalculatedState(double dftValue, bool bReal)
		{
			try
			{
				if (m_item == null) return false;
				// The steps run in the reverse order of GetCalculatedState: first undo the decimal
				// shift, then the display unit conversion. Swapping them would not invert the read
				// path.
				if (CalculatedDecPoint != 0)
					dftValue = CalculateDecPointValue(dftValue,CalculatedDirection.SendToKernel);
				// This checks UnitConversion and not CanConvertUnit, so a missing DisplayUnit
				// throws here; the catch below turns that into a false return.
				if (UnitConversion)
				{
					if (bReal)
						Value = m_item.DisplayUnit.ReverseCalculateValue(dftValue);
					else
						EditableValue = m_item.DisplayUnit.ReverseCalculateValue(dftValue);
				}
				else
				{
					if (bReal)
						Value = dftValue;
					else 
						EditableValue = dftValue;
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Converts the value of the referenced item to its appropriate user presentation.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public double State
		{
			get
			{
				return GetCalculatedState(true);
			}
			set
			{
				SetCalculatedState(value,true);
			}
		}

		/// <summary>
		/// Converts the value of the referenced item to its appropriate user presentation.
		/// </summary>
		/// <remarks>
		/// This property allows the user to edit a value without changing the referenced item.
		/// For implementing a new value use the StopEdit method.
		/// Sets the <see cref="P:EditableValue"/> property depending with the value set to this property depending on the values of <see cref="P:UnitConversion"/> and <see cref="P:DecPoint"/>.
		/// This is vice-versa with the <see cref="P:State"/> property.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public double EditableState
		{
			get
			{
				return GetCalculatedState(false);
			}
			set
			{
				SetCalculatedState(value,false);
			}
		}



		#endregion

		#region - UnitText -

		/// <summary>
		/// Gibt den Text der realen Einheit als <see cref="System.String"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string UnitText
		{
			get 
			{
				// At design time no runtime units exist, so the unit names stored in the design
				// data are used instead.
				if (DAC.SysConti.Runtime)
					if (CanConvertUnit)
						return m_item.DisplayUnit.UnitName;
					else
						return (m_item != null && m_item.ProcessUnit != null ? m_item.ProcessUnit.UnitName : "");
				else
				{
					if (m_item == null) return "";
					return (UnitConversion ? m_item.DesignDispUnitName : m_item.DesignProcUnitName);
				}
			}
		}

		/// <summary>
		/// Berechnet den Wert vom raw-Wert in den User-Wert.
		/// </summary>
		/// <param name="normalizedValue">Wert in Raw</param>
		/// <param name="calculatedValue">Wert in User</param>
		/// <seealso cref="MelveLor.Internals.DataAccess.UnitParameter.CalculateValue"/>
		/// <returns>true wenn erfolgreich</returns>
		public bool CalculateValue(double normalizedValue, out double calculatedValue)
		{
			if (m_item != null && m_item.DisplayUnit != null)
				calculatedValue = m_item.DisplayUnit.CalculateValue(normalizedValue);
			else
				calculatedValue = normalizedValue;
			return true;
		}

		/// <summary>
		/// Berechnet den Wert vom User-Wert in den raw-Wert.
		/// </summary>
		/// <param name="calculatedValue">Wert in User</param>
		/// <param name="normalizedValue">Wert in Raw</param>
		/// <seealso cref="MelveLor.Internals.DataAccess.UnitParameter.ReverseCalculateValue"/>
		/// <returns>true wenn erfolgreich</returns>
		public bool ReverseCalculateValue(double calculatedValue, out double normalizedValue)
		{

			if (m_item != null && m_item.DisplayUnit != null)
				normalizedValue = m_item.DisplayUnit.ReverseCalculateValue(calculatedValue);
			else
				normalizedValue = calculatedValue;
			return true;
		}

		#endregion
		
		#region - UnitConversion -

		/// <summary>
		/// Schaltet die Umrechnung in die Displayeinheiten ein oder aus.
		/// </summary>
		[
		DefaultValue(false),
		Description("Legt fest, ob eine Einheitenumrechnung angewendet werden soll")
		]
		public bool UnitConversion
		{
			get
			{
				return m_bUnitConversion;
			}
			set
			{
				if (m_bUnitConversion == value) return;
				m_bUnitConversion = value;
				RequestChangeEvent(ChangeSources.Configuration, RecipeEdit,UnitSource.None);
			}
		}
	
		#endregion

		#region - DecPoint -
		
		/// <summary>
		/// Anzahl der Stellen hinter dem Komma.
		/// Bei Ganzzahl-Datentyp kann hier auch die Dezimalpunktverschiebung angegeben werden
		/// Bei <see cref="P:MelveLor.DataAccess.AnalogItem.CalculatedDecPoint"/> werden die Dezimalstellen der
		/// Verarbeitungs und Anzeigeeinheit dazurechnet.
		/// </summary>
		[
		DefaultValue(0),
		Description("Dezimalverschiebung bei ganzzahligen Werten " +
			"oder Angabe der Nachkommastelle bei Fliesskommazahlen.\n")
		]
		public int DecPoint
		{
			get
			{
				// Under the old unit conversion at runtime, DecPoint comes from the display unit
				// and the setter below ignores writes.
				if (!DAC.SysConti.Runtime || !m_bUnitConversion ||
					MelveLor.Internals.Project.SC.SysConti.SystemConfig.NewUnitConversion)
					return m_nDecPoint;
				else
					return (CanConvertUnit ? m_item.DisplayUnit.DecPoint : 0);
			}
			set
			{
				if (!DAC.SysConti.Runtime || !m_bUnitConversion ||
					MelveLor.Internals.Project.SC.SysConti.SystemConfig.NewUnitConversion)
				{
					// A pending edit is cancelled first, because its value was taken under the old
					// decimal shift.
					RequestCancelEdit();
					m_nDecPoint = value;
					RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
				}
			}
		}

		/// <summary>
		/// Anzahl der Stellen hinter dem Komma plus (Dezimalverschiebung) plus gegebenenfalls 
		/// Dezimalstellen der Prozess und Displayeinheiten.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public int CalculatedDecPoint
		{
			get
			{
				// Under the old unit conversion at runtime, the configured DecPoint is ignored and
				// only the unit decimals count. A negative total is clamped to 0, so the shift
				// never runs in reverse.
				int nCnt = ((!DAC.SysConti.Runtime || MelveLor.Internals.Project.SC.SysConti.SystemConfig.NewUnitConversion || !m_bUnitConversion) ? m_nDecPoint : 0);
				if (m_item != null && m_item.ProcessUnit != null)
					nCnt += m_item.ProcessUnit.DecPoint;
				if (CanConvertUnit)
					nCnt += m_item.DisplayUnit.DecPoint;
				return (nCnt > 0 ? nCnt : 0);
			}
		}
		#endregion

		#endregion

		#region - Methods (public) -
		
		#region - Edit standard handling methods -

		/// <summary>
		/// Starts the edit state.
		/// </summary>
		/// <remarks>
		/// Setting this attribute to true copies the actual value of the PV variable
		/// into the internal edit value.
		/// </remarks>
		/// <returns>true when successful, otherwise false</returns>
		/// <seealso cref="M:StopEdit"/>
		public bool StartEdit()
		{
			// With no item bound there is nothing to edit; this still reports success but the edit
			// state stays unchanged.
			if (m_item == null)
				return true;
			m_editState = EditStates.Editing;
			m_dftEditValue = Value;
			Fire_EditStateChange();
			return true;
		}

		/// <summary>
		/// Sets the edit attribute to false without transmitting the 
		/// values of the edit attributes to the variable.
		/// </summary>
		private void CancelEdit()
		{
			// After a successful write, Changed is kept rather than Unchanged, so the state
			// shows that this object itself changed the value.
			m_editState = (ThisObjectModifiedValue ? EditStates.Changed : EditStates.Unchanged);
			m_dftEditValue = 0;
		}

		/// <summary>
		/// Request cancelling the edit cycle - abort the editing.
		/// </summary>
		internal override void RequestCancelEdit()
		{
			if(EditState == EditStates.Editing)
				StopEdit(false);
		}

		/// <summary>
		/// Sets the edit attribute to false and transmitting the 
		/// value of the edit attribute to the variable.
		/// </summary>
		/// <param name="transmitEditResult">
		/// If true send the edit value to the variable, otherwise call CancelEdit method.
		/// </param>
		/// <seealso cref="M:StartEdit"/>
		/// <seealso cref="M:CancelEdit"/>
		public void StopEdit(bool transmitEditResult)
		{
			if (m_item == null || EditState != EditStates.Editing) return;
			if(transmitEditResult)
			{
				bool bCancel;
				double dftValue = EditableValue;
				double dftState = EditableState;
				double dftOrigState = dftState;
				Fire_VerifyEditValue(out bCancel, ref dftValue, ref dftState);
				if (bCancel)
				{
					CancelEdit();
				}
				else
				{
					// A handler may have changed either the raw value or the display value. The
					// raw value is applied first and the state second, so a changed state
					// overrides a changed raw value.
					if (dftValue != EditableValue)
						EditableValue = dftValue;
					if (dftState != dftOrigState)
						EditableState = dftState;					
					if (RecipeEdit)
					{
						// The written value is m_dftEditValue, which both assignments above update
						// through EditableValue while still in the Editing state.
						if (m_item.WriteRecipeItemValue(this, m_dftEditValue, Assignement, ChangeSources.StopEdit))
							ThisObjectModifiedValue = true;
					}
					else
					{
						if (m_item.WriteItemValue(this,m_dftEditValue, Assignement, ChangeSources.StopEdit, UsedIn))
							ThisObjectModifiedValue = true;
					}
					// CancelEdit runs after a successful write too, which clears the edit value
					// and leaves EditVerified if this object wrote the value.
					CancelEdit();
				}
			}
			else
				CancelEdit();
			Fire_EditStateChange();
		}

		#endregion

		#region - Firing Events -

		internal override void RequestChangeEvent(ChangeSources source, bool bRecipeMode,UnitSource unit)
		{
			// Without subscribers, the last value is still tracked, so the first event raised
			// after someone subscribes reports a valid old value.
			if (Change == null)
			{
				if (m_item != null)
				{
						if (bRecipeMode && RecipeEdit)
							m_dftPreviouslyFired = Convert.ToDouble(m_item.GetDiscreteRecipeValue(Assignement));
						else
							m_dftPreviouslyFired = Convert.ToDouble(m_item.GetDiscreteValue(Assignement));
				}
				return;
			}
			if (m_item == null)
			{
				if (source == ChangeSources.Configuration)
				{
					AnalogChangeEventArgs e = new AnalogChangeEventArgs(source, 
						bRecipeMode, 0, 0,0, 0, default(OPCQuality), DateTime.Now);
					Change(this,e);
				}
				return;
			}
			if (IgnorUnit(source, unit, m_bUnitConversion, m_item.ProcessUnit, m_item.DisplayUnit))
				return;

			// A value change within the same value of m_dftPreviouslyFired raises nothing, which
			// suppresses duplicate events.
			if(SourceIsValueChange(source) && Assignement != null && !m_item.CheckForChanges(m_dftPreviouslyFired,Assignement))
				return;
	
			double dftNewValue;
			double dftNewState;
			double dftOldState;
			OPCQuality qual;
			DateTime time;
			if (bRecipeMode && RecipeEdit)
			{
				dftNewValue = Convert.ToDouble(m_item.GetDiscreteRecipeValue(Assignement));
				qual = m_item.RecipeQuality;
				time = m_item.RecipeTimeStamp;
			}
			else
			{
				dftNewValue = Convert.ToDouble(m_item.GetDiscreteValue(Assignement));
				qual = m_item.Quality;
				time = m_item.TimeStamp;
			}
			if (CanConvertUnit)
			{
				dftNewState = m_item.DisplayUnit.CalculateValue(dftNewValue);
				// The old state is calculated from the stored raw value with the current units, so
				// the old and new states use the same scale.
				dftOldState = m_item.DisplayUnit.CalculateValue(m_dftPreviouslyFired);
			}
			else
			{
				dftNewState = dftNewValue;
				dftOldState = m_dftPreviouslyFired;
			}
			if (CalculatedDecPoint != 0)
			{
				dftNewState = CalculateDecPointValue(dftNewState,CalculatedDirection.ReadFromKernel);
				dftOldState = CalculateDecPointValue(dftOldState,CalculatedDirection.ReadFromKernel);
			}
			try
			{
				// A change caused by unit conversion always reports the item's own recipe mode,
				// whatever the caller passed.
				if (source == ChangeSources.UnitConversion)
					bRecipeMode = RecipeEdit;
				AnalogChangeEventArgs e = new AnalogChangeEventArgs(source, 
					bRecipeMode, dftNewValue,m_dftPreviouslyFired,dftNewState, dftOldState, qual, time);
				Change(this,e);
				// The last value is updated only after the handlers return without throwing, so a
				// failed handler gets the same old value again on the next change.
				m_dftPreviouslyFired = dftNewValue;
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, string.Format("AnalogItem.RequestChangeEvent({0})",source), eX.Message);
			}
		}
		
		#endregion
		#region - Firing Events -

		/// <summary>
		/// Raises the VerifyEditValue event and returns the verified values.
		/// </summary>
		private void Fire_VerifyEditValue(out bool bCancel, ref double dftValue, ref double dftState)
		{
			bCancel = false;
			if (VerifyEditValue == null) return;
			VerifyAnalogEditValueEventArgs e = new VerifyAnalogEditValueEventArgs(dftValue,dftState);
			try
			{
				VerifyEditValue(this,e);
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, "AnalogItem.Fire_VerifyEditValue", eX.Message);
			}
			// The results are read even when a handler threw, so any values it set before failing
			// still take effect.
			bCancel = e.Cancel;
			dftValue = e.EditedValue;
			dftState = e.EditedState;				
		}

		/// <summary>
		/// Raises the EditStateChange event.
		/// </summary>
		private void Fire_EditStateChange()
		{
			if (EditStateChange == null)
				return;

			try
			{
				EditStateChangeEventArgs e = new EditStateChangeEventArgs(EditState);
				EditStateChange(this, e);
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, "AnalogItem.Fire_EditStateChange", eX.Message);
			}
		}
		#endregion

		#endregion
	}
}
