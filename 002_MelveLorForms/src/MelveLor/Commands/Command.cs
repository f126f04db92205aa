using System;
using System.Text;
using System.ComponentModel;
using System.CodeDom;

namespace MelveLor.Commands
{
   /// <summary>
   /// Base class for commands.
   /// </summary>
   [TypeConverterAttribute(typeof(CommandConverter))]
   public abstract class Command : ICommand, IDisposable, ICloneable
   {
      /// <summary>
      /// Nesting depth of the command. It indents ToString by three spaces per level, so depth 2
      /// gives six spaces before the type name.
      /// </summary>
      internal int _depth;
      
      /// <summary>
      /// Clones a command.
      /// </summary>
      /// <returns>An exact copy of the command.</returns>
      public abstract object Clone();


      public Command()
      { }

      public Command(int depth)
      {
         _depth = depth;
      }

      public override string ToString()
      {
         StringBuilder stringBuilder = new StringBuilder();
         for (int i = 0; i < _depth; i++)
            stringBuilder.Append("   ");

         stringBuilder.Append(this.GetType().Name);
         return stringBuilder.ToString();
      }
      /// <summary>
      /// Executes the command.
      /// </summary>
      public virtual void Execute()
      {}

      /// <summary>
      /// Default is empty. Derived commands may override it to prepare before executing.
      /// </summary>
      public virtual void Initialize()
      { }

      #region ICommand Members
      /// <summary>
      /// The depth of a command.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
      Description("for internal use"),
      Browsable(false)]
      public int Depth
      {
         get
         {
            return _depth;
         }
         set
         {
            _depth = value;
         }
      }

      /// <summary>
      /// Nothing to release here. Derived classes call this from their overrides.
      /// </summary>
      public virtual void Dispose()
      {
         
      }
      #endregion
   }
}
