/*
 * Defines the event-argument classes for two kinds of events: notifications that a value changed,
 * and checks on a value a user has edited. DigitalChangeEventArgs, StateChangeEventArgs and
 * BitChangeEventArgs are read-only once built. Each carries the new and previous value, a state,
 * an OPCQuality, a timestamp, the ChangeSources origin and a recipe-mode flag. Each of these
 * offers two constructors: one wraps a raw int quality in a new OPCQuality, the other stores an
 * OPCQuality it is given. The three Verify classes have writable Cancel, EditedValue and
 * EditedState properties, so a handler can change them before the raiser reads them back. All
 * constructors are internal, so only this assembly creates these objects.
 */
using System;

namespace MelveLor.DataAccess
{
    /// <summary>
    /// Carries an edited value and state as untyped objects, for edits that are not digital or
    /// state-based. Cancel starts false and only becomes true if a handler sets it; EditedValue and
    /// EditedState can also be replaced by the handler.
    /// </summary>
    public class VerifyEditValueEventArgs : System.EventArgs
    {
        private bool m_bCancel;
        private object m_objEditedValue;
        private object m_objEditedState;

        internal VerifyEditValueEventArgs(object objEditedValue, object objEditedState)
        {
            m_bCancel = false;
            m_objEditedValue = objEditedValue;
            m_objEditedState = objEditedState;
        }
        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
        public object EditedValue
        {
            get { return m_objEditedValue; }
            set { m_objEditedValue = value; }
        }
        public object EditedState
        {
            get { return m_objEditedState; }
            set { m_objEditedState = value; }
        }

    }

    /// <summary>
    /// Event arguments when a value change occurs
    /// </summary>
    public class DigitalChangeEventArgs : System.EventArgs
    {
        private bool m_bRecipeMode;
        private ChangeSources m_eSource;
        private long m_lValue;
        private long m_lPreviousValue;
        private bool m_bState;
        private bool m_bPreviousState;
        private OPCQuality m_quality;
        private DateTime m_dtTimeStamp;

        /// <summary>
        /// Takes quality as a raw int and wraps it in a new OPCQuality; the overload below stores
        /// an existing OPCQuality object without wrapping it. Apart from that, the two constructors
        /// store the same fields.
        /// </summary>
        internal DigitalChangeEventArgs(ChangeSources source, bool bRecipeMode, long Value, long previousValue, bool state, bool previousState, int quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_lValue = Value;
            m_lPreviousValue = previousValue;
            m_bState = state;
            m_bPreviousState = previousState;
            m_quality = new OPCQuality(quality);
            m_dtTimeStamp = timeStamp;
        }

        internal DigitalChangeEventArgs(ChangeSources source, bool bRecipeMode, long Value, long previousValue, bool state, bool previousState, OPCQuality quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_lValue = Value;
            m_lPreviousValue = previousValue;
            m_bState = state;
            m_bPreviousState = previousState;
            m_quality = quality;
            m_dtTimeStamp = timeStamp;
        }

        public long Value { get { return m_lValue; } }
        public long PreviousValue { get { return m_lPreviousValue; } }
        public bool State { get { return m_bState; } }
        public bool PreviousState { get { return m_bPreviousState; } }
        public OPCQuality Quality { get { return m_quality; } }
        public DateTime TimeStamp { get { return m_dtTimeStamp; } }
        public bool RecipeMode { get { return m_bRecipeMode; } }
        public ChangeSources Source { get { return m_eSource; } }

        /// <summary>
        /// Stores nothing of its own: each read passes Source and RecipeMode through
        /// ChangeSourceTranslator.Translate, so it always matches those two properties.
        /// </summary>
        [System.Obsolete("Obsolete property; use Source and RecipeMode instead")]
        [System.ComponentModel.Browsable(false)]
        public ChangedBy Cause
        {
            get { return ChangeSourceTranslator.Translate(Source, RecipeMode); }
        }

