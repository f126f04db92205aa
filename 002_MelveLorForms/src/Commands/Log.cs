/*
 * Defines a command that writes a log event identified by a category and an event name, plus a
 * converter that lets the designer serialize it through the constructor taking event, category and
 * depth. Execute passes the current category and event strings and the local time to the log
 * manager. The private getValue helper resolves a parameter string either as a literal value or,
 * when it starts with '@', as the current value of a named item read through the application
 * service, reporting success through its return value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Diagnostics;

namespace MelveLor.Forms.Commands
{
	internal class LogCommandConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if( destinationType == typeof( InstanceDescriptor ) )
			{
				return true;
			}
			return base.CanConvertTo( context, destinationType );
		}

		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if( destinationType == typeof( InstanceDescriptor ) && value is Log )
			{
				Log cmd = ( Log )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				// The serialized form carries only the event, the category and the depth; log text
				// and the two parameters are not part of the descriptor.
				ci = type.GetConstructor( new Type[] { typeof( string ), typeof( string ), typeof( int ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.Event, cmd.Category, cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	/// <summary>
	/// Protokollkommando, zum Schreiben benutzerdefinierter Protokollereignisse
	/// </summary>
	
	#region class Log
	[TypeConverterAttribute(typeof( LogCommandConverter ))]
	[Description( "Schreibt ein selbst definiertes Protokollereignis in die Protokolldatenbanken" )]
	public class Log : MelveLor.Commands.Command
	{
		#region Fields

		private string _systemInfo = "";
		
		// standard value settings
		// should be kept in the code for backward compatibility
		private string _logText = "";
		private string _category = "";
		private string _event = "";
		private string _param1 = "";
		private string _param2 = "";

		#endregion

		#region Construction

		public Log()
		{
		}

		/// <summary>
		/// The first argument is stored as the event and the second as the category, which is the
		/// reverse of the Category-then-Event order of the properties below.
		/// </summary>
		public Log( string eventSource, string eventCategory, string logText, string param1, string param2 )
		{
			_logText = logText;
			_category = eventCategory;
			_event = eventSource;
			_param1 = param1;
			_param2 = param2;
		}

		public Log( string eventSource, string eventCategory, string logText, string param1, string param2, int depth )
		{
			_logText = logText;
			_category = eventCategory;
			_event = eventSource;
			_param1 = param1;
			_param2 = param2;
			_depth = depth;
		}

		public Log( string eventSource, string eventCategory, int depth )
		{
			_category = eventCategory;
			_event = eventSource;
			_depth = depth;
		}

		#endregion

		#region API

		public override void Dispose()
		{
			base.Dispose();
		}

		bool getValue( string parameter, out object value )
		{
			bool bOk = false;
			value = "";
			_systemInfo = "Log: ";
			try
			{
				if( parameter[ 0 ] != '@' ) // direkter Wert
				{
					value = parameter;
					bOk = true;
				}
				else
				{
					// TrimStart removes every leading '@', so both "@Temp" and "@@Temp" look up
					// the item "Temp".
					string ItemName = parameter.TrimStart( new char[] { '@' } );
					// Itemname wird für SetItem übernommen
					MelveLor.DataAccess.ItemInfo ii = new MelveLor.DataAccess.ItemInfo( ItemName );
					if( !ii.IsValid )
					{
						Tools.EventLog.Log( EventSource.Condition, EventCategory.System, _systemInfo + ": item " + ItemName + " is invalid" );
						return false;
					}
					Object val = MelveLor.Services.AppService.VWGet( ItemName );
					if( val == null )
					{
						Tools.EventLog.Log( EventSource.Condition, EventCategory.DataAccess, _systemInfo + "Item: " + ItemName + " itemvalue is null" );
						return false;
					}
					value = val;
					bOk = true;
				}
			}
			catch
			{
				bOk = false;
			}
			return bOk;
		}



		public override void Execute()
		{
			// DateTime.Now gives the local time at the moment of execution, not the time the
			// command was configured.
			MelveLor.Logbook.LogManager.Log( _category, _event, DateTime.Now );
		}

		[DefaultValue( EventCategory.None )]
		[Description( "Name der Kategorie, die das zu schreibende Ereignis beinhaltet" )]
		public string Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}

		[DefaultValue( EventSource.Unknown )]
		[Description( "Name des Ereignisses, das in die Protokolldatei geschrieben werden soll" )]
		public string Event
		{
			get
			{
				return _event;
			}
			set
			{
				_event = value;
			}
		}
		#endregion

		#region ICloneable

		public override object Clone()
		{
			// The copy keeps only event, category and depth, matching exactly what the converter
			// serializes.
			return new Log( _event, _category, _depth );
		}

		#endregion
	}
	#endregion class Log
}
