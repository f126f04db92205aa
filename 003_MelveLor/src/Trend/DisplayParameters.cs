using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.Internals.Trend;

namespace MelveLor.Trend
{
    /// <summary>
    /// Defines different display parameters of a trend curve or archive
    /// </summary>
    public class DisplayParameters : IDisplayParameters
    {
        private double m_dftMinValue, m_dftMaxValue;
        private double m_dftLimitMin, m_dftLimitMax;
        private Color m_clrPen;
        private Color m_clrLimitMax, m_clrLimitMin;
        private short m_sPenWidth;
        private CurveModes m_eCurveMode;

        private string m_strArchive, m_strTrend;


        #region Constructors & destructors
        /// <summary>
        /// This overload assigns nothing, so every field keeps its default: zero values, empty
        /// colors, null names, pen width 0.
        /// </summary>
        internal DisplayParameters(string archive, string trend, bool bIsExistingTrend)
        {
        }

        /// <summary>
        /// Explicit constructor which initializes the display parameter object with defaults for the
        /// desried archive and trend.
        /// </summary>
        /// <param name="archive">name of the archive these display paramters should apply to</param>
        /// <param name="trend">name of the trend this display parameter should apply to</param>
        public DisplayParameters(string archive, string trend)
        {
            try 
            {
                m_strArchive = archive;
                m_strTrend = trend;

                // Defaults put the limits inside the range: 0 to 100 with limits at 30 and 70.
                m_dftMinValue = 0.0;
                m_dftMaxValue = 100.0;
                m_dftLimitMin = 30.0;
                m_dftLimitMax = 70.0;
                m_clrPen = Color.Blue;
                m_clrLimitMax = Color.Red;
                m_clrLimitMin = Color.Green;
                // Pen width is stored as a short, so the property setter truncates larger int
                // values.
                m_sPenWidth = 1;
                m_eCurveMode = CurveModes.Interpolated;
            }
            catch(Exception) 
            {
            }
        }
        #endregion

        #region IDisplayParameters interface members

        /// <summary>
        /// Get/Set the maximum value displayed on the trend axis
        /// </summary>
        public double MaxValue 
        {
            get { return m_dftMaxValue; }
            // No check against MinValue is done; a caller can set MaxValue below MinValue.
            set 
            { 
                m_dftMaxValue = value; 
            }
        }

        /// <summary>
        /// Get/Set the minimum value displayed on the trend axis
        /// </summary>
        public double MinValue 
        {
            get { return m_dftMinValue; }
            set 
            { 
                m_dftMinValue = value; 
            }
        }

        /// <summary>
        /// Get/Set the minimum limit of the trend value
        /// </summary>
        public double LimitMin 
        {
            get { return m_dftLimitMin; }
            // The limits are not kept inside MinValue and MaxValue or ordered with each other.
            set 
            { 
                m_dftLimitMin = value; 
            }
        }

        /// <summary>
        /// Get/Set the maximum limit of the trend value
        /// </summary>
        public double LimitMax 
        {
            get { return m_dftLimitMax; }
            set 
            { 
                m_dftLimitMax = value; 
            }
        }

        /// <summary>
        /// Get/Set the color to use for the trend curve
        /// </summary>
        public Color PenColor 
        {
            get { return m_clrPen; }
            set { m_clrPen = value;}
        }

        /// <summary>
        /// Get/Set the width of the pen to use for drawing the trend curve
        /// </summary>
        public int PenWidth 
        {
            get { return m_sPenWidth; }
            // The cast to short keeps only the low 16 bits; 70000 becomes 4464 and 65535 becomes
            // -1.
            set { m_sPenWidth = (short)value;}
        }

        /// <summary>
        /// Get/Set the color to be used to mark reached trend limits (LimitMin / LimitMax)
        /// </summary>
        public Color LimitMaxColor 
        {
            get { return m_clrLimitMax; }
            set { m_clrLimitMax = value;}
        }

        /// <summary>
        /// Get/Set the color to be used to mark reached trend limits (LimitMin / LimitMax)
        /// </summary>
        public Color LimitMinColor 
        {
            get { return m_clrLimitMin; }
            set { m_clrLimitMin = value;}
        }

        /// <summary>
        /// Get/Set the drawing mode for the trend curve
        /// </summary>
        public CurveModes CurveMode 
        {
            get { return m_eCurveMode; }
            set { m_eCurveMode = value; }
        }
        #endregion

        #region IDisplayParameters member methods
        /// <summary>
        /// The saveToFile argument is not used in this body.
        /// </summary>
        public void AssumeCurrentConfig(bool saveToFile)
        {
            try 
            {
            }
            catch(Exception) 
            {
      }
        }
        #endregion
    }
}
