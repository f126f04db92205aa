using System;
using System.Collections.Generic;

namespace MelveLor.Trend
{
    #region New trend data (and ticker) event

    /// <summary>The EventArgs class a trend raises to deliver freshly received data.</summary>
	public class NewTrendDataEventArgs : EventArgs
	{
        private string m_strTrend;
        private int m_nCount;
        private TrendSample []m_samples;

        /// <summary>This .ctor is used to wrap a fresh TrendSamples from an OPC server</summary>
        /// <param name="trend">Name of the trend they belong too</param>
        /// <param name="Samples">array of sample data</param>
        internal NewTrendDataEventArgs(string trend, TrendSample []Samples)
        {
            this.m_strTrend = trend;
            // A null sample array is reported as a count of zero, so Count is zero exactly when
            // Data is null.
            this.m_nCount = Samples == null ? 0 : Samples.Length;
            m_samples = Samples;
        }

        /// <summary>This .ctor is used to wrap (maybe unboxed) data coming with the internal event NewTrendData</summary>
        /// <param name="trend">name of the trend object</param>
        /// <param name="count">number of data samples</param>
        /// <param name="xValues">List of trend x values</param>
        /// <param name="yValues">List of data values</param>
        /// <param name="valueState">List of OPC QualityStates</param>
        internal NewTrendDataEventArgs(string trend, int count, object xValues, 
            object yValues, object valueState)
        {
            // Any failure while unpacking is swallowed, leaving whatever fields were already set;
            // Data may then be null or partly filled.
            try
            {
                m_strTrend = trend;
                // Count is kept as passed by the caller even when fewer samples could be unpacked,
                // so it can differ from Data.Length or be non-zero while Data is null.
                m_nCount = count;
                // Several samples arrive as parallel arrays of x values, y values and quality
                // states; all three must be arrays and each must hold at least count items.
                if (count > 1 && xValues is Array && yValues is Array && 
                    valueState is Array)
                {
                    m_samples = new TrendSample[count];
                    for (int i = 0; i < count; i++)
                    {
                        // A bad element is skipped on its own and its slot stays null, so Data can
                        // contain null entries between valid samples.
                        try
                        {
                            object o = ((Array)valueState).GetValue(i);
                            // Quality states may arrive as uint or as another numeric type; the
                            // latter goes through Convert.ToInt32 and is then cast to uint, so a
                            // negative value wraps around (-1 becomes 4294967295).
                            if (o is uint)
                                m_samples[i] = new TrendSample(
                                    ((Array)xValues).GetValue(i), 
                                    ((Array)yValues).GetValue(i), (uint)o);
                            else
                                m_samples[i] = new TrendSample(
                                    ((Array)xValues).GetValue(i), 
                                    ((Array)yValues).GetValue(i), 
                                    (uint) System.Convert.ToInt32(o)); 
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // A single sample may arrive either as one-element arrays or as bare scalar
                    // values, depending on whether valueState is an array.
                    if (count == 1)
                    {
                        m_samples = new TrendSample[1];
                        // Only valueState is tested here; xValues and yValues are assumed to be
                        // arrays as well, and if they are not the cast throws into the outer
                        // catch, leaving an empty one-element Data array.
                        if (valueState is Array)
                        {
                            if (((Array)valueState).GetValue(0) is uint)
                                m_samples[0] = new TrendSample(
                                    ((Array)xValues).GetValue(0), 
                                    ((Array)yValues).GetValue(0), 
                                    (uint)((Array)valueState).GetValue(0));
                            else
                                m_samples[0] = new TrendSample(
                                    ((Array)xValues).GetValue(0), 
                                    ((Array)yValues).GetValue(0), (uint)Convert.ToInt32(
                                    ((Array)valueState).GetValue(0))); 
                        }
                        else
                        {
                            if (valueState is uint)
                                m_samples[0] = new TrendSample(xValues, 
                                    yValues, (uint)valueState);
                            else
                                m_samples[0] = new TrendSample(xValues, 
                                    yValues, (uint)Convert.ToInt32(valueState)); 
                        }
                    }
                    else
                        m_samples = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Overrides the standard ToString code</summary>
        /// <returns>Returns the wrapped name of the trend</returns>
        public override string ToString()
        {
            // Can return null when the trend name passed in was null.
            return Trend;
        }
        
        /// <summary>Gets the trend object this event belongs to</summary>
        public string Trend
        {
            get { return m_strTrend; }
        }
        
        /// <summary>Gets the number of TrendSamples associated to this event</summary>
        public int Count
        {
            get { return m_nCount; }
        }
        
        /// <summary>Gets the array of samples msot recently returned by an OPC server. They wrapped in form of 
        /// TrendSample class instances. If not null, the number of items is stored in property Count.</summary>
        public TrendSample[] Data
        {
            get { return m_samples; }
        }
    }
    #endregion

    #region Requested trend data event

    /// <summary>The RequestedTrendDataEventArgs class holds data requsted by trends</summary>
	public class RequestedTrendDataEventArgs : NewTrendDataEventArgs
	{
        private string m_strFile;
        private object m_FromX;
        private object m_ToX;

        /// <summary>The named-property based .ctor using array of TrendSamples (Data property)</summary>
        /// <param name="fileName">File that caused this run</param>
        /// <param name="MinX">Minimum time to required by the caller</param>
        /// <param name="MaxX">Maximum time required by the caller</param>
        /// <param name="trend">Name of the trend object this event belongs to</param>
        /// <param name="Samples">Array of TrendSamples returned</param>
        internal RequestedTrendDataEventArgs(string fileName, object MinX, 
            object MaxX, string trend, TrendSample []Samples) : 
            base(trend, Samples)
        {
            // Minimum and maximum x are kept as objects because x-y logging uses x values that
            // need not be times.
            m_FromX = MinX;
            m_ToX = MaxX;
            m_strFile = fileName;
        }
        
        /// <summary>This .ctor is used to wrap (maybe unboxed) data coming with the internal event NewTrendData</summary>
        /// <param name="fileName">File that caused this run</param>
        /// <param name="dtMin">earliest time required</param>
        /// <param name="dtMax">latest time required</param>
        /// <param name="trend">name of the trend object</param>
        /// <param name="count">number of data samples</param>
        /// <param name="xValues">List of trend x values</param>
        /// <param name="yValues">List of data values</param>
        /// <param name="valueState">List of OPC QualityStates</param>
        internal RequestedTrendDataEventArgs(string fileName, 
            System.DateTime dtMin, System.DateTime dtMax, string trend, int count, 
            object xValues, object yValues, object valueState) : 
            base(trend, count, xValues, yValues, valueState)
        {
            m_FromX = dtMin;
            m_ToX = dtMax;
            m_strFile = fileName;
        }

        /// <summary>The earlist time required by the caller that triggered this event</summary>
        /// <remarks>Only valid x values of type DateTime will return success</remarks>
		public System.DateTime MinTime
        {
            // Any non-DateTime x value, including null, yields DateTime.MinValue, so MinValue
            // cannot be told apart from a real minimum request.
            get {return (m_FromX is DateTime) ? (DateTime)m_FromX : DateTime.MinValue;}
        }

        /// <summary>The latest time required by the caller that triggered this event</summary>
        /// <remarks>Only valid x time values of type DateTime will return success</remarks>
		public System.DateTime MaxTime
        {
            // Falls back to DateTime.MinValue rather than MaxValue, so a non-DateTime upper bound
            // also reads as MinValue.
            get {return (m_ToX is DateTime) ? (DateTime)m_ToX : DateTime.MinValue;}
        }
        
        /// <summary>The lowest X value required for a x-y-loggging event</summary>
        public object MinX
        {
            get { return m_FromX; }
        }

        /// <summary>The highest X value required for a x-y-loggging event</summary>
        public object MaxX
        {
            get { return m_ToX; }
        }
        
        /// <summary>file name x and y value are read from</summary>
        public string FileName
        {
            get {return m_strFile;}
        }
	}

    #endregion

    #region New trends (plural) data event

    /// <summary>The NewTrendsDataEventArgs class wraps newly delivered trend data</summary>
	public class NewTrendsDataEventArgs : EventArgs
	{
        private string[] m_strTrends;
        private int[] m_nCounts;
        private TrendSample[][] m_samples;

        /// <summary>This .ctor is used to wrap a fresh TrendSamples bracket from an OPC server</summary>
        /// <param name="trends">List of names of the trends they belong to</param>
        /// <param name="Samples">a bracket of array of sample data</param>
        internal NewTrendsDataEventArgs(string[] trends, TrendSample[][] Samples)
        {
            this.m_strTrends = trends;
            // Samples must have at least as many rows as trends; a null row counts as zero
            // samples.
            this.m_nCounts = new int[trends.Length];
            for (int i = 0; i < trends.Length; i++)
                m_nCounts[i] = Samples[i] == null ? 0 : Samples[i].Length;
            m_samples = Samples;
        }

        /// <summary>This .ctor is used to wrap (maybe unboxed) data coming with the internal event NewTrendData</summary>
        /// <param name="trends">name of the trend objects</param>
        /// <param name="counts">number of data samples</param>
        /// <param name="xValues">List of trend x values</param>
        /// <param name="yValues">List of data values</param>
        /// <param name="valueState">List of OPC QualityStates</param>
        internal NewTrendsDataEventArgs(string[] trends, int[] counts, 
            object[] xValues,  object[] yValues, object[] valueState)
        {
            try
            {
                m_strTrends = trends;
                // The counts array is taken as passed, so an entry can disagree with the length of
                // its Data row after a failed unpack.
                m_nCounts = counts;
                // One row per trend name; all five arrays are indexed in parallel by j.
                m_samples = new TrendSample[trends.Length][];

                for (int j = 0; j < trends.Length; j++)
                {
                    // Each trend row is unpacked by the same rules as the single-trend
                    // constructor: arrays for several samples, arrays or scalars for one sample,
                    // otherwise null.
                    if (counts[j] > 1 && xValues[j] is Array && 
                        yValues[j] is Array && valueState[j] is Array)
                    {
                        m_samples[j] = new TrendSample[counts[j]];
                        for (int i = 0; i < counts[j]; i++)
                        {
                            // A failing element leaves a null entry in this row and unpacking
                            // continues with the next element.
                            try
                            {
                                object o = ((Array)valueState[j]).GetValue(i);
                                if (o is uint)
                                    m_samples[j][i] = new TrendSample(
                                       ((Array)xValues[j]).GetValue(i), 
                                       ((Array)yValues[j]).GetValue(i), (uint)o);
                                else
                                    m_samples[j][i] = new TrendSample(
                                       ((Array)xValues[j]).GetValue(i), 
                                       ((Array)yValues[j]).GetValue(i), 
                                       (uint)System.Convert.ToInt32(o)); 

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        // A row with a count of zero or less, or with mismatched inputs, is set to
                        // null.
                        if (counts[j] == 1)
                        {
                            m_samples[j] = new TrendSample[1];
                            if (valueState[j] is Array)
                            {
                                if (((Array)valueState[j]).GetValue(0) is uint)
                                    m_samples[j][0] = new TrendSample(
                                        ((Array)xValues[j]).GetValue(0), 
                                        ((Array)yValues[j]).GetValue(0), 
                                        (uint)((Array)valueState[j]).GetValue(0));
                                else
                                    m_samples[j][0] = new TrendSample(
                                        ((Array)xValues[j]).GetValue(0), 
                                        ((Array)yValues[j]).GetValue(0), 
                                        (uint)System.Convert.ToInt32(
                                        ((Array)valueState[j]).GetValue(0))); 
                            }
                            else
                            {
                                if (valueState[j] is uint)
                                    m_samples[j][0] = new TrendSample(
                                        xValues[j], yValues[j], 
                                        (uint)valueState[j]);
                                else
                                    m_samples[j][0] = new TrendSample(
                                        xValues[j], yValues[j], 
                                        (uint)System.Convert.ToInt32(valueState[j])); 
                             }
                        }
                        else
                            m_samples[j] = null;
                    }
                }                 
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>Gets an array of names of trends this new data is dispatched to</summary>
        public string [] Trends
        {
            get {return m_strTrends;}
        }
        
        /// <summary>Gets an array of counts of received data parallel to Trends</summary>
        public int [] Count
        {
            get {return m_nCounts;}
        }

        /// <summary>Gets a bracket of arrays of data samples. Each row of the bracket belongs to a trend in Trends.</summary>
        public TrendSample [][]Data
        {
            get {return m_samples;}
        }
	}
    #endregion

    #region Requested trends (plural) data event

    /// <summary>The RequestedTrendsDataEventArgs class wraps data requested by trends</summary>
	public class RequestedTrendsDataEventArgs : NewTrendsDataEventArgs
	{
        /// <summary>
        /// The ticket lets the receiver match this answer to the request that triggered it.
        /// </summary>
        private int m_nTicket;
        private string m_strFile;
        private object m_FromX;
        private object m_ToX;

        /// <summary>The named-property based .ctor using array of TrendSamples (Data property)</summary>
        /// <param name="nTicket">handle to the call chain</param>
        /// <param name="fileName">File that caused this run</param>
        /// <param name="MinX">Minimum time to required by the caller</param>
        /// <param name="MaxX">Maximum time required by the caller</param>
        /// <param name="trends">List of names of the trend objects this event belongs to</param>
        /// <param name="Samples">Bracket of arrays of TrendSamples returned</param>
        internal RequestedTrendsDataEventArgs(int nTicket, string fileName, 
            object MinX, object MaxX, string[] trends, TrendSample [][]Samples) : 
            base(trends, Samples)
        {
            m_nTicket = nTicket;
            m_FromX = MinX;
            m_ToX = MaxX;
            m_strFile = fileName;
        }
       
        /// <summary>This .ctor is used to wrap (maybe unboxed) data coming with the internal event NewTrendData</summary>
        /// <param name="nTicket">handle to the call chain</param>
        /// <param name="fileName">File that caused this run</param>
        /// <param name="dtMin">earliest time required</param>
        /// <param name="dtMax">latest time required</param>
        /// <param name="trends">name of the trend objects</param>
        /// <param name="counts">number of data samples</param>
        /// <param name="xValues">List of trend x values</param>
        /// <param name="yValues">List of data values</param>
        /// <param name="valueState">List of OPC QualityStates</param>
        internal RequestedTrendsDataEventArgs(int nTicket, string fileName, 
            System.DateTime dtMin, System.DateTime dtMax, string[] trends, 
            int[] counts, object[] xValues, object[] yValues, object[] valueState) : 
            base(trends, counts, xValues, yValues, valueState)
        {
            m_nTicket = nTicket;
            m_FromX = dtMin;
            m_ToX = dtMax;
            m_strFile = fileName;
        }

        /// <summary>A handle to the call chain</summary>
        public int Ticket
        {
            get { return m_nTicket;}
        }

        /// <summary>The earlist time required by the caller that triggered this event</summary>
        /// <remarks>Only valid x values of type DateTime will return success</remarks>
		public System.DateTime MinTime
        {
            // Non-DateTime bounds from x-y logging map to DateTime.MinValue; use MinX to read
            // them.
            get {return (m_FromX is DateTime) ? (DateTime)m_FromX : DateTime.MinValue;}
        }

        /// <summary>The latest time required by the caller that triggered this event</summary>
        /// <remarks>Only valid x time values of type DateTime will return success</remarks>
		public System.DateTime MaxTime
        {
            // Falls back to DateTime.MinValue, the same as MinTime, for a bound that is not a
            // DateTime.
            get {return (m_ToX is DateTime) ? (DateTime)m_ToX : DateTime.MinValue;}
        }
        
        /// <summary>The lowest X value required for a x-y-loggging event</summary>
        public object MinX
        {
            get { return m_FromX; }
        }

        /// <summary>The highest X value required for a x-y-loggging event</summary>
        public object MaxX
        {
            get { return m_ToX; }
        }

        /// <summary>Name of the file x and y value were read from</summary>
        public string FileName
        {
            get {return m_strFile;}
        }
	}
    #endregion

    #region Trend Ticker Events

    /// <summary>The EventArgs class a trend raises on important ticker events</summary>
    public class TrendTickerEventArgs : EventArgs
    {
        private TickerCodes m_code;
        private string m_strTrend;

        /// <summary>.ctor</summary>
        /// <param name="trend">Name of the trend sending this</param>
        /// <param name="code">Further description of the reason behind this message</param>
        public TrendTickerEventArgs(string trend, int code)
        {
            m_strTrend = trend;
            // The int is cast without range checking, so a code not defined in TickerCodes passes
            // through unchanged.
            m_code = (TickerCodes)code;
        }

        /// <summary>Name of trend object is sending this pulse</summary>
        public string Trend
        {
            get { return m_strTrend; }
        }

        /// <summary>The reason to send this message</summary>
        /// <remarks>See also enum TickerCodes</remarks>
        public TickerCodes TickerCode
        {
            get { return m_code; }
        }
    }
    #endregion

}
