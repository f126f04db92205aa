using System;
using System.Xml;
using Next_Generation_Driver;
using static MelveLor.Tools;

namespace MelveLor.Internals.DataAccess
{
    /// <summary>
    /// Beschreibt eine Strukturkomponente zur Laufzeit
    /// </summary>
	class StructMemberDef
	{
        /// <summary>
        /// Name der Komponente
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Bitnummer der Komponente bei BOOL-Komponenten
        /// </summary>
        private uint bitNumber;
        /// <summary>
        /// Position der Komponente in der Struktur
        /// </summary>
        private uint m_OrderNum;
        /// <summary>
        /// Struktur, die die Komponente enthält
        /// </summary>
        private string m_Struct;
        /// <summary>
        /// Typ der Komponente
        /// </summary>
        private OPCTypeHelper m_OPCType;
        /// <summary>
        /// Anzahl an Komponente für Array-Variablen
        /// </summary>
        private int m_Count;
        /// <summary>
        /// Standartwert der Struktur
        /// </summary>
        private object m_Default;
        /// <summary>
        /// Maximalwert der Struktur
        /// </summary>
        private double m_Max;
        /// <summary>
        /// Minimalwert der Struktur
        /// </summary>
        private double m_Min;
        /// <summary>
        /// Anzeigeeinheit der Komponente
        /// </summary>
        private string m_UnitDisp;
        /// <summary>
        /// Prozesseinheit der Komponente
        /// </summary>
        private string m_UnitProc;
        /// <summary>
        /// Optionsparameter
        /// </summary>
        private int m_Options;
        /// <summary>
        /// Anzahl an Stringzeichen für String-Variablen
        /// </summary>
        private int m_StringLen;

        /// <summary>
        /// Name der Variablendefinition
        /// </summary>
        internal string Name
        {
            get
            {
                return m_Name;
            }
        }
        /// <summary>
        /// Bitnummer der Komponente bei BOOL-Komponenten
        /// </summary>
        internal uint BitNumber
        {
            get
            {
                return bitNumber;
            }
        }
        /// <summary>
        /// Position der Komponente in der Struktur
        /// </summary>
        internal uint OrderNum
        {
            get
            {
                return m_OrderNum;
            }
        }
        /// <summary>
        /// Struktur, die die Komponente enthält
        /// </summary>
        internal string Struct
        {
            get
            {
                return m_Struct;
            }
        }
        /// <summary>
        /// Typ der Komponente
        /// </summary>
        internal OPCTypeHelper OPCType
        {
            get
            {
                return m_OPCType;
            }
        }
        /// <summary>
        /// Anzahl an Komponente für Array-Variablen
        /// </summary>
        internal int Count
        {
            get
            {
                // Zero or negative counts, including the default 0 when Cnt is absent, are
                // reported as -1, so callers test for -1 rather than 0 to detect a non-array
                // member.
                if (m_Count > 0)
                    return m_Count;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Standartwert der Struktur
        /// </summary>
        internal object Default
        {
            get
            {
                return m_Default;
            }
        }
        /// <summary>
        /// Maximalwert der Struktur
        /// </summary>
        internal double Max
        {
            get
            {
                return m_Max;
            }
        }
        /// <summary>
        /// Minimalwert der Struktur
        /// </summary>
        internal double Min
        {
            get
            {
                return m_Min;
            }
        }
        /// <summary>
        /// Anzeigeeinheit der Komponente
        /// </summary>
        internal string UnitDisp
        {
            get
            {
                return m_UnitDisp;
            }
        }
        /// <summary>
        /// Prozesseinheit der Komponente
        /// </summary>
        internal string UnitProc
        {
            get
            {
                return m_UnitProc;
            }
        }
        /// <summary>
        /// Optionsparameter
        /// </summary>
        internal int Options
        {
            get
            {
                return m_Options;
            }
        }
        /// <summary>
        /// Anzahl an Stringzeichen für String-Variablen
        /// </summary>
        internal int StringLen
        {
            get
            {
                if (m_StringLen > 0)
                    return m_StringLen;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Ist die Strukturkomponente eine weitere Struktur?
        /// </summary>
        internal bool IsStructure
        {
            get
            {
                // Only nested structures carry VT_STRUCT, as set in the constructor.
                return m_OPCType.Value == OPCDataTypes.VT_STRUCT;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="reader">XML-Betrachter der sich auf der StructDef-Sektion befindet</param>
        internal StructMemberDef(XmlTextReader reader)
        {
            try
            {
                m_Name = reader.GetAttribute("Name");
                // A member without a name is left unset: type, limits and defaults stay at their
                // zero values and OPCType stays null, so IsStructure would throw for such an
                // instance.
                if (String.IsNullOrEmpty(m_Name))
                    return;

                m_Count = XML.XMLTools.ReadIntAttribute(reader, "Cnt", 0);
                m_Options = XML.XMLTools.ReadIntAttribute(reader, "Options", 0);
                // OrderNum is read as a double because BOOL members encode the bit after the
                // decimal point; the cast below drops that fraction and truncates toward zero.
                double orderNum = XML.XMLTools.ReadDoubleAttribute(reader, "OrderNum", 0.0);
                m_OrderNum = (uint)orderNum;
                m_Struct = XML.XMLTools.ReadStringAttribute(reader, "Struct", "");
                // A non-empty Struct attribute marks a nested structure; its type is forced to
                // VT_STRUCT and Type, Def, Max, Min, units and Len are never read.
                if (String.IsNullOrEmpty(m_Struct))
                {
                    // Without a Type attribute the member is treated as VT_I2.
                    String typeStr = XML.XMLTools.ReadStringAttribute(reader, "Type", "VT_I2");
                    m_OPCType = new OPCTypeHelper(typeStr);

                    m_Default = m_OPCType.StringToValue(reader.GetAttribute("Def"));
                    // Missing Max or Min fall back to the limits of the member's OPC type.
                    m_Max = XML.XMLTools.ReadDoubleAttribute(reader,"Max",m_OPCType.Max);
                    m_Min = XML.XMLTools.ReadDoubleAttribute(reader, "Min", m_OPCType.Min);
                    m_UnitDisp = reader.GetAttribute("UnitDisp");
                    m_UnitProc = reader.GetAttribute("UnitProc");
                    // Len defaults to -1; StringLen reports every value of 0 or less as -1.
                    m_StringLen = XML.XMLTools.ReadIntAttribute(reader,"Len",-1);
                    // For BOOL members the first decimal digit of OrderNum is the bit number:
                    // OrderNum 3.5 gives position 3 and bit (3.5 - 3 + 0.05) * 10 = 5.5, truncated
                    // to 5. The added 0.05 keeps a fraction such as 0.7 that is stored as 0.6999
                    // from truncating to 6. Only one digit is read, so bits above 9 cannot be
                    // expressed.
                    if (m_OPCType.Value == OPCDataTypes.VT_BOOL)
                        bitNumber = ((uint)((orderNum - m_OrderNum + 0.05) * 10));
                }
                else
                    m_OPCType = new OPCTypeHelper(OPCDataTypes.VT_STRUCT);
            }
            catch (Exception e)
            {
                // Parse errors are logged rather than rethrown, so a partly filled instance
                // survives; fields read before the failure keep their values.
                EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Fatal, "DataAccess.StructMemberDef", e, m_Name, e.Message);
            }
        }
    }
}
