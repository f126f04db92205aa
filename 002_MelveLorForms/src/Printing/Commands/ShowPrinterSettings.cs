/*
 * Command type for opening the Windows printer management dialog. It only passes constructor
 * arguments to ComponentCommand and clones with the same Provider and Depth.
 */
using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms.Printing.Commands
{
	[Description("Öffnet den Windows-Systemdialog der Druckerverwaltung")]
	public class ShowPrinterSettings : ComponentCommand 
	{
		public ShowPrinterSettings() : base(null){}
		public ShowPrinterSettings(ICommandProvider provider) : base(provider){}
		public ShowPrinterSettings(ICommandProvider provider, int depth) : base(provider,depth){}
	
		public override object Clone()
		{
			return new ShowPrinterSettings(this.Provider,this.Depth);	
		}
	}
}
