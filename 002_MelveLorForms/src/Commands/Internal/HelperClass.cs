/*
 * Shared parsing helpers for the form commands. They turn a command parameter that is either
 * literal text or an '@name' reference into an integer, a double, a raw object or a typed value.
 * For a leading '@', a method looks the name up with ItemInfo and reads it through
 * AppService.VWGet, logging and returning false for an invalid item or a null value; otherwise it
 * parses the text itself. Numeric parsing uses culture 1033 with NumberStyles.Any. getBitNumber,
 * getValue and ConvertValue turn any exception, such as one from an empty parameter, into a false
 * return, and callers should use the out values only when the return is true.
 */
using System;
using System.Globalization;
using MelveLor;
using MelveLor.Commands;
using MelveLor.DataAccess;
using MelveLor.Services;

namespace MelveLor.Forms.Commands.Internal
{
    /// <summary>
    /// Holds no state, and every public member is static.
    /// </summary>
    class HelperClass
    {
        private bool getTypeOfVariable(string _name, out DataTypes dataType)
        {
            ItemInfo tags = new ItemInfo(_name);

            dataType = DataTypes.VT_EMPTY;
            if (tags == null || tags.IsValid == false )
                return false;

            dataType = tags.DataType;
            return true;

        }

        public static bool getBitNumber(string parameter, out int value)
        {
            // Reads an '@' item with the cache allowed.
            return getBitNumber(parameter, out value, false);
        }

        public static bool getBitNumber(string parameter, out int value, bool avoidCache)
        {
            string caller = "getBitNumber";
            bool ok = false;
            value = 0;
            CultureInfo ci = new CultureInfo(1033); //used for parsing and formating
            NumberFormatInfo decimalFormat = ci.NumberFormat;

            try
            {
                // A literal must be a whole number: "8" and "8.0" parse, but "8.5" does not.
                if (parameter[0] != '@')
                {
                    ok = Int32.TryParse(parameter, NumberStyles.Any, ci, out value);
                }
                else
                {
                    string variableWithBrace = parameter.TrimStart('@');
                    ItemInfo info = new ItemInfo(variableWithBrace);
                    if (info.IsValid == false)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, caller + ": item "+ variableWithBrace +" is invalid");
                        return false;
                    }  

                    // The item is read with the caller's cache choice, and a null result is logged
                    // as a technology event.
                    object val = AppService.VWGet(variableWithBrace, avoidCache);
                    if (val == null)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.Technology, caller + "Item: " + variableWithBrace + " itemvalue is null");
                        return false;
                    }

