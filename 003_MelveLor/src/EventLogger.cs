using System;

using MelveLor.Internals;
using MelveLor.Internals.Trend;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor
{
    /// <summary>
    /// The single instance of eventlogger used by RaldeRen
    /// </summary>
    public class EventLogger : IEventLogger
    {
        #region Private fields
        /// <summary>
        /// Set by GetCategoryString whenever an Error or Fatal entry is formatted. Only this class
        /// clears it, through the setter.
        /// </summary>
        private bool m_bReportErrors = false;
        /// <summary>
        /// Off by default, so HandleSystemErrors forwards nothing until an internal caller turns it
        /// on.
        /// </summary>
        private bool m_bSystemErrors = false;
        #endregion

        #region Public constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EventLogger()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Sets a flag that signalises that there occured any error.
        /// </summary>
        internal bool ReportErrors
        {
            get{ return m_bReportErrors; }
            set{ m_bReportErrors = value; }
        }

        /// <summary>
        /// Gets/Sets whether errors are raised in the system context too.
        /// </summary>
        internal bool GenerateSystemErrors
        {
            get{ return m_bSystemErrors; }
            set{ m_bSystemErrors = value; }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Generates system errors for fatal, error and warning events. This
        /// will generate additional events inside the project and will
        /// be handled by the appropriate client components fitting the 
        /// linked server objects. The Debug and Info events will NOT be
        /// generated
        /// </summary>
        /// <param name="source">Event source</param>
        /// <param name="category">Event category/level</param>
        internal void HandleSystemErrors(EventSource source, EventCategory category)
        {
           // This check comes before the category filter, so with the flag off even Fatal events
           // raise nothing.
           if (!GenerateSystemErrors)
              return;

           // we simply forward the call ot the communication server
           // that will take care of the rest of that call
           switch(category)
           {
              // Only these three categories are forwarded. Success and Informational are only
              // written to the log.
              case EventCategory.Error:
              case EventCategory.Fatal:
              case EventCategory.Warning:
                 DAC.SysConti.MsgWindow.AsyncSetSystemError(source);
                 break;
           }
        }

        /// <summary>
        /// Internal use only
        /// </summary>
        /// <param name="logText"></param>
        internal void WriteLine(string logText)
        {
            // Writes the text as given, without a timestamp and without taking the instance lock.
            SysLogFile.Log(logText);
        }

        internal void NewLine()
        {
            SysLogFile.Log("\r\n");
        }

        internal void SimpleLog(EventSource source, string logText)
        {
           // Locks on the logger instance, the same monitor used by Log and ExceptionLog, so these
           // entries do not interleave with theirs.
           lock(this)
           {
              SysLogFile.Log(SysLogFile.TimeString + "\t" + 
                  "<" + source.ToString() + ">\t" + 
                  logText);
           }
        }

        public void TrackItem(ItemSource source, ItemDir dir,
            string strItem, int nIndex, object objOld, object objNew)
        {
            lock(this)
            {
                // A negative index means the item is not an array element, so no "[index]" part is
                // written.
                if (nIndex < 0)
                {
                    SysLogFile.Log(string.Format("\r\n{0}\t<{1}> {2} {3}: {4} -> {5}", 
                        SysLogFile.TimeString, 
                        source.ToString(), strItem, dir, objOld, objNew));
                }
                else
                {
                    // The index is placeholder {6} so the other placeholders keep the numbering of
                    // the branch above.
                    SysLogFile.Log(string.Format("\r\n{0}\t<{1}> {2}<[{6}]> {3}: {4} -> {5}", 
                        SysLogFile.TimeString, 
                        source.ToString(), strItem, dir, objOld, objNew, nIndex));
                }
            }
        }

        internal void TrackActivation(bool bActivate, string strItem)
        {
            // The localized lead-in text comes right before the item name with no separator, so
            // any spacing must come from the text resource.
            string text = LSC.SysConti.GetSystemText(
                bActivate ? "DataAccess.ShouldActivate" : "DataAccess.ShouldDeactivate");

            // Unlike the other writers, this one takes no lock.
            SysLogFile.Log(string.Format("\r\n{0}\t{1}{2}", 
                SysLogFile.TimeString, text, strItem));
        }

        /// <summary>
        /// Formatting an Error or Fatal category also sets ReportErrors as a side effect, so every
        /// caller that formats a category can raise that flag.
        /// </summary>
        private string GetCategoryString(EventCategory category)
        {
           switch(category)
            {
                case EventCategory.Success:
                    return LSC.SysConti.GetSystemText("Project.LogSuccess");
                case EventCategory.Informational:
                    return LSC.SysConti.GetSystemText("Project.LogInformational");
                case EventCategory.Warning:
                    return LSC.SysConti.GetSystemText("Project.LogWarning");
                case EventCategory.Error:
                    ReportErrors = true;
                    return LSC.SysConti.GetSystemText("Project.LogError");
                case EventCategory.Fatal:
                    ReportErrors = true;
                    return LSC.SysConti.GetSystemText("Project.LogFatal");
                // Categories without a text key are logged by their enum name.
                default:
                    return category.ToString();
            }
        }

        /// <summary>
        /// In order to make it easier to overide specific funcitons when porting this class
        /// to other target environments provide this helper function that does the main
        /// logging etc. In order to make it easier to port the helper function also
        /// just accepts the three major parameters (source, category, text).
        /// </summary>
        internal void BaseLog(EventSource source, EventCategory category, string logText)
        {
           // if this is an error and the class is allowed to generate errors a
           // system error will be generated inside the project
           HandleSystemErrors(source, category);

           // 'category' will be translated into string that intuitively
           // describes the type of this message
           string sCategory = GetCategoryString(category);
           

           // same for 'source'. This too will submit a meaningful string
           // rather then just a number
           string sSource;
           switch(source)
           {
               case EventSource.DataAccess:
                   sSource = LSC.SysConti.GetSystemText("DataAccess.Caption");
                   break;
               case EventSource.LanguageSwitching:
                   sSource = LSC.SysConti.GetSystemText("LanguageSwitching.Caption");
                   break;
               case EventSource.Project:
                   sSource = LSC.SysConti.GetSystemText("Project.Caption");
                   break;
               case EventSource.Trend:
                   sSource = LSC.SysConti.GetSystemText("Trend.Caption");
                   break;
               case EventSource.UserManagement:
                   sSource = LSC.SysConti.GetSystemText("UserManagement.Caption");
                   break;
               case EventSource.Alarm:
                   sSource = LSC.SysConti.GetSystemText("Alarm.Caption");
                   break;
               case EventSource.Recipe:
                   sSource = LSC.SysConti.GetSystemText("Recipe.Caption");
                   break;
               case EventSource.Forms:
                   sSource = LSC.SysConti.GetSystemText("Forms.Caption");
                   break;
               case EventSource.Drivers:
                   sSource = LSC.SysConti.GetSystemText("DriverInterface.Caption");
                   break;
               // Sources without a caption key are logged by their enum name.
               default:
                   sSource = source.ToString();
                   break;
           }

           // Layout: newline, time, memory value, [category], <source>, then the text on its own
           // line.
           SysLogFile.Log(
               "\r\n" + SysLogFile.TimeString + "\t" + SysLogFile.MemString + "\t[" + sCategory + "]\t<" + 
               sSource + ">\r\n" + logText);
        }

        /// <summary>
        /// Not under the instance lock, and it never calls HandleSystemErrors, so driver events
        /// raise no system error even with GenerateSystemErrors on.
        /// </summary>
        internal void DriverLog(EventCategory category, string strDriver, string strChannel, string logText)
        {
            // 'category' will be translated into string that intuitively
            // describes the type of this message
            string sCategory = GetCategoryString(category);

            // The Drivers.Caption text is used as a format string with driver as {0} and channel
            // as {1}.
            string sSource = string.Format(
               LSC.SysConti.GetSystemText("Drivers.Caption"), strDriver, strChannel);

            SysLogFile.Log(
                "\r\n" + SysLogFile.TimeString + "\t" + SysLogFile.MemString + "\t[" + sCategory + "]\t<" +
                sSource + ">\r\n" + logText);
        }
        #endregion

        #region IEventLogger member functions
        /// <summary>
        /// Logs the information provided the corresponding setting if enabled.
        /// </summary>
        /// <param name="source">Source of the event</param>
        /// <param name="category">Category of the event</param>
        /// <param name="logText">Logtext</param>
        public void Log(EventSource source, EventCategory category, string logText)
        {
            lock(this)
            {
                // The logText argument is a text key, not the final message. This overload does
                // not catch exceptions, so a failure inside reaches the caller.
                string p = LSC.SysConti.GetSystemText(logText);

                BaseLog(source, category, p);
            }
        }

        /// <summary>
        /// Logs the information provided the corresponding setting if enabled.
        /// </summary>
        /// <param name="source">Source of the event</param>
        /// <param name="category">Category of the event</param>
        /// <param name="logText">Logtext</param>
        /// <param name="param1">Any parameter</param>
        public void Log(EventSource source, EventCategory category, string logText,
            object param1)
        {
            lock(this)
            {
                try
                {
                    // Both the lookup and the formatting happen inside the try, so a bad
                    // placeholder in the localized text is caught below.
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1);

                    // final gateway to log the information
                    BaseLog(source, category, p);
                }

                    // this SHOULDNT happen since we dont KNOW the arguments in detail
                    // when doubting, output only the logtext
                catch(Exception)
                {
                    // The fallback writes the text without parameters. Monitor locks are
                    // reentrant, so calling Log while holding the lock does not deadlock.
                    Log(source, category, logText);
                }
            }
        }

        /// <summary>
        /// Logs the information provided the corresponding setting if enabled.
        /// </summary>
        /// <param name="source">Source of the event</param>
        /// <param name="category">Category of the event</param>
        /// <param name="logText">Logtext</param>
        /// <param name="param1">Any parameter</param>
        /// <param name="param2">Any parameter 2</param>
        public void Log(EventSource source, EventCategory category,
            string logText, object param1, object param2)
        {
            lock(this)
            {
                try
                {
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1, param2);

                    // final gateway to log the information
                    BaseLog(source, category, p);
                }

                    // this SHOULDNT happen since we dont KNOW the arguments in detail
                    // when doubting, output only the logtext
                catch(Exception)
                {
                    // Same fallback as the one-parameter overload: the parameters are dropped.
                    Log(source, category, logText);
                }
            }
        }

        /// <summary>
        /// Logs the information provided the corresponding setting if enabled.
        /// </summary>
        /// <param name="source">Source of the event</param>
        /// <param name="category">Category of the event</param>
        /// <param name="logText">Logtext</param>
        /// <param name="param1">Any parameter</param>
        /// <param name="param2">Any parameter 2</param>
        /// <param name="param3">Any parameter 3</param>
        public void Log(EventSource source, EventCategory category,
            string logText, object param1, object param2, object param3)
        {
            lock(this)
            {
                try
                {
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1, param2, param3);

                    // final gateway to log the information
                    BaseLog(source, category, p);
                }

                    // this SHOULDNT happen since we dont KNOW the arguments in detail
                    // when doubting, output only the logtext
                catch(Exception)
                {
                    // Same fallback as the one-parameter overload: the parameters are dropped.
                    Log(source, category, logText);
                }
            }
        }

        /// <summary>
        /// Exception log
        /// </summary>
        internal void ExceptionLog(EventSource source, EventCategory category, string logText, Exception ex)
        {
            lock(this)
            {
                string p = LSC.SysConti.GetSystemText(logText);
                // A null ex throws here. This overload has no try, so the exception reaches the
                // caller.
                string e = string.Format("\r\nStack:\r\n{0}", ex.StackTrace);

                BaseLog(source, category, p + e);
            }
        }
        internal void ExceptionLog(EventSource source, EventCategory category, string logText, Exception ex,
            object param1)
        {
            lock(this)
            {
                try
                {
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1);
                    // Because this is inside the try, a null ex is caught, and the fallback logs
                    // the message without the stack.
                    string e = string.Format("\r\nStack:\r\n{0}", ex.StackTrace);

                    BaseLog(source, category, p + e);
                }
                    // this SHOULDNT happen since we dont KNOW the arguments in detail
                    // when doubting, output only the logtext
                catch(Exception)
                {
                    // The fallback uses the plain Log overload, so the stack trace is dropped from
                    // the entry.
                    Log(source, category, logText);
                }
            }
        }

        /// <summary>
        /// Exception log
        /// </summary>
        internal void ExceptionLog(EventSource source, EventCategory category, string logText, Exception ex,
            object param1, object param2)
        {
            lock(this)
            {
                try
                {
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1, param2);
                    string e = string.Format("\r\nStack:\r\n{0}", ex.StackTrace);

                    BaseLog(source, category, p + e);
                }
                catch(Exception)
                {
                    // The fallback drops both the parameters and the stack trace.
                    Log(source, category, logText);
                }
            }
        }

        /// <summary>
        /// Exception log
        /// </summary>
        internal void ExceptionLog(EventSource source, EventCategory category,
            string logText, Exception ex,
            object param1, object param2, object param3)
        {
            lock(this)
            {
                try
                {
                    string p = string.Format(LSC.SysConti.GetSystemText(logText), param1, param2, param3);
                    string e = string.Format("\r\nStack:\r\n{0}", ex.StackTrace);

                    BaseLog(source, category, p + e);
                }
                catch(Exception)
                {
                    // The fallback drops both the parameters and the stack trace.
                    Log(source, category, logText);
                }
            }
        }
        #endregion
    }
}
