/*
 * German texts: return the column's name and which information the column shows.
 */
namespace MelveLor.Forms.Recipe
{
    class RecipeListColumn_MemberDescriptions
    {
        public const string Name = "Gibt den Namen der Spalte zurück";

        public const string RecipeListProperty = "Gibt zurück, welche Information in der Spalte dargestellt wird";
    }
}
