/*
 * Orders CRecipeMember objects by ascending SortID for non-generic sorts, comparing the values
 * rather than subtracting them; any pair where either object is not a CRecipeMember counts as
 * equal.
 */
using System.Collections;
using MelveLor.Internals.Project;
using MelveLor.Internals;


namespace MelveLor.Internals.Recipe
{
	/// <summary>
	/// Helper classes for recipe managment
	/// </summary>
    class SortRecipeMembers : IComparer
    {
        public int Compare(object x, object y)
        {
            if ((x is CRecipeMember) && (y is CRecipeMember))
            {
                int nA = (x as CRecipeMember).SortID, nB = ((y as CRecipeMember).SortID);
                if (nA == nB)
                    return 0;
                return (nA > nB ? 1 : -1 );
            }
            return 0;
        }
    }
}