                    // The value goes through ToString before the integer parse, so a value whose
                    // text is not a whole number fails here.
                    ok = Int32.TryParse(val.ToString(), NumberStyles.Any, ci, out value);
                }
            }
            catch
            {
                ok = false;
            }

            return ok;
        }

        public static bool getValue(string parameter, out object value)
        {
            // Reads an '@' item with the cache allowed.
            return getValue(parameter, out value, false); 
        }

        /// <summary>
        /// Reads an amount: a fixed number is parsed with culture 1033, and '@name' takes the
        /// amount from that variable.
        /// </summary>
        public static bool getAmount(string parameter, bool avoidCache, out double amount)
        {
            // value starts as the literal text, so a fixed amount needs no lookup, and only '@'
            // names reach getValue.
            object value = parameter;
            amount = 0;
            if (parameter.StartsWith("@") && !getValue(parameter, out value, avoidCache))
                return false;
            // Formatting with the invariant culture gives a dot separator that culture 1033 reads
            // back, so a variable holding 2.5 becomes "2.5" and then 2.5. An empty or non-numeric
            // literal makes the parse fail, which leaves amount at 0.
            return value != null && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, new CultureInfo(1033), out amount);
        }

        public static bool getValue(string parameter, out object value, bool avoidCache)
        {
            DataTypes dataType = DataTypes.VT_EMPTY;
            // For callers that do not need the data type, which is discarded here.
            return getValue(parameter, out value, out dataType, avoidCache);
        }

        public static bool getValue(string parameter, out object value, out DataTypes dataType)
        {
            return getValue(parameter, out value, out dataType, false);
        }

        public static bool getValue(string parameter, out object value, out DataTypes dataType, bool avoidCache)
        {
            bool ok = false;
            value = null;
            dataType = DataTypes.VT_EMPTY;

            string caller = "getValue";
            try
            {
                // A literal goes through ConvertValue as VT_BSTR, so it comes back unchanged as a
                // string with ok true, and dataType stays VT_EMPTY; an empty parameter throws here
                // and ends in the catch.
                if (parameter[0] != '@')
                {
                    ok = ConvertValue(parameter, out value, DataTypes.VT_BSTR);
                }
                else
                {
                    string variableWithoutBrace = parameter.TrimStart('@');

                    ItemInfo info = new ItemInfo(variableWithoutBrace);
                    if (info.IsValid == false)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, caller + ": variable " + variableWithoutBrace + " is invalid");
                        return false;
                    }

                    object val = AppService.VWGet(variableWithoutBrace, avoidCache);
                    dataType = info.DataType;
                    if (val == null)
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.Technology, caller + ": Variable: " + variableWithoutBrace + " value is null");
                        return false;
                    }

                    // The raw object is returned unconverted together with the item's declared
                    // DataType, so the caller decides how to convert it.
                    value = val;
                    ok = true;
                    dataType = info.DataType;
                }
            }
            catch
            {
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Commas are turned into dots before parsing, so "1,5" reads as 1.5. This also removes any
        /// comma used as a thousands separator. Text for the string type keeps its commas.
        /// </summary>
        public static bool ConvertValue(string parameter, out object value, DataTypes dataType)
        {
            value = null;
            bool ok = false;
            if (dataType != DataTypes.VT_BSTR) parameter = parameter.Replace(',', '.');
            CultureInfo ci = new CultureInfo(1033); //used for parsing and formating
            NumberFormatInfo decimalFormat = ci.NumberFormat;

            try
            {
                // Each numeric branch stores its parse result even when parsing fails, so "abc" as
                // VT_I4 yields a value of 0 with ok false.
                switch (dataType)
                {
                    case DataTypes.VT_I1:
                    case DataTypes.VT_I2:
                    case DataTypes.VT_I4:
                    case DataTypes.VT_INT:
                        {
                            Int32 iVal = 0;
                            ok = Int32.TryParse(parameter, NumberStyles.Any, ci, out iVal);
                            value = iVal;
                            break;
                        }
                    case DataTypes.VT_R4:
                    case DataTypes.VT_R8:
                        {
                            double iVal = 0;
                            ok = double.TryParse(parameter, NumberStyles.Any, ci, out iVal);
                            value = iVal;
                            break;
                        }
                    case DataTypes.VT_UI1:
                    case DataTypes.VT_UI2:
                    case DataTypes.VT_UI4:
                    case DataTypes.VT_UINT:
                        {
                            // Unsigned types are parsed as UInt32, so a minus sign fails: "-1"
                            // gives ok false.
                            UInt32 iVal = 0;
                            ok = UInt32.TryParse(parameter, NumberStyles.Any, ci, out iVal);
                            value = iVal;
                            break;
                        }
                    case DataTypes.VT_DATE:
                        {
                            DateTime date = new DateTime();
                            // Failed text gives DateTime.MinValue with ok false.
                            ok = DateTime.TryParse(parameter, ci, DateTimeStyles.AssumeUniversal, out date);
                            value = date;
                            break;
                        }
                    case DataTypes.VT_BOOL:
                        {
                            bool inVar = false;
                            // Boolean.TryParse accepts only "true" or "false", in any letter case,
                            // and refuses "1" or "0".
                            ok = Boolean.TryParse(parameter, out inVar);
                            value = inVar;
                            break;
                        }
                    case DataTypes.VT_BSTR:
                        {
                            value = parameter;
                            ok = true;
                            break;
                        }
                    // VT_NULL and VT_EMPTY both succeed with a null value.
                    case DataTypes.VT_NULL:
                        {
                            value = null;
                            ok = true;
                            break;
                        }
                    case DataTypes.VT_EMPTY:
                        {
                            value = null;
                            ok = true;
                            break;
                        }
                    // Any other type makes the conversion fail.
                    default: ok = false;  // paramter is an variable
                        break;
                }
            }
            catch
            {
                ok = false;
            }
            return ok;
        }

    }
}
