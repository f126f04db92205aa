using System;

namespace MelveLor.Commands
{
	/// <summary>
	/// Exception class for the exceptions thrown when evaluation an expression
	/// </summary>
	public class ExpressionEvaluationException : Exception
	{
		#region Fields

		private string _expression;

		#endregion

		#region Cxon/Destr

		/// <summary>
		/// Expression passes "" as the message; the readable text of the failed comparison is
		/// carried in the Expression property.
		/// </summary>
		public ExpressionEvaluationException( string message, string expression, Exception innerException )
			: base( message, innerException )
		{
			_expression = expression;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the string representation of the expression that cannot be evaluated
		/// </summary>
		public string Expression { get { return _expression; } }

		#endregion
	}
}
