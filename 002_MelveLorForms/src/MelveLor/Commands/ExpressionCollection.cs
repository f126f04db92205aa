/*
 * Holds an ordered list of Expression objects that extend an if-condition with further And/Or
 * terms; Add, Insert and AddRange skip null entries. EvaluateExpressions folds the terms left to
 * right onto a starting result. An evaluation failure is logged and turns the whole result to
 * false. The converter serializes the collection by passing its ToArray contents to the array
 * constructor, and Clone deep-copies each expression.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Text;

namespace MelveLor.Commands
{
	internal class ExpressionCollectionConverter : ExpandableObjectConverter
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
			if( destinationType == typeof( InstanceDescriptor ) && value is ExpressionCollection )
			{
				ExpressionCollection cmd = ( ExpressionCollection )value;
				Type type = value.GetType();
				ConstructorInfo ci;
				ci = type.GetConstructor( new Type[] { typeof( Expression[] ) } );
				if( ci != null )
				{
					return new InstanceDescriptor( ci, new object[] { cmd.ToArray() } );
				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}

	/// <summary>
	/// Typsichere Liste von Ausdrücken
	/// </summary>
	[TypeConverterAttribute(typeof(ExpressionCollectionConverter))]
	public class ExpressionCollection : System.Collections.CollectionBase, ICloneable
	{
		public ExpressionCollection()
			: base()
		{
		}

		/// <summary>
		/// A null array makes AddRange throw when it starts enumerating it.
		/// </summary>
		public ExpressionCollection( Expression[] expressons )
			: base()
		{
			AddRange( expressons );
		}

		public void Add( Expression expression )
		{
			if( expression != null )
				List.Add( expression );
		}
		public void Insert( int index, Expression expression )
		{
			if( expression != null )
				List.Insert( index, expression );
		}
		public void Remove( Expression expression )
		{
			if( expression != null )
				List.Remove( expression );
		}
		public void AddRange( Expression[] expressions )
		{
			foreach( Expression exp in expressions )
			{
				if( exp != null )
				{
					List.Add( exp );
				}
			}
		}
		public Expression this[int index]
		{
			get { return ( Expression )( List[ index ] ); }
			set { List[ index ] = value; }
		}
		/// <summary>
		/// Konvertiert die ExpressionCollection in eine Expression Array
		/// </summary>
		public Expression[] ToArray()
		{
			// The array is copied into a fresh ArrayList so that the typed ToArray overload can
			// produce an Expression[] in list order.
			System.Collections.ArrayList list = new System.Collections.ArrayList( List );
			return ( Expression[] )list.ToArray( typeof( Expression ) );
		}

		/// <summary>
		/// Terms are folded strictly left to right with no precedence, starting from bInput: an And
		/// term gives result &amp;&amp; term, and any other operator gives result || term. For
		/// example, input true with the terms "And false" and then "Or true" gives false and then
		/// true. Because &amp;&amp; and || short-circuit, a term is skipped once the result is
		/// already decided, so its errors never surface.
		/// </summary>
		public bool EvaluateExpressions( bool bInput )
		{
			bool bOutput = bInput;
			try
			{
				foreach( Expression exp in List )
				{
					if( exp.LogicalOperator == LogicalOperators.And )
					{
						bOutput = bOutput && exp.Evaluate();
					}
					else
					{
						bOutput = bOutput || exp.Evaluate();
					}
				}
			}
			catch( ExpressionEvaluationException ex )
			{
				// Only ExpressionEvaluationException is caught; a failure in any term discards the
				// partial result and returns false.
				Tools.EventLog.Log( EventSource.Condition, EventCategory.System, ex.Message );
				bOutput = false;
			}
			return bOutput;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			foreach( Expression exp in List )
			{
				// Each term renders as its operator and text followed by a space, for example "Or
				// @Level > 3 ", so IfCondition.ToString can append "Then" directly.
				builder.AppendFormat( "{0} {1} ", exp.LogicalOperator, exp.ToString() );
			}
			return builder.ToString();
		}

		#region ICloneable Members

		public object Clone()
		{
			ExpressionCollection cln = new ExpressionCollection();
			// Clone goes through Add, so each copied expression is itself a clone and edits to the
			// copy never reach the original terms.
			foreach( Expression exp in this )
			{
				cln.Add( ( Expression )exp.Clone() );
			}
			return cln;
		}

		#endregion
	}
}
