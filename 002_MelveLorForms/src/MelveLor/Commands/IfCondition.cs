/*
 * Represents an If command as a main Expression plus a collection of concatenated expressions,
 * each with its own And/Or operator. Evaluate computes the main expression first and feeds its
 * result into the collection's left-to-right fold, so the whole condition reads as ((main op1 e1)
 * op2 e2) and so on. The operand and operator properties forward to the main expression so the
 * designer can edit it directly, while Concatenations is serialized by content. The converter and
 * Clone both rebuild the command from the expression, the concatenations and the depth.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;
using System.Text;

namespace MelveLor.Commands
{
	internal class IfConditionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is IfCondition )
			{
				IfCondition cmd = ( IfCondition )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				ci = type.GetConstructor( new Type[] { typeof( Expression ), typeof( ExpressionCollection ), typeof( int ) } );
				if( ci != null )
				{
					// Uses the protected internal field because the class exposes no property for
					// the whole main expression.
					return new InstanceDescriptor( ci, new object[] { cmd._expression, cmd.Concatenations, cmd.Depth } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	[TypeConverterAttribute(typeof(IfConditionConverter))]
	public class IfCondition : Condition
	{
		#region Fields

		/// <summary>
		/// The initializers give a command built with the parameterless constructor an empty
		/// expression and list to edit. The constructors that take arguments replace them, and the
		/// one at 1281 replaces only the expression.
		/// </summary>
		protected internal Expression _expression = new Expression();
		protected internal ExpressionCollection _concatenations = new ExpressionCollection();

		#endregion

		#region Construction
		/// <summary>
		/// Konstruktion
		/// </summary>
		public IfCondition()
		{
		}

		/// <summary>
		/// The passed objects are stored as references, so later changes to them show up in this
		/// command; Clone produces independent copies.
		/// </summary>
		public IfCondition( Expression expression, ExpressionCollection concatenations )
		{
			_expression = expression;
			_concatenations = concatenations;
		}

		public IfCondition( Expression expression, ExpressionCollection concatenations, int depth )
		{
			_expression = expression;
			_concatenations = concatenations;
			_depth = depth;
		}

		public IfCondition( Expression expression, int depth )
		{
			_expression = expression;
			_depth = depth;
		}

		#endregion

		#region ICloneable

		public override object Clone()
		{
			return new IfCondition( (Expression)_expression.Clone(), (ExpressionCollection)_concatenations.Clone(), _depth );
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			for( int i = 0 ; i < Depth ; i++ )
			{
				builder.Append( "   " );
			}
			// For depth 1 with main expression "@A = 1" and no concatenations, the result is "
			// If @A = 1 Then".
			builder.AppendFormat( "If {0} {1}Then",
				_expression, _concatenations
				);
			return builder.ToString();
		}


		#endregion

		#region Properties
		[ParenthesizePropertyName( true ), DefaultValue( "" ), Editor( "MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof( UITypeEditor ) )]
		public string LeftOperand
		{
			set
			{
				_expression.LeftOperand = value;
			}
			get
			{
				return _expression.LeftOperand;
			}
		}

		[ParenthesizePropertyName( true ), DefaultValue( Operators.Equal )]
		public Operators Operator
		{
			set
			{
				_expression.Operator = value;
			}
			get
			{
				return _expression.Operator;
			}
		}

		[ParenthesizePropertyName( true ), DefaultValue( "" ), Editor( "MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof( UITypeEditor ) )]
		public string RightOperand
		{
			set
			{
				_expression.RightOperand = value;
			}
			get
			{
				return _expression.RightOperand;
			}
		}
		/// <summary>
		/// Liste von Concatenationen des if-Kommandos
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ExpressionCollection Concatenations
		{
			get
			{
				return _concatenations;
			}
		}

		#endregion

		#region API

		/// <summary>
		/// If the main expression fails, the failure is logged with the expression's text and false
		/// is returned without evaluating the concatenations. Otherwise the main result seeds
		/// EvaluateExpressions. For example, a true main result followed by "Or x" stays true
		/// without evaluating x, even if x would throw.
		/// </summary>
		public override bool Evaluate()
		{
			bool bError = false;
			try
			{
				bError = _expression.Evaluate();
			}
			catch( ExpressionEvaluationException ex )
			{
				string msg = "Failed to evaluat the Expression: " + ex.Expression;
				Tools.EventLog.Log( EventSource.Condition, EventCategory.System, msg );
				return false;
			}
			return Concatenations.EvaluateExpressions( bError );
		}

		#endregion
	}
}
