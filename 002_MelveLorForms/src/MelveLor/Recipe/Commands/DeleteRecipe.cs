using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Löscht eine Rezeptdatei
  /// </summary>
  [Description("Löscht eine Rezeptdatei")]
  public class DeleteRecipe : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public DeleteRecipe() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public DeleteRecipe(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public DeleteRecipe(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a DeleteRecipe
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider reference and delete
      // through the same component.
      return new DeleteRecipe(this.Provider, this.Depth);
    }
  }
}
