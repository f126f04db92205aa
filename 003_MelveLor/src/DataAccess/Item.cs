namespace MelveLor.DataAccess
{
	using System;
	using System.ComponentModel;

	using MelveLor.Internals;
	using MelveLor.Internals.DataAccess;

	/// <summary>
	/// Zugriffsklasse zu Prozessvariablen beliebigen Datentyps.
	/// </summary>
	/// <remarks>
	/// Value and State are objects of the item's own type. With UnitConversion the State of a
	/// numeric item is the value in the display unit.
	/// </remarks>
	[ItemSelectionFilter(ItemDefinitionTypeFilter.All,
		ItemDataTypeFilter.All,
		ItemComplexityFilter.All),
	TypeConverter(typeof(ExpandableObjectConverter))]
	public class Item : ItemBase
	{
		#region - Events -

		/// <summary>
		/// Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert
		/// </summary>
		[Browsable(false)]
		public event ChangeHandler Change;

		/// <summary>
		/// Ereignis zur Überprüfung des Eingabewertes
		/// </summary>
		[Browsable(false)]
		public event VerifyEditValueHandler VerifyEditValue;

		/// <summary>
		/// Wird ausgelöst, wenn das Objekt den Editierstatus ändert
		/// </summary>
		[Browsable(false)]
		public event EditStateChangeHandler EditStateChange;

		#endregion

		#region - Fields (private) -

		/// <summary>
		/// Wert während des Editierens
		/// </summary>
		private object m_objEditValue = null;

		/// <summary>
		/// ermöglicht die automatische Vergabe/Berechnung der Einheiten
		/// </summary>
		private bool m_bUnitConversion = false;

		/// <summary>
		/// Dezimalpunktverschiebung oder spezifische Stellenzahl nach dem Komma
		/// </summary>
		private int m_nDecPoint = 0;

		/// <summary>
		/// Der letzte, an das Item übergebene Wert
		/// </summary>
		private object m_objPreviouslyFired = null;

		#endregion

		#region - Constructor -

		/// <summary>
		/// Standard Konstruktor
		/// </summary>
		public Item()
		{}

		internal Item(DataItem di, ItemAssignment ai) : base(di, ai)
		{}

		#endregion

		#region - Value -

		/// <summary>
		/// Wert aus dem Variablenkern (in der Prozesseinheit, falls das Item eine hat).
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				if (m_item == null) return null;
				return (RecipeEdit ? m_item.GetDiscreteRecipeValue(Assignement) : m_item.GetDiscreteValue(Assignement));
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

		internal bool WriteValue(object newValue, ChangeSources source)
		{
			return m_item.WriteItemValue(null, newValue, Assignement, source, UsedIn);
		}

		/// <summary>
		/// Gepufferte Kopie der Eigenschaft 'Value'; ein neuer Wert wird mit StopEdit übernommen.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object EditableValue
		{
			get
			{
				return (EditState == EditStates.Editing ? m_objEditValue : Value);
			}
			set
			{
				if (EditState == EditStates.Editing) m_objEditValue = value;
				else Value = value;
			}
		}

		#endregion

		#region - State -

		private bool CanConvertUnit
		{
			get
			{
				return (UnitConversion && m_item != null && m_item.DisplayUnit != null);
			}
		}

		private object GetCalculatedState(bool bReal)
		{
			object objValue = (bReal ? Value : EditableValue);
			if (CanConvertUnit && objValue != null)
				return m_item.DisplayUnit.CalculateValue(objValue);
			return objValue;
		}

		private bool SetCalculatedState(object objState, bool bReal)
		{
			try
			{
				if (m_item == null) return false;
				object objValue = (CanConvertUnit ? m_item.DisplayUnit.ReverseCalculateValue(objState) : objState);
				if (bReal)
					Value = objValue;
				else
					EditableValue = objValue;
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Auf den Verwendungszweck umgerechneter/umgewandelter Wert
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public object State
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
		/// Gepufferte Kopie der Eigenschaft 'State'
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public object EditableState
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

		#region - Units -

		/// <summary>
		/// Wert des Parameters 'Einheitentext'
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string UnitText
		{
			get 
			{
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
		/// <returns>true wenn erfolgreich</returns>
		public bool CalculateValue(object normalizedValue, out object calculatedValue)
		{
			calculatedValue = normalizedValue;
			try
			{
				if (m_item != null && m_item.DisplayUnit != null)
					calculatedValue = m_item.DisplayUnit.CalculateValue(normalizedValue);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Berechnet den Wert vom User-Wert in den raw-Wert.
		/// </summary>
		/// <param name="calculatedValue">Wert in User</param>
		/// <param name="normalizedValue">Wert in Raw</param>
		/// <returns>true wenn erfolgreich</returns>
		public bool ReverseCalculateValue(object calculatedValue, out object normalizedValue)
		{
			normalizedValue = calculatedValue;
			try
			{
				if (m_item != null && m_item.DisplayUnit != null)
					normalizedValue = m_item.DisplayUnit.ReverseCalculateValue(calculatedValue);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Legt fest, ob eine Einheitenumrechnung angewendet werden soll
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
				RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
			}
		}

		/// <summary>
		/// Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen
		/// </summary>
		[
		DefaultValue(0),
		Description("Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen")
		]
		public int DecPoint
		{
			get
			{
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
					RequestCancelEdit();
					m_nDecPoint = value;
					RequestChangeEvent(ChangeSources.Configuration, RecipeEdit, UnitSource.None);
				}
			}
		}

		/// <summary>
		/// Anzahl der Stellen hinter dem Komma plus gegebenenfalls Dezimalstellen der Prozess- und
		/// Displayeinheiten.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false)]
		public int CalculatedDecPoint
		{
			get
			{
				int nCnt = ((!DAC.SysConti.Runtime || MelveLor.Internals.Project.SC.SysConti.SystemConfig.NewUnitConversion || !m_bUnitConversion) ? m_nDecPoint : 0);
				if (m_item != null && m_item.ProcessUnit != null)
					nCnt += m_item.ProcessUnit.DecPoint;
				if (CanConvertUnit)
					nCnt += m_item.DisplayUnit.DecPoint;
				return (nCnt > 0 ? nCnt : 0);
			}
		}

		#endregion

		#region - Edit standard handling methods -

		/// <summary>
		/// Starts the edit state; the actual value is copied into the edit value.
		/// </summary>
		/// <returns>true when successful, otherwise false</returns>
		public bool StartEdit()
		{
			if (m_item == null)
				return true;
			m_editState = EditStates.Editing;
			m_objEditValue = Value;
			Fire_EditStateChange();
			return true;
		}

		private void CancelEdit()
		{
			m_editState = (ThisObjectModifiedValue ? EditStates.Changed : EditStates.Unchanged);
			m_objEditValue = null;
		}

		internal override void RequestCancelEdit()
		{
			if(EditState == EditStates.Editing)
				StopEdit(false);
		}

		/// <summary>
		/// Ends the edit state, and with transmitEditResult writes the edit value to the variable.
		/// </summary>
		public void StopEdit(bool transmitEditResult)
		{
			if (m_item == null || EditState != EditStates.Editing) return;
			if(transmitEditResult)
			{
				bool bCancel;
				object objValue = EditableValue;
				object objState = EditableState;
				object objOrigState = objState;
				Fire_VerifyEditValue(out bCancel, ref objValue, ref objState);
				if (!bCancel)
				{
					if (!Equals(objValue, EditableValue))
						EditableValue = objValue;
					if (!Equals(objState, objOrigState))
						EditableState = objState;
					if (RecipeEdit)
					{
						if (m_item.WriteRecipeItemValue(this, m_objEditValue, Assignement, ChangeSources.StopEdit))
							ThisObjectModifiedValue = true;
					}
					else
					{
						if (m_item.WriteItemValue(this, m_objEditValue, Assignement, ChangeSources.StopEdit, UsedIn))
							ThisObjectModifiedValue = true;
					}
				}
			}
			CancelEdit();
			Fire_EditStateChange();
		}

		#endregion

		#region - Firing Events -

		internal override void RequestChangeEvent(ChangeSources source, bool bRecipeMode, UnitSource unit)
		{
			if (Change == null)
			{
				if (m_item != null)
					m_objPreviouslyFired = (bRecipeMode && RecipeEdit ? m_item.GetDiscreteRecipeValue(Assignement) : m_item.GetDiscreteValue(Assignement));
				return;
			}
			if (m_item == null)
			{
				if (source == ChangeSources.Configuration)
					Change(this, new ChangeEventArgs(source, bRecipeMode, null, null, null, null, default(OPCQuality), DateTime.Now));
				return;
			}
			if (IgnorUnit(source, unit, m_bUnitConversion, m_item.ProcessUnit, m_item.DisplayUnit))
				return;

			if(SourceIsValueChange(source) && Assignement != null && !m_item.CheckForChanges(m_objPreviouslyFired, Assignement))
				return;

			try
			{
				object objNewValue;
				OPCQuality qual;
				DateTime time;
				if (bRecipeMode && RecipeEdit)
				{
					objNewValue = m_item.GetDiscreteRecipeValue(Assignement);
					qual = m_item.RecipeQuality;
					time = m_item.RecipeTimeStamp;
				}
				else
				{
					objNewValue = m_item.GetDiscreteValue(Assignement);
					qual = m_item.Quality;
					time = m_item.TimeStamp;
				}
				object objNewState = objNewValue;
				object objOldState = m_objPreviouslyFired;
				if (CanConvertUnit)
				{
					CalculateValue(objNewValue, out objNewState);
					CalculateValue(m_objPreviouslyFired, out objOldState);
				}
				if (source == ChangeSources.UnitConversion)
					bRecipeMode = RecipeEdit;
				ChangeEventArgs e = new ChangeEventArgs(source, 
					bRecipeMode, objNewValue, m_objPreviouslyFired, objNewState, objOldState, qual, time);
				Change(this,e);
				m_objPreviouslyFired = objNewValue;
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, string.Format("Item.RequestChangeEvent({0})",source), eX.Message);
			}
		}

		private void Fire_VerifyEditValue(out bool bCancel, ref object objValue, ref object objState)
		{
			bCancel = false;
			if (VerifyEditValue == null) return;
			VerifyEditValueEventArgs e = new VerifyEditValueEventArgs(objValue, objState);
			try
			{
				VerifyEditValue(this,e);
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, "Item.Fire_VerifyEditValue", eX.Message);
			}
			bCancel = e.Cancel;
			objValue = e.EditedValue;
			objState = e.EditedState;
		}

		private void Fire_EditStateChange()
		{
			if (EditStateChange == null)
				return;
			try
			{
				EditStateChange(this, new EditStateChangeEventArgs(EditState));
			}
			catch(Exception eX)
			{
				Tools.EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
				                            "DataAccess.Exception", eX, "Item.Fire_EditStateChange", eX.Message);
			}
		}

		#endregion
	}
}
