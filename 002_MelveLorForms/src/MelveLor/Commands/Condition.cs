using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

namespace MelveLor.Commands
{
	/// <summary>
	/// Basisklasse für Kommandos, die auf mehreren Ausdrücken basieren
	/// </summary>
	[TypeConverterAttribute(typeof(ConditionConverter))]
	public class Condition : Command
	{
		#region Construction

		/// <summary>
		/// Parameterless constructor for the designer; the depth keeps its default.
		/// </summary>
		public Condition()
		{
		}

		public Condition(int depth)
		{
			_depth = depth;
		}

		#endregion

		#region API

		/// <summary>
		/// Methode zum Auswerten des Kommandos
		/// </summary>
		public virtual bool Evaluate()
		{
			// The base class never matches; subclasses supply the actual test.
			return false;
		}

		#endregion

		#region ICloneable

		public override object Clone()
		{
			// The clone carries only the depth, the only state this class holds.
			return new Condition( _depth );
		}

		#endregion
	}
}
