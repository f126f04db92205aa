/*
 * Changes selected parts of a date/time process variable. Execute requires DateTime to be an
 * '@'-prefixed name. GetDateTimeItem checks that the variable is valid and of type VT_DATE and
 * returns an Item for it. The current value is rebuilt part by part with WriteValue, assigned back
 * and the Item disposed. Year, Month, Day, Hour, Minute and Second are each optional: an empty one
 * leaves that part unchanged, while a literal or '@'-prefixed variable supplies an integer for it.
 */
using System;
using System.ComponentModel;
using MelveLor.Commands;
using MelveLor.DataAccess;
using static MelveLor.Tools;

namespace MelveLor.Forms.Commands
{
	[TypeConverter(typeof(SetDateTimeCommandConverter))]
	[Description("Setzt den Wert einer Prozessvariablen mit einem Datums-/Uhrzeitwert")]
	public class SetDateTime : Command
	{
		private bool _avoidCache = false;
		private string _datetime = "", _year = "", _month = "", _day = "", _hour = "", _minute = "", _second = "", _systemInfo = "";
		public SetDateTime()
		{
		}

		public SetDateTime(string datetime, string year, string month, string day, string hour, string minute, string second, int depth)
		{
			this._datetime = datetime;
			this._year = year;
			this._month = month;
			this._day = day;
			this._hour = hour;
			this._minute = minute;
			this._second = second;
			this._depth = depth;
		}

		/// <summary>
		/// SetDateTimeCommandConverter looks for this (seven strings, bool, int) signature; the
		/// other constructor leaves AvoidCache false.
		/// </summary>
		public SetDateTime(string datetime, string year, string month, string day, string hour, string minute, string second, bool avoidCache, int depth)
		{
			this._datetime = datetime;
			this._year = year;
			this._month = month;
			this._day = day;
			this._hour = hour;
			this._minute = minute;
			this._second = second;
			this._avoidCache = avoidCache;
			this._depth = depth;
		}

		public override void Dispose()
		{
			 base.Dispose();
		}

		public override void Execute()
		{
			 _systemInfo = "SetDateTime: ";
			 if(string.IsNullOrEmpty(_datetime))
			 {
			 	EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " DateTime-Item not set");
			 	return;
			 }
			 
			 try
			 {
			 	Item dateTime = null;
			 	// A literal target is rejected; only a named variable can be rebuilt and written
			 	// back.
			 	if(_datetime[0] != '@')
			 	{
			 		EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " DateTime is not a Item");
			 		return;
			 	}
			 
			 	bool check = GetDateTimeItem(_datetime, out dateTime);
			 	if(!check)
			 	{
			 		EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " can't get valid Value from DateTimeItem " + _datetime);
			 		return;
			 	}

