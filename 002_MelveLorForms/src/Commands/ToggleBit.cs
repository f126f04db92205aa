/*
 * Defines a command, set up in the designer, that inverts one bit of a process variable. Execute
 * resolves the bit index from BitNumber through HelperClass, reads the bit with VWGetBit and
 * writes its negation with VWSetBit. Failures are logged as warnings and not thrown. A companion
 * converter lets the designer persist the command as a call to the four-argument constructor,
 * which Clone also uses.
 */
using System;
using MelveLor.Commands;
using System.ComponentModel;
using System.Drawing.Design;
using MelveLor.Forms.Commands.Internal;

namespace MelveLor.Forms.Commands
{
	[Description("Setzt ein Bit in einer Prozessvariablen um")]
	[TypeConverter(typeof(ToggleBitCommandConverter))]
	public class ToggleBit : Command
	{

		#region Constructors

		public ToggleBit()
		{
		}

		public ToggleBit(string name, string bitNo)
		{
			_name = name;
			_bitNo = bitNo;
		}

		public ToggleBit(string name, string bitNo, int depth)
		{
			_name = name;
			_bitNo = bitNo;
			_depth = depth;
		}

		/// <summary>
		/// The converter and Clone both depend on this (string, string, bool, int) signature; if it
		/// changes, the converter falls back to base conversion.
		/// </summary>
		public ToggleBit(string name, string bitNo, bool voidCache, int depth)
		{
			_name = name;
			_bitNo = bitNo;
			_depth = depth;
			_avoidCache = voidCache;
		}

		#endregion

		#region IComponent Member

		public override void Dispose()
		{
			base.Dispose();
		}

		#endregion

		#region ICommand Member

		public override void Execute()
		{
			// The prefix is reset on every call and used only for the log messages below.
			_systemInfo = "ToggleBit: ";

			// An empty name stops execution before any bit lookup.
			if (_name == "")
			{
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, _systemInfo + " variable not set");
				return;
			}

			bool bError = false;
			int nBitNo = 0;

			// getBitNumber returns true on success, so the branch below is the failure path;
			// AvoidCache is passed on for resolving a variable-based bit number.
			bError = HelperClass.getBitNumber(_bitNo, out nBitNo, _avoidCache);
			if (!bError)
			{
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, _systemInfo + " can't get BitNumber from variable");
				return;
			}

			try
			{
				// The current bit is read first and its inverse is written back; for example, bit
				// 3 reading true is written as false.
				bool bBit = MelveLor.Services.AppService.VWGetBit(_name, nBitNo, _avoidCache);
				bError = MelveLor.Services.AppService.VWSetBit(_name, nBitNo, !bBit);
			}
			catch
			{
				// Any exception from the read or the write is logged here and not rethrown.
				MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ApplicationFramework, MelveLor.EventCategory.WarningMessage, _systemInfo + "undefined variable error");
			}
		}
		#endregion

		#region Properties

		[DefaultValue("")]
		[Description("Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Kept as a string so it can hold either a literal index such as "3" or the name of a
		/// variable that supplies the index.
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("0")]
		[Description("0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. 'BitNumber' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest")]
		public string BitNumber
		{
			get { return _bitNo; }
			set { _bitNo = value; }
		}

		[DefaultValue(false)]
		[Description("")]
		public bool AvoidCache
		{
			get { return _avoidCache; }
			set { _avoidCache = value; }
		}

		#endregion

		#region Private Members

		#region private data
		bool _avoidCache = false;
		string _name = "";
		string _bitNo = "0";
		string _systemInfo = "";
		#endregion
		#endregion

		/// <summary>
		/// Copies all four settings, including Depth, through the same constructor the converter
		/// uses.
		/// </summary>
		public override object Clone()
		{
			ToggleBit tb = new ToggleBit(_name, _bitNo, _avoidCache, _depth);
			return tb;
		}

	}

	internal class ToggleBitCommandConverter : ExpandableObjectConverter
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
			if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value is ToggleBit))
			{
				ToggleBit command = (ToggleBit)value;

				Type t = value.GetType();
				// The argument order must match the constructor: name, bit number, avoid-cache
				// flag, depth.
				System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(int) });
				if (ci != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { command.Name, command.BitNumber, command.AvoidCache, command.Depth });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
