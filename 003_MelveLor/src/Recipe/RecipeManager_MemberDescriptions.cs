namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeManager_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Auflistung, die die Rezeptdefinitionen des Projektes enthält
        /// </summary>
        internal const string Classes = "Auflistung, die die Rezeptdefinitionen des Projektes enthält";
    }
}
