/*
 * German texts for a row's unique key and for a free-to-use extra information tag.
 */
namespace MelveLor.Forms.Printing
{
    class TableItem_MemberDescriptions
    {
        public const string Key = "Legt den eindeutigen Schlüssel der Zeile fest";

        public const string Selected = "";

        public const string Tag = "Legt eine frei verwendbare Zusatzinformation zur Zeile fest";
    }
}
