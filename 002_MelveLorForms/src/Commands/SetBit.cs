/*
 * Sets one bit of a process variable to 1. Execute checks that a variable name is given and has
 * HelperClass.getBitNumber turn the BitNumber text into an integer index. It then calls
 * AppService.VWSetBit with true. Each failure is logged and the command returns without writing.
 * Name and BitNumber are stored as entered text and copied by Clone through the full constructor.
 */
using System;
using System.ComponentModel;
using MelveLor.Commands;
using MelveLor.Forms.Commands.Internal;
using MelveLor.DataAccess;
using static MelveLor.Tools;

namespace MelveLor.Forms.Commands
{
	[Description("Setzt ein Bit in einer Prozessvariablen auf den Wert \"1\"")]
	[TypeConverter(typeof(SetBitCommandConverter))]
	public class SetBit : Command
	{
		private bool _avoidCache = false;
		/// <summary>
		/// _bitNo defaults to "0", matching the DefaultValue on BitNumber, so an untouched command
		/// targets bit 0.
		/// </summary>
		private string _name = "", _bitNo = "0", _systemInfo = "";

		public SetBit()
		{
		}

		public SetBit(string name, string bitNo)
		{
			this._name = name;
			this._bitNo = bitNo;
		}

		public SetBit(string name, string bitNo, int depth)
		{
			this._name = name;
			this._bitNo = bitNo;
			this._depth = depth;
		}

		/// <summary>
		/// SetBitCommandConverter looks up exactly this (string, string, bool, int) signature for
		/// designer serialization.
		/// </summary>
		public SetBit(string name, string bitNo, bool avoidCache, int depth)
		{
			this._name = name;
			this._bitNo = bitNo;
			this._depth = depth;
			this._avoidCache = avoidCache;
		}

		public override void Dispose()
		{
			 base.Dispose();
		}

		public override void Execute()
		{
			// Reset on every run because the log messages below are prefixed with it.
			_systemInfo = "SetBit: ";
 	
			if(_name == "")
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " variable not set");
				return;
			}
			
			bool check = false;
			int bitno = 0;
			
			// _avoidCache is handed to getBitNumber here; this is the only place Execute uses it.
			check = HelperClass.getBitNumber(_bitNo, out bitno, _avoidCache);
			if(!check)
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " can't get BitNumber from variable");
				return;
      }
			
			// Exceptions from VWSetBit are caught and logged, so Execute itself does not throw for
			// an undefined variable.
			try
			{
				check = MelveLor.Services.AppService.VWSetBit(_name, bitno, true);
			}
			catch
			{
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + "undefined variable error");
			}
		}

		[Description("Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		[Description("0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. \'BitNumber\' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest")]
		[DefaultValue("0")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string BitNumber
		{
			set { _bitNo = value; }
			get { return _bitNo; }
		}

		[Description("0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. \'BitNumber\' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest")]
		[DefaultValue(false)]
		public bool AvoidCache
		{
			get { return _avoidCache; }
			set { _avoidCache = value; }
		}

		/// <summary>
		/// Passes name, bit number, AvoidCache and depth through the full constructor so the copy
		/// keeps every setting.
		/// </summary>
		public override object Clone()
		{
			return (object)new SetBit(_name, _bitNo,
										  _avoidCache, _depth);
		}
	}
}
