using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Zeigt einen Dialog zum Laden eines Rezeptes an
  /// </summary>
  [Description("Zeigt einen Dialog zum Laden eines Rezeptes an")]
  public class ShowLoadRecipeDialog : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ShowLoadRecipeDialog() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public ShowLoadRecipeDialog(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public ShowLoadRecipeDialog(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a ShowLoadRecipeDialog
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider, so the dialog opens
      // for the same component the original targeted.
      return new ShowLoadRecipeDialog(this.Provider, this.Depth);
    }
  }
}
