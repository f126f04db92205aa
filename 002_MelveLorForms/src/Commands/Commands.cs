/*
 * Defines two commands that take no settings beyond their depth, each paired with a type converter
 * that lets a designer serialize the command as a call to its constructor taking only the depth.
 * Executing ExitRemoteAccessManager only sets its status prefix. Executing HideMouseCursor hides
 * the Windows Forms cursor and writes an event log entry if that call throws. Clone on both
 * rebuilds the command from its depth alone, the same single value the converter emits, so a copy
 * and a serialized instance carry the same state.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace MelveLor.Forms.Commands
{
	#region class ExitRemoteAccessManager

	/// <summary>
	/// CanConvertTo claims InstanceDescriptor support for any value, but ConvertTo only builds one
	/// for an ExitRemoteAccessManager. The constructor is looked up on the runtime type, and
	/// reflection does not return inherited constructors, so a derived command without its own
	/// public int constructor falls back to the base conversion.
	/// </summary>
	internal class ExitRemoteAccessManagerCommandConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is ExitRemoteAccessManager )
			{
				ExitRemoteAccessManager cmd = ( ExitRemoteAccessManager )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				ci = type.GetConstructor( new Type[] { typeof( int ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	[Description( "" )]
	[TypeConverterAttribute(typeof( ExitRemoteAccessManagerCommandConverter ))]
	public class ExitRemoteAccessManager : MelveLor.Commands.Command
	{
		#region Construction
		public ExitRemoteAccessManager()
		{
		}

		public ExitRemoteAccessManager( int depth )
		{
			_depth = depth;
		}

		#endregion

		#region Fields

		private string _systemInfo = "";
		#endregion

		public override void Dispose()
		{
			base.Dispose();
		}

		public override void Execute()
		{
			_systemInfo = "ExitRemoteAccessManager: ";
		}

		#region ICloneable

		public override object Clone()
		{
			return new ExitRemoteAccessManager( _depth );
		}

		#endregion
	}
	#endregion class ExitRemoteAccessManager

	#region class HideMouseCursor

	internal class HideMouseCursorCommandConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is HideMouseCursor )
			{
				HideMouseCursor cmd = ( HideMouseCursor )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				// Same lookup as above: a descriptor is produced only when the runtime type
				// declares a public constructor taking one int.
				ci = type.GetConstructor( new Type[] { typeof( int ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	[Description( "Blendet den Mauszeiger aus dem Bildschirmbereich der Applikation aus" )]
	[TypeConverterAttribute(typeof( HideMouseCursorCommandConverter ))]
	public class HideMouseCursor : MelveLor.Commands.Command
	{
		#region Construction
		public HideMouseCursor()
		{
		}

		public HideMouseCursor( int depth )
		{
			_depth = depth;
		}

		#endregion

		#region Fields

		private string _systemInfo = "";
		#endregion

		public override void Dispose()
		{
			base.Dispose();
		}

		public override void Execute()
		{
			_systemInfo = "HideMouseCursor: ";
			try
			{
				System.Windows.Forms.Cursor.Hide();	
			}
			catch
			{
				// Any exception from hiding the cursor is caught here and logged with the command
				// prefix, so a failed Cursor.Hide does not propagate out of Execute.
				Tools.EventLog.Log( EventSource.Condition, EventCategory.System, _systemInfo + "undefined error" );
			}
		}

		#region ICloneable

		public override object Clone()
		{
			return new HideMouseCursor( _depth );
		}

		#endregion
	}
	#endregion class HideMouseCursor
}
