/*
 * Writes a value into the process variable named by Name. A Value that is empty or does not start
 * with '@' is written as the literal string. A Value beginning with '@' names a source variable,
 * whose current value is read and copied across after both names pass an ItemInfo validity check.
 * Failures are logged and end the command without a write.
 */
using System;
using System.ComponentModel;
using MelveLor.Commands;
using MelveLor.DataAccess;
using static MelveLor.Tools;

namespace MelveLor.Forms.Commands
{
	[TypeConverter(typeof(SetVariableCommandConverter))]
	[Description("Setzt eine Prozessvariable auf den angegebenen Wert")]
	public class SetVariable : Command
	{
		private bool _avoidCache = false;
		/// <summary>
		/// _newValue defaults to "0", so a new command writes the string "0" unless Value is
		/// changed.
		/// </summary>
		private string _name = "", _newValue = "0", _systemInfo = "";
		public SetVariable()
		{
		}

		public SetVariable(string name, string val)
		{
			this._name = name;
			this._newValue = val;
		}

		public SetVariable(string name, string val, int depth)
		{
			this._name = name;
			this._newValue = val;
			this._depth = depth;
		}

		/// <summary>
		/// SetVariableCommandConverter reflects on this exact (string, string, bool, int)
		/// signature.
		/// </summary>
		public SetVariable(string name, string val, bool avoidCache, int depth)
		{
			this._name = name;
			this._newValue  = val;
			this._depth = depth;
			this._avoidCache = avoidCache;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public override void Execute()
		{
			_systemInfo = "SetVariable: ";
		
		 	if(_name == "")
		 	{
		 		EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + " item not set");
		 		return;
		 	}
						
		 	try
		 	{
				// IsNullOrEmpty is tested first so an empty Value is written as is rather than
				// throwing on _newValue[0].
				if(string.IsNullOrEmpty(_newValue) || _newValue[0] != '@')
				{
					MelveLor.Services.AppService.VWSet(_name, _newValue);
				}
				else
				{
					// Example: Value "@src" copies the current value of src into Name; "@@src"
					// does the same because TrimStart drops every leading '@'.
					string sourceItem = _newValue.TrimStart('@');
					ItemInfo destinationInfo = new ItemInfo(_name);
					ItemInfo sourceInfo = new ItemInfo(sourceItem);
					if(! destinationInfo.IsValid)
					{
						EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": destination item " + _name + " is invalid");
						return;
					}

					if(! sourceInfo.IsValid)
					{
						EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + ": source item " + sourceItem + " is invalid");
						return;
					}
					
					// _avoidCache affects only this read of the source variable.
					object sourceValue = MelveLor.Services.AppService.VWGet(sourceItem, _avoidCache);
					if(sourceValue == null)
					{
						EventLog.Log(EventSource.MelveLor, EventCategory.UndefinedObject, _systemInfo + "itemvalue is null");
						return;  
					}
					
					MelveLor.Services.AppService.VWSet(_name, sourceValue );  
				}
			}
			catch
			{
				// Any exception from VWGet or VWSet ends here as a log entry rather than reaching
				// the caller.
				EventLog.Log(EventSource.MelveLor, EventCategory.InvalidArgument, _systemInfo + "undefined item error");
			}
		}

		[Description("Name der Prozessvariablen")]
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		[Description("Fester Wert oder Name einer Prozessvariablen, deren Wert in die unter \'Name\' angegebene Variable geschrieben wird")]
		[DefaultValue("0")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string Value
		{
			set { _newValue = value; }
			get { return _newValue; }
		}

		[DefaultValue(false)]
		[Description("")]
		public bool AvoidCache
		{
			get { return _avoidCache; }
			set { _avoidCache = value; }
		}

		public override object Clone()
		{
			return (object)new SetVariable(_name, _newValue,
											   _avoidCache, _depth);
		}
	}
}
