/*
 * Splits a date-time value into year, month, day, hour, minute and second, and writes each part
 * into a process variable of its own. Execute first gets the value, either by converting the
 * DateTime property text directly or, for '@name', through GetDateTimeItemValue, which accepts
 * only a valid VT_DATE item. It then calls ReadValue once for each part in a fixed order, and an
 * empty part property skips that part. Execute sets the _systemInfo prefix that both helpers use
 * for logging, and any exception inside it is caught and logged. GetVariableCommandConverter lets
 * the designer recreate the command through the nine-argument constructor.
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
using MelveLor.Services;
using MelveLor.DataAccess;
using System.Drawing.Design;
using MelveLor.Forms.Commands.Internal;

namespace MelveLor.Forms.Commands
{
    /// <summary>
    /// The converter attribute routes designer serialization of this command through
    /// GetVariableCommandConverter, declared below.
    /// </summary>
    [TypeConverter(typeof(GetVariableCommandConverter)),
    Description("Liest den Datums-Uhrzeitwert aus einer Prozessvariablen")]
    public class GetDateTime : Command
    {
        #region Construction
        /// <summary>
        /// Every name stays empty, so Execute only logs that the item is not set until DateTime is
        /// assigned.
        /// </summary>
        public GetDateTime() { }

        /// <summary>
        /// Same settings as the full constructor, but without AvoidCache, which keeps its default
        /// of false.
        /// </summary>
        public GetDateTime(string datetime, string year, string month, string day, string hour,
            string minute, string second, int depth)
        {
            this._datetime  = datetime;
            this._year      = year;
            this._month     = month;
            this._day       = day;
            this._hour      = hour;
            this._minute    = minute;
            this._second    = second;
            this._depth     = depth;
        }

        /// <summary>
        /// Takes every setting, and both Clone and the converter call this overload.
        /// </summary>
        public GetDateTime(string datetime, string year, string month, string day, string hour,
            string minute, string second, bool avoidCache, int depth)
        {
            this._datetime  = datetime;
            this._year      = year;
            this._month     = month;
            this._day       = day;
            this._hour      = hour;
            this._minute    = minute;
            this._second    = second;
            this._depth     = depth;
            this._avoidCache = avoidCache ;
        }

        #endregion

        #region General
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        /// <summary>
        /// Liest die angegebenen Variablenwerten aus der verknüpften Datums-Uhrzeit-Prozessvariable
        /// </summary>
        public override void Execute()
        {
            // Set first, because GetDateTimeItemValue and ReadValue prefix their log entries with
            // it.
            _systemInfo = "GetDateTime: ";
            // A null or empty DateTime ends the command before anything is read or written.
            if (String.IsNullOrEmpty( this._datetime ))
            {
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + " DateTime-Item not set");
                return;
            }

            try
            {
                // Tick 0 is midnight on 1 January of year 1. If the "@" lookup fails, no parts
                // are written out.
                DateTime dateTime = new DateTime(0);
                if (_datetime[0] != '@')
                {
                    try
                    {
                        // Convert.ToDateTime parses with the current culture, so the accepted text
                        // depends on the machine's settings; text it cannot parse is logged, and
                        // no part is written.
                        dateTime = Convert.ToDateTime(this._datetime);
                    }
                    catch
                    {
                        Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + " Srtng as DateTime-Value not valid");
                        return;
                    }
                }
                else
                {
                    // An invalid or non-date item stops here; the lookup has already logged it.
                    if (!GetDateTimeItemValue(this._datetime, out dateTime))
                        return;
                }

                // Parts go out in this fixed order. An invalid target only returns false and does
                // not stop the later parts, but an exception from a write jumps to the catch and
                // skips the rest. Example: a value at 14:05:09 sends 14, 5 and 9 to the hour,
                // minute and second targets.
                ReadValue(dateTime.Year, this._year);
                ReadValue(dateTime.Month, this._month);
                ReadValue(dateTime.Day, this._day);
                ReadValue(dateTime.Hour, this._hour);
                ReadValue(dateTime.Minute, this._minute);
                ReadValue(dateTime.Second, this._second);
            }
            catch
            {
                // Also catches the cast failure from GetDateTimeItemValue and any failure while
                // writing a part.
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + "undefined item error");
            }
        }

        /// <summary>
        /// Accepts only a valid item of type VT_DATE. The cast throws if the read returns null or a
        /// non-DateTime, and that exception reaches the catch in Execute.
        /// </summary>
        private bool GetDateTimeItemValue(string _datetime, out DateTime dateTime)
        {
            // Set at once, so the out parameter has a value on every return path, as C# requires.
            dateTime = new DateTime(0);
            // Every leading '@' is removed to get the item name that ItemInfo and AppService
            // expect.
            string firstItem = _datetime.TrimStart('@');
            ItemInfo tempVar = new ItemInfo(firstItem);
            if (tempVar.IsValid == false)
            {
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + ": item " + firstItem + " is invalid");
                return false;
            }

            // Only the item's declared type is checked here; the cast below then depends on the
            // value actually read.
            if (tempVar.DataType == DataTypes.VT_DATE)
            {
                dateTime = (DateTime)AppService.VWGet(firstItem, _avoidCache);
            }
            else
            {
                Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + ": The DataType of item "+firstItem + " is not valid");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes one date part to the target named by variable, and returns false for an empty
        /// name or an invalid '@' item, otherwise true.
        /// </summary>
        private bool ReadValue(int dateTimeValue, string variable)
        {
            if (String.IsNullOrEmpty(variable)) return false;
         
            if (variable[0] != '@')
            {
                Int32 iVal;
                CultureInfo ci = CultureInfo.InvariantCulture;
                NumberFormatInfo decimalFormat = ci.NumberFormat;
                bool erg = Int32.TryParse(variable, NumberStyles.Any, ci, out iVal);
                if (erg == true)
                {
                    variable = dateTimeValue.ToString();
                }
            }
            else
            {
                // The leading '@' marks are stripped, and the integer part is passed to
                // AppService.VWSet as it is, e.g. month 12 as 12.
                string firstItem = variable.TrimStart('@');
                ItemInfo tempVar = new ItemInfo(firstItem);
                if (tempVar.IsValid == false)
                {
                    Tools.EventLog.Log(EventSource.Client, EventCategory.ClientLogic, _systemInfo + ": item " + firstItem + " is invalid");
                    return false;
                }
                // Unlike the read of the DateTime item, this write does not take AvoidCache.
                AppService.VWSet(firstItem, dateTimeValue);
            }
            
            return true;
        }

        #region Properties
        [DefaultValue(""),
        Description("Name der zu lesenden Prozessvariablen"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string DateTime
        {
            get { return this._datetime; }
            set { this._datetime = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die das Jahr übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Year
        {
            get { return this._year; }
            set { this._year = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die der Monat übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Month
        {
            get { return this._month; }
            set { this._month = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die der Tag übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Day
        {
            get { return this._day; }
            set { this._day = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die die Stunde übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Hour
        {
            get { return this._hour; }
            set { this._hour = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die die Minute übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Minute
        {
            get { return this._minute; }
            set { this._minute = value; }
        }

        [DefaultValue(""),
        Description("Name einer Prozessvariablen, in die die Sekunde übertragen wird"),
        Editor(@"MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string Second
        {
            get { return this._second; }
            set { this._second = value; }
        }

        [DefaultValue(false),
        Description("")]
        public bool AvoidCache
        {
            // Affects only the '@' read of the DateTime item, not the writes of the parts.
            get { return this._avoidCache ; }
            set { this._avoidCache  = value; }
        }

        #endregion

        /// <summary>
        /// These defaults match the DefaultValue attributes: all names empty and the cache in use.
        /// </summary>
        private bool _avoidCache = false;
        private string _datetime = "", _year = "", _month = "", _day = "";
        private string _hour = "", _minute = "", _second = "";
        private string _systemInfo = "";

        /// <summary>
        /// Copies every setting, including the depth from the base Command, through the
        /// nine-argument constructor.
        /// </summary>
        public override object Clone()
        {
            return new GetDateTime(_datetime, _year ,_month ,_day, _hour, _minute, _second, _avoidCache, _depth);
        }
    }

    #region custom type converter
    /// <summary>
    /// Lets the designer serialize a GetDateTime as a call to its nine-argument constructor, using
    /// the current property values.
    /// </summary>
    class GetVariableCommandConverter : ExpandableObjectConverter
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
            if (destinationType == typeof(InstanceDescriptor) && value is GetDateTime)
            {
                GetDateTime cmd = (GetDateTime)value;
                Type type = value.GetType();
                // These nine parameter types must match the full constructor exactly; if the
                // lookup returns null, the base converter is used.
                ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), 
                    typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int) });
                if (ci != null)
                    return new InstanceDescriptor(ci, new object[] { cmd.DateTime, cmd.Year, cmd.Month, cmd.Day, cmd.Hour,
                        cmd.Minute, cmd.Second, cmd.AvoidCache, cmd.Depth });
            }
            // Every other destination type, and any value that is not a GetDateTime, is left to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
