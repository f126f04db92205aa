/*
 * Holds one trend sample: its raw X and Y objects, their DateTime and double conversions, and a
 * SampleStates value. ArchiveNote pairs a text with a timestamp. Conversion happens once in the
 * constructor, and the properties only return stored fields.
 */
using System;

namespace MelveLor.Trend
{
    public struct TrendSample
    {
        SampleStates m_state;
        DateTime m_dtTimeStamp;
        double m_dblValue;
        object m_XValue;
        object m_YValue;

        /// <summary>
        /// For instance, a raw state of 0x80000001 is stored as 0x04000001.
        /// </summary>
        public TrendSample(object XValue, object YValue, uint state)
        {
            // this handling belongs to MelveLor v4 
            if ((state & 0x80000000) != 0)       // if highest bit is set, the sample was archived
            {                                    // by the controller and older than the current time
                state &= 0x7fffffff;             // -> clear uppermost bit
                state |= 0x04000000;             // -> set V4 SampleStates.sampleArchived
            }
            m_state = (SampleStates)state;
            m_XValue = XValue;
            m_YValue = YValue;
            m_dtTimeStamp = DateTime.MinValue;
            m_dblValue = 0.0;
            // Both conversions share one try. If X can't become a DateTime, Time stays MinValue
            // and Value stays 0.0 even when Y is numeric; if only Y fails, Time is kept.
            try
            {
                m_dtTimeStamp = Convert.ToDateTime(m_XValue);
                m_dblValue = Convert.ToDouble(m_YValue);
            }
            catch (Exception)
            {
            }
        }

        public override string ToString()
        {
            return String.Format("{0} | {1} | {2}", m_XValue, m_YValue, m_state);
        }

        public SampleStates State
        {
            get { return m_state; }
        }
        public DateTime Time
        {
            get { return m_dtTimeStamp; }
        }
        public double Value
        {
            get { return m_dblValue; }
        }
        public object XValue
        {
            get { return m_XValue; }
        }
        public object YValue
        {
            get { return m_YValue; }
        }
    }

    /// <summary>
    /// Unlike TrendSample, both fields can be changed through setters after construction.
    /// </summary>
    public struct ArchiveNote
    {
        DateTime m_timeStamp;
        string m_noteText;

        public ArchiveNote(string noteText, DateTime timeStamp)
        {
            m_timeStamp = timeStamp;
            m_noteText = noteText;
        }

        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }
        public string NoteText
        {
            get { return m_noteText; }
            set { m_noteText = value; }
        }
    }
}