			 	// The cast relies on the VT_DATE check in GetDateTimeItem; an InvalidCastException
			 	// lands in the catch below.
			 	DateTime value = (DateTime)dateTime.Value;
			 	// The year is applied first and the day after the month, so every step builds a
			 	// DateTime from the value already adjusted. A given day is also applied before the
			 	// year and month, so a new month shorter than the old day does not fail.
			 	WriteValue(ref value, _day, DateTimeValues.day);
			 	// Example: stored 31 Jan, Month "2", Day "15". The first day step gives 15 Jan,
			 	// the month step 15 Feb, and the second day step keeps 15 Feb. Without the first
			 	// day step, 31 Feb would throw inside WriteValue, the month would stay January and
			 	// the result would be 15 Jan.
			 	WriteValue(ref value, _year, DateTimeValues.year);
			 	WriteValue(ref value, _month, DateTimeValues.month);
			 	WriteValue(ref value, _day, DateTimeValues.day);
			 	WriteValue(ref value, _hour, DateTimeValues.hour);
			 	WriteValue(ref value, _minute, DateTimeValues.minute);
			 	WriteValue(ref value, _second, DateTimeValues.second);
			 	// An exception escaping WriteValue, such as from Convert.ToInt32 on a variable's
			 	// value, skips this write, so the variable keeps its old value.
			 	dateTime.Value = value;
			 	dateTime.Dispose();
			 }
			 catch
			 {
			 	EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + "Execute function error");
			 }
		}

		/// <summary>
		/// Returns true with a new Item named after the variable only when the name is valid and
		/// its data type is VT_DATE. Otherwise it logs, returns false and leaves dateTime null.
		/// TrimStart removes every leading '@'. The parameter shadows the field of the same name.
		/// </summary>
		private bool GetDateTimeItem(string _datetime, out Item dateTime)
		{
			 dateTime = null;
			 string item = _datetime.TrimStart('@');
			 ItemInfo info = new ItemInfo(item);
			 if(! info.IsValid)
			 {
			 	EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": item " + item + " is invalid");
			 	return false;
			 }
					
			 if(info.DataType == DataTypes.VT_DATE)
			 {
			 	dateTime = new Item();
			 	dateTime.Name = item;
			 }
			 else
			 {
			 	EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": The DataType of Item " + item + " is not valid");
			 	return false;
			 }
			 return true;
		}

		private enum DateTimeValues
		{
			 year,
			 month,
			 day,
			 hour,
			 minute,
			 second
		}

		/// <summary>
		/// Replaces one component of dateTime with an integer taken from variable. It returns false
		/// without touching dateTime when variable is empty, fails to parse or names an invalid
		/// variable. An out-of-range result from the DateTime constructor is logged, leaves
		/// dateTime unchanged and still returns true. Execute does not read the return value.
		/// </summary>
		private bool WriteValue(ref DateTime dateTime, string variable, DateTimeValues position)
		{
			 if(string.IsNullOrEmpty(variable)) return false;
			
			 int value = 0;
			 string itemStr = "";
			 if(variable[0] != '@')
			 {
			 	System.Globalization.NumberFormatInfo usa = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
			 	// Text that does not parse as an Int32 under the invariant culture returns false
			 	// and leaves that part as it was.
			 	bool check = Int32.TryParse(variable, System.Globalization.NumberStyles.Any, usa, out value);
			 	if(!check ) return false;
			 }
			 else
			 {
			 	itemStr = variable.TrimStart('@');
			 	ItemInfo info = new ItemInfo(itemStr);
			 	if(! info.IsValid)
			 	{
			 		EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": item " + itemStr + " is invalid");
			 		return false;
			 	}

			 	// Convert.ToInt32 turns a null value into 0, which the DateTime constructor
			 	// rejects for year, month and day but accepts for hour, minute and second. A value
			 	// that cannot be converted throws here, outside the try, and ends Execute in its
			 	// catch.
			 	value = Convert.ToInt32(MelveLor.Services.AppService.VWGet(itemStr, _avoidCache));
			 }

			 try
			 {
			 	// Each case rebuilds from whole seconds, so any step that runs drops the fraction
			 	// of a second and yields DateTimeKind.Unspecified. Valid ranges are year 1–9999,
			 	// month 1–12, day within the month, hour 0–23, minute and second 0–59.
			 	switch (position)
			 	{
			 		case DateTimeValues.day :
			 			dateTime = new DateTime(dateTime.Year, dateTime.Month, value, dateTime.Hour, dateTime.Minute, dateTime.Second);
			 			break;
						case DateTimeValues.month :
							dateTime = new DateTime(dateTime.Year, value, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
			 			break;
			 		case DateTimeValues.year :
			 			dateTime = new DateTime(value, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
			 			break;
			 		case DateTimeValues.hour :
			 			dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, value, dateTime.Minute, dateTime.Second);
			 			break;
			 		case DateTimeValues.minute :
			 			dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, value, dateTime.Second);
			 			break;
			 		case DateTimeValues.second :
			 			dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, value);
			 			break;
			 	}
			 }
			 catch(Exception e)
			 {
			 	EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": Value " + position.ToString() + ":\'" + value.ToString() + "\' is invalid" + itemStr + " is invalid. " + e.Message);
			 }
			
			 return true;
		}

		[Description("Name der zu setzenden Prozessvariablen")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string DateTime
		{
			set { _datetime = value; }
			get { return _datetime; }
		}

		[Description("Angabe des Jahres (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Year
		{
			set { _year = value; }
			get { return _year; }
		}

		[Description("Angabe des Monats (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Month
		{
			set { _month = value; }
			get { return _month; }
		}

		[Description("Angabe des Tages (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Day
		{
			set { _day = value; }
			get { return _day; }
		}

		[Description("Angabe der Stunde (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Hour
		{
			set { _hour = value; }
			get { return _hour; }
		}

		[Description("Angabe der  Minute (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Minute
		{
			set { _minute = value; }
			get { return _minute; }
		}

		[Description("Angabe der Sekunde (Konstant oder Name einer Prozessvariablen)")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Second
		{
			set { _second = value; }
			get { return _second; }
		}

		[DefaultValue(false)]
		[Description("")]
		public bool AvoidCache
		{
			get { return _avoidCache; }
			set { _avoidCache = value; }
		}

		/// <summary>
		/// Passes every field, including AvoidCache and depth, through the full constructor.
		/// </summary>
		public override object Clone()
		{
			return (object)new SetDateTime(_datetime, _year, _month, _day, _hour, _minute, _second,
											   _avoidCache, _depth);
		}
	}
}
