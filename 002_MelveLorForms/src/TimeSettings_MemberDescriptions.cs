/*
 * Holds German texts for the repeat speed of the up/down buttons in 'DateTimeIn': three speed
 * stages, each with a delay and an interval.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TimeSettings_MemberDescriptions
    {
        public const string ClassDescription = "Klasse, die die Wiederholgeschwindigkeit der Up-/Down-Schaltflächen im 'DateTimeIn' steuert";
        public const string Delay1 = "Legt die Verzögerung für die erste Geschwindigkeitsstufe fest";
        /// <summary>
        /// Delay2 and Delay3 end with a line break that is part of the value; Delay1 and the three
        /// intervals do not.
        /// </summary>
        public const string Delay2 = "Legt die Verzögerung für die zweite Geschwindigkeitsstufe fest\n";
        public const string Delay3 = "Legt die Verzögerung für die dritte Geschwindigkeitsstufe fest\n";
        public const string Interval1 = "Legt das Änderungsinterval der ersten Geschwindigkeitsstufe fest";
        public const string Interval2 = "Legt das Änderungsinterval der zweiten Geschwindigkeitsstufe fest";
        public const string Interval3 = "Legt das Änderungsinterval der dritten Geschwindigkeitsstufe fest";
    }
}
