/*
 * Clears one bit of a process variable. Execute checks that a variable name is set and resolves
 * the bit index from the BitNumber text through HelperClass.getBitNumber. It then asks AppService
 * to set that bit to false. A failed bit lookup or a throwing write ends in an event-log entry.
 * ResetBitCommandConverter lets the designer rebuild the command through its four-argument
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
	[TypeConverter(typeof(ResetBitCommandConverter))]
	[Description("Setzt ein Bit in einer Prozessvariablen auf den Wert \"0\"")]
	public class ResetBit : Command
	{
		#region properties

		private bool _avoidCache = false;

		private string _name = "";
		/// <summary>
		/// Bit index as text, default "0", resolved by HelperClass.getBitNumber with the AvoidCache
		/// setting.
		/// </summary>
		private string _bitNo = "0";

		private string _systemInfo = "";

		#endregion

		#region constructor/destructor
		public ResetBit()
		{
		}

		public ResetBit(string name, string bitNo)
		{
			_name = name;
			_bitNo = bitNo;
		}

		public ResetBit(string name, string bitNo, int depth)
		{
			_name = name;
			_bitNo = bitNo;
			_depth = depth;
		}

        /// <summary>
        /// The converter looks up this signature by reflection, so keep parameter order and types
        /// in step with ConvertTo.
        /// </summary>
        public ResetBit(string name, string bitNo, bool avoidCache, int depth)
        {
            _name = name;
            _bitNo = bitNo;
            _depth = depth;
			_avoidCache = avoidCache;
        }

		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion

		public override void Execute()
		{
			_systemInfo = "ResetBit: ";
			if (_name == "")
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " variable not set");
				return;
			}

			bool success = false;

			int bitNo = 0;
			// The index is resolved before any write, so a bit number that cannot be resolved
			// leaves the variable untouched.
			success = HelperClass.getBitNumber(_bitNo, out bitNo, _avoidCache);
			if (success == false)
			{
				Tools.EventLog.Log(EventSource.CsScriptEngine, EventCategory.Coding, _systemInfo + " can't get BitNumber from variable");
				return;
			}

			try
			{
                // Only this write is inside the try; any exception it throws is caught below and
                // logged.
                success = AppService.VWSetBit(_name, bitNo, false);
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
		[DefaultValue("")]
		[Description("Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist")]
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

		[Description("0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. 'BitNumber' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest")]
        [Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [DefaultValue("0")]
		public string BitNumber
		{
			set
			{
				_bitNo = value;
			}
			get
			{
				return _bitNo;
			}
		}

		[DefaultValue(false)]
		[Description("")]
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
		/// Copies name, bit number, cache flag and inherited depth through the constructor the
		/// converter uses.
		/// </summary>
		public override object Clone()
		{
			ResetBit command = new ResetBit(_name, _bitNo, _avoidCache, _depth);
			return command;
		}

	}

	class ResetBitCommandConverter : ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ResetBit)
			{
				ResetBit option = (ResetBit)value;
				// If the (string, string, bool, bool, int) overload were used here instead, the
				// lookup would return null and the base result would be returned. The array must
				// list exactly the four-argument signature.
				ConstructorInfo constructor = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(int) });
				if (constructor != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor,
						new object[] { option.Name, option.BitNumber, option.AvoidCache, option.Depth });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
