using System;
namespace MelveLor.Commands {
    /// <summary>
    /// Das Interface muss von Objekten implementiert werden, die 
    /// durch das <see cref="ICommandProvider"/>-Interface als 
    /// unterstützte Kommandos ausgewiesen werden.
    /// </summary>
    /// <seealso cref="ICommandProvider"/>
    public interface ICommand : System.IDisposable, System.ICloneable {
        /// <summary>
        /// Die Initialize-Methode muss die erforderlichen Initialisierungs-
        /// Schritte für das Kommando implementieren (z.B. Objektinstanzierungen,
        /// Parameterübernahme).
        /// </summary>
        void Initialize();
        /// <summary>
        /// Die Execute-Methode muss die Aktionen des kommandos durchführen.
        /// </summary>
        void Execute();
        /// <summary>
        /// Die Depth-Property muss die aktuelle Aufrufebene von verschachtelten Aufrufen
        /// des Kommandos enthalten.
        /// </summary>
        int Depth { get; set; }
    }

    /// <summary>
    /// Das Interface gibt ein Objekt als unterstützen eines Kommandos aus.
    /// </summary>
    public interface ICommandProvider {
        /// <summary>
        /// SupportedCommands muss eine Liste der durch das Objekt unterstützten
        /// Kommandos zurückgeben.
        /// </summary>
        System.Type[] SupportedCommands { get; }
        /// <summary>
        /// GetCommand soll eine Instanz des gewünschten Kommandos zurückgeben.
        /// </summary>
        /// <param name="commandType">Typ des gesuchten Kommandos</param>
        MelveLor.Commands.ICommand GetCommand(System.Type commandType);
        /// <summary>
        /// ExecuteCommand muss das angeforderte Kommando suchen, instanzieren und
        /// mit der Execute-Methode ausführen.
        /// </summary>
        /// <param name="commandType">Typ des auszuführenden Kommandos</param>
        void ExecuteCommand(System.Type commandType);
    }

    /// <summary>
    /// Mögliche Operatoren für Vergleiche ( '==' , '==>' , '<' , '<=' , '>' , '>=' , '<>' )
    /// </summary>
    public enum Operators : int {
        /// <summary>
        /// The numeric values are fixed, so anything that stores or transmits an operator as an int
        /// depends on them; renumbering or inserting members changes the meaning of saved values.
        /// </summary>
        Less = 0,
        LessOrEqual = 1,
        Equal = 2,
        NotEqual = 3,
        GreaterOrEqual = 4,
        Greater = 5,
    }

    /// <summary>
    /// Logische-Operatoren für zusammengesetzte Vergleiche ('or', 'and')
    /// </summary>
    public enum LogicalOperators : int {
        /// <summary>
        /// And is 0, so a default-initialized LogicalOperators field means And.
        /// </summary>
        And = 0,
        Or = 1,
    }
}
