/*
 * Subtracts an amount from a process variable, or from the input control that currently has the
 * focus, as a form command. Execute chooses one of three paths. With DecrementFocusedValue set, it
 * reads the amount through HelperClass.getAmount and hands it to the selected VarIn or
 * ExtendedSlider. Otherwise it passes either the fixed Value text, or for '@name' the text of that
 * source variable's value, to DecrementVariable, which reads the target and subtracts according to
 * the item's data type. Execute then writes the result back with AppService.VWSet. Execute also
 * sets _systemInfo, the log prefix that DecrementVariable uses, and DecrementCommandConverter lets
 * the designer recreate a configured command through the five-argument constructor.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using MelveLor;
using MelveLor.Commands;
using MelveLor.DataAccess;
using MelveLor.Services;
using System.Drawing.Design;
using MelveLor.Forms.Commands.Internal;



namespace MelveLor.Forms.Commands
{
    /// <summary>
    /// Dekrementiert den Wert der angegebenen Prozessvariablen
    /// </summary>
    [TypeConverter(typeof(DecrementCommandConverter)),
    Description("Dekrementiert den Wert der angegebenen Prozessvariablen")]
    public class Decrement : Command
    {
        #region Constructors

        /// <summary>
        /// Keeps the field defaults: an empty Name, Value "1", not focused, and the cache in use.
        /// </summary>
        public Decrement() { }

        /// <summary>
        /// Sets the target, the amount text and the focus mode, while AvoidCache keeps its default
        /// of false.
        /// </summary>
        public Decrement(string name, string val, bool focused)
        {
            _name = name;
            _newValue = val;
            _focused = focused;
        }

        public Decrement(string name, string val, bool focused, int depth)
        {
            _name = name;
            _newValue = val;
            _focused = focused;
            _depth = depth;
        }

        /// <summary>
        /// Carries every setting, so Clone and DecrementCommandConverter both rebuild the command
        /// through this overload.
        /// </summary>
        public Decrement(string name, string val, bool focused, bool avoidCache, int depth)
        {
            _name = name;
            _newValue = val;
            _focused = focused;
            _depth = depth;
            _avoidCache =avoidCache;
        }
        #endregion

        #region General methods
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Dekrement a Variable
        /// </summary>
        /// <param name="_name">Variable to be dekremented</param>
        /// <param name="_newValue">Value to the Variable is decremented</param>
        /// <param name="valDecrement">Out: decremented variable</param>
        private bool DecrementVariable(string _name, string _newValue, out object valDecrement)
        {
            // The parameters _name and _newValue shadow the fields of the same name, so the method
            // works on whatever Execute passes in, but _avoidCache is still the field; the current
            // value of the target is read first.
            object Value = AppService.VWGet(_name, _avoidCache);

            // The item's declared data type picks the branch below, not the runtime type of Value,
            // so a type that has no case here ends in the default branch.
            ItemInfo _valueInfo = new ItemInfo(_name);

            //use renderer for decimal values (d.ddd)
            CultureInfo ci = new CultureInfo(1033); //used for parsing and formating

            NumberFormatInfo decimalFormat = ci.NumberFormat;
            
            switch (_valueInfo.DataType)
            {
                case DataTypes.VT_I1:
                case DataTypes.VT_I2:
                case DataTypes.VT_I4:
                case DataTypes.VT_INT:
                    {
                        // All signed types are worked as Int32. With NumberStyles.Any the amount
                        // may carry a sign, separators or a decimal point, but a nonzero fraction
                        // still fails: "2" on a value of 10 gives 8, "1.5" is refused, and "-3"
                        // raises the value to 13.
                        Int32 iVal = Convert.ToInt32(Value);
                        Int32 incVal = 0;
                        if (Int32.TryParse(_newValue, NumberStyles.Any, ci, out incVal) == true)
                            iVal -= incVal;
                        else
                        {
                            Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic,
                                _systemInfo + ": " + _name + " - value can not be convert to DataType:" + _valueInfo.DataType.ToString());
                            valDecrement = null;
                            return false;
                        }
                        valDecrement = iVal;
                        break;
                    }
                case DataTypes.VT_R4:
                case DataTypes.VT_R8:
                    {

                        // Floating types are worked as double with culture 1033, where the dot is
                        // the decimal separator, so the amount "0.5" subtracted from 2 gives 1.5.
                        double iVal = Convert.ToDouble(Value);

                        double incVal = 0;
                        if (double.TryParse(_newValue, NumberStyles.Any, ci, out incVal) == true)
                            iVal -= incVal;
                        else
                        {
                            Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic,
                                _systemInfo + ": " + _name + " - value can not be convert to DataType:" + _valueInfo.DataType.ToString());

                            valDecrement = null;
                            return false;
                        }
                        valDecrement = iVal;
                        break;
                    }
                // These types are worked as Int64, so both the current value and the amount must
                // fit into the Int64 range. Otherwise Convert.ToInt64 throws or TryParse fails. A
                // result below zero does not fit these types and is refused, not stored wrapped.
                case DataTypes.VT_UI1:
                case DataTypes.VT_UI2:
                case DataTypes.VT_UI4:
                case DataTypes.VT_UINT:
                    {
                        Int64 iVal = Convert.ToInt64(Value);
                        Int64 incVal = 0;
                        // Example: a current value of 3 and an amount of "5" give -2, which fails
                        // the range check, so the case is logged and refused and the target keeps
                        // 3.
                        if(Int64.TryParse(_newValue, NumberStyles.Any, ci, out incVal) == true && iVal - incVal >= 0)
                            iVal -= incVal;
                        else
                        {
                            Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic,
                                _systemInfo + ": " + _name + " - value can not be convert to DataType:" + _valueInfo.DataType.ToString());
                            valDecrement = null;
                            return false;
                        }
                        valDecrement = iVal;
                        break;
                    }
                case DataTypes.VT_DATE:
                    {
                        DateTime iVal = Convert.ToDateTime(Value);
                        TimeSpan ts = new TimeSpan();
                        // The amount is read as a TimeSpan, e.g. "01:30:00" moves the date back by
                        // 90 minutes; a result before the earliest DateTime makes AddTicks throw,
                        // and the catch in Execute handles it.
                        if (TimeSpan.TryParse(_newValue, out ts))
                        {
                            iVal = iVal.AddTicks(ts.Ticks * -1);
                            valDecrement = iVal;
                        }
                        else
                        {
                            Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic,
                            _systemInfo + ": " + _name + " - value can not be convert to DataType:" + _valueInfo.DataType.ToString());
                            valDecrement = null;
                            return false;
                        }
                        break;
                    }
                default:
                    // Any other data type, including strings and booleans, is refused with a log
                    // entry and nothing is written.
                    Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic,
                                _systemInfo + ": variable " + _name + " is not incrementable. DataType:" + _valueInfo.DataType.ToString());
                    valDecrement = null;
                    return false;
            }

            // Each branch that reaches here leaves a boxed result that is not null, so the method
            // returns true whenever the switch completes.
            if (valDecrement != null)
                return true;

            return false;
        }

        /// <summary>
        /// Main method, get executed over visu
        /// </summary>
        public override void Execute()
        {
            // Must be set before DecrementVariable runs, because that method prefixes its log
            // entries with this text.
            _systemInfo = "Decrement: ";

            // An empty Name is only an error when the target is a variable; in focused mode Name
            // is not used at all.
            if (_name == "" && _focused == false)
            {
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + " variable not set");
                return;
            }

            if (_focused == true)
            {
                // This runs outside the try block. A fixed Value is parsed with the fixed culture,
                // as in the other modes, and '@name' takes the amount from that variable.
                double _newValueD;
                if (HelperClass.getAmount(_newValue, _avoidCache, out _newValueD) == false)
                {
                    Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + " value can not be converted");
                    return;
                }

                // VarIn takes precedence: when one is selected, a selected ExtendedSlider is left
                // untouched, so at most one control changes per call.
                if (VarIn.SelectedVarIn != null)
                    VarIn.SelectedVarIn.Decrement(_newValueD);
                else if (ExtendedSlider.SelectedExtendedSlider != null)
                    ExtendedSlider.SelectedExtendedSlider.Decrement(_newValueD);
                else
                    Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + " no Control selected");
                return;
            }

            // From here on any exception is logged as an undefined variable error, including the
            // one raised when Value is empty and its first character cannot be read.
            try
            {
                bool valueOK = false;

                if(_newValue[0] != '@') //new value a value or a value in variable
                {
                    // Example: Value "5" subtracts five here, while Value "@Step" takes the branch
                    // below and subtracts the current value of the variable Step.
                    object valDecrement = null;
                    valueOK = DecrementVariable(_name, _newValue, out valDecrement);
                    // The result is written only when one exists and the decrement succeeded, so a
                    // refused decrement leaves the target unchanged.
                    if (valDecrement != null)
                    {
                        if (valueOK == true)
                            valueOK = AppService.VWSet(_name, valDecrement);
                    }
                }
                else // new value is a variable name
                {
                    // TrimStart removes every leading '@', so "@@Step" names the same item as
                    // "@Step".
                    string sourceItem = _newValue.TrimStart('@');
                    ItemInfo destinationVar = new ItemInfo(_name);
                    ItemInfo sourceVar = new ItemInfo(sourceItem);

                    // Both items must be known before anything is read or written, and each
                    // failure names the item that is at fault.
                    if (destinationVar.IsValid == false)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + ": destination variable " + _name + " is invalid");
                        return;
                    }
                    
                    if (sourceVar.IsValid == false)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + ": source variable " + sourceItem + " is invalid");
                        return;
                    }

                    // This read only confirms that the source holds a value; getValue below
                    // fetches the amount again.
                    object destValueIn= AppService.VWGet(sourceItem, _avoidCache);
                    if (destValueIn == null)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.Technology, _systemInfo + "variable value is null");
                        return;
                    }
    
                    object valDecrement = null;
                    object decrementValue = null;
                    
                    // getValue returns the raw source object. Formatting it with the invariant
                    // culture gives a dot separator, which the culture-1033 parse in
                    // DecrementVariable reads back, so a source value of 0.5 arrives as "0.5".
                    valueOK = HelperClass.getValue(_newValue, out decrementValue, _avoidCache);
                    if(valueOK == true)
                        valueOK = DecrementVariable(_name, Convert.ToString(decrementValue, CultureInfo.InvariantCulture), out valDecrement);

                    if (valDecrement != null)
                    {
                        if (valueOK == true)
                            valueOK = AppService.VWSet(_name, valDecrement);
                    }
                }
            }
            catch
            {
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + "undefined variable error");
            }
        }
        #endregion

        #region Properties
 
        /// <summary>
        /// Variablename
        /// </summary>
        /// <remarks>The command will decrement the value of the variable used in this property. Please use the
        /// type converter to select a variable.</remarks>
        [Editor(@"MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        DefaultValue(""),
        Description("Name der Prozessvariablen, deren Wert dekrementiert werden soll")]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Variablename / newValue
        /// </summary>
        /// <remarks>The value will be decremented from the variable.
        /// Set this Property to '@varname' to use the value in the variable</remarks>
        [Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
        DefaultValue("1"),        
        Description("Fester Wert oder Name einer Prozessvariablen, deren Wert von der zu dekrementierenden Variable subtrahiert wird")]
        public string Value
        {
            get { return this._newValue; }
            set { this._newValue = value; }
        }

        [DefaultValue(false),        
        Description("False: Die in \"Name\" angegebene Variable wird dekrementiert.\n" +
                    "True: Die in Name angegebene Variable hat keine Funktion. Stattdessen wird " +
                    "die Variable im Steuerelementes dekrementiert, das aktuell den Eingabefokus hat. " +
                    "Mit dieser Funktion lässt sich eine Maske mit mehreren Eingabesteuerelementen " +
                    "bauen, die über eine Schaltfläche dekrementiert werden")]
        public bool DecrementFocusedValue
        {
		    get { return _focused; }
		    set { _focused = value; }
        }

        [DefaultValue(false),
        Description("")]
        public bool AvoidCache
        {
            // Passed to every read this command makes: the target, a '@' source variable, and the
            // amount in focused mode.
            get { return _avoidCache; }
            set { _avoidCache = value; }
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// These defaults match the DefaultValue attributes, so a newly created command subtracts 1
        /// from the variable named in Name.
        /// </summary>
        bool _focused = false;
        bool _avoidCache = false;
        string _name = "", _newValue = "1";
        /// <summary>
        /// Overwritten at the start of every Execute and used only as the prefix for log entries.
        /// </summary>
        private string _systemInfo = "";
        #endregion

        /// <summary>
        /// Uses the five-argument constructor so that AvoidCache and the depth from the base
        /// Command are copied along with the other settings.
        /// </summary>
        public override object Clone()
        {
            return new Decrement(_name, _newValue, _focused, _avoidCache, _depth);
        }
    }

    #region custom type converter
    /// <summary>
    /// Lets the Windows Forms designer serialize a Decrement as a constructor call, by pairing the
    /// five-argument constructor with the current property values in an InstanceDescriptor.
    /// </summary>
    class DecrementCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is Decrement)
            {
                Decrement cmd = (Decrement)value;
                Type type = value.GetType();
                // The parameter types must match that constructor exactly; if no match is found,
                // the value falls through to the base converter.
                ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(int)});
                if (ci != null)
                    return new InstanceDescriptor(ci, new object[] { cmd.Name, cmd.Value, cmd.DecrementFocusedValue, cmd.AvoidCache, cmd.Depth });
            }
            // Every other destination type, and any value that is not a Decrement, is left to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
