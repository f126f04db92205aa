/*
 * German description texts for a command that sets a process variable: one class description plus
 * one text per member, each under that member's name.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class SetVariable_MemberDescriptions
	{
		public const string ClassDescription = "Setzt eine Prozessvariable auf den angegebenen Wert";
		public const string AvoidCache = "";
		public const string Name = "Name der Prozessvariablen";
        /// <summary>
        /// The text allows either a fixed value or the name of another process variable whose value
        /// is copied into the variable named by Name.
        /// </summary>
        public const string Value = "Fester Wert oder Name einer Prozessvariablen, deren Wert in die unter 'Name' angegebene Variable geschrieben wird";
	}
	#pragma warning restore 1591
}
