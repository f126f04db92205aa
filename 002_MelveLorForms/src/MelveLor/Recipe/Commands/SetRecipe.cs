using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Schreibt die aktuellen Werte des Rezeptpuffers in den Prozess
  /// </summary>
  [Description("Schreibt die aktuellen Werte des Rezeptpuffers in den Prozess")]
  public class SetRecipe : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public SetRecipe() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public SetRecipe(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public SetRecipe(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Klont ein SetRecipe-Objekt
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps Provider and Depth. The provider reference is shared, so the clone writes
      // the buffer of the same component into the process.
      return new SetRecipe(this.Provider, this.Depth);
    }
  }
}
