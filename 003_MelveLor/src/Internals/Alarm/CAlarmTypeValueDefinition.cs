/*
 * Holds one value of an alarm type, read once from the attributes of the current XML element and
 * then exposed read-only through internal properties. The constructor reads each attribute with
 * its own fallback, keeps a reference to the owning CAlarmTypeDefinition, and logs any exception
 * instead of passing it on, so the object is always created.
 */
namespace MelveLor.Internals.Alarm
{
	using System;
	using System.Xml;
	using MelveLor.Alarm;
	using MelveLor.Internals.XML;	
	
	/// <summary>
	/// Wert einer Alarmmeldungsart, eingelesen aus einer XML-Definition.
	/// </summary>
	internal class CAlarmTypeValueDefinition
	{
		private string m_strName;
		private string m_strComment;
		private int m_nValue;
		private int m_nPriority;
		private string m_strClass; 
		private string m_strStateVar;
		private int m_nStateBit;
		private string m_strAckVar;
		private int m_nAckBit;
		private string m_strParam1;
		private int m_nParam2;
		private int m_nBitNo;
		private bool m_bLowActive;
		private CAlarmTypeDefinition m_MyTypeDef;

		/// <summary>
		/// Konstruktor zum Einlesen aus einer XML-Definition
		/// Erzeugt eine AlarmmeldungsArt
		/// </summary>
		/// <param name="xmlReader">XML-Knoten mit Definitionen</param>
		/// <param name="parent">Übergeordnetes Objekt</param>
		internal CAlarmTypeValueDefinition(XmlTextReader xmlReader, CAlarmTypeDefinition parent)
		{
			// If a read throws, the fields not yet read keep their C# defaults (null for strings,
			// 0, false), not the fallbacks passed to XMLTools below.
			try
			{
				// The parent is set first, so it is kept even when a later attribute read fails.
				m_MyTypeDef = parent;
				m_strName = XMLTools.ReadStringAttribute(xmlReader,"Name","");
				m_strComment = XMLTools.ReadStringAttribute(xmlReader,"Cmt","");				
				m_nValue = XMLTools.ReadIntAttribute(xmlReader,"Value",0);
				m_nPriority = XMLTools.ReadIntAttribute(xmlReader,"Prio",0);
				// Class is the only string with a non-empty fallback: a missing "Cls" attribute
				// gives "Alarm".
				m_strClass = XMLTools.ReadStringAttribute(xmlReader,"Cls","Alarm");
				// StateVar/StateBitNo and AckVar/AckBitNo are read as pairs of variable name and
				// bit number, each bit defaulting to 0 when its attribute is missing.
				m_strStateVar = XMLTools.ReadStringAttribute(xmlReader,"ItmSt","");
				m_nStateBit = XMLTools.ReadIntAttribute(xmlReader,"ItmStB",0);
				m_strAckVar = XMLTools.ReadStringAttribute(xmlReader,"ItmAck","");
				m_nAckBit = XMLTools.ReadIntAttribute(xmlReader,"ItmAckB",0);
				m_strParam1 = XMLTools.ReadStringAttribute(xmlReader,"P1","");
				m_nParam2 = XMLTools.ReadIntAttribute(xmlReader,"P2",0);
				m_nBitNo = XMLTools.ReadIntAttribute(xmlReader,"BitNo",0);
				m_bLowActive = XMLTools.ReadBoolAttribute(xmlReader,"LowAct",false);
			}
			catch(Exception e)
			{
				// The log names the entry by m_strName, which is still null if the exception
				// happened while reading Name.
				Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Fatal,
				                            "Alarm.TypeValueException", e,m_strName, e.Message);
			}

		}

		#region - Properties -

		internal string Name { get { return m_strName; } }
		internal string Comment { get { return m_strComment; } }
		internal int Value { get { return m_nValue; } }
		internal int Priority { get { return m_nPriority; } }
		internal string Class { get { return m_strClass; } }
		internal string StateVar { get { return m_strStateVar; } }
		internal int StateBitNo { get { return m_nStateBit; } }
		internal string AckVar { get { return m_strAckVar; } }		
		internal int AckBitNo  { get { return m_nAckBit; } }
		internal string Param1 { get { return m_strParam1; } }		
		internal int Param2 { get { return m_nParam2; } }
		internal int BitNo { get { return m_nBitNo; } }
		internal bool LowActive { get { return m_bLowActive; } }
		#endregion
	}
}
