using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Speichert die Rezeptwerte als Datei
  /// </summary>
  [Description("Speichert die Rezeptwerte als Datei")]
  public class SaveRecipe : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public SaveRecipe()
      : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public SaveRecipe(ICommandProvider provider)
      : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public SaveRecipe(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a SaveRecipe
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. Both instances share one provider reference, so they
      // save from the same component.
      return new SaveRecipe(this.Provider, this.Depth);
    }
  }
}
