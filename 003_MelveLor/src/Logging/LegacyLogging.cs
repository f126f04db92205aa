using System;
using System.ComponentModel;

namespace MelveLor.Logging
{
    /// <summary>
    /// This class represents the now obsolete file logging facility
    /// in the RaldeRen-NET Platform.
    /// For details, please refer to the RaldeRen-NET Platform 
    /// documentation.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead"), Browsable(false)]
    public class LegacyLogging // see #33691
    {
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal LegacyLogging()
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (complete form).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        /// <param name="param1">Specifies an additional parameter value (string)</param>
        /// <param name="param2">Specifies an additional parameter value (integer)</param>
        /// <param name="textParams">Specifies the parameter substition values</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText, string param1, int param2, params object[] textParams)
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (variable version).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        /// <param name="textParams">Specifies the parameter substition values</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText, params object[] textParams)
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (constant version).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        /// <param name="param1">Specifies an additional parameter value (string)</param>
        /// <param name="param2">Specifies an additional parameter value (integer)</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText, string param1, int param2)
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (constant version).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        /// <param name="param2">Specifies an additional parameter value (integer)</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText, int param2)
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (constant version).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        /// <param name="param1">Specifies an additional parameter value (string)</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText, string param1)
        {
        }

        /// <summary>
        /// Performs a log entry in the currently opened log file (constant version).
        /// </summary>
        /// <param name="categoryName">Specifies the category of the current log entry</param>
        /// <param name="eventName">Specifies the event that occured</param>
        /// <param name="timeStamp">
        /// Indicates the time when the current log entry is written; 
        /// you can pass DateTime.MinValue in order to use the current machines time
        /// </param>
        /// <param name="logText">Specifies the default text for the log entry</param>
        public static void Log(string categoryName, string eventName, DateTime timeStamp,
                                string logText)
        {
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
        /// <param name="logTexts">Specifies the default texts for the log entries</param>
        /// <param name="params1">Specifies the additional parameter values (string)</param>
        /// <param name="params2">Specifies the additional parameter values (integer)</param>
        /// <param name="textParams">Specifies an array containing arrays of parameter substition values</param>
        public static void MultiLog(string[] categoryNames, string[] eventNames, DateTime[] timeStamps,
                                    string[] logTexts, string[] params1, int[] params2, object[][] textParams)
        {
        }

        /// <summary>
        /// Enables to read or write the logging file path.
        /// </summary>
        public static string FilePath
        {
            // Always returns an empty string and the setter discards its value; the legacy API
            // keeps only its signature.
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Enables to read or write the currently opened logging file.
        /// </summary>
        public static string CurrentFile
        {
            // Same as FilePath: the getter is always empty and the setter does nothing.
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Enables administrative tasks for the log categories.
        /// </summary>
        /// <remarks>
        /// Changes done by this function are written to the log categories definition file.
        /// The definition files are separated per target (PC, SE, Compact)
        /// </remarks>
        public static LoggingCategories Categories
        {
            get
            {
                return new LoggingCategories();
            }
        }
    }
}
