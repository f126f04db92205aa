/*
 * German texts: whether the table header prints with border lines, and whether it repeats on every
 * page.
 */
namespace MelveLor.Forms.Printing
{
    class TableHeader_MemberDescriptions
    {
        public const string Grid = "Legt fest, ob der Tabellenkopf mit Rahmenlinien ausgegeben werden soll";

        public const string Repeat = "Legt fest, ob der Tabellenkopf auf jeder Seite erneut ausgegeben werden soll";

        public const string Resizable = "";
    }
}
