using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Startet den Rezepteditiermodus
  /// </summary>
  [Description("Startet den Rezepteditiermodus")]
  public class StartRecipeEdit : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public StartRecipeEdit() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public StartRecipeEdit(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public StartRecipeEdit(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a StartRecipeEdit
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider, so either can start
      // edit mode on the same component.
      return new StartRecipeEdit(this.Provider, this.Depth);
    }
  }
}
