namespace MelveLor.Logbook
{
    /// <summary>
    /// Class that provides access to the file logging services.
    /// For details, please refer to the RaldeRen-NET Platform 
    /// documentation.
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal LogManager()
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (variable version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="parameters">Specifies an array of additional parameter values</param>
        /// <returns>
        /// One of the following values:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult Log(string categoryName, string eventName, System.DateTime timeStamp, LoggingParameter[] parameters)
        {
            // All Log overloads funnel into this one call, so file-size checks and file rotation
            // happen there, not in this facade.
            return MelveLor.Internals.Logbook.LGC.SysConti.Log(categoryName, eventName, timeStamp, parameters);
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (one parameter version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="param">Specifies a logging parameter</param>
        /// <returns>
        /// One of the following values:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult Log(string categoryName, string eventName, System.DateTime timeStamp, LoggingParameter param)
        {
            // The single parameter is wrapped in a one-element array so every overload ends in the
            // same array-based call below.
            LoggingParameter[] Parameters = new LoggingParameter[1] { param };

            // A null param is not filtered out here; it reaches the logbook as a one-element array
            // holding null.
            return MelveLor.Internals.Logbook.LGC.SysConti.Log(categoryName, eventName, timeStamp, Parameters);
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (two parameters version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="param1">Specifies the first logging parameter</param>
        /// <param name="param2">Specifies the second logging parameter</param>
        /// <returns>
        /// One of the following values:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult Log(string categoryName, string eventName, System.DateTime timeStamp, LoggingParameter param1, LoggingParameter param2)
        {
            // Parameters keep the order they were passed in, so param1 is always element 0 and
            // param2 element 1.
            LoggingParameter[] Parameters = new LoggingParameter[] { param1, param2 };

            return MelveLor.Internals.Logbook.LGC.SysConti.Log(categoryName, eventName, timeStamp, Parameters);
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (three parameters version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="param1">Specifies the first logging parameter</param>
        /// <param name="param2">Specifies the second logging parameter</param>
        /// <param name="param3">Specifies the third logging parameter</param>
        /// <returns>
        /// One of the following values:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult Log(string categoryName, string eventName, System.DateTime timeStamp, LoggingParameter param1, LoggingParameter param2, LoggingParameter param3)
        {
            // Same wrapping as the shorter overloads; order is param1, param2, param3.
            LoggingParameter[] Parameters = new LoggingParameter[] { param1, param2, param3 };

            return MelveLor.Internals.Logbook.LGC.SysConti.Log(categoryName, eventName, timeStamp, Parameters);
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (constant version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <returns>
        /// One of the following values:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult Log(string categoryName, string eventName, System.DateTime timeStamp)
        {
            // Passing null instead of an empty array is how the parameterless form reaches the
            // shared call; any change here must keep the receiving side's handling of a null
            // parameter list in mind.
            return MelveLor.Internals.Logbook.LGC.SysConti.Log(categoryName, eventName, timeStamp, null);
        }

        /// <summary>
        /// Performs one or several log entries in the currently opened log file (array version).
        /// The current file is checked for it´s size and will be replaced by a new file if its size 
        /// exceeds the configured limits.
        /// </summary>
        /// <param name="categoryNames">Specifies the categories of the current log entries</param>
        /// <param name="eventNames">Specifies the events that occured</param>
        /// <param name="timeStamps">
        /// Indicates the times when the current log entries are written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="parameters">Specifies an array containing arrays of additional parameter values</param>
        /// <returns>
        /// Array of LogResults indicating for each entry whether the writing was succesful;
        /// One of the following values per array item:
        /// LogResult.Ok                  Log entry was written successfully
        /// LogResult.LogFileInvalid      No valid log file name is set
        /// LogResult.NoFileWritable      No file exists and no valid file name is set
        /// LogResult.LogFileError        The current file cannot be opened in write mode
        /// LogResult.FileCreationFailed  No file can be created for other reason that it is not writeable
        /// LogResult.FileWriteFailed     Cannot write to the current file for any error other than "file not writeable"
        /// </returns>
        public static LogResult[] MultiLog(string[] categoryNames, string[] eventNames, System.DateTime[] timeStamps, LoggingParameter[][] parameters)
        {
            // The four arrays are handed on unchanged; entries are matched by index across them,
            // so callers should keep them the same length.
            return MelveLor.Internals.Logbook.LGC.SysConti.MultiLog(categoryNames, eventNames, timeStamps, parameters);
        }

        /// <summary>
        /// Enables to read or write the logging file path.
        /// </summary>
        public static string FilePath
        {
            get { return MelveLor.Internals.Logbook.LGC.SysConti.Filepath; }
            // The setter goes through SetFilePath rather than assigning a property, so any work
            // tied to changing the path happens in that call.
            set { MelveLor.Internals.Logbook.LGC.SysConti.SetFilePath(value); }
        }

        /// <summary>
        /// Enables to read or write the currently opened logging file.
        /// </summary>
        public static string CurrentFile
        {
            get { return MelveLor.Internals.Logbook.LGC.SysConti.CurrentFile; }
            set { MelveLor.Internals.Logbook.LGC.SysConti.CurrentFile = value; }
        }

        /// <summary>
        /// Starts a new file, independently of the current size.
        /// </summary>
        /// <returns>
        /// Result of starting the new file as reported by the log storage.
        /// </returns>
        public static bool StartNewFile()
        {
            // This starts a new file regardless of the size of the current one, unlike the Log
            // calls, which rotate only when the size limit is exceeded.
            return MelveLor.Internals.Logbook.LGC.SysConti.Storage.EngageNewFile();
        }

        /// <summary>
        /// Enables administrative tasks for the log categories.
        /// </summary>
        /// <remarks>
        /// Changes done by this function are written to the log categories definition file.
        /// The definition files are separated per target (PC, SE, Compact).
        /// </remarks>
        public static LoggingCategories Categories
        {
            // Every read builds a new LoggingCategories, which reloads the category list in its
            // constructor; cache the result when reading it repeatedly, for example inside a loop.
            get { return new LoggingCategories(); }
        }
    }

    /// <summary>
    /// This class manages the logging categories and provides 
    /// enumerator access to it.
    /// </summary>
    /// <remarks>
    /// This class enables the usage of foreach.
    /// </remarks>
    public class LoggingCategories : MelveLor.Internals.Logbook.ILoggingCategories, System.Collections.IEnumerable
    {
        /// <summary>
        /// Holds the count returned by GetCategories; the indexers trust it as the number of valid
        /// entries in m_Categories.
        /// </summary>
        private int m_nEnumCount = 0;
        private MelveLor.Logbook.LoggingCategory[] m_Categories = null;

        /// <summary>
        /// Indicates the number of existing logging categories.
        /// </summary>
        /// <returns>Number of logging categories</returns>
        public int Count
        {
            get { return m_nEnumCount; }
        }

        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal LoggingCategories()
        {
            // Loading in the constructor means a fresh object always reflects the current category
            // list; an existing object keeps the list it was built with until Refresh runs.
            Refresh();
        }

        /// <summary>
        /// Refresh the logging categories.
        /// </summary>
        internal void Refresh()
        {
            // Count and array are set together in one call, so they stay consistent as long as
            // this is the only place that writes them.
            m_nEnumCount = MelveLor.Internals.Logbook.LGC.SysConti.GetCategories(out m_Categories);
        }

        #region enumerator
        /// <summary>
        /// GetEnumerator method, IEnumerable-interface.
        /// </summary>
        /// <returns>IEnumerator-reference</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // When no category array was delivered, an empty enumerator is returned so that
            // foreach simply runs zero times instead of failing on null.
            return (null != m_Categories) ? m_Categories.GetEnumerator() : new EmptyEnumerator();
        }
        #endregion enumerator

        /// <summary>
        /// Enabels array-like indexing.
        /// </summary>
        /// <param name="index">Index of requested LoggingCategory object</param>
        /// <returns>
        /// LoggingCategory object at specified index.
        /// An IndexOutOfRangeException is thrown for an index outside the valid range.
        /// </returns>
        public LoggingCategory this[int index]
        {
            get
            {
                // The check uses m_nEnumCount, not the array length, so only the first Count
                // entries are reachable even if the array is longer. Example: with Count 3, index
                // 3 throws even when the array holds 5 items.
                if (0 <= index && index < m_nEnumCount)
                    return m_Categories[index];
                else
                    throw new System.IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the logging category object for a given category name.
        /// </summary>
        /// <param name="categoryName">Identifies the category to be found</param>
        /// <returns>The logging category object. NULL, if an unknown name is passed in.</returns>
        public LoggingCategory this[string categoryName]
        {
            get
            {
                // A zero count returns null before the loop, which also avoids iterating a null
                // array.
                if (0 == m_nEnumCount)
                    return null;
                else
                {
                    foreach (LoggingCategory LoggingCategory in m_Categories)
                    {
                        // The comparison is ordinal and case-sensitive, and the first match wins
                        // if two categories share a name.
                        if (LoggingCategory.Name == categoryName)
                            return LoggingCategory;
                    }
                    // An unknown name gives null rather than an exception, unlike the integer
                    // indexer.
                    return null;
                }
            }
        }
    }
}
