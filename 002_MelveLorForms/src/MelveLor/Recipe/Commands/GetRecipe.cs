using MelveLor.Commands;
using System.ComponentModel;

namespace MelveLor.Recipe.Commands
{
  /// <summary>
  /// Lädt die Rezeptwerte aus dem Prozess in den Rezeptpuffer
  /// </summary>
  [Description("Lädt die Rezeptwerte aus dem Prozess in den Rezeptpuffer")]
  public class GetRecipe : ComponentCommand
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public GetRecipe() : base(null)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    public GetRecipe(ICommandProvider provider) : base(provider)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="provider">Das ICommandProvider Interface der aufrufenden Komponente</param>
    /// <param name="depth">Wie viele Ebenen dieses Command aufgerufen werden soll</param>
    public GetRecipe(ICommandProvider provider, int depth) : base(provider, depth)
    {
    }

    /// <summary>
    /// Klont ein GetRecipe-Objekt
    /// </summary>
    /// <returns>Clone</returns>
    public override object Clone()
    {
      // The clone keeps the same Provider and Depth, so it targets the same component at the same
      // level. Provider is the same reference, not a copy, so both instances act on one component.
      return new GetRecipe(this.Provider, this.Depth);
    }
  }
}
