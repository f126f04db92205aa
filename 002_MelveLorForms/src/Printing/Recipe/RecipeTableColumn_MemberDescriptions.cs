/*
 * German texts for one column of the printable recipe list: its description, its name, and which
 * information it shows.
 */
namespace MelveLor.Forms.Printing.Recipe
{
    class RecipeTableColumn_MemberDescriptions
    {
        public const string ClassDescription = "Klasse, die eine Spalte in der ausdruckbaren Rezeptliste repräsentiert";

        public const string Name = "Gibt den Namen der Spalte zurück";

        public const string RecipeListProperty = "Gibt zurück, welche Information in der Spalte dargestellt wird";
    }
}
