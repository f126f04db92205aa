using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Beendet den Rezepteditiermodus
  /// </summary>
  [Description("Beendet den Rezepteditiermodus")]
  public class StopRecipeEdit : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public StopRecipeEdit() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public StopRecipeEdit(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public StopRecipeEdit(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a StopRecipeEdit
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider, so either can stop
      // edit mode on the same component.
      return new StopRecipeEdit(this.Provider, this.Depth);
    }
  }
}
