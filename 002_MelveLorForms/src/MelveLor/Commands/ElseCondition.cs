/*
 * Represents the Else branch of an If block as a condition whose Evaluate returns true, unlike the
 * base Condition, which returns false. Its converter serializes it through the depth-only
 * constructor. Clone copies just the depth, and ToString renders the word Else indented by three
 * spaces per depth level.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Text;

namespace MelveLor.Commands
{
	internal class ElseConditionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is ElseCondition )
			{
				ElseCondition cmd = ( ElseCondition )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				// Depth is the only state of this command, so the int constructor is all the
				// designer needs to recreate it.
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
	/// Repräsentation des Else-Zweiges einer IfCondition
	/// </summary>
	[TypeConverterAttribute(typeof(ElseConditionConverter))]
	public class ElseCondition : Condition
	{
		#region Construction
		public ElseCondition()
		{
		}

		public ElseCondition( int depth )
		{
			_depth = depth;
		}

		#endregion

		#region ICloneable

		public override object Clone()
		{
			return new ElseCondition( _depth );
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// The indent is three spaces per level: depth 2 yields six spaces before "Else", and a
			// depth of zero or less yields none.
			for( int i = 0 ; i < Depth ; i++ )
			{
				builder.Append( "   " );
			}
			builder.Append( "Else" );
			return builder.ToString();
		}

		#endregion

		#region Methods to overwrite

		/// <summary>
		/// Die Methode Evaluate eines ElseCommands wird immer ausgewertet
		/// </summary>
		public override bool Evaluate()
		{
			return true;
		}
		#endregion
	}
}
