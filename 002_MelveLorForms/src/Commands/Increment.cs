/*
 * Adds an amount to a process variable, either to a named variable or to the currently selected
 * input control, as a command in a form's command list. Execute picks the mode. With
 * IncrementFocusedValue set, it hands the amount to the selected VarIn or ExtendedSlider.
 * Otherwise IncrementVariable reads the target through AppService and adds the amount in the
 * target's own data type, and Execute writes the sum back. The amount is either fixed text or '@'
 * plus the name of a source variable, whose value is turned into text and parsed the same way.
 * IncrementCommandConverter lets the designer rebuild the command through its five-argument
 * constructor.
 */
using System;
using MelveLor.Commands;
using MelveLor.DataAccess;
using MelveLor.Services;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using MelveLor.Forms.Commands.Internal;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// In the named-variable mode, failures become event-log entries instead of exceptions, because
	/// that part of Execute runs inside a catch-all block.
	/// </summary>
	[TypeConverter(typeof(IncrementCommandConverter))]
	[Description("Inkrementiert (erhöht) den Wert der angegebenen Prozessvariablen")]
	public class Increment : Command
	{
		/// <summary>
		/// When true, Execute ignores _name and increments the selected control instead.
		/// </summary>
		private bool _focused = false;
		private bool _avoidCache = false;
		/// <summary>
		/// Target variable; it may only be empty when _focused is true.
		/// </summary>
		private string _name = "";
		/// <summary>
		/// Amount as text, default "1". It is a number parsed with en-US rules, a TimeSpan for date
		/// targets, or '@' followed by a source variable name.
		/// </summary>
		private string _newValue = "1";

		/// <summary>
		/// Log message prefix, assigned at the start of Execute before any message is written.
		/// </summary>
		private string _systemInfo = "";

		#region constructor/destructor
		public Increment()
		{
		}

        public Increment(string name, string val, bool focused)
		{
			_name = name;
			_newValue = val;
			_focused = focused;
		}
        public Increment(string name, string val, bool focused, int depth)
		{
			_name = name;
			_newValue = val;
			_focused = focused;
			_depth = depth;
		}

        /// <summary>
        /// The converter looks up this exact signature by reflection, so its parameter list and
        /// order must stay in step with ConvertTo.
        /// </summary>
        public Increment(string name, string val, bool focused, bool avoidCache, int depth)
        {
            _name = name;
            _newValue = val;
            _focused = focused;
            _depth = depth;
            _avoidCache = avoidCache;
        }

		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion

		/// <summary>
		/// Parses the amount text into the target's data type and returns the sum in valIncrement
		/// without writing it back. It returns false and logs for a data type outside the four
		/// families below, or for text that does not parse. Convert can also throw when the stored
		/// value does not fit, and Execute's catch handles that.
		/// </summary>
		bool IncrementVariable(string _name, string _newValue, out object valIncrement)
		{
			// A null read converts to zero in the Convert calls below, or to DateTime.MinValue for
			// dates.
			object val = AppService.VWGet(_name, _avoidCache);
			DataAccess.ItemInfo itemInfo = new DataAccess.ItemInfo(_name);
			// en-US (LCID 1033) fixes '.' as decimal separator and ',' as group separator whatever
			// the machine culture, so "1.5" always means one and a half.
			System.Globalization.CultureInfo cultureEn = new System.Globalization.CultureInfo(1033);
			System.Globalization.NumberFormatInfo numberFormatInfo = cultureEn.NumberFormat;

			switch (itemInfo.DataType)
			{
				// All signed integer types are widened to Int32 and summed there, so a VT_I1 or
				// VT_I2 target can be handed a sum beyond its own range.
				case DataTypes.VT_I1:
				case DataTypes.VT_I2:
				case DataTypes.VT_I4:
				case DataTypes.VT_INT:
					{
						int valInt = Convert.ToInt32(val);
						int valNew = 0;
						// NumberStyles.Any allows a sign, group separators and a decimal point. So
						// "-2" decrements and "1,000" adds 1000, but "1.5" fails because an
						// integer cannot hold the fraction.
						if (int.TryParse(_newValue, System.Globalization.NumberStyles.Any, cultureEn as System.IFormatProvider, out valNew) == true)
						{
							valInt = valInt + valNew;
							valIncrement = (object)valInt;
						}
						else
						{
							Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": " + _name + " - value can not be convert to DataType:" + itemInfo.DataType.ToString());
							valIncrement = null;
							return false;
						}

					}
					break;
				case DataTypes.VT_R4:
				case DataTypes.VT_R8:
					{
						// Example: stored 2.5 with amount "0.25" gives 2.75, returned boxed as a
						// double.
						double valFloat = Convert.ToDouble(val);
						double valNew = 0.0;
						if (Double.TryParse(_newValue, System.Globalization.NumberStyles.Any, cultureEn as System.IFormatProvider, out valNew) == true)
						{
							valFloat = valFloat + valNew;
							valIncrement = (object)valFloat;
						}
						else
						{
							Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": " + _name + " - value can not be convert to DataType:" + itemInfo.DataType.ToString());
							valIncrement = null;
							return false;
						}

					}
					break;
				case DataTypes.VT_UI1:
				case DataTypes.VT_UI2:
				case DataTypes.VT_UI4:
				case DataTypes.VT_UINT:
					{
						UInt32 valUInt32 = Convert.ToUInt32(val);
						UInt32 valNew = 0;
						// A negative amount such as "-1" fails here because it is not a valid
						// UInt32, so unsigned targets cannot be decremented this way.
						if (UInt32.TryParse(_newValue, System.Globalization.NumberStyles.Any, cultureEn as System.IFormatProvider, out valNew) == true)
						{
							// In C#'s default unchecked context the sum wraps past UInt32.MaxValue
							// instead of throwing.
							valUInt32 = valUInt32 + valNew;
							valIncrement = (object)valUInt32;
						}
						else
						{
							Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": " + _name + " - value can not be convert to DataType:" + itemInfo.DataType.ToString());
							valIncrement = null;
							return false;
						}

					}
					break;
				case DataTypes.VT_DATE:
					{
						DateTime valDateTime = Convert.ToDateTime(val);
						TimeSpan valNew = new TimeSpan();
						// Parsed with the current culture, unlike the numeric cases: "01:30:00"
						// adds an hour and a half, and a plain "1" adds one day.
						if (TimeSpan.TryParse(_newValue, out valNew) == true)
						{
							valDateTime = valDateTime.AddTicks(valNew.Ticks);
							valIncrement = (object)valDateTime;
						}
						else
						{
							Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": " + _name + " - value can not be convert to DataType:" + itemInfo.DataType.ToString());
							valIncrement = null;
							return false;
						}

					}
					break;
				default:
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": variable " + _name + " is not incrementable. DataType:" + itemInfo.DataType.ToString());
						valIncrement = null;
						return false;

					}
			}

			// Each successful case stores a boxed, non-null value, so this yields true exactly
			// when a case above completed.
			if (valIncrement != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Runs the command once. The mode depends first on _focused, then on whether the amount
		/// text starts with '@'.
		/// </summary>
		public override void Execute()
		{
			_systemInfo = "Increment: ";

			if (_name == "" && _focused == false)
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " variable not set");
				return;
			}

			if (_focused == true)
			{
				// kein Name angegeben, Inkrement auf das momentan selektierte Steuerelement anwenden
				// A fixed amount is parsed with culture 1033, as in the other modes, and '@name'
				// takes the amount from that variable.
				double _inc;
				if (!HelperClass.getAmount(_newValue, _avoidCache, out _inc))
				{
					Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " value can not be converted");
					return;
				}

				// VarIn is checked before ExtendedSlider, so if both report a selection, only the
				// VarIn is incremented.
				if (VarIn.SelectedVarIn != null)
				{
					VarIn.SelectedVarIn.Increment(_inc);
					return;
				}
				if (ExtendedSlider.SelectedExtendedSlider != null)
				{
					ExtendedSlider.SelectedExtendedSlider.Increment(_inc);
					return;
				}

				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " no Control selected");
				return;
			}

			// The catch below covers only the named-variable path; exceptions from reads,
			// conversions or writes end there as one log entry.
			bool success = false;
			try
			{
                // An empty Value makes this index throw, and the catch turns that into the generic
                // log entry.
                if (_newValue[0] != '@')
                {
                    // not a variable
                    object valObject = null;
                    // The write below runs only when the calculation both succeeded and produced a
                    // value; otherwise the variable keeps its old value.
                    success = IncrementVariable(_name, _newValue, out valObject);
                    if (valObject != null)
                    {
                        if (success)
                        {
                            success = AppService.VWSet(_name, valObject);
                        }
                    }
                    return;
                }
				else
				{
                    // new value is a variable
					string newVar = _newValue.TrimStart('@');

					// Unlike the fixed-amount path, this path checks both the target name and the
					// source name before reading any value.
					DataAccess.ItemInfo itemInfoTargetVar = new DataAccess.ItemInfo(_name);
					DataAccess.ItemInfo itemInfoIncVar = new DataAccess.ItemInfo(newVar);
					if (!(itemInfoTargetVar.IsValid))
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": destination variable " + _name + " is invalid");
						return;
					}
					if (!(itemInfoIncVar.IsValid))
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + ": source variable " + newVar + " is invalid");
						return;
					}


					// Stops with a log entry when the source variable currently holds no value.
					object valTargetVar = AppService.VWGet(newVar, _avoidCache);
					if (valTargetVar == null)
					{
						Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.DataAccess, _systemInfo + "variable value is null");
						return;
					}


					object valIncrement = null;
					object val = null;
                    success = HelperClass.getValue(_newValue, out val, _avoidCache);
					if (success)
					{
						// The source value is turned back into text so that the same typed parsing
						// as for fixed amounts applies. That parsing uses culture 1033, so the text
						// is made with the invariant culture, not the current one.
						success = IncrementVariable(_name, Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture), out valIncrement);
					}
                    if (valIncrement != null)
                    {
                        if (success)
                        {
                            success = AppService.VWSet(_name, valIncrement);
                        }
                    }
				}
			}
			catch
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + "undefined variable error");
				return;
			}
		}

		#region properties

		/// <summary>
		/// Gets or sets the name of the process variable.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Name der Prozessvariablen, deren Wert inkrementiert werden soll")]
		[DefaultValue("")]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        [DefaultValue("1")]
        [Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [Description("Fester Wert oder Name einer Prozessvariablen, deren Wert auf die zu inkrementierende Variable addiert wird")]
        public string Value
        {
            get
            {
                return _newValue;
            }
            set
            {
                _newValue = value;
            }
        }
		

		[DefaultValue(false)]
		[Description("False: Die in \"Name\" angegebene Variable wird inkrementiert\nTrue: Die in Name angegebene Variable hat keine Funktion. Stattdessen wird die Variable im Steuerelementes inkrementiert, das aktuell den Eingabefokus hat. Mit dieser Funktion lässt sich eine Maske mit mehreren Eingabesteuerelementen bauen, die über eine Schaltfläche inkrementiert werden")]
		public bool IncrementFocusedValue
		{
			set
			{
				_focused = value;
			}
			get
			{
				return _focused;
			}
		}

		/// <summary>
		/// Passed with every read this command makes, both directly to AppService.VWGet and through
		/// HelperClass.
		/// </summary>
		[Description("")]
		[DefaultValue(false)]
		public bool AvoidCache
		{
			set
			{
				_avoidCache = value;
			}
			get
			{
				return _avoidCache;
			}
		}

		#endregion

		/// <summary>
		/// Copies all five settings, including the inherited depth, through the same constructor
		/// the converter uses.
		/// </summary>
		public override object Clone()
		{
			Increment command = new Increment(_name, _newValue, _focused, _avoidCache, _depth);
			return command;
		}

	}

	/// <summary>
	/// Lets the forms designer serialize an Increment as a single constructor call.
	/// </summary>
	internal class IncrementCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}


		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is Increment)
			{

				Increment option = (Increment)value;
				// Looks up the (string, string, bool, bool, int) constructor. If that signature no
				// longer exists, the lookup returns null and the base converter's result is used
				// instead.
				ConstructorInfo constructor = value.GetType().GetConstructor(
					new Type[] {
						typeof(string),
						typeof(string),
						typeof(bool),
						typeof(bool),
						typeof(int)
					}
				);

				if (constructor != null)
				{
					// Argument order must match the constructor parameters: name, value, focused,
					// avoidCache, depth.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object[]{
							option.Name,
							option.Value,
							option.IncrementFocusedValue,
							option.AvoidCache,
							option.Depth
						});
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}	
}
