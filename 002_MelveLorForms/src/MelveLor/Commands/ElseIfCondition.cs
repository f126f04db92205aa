/*
 * Represents an ElseIf branch as a subclass of IfCondition, so evaluation, the operand properties
 * and the concatenation list are inherited unchanged, and only construction, cloning,
 * serialization and display are defined here. The converter serializes the main expression, the
 * concatenation collection and the depth through the three-argument constructor. Clone deep-copies
 * the expression and every concatenated expression. ToString renders an indented ElseIf line.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Text;

namespace MelveLor.Commands
{
	internal class ElseIfConditionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is ElseIfCondition )
			{
				ElseIfCondition cmd = ( ElseIfCondition )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				ci = type.GetConstructor( new Type[] { typeof( Expression ), typeof( ExpressionCollection ), typeof( int ) } );
				if( ci != null )
				{
					// The converter reads the field _expression, which it can reach because the
					// field is protected internal; IfCondition exposes only the operands, not the
					// whole expression, as properties.
					return new InstanceDescriptor( ci, new object[] { cmd._expression, cmd.Concatenations, cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	/// <summary>
	/// Ableitung von IfCondition zur Verwendung im Rahmen von Elseif-Kommandos
	/// </summary>
	[TypeConverterAttribute(typeof(ElseIfConditionConverter))]
	public class ElseIfCondition : IfCondition
	{
		#region Construction
		public ElseIfCondition()
		{
		}

		public ElseIfCondition( Expression expression, ExpressionCollection concatenations )
		{
			_expression = expression;
			_concatenations = concatenations;
		}

		public ElseIfCondition( Expression expression, ExpressionCollection concatenations, int depth )
		{
			_expression = expression;
			_concatenations = concatenations;
			_depth = depth;
		}

		/// <summary>
		/// The concatenations stay the empty collection created by the IfCondition field
		/// initializer.
		/// </summary>
		public ElseIfCondition( Expression expression, int depth )
		{
			_expression = expression;
			_depth = depth;
		}

		#endregion

		#region ICloneable

		public override object Clone()
		{
			// Both _expression and _concatenations must be non-null here, because Clone is called
			// on each of them.
			return new ElseIfCondition( (Expression)_expression.Clone(), (ExpressionCollection)_concatenations.Clone(), _depth );
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			for( int i = 0 ; i < Depth ; i++ )
			{
				builder.Append( "   " );
			}
			// With expression "a = 1" and one And concatenation "b > 2", depth 1 gives "   ElseIf
			// a = 1 And b > 2 Then"; with no concatenations it gives "   ElseIf a = 1 Then".
			builder.AppendFormat( "ElseIf {0} {1}Then",
				_expression, _concatenations
				);
			return builder.ToString();
		}

		#endregion

	}

}
