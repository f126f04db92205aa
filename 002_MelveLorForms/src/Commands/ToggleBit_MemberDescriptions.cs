/*
 * German texts for a command that flips one bit in a process variable named by Name.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ToggleBit_MemberDescriptions
	{
        public const string ClassDescription = "Setzt ein Bit in einer Prozessvariablen um";
		public const string AvoidCache = "";
        /// <summary>
        /// BitNumber is zero-based: 0 picks the lowest bit and 3 the fourth. It may also name a
        /// process variable whose value supplies the index.
        /// </summary>
        public const string BitNumber ="0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. 'BitNumber' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest";
        public const string Name = "Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist";
    }
	#pragma warning restore 1591
}
