/*
 * German descriptions for a single-user dialog. Each text decides whether one input appears:
 * machine code, comment, validity period, deactivation time, full name or manual state change.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigUserDialog_MemberDescriptions
	{
		public const string InputCode = "Legt fest ob das Eingabefeld für den Parameter \"maschineller Code\" angezeigt werden soll";
		public const string InputComment = "Legt fest, ob die \"Kommentar\"-Eingabe für den Benutzer freigeschaltet werden soll";
		/// <summary>
		/// Duration and time are separate choices: the first shows inputs for a validity period,
		/// the second inputs for a deactivation point in time.
		/// </summary>
		public const string InputDeactivationDuration = "Legt fest, ob die Eingabefelder zum Festlegen eines Gültigkeitszeitraumes für den Benutzer angezeigt werden sollen";
		public const string InputDeactivationTime = "Legt fest, ob die Eingabefelder zum Festlegen eines Deaktivierungszeitpunktes für den Benutzer angezeigt werden sollen\n";
		public const string InputFullName = "Legt fest, ob das Eingabefeld für den vollen Namen des Benutzers angezeigt werden sollen\n";
        public const string InputState ="Legt fest, ob das Eingabefeld zum manuellen Wechsel des Benutzerzustandes angezeigt werden sollen";
        
    }
	#pragma warning restore 1591
}
