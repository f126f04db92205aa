using System;
using static MelveLor.Tools;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using MelveLor.Internals;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.XML;

namespace MelveLor.DataAccess
{
	/// <summary>
    /// Class representing a single switchable unit
	/// </summary>	
    /// <remarks>
    /// UnitClasses are only available on MelveLor Embedded Systems (CE/Mobile).
    /// </remarks>
    public class UnitClass : IUnitClass
	{

        #region Static access

        /// <summary>
        /// Returns the display <see cref="UnitClass"/> with the given name.
        /// </summary>
        public static UnitClass GetDisplayUnitClass(string className)
        {

            // A null or empty name returns null without querying the data access manager.
            if (className == null || className.Length == 0)
                return null;

            DataAccessManager dma = DAC.SysConti;
            return dma.GetDisplayUnit(className);
        }

        /// <summary>
        /// Returns the process <see cref="UnitClass"/> with the given name.
        /// </summary>
        public static UnitClass GetProcessUnitClass(string className)
        {

            if (className == null || className.Length == 0)
                return null;

            DataAccessManager dma = DAC.SysConti;
            return dma.GetProcessUnit(className);
        }

        #endregion

        #region Fields

        internal enum UnitSwitches
        {
            Language = 0,
            Variable = 1,
            Uncertain = 2
        }

        // Interface Attributes

        string m_strClass;				// Class Name
        Unit m_CurrentUnit;             // Current Active Unit
        ArrayList m_units;              // ArrayList of Units
        /// <summary>
        /// This is used only when no unit matches the requested LCID; when the file does not set
        /// it, it is 1031.
        /// </summary>
        int m_nDefaultLCID;				// Default Language (if LCID not found)
        string m_strItem;				// Item Name
        /// <summary>
        /// Unit value = normalized value * slope + offset; slope 1 and offset 0 pass the value
        /// through unchanged.
        /// </summary>
        double m_dftSlope = 1;          // calculated Slope between unit and normalized values
        double m_dftOffset = 0;         // calculated Offset between unit and normalized values

        // functional Attributes

        Item m_item = null;				// Item of Variable Switch Item
        bool m_bValid = false;			// Is Unit correctly initialized
        UnitSwitches m_eSwitchedBy = UnitSwitches.Language;	// Switch Unit automatically

        #endregion

        #region Internals

        internal UnitClass() 
        {
        }

        internal UnitClass(string className, UnitSwitches switchedBy)
		{
			m_strClass = className;
			m_eSwitchedBy = switchedBy;
		}

		#endregion

		#region Public

        /// <summary>
        /// Returns process name of this <see cref="UnitClass"/>.
        /// </summary>
        public string Name
        {
            get { return m_strClass; }
        }

		/// <summary>
        /// Returns unit name of current <see cref="Unit"/>.
		/// </summary>
        public string UnitName
        {
            // With no current unit, the properties fall back to identity values: X and Y
            // coordinates of 0..1, an empty unit text and 0 decimals.
            get { return (m_CurrentUnit != null) ? m_CurrentUnit.UnitText : ""; }
        }

		
        /// <summary>
        /// Returns X1 coordinate of current <see cref="Unit"/>.
        /// </summary>
        public double X1
        {
            get { return (m_CurrentUnit != null) ? m_CurrentUnit.X1 : 0; }
        }
		
		/// <summary>
		/// Returns X2 coordinate of current <see cref="Unit"/>.
		/// </summary>
        public double X2
        {
			get { return (m_CurrentUnit != null) ? m_CurrentUnit.X2 : 1; }
        }
		
		/// <summary>
		/// Returns Y1 coordinate of current <see cref="Unit"/>.
		/// </summary>
        public double Y1
        {
            get { return (m_CurrentUnit != null) ? m_CurrentUnit.Y1 : 0; }
        }
		
		/// <summary>
		/// Returns Y2 coordinate of current <see cref="Unit"/>.
		/// </summary>
        public double Y2
        {
			get { return (m_CurrentUnit != null) ? m_CurrentUnit.Y2 : 1; }
        }

        /// <summary>
        /// Returns calculated slope of current <see cref="Unit"/>.
        /// </summary>
        public double Slope
        {
            get { return m_dftSlope; }
        }
		
		/// <summary>
        /// Returns calculated offset of current <see cref="Unit"/>.
		/// </summary>
        public double Offset
        {
            get { return m_dftOffset; }
        }

		/// <summary>
		/// Returns DecPoint (floating point) of current <see cref="Unit"/>.
		/// </summary>
        public int DecPoint
        {
            get { return (m_CurrentUnit != null) ? m_CurrentUnit.DecPoint : 0; }
        }

