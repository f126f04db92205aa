/*
 * Command bound to an ICommandProvider. Executing it passes the command's own runtime type to the
 * provider's ExecuteCommand, which decides what to run, so a derived command needs no Execute of
 * its own.
 */
using System.ComponentModel;

namespace MelveLor.Commands
{
   ///<summary>Regelt die Anbindung eines Steuerelementes..</summary>	
   [TypeConverterAttribute(typeof(ComponentCommandConverter))]
   public class ComponentCommand : Command 
   {
      protected ICommandProvider _component;

      public ComponentCommand(ICommandProvider component) : base()
      {
         this._component = component;
      }

      public ComponentCommand(ICommandProvider component, int depth) : base(depth)
      {
         this._component = component;
      }

      public override void Dispose()
      {
 	       base.Dispose();
      }

      public ICommandProvider Provider
      {
         get
         {
            return this._component;
         }
         set
         {
            this._component = value;
         }
      }

      public override void Execute()
      {
         // Without a provider, Execute does nothing.
         if (_component != null)
         {
            _component.ExecuteCommand(this.GetType());
         }
      }

      public override object Clone()
      {
         // Returns a plain ComponentCommand, so derived commands override Clone to keep the type
         // that Execute reports.
         return new ComponentCommand(_component, _depth);
      }
   }
}
