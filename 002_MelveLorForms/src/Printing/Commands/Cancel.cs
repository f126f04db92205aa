/*
 * Command type that aborts the printout currently being built. It only passes constructor
 * arguments to ComponentCommand, and Clone returns a new instance with the same Provider and
 * Depth.
 */
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms.Printing.Commands
{
	[Description("Bricht die Erstellung des aktuell laufenden Ausdruckes ab")]
	public class Cancel : ComponentCommand 
	{
		public Cancel() : base(null){}
		public Cancel(ICommandProvider provider) : base(provider){}
		public Cancel(ICommandProvider provider, int depth) : base(provider,depth){}
	
		public override object Clone()
		{
			return new Cancel(this.Provider,this.Depth);	
		}
	}
}
