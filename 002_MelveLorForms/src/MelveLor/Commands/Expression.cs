/*
 * Models one comparison between two operand strings. Each operand is either a literal or an
 * '@'-prefixed item name whose current value is read through the application service. The logical
 * operator tells ExpressionCollection how to join this term to the result built so far. Evaluate
 * resolves both operands, picks a boolean, string or numeric comparison from the left side's
 * resolved type, and applies the chosen operator. Any failure during evaluation is rethrown as
 * ExpressionEvaluationException carrying a readable form of the expression. The converter and
 * Clone both rebuild the object from all four settings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;

namespace MelveLor.Commands
{
	internal class ExpressionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is Expression )
			{
				Expression cmd = ( Expression )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				ci = type.GetConstructor( new Type[] { typeof( string ), typeof( string ), typeof( Operators ), typeof( LogicalOperators ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.LeftOperand, cmd.RightOperand, cmd.Operator, cmd.LogicalOperator } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	/// <summary>
	/// Ein Objekt, das eine if-Bedingung repräsentiert
	/// </summary>
	[TypeConverterAttribute(typeof(ExpressionConverter))]
	public class Expression : ICloneable
	{
		#region Fields
		
		// Strings zum Laden des Ausdrucks
		private string _leftOperand;
		private string _rightOperand;
		/// <summary>
		/// _logicalOperator has no initializer, so it starts at the enum's zero value, while
		/// _operator starts at Equal.
		/// </summary>
		private LogicalOperators _logicalOperator;
		private Operators _operator = Operators.Equal;
		
		#endregion

		#region Construction
		/// <summary>
		/// Konstruktor
		/// </summary>
		public Expression()
		{
		}
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="leftOperand">String für den linken Operand</param>
		/// <param name="rightOperand">String für den rechten Operand</param>
		/// <param name="op">Operator</param>
		public Expression( string leftOperand, string rightOperand, Operators op )
		{
			_leftOperand = leftOperand;
			_rightOperand = rightOperand;
			_operator = op;
		}
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="leftOperand">String für den linken Operand</param>
		/// <param name="rightOperand">String für den rechten Operand</param>
		/// <param name="op">Operator</param>
		/// <param name="logicalOperator">Logischer Operator</param>
		public Expression( string leftOperand, string rightOperand, Operators op, LogicalOperators logicalOperator )
		{
			_leftOperand = leftOperand;
			_rightOperand = rightOperand;
			_operator = op;
			_logicalOperator = logicalOperator;
		}

		#endregion

		#region System.Object Overrides
		/// <summary>
		/// Textrepräsentation
		/// </summary>
		/// <returns>Textrepräsentation</returns>
		public override string ToString()
		{
			// The operands are shown as written, without resolving items, for example "@Temp >
			// 20".
			string strResult = string.Format( "{0} {1} {2}",
				LeftOperand, GetOperatorSign( Operator ), RightOperand
				);

			return strResult;
		}

		#endregion

		#region Properties

		/// <summary>
		/// String für den linken Operand
		/// </summary>
		[DefaultValue( "" ), Editor( "MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof( UITypeEditor ) )]
		public string LeftOperand
		{
			set
			{
				_leftOperand = value;
			}
			get
			{
				return _leftOperand;
			}
		}
		
		/// <summary>
		/// Operator
		/// </summary>
		[DefaultValue( Operators.Equal )]
		public Operators Operator
		{
			set
			{
				_operator = value;
			}
			get
			{
				return _operator;
			}
		}

		/// <summary>
		/// String für den rechten Operand
		/// </summary>
		[DefaultValue( "" ), Editor( "MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof( UITypeEditor ) )]
		public string RightOperand
		{
			set
			{
				_rightOperand = value;
			}
			get
			{
				return _rightOperand;
			}
		}

		/// <summary>
		/// Logischer Operator
		/// </summary>
		[ParenthesizePropertyName( true ), DefaultValue( LogicalOperators.And )]
		public LogicalOperators LogicalOperator
		{
			set
			{
				_logicalOperator = value;
			}
			get
			{
				return _logicalOperator;
			}
		}
		#endregion

		public bool Evaluate()
		{
			object objLeft = null;
			object objRight = null;
			try
			{
				// Both operands are resolved before any comparison, and an empty operand becomes
				// the integer 0. If an item read returns null, the ToString call inside
				// GetOperandValue throws and the catch below reports the expression.
				objLeft = GetOperandValue( LeftOperand );
				objRight = GetOperandValue( RightOperand );

				Type leftType = objLeft.GetType();
				Type rightType = objRight.GetType();

				bool bResult = false;
				// If the left side is a string and the right operand text is empty, the right
				// value (otherwise integer 0) becomes "" so the two strings are compared. For
				// example, left "abc", right empty and NotEqual gives true.
				if( leftType.Equals( typeof( System.String ) ) && string.IsNullOrEmpty( RightOperand ) )
				{
					objRight = "";
				}
				// This is the mirror case, but leftType must also be switched: only leftType picks
				// the branch below. Without the switch, the numeric branch would try to convert
				// the left text to double and throw.
				if( rightType.Equals( typeof( System.String ) ) && string.IsNullOrEmpty( LeftOperand ) )
				{
					objLeft = "";
					leftType = typeof( System.String );
				}
				// Only the left type chooses the comparison. A boolean left converts the right
				// value with Convert.ToBoolean, so a nonzero number counts as true. Any other
				// non-string left goes numeric, and a right value that cannot be converted to
				// double throws into the catch.
				if( leftType.Equals( typeof( System.Boolean ) ) )
				{
					bResult = EvaluateBool( System.Convert.ToBoolean( objLeft ), System.Convert.ToBoolean( objRight ) );
				}
				else if( leftType.Equals( typeof( System.String ) ) )
				{
					bResult = EvaluateString( objLeft.ToString(), objRight.ToString() );
				}
				else
				{
					bResult = EvaluateNumber( System.Convert.ToDouble( objLeft ), System.Convert.ToDouble( objRight ) );
				}
				return bResult;
			}
			catch( Exception ex )
			{
				// Builds the text for the exception's Expression property, adding each item
				// operand's resolved value in parentheses. For example, "@Temp ( 21 ) > abc "
				// appears when only the left operand is an item. The message argument passed is
				// empty.
				bool leftIsItem = OperandIsItem( LeftOperand );
				bool rightIsItem = OperandIsItem( RightOperand );
				// An operand that failed before it was resolved is shown with an empty value.
				if( objLeft == null )
				{
					objLeft = "";
				}
				if( objRight == null )
				{
					objRight = "";
				}
				if( leftIsItem )
				{
					if( rightIsItem )
					{
						throw new ExpressionEvaluationException( "", string.Format( "{0} ( " + objLeft.ToString() + " ) {1} {2} ( " + objRight.ToString() + " )",
									LeftOperand, GetOperatorSign( Operator ), RightOperand ), ex );
					}
				}
				if( leftIsItem )
					throw new ExpressionEvaluationException( "", string.Format( "{0} ( " + objLeft.ToString() + " ) {1} {2} ",
						LeftOperand, GetOperatorSign( Operator ), RightOperand ), ex );
				if( rightIsItem )
					throw new ExpressionEvaluationException( "", string.Format( "{0} {1} {2} ( " + objRight.ToString() + " )",
						LeftOperand, GetOperatorSign( Operator ), RightOperand ), ex );
				throw new ExpressionEvaluationException( "", string.Format( "{0} {1} {2}",
					LeftOperand, GetOperatorSign( Operator ), RightOperand ), ex );
			}
		}

		/// <summary>
		/// True only for a non-empty operand whose first character is '@'; null and "" give false.
		/// </summary>
		private bool OperandIsItem( string operand )
		{
			if( string.IsNullOrEmpty( operand ) )	
			{
				return false;
			}
			if( ( operand.Length > 0 ) && ( operand[ 0 ] == '@' ) )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resolution order: null or empty gives integer 0; a leading '@' gives the item value read
		/// after trimming all leading '@' characters. The exact texts "True" or "False" give a
		/// bool, and text that parses as a double gives a double. Anything else stays a string. So
		/// "3.5" gives 3.5, "True" gives true, and "true" stays the string "true", because the
		/// comparison is case-sensitive. An item value is returned as read, so its runtime type
		/// decides the branch in Evaluate.
		/// </summary>
		object GetOperandValue( string operand )
		{
			object objResult = 0;
			if( string.IsNullOrEmpty( operand ) )
			{
				objResult = 0;
			}
			else if( operand.StartsWith( "@" ) ) // Ist dieses Operand ein Item ?
			{
				string strItemName = "";
				objResult = 0;
				if( operand[ 0 ] == '@' )
				{
					strItemName = operand.TrimStart( new char[] { '@' } );
				}

				objResult = MelveLor.Services.AppService.VWGet( strItemName );
				operand = objResult.ToString();
			}
			else if( operand.Equals( true.ToString(), StringComparison.InvariantCulture )
				|| operand.Equals( false.ToString(), StringComparison.InvariantCulture ) )
			{
				objResult = bool.Parse( operand );
			}
			else
			{
				double dbl = 0.0;
				// NumberStyles.Any with the invariant culture accepts thousands separators, signs
				// and exponents, so "1,000" becomes 1000 and "1e3" becomes 1000.
				if( double.TryParse( operand, System.Globalization.NumberStyles.Any,
					System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out dbl ) )
				{
					objResult = dbl;
				}
				else
				{
					objResult = operand;
				}
			}
			return objResult;
		}

		/// <summary>
		/// Only Equal and NotEqual apply to booleans; every ordering operator yields false.
		/// </summary>
		bool EvaluateBool( bool bLeft, bool bRight )
		{
			bool bResult = false;
			switch( Operator )
			{
				case Operators.Equal: bResult = ( bLeft == bRight ); break;
				case Operators.NotEqual: bResult = !( bLeft == bRight ); break;
				default: bResult = false; break;
			}

			return bResult;
		}

		/// <summary>
		/// The ordering operators compare lengths, not alphabetical order, so "abc" &lt; "zz" is
		/// false because 3 &lt; 2 is false. Equal and NotEqual compare the content ordinally and
		/// are case-sensitive.
		/// </summary>
		bool EvaluateString( string strLeft, string strRight )
		{
			if( strLeft == null )	strLeft = "";
			if( strRight == null )	strRight = "";

			bool bResult = false;
			switch( Operator )
			{
				case Operators.Less:				bResult = ( strLeft.Length < strRight.Length );		break;
				case Operators.LessOrEqual:			bResult = ( strLeft.Length <= strRight.Length );	break;
				case Operators.Equal:				bResult = ( strLeft == strRight );					break;
				case Operators.NotEqual:			bResult = ( strLeft != strRight );					break;
				case Operators.GreaterOrEqual:		bResult = ( strLeft.Length >= strRight.Length );	break;
				case Operators.Greater:				bResult = ( strLeft.Length > strRight.Length );		break;
				default: bResult = false; break;
			}

			return bResult;
		}

		/// <summary>
		/// If either value is NaN, every operator except NotEqual yields false, since all IEEE
		/// comparisons with NaN are false.
		/// </summary>
		bool EvaluateNumber( double dblLeft, double dblRight )
		{
			bool bResult = false;
			switch( Operator )
			{
				case Operators.Less:				bResult = ( dblLeft < dblRight );		break;
				case Operators.LessOrEqual:			bResult = ( dblLeft <= dblRight );		break;
				case Operators.Equal:				bResult = ( dblLeft == dblRight );		break;
				case Operators.NotEqual:			bResult = !( dblLeft == dblRight );		break;
				case Operators.GreaterOrEqual:		bResult = ( dblLeft >= dblRight );		break;
				case Operators.Greater:				bResult = ( dblLeft > dblRight );		break;
				default: bResult = false; break;
			}

			return bResult;
		}

		/// <summary>
		/// The sign is taken from the instance's Operator property. Any value outside the six
		/// listed operators gives "?".
		/// </summary>
		protected string GetOperatorSign( Operators op )
		{
			switch( Operator )
			{
				case Operators.Less:				return "<";
				case Operators.LessOrEqual:			return "<=";
				case Operators.Equal:				return "=";
				case Operators.NotEqual:			return "!=";
				case Operators.GreaterOrEqual:		return ">=";
				case Operators.Greater:				return ">";
			}
			return "?";
		}

		#region ICloneable Members

		public object Clone()
		{
			// All four settings are copied, and strings are immutable, so the copy is fully
			// independent of the original.
			return new Expression( _leftOperand, _rightOperand, _operator, _logicalOperator );
		}

		#endregion
	}
}
