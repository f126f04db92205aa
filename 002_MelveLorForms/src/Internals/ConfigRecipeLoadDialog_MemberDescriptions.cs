/*
 * German descriptions for a recipe-load dialog: the initial sort order of listed recipe files and
 * whether a delete button appears. The save dialog's texts are identical.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigRecipeLoadDialog_MemberDescriptions
	{
		public const string DefaultSortMode = "Legt fest, wie die aufgelisteten Rezeptdateien beim Öffnen des Dialoges sortiert werden";
		public const string ShowDeleteButton = "Legt fest, ob der Dialog eine Schaltfläche zum Löschen von Rezeptdateien anzeigen soll";
    }
    #pragma warning restore 1591
}
