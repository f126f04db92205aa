/*
 * Command type that starts a printout of the forms listed in the PrintHandler's 'PrinterForms'
 * property, as its Description states. The class itself only passes constructor arguments to
 * ComponentCommand.
 */
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms.Printing.Commands
{
	[Description("Startet einen Ausdruck. Dabei werden die Druckerformulare, die in der Eigenschaft 'PrinterForms' der 'PrintHandler'-Komponente angegeben sind, zum Drucker weitergeleitet")]
	public class Print : ComponentCommand 
	{
		public Print() : base(null){}
		public Print(ICommandProvider provider) : base(provider){}
		public Print(ICommandProvider provider, int depth) : base(provider,depth){}
	
		public override object Clone()
		{
			// The copy keeps the same Provider and Depth as the original.
			return new Print(this.Provider,this.Depth);	
		}
	}
}
