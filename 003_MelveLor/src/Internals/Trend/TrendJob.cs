/*
 * Describes one unit of trend storage work and carries its outcome back to subscribers. A job is
 * built with a job type and a trend id. Only Read jobs start with NoResultsPlease false; every
 * other type sets it to true in the constructor. The job holds samples, a time range, loosely
 * typed value fields and storage references that callers set. FireJobResult hands each subscriber
 * a TrendJobResultEventArgs that wraps this same job, so handlers read Result and the other data
 * from the job itself.
 */
using System;
using System.Collections.Generic;

namespace MelveLor.Internals.Trend
{
    /// <summary>
    /// Internal class for passing read results to outside world.
    /// </summary>
    internal class TrendJobResultEventArgs : EventArgs
    {
        private TrendJob m_myJob;

        internal TrendJobResults Result
        {
            get
            {
                // Any exception while reading the result, including one caused by a null job,
                // reports Failed instead of escaping to the handler.
                try
                {
                    return m_myJob.Result;
                }
                catch
                { return TrendJobResults.Failed; }
            }
        }


        internal TrendJobResultEventArgs(TrendJob myJob)
        {
            m_myJob = myJob;
        }

        internal TrendJob MyJob
        {
            get
            {
                return m_myJob;
            }
        }
    }

    /// <summary>
    /// Internal class to comprise any trend job
    /// </summary>
    internal class TrendJob
    {
        private TrendJobType m_jobType;
        private uint m_uiTrendID;

        internal TrendJob(TrendJobType jobType, uint uTrendID)
        {
            m_uiTrendID = uTrendID;
            m_jobType = jobType;

            // Only read jobs ask for results by default; the flag can still be changed through
            // NoResultsPlease.
            if (m_jobType != TrendJobType.Read)
                NoResultsPlease = true;
        }

        private string m_strFileName = "";
        internal string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                m_strFileName = value;
            }
        }

        internal TrendJobType JobType 
        {
            get
            {
                return m_jobType;
            }
        }

        internal uint TrendId 
        {
            get 
            {
                return m_uiTrendID;
            }
        }
            


        /// <summary>
        /// Created empty with the job and never replaced, so Samples is never null.
        /// </summary>
        private List<DataSample> m_Sample = new List<DataSample>();
        internal List<DataSample> Samples 
        {
            get 
            {
                return m_Sample;
            }
        }

        /// <summary>
        /// Private backing delegate: subscribers attach through OnJobResult, while FireJobResult
        /// can invoke the delegate directly.
        /// </summary>
        private JobResultEventHandler JobResultEvent;

        internal int m_nValueCount;
        /// <summary>
        /// Stored as object, so code reading these must cast to whatever type the writer stored.
        /// </summary>
        internal object m_objXValues;
        internal object m_objYValues;
        internal object m_objStates;

        /// <summary>
        /// MinTime, MaxTime and NewXTime all start at DateTime.MinValue until a caller sets them.
        /// </summary>
        private DateTime m_minTime = DateTime.MinValue;
        internal DateTime MinTime 
        {
            get 
            {
                return m_minTime;
            }
            set 
            {
                m_minTime = value;
            }
        }
        
        private DateTime m_maxTime = DateTime.MinValue;
        internal DateTime MaxTime 
        {
            get 
            {
                return m_maxTime;
            }
            set 
            {
                m_maxTime = value;
            }
        }

        private DateTime m_newXTime = DateTime.MinValue;
        internal DateTime NewXTime 
        {
            get 
            {
                return m_newXTime;
            }
            set 
            {
                m_newXTime = value;
            }
        }


        /// <summary>
        /// Stays None until someone assigns a result.
        /// </summary>
        private TrendJobResults m_jobResult = TrendJobResults.None;
        internal TrendJobResults Result 
        {
            get 
            {
                return m_jobResult;
            }
            set 
            {
                m_jobResult = value;
            }
        }
        
        private bool m_bNoResult = false;
        internal bool NoResultsPlease 
        {
            get 
            {
                return m_bNoResult;
            }
            set 
            {
                m_bNoResult = value;
            }
        }


        internal event JobResultEventHandler OnJobResult
        {
            add
            {
                JobResultEvent += value;
            }
            remove
            {
                JobResultEvent -= value;
            }
        }

        /// <summary>
        /// Exceptions from handlers are swallowed, so a failing subscriber cannot break the caller.
        /// Handlers after the failing one in the invocation list are not called.
        /// </summary>
        internal void FireJobResult()
        {
            try
            {
                if (JobResultEvent != null)
                    JobResultEvent(new TrendJobResultEventArgs(this));
            }
            catch { }
        }


        private HDStorage m_currentStorage = null;
        internal HDStorage CurrentStorage
        {
            get
            {
                return m_currentStorage;
            }
            set
            {
                m_currentStorage = value;
            }
        }

        private CTrendDefinition m_trendDef = null;
        internal CTrendDefinition TrendDef
        {
            get
            {
                return m_trendDef;
            }
            set
            {
                m_trendDef = value;
            }
        }

        private ArchiveStorage m_archiveStorage = null;
        internal ArchiveStorage CurrentArchiveStorage
        {
            get
            {
                return m_archiveStorage;
            }
            set
            {
                m_archiveStorage = value;
            }
        }


        public override string ToString()
        {
            // Shows only the job type, for example "TrendJob: Read".
            return String.Format("TrendJob: {0}", m_jobType.ToString());
        }
    }
}