        /// <summary>
        /// The placeholders are not in argument order: {0} is the value, {1} the timestamp, {2} the
        /// quality, {3} the source, {4} the state and {5} the recipe flag. For example, value 5
        /// with state true prints "Value = 5 | State = True | ...". PreviousValue and PreviousState
        /// are not part of the output.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Value = {0} | State = {4} | TimeStamp = {1} | Quality = {2} | Source = {3} | RecipeMode = {5}"
                , m_lValue, m_dtTimeStamp, m_quality, m_eSource, m_bState, m_bRecipeMode);
        }
    }

    /// <summary>
    /// The digital form of the verify arguments: the edited value is a long and the edited state a
    /// bool. Handlers may overwrite either of them or set Cancel, which starts false.
    /// </summary>
    public class VerifyDigitalEditValueEventArgs : System.EventArgs
    {
        private bool m_bCancel;
        private long m_lEditedValue;
        private bool m_bEditedState;

        internal VerifyDigitalEditValueEventArgs(long lEditedValue, bool bEditedState)
        {
            m_bCancel = false;
            m_lEditedValue = lEditedValue;
            m_bEditedState = bEditedState;
        }
        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
        public long EditedValue
        {
            get { return m_lEditedValue; }
            set { m_lEditedValue = value; }
        }
        public bool EditedState
        {
            get { return m_bEditedState; }
            set { m_bEditedState = value; }
        }

    }

    /// <summary>
    /// Has the same layout as DigitalChangeEventArgs, except that the state and previous state are
    /// longs rather than bools, so a state can take more than two values.
    /// </summary>
    public class StateChangeEventArgs : System.EventArgs
    {
        private bool m_bRecipeMode;
        private ChangeSources m_eSource;
        private long m_Value;
        private long m_PreviousValue;
        private long m_lState;
        private long m_lPreviousState;
        private OPCQuality m_Quality;
        private DateTime m_dtTimeStamp;

        internal StateChangeEventArgs(ChangeSources source, bool bRecipeMode, long Value, long previousValue, long State, long previousState, OPCQuality quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_Value = Value;
            m_PreviousValue = previousValue;
            m_lState = State;
            m_lPreviousState = previousState;
            m_Quality = quality;
            m_dtTimeStamp = timeStamp;
        }

        /// <summary>
        /// The int quality overload. The raw code is wrapped in a new OPCQuality here, just as the
        /// digital class does.
        /// </summary>
        internal StateChangeEventArgs(ChangeSources source, bool bRecipeMode, long Value, long previousValue, long State, long previousState, int Quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_Value = Value;
            m_PreviousValue = previousValue;
            m_lState = State;
            m_lPreviousState = previousState;
            m_Quality = new OPCQuality(Quality);
            m_dtTimeStamp = timeStamp;
        }

        public long Value { get { return m_Value; } }
        public long PreviousValue { get { return m_PreviousValue; } }
        public long State { get { return m_lState; } }
        public long PreviousState { get { return m_lPreviousState; } }
        public OPCQuality Quality { get { return m_Quality; } }
        public DateTime TimeStamp { get { return m_dtTimeStamp; } }
        public bool RecipeMode { get { return m_bRecipeMode; } }
        public ChangeSources Source { get { return m_eSource; } }

        [System.Obsolete("Obsolete property; use Source and RecipeMode instead")]
        [System.ComponentModel.Browsable(false)]
        public ChangedBy Cause
        {
            get { return ChangeSourceTranslator.Translate(Source, RecipeMode); }
        }

        public override string ToString()
        {
            // Uses the same placeholder order as the digital ToString, with {4} bound to the long
            // state. Previous value and previous state are left out of the text.
            return string.Format("Value = {0} | State = {4} | TimeStamp = {1} | Quality = {2} | Source = {3} | RecipeMode = {5}"
                , m_Value, m_dtTimeStamp, m_Quality, m_eSource, m_lState, m_bRecipeMode);
        }
    }

    /// <summary>
    /// Reports a change of one bit. Value and PreviousValue hold the whole containing value as an
    /// untyped object, while BitValue and BitNumber describe the single bit.
    /// </summary>
    public class BitChangeEventArgs : System.EventArgs
    {
        private bool m_bRecipeMode;
        private ChangeSources m_eSource;
        private object m_Value;
        private object m_PreviousValue;
        private bool m_bBitValue;
        private short m_sBitNumber;
        private OPCQuality m_Quality;
        private DateTime m_dtTimeStamp;

        internal BitChangeEventArgs(ChangeSources source, bool bRecipeMode, object Value,
                                    object PreviousValue, short State, short BitNumber,
                                    int Quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_Value = Value;
            m_PreviousValue = PreviousValue;
            // The short state becomes a bool by testing it against zero. Any non-zero value, such
            // as 2 or -1, gives BitValue true.
            m_bBitValue = (State != 0);
            m_sBitNumber = BitNumber;
            m_Quality = new OPCQuality(Quality);
            m_dtTimeStamp = timeStamp;
        }

        internal BitChangeEventArgs(ChangeSources source, bool bRecipeMode, object Value,
                                    object PreviousValue, bool bState, int BitNumber,
                                    OPCQuality Quality, DateTime timeStamp)
        {
            m_bRecipeMode = bRecipeMode;
            m_eSource = source;
            m_Value = Value;
            m_PreviousValue = PreviousValue;
            m_bBitValue = bState;
            // The int bit number is stored as a short. In the default unchecked context, a number
            // outside the short range wraps: for example, 40000 is stored as -25536.
            m_sBitNumber = (short)BitNumber;
            m_Quality = Quality;
            m_dtTimeStamp = timeStamp;
        }

        public bool RecipeMode { get { return m_bRecipeMode; } }
        public ChangeSources Source { get { return m_eSource; } }

        [System.ComponentModel.Browsable(false)]
        [System.Obsolete("Obsolete property; use Source and RecipeMode instead")]
        public ChangedBy Cause
        {
            get { return ChangeSourceTranslator.Translate(Source, RecipeMode); }
        }
        public object Value { get { return m_Value; } }
        public object PreviousValue { get { return m_PreviousValue; } }
        public bool BitValue { get { return m_bBitValue; } }
        /// <summary>
        /// Widens the stored short back to int. The value is therefore whatever the constructor
        /// stored, including any wrapped value.
        /// </summary>
        public int BitNumber { get { return m_sBitNumber; } }
        public OPCQuality Quality { get { return m_Quality; } }
        public DateTime TimeStamp { get { return m_dtTimeStamp; } }

        public override string ToString()
        {
            // Shows the whole value and BitValue, but not BitNumber or PreviousValue.
            return string.Format("Value = {0} | BitValue = {4} | TimeStamp = {1} | Quality = {2} | Source = {3} | RecipeMode = {5}"
                , m_Value, m_dtTimeStamp, m_Quality, m_eSource, m_bBitValue, m_bRecipeMode);
        }
    }

    /// <summary>
    /// The state form of the verify arguments: both the edited value and the edited state are
    /// longs, matching StateChangeEventArgs. Cancel starts false.
    /// </summary>
    public class VerifyStateEditValueEventArgs : System.EventArgs
    {
        private bool m_bCancel;
        private long m_lEditedValue;
        private long m_lEditedState;

        internal VerifyStateEditValueEventArgs(long lEditedValue, long lEditedState)
        {
            m_bCancel = false;
            m_lEditedValue = lEditedValue;
            m_lEditedState = lEditedState;
        }
        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
        public long EditedValue
        {
            get { return m_lEditedValue; }
            set { m_lEditedValue = value; }
        }
        public long EditedState
        {
            get { return m_lEditedState; }
            set { m_lEditedState = value; }
        }
    }
}
