/*
 * Holds a unit read from XML: a switch id, a decimal-point count, a localized unit text and two
 * calibration points that define a linear conversion. ReadUnit fills all fields from named
 * attributes through XMLTools, and GetCalculationValues turns the two points into a slope and
 * offset for y = slope * x + offset.
 */
using MelveLor.Internals.XML;
using System.Xml;
using MelveLor.LanguageSwitching;

namespace MelveLor.Internals.DataAccess {
    internal class Unit {
        internal Unit () {
        }

        #region Local Methods
        internal int SwitchID {
            get { return m_nSwitchID; }
            set { m_nSwitchID = value; }
        }
        internal int DecPoint {
            get { return m_nDecPoint; }
            set { m_nDecPoint = value; }
        }
        internal string UnitText {
            // The stored text goes through Localization.GetText on every read, while the setter
            // stores it unchanged.
            get { return Localization.GetText (m_strUnitText); }
            set { m_strUnitText = value; }
        }
        internal double X1 {
            get { return m_dftX1; }
            set { m_dftX1 = value; }
        }
        internal double X2 {
            get { return m_dftX2; }
            set { m_dftX2 = value; }
        }
        internal double Y1 {
            get { return m_dftY1; }
            set { m_dftY1 = value; }
        }
        internal double Y2 {
            get { return m_dftY2; }
            set { m_dftY2 = value; }
        }
        
        /// <summary>
        /// Computes the line through (x1, y1) and (x2, y2): for (0, 32) and (100, 212) the slope is
        /// 180 / 100 = 1.8 and the offset is 32 - 1.8 * 0 = 32.
        /// </summary>
        internal void GetCalculationValues (out double dftSlope, out double dftOffset) {
            double Denominator = m_dftX2 - m_dftX1;
            // Equal x values define no line, so the slope falls back to 1 and the offset still
            // passes through (x1, y1): x1 = x2 = 5 with y1 = 10 gives offset 5. A Unit never read
            // from XML has all points at 0 and gets slope 1, offset 0.
            if (Denominator == 0)
                dftSlope = 1;
            else
                dftSlope = (m_dftY2 - m_dftY1) / Denominator;
            dftOffset = m_dftY1 - dftSlope * m_dftX1;
        }

        internal void ReadUnit (XmlTextReader reader) {
            // Missing attributes take these defaults: SwitchID -1, DecPoint 0 and empty text.
            m_nSwitchID = MelveLor.Internals.XML.XMLTools.ReadIntAttribute (reader, "SwitchID", -1);
            m_nDecPoint = MelveLor.Internals.XML.XMLTools.ReadIntAttribute (reader, "DecPoint", 0);
            m_strUnitText = MelveLor.Internals.XML.XMLTools.ReadStringAttribute (reader, "UnitText", "");

            // The default points (0, 0) and (1, 1) give slope 1 and offset 0, so a unit without
            // calibration attributes leaves values unchanged.
            m_dftX1 = MelveLor.Internals.XML.XMLTools.ReadDoubleAttribute (reader, "x1", 0.0);
            m_dftY1 = MelveLor.Internals.XML.XMLTools.ReadDoubleAttribute (reader, "y1", 0.0);
            m_dftX2 = MelveLor.Internals.XML.XMLTools.ReadDoubleAttribute (reader, "x2", 1.0);
            m_dftY2 = MelveLor.Internals.XML.XMLTools.ReadDoubleAttribute (reader, "y2", 1.0);

        }
        #endregion

        #region Variables Declaration
        private int     m_nSwitchID;
        private int     m_nDecPoint;
        private string  m_strUnitText;
        private double  m_dftX1;
        private double  m_dftX2;
        private double  m_dftY1;
        private double  m_dftY2;
        #endregion
    }
}
