/*
 * Marks the end of an If block as a condition that always evaluates to true, so reaching it is
 * neutral for whatever result the condition sequence has built up. Its converter serializes it
 * through the depth-only constructor. Clone keeps only the depth, and ToString shows End If
 * indented by three spaces per depth level, lining it up with the If and Else lines of the same
 * depth.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Text;

namespace MelveLor.Commands
{
	internal class EndConditionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is EndCondition )
			{
				EndCondition cmd = ( EndCondition )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				// Depth is the only state of this command, so the public int constructor is enough
				// to recreate it.
				ci = type.GetConstructor( new Type[] { typeof( int ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
	/// <summary>
	/// Repräsentation des EndIf-Endes einer IfCondition
	/// </summary>
	[TypeConverterAttribute(typeof(EndConditionConverter))]
	public class EndCondition : Condition
	{
		#region Construction
		public EndCondition()
		{
		}

		public EndCondition( int depth )
		{
			_depth = depth;
		}

		#endregion

		#region ICloneable

		public override object Clone()
		{
			return new EndCondition( _depth );
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// Depth 3 gives nine spaces before "End If", the same indent an IfCondition of depth 3
			// uses.
			for( int i = 0 ; i < Depth ; i++ )
			{
				builder.Append( "   " );
			}
			builder.Append( "End If" );
			return builder.ToString();
		}

		#endregion

		#region Methods to overwrite

		/// <summary>
		/// Die Methode Evaluate eines EndIf-Kommandos wird immer ausgewertet.
		/// Von außen soll dies auf True zurück geben und dann keine Auswirkung auf
		/// die weitere Bearbeitung der Steuerkommandos haben
		/// </summary>
		public override bool Evaluate()
		{
			return true;
		}

		#endregion
	}
}