        /// <summary>
        /// Calculates the value of the <see cref="UnitClass"/> depending on the normalized value.
        /// </summary>
        /// <param name="normalizedValue">The normalized value to be converted.</param>
        /// <returns>The converted value in <see cref="UnitClass"/> representation.</returns>
        public double CalculateValue(object normalizedValue)
        {
            try
            {
                if (normalizedValue == null)
                    normalizedValue = (float)0;

                double d = Convert.ToDouble(normalizedValue);

                d = d * m_dftSlope + m_dftOffset;

                return d;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reverse Calculates a value of the <see cref="UnitClass"/> depending on the output of the
        /// UnitClass.CalculateValue method.
        /// </summary>
        /// <param name="calculatedValue">The value in <see cref="UnitClass"/> representation.</param>
        /// <returns>The normalized value.</returns>
        public double ReverseCalculateValue(object calculatedValue)
        {
            try
            {
                if (calculatedValue == null)
                    calculatedValue = (float)0;

                double d = Convert.ToDouble(calculatedValue);

                d = (d - m_dftOffset) / m_dftSlope;

                return d;
            }
            catch (Exception)
            {
                return 0;
            }
        }

		/// <summary>
		/// Is this Unit valid?
		/// TRUE : Unit is valid
		/// FALSE: Unit is invalid
		/// </summary>
        internal bool Valid
        {
			get { return m_bValid; }
            set { m_bValid = value; }
        }

		/// <summary>
		/// How is the unit switched ?
		/// by Language
		/// or Unit Item
		/// or other impossible method
		/// </summary>
        internal UnitSwitches SwitchedBy
        {
			get { return m_eSwitchedBy; }
			set { m_eSwitchedBy = value; }
        }


        #endregion

		#region Read unit from LD file

        /// <summary>
        /// Reads the Switch attribute, which is an LCID for a language class and an item name or
        /// constant for a variable class, and then reads each nested unit element.
        /// </summary>
        internal bool ReadUnitClass(XmlTextReader reader)
		{

			try 
			{
				// Read switching attributes
				
				if (SwitchedBy == UnitSwitches.Language) 
				{
					m_nDefaultLCID = XMLTools.ReadIntAttribute(reader, "Switch", 1031);
				}
				else
				{
					m_strItem = XMLTools.ReadStringAttribute(reader, "Switch", "0");
				}

				// Read all available units
                // <Unit>...</Unit>
				
				m_units = new ArrayList();
                // An empty class element has no child content; m_units is already set to an empty
                // list, so later lookups fall back to default units.
                if (reader.IsEmptyElement)
                    return true;

                int depth = reader.Depth;
                while (reader.Read() && reader.Depth > depth && reader.NodeType != XmlNodeType.EndElement)
                {
                    // Empty elements are skipped; any other element's children
                    // are read as units.
                    if (reader.IsEmptyElement)
                        continue;

	                int depthU = reader.Depth;
	                while (reader.Read() && reader.Depth > depthU && reader.NodeType != XmlNodeType.EndElement)
	                {
						Unit unit = new Unit();
						unit.ReadUnit(reader);
	                	
						m_units.Add(unit);
	                }
	                    
                }
					
			} 
			catch (Exception) 
			{
				return false;
			}
			
			return true;
		}

		#endregion

		#region CalculateValues & Variable switching only

        /// <summary>
        /// For a variable class, this either subscribes to the switching item or, when the Switch
        /// text is an integer, selects the constant unit once.
        /// </summary>
        internal bool InitVariableUnit()
		{

			if (m_units == null || SwitchedBy != UnitSwitches.Variable)
				return false;

            // The previous unit and factors are reset first, so an early failure leaves the
            // identity conversion in place.
            m_CurrentUnit = null;
            m_dftSlope = 1;
            m_dftOffset = 0;

			int nSwitchID = -1;
			bool bIsSwitchConstant = false;

			DataAccessManager dma = DAC.SysConti;

			// Find Switching Item
			ItemAssignment asgn;
            DataItem item = dma.GetItem(m_strItem, out asgn);

			if (item == null) 
			{

				// Number is possible

				try
				{
					// Number ?
					nSwitchID = Convert.ToInt32(m_strItem);
					bIsSwitchConstant = true;					
				}
				catch (Exception)
				{
					// Constant not possible && Item not available
					EventLog.Log (EventSource.DataAccess, EventCategory.Warning,
						"DataAccess.UnitItemUnknown", m_strClass, m_strItem);
					return false; // DateItem nicht vorhanden
				}
			} 
			else 
			{
				// Valid Item

				if (item.ProcessUnit != null && item.ProcessUnit.Name == m_strClass) 
				{
					EventLog.Log (EventSource.DataAccess, EventCategory.Error,
						"DataAccess.CircularUnit", m_strClass, m_strItem);
					return false;			
				}
				
				// Connect Switching Item to this UnitClass
				m_item = new Item (item, asgn);
				m_item.Change += new ChangeHandler (SwitchID_Change); // connect change event
				m_item.Attach ();

				// Returns without choosing a unit; the unit is selected when the item's first
				// change event arrives.
				return true;
			}

			// Find Associated Unit (Constant)

			foreach (Unit un in m_units) 
			{
                // The constant case is the only path that reaches this loop, so nSwitchID keeps
                // the parsed number.
                if (!bIsSwitchConstant)
				    nSwitchID = un.SwitchID;

				if (un.SwitchID == nSwitchID) 
				{
                    m_CurrentUnit = un;
					m_CurrentUnit.GetCalculationValues(out m_dftSlope, out m_dftOffset);
                    FireChangeEvents();
					return true;
				}
			}

			// When no unit matches, an empty unit with the identity conversion is used and
			// listeners are still notified.
			m_CurrentUnit = new Unit();

            m_dftSlope = 1;
            m_dftOffset = 0;

            // There is no Unit assigned to the switchid --> empty Unit, m_dftSlope = 1, m_dftOffset = 0
            EventLog.Log (EventSource.DataAccess, EventCategory.Warning,
                "DataAccess.NoUnitInClass", Name, nSwitchID);
            FireChangeEvents();

            return false; // no valid Unit found
		}

		#endregion

		#region Change Current Selection Language Only

        /// <summary>
        /// Selects the unit for a language: first the exact LCID, then the default LCID, and
        /// otherwise an empty unit with the identity conversion.
        /// </summary>
        internal bool ChangeUnitLCID(int nNewLCID)
		{

			if (m_units == null || SwitchedBy != UnitSwitches.Language)
				return false;

            // The values are reset before the search, so nothing from the previous language
            // remains if nothing matches.
            m_CurrentUnit = null;
            m_dftSlope = 1;
            m_dftOffset = 0;

            foreach (Unit unit in m_units)
            {
                // Find Associated Unit
				
                if (unit.SwitchID == nNewLCID)
                {
                    m_CurrentUnit = unit;
                    m_CurrentUnit.GetCalculationValues(out m_dftSlope, out m_dftOffset);
                    FireChangeEvents();
                    return true;
                }
            }
			
			// if it does not exist use default 
            foreach (Unit unit in m_units)
            {

                if (unit.SwitchID == m_nDefaultLCID)
                {
                    m_CurrentUnit = unit;
                    m_CurrentUnit.GetCalculationValues(out m_dftSlope, out m_dftOffset);
                    FireChangeEvents();
                    return true;
                }
            }

            m_CurrentUnit = new Unit();

            m_dftSlope = 1;
            m_dftOffset = 0;

            EventLog.Log (EventSource.DataAccess, EventCategory.Warning,
                "DataAccess.UnitNotFound", Name);

            FireChangeEvents();

            return false; // no valid Unit found					
			
		}
		#endregion

        ///////////////////////////////////////////////////////////////////////
        #region ProperiesChanged Processes bereitstellen

        internal delegate void ProcessUnitChangedHandler();
        internal event ProcessUnitChangedHandler ProcessUnitChanged;
		#endregion

        #region SwitchID of Choice-Item
        /// <summary>
        /// SwitchID has changed
        /// </summary>
        private void SwitchID_Change (object sender, ChangeEventArgs e)
        {
            // Values that are not of Good quality are ignored, so the current unit stays as it is
            // until a good value arrives.
            try
            {
                // Only update if quality is Good!
                if (e.Quality.Data != DataQualities.Good)
                    return;

                bool bFound = false;
                int nSwitchID = Convert.ToInt32(e.Value);

                // Find Associated Unit (Variable)
                foreach (object item in m_units)
                {
                    Unit unit = (Unit)item;

                    if (unit.SwitchID == nSwitchID)
                    {
                        m_CurrentUnit = unit;
                        m_CurrentUnit.GetCalculationValues(out m_dftSlope, out m_dftOffset);
                        bFound = true;
                    }
                }

                if (!bFound)
                {

                    m_CurrentUnit = new Unit();

                    m_dftSlope = 1;
                    m_dftOffset = 0;

                    // Generate Error Event
                    EventLog.Log(EventSource.DataAccess, EventCategory.Warning,
                        "DataAccess.NoUnitInClass", Name, nSwitchID);
                }

                // Change listeners are notified before ProcessUnitChanged; exceptions from
                // ProcessUnitChanged are logged and do not leave this method.
                FireChangeEvents();
                try
                {
                    if (ProcessUnitChanged != null)
                        ProcessUnitChanged();
                }
                catch (Exception ex)
                {
                    EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error,
                        "DataAccess.Exception", ex,
                        string.Format("UnitClass.SwitchID_Change : ProcessUnitChanged <{0}>", this.Name), 
                        ex.Message);
                }
            }

            catch
            {
                EventLog.Log(EventSource.DataAccess, EventCategory.Warning,
                    "DataAccess.NoUnitInClass", Name, e.Value);
            }

        }
        #endregion

        #region ItemChanged

        /// <summary>
        /// Will be fired when the normalized value changed or the unit changed.
        /// </summary>
        [Browsable(false)]
        public event UnitClassChangeHandler Change;

        /// <summary>
        /// Exceptions thrown by listeners are logged so they do not reach the code that triggered
        /// the unit switch.
        /// </summary>
        private void FireChangeEvents()
        {
            if (Change == null)
                return;

            try
            {
                Change(this, new EventArgs());
            }
            catch (Exception e)
            {
                EventLog.Log(EventSource.DataAccess, EventCategory.Error,
                    "DataAccess.Exception",
                    string.Format("UnitClass : UnitChanged <{0}>", Name),
                    e.Message);
            }
        }

        #endregion

    }
}
