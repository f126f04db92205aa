namespace MelveLor.Forms.Recipe
{
    /// <summary>
    /// <para>Aufzählungstyp für den ereichbaren Bereich im Steuerelement RecipeListView</para>
    /// <para>Enumeration type for the manageable area in the control RecipeListView</para>
    /// </summary>
    public enum RecipeListViews
    {
        /// <summary>
        /// <para>Anzeige der Rezeptdateien</para>
        /// <para>Displays the Recipe files</para>
        /// </summary>
        Files,

        /// <summary>
        /// <para>Anzeige der Rezeptvariablen</para>
        /// <para>Displays the recipe variables</para>
        /// </summary>
        Items,

        /// <summary>
        /// <para>Keine Rezeptanzeige möglich</para>
        /// <para>No dispay of recipies possibly</para>
        /// </summary>
        None
    }
}
