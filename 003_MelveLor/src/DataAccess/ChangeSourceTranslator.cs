/*
 * Maps the ChangeSources value plus the recipe-mode flag to the older ChangedBy value returned by
 * the obsolete Cause properties. Several sources collapse onto one ChangedBy value.
 */
namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for ChangeSourceTranslator.
	/// </summary>
	internal class ChangeSourceTranslator
	{
		internal static ChangedBy Translate(ChangeSources source, bool bRecipeMode)
		{
			switch(source)
			{
				case ChangeSources.Process:
					return ChangedBy.Process;
				case ChangeSources.ExternalOPCClient:
					return ChangedBy.Process;
				case ChangeSources.System:
					return ChangedBy.ValueProperty;
				case ChangeSources.Application:
					return ChangedBy.ValueProperty;
				case ChangeSources.ValueProperty:
					return ChangedBy.ValueProperty;
				// StopEdit is the one source where the recipe flag matters: true gives Recipe,
				// false gives StopEdit.
				case ChangeSources.StopEdit:
					return bRecipeMode ? ChangedBy.Recipe : ChangedBy.StopEdit;
				case ChangeSources.Recipe:
					return ChangedBy.Recipe;
				// A View change is reported as Recipe as well.
				case ChangeSources.View:
					return ChangedBy.Recipe;
				case ChangeSources.UnitConversion:
					return ChangedBy.UnitConversion;
				case ChangeSources.Quality:
					return ChangedBy.Process;
				case ChangeSources.Configuration:
					return ChangedBy.Config;
				case ChangeSources.Alarm:
					return ChangedBy.ValueProperty;
				// Any source not listed above falls back to Process.
				default:
					return ChangedBy.Process;
			}
		}
	}
}
