/*
 * Holds German description texts for the column and the row that locate a changed cell.
 */
using MelveLor;

namespace MelveLor.Forms
{
#pragma warning disable 1591

    internal class CellChangedEventArgs_MemberDescriptions {
        public const string Column = "Gibt die Spalte an, in der sich die Zelle befindet";

        public const string Item = "Gibt die Zeile an, in der sich die Zelle befindet";

    }
#pragma warning restore 1591
}
