using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Lädt die Rezeptwerte aus einer Datei in den Rezeptpuffer
  /// </summary>
  [Description("Lädt die Rezeptwerte aus einer Datei in den Rezeptpuffer")]
  public class LoadRecipe : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public LoadRecipe()
      : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public LoadRecipe(ICommandProvider provider)
      : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public LoadRecipe(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Clones a LoadRecipe
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. The provider reference is shared, so the clone loads
      // into the same component's buffer as the original.
      return new LoadRecipe(this.Provider, this.Depth);
    }
  }
}
