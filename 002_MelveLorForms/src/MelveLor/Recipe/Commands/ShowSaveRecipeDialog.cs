using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Zeigt einen Dialog zum Speichern eines Rezeptes an
  /// </summary>
  [Description("Zeigt einen Dialog zum Speichern eines Rezeptes an")]
  public class ShowSaveRecipeDialog : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ShowSaveRecipeDialog() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public ShowSaveRecipeDialog(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public ShowSaveRecipeDialog(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a ShowSaveRecipeDialog
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider, so the save dialog
      // opens for the same component the original targeted.
      return new ShowSaveRecipeDialog(this.Provider, this.Depth);
    }
  }
}
