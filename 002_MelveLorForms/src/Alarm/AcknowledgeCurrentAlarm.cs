using MelveLor.Commands;
namespace MelveLor.Forms.Alarm
{
   /// <summary>
   /// Quittiert den aktuell angezeigten Alarm. 
   /// </summary>
   public class AcknowledgeCurrentAlarm : ComponentCommand
   {
      /// <summary>
      /// Parameterless constructor for the designer and for serialization. A Provider must be set
      /// before Execute does anything.
      /// </summary>
      public AcknowledgeCurrentAlarm() : base(null)
      {
      }
      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="provider">Steuerelement, dessen <b>AcknowledgeCurrentAlarm()</b>-Methode benutzt werden soll.</param>
      public AcknowledgeCurrentAlarm(ICommandProvider provider) : base(provider)
      {
      }

      public AcknowledgeCurrentAlarm(ICommandProvider provider, int depth) : base(provider, depth)
      {
      }

      public override void Dispose()
      {
 	        base.Dispose();
      }
      public override object Clone()
      {
         // Keeps the derived type, so that ExecuteCommand on the clone still matches
         // "AcknowledgeCurrentAlarm".
         return new AcknowledgeCurrentAlarm(this.Provider, this._depth);
      }
   }
}
