using System;
using System.ComponentModel;

namespace MelveLor.Logging
{
    /// <summary>
    /// This class provides enumerator access to the HistoricalLoggingEntry-objects.
    /// It is the return object of the HistoricalLoggingEntries property.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead"), Browsable(false)]
    public class EnumerableLoggingEntries
    {
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly). 
        /// </summary>
        internal EnumerableLoggingEntries(HistoricalLoggingEntry[] LogEntries)
        {
        }

        #region properties
        /// <summary>
        /// Always 0, consistent with GetEnumerator yielding nothing and the indexer returning null.
        /// </summary>
        public int Count { get { return 0; } }

        public HistoricalLoggingEntry this[int index]
        {
            get
            {
                // Returns null for any index, so callers get no IndexOutOfRangeException from this
                // type.
                return null;
            }
        }
        #endregion properties

        #region enumerator
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The enumerator is always empty whatever array was passed to the constructor.
            return new EmptyEnumerator(); 
        }

        #endregion enumerator
        
    }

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
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLogging : System.IDisposable
    {
        /// <summary>
        /// Delegate that is invoked when the AsyncLoggingRequestFinished-Event occurs.
        /// </summary>
        private AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished_field;

        /// <summary>
        /// Current filter setting.
        /// </summary>
        private HistoricalLoggingFilter m_Filter;


        #region constructors, destructors
        /// <summary>
        /// The object holds no resources, so Dispose has nothing to release.
        /// </summary>
        public HistoricalLogging()
            : base()
        {
        }

        /// <summary>
        /// Removes the object from memory.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion constructors/destructors

        #region properties
        /// <summary>
        /// Stores and sets filter properties for 
        /// the currently active historical logging files.
        /// </summary>
        public HistoricalLoggingFilter Filter
        {
            // Filter is the only real state of this class; it starts as null and nothing else
            // reads it.
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        /// <summary>
        /// Stores the first entry of the currently active historical logging file.
        /// </summary>
        public EnumerableLoggingEntries Entries
        {
            get
            {
                // Each read builds a new empty entry collection.
                return new EnumerableLoggingEntries(null);
            }
        }

        /// <summary>
        /// Contains all existing historical logging files.
        /// </summary>
        public EnumerableLoggingFiles Files
        {
            // Each read builds a new empty file collection.
            get { return new EnumerableLoggingFiles(); }
        }
        #endregion properties

        #region public methods
        /// <summary>
        /// Opens a historical logging file that contains the necessary information depending on the filter
        /// properties. Only those files are opened that contain the categories specified.
        /// </summary>
        /// <param name="requiredCategories">
        /// String-array containing the categories that files must contain so that they are opened.
        /// </param>
        /// <returns>
        /// true = logging file has opened successfully.</br>
        /// false = logging file was not loaded.
        /// </returns>
        public bool GetHistoricalData(string[] requiredCategories)
        {
            // This overload always reports success and never raises AsyncLoggingRequestFinished.
            return true;
        }

        /// <summary>
        /// Opens a historical logging file that contains the necessary information depending on the filter
        /// properties. Only those files are opened that contain the category specified.
        /// </summary>
        /// <param name="requiredCategory">
        /// Specifies the category that files must contain so that they are opened.
        /// </param>
        /// <returns>
        /// true = logging file has opened successfully.</br>
        /// false = logging file was not loaded.
        /// </returns>
        public bool GetHistoricalData(string requiredCategory)
        {
            // The result depends only on whether a handler is subscribed; no data is read and the
            // event is never raised.
            if (null != AsyncLoggingRequestFinished_field)
            {
                // in fact there is a delegate, because the user handles this event
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Async method event handler. This is executed if GetHistoricalData is called.
        /// </summary>
        public event AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // a handler during Combine or Remove.
            [System.Runtime.CompilerServices.MethodImplAttribute(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine accepts a null field or null value, so the first subscription
                // needs no special case.
                AsyncLoggingRequestFinished_field = (AsyncLoggingRequestFinishedHandler)System.Delegate.Combine(AsyncLoggingRequestFinished_field, value);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing the last handler sets the field back to null, which makes
                // GetHistoricalData(string) return false again.
                AsyncLoggingRequestFinished_field = (AsyncLoggingRequestFinishedHandler)System.Delegate.Remove(AsyncLoggingRequestFinished_field, value);
            }
        }
        #endregion public methods
    }

    /// <summary>
    /// This class represents one historical log entry and
    /// provides access to all of its parts.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLoggingEntry
    {
        #region properties

        /// <summary>
        /// All properties of this type return fixed empty values: empty strings, 0 or
        /// DateTime.MinValue.
        /// </summary>
        public string CategoryName { get { return ""; } }

        public string LocalizableCategoryText { get { return ""; } }

        public string CategoryText { get { return ""; } }

        public string EventName { get { return ""; } }

        public string LocalizableEventText { get { return ""; } }

        public string EventText { get { return ""; } }

        public string User { get { return ""; } }

        public DateTime TimeStamp { get { return DateTime.MinValue; } }

        public string LocalizableText { get { return ""; } }

        public string Text { get { return ""; } }

        public string LocalizableParam1 { get { return ""; } }

        public string Param1 { get { return ""; } }

        public int Param2 { get { return 0; } }

        public string FileName { get { return ""; } }

        /// <summary>
        /// Every read builds a new empty notes object.
        /// </summary>
        public HistoricalLoggingNotes Notes { get { return new HistoricalLoggingNotes("", 0); } }
        #endregion properties
    }

    /// <summary>
    /// One single historical logging file.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLoggingFile : System.IDisposable
    {
        /// <summary>
        /// Delegate that is invoked when the AsyncLoggingRequestFinished-Event occurs.
        /// </summary>
        private AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished_field;

        #region constructors/destructors
        /// <summary>
        /// Neither constructor keeps any state; the fileName argument is ignored.
        /// </summary>
        public HistoricalLoggingFile()
        {
        }

        /// <summary>
        /// Constructor to directly set the file name.
        /// </summary>
        /// <param name="fileName">File to set.</param>
        public HistoricalLoggingFile(string fileName)
        {
        }

        /// <summary>
        /// Removes the object from memory.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion constructors/destructors

        #region properties
        /// <summary>
        /// Name of this logging file.
        /// </summary>
        public string FileName { get { return ""; } set { } }

        /// <summary>
        /// Current filter setting.
        /// </summary>
        public HistoricalLoggingFilter Filter { get { return null; } set { } }

        /// <summary>
        /// Earliest log entry from this file (minimum timestamp time).
        /// </summary>
        public DateTime MinFileTime { get { return DateTime.MinValue; } }

        /// <summary>
        /// Latest log entry from this file (maximum timestamp time).
        /// </summary>
        public DateTime MaxFileTime { get { return DateTime.MinValue; } }

        /// <summary>
        /// All log entries from this file.
        /// </summary>
        public EnumerableLoggingEntries Entries { get { return new EnumerableLoggingEntries(null); } }
        #endregion properties

        #region public methods
        /// <summary>
        /// Initiates an internal read of entries from the logging file represented by this object.
        /// </summary>
        /// <param name="requiredCategories">
        /// String-array containing the categories that are requested.
        /// </param>
        /// <returns>
        /// true = internal read has initiated successfully.</br>
        /// false = internal read was not initiated.
        /// </returns>
        public bool GetHistoricalData(string[] requiredCategories)
        {
            // This overload always reports success without reading anything.
            return true;
        }

        /// <summary>
        /// Initiates an internal read of entries from the logging file represented by this object.
        /// </summary>
        /// <param name="requiredCategory">
        /// The category that is requested.
        /// </param>
        /// <returns>
        /// true = internal read has initiated successfully.</br>
        /// false = internal read was not initiated.
        /// </returns>
        public bool GetHistoricalData(string requiredCategory)
        {
            // As in HistoricalLogging, the result reflects only whether a handler is subscribed;
            // the event is never raised.
            if (null != AsyncLoggingRequestFinished_field)
                return true; // in fact there is a delegate, because the user handles this event
            else
                return false;
        }

        /// <summary>
        /// Async method event handler. This is executed if GetHistoricalData is called.
        /// </summary>
        public event AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished
        {
            // Locks on the instance so handler updates from several threads are serialized.
            [System.Runtime.CompilerServices.MethodImplAttribute(
                            System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null field simply yields the value passed in.
                AsyncLoggingRequestFinished_field = (AsyncLoggingRequestFinishedHandler)System.Delegate.Combine(AsyncLoggingRequestFinished_field, value);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // The field returns to null once the last handler is removed.
                AsyncLoggingRequestFinished_field = (AsyncLoggingRequestFinishedHandler)System.Delegate.Remove(AsyncLoggingRequestFinished_field, value);
            }
        }

        #endregion public methods
    }

    /// <summary>
    /// Class used internally for <see cref=" EnumerableLoggingFiles"/>.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class LoggingFileEnumerator : System.Collections.IEnumerator
    {

        /// <summary>
        /// Constructor, sets the specified filenames. Only used internally.
        /// </summary>
        /// <param name="strFiles">Filenames that should be internally stored.</param>
        internal LoggingFileEnumerator(string[] strFiles)
        {
        }

        #region public methods
        /// <summary>
        /// Resets the enumerator to the beginning of an array.
        /// </summary>
        public void Reset()
        {
        }
        #endregion public methods
        #region public properties
        /// <summary>
        /// Gets the current <see cref="HistoricalLoggingFile"/> 
        /// from the EnumerableHistoricalLoggingEntry object.
        /// </summary>
        public object Current
        {
            get
            {
                // Current always returns a new file object with an empty name, whatever the
                // position.
                return new HistoricalLoggingFile("");
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Advances the enumerator to the next element of the array.
        /// </summary>
        /// <returns>
        /// true = Success;</br>
        /// false = enumeration has passed the end of the array.
        /// </returns>
        public bool MoveNext()
        {
            // Always false, so any enumeration through this type ends right away.
            return false;
        }
        #endregion public methods
    }

    /// <summary>
    /// Provides enumerator behavior for existing files. Object returned from Files property.
    /// This class should be casted to the type <see cref="IEnumerator"/> to use the foreach statement of C#</br></br>
    /// <example>
    /// Sample code in C#:</br><br>
    /// EnumerableHistoricalLoggingFiles logFiles = HistoricalLogging.Files;</br>
    /// IEnumerator iEnumerator = (IEnumerator)logFiles.GetEnumerator();</br>
    /// while(iEnumerator.MoveNext())</br>
    /// {</br>
    /// .. HistoricalLoggingFile entriesEnumerator = (HistoricalLoggingFile)iEnumerator.Current;</br>
    /// // Enumerates all entries of the current file</br>
    /// .. using (IEnumerator i = (IEnumerator)entriesEnumerator.Entries)</br>
    /// .... {</br>
    /// .... while(i.MoveNext())</br>
    /// .... {</br>
    /// ...... MessageBox.Show(((HistoricalLoggingEntry)i.Current).LocalizableText); </br>
    /// .... }</br>
    /// .... }</br>
    /// }
    /// </example>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class EnumerableLoggingFiles
    {
        #region constructors
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal EnumerableLoggingFiles()
        {
        }
        #endregion constructors

        #region public properties
        /// <summary>
        /// Gets the number of HistoricalLoggingFile objects.
        /// </summary>
        public int Count
        {
            get
            {
                // Always 0, matching an enumerator that yields nothing.
                return 0;
            }
        }

        /// <summary>
        /// Enables to directly retrieve one <see cref="HistoricalLoggingFile"/> object.
        /// </summary>
        public HistoricalLoggingFile this[string FileName]
        {
            get
            {
                // The name is ignored and a new empty file object is returned, never null.
                return new HistoricalLoggingFile("");
            }
        }

        /// <summary>
        /// Enables to directly retrieve one <see cref="HistoricalLoggingFile"/> object.
        /// </summary>
        public HistoricalLoggingFile this[int index]
        {
            get
            {
                // The index is not range-checked; any value returns a new empty file object.
                return new HistoricalLoggingFile("");
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>IEnumerator that can be used to iterate through this collection.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The null file list is never used because MoveNext always returns false.
            return new LoggingFileEnumerator(null);
        }
        #endregion public methods
    }

    /// <summary>
    /// This class represents a filter for the personal historical logging.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLoggingFilter
    {
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal HistoricalLoggingFilter()
        {
        }

        #region properties
        /// <summary>
        /// Stores and sets the minimal time limit.
        /// </summary>
        public DateTime MinTime { get { return DateTime.MinValue; } set { } }

        /// <summary>
        /// Stores and sets the maximal time limit.
        /// </summary>
        public DateTime MaxTime { get { return DateTime.MinValue; } set { } }

        /// <summary>
        /// Stores and sets the user filter.
        /// </summary>
        public string User { get { return ""; } set { } }
        #endregion properties
    }

    /// <summary>
    /// This class represents a single logging note (or comment).
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLoggingNote
    {
        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The note is appended to the current log file. 
        /// The new note is added to a log file if there is an 
        /// entry with a corresponding logging ID and time stamp.
        /// </para><para>
        /// NOTE: If the note contains a tabulator, then it gets added to the log file, 
        /// but won't appear in the GetNotes list! This is because the tabulator is the 
        /// delimiter between the note and the user id when a log file is being read.</para>
        /// </remarks>
        /// <param name="noteText">Specifies the note text</param>
        /// <param name="timeStamp">The corresponding time stamp for a log entry</param>
        /// <param name="loggingID">Specifies the corresponding logging ID for a log entry</param>
        public HistoricalLoggingNote(string noteText, DateTime timeStamp, string loggingID)
        {
        }

        /// <summary>
        /// Constructor. Refer to RaldeRen-NET SDK for restrictions when using this constructor.
        /// </summary>
        /// <param name="fileName">The logging file where the note is to be added</param>
        /// <param name="noteText">The note text</param>
        /// <param name="timeStamp">The corresponding time stamp for a log entry</param>
        /// <param name="loggingID">The corresponding logging ID for a log entry</param>
        public HistoricalLoggingNote(string fileName, string noteText, DateTime timeStamp, string loggingID)
        {
        }

        /// <summary>
        /// Constructor. Used by the library.b/>
        /// </summary>
        /// <param name="strfileName">file name</param>
        /// <param name="nLoggingID">logging ID</param>
        /// <param name="nNoteID">note ID</param>
        /// <param name="strUserName">user name</param>
        /// <param name="dtTimeStamp">time stamp</param>
        /// <param name="strNoteText">note text</param>
        internal HistoricalLoggingNote(string strfileName, int nLoggingID, int nNoteID, string strUserName,
                DateTime dtTimeStamp, string strNoteText)
        {
        }
        #endregion constructors

        #region properties
        /// <summary>
        /// Note properties return fixed empty values and setters discard their input.
        /// </summary>
        public string FileName { get { return ""; } }

        public string ID { get { return ""; } set { } }

        public string LoggingID { get { return ""; } }

        public string User { get { return ""; } }

        public DateTime TimeStamp { get { return DateTime.MinValue; } }

        public string Text { get { return ""; } set { } }
        #endregion properties
    }

    /// <summary>
    /// Enables access to notes for a historical log file.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class HistoricalLoggingNotes
    {
        #region constructors
        /// <summary>
        /// Constructor. Creates the object, cannot be created directly.
        /// Only used internally
        /// </summary>
        /// <param name="strFile">the complete file name.</param>
        /// <param name="nLogID">Specifies a logging ID.</param>
        internal HistoricalLoggingNotes(string strFile, int nLogID)
        {
        }


        /// <summary>
        /// Constructor. Creates the object, cannot be created directly.
        /// Only used internally
        /// </summary>
        /// <param name="strFile">the complete file name.</param>
        /// <param name="strUser">the user name or "" for all users.</param>
        /// <param name="dtFrom">the from time or DateTime.MinValue.</param>
        /// <param name="dtTo">the to time or DateTime.MinValue.</param>
        internal HistoricalLoggingNotes(string strFile, string strUser, DateTime dtFrom, DateTime dtTo)
        {
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>IEnumerator that can be used to iterate through this collection.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Always empty; Count is 0 to match.
            return new EmptyEnumerator();
        }
        #endregion public methods

        #region public properties
        /// <summary>
        /// Returns the number of notes.
        /// </summary>
        public int Count
        {
            get
            {
                // Always 0, whichever file or filter the constructor received.
                return 0;
            }
        }

        /// <summary>
        /// Returns notes by ID.
        /// </summary>
        public HistoricalLoggingNote this[string noteID]
        {
            get
            {
                // Lookups by ID and by index both give null, never an exception.
                return null;
            }
        }

        /// <summary>
        /// Returns notes by index.
        /// </summary>
        public HistoricalLoggingNote this[int index]
        {
            get
            {
                // No range check is done; every index yields null.
                return null;
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Adds the specified <see cref="HistoricalLoggingNote"/> to the historical logging.
        /// </summary>
        /// <param name="note">The note to be added.</param>
        /// <returns>the notes's id.</returns>
        public string Add(HistoricalLoggingNote note)
        {
            // Add stores nothing and returns an empty ID, so callers cannot use the result to find
            // the note later.
            return "";
        }

        /// <summary>
        /// Removes the specified note from the logging file.
        /// </summary>
        /// <param name="noteID">The ID of the note to remove.</param>
        public bool Remove(string noteID)
        {
            // Remove and Change always return false to show nothing was done.
            return false;
        }

        /// <summary>
        /// Removes the specified note from the logging file.
        /// </summary>
        /// <param name="note">The note to remove.</param>
        public bool Remove(HistoricalLoggingNote note)
        {
            // Returns false without looking at the note.
            return false;
        }

        /// <summary>
        /// Changes the text of the specified note of a logging file.
        /// </summary>
        /// <param name="noteID">Specifies the ID of the note that is to be changed.</param>
        /// <param name="newText">Contains the new text.</param>
        public bool Change(string noteID, string newText)
        {
            // Returns false; the new text is discarded.
            return false;
        }

        /// <summary>
        /// Changes the text of the specified note of a logging file.
        /// </summary>
        /// <param name="note">Specifies the changed note object.</param>
        public bool Change(HistoricalLoggingNote note)
        {
            // Returns false without looking at the note.
            return false;
        }
        #endregion public methods
    }

    /// <summary>
    /// This class represents the set of existing logging categories.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class LoggingCategories
    {
        #region constructors
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal LoggingCategories()
        {
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// Does nothing; the category state is not stored.
        /// </summary>
        public void SetLogState(string name, bool enable)
        {
        }

        /// <summary>
        /// Returns the number of logging categories.
        /// </summary>
        public int Count
        {
            get
            {
                // Always 0, consistent with the empty enumerator and null indexers.
                return 0;
            }
        }

        #region enumerator
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Always empty, so foreach over this type runs zero times.
            return new EmptyEnumerator();
        }
        #endregion enumerator

        /// <summary>
        /// Enables array-like indexing.
        /// </summary>
        public LoggingCategory this[int index]
        {
            get
            {
                // Returns null for any index.
                return null;
            }
        }

        /// <summary>
        /// Returns the logging category object for a given category name.
        /// </summary>
        /// <param name="categoryName">Identifies the category to be found.</param>
        public LoggingCategory this[string categoryName]
        {
            get
            {
                // Returns null for any name.
                return null;
            }
        }
        #endregion public methods
    }

    /// <summary>
    /// This class represents one of the existing logging categories.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class LoggingCategory
    {
        #region constructors
        /// <summary>
        /// Constructor.
        /// Not allowed!
        /// </summary>
        internal LoggingCategory()
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the category.</param>
        internal LoggingCategory(string name)
        {
        }
        #endregion constructors   

        #region properties

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        public string Name { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the language-switchable text of the category.
        /// </summary>
        public string LocalizableText { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the language-specific text of this category.
        /// </summary>
        public string Text { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the state of the category.
        /// true = the category is active;
        /// false = the category is inactive.
        /// </summary>
        public bool Enabled { get { return false; } set { } }

        /// <summary>
        /// Gets all <see cref="LoggingEvent"/> objects 
        /// associated to this category.
        /// </summary>
        public LoggingEvents Events
        {
            get
            {
                // Every read builds a new empty event collection.
                return new LoggingEvents("");
            }
        }
        #endregion properties
    }

    #region Delegates and Eventarguments
    /// <summary>
    /// Event arguments for the AsyncLoggingRequestFinished-event.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class AsyncRequestSuccessArgs : System.EventArgs
    {
        /// <summary>
        /// The only stored field among these legacy types; it is set once in the constructor and
        /// read-only afterwards.
        /// </summary>
        private bool m_bSuccess;

        /// <summary>
        /// Constructor that is only used by the library.
        /// </summary>
        /// <param name="bSuccess">True, if the historical logging request has sucessfully concluded.</param>
        internal AsyncRequestSuccessArgs(bool bSuccess)
        {
            // The value is fixed at construction and exposed through Success.
            m_bSuccess = bSuccess;
        }

        /// <summary>
        /// <value>True, if the historical logging request has sucessfully concluded.</value>
        /// </summary>
        public bool Success { get { return m_bSuccess; } }
    }
    #endregion Delegates and Eventarguments

    /// <summary>
    /// This class represents a single log event.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class LoggingEvent
    {
        #region constructors
        /// <summary>
        /// Constructor.
        /// Not allowed!
        /// </summary>
        internal LoggingEvent(string category, string name)
        {
        }
        #endregion constructors   

        #region properties

        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        public string Name { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the language-switchable text of the message texts.
        /// </summary>
        public string LocalizableText { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the language-specific text of the messagetext including parameters.<b></b>
        /// </summary>
        public string Text { get { return ""; } set { } }

        /// <summary>
        /// Gets or sets the state of the event.
        /// true = the event is active;
        /// false = the event is inactive.
        /// </summary>
        public bool Enabled { get { return false; } set { } }
        #endregion properties
    }

    /// <summary>
    /// This class enables the enumeration through all available LoggingEvent objects.
    /// </summary>
    /// <remarks>
    /// This class has been replaced by the class
    /// MelveLor.Logbook.LogManager. 
    /// It it left here for source code compatibility solely. 
    /// This class will be removed without replacement 
    /// as soon as this source code incompatibility is tolerable.
    /// </remarks>
    [Browsable(false), Obsolete("Obsolete; use classes in namespace MelveLor.Logbook instead")]
    public class LoggingEvents
    {
        #region constructors
        /// <summary>
        /// Constructor (internal, to prevent from being constructed directly).
        /// </summary>
        internal LoggingEvents(string strCategory)
        {
        }
        #endregion constructors   
        #region public methods
        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Always empty; Count and the indexers give 0 and null to match.
            return new EmptyEnumerator();
        }
        #endregion public methods
        #region public properties
        /// <summary>
        /// Returns the number of logging events.
        /// </summary>
        public int Count
        {
            get
            {
                // Always 0.
                return 0;
            }
        }

        /// <summary>
        /// Returns a LoggingEvent object by index.
        /// </summary>
        public LoggingEvent this[int index]
        {
            get
            {
                // Returns null for any index.
                return null;
            }
        }

        /// <summary>
        /// Returns a LoggingEvent object by its name.
        /// </summary>
        public LoggingEvent this[string eventName]
        {
            get
            {
                // Returns null for any name.
                return null;
            }
        }
        #endregion public properties

        #region public methods.
        /// <summary>
        /// Sets the activation state of a specific LoggingEvent object
        /// </summary>
        /// <param name="name">Specifies the LoggingEvent object.</param>
        /// <param name="enable">
        /// true = the event is active;</br>
        /// false = the event is inactive.
        /// </param>
        public void SetLogState(string name, bool enable)
        {
        }

        /// <summary>
        /// Sets the activation state of several specific LoggingEvent objects
        /// </summary>
        /// <param name="names">Specifies the HistoricalLoggingEvent objects.</param>
        /// <param name="enable">
        /// true = the event is active;</br>
        /// false = the event is inactive.
        /// </param>
        public void SetLogState(string[] names, bool enable)
        {
        }
        #endregion public methods.     
    }
}
